/*
 * Wall-mounted pipe that breaks when hit and becomes a fire spewer shooting along its facing
 * direction. StartLate waits for the level or streaming chunk, sets the rotation and records the
 * start position. SetupDanger later walks outward one tile at a time to the first blocker and
 * sizes a spawned FireSpewer danger and a pathfinding helper to that span. While functional and in
 * state 1, ObjectUpdate fires a fire bullet every 0.05 s. Switching off or destroying the pipe
 * releases agents held by the danger and resets its pathfinding marks.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

public class Pipe : ObjectReal {
	/// <summary>
	/// Counts down in ObjectUpdate. Each time it reaches zero a bullet spawns and the countdown
	/// restarts at 0.05 s.
	/// </summary>
	public float timeSinceLastBullet;
	public float timeSinceLastPipeFire;
	public float timeSinceLastPathChange;
	/// <summary>
	/// Slide direction after BecomeMovingObject, at right angles to the facing; MyCollision
	/// reverses it on solid hits.
	/// </summary>
	string movementDirection;
	public bool agentsCanMove;

	/// <summary>
	/// 0 is intact and 1 is broken and spewing. It is stored in ora and saved, and ObjectUpdate
	/// fires only in state 1.
	/// </summary>
	public int state{
		get {
			return ora.objectInt1;
		}
		set {
			ora.objectInt1 = value;
		}
	}

	/// <summary>
	/// Captured in StartLate once loading is done; SetupDanger measures the fire span from it.
	/// </summary>
	Vector3 originalPosition;
	GameObject myBlocker;
	bool foundWall;
	int stepCount;
	
    public void SetVars(){
		damageThreshold = 50;
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = .2f;
		shiftAmountN = .36f;

		interactable = false;

		hazardType = "NoFlee";
		fireProof = true;

		noInterest = true;

		attachedToWall = true;

		agentsCanMove = true;
		bulletsCanPass = true;

		hasUpdate = true;
    }

	public override void RevertAllVars(){
		base.RevertAllVars ();

		if (state != 0) {
			state = 0;
		}

		timeSinceLastBullet = 0;
		timeSinceLastPipeFire = 0;
		timeSinceLastPathChange = 0;

		movementDirection = "";
		originalPosition = Vector3.zero;
		myBlocker = null;
		foundWall = false;
		stepCount = 0;

		// Stops any running StartLate, SetupBrokenPipe or StartedFire coroutine so a recycled pipe
		// starts clean.
		StopAllCoroutines ();

		dangerHelper.RevertAllVars ();
		// Awake deactivates the pathing helper in streaming worlds, so it is reverted only
		// otherwise.
		if (!gc.streamingWorld) {
			pathingHelper.RevertAllVars();
		}
	}

	public override void CheckSaveWorldData () {
	    // A broken pipe writes its own streaming entry so it reloads broken.
	    if (streamingModified || state != 0) {
            gc.saveLoadStreaming.UpdateTileObject(this);
            return;
	    }
        base.CheckSaveWorldData();
	}

	public override void SaveWorldData(WorldDataObject worldData, int elementPosition){
		base.SaveWorldData(worldData, elementPosition);
		worldData.intList [elementPosition] = state;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition){
		base.LoadWorldData (worldData, elementPosition);
		state = worldData.intList [elementPosition];
	}

    protected override void Awake(){
		base.Awake ();

		SetVars();

		// DangerHelper anchors the spawned FireSpewer danger; PathingHelper's box collider and
		// GraphUpdateScene mark an area of the pathfinding graph.
		dangerHelper = tr.Find ("DangerHelper").GetComponent<PlayfieldObject> ();
		pathingHelper = tr.Find ("PathingHelper").GetComponent<PlayfieldObject> ();

		if (gc.streamingWorld) {
			pathingHelper.gameObject.SetActive (false);
		}
	}

	public override void RecycleAwake(){
		base.RecycleAwake ();

		SetVars();

		dangerHelper.RecycleAwake ();
		if (!gc.streamingWorld) {
			pathingHelper.RecycleAwake ();
		}
	}

	protected override void Start(){
		base.Start ();

		// Pipes exist only in level themes 1 and 2; anywhere else they remove themselves.
		if (gc.levelTheme != 1 && gc.levelTheme != 2) {
			objectName = "Pipe";
			RemoveMe ();
		} else {
			StartCoroutine (StartLate ());
		}
	}

	IEnumerator StartLate(){
		if (gc.streamingWorld) {
			// Waits until the chunk or the level setup is ready, so that blockers are in place
			// before the wall search.
			while (!gc.streamingWorldController.StreamingLoaded (startingChunk, startingChunkReal)) {
				yield return null;
			}
		} else {
			while (!gc.loadLevel.startedSetupMore) {
				yield return null;
			}
		}

		originalPosition = tr.position;

		float myRot = 0;
		// Pipe rotation by facing is N 0°, S 180°, E 270° and W 90°. The danger helper is also
		// turned 90° for east and west.
		switch (direction) {
		case "N":
			myRot = 0;
			break;
		case "S":
			myRot = 180;
			break;
		case "E":
			myRot = 270;
			dangerHelper.tr.rotation = Quaternion.Euler (0, 0, 90);
			break;
		case "W":
			myRot = 90;
			dangerHelper.tr.rotation = Quaternion.Euler (0, 0, 90);
			break;
		}
		tr.rotation = Quaternion.Euler (0, 0, myRot);

		// Keeps the sprite upright whatever the pipe's rotation.
		spr.transform.rotation = Quaternion.Euler (0, 0, 0);

		// Walks outward 0.64 per step, up to 100 steps, until a blocker overlaps the check point;
		// north checks get an extra 0.08. Example: facing east from x=0 with a wall at x=1.92, the
		// search stops at step 3.
		while (!foundWall && stepCount < 100) {
			stepCount++;
			Vector2 checkPosition = Vector2.zero;
			if (direction == "E") {
				checkPosition = new Vector2 (originalPosition.x + (stepCount * 0.64f), originalPosition.y);
			} else if (direction == "W") {
				checkPosition = new Vector2 (originalPosition.x - (stepCount * 0.64f), originalPosition.y);
			} else if (direction == "N") {
				checkPosition = new Vector2 (originalPosition.x, originalPosition.y + (stepCount * 0.64f) + 0.08f);
			} else if (direction == "S") {
				checkPosition = new Vector2 (originalPosition.x, originalPosition.y - (stepCount * 0.64f));
			}

			myBlocker = gc.tileInfo.IsOverlappingBlocker (checkPosition);
			if (myBlocker != null) {
				foundWall = true;
			}
		}

		if (stepCount > 6) {
			stepCount = 6;
		}
	}

	/// <summary>
	/// Repeats the StartLate wall walk with local counters, then builds the fire danger and pathing
	/// area from the blocker it finds. DamagedObject and SwitchOn call it inside try/catch.
	/// </summary>
	public void SetupDanger(){
		bool foundWall = false;
		int stepCount = 0;
		while (!foundWall && stepCount < 100) {
			stepCount++;
			Vector2 checkPosition = Vector2.zero;
			if (direction == "E") {
				checkPosition = new Vector2 (originalPosition.x + (stepCount * 0.64f), originalPosition.y);
			} else if (direction == "W") {
				checkPosition = new Vector2 (originalPosition.x - (stepCount * 0.64f), originalPosition.y);
			} else if (direction == "N") {
                checkPosition = new Vector2(originalPosition.x, originalPosition.y + (stepCount * 0.64f) + 0.08f);
			} else if (direction == "S") {
				checkPosition = new Vector2 (originalPosition.x, originalPosition.y - (stepCount * 0.64f));
			}

			myBlocker = gc.tileInfo.IsOverlappingBlocker (checkPosition);
			if (myBlocker != null) {
				foundWall = true;
			}
		}

		if (stepCount > 6) {
			stepCount = 6;
		}

		// With a blocker, a danger and a pathing area are placed over the whole span. With none
		// within 100 steps, only a 5-long pathing strip tagged 3 is placed and no danger spawns.
		if (myBlocker != null) {
			Danger newDanger = gc.spawnerMain.SpawnDanger (dangerHelper, "FireSpewer", "Varied");
			if (!gc.streamingWorld) {
				// One wide and as long as the pipe-to-blocker distance, centred at the midpoint.
				pathingHelper.GetComponent<BoxCollider2D> ().size = new Vector2 (1f, Vector2.Distance(tr.position, myBlocker.transform.position));
				pathingHelper.GetComponent<BoxCollider2D> ().transform.position = new Vector2 ((tr.position.x + myBlocker.transform.position.x) / 2, (tr.position.y + myBlocker.transform.position.y) / 2);
			}

			if (direction == "N") {
				// The danger is 3 wide. Its far end is pulled back from the blocker by 0.32 (0.64
				// facing south) while the pipe end stays put. Example: pipe at (0,0) facing N,
				// blocker at (0,1.92): size 3 by 1.6, centre (0,0.8), covering y from 0 to 1.6.
				newDanger.GetComponent<BoxCollider2D> ().size = new Vector2 (3f, Vector2.Distance (tr.position, myBlocker.transform.position) - 0.32f);
				newDanger.GetComponent<BoxCollider2D> ().transform.position = new Vector2 ((tr.position.x + myBlocker.transform.position.x) / 2, ((tr.position.y + myBlocker.transform.position.y) / 2) - 0.16f);
			} else if (direction == "S") {
				newDanger.GetComponent<BoxCollider2D> ().size = new Vector2 (3f, Vector2.Distance (tr.position, myBlocker.transform.position) - 0.64f);
				newDanger.GetComponent<BoxCollider2D> ().transform.position = new Vector2 ((tr.position.x + myBlocker.transform.position.x) / 2, ((tr.position.y + myBlocker.transform.position.y) / 2) + 0.32f);
			} else if (direction == "E") {
				newDanger.GetComponent<BoxCollider2D> ().size = new Vector2 (Vector2.Distance (tr.position, myBlocker.transform.position) - 0.32f, 3f);
				newDanger.GetComponent<BoxCollider2D> ().transform.position = new Vector2 (((tr.position.x + myBlocker.transform.position.x) / 2) - 0.16f, (tr.position.y + myBlocker.transform.position.y) / 2);
			} else if (direction == "W") {
				newDanger.GetComponent<BoxCollider2D> ().size = new Vector2 (Vector2.Distance (tr.position, myBlocker.transform.position) - 0.32f, 3f);
				newDanger.GetComponent<BoxCollider2D> ().transform.position = new Vector2 (((tr.position.x + myBlocker.transform.position.x) / 2) + 0.16f, (tr.position.y + myBlocker.transform.position.y) / 2);
			}

			objectCollider.offset = new Vector2 (0, -0.06f);

			UpdateDanger ();
			newDanger.noFlee = true;

			newDanger.GetComponent<GraphUpdateScene> ().penaltyDelta = 0;
			newDanger.GetComponent<GraphUpdateScene> ().Apply ();

			gc.tileInfo.RefreshPenalties (dangerHelper.danger.tr.position);

			newDanger.GetComponent<GraphUpdateScene> ().setTag = 0;
			newDanger.GetComponent<GraphUpdateScene> ().Apply ();

			newDanger.curPosition = newDanger.tr.position;

			if (!gc.streamingWorld) {
				// Tag 7 covers the danger span; DestroyMe resets the tag to 0.
				pathingHelper.GetComponent<GraphUpdateScene> ().setTag = 7;
				pathingHelper.GetComponent<GraphUpdateScene> ().Apply ();
			}
		} else if (!gc.streamingWorld) {
			float pathLength = 5f;
			pathingHelper.GetComponent<BoxCollider2D> ().size = new Vector2 (1f, pathLength);

			if (direction == "S") {
				pathingHelper.GetComponent<BoxCollider2D> ().transform.position = new Vector2 (tr.position.x, tr.position.y - pathLength / 2);
			} else if (direction == "N") {
				pathingHelper.GetComponent<BoxCollider2D> ().transform.position = new Vector2 (tr.position.x, tr.position.y + pathLength / 2);
			} else if (direction == "E") {
				pathingHelper.GetComponent<BoxCollider2D> ().transform.position = new Vector2 (tr.position.x + pathLength / 2, tr.position.y);
			} else if (direction == "W") {
				pathingHelper.GetComponent<BoxCollider2D> ().transform.position = new Vector2 (tr.position.x - pathLength / 2, tr.position.y);
			}

			pathingHelper.GetComponent<GraphUpdateScene> ().setTag = 3;
			pathingHelper.GetComponent<GraphUpdateScene> ().Apply ();
		}
	}

	/// <summary>
	/// Being sprung as a trap starts spewing and, the first time only, turns the pipe into a
	/// sliding object.
	/// </summary>
	public override void Trap(Agent myAgent){
		base.Trap (myAgent);

		StartSpewing ();
		if (!movingObject) {
			BecomeMovingObject ();
		}
	}

	public override void Interact(Agent agent) {
		base.Interact (agent);
	}

	/// <summary>
	/// Becomes a non-static trigger on layer 23 that slides at right angles to its facing: N goes
	/// E, S goes W, E goes N, W goes S.
	/// </summary>
	public void BecomeMovingObject(){
		movingObject = true;
		interactable = false;

		go.isStatic = false;
		objectCollider.isTrigger = true;
		go.layer = 23;

		noBrokenSprite = true;

		switch (direction) {
		case "N":
			movementDirection = "E";
			break;
		case "S":
			movementDirection = "W";
			break;
		case "E":
			movementDirection = "N";
			break;
		case "W":
			movementDirection = "S";
			break;
		}

		FindColliderSize ();
	}

	/// <summary>
	/// Sets rePath on every agent whose pathing value is 1.
	/// </summary>
	public void ChangePathing(){
		for (int i = 0; i < gc.agentList.Count; i++) {
			if (gc.agentList [i].pathing == 1) {
				gc.agentList [i].pathfindingAI.rePath = true;
			}
		}
	}

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger) {
        base.ObjectCollide(collidingObject, isTrigger);
        MyCollision(collidingObject);
    }

	public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger){
		base.ObjectCollideWall (collidingObject, isTrigger);
		MyCollision (null);
	}

	/// <summary>
	/// Walls (passed as null) and solid real objects that are not on the floor reverse the slide
	/// and resize the collider; agents and other objects leave it unchanged.
	/// </summary>
	public void MyCollision(PlayfieldObject collidingObject){
        bool darwCollision = false;
		if (collidingObject == null) {
            darwCollision = true;
		} else if (collidingObject.CompareTag ("ObjectReal")) {
			ObjectReal objectReal = (ObjectReal)collidingObject;
			if (!objectReal.notRealObject && !objectReal.OnFloor) {
                darwCollision = true;
			}
		} else if (collidingObject.CompareTag ("Agent")) {
			bool objectAgent = ((Agent)collidingObject).objectAgent;
		}

        if (darwCollision) {
			if (movementDirection == "N") {
				movementDirection = "S";
			} else if (movementDirection == "S") {
				movementDirection = "N";
			} else if (movementDirection == "E") {
				movementDirection = "W";
			} else if (movementDirection == "W") {
				movementDirection = "E";
			}

			FindColliderSize ();
		}
	}

	/// <summary>
	/// Collider by slide direction: 0.32×0.28 north, 0.32×0.64 south, and 0.64×0.24 east or west.
	/// </summary>
	public void FindColliderSize(){
		if (movementDirection == "N") {
			objectCollider.size = new Vector2 (0.32f, 0.28f);
			objectCollider.offset = new Vector2 (0, 0);
		} else if (movementDirection == "S") {
			objectCollider.size = new Vector2 (0.32f, 0.64f);
			objectCollider.offset = new Vector2 (0, 0);
		} else {
			objectCollider.size = new Vector2 (0.64f, 0.24f);
			objectCollider.offset = new Vector2 (0, 0);
		}
	}

	//take damage
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount){
		base.DamagedObject (damagerObject, damageAmount);

		// A hit of 5 or more breaks an intact pipe only once, since state becomes 1. Only the
		// server builds the danger, and a failure there is logged rather than thrown.
		if (damageAmount >= 5 && state == 0) {
			state = 1;
			SetObjectSprite ("PipeBroken");

			gc.audioHandler.Play (this, "ObjectDestroy");
			if (gc.serverPlayer) {
				try {
					SetupDanger ();
				} catch {
					Debug.LogError ("Couldn't set up danger: " + this);
				}
			}
			// Damage accumulation is switched off one frame after the pipe breaks.
			StartCoroutine (SetupBrokenPipe ());
		}
	}

	IEnumerator SetupBrokenPipe(){
		yield return null;
		damageAccumulates = false;
	}

	public override void DestroyMe(PlayfieldObject damagerObject){
		// The destroying guard makes teardown run once. It fades the fire sound, clears the
		// pathing tag and frees agents the danger had stopped or set running, before the base
		// destroys the pipe.
		if (!destroying) {
			gc.audioHandler.Fade (this, "FireSpewerFire");

			if (!gc.streamingWorld) {
				pathingHelper.GetComponent<GraphUpdateScene> ().setTag = 0;
				pathingHelper.GetComponent<GraphUpdateScene> ().Apply ();
			}

			if (dangerHelper.danger != null) {
				for (int i = 0; i < dangerHelper.danger.colliderList.Count; i++) {
					if (dangerHelper.danger.colliderList [i] != null && dangerHelper.danger.colliderList [i].CompareTag ("AgentSprite")) {
						Agent frozenAgent = dangerHelper.danger.colliderList [i].GetComponent<ObjectSprite> ().agent;
						frozenAgent.SetTempDontMove (false);
						frozenAgent.SetTempRun (false, 0);
					}
				}
			}

            base.DestroyMe (damagerObject);
        }
	}

	/// <summary>
	/// Puts a 100000 penalty on the danger's GraphUpdateScene and starts the spawner's after-load
	/// update coroutine for the danger.
	/// </summary>
	void UpdateDanger(){
		dangerHelper.danger.GetComponent<GraphUpdateScene> ().penaltyDelta = 100000;

		StartCoroutine (gc.spawnerMain.UpdateDangerAfterLoad (dangerHelper.danger));
	}

    public IEnumerator StartedFire(Bullet myBullet) {
        timeSinceLastPipeFire = 0;
        yield return new WaitForSeconds(0.15f);

		if (timeSinceLastPipeFire > 0.1f) {
            gc.audioHandler.Fade(this, "FireSpewerFire");
        }
    }

	/// <summary>
	/// Ghosts and agents with dontStopForDanger never stop. Otherwise the result is true when the
	/// helper position set by SetMustStopAgentHelperPos lies across the fire axis from the agent,
	/// and the agent is more than 0.96 from it. N/S pipes compare x, E/W pipes compare y. Example:
	/// N pipe at x=0, agent at x=-1.2 with its helper at x=0.3 gives true; an agent at x=-0.5 gives
	/// false.
	/// </summary>
	public bool MustStop(Agent myAgent){
		if (myAgent.dontStopForDanger || myAgent.ghost) {
			return false;
		}

		SetMustStopAgentHelperPos (myAgent, direction);

		if (direction == "N" || direction == "S") {
			if (myAgent.agentHelperTr.position.x > tr.position.x && myAgent.tr.position.x < tr.position.x && (tr.position.x - myAgent.tr.position.x) > 0.96f) {
				return true;
			} else if (myAgent.agentHelperTr.position.x < tr.position.x && myAgent.tr.position.x > tr.position.x && (myAgent.tr.position.x - tr.position.x) > 0.96f) {
				return true;
			}
		} else {
			if (myAgent.agentHelperTr.position.y > tr.position.y && myAgent.tr.position.y < tr.position.y && (tr.position.y - myAgent.tr.position.y) > 0.96f) {
				return true;
			} else if (myAgent.agentHelperTr.position.y < tr.position.y && myAgent.tr.position.y > tr.position.y && (myAgent.tr.position.y - tr.position.y) > 0.96f) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Zeroed timers let the first bullet fire on the next update. On the server it also sets state
	/// 1 and makes each agent inside the danger repath, and stops the ones MustStop selects.
	/// </summary>
	public void StartSpewing(){
		timeSinceLastBullet = 0;
		timeSinceLastPathChange = 0;

        if(gc.serverPlayer) {
		    state = 1;
        }
        if(gc.serverPlayer && dangerHelper.danger != null) {
            for(int i = 0; i < dangerHelper.danger.colliderList.Count; i++) {
                if(dangerHelper.danger.colliderList[i] != null && dangerHelper.danger.colliderList [i].CompareTag ("AgentSprite")) {
                    Agent frozenAgent = dangerHelper.danger.colliderList[i].GetComponent<ObjectSprite> ().agent;
					frozenAgent.pathfindingAI.rePath = true;
					if (MustStop (frozenAgent)) {
						frozenAgent.SetTempDontMove (true);
					}
                }
            }
        }
	}

	public void ToggleFunctional(){
		if (functional) {
			MakeNonFunctional (null);
		} else {
			MakeFunctional ();
		}
	}

	public override void MakeFunctional(){
		base.MakeFunctional ();

		if (!functional) {
			functional = true;

			// Turning back on rebuilds the danger through SetupDanger.
			SwitchOn ();
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject){
		base.MakeNonFunctional (damagerObject);

		if (functional) {
			functional = false;

			SwitchOff ();
		}
	}

	/// <summary>
	/// The fade runs on every player. Only the server frees the held agents, zeroes the danger's
	/// penalty, refreshes tile penalties and destroys the danger.
	/// </summary>
	public void SwitchOff(){
		gc.audioHandler.Fade (this, "FireSpewerFire");

        if (gc.serverPlayer && dangerHelper.danger != null) {
            for (int i = 0; i < dangerHelper.danger.colliderList.Count; i++) {
                if (dangerHelper.danger.colliderList [i] != null && dangerHelper.danger.colliderList [i].CompareTag ("AgentSprite")) {
                    Agent frozenAgent = dangerHelper.danger.colliderList [i].GetComponent<ObjectSprite> ().agent;
                    frozenAgent.SetTempDontMove(false);
					frozenAgent.SetTempRun (false, 0);
                }
            }

			dangerHelper.danger.GetComponent<GraphUpdateScene> ().penaltyDelta = 0;
			dangerHelper.danger.GetComponent<GraphUpdateScene> ().Apply ();

			gc.tileInfo.RefreshPenalties (dangerHelper.danger.tr.position);

            dangerHelper.danger.DestroyMe (false);
        }
	}

	public void SwitchOn(){
        try {
            SetupDanger();
        } catch {
            Debug.LogError("Couldn't set up danger: " + this);
        }
	}

    public override void ObjectUpdate() {
		// Nothing fires unless the pipe is still present, functional and broken (state 1).
		if (destroyed || destroying || !functional || state != 1) {
			return;
		}

		timeSinceLastBullet -= Time.deltaTime;
		timeSinceLastPathChange -= Time.deltaTime;

		if (timeSinceLastBullet <= 0) {
			// Spawns one fire bullet every 0.05 s (at most one per frame) at the pipe's position,
			// rotated to its facing with the same angles as StartLate.
			timeSinceLastBullet = .05f;

			Bullet newBullet = gc.spawnerMain.SpawnBullet (tr.position, bulletStatus.Fire, this);
			float myRotZ = 0;
			switch (direction) {
			case "N":
				myRotZ = 0;
				break;
			case "S":
				myRotZ = 180;
				break;
			case "E":
				myRotZ = 270;
				break;
			case "W":
				myRotZ = 90;
				break;
			}
			newBullet.tr.rotation = Quaternion.Euler (0, 0, myRotZ);

			gc.audioHandler.Play (this, "FireSpewerFire");

			StartCoroutine (StartedFire (newBullet));
		}

		if (gc.serverPlayer && timeSinceLastPathChange <= 0) {
			timeSinceLastPathChange = .2f;
		}
    }
}
