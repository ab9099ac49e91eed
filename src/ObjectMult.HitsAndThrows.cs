/*
 * Keeps attacks in step across a networked match: a client's input becomes a Command that the
 * server executes, and the server then sends a ClientRpc that replays it on the other clients.
 * Each Rpc filters out the server and usually the originating client, because both have already
 * acted. NPC variants carry the NPC's net ID as an argument and are sent through the local
 * player's object; the server looks the NPC up and acts on it. Hit handlers first move the target
 * to the position the client reported, then apply the hitbox hit and a knockback that uses the
 * attacker's velocity.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Runs on the server for an NPC that a client fired for. The NPC is found by net ID, dead NPCs
	/// are ignored, and the shot runs through the NPC's own objectMult, so it comes from the NPC
	/// rather than from the player whose object carried the Command.
	/// </summary>
	[Command]
	public void CmdNPCAttackProjectilePos(NetworkInstanceId myAgentID, Vector2 aimPosition, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		GameObject agentObject = ClientScene.FindLocalObject(myAgentID);
		if(agentObject != null)
		{
			Agent myAgentNPC = agentObject.GetComponent<Agent>();

			if(!myAgentNPC.dead)
			{
				myAgentNPC.objectMult.AttackProjectilePos(aimPosition, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
			}
		}
	}

	/// <summary>
	/// Multi-shot form of the NPC command. aimPosition and bulletNetID are paired by index, so
	/// bulletNetID must have at least as many entries as aimPosition.
	/// </summary>
	[Command]
	public void CmdNPCAttackProjectilePosMore(NetworkInstanceId myAgentID, Vector2[] aimPosition, bool specialAbility, bool silenced, bool rubber, int[] bulletNetID)
	{
		GameObject agentObject = ClientScene.FindLocalObject(myAgentID);
		if(agentObject != null)
		{
			Agent myAgentNPC = agentObject.GetComponent<Agent>();

			if(!myAgentNPC.dead)
			{
				myAgentNPC.objectMult.AttackProjectilePosMore(aimPosition, specialAbility, silenced, rubber, bulletNetID);
			}
		}
	}

	/// <summary>
	/// Replays a single shot on remote clients. Three clients skip it: the owning player, who fired
	/// locally; the server, which already ran it; and the client whose player agent is
	/// mind-controlling this agent, since that client issued the shot.
	/// </summary>
	[ClientRpc]
	public void RpcAttackProjectilePos(Vector2 aimPosition, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		bool skip = false;

		if(agent.oma.mindControlled && agent.mindControlAgent == gc.playerAgent)
		{
			skip = true;
		}

		if(!isLocalPlayer)
		{
			if(!gc.serverPlayer && !skip)
			{
				AttackProjectilePos(aimPosition, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
			}
		}
	}

	/// <summary>
	/// Only non-server clients start the GhostBlaster StartedFire coroutine here; the server is
	/// excluded.
	/// </summary>
	[ClientRpc]
	public void RpcStartedFireGhostBlaster()
	{
		if(!gc.serverPlayer)
		{
			agent.StartCoroutine(agent.StartedFire(bulletStatus.GhostBlaster));
		}
	}

	/// <summary>
	/// Fires one volley from paired lists. Each aim position and bullet net ID is appended to lists
	/// held by the melee and gun components, and Shoot reads those lists. Both lists are then
	/// cleared so the next volley starts empty. Example: three positions and three IDs give three
	/// entries in each list while Shoot runs, and zero afterwards.
	/// </summary>
	public void AttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, bool rubber, int[] bulletNetID)
	{
		// In debug mode this reads index 0, so an empty aimPosition array would throw here.
		if(gc.debugMode)
		{
			Debug.Log("AimPosition: " + aimPosition[0]);
		}

		// Clears any object target so that only the listed positions remain for Shoot.
		agent.melee.attackObject = null;

		for(int i = 0; i < aimPosition.Length; i++)
		{
			agent.melee.attackPositionList.Add(aimPosition[i]);
			agent.gun.bulletNetIDList.Add(bulletNetID[i]);
		}

		// A special-ability volley fires nothing here, but the lists are still filled and then
		// cleared.
		if(!specialAbility)
		{
			agent.gun.Shoot(specialAbility, silenced, rubber);
		}

		agent.gun.bulletNetIDList.Clear();
		agent.melee.attackPositionList.Clear();
	}

	/// <summary>
	/// The server fires first and then broadcasts. The Rpc skips the server and the owner, so
	/// neither fires twice. The log line reads bulletNetID[0], so the array must be non-empty.
	/// </summary>
	[Command]
	public void CmdAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, bool rubber, int[] bulletNetID)
	{
		Debug.Log("CmdAttackProjectilePosMore " + bulletNetID[0]);
		AttackProjectilePosMore(aimPosition, specialAbility, silenced, rubber, bulletNetID);
		CallRpcAttackProjectilePosMore(aimPosition, specialAbility, silenced, rubber, bulletNetID);
	}


	/// <summary>
	/// Same three-way skip as RpcAttackProjectilePos, applied to the multi-shot volley.
	/// </summary>
	[ClientRpc]
	public void RpcAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, bool rubber, int[] bulletNetID)
	{
		bool skip = false;
		
		if(agent.oma.mindControlled && agent.mindControlAgent == gc.playerAgent)
		{
			skip = true;
		}
		
		if(!isLocalPlayer)
		{
			if(!gc.serverPlayer && !skip)
			{
				AttackProjectilePosMore(aimPosition, specialAbility, silenced, rubber, bulletNetID);
			}
		}
	}

	/// <summary>
	/// Only relays the stop; the caller's own gun flag is not set here. Single-player does nothing.
	/// A server broadcasts directly; a client asks the server, which sets its own copy and
	/// rebroadcasts.
	/// </summary>
	public void StopHoldAttack()
	{
		if(gc.multiplayerMode)
		{
			if(gc.serverPlayer)
			{
				CallRpcStopHoldAttack();
			}
			else
			{
				CallCmdStopHoldAttack();
			}
		}
	}

	/// <summary>
	/// The server applies the stop to its own copy of this agent and tells the clients.
	/// </summary>
	[Command]
	public void CmdStopHoldAttack()
	{
		CallRpcStopHoldAttack();
		agent.gun.stopHoldAttack = true;
	}

	/// <summary>
	/// Skips the server, which set the flag in the Command, and the owning client, which started
	/// the stop.
	/// </summary>
	[ClientRpc]
	public void RpcStopHoldAttack()
	{
		if(!gc.serverPlayer && !agent.localPlayer)
		{
			agent.gun.stopHoldAttack = true;
		}
	}

	/// <summary>
	/// Same relay pattern as StopHoldAttack. RpcSendHoldAttackAimPoint skips only the server, so
	/// the owning client also receives its own aim point back.
	/// </summary>
	public void SendHoldAttackAimPoint(Vector2 myAimPoint)
	{
		if(gc.multiplayerMode)
		{
			if(gc.serverPlayer)
			{
				CallRpcSendHoldAttackAimPoint(myAimPoint);
			}
			else
			{
				CallCmdSendHoldAttackAimPoint(myAimPoint);
			}
		}
	}

	[Command]
	public void CmdSendHoldAttackAimPoint(Vector2 myAimPoint)
	{
		CallRpcSendHoldAttackAimPoint(myAimPoint);
		agent.gun.holdAttackAimPoint = myAimPoint;
	}

	[ClientRpc]
	public void RpcSendHoldAttackAimPoint(Vector2 myAimPoint)
	{
		if(!gc.serverPlayer)
		{
			agent.gun.holdAttackAimPoint = myAimPoint;
		}
	}



	/// <summary>
	/// Sends a throw over the network. With an object target, an agent that has an
	/// assignedObjectReal is swapped for that object, and only the server broadcasts; a client does
	/// nothing on this path. With no object target, an aim point and throw distance are computed
	/// and routed by role: server to Rpc, owning player to Command, and an NPC on a client through
	/// the local player's object.
	/// </summary>
	public void ThrowItem(PlayfieldObject aimObject, bool noMoreLeft, InvItem myItem)
	{
		if(gc.multiplayerMode)
		{
			if(aimObject != null)
			{
				Agent myAgentComp = aimObject.GetComponent<Agent>();
				if(myAgentComp != null)
				{
					ObjectReal myReal = myAgentComp.assignedObjectReal;

					if(myReal != null)
					{
						aimObject = myReal;
					}
				}

				if(gc.serverPlayer)
				{
					CallRpcThrowItemAtObject(aimObject.objectNetID);
				}
			}
			else
			{
				// The aim point is 10 local units along meleeContainer2Tr's x axis. Example: a
				// localPosition of (0.5, 0, 0) is moved to (10.5, 0, 0), its world position is
				// read, and the original value is put back at once.
				Vector2 aimPosition = Vector2.zero;

				Vector3 currentPos = agent.melee.meleeContainer2Tr.localPosition;
				agent.melee.meleeContainer2Tr.localPosition = new Vector3(currentPos.x + 10, currentPos.y, currentPos.z);
				aimPosition = agent.melee.meleeContainer2Tr.position;
				agent.melee.meleeContainer2Tr.localPosition = currentPos;

				float myThrowDist = 0;

				// Keyboard throws use the mouse distance. A local player on another controller
				// uses the distance to the target image when AttackTowardTarget is true, otherwise
				// the item's throwDistance. An agent that is not the local player always uses
				// throwDistance.
				if(agent.controllerType == "Keyboard")
				{
					myThrowDist = agent.movement.GetDistanceMouse(agent.go, agent.agentCamera.actualCamera);
				}
				else if(agent.localPlayer)
				{
					if(agent.target.AttackTowardTarget())
					{
						myThrowDist = Vector2.Distance(agent.tr.position, agent.targetImage.transform.position);
					}
					else
					{
						myThrowDist = myItem.throwDistance;
					}
				}
				else
				{
					myThrowDist = myItem.throwDistance;
				}

				//if the item is coming from the agent who's authority it's autority is NOT to the server, send the object to the server
				//if the item is coming from the server, send the item to every NON-SERVER clients. Since the server already did whatever it was gonna do.
				//if the item is coming from a non-server client, send the item to every NON-SERVER client

				if(gc.serverPlayer)
				{
					CallRpcThrowItemAtPos(aimPosition);
				}
				else if(agent.localPlayer)
				{
					CallCmdThrowItem(myItem.invItemName, aimPosition, myItem.itemNetID, noMoreLeft, myThrowDist);
				}
				else
				{
					// Commands are sent through the local player's object, so the NPC's net ID
					// travels as an argument and the server resolves it.
					gc.playerAgent.objectMult.CallCmdNPCThrowItem(agent.objectNetID, myItem.invItemName, aimPosition, myItem.itemNetID, noMoreLeft, myThrowDist);
				}
			}
		}
	}

	/// <summary>
	/// Remote non-server clients throw at the object the server named; if that object is not found
	/// on this client, nothing is thrown.
	/// </summary>
	[ClientRpc]
	public void RpcThrowItemAtObject(NetworkInstanceId attackObjectID)
	{
		if(!isLocalPlayer)
		{
			if(!gc.serverPlayer)
			{
				GameObject aimObject = ClientScene.FindLocalObject(attackObjectID);

				if(aimObject != null)
				{
					PlayfieldObject attackObjectScript = aimObject.GetComponent<PlayfieldObject>();
					agent.melee.attackObject = attackObjectScript;
					agent.melee.Throw();
				}
			}
		}
	}

	/// <summary>
	/// Clears the object target and throws at the position. The owner, the server and the
	/// mind-controlling client skip it, as in the attack Rpcs.
	/// </summary>
	[ClientRpc]
	public void RpcThrowItemAtPos(Vector2 aimPosition)
	{
		bool skip = false;
		
		if(agent.oma.mindControlled && agent.mindControlAgent == gc.playerAgent)
		{
			skip = true;
		}
		
		if(!isLocalPlayer)
		{
			if(!gc.serverPlayer && !skip)
			{
				agent.melee.attackObject = null;
				agent.melee.attackPosition = aimPosition;
				agent.melee.Throw();
			}
		}
	}

	/// <summary>
	/// The server throws with the client's item name and distance. When noMoreLeft is true, the
	/// item is destroyed by its net ID after the throw.
	/// </summary>
	[Command]
	public void CmdThrowItem(string itemName, Vector2 aimPosition, int itemNetID, bool noMoreLeft, float throwDist)
	{
		agent.melee.attackPosition = aimPosition;

		agent.inventory.ThrowWeapon(true, false, throwDist, itemName);

		if(noMoreLeft)
		{
			DestroyItem(itemNetID);
		}
	}

	/// <summary>
	/// A dead NPC is ignored completely, so its item is not destroyed either.
	/// </summary>
	[Command]
	public void CmdNPCThrowItem(NetworkInstanceId myAgentID, string itemName, Vector2 aimPosition, int itemNetID, bool noMoreLeft, float throwDist)
	{
		GameObject agentObject = ClientScene.FindLocalObject(myAgentID);
		if(agentObject != null)
		{
			Agent myAgentNPC = agentObject.GetComponent<Agent>();

			if(!myAgentNPC.dead)
			{
				myAgentNPC.melee.attackPosition = aimPosition;
				myAgentNPC.inventory.ThrowWeapon(true, false, throwDist, itemName);

				if(noMoreLeft)
				{
					DestroyItem(itemNetID);
				}
			}
		}
	}

	/// <summary>
	/// Server-side lookup through NetworkServer. The attacker is the agent that owns this object.
	/// </summary>
	[Command]
	public void CmdMeleeHitAgent(NetworkInstanceId otherAgentNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
	{
		GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentNetID);
		if(otherAgentObject != null)
		{
			Agent otherAgent = otherAgentObject.GetComponent<Agent>();
				
				Debug.Log("CmdMeleeHitAgent " + agent + " - " + otherAgent);
					MeleeHitAgent(agent, otherAgent, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
		}
	}

	/// <summary>
	/// The attacker is resolved from the argument, not from this object. If either agent cannot be
	/// found, the hit is dropped.
	/// </summary>
	[Command]
	public void CmdMeleeHitAgentNPC(NetworkInstanceId myAgentNetID, NetworkInstanceId otherAgentNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
	{
		GameObject agentObject = NetworkServer.FindLocalObject(myAgentNetID);
		if(agentObject != null)
		{
			Agent myAgentNPC = agentObject.GetComponent<Agent>();
			
			GameObject agentObject2 = NetworkServer.FindLocalObject(otherAgentNetID);
			if(agentObject2 != null)
			{
				Agent otherAgentNPC = agentObject2.GetComponent<Agent>();

				Debug.Log("CmdMeleeHitAgentNPC " + myAgentNPC + " - " + otherAgentNPC);
					MeleeHitAgent(myAgentNPC, otherAgentNPC, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
			}
		}
	}
	
	/// <summary>
	/// Records the attacker in SetJustHitByAgent, justHitByAgent2 and lastHitByAgent, then moves
	/// the target to where the client saw it, so the server resolves the hit at that spot. The hit
	/// lands on the target's sprite. Knockback uses the attacker's reported velocity, unless the
	/// target has testingNewClientLerps set.
	/// </summary>
	public void MeleeHitAgent(Agent myAgent, Agent otherAgent, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
	{
		otherAgent.SetJustHitByAgent(myAgent);
		otherAgent.justHitByAgent2 = myAgent;
		otherAgent.lastHitByAgent = myAgent;

		otherAgent.tr.position = otherAgentPos;

		// Example: knockToPosition (1, 1) with the target at (0, 0) normalizes to about (0.707,
		// 0.707). Atan2 gives 45 degrees, and the Euler z is 45 - 90 = -45.
		Vector2 vectorToTarget = knockToPosition - new Vector2(otherAgent.tr.position.x, otherAgent.tr.position.y);
		vectorToTarget.Normalize();
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		Quaternion targetRotation = Quaternion.Euler(0,0, angle - 90);
		
		Debug.Log("Agent KnockToPosition: " + knockToPosition + " - " + knockBackStrength + " - " + otherAgent.tr.position);
		myAgent.melee.meleeHitbox.HitObject(otherAgent.agentSpriteTransform.gameObject, true);
		if(!otherAgent.testingNewClientLerps)
		{
			otherAgent.movement.KnockbackSpecificVelocity(myVelocity, knockBackStrength, myAgent);
		}
	}

	/// <summary>
	/// Melee-against-melee hit, with this object's agent as the attacker.
	/// </summary>
	[Command]
	public void CmdMeleeHitMelee(NetworkInstanceId otherAgentNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
	{
		GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentNetID);
		if(otherAgentObject != null)
		{
			Agent otherAgent = otherAgentObject.GetComponent<Agent>();
			
			Debug.Log("CmdMeleeHitMelee" + agent + " - " + otherAgent + " - ");
				MeleeHitMelee(agent, otherAgent, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
		}
	}
	/// <summary>
	/// NPC form; both agents must resolve before the clash is applied.
	/// </summary>
	[Command]
	public void CmdMeleeHitMeleeNPC(NetworkInstanceId myAgentNetID, NetworkInstanceId otherAgentNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
	{
		GameObject agentObject = NetworkServer.FindLocalObject(myAgentNetID);
		if(agentObject != null)
		{
			Agent myAgentNPC = agentObject.GetComponent<Agent>();
			
			GameObject agentObject2 = NetworkServer.FindLocalObject(otherAgentNetID);
			if(agentObject2 != null)
			{
				Agent otherAgentNPC = agentObject2.GetComponent<Agent>();
				
				Debug.Log("CmdMeleeHitMeleeNPC: " + myAgentNPC + " - " + otherAgentNPC + " - ");
					MeleeHitMelee(myAgentNPC, otherAgentNPC, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
			}
		}
	}
	
	/// <summary>
	/// Works like MeleeHitAgent, except the hit lands on the target's melee collider box instead of
	/// its sprite, and knockback is always applied.
	/// </summary>
	public void MeleeHitMelee(Agent myAgent, Agent otherAgent, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
	{
		otherAgent.SetJustHitByAgent(myAgent);
		otherAgent.justHitByAgent2 = myAgent;
		otherAgent.lastHitByAgent = myAgent;
		
		otherAgent.tr.position = otherAgentPos;
		
		Vector2 vectorToTarget = knockToPosition - new Vector2(otherAgent.tr.position.x, otherAgent.tr.position.y);
		vectorToTarget.Normalize();
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		Quaternion targetRotation = Quaternion.Euler(0,0, angle - 90);
		
		Debug.Log("CmdMeleeHitMelee KnockToPosition: " + knockToPosition + " - " + otherAgent.tr.position);
		myAgent.melee.meleeHitbox.HitObject(otherAgent.melee.meleeHitbox.meleeColliderBox.gameObject, true);
		otherAgent.movement.KnockbackSpecificVelocity(myVelocity, knockBackStrength, myAgent);
	}

	/// <summary>
	/// Marks this agent as the object's last attacker and hits the object's sprite. No position is
	/// synced and no knockback is applied.
	/// </summary>
	[Command]
	public void CmdMeleeHitObjectReal(NetworkInstanceId otherObjectNetID)
	{
		GameObject otherObject = NetworkServer.FindLocalObject(otherObjectNetID);
		if(otherObject != null)
		{
			ObjectReal otherObjectReal = otherObject.GetComponent<ObjectReal>();

				otherObjectReal.lastHitByAgent = agent;
				Debug.Log("Server CmdMeleeHitObjectReal " + otherObjectReal);
				agent.melee.meleeHitbox.HitObject(otherObjectReal.objectSprite.go, true);
		}
	}
	/// <summary>
	/// The object is resolved before the NPC, and both must exist before lastHitByAgent is set.
	/// </summary>
	[Command]
	public void CmdMeleeHitObjectRealNPC(NetworkInstanceId myAgentNetID, NetworkInstanceId otherObjectNetID)
	{
		GameObject otherObject = NetworkServer.FindLocalObject(otherObjectNetID);
		if(otherObject != null)
		{
			ObjectReal otherObjectReal = otherObject.GetComponent<ObjectReal>();
			
			GameObject agentObject = NetworkServer.FindLocalObject(myAgentNetID);
			if(agentObject != null)
			{
				Agent myAgentNPC = agentObject.GetComponent<Agent>();
				
				otherObjectReal.lastHitByAgent = myAgentNPC;
				Debug.Log("Server CmdMeleeHitObjectRealNPC " + otherObjectReal);
				myAgentNPC.melee.meleeHitbox.HitObject(otherObjectReal.objectSprite.go, true);
			}
		}
	}

	/// <summary>
	/// Item hit, with this object's agent as the attacker.
	/// </summary>
	[Command]
	public void CmdMeleeHitItem(NetworkInstanceId itemNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 itemPos, Vector2 myVelocity)
	{
		GameObject itemObject = NetworkServer.FindLocalObject(itemNetID);
		if(itemObject != null)
		{
			Item item = itemObject.GetComponent<Item>();

					MeleeHitItem(agent, item, knockToPosition, knockBackStrength, itemPos, myVelocity);
		}
	}

	/// <summary>
	/// NPC form; the hit is dropped if either the item or the NPC is missing.
	/// </summary>
	[Command]
	public void CmdMeleeHitItemNPC(NetworkInstanceId myAgentNetID, NetworkInstanceId itemNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 itemPos, Vector2 myVelocity)
	{
		GameObject itemObject = NetworkServer.FindLocalObject(itemNetID);
		if(itemObject != null)
		{
			Item item = itemObject.GetComponent<Item>();
			
			GameObject agentObject = NetworkServer.FindLocalObject(myAgentNetID);
			if(agentObject != null)
			{
				Agent myAgentNPC = agentObject.GetComponent<Agent>();
				
					MeleeHitItem(myAgentNPC, item, knockToPosition, knockBackStrength, itemPos, myVelocity);
			}
		}
	}

	/// <summary>
	/// Moves the item to the client-reported position, hits its sprite and knocks it back with the
	/// attacker's velocity. No hit-by-agent fields are recorded for items.
	/// </summary>
	public void MeleeHitItem(Agent myAgent, Item item, Vector2 knockToPosition, int knockBackStrength, Vector2 itemPos, Vector2 myVelocity)
	{
		item.tr.position = itemPos;

		Vector2 vectorToTarget = knockToPosition - new Vector2(item.tr.position.x, item.tr.position.y);
		vectorToTarget.Normalize();
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		Quaternion targetRotation = Quaternion.Euler(0,0, angle - 90);
		
		Debug.Log("Item KnockToPosition: " + knockToPosition + " - " + item.tr.position);
		myAgent.melee.meleeHitbox.HitObject(item.objectSprite.go, true);
		item.movement.KnockbackSpecificVelocity(myVelocity, knockBackStrength, myAgent);
	}

	/// <summary>
	/// Walls are found by position rather than net ID, by overlapping "Wall" at wallPos. If nothing
	/// overlaps there, no hit is applied.
	/// </summary>
	[Command]
	public void CmdMeleeHitWall(Vector2 wallPos)
	{
		GameObject wallObject = gc.tileInfo.IsOverlapping(wallPos, "Wall");

		if(wallObject != null)
		{
				agent.melee.meleeHitbox.HitObject(wallObject, true);
		}
	}

	/// <summary>
	/// The NPC must resolve before the wall lookup runs.
	/// </summary>
	[Command]
	public void CmdMeleeHitWallNPC(NetworkInstanceId myAgentNetID, Vector2 wallPos)
	{
		GameObject agentObject = NetworkServer.FindLocalObject(myAgentNetID);
		if(agentObject != null)
		{
			Agent myAgentNPC = agentObject.GetComponent<Agent>();

			GameObject wallObject = gc.tileInfo.IsOverlapping(wallPos, "Wall");

			if(wallObject != null)
			{
				myAgentNPC.melee.meleeHitbox.HitObject(wallObject, true);
			}
		}
	}

	/// <summary>
	/// Remote non-server clients that do not own this agent call FakeHit, not HitObject, on the
	/// named object's sprite.
	/// </summary>
	[ClientRpc]
	public void RpcMeleeHitObjectFake(NetworkInstanceId objectID)
	{
		if(!gc.serverPlayer && !agent.localPlayer)
		{
			GameObject otherObject = ClientScene.FindLocalObject(objectID);
			if(otherObject != null)
			{
				PlayfieldObject otherObjectScript = otherObject.GetComponent<PlayfieldObject>();
				agent.melee.meleeHitbox.FakeHit(otherObjectScript.objectSprite.go);
			}
		}
	}

	/// <summary>
	/// The server runs HitAftermath for this agent against the target's sprite, passing meleeType
	/// through as given.
	/// </summary>
	[Command]
	public void CmdMeleeHitAftermath(NetworkInstanceId otherAgentNetID, string meleeType)
	{
		GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentNetID);
		if(otherAgentObject != null)
		{
			Agent otherAgent = otherAgentObject.GetComponent<Agent>();

			agent.melee.meleeHitbox.HitAftermath(otherAgent.objectSprite.go, true, otherAgent, meleeType);
		}
	}

	/// <summary>
	/// Unlike the other Rpcs, this one runs only on the owning client, and only when that client is
	/// not the server.
	/// </summary>
	[ClientRpc]
	public void RpcMeleeHitAftermath(NetworkInstanceId otherAgentNetID, string meleeType)
	{
		if(!gc.serverPlayer && agent.localPlayer)
		{
			GameObject otherAgentObject = ClientScene.FindLocalObject(otherAgentNetID);
			if(otherAgentObject != null)
			{
				Agent otherAgent = otherAgentObject.GetComponent<Agent>();
				agent.melee.meleeHitbox.HitAftermath(otherAgent.objectSprite.go, true, otherAgent, meleeType);
			}
		}
	}

	/// <summary>
	/// Bullet hit on an agent, with this object's agent as the shooter.
	/// </summary>
	[Command]
	public void CmdBulletHitAgent(NetworkInstanceId otherAgentNetID, int bulletNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
	{
		GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentNetID);
		if(otherAgentObject != null)
		{
			Agent otherAgent = otherAgentObject.GetComponent<Agent>();

				BulletHitAgent(agent, otherAgent, bulletNetID, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
		}
	}

	/// <summary>
	/// The target is resolved before the shooter NPC, and both must exist.
	/// </summary>
	[Command]
	public void CmdBulletHitAgentNPC(NetworkInstanceId myAgentID, NetworkInstanceId otherAgentNetID, int bulletNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
	{
		GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentNetID);
		if(otherAgentObject != null)
		{
			Agent otherAgent = otherAgentObject.GetComponent<Agent>();
			
			GameObject agentObject = NetworkServer.FindLocalObject(myAgentID);
			if(agentObject != null)
			{
				Agent myAgentNPC = agentObject.GetComponent<Agent>();
				
				BulletHitAgent(myAgentNPC, otherAgent, bulletNetID, knockToPosition, knockBackStrength, otherAgentPos, myVelocity);
			}
		}
	}
	
	/// <summary>
	/// Finds the bullet by a linear search of gc.bulletList; the first match wins. With no match,
	/// only a log line is written: no attribution, hit or knockback. A knockBackStrength of 0
	/// leaves the target at its server position and applies no knockback. The angle here has no -90
	/// offset.
	/// </summary>
	public void BulletHitAgent(Agent myAgent, Agent otherAgent, int bulletNetID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity)
	{
		Bullet myBullet = null;
		for(int i = 0; i < gc.bulletList.Count; i++)
		{
			if(gc.bulletList[i].bulletNetID == bulletNetID)
			{
				myBullet = gc.bulletList[i];
				break;
			}
		}

		Debug.Log("CmdBulletHitAgent " + bulletNetID + " - " + myBullet);
		if(myBullet != null)
		{
			otherAgent.SetJustHitByAgent(myAgent);
			otherAgent.justHitByAgent2 = myAgent;
			otherAgent.lastHitByAgent = myAgent;

			if(knockBackStrength != 0)
			{
				otherAgent.tr.position = otherAgentPos;
			}

			Vector3 vectorToTarget = knockToPosition - new Vector2(otherAgent.tr.position.x, otherAgent.tr.position.y);
			vectorToTarget.Normalize();
			float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
			Quaternion targetRotation = Quaternion.Euler(0,0, angle);

			myBullet.bulletHitboxScript.HitObject(otherAgent.agentSpriteTransform.gameObject, true);
			if(knockBackStrength != 0)
			{
				otherAgent.movement.KnockbackSpecificVelocity(myVelocity, knockBackStrength, myAgent);
			}
		}
		else
		{
			Debug.Log("Couldn't find bullet");
		}
	}

	/// <summary>
	/// End-of-tick bullet damage from this object's agent.
	/// </summary>
	[Command]
	public void CmdBulletHitAgentTickEnd(NetworkInstanceId otherAgentNetID, int bulletNetID, int tickEndDamage, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos)
	{
		GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentNetID);
		if(otherAgentObject != null)
		{
			Agent otherAgent = otherAgentObject.GetComponent<Agent>();

				BulletHitAgentTickEnd(agent, otherAgent, bulletNetID, tickEndDamage, knockToPosition, knockBackStrength, otherAgentPos);
		}
	}
	
	/// <summary>
	/// NPC form; both agents must resolve.
	/// </summary>
	[Command]
	public void CmdBulletHitAgentTickEndNPC(NetworkInstanceId myAgentID, NetworkInstanceId otherAgentNetID, int bulletNetID, int tickEndDamage, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos)
	{
		GameObject otherAgentObject = NetworkServer.FindLocalObject(otherAgentNetID);
		if(otherAgentObject != null)
		{
			Agent otherAgent = otherAgentObject.GetComponent<Agent>();
			
			GameObject agentObject = NetworkServer.FindLocalObject(myAgentID);
			if(agentObject != null)
			{
				Agent myAgentNPC = agentObject.GetComponent<Agent>();
				
				BulletHitAgentTickEnd(myAgentNPC, otherAgent, bulletNetID, tickEndDamage, knockToPosition, knockBackStrength, otherAgentPos);
			}
		}
	}

	/// <summary>
	/// Unlike BulletHitAgent, this goes on even when no bullet matches, passing a null myBullet to
	/// TickEndAftermath. The target is always moved to the reported position.
	/// tickEndDamageFromClient is set to false before TickEndAftermath runs, and the rotation
	/// passed in includes the -90 offset.
	/// </summary>
	public void BulletHitAgentTickEnd(Agent myAgent, Agent otherAgent, int bulletNetID, int tickEndDamage, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos)
	{
		Bullet myBullet = null;
		for(int i = 0; i < gc.bulletList.Count; i++)
		{
			if(gc.bulletList[i].bulletNetID == bulletNetID)
			{
				myBullet = gc.bulletList[i];
				break;
			}
		}
		
		Debug.Log("CmdBulletHitAgentTickEnd " + bulletNetID + " - " + myBullet);

		otherAgent.SetJustHitByAgent(myAgent);
		otherAgent.justHitByAgent2 = myAgent;
		otherAgent.lastHitByAgent = myAgent;
		
		otherAgent.tr.position = otherAgentPos;
		
		Vector3 vectorToTarget = knockToPosition - new Vector2(otherAgent.tr.position.x, otherAgent.tr.position.y);
		vectorToTarget.Normalize();
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		Quaternion targetRotation = Quaternion.Euler(0,0, angle - 90);
		
		otherAgent.tickEndDamageFromClient = false;
		otherAgent.TickEndAftermath(otherAgent, tickEndDamage, myAgent, myBullet, targetRotation);
	}

	/// <summary>
	/// Resolves the object and passes this agent and the bullet net ID on to BulletHitObjectReal.
	/// </summary>
	[Command]
	public void CmdBulletHitObjectReal(NetworkInstanceId otherObjectNetID, int bulletNetID)
	{
		GameObject otherObject = NetworkServer.FindLocalObject(otherObjectNetID);
		if(otherObject != null)
		{
			ObjectReal otherObjectReal = otherObject.GetComponent<ObjectReal>();
				
				BulletHitObjectReal(agent, otherObjectReal, bulletNetID);
		}
	}
}
