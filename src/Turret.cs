/*
 * A wall-mounted gun that the server aims and fires at the nearest qualifying agent, but only
 * while at least one security camera is registered as watching it. The synced targets string picks
 * which agents count as opponents in isOpponent. Players change it through hack buttons; a client
 * applies the new value locally and forwards it as an object action, so the server reruns
 * SetTargetRelationships. The server works out placement and facing in Start and stores the angle
 * in initialTurretRotation, which clients apply once loading finishes. Each server shot is
 * broadcast as a FireGun action carrying a random bullet ID and the target's network ID, so
 * clients spawn a matching bullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Turret : ObjectReal
{
    //Chunk sync vars
    public string targets
    {
        // Reads use the plain ora field, but writes go through the Network-prefixed property,
        // which in UNet is the generated SyncVar setter that carries the value to other peers.
        // Expected values are "Owners", "NonOwners" and "Everyone"; isOpponent returns false for
        // any other string.
        get { return ora.objectString1; }
        set { ora.NetworkobjectString1 = value; }
    }
    public float initialTurretRotation
    {
        // This is the z Euler angle in degrees that the server computes in Start. Clients copy it
        // onto their transform in SetClientRotation.
        get { return ora.objectFloat1; }
        set { ora.NetworkobjectFloat1 = value; }
    }

    //Other object-specific vars
    public List<Agent> agentsWhoObjectHates = new List<Agent>();
    /// <summary>
    /// FindOpponent rebuilds this list on every call. It holds agents that pass isOpponent, stand
    /// on a floor tile, are within 9 units, are in line of sight and are seen by at least one
    /// camera in camerasViewingReal.
    /// </summary>
    public List<Agent> agentsInView = new List<Agent>();
    /// <summary>
    /// Only the count is read here. A nonzero count is what enables targeting in ObjectUpdate.
    /// </summary>
    public List<int> camerasViewing = new List<int>();
    /// <summary>
    /// A candidate agent must appear in the agentsInView list of at least one of these cameras
    /// before the turret will target it.
    /// </summary>
    public List<SecurityCam> camerasViewingReal = new List<SecurityCam>();
    /// <summary>
    /// This is the current target. While it is null, ObjectUpdate neither turns the turret nor
    /// fires.
    /// </summary>
    public Agent opponent;
    public int stage;
    public float timeToNextStage;
    /// <summary>
    /// Counts down only while there is a target. A shot fires when it reaches zero or below, and
    /// the timer is then reset to 0.3 seconds, or 0.2 for a super turret.
    /// </summary>
    public float timeSinceLastBullet;
    /// <summary>
    /// Any collider on these layers between the turret and an agent blocks line of sight in
    /// HasLOSObject360.
    /// </summary>
    public LayerMask myLayerMaskEfficient;
    Movement movement;
    /// <summary>
    /// Start sets this on deep endless levels. It shortens the firing interval and raises
    /// damageThreshold from 15 to 30.
    /// </summary>
    public bool superTurret;

    //Sets the variables for this object
    public void SetVars()
    {
        //Shifting, rotating vars
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;

        //Main object vars
        interactable = false;
        attachedToWall = true;
        hackable = true;
        hazardType = "NoFlee";
        timeToNextStage = 3.0f;
        // A single hit of at least this amount destroys the turret (see DamagedObject); smaller
        // hits are not added up here.
        damageThreshold = 15;
        movement = GetComponent<Movement>();
        // Tutorial levels disable spawnChanceSpecial; every other level type enables it.
        if (gc.levelType == "Tutorial")
        {
            spawnChanceSpecial = false;
        }
        else
        {
            spawnChanceSpecial = true;
        }
        electronic = true;
        canChargeRobot = true;
        canExplosiveStimulate = true;
        aimAtObject = true;
        attractAutoAim = true;

        //Extra stuff!
        hasUpdate = true;
    }

    //Revert vars for recycling object, also stop all couroutines
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        opponent = null;
        stage = 0;
        timeSinceLastBullet = 0.0f;
        // The synced values are only written when they differ from the reset value, which avoids a
        // needless SyncVar write.
        if (targets != "")
        {
            targets = "";
        }
        if (initialTurretRotation != 0)
        {
            initialTurretRotation = 0;
        }
        // Clearing agentsWhoObjectHates lets a reused turret stir up hatred again against agents
        // it already shot in an earlier life.
        agentsWhoObjectHates.Clear();
        agentsInView.Clear();
        camerasViewing.Clear();
        camerasViewingReal.Clear();
        superTurret = false;
        // This stops SpawnObjectAgentAtStart or SetClientRotation if either is still waiting when
        // the object is recycled.
        StopAllCoroutines();
    }

    //SetVars() before Start!
    protected override void Awake()
    {
        base.Awake();
        SetVars();
        movement = GetComponent<Movement>();
    }

    /// <summary>
    /// This reapplies the SetVars defaults when a pooled instance is reused, because Awake does not
    /// run again.
    /// </summary>
    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
    }

    //Called when the object spawns in
    protected override void Start()
    {
        base.Start();
        // The server gives every new turret the default mode, which shoots agents that are not its
        // owners.
        if (gc.serverPlayer)
        {
            targets = "NonOwners";
        }

        // Without the QuickGame challenge, the turret becomes super from endless level 10 upward;
        // with QuickGame, from level 7. For example, level 8 gives a super turret under QuickGame
        // and a normal one otherwise.
        if ((!gc.challenges.Contains("QuickGame") && gc.sessionDataBig.curLevelEndless > 9) || (gc.challenges.Contains("QuickGame") && gc.sessionDataBig.curLevelEndless > 6))
        {
            superTurret = true;
            damageThreshold = 30;
            ChangeSprite("Turret2");
            ChangeObjectRealName(gc.nameDB.GetName("Turret2", "Object"));
        }

        TileData myTileData = gc.tileInfo.GetTileData(tr.position);
        // The server removes a turret that spawned on a dangerous, conveyor or hole tile. It
        // returns before the object agent coroutine starts and before any placement. Clients go on
        // with the rest of Start.
        if (myTileData.dangerousToWalk || myTileData.conveyorBelt || myTileData.hole)
        {
            if (gc.serverPlayer)
            {
                RemoveMe();
                return;
            }
        }

        StartCoroutine(SpawnObjectAgentAtStart());
        
        // The hitbox is resized only outside the streaming world.
        if (!gc.streamingWorld)
        {
            objectHitbox.offset = new Vector2(0.16f, 0f);
            objectHitbox.size = new Vector2(0.8f, 0.8f);
        }

        // Only the server resolves direction into a rotation and position offset. Clients get the
        // result through the synced initialTurretRotation.
        if (gc.serverPlayer) // <-- serer only for direction
        {
            switch (direction)
            {
                // Facing north is 90°, which points tr.right upward. A wall 0.64 to the left,
                // tested 0.16 below, turns the turret diagonally to 45° and nudges it 0.16 left as
                // well as down. A wall to the right gives 135° and a nudge to the right. With
                // neither, the turret only moves 0.16 down.
                case "N":
                    tr.rotation = Quaternion.Euler(0f, 0f, 90f);
                    if (gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y - 0.16f)).wallMaterial != wallMaterialType.None)
                    {
                        tr.rotation = Quaternion.Euler(0f, 0f, 45f);
                        tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y - 0.16f, tr.position.z);
                    }
                    else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y - 0.16f)).wallMaterial != wallMaterialType.None)
                    {
                        tr.rotation = Quaternion.Euler(0f, 0f, 135f);
                        tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y - 0.16f, tr.position.z);
                    }
                    else
                    {
                        tr.position = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
                    }
                    break;

                // South mirrors north at 270°, with corner angles of 315° and 225° and an upward
                // shift of 0.14. The side wall tests still sample 0.16 below the position.
                case "S":
                    tr.rotation = Quaternion.Euler(0f, 0f, 270f);
                    if (gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y - 0.16f)).wallMaterial != wallMaterialType.None)
                    {
                        tr.rotation = Quaternion.Euler(0f, 0f, 315f);
                        tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y + 0.14f, tr.position.z);
                    }
                    else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y - 0.16f)).wallMaterial != wallMaterialType.None)
                    {
                        tr.rotation = Quaternion.Euler(0f, 0f, 225f);
                        tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y + 0.14f, tr.position.z);
                    }
                    else
                    {
                        tr.position = new Vector3(tr.position.x, tr.position.y + 0.14f, tr.position.z);
                    }
                    break;

                // East and west only get a fixed rotation and a 0.16 shift back from the facing
                // side; no corner is checked.
                case "E":
                    tr.rotation = Quaternion.Euler(0f, 0f, 0f);
                    tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y, tr.position.z);
                    break;

                case "W":
                    tr.rotation = Quaternion.Euler(0f, 0f, 180f);
                    tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y, tr.position.z);
                    break;
            }
            // Reading eulerAngles gives the final angle in the 0–360 range. For example, a north
            // turret with a wall on its left stores 45.
            initialTurretRotation = tr.eulerAngles.z;
        }
        else
        {
            StartCoroutine(SetClientRotation());
        }
    }

    /// <summary>
    /// On clients, this yields one frame at a time until the starting chunk has streamed in, or
    /// until the early load completes in a normal world. Only then does it apply the synced angle
    /// from the server.
    /// </summary>
    IEnumerator SetClientRotation()
    {
        if (gc.streamingWorld)
        {
            while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
            {
                yield return null;
            }
        }
        else
        {
            while (!gc.loadCompleteEarly)
            {
                yield return null;
            }
        }
        tr.rotation = Quaternion.Euler(0f, 0f, initialTurretRotation);
    }

    public override void Trap(Agent myAgent)
    {
        // Trapping a turret switches it on.
        base.Trap(myAgent);
        MakeFunctional();
    }

    //On successful button press
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);

        // Remote hacking starts only when tempNoOperating is not set.
        if (!tempNoOperating)
        {
            HackObject(agent);
        }
    }

    public override void FinishedOperating()
    {
        // When the operation ends, the mode buttons are shown again only if the agent was
        // interacting from afar.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
    }

    //Determine UI buttons, and show as neccecary
    public override void DetermineButtons()
    {
        base.DetermineButtons();

        //AttackOwners
        buttons.Add("TurretAttackOwners");
        if (targets == "Owners")
        {
            buttonsExtra.Add(" *");
        }
        else
        {
            buttonsExtra.Add("");
        }

        //AttackNonOwners
        buttons.Add("TurretAttackNonOwners");
        if (targets == "NonOwners")
        {
            buttonsExtra.Add(" *");
        }
        else
        {
            buttonsExtra.Add("");
        }

        //AttackEveryone
        buttons.Add("TurretAttackEveryone");
        if (targets == "Everyone")
        {
            buttonsExtra.Add(" *");
        }
        else
        {
            buttonsExtra.Add("");
        }

        // HackExplode is offered to a Hacker with the super special ability, or to any agent with
        // the HacksBlowUpObjects trait. Its empty extra entry keeps the two lists aligned.
        if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
        {
            buttons.Add("HackExplode");
            buttonsExtra.Add("");
        }
    }

    //On a UI button press determined in DetermineButtons - Client Sends Button Press to server
    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        // On the server, each mode button updates relationships at once. A client sets targets
        // locally and sends the same action name through its objectMult, so the server repeats the
        // change in ObjectAction. RefreshButtons then moves the " *" marker.
        switch (buttonText)
        {
            case "TurretAttackEveryone":
                targets = "Everyone";
                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackEveryone");
                }
                RefreshButtons();
                break;

            case "TurretAttackAllies":
                targets = "Allies";
                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackAllies");
                }
                RefreshButtons();
                break;

            case "TurretAttackEnemies":
                targets = "Enemies";
                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackEnemies");
                }
                RefreshButtons();
                break;

            case "TurretAttackOwners":
                targets = "Owners";
                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackOwners");
                }
                RefreshButtons();
                break;

            case "TurretAttackNonOwners":
                targets = "NonOwners";
                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackNonOwners");
                }
                RefreshButtons();
                break;

            default:
                // Any button not listed here, including HackExplode, ends the interaction after
                // the base handling has run.
                StopInteraction();
                break;
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        // If noMoreObjectActions is set when the base call returns, the turret skips its own
        // handling. The flag is cleared right after, so it affects this one action only.
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "TurretAttackEveryone":
                    targets = "Everyone";
                    SetTargetRelationships();
                    break;

                case "TurretAttackAllies":
                    targets = "Allies";
                    SetTargetRelationships();
                    break;

                case "TurretAttackEnemies":
                    targets = "Enemies";
                    SetTargetRelationships();
                    break;

                case "TurretAttackOwners":
                    targets = "Owners";
                    SetTargetRelationships();
                    break;

                case "TurretAttackNonOwners":
                    targets = "NonOwners";
                    SetTargetRelationships();
                    break;

                case "FireGun":
                    // extraFloat carries the bullet net ID chosen by the server in FireGun, and
                    // extraObject is the target, whose network ID the client resolves.
                    FireGun((int)extraFloat, extraObject.objectNetID);
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    /// <summary>
    /// For each agent, whatever its brain state: if it counts as an opponent under the current
    /// mode, hate and strikes toward the object agent drop to 0 and both sides become Neutral. If
    /// it is not an opponent but shares the turret's owner, both sides become Aligned. Every other
    /// agent keeps its existing relationships.
    /// </summary>
    public void SetTargetRelationships()
    {
        //Relationships of object
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            if (isOpponent(gc.agentList[i], false))
            {
                gc.agentList[i].relationships.SetRelHate(objectAgent, 0);
                gc.agentList[i].relationships.SetStrikes(objectAgent, 0);
                gc.agentList[i].relationships.SetRel(objectAgent, "Neutral");
                objectAgent.relationships.SetRel(gc.agentList[i], "Neutral");
            }
            else
            {
                if (gc.agentList[i].ownerID == owner)
                {
                    gc.agentList[i].relationships.SetRelHate(objectAgent, 0);
                    gc.agentList[i].relationships.SetStrikes(objectAgent, 0);
                    gc.agentList[i].relationships.SetRel(objectAgent, "Aligned");
                    objectAgent.relationships.SetRel(gc.agentList[i], "Aligned");
                }
            }
        }
    }

    public void ToggleFunctional()
    {
        if (functional)
        {
            MakeNonFunctional(null);
        }
        else
        {
            MakeFunctional();
        }
    }
    public void SwitchOn()
    {

    }
    public void SwitchOff()
    {

    }
    public override void MakeFunctional()
    {
        // The functional flag is only flipped on an actual change, so SwitchOn runs once per
        // transition from off to on.
        base.MakeFunctional();
        if (!functional)
        {
            functional = true;
            SwitchOn();
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        // Switching off also removes the turret's light.
        base.MakeNonFunctional(damagerObject);
        if (functional)
        {
            functional = false;
            DestroyLightReal();
            SwitchOff();
        }
    }

    /// <summary>
    /// The result depends only on the linecast. Any hit on myLayerMaskEfficient along the segment
    /// blocks the view, whatever the turret is facing.
    /// </summary>
    public bool HasLOSObject360(PlayfieldObject playfieldObject, float myDist)
    {
        float angle = Vector2.Angle(playfieldObject.tr.position - tr.position, tr.right);
        RaycastHit2D hit = Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskEfficient);
        if (hit)
        {
            return false;
        }

        return true;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // For example, a 20-damage hit destroys a normal turret (threshold 15) but not a super
        // turret (threshold 30).
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public bool isOpponent(Agent myAgent, bool brainMustBeActive)
    {
        // Agents that are invisible, ghosts, object agents or carry the InvisibleToCameras trait
        // are never opponents, and when brainMustBeActive is set neither are agents with an
        // inactive brain. Prisoners (prisoner > 0) are excluded unless their ownerID is nonzero.
        if ((!brainMustBeActive || myAgent.brain.active) && !myAgent.invisible && !myAgent.ghost && !myAgent.objectAgent && (myAgent.prisoner <= 0 || myAgent.ownerID != 0) && !myAgent.statusEffects.hasTrait("InvisibleToCameras"))
        {
            if (targets == "NonOwners")
            {
                // A sector of 0 means chunk alone decides. For example, a turret with owner 3 in
                // chunk 5 and sector 0 treats an owner-3 agent from chunk 7 as a non-owner. Among
                // agents that pass the filter above, Owners and NonOwners are exact complements.
                if (myAgent.ownerID != owner || (myAgent.startingChunk != startingChunk && (startingSector == 0 || myAgent.startingSector != startingSector)))
                {
                    return true;
                }
            }
            else if (targets == "Owners")
            {
                if (myAgent.ownerID == owner && (myAgent.startingChunk == startingChunk || (startingSector != 0 && myAgent.startingSector == startingSector)))
                {
                    return true;
                }
            }
            else if (targets == "Everyone")
            {
                return true;
            }
        }
        return false;
    }

    public void FindOpponent()
    {
        if (functional && !destroyed)
        {
            agentsInView.Clear();
            opponent = null;
            // A candidate must pass each filter in turn: isOpponent with an active brain, a tile
            // that has floor, a distance under 9 units, a clear line of sight, and being seen by
            // at least one registered camera.
            for (int i = 0; i < gc.activeBrainAgentList.Count; i++)        
            {
                Agent thisAgent = gc.activeBrainAgentList[i];
                if (isOpponent(thisAgent, true))
                {
                    if (thisAgent.curTileData.floorMaterial != floorMaterialType.None)
                    {
                        float dist = Vector2.Distance(thisAgent.curPosition, curPosition);
                        if (dist < 9)
                        {
                            //Use las between our position and tiles too
                            if (HasLOSObject360(thisAgent, dist))
                            {
                                bool found = false;
                                //Check for security cameras who can view me
                                for (int k = 0; k < camerasViewingReal.Count; k++)
                                {
                                    if (camerasViewingReal[k].agentsInView.Contains(thisAgent))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (found)
                                {
                                    agentsInView.Add(thisAgent);
                                }
                            }
                        }
                    }
                }
            }
        }


        opponent = null;
        Agent closestOpponent = null;
        // This starting distance exceeds any candidate's, since candidates are within 9 units.
        // Because the comparison is strict, a tie keeps the earlier agent in the list.
        float closestDist = 100000;
        for (int i = 0; i < agentsInView.Count; i++)
        {
            float dist = Vector2.Distance(tr.position, agentsInView[i].tr.position);
            if (dist < closestDist)
            {
                closestOpponent = agentsInView[i];
                closestDist = dist;
            }
        }

        if (closestOpponent != null)
        {
            opponent = closestOpponent;
        }
    }

    public void FireGun(int bulletNetID, NetworkInstanceId opponentID)
    {
        if (functional)
        {
            //Set opponent reference just in case
            if (!gc.serverPlayer)
            {
                opponent = ClientScene.FindLocalObject(opponentID).GetComponent<Agent>();
            }

            if (opponent != null)
            {
                // The bullet spawns at the turret, turns toward the target and is moved 0.48 units
                // along its heading before flight.
                Bullet bullet = gc.spawnerMain.SpawnBullet(tr.position, bulletStatus.Normal, this);
                bullet.movement.RotateToObjectOffsetTr(opponent.go);
                bullet.movement.MoveForwardTransform(0.48f);
                gc.audioHandler.Play(this, "MachineGunFire");
                if (gc.multiplayerMode)
                {
                    // The server ignores the bulletNetID argument (ObjectUpdate passes -1), picks
                    // a new ID from 0 to 9999 and broadcasts it with the target's network ID.
                    // Clients reuse that ID so their bullet matches. In single player no ID is
                    // assigned.
                    if (gc.serverPlayer)
                    {
                        bullet.bulletNetID = Random.Range(0, 10000);
                        opponentID = opponent.objectNetID;
                        gc.playerAgent.objectMult.ObjectAction(objectNetID, "FireGun", bullet.bulletNetID, opponentID);
                    }
                    else // Client side
                    {
                        bullet.bulletNetID = bulletNetID;
                    }
                }
            }
        }
    }

    //Rigidbody is set based on if the object is active or not + isSimulated
    public override void SimulateRb(bool isSimulated, bool changeStatus)
    {
        // changeStatus only records isSimulated in simulatedRb. Actual physics follows activity
        // and destruction state alone: when the object is inactive, destroying or destroyed, both
        // bodies stop simulating and are put to sleep.
        if (changeStatus)
        {
            simulatedRb = isSimulated;
        }
        if (activeObject && !destroying && !destroyed)
        {
            rb.simulated = true;
            objectSprite.rb.simulated = true;
        }
        else
        {
            rb.simulated = false;
            objectSprite.rb.simulated = false;
            rb.Sleep();
            objectSprite.rb.Sleep();
        }
    }

    public override void ObjectUpdate()
    {
        // All targeting and firing runs on the server. When no camera is registered, the target
        // and the view list are cleared every update.
        if (!destroyed && functional && activeObject && gc.serverPlayer)
        {
            if (camerasViewing.Count > 0)
            {
                FindOpponent();
            }
            else
            {
                agentsInView.Clear();
                opponent = null;
            }

            if (opponent != null)
            {
                timeSinceLastBullet -= Time.deltaTime;
                Vector2 bulletDirection = (opponent.tr.position - tr.position).normalized;
                // Atan2 gives the heading to the target in degrees; a target straight above gives
                // 90°, the same as a north-facing turret.
                float bulletAngle = Mathf.Atan2(bulletDirection.y, bulletDirection.x) * Mathf.Rad2Deg;
                Quaternion newBulletRotation = Quaternion.Euler(0, 0, bulletAngle);
                // Slerp by deltaTime × 15 turns the turret a fraction of the remaining angle each
                // frame, about 0.25 at 60 fps, so it eases toward the target.
                tr.rotation = Quaternion.Slerp(tr.rotation, newBulletRotation, Time.deltaTime * 15f);
                if (timeSinceLastBullet <= 0)
                {
                    // The intervals give about five shots per second for a super turret and about
                    // 3.3 for a normal one.
                    if (superTurret)
                    {
                        timeSinceLastBullet = 0.2f;
                    }
                    else
                    {
                        timeSinceLastBullet = 0.3f;
                    }
                    FireGun(-1, NetworkInstanceId.Invalid);
                    // The first time the turret fires on a given agent, every agent whose
                    // relationship to that agent is Aligned, Loyal or Submissive gains 5 hate
                    // toward the turret's object agent. The hates list makes this happen once per
                    // target until the turret is recycled.
                    if (!agentsWhoObjectHates.Contains(opponent))
                    {
                        agentsWhoObjectHates.Add(opponent);
                        for (int i = 0; i < gc.agentList.Count; i++)
                        {
                            string rel = gc.agentList[i].relationships.GetRel(opponent);
                            if (rel == "Aligned" || rel == "Loyal" || rel == "Submissive")
                            {
                                gc.agentList[i].relationships.AddRelHate(objectAgent, 5);
                            }
                        }
                    }
                }
            }
        }
    }
}
