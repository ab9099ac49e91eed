/// <summary>
/// A wall-facing hazard that slides back and forth along a straight track between its spawn point
/// and the first blocker ahead of it, and damages and knocks back agents and items it touches.
/// After Start, StartLate waits for the level or the streamed chunk to load. It then probes forward
/// to find the blocker, stores the travel bounds in limit1 and limit2, sizes the track sprite and,
/// on the server, spawns a Danger area. ObjectUpdate moves the blade each frame and calls
/// MyCollision at either bound to reverse movementDirection. On the server it also uses MustStop to
/// hold agents who are about to cross the blade's line. A client does not move its blade until the
/// first "StartMoving" object action arrives, which the server sends each time the blade turns at
/// its starting point.
/// </summary>
public class SawBlade : ObjectReal
{
	public string movementDirection;

	public bool agentsCanMove;

	private UnityEngine.GameObject myBlocker;

	private UnityEngine.Vector3 pathingHelperOriginalPos;

	private UnityEngine.Vector3 dangerHelperOriginalPos;

	private UnityEngine.Transform sawBladeTrack;

	public bool clientCanStartMoving;

	public bool doAnimate;

	public int animateSpriteID;

	public int animateSpriteID2;

	private bool foundWall;

	private int stepCount;

	private bool startedLate;

	private float animationCountdown;

	private int animationFrame;

	/// <summary>
	/// Spawn position, held in the shared ora record: reads use vector2_1 and writes go through the
	/// Network-prefixed property.
	/// </summary>
	public UnityEngine.Vector3 originalPosition
	{
		get
		{
			return ora.vector2_1;
		}
		set
		{
			ora.Networkvector2_1 = value;
		}
	}

	public UnityEngine.Vector3 sawBladeTrackOriginalPos
	{
		get
		{
			return ora.vector2_2;
		}
		set
		{
			ora.Networkvector2_2 = value;
		}
	}

	/// <summary>
	/// Larger coordinate of the travel range on the movement axis (max x for E/W, max y for N/S).
	/// limit2 is the smaller one. StartLate fills both, and RevertAllVars resets them to 99999 and
	/// 0.
	/// </summary>
	public float limit1
	{
		get
		{
			return ora.objectFloat1;
		}
		set
		{
			ora.NetworkobjectFloat1 = value;
		}
	}

	public float limit2
	{
		get
		{
			return ora.objectFloat2;
		}
		set
		{
			ora.NetworkobjectFloat2 = value;
		}
	}

