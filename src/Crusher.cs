/*
 * Runs a wall-mounted trap that drives its head in a straight line (N, S, E or W) toward the first
 * blocking tile, holds it there and pulls it back. StartLate waits for the level or streamed chunk
 * to load. The server then walks tile by tile to find the stopping point and the blocker, and both
 * sides size the danger zone and the ten coil colliders from those points. Crush arms the trap and
 * sets state 1. ObjectUpdate moves the head through extend (1), hold (2) and retract (3) back to
 * idle (0), where StopCrushing disarms it. In continuous levels a coroutine triggers crushes, and
 * clients follow continuousState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Crusher : ObjectReal
{
	/// <summary>
	/// Agent passed to the last Crush call; it may be null when a crush comes from the continuous
	/// loop.
	/// </summary>
	public Agent causerAgent;

	/// <summary>
	/// True from Crush until StopCrushing; while set, Crush returns at once, so a second trigger
	/// never restarts a crush in progress.
	/// </summary>
	public bool crushing;

	/// <summary>
	/// Motion phase: 0 idle and hidden, 1 extending, 2 holding at finalPosition, 3 retracting.
	/// Crush sets 1; ObjectUpdate moves it through 2 and 3 back to 0.
	/// </summary>
	public int state;

	/// <summary>
	/// Seconds spent in state 2, reset to 0 when state 3 begins. Because of that reset,
	/// MyCollision's "stateTime &lt; 0.1" test covers the first tenth of a second of every hold.
	/// </summary>
	private float stateTime;

	public Vector3 crusherCoilOriginalPosition;

	/// <summary>
	/// World position of the danger helper, recorded in StartLate. The helper is found under this
	/// transform, so ObjectUpdate writes this value back each moving frame to keep the helper from
	/// travelling with the head.
	/// </summary>
	public Vector3 dangerHelperPosition;

	public Transform crusherCoil;

	public BoxCollider2D crusherCoilCollider;

	public MeshRenderer crusherCoilRenderer;

	public MeshRenderer shadowRenderer;

	/// <summary>
	/// Item-facing collider, enabled only while crushing; its Rigidbody2D is switched separately in
	/// SimulateRb.
	/// </summary>
	public Collider2D movingObjectItemCollider;

	public Rigidbody2D movingObjectItemColliderRb;

	/// <summary>
	/// Units per second for both extending and retracting; SetVars sets 12.
	/// </summary>
	private float crushSpeed;

	/// <summary>
	/// Wall object the head stops against. The server sets it in FindFinalPosition and clients set
	/// it in FindBlockerAfterStart. While it is null, MyCollision deals no hits and SetupDanger on
	/// the server removes the crusher.
	/// </summary>
	public GameObject myBlocker;

	/// <summary>
	/// True in level themes 1 and 2. It makes ContinuousCrush trigger the trap, and it replaces the
	/// per-crush "Major" danger with the permanent "FireSpewer" danger from SetupDanger.
	/// </summary>
	public bool continuous;

	/// <summary>
	/// Last continuousState value the client loop acted on, so each change triggers Crush or
	/// StopCrushing once, not every frame.
	/// </summary>
	public int previousContinuousState;

	/// <summary>
	/// Countdown in ObjectUpdate to the next recheck of agents in the danger zone; each recheck
	/// resets it to 0.2 seconds.
	/// </summary>
	public float timeSinceLastPathChange;

	/// <summary>
	/// False once the server has held agents in place; the idle branch of ObjectUpdate releases
	/// them once and sets it back to true.
	/// </summary>
	public bool agentsCanMove;

	/// <summary>
	/// Countdown used by ObjectUpdate on the server. Crush sets it to state1Time and StopCrushing
	/// to state0Time; while idle, dropping below 1 second marks the trap as about to crush.
	/// </summary>
	public float timeToNextstate;

	public float state0Time;

	public float state1Time;

	/// <summary>
	/// Number of tiles FindFinalPosition walked before finding the blocker. StartLate stretches the
	/// danger helper to stepCount - 2 along the travel axis.
	/// </summary>
	public int stepCount;

	/// <summary>
	/// Parent of the ten coil colliders. coilCollider1 is the longest and coilCollider10 the
	/// shortest, and SetCoilCollider keeps exactly one of them active.
	/// </summary>
	public GameObject coilColliders;

	public GameObject coilCollider1;

	public GameObject coilCollider2;

	public GameObject coilCollider3;

	public GameObject coilCollider4;

	public GameObject coilCollider5;

	public GameObject coilCollider6;

	public GameObject coilCollider7;

	public GameObject coilCollider8;

	public GameObject coilCollider9;

	public GameObject coilCollider10;

	/// <summary>
	/// Handle kept so DestroyMe can stop the continuous loop.
	/// </summary>
	private Coroutine continuousCrushCoroutine;

	/// <summary>
	/// Objects already damaged during the current crush. Agents are added after a hit so they are
	/// not hit again; StopCrushing and RevertAllVars clear the list.
	/// </summary>
	private List<PlayfieldObject> myCollisionObjects = new List<PlayfieldObject>();

	/// <summary>
	/// Resting position of the head, read from ora.vector2_1 and written through
	/// ora.Networkvector2_1. The server sets it from tr.position in StartLate.
	/// </summary>
	public Vector3 originalPosition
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

	/// <summary>
	/// Point where extension stops, one tile short of the blocker, set by FindFinalPosition.
	/// </summary>
	public Vector3 finalPosition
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
	/// Probe point at which FindFinalPosition found the blocker; clients look up myBlocker from it.
	/// </summary>
	public Vector3 blockerPos
	{
		get
		{
			return ora.vector2_3;
		}
		set
		{
			ora.Networkvector2_3 = value;
		}
	}

	/// <summary>
	/// 1 means retracted and 2 means crushing; Crush and StopCrushing write it, and the client
	/// branch of ContinuousCrush polls it.
	/// </summary>
	public int continuousState
	{
		get
		{
			return ora.objectInt1;
		}
		set
		{
			ora.objectInt1 = value;
		}
	}

	/// <summary>
	/// Shared by Awake and RecycleAwake. It marks the object as a wall-attached, hackable,
	/// non-interactable hazard that deals 30 damage and is destroyed only by a single hit of 300 or
	/// more. It also leaves the trap idle, static and with every collider off.
	/// </summary>
	public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		interactable = false;
		hackable = true;
		noInterest = true;
		attachedToWall = true;
		noWreckage = true;
		fireProof = true;
		noLight = true;
		hazardDamage = 30;
		damageThreshold = 300;
		damageAccumulates = false;
		collidersDontDisappear = true;
		cantMakeFollowersAttack = true;
		agentsCanMove = true;
		timeToNextstate = state0Time;
		needsObjectCollideStay = true;
		// All colliders stay off until Crush, so an idle crusher neither hits nor blocks anything.
		objectCollider.enabled = false;
		movingObjectItemCollider.enabled = false;
		crusherCoil.GetComponent<BoxCollider2D>().enabled = false;
		coilColliders.SetActive(false);
		go.isStatic = true;
		state = 0;
		state0Time = 3.5f;
		state1Time = 2f;
		crusherCoilOriginalPosition = crusherCoil.transform.position;
		crushSpeed = 12f;
		hasUpdate = true;
		powerBoxShutDown = true;
	}

	/// <summary>
	/// Clears everything tied to one placement so a pooled crusher can be reused. The networked
	/// properties are written only when they are not already zero. StopAllCoroutines also ends the
	/// continuous loop and any danger update, which is why the handle is nulled at the end.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		causerAgent = null;
		crushing = false;
		if (originalPosition != Vector3.zero)
		{
			originalPosition = Vector3.zero;
		}
		if (finalPosition != Vector3.zero)
		{
			finalPosition = Vector3.zero;
		}
		dangerHelperPosition = Vector3.zero;
		myCollisionObjects.Clear();
		myBlocker = null;
		if (blockerPos != Vector3.zero)
		{
			blockerPos = Vector3.zero;
		}
		continuous = false;
		if (continuousState != 0)
		{
			continuousState = 0;
		}
		previousContinuousState = 0;
		timeSinceLastPathChange = 0f;
		stepCount = 0;
		StopAllCoroutines();
		dangerHelper.RevertAllVars();
		// pathingHelper is inactive in streaming worlds (see Awake), so it is only reset
		// otherwise.
		if (!gc.streamingWorld)
		{
			pathingHelper.RevertAllVars();
		}
		continuousCrushCoroutine = null;
	}

	/// <summary>
	/// Looks up child objects by name. CrusherCoilColliders needs at least ten children, with index
	/// 0 as the longest collider, because SetupColliders and SetCoilCollider depend on that order.
	/// SetVars runs last because it uses these references.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		movingObjectItemCollider = tr.Find("MovingObjectItemCollider").GetComponent<BoxCollider2D>();
		movingObjectItemColliderRb = movingObjectItemCollider.GetComponent<Rigidbody2D>();
		dangerHelper = tr.Find("DangerHelper").GetComponent<PlayfieldObject>();
		pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
		// In streaming worlds the pathing helper is switched off, and RecycleAwake, RevertAllVars
		// and SetupDanger skip it accordingly.
		if (gc.streamingWorld)
		{
			pathingHelper.gameObject.SetActive(false);
		}
		crusherCoil = tr.Find("CrusherCoil").transform;
		crusherCoilCollider = crusherCoil.GetComponent<BoxCollider2D>();
		crusherCoilRenderer = crusherCoil.transform.Find("CrusherCoilSprite").GetComponent<MeshRenderer>();
		coilColliders = tr.Find("CrusherCoilColliders").gameObject;
		coilCollider1 = coilColliders.transform.GetChild(0).gameObject;
		coilCollider2 = coilColliders.transform.GetChild(1).gameObject;
		coilCollider3 = coilColliders.transform.GetChild(2).gameObject;
		coilCollider4 = coilColliders.transform.GetChild(3).gameObject;
		coilCollider5 = coilColliders.transform.GetChild(4).gameObject;
		coilCollider6 = coilColliders.transform.GetChild(5).gameObject;
		coilCollider7 = coilColliders.transform.GetChild(6).gameObject;
		coilCollider8 = coilColliders.transform.GetChild(7).gameObject;
		coilCollider9 = coilColliders.transform.GetChild(8).gameObject;
		coilCollider10 = coilColliders.transform.GetChild(9).gameObject;
		SetVars();
	}

	/// <summary>
	/// When a pooled crusher is reused, this re-runs SetVars and resets both helpers, skipping the
	/// pathing helper in streaming worlds as Awake does.
	/// </summary>
	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
		dangerHelper.RecycleAwake();
		if (!gc.streamingWorld)
		{
			pathingHelper.RecycleAwake();
		}
	}

	protected override void Start()
	{
		base.Start();
		// The real setup is deferred to a coroutine because it has to wait for level loading.
		StartCoroutine(StartLate());
	}

	/// <summary>
	/// Waits until the streamed chunk is loaded, or until level setup has started, then computes
	/// positions, sizes colliders and the danger helper, and hides the trap until its first crush.
	/// </summary>
	private IEnumerator StartLate()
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
		// Clients compute no positions. They resolve the blocker from blockerPos later and size
		// colliders from the originalPosition and finalPosition read through ora.
		if (!gc.serverPlayer)
		{
			StartCoroutine(FindBlockerAfterStart());
			SetupColliders();
		}
		// The server records the resting position and walks out to the blocker; FindFinalPosition
		// also calls SetupColliders.
		if (gc.serverPlayer)
		{
			originalPosition = tr.position;
			FindFinalPosition();
		}
		// Centers the danger helper between the resting and end points, keeping its z. Example:
		// original (0, 0) and final (0, 1.92) put it at (0, 0.96).
		dangerHelper.tr.position = new Vector3((originalPosition.x + finalPosition.x) / 2f, (originalPosition.y + finalPosition.y) / 2f, dangerHelper.tr.position.z);
		// Both orientations use a 0.64 square collider. The helper is stretched along the travel
		// axis, and for E/W the coil is turned 90 degrees so its local y runs horizontally. That
		// rotation is why ObjectUpdate always scales the coil's localScale.y.
		if (direction == "N" || direction == "S")
		{
			if (crusherCoil.GetComponent<BoxCollider2D>().size != new Vector2(0.64f, 0.64f))
			{
				crusherCoil.GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
			}
			if (crusherCoil.GetComponent<BoxCollider2D>().offset != new Vector2(0f, 0f))
			{
				crusherCoil.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
			}
			if (!gc.streamingWorld)
			{
				objectCollider.size = new Vector2(0.64f, 0.64f);
				objectCollider.offset = new Vector2(0f, 0f);
				objectHitbox.size = new Vector2(0.64f, 0.64f);
				objectHitbox.offset = new Vector2(0f, 0f);
			}
			// Helper length in tiles is stepCount - 2; for example, stepCount 5 gives a scale of
			// 3.
			if (dangerHelper.tr.localScale != new Vector3(1f, stepCount - 2, 1f))
			{
				dangerHelper.tr.localScale = new Vector3(1f, stepCount - 2, 1f);
			}
			if (crusherCoil.transform.localEulerAngles != Vector3.zero)
			{
				crusherCoil.transform.localEulerAngles = Vector3.zero;
			}
			ChangeSprite("Crusher");
		}
		else
		{
			if (crusherCoil.GetComponent<BoxCollider2D>().size != new Vector2(0.64f, 0.64f))
			{
				crusherCoil.GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
			}
			if (crusherCoil.GetComponent<BoxCollider2D>().offset != new Vector2(0f, 0f))
			{
				crusherCoil.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
			}
			if (!gc.streamingWorld)
			{
				objectCollider.size = new Vector2(0.64f, 0.64f);
				objectCollider.offset = new Vector2(0f, 0f);
				objectHitbox.size = new Vector2(0.64f, 0.64f);
				objectHitbox.offset = new Vector2(0f, 0f);
			}
			if (dangerHelper.tr.localScale != new Vector3(stepCount - 2, 1f, 1f))
			{
				dangerHelper.tr.localScale = new Vector3(stepCount - 2, 1f, 1f);
			}
			if (crusherCoil.transform.localEulerAngles != new Vector3(0f, 0f, 90f))
			{
				crusherCoil.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			}
			if (direction == "E")
			{
				ChangeSprite("CrusherE");
			}
			else
			{
				ChangeSprite("CrusherW");
			}
		}
		// Stores the helper's position so ObjectUpdate can pin it there while the head moves.
		dangerHelperPosition = dangerHelper.tr.position;
		// Places the coil midway between the resting point and the current position. On the server
		// these are equal here, so the coil starts on the head, 0.001 closer in z.
		crusherCoil.position = new Vector3((originalPosition.x + tr.position.x) / 2f, (originalPosition.y + tr.position.y) / 2f, tr.position.z - 0.001f);
		// Hides and disables every collider and renderer until the first Crush.
		objectCollider.enabled = false;
		movingObjectItemCollider.enabled = false;
		crusherCoil.GetComponent<BoxCollider2D>().enabled = false;
		coilColliders.SetActive(false);
		objectSpriteNotActive = true;
		objectMeshRenderer.enabled = false;
		objectHitbox.enabled = false;
		crusherCoilRenderer.enabled = false;
		crusherCoilCollider.enabled = false;
		// The LowHealth challenge lowers hazardDamage from 30 to 20.
		if (gc.challenges.Contains("LowHealth"))
		{
			hazardDamage = 20;
		}
		// In themes 1 and 2 the trap cycles by itself. The server sets continuousState to 1 first
		// so the client loop starts from the retracted value.
		if (gc.levelTheme == 1 || gc.levelTheme == 2)
		{
			continuous = true;
			if (gc.serverPlayer)
			{
				continuousState = 1;
			}
			continuousCrushCoroutine = StartCoroutine(ContinuousCrush());
		}
		// Only continuous crushers on the server build the permanent danger. A failure is logged
		// and the rest of the start-up still runs.
		if (gc.serverPlayer && continuous)
		{
			try
			{
				SetupDanger();
			}
			catch
			{
				Debug.LogError("Couldn't set up danger: " + this);
			}
		}
		StartCoroutine(GetShadowRenderer());
	}

	/// <summary>
	/// Polls each frame until objectShadow exists, then caches its renderer and hides it. Crush and
	/// StopCrushing retry this lookup if the renderer is still missing.
	/// </summary>
	private IEnumerator GetShadowRenderer()
	{
		while (objectShadow == null)
		{
			yield return null;
		}
		shadowRenderer = objectShadow.GetComponent<MeshRenderer>();
		shadowRenderer.enabled = false;
	}

	/// <summary>
	/// Builds the permanent danger zone for a continuous crusher. Without a blocker the server
	/// removes the crusher. Otherwise the pathing helper becomes a 0.32-wide strip spanning from
	/// the crusher to the blocker, and the danger box becomes 3 units wide along the same span,
	/// trimmed and shifted toward the crusher by direction.
	/// </summary>
	public void SetupDanger()
	{
		if (myBlocker == null && gc.serverPlayer)
		{
			Debug.LogError("Couldn't find Blocker for Crusher");
			RemoveMe();
			return;
		}
		Danger danger = gc.spawnerMain.SpawnDanger(dangerHelper, "FireSpewer", "Varied");
		if (!gc.streamingWorld)
		{
			if (direction == "N" || direction == "S")
			{
				// Strip length is the crusher-to-blocker distance, centered midway between them.
				pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(0.32f, Vector2.Distance(tr.position, myBlocker.transform.position));
				pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2f, (tr.position.y + myBlocker.transform.position.y) / 2f);
			}
			else
			{
				pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(tr.position, myBlocker.transform.position), 0.32f);
				pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2f, (tr.position.y + myBlocker.transform.position.y) / 2f);
			}
			// The strip is parented under the danger helper, and its collider is switched off at
			// the end of this method.
			pathingHelper.transform.SetParent(dangerHelper.transform);
		}
		// Example for N with the crusher at y = 0 and the blocker at y = 3.2: size (3, 2.88),
		// center y 1.6 - 0.16 = 1.44. S trims 0.64 and shifts +0.32; E and W trim 0.32 and shift
		// 0.16 back toward the crusher.
		if (direction == "N")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(3f, Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f);
			danger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2f, (tr.position.y + myBlocker.transform.position.y) / 2f - 0.16f);
		}
		else if (direction == "S")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(3f, Vector2.Distance(tr.position, myBlocker.transform.position) - 0.64f);
			danger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2f, (tr.position.y + myBlocker.transform.position.y) / 2f + 0.32f);
		}
		else if (direction == "E")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f, 3f);
			danger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2f - 0.16f, (tr.position.y + myBlocker.transform.position.y) / 2f);
		}
		else if (direction == "W")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f, 3f);
			danger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2f + 0.16f, (tr.position.y + myBlocker.transform.position.y) / 2f);
		}
		objectCollider.offset = new Vector2(0f, -0.06f);
		UpdateDanger();
		danger.noFlee = true;
		if (!gc.streamingWorld)
		{
			pathingHelper.GetComponent<BoxCollider2D>().enabled = false;
		}
		danger.curPosition = danger.tr.position;
	}

	/// <summary>
	/// The server branch loops forever, so the client loop below runs only on clients. The server
	/// first waits a random 0 to 0.5 seconds, then calls Crush every 6 seconds while the trap is
	/// functional and not destroyed. If the previous cycle has not yet reached StopCrushing, Crush
	/// returns because crushing is still true.
	/// </summary>
	private IEnumerator ContinuousCrush()
	{
		if (gc.serverPlayer)
		{
			float delay = UnityEngine.Random.Range(0f, 0.5f);
			yield return new WaitForSeconds(delay);
			while (true)
			{
				if (functional && !destroying && !destroyed && collidersDontDisappearActiveObject)
				{
					Crush(null);
				}
				yield return new WaitForSeconds(6f);
			}
		}
		// Clients mirror the server: a change to 2 starts a crush and a change to 1 stops it, each
		// acted on once.
		while (true)
		{
			if (previousContinuousState != continuousState)
			{
				if (continuousState == 2)
				{
					previousContinuousState = 2;
					Crush(null);
				}
				else if (continuousState == 1)
				{
					previousContinuousState = 1;
					StopCrushing();
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Client-only. It waits for the chunk or the full level load before looking up the wall at
	/// blockerPos. Until then myBlocker is null, so MyCollision deals no hits.
	/// </summary>
	private IEnumerator FindBlockerAfterStart()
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
			while (!gc.loadComplete)
			{
				yield return null;
			}
		}
		myBlocker = gc.tileInfo.IsOverlapping(blockerPos, "Wall");
	}

	/// <summary>
	/// Runs the spawner's update coroutine on this object, so StopAllCoroutines in RevertAllVars
	/// also stops it.
	/// </summary>
	private void UpdateDanger()
	{
		StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(dangerHelper.danger));
	}

	/// <summary>
	/// Receives the "Crush" action that Trap sends through objectMult. The action is skipped while
	/// noMoreObjectActions is set, and the flag is cleared after every call.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions && myAction == "Crush")
		{
			Crush(causerAgent);
		}
		noMoreObjectActions = false;
	}

	/// <summary>
	/// Server-only. Walks outward one 0.64 tile per step, up to 100 steps, probing two offset
	/// points per step for a blocker. On a hit, blockerPos takes the probe that hit and
	/// finalPosition sits one tile back. Example for E with x = 10 and a hit on the first probe of
	/// step 3: blockerPos x = 12.04 and finalPosition x = 11.40. With no hit, myBlocker stays null
	/// and the positions keep their earlier values.
	/// </summary>
	public void FindFinalPosition()
	{
		bool foundBlocker = false;
		while (!foundBlocker && stepCount < 100)
		{
			stepCount++;
			Vector2 target = Vector2.zero;
			if (direction == "E")
			{
				target = new Vector2(tr.position.x + (float)stepCount * 0.64f + 0.12f, tr.position.y);
			}
			else if (direction == "W")
			{
				target = new Vector2(tr.position.x - (float)stepCount * 0.64f - 0.12f, tr.position.y);
			}
			else if (direction == "N")
			{
				target = new Vector2(tr.position.x, tr.position.y + (float)stepCount * 0.64f + 0.08f);
			}
			else if (direction == "S")
			{
				target = new Vector2(tr.position.x, tr.position.y - (float)stepCount * 0.64f);
			}
			// First probe for this step, with a small direction-specific offset.
			myBlocker = gc.tileInfo.IsOverlappingBlocker(target);
			if (myBlocker == null)
			{
				// If the first probe misses, a second probe with a different offset is tried
				// before moving on.
				if (direction == "E")
				{
					target = new Vector2(tr.position.x + (float)stepCount * 0.64f + 0.24f, tr.position.y);
				}
				else if (direction == "W")
				{
					target = new Vector2(tr.position.x - (float)stepCount * 0.64f - 0.24f, tr.position.y);
				}
				else if (direction == "N")
				{
					target = new Vector2(tr.position.x, tr.position.y + (float)stepCount * 0.64f - 0.32f);
				}
				else if (direction == "S")
				{
					target = new Vector2(tr.position.x, tr.position.y - (float)stepCount * 0.64f - 0.12f);
				}
				myBlocker = gc.tileInfo.IsOverlappingBlocker(target);
			}
			if (myBlocker != null)
			{
				blockerPos = target;
				foundBlocker = true;
				// finalPosition uses stepCount - 1 so the head stops a tile short of the blocker.
				// Its z is -2 plus a thousandth of a y value, the same form ObjectUpdate uses
				// while moving.
				if (direction == "E")
				{
					finalPosition = new Vector3(tr.position.x + (float)(stepCount - 1) * 0.64f + 0.12f, tr.position.y, -2f + tr.position.y * 100f / 100000f);
				}
				else if (direction == "W")
				{
					finalPosition = new Vector3(tr.position.x - (float)(stepCount - 1) * 0.64f - 0.12f, tr.position.y, -2f + tr.position.y * 100f / 100000f);
				}
				else if (direction == "N")
				{
					finalPosition = new Vector3(tr.position.x, tr.position.y + (float)(stepCount - 1) * 0.64f + 0.08f, -2f + (tr.position.y - (float)(stepCount - 1) * 0.64f - 0.08f) * 100f / 100000f);
				}
				else if (direction == "S")
				{
					finalPosition = new Vector3(tr.position.x, tr.position.y - (float)(stepCount - 1) * 0.64f - 0.08f, -2f + (tr.position.y - (float)(stepCount - 1) * 0.64f - 0.08f) * 100f / 100000f);
				}
			}
		}
		// Resizes the coil colliders for the new end point.
		SetupColliders();
	}

	/// <summary>
	/// Sets the ten coil colliders to 100%, 90% and so on down to 10% of the full length. Each is
	/// placed so one end sits at the local origin and the rest trails back toward the resting side:
	/// negative for N and E, positive for W. S has no branch and keeps the prefab sizes. Example
	/// for N with a travel of 1.28: length 2.64, so coilCollider1 is 1.6896 long and coilCollider6
	/// is 0.8448 long at -0.4224.
	/// </summary>
	public void SetupColliders()
	{
		if (direction == "N")
		{
			Vector3 length = new Vector3(1f, (finalPosition.y - originalPosition.y) / 0.64f + 0.64f, 1f);
			coilCollider1.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 1f, 1f);
			coilCollider1.transform.localPosition = new Vector3(0f, (0f - coilCollider1.transform.localScale.y) / 2f, 1f);
			coilCollider2.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 0.9f, 1f);
			coilCollider2.transform.localPosition = new Vector3(0f, (0f - coilCollider2.transform.localScale.y) / 2f, 1f);
			coilCollider3.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 0.8f, 1f);
			coilCollider3.transform.localPosition = new Vector3(0f, (0f - coilCollider3.transform.localScale.y) / 2f, 1f);
			coilCollider4.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 0.7f, 1f);
			coilCollider4.transform.localPosition = new Vector3(0f, (0f - coilCollider4.transform.localScale.y) / 2f, 1f);
			coilCollider5.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 0.6f, 1f);
			coilCollider5.transform.localPosition = new Vector3(0f, (0f - coilCollider5.transform.localScale.y) / 2f, 1f);
			coilCollider6.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 0.5f, 1f);
			coilCollider6.transform.localPosition = new Vector3(0f, (0f - coilCollider6.transform.localScale.y) / 2f, 1f);
			coilCollider7.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 0.4f, 1f);
			coilCollider7.transform.localPosition = new Vector3(0f, (0f - coilCollider7.transform.localScale.y) / 2f, 1f);
			coilCollider8.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 0.3f, 1f);
			coilCollider8.transform.localPosition = new Vector3(0f, (0f - coilCollider8.transform.localScale.y) / 2f, 1f);
			coilCollider9.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 0.2f, 1f);
			coilCollider9.transform.localPosition = new Vector3(0f, (0f - coilCollider9.transform.localScale.y) / 2f, 1f);
			coilCollider10.transform.localScale = new Vector3(0.64f, length.y * 0.64f * 0.1f, 1f);
			coilCollider10.transform.localPosition = new Vector3(0f, (0f - coilCollider10.transform.localScale.y) / 2f, 1f);
		}
		else if (direction == "E")
		{
			Vector3 lengthEast = new Vector3((finalPosition.x - originalPosition.x) / 0.64f + 0.64f, 1f, 1f);
			coilCollider1.transform.localScale = new Vector3(lengthEast.x * 0.64f * 1f, 0.64f, 1f);
			coilCollider1.transform.localPosition = new Vector3((0f - coilCollider1.transform.localScale.x) / 2f, 0f, 1f);
			coilCollider2.transform.localScale = new Vector3(lengthEast.x * 0.64f * 0.9f, 0.64f, 1f);
			coilCollider2.transform.localPosition = new Vector3((0f - coilCollider2.transform.localScale.x) / 2f, 0f, 1f);
			coilCollider3.transform.localScale = new Vector3(lengthEast.x * 0.64f * 0.8f, 0.64f, 1f);
			coilCollider3.transform.localPosition = new Vector3((0f - coilCollider3.transform.localScale.x) / 2f, 0f, 1f);
			coilCollider4.transform.localScale = new Vector3(lengthEast.x * 0.64f * 0.7f, 0.64f, 1f);
			coilCollider4.transform.localPosition = new Vector3((0f - coilCollider4.transform.localScale.x) / 2f, 0f, 1f);
			coilCollider5.transform.localScale = new Vector3(lengthEast.x * 0.64f * 0.6f, 0.64f, 1f);
			coilCollider5.transform.localPosition = new Vector3((0f - coilCollider5.transform.localScale.x) / 2f, 0f, 1f);
			coilCollider6.transform.localScale = new Vector3(lengthEast.x * 0.64f * 0.5f, 0.64f, 1f);
			coilCollider6.transform.localPosition = new Vector3((0f - coilCollider6.transform.localScale.x) / 2f, 0f, 1f);
			coilCollider7.transform.localScale = new Vector3(lengthEast.x * 0.64f * 0.4f, 0.64f, 1f);
			coilCollider7.transform.localPosition = new Vector3((0f - coilCollider7.transform.localScale.x) / 2f, 0f, 1f);
			coilCollider8.transform.localScale = new Vector3(lengthEast.x * 0.64f * 0.3f, 0.64f, 1f);
			coilCollider8.transform.localPosition = new Vector3((0f - coilCollider8.transform.localScale.x) / 2f, 0f, 1f);
			coilCollider9.transform.localScale = new Vector3(lengthEast.x * 0.64f * 0.2f, 0.64f, 1f);
			coilCollider9.transform.localPosition = new Vector3((0f - coilCollider9.transform.localScale.x) / 2f, 0f, 1f);
			coilCollider10.transform.localScale = new Vector3(lengthEast.x * 0.64f * 0.1f, 0.64f, 1f);
			coilCollider10.transform.localPosition = new Vector3((0f - coilCollider10.transform.localScale.x) / 2f, 0f, 1f);
		}
		else if (direction == "W")
		{
			Vector3 lengthWest = new Vector3((originalPosition.x - finalPosition.x) / 0.64f + 0.64f, 1f, 1f);
			coilCollider1.transform.localScale = new Vector3(lengthWest.x * 0.64f * 1f, 0.64f, 1f);
			coilCollider1.transform.localPosition = new Vector3(coilCollider1.transform.localScale.x / 2f, 0f, 1f);
			coilCollider2.transform.localScale = new Vector3(lengthWest.x * 0.64f * 0.9f, 0.64f, 1f);
			coilCollider2.transform.localPosition = new Vector3(coilCollider2.transform.localScale.x / 2f, 0f, 1f);
			coilCollider3.transform.localScale = new Vector3(lengthWest.x * 0.64f * 0.8f, 0.64f, 1f);
			coilCollider3.transform.localPosition = new Vector3(coilCollider3.transform.localScale.x / 2f, 0f, 1f);
			coilCollider4.transform.localScale = new Vector3(lengthWest.x * 0.64f * 0.7f, 0.64f, 1f);
			coilCollider4.transform.localPosition = new Vector3(coilCollider4.transform.localScale.x / 2f, 0f, 1f);
			coilCollider5.transform.localScale = new Vector3(lengthWest.x * 0.64f * 0.6f, 0.64f, 1f);
			coilCollider5.transform.localPosition = new Vector3(coilCollider5.transform.localScale.x / 2f, 0f, 1f);
			coilCollider6.transform.localScale = new Vector3(lengthWest.x * 0.64f * 0.5f, 0.64f, 1f);
			coilCollider6.transform.localPosition = new Vector3(coilCollider6.transform.localScale.x / 2f, 0f, 1f);
			coilCollider7.transform.localScale = new Vector3(lengthWest.x * 0.64f * 0.4f, 0.64f, 1f);
			coilCollider7.transform.localPosition = new Vector3(coilCollider7.transform.localScale.x / 2f, 0f, 1f);
			coilCollider8.transform.localScale = new Vector3(lengthWest.x * 0.64f * 0.3f, 0.64f, 1f);
			coilCollider8.transform.localPosition = new Vector3(coilCollider8.transform.localScale.x / 2f, 0f, 1f);
			coilCollider9.transform.localScale = new Vector3(lengthWest.x * 0.64f * 0.2f, 0.64f, 1f);
			coilCollider9.transform.localPosition = new Vector3(coilCollider9.transform.localScale.x / 2f, 0f, 1f);
			coilCollider10.transform.localScale = new Vector3(lengthWest.x * 0.64f * 0.1f, 0.64f, 1f);
			coilCollider10.transform.localPosition = new Vector3(coilCollider10.transform.localScale.x / 2f, 0f, 1f);
		}
	}

	/// <summary>
	/// Sends "Crush" through the agent's objectMult, or the local player's when the agent is null,
	/// then crushes locally; other machines handle the action in ObjectAction.
	/// </summary>
	public override void Trap(Agent myAgent)
	{
		base.Trap(myAgent);
		if (myAgent != null)
		{
			myAgent.objectMult.ObjectAction(objectNetID, "Crush");
		}
		else
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "Crush");
		}
		Crush(myAgent);
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	/// <summary>
	/// Crushes at once using interactingAgent rather than the agent argument, then ends the
	/// interaction.
	/// </summary>
	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		Crush(interactingAgent);
		StopInteraction();
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		buttons.Add("Crush");
	}

	/// <summary>
	/// Every button ends the interaction; only "Crush" triggers the trap first.
	/// </summary>
	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);
		if (buttonText == "Crush")
		{
			Crush(interactingAgent);
			StopInteraction();
		}
		else
		{
			StopInteraction();
		}
	}

	/// <summary>
	/// Both entering and staying contacts go to MyCollision. SetVars turns on stay callbacks, so
	/// myCollisionObjects is what stops agents from being hit every frame.
	/// </summary>
	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		MyCollision(collidingObject, isTrigger);
	}

	public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		MyCollision(collidingObject, isTrigger);
	}

	/// <summary>
	/// Wall contacts pass null, and MyCollision returns immediately for null.
	/// </summary>
	public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideWall(collidingObject, isTrigger);
		MyCollision(null, isTrigger);
	}

	/// <summary>
	/// Hits count only while extending or in the first 0.1 seconds of the hold, and only once a
	/// blocker is known. Moving real objects are either passed the collision or destroyed, items
	/// are damaged and knocked back, and agents are damaged once per crush. Items are never
	/// recorded, so they can be hit on every contact call in that window.
	/// </summary>
	public void MyCollision(PlayfieldObject collidingObject, bool isTrigger)
	{
		if (myCollisionObjects.Contains(collidingObject) || collidingObject == null)
		{
			return;
		}
		if (collidingObject.CompareTag("ObjectReal"))
		{
			// Outside the hit window, or without a blocker, real objects are ignored.
			if ((state != 1 && (state != 2 || !(stateTime < 0.1f))) || myBlocker == null)
			{
				return;
			}
			ObjectReal objectReal = (ObjectReal)collidingObject;
			if (objectReal.notRealObject || !objectReal.movingObject)
			{
				return;
			}
			// An object on the floor handles the collision with the crusher itself; any other
			// moving object is destroyed outright.
			if (objectReal.OnFloor)
			{
				objectReal.ObjectCollide(this, isTrigger);
			}
			else
			{
				objectReal.DestroyMeGeneric(this, null);
			}
		}
		else if (collidingObject.CompareTag("Item"))
		{
			if ((state != 1 && (state != 2 || !(stateTime < 0.1f))) || myBlocker == null)
			{
				return;
			}
			Item item = (Item)collidingObject;
			item.Damage(this);
			// Knocks the item away from the crusher with a force of 200.
			item.movement.KnockBack(base.gameObject, 200f, this);
			gc.audioHandler.Play(item, "ItemHitItem");
		}
		else
		{
			if (!collidingObject.CompareTag("Agent"))
			{
				return;
			}
			if (state == 1 || (state == 2 && stateTime < 0.1f))
			{
				if (myBlocker != null)
				{
					Agent agent = (Agent)collidingObject;
					// Decides which machine applies the hit. A mind-controlled agent is skipped
					// when its controller is known and not local. Otherwise the server skips
					// remote players and clients skip everything except their own local player, so
					// players are hit on their own machine and other agents on the server.
					if (agent.oma.mindControlled)
					{
						if (agent.mindControlAgent != null && !agent.mindControlAgent.localPlayer)
						{
							return;
						}
					}
					else
					{
						if (gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer)
						{
							return;
						}
						if (!gc.serverPlayer && !agent.localPlayer)
						{
							return;
						}
					}
					// Agents that are objects, disappeared, ghosts or holograms are never hit, nor
					// are agents with no line of sight to the crusher or standing outdoors.
					if (agent.objectAgent || agent.disappeared || agent.ghost || agent.hologram || !agent.movement.HasLOSObject360(this) || !gc.tileInfo.IsIndoors(agent.tr.position))
					{
						return;
					}
					// On a client, the local player is recorded as the one hitting the
					// mind-controlled agent before the damage is applied.
					if (!gc.serverPlayer && agent.oma.mindControlled)
					{
						agent.justHitByAgentClientMindControl = gc.playerAgent;
					}
					gc.audioHandler.Play(this, "PushTrapHit");
					agent.Damage(this);
					// Recording the agent keeps it from being damaged again until StopCrushing
					// clears the list.
					myCollisionObjects.Add(collidingObject);
					return;
				}
			}
			// Reached when extending without a known blocker. Agents inside the ±0.32 lane are
			// moved to just ahead of the head; for W their y is also set to the crusher's y, and S
			// has no case.
			if (state != 1)
			{
				return;
			}
			Agent agent2 = (Agent)collidingObject;
			if (direction == "N" && agent2.tr.position.x > tr.position.x - 0.32f && agent2.tr.position.x < tr.position.x + 0.32f)
			{
				agent2.tr.position = new Vector3(agent2.tr.position.x, tr.position.y + 0.16f, agent2.tr.position.z);
			}
			else if (direction == "E" && agent2.tr.position.y > tr.position.y - 0.32f && agent2.tr.position.y < tr.position.y + 0.32f)
			{
				agent2.tr.position = new Vector3(tr.position.x + 0.16f, agent2.tr.position.y, agent2.tr.position.z);
			}
			else if (direction == "W" && agent2.tr.position.y > tr.position.y - 0.32f && agent2.tr.position.y < tr.position.y + 0.32f)
			{
				agent2.tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y, agent2.tr.position.z);
			}
		}
	}

	/// <summary>
	/// Arms the trap: enables its colliders and visuals, makes it a moving, non-static object,
	/// starts both rigidbodies and sets state 1 so ObjectUpdate begins extending. It returns early
	/// if a crush is already running or the trap is being destroyed.
	/// </summary>
	public void Crush(Agent myAgent)
	{
		if (crushing || destroyed || destroying)
		{
			return;
		}
		objectCollider.enabled = true;
		movingObjectItemCollider.enabled = true;
		coilColliders.SetActive(true);
		objectSpriteNotActive = false;
		objectMeshRenderer.enabled = true;
		// shadowRenderer may not be cached yet (see GetShadowRenderer), so on failure the renderer
		// is fetched from objectShadow when it exists.
		try
		{
			shadowRenderer.enabled = true;
		}
		catch
		{
			if (objectShadow != null)
			{
				shadowRenderer = objectShadow.GetComponent<MeshRenderer>();
				shadowRenderer.enabled = true;
			}
		}
		objectHitbox.enabled = true;
		// The coil stays hidden while rogueVisionInvisible is set; ObjectUpdate follows the same
		// rule.
		if (!rogueVisionInvisible)
		{
			crusherCoilRenderer.enabled = true;
		}
		causerAgent = myAgent;
		interactable = false;
		hackable = false;
		movingObject = true;
		go.isStatic = false;
		// Layer 23 while moving; StopCrushing puts it back to 21.
		go.layer = 23;
		noBrokenSprite = true;
		// Setting 2 is what starts the crush on clients through ContinuousCrush.
		continuousState = 2;
		timeSinceLastPathChange = 0f;
		timeToNextstate = state1Time;
		SimulateRb(true, true);
		crushing = true;
		state = 1;
		damageOnTouch = true;
		// A non-continuous crusher spawns a "Major" danger for each crush, and StopCrushing
		// destroys it. Continuous crushers keep the zone from SetupDanger.
		if (!continuous)
		{
			gc.spawnerMain.SpawnDanger(dangerHelper, "Major", "Varied");
			UpdateDanger();
		}
		gc.audioHandler.Play(this, "PushTrap");
	}

	/// <summary>
	/// Disarms the trap and hides it, but does not change state. ObjectUpdate sets state 0 before
	/// calling this, and DestroyMe calls it directly.
	/// </summary>
	public void StopCrushing()
	{
		objectCollider.enabled = false;
		movingObjectItemCollider.enabled = false;
		crusherCoil.GetComponent<BoxCollider2D>().enabled = false;
		coilColliders.SetActive(false);
		hackable = true;
		movingObject = false;
		go.isStatic = true;
		go.layer = 21;
		noBrokenSprite = true;
		continuousState = 1;
		timeToNextstate = state0Time;
		SimulateRb(false, true);
		crushing = false;
		// Destroys the per-crush danger for non-continuous crushers; any exception, such as from a
		// missing danger, is ignored.
		try
		{
			if (!continuous)
			{
				dangerHelper.danger.DestroyMe(false);
			}
		}
		catch
		{
		}
		// Clearing the list lets the next crush hit the same agents again.
		myCollisionObjects.Clear();
		objectSpriteNotActive = true;
		objectMeshRenderer.enabled = false;
		try
		{
			shadowRenderer.enabled = false;
		}
		catch
		{
			if (objectShadow != null)
			{
				shadowRenderer = objectShadow.GetComponent<MeshRenderer>();
				shadowRenderer.enabled = false;
			}
		}
		objectHitbox.enabled = false;
		crusherCoilRenderer.enabled = false;
		crusherCoilCollider.enabled = false;
		gc.audioHandler.Fade(this, "PushTrapRetract");
	}

	/// <summary>
	/// damageAccumulates is false, so only a single hit of at least damageThreshold (300) destroys
	/// the crusher; a hit of 299 leaves it standing here.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (!(damageAmount >= (float)damageThreshold))
		{
			return;
		}
		DestroyMe(damagerObject);
	}

	/// <summary>
	/// The destroying guard makes this run once. It stops any crush, halts both rigidbodies and
	/// ends the continuous loop so no further Crush is attempted.
	/// </summary>
	public override void DestroyMe()
	{
		if (!destroying)
		{
			StopCrushing();
			base.DestroyMe();
			SimulateRb(false, true);
			if (continuousCrushCoroutine != null)
			{
				StopCoroutine(continuousCrushCoroutine);
				continuousCrushCoroutine = null;
			}
		}
	}

	public override void DestroyMe3()
	{
		StopCrushing();
	}

	/// <summary>
	/// Returns true when an agent should be held still near the lane. Agents with dontStopForDanger
	/// and ghosts never stop. For an N/S lane, the agent must stop if its helper point lies on one
	/// side of curPosition.x while the agent stands more than 0.96 away on the other side. Example:
	/// curPosition.x = 5, helper at 5.3 and agent at 3.9 gives true; an agent at 4.5 gives false.
	/// </summary>
	public bool MustStop(Agent myAgent)
	{
		if (myAgent.dontStopForDanger || myAgent.ghost)
		{
			return false;
		}
		SetMustStopAgentHelperPos(myAgent, direction);
		Vector3 position = myAgent.agentHelperTr.position;
		if (direction == "N" || direction == "S")
		{
			if (position.x > curPosition.x && myAgent.tr.position.x < curPosition.x - 0.96f)
			{
				return true;
			}
			if (position.x < curPosition.x && myAgent.tr.position.x > curPosition.x + 0.96f)
			{
				return true;
			}
		}
		else
		{
			if (position.y > curPosition.y && myAgent.tr.position.y < curPosition.y - 0.96f)
			{
				return true;
			}
			if (position.y < curPosition.y && myAgent.tr.position.y > curPosition.y + 0.96f)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Flips functional, which gates both the server crush loop and the agent handling in
	/// ObjectUpdate.
	/// </summary>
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
		if (!functional)
		{
			functional = true;
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (!functional)
		{
			return;
		}
		functional = false;
	}

	/// <summary>
	/// changeStatus decides whether simulatedRb records the new value. The item collider's body
	/// always follows and is put to sleep when turned off. While the object is active and not being
	/// destroyed, both main bodies follow too; otherwise the sprite body is forced off and both are
	/// slept.
	/// </summary>
	public override void SimulateRb(bool isSimulated, bool changeStatus)
	{
		if (changeStatus)
		{
			simulatedRb = isSimulated;
		}
		movingObjectItemColliderRb.simulated = isSimulated;
		if (!isSimulated)
		{
			movingObjectItemColliderRb.Sleep();
		}
		if (collidersDontDisappearActiveObject && !destroying && !destroyed)
		{
			rb.simulated = isSimulated;
			objectSprite.rb.simulated = isSimulated;
		}
		else
		{
			rb.simulated = isSimulated;
			objectSprite.rb.simulated = false;
			rb.Sleep();
			objectSprite.rb.Sleep();
		}
	}

	/// <summary>
	/// Keeps exactly one coil collider active, chosen by the extension fraction in tenths: below
	/// 0.1 gives coilCollider10 and 0.9 or more gives coilCollider1. Example: 0.45 selects
	/// coilCollider6, which is 50% of full length. Direction S never sets the fraction in
	/// ObjectUpdate, so it always gets coilCollider10.
	/// </summary>
	public void SetCoilCollider(float myScale)
	{
		if (myScale < 0.1f)
		{
			coilCollider1.SetActive(false);
			coilCollider2.SetActive(false);
			coilCollider3.SetActive(false);
			coilCollider4.SetActive(false);
			coilCollider5.SetActive(false);
			coilCollider6.SetActive(false);
			coilCollider7.SetActive(false);
			coilCollider8.SetActive(false);
			coilCollider9.SetActive(false);
			coilCollider10.SetActive(true);
		}
		else if (myScale >= 0.1f && myScale < 0.2f)
		{
			coilCollider1.SetActive(false);
			coilCollider2.SetActive(false);
			coilCollider3.SetActive(false);
			coilCollider4.SetActive(false);
			coilCollider5.SetActive(false);
			coilCollider6.SetActive(false);
			coilCollider7.SetActive(false);
			coilCollider8.SetActive(false);
			coilCollider9.SetActive(true);
			coilCollider10.SetActive(false);
		}
		else if (myScale >= 0.2f && myScale < 0.3f)
		{
			coilCollider1.SetActive(false);
			coilCollider2.SetActive(false);
			coilCollider3.SetActive(false);
			coilCollider4.SetActive(false);
			coilCollider5.SetActive(false);
			coilCollider6.SetActive(false);
			coilCollider7.SetActive(false);
			coilCollider8.SetActive(true);
			coilCollider9.SetActive(false);
			coilCollider10.SetActive(false);
		}
		else if (myScale >= 0.3f && myScale < 0.4f)
		{
			coilCollider1.SetActive(false);
			coilCollider2.SetActive(false);
			coilCollider3.SetActive(false);
			coilCollider4.SetActive(false);
			coilCollider5.SetActive(false);
			coilCollider6.SetActive(false);
			coilCollider7.SetActive(true);
			coilCollider8.SetActive(false);
			coilCollider9.SetActive(false);
			coilCollider10.SetActive(false);
		}
		else if (myScale >= 0.4f && myScale < 0.5f)
		{
			coilCollider1.SetActive(false);
			coilCollider2.SetActive(false);
			coilCollider3.SetActive(false);
			coilCollider4.SetActive(false);
			coilCollider5.SetActive(false);
			coilCollider6.SetActive(true);
			coilCollider7.SetActive(false);
			coilCollider8.SetActive(false);
			coilCollider9.SetActive(false);
			coilCollider10.SetActive(false);
		}
		else if (myScale >= 0.5f && myScale < 0.6f)
		{
			coilCollider1.SetActive(false);
			coilCollider2.SetActive(false);
			coilCollider3.SetActive(false);
			coilCollider4.SetActive(false);
			coilCollider5.SetActive(true);
			coilCollider6.SetActive(false);
			coilCollider7.SetActive(false);
			coilCollider8.SetActive(false);
			coilCollider9.SetActive(false);
			coilCollider10.SetActive(false);
		}
		else if (myScale >= 0.6f && myScale < 0.7f)
		{
			coilCollider1.SetActive(false);
			coilCollider2.SetActive(false);
			coilCollider3.SetActive(false);
			coilCollider4.SetActive(true);
			coilCollider5.SetActive(false);
			coilCollider6.SetActive(false);
			coilCollider7.SetActive(false);
			coilCollider8.SetActive(false);
			coilCollider9.SetActive(false);
			coilCollider10.SetActive(false);
		}
		else if (myScale >= 0.7f && myScale < 0.8f)
		{
			coilCollider1.SetActive(false);
			coilCollider2.SetActive(false);
			coilCollider3.SetActive(true);
			coilCollider4.SetActive(false);
			coilCollider5.SetActive(false);
			coilCollider6.SetActive(false);
			coilCollider7.SetActive(false);
			coilCollider8.SetActive(false);
			coilCollider9.SetActive(false);
			coilCollider10.SetActive(false);
		}
		else if (myScale >= 0.8f && myScale < 0.9f)
		{
			coilCollider1.SetActive(false);
			coilCollider2.SetActive(true);
			coilCollider3.SetActive(false);
			coilCollider4.SetActive(false);
			coilCollider5.SetActive(false);
			coilCollider6.SetActive(false);
			coilCollider7.SetActive(false);
			coilCollider8.SetActive(false);
			coilCollider9.SetActive(false);
			coilCollider10.SetActive(false);
		}
		else if (myScale >= 0.9f)
		{
			coilCollider1.SetActive(true);
			coilCollider2.SetActive(false);
			coilCollider3.SetActive(false);
			coilCollider4.SetActive(false);
			coilCollider5.SetActive(false);
			coilCollider6.SetActive(false);
			coilCollider7.SetActive(false);
			coilCollider8.SetActive(false);
			coilCollider9.SetActive(false);
			coilCollider10.SetActive(false);
		}
	}

	/// <summary>
	/// Runs every frame on all machines. First, on the server, a continuous crusher manages agents
	/// in its danger zone. Then it moves the head by state and redraws the coil.
	/// </summary>
	public override void ObjectUpdate()
	{
		Vector3 position = tr.position;
		if (gc.serverPlayer && continuous && gc.loadComplete && !destroyed && !destroying && functional)
		{
			bool aboutToCrush = false;
			// While idle, the countdown runs. Under 1 second the trap counts as about to crush;
			// about 0.2 seconds after a retract, held agents are released once and told to run.
			if (state == 0)
			{
				timeToNextstate -= Time.deltaTime;
				if (timeToNextstate < 1f)
				{
					aboutToCrush = true;
				}
				else if (timeToNextstate <= state0Time - 0.2f && !agentsCanMove)
				{
					List<GameObject> list = dangerHelper.danger.colliderList;
					for (int i = 0; i < list.Count; i++)
					{
						GameObject colliderObject = list[i];
						if (colliderObject != null && colliderObject.CompareTag("AgentSprite"))
						{
							Agent agent = colliderObject.GetComponent<ObjectSprite>().agent;
							agent.SetTempDontMove(false);
							agent.SetTempRun(true, 0f);
							agent.tempRun = true;
						}
					}
					agentsCanMove = true;
				}
			}
			// While active or about to crush, every 0.2 seconds each agent in the danger zone is
			// held or released according to MustStop.
			if (state > 0 || aboutToCrush)
			{
				timeToNextstate -= Time.deltaTime;
				timeSinceLastPathChange -= Time.deltaTime;
				if (timeSinceLastPathChange <= 0f || aboutToCrush)
				{
					timeSinceLastPathChange = 0.2f;
					if (dangerHelper != null)
					{
						List<GameObject> list2 = dangerHelper.danger.colliderList;
						for (int j = 0; j < list2.Count; j++)
						{
							GameObject colliderObject2 = list2[j];
							if (!(colliderObject2 != null) || !colliderObject2.CompareTag("AgentSprite"))
							{
								continue;
							}
							Agent agent2 = colliderObject2.GetComponent<ObjectSprite>().agent;
							if (MustStop(agent2))
							{
								agent2.SetTempDontMove(true);
							}
							else
							{
								agent2.SetTempDontMove(false);
							}
						}
					}
					agentsCanMove = false;
				}
			}
		}
		if (state != 0)
		{
			// Extends at crushSpeed. z is -2 plus a thousandth of y; for example, y = 3 gives
			// -1.997.
			if (state == 1)
			{
				float newCoord = 0f;
				switch (direction)
				{
				case "E":
					newCoord = position.x + Time.deltaTime * crushSpeed;
					tr.position = new Vector3(newCoord, position.y, -2f + position.y * 100f / 100000f);
					break;
				case "W":
					newCoord = position.x - Time.deltaTime * crushSpeed;
					tr.position = new Vector3(newCoord, position.y, -2f + position.y * 100f / 100000f);
					break;
				case "N":
					newCoord = position.y + Time.deltaTime * crushSpeed;
					tr.position = new Vector3(position.x, newCoord, -2f + newCoord * 100f / 100000f);
					break;
				case "S":
					newCoord = position.y - Time.deltaTime * crushSpeed;
					tr.position = new Vector3(position.x, newCoord, -2f + newCoord * 100f / 100000f);
					break;
				}
				position = tr.position;
				// The danger helper moves with this transform, so it is put back at its recorded
				// spot.
				dangerHelper.tr.position = dangerHelperPosition;
				switch (direction)
				{
				case "N":
					// On reaching finalPosition the head snaps to it, touch damage ends and the
					// hold begins.
					if (position.y >= finalPosition.y)
					{
						tr.position = new Vector3(finalPosition.x, finalPosition.y, -2f + finalPosition.y * 100f / 100000f);
						position = tr.position;
						state = 2;
						damageOnTouch = false;
						gc.audioHandler.Stop(this, "PushTrap");
						gc.audioHandler.Play(this, "PushTrapHitWall");
					}
					break;
				case "S":
					if (position.y <= finalPosition.y)
					{
						tr.position = new Vector3(finalPosition.x, finalPosition.y, -2f + finalPosition.y * 100f / 100000f);
						position = tr.position;
						state = 2;
						damageOnTouch = false;
						gc.audioHandler.Stop(this, "PushTrap");
						gc.audioHandler.Play(this, "PushTrapHitWall");
					}
					break;
				case "E":
					if (position.x >= finalPosition.x)
					{
						tr.position = new Vector3(finalPosition.x, finalPosition.y, -2f + finalPosition.y * 100f / 100000f);
						position = tr.position;
						state = 2;
						damageOnTouch = false;
						gc.audioHandler.Stop(this, "PushTrap");
						gc.audioHandler.Play(this, "PushTrapHitWall");
					}
					break;
				case "W":
					if (position.x <= finalPosition.x)
					{
						tr.position = new Vector3(finalPosition.x, finalPosition.y, -2f + finalPosition.y * 100f / 100000f);
						position = tr.position;
						state = 2;
						damageOnTouch = false;
						gc.audioHandler.Stop(this, "PushTrap");
						gc.audioHandler.Play(this, "PushTrapHitWall");
					}
					break;
				}
				// The coil spans from the resting point to the head. The extension is distance
				// covered over total distance, from 0 to 1. Example for N with original y 0, final
				// 1.92 and current 0.96: coil scale y 2.14 and extension 0.5, which selects
				// coilCollider5.
				float extension = 0f;
				if (direction == "N")
				{
					crusherCoil.position = new Vector3((originalPosition.x + position.x) / 2f, (originalPosition.y + position.y) / 2f - 0.16f, position.z - 0.001f);
					crusherCoil.localScale = new Vector3(1f, (position.y - originalPosition.y) / 0.64f + 0.64f, 1f);
					extension = (position.y - originalPosition.y) / (finalPosition.y - originalPosition.y);
				}
				else if (direction == "E")
				{
					crusherCoil.position = new Vector3((originalPosition.x + position.x) / 2f - 0.16f, (originalPosition.y + position.y) / 2f, position.z + 0.001f);
					crusherCoil.localScale = new Vector3(1f, (position.x - originalPosition.x) / 0.64f + 0.96f, 1f);
					extension = (position.x - originalPosition.x) / (finalPosition.x - originalPosition.x);
				}
				else if (direction == "W")
				{
					crusherCoil.position = new Vector3((originalPosition.x + position.x) / 2f + 0.16f, (originalPosition.y + position.y) / 2f, position.z + 0.001f);
					crusherCoil.localScale = new Vector3(1f, (position.x - originalPosition.x) / 0.64f - 0.96f, 1f);
					extension = (originalPosition.x - position.x) / (originalPosition.x - finalPosition.x);
				}
				// For N/S the coil is never scaled below 1 along its length.
				if (direction == "N" || direction == "S")
				{
					if (crusherCoil.localScale.y < 1f)
					{
						crusherCoil.localScale = new Vector3(1f, 1f, 1f);
					}
				}
				else if (crusherCoil.localScale.x < 1f)
				{
					crusherCoil.localScale = new Vector3(1f, 1f, 1f);
				}
				SetCoilCollider(extension);
			}
			else if (state == 2)
			{
				// Holds for 2 seconds, then starts retracting with a sound.
				stateTime += Time.deltaTime;
				if (stateTime > 2f)
				{
					state = 3;
					stateTime = 0f;
					gc.audioHandler.Play(this, "PushTrapRetract");
				}
			}
			else if (state == 3)
			{
				// Retracts at the same speed in the opposite direction.
				float retractCoord = 0f;
				switch (direction)
				{
				case "E":
					retractCoord = position.x - Time.deltaTime * crushSpeed;
					tr.position = new Vector3(retractCoord, position.y, -2f + position.y * 100f / 100000f);
					break;
				case "W":
					retractCoord = position.x + Time.deltaTime * crushSpeed;
					tr.position = new Vector3(retractCoord, position.y, -2f + position.y * 100f / 100000f);
					break;
				case "N":
					retractCoord = position.y - Time.deltaTime * crushSpeed;
					tr.position = new Vector3(position.x, retractCoord, -2f + retractCoord * 100f / 100000f);
					break;
				case "S":
					retractCoord = position.y + Time.deltaTime * crushSpeed;
					tr.position = new Vector3(position.x, retractCoord, -2f + retractCoord * 100f / 100000f);
					break;
				}
				position = tr.position;
				dangerHelper.tr.position = dangerHelperPosition;
				switch (direction)
				{
				// On reaching the resting point the head snaps to originalPosition and state
				// returns to 0.
				case "N":
					if (position.y <= originalPosition.y)
					{
						tr.position = originalPosition;
						position = tr.position;
						state = 0;
					}
					break;
				case "S":
					if (position.y >= originalPosition.y)
					{
						tr.position = originalPosition;
						position = tr.position;
						state = 0;
					}
					break;
				case "E":
					if (position.x <= originalPosition.x)
					{
						tr.position = originalPosition;
						position = tr.position;
						state = 0;
					}
					break;
				case "W":
					if (position.x >= originalPosition.x)
					{
						tr.position = originalPosition;
						position = tr.position;
						state = 0;
					}
					break;
				}
				// Redraws the coil with the same formulas as the extend phase.
				float retractExtension = 0f;
				if (direction == "N")
				{
					crusherCoil.position = new Vector3((originalPosition.x + position.x) / 2f, (originalPosition.y + position.y) / 2f - 0.16f, position.z - 0.001f);
					crusherCoil.localScale = new Vector3(1f, (position.y - originalPosition.y) / 0.64f + 0.64f, 1f);
					retractExtension = (position.y - originalPosition.y) / (finalPosition.y - originalPosition.y);
				}
				else if (direction == "E")
				{
					crusherCoil.position = new Vector3((originalPosition.x + position.x) / 2f - 0.16f, (originalPosition.y + position.y) / 2f, position.z + 0.001f);
					crusherCoil.localScale = new Vector3(1f, (position.x - originalPosition.x) / 0.64f + 0.96f, 1f);
					retractExtension = (position.x - originalPosition.x) / (finalPosition.x - originalPosition.x);
				}
				else if (direction == "W")
				{
					crusherCoil.position = new Vector3((originalPosition.x + position.x) / 2f + 0.16f, (originalPosition.y + position.y) / 2f, position.z + 0.001f);
					crusherCoil.localScale = new Vector3(1f, (position.x - originalPosition.x) / 0.64f - 0.96f, 1f);
					retractExtension = (originalPosition.x - position.x) / (originalPosition.x - finalPosition.x);
				}
				if (direction == "N" || direction == "S")
				{
					if (crusherCoil.localScale.y < 1f)
					{
						crusherCoil.localScale = new Vector3(1f, 1f, 1f);
					}
				}
				else if (crusherCoil.localScale.x < 1f)
				{
					crusherCoil.localScale = new Vector3(1f, 1f, 1f);
				}
				SetCoilCollider(retractExtension);
				// StopCrushing runs only after the coil update for the frame that returned to
				// rest.
				if (state == 0)
				{
					StopCrushing();
				}
			}
		}
		// Keeps the coil visible for as long as the trap is active.
		if (state != 0 && !destroyed && !destroying && !rogueVisionInvisible)
		{
			crusherCoilRenderer.enabled = true;
		}
	}
}
