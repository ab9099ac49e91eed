/*
 * A floor hazard from a slime barrel that poisons agents who touch it. It is a non-solid,
 * fireproof floor object whose collider lives on a child. Once the level or chunk has loaded, it
 * uses GraphUpdateScene to give the pathfinding graph under its PathingHelper child tag 11.
 */
using System.Collections;
using Pathfinding;
using UnityEngine;

public class SlimePuddle : ObjectReal
{
	public void SetVars()
	{
		OnFloor = true;
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		damageAccumulates = false;
		noInterest = true;
		noLight = true;
		fireProof = true;
		damageAccumulates = false;
		noShadow = true;
		onShadowLayer = true;
		usingObjectColliderChild = true;
		// Runs on every Awake and RecycleAwake, and RevertAllVars stops it through
		// StopAllCoroutines.
		StartCoroutine(WaitForLoadCompleteEarly());
		SetSDangerousToWalk(surrounding: true);
		dontRecycleOrDestroy = true;
		notRealObject = true;
		colliderSize = "InPrefab";
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		StopAllCoroutines();
		pathingHelper.RevertAllVars();
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
		pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
		// This child collider replaces the default one, and its starting size, offset and enabled
		// state are kept as the originals.
		objectCollider = tr.Find("ObjectColliderChild").GetComponent<BoxCollider2D>();
		originalBoxColliderSize = objectCollider.size;
		originalBoxColliderOffset = objectCollider.offset;
		originalBoxColliderActive = objectCollider.enabled;
		objectName = "SlimePuddle";
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
		objectCollider.enabled = true;
		pathingHelper.oga = pathingHelper.GetComponent<ObjectMultGeneric>();
		pathingHelper.RecycleAwake();
	}

	protected override void Start()
	{
		base.Start();
		if (!gc.streamingWorld)
		{
			// Outside streaming, the collider is always a centred 0.8x0.8 square.
			objectCollider.offset = new Vector2(0f, 0f);
			objectCollider.size = new Vector2(0.8f, 0.8f);
		}
	}

	private IEnumerator WaitForLoadCompleteEarly()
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
			// Even when loading has already finished, it waits one frame before tagging.
			if (gc.loadCompleteEarly)
			{
				yield return null;
			}
			while (!gc.loadCompleteEarly)
			{
				yield return null;
			}
		}
		pathingHelper.GetComponent<GraphUpdateScene>().setTag = 11;
		pathingHelper.GetComponent<GraphUpdateScene>().Apply();
	}

	public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideStay(collidingObject, isTrigger);
		// A continued contact counts only on the frame an agent has just landed, which makes
		// landing on the puddle act like a new touch.
		if (collidingObject.isAgent && collidingObject.playfieldObjectAgent.justLandedFrame)
		{
			ObjectCollide(collidingObject, isTrigger);
		}
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (collidingObject.playfieldObjectType == "Agent")
		{
			Agent agent = (Agent)collidingObject;
			// Only a living, real agent with an active brain that is not already Poisoned gets the
			// effect and the sound, so staying in the puddle does not add it again.
			if (!agent.dead && !agent.ghost && !agent.objectAgent && !agent.hologram && agent.brain.active && !agent.statusEffects.hasStatusEffect("Poisoned"))
			{
				gc.audioHandler.Play(agent, "Poisoned");
				agent.statusEffects.AddStatusEffect("Poisoned");
			}
		}
	}
}
