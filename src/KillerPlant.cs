/*
 * Runs a stationary plant hazard whose head snaps at the nearest valid agent within 1.5 units that
 * it can see. PlantUpdate searches every 0.1 seconds. Snap turns the head toward the target and
 * plays the snap animation, and Bite opens a two-frame window in which ObjectCollideStay damages
 * agents touching the head. StopSnap returns the head to normal and allows a new search. The head
 * has its own collider and rigidbody, which also serve as the object's collider and rb.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class KillerPlant : ObjectReal
{
	public KillerPlant()
	{
	}

	/// <summary>
	/// RevertAllVars cancels invokes and coroutines, so calling this again from RecycleAwake
	/// restarts the 0.1 second PlantUpdate loop and the load wait.
	/// </summary>
	public void SetVars()
	{
		this.interactable = false;
		this.noInterest = true;
		this.damageThreshold = 30;
		this.hazardDamage = 10;
		this.pickUppable = false;
		this.customShadow = true;
		this.usingObjectColliderChild = true;
		this.dangerousAttackable = true;
		this.specialDamageSound = "BulletHitAgent";
		this.needsObjectCollideStay = true;
		// The head sprite is added to the game's list of extra object sprites.
		this.gc.extraObjectSprites.Add(((Component)this.plantHeadContainer.Find("ExtraSprite")).GetComponent<ObjectSprite>());
		base.InvokeRepeating("PlantUpdate", 0.01f, 0.1f);
		base.StartCoroutine(this.WaitForLoadCompleteEarly());
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.snapping = false;
		this.justBit = false;
		this.snappingAtAgent = null;
		base.CancelInvoke();
		base.StopAllCoroutines();
		this.plantHeadSprite.SetSprite("KillerPlantHead");
		if (this.plantHeadContainer.localEulerAngles != Vector3.zero)
		{
			this.plantHeadContainer.localEulerAngles = Vector3.zero;
		}
		this.plantHeadAnimator.speed = 1f;
		if (((Component)this.plantHeadContainer).transform.rotation != Quaternion.identity)
		{
			((Component)this.plantHeadContainer).transform.rotation = Quaternion.identity;
		}
		this.plantHeadAnimator.Play("PlantNormal");
		this.pathingHelper.RevertAllVars();
	}

	/// <summary>
	/// Caches the child parts. The head's box collider becomes objectCollider, with its original
	/// size, offset and enabled state recorded, and the VisionHelper's Movement is used for sight
	/// checks.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.pathingHelper = ((Component)this.tr.Find("PathingHelper")).GetComponent<PlayfieldObject>();
		this.plantHeadContainer = ((Component)this.tr.Find("ExtraSpriteContainer")).transform;
		this.objectCollider = ((Component)this.plantHeadContainer.Find("ExtraSprite")).GetComponent<BoxCollider2D>();
		this.originalBoxColliderSize = this.objectCollider.size;
		this.originalBoxColliderOffset = ((Collider2D)this.objectCollider).offset;
		this.originalBoxColliderActive = ((Behaviour)this.objectCollider).enabled;
		this.plantHeadSprite = ((Component)((Component)this.objectCollider).transform.Find("ExtraSpriteReal")).GetComponent<tk2dSprite>();
		this.plantHeadAnimator = ((Component)this.plantHeadContainer).GetComponent<Animator>();
		this.plantHeadRb = ((Component)this.objectCollider).GetComponent<Rigidbody2D>();
		this.rb = this.plantHeadRb;
		this.movement = ((Component)this.tr.Find("VisionHelper")).GetComponent<Movement>();
		this.extraSprites.Add(this.objectSprite);
		this.extraSprites.Add(((Component)this.plantHeadContainer.Find("ExtraSprite")).GetComponent<ObjectSprite>());
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		// The body and head sprites are added to extraSprites again on each reuse.
		this.extraSprites.Add(this.objectSprite);
		this.extraSprites.Add(((Component)this.plantHeadContainer.Find("ExtraSprite")).GetComponent<ObjectSprite>());
		this.SetVars();
		this.pathingHelper.RecycleAwake();
	}

	/// <summary>
	/// After the chunk or level has loaded, the pathing helper applies tag 11 to the graph nodes
	/// under the plant.
	/// </summary>
	private IEnumerator WaitForLoadCompleteEarly()
	{
		if (this.gc.streamingWorld)
		{
			while (!this.gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
			{
				yield return null;
			}
		}
		else
		{
			while (!this.gc.loadCompleteEarly)
			{
				yield return null;
			}
		}
		((Component)this.pathingHelper).GetComponent<GraphUpdateScene>().setTag = 11;
		((Component)this.pathingHelper).GetComponent<GraphUpdateScene>().Apply();
		yield break;
	}

	/// <summary>
	/// Skipped while a snap is in progress. The server considers NPCs and its own local players,
	/// and a client considers only its local players. The closest agent wins: with visible agents
	/// at 1.2 and 0.8 units, the one at 0.8 is chosen.
	/// </summary>
	public void PlantUpdate()
	{
		if (this.gc.loadComplete && this.activeObject && !this.snapping && !this.destroying && !this.destroyed)
		{
			float num = 9999f;
			Agent agent = null;
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				Agent agent2 = this.gc.agentList[i];
				if (agent2.brain.active && !agent2.disappeared && !agent2.objectAgent && !agent2.ghost && (!this.gc.serverPlayer || agent2.isPlayer == 0 || agent2.localPlayer) && (this.gc.serverPlayer || agent2.localPlayer))
				{
					float num2 = Vector2.Distance(agent2.tr.position, this.tr.position);
					if (num2 < 1.5f && num2 < num && this.movement.HasLOSObject360(agent2) && this.movement.HasShotLineGlassWall(agent2, 0f))
					{
						num = num2;
						agent = agent2;
					}
				}
			}
			if (agent != null)
			{
				this.snappingAtAgent = agent;
				this.Snap(agent, true);
			}
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// Logs the extra object received with the action.
		UnityEngine.Debug.Log(extraObject);
		if (!this.noMoreObjectActions && myAction == "Snap")
		{
			this.Snap(extraObject, false);
		}
		this.noMoreObjectActions = false;
	}

	/// <summary>
	/// A locally started snap is relayed in multiplayer with the target's net ID. Peers receive it
	/// with isLocal false, so the snap is not sent back. The angle comes from atan2 converted to
	/// degrees, so a target straight above gives 90. Setting snapping blocks PlantUpdate until
	/// StopSnap.
	/// </summary>
	public void Snap(PlayfieldObject snappingAtObject, bool isLocal)
	{
		if (!this.destroyed && !this.destroying)
		{
			if (isLocal && this.gc.multiplayerMode)
			{
				this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "Snap", snappingAtObject.objectNetID);
			}
			this.snapping = true;
			Vector3 vector = snappingAtObject.tr.position - this.tr.position;
			vector.Normalize();
			float z = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
			this.plantHeadContainer.rotation = Quaternion.Euler(0f, 0f, z);
			this.plantHeadSprite.SetSprite("KillerPlantHeadBite");
			this.plantHeadAnimator.speed = 2f;
			this.plantHeadAnimator.Play("PlantSnap", 0, 0f);
		}
	}

	/// <summary>
	/// Puts the head back to its unrotated idle state and clears the target so PlantUpdate can pick
	/// again.
	/// </summary>
	public void StopSnap()
	{
		if (!this.destroyed && !this.destroying)
		{
			((Component)this.plantHeadContainer).transform.rotation = Quaternion.identity;
			this.snapping = false;
			if (!this.destroyed && !this.destroying)
			{
				this.plantHeadSprite.SetSprite("KillerPlantHead");
			}
			this.plantHeadAnimator.speed = 1f;
			this.plantHeadAnimator.Play("PlantNormal");
			this.snappingAtAgent = null;
		}
	}

	public void Bite()
	{
		if (!this.destroyed && !this.destroying)
		{
			this.plantHeadSprite.SetSprite("KillerPlantHeadBite2");
			base.StartCoroutine(this.JustBit());
		}
	}

	/// <summary>
	/// The bite window lasts two frames. If no agent was hit in that time, a miss sound plays, with
	/// one variant when the target was a player and another otherwise. Both flags are then reset.
	/// </summary>
	public IEnumerator JustBit()
	{
		this.justBit = true;
		yield return null;
		yield return null;
		if (!this.didBiteAgent)
		{
			bool flag = false;
			if (this.snappingAtAgent != null && this.snappingAtAgent.isPlayer != 0)
			{
				flag = true;
			}
			if (flag)
			{
				this.gc.audioHandler.Play(this, "KillerPlantSnap");
			}
			else
			{
				this.gc.audioHandler.Play(this, "KillerPlantSnapOther");
			}
		}
		this.justBit = false;
		this.didBiteAgent = false;
		yield break;
	}

	public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		// Contacts damage only while the bite window is open.
		if (this.justBit)
		{
			this.MyCollision(collidingObject);
		}
	}

	/// <summary>
	/// Agents hit in the last 0.1 seconds are skipped. A mind-controlled agent is handled only on
	/// its controller's peer. Otherwise the server skips remote players, and a client handles only
	/// its local players, so each hit is applied once.
	/// </summary>
	public void MyCollision(PlayfieldObject collidingObject)
	{
		if (collidingObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)collidingObject;
			if (this.gc.recentlyHitAgents.Contains(agent))
			{
				return;
			}
			if (agent.oma.mindControlled)
			{
				if (agent.mindControlAgent != null && !agent.mindControlAgent.localPlayer)
				{
					return;
				}
			}
			else if ((this.gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer) || (!this.gc.serverPlayer && !agent.localPlayer))
			{
				return;
			}
			if (!agent.objectAgent && !agent.disappeared && !agent.ghost)
			{
				// On a client, a mind-controlled victim records the local player agent as its
				// hitter.
				if (!this.gc.serverPlayer && agent.oma.mindControlled)
				{
					agent.justHitByAgentClientMindControl = this.gc.playerAgent;
				}
				agent.Damage(this);
				if (!agent.bouncy)
				{
					// The knockback has strength 100 and is skipped for bouncy agents.
					agent.movement.KnockBackSameForEveryone(base.gameObject, 100f, this);
				}
				this.gc.audioHandler.Play(agent, "KillerPlantBite");
				this.didBiteAgent = true;
				this.gc.StartCoroutine(this.gc.RecentlyHitAgent(agent, 0.1f));
			}
		}
	}

	/// <summary>
	/// changeStatus stores the requested state in simulatedRb. The head body itself is simulated
	/// only while the plant is active and not being destroyed; otherwise it is switched off and put
	/// to sleep.
	/// </summary>
	public override void SimulateRb(bool isSimulated, bool changeStatus)
	{
		if (changeStatus)
		{
			this.simulatedRb = isSimulated;
		}
		if (this.activeObject && !this.destroying && !this.destroyed)
		{
			this.plantHeadRb.simulated = true;
			return;
		}
		this.plantHeadRb.simulated = false;
		this.plantHeadRb.Sleep();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// A hit at or above 30 destroys the plant. A weaker hit during a snap restarts the snap
		// animation.
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
		else if (this.snapping && !this.destroyed && !this.destroying)
		{
			this.plantHeadSprite.SetSprite("KillerPlantHeadBite");
			this.plantHeadAnimator.speed = 2f;
			this.plantHeadAnimator.Play("PlantSnap", 0, 0f);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!this.destroying)
		{
			base.DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// True from Snap until StopSnap; PlantUpdate does not search while it is set.
	/// </summary>
	public bool snapping;

	public Transform plantHeadContainer;

	public tk2dSprite plantHeadSprite;

	public Rigidbody2D plantHeadRb;

	private Animator plantHeadAnimator;

	private Movement movement;

	/// <summary>
	/// Open for the two frames after Bite, and during that time contacts deal damage.
	/// </summary>
	public bool justBit;

	public Agent snappingAtAgent;

	/// <summary>
	/// Set when a contact in the bite window hit an agent; it decides whether the miss sound plays.
	/// </summary>
	public bool didBiteAgent;
}
