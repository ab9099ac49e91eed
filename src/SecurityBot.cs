/*
 * Turns a placed object into a self-propelled ram: once started it drives straight in its facing
 * direction, hitting agents, items and objects, and breaking soft walls until something sturdy
 * stops and destroys it. On the server, RefrigeratorRun applies the moving state and sends
 * "RefrigeratorRunClients" so other machines apply the same state. Clients forward
 * "RefrigeratorRun" through ObjectAction instead. ObjectUpdate moves the object while running is
 * set and accumulates timeRunning, and the collision handlers read that timer before stopping or
 * breaking anything.
 */
using UnityEngine;

public class SecurityBot : ObjectReal
{
    /// <summary>
    /// Seconds spent running, added up in ObjectUpdate; hard hits and object damage are ignored
    /// until it passes 0.1, so contact in the first frames after starting does not end the run.
    /// </summary>
    private float timeRunning;
    /// <summary>
    /// Agent that started the run, passed as the causer when the object destroys itself; it is set
    /// only on the server path of RefrigeratorRun.
    /// </summary>
    private Agent myCauserAgent;

    /// <summary>
    /// Stored in ora.bool2 rather than a field of this class, so Start can read a value already set
    /// there and re-enter the moving state.
    /// </summary>
    public bool running
    {
        get
        {
            return ora.bool2;
        }
        set
        {
            ora.bool2 = value;
        }
    }

    public Collider2D movingObjectItemCollider;
    public Rigidbody2D movingObjectItemColliderRb;

    /// <summary>
    /// Called from both Awake and RecycleAwake so fresh and recycled instances start with the same
    /// settings; in the HomeBase level the object cannot be interacted with.
    /// </summary>
    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        chestMoneyTier = 1;
        chestReal = true;
        noLight = true;
        shiftAmountN = 0.36f;
        shiftAmountEW = 0.2f;
        damageThreshold = 30;
        chestType = "Steal";
        hackable = true;
        pickUppable = true;
        customShadow = true;

        if(gc.levelType == "HomeBase")
        {
            interactable = false;
        }

