/*
 * A wall-facing refrigerator that works as a stealable chest and can be hacked into a runaway
 * hazard. On the server, RefrigeratorRun turns it into a moving, damaging trigger and broadcasts
 * RefrigeratorRunClients so clients apply the same state; on a client, it asks the server instead.
 * While running, ObjectUpdate slides it along its facing direction. Collisions go through
 * MyCollision, which smashes weaker objects, damages and knocks back items and agents, and breaks
 * normal or wooden walls. Anything sturdier destroys the fridge. RevertAllVars restores the static
 * setup for reuse.
 */
using UnityEngine;

public class Refrigerator : ObjectReal
{
    /// <summary>
    /// Seconds spent moving. MyCollision lets walls and objects stop or be smashed by the fridge
    /// only once this exceeds 0.1.
    /// </summary>
    private float timeRunning;
	/// <summary>
	/// The agent that started the run on the server, credited when the fridge destroys itself
	/// against something sturdy.
	/// </summary>
	private Agent myCauserAgent;

    /// <summary>
    /// Backed by ora.bool1, so Start can see a run that was already set there and replay the moving
    /// state.
    /// </summary>
    public bool running
    {
        get
        {
            return ora.bool1;
        }
        set
        {
            ora.bool1 = value;
        }
    }
    /// <summary>
    /// Child collider named MovingObjectItemCollider and its body. SimulateRb switches this body
    /// along with the main one.
    /// </summary>
    public Collider2D movingObjectItemCollider;
    public Rigidbody2D movingObjectItemColliderRb;

    public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		chestMoneyTier = 2;
		chestReal = true;
		noLight = true;
		shiftAmountN = 0.36f;
		shiftAmountEW = 0.2f;
		damageThreshold = 30;
		chestType = "Steal";

		hackable = true;
		pickUppable = true;
		customShadow = true;
        electronic = true;
        canChargeRobot = true;
		canExplosiveStimulate = true;

