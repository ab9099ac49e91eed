/*
 * A floor cover that can become a hole. On the server it stays only on theme 3 levels, with the
 * MixedUpLevels challenge, or in a WarZone; otherwise Start removes it. In a WarZone the server
 * waits for loading and runs HoleAppear. That spawns a Hole just below, hides the cover, marks it
 * opened and sends HoleAppear to clients, which run the same method for the visual part only.
 * opened (ora.bool1) is saved to and restored from streaming world data, and normalHole
 * (ora.bool2) gives it the hole name.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

public class Manhole : ObjectReal
{
    public bool opened
    {
        get { return ora.bool1; }

        set { ora.bool1 = value; }
    }

    /// <summary>
    /// Assigned only on the server when HoleAppear spawns it; cleared on revert.
    /// </summary>
    public Hole hole;

    public bool normalHole
    {
        get { return ora.bool2; }

        set { ora.bool2 = value; }
    }


    public void SetVars()
    {
        OnFloor = true;

        interactable = false;

        bulletsCanPass = true;

        meleeCanPass = true;

        damageAccumulates = false;

        noInterest = true;

        fireProof = true;

        damageAccumulates = false;

        noShadow = true;

        SetSDangerousToWalk(true);
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();

        if (opened == true)
        {
            opened = false;
        }

        hole = null;

        // Re-shows the cover, since an opened manhole has it hidden and a recycled one must start
        // closed.
        objectSprite.meshRenderer.enabled = true;

        if (normalHole == true)
        {
            normalHole = false;
        }

        StopAllCoroutines();

        pathingHelper.RevertAllVars();
    }

    public override void CheckSaveWorldData()
    {
        // An opened manhole is written to the streaming save even if nothing else changed, so the
        // hole survives a chunk reload.
        if (streamingModified == true || opened == true)
        {
            gc.saveLoadStreaming.UpdateTileObject(this);
        }
        else
        {
            base.CheckSaveWorldData();
        }
    }

    public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
    {
        base.SaveWorldData(worldData, elementPosition);

        // opened takes this object's slot in boolList, the same slot LoadWorldData reads back.
        worldData.boolList[elementPosition] = opened;
    }

    public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
    {
        base.LoadWorldData(worldData, elementPosition);

        opened = worldData.boolList[elementPosition];
    }

    protected override void Awake()
    {
        base.Awake();

        SetVars();

        pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();

        SetVars();

        pathingHelper.RecycleAwake();
    }

    protected override void Start()
    {
        base.Start();

        // Only the server removes the manhole here, setting objectName to Manhole first.
        if (gc.levelTheme != 3 && gc.challenges.Contains("MixedUpLevels") == false && gc.levelFeeling != "WarZone" && gc.serverPlayer)
        {
            objectName = "Manhole";

            RemoveMe();

            return;
        }

        // A manhole loaded as opened starts with its cover hidden.
        if (opened == true)
        {
            objectSprite.meshRenderer.enabled = false;
        }

        if (gc.lightingType != "None")
        {
            StartCoroutine(SetLightingLater());
        }

        // Even an unopened manhole marks its tile as a future hole.
        gc.tileInfo.GetTileData(tr.position).futureHole = true;

        if (gc.serverPlayer && gc.levelFeeling == "WarZone")
        {
            StartCoroutine(HoleAppearAfterLoad());
        }
        else if (gc.serverPlayer == false)
        {
            if (normalHole == true)
            {
                objectRealRealName = gc.nameDB.GetName("Hole", "Object");
            }
        }
    }

    /// <summary>
    /// Waits two frames, then on clients polls until the LightReal child exists and caches it,
    /// while the server uses lightReal as already assigned. The light is then moved 0.12 units
    /// down.
    /// </summary>
    IEnumerator SetLightingLater()
    { 
        yield return null;
        yield return null;

        if (gc.serverPlayer == false)
        {
            while (tr.Find("LightReal(Clone)") == null)
            {
                yield return null;
            }

            lightReal = tr.Find("LightReal(Clone)").GetComponent<LightReal>();
        }

        lightReal.tr.localPosition = new Vector3(0f, -0.12f, 0f);
    }

    private IEnumerator WaitForLoadCompleteEarly()
    {   
       
        if (gc.streamingWorld)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            while (gc.loadCompleteEarly == false)
            {
                yield return null;
            }
        }

        // Once loading is done, the PathingHelper's graph area is tagged 3 and reapplied.
        pathingHelper.GetComponent<GraphUpdateScene>().setTag = 3;

        pathingHelper.GetComponent<GraphUpdateScene>().Apply();
    }

    private IEnumerator HoleAppearAfterLoad()
    { 
        if (gc.streamingWorld)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            while (gc.loadCompleteEarly == false)
            {
                yield return null;
            }
        }

        HoleAppear();
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        if (noMoreObjectActions == false)
        {
            if (myAction == "HoleAppear")
            {
                HoleAppear();
            }
        }

        noMoreObjectActions = false;
    }

    /// <summary>
    /// Forces each agent whose pathing is 1 to recompute its route.
    /// </summary>
    public void ChangePathing()
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            if (gc.agentList[i].pathing == 1)
            {
                gc.agentList[i].pathfindingAI.rePath = true;
            }
        }
    }

    public void HoleAppear()
    {
        // The cover's renderer serves as the not-yet-opened check, so calling this again once the
        // cover is hidden does nothing. Only the server spawns the Hole, 0.24 below the cover at
        // 1.5 scale, and broadcasts HoleAppear.
        if (objectSprite.meshRenderer.enabled == true)
        {
            if (gc.serverPlayer)
            {
                Vector3 spawnPosition = tr.position;

                spawnPosition = new Vector3(tr.position.x, tr.position.y - 0.24f, tr.position.z);

                hole = gc.spawnerMain.SpawnHole(this, spawnPosition, new Vector3(1.5f, 1.5f, 1f), Quaternion.identity, false, true);

                hole.ObjectHoleAppear("Manhole");

                gc.playerAgent.objectMult.ObjectAction(objectNetID, "HoleAppear");
            }

            objectSprite.meshRenderer.enabled = false;

            opened = true;

            SetSDangerousToWalk(true);

            gc.audioHandler.Play(this, "ManholeOpen");

            // In a WarZone the opened manhole is renamed and flagged as a plain hole.
            if (gc.levelFeeling == "WarZone")
            {
                objectRealRealName = gc.nameDB.GetName("Hole", "Object");
                normalHole = true;
            }
        }
    }
}
