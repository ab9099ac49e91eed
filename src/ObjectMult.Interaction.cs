/*
 * Carries an agent's network traffic: commands that a client sends to the server, and client RPCs
 * that the server sends back. It covers bullet hits, agent contact and knockback, destroying and
 * hoisting objects, jumping, water state, lights, interaction and hiding. A command first turns
 * the network IDs it was given back into scene objects with NetworkServer.FindLocalObject. A
 * bullet is found by scanning gc.bulletList for a matching bulletNetID, and the hit is then
 * applied to the server copies. Most RPCs do nothing when gc.serverPlayer is set, because the host
 * has already changed its own state. Simple objects have no net ID, so every path that handles
 * them matches by world position instead.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using System.Linq;
using Pathfinding;
#pragma warning disable CS0114
#pragma warning disable 0618

public partial class ObjectMult : ObjectMultPlayfield {
	
	/// <summary>
	/// Handles a bullet from any agent, named by myAgentID, hitting a real object. The hit is
	/// dropped if either the object or the shooter can no longer be found on the server.
	/// </summary>
	[Command]
	public void CmdBulletHitObjectRealNPC(NetworkInstanceId myAgentID, NetworkInstanceId otherObjectNetID, int bulletNetID)
	{

		GameObject go = NetworkServer.FindLocalObject(otherObjectNetID); 
		if (go != null) {
			
			ObjectReal otherObject = go.GetComponent<ObjectReal> ();

			GameObject agentGo = NetworkServer.FindLocalObject (myAgentID);
			if (agentGo != null) {
				
				Agent myAgent = agentGo.GetComponent<Agent>();

				BulletHitObjectReal (myAgent, otherObject, bulletNetID);
			}
		}
	}

	/// <summary>
	/// Uses the first bullet in gc.bulletList whose bulletNetID matches. If that bullet no longer
	/// exists on the server, the hit is dropped and only the log line remains.
	/// </summary>
	public void BulletHitObjectReal(Agent myAgent, ObjectReal otherObject, int bulletNetID) {
		Bullet bulletToHit = null;

		for (int i = 0; i < gc.bulletList.Count; i++) {
			if (gc.bulletList [i].bulletNetID == bulletNetID) {
				bulletToHit = gc.bulletList[i];
				break;
			}
		}

		Debug.Log ("CmdBulletHitObjectReal " + bulletNetID + " - " + bulletToHit + " - " + myAgent);
		if (bulletToHit != null) {
			// The shooter is stored on the object before HitObject runs, so anything reached from
			// HitObject can read lastHitByAgent.
			otherObject.lastHitByAgent = myAgent;
			bulletToHit.bulletHitboxScript.HitObject (otherObject.objectSprite.go, true);	
		}
	}

	/// <summary>
	/// Variant for this player's own shots. The shooter is this object's own agent, not an ID from
	/// the caller, and the work is shared with BulletHitItemNPC.
	/// </summary>
	[Command]
	public void CmdBulletHitItem(NetworkInstanceId itemNetID, int bulletNetID) {
		GameObject go = NetworkServer.FindLocalObject(itemNetID); 
		if (go != null) {

			Item item = go.GetComponent<Item> ();

			BulletHitItemNPC (agent, item, bulletNetID);

		}
	}

	/// <summary>
	/// Variant for NPC shots. The shooter comes from myAgentID, and nothing happens unless both the
	/// item and the agent resolve.
	/// </summary>
	[Command]
	public void CmdBulletHitItemNPC(NetworkInstanceId myAgentID, NetworkInstanceId itemNetID, int bulletNetID) {
		GameObject go = NetworkServer.FindLocalObject(itemNetID); 
		if (go != null) {

			Item item = go.GetComponent<Item> ();

			GameObject agentGo = NetworkServer.FindLocalObject (myAgentID);
			if (agentGo != null) {
				
				Agent myAgent = agentGo.GetComponent<Agent>();

				BulletHitItemNPC (myAgent, item, bulletNetID);
			}

		}
	}

	/// <summary>
	/// Same bullet lookup as BulletHitObjectReal. The hit goes to the item's sprite GameObject, and
	/// nothing is recorded about the shooter.
	/// </summary>
	public void BulletHitItemNPC(Agent myAgent, Item item, int bulletNetID) {
		Bullet bulletToHit = null;

		for (int i = 0; i < gc.bulletList.Count; i++) {
			if (gc.bulletList [i].bulletNetID == bulletNetID) {
				bulletToHit = gc.bulletList[i];
				break;
			}
		}

		if (bulletToHit != null) {
			bulletToHit.bulletHitboxScript.HitObject (item.objectSprite.go, true);	
		}
	}


	/// <summary>
	/// Variant for this player's own shots at a fire. The shooter is this object's agent.
	/// </summary>
	[Command]
	public void CmdBulletHitFire(NetworkInstanceId fireNetID, int bulletNetID) {
		GameObject go = NetworkServer.FindLocalObject(fireNetID); 
		if (go != null) {

			Fire fire = go.GetComponent<Fire>();

			BulletHitFire (agent, fire, bulletNetID);
		}
	}

	/// <summary>
	/// Variant for NPC shots at a fire. It needs both the fire and the shooting agent to resolve on
	/// the server.
	/// </summary>
	[Command]
	public void CmdBulletHitFireNPC(NetworkInstanceId myAgentID, NetworkInstanceId fireNetID, int bulletNetID) {
		GameObject go = NetworkServer.FindLocalObject(fireNetID); 
		if (go != null) {

			Fire fire = go.GetComponent<Fire>();

			GameObject agentGo = NetworkServer.FindLocalObject (myAgentID);
			if (agentGo != null) {
				
				Agent myAgent = agentGo.GetComponent<Agent>();

				BulletHitFire (myAgent, fire, bulletNetID);
			}


		}
	}

	/// <summary>
	/// Unlike the other hit handlers, a missing bullet does not drop the event. The fire is put out
	/// directly instead. For example, if the bullet has already expired on the server, the fire
	/// still gets puttingOutFire = true and is destroyed.
	/// </summary>
	public void BulletHitFire(Agent myAgent, Fire fire, int bulletNetID) {
		Bullet bulletToHit = null;

		for (int i = 0; i < gc.bulletList.Count; i++) {
			if (gc.bulletList [i].bulletNetID == bulletNetID) {
				bulletToHit = gc.bulletList[i];
				break;
			}
		}

		Debug.Log ("CmdBulletHitFire " + bulletNetID + " - " + bulletToHit + " - " + fire + " - " + myAgent);
		if (bulletToHit != null) {
			bulletToHit.bulletHitboxScript.HitObject (fire.go, true);	
		} else if (fire != null) {
			fire.puttingOutFire = true;
			fire.DestroyMe ();
		}
	}

	/// <summary>
	/// A wall is hit through the looked-up GameObject itself, not through a sprite child as with
	/// objects and items.
	/// </summary>
	[Command]
	public void CmdBulletHitWall (NetworkInstanceId wallNetID, int bulletNetID) {
		GameObject go = NetworkServer.FindLocalObject(wallNetID); 
		if (go != null) {

			Bullet bulletToHit = null;

			for (int i = 0; i < gc.bulletList.Count; i++) {
				if (gc.bulletList [i].bulletNetID == bulletNetID) {
					bulletToHit = gc.bulletList[i];
					break;
				}
			}

			if (bulletToHit != null) {
				bulletToHit.bulletHitboxScript.HitObject (go, true);	
			}
		}
	}

	/// <summary>
	/// Applies contact from this agent's hitbox to the other agent's normal collider, using the
	/// server's copy of both agents.
	/// </summary>
	[Command]
	public void CmdAgentTouchAgent(NetworkInstanceId otherAgentID) {

		GameObject go = NetworkServer.FindLocalObject(otherAgentID); 
		if (go != null) {

			Agent otherAgent = go.GetComponent<Agent> ();

			agent.agentHitboxScript.HitAgent (otherAgent.agentColliderNormalGo, true);
		}

	}

	/// <summary>
	/// Snaps the target to the position the client saw before applying the hit, so the server acts
	/// from the same layout. Knockback then uses the client's velocity and strength, with this
	/// agent as the source.
	/// </summary>
	[Command]
	public void CmdAgentTouchAgent2(NetworkInstanceId otherAgentID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, Vector2 myVelocity) {
		
		GameObject go = NetworkServer.FindLocalObject(otherAgentID); 
		if (go != null) {

			Agent otherAgent = go.GetComponent<Agent> ();

			otherAgent.tr.position = otherAgentPos;

			Vector3 vectorToTarget = knockToPosition - new Vector2(otherAgent.tr.position.x, otherAgent.tr.position.y);
			vectorToTarget.Normalize();
			// Example: knockToPosition (1,1) with the target at (0,0) gives the direction (0.707,
			// 0.707). Atan2 of that is 45 degrees, which becomes a Z rotation of -45 once 90 is
			// subtracted.
			float rotation = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;

			Quaternion myAngle = Quaternion.Euler(0f, 0f, rotation - 90);

			agent.agentHitboxScript.HitAgent (otherAgent.agentColliderNormalGo, true);
			otherAgent.movement.KnockbackSpecificVelocity (myVelocity, knockBackStrength, agent);
		}

	}

	/// <summary>
	/// Takes the same steps as CmdAgentTouchAgent2: snap the target, compute the angle, apply the
	/// hit and the velocity knockback.
	/// </summary>
	[Command]
	public void CmdAgentTouchAgent3(NetworkInstanceId otherAgentID, Vector2 knockToPosition, int knockBackStrength, Vector2 otherAgentPos, float specificAngle, Vector2 myVelocity) {

		GameObject go = NetworkServer.FindLocalObject(otherAgentID); 
		if (go != null) {

			Agent otherAgent = go.GetComponent<Agent> ();

			otherAgent.tr.position = otherAgentPos;

			Vector3 vectorToTarget = knockToPosition - new Vector2(otherAgent.tr.position.x, otherAgent.tr.position.y);
			vectorToTarget.Normalize();
			float rotation = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;

			Quaternion myAngle = Quaternion.Euler(0f, 0f, rotation - 90);

			agent.agentHitboxScript.HitAgent (otherAgent.agentColliderNormalGo, true);
			otherAgent.movement.KnockbackSpecificVelocity (myVelocity, knockBackStrength, agent);
		}

	}

	/// <summary>
	/// Simple objects are sent by world position, not by net ID. The host broadcasts straight to
	/// the clients, while a client asks the server first.
	/// </summary>
	public void DestroyObjectSimple(ObjectReal myObjectReal) {
		if (gc.serverPlayer) {
			CallRpcDestroyObjectSimple (myObjectReal.tr.position, myObjectReal.destroyingDisappear);
		} else {
			CallCmdDestroyObjectSimple (myObjectReal.tr.position, myObjectReal.destroyingDisappear);
		}
	}

	/// <summary>
	/// Destroys every ObjectReal whose x,y matches objectPos, not only the first one. Matching uses
	/// Unity's Vector2 equality, which allows a tiny tolerance.
	/// </summary>
	[Command]
	public void CmdDestroyObjectSimple(Vector2 objectPos, bool destroyingDisappear) {
		for (int i = 0; i < gc.objectRealList.Count; i++) {
			if (new Vector2 (gc.objectRealList [i].tr.position.x, gc.objectRealList [i].tr.position.y) == objectPos) {
				// The disappear flag is only ever switched on here, never cleared. It is set
				// before DestroyMe so the destroy can read it.
				if (destroyingDisappear) {
					gc.objectRealList [i].destroyingDisappear = true;
				}
				gc.objectRealList [i].DestroyMe ();
			}
		}
	}

	/// <summary>
	/// Only remote clients act, because the host has already destroyed its copy. Objects already
	/// marked destroyed are skipped so DestroyMe does not run twice.
	/// </summary>
	[ClientRpc]
	public void RpcDestroyObjectSimple(Vector2 objectPos, bool destroyingDisappear) {
		if (!gc.serverPlayer) {
			for (int i = 0; i < gc.objectRealList.Count; i++) {
				if (new Vector2 (gc.objectRealList [i].tr.position.x, gc.objectRealList [i].tr.position.y) == objectPos && gc.objectRealList[i].destroyed == false) {
					// Marked as a simple-object destroy before DestroyMe runs, so the destroy path
					// can tell it came from this broadcast.
					gc.objectRealList [i].destroyedSimpleObject = true;
					if (destroyingDisappear) {
						gc.objectRealList [i].destroyingDisappear = true;
					}
					gc.objectRealList [i].DestroyMe ();
				}
			}
		}
	}

	/// <summary>
	/// Drops the hoisted object at this agent's position and clears the agent's hoisting state
	/// before destroying the object. The hoisting flags are reset only when the object is found.
	/// </summary>
	[Command]
	public void CmdDestroyHoistingObject(NetworkInstanceId myObjectID, bool doDisappear) {
		if (gc.serverPlayer) {
			GameObject go = ClientScene.FindLocalObject(myObjectID); 
			if (go != null) {
				ObjectReal othObjectReal = go.GetComponent<ObjectReal> ();
				Debug.Log ("CmdDestroyHoistingObject - " + othObjectReal);
				othObjectReal.tr.position = agent.tr.position;
				agent.hoistingObject = null;
				agent.isHoisting = false;
				if (doDisappear) {
					othObjectReal.destroyingDisappear = true;
				}
				othObjectReal.DestroyMe ();
			}
		}

	}

	/// <summary>
	/// Stops the shaking of a bush at objectPos on remote clients. Non-bush objects at that spot
	/// are ignored.
	/// </summary>
	[ClientRpc]
	public void RpcStopBushShaking(Vector2 objectPos) {
		if (!gc.serverPlayer) {
			for (int i = 0; i < gc.objectRealList.Count; i++) {
				if (new Vector2 (gc.objectRealList [i].tr.position.x, gc.objectRealList [i].tr.position.y) == objectPos && gc.objectRealList[i].destroyed == false) {
					Bush bush = gc.objectRealList [i].GetComponent<Bush> ();
					if (bush != null) {
						bush.TurnOffShake ();
					}
				}
			}
		}
	}


	/// <summary>
	/// Sends the jump the right way for each role. The host broadcasts it only for NPCs (isPlayer
	/// == 0) or its own local player. A client in clientBattle sends it through its own player's
	/// objectMult with this agent's net ID. Any other local client player sends CmdAgentJump. The
	/// clientBattle check comes first, so in a battle the stomping flag is never sent. Outside
	/// multiplayer nothing is sent.
	/// </summary>
	public void Jump(bool stomping) {
		if (gc.multiplayerMode) {
			if (gc.serverPlayer) {
                if (agent.isPlayer == 0 || agent.localPlayer) {
                    CallRpcAgentJump(stomping);
                }
			} else if (!gc.serverPlayer && agent.combat.clientBattle) {
				gc.playerAgent.objectMult.CallCmdAgentJumpBattle (agent.objectNetID);
			} else if (!gc.serverPlayer && agent.localPlayer) {
				CallCmdAgentJump (stomping);
			}
		}
	}

	/// <summary>
	/// stomping is set before Jump so the jump can read it.
	/// </summary>
	[Command]
	public void CmdAgentJump(bool stomping) {
		agent.stomping = stomping;
		agent.Jump ();
	}

	/// <summary>
	/// Makes any agent jump by net ID, always without setting stomping. Used for battles run from
	/// the client.
	/// </summary>
	[Command]
	public void CmdAgentJumpBattle(NetworkInstanceId myAgentID) {
		GameObject go = NetworkServer.FindLocalObject(myAgentID); 
		if (go != null) {
			go.GetComponent<Agent> ().Jump ();
		}
	}

	/// <summary>
	/// Skipped on the host and for the client's own player agent, since those jumped locally
	/// already.
	/// </summary>
	[ClientRpc]
	public void RpcAgentJump(bool stomping) {
		if (!gc.serverPlayer && agent != gc.playerAgent) {
			agent.stomping = stomping;
			agent.Jump ();
		}
	}

	/// <summary>
	/// Records on the server that this agent went underwater. It also flags a recent water landing
	/// when the agent was mid-jump.
	/// </summary>
	[Command]
	public void CmdGoUnderwater() {

		agent.underWater = true;
		if (agent.jumped) {
			agent.clientRecentlyLandedOnWater = true;
		}
	}

	/// <summary>
	/// Mirror of CmdGoUnderwater for landing on solid ground.
	/// </summary>
	[Command]
	public void CmdLandOnLand() {
		agent.underWater = false;
		if (agent.jumped) {
			agent.clientRecentlyLandedOnLand = true;
		}
	}


	/// <summary>
	/// Knockback strength comes from the sent velocity as magnitude times 20. For example, a
	/// velocity of (3,4) has magnitude 5, giving 100. myAngle and damageAmount appear only in the
	/// log.
	/// </summary>
	[Command]
	public void CmdKnockBack(NetworkInstanceId otherAgentNetID, Quaternion myAngle, int damageAmount, Vector2 myVelocity) {
		GameObject go = NetworkServer.FindLocalObject (otherAgentNetID);
		if (go != null) {
			Agent knockBackAgent = go.GetComponent<Agent> ();

			Debug.Log (agent + " - " + knockBackAgent + " - " + damageAmount + " - " + myAngle);
			knockBackAgent.movement.KnockbackSpecificVelocity (myVelocity, myVelocity.magnitude*20f, agent);
		}
	}

	/// <summary>
	/// Runs only on remote clients, and only when this agent's networkTransform is disabled.
	/// Strength is worked out from myVelocity the same way as in CmdKnockBack; the strength
	/// argument is only logged. The source agent may be null if its ID is unknown on this client.
	/// </summary>
	[ClientRpc]
	public void RpcKnockBack (Quaternion myAngle, float strength, bool offset, NetworkInstanceId otherAgentNetID, Vector2 myVelocity) {
		if (!gc.serverPlayer) {
			if (!agent.networkTransform.enabled) {
				GameObject go = ClientScene.FindLocalObject (otherAgentNetID);
				Agent knockBackAgent = null;
				if (go != null) {
					knockBackAgent = go.GetComponent<Agent> ();
				}

				Debug.Log ("RpcKnockBack: " + agent + " - " + knockBackAgent + " - " + strength + " - " + myAngle);
				agent.movement.KnockbackSpecificVelocity (myVelocity, myVelocity.magnitude*20f, knockBackAgent);
			}
		}

	}

	/// <summary>
	/// Remote clients repeat the light change for the chunk. The host changes its own lights
	/// directly.
	/// </summary>
	[ClientRpc]
	public void RpcTurnOffLights(int chunkID, bool onlyIndoors) {
		if (gc.serverPlayer == false) {
			gc.tileInfo.TurnOffLights (chunkID, onlyIndoors);
		}
	}

	/// <summary>
	/// Hands the target to this agent's interaction helper on the server. If the ID no longer
	/// resolves, the client is told the interaction failed, using the same ID.
	/// </summary>
	[Command]
	public void CmdInteract(NetworkInstanceId myNetID) {
		Debug.Log ("CmdInteract");
		Debug.Log (NetworkServer.FindLocalObject (myNetID));
		GameObject go = NetworkServer.FindLocalObject(myNetID); 
		if (go != null) {

			PlayfieldObject po = go.GetComponent<PlayfieldObject> ();

			agent.interactionHelper.ClientInteract (po);

		} else {
			CallRpcInteractFail (myNetID);
		}
	}

	/// <summary>
	/// Finds the target by overlap at the position. It tries an object tagged ObjectReal first,
	/// then falls back to a sprite tagged ObjectRealSprite and uses that sprite's owner.
	/// </summary>
	[Command]
	public void CmdInteractSimpleObject(Vector2 objectPos) {
		Debug.Log ("CmdInteractSimpleObject");
		

		GameObject go = gc.tileInfo.IsOverlapping (objectPos, "ObjectReal");

		if (go == null) {
			GameObject go2 = gc.tileInfo.IsOverlapping (objectPos, "ObjectRealSprite");

			if (go2 != null) {
				ObjectSprite os = go2.GetComponent<ObjectSprite> ();
				if (os != null) {
					go = os.playFieldObject.go;
				}
			}
		}

		if (go != null) {
			PlayfieldObject po = go.GetComponent<PlayfieldObject> ();

			agent.interactionHelper.ClientInteract (po);

		} else {
			// A simple object has no net ID to report, so the failure is sent with
			// NetworkInstanceId.Invalid.
			CallRpcInteractFail (NetworkInstanceId.Invalid);
		}
	}

	/// <summary>
	/// A far interaction only flags the object as being interacted with. It does not go through
	/// ClientInteract.
	/// </summary>
	[Command]
	public void CmdInteractFar(NetworkInstanceId myNetID) {
		GameObject go = NetworkServer.FindLocalObject(myNetID); 
		if (go != null) {
			PlayfieldObject po = go.GetComponent<PlayfieldObject> ();
			Debug.Log ("CmdInteractFar - " + po);

			po.someoneInteracting = true;
		} else {
			CallRpcInteractFail (myNetID);
		}
	}

	/// <summary>
	/// Packs everything the client's interaction UI needs into one of five RPCs: chest contents,
	/// the target's inventory, team sizes and a talk string. Arrays are sized by slot count but
	/// filled only up to InvItemList.Count. For example, with 6 slots and 2 items, indexes 2 to 5
	/// stay null, false or 0. Only the first entry of each item's contents is sent.
	/// </summary>
	public void InteractSuccess(PlayfieldObject myObject) {
		if (gc.multiplayerMode) {
			Debug.Log ("InteractSuccess " + myObject);

			bool hasChest = false;
			bool hasEquipment = false;
			string [] chestItems = null;
			string [] chestContents = null;
			bool[] chestStealable = null;
			bool[] chestQuestItem = null;
			string [] invItems = null;
			string [] invContents = null;
			bool[] invStealable= null;
			bool[] invQuestItem = null;
			int[] invCount = null;
			bool hasSimpleObject = false;
			int teamSize = 1;
			int otherTeamSize = 1;

            string talkString = "";

			if (myObject.playfieldObjectType == "ObjectReal") {
				ObjectReal chestReal = (ObjectReal)myObject;

				if (chestReal.simpleObject) {
					hasSimpleObject = true;
				}

				// A real chest sends its own inventory as the chest arrays. Its counts go into
				// invCount.
				if (chestReal.chestReal) {
					
					hasChest = true;

					chestItems = new string[chestReal.objectInvDatabase.chestInvSlots];
					chestContents = new string[chestReal.objectInvDatabase.chestInvSlots];
					chestStealable = new bool[chestReal.objectInvDatabase.chestInvSlots];
					chestQuestItem = new bool[chestReal.objectInvDatabase.chestInvSlots];
					invCount = new int[chestReal.objectInvDatabase.chestInvSlots];

					for (int i = 0; i < chestReal.objectInvDatabase.InvItemList.Count; i++) {
						chestItems [i] = chestReal.objectInvDatabase.InvItemList [i].invItemName;
						if (chestReal.objectInvDatabase.InvItemList [i].contents.Count > 0) {

							chestContents [i] = chestReal.objectInvDatabase.InvItemList [i].contents [0];
						}
						chestStealable [i] = chestReal.objectInvDatabase.InvItemList [i].stealable;
						chestQuestItem [i] = chestReal.objectInvDatabase.InvItemList [i].questItem;
						invCount [i] = chestReal.objectInvDatabase.InvItemList [i].invItemCount;
					}
				}
						
						

				// An object with a counterAgent attached exposes that agent's inventory, but only
				// when this agent has one of the three traits checked.
				if (chestReal.counterAgent != null) {
					if (agent.statusEffects.hasTrait ("ArtOfTheDeal") || agent.statusEffects.hasTrait ("Mugger") || agent.statusEffects.hasTrait ("Mugger2")) {
						hasEquipment = true;

						invItems = new string[myObject.counterAgent.agentInvDatabase.npcInvSlots];
						invContents = new string[myObject.counterAgent.agentInvDatabase.npcInvSlots];
						invStealable = new bool[myObject.counterAgent.agentInvDatabase.npcInvSlots];
						invQuestItem = new bool[myObject.counterAgent.agentInvDatabase.npcInvSlots];
						invCount = new int[myObject.counterAgent.agentInvDatabase.npcInvSlots];

						for (int i = 0; i < myObject.counterAgent.agentInvDatabase.InvItemList.Count; i++) {
							invItems [i] = myObject.counterAgent.agentInvDatabase.InvItemList [i].invItemName;
							if (myObject.counterAgent.agentInvDatabase.InvItemList [i].contents.Count > 0) {
								invContents [i] = myObject.counterAgent.agentInvDatabase.InvItemList [i].contents [0];
							}
							invStealable [i] = myObject.counterAgent.agentInvDatabase.InvItemList [i].stealable;
							invQuestItem [i] = myObject.counterAgent.agentInvDatabase.InvItemList [i].questItem;
							invCount [i] = myObject.counterAgent.agentInvDatabase.InvItemList [i].invItemCount;
						}
					}

					// A special inventory on the counterAgent replaces any chest arrays filled
					// above. invCount is shared by every block, so it ends up holding the counts
					// of the last block that filled it.
					if (myObject.counterAgent.specialInvDatabase != null && myObject.counterAgent.hasSpecialInvDatabase) {
						hasChest = true;
						chestItems = new string[chestReal.counterAgent.specialInvDatabase.npcInvSlots];
						chestContents = new string[chestReal.counterAgent.specialInvDatabase.npcInvSlots];
						chestStealable = new bool[chestReal.counterAgent.specialInvDatabase.npcInvSlots];
						chestQuestItem = new bool[chestReal.counterAgent.specialInvDatabase.npcInvSlots];
						invCount = new int[myObject.counterAgent.specialInvDatabase.npcInvSlots];

						for (int i = 0; i < chestReal.counterAgent.specialInvDatabase.InvItemList.Count; i++) {
							chestItems [i] = chestReal.counterAgent.specialInvDatabase.InvItemList [i].invItemName;
							if (chestReal.counterAgent.specialInvDatabase.InvItemList [i].contents.Count > 0) {

								chestContents [i] = chestReal.counterAgent.specialInvDatabase.InvItemList [i].contents [0];
							}
							chestStealable [i] = chestReal.counterAgent.specialInvDatabase.InvItemList [i].stealable;
							chestQuestItem [i] = chestReal.counterAgent.specialInvDatabase.InvItemList [i].questItem;
							invCount [i] = myObject.counterAgent.specialInvDatabase.InvItemList [i].invItemCount;
						}
					}
					// Team sizes are the counterAgent's and this agent's. Both are counted with
					// false passed to GetTeamSize.
					teamSize = chestReal.counterAgent.relationships.GetTeamSize (false);
					otherTeamSize = agent.relationships.GetTeamSize (false);
				}



			} else if (myObject.playfieldObjectType == "Agent") {

				Agent talkAgent = (Agent)myObject;

				if (agent.statusEffects.hasTrait ("ArtOfTheDeal") || agent.statusEffects.hasTrait ("Mugger") || agent.statusEffects.hasTrait ("Mugger2")) {
					// Only NPC targets expose their inventory. Players are never searched, even by
					// an agent with the traits.
					if (talkAgent.isPlayer == 0) {
						hasEquipment = true;

						invItems = new string[talkAgent.agentInvDatabase.npcInvSlots];
						invContents = new string[talkAgent.agentInvDatabase.npcInvSlots];
						invStealable = new bool[talkAgent.agentInvDatabase.npcInvSlots];
						invQuestItem = new bool[talkAgent.agentInvDatabase.npcInvSlots];
						invCount = new int[talkAgent.agentInvDatabase.npcInvSlots];

						for (int i = 0; i < talkAgent.agentInvDatabase.InvItemList.Count; i++) {
							invItems [i] = talkAgent.agentInvDatabase.InvItemList [i].invItemName;
							if (talkAgent.agentInvDatabase.InvItemList [i].contents.Count > 0) {
								invContents [i] = talkAgent.agentInvDatabase.InvItemList [i].contents [0];
							}
							invStealable [i] = talkAgent.agentInvDatabase.InvItemList [i].stealable;
							invQuestItem [i] = talkAgent.agentInvDatabase.InvItemList [i].questItem;
							invCount [i] = talkAgent.agentInvDatabase.InvItemList [i].invItemCount;
						}
					}
				}

				// Gives the special inventory as chest arrays, and overwrites invCount again if
				// the trait block above already filled it.
				if (talkAgent.specialInvDatabase != null && talkAgent.hasSpecialInvDatabase) {
					hasChest = true;

					chestItems = new string[talkAgent.specialInvDatabase.npcInvSlots];
					chestContents = new string[talkAgent.specialInvDatabase.npcInvSlots];
					chestStealable = new bool[talkAgent.specialInvDatabase.npcInvSlots];
					chestQuestItem = new bool[talkAgent.specialInvDatabase.npcInvSlots];
					invCount = new int[talkAgent.specialInvDatabase.npcInvSlots];

					for (int i = 0; i < talkAgent.specialInvDatabase.InvItemList.Count; i++) {
						chestItems [i] = talkAgent.specialInvDatabase.InvItemList [i].invItemName;
						if (talkAgent.specialInvDatabase.InvItemList [i].contents.Count > 0) {

							chestContents [i] = talkAgent.specialInvDatabase.InvItemList [i].contents [0];
						}
						chestStealable [i] = talkAgent.specialInvDatabase.InvItemList [i].stealable;
						chestQuestItem [i] = talkAgent.specialInvDatabase.InvItemList [i].questItem;
						invCount [i] = talkAgent.specialInvDatabase.InvItemList [i].invItemCount;
					}
				}

				teamSize = talkAgent.relationships.GetTeamSize (false);
				otherTeamSize = agent.relationships.GetTeamSize (false);

                // The target's extraVarString4 travels to the client as talkString.
                // RpcInteractSuccess writes it back onto the client's copy.
                talkString = talkAgent.extraVarString4;
			}

			// Order of priority: a simple object wins and ignores any chest or equipment data.
			// Then come chest plus equipment, chest alone, equipment alone, and finally a plain
			// success.
			if (hasSimpleObject) {
				agent.objectMult.CallRpcInteractSuccessSimpleObject (myObject.tr.position);
			} else if (hasChest && hasEquipment) {
				agent.objectMult.CallRpcInteractSuccessLoadItemsFromChestAndInventory (myObject.objectNetID, teamSize, otherTeamSize, chestItems, chestStealable, chestQuestItem, invItems, invStealable, invQuestItem, invCount, chestContents, invContents, talkString);
			} else if (hasChest) {
				agent.objectMult.CallRpcInteractSuccessLoadItemsFromChest (myObject.objectNetID, teamSize, otherTeamSize, chestItems, chestStealable, chestQuestItem, invCount, chestContents, invContents, talkString);
			} else if (hasEquipment) {
				agent.objectMult.CallRpcInteractSuccessLoadItemsFromInventory (myObject.objectNetID, teamSize, otherTeamSize, invItems, invStealable, invQuestItem, invCount, chestContents, invContents, talkString);
			} else {
				agent.objectMult.CallRpcInteractSuccess (myObject.objectNetID, teamSize, otherTeamSize, talkString);
			}
		}
	}
	/// <summary>
	/// Logs in every mode, but only sends the failure over the network in multiplayer.
	/// </summary>
	public void InteractFail(PlayfieldObject myObject) {
		Debug.Log ("InteractFAIL " + myObject);
		if (gc.multiplayerMode) {
			agent.objectMult.CallRpcInteractFail (myObject.objectNetID);
		}
	}

	/// <summary>
	/// Ends the interaction on the server's copy of the object. An unknown ID is ignored without
	/// any reply.
	/// </summary>
	[Command]
	public void CmdStopInteract(NetworkInstanceId myNetID) {
		GameObject go = NetworkServer.FindLocalObject(myNetID); 
		if (go != null) {

			PlayfieldObject po = go.GetComponent<PlayfieldObject> ();
			Debug.Log ("CmdStopInteract " + po);
			po.StopInteraction ();
		}
	}

	/// <summary>
	/// Uses the same two-step overlap lookup as CmdInteractSimpleObject. When nothing is found, no
	/// failure is sent back.
	/// </summary>
	[Command]
	public void CmdStopInteractSimpleObject(Vector2 objectPos) {
		

		GameObject go = gc.tileInfo.IsOverlapping (objectPos, "ObjectReal");

		if (go == null) {
			GameObject go2 = gc.tileInfo.IsOverlapping (objectPos, "ObjectRealSprite");

			if (go2 != null) {
				ObjectSprite os = go2.GetComponent<ObjectSprite> ();
				if (os != null) {
					go = os.playFieldObject.go;
				}
			}
		}

		if (go != null) {
			PlayfieldObject po = go.GetComponent<PlayfieldObject> ();
			Debug.Log ("CmdStopInteract " + po);
			po.StopInteraction ();
		}

	}

	/// <summary>
	/// Reaches every client, but only the local player's copy acts on it. The interaction is
	/// applied only if the target's sprite is still in TriggerList. If it has left, and the object
	/// has immediateInteractions, the server is asked to stop so it does not stay engaged. If the
	/// object is missing here, the pending interactionObject is cleared.
	/// </summary>
	[ClientRpc]
	public void RpcInteractSuccess(NetworkInstanceId myNetID, int teamSize, int otherTeamSize, string talkString) {
		if (agent.localPlayer) {
			GameObject go = ClientScene.FindLocalObject(myNetID); 
			if (go != null) {

				PlayfieldObject po = go.GetComponent<PlayfieldObject> ();

				Debug.Log ("RPCSUCCESS + " + po + " - " + agent);
				if (agent.interactionHelper.TriggerList.Contains (po.objectSprite.gameObject)) {
					agent.interactionHelper.clientInteracting = true;

					// Team sizes and the talk string are written onto the talking agent, or the
					// object's counterAgent, before Interact runs, so Interact sees the server's
					// values.
					if (po.playfieldObjectType == "Agent") {
						po.GetComponent<Agent> ().clientTeamSize = teamSize;
						po.GetComponent<Agent> ().clientOtherTeamSize = otherTeamSize;
                        po.GetComponent<Agent>().extraVarString4 = talkString;
					} else {
						if (po.counterAgent != null) {
							po.counterAgent.clientTeamSize = teamSize;
							po.counterAgent.clientOtherTeamSize = otherTeamSize;
                            po.counterAgent.extraVarString4 = talkString;
						}
					}

					po.Interact (agent);
					agent.interactionHelper.AfterInteract (po);
				} else {
					if (po.immediateInteractions) {
						CallCmdStopInteract (myNetID);
					}
				}
			} else {
				agent.interactionHelper.interactionObject = null;
			}
		}
	}

	/// <summary>
	/// Runs only for the local player on a remote client, and only while an interaction is in
	/// progress.
	/// </summary>
	[ClientRpc]
	public void RpcStopInteract() {
		if (agent.localPlayer) {
			if (!gc.serverPlayer) {
				if (agent.interactionHelper.interactionObject != null) {
					agent.interactionHelper.ExitRangeStopInteract ();
				}
			}
		}
	}

	/// <summary>
	/// Position-based form of RpcInteractSuccess. It carries no team data, and unlike the net-ID
	/// form it never asks the server to stop when out of range.
	/// </summary>
	[ClientRpc]
	public void RpcInteractSuccessSimpleObject(Vector2 objectPos) {
		if (agent.localPlayer) {
			

			GameObject go = gc.tileInfo.IsOverlapping (objectPos, "ObjectReal");

			if (go == null) {
				GameObject go2 = gc.tileInfo.IsOverlapping (objectPos, "ObjectRealSprite");

				if (go2 != null) {
					ObjectSprite os = go2.GetComponent<ObjectSprite> ();
					if (os != null) {
						go = os.playFieldObject.go;
					}
				}
			}

			if (go != null) {

				PlayfieldObject po = go.GetComponent<PlayfieldObject> ();

				Debug.Log ("RPCSUCCESS + " + po + " - " + agent);
				if (agent.interactionHelper.TriggerList.Contains (po.objectSprite.gameObject)) {
					agent.interactionHelper.clientInteracting = true;

					po.Interact (agent);
					agent.interactionHelper.AfterInteract (po);
				}
			} else {
				agent.interactionHelper.interactionObject = null;
			}
		}
	}

	/// <summary>
	/// The host broadcasts the change. A client sends the command only for its own player agent, so
	/// NPCs never send it from a client.
	/// </summary>
	public void BecomeHidden() {
		if (gc.multiplayerMode) {
			if (gc.serverPlayer) {
				CallRpcBecomeHidden ();
			}
			else if (agent == gc.playerAgent) {
                CallCmdBecomeHidden();
            }
		} 
	}

	/// <summary>
	/// Applies hiding on the server's copy of this agent, passing null as the argument.
	/// </summary>
	[Command]
	public void CmdBecomeHidden () {
		agent.statusEffects.BecomeHidden (null);
	}

}
