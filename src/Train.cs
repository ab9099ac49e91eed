/*
 * A moving hazard that slides along its compass direction at 15 units per second, runs into
 * objects, agents and items in its path, and jumps back to its stored start point once an east or
 * west run passes the track end. The server records that start point, builds a 35-unit danger
 * strip along the track and each frame decides which agents standing in it must hold still.
 * Clients wait for the level or chunk to load, then ask the server for its x position through an
 * ObjectAction round trip. Lights are added two frames after setup, and DestroyMe removes them.
 */
using Pathfinding;
using System.Collections;
using UnityEngine;

public class Train : ObjectReal
{
	/// <summary>
	/// Holds "N", "S", "E" or "W", copied from direction in Start; any other value, including the
	/// empty string RevertAllVars sets, leaves ObjectUpdate moving nothing.
	/// </summary>
	public string movementDirection;
	/// <summary>
	/// Starts true in SetVars and is set false by ObjectUpdate on the server once a danger exists.
	/// </summary>
	public bool agentsCanMove;
	public GameObject myBlocker;
	public Vector3 pathingHelperOriginalPos;
	/// <summary>
	/// Written by SetupDanger after the helper has been shifted along the track; both positions go
	/// back to zero in RevertAllVars.
	/// </summary>
	public Vector3 dangerHelperOriginalPos;

	// Network.
	public Vector3 originalPosition
	{
		// Start sets this on the server only, and ObjectUpdate teleports the train back here after
		// an east or west run passes its end.
		get { return ora.vector2_1; }
		set { ora.Networkvector2_1 = value; }
	}

	/// <summary>
	/// light1 reuses the object's own lightReal, while light2 and light3 are extra lights spawned
	/// beside it.
	/// </summary>
	private LightReal light1;
	private LightReal light2;
	private LightReal light3;

	/// <summary>
	/// Shared by Awake and RecycleAwake so new and recycled trains start from the same flags.
	/// </summary>
	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		interactable = false;
		hazardType = "NoFlee";
		fireProof = true;
		fireDoesntDestroy = true;
		hazardDamage = 30;
		damageOnTouch = true;
		// Since damage doesn't accumulate, only a single hit of 50 or more destroys the train, as
		// DamagedObject checks each amount on its own.
		damageThreshold = 50;
		damageAccumulates = false;
		noInterest = true;
		agentsCanMove = true;
		collidersDontDisappear = true;
		importantToClient = true;
		alwaysVisibleRogueVision = true;
		movingObject = true;
		usingObjectColliderChild = true;
		ambientAudio = "Train";
		specialCaseAmbient = true;
		hasUpdate = true;
		mustDestroyNotRecycle = true;

