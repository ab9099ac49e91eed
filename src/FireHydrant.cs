/*
 * Turns a world object into a breakable hydrant. Damage below the threshold switches it to a
 * broken state in which it fires water bullets in one of eight compass directions on every update,
 * while damage at or above the threshold destroys it with a water explosion. The spray direction
 * is the opposite of the angle of whatever hit it; a non-server peer also reports it as a
 * BreakHydrant object action, and ObjectAction applies that action through the same BreakHydrant
 * path. On the server, breaking walks outward from the start position until it meets a blocker or
 * takes eight steps. It then sizes a pathing helper collider over that stretch, applies an A*
 * graph penalty and flags pathing agents to repath. The broken flag lives in ora.objectInt1 and is
 * written to and read from world save data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class FireHydrant : ObjectReal
{
    /// <summary>
    /// Works as a countdown despite its name: ObjectUpdate subtracts frame time and fires a water
    /// bullet when it reaches zero, then sets it back to 0.05 seconds.
    /// </summary>
    public float timeSinceLastBullet;
    /// <summary>
    /// Cleared by StartedWater and read again 0.15 seconds later to decide whether to fade the
    /// water sound.
    /// </summary>
    public float timeSinceLastWaterSpewed;
    /// <summary>
    /// Another countdown, lowered each update while spraying and set back to 0.2 seconds on the
    /// server when it runs out.
    /// </summary>
    public float timeSinceLastPathChange;
    string movementDirection;
    public bool agentsCanMove;
    /// <summary>
    /// 0 means intact and 1 means broken and spraying. It is stored in ora.objectInt1 rather than a
    /// field, and SaveWorldData and LoadWorldData carry it across saves.
    /// </summary>
    public int state
    {
        get
        {
            return this.ora.objectInt1;
        }
        set
        {
            this.ora.objectInt1 = value;
        }
    }
    /// <summary>
    /// Captured once in Start; StartSetupDanger measures every probe from here, not from the
    /// current transform position.
    /// </summary>
    Vector3 originalPosition;
    /// <summary>
    /// Position of the first blocker found, or of a probe point when the walk ends at step eight.
    /// Zero selects the fixed-size branch in SetupDanger.
    /// </summary>
    Vector2 myBlockerPos;
    GameObject myBlocker;
    bool foundWall;
    /// <summary>
    /// Number of probes taken by StartSetupDanger, clamped to 7 afterwards.
    /// </summary>
    int stepCount;

    /// <summary>
    /// Backed by ora.vector2_1; reads come from that field, while writes go through
    /// Networkvector2_1.
    /// </summary>
    public Vector3 particleStoppingPointFireHydrant
    {
        get
        {
            return this.ora.vector2_1;
        }
        set
        {
            this.ora.Networkvector2_1 = value;
        }
    }
    /// <summary>
    /// Shared by Awake and RecycleAwake so that pooled instances start with the same flags as fresh
    /// ones. The threshold of 30 is the cutoff DamagedObject uses between breaking and destroying.
    /// </summary>
    public void SetVars()
    {
        this.damageThreshold = 30;
        this.interactable = true;
        this.hazardType = "NoFlee";
        this.fireProof = true;
        this.fireDoesntDamage = true;
        this.agentsCanMove = true;
        this.pickUppable = false;
        this.customShadow = true;
        this.aimAtObject = true;
        this.damageImmediateOnClient = true;
        this.hasUpdate = true;
        breakForAthleteQuest = true;
        needsParticleStoppingPoint = true;
    }
    /// <summary>
    /// Returns a pooled hydrant to intact. State and the stopping point are written only when they
    /// differ from their reset values. Stopping coroutines keeps a pending StartedWater or
    /// SetupBrokenFireHydrant from running on the recycled object, and both helper objects are
    /// reverted too.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        if (this.state != 0)
        {
            this.state = 0;
        }
        this.timeSinceLastBullet = 0;
        this.timeSinceLastPathChange = 0;
        this.movementDirection = "";
        if (this.particleStoppingPointFireHydrant != Vector3.zero)
        {
            this.particleStoppingPointFireHydrant = Vector3.zero;
        }
        this.originalPosition = Vector3.zero;
        this.myBlockerPos = Vector2.zero;
        this.myBlocker = null;
        this.foundWall = false;
        this.stepCount = 0;
        this.StopAllCoroutines();
        this.dangerHelper.RevertAllVars();
        this.pathingHelper.RevertAllVars();
    }
    public override void CheckSaveWorldData()
    {
        // A broken hydrant, or one marked modified, is recorded as a tile object update so that
        // its state survives streaming; otherwise the base class decides.
        if (this.streamingModified || this.state != 0)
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
        // Save the universal streamData
        base.SaveWorldData(worldData, elementPosition);

        // State goes into the same intList slot that LoadWorldData reads back, so both must use
        // the same elementPosition.
        worldData.intList[elementPosition] = this.state;
    }
    public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
    {
        // Load the universal streamData
        base.LoadWorldData(worldData, elementPosition);
        this.state = worldData.intList[elementPosition];
    }
    protected override void Awake()
    {
        base.Awake();
        this.SetVars();
        // Child objects named DangerHelper and PathingHelper must exist: Transform.Find returns
        // null for a missing child, and the GetComponent call would then throw.
        this.dangerHelper = this.tr.Find("DangerHelper").GetComponent<PlayfieldObject>();
        this.pathingHelper = this.tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
    }
    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.SetVars();
        this.dangerHelper.RecycleAwake();
        this.pathingHelper.RecycleAwake();
    }
    protected override void Start()
    {
        base.Start();
        // Taken after base.Start so that the step walk in StartSetupDanger starts from the placed
        // position.
        this.originalPosition = this.tr.position;
        // Keeps the sprite upright; only the root transform is turned to face the spray direction.
        this.spr.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
    /// <summary>
    /// Rotates counterclockwise from N in 45 degree steps, so "W" gives 90 and "SE" gives 225. Any
    /// other direction string leaves 0, facing N. The sprite rotation is then zeroed again so that
    /// only the root turns, and the danger setup follows.
    /// </summary>
    public void SetupDangerStart()
    {
        float rotZ = 0;
        switch (direction)
        {
            case "N":
                rotZ = 0f;
                break;
            case "NW":
                rotZ = 45f;
                break;
            case "W":
                rotZ = 90f;
                break;
            case "SW":
                rotZ = 135f;
                break;
            case "S":
                rotZ = 180f;
                break;
            case "SE":
                rotZ = 225f;
                break;
            case "E":
                rotZ = 270f;
                break;
            case "NE":
                rotZ = 315f;
                break;
        }

        this.tr.rotation = Quaternion.Euler(0f, 0f, rotZ);
        this.spr.transform.rotation = Quaternion.Euler(0, 0, 0);

        this.StartSetupDanger();
    }
    public void StartSetupDanger()
    {
        Vector2 finalV2 = Vector2.zero;
        this.stepCount = 0;
        this.foundWall = false;
        // Probes up to eight points spaced 0.64 along the direction. Diagonal steps move 0.32 on
        // each axis, so step 3 toward NE is (+0.96, +0.96) from the start, and N adds an extra
        // 0.08. An unmatched direction leaves the probe at the world origin.
        while (this.foundWall == false && this.stepCount < 8)
        {
            this.stepCount++;
            Vector2 tempV2 = Vector2.zero;
            if (this.direction == "E")
            {
                tempV2 = new Vector2(this.originalPosition.x + (this.stepCount * 0.64f), this.originalPosition.y);
            }
            else if (this.direction == "NE")
            {
                tempV2 = new Vector2(this.originalPosition.x + (this.stepCount * 0.64f / 2), this.originalPosition.y + (this.stepCount * 0.64f / 2));
            }
            else if (this.direction == "N")
            {
                tempV2 = new Vector2(this.originalPosition.x, this.originalPosition.y + (this.stepCount * 0.64f) + .08f);
            }
            else if (this.direction == "NW")
            {
                tempV2 = new Vector2(this.originalPosition.x - (this.stepCount * 0.64f / 2), this.originalPosition.y + (this.stepCount * 0.64f / 2));
            }
            else if (this.direction == "W")
            {
                tempV2 = new Vector2(this.originalPosition.x - (this.stepCount * 0.64f), this.originalPosition.y);
            }
            else if (this.direction == "SW")
            {
                tempV2 = new Vector2(this.originalPosition.x - (this.stepCount * 0.64f / 2), this.originalPosition.y - (this.stepCount * 0.64f / 2));
            }
            else if (this.direction == "S")
            {
                tempV2 = new Vector2(this.originalPosition.x, this.originalPosition.y - (this.stepCount * 0.64f));
            }
            else if (this.direction == "SE")
            {
                tempV2 = new Vector2(this.originalPosition.x + (this.stepCount * 0.64f / 2), this.originalPosition.y - (this.stepCount * 0.64f / 2));
            }
            // A blocker found here ends the loop after this pass; finalV2 is still updated to the
            // probe that hit.
            this.myBlocker = gc.tileInfo.IsOverlappingBlocker(tempV2);
            if (this.myBlocker != null)
            {
                this.foundWall = true;
                this.myBlockerPos = this.myBlocker.transform.position;
            }
            finalV2 = tempV2;
        }

        // The loop leaves stepCount at 8 when all eight probes miss, and also when the eighth
        // probe finds a blocker. In both cases the count is clamped to 7 and the eighth probe
        // point replaces myBlockerPos, so SetupDanger spans to that point.
        if (this.stepCount > 7)
        {
            this.stepCount = 7;
            this.myBlockerPos = finalV2;
        }
        // Any exception from sizing the collider is logged with the object's name and not
        // rethrown, so breaking continues.
        try
        {
            this.SetupDanger();
        }
        catch
        {
            Debug.LogError("Couldn't set up danger: " + this.ToString());
        }
    }
    /// <summary>
    /// Shapes the PathingHelper's BoxCollider2D over the spray path, then applies its
    /// GraphUpdateScene so A* nodes inside get a penalty. A zero myBlockerPos uses a fixed length
    /// of 6; otherwise the box spans from the hydrant to myBlockerPos.
    /// </summary>
    public void SetupDanger()
    {
        if (this.myBlockerPos == Vector2.zero)
        {
            // With length 6, a cardinal box is 1 by 6 and centred 2.5 from the hydrant (6/2 -
            // 0.5), so "E" puts its centre at x + 2.5. A diagonal box is 5 by 5 and centred 1.72
            // along each axis (3 - 1.28).
            float sizeThingy = 6f;

            this.pathingHelper.tr.localRotation = Quaternion.Euler(0, 0, 0);
            this.pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1, sizeThingy);

            if (this.direction == "S")
            {
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(this.tr.position.x, this.tr.position.y - (sizeThingy / 2) + 0.5f);
            }
            else if (this.direction == "SE")
            {
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(this.tr.position.x + (sizeThingy / 2) - 1.28f, this.tr.position.y - (sizeThingy / 2) + 1.28f);
                this.pathingHelper.tr.rotation = Quaternion.Euler(0, 0, 0);
                this.pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(sizeThingy - 1, sizeThingy - 1);
            }
            else if (this.direction == "E")
            {
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(this.tr.position.x + (sizeThingy / 2) - 0.5f, this.tr.position.y);
            }
            else if (this.direction == "NE")
            {
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(this.tr.position.x + (sizeThingy / 2) - 1.28f, this.tr.position.y + (sizeThingy / 2) - 1.28f);
                this.pathingHelper.tr.rotation = Quaternion.Euler(0, 0, 0);
                this.pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(sizeThingy - 1, sizeThingy - 1);
            }
            else if (this.direction == "N")
            {
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(this.tr.position.x, this.tr.position.y + (sizeThingy / 2) - 0.5f);
            }
            else if (this.direction == "NW")
            {
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(this.tr.position.x - (sizeThingy / 2) + 1.28f, this.tr.position.y + (sizeThingy / 2) - 1.28f);
                this.pathingHelper.tr.rotation = Quaternion.Euler(0, 0, 0);
                this.pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(sizeThingy - 1, sizeThingy - 1);
            }
            else if (this.direction == "W")
            {
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(this.tr.position.x - (sizeThingy / 2) + 0.5f, this.tr.position.y);
            }
            else if (this.direction == "SW")
            {
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(this.tr.position.x - (sizeThingy / 2) + 1.28f, this.tr.position.y - (sizeThingy / 2) + 1.28f);
                this.pathingHelper.tr.rotation = Quaternion.Euler(0, 0, 0);
                this.pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(sizeThingy - 1, sizeThingy - 1);
            }


            // Adds a penalty of 1000 and tag 0 to the graph nodes under the collider.
            // ChangePathing then makes pathing agents recompute routes so that they see the new
            // cost.
            this.pathingHelper.GetComponent<GraphUpdateScene>().penaltyDelta = 1000;
            this.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
            this.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            this.ChangePathing();
        }
        else
        {
            // Diagonals use a square whose side equals the hydrant-to-blocker distance, centred on
            // their midpoint. A distance of 1.36 gives a 1.36 by 1.36 box; both offsets stay zero.
            if (this.direction == "NW" || this.direction == "NE" || this.direction == "SW" || this.direction == "SE")
            {
                this.pathingHelper.tr.rotation = Quaternion.Euler(0, 0, 0);
                this.pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(this.tr.position, this.myBlockerPos), Vector2.Distance(this.tr.position, this.myBlockerPos)); 
                float xOffset = 0;
                float yOffset = 0;
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2((this.tr.position.x + this.myBlockerPos.x) / 2 + xOffset, (this.tr.position.y + this.myBlockerPos.y) / 2 + yOffset);
            }
            else
            {
                // Cardinals use a box 1 wide and the distance plus 0.5 long, centred on the
                // midpoint shifted 0.25 down.
                this.pathingHelper.tr.localRotation = Quaternion.Euler(0, 0, 0);
                this.pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1, Vector2.Distance(this.tr.position, this.myBlockerPos) + 0.5f);
                this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2((this.tr.position.x + this.myBlockerPos.x) / 2, (this.tr.position.y + this.myBlockerPos.y) / 2 - 0.25f);
            }
            this.pathingHelper.GetComponent<GraphUpdateScene>().penaltyDelta = 1000;
            this.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
            this.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            this.ChangePathing();
        }
    }
    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);

        // Triggering the object as a trap starts the spray without going through BreakHydrant.
        this.StartSpewing();
    }
    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        this.ShowObjectButtons();
    }
    public override void DetermineButtons()
    {
        base.DetermineButtons();

        // Only agents with the WaterCannon ability get the refill button; any other agent speaks a
        // refusal line and gets no extra button.
        if (this.interactingAgent.statusEffects.hasSpecialAbility("WaterCannon"))
        {
            this.buttons.Add("RefillWaterCannon");
        }
        else
        {
            this.interactingAgent.SayDialogue("CantUseFireHydrant");
        }
    }
    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        // Every button press ends the interaction; only the refill button does anything else
        // first.
        if(buttonText == "RefillWaterCannon")
        {
            this.RefillWaterCannon();
            this.StopInteraction();
        }
        else
        {
            this.StopInteraction();
        }
    }
    public void RefillWaterCannon()
    {
        // Checks the equipped special ability, which is narrower than the ability check in
        // DetermineButtons. An agent that has the ability but another one equipped sees the
        // button, yet gets nothing when pressing it.
        if (this.interactingAgent.inventory.equippedSpecialAbility != null && this.interactingAgent.inventory.equippedSpecialAbility.invItemName == "WaterCannon")
        {
            InvItem wc = this.interactingAgent.inventory.equippedSpecialAbility;
            // A full cannon gets a dialogue line instead of a refill. Otherwise the count is
            // restored to initCount and the refill sound plays.
            if (wc.invItemCount == wc.initCount)
            {
                this.interactingAgent.SayDialogue("AmmoDispenserFull");
            }
            else
            {
                gc.audioHandler.Play(this, "RefillWaterCannon");

                wc.invItemCount = wc.initCount;
            }
        }
    }
    /// <summary>
    /// Sets rePath on every agent whose pathing value is 1, so those agents route around the
    /// penalty just applied or removed.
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
    /// <summary>
    /// Sorts the hitter's z rotation into eight 45 degree sectors centred on multiples of 45, with
    /// the sector below 22.5 or at 337.5 and above wrapping around. A bullet or item at 100 degrees
    /// gives "E". Melee uses the container angle turned by a quarter, so 0 gives "W" and 90 gives
    /// "S". Any other object type returns "S".
    /// </summary>
    public string GetDamageDir(PlayfieldObject damagerObject)
    {
        string vent = "S";
        float rotZ = 0f;
        if (damagerObject.playfieldObjectType == "Bullet")
        {
            rotZ = damagerObject.tr.eulerAngles.z;
            if (rotZ < 22.5f || rotZ >= 337.5f)
            {
                vent = "S";
            }
            else if (rotZ >= 22.5f && rotZ < 67.5f)
            {
                vent = "SE";
            }
            else if (rotZ >= 67.5f && rotZ < 112.5f)
            {
                vent = "E";
            }
            else if (rotZ >= 112.5f && rotZ < 157.5f)
            {
                vent = "NE";
            }
            else if (rotZ >= 157.5f && rotZ < 202.5f)
            {
                vent = "N";
            }
            else if (rotZ >= 202.5f && rotZ < 247.5f)
            {
                vent = "NW";
            }
            else if (rotZ >= 247.5f && rotZ < 292.5f)
            {
                vent = "W";
            }
            else if (rotZ >= 292.5f && rotZ < 337.5f)
            {
                vent = "SW";
            }
        }
        else if (damagerObject.playfieldObjectType == "Melee")
        {
            rotZ = ((Melee)damagerObject).meleeContainerTr.eulerAngles.z;
            if (rotZ < 22.5f || rotZ >= 337.5f)
            {
                vent = "W";
            }
            else if (rotZ >= 22.5f && rotZ < 67.5f)
            {
                vent = "SW";
            }
            else if (rotZ >= 67.5f && rotZ < 112.5f)
            {
                vent = "S";
            }
            else if (rotZ >= 112.5f && rotZ < 157.5f)
            {
                vent = "SE";
            }
            else if (rotZ >= 157.5f && rotZ < 202.5f)
            {
                vent = "E";
            }
            else if (rotZ >= 202.5f && rotZ < 247.5f)
            {
                vent = "NE";
            }
            else if (rotZ >= 247.5f && rotZ < 292.5f)
            {
                vent = "N";
            }
            else if (rotZ >= 292.5f && rotZ < 337.5f)
            {
                vent = "NW";
            }
        }
        else if (damagerObject.playfieldObjectType == "Item")
        {
            rotZ = ((Item)damagerObject).tr.eulerAngles.z;
            if (rotZ < 22.5f || rotZ >= 337.5f)
            {
                vent = "S";
            }
            else if (rotZ >= 22.5f && rotZ < 67.5f)
            {
                vent = "SE";
            }
            else if (rotZ >= 67.5f && rotZ < 112.5f)
            {
                vent = "E";
            }
            else if (rotZ >= 112.5f && rotZ < 157.5f)
            {
                vent = "NE";
            }
            else if (rotZ >= 157.5f && rotZ < 202.5f)
            {
                vent = "N";
            }
            else if (rotZ >= 202.5f && rotZ < 247.5f)
            {
                vent = "NW";
            }
            else if (rotZ >= 247.5f && rotZ < 292.5f)
            {
                vent = "W";
            }
            else if (rotZ >= 292.5f && rotZ < 337.5f)
            {
                vent = "SW";
            }
        }
        return vent;
    }
    public string FindSprayDir(PlayfieldObject damagerObject)
    {
        // Mirrors the hit direction to its opposite, so the water leaves away from the impact. A
        // bullet at 100 degrees gives "E", which becomes "W".
        string hydrantDir = this.GetDamageDir(damagerObject);
        if(hydrantDir == "N")
        {
            hydrantDir = "S";
        }
        else if (hydrantDir == "NE")
        {
            hydrantDir = "SW";
        }
        else if (hydrantDir == "E")
        {
            hydrantDir = "W";
        }
        else if (hydrantDir == "SE")
        {
            hydrantDir = "NW";
        }
        else if (hydrantDir == "S")
        {
            hydrantDir = "N";
        }
        else if (hydrantDir == "SW")
        {
            hydrantDir = "NE";
        }
        else if (hydrantDir == "W")
        {
            hydrantDir = "E";
        }
        else if (hydrantDir == "NW")
        {
            hydrantDir = "SE";
        }
        // A multiplayer non-server peer also reports the break, with this direction, through the
        // local player's objectMult. ObjectAction handles that action by name.
        if (gc.multiplayerMode && !gc.serverPlayer)
        {
            gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "BreakHydrant", hydrantDir);
        }
        return hydrantDir;
    }
    /// <summary>
    /// State becomes 1 on every peer, but only the server walks for blockers and adjusts pathing.
    /// The coroutine restores the threshold one frame later. A noise of radius 2 is attributed to
    /// the last hitter. tempCanOwnCheck is raised only around the server's OwnCheck call.
    /// </summary>
    public void BreakHydrant()
    {
        this.state = 1;
        gc.audioHandler.Play(this, "FireHydrantBreak");
        if (gc.serverPlayer)
        {
            this.SetupDangerStart();
        }
        this.StartCoroutine(this.SetupBrokenFireHydrant());
        this.tempCanOwnCheck = true;
        gc.spawnerMain.SpawnNoise(this.tr.position, 2f, null, null, this.lastHitByAgent);
        if (this.lastHitByAgent != null)
        {
            if (gc.serverPlayer)
            {
                gc.OwnCheck(this.lastHitByAgent, this.go, "Normal", 1);
            }
        }
        this.tempCanOwnCheck = false;
    }
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // Damage of exactly 30 already destroys. Smaller positive damage to an intact hydrant
        // breaks it, and zero damage does nothing here.
        if (damageAmount >= this.damageThreshold)
        {
            this.DestroyMe(damagerObject);
        }
        else if (this.state == 0 && damageAmount > 0)
        {
            bool willSpray = true;
            // With no known hitter the hydrant breaks using its current direction, without
            // FindSprayDir. With a hitter, the direction is computed and the hydrant broken only
            // for one of three cases: a local player's hit, a non-player hit seen on the server,
            // or an item hit that must spawn its explosion on clients. Otherwise this peer does
            // not break it.
            if (this.lastHitByAgent != null)
            {
                if (this.lastHitByAgent.localPlayer || (gc.serverPlayer && this.lastHitByAgent.isPlayer == 0) || (FindMustSpawnExplosionOnClients(damagerObject) && damagerObject.playfieldObjectType == "Item"))
                {
                    this.direction = this.FindSprayDir(damagerObject);
                }
                else
                {
                    willSpray = false;
                }
            }
            
            if (willSpray)
            {
                this.BreakHydrant();
            }
        }
    }
    /// <summary>
    /// Waits one frame, then sets the threshold back to 30 after the break.
    /// </summary>
    IEnumerator SetupBrokenFireHydrant()
    {
        yield return null;
        this.damageThreshold = 30;
    }
    /// <summary>
    /// Runs once per destruction because of the destroying flag. It fades the water sound,
    /// reapplies the graph update with tag 0 and asks agents to repath. Only the server spawns the
    /// water explosion, and spawnedExplosion stops it from being spawned twice.
    /// </summary>
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        if (!this.destroying)
        {
            gc.audioHandler.Fade(this, "WaterFire");
            this.pathingHelper.GetComponent<GraphUpdateScene>().setTag = (int)0;
            this.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            this.ChangePathing();
            if (gc.serverPlayer && !this.spawnedExplosion)
            {
                this.spawnedExplosion = true;
                gc.spawnerMain.SpawnExplosion(damagerObject, this.tr.position, "Water", false, -1, false, FindMustSpawnExplosionOnClients(damagerObject));
            }
            base.DestroyMe(damagerObject);
        }
    }
    /// <summary>
    /// Raises the danger helper's graph penalty to 100000 and lets the spawner apply it in a
    /// coroutine.
    /// </summary>
    void UpdateDanger()
    {
        this.dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
        this.StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(this.dangerHelper.danger));
    }
    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        // The direction arrives in extraString. noMoreObjectActions is cleared after every call,
        // so it suppresses only a single action.
        if(this.noMoreObjectActions == false && myAction == "BreakHydrant")
        {
            this.direction = extraString;
            this.BreakHydrant();
        }
        this.noMoreObjectActions = false;
    }
    /// <summary>
    /// Clears the timer, then after 0.15 seconds fades the water sound if the timer has risen above
    /// 0.1.
    /// </summary>
    public IEnumerator StartedWater(Bullet myBullet)
    {
        this.timeSinceLastWaterSpewed = 0;
        yield return new WaitForSeconds(0.15f);
        if (this.timeSinceLastWaterSpewed > 0.1f)
        {
            gc.audioHandler.Fade(this, "WaterFire");
        }
    }
    /// <summary>
    /// Zeroed timers make the next ObjectUpdate fire a bullet at once. Only the server sets the
    /// broken state and forces repathing for agents whose sprites are in the danger collider list.
    /// </summary>
    public void StartSpewing()
    {
        this.timeSinceLastBullet = 0f;
        this.timeSinceLastPathChange = 0f;
        if (gc.serverPlayer)
        {
            this.state = 1;
        }
        if (gc.serverPlayer)
        {
            List<GameObject> agentsInDanger = dangerHelper.danger.colliderList;
            for (int i = 0; i < agentsInDanger.Count; i++)
            {
                GameObject checkMe = agentsInDanger[i];
                if (checkMe != null && checkMe.CompareTag("AgentSprite"))
                {
                    checkMe.GetComponent<ObjectSprite>().agent.pathfindingAI.rePath = true;
                }
            }
        }
    }
    /// <summary>
    /// Flips between working and not working through the overrides below, which call the base class
    /// first.
    /// </summary>
    public void ToggleFunctional()
    {
        if (this.functional)
        {
            this.MakeNonFunctional(null);
        }
        else
        {
            this.MakeFunctional();
        }
    }
    public override void MakeFunctional()
    {
        base.MakeFunctional();
        // SwitchOn runs only on a change from non-functional to functional, so repeated calls do
        // not redo the danger setup.
        if (!this.functional)
        {
            this.functional = true;
            this.SwitchOn();
        }
    }
    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // SwitchOff runs only on a change from functional to non-functional.
        if (this.functional)
        {
            this.functional = false;
            this.SwitchOff();
        }
    }
    /// <summary>
    /// Fades the water sound on every peer. The server, when a danger object exists, releases
    /// agents inside it from forced standing or running, clears its penalty, refreshes tile
    /// penalties there and destroys it.
    /// </summary>
    public void SwitchOff()
    {
        gc.audioHandler.Fade(this, "WaterFire");
        if (gc.serverPlayer && dangerHelper.danger != null)
        {
            List<GameObject> agentsInDanger = dangerHelper.danger.colliderList;
            for (int i = 0; i < agentsInDanger.Count; i++)
            {
                GameObject checkMe = agentsInDanger[i];
                if (checkMe != null && checkMe.CompareTag("AgentSprite"))
                {
                    Agent checkAgent = checkMe.GetComponent<ObjectSprite>().agent;
                    checkAgent.SetTempDontMove(false);
                    checkAgent.SetTempRun(false, 0);
                }
            }

            dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
            dangerHelper.danger.GetComponent<GraphUpdateScene>().Apply();
            gc.tileInfo.RefreshPenalties(this.dangerHelper.danger.tr.position);
            this.dangerHelper.danger.DestroyMe(false);
        }
    }
    public void SwitchOn()
    {
        this.SetupDangerStart();
    }
    /// <summary>
    /// Sprays only while the hydrant is not destroyed or being destroyed, is functional and has
    /// state 1. Bullets come every 0.05 seconds while activeObject is true. The countdown keeps
    /// falling while inactive, so a bullet fires as soon as the object becomes active again.
    /// </summary>
    public override void ObjectUpdate()
    {
        if (!this.destroyed && !this.destroying && this.functional && this.state == 1)
        {
            timeSinceLastBullet -= Time.deltaTime;
            timeSinceLastPathChange -= Time.deltaTime;
            if (timeSinceLastBullet <= 0f && this.activeObject)
            {
                timeSinceLastBullet = 0.05f;
                Bullet bullet = gc.spawnerMain.SpawnBullet(this.tr.position, bulletStatus.Water, this);
                float rotZ = 0;
                // Same direction-to-angle table as SetupDangerStart, so bullets travel the way the
                // pathing box was laid out.
                switch (direction)
                {
                    case "N":
                        rotZ = 0f;
                        break;
                    case "NW":
                        rotZ = 45f;
                        break;
                    case "W":
                        rotZ = 90f;
                        break;
                    case "SW":
                        rotZ = 135f;
                        break;
                    case "S":
                        rotZ = 180f;
                        break;
                    case "SE":
                        rotZ = 225f;
                        break;
                    case "E":
                        rotZ = 270f;
                        break;
                    case "NE":
                        rotZ = 315f;
                        break;
                }
                bullet.tr.rotation = Quaternion.Euler(0f, 0f, rotZ);
                // Moves each bullet 0.16 forward so it starts off the hydrant's centre.
                bullet.movement.MoveForwardTransform(0.16f / 1f);
                gc.audioHandler.Play(this, "WaterFire");
                // Every bullet restarts StartedWater, which clears the water timer and checks it
                // again 0.15 seconds later.
                this.StartCoroutine(this.StartedWater(bullet));
            }
            if (gc.serverPlayer)
            {
                // On the server the path-change countdown resets to 0.2 seconds whenever it runs
                // out.
                if (timeSinceLastPathChange <= 0f)
                {
                    timeSinceLastPathChange = 0.2f;
                }
            }
        }
    }
}
