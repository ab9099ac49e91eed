/*
 * Wall-mounted fire hazard that, after world loading, seeds its timings from the level seed and
 * scans outward along its facing for the first blocker. It then sizes a danger zone and a pathing
 * strip between itself and that blocker when switched on. The current state lives in
 * ora.objectInt1, which only the server writes. Spewing sets state 1 and holds back agents about
 * to cross the flame line. Being trapped also turns a static spitter into a mover that patrols
 * perpendicular to its facing and reverses on solid collisions. ObjectUpdate moves it each frame.
 */
using Pathfinding;
using System;
using System.Collections;
using UnityEngine;

public class FireballSpitter : ObjectReal
{
	/// <summary>
	/// Set to state0Time at setup and to state1Time when spewing starts.
	/// </summary>
	public float timeToNextstate;
	public float timeSinceLastBullet;
	public float timeSinceLastFlamethrowerFire;
	public float timeSinceLastPathChange;

	/// <summary>
	/// Compass letter of travel once moving. It stays empty until BecomeMovingObject picks a
	/// direction perpendicular to the facing.
	/// </summary>
	private string movementDirection;
	/// <summary>
	/// Seconds per phase. They default to 2 and are re-rolled in StartLate to a seeded value
	/// between 1 and 3.
	/// </summary>
	public float state0Time;
	public float state1Time;
	public bool agentsCanMove;

	/// <summary>
	/// Position captured once loading has finished, used as the origin of the blocker scan.
	/// </summary>
	private Vector3 originalPosition;
	/// <summary>
	/// First blocker found along the facing. SetupDanger measures against it, so it must be
	/// non-null by then, or SwitchOn logs an error instead.
	/// </summary>
	private GameObject myBlocker;

	// objectInt1 represents the current state of the FireBallSpitter
	public int state { get { return ora.objectInt1; } set { ora.objectInt1 = value; } }

	/// <summary>
	/// Shared by Awake and RecycleAwake so fresh and pooled instances start with the same defaults.
	/// The collider starts disabled and lets bullets through.
	/// </summary>
	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;

		interactable = false;
		hazardType = "NoFlee";
		fireProof = true;
		noInterest = true;

		attachedToWall = true;
		damageThreshold = 200;
		damageAccumulates = false;
		cantMakeFollowersAttack = true;

		state0Time = 2f;
		state1Time = 2f;
		timeToNextstate = state0Time;
		agentsCanMove = true;

		objectCollider.enabled = false;
		bulletsCanPass = true;