		// With lighting off the coroutine never runs, the three light fields stay null, and
		// DestroyMe's null checks skip them.
		if (gc.lightingType != "None")
			StartCoroutine(SetLightingLater());
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		movementDirection = "";
		if (originalPosition != Vector3.zero)
			originalPosition = Vector3.zero;
		myBlocker = null;
		pathingHelperOriginalPos = Vector3.zero;
		dangerHelperOriginalPos = Vector3.zero;
		// Stops the light, audio, sprite and recalibration coroutines of a recycled train before
		// it is reused.
		StopAllCoroutines();
		dangerHelper.RevertAllVars();
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
		// The children "DangerHelper" and "ObjectColliderChild" must exist under the transform, or
		// Find returns null and GetComponent throws.
		dangerHelper = (PlayfieldObject)tr.Find("DangerHelper").GetComponent(typeof(PlayfieldObject));
		objectCollider = (BoxCollider2D)tr.Find("ObjectColliderChild").GetComponent(typeof(BoxCollider2D));
		// The collider's size, offset and enabled flag are captured here, before Start resizes it
		// in non-streaming worlds.
		originalBoxColliderSize = objectCollider.size;
		originalBoxColliderOffset = objectCollider.offset;
		originalBoxColliderActive = objectCollider.enabled;
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
		objectCollider.enabled = true;
		dangerHelper.RecycleAwake();
	}

	/// <summary>
	/// On a client lightReal is not assigned here, so the coroutine polls each frame for the
	/// "LightReal(Clone)" child; the server uses lightReal as already set.
	/// </summary>
	IEnumerator SetLightingLater()
    {
		yield return null;
		yield return null;
		if (!gc.serverPlayer)
		{
			while (tr.Find("LightReal(Clone)") == null) yield return null;
			lightReal = (LightReal)tr.Find("LightReal(Clone)").GetComponent(typeof(LightReal));
		}
		lightReal.tr.localPosition = new Vector3(-0.24f, 0.24f);
		light1 = lightReal;
		// World offsets are taken when the coroutine runs: 1.68 right and 1.86 left of the train,
		// both 0.24 up.
		light2 = gc.spawnerMain.SpawnLightReal(new Vector3(tr.position.x + 1.68f, tr.position.y + 0.24f), this, 1);
		light3 = gc.spawnerMain.SpawnLightReal(new Vector3(tr.position.x - 1.86f, tr.position.y + 0.24f), this, 1);
	}

	protected override void Start()
	{
		base.Start();

		// Server only things.
		if (gc.serverPlayer)
        {
			originalPosition = tr.position;
        }
		movementDirection = direction;
		if (gc.serverPlayer)
		{
			// If SetupDanger fails, the error is only logged, and the train still moves without
			// its danger strip.
			try { SetupDanger(); }
			catch { Debug.LogError("Couldn't set up danger: " + this); }
		}

		if (!gc.streamingWorld)
		{
			objectCollider.offset = new Vector2(0f, 0.05f);
			objectCollider.size = new Vector2(5.12f, 0.42f);
		}
		StartCoroutine(WaitToStartAmbientAudio());
		StartCoroutine(WaitToChangeSprite());

		// Client only.
		if (!gc.serverPlayer)
			StartCoroutine(RecalibratePositionAfterLoad());
	}

	/// <summary>
	/// Waits for the train's starting chunk to stream in, or for the level to finish loading,
	/// before asking the server for its position.
	/// </summary>
	private IEnumerator RecalibratePositionAfterLoad()
    {
		if (gc.streamingWorld) {
			while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
				yield return null;
		} else {
			while (!gc.loadCompleteReally)
				yield return null;
		}
		// Call action on server that will call back to RecalibratePositionBack.
		gc.playerAgent.objectMult.ObjectAction(objectNetID, "RecalibratePosition");
	}

	/// <summary>
	/// Only the server answers; it sends its current x as extraFloat, and ObjectUpdate also calls
	/// this after a wrap in multiplayer.
	/// </summary>
	public void RecalibratePosition()
    {
		if (gc.serverPlayer)
        {
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "RecalibratePositionBack", tr.position.x);
		}
    }

	/// <summary>
	/// Only x is replaced, so the client's own y and z stay.
	/// </summary>
	public void RecalibratePositionBack(float newPos)
	{
		if (!gc.serverPlayer)
        {
			tr.position = new Vector3(newPos, tr.position.y, tr.position.z);
        }
	}

	/// <summary>
	/// The base call can set noMoreObjectActions to skip these handlers; the flag is cleared
	/// afterwards so the next action is handled.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions)
		{
			if (myAction == "RecalibratePosition")
				RecalibratePosition();
			else if (myAction == "RecalibratePositionBack")
				RecalibratePositionBack(extraFloat);
		}
		noMoreObjectActions = false;
	}

	/// <summary>
	/// East-moving trains are mirrored by scaling x by -1 on the sprite, objectSprite.sprH and the
	/// shadow, after waiting for the shadow to exist so all three flip together.
	/// </summary>
	private IEnumerator WaitToChangeSprite()
    {
		if (movementDirection == "E")
        {
			while (objectShadow == null) yield return null;
			spr.scale = new Vector3(-1f, 1f, 1f);
			objectSprite.sprH.scale = new Vector3(-1f, 1f, 1f);
			objectShadow.scale = new Vector3(-1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Spawns a FireSpewer danger on dangerHelper and, for E or W, stretches it to 35 by 2 and
	/// shifts the helper half its length less 0.64 along the track; for E, x + 17.5 - 0.64 = x +
	/// 16.86. N and S keep the default size and place.
	/// </summary>
	public void SetupDanger()
	{
		Danger danger = gc.spawnerMain.SpawnDanger(dangerHelper, "FireSpewer", "Varied");

		float houseW = 35f;
		float houseH = 2f;

		if (direction == "N" || direction == "S")
		{
		}
		else if (direction == "E")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(houseW, houseH);
			dangerHelper.tr.localPosition = new Vector3(dangerHelper.tr.localPosition.x + (houseW / 2f) - 0.64f, dangerHelper.tr.localPosition.y, dangerHelper.tr.localPosition.z);
		}
		else if (direction == "W")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(houseW, houseH);
			dangerHelper.tr.localPosition = new Vector3(dangerHelper.tr.localPosition.x - (houseW / 2f) + 0.64f, dangerHelper.tr.localPosition.y, dangerHelper.tr.localPosition.z);
		}
		if (!gc.streamingWorld)
		{
			objectCollider.offset = new Vector2(0f, -0.06f);
		}
		UpdateDanger();

		danger.noFlee = true;
		danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
		gc.tileInfo.RefreshPenalties(dangerHelper.danger.tr.position);
		danger.GetComponent<GraphUpdateScene>().setTag = 0;
		// The danger object is snapped onto the helper's shifted world position, and curPosition
		// is updated to match.
		dangerHelperOriginalPos = dangerHelper.transform.position;
		danger.tr.position = dangerHelper.tr.position;
		danger.curPosition = danger.tr.position;
	}

	/// <summary>
	/// Server only: every agent sprite still inside the zone is released from its temporary stop
	/// and run, then the penalty is cleared, tile penalties are refreshed and the danger is
	/// destroyed.
	/// </summary>
	public void DangerOff()
	{
		if (gc.serverPlayer)
		{
			for (int i = 0; i < dangerHelper.danger.colliderList.Count; i++)
			{
				if (dangerHelper.danger.colliderList[i] != null && dangerHelper.danger.colliderList[i].tag == "AgentSprite")
				{
					Agent agent = dangerHelper.danger.colliderList[i].GetComponent<ObjectSprite>().agent;
					agent.SetTempDontMove(false);
					agent.SetTempRun(false, 0f);
				}
			}
			dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
			gc.tileInfo.RefreshPenalties(dangerHelper.danger.tr.position);
			dangerHelper.danger.DestroyMe(false);
		}
	}

	private void UpdateDanger()
	{
		dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
		StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(dangerHelper.danger));
	}

	/// <summary>
	/// Fleeing agents and ghosts are never held. Otherwise this returns true when the agent is over
	/// 0.5 from the train's line and the helper placed by SetMustStopAgentHelperPos lies on the
	/// other side. For a train moving E at y = 10, an agent at y = 9 with its helper at 10.3 is
	/// held, but an agent at y = 9.7 is not.
	/// </summary>
	public bool MustStop(Agent myAgent)
	{
		if (myAgent.mostRecentGoal == "Flee" || myAgent.mostRecentGoal == "FleeDanger" || myAgent.ghost)
		{
			return false;
		}
		else
		{
			SetMustStopAgentHelperPos(myAgent, direction);
			Vector3 v = myAgent.agentHelperTr.position;
			Vector3 agentPos = myAgent.tr.position;
			curPosition = tr.position;
			if (direction == "N" || direction == "S")
			{
				if (curPosition.x - agentPos.x > 0.5f || curPosition.x - agentPos.x < -0.5f)
				{
					if (v.x > curPosition.x && agentPos.x < curPosition.x)
					{
						return true;
					}
					else if (v.x < curPosition.x && agentPos.x > curPosition.x)
					{
						return true;
					}
				}
			}
			else
			{
				if (curPosition.y - agentPos.y > 0.5f || curPosition.y - agentPos.y < -0.5f)
				{
					if (v.y > curPosition.y && agentPos.y < curPosition.y)
					{
						return true;
					}
					else if (v.y < curPosition.y && agentPos.y > curPosition.y)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Sets rePath on every agent whose pathing equals 1.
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

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		MyCollision(collidingObject);
	}

	public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideWall(collidingObject, isTrigger);
		// With null, MyCollision takes none of its branches.
		MyCollision(null);
	}

	/// <summary>
	/// Real objects are handled on the server only: floor objects get the hit forwarded, sturdy
	/// objects destroy the train, and all others are destroyed. Agents get damage and knockback,
	/// and items are damaged on the server.
	/// </summary>
	public void MyCollision(PlayfieldObject collidingObject)
	{
		bool passOnCollision = false;
		if (collidingObject != null)
		{
			if (collidingObject.CompareTag("ObjectReal"))
			{
				bool doDestroy = true;
				ObjectReal collidingObjectReal = (ObjectReal)collidingObject;

				if (!gc.serverPlayer) { return; }

				if (!collidingObjectReal.notRealObject)
				{
					if (collidingObjectReal.OnFloor)
                    {
						collidingObjectReal.ObjectCollide(this, false);
						return;
					}

					if (collidingObjectReal.cantBeDestroyed)
					{
						doDestroy = false;
					}
					else if (collidingObjectReal.damageThreshold >= 30 && !collidingObjectReal.damageAccumulates && collidingObject.objectName != "Window")
					{
						doDestroy = false;
					}

					if (doDestroy)
					{
						collidingObjectReal.DestroyMeGeneric(this, null);
						return;
					}
					DestroyMeGeneric(this, null);
				}
			}
			else if (collidingObject.CompareTag("Agent"))
			{
				Agent agent = (Agent)collidingObject;
				// Mind-controlled agents are handled where their controller is the local player;
				// otherwise the server handles non-player agents and its own player, and each
				// client handles only its local player.
				if (agent.oma.mindControlled)
                {
					if (agent.mindControlAgent != null && !agent.mindControlAgent.localPlayer)
						return;
                }
                else
                {
					if (gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer)
						return;
					if (!gc.serverPlayer && !agent.localPlayer)
						return;
				}

				// gc.RecentlyHitAgent keeps the agent listed for 1 second, so ongoing contact
				// doesn't hit it every frame.
				if (gc.recentlyHitAgents.Contains(agent))
				{
					return;
				}
				if (!agent.objectAgent && !agent.disappeared && !agent.ghost && !agent.hologram)
				{
					bool isRunning = false;
					// A hit lands only if some player is within 13.44 units or the agent is mind
					// controlled; both checks sit inside the loop, so an empty player list means
					// no hit.
					for (int i = 0; i < gc.playerAgentList.Count; i++)
					{
						if (Vector2.Distance(gc.playerAgentList[i].tr.position, agent.tr.position) < 13.44f || agent.oma.mindControlled)
						{
							isRunning = true;
							break;
						}
					}
					if (isRunning)
					{
						if (!gc.serverPlayer && agent.oma.mindControlled)
						{
							// On a client, a mind-control hit is credited to the local player.
							agent.justHitByAgentClientMindControl = gc.playerAgent;
						}
						agent.Damage(this);
						agent.movement.KnockBack(gameObject, 200f, this);
						gc.audioHandler.Play(agent, "TrainHitAgent");
						gc.StartCoroutine(gc.RecentlyHitAgent(agent, 1f));
					}
				}
			}
			else if (collidingObject.CompareTag("Item"))
			{
				Item item = (Item)collidingObject;
				if (!gc.serverPlayer) { return; }
				item.Damage(this);
				item.movement.KnockBack(gameObject, 200f, this);
				gc.audioHandler.Play(item, "TrainHitItem");
			}
		}
		if (passOnCollision)
		{
			if (movementDirection == "N") { movementDirection = "S"; }
			else if (movementDirection == "S") { movementDirection = "N"; }
			else if (movementDirection == "E") { movementDirection = "W"; }
			else if (movementDirection == "W") { movementDirection = "E"; }
		}
	}

	/// <summary>
	/// Keeps the damager of the destroying hit so DestroyMe3 can credit the explosion to it.
	/// </summary>
	PlayfieldObject savedDamagerObject;
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			savedDamagerObject = damagerObject;
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// The destroying guard makes repeat calls skip both base and the light cleanup.
		if (!destroying)
        {
			base.DestroyMe(damagerObject);
			if (light1 != null)
				Destroy(light1.gameObject);
			if (light2 != null)
				Destroy(light2.gameObject);
			if (light3 != null)
				Destroy(light3.gameObject);
		}
	}

    public override void DestroyMe3()
    {
		// spawnedExplosion makes sure the server spawns the Big explosion once.
		if (gc.serverPlayer && !spawnedExplosion)
        {
			spawnedExplosion = true;
			gc.spawnerMain.SpawnExplosion(savedDamagerObject, tr.position, "Big", false, -1, false, FindMustSpawnExplosionOnClients(savedDamagerObject));
		}
	}

    /// <summary>
    /// The train moves 15 units per second, and z is -2 + y × 0.001 (for example, y = 20 gives z =
    /// -1.98). N and S runs have no wrap.
    /// </summary>
    public override void ObjectUpdate()
	{
		Vector3 v = tr.position;
		float pos = 0f;
		switch (movementDirection)
		{
			case "N":
				pos = v.y + Time.deltaTime * 15f;
				tr.position = new Vector3(v.x, pos, -2f + pos * 100f / 100000f);
				break;
			case "S":
				pos = v.y - Time.deltaTime * 15f;
				tr.position = new Vector3(v.x, pos, -2f + pos * 100f / 100000f);
				break;
			case "E":
				pos = v.x + Time.deltaTime * 15f;
				tr.position = new Vector3(pos, v.y, -2f + v.y * 100f / 100000f);
				break;
			case "W":
				pos = v.x - Time.deltaTime * 15f;
				tr.position = new Vector3(pos, v.y, -2f + v.y * 100f / 100000f);
				break;
			default:
				break;
		}
		if (movementDirection == "E")
        {
			// East runs wrap at x ≥ 115.2 and west runs at x ≤ -12.8; after the teleport the
			// server resyncs clients, and any fire on the train is destroyed.
			if (tr.position.x >= 115.2f)
            {
				tr.position = originalPosition;
				if (gc.serverPlayer && gc.multiplayerMode)
				{
					RecalibratePosition();
				}
				if (fire != null)
					fire.DestroyMe();
			}
		} else if (movementDirection == "W")
        {
			if (tr.position.x <= -12.799999f)
			{
				tr.position = originalPosition;
				if (gc.serverPlayer && gc.multiplayerMode)
				{
					RecalibratePosition();
				}
				if (fire != null)
					fire.DestroyMe();
			}
		}
		// Each frame the server holds or releases every agent sprite inside the danger zone
		// according to MustStop.
		if (gc.serverPlayer && !destroyed && !destroying)
		{
			if (dangerHelper.danger != null)
			{
				for (int i = 0; i < dangerHelper.danger.colliderList.Count; i++)
				{
					if (dangerHelper != null && dangerHelper.danger.colliderList[i] != null && dangerHelper.danger.colliderList[i].tag == "AgentSprite")
					{
						Agent agent = dangerHelper.danger.colliderList[i].GetComponent<ObjectSprite>().agent;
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
		}
	}
}