        // SetVars reads gc.levelType, so gc must be available whenever Awake or RecycleAwake runs.
        if (gc.levelType == "HomeBase")
        {
            interactable = false; //Otherwise you have to interact each time before going into the next level!
        }
        itemObjectStatusEffect = "Frozen";
		hasUpdate = true;
        breakForAthleteQuest = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
        if (running)
        {
            running = false;
        }
		timeRunning = 0;
		myCauserAgent = null;
		movingObject = false;
		damageOnTouch = false;
		// Undoes every setting that RefrigeratorRun changes, returning the fridge to a static,
		// solid object.
		go.isStatic = true;
        objectCollider.isTrigger = false;
		go.layer = 21;
		noBrokenSprite = false;
        running = false;
        collidersDontDisappear = false;
        objectSprite.rb.simulated = true;
	}

	protected override void Awake()
	{
		base.Awake();
        SetVars();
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
        // A fridge whose running flag is already set when it starts reapplies the moving state
        // locally.
        if (running)
        {
            RefrigeratorRunClients();
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        // Close interaction opens the chest whether or not the fridge is broken.
        ShowChest();
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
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
        if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
        {
            buttons.Add("HackExplode");
        }
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);
        if (buttonText == "RefrigeratorRun")
        {
            gc.audioHandler.Play(interactingAgent, "Success");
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
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case"RefrigeratorRun":
                    RefrigeratorRun(causerAgent);
                    break;
                case"RefrigeratorRunClients":
                    RefrigeratorRunClients();
                    break;
                
            }
        }
        noMoreObjectActions = false;
    }

	public void RefrigeratorRun(Agent causerAgent)
	{
		// Only a functional fridge can run. The early unlock fires only on the machine of the
		// local player who started it.
		if (functional)
		{
            if (causerAgent.localPlayer)
            {
                gc.unlocks.DoUnlockEarly("RefrigeratorRun", "Extra");
            }

			if (gc.serverPlayer)
			{
                // The server stores the causer for later credit, takes the fridge out of
                // interaction and hacking, and makes it a damaging trigger. The broadcast then
                // gives clients the same state.
                myCauserAgent = causerAgent;
                interactable = false;
                hackable = false;
                hazardDamage = 5;
                damageThreshold = 30;
                movingObject = true;
                damageOnTouch = true;

                go.isStatic = false;
                objectCollider.enabled = true;
                objectCollider.isTrigger = true;
                go.layer = 23;
                noBrokenSprite = true;
                running = true;
                collidersDontDisappear = true;
                SimulateRb(true, true);
                causerAgent.objectMult.ObjectAction(objectNetID, "RefrigeratorRunClients");
			}
			else
			{
				// The client clears interactable and hackable locally at once, before the server
				// replies.
				interactable = false;
				hackable = false;
				//Tell server
				causerAgent.objectMult.ObjectAction(objectNetID, "RefrigeratorRun");
			}
		}
	}

	/// <summary>
	/// Applies the same state as the server branch of RefrigeratorRun, except that myCauserAgent is
	/// not set. Start uses this path to restore a run.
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
        objectCollider.enabled = true;
        objectCollider.isTrigger = true;
        go.layer = 23;
        noBrokenSprite = true;
        running = true;
        collidersDontDisappear = true;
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
			// Normal and wooden wall tiles are destroyed with a sound and a noise, and the fridge
			// keeps moving. Any other wall is treated as a hard stop through MyCollision(null).
			TileData tileData = gc.tileInfo.GetTileData(collidingObject.transform.position);
			if (tileData.wallMaterial == wallMaterialType.Normal || tileData.wallMaterial == wallMaterialType.Wood)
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

	public void MyCollision(PlayfieldObject collidingObject)
	{
		// A null object means an unbreakable wall. After the 0.1-second grace period, the fridge
		// stops and destroys itself, crediting myCauserAgent.
		if (!(collidingObject))
		{
			if (timeRunning > 0.1f)
			{
                running = false;
                DestroyMeGeneric(this, myCauserAgent);
			}
		}
		else if (collidingObject.CompareTag("ObjectReal"))
		{
			bool destroyObj = true;
			ObjectReal thisPO = (ObjectReal)collidingObject;
            // Hits on objects are resolved only on the server.
            if (!gc.serverPlayer)
            {
                return;
            }

            if (!thisPO.notRealObject && timeRunning > 0.1f)
			{
				// Floor objects are not smashed; the fridge passes the collision on to them
				// instead.
				if (thisPO.OnFloor)
				{
					thisPO.ObjectCollide(this, false);
				}
				else
				{
                    // Sturdy objects stop the fridge: anything cantBeDestroyed, or any non-Window
                    // with damageThreshold 30 or more that does not accumulate damage. For
                    // example, a PoliceBox (50, non-accumulating) or a Podium ends the run, while
                    // a Plant (5) is destroyed and the fridge carries on.
                    if (thisPO.cantBeDestroyed)
                    {
                        destroyObj = false;
                    }
                    else if (thisPO.damageThreshold >= 30 && thisPO.damageAccumulates == false && collidingObject.objectName != "Window")
                    {
                        destroyObj = false;
                    }
                    if (destroyObj)
					{
                        thisPO.DestroyMeGeneric(this, null);
					}
					else
					{
                        running = false;
                        DestroyMeGeneric(this, myCauserAgent);
					}
				}
            }
		}
		else if (collidingObject.CompareTag("Item"))
		{
			Item thisItem = (Item)collidingObject;
            if (!gc.serverPlayer)
            {
                return;
            }
            // Items are damaged, knocked back with force 200 and play a hit sound. The fridge
            // keeps moving afterwards.
            thisItem.Damage(this);
			thisItem.movement.KnockBack(gameObject, 200, this);
			gc.audioHandler.Play(thisItem, "BulletHitWall");
		}
		else if (collidingObject.CompareTag("Agent"))
		{
			Agent thisAgent = (Agent)collidingObject;
			// A mind-controlled agent is hit only on the machine whose player controls it. Other
			// agents are hit on the server, except remote players, who are hit only on their own
			// machine.
			if (thisAgent.oma.mindControlled)
			{
				//Check if source of mind control is local
				if (thisAgent.mindControlAgent != null)
				{
					if (!thisAgent.mindControlAgent.localPlayer)
					{
						return;
					}
				}
			}
			else
			{
				if (gc.serverPlayer) //Any other settings are fine because the server determines hits on players and mind controlled agents
				{
					if (thisAgent.isPlayer > 0 && !thisAgent.localPlayer)
					{
						return;
					}
				}
				else if (!thisAgent.localPlayer)
				{
					return;
				}
			}

            
            // recentlyHitAgents holds an agent for 0.1 seconds after a hit, so contact over
            // several frames damages it only once.
            if (gc.recentlyHitAgents.Contains(thisAgent))
			{
				return;
			}
			if (!thisAgent.objectAgent && !thisAgent.disappeared && !thisAgent.ghost && !thisAgent.hologram)
			{
				// On a client, a hit on a mind-controlled agent is attributed to the local player.
				if (!gc.serverPlayer && thisAgent.oma.mindControlled)
				{
					thisAgent.justHitByAgentClientMindControl = gc.playerAgent;
				}
				thisAgent.Damage(this);
				thisAgent.movement.KnockBack(gameObject, 200, this);
				gc.audioHandler.Play(thisAgent, "MeleeHitAgentLarge");
				gc.StartCoroutine(gc.RecentlyHitAgent(thisAgent, 0.1f));
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe()
	{

		// After the base destroy, physics is switched off and simulatedRb is recorded as false.
		if (!destroying)
		{
			base.DestroyMe();
			SimulateRb(false, true);
		}
	}

	public override void SimulateRb(bool isSimulated, bool changeStatus)
	{
        // changeStatus decides whether simulatedRb records the request.
        if (changeStatus)
        {
            simulatedRb = isSimulated;
        }
        // The item collider body follows isSimulated directly. The main and sprite bodies instead
        // follow the object's life: they stay simulated while it is active and not destroyed, and
        // are switched off and put to sleep otherwise.
        movingObjectItemColliderRb.simulated = isSimulated;
        if (!isSimulated)
        {
            rb.Sleep();
            movingObjectItemColliderRb.Sleep();
        }
        if (activeObject && !destroying && !destroyed)
        {
            if (rb != null)
            {
                rb.simulated = true;
            }
            objectSprite.rb.simulated = true;
        }
        else
        {
            rb.simulated = false;
            objectSprite.rb.simulated = false;
            objectSprite.rb.Sleep();
        }
    }

    public override void ObjectUpdate()
    {
        if (running && !destroyed)
        {
            // Moves along the facing direction at 6 units per second. Any direction other than N,
            // S, E or W leaves dirMove at zero, so the fridge stands still while timeRunning keeps
            // growing.
            Vector2 dirMove = new Vector2(0f, 0f);
            switch (direction)
            {
                case "N":
                    dirMove += Vector2.up;
                    break;
                case "S":
                    dirMove -= Vector2.up;
                    break;
                case "E":
                    dirMove += Vector2.right;
                    break;
                case "W":
                    dirMove -= Vector2.right;
                    break;
            }
            tr.Translate(dirMove * Time.deltaTime * 6f);
            // Depth follows height: at y = 10, z = -2 + 10 × 100 / 100000 = -1.99, so z rises
            // slightly as y increases.
            tr.position = new Vector3(tr.position.x, tr.position.y, (-2f + tr.position.y * 100f / 100000f));
            timeRunning += Time.deltaTime;
        }
    }
}