		hasUpdate = true;
	}

	/// <summary>
	/// Clears per-use state before the object is pooled. The state is written only when it differs
	/// from 0.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();

		if (this.state != 0)
		{
			this.state = 0;
		}
		timeSinceLastBullet = 0f;
		timeSinceLastFlamethrowerFire = 0f;
		timeSinceLastPathChange = 0f;
		this.movementDirection = "";
		this.originalPosition = Vector3.zero;
		this.myBlocker = null;

		// Stops StartLate, the fireball loop and any other pending coroutine so none keeps running
		// on a recycled instance.
		base.StopAllCoroutines();
		this.dangerHelper.RevertAllVars();
		this.pathingHelper.RevertAllVars();
	}

	protected override void Awake()
	{
		base.Awake();

		this.SetVars();

		// Child objects must be named exactly DangerHelper and PathingHelper. Otherwise Find
		// returns null and GetComponent throws.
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

		// Only the server performs this removal, for any level theme other than 1. Clients
		// continue into StartLate.
		if (gc.levelTheme != 1 && gc.serverPlayer)
		{
			this.objectName = "FireballSpitter";
			this.RemoveMe();
			return;
		}
		base.StartCoroutine(this.StartLate());
	}

	/// <summary>
	/// Waits until the object's chunk has streamed in, or until level setup has started, before
	/// reading positions or seeding.
	/// </summary>
	private IEnumerator StartLate()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!gc.loadLevel.startedSetupMore)
			{
				yield return null;
			}
		}
		this.originalPosition = this.tr.position;
		if (gc.streamingWorld)
		{
			// The seed combines level seed, endless level number and object id, so every peer
			// derives the same timings. For example, 1000 + 3 + 42 gives InitState(1045).
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.streamingChunkObjectID);
		}
		else
		{
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + this.objectRealID);
		}
		this.state0Time = UnityEngine.Random.Range(1f, 3f);
		this.state1Time = UnityEngine.Random.Range(1f, 3f);
		this.timeToNextstate = this.state0Time;
		
		// Rotation per facing is N 0, S 180, E 270 and W 90. N and S nudge the sprite by 0.16,
		// while E and W turn the danger helper 90 degrees instead.
		float zrot = 0f;
		switch (this.direction)
		{
			case "N":
				{
					zrot = 0f;
					this.objectSprite.tr.position = new Vector3(this.objectSprite.tr.position.x, this.objectSprite.tr.position.y, this.objectSprite.tr.position.z - 0.16f);
					break;
				}
			case "S":
				{
					zrot = 180f;
					this.objectSprite.tr.position = new Vector3(this.objectSprite.tr.position.x, this.objectSprite.tr.position.y - 0.16f, this.objectSprite.tr.position.z);
					break;
				}
			case "E":
				{
					zrot = 270f;
					this.dangerHelper.tr.rotation = Quaternion.Euler(0f, 0f, 90f);
					break;
				}
			case "W":
				{
					zrot = 90f;
					this.dangerHelper.tr.rotation = Quaternion.Euler(0f, 0f, 90f);
					break;
				}
		}
		this.tr.rotation = Quaternion.Euler(0f, 0f, zrot);
		// Resets the sprite's own rotation so the art stays upright while the root transform is
		// rotated.
		this.spr.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

		// Moving spitters skip the scan. Otherwise it probes up to 100 points spaced 0.64 apart,
		// so facing E from x=1.0, step 3 probes x=2.92. If nothing is found, myBlocker stays null.
		if (!this.movingObject)
		{
			bool foundBlocker = false;
			int num = 0;
			while (!foundBlocker && num < 100)
			{
				num++;
				Vector2 vector = Vector2.zero;
				if (this.direction == "E")
				{
					vector = new Vector2(this.originalPosition.x + (float)num * 0.64f, this.originalPosition.y);
				}
				else if (this.direction == "W")
				{
					vector = new Vector2(this.originalPosition.x - (float)num * 0.64f, this.originalPosition.y);
				}
				else if (this.direction == "N")
				{
					// Northward probes are shifted a further 0.08 up.
					vector = new Vector2(this.originalPosition.x, this.originalPosition.y + (float)num * 0.64f + 0.08f);
				}
				else if (this.direction == "S")
				{
					vector = new Vector2(this.originalPosition.x, this.originalPosition.y - (float)num * 0.64f);
				}
				this.myBlocker = gc.tileInfo.IsOverlappingBlocker(vector);
				if (this.myBlocker != null)
				{
					foundBlocker = true;
				}
			}
		}
		base.StartCoroutine(this.SpawnObjectAgentAtStart());
	}

	/// <summary>
	/// Spawns the danger and stretches the pathing helper over the whole span to the blocker. The
	/// box is 1 wide, as long as the distance, and centred on the midpoint.
	/// </summary>
	public void SetupDanger()
	{
		Danger myDanger = gc.spawnerMain.SpawnDanger(this.dangerHelper, "FireSpewer", "Varied");

		this.pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1, Vector2.Distance(this.tr.position, this.myBlocker.transform.position));
		this.pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2((this.tr.position.x + this.myBlocker.transform.position.x) / 2f, (this.tr.position.y + this.myBlocker.transform.position.y) / 2f);

		// The danger box is 3 wide and anchored at the spitter end. With the spitter at y=0 and
		// the blocker at y=3.2 facing N, the length is 2.88 and the centre 1.44, so it spans 0 to
		// 2.88. Facing S, it is 0.64 short instead of 0.32.
		if (this.direction == "N")
		{
			myDanger.GetComponent<BoxCollider2D>().size = new Vector2(3, Vector2.Distance(this.tr.position, this.myBlocker.transform.position) - 0.32f);
			myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((this.tr.position.x + this.myBlocker.transform.position.x) / 2f, (this.tr.position.y + this.myBlocker.transform.position.y) / 2f - 0.16f);
		}
		else if (this.direction == "S")
		{
			myDanger.GetComponent<BoxCollider2D>().size = new Vector2(3, Vector2.Distance(this.tr.position, this.myBlocker.transform.position) - 0.64f);
			myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((this.tr.position.x + this.myBlocker.transform.position.x) / 2f, (this.tr.position.y + this.myBlocker.transform.position.y) / 2f + 0.32f);
		}
		else if (this.direction == "E")
		{
			myDanger.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(this.tr.position, this.myBlocker.transform.position) - 0.32f, 3f);
			myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((this.tr.position.x + this.myBlocker.transform.position.x) / 2f - 0.16f, (this.tr.position.y + this.myBlocker.transform.position.y) / 2f);
		}
		else if (this.direction == "W")
		{
			myDanger.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(this.tr.position, this.myBlocker.transform.position) - 0.32f, 3f);
			myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((this.tr.position.x + this.myBlocker.transform.position.x) / 2f + 0.16f, (this.tr.position.y + this.myBlocker.transform.position.y) / 2f);
		}

		this.objectCollider.offset = new Vector2(0f, -0.06f);
		this.UpdateDanger();

		// The danger's graph update is re-applied with zero penalty, and then with tag 0, after
		// penalties around it are refreshed.
		myDanger.noFlee = true;
		myDanger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
		myDanger.GetComponent<GraphUpdateScene>().Apply();
		gc.tileInfo.RefreshPenalties(this.dangerHelper.danger.tr.position);
		myDanger.GetComponent<GraphUpdateScene>().setTag = 0;
		myDanger.GetComponent<GraphUpdateScene>().Apply();

		// Tags the spitter-to-blocker strip 7. DestroyMe sets it back to 0.
		this.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 7;
		this.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
	}

	/// <summary>
	/// A trap both starts spewing and, for a static spitter, starts patrolling.
	/// </summary>
	public override void Trap(Agent myAgent)
	{
		base.Trap(myAgent);

		this.StartSpewing();
		if (!this.movingObject)
		{
			this.BecomeMovingObject();
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	/// <summary>
	/// Patrol direction is perpendicular to the facing: N to E, S to W, E to N and W to S. The
	/// trigger collider is then resized for that direction.
	/// </summary>
	public void BecomeMovingObject()
	{
		this.movingObject = true;
		this.interactable = false;
		this.go.isStatic = false;
		this.objectCollider.isTrigger = true;
		this.go.layer = 23;
		this.noBrokenSprite = true;
		switch (this.direction)
		{
			case "N":
				{
					this.movementDirection = "E";
					break;
				}
			case "S":
				{
					this.movementDirection = "W";
					break;
				}
			case "E":
				{
					this.movementDirection = "N";
					break;
				}
			case "W":
				{
					this.movementDirection = "S";
					break;
				}
		}
		this.FindColliderSize();
	}

	/// <summary>
	/// Flags every agent whose pathing is 1 to recompute its route.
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

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		this.MyCollision(collidingObject);
	}

	public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideWall(collidingObject, isTrigger);
		// Walls pass null, which MyCollision treats as solid.
		this.MyCollision(null);
	}

	/// <summary>
	/// Reverses the patrol on walls and on real objects that are not floor items. Any other
	/// collision is ignored.
	/// </summary>
	public void MyCollision(PlayfieldObject collidingObject)
	{
		bool flag = false;
		if (collidingObject == null)
		{
			flag = true;
		}
		else if (collidingObject.CompareTag("ObjectReal"))
		{
			// The tag check above makes this cast valid.
			ObjectReal component = (ObjectReal)collidingObject;
			if (!component.notRealObject && !component.OnFloor)
			{
				flag = true;
			}
		}

		if (flag)
		{
			if (this.movementDirection == "N")
			{
				this.movementDirection = "S";
			}
			else if (this.movementDirection == "S")
			{
				this.movementDirection = "N";
			}
			else if (this.movementDirection == "E")
			{
				this.movementDirection = "W";
			}
			else if (this.movementDirection == "W")
			{
				this.movementDirection = "E";
			}
			this.FindColliderSize();
		}
	}

	/// <summary>
	/// N uses 0.32x0.28 and S uses 0.32x0.64. E, W and an empty direction all use 0.64x0.24.
	/// </summary>
	public void FindColliderSize()
	{
		if (this.movementDirection == "N")
		{
			this.objectCollider.size = new Vector2(0.32f, 0.28f);
			this.objectCollider.offset = new Vector2(0f, 0f);
		}
		else if (this.movementDirection == "S")
		{
			this.objectCollider.size = new Vector2(0.32f, 0.64f);
			this.objectCollider.offset = new Vector2(0f, 0f);
		}
		else
		{
			this.objectCollider.size = new Vector2(0.64f, 0.24f);
			this.objectCollider.offset = new Vector2(0f, 0f);
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Damage does not accumulate, so only a single hit of at least 200 destroys it.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// The destroying guard makes repeat calls do nothing. Each first call clears the strip's
		// tag and frees agents inside the danger that were held or made to run.
		if (!this.destroying)
		{
			gc.audioHandler.Fade(this, "FireSpewerFire");
			this.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
			this.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
			if (this.dangerHelper.danger != null)
			{
				for (int i = 0; i < this.dangerHelper.danger.colliderList.Count; i++)
				{
					if (this.dangerHelper.danger.colliderList[i] != null && this.dangerHelper.danger.colliderList[i].CompareTag("AgentSprite"))
					{
						Agent agent = this.dangerHelper.danger.colliderList[i].GetComponent<ObjectSprite>().agent;
						agent.SetTempDontMove(false);
						agent.SetTempRun(false, 0f);
					}
				}
			}
			base.DestroyMe(damagerObject);
		}
	}

	private void UpdateDanger()
	{
		this.dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
		base.StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(this.dangerHelper.danger));
	}

	/// <summary>
	/// Each call zeroes the timer. After 0.15 s the fire sound fades only if the timer has since
	/// passed 0.1, meaning no later call reset it.
	/// </summary>
	public IEnumerator StartedFire(Bullet myBullet)
	{
		this.timeSinceLastFlamethrowerFire = 0f;
		yield return new WaitForSeconds(0.15f);
		if (this.timeSinceLastFlamethrowerFire > 0.1f)
		{
			gc.audioHandler.Fade(this, "FireSpewerFire");
		}
		yield break;
	}

	/// <summary>
	/// Ghosts and agents flagged to ignore danger are never stopped.
	/// </summary>
	public bool MustStop(Agent myAgent)
	{
		if (myAgent.dontStopForDanger || myAgent.ghost)
		{
			return false;
		}
		this.SetMustStopAgentHelperPos(myAgent, this.direction);
		Vector3 position = myAgent.agentHelperTr.position;
		Vector3 position2 = myAgent.tr.position;
		// Vertical flames compare x, horizontal ones y. With the spitter at x=5, an agent at 3.9
		// whose helper is at 5.2 is 1.1 away, which exceeds 0.96, so it must stop. At 4.5 it would
		// not stop.
		if (this.direction == "N" || this.direction == "S")
		{
			if (position.x > this.curPosition.x && position2.x < this.curPosition.x)
			{
				if (this.curPosition.x - position2.x > 0.96f)
				{
					return true;
				}
			}
			else if (position.x < this.curPosition.x && position2.x > this.curPosition.x && position2.x - this.curPosition.x > 0.96f)
			{
				return true;
			}
		}
		else if (position.y > this.curPosition.y && position2.y < this.curPosition.y)
		{
			if (this.curPosition.y - position2.y > 0.96f)
			{
				return true;
			}
		}
		else if (position.y < this.curPosition.y && position2.y > this.curPosition.y && position2.y - this.curPosition.y > 0.96f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Restarts the spew timers. Only the server sets state 1 and, for static spitters, repaths
	/// agents in the danger and holds those about to cross.
	/// </summary>
	public void StartSpewing()
	{
		this.timeToNextstate = this.state1Time;
		this.timeSinceLastBullet = 0f;
		this.timeSinceLastPathChange = 0f;
		if (gc.serverPlayer)
		{
			this.state = 1;
		}
		if (gc.serverPlayer && !this.movingObject)
		{
			for (int i = 0; i < this.dangerHelper.danger.colliderList.Count; i++)
			{
				if (this.dangerHelper.danger.colliderList[i] != null && this.dangerHelper.danger.colliderList[i].CompareTag("AgentSprite"))
				{
					Agent agent = this.dangerHelper.danger.colliderList[i].GetComponent<ObjectSprite>().agent;
					agent.pathfindingAI.rePath = true;
					if (this.MustStop(agent))
					{
						agent.SetTempDontMove(true);
					}
				}
			}
		}
	}

	public void ToggleFunctional()
	{
		if (this.functional)
		{
			this.MakeNonFunctional(null);
			return;
		}
		this.MakeFunctional();
	}

	public override void MakeFunctional()
	{
		base.MakeFunctional();

		// The functional check makes SwitchOn run only on an off-to-on transition, so repeated
		// calls do not spawn extra dangers.
		if (!this.functional)
		{
			this.functional = true;
			this.SwitchOn();
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		if (this.functional)
		{
			this.functional = false;
			this.SwitchOff();
		}
	}

	/// <summary>
	/// On the server this frees held agents and zeroes the danger's penalty before destroying it.
	/// SwitchOn rebuilds it through SetupDanger.
	/// </summary>
	public void SwitchOff()
	{
		gc.audioHandler.Fade(this, "FireSpewerFire");
		if (gc.serverPlayer && this.dangerHelper.danger != null)
		{
			for (int i = 0; i < this.dangerHelper.danger.colliderList.Count; i++)
			{
				if (this.dangerHelper.danger.colliderList[i] != null && this.dangerHelper.danger.colliderList[i].CompareTag("AgentSprite"))
				{
					Agent agent = this.dangerHelper.danger.colliderList[i].GetComponent<ObjectSprite>().agent;
					agent.SetTempDontMove(false);
					agent.SetTempRun(false, 0f);
				}
			}
			this.dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
			this.dangerHelper.danger.GetComponent<GraphUpdateScene>().Apply();
			gc.tileInfo.RefreshPenalties(this.dangerHelper.danger.tr.position);
			this.dangerHelper.danger.DestroyMe(false);
		}
	}

	public void SwitchOn()
	{
		// Any failure in SetupDanger, such as a missing blocker, is logged rather than thrown.
		try
		{
			this.SetupDanger();
		}
		catch
		{
			Debug.LogError("Couldn't set up danger: " + this);
		}
	}

	/// <summary>
	/// Fires every 2 seconds once loading is complete, until coroutines are stopped. The -1 id only
	/// matters on clients.
	/// </summary>
	private IEnumerator SpitFireballsContinuous()
	{
		for (; ; )
		{
			if (gc.loadComplete && !this.destroyed)
			{
				this.SpitFireball(-1);
			}
			yield return new WaitForSeconds(2f);
		}
	}

	public void SpitFireball(int bulletNetID)
	{
		Bullet bullet = gc.spawnerMain.SpawnBullet(this.tr.position, bulletStatus.Fireball, this);
		gc.audioHandler.Play(this, "SpitFireball");
		float zrot = 0f;
		switch (this.direction)
		{
			case "N":
				{
					zrot = 0f;
					break;
				}
			case "S":
				zrot = 180f;
				break;
			case "E":
				{
					zrot = 270f;
					break;
				}
			case "W":
				zrot = 90f;
				break;
		}
		bullet.tr.rotation = Quaternion.Euler(0f, 0f, zrot);
		// Pushes the bullet 0.48 ahead along its rotation so it starts in front of the spitter.
		bullet.movement.MoveForwardTransform(0.48f);
		if (gc.multiplayerMode)
		{
			// The server picks an id from 0 to 9999. Clients reuse the id passed in so both sides
			// refer to the same bullet.
			if (gc.serverPlayer)
			{
				bullet.bulletNetID = UnityEngine.Random.Range(0, 10000);
			}
			else
			{
				bullet.bulletNetID = bulletNetID;
			}
		}
	}

	public override void ObjectUpdate()
	{
		// Moves only while functional, patrolling and not being destroyed.
		if (!this.destroyed && !this.destroying && this.functional && this.movingObject)
		{
			Vector2 vector = new Vector2(0f, 0f);
			string text = this.movementDirection;
			switch (text)
			{
				case "N":
					vector += Vector2.up;
					break;
				case "S":
					vector -= Vector2.up;
					break;
				case "E":
					vector += Vector2.right;
					break;
				case "W":
					vector -= Vector2.right;
					break;
			}
			// Speed is 3 units per second along the patrol direction.
			this.tr.Translate(vector * Time.deltaTime * 3f);
			// Depth follows height: z = -2 + y/1000, so y=10 gives z=-1.99.
			this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y, -2f + this.tr.position.y * 100f / 100000f);
		}
	}
}