        itemObjectStatusEffect = "Frozen";
        hasUpdate = true;
    }

    /// <summary>
    /// Clears the run state, timer and causer and stops coroutines; the sprite body is re-enabled
    /// because SimulateRb turns it off during destruction.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();

        if (running)
        {
            running = false;
        }

        timeRunning = 0;
        myCauserAgent = null;
        StopAllCoroutines();
        objectSprite.rb.simulated = true;
    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();
        // Needs a child named "MovingObjectItemCollider" with a BoxCollider2D and a Rigidbody2D;
        // SimulateRb uses that body without a null check.
        movingObjectItemCollider = tr.Find("MovingObjectItemCollider").GetComponent<BoxCollider2D>();
        movingObjectItemColliderRb = movingObjectItemCollider.GetComponent<Rigidbody2D>();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
    }

    protected override void Start()
    {
        base.Start();

        // An object already marked running when it starts reapplies the moving state locally.
        if (running)
        {
            RefrigeratorRunClients();
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        ShowChest();
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);

        // Hacking from a distance is refused while broken or temporarily not operating.
        if (!isBroken() && !tempNoOperating)
        {
            HackObject(agent);
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);

        if (functional)
        {
            functional = false;
        }
    }

    /// <summary>
    /// Shows the button menu only when the interaction was started from a distance.
    /// </summary>
    public override void FinishedOperating()
    {
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        buttons.Add("RefrigeratorRun");

        // && binds tighter than ||, so HackExplode appears either for a Hacker with the super
        // special ability or for any agent with the HacksBlowUpObjects trait.
        if (interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker" || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
        {
            buttons.Add("HackExplode");
        }
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);

        if (buttonText == "RefrigeratorRun")
        {
            RefrigeratorRun(interactingAgent);
            StopInteraction();
        }
        else
        {
            StopInteraction();
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        // noMoreObjectActions is reset after every call, so it suppresses only one call.
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "RefrigeratorRun":
                    RefrigeratorRun(causerAgent);
                    break;
                case "RefrigeratorRunClients":
                    RefrigeratorRunClients();
                    break;
            }
        }

        noMoreObjectActions = false;
    }

    /// <summary>
    /// Non-server machines only lock interaction locally and send "RefrigeratorRun", which arrives
    /// in ObjectAction and calls this again on the server.
    /// </summary>
    public void RefrigeratorRun(Agent causerAgent)
    {
        if (gc.serverPlayer)
        {
            myCauserAgent = causerAgent;
            interactable = false;
            hackable = false;
            hazardDamage = 5;
            damageThreshold = 30;
            movingObject = true;
            damageOnTouch = true;
            go.isStatic = false;
            // As a trigger the collider does not physically block, so contacts go through
            // ObjectCollide and ObjectCollideWall, which decide what is destroyed.
            objectCollider.isTrigger = true;
            go.layer = 23; //Non Agent Sensing Obstacle
            noBrokenSprite = true;
            running = true;
            causerAgent.objectMult.ObjectAction(objectNetID, "RefrigeratorRunClients");
        }
        else
        {
            interactable = false;
            hackable = false;
            causerAgent.objectMult.ObjectAction(objectNetID, "RefrigeratorRun");
        }
    }

    /// <summary>
    /// Applies the same moving state as the server path but without a causer, and enables both
    /// rigidbodies through SimulateRb.
    /// </summary>
    public void RefrigeratorRunClients()
    {
        interactable = false;
        hackable = false;
        hazardDamage = 5;
        damageThreshold = 30;
        movingObject = true;
        damageOnTouch = true;
        go.isStatic = false;
        objectCollider.isTrigger = true;
        go.layer = 23; //Non Agent Sensing Obstacle
        noBrokenSprite = true;
        running = true;
        SimulateRb(true, true);
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
        if (movingObject)
        {
            MyCollision(collidingObject);
        }
    }

    public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
    {
        base.ObjectCollideWall(collidingObject, isTrigger);
        if (movingObject)
        {
            // Normal and Wood walls are destroyed with sound and a noise, and the object keeps
            // moving; any other wall material counts as a hard hit through MyCollision(null).
            TileData td = gc.tileInfo.GetTileData(collidingObject.transform.position);
            if (td.wallMaterial == wallMaterialType.Normal || td.wallMaterial == wallMaterialType.Wood)
            {
                gc.tileInfo.DestroyWallTileAtPosition(collidingObject.transform.position.x, collidingObject.transform.position.y, true, null);
                gc.audioHandler.Play(this, "WallDestroy");
                gc.spawnerMain.SpawnNoise(tr.position, 2f, this, "Normal", null);
            }
            else
            {
                MyCollision(null);
            }
        }
    }

    /// <summary>
    /// A null argument means a hard wall: after 0.1 s of running, the object stops and destroys
    /// itself.
    /// </summary>
    public void MyCollision(PlayfieldObject collidingObject)
    {
        if(collidingObject == null)
        {
            if(timeRunning > 0.1f)
            {
                running = false;
                DestroyMeGeneric(this, myCauserAgent);
                return; 
            }
        }
        else if (collidingObject.CompareTag("ObjectReal"))
        {
            // Starts true and is cleared for sturdy targets. Such a target stops the object
            // instead of being destroyed.
            bool justDamaged = true;
            ObjectReal collidingObjectReal = (ObjectReal)collidingObject;
            if (!gc.serverPlayer)
            {
                return;
            }
            if (collidingObjectReal.notRealObject == false && timeRunning > 0.1f)
            {
                // Objects on the floor are not destroyed; the collision is passed on to them
                // instead.
                if (collidingObjectReal.OnFloor)
                {
                    collidingObjectReal.ObjectCollide(this, false);
                    return;
                }
                if (collidingObjectReal.cantBeDestroyed)
                {
                    justDamaged = false;
                }
                else if (collidingObjectReal.damageThreshold >= 30 && !collidingObjectReal.damageAccumulates && collidingObject.objectName != "Window")
                {
                    justDamaged = false;
                }

                if (justDamaged)
                {
                    collidingObjectReal.DestroyMeGeneric(this, null);
                }
                else
                {
                    running = false;
                    DestroyMeGeneric(this, myCauserAgent);
                }
            }
        }
        else if (collidingObject.CompareTag("Item"))
        {
            // On the server, a hit item is damaged, knocked back with force 200 and plays a hit
            // sound.
            Item newBullet = (Item)collidingObject;
            if (!gc.serverPlayer)
            {
                return;
            }
            newBullet.Damage(this);
            newBullet.movement.KnockBack(this.gameObject, 200, this);
            gc.audioHandler.Play(newBullet, "BulletHitWall");
        }
        else if (collidingObject.CompareTag("Agent"))
        {
            Agent collidingAgent = (Agent)collidingObject;
            // Each machine handles only agents it controls. Mind-controlled agents with a
            // non-local controller are skipped. The server also skips non-local players, and a
            // client skips every non-local agent.
            if (collidingAgent.oma.mindControlled)
            {
                if (collidingAgent.mindControlAgent != null && collidingAgent.mindControlAgent.localPlayer == false)
                {
                    return;
                }
            }
            else
            {
                if (gc.serverPlayer && collidingAgent.isPlayer > 0 && collidingAgent.localPlayer == false)
                {
                    return;
                }
                else if (gc.serverPlayer == false && collidingAgent.localPlayer == false)
                {
                    return;
                }
            }
            // The agent stays in recentlyHitAgents for 0.1 s, so touching it on consecutive frames
            // counts as one hit.
            if (gc.recentlyHitAgents.Contains(collidingAgent))
            {
                return;
            }
            if (!collidingAgent.objectAgent && !collidingAgent.disappeared && !collidingAgent.ghost)
            {
                // On a client, the local player agent is recorded as the hitter of a
                // mind-controlled agent before the damage is applied.
                if (!gc.serverPlayer && collidingAgent.oma.mindControlled)
                {
                    collidingAgent.justHitByAgentClientMindControl = gc.playerAgent;
                }
                collidingAgent.Damage(this);
                collidingAgent.movement.KnockBack(this.gameObject, 200, this);
                gc.audioHandler.Play(collidingAgent, "MeleeHitAgentLarge");
                gc.StartCoroutine(gc.RecentlyHitAgent(collidingAgent, 0.1f));
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // A single hit at or above damageThreshold destroys it; with the value 30 set here, 30
        // damage destroys it and 29 does not.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe()
    {
        // The destroying flag keeps destruction from running twice; afterwards the item-collider
        // body is disabled.
        if (!destroying)
        {
            base.DestroyMe();
            SimulateRb(false, true);
        }
    }

    /// <summary>
    /// changeStatus decides whether simulatedRb records the request. The item-collider body always
    /// follows isSimulated. The main and sprite bodies are turned off only when the object is
    /// inactive, destroying or destroyed; otherwise they are turned on, even when isSimulated is
    /// false.
    /// </summary>
    public override void SimulateRb(bool isSimulated, bool changeStatus)
    {
        if (changeStatus)
        {
            simulatedRb = isSimulated;
        }
        movingObjectItemColliderRb.simulated = isSimulated;

        if (isSimulated == false)
        {
            rb.Sleep();
            movingObjectItemColliderRb.Sleep();
        }

        if (!activeObject || destroying || destroyed)
        {
            rb.simulated = false;
            objectSprite.rb.simulated = false;
            objectSprite.rb.Sleep();
        }
        else
        {
            if (rb != null)
            {
                rb.simulated = true;
            }
            objectSprite.rb.simulated = true;
        }
    }

    public override void ObjectUpdate()
    {
        if (running && !destroyed)
        {
            Vector2 translateVector = new Vector2(0, 0);
            switch (direction)
            {
                case "N":
                    translateVector += Vector2.up;
                    break;
                case "S":
                    translateVector -= Vector2.up;
                    break;
                case "E":
                    translateVector += Vector2.right;
                    break;
                case "W":
                    translateVector -= Vector2.right;
                    break;
            }
            // Moves 6 units per second; a direction other than N, S, E or W gives a zero vector,
            // so the object stays still while timeRunning still grows.
            tr.Translate(translateVector * Time.deltaTime * 6);
            // z is -2 plus y/1000, so at y = 5 it becomes -1.995, and a higher y gives a slightly
            // larger z.
            tr.position = new Vector3(tr.position.x, tr.position.y, -2 + ((tr.position.y * 100) / 100000));
            timeRunning += Time.deltaTime;
        }
    }
}
