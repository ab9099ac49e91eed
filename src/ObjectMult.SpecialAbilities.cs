/*
 * Keeps special abilities, item use, follower orders, slave ownership and chest and shop stock in
 * step between the host and clients of a networked game. A client sends a Cmd method, the host
 * checks and applies the change on its own copy, and then it calls a ClientRpc or TargetRpc so
 * that other machines repeat the result. Most Rpc handlers return early when `gc.serverPlayer` is
 * true, because the host already applied the change in the Cmd step. Objects always travel as
 * NetworkInstanceId values, and each receiver looks them up locally and skips the action when the
 * object is absent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Runs on the host for the client that owns this object. It resolves the optional target and
	/// then handles the action by its name; an unknown name falls through the switch and does
	/// nothing. An invalid ID leaves the target null. A valid ID whose object cannot be found ends
	/// the call before any action runs.
	/// </summary>
	[Command(channel = 0)]
	public void CmdSpecialAbility(string myAction, NetworkInstanceId affectedObjectID)
	{
		PlayfieldObject affectedObject = null;
		if (affectedObjectID != NetworkInstanceId.Invalid)
		{
			GameObject affectedGameObject = ClientScene.FindLocalObject(affectedObjectID);
			if (affectedGameObject != null)
			{
				affectedObject = affectedGameObject.GetComponent<PlayfieldObject>();
			}
			else
			{
				return;
			}
		}
		// The "...Start" cases with a `transforming` or `possessing` guard ignore repeated
		// requests. The other cases that finish a change apply it here and then pass a case name
		// of RpcSpecialAbility to SpecialAbility.
		switch (myAction)
		{
			case "Bite":
			{
				Agent victimAgent = (Agent)affectedObject;
				// An agent that is already biting ignores a second request, and no stop message is
				// sent to clients.
				if (agent.bitingAgent != null)
				{
					return;
				}
				// A victim that is dead, being arrested or already being bitten is refused, and
				// RpcStopSpecialAbility tells the requesting client to undo its local bite state.
				if (victimAgent.dead || victimAgent.gettingArrestedByAgent != null || victimAgent.objectMult.gettingBitByAgent != null)
				{
					this.RpcStopSpecialAbility(myAction);
					return;
				}
				agent.statusEffects.StartBiting(victimAgent);
				agent.statusEffects.StartCoroutine(agent.statusEffects.Bite(victimAgent));
				return;
			}
			case "Cannibalize":
			{
				Agent victimAgent = (Agent)affectedObject;
				if (agent.bitingAgent != null)
				{
					return;
				}
				// Cannibalize only refuses victims that have disappeared; unlike Bite, it does not
				// check for arrests or other biters.
				if (victimAgent.disappeared)
				{
					this.RpcStopSpecialAbility(myAction);
					return;
				}
				agent.statusEffects.StartCannibalizing(victimAgent);
				agent.statusEffects.StartCoroutine(agent.statusEffects.Cannibalize(victimAgent));
				return;
			}
			case "Joke":
				if (!agent.statusEffects.makingJoke)
				{
					agent.statusEffects.StartCoroutine(agent.statusEffects.Joke());
				}
				return;
			case "Arrest":
			{
				Agent victimAgent = (Agent)affectedObject;
				// Arrest and Enslave share the `arrestingAgent` slot, so either one in progress
				// blocks the other.
				if (agent.arrestingAgent != null)
				{
					return;
				}
				if (victimAgent.arrested || victimAgent.gettingArrestedByAgent != null || victimAgent.objectMult.gettingBitByAgent != null)
				{
					this.RpcStopSpecialAbility(myAction);
					return;
				}
				agent.statusEffects.StartArrest(victimAgent);
				agent.statusEffects.StartCoroutine(agent.statusEffects.Arrest());
				return;
			}
			case "Enslave":
			{
				Agent victimAgent = (Agent)affectedObject;
				if (agent.arrestingAgent != null)
				{
					return;
				}
				// A victim with one or more slave owners cannot be enslaved again. A victim that
				// is being arrested or bitten is also refused.
				if (victimAgent.slaveOwners.Count != 0 || victimAgent.gettingArrestedByAgent != null || victimAgent.objectMult.gettingBitByAgent != null)
				{
					this.RpcStopSpecialAbility(myAction);
					return;
				}
				agent.statusEffects.StartEnslave(victimAgent);
				agent.statusEffects.StartCoroutine(agent.statusEffects.Enslave());
				return;
			}
			case "InvisibleLimited":
				if (!agent.invisible)
				{
					agent.statusEffects.StartInvisibleLimited();
				}
				return;
			case "Toss":
				if (agent.hoistingObject == null)
				{
					agent.statusEffects.Toss((ObjectReal)affectedObject);
				}
				return;
			case "WerewolfTransform":
				agent.statusEffects.WerewolfTransform();
				SpecialAbility("WerewolfTransform", null);
				return;
			case "WerewolfTransformStart":
				if (!agent.transforming)
				{
					agent.statusEffects.WerewolfTransformStart();
				}
				return;
			// Both the Start and the finished form of a transform-back pass the same follow-up
			// name ("WerewolfTransformBack" or "...Dead"). The boolean argument marks the variant
			// for a dead agent.
			case "WerewolfTransformBackStart":
				agent.statusEffects.WerewolfTransformBackStart(false);
				SpecialAbility("WerewolfTransformBack", null);
				return;
			case "WerewolfTransformBackStartDead":
				agent.statusEffects.WerewolfTransformBackStart(true);
				SpecialAbility("WerewolfTransformBackDead", null);
				return;
			case "WerewolfTransformBack":
				agent.statusEffects.WerewolfTransformBack(false);
				SpecialAbility("WerewolfTransformBack", null);
				return;
			case "WerewolfTransformBackDead":
				agent.statusEffects.WerewolfTransformBack(true);
				SpecialAbility("WerewolfTransformBackDead", null);
				return;
			case "MechTransform":
			{
				Agent factBuilderAgent = (Agent)affectedObject;
				agent.statusEffects.MechTransform(factBuilderAgent);
				SpecialAbility("MechTransform", null);
				return;
			}
			case "MechTransformStart":
			{
				Agent targetAgent = (Agent)affectedObject;
				if (!agent.transforming)
				{
					agent.statusEffects.MechTransformStart(targetAgent);
				}
				return;
			}
			case "MechTransformBackStart":
				agent.statusEffects.MechTransformBackStart(false);
				SpecialAbility("MechTransformBack", null);
				return;
			case "MechTransformBackStartDead":
				agent.statusEffects.MechTransformBackStart(true);
				SpecialAbility("MechTransformBackDead", null);
				return;
			// Sets `finishedLevelImmediate` before the mech transform-back begins; otherwise this
			// is the same as MechTransformBackStart.
			case "MechTransformBackStartExit":
				agent.finishedLevelImmediate = true;
				agent.statusEffects.MechTransformBackStart(false);
				SpecialAbility("MechTransformBack", null);
				return;
			case "MechTransformBack":
				agent.statusEffects.MechTransformBack(false);
				SpecialAbility("MechTransformBack", null);
				return;
			case "MechTransformBackDead":
				agent.statusEffects.MechTransformBack(true);
				SpecialAbility("MechTransformBackDead", null);
				return;
			case "PossessStart":
			{
				Agent targetAgent = (Agent)affectedObject;
				if (!agent.possessing)
				{
					agent.statusEffects.PossessStart(targetAgent);
				}
				return;
			}
			// The Depossess cases pass the original target on to SpecialAbility, while the
			// transform cases pass null.
			case "DepossessStart":
				agent.statusEffects.DepossessStart(null, false);
				SpecialAbility("Depossess", affectedObject);
				return;
			case "DepossessStartDead":
				agent.statusEffects.DepossessStart(null, true);
				SpecialAbility("DepossessDead", affectedObject);
				return;
			case "DepossessDead":
				agent.statusEffects.Depossess(null, true);
				SpecialAbility("DepossessDead", affectedObject);
				return;
			case "ZombieSwitchStart":
			{
				Agent targetAgent = (Agent)affectedObject;
				agent.statusEffects.ZombieSwitchStart(targetAgent);
				return;
			}
			case "SupercopTransform":
				agent.statusEffects.SupercopTransform();
				SpecialAbility("SupercopTransform", null);
				return;
			case "SupercopTransformStart":
				if (!agent.transforming)
				{
					agent.statusEffects.SupercopTransformStart();
				}
				return;
		}
	}

	/// <summary>
	/// Runs on every client, but only the non-host machine that controls this agent acts on it.
	/// Bite clears the biting agent. Arrest and Enslave start ServerSaysStopOperating and then
	/// clear the arresting agent. Any other action name, Cannibalize included, does nothing here.
	/// </summary>
	[ClientRpc(channel = 0)]
	public void RpcStopSpecialAbility(string myAction)
	{
		if (!gc.serverPlayer && agent.localPlayer)
		{
			if (myAction == "Bite")
			{
				agent.SetBitingAgent(null);
				return;
			}
			if (myAction == "Arrest" || myAction == "Enslave")
			{
				agent.StartCoroutine(agent.ServerSaysStopOperating());
				agent.SetArrestingAgent(null);
			}
		}
	}

	/// <summary>
	/// Runs the client-side half of an ability that the host already applied, so the host skips it.
	/// `extraString` is only read in the fallback for Possess.
	/// </summary>
	[ClientRpc(channel = 0)]
	public void RpcSpecialAbility(string myAction, NetworkInstanceId affectedObjectID, string extraString)
	{
		if (!gc.serverPlayer)
		{
			PlayfieldObject playfieldObject = null;
			if (affectedObjectID != NetworkInstanceId.Invalid)
			{
				GameObject gameObject = ClientScene.FindLocalObject(affectedObjectID);
				if (gameObject != null)
				{
					playfieldObject = gameObject.GetComponent<PlayfieldObject>();
				}
				else
				{
					// When the target cannot be found on this client, only Possess has a fallback,
					// PossessClientLight with `extraString`; every other action is dropped.
					if (myAction == "Possess")
					{
						agent.statusEffects.PossessClientLight(extraString);
					}
					return;
				}
			}
			switch (myAction)
			{
				// The Start cases skip the machine whose local player owns this agent and apply
				// the state on every other client.
				case "StartBiting":
					if (!agent.localPlayer)
					{
						agent.statusEffects.StartBiting((Agent)playfieldObject);
					}
					return;
				case "StopBiting":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.StopBiting((Agent)playfieldObject);
					}
					return;
				case "StopCannibalizing":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.StopCannibalizing((Agent)playfieldObject, true);
					}
					return;
				case "StopCannibalizingNoGibs":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.StopCannibalizing((Agent)playfieldObject, false);
					}
					return;
				case "StartArrest":
					if (!agent.localPlayer)
					{
						agent.statusEffects.StartArrest((Agent)playfieldObject);
					}
					return;
				case "StartEnslave":
					if (!agent.localPlayer)
					{
						agent.statusEffects.StartEnslave((Agent)playfieldObject);
					}
					return;
				case "CantGoInvisible":
					agent.statusEffects.CantGoInvisible();
					return;
				case "CanGoInvisible":
					agent.statusEffects.CanGoInvisible();
					return;
				case "Toss":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.Toss((ObjectReal)playfieldObject);
					}
					return;
				case "WerewolfTransform":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.WerewolfTransform();
					}
					return;
				case "WerewolfTransformBack":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.WerewolfTransformBack(false);
					}
					return;
				case "WerewolfTransformBackDead":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.WerewolfTransformBack(true);
					}
					return;
				case "MechTransform":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.MechTransform((Agent)playfieldObject);
					}
					return;
				case "MechTransformBack":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.MechTransformBack(false);
					}
					return;
				case "MechTransformBackDead":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.MechTransformBack(true);
					}
					return;
				case "Possess":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.Possess((Agent)playfieldObject);
					}
					return;
				case "Depossess":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.Depossess(null, false);
					}
					return;
				case "DepossessDead":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.Depossess(null, true);
					}
					return;
				case "CantPossess":
					if (agent.localPlayer)
					{
						agent.statusEffects.CantPossess();
					}
					return;
				// Bloodlust passes 10 and Bloodlust2 passes 15 to ActivateBloodlust, and only on
				// the controlling player's machine.
				case "Bloodlust":
					if (agent.localPlayer)
					{
						agent.statusEffects.ActivateBloodlust(10);
					}
					return;
				case "Bloodlust2":
					if (agent.localPlayer)
					{
						agent.statusEffects.ActivateBloodlust(15);
					}
					return;
				case "ZombieSwitch":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.ZombieSwitch((Agent)playfieldObject);
					}
					return;
				case "SupercopTransform":
					if (!gc.serverPlayer)
					{
						agent.statusEffects.SupercopTransform();
					}
					return;
			}
		}
	}

	/// <summary>
	/// Looks up the target agent on the host and calls EnslaveAnnoy with this object's agent as the
	/// caller and the first argument. An ID that is missing or not an Agent is ignored.
	/// </summary>
	[Command(channel = 0)]
	public void CmdEnslaveAnnoy(NetworkInstanceId agentNetID, bool legallyEnslaving)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentNetID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			if (component != null)
			{
				agent.EnslaveAnnoy(agent, component, legallyEnslaving);
			}
		}
	}

	/// <summary>
	/// Finds the item to use on the host, first by network ID and then by name.
	/// </summary>
	[Command(channel = 0)]
	public void CmdClientUseItem(int itemNetID, string itemName)
	{
		InvItem invItem = null;
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
		{
			if (agent.inventory.InvItemList[i].itemNetID == itemNetID)
			{
				// If the network ID matches but the name does not, the search stops and the name
				// lookup below takes over. For example, if an entry has the same ID but another
				// name, FindItem(itemName) is used instead.
				if (!(agent.inventory.InvItemList[i].invItemName == itemName))
				{
					break;
				}
				invItem = agent.inventory.InvItemList[i];
				break;
			}
		}
		if (invItem == null)
		{
			invItem = agent.inventory.FindItem(itemName);
		}
		// When neither lookup finds the item, the request is dropped without any reply to the
		// client.
		if (invItem == null)
		{
			return;
		}
		invItem.itemFunctions.UseItem(invItem, agent);
	}

	[Command(channel = 0)]
	public void CmdGiveFollowersHealth(int healthNum)
	{
		// Goes through the item functions of the agent's fist item, with `healthNum` passed on
		// unchanged.
		agent.inventory.fist.itemFunctions.GiveFollowersHealth(agent, healthNum);
	}

	/// <summary>
	/// On clients only, "KillProfiterAmmo" and "KillProfiterHealth" activate their status effects;
	/// any other name is ignored.
	/// </summary>
	[ClientRpc(channel = 0)]
	public void RpcItemFunction(string myItemName)
	{
		if (!gc.serverPlayer)
		{
			if (!(myItemName == "KillProfiterAmmo"))
			{
				if (myItemName == "KillProfiterHealth")
				{
					agent.statusEffects.ActivateKillProfiterHealth();
				}
			}
			else
			{
				agent.statusEffects.ActivateKillProfiterAmmo();
			}
		}
	}

	/// <summary>
	/// Orders the agent named by `agentID` to act on behalf of this object's agent. "GoHere" and
	/// "StandGuard" both go to GoHere. "Ruckus" goes to CauseRuckus. Any other job type is only
	/// logged.
	/// </summary>
	[Command(channel = 0)]
	public void CmdAgentGoHere(NetworkInstanceId agentID, Vector2 goPos, string jobType)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			Debug.Log(string.Concat(new object[]
			{
				"CmdAgentGoHere - ",
				agent,
				" - ",
				component,
				" - ",
				goPos,
				" - ",
				jobType
			}));
			if (jobType == "GoHere" || jobType == "StandGuard")
			{
				component.agentInteractions.GoHere(component, agent, goPos);
				return;
			}
			if (jobType == "Ruckus")
			{
				component.agentInteractions.CauseRuckus(component, agent, goPos);
			}
		}
	}

	[Command(channel = 0)]
	public void CmdAgentAttack(NetworkInstanceId agentID, NetworkInstanceId enemyID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			// The enemy lookup result is used without a null check, unlike the agent lookup above
			// it.
			PlayfieldObject playfieldObject = NetworkServer.FindLocalObject(enemyID).GetComponent<PlayfieldObject>();
			// A plain object has to have its objectAgent spawned before Attack is called with it
			// as the target.
			if (playfieldObject.playfieldObjectType == "ObjectReal")
			{
				ObjectReal objectReal = (ObjectReal)playfieldObject;
				if (objectReal.objectAgent == null)
				{
					objectReal.SpawnObjectAgent();
				}
			}
			Debug.Log(string.Concat(new object[]
			{
				"CmdAgentAttack - ",
				agent,
				" - ",
				component,
				" - ",
				playfieldObject
			}));
			component.agentInteractions.Attack(component, agent, playfieldObject, false);
		}
	}

	/// <summary>
	/// Sent to one connection only. The host ignores it because it already holds the links.
	/// </summary>
	[TargetRpc(channel = 0)]
	public void TargetRetrieveAllSlaveOwners(NetworkConnection targetConnection, NetworkInstanceId myAgentID, NetworkInstanceId[] slaveOwnerArray)
	{
		if (gc.serverPlayer)
		{
			return;
		}
		base.StartCoroutine(this.WaitForSlaveToSpawn(myAgentID, slaveOwnerArray));
	}

	/// <summary>
	/// Polls every 0.1 seconds until the enslaved agent exists on this client. The do-while always
	/// waits at least one interval, even when the agent is already there. Then it starts one waiter
	/// for each owner so that owners can arrive in any order.
	/// </summary>
	private IEnumerator WaitForSlaveToSpawn(NetworkInstanceId myAgentID, NetworkInstanceId[] slaveOwnerArray)
	{
		Agent myAgent = null;
		do
		{
			GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
			if (gameObject != null)
			{
				myAgent = gameObject.GetComponent<Agent>();
			}
			yield return new WaitForSeconds(0.1f);
		}
		while (myAgent == null);
		for (int i = 0; i < slaveOwnerArray.Length; i++)
		{
			base.StartCoroutine(this.WaitForSlaveOwnerToSpawn(myAgent, slaveOwnerArray[i]));
		}
		yield break;
	}

	/// <summary>
	/// Waits in the same way for one owner and then adds the link on both sides. Because polling
	/// continues as long as the owner is absent, the link is delayed rather than lost.
	/// </summary>
	private IEnumerator WaitForSlaveOwnerToSpawn(Agent myAgent, NetworkInstanceId mySlaveOwnerID)
	{
		Agent mySlaveOwner = null;
		do
		{
			GameObject gameObject = ClientScene.FindLocalObject(mySlaveOwnerID);
			if (gameObject != null)
			{
				mySlaveOwner = gameObject.GetComponent<Agent>();
			}
			yield return new WaitForSeconds(0.1f);
		}
		while (mySlaveOwner == null);
		myAgent.slaveOwners.Add(mySlaveOwner);
		mySlaveOwner.slavesOwned.Add(myAgent);
		yield break;
	}

	/// <summary>
	/// Only the multiplayer host broadcasts this. It turns the owner list into network IDs; for
	/// example, two owners produce an array of two IDs in list order.
	/// </summary>
	public void ChangeSlaveOwners(Agent myAgent)
	{
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			NetworkInstanceId[] array = new NetworkInstanceId[myAgent.slaveOwners.Count];
			for (int i = 0; i < myAgent.slaveOwners.Count; i++)
			{
				array[i] = myAgent.slaveOwners[i].objectNetID;
			}
			this.RpcChangeSlaveOwners(myAgent.objectNetID, array);
		}
	}

	[ClientRpc(channel = 0)]
	public void RpcChangeSlaveOwners(NetworkInstanceId myAgentID, NetworkInstanceId[] slaveOwnerArray)
	{
		if (!gc.serverPlayer)
		{
			// This local `agent` is the looked-up enslaved agent and hides the component's own
			// `agent` field for the rest of the method.
			Agent agent = null;
			GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
			if (gameObject != null)
			{
				agent = gameObject.GetComponent<Agent>();
			}
			if (agent != null)
			{
				// Clears the client's owner list and then rebuilds it from the host's list. Owners
				// that are not yet spawned on this client are skipped, unlike in the waiting path
				// above.
				agent.ClearSlaveOwners();
				for (int i = 0; i < slaveOwnerArray.Length; i++)
				{
					gameObject = ClientScene.FindLocalObject(slaveOwnerArray[i]);
					if (gameObject != null)
					{
						agent.slaveOwners.Add(gameObject.GetComponent<Agent>());
						gameObject.GetComponent<Agent>().slavesOwned.Add(agent);
					}
				}
			}
		}
	}

	/// <summary>
	/// Does nothing outside multiplayer. A client sends the command. The host broadcasts only when
	/// the chest is already empty, so clients learn of the emptied chest.
	/// </summary>
	public void TakeItemFromChest(ObjectReal myChest, string itemName)
	{
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				if (myChest.objectInvDatabase.isEmpty())
				{
					this.RpcTakeItemFromChest(myChest.objectNetID, itemName);
				}
			}
			else
			{
				this.CmdTakeItemFromChest(myChest.objectNetID, itemName);
			}
		}
	}

	[Command(channel = 0)]
	public void CmdTakeItemFromChest(NetworkInstanceId chestID, string itemName)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(chestID);
		if (gameObject != null)
		{
			ObjectReal component = gameObject.GetComponent<ObjectReal>();
			if (component != null)
			{
				// Removes the named item on the host. Clients are only told once the chest becomes
				// empty, and at that point it is also made non-interactable.
				component.objectInvDatabase.DestroyItem(component.objectInvDatabase.FindItem(itemName));
				if (component.objectInvDatabase.isEmpty())
				{
					component.MakeChestNonInteractable();
					this.RpcTakeItemFromChest(chestID, itemName);
				}
			}
		}
	}

	[ClientRpc(channel = 0)]
	public void RpcTakeItemFromChest(NetworkInstanceId chestID, string itemName)
	{
		// The host and the machine whose local player owns this object are both skipped. Each
		// other client removes the item if it still has one and locks the chest once it is empty.
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(chestID);
			if (gameObject != null)
			{
				ObjectReal component = gameObject.GetComponent<ObjectReal>();
				if (component != null)
				{
					InvItem invItem = component.objectInvDatabase.FindItem(itemName);
					if (invItem != null)
					{
						component.objectInvDatabase.DestroyItem(invItem);
					}
					if (component.objectInvDatabase.isEmpty())
					{
						component.MakeChestNonInteractable();
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs on clients only. It locks the chest on each non-host machine that can find it and
	/// ignores IDs it cannot resolve.
	/// </summary>
	[ClientRpc(channel = 0)]
	public void RpcMakeChestNonInteractable(NetworkInstanceId chestID)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(chestID);
			if (gameObject != null)
			{
				ObjectReal component = gameObject.GetComponent<ObjectReal>();
				if (component != null)
				{
					component.MakeChestNonInteractable();
				}
			}
		}
	}

	/// <summary>
	/// Does nothing outside multiplayer. A client asks the host through the command. The host,
	/// which has already changed its own stock, broadcasts right away.
	/// </summary>
	public void TakeItemFromShop(Agent myAgent, string itemName, bool specialDatabase)
	{
		if (gc.multiplayerMode)
		{
			if (!gc.serverPlayer)
			{
				this.CmdTakeItemFromShop(myAgent.objectNetID, itemName, specialDatabase);
				return;
			}
			this.RpcTakeItemFromShop(myAgent.objectNetID, itemName, specialDatabase);
		}
	}

	[Command(channel = 0)]
	public void CmdTakeItemFromShop(NetworkInstanceId agentID, string itemName, bool specialDatabase)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		if (gameObject != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			// `specialDatabase` chooses which stock loses the item: the special database or the
			// ordinary inventory.
			if (specialDatabase)
			{
				component.specialInvDatabase.DestroyItem(component.specialInvDatabase.FindItem(itemName));
			}
			else
			{
				component.inventory.DestroyItem(component.inventory.FindItem(itemName));
			}
			this.RpcTakeItemFromShop(agentID, itemName, specialDatabase);
		}
	}

	/// <summary>
	/// Runs on clients other than the host and the local player's own machine. Each null check only
	/// skips the removal, and a missing database or agent is logged as an error.
	/// </summary>
	[ClientRpc(channel = 0)]
	public void RpcTakeItemFromShop(NetworkInstanceId agentID, string itemName, bool specialDatabase)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(agentID);
			if (gameObject != null)
			{
				Agent component = gameObject.GetComponent<Agent>();
				if (component != null)
				{
					if (specialDatabase)
					{
						if (component.specialInvDatabase != null)
						{
							InvItem invItem = component.specialInvDatabase.FindItem(itemName);
							if (invItem != null)
							{
								component.specialInvDatabase.DestroyItem(invItem);
							}
						}
						else
						{
							Debug.LogError("RpcTakeItemFromShop: Couldn't find SpecialInvDatabase");
						}
					}
					else
					{
						InvItem invItem2 = component.inventory.FindItem(itemName);
						if (invItem2 != null)
						{
							component.inventory.DestroyItem(invItem2);
						}
					}
				}
				else
				{
					Debug.LogError("RpcTakeItemFromShop: Couldn't find Agent");
				}
			}
		}
	}
}
