/*
 * Creates enforcer agents next to a triggering object, a butler bot at the down elevator, and
 * world objects (ObjectReal), and works out sprite depth from vertical position. SpawnEnforcer
 * picks an open tile beside the source object and spawns agents through SpawnAgent. It then tags
 * their security type and gives them hostile investigation, hired-protection or overload
 * behaviour. The spawnObjectReal overloads all feed the six-argument version. In a streaming world
 * that version first resolves saved chunk data, prefab name and depth, then takes an instance from
 * the pool or instantiates one, sets its starting state and network-spawns it on the server.
 * AdjustZObject sets the shared sortingLayerNameFloors flag, and the next spawnObjectReal call
 * reads it and clears it.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using MonoPInvokeCallbackAttribute = AOT.MonoPInvokeCallbackAttribute;
using UnityEngine.Networking;
using Pathfinding;

public partial class SpawnerMain : MonoBehaviour
{
    /// <summary>
    /// Spawns the enforcers and sets their behaviour. criminal takes priority over causerAgent;
    /// alternatePos is used only when it is not Vector3.zero.
    /// </summary>
    public void SpawnEnforcer(Agent criminal, Agent causerAgent, ObjectReal spawnedFromObject, string spawnType, Vector3 alternatePos)
    {
        Vector3 spawnPos = Vector3.zero;

        // Candidate spots lie one tile (0.64 units) from the source object along each axis. They
        // are tested in the order nodeUp, nodeDown, nodeRight, nodeLeft, and the first tile
        // without a wall wins. If all four are walled, spawnPos stays at Vector3.zero.
        Vector3 nodeUp = new Vector3(spawnedFromObject.tr.position.x, spawnedFromObject.tr.position.y - 0.64f, spawnedFromObject.tr.position.z);
        Vector3 nodeDown = new Vector3(spawnedFromObject.tr.position.x, spawnedFromObject.tr.position.y + 0.64f, spawnedFromObject.tr.position.z);
        Vector3 nodeRight = new Vector3(spawnedFromObject.tr.position.x + 0.64f, spawnedFromObject.tr.position.y, spawnedFromObject.tr.position.z);
        Vector3 nodeLeft = new Vector3(spawnedFromObject.tr.position.x - 0.64f, spawnedFromObject.tr.position.y, spawnedFromObject.tr.position.z);

        var dataU = gc.tileInfo.GetTileData(nodeUp);
        var dataD = gc.tileInfo.GetTileData(nodeDown);
        var dataR = gc.tileInfo.GetTileData(nodeRight);
        var dataL = gc.tileInfo.GetTileData(nodeLeft);

        if (dataU.wallMaterial == wallMaterialType.None)
        {
            spawnPos = nodeUp;
        }
        else if (dataD.wallMaterial == wallMaterialType.None)
        {
            spawnPos = nodeDown;
        }
        else if (dataR.wallMaterial == wallMaterialType.None)
        {
            spawnPos = nodeRight;
        }
        else if (dataL.wallMaterial == wallMaterialType.None)
        {
            spawnPos = nodeLeft;
        }

        // Any spawnType other than the three below leaves agentType empty and spawns one agent.
        string agentType = "";
        List<Agent> enforcerList = new List<Agent>();
        int numSpawned = 1;

        if (spawnType == "PoliceBox")
        {
            agentType = "Cop2";
        }
        else if (spawnType == "InstallMalware")
        {
            agentType = "CopBot";
            numSpawned = 4;
        }
        else if (spawnType == "MayorTrigger")
        {
            agentType = "CopBot";
            numSpawned = 6;
        }

        // Every agent in a batch spawns at the same spawnPos. Each one is added to the list before
        // it is configured, so enforcerList[i] is always the agent just spawned.
        for (int i = 0; i < numSpawned; i++)
        {
            enforcerList.Add(gc.spawnerMain.SpawnAgent(spawnPos, spawnedFromObject, agentType, spawnType, causerAgent));

            // The two cop-bot spawn types overwrite the security type that SpawnAgent set. A
            // PoliceBox spawn keeps its own.
            enforcerList[i].oma.convertIntToSecurityType(enforcerList[i].oma.securityType);

            if (spawnType == "InstallMalware")
            {
                enforcerList[i].oma.securityType = enforcerList[i].oma.convertSecurityTypeToInt("Laptop");
            }
            else if (spawnType == "MayorTrigger")
            {
                enforcerList[i].oma.securityType = enforcerList[i].oma.convertSecurityTypeToInt("MayorTrigger");
            }
        }

        bool hackedSecurityBox = false;

        // hackedParameters is read only when the source's objectName is "PoliceBox". The cast
        // depends on that name matching the real component type.
        if (spawnedFromObject.objectName == "PoliceBox")
        {
            hackedSecurityBox = ((PoliceBox)spawnedFromObject).hackedParameters;
        }

        // A hacked police box overloads every enforcer it spawns with 200 damage, and they get no
        // orders.
        if (hackedSecurityBox)
        {
            for (int i = 0; i < enforcerList.Count; i++)
            {
                enforcerList[i].statusEffects.ChangeHealth(-200f); //OVERLOAD!
            }
        }
        else if (criminal != null)
        {
            // Goals depend on index. Agent 0 investigates the criminal's current position. Agent 1
            // goes to alternatePos if one was given. The rest wander far. Example: MayorTrigger
            // with alternatePos set spawns six bots; bot 0 heads for the criminal, bot 1 for
            // alternatePos, and bots 2 to 5 wander.
            for (int i = 0; i < enforcerList.Count; i++)
            {
                enforcerList[i].investigationTarget = criminal;

                if (i == 0)
                {
                    enforcerList[i].investigatePosition = criminal.tr.position;
                    enforcerList[i].SetDefaultGoal("Investigate");
                    enforcerList[i].investigation = 1;
                }
                else if (i == 1 && alternatePos != Vector3.zero)
                {
                    enforcerList[i].investigatePosition = alternatePos;
                    enforcerList[i].SetDefaultGoal("Investigate");
                    enforcerList[i].investigation = 1;
                }
                else
                {
                    enforcerList[i].investigatePosition = criminal.tr.position;
                    enforcerList[i].SetDefaultGoal("WanderFar");
                }

                // Only police-box cops form mutual hate (level 5) with the criminal. Cop bots rely
                // on the investigation target alone.
                if (spawnType == "PoliceBox")
                {
                    enforcerList[i].relationships.SetRelHate(criminal, 5);
                    criminal.relationships.SetRelHate(enforcerList[i], 5);
                }

                // Cop bots stay active while wandering, so they keep searching when no player is
                // near.
                if (spawnType == "InstallMalware" || spawnType == "MayorTrigger")
                {
                    enforcerList[i].alwaysActiveWanderFar = true;
                    enforcerList[i].agentActive = true;
                }

                // Pickup sounds are muted only while the starting weapon is added, then turned
                // back on so normal pickups still make sound.
                enforcerList[i].inventory.DontPlayPickupSounds(true);
                enforcerList[i].inventory.AddRandWeapon();
                enforcerList[i].inventory.DontPlayPickupSounds(false);
            }
        }
        else if (causerAgent != null && spawnType != "MayorTrigger" && causerAgent.isPlayer != 0)
        {
            // With no criminal, a player causer gets every spawned enforcer as hired protection.
            // They join after a delay and leave the party after 10 seconds. MayorTrigger spawns
            // never take this path.
            for (int i = 0; i < enforcerList.Count; i++)
            {
                enforcerList[i].relationships.StartCoroutine(enforcerList[i].relationships.joinPartyDelay(causerAgent, "HireAsProtection"));
                enforcerList[i].relationships.LeavePartyAfterSeconds(10);

                enforcerList[i].protectingAgent = causerAgent;
                causerAgent.hasProtector = true;

                enforcerList[i].SetDefaultGoal("Investigate");
                enforcerList[i].investigation = 5;

                enforcerList[i].inventory.DontPlayPickupSounds(true);
                enforcerList[i].inventory.AddRandWeapon();
                enforcerList[i].inventory.DontPlayPickupSounds(false);
            }
        }

        // In a Lockdown level every enforcer also protects property, whichever branch ran above.
        if (gc.levelFeeling == "Lockdown")
        {
            for (int i = 0; i < enforcerList.Count; i++)
            {
                enforcerList[i].oma.modProtectsProperty = 1;
            }
        }
    }

    /// <summary>
    /// Applies the same security-type override as the loop in SpawnEnforcer, but one frame later
    /// because of the yield on null.
    /// </summary>
    IEnumerator SetSecurityType(Agent myAgent, string spawnType)
    {
        yield return null;

        myAgent.oma.convertIntToSecurityType(myAgent.oma.securityType);

        if (spawnType == "InstallMalware")
        {
            myAgent.oma.securityType = myAgent.oma.convertSecurityTypeToInt("Laptop");
        }
        else if (spawnType == "MayorTrigger")
        {
            myAgent.oma.securityType = myAgent.oma.convertSecurityTypeToInt("MayorTrigger");
        }
    }

    /// <summary>
    /// Spawns a butler bot one tile below the down elevator and records it in gc.butlerBotList. It
    /// is armed with pickup sounds muted and flagged to think on the next brain update.
    /// </summary>
    public void SpawnButlerBot()
    {
        Vector3 spawnPos = new Vector3(gc.elevatorDown.tr.position.x, gc.elevatorDown.tr.position.y - 0.64f, gc.elevatorDown.tr.position.z);
        Agent myAgent = SpawnAgent(spawnPos, null, "ButlerBot", "ButlerBot", null);
        gc.butlerBotList.Add(myAgent);

        myAgent.inventory.DontPlayPickupSounds(true);
        myAgent.inventory.AddRandWeapon();
        myAgent.inventory.DontPlayPickupSounds(false);

        myAgent.brainUpdate.activeNextUpdate = true;
    }

    /// <summary>
    /// Maps y to a z value just above -2, so objects higher on screen get a larger z. Example: y =
    /// 6.4 off the floor gives -2 + 640/100000 = -1.9936. beneathPlayer adds 1.28 (two tiles) to y
    /// first, giving -1.99232 for the same y. Floor objects not on the shadow layer get a fixed
    /// -0.3 and set the Floors sorting flag.
    /// </summary>
    public float AdjustZObject(Vector2 myPos, bool onFloor, bool onShadowLayer, bool beneathPlayer)
    {
        float adjZ = 0;

        try
        {
            if (beneathPlayer)
            {
                adjZ = -2 + (myPos.y + 1.28f) * 100 / 100000;
            }
            else if (!onFloor)
            {
                adjZ = -2 + myPos.y * 100 / 100000;
            }
            else if (!onShadowLayer)
            {
                sortingLayerNameFloors = true;
                adjZ = -0.3f;
            }
            else
            {
                adjZ = -2 + myPos.y * 100 / 100000;
            }
        }
        catch
        {

        }

        return adjZ;
    }

    /// <summary>
    /// Shortcut with no direction, no world data and element position -1.
    /// </summary>
    public ObjectReal spawnObjectReal(Vector3 objectPos, PlayfieldObject objectSource, string objectType)
    {
        return spawnObjectReal(objectPos, objectSource, objectType, "", null, -1);
    }

    /// <summary>
    /// Shortcut that keeps the direction but passes no world data.
    /// </summary>
    public ObjectReal spawnObjectReal(Vector3 objectPos, PlayfieldObject objectSource, string objectType, string myDir)
    {
        return spawnObjectReal(objectPos, objectSource, objectType, myDir, null, -1);
    }

    /// <summary>
    /// Used when the caller already has world data. No source object and default direction.
    /// </summary>
    public ObjectReal spawnObjectReal(Vector3 objectPos, string objectType, WorldDataObject worldDataObjects, int worldDataElementPosition)
    {
        return spawnObjectReal(objectPos, null, objectType, "", worldDataObjects, worldDataElementPosition);
    }

    /// <summary>
    /// Full spawn path. The z value is reset to 0 here and, outside a streaming world, stays 0
    /// until the depth is recomputed after spawning.
    /// </summary>
    public ObjectReal spawnObjectReal(Vector3 objectPos, PlayfieldObject objectSource, string objectType, string myDir, WorldDataObject worldDataObjects, int worldDataElementPosition)
    {
        Vector3 position = new Vector3(objectPos.x, objectPos.y, 0);
        Vector2 originalSpawnerPos = Vector2.zero;
        int elementPosition = -99; //Special number to indicate world data has never been assigned for this object.
        WorldDataObject chunkWorldDataObject = null;
        // The dictionary indexer throws if objectType has no prefab entry. The same holds for
        // prefabName further down.
        GameObject objectPrefab = gr.objectPrefabDic[objectType];
        string prefabName = objectType;

        // Only streaming worlds resolve chunk save data, position offsets and prefab variants.
        if (gc.streamingWorld)
        {
            if (worldDataObjects == null)
            {
                StreamingTileArray streamingTileArray = null;

                if (gc.loadComplete)
                {
                    // Converts world position to tile indices by rounding to the nearest 0.64
                    // tile. Example: x = 1.0 gives (1.32 / 0.64) = 2.06, truncated to 2.
                    int posX = (int)((objectPos.x + 0.32f) / 0.64f);
                    int posY = (int)((objectPos.y + 0.32f) / 0.64f);

                    var SpawnedObjectTileData = gc.tileInfo.GetTileArray(posX, posY);

                    // Takes the tile array that tileInfo holds in curStreamingTileArray and clears
                    // that shared field so it does not leak into later lookups.
                    streamingTileArray = gc.tileInfo.curStreamingTileArray;
                    gc.tileInfo.curStreamingTileArray = null;
                }

                var data32 = gc.tileInfo.GetTileData32(objectPos);
                originalSpawnerPos = new Vector2(data32.posX, data32.posY);

                Vector2 chunkAdjust = Vector2.zero;
                bool onLoadedChunk = false;

                // Checks whether the object's chunk is currently loaded. Saved-element lookup
                // below needs it to be.
                for (int i = 0; i < gc.streamingWorldController.chunksLoaded.Count; i++)
                {
                    var thisChunk = gc.streamingWorldController.chunksLoaded[i];

                    if (thisChunk.chunkID == data32.chunkID)
                    {
                        onLoadedChunk = true;
                        chunkAdjust = thisChunk.worldChunkPos;
                        break;
                    }
                }

                // Objects being placed in build mode never read saved chunk data, so
                // elementPosition keeps its -99 sentinel.
                if (!gc.buildMode.buildingObject)
                {
                    if (streamingTileArray != null)
                    {
                        chunkWorldDataObject = gc.saveLoadStreaming.GetChunkWorldDataObject((int)streamingTileArray.worldChunkPos.x, (int)streamingTileArray.worldChunkPos.y);

                        if (chunkWorldDataObject != null && onLoadedChunk)
                        {
                            elementPosition = gc.saveLoadStreaming.GetObjectElementInWorldDataObject(chunkWorldDataObject, data32.posX, data32.posY);
                        }
                    }
                }
            }

            var objectVar = gc.objectVars.objectVarDic[objectType];

            // Applies the per-type starting offset. Building through Vector2 drops z, which is
            // recomputed two lines later.
            Vector2 spawnPosAdjust = gc.objectVars.SetInitialPos(objectPos, Vector2.zero, objectType, "", 0, 0, 0);
            position = new Vector2(objectPos.x + spawnPosAdjust.x, objectPos.y + spawnPosAdjust.y);

            // The prefab actually used can differ from objectType. It is chosen from the object
            // type, position and any saved chunk data.
            prefabName = gc.poolsScene.GetObjectPrefabName(objectType, objectPos, "", 0, chunkWorldDataObject, elementPosition);
            objectPrefab = gr.objectPrefabDic[prefabName];

            float adjZ = AdjustZObject(position, objectVar.onFloor, objectVar.onShadowLayer, objectVar.beneathPlayer);
            position = new Vector3(position.x, position.y, adjZ);
        }

        GameObject newObject = null;

        // With object pools on, the pool supplies the instance; otherwise a new one is
        // instantiated with no rotation.
        if (gc.objectPools)
        {
            newObject = gc.poolsScene.SpawnObjectReal(objectType, objectPrefab, position);
        }
        else
        {
            newObject = Instantiate(objectPrefab, position, Quaternion.Euler(0, 0, 0)) as GameObject;
        }

        var go = newObject;

        var myObject = newObject.GetComponent<ObjectReal>();

        // Adding the UID to the name keeps instances of the same type apart in the scene.
        newObject.name = objectType + " (" + myObject.UID + ")";

        myObject.objectName = objectType;

        myObject.startingChunk = 0;
        myObject.startingPosition = myObject.tr.position;
        myObject.startingChunkReal = null;
        myObject.hasStartingChunkReal = false;
        myObject.originalSpawnerPos = originalSpawnerPos;
        myObject.originalPosReal = objectPos;
        myObject.prefabName = prefabName;

        if (gc.streamingWorld)
        {
            myObject.streamingChunkObjectID = gc.streamingWorldController.GetStreamingChunkObjectIDScattered();
        }

        // World data passed in by the caller wins over data found in the chunk. -99 means no chunk
        // element was found.
        if (worldDataObjects != null)
        {
            myObject.LoadWorldData(worldDataObjects, worldDataElementPosition);
        }
        else if (elementPosition != -99)
        {
            myObject.LoadWorldData(chunkWorldDataObject, elementPosition);
        }

        // Non-moving objects are marked static. View-blocking objects go on layer 8.
        if (myObject.movingObject == false)
        {
            myObject.gameObject.isStatic = true;
        }

        if (myObject.blocksView)
        {
            myObject.gameObject.layer = 8;
        }

        // A null or empty direction defaults to "S".
        if (myDir == "" || myDir == null)
        {
            myObject.direction = "S";
        }
        else
        {
            myObject.direction = myDir;
        }

        var tileData = gc.tileInfo.GetTileData(objectPos);
        myObject.startingChunk = tileData.chunkID;

        // Depth is recomputed from the final transform y with the regular formula, replacing the z
        // used when spawning.
        position = new Vector3(myObject.transform.position.x, myObject.transform.position.y, -2 + (myObject.transform.position.y * 100 / 100000));
        myObject.transform.position = position;

        // Consumes the flag AdjustZObject set for this spawn and clears it so the next object is
        // unaffected.
        if (sortingLayerNameFloors)
        {
            myObject.spr.GetComponent<Renderer>().sortingLayerName = "Floors";
            sortingLayerNameFloors = false;
        }

        if (myObject.OnFloor)
        {
            if (!myObject.onShadowLayer)
            {
                myObject.spr.GetComponent<Renderer>().sortingLayerName = "Floors";
            }

            position = new Vector3(myObject.transform.position.x, myObject.transform.position.y, -0.3f);
        }

        // Gives the first child a tiny negative local z offset.
        if (myObject.transform.childCount != 0)
        {
            myObject.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -0.000001f);
        }

        if (!gc.loadLevel.settingUpInitialStreamingObjects)
        {
            gc.tileInfo.DirtyWalls(1.5f); //This slows down initial load, but is necessary for streaming world that has objects spawned after initial load.
        }

        // Records the starting collider and hitbox geometry, whichever of the two is present.
        if (myObject.objectCollider != null)
        {
            myObject.startingBoxColliderSize = myObject.objectCollider.size;
            myObject.startingBoxColliderOffset = myObject.objectCollider.offset;
        }

        if (myObject.objectHitbox != null)
        {
            myObject.startingSpriteBoxColliderSize = myObject.objectHitbox.size;
            myObject.startingSpriteBoxColliderOffset = myObject.objectHitbox.offset;
        }

        myObject.startingObjectSprite = myObject.objectName;

        // Only the server network-spawns objects, and not simple ones or those made during initial
        // streaming setup. Pooled instances are spawned with their NetworkIdentity assetId.
        if (gc.multiplayerMode && gc.serverPlayer && !myObject.simpleObject && !gc.loadLevel.settingUpInitialStreamingObjects)
        {
            if (gc.objectPools)
            {
                NetworkServer.Spawn(go, go.GetComponent<NetworkIdentity>().assetId);
            }
            else
            {
                NetworkServer.Spawn(go);
            }

            // After the level has fully loaded, each non-local player refreshes its object data so
            // it sees the new object.
            if (gc.loadCompleteReally)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (!gc.playerAgentList[i].localPlayer)
                    {
                        gc.playerAgentList[i].objectMultAgent.RefreshAll();
                    }
                }
            }
        }

        return myObject;
    }

    /// <summary>
    /// Shortcut that passes -1 as the last argument of the full SpawnBullet.
    /// </summary>
    public Bullet SpawnBullet(Vector3 bulletPos, bulletStatus bulletType, PlayfieldObject myPlayfieldObject)
    {
        return SpawnBullet(bulletPos, bulletType, myPlayfieldObject, -1);
    }
}