	/// <summary>
	/// Default configuration, applied from both Awake and RecycleAwake so a pooled blade starts
	/// with the same settings as a new one. movementDirection "S" is only a placeholder until
	/// StartLate copies direction.
	/// </summary>
	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		interactable = false;
		hazardType = "NoFlee";
		fireProof = true;
		hazardDamage = 10;
		damageOnTouch = true;
		damageThreshold = 30;
		noInterest = true;
		agentsCanMove = true;
		startedLate = false;
		movingObject = true;
		movementDirection = "S";
		usingObjectColliderChild = true;
		animates = true;
		specialCaseAmbient = true;
		ambientAudio = "SawBladeRun";
		hasUpdate = true;
		powerBoxShutDown = true;
	}

	/// <summary>
	/// Returns the blade to a blank state for pooling; ora-backed values are only written when they
	/// differ from the reset value.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		movementDirection = "";
		agentsCanMove = false;
		if (originalPosition != UnityEngine.Vector3.zero)
		{
			originalPosition = UnityEngine.Vector3.zero;
		}
		myBlocker = null;
		pathingHelperOriginalPos = UnityEngine.Vector3.zero;
		dangerHelperOriginalPos = UnityEngine.Vector3.zero;
		if (sawBladeTrackOriginalPos != UnityEngine.Vector3.zero)
		{
			sawBladeTrackOriginalPos = UnityEngine.Vector3.zero;
		}
		clientCanStartMoving = false;
		if (limit1 != 99999f)
		{
			limit1 = 99999f;
		}
		if (limit2 != 0f)
		{
			limit2 = 0f;
		}
		doAnimate = false;
		animateSpriteID = 0;
		animateSpriteID2 = 0;
		foundWall = false;
		stepCount = 0;
		dangerHelper.RevertAllVars();
		// The pathing helper is only reverted outside streaming worlds, matching Awake, which
		// deactivates it there.
		if (!gc.streamingWorld)
		{
			pathingHelper.RevertAllVars();
		}
		objectSprite.rb.simulated = true;
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
		// Child objects are looked up by name, so the prefab must contain DangerHelper,
		// PathingHelper, ObjectColliderChild and SawBladeTrack, or these calls throw.
		dangerHelper = tr.Find("DangerHelper").GetComponent<PlayfieldObject>();
		pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
		if (gc.streamingWorld)
		{
			((UnityEngine.Component)pathingHelper).gameObject.SetActive(false);
		}
		objectCollider = tr.Find("ObjectColliderChild").GetComponent<UnityEngine.BoxCollider2D>();
		// The collider's original size, offset and enabled state are captured before SetupDanger
		// resizes and shifts objectCollider.
		originalBoxColliderSize = objectCollider.size;
		originalBoxColliderOffset = ((UnityEngine.Collider2D)objectCollider).offset;
		originalBoxColliderActive = ((UnityEngine.Behaviour)objectCollider).enabled;
		sawBladeTrack = ((UnityEngine.Component)tr.Find("SawBladeTrack")).transform;
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
		((PlayfieldObject)dangerHelper).RecycleAwake();
		if (!gc.streamingWorld)
		{
			((PlayfieldObject)pathingHelper).RecycleAwake();
		}
	}

	protected override void Start()
	{
		base.Start();
		if (gc.serverPlayer)
		{
			limit1 = 99999f;
		}
		// Outside level theme 1 the blade removes itself and never runs StartLate.
		if ((int)gc.levelTheme != 1)
		{
			objectName = "SawBlade";
			RemoveMe();
		}
		else
		{
			StartCoroutine(StartLate());
		}
	}

	/// <summary>
	/// Deferred setup that runs only once the surrounding tiles exist, because the blocker probe
	/// below depends on tileInfo.
	/// </summary>
	private System.Collections.IEnumerator StartLate()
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
			while (!gc.loadLevel.startedSetupMore)
			{
				yield return null;
			}
		}
		startedLate = true;
		if (gc.serverPlayer)
		{
			// Only the server records originalPosition; clients use the value held in ora.
			originalPosition = tr.position;
		}
		float newZ = 0f;
		// Rotates the blade to face its direction. For E and W the danger helper also gets a
		// quarter turn so its footprint follows the horizontal track.
		switch (direction)
		{
		case "N":
			newZ = 0f;
			break;
		case "S":
			newZ = 180f;
			break;
		case "E":
			newZ = 270f;
			dangerHelper.tr.rotation = UnityEngine.Quaternion.Euler(0f, 0f, 90f);
			break;
		case "W":
			newZ = 90f;
			dangerHelper.tr.rotation = UnityEngine.Quaternion.Euler(0f, 0f, 90f);
			break;
		}
		movementDirection = direction;
		tr.rotation = UnityEngine.Quaternion.Euler(0f, 0f, newZ);
		((UnityEngine.Component)spr).transform.rotation = UnityEngine.Quaternion.Euler(0f, 0f, 0f);
		UnityEngine.Vector2 pos = UnityEngine.Vector2.zero;
		// Probes in 0.64 steps until a blocker overlaps or 100 steps pass. Example: with a blocker
		// three steps east, the loop stops at stepCount 3 with pos.x = orig + 1.92, which gives
		// limit1 = orig + 1.28 and limit2 = orig. If nothing is found, myBlocker stays null and
		// the blade is removed further down.
		while (!foundWall && stepCount < 100)
		{
			stepCount++;
			pos = UnityEngine.Vector2.zero;
			if (direction == "E")
			{
				pos = new UnityEngine.Vector2(originalPosition.x + (float)stepCount * 0.64f, originalPosition.y);
			}
			else if (direction == "W")
			{
				pos = new UnityEngine.Vector2(originalPosition.x - (float)stepCount * 0.64f, originalPosition.y);
			}
			else if (direction == "N")
			{
				pos = new UnityEngine.Vector2(originalPosition.x, originalPosition.y + (float)stepCount * 0.64f + 0.08f);
			}
			else if (direction == "S")
			{
				pos = new UnityEngine.Vector2(originalPosition.x, originalPosition.y - (float)stepCount * 0.64f);
			}
			myBlocker = gc.tileInfo.IsOverlappingBlocker(pos);
			if (myBlocker != null)
			{
				foundWall = true;
			}
		}
		// The clamp only affects the track's visual length: its y scale is stepCount + 1, so at
		// most 7. The limits still come from the unclamped probe position.
		if (stepCount > 6)
		{
			stepCount = 6;
		}
		if (direction == "E")
		{
			limit1 = pos.x;
			limit2 = originalPosition.x;
			limit1 -= 0.64f;
		}
		else if (direction == "W")
		{
			limit2 = pos.x;
			limit1 = originalPosition.x;
			limit2 += 0.64f;
		}
		else if (direction == "N")
		{
			limit1 = pos.y;
			limit2 = originalPosition.y;
			limit1 -= 0.64f;
		}
		else if (direction == "S")
		{
			limit2 = pos.y;
			limit1 = originalPosition.y;
			limit2 += 0.64f;
		}
		sawBladeTrack.localScale = new UnityEngine.Vector3(1f, (float)stepCount + 1f, 1f);
		((UnityEngine.Component)sawBladeTrack).GetComponent<tk2dSprite>().SetSprite("SawBladeTrack");
		// The limits and track scale have already been set when this check runs.
		if (myBlocker == null)
		{
			UnityEngine.Debug.LogError("Couldn't find Blocker for SawBlade");
			RemoveMe();
			yield break;
		}
		// Centres the track between the blade and the blocker, then shifts it a fixed amount
		// toward the blade.
		if (direction == "N")
		{
			sawBladeTrack.position = new UnityEngine.Vector3(tr.position.x, (tr.position.y + myBlocker.transform.position.y) / 2f - 0.64f, ((UnityEngine.Component)sawBladeTrack).transform.position.z);
		}
		if (direction == "S")
		{
			sawBladeTrack.position = new UnityEngine.Vector3(tr.position.x, (tr.position.y + myBlocker.transform.position.y) / 2f + 0.64f, ((UnityEngine.Component)sawBladeTrack).transform.position.z);
		}
		else if (direction == "E")
		{
			sawBladeTrack.position = new UnityEngine.Vector3((tr.position.x + myBlocker.transform.position.x) / 2f - 0.32f, tr.position.y - 0.08f, ((UnityEngine.Component)sawBladeTrack).transform.position.z);
		}
		else if (direction == "W")
		{
			sawBladeTrack.position = new UnityEngine.Vector3((tr.position.x + myBlocker.transform.position.x) / 2f + 0.32f, tr.position.y - 0.08f, ((UnityEngine.Component)sawBladeTrack).transform.position.z);
		}
		// ObjectUpdate pins the track to this stored position every active frame.
		if (gc.serverPlayer)
		{
			sawBladeTrackOriginalPos = sawBladeTrack.position;
		}
		// A failure in SetupDanger is logged rather than thrown, so the ambient audio and
		// animation coroutines below still start.
		if (gc.serverPlayer)
		{
			try
			{
				SetupDanger();
			}
			catch
			{
				UnityEngine.Debug.LogError("Couldn't set up danger: " + this);
			}
		}
		StartCoroutine(WaitToStartAmbientAudio());
		StartCoroutine(SetAnimationFrames());
	}

	/// <summary>
	/// Picks the two sprite frames used by AnimationSequence: "SawBladeE"/"SawBladeE2" for
	/// horizontal blades and "SawBlade"/"SawBlade2" otherwise.
	/// </summary>
	private System.Collections.IEnumerator SetAnimationFrames()
	{
		while (direction == "")
		{
			yield return null;
		}
		string temp = "";
		if (direction == "E" || direction == "W")
		{
			temp = "E";
		}
		animateSpriteID = spr.GetSpriteIdByName("SawBlade" + temp);
		animateSpriteID2 = spr.GetSpriteIdByName("SawBlade" + temp + "2");
	}

	/// <summary>
	/// Spawns the Danger area for the track. Outside streaming worlds it also stretches the pathing
	/// helper's box between the blade and the blocker. Example: blade at (0,0) and blocker at
	/// (0,-3.2) give a 1 by 3.2 box centred on (0,-1.6).
	/// </summary>
	public void SetupDanger()
	{
		Danger danger = gc.spawnerMain.SpawnDanger(dangerHelper, "SawBlade", "Varied");
		if (!gc.streamingWorld)
		{
			((UnityEngine.Component)pathingHelper).GetComponent<UnityEngine.BoxCollider2D>().size = new UnityEngine.Vector2(1f, UnityEngine.Vector2.Distance(tr.position, myBlocker.transform.position));
			((UnityEngine.Component)((UnityEngine.Component)pathingHelper).GetComponent<UnityEngine.BoxCollider2D>()).transform.position = new UnityEngine.Vector2((tr.position.x + myBlocker.transform.position.x) / 2f, (tr.position.y + myBlocker.transform.position.y) / 2f);
		}
		if (direction == "N")
		{
			((UnityEngine.Component)((UnityEngine.Component)danger).GetComponent<UnityEngine.BoxCollider2D>()).transform.position = new UnityEngine.Vector2((tr.position.x + myBlocker.transform.position.x) / 2f, (tr.position.y + myBlocker.transform.position.y) / 2f - 0.16f);
		}
		else if (direction == "S")
		{
			((UnityEngine.Component)((UnityEngine.Component)danger).GetComponent<UnityEngine.BoxCollider2D>()).transform.position = new UnityEngine.Vector2((tr.position.x + myBlocker.transform.position.x) / 2f, (tr.position.y + myBlocker.transform.position.y) / 2f + 0.32f);
		}
		else if (direction == "E")
		{
			((UnityEngine.Component)((UnityEngine.Component)danger).GetComponent<UnityEngine.BoxCollider2D>()).transform.position = new UnityEngine.Vector2((tr.position.x + myBlocker.transform.position.x) / 2f - 0.16f, (tr.position.y + myBlocker.transform.position.y) / 2f);
		}
		else if (direction == "W")
		{
			((UnityEngine.Component)((UnityEngine.Component)danger).GetComponent<UnityEngine.BoxCollider2D>()).transform.position = new UnityEngine.Vector2((tr.position.x + myBlocker.transform.position.x) / 2f + 0.16f, (tr.position.y + myBlocker.transform.position.y) / 2f);
		}
		// The danger box's width and height swap between vertical and horizontal tracks; the
		// blade's own collider keeps the same size but gets a different offset.
		if (direction == "N" || direction == "S")
		{
			((UnityEngine.Component)danger).GetComponent<UnityEngine.BoxCollider2D>().size = new UnityEngine.Vector2(3f, 1.5f);
			objectCollider.size = new UnityEngine.Vector2(0.1f, 0.4f);
			((UnityEngine.Collider2D)objectCollider).offset = new UnityEngine.Vector2(0f, -0.04f);
		}
		else
		{
			((UnityEngine.Component)danger).GetComponent<UnityEngine.BoxCollider2D>().size = new UnityEngine.Vector2(1.5f, 3f);
			objectCollider.size = new UnityEngine.Vector2(0.1f, 0.4f);
			((UnityEngine.Collider2D)objectCollider).offset = new UnityEngine.Vector2(0.06f, 0f);
		}
		// The graph updates below are applied while the danger still sits at the track midpoint.
		// The danger is moved onto the blade afterwards.
		UpdateDanger();
		danger.noFlee = true;
		((UnityEngine.Component)danger).GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 0;
		((UnityEngine.Component)danger).GetComponent<Pathfinding.GraphUpdateScene>().Apply();
		gc.tileInfo.RefreshPenalties(dangerHelper.danger.tr.position);
		((UnityEngine.Component)danger).GetComponent<Pathfinding.GraphUpdateScene>().setTag = 0;
		((UnityEngine.Component)danger).GetComponent<Pathfinding.GraphUpdateScene>().Apply();
		if (!gc.streamingWorld)
		{
			((UnityEngine.Component)pathingHelper).GetComponent<Pathfinding.GraphUpdateScene>().setTag = 7;
			((UnityEngine.Component)pathingHelper).GetComponent<Pathfinding.GraphUpdateScene>().Apply();
			pathingHelperOriginalPos = ((UnityEngine.Component)pathingHelper).transform.position;
		}
		// Each pathing graph update is applied immediately after its tag or penalty is set, since
		// Apply uses whatever values are current at that moment.
		dangerHelperOriginalPos = ((UnityEngine.Component)dangerHelper).transform.position;
		danger.tr.position = tr.position;
		danger.curPosition = danger.tr.position;
		if (!gc.streamingWorld)
		{
			pathingHelper.tr.position = tr.position;
		}
	}

	/// <summary>
	/// Server only: releases every agent in the danger area from the temporary hold, zeroes the
	/// danger's path penalty, refreshes penalties there and destroys the danger.
	/// </summary>
	public void DangerOff()
	{
		if (gc.serverPlayer)
		{
			System.Collections.Generic.List<UnityEngine.GameObject> list = dangerHelper.danger.colliderList;
			for (int i = 0; i < list.Count; i++)
			{
				UnityEngine.GameObject gameObject = list[i];
				if (gameObject != null && gameObject.CompareTag("AgentSprite"))
				{
					gameObject.GetComponent<ObjectSprite>().agent.SetTempDontMove(false);
				}
			}
			((UnityEngine.Component)dangerHelper.danger).GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 0;
			((UnityEngine.Component)dangerHelper.danger).GetComponent<Pathfinding.GraphUpdateScene>().Apply();
			gc.tileInfo.RefreshPenalties(dangerHelper.danger.tr.position);
			dangerHelper.danger.DestroyMe(false);
		}
	}

	/// <summary>
	/// Gives the danger a path penalty of 100000 and hands it to the spawner's after-load update
	/// coroutine.
	/// </summary>
	private void UpdateDanger()
	{
		((UnityEngine.Component)dangerHelper.danger).GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 100000;
		StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(dangerHelper.danger));
	}

	/// <summary>
	/// True when the agent is more than 0.5 off the track's axis and the helper point placed by
	/// SetMustStopAgentHelperPos lies on the other side of that axis. Example: on a vertical track
	/// at x = 2, an agent at x = 1 with its helper at x = 2.4 must stop. Agents within 0.5 of the
	/// line are never stopped.
	/// </summary>
	public bool MustStop(Agent myAgent)
	{
		if (myAgent.dontStopForDanger || !functional || myAgent.ghost)
		{
			return false;
		}
		SetMustStopAgentHelperPos(myAgent, direction);
		UnityEngine.Vector2 vector = myAgent.agentHelperTr.position;
		UnityEngine.Vector2 vector2 = myAgent.tr.position;
		curPosition = tr.position;
		if (direction == "N" || direction == "S")
		{
			if (curPosition.x - vector2.x > 0.5f || curPosition.x - vector2.x < -0.5f)
			{
				if (vector.x > curPosition.x && vector2.x < curPosition.x)
				{
					return true;
				}
				if (vector.x < curPosition.x && vector2.x > curPosition.x)
				{
					return true;
				}
			}
		}
		else if (curPosition.y - vector2.y > 0.5f || curPosition.y - vector2.y < -0.5f)
		{
			if (vector.y > curPosition.y && vector2.y < curPosition.y)
			{
				return true;
			}
			if (vector.y < curPosition.y && vector2.y > curPosition.y)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Flags a repath for every agent whose pathing value is 1.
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

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// Only the first StartMoving after a reset takes effect: it snaps the client's blade to
		// originalPosition and lets ObjectUpdate start moving it. The noMoreObjectActions flag is
		// cleared after every action, so it only suppresses the check in this call.
		if (!noMoreObjectActions && myAction == "StartMoving" && !clientCanStartMoving)
		{
			clientCanStartMoving = true;
			tr.position = originalPosition;
		}
		noMoreObjectActions = false;
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		MyCollision(collidingObject);
	}

	public override void ObjectCollideWall(UnityEngine.GameObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideWall(collidingObject, isTrigger);
		// Any wall contact is passed on with a null object, which MyCollision treats as a bounce.
		MyCollision(null);
	}

	/// <summary>
	/// Reverses the blade when it hits a wall (null) or a solid ObjectReal that is not on the
	/// floor; agents and items are hurt but do not reverse it.
	/// </summary>
	public void MyCollision(PlayfieldObject collidingObject)
	{
		if (!functional)
		{
			return;
		}
		bool flag = false;
		if (collidingObject == null)
		{
			flag = true;
		}
		else if (collidingObject.CompareTag("ObjectReal"))
		{
			ObjectReal objectReal = (ObjectReal)(object)collidingObject;
			if (!objectReal.notRealObject && !objectReal.OnFloor)
			{
				flag = true;
			}
		}
		else if (collidingObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)(object)collidingObject;
			// Each agent is only processed on one machine. A mind-controlled agent is skipped
			// unless its controller is local or missing. Otherwise the server handles non-player
			// agents and its own player, and a client handles only its local agents.
			if (agent.oma.mindControlled)
			{
				if (agent.mindControlAgent != null && !agent.mindControlAgent.localPlayer)
				{
					return;
				}
			}
			else if ((gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer) || (!gc.serverPlayer && !agent.localPlayer))
			{
				return;
			}
			// The 0.3 second recently-hit entry stops the same agent from being damaged on every
			// frame of a continuous contact.
			if (gc.recentlyHitAgents.Contains(agent))
			{
				return;
			}
			if (!agent.objectAgent && !agent.disappeared && !agent.ghost && !agent.hologram)
			{
				if (!gc.serverPlayer && agent.oma.mindControlled)
				{
					agent.justHitByAgentClientMindControl = gc.playerAgent;
				}
				agent.Damage(this);
				agent.movement.KnockBack(base.gameObject, 115f, this);
				gc.audioHandler.Play(agent, "SawBladeHit");
				gc.StartCoroutine(gc.RecentlyHitAgent(agent, 0.3f));
			}
		}
		else if (collidingObject.CompareTag("Item"))
		{
			Item item = (Item)(object)collidingObject;
			if (gc.serverPlayer)
			{
				item.Damage(this);
				item.movement.KnockBack(base.gameObject, 115f, this);
				gc.audioHandler.Play(item, "BulletHitWall");
			}
		}
		if (!flag)
		{
			return;
		}
		if (movementDirection == "N")
		{
			movementDirection = "S";
		}
		else if (movementDirection == "S")
		{
			movementDirection = "N";
		}
		else if (movementDirection == "E")
		{
			movementDirection = "W";
		}
		else if (movementDirection == "W")
		{
			movementDirection = "E";
		}
		// Returning to the starting direction means the blade just turned at its home bound, so
		// the server tells clients to start, or resync, once per cycle.
		if (gc.serverPlayer && gc.multiplayerMode && movementDirection == direction)
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "StartMoving");
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// A single hit of at least damageThreshold (30 from SetVars) destroys the blade.
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// Alternates the two frames every 0.1 s while the blade is visible. A non-functional blade
	/// settles on the first frame.
	/// </summary>
	public void AnimationSequence()
	{
		if (!destroying && activeObject && spawnedShadow && onCamera)
		{
			animationCountdown -= UnityEngine.Time.deltaTime;
			if (animationCountdown <= 0f)
			{
				if (animationFrame == 0 && functional)
				{
					ChangeSpriteByID(animateSpriteID2);
					animationFrame = 1;
				}
				else
				{
					ChangeSpriteByID(animateSpriteID);
					animationFrame = 0;
				}
				animationCountdown = 0.1f;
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

	public override void MakeFunctional()
	{
		base.MakeFunctional();
		// The base call may already set functional, so the rigidbody and ambient audio are only
		// restarted on a real change.
		if (!functional)
		{
			functional = true;
			SimulateRb(true, true);
			StartCoroutine(WaitToStartAmbientAudio());
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			gc.audioHandler.Stop(this, "SawBladeRun");
			if (rb != null)
			{
				SimulateRb(false, true);
			}
		}
	}

	/// <summary>
	/// The sprite's rigidbody follows only whether the object is active and not being destroyed.
	/// isSimulated only changes simulatedRb, when changeStatus is set, and puts rb to sleep.
	/// </summary>
	public override void SimulateRb(bool isSimulated, bool changeStatus)
	{
		if (changeStatus)
		{
			simulatedRb = isSimulated;
		}
		if (!isSimulated && rb != null)
		{
			rb.Sleep();
		}
		if (activeObject && !destroying && !destroyed)
		{
			objectSprite.rb.simulated = true;
			return;
		}
		objectSprite.rb.simulated = false;
		objectSprite.rb.Sleep();
	}

	public override void ObjectUpdate()
	{
		// Clients wait for StartMoving, and no machine moves the blade before StartLate has
		// finished.
		if (!gc.serverPlayer && !clientCanStartMoving)
		{
			return;
		}
		if (destroyed || destroying || !startedLate)
		{
			return;
		}
		if (activeObject)
		{
			if (functional)
			{
				if (!simulatedRb)
				{
					SimulateRb(true, true);
				}
				UnityEngine.Vector3 position = tr.position;
				float num = 0f;
				// Speed is 3 units per second, so about 0.05 per frame at 60 fps. Z follows y, for
				// example y = 10 gives z = -1.99. A reversal from MyCollision only takes effect
				// next frame because this case was already chosen, so the blade can overshoot a
				// bound by one frame's movement.
				switch (movementDirection)
				{
				case "N":
					if (position.y > limit1)
					{
						MyCollision(null);
					}
					num = position.y + UnityEngine.Time.deltaTime * 3f;
					tr.position = new UnityEngine.Vector3(position.x, num, -2f + num * 100f / 100000f);
					break;
				case "S":
					if (position.y < limit2)
					{
						MyCollision(null);
					}
					num = position.y - UnityEngine.Time.deltaTime * 3f;
					tr.position = new UnityEngine.Vector3(position.x, num, -2f + num * 100f / 100000f);
					break;
				case "E":
					if (position.x > limit1)
					{
						MyCollision(null);
					}
					num = position.x + UnityEngine.Time.deltaTime * 3f;
					tr.position = new UnityEngine.Vector3(num, position.y, -2f + position.y * 100f / 100000f);
					break;
				case "W":
					if (position.x < limit2)
					{
						MyCollision(null);
					}
					num = position.x - UnityEngine.Time.deltaTime * 3f;
					tr.position = new UnityEngine.Vector3(num, position.y, -2f + position.y * 100f / 100000f);
					break;
				}
			}
			// The track is a child of the blade, so resetting its world position each frame stops
			// it moving along with the blade.
			sawBladeTrack.position = new UnityEngine.Vector3(sawBladeTrackOriginalPos.x, sawBladeTrackOriginalPos.y, -2f + sawBladeTrackOriginalPos.y * 100f / 100000f);
		}
		if (gc.serverPlayer && !destroyed && !destroying)
		{
			if (dangerHelper != null)
			{
				// Server only: each agent sprite inside the danger area is held or released every
				// frame, based on MustStop.
				System.Collections.Generic.List<UnityEngine.GameObject> list = dangerHelper.danger.colliderList;
				for (int i = 0; i < list.Count; i++)
				{
					UnityEngine.GameObject gameObject = list[i];
					if (!(gameObject != null) || !gameObject.CompareTag("AgentSprite"))
					{
						continue;
					}
					Agent agent = gameObject.GetComponent<ObjectSprite>().agent;
					if (MustStop(agent))
					{
						agent.SetTempDontMove(true);
					}
					else
					{
						agent.SetTempDontMove(false);
					}
				}
			}
			agentsCanMove = false;
		}
		if (!destroyed && !destroying)
		{
			AnimationSequence();
		}
	}

	/// <summary>
	/// The guard stops repeated destroy calls from running the base teardown and the rigidbody
	/// shutdown twice.
	/// </summary>
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!destroying)
		{
			base.DestroyMe(damagerObject);
			SimulateRb(false, true);
		}
	}
}
