/*
 * Relays hiding, item loading, interactions, operating state, object actions and special abilities
 * between a host and its clients through Unity Networking commands (client to server) and client
 * RPCs (server to every client). Each handler acts on the agent bound to this component, finds
 * other objects by NetworkInstanceId, and silently does nothing when a lookup fails. The
 * ObjectAction overloads fill absent arguments with fixed markers ("" for no string, -999f for no
 * float, NetworkInstanceId.Invalid for no extra object). The last overload then picks the most
 * specific Rpc (on the host) or Cmd (on a client) that carries the arguments actually present. The
 * interaction RPCs rebuild a container's item list on the local client from parallel arrays before
 * running the interaction there.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Runs on every client, but the host and the client that owns this agent both skip it, so only
	/// other players' copies of the agent are hidden.
	/// </summary>
	[ClientRpc]
	public void RpcBecomeHidden()
	{
		if (!gc.serverPlayer && agent != gc.playerAgent)
		{
			agent.statusEffects.BecomeHidden(null);
		}
	}

	/// <summary>
	/// Only a non-host client controlling its own agent asks the server to reveal it; on the host
	/// or in single player this call does nothing.
	/// </summary>
	public void BecomeNotHidden()
	{
		if (gc.multiplayerMode && !gc.serverPlayer && agent == gc.playerAgent)
		{
			CallCmdBecomeNotHidden();
		}
	}

	/// <summary>
	/// Runs on the server, which clears the hidden status on its own copy of the agent.
	/// </summary>
	[Command]
	public void CmdBecomeNotHidden()
	{
		agent.statusEffects.BecomeNotHidden();
	}

	/// <summary>
	/// Rebuilds an inventory from parallel arrays indexed by slot. Every existing slot is first
	/// replaced by a fresh InvItem, so slots not filled below end up empty, while the list keeps
	/// its length. stealableArray, questItemArray and contentsArray must be at least as long as
	/// itemArray, and InvItemList must have at least itemArray.Length slots, because each is
	/// indexed by the same num.
	/// </summary>
	public void LoadItems(InvDatabase myInvDatabase, string[] itemArray, bool[] stealableArray, bool[] questItemArray, int[] invItemCountArray, string[] contentsArray)
	{
		int num = 0;
		while (num < myInvDatabase.InvItemList.Count)
		{
			myInvDatabase.InvItemList[num] = new InvItem();
			num++;
		}
		num = 0;
		while (num < itemArray.Length)
		{
			// Null or empty names leave the slot as the blank item set by the reset loop.
			if (itemArray[num] != "" && itemArray[num] != null)
			{
				InvItem invItem = new InvItem();
				invItem.invItemName = itemArray[num];
				invItem.stealable = stealableArray[num];
				invItem.questItem = questItemArray[num];
				if (contentsArray[num] != "" && contentsArray[num] != null)
				{
					invItem.contents.Add(contentsArray[num]);
				}
				// Owner and starting chunk come from the object the database belongs to, with the
				// object taking precedence over the agent; if neither is set the item keeps its
				// defaults.
				if (myInvDatabase.objectReal != null)
				{
					invItem.startingChunk = myInvDatabase.objectReal.startingChunk;
					invItem.ownerID = myInvDatabase.objectReal.owner;
				}
				else if (myInvDatabase.agent != null)
				{
					invItem.startingChunk = myInvDatabase.agent.startingChunk;
					invItem.ownerID = myInvDatabase.agent.ownerID;
				}
				// The count is assigned after SetupDetails, so the count chosen below is the one
				// the item keeps, and the fallback reads initCount after SetupDetails has run.
				invItem.SetupDetails(true);
				if (invItemCountArray != null)
				{
					// A short or missing count array falls back per slot: with three items and
					// counts {5, 2}, slots 0 and 1 get 5 and 2 and slot 2 gets initCount.
					if (invItemCountArray.Length > num)
					{
						invItem.invItemCount = invItemCountArray[num];
					}
					else
					{
						invItem.invItemCount = invItem.initCount;
					}
				}
				else
				{
					invItem.invItemCount = invItem.initCount;
				}
				myInvDatabase.InvItemList[num] = invItem;
			}
			num++;
		}
	}

	/// <summary>
	/// Sent to every client, but only the client whose local player is this agent loads the items;
	/// the others just clear their pending interaction object.
	/// </summary>
	[ClientRpc]
	public void RpcInteractSuccessLoadItemsFromChest(NetworkInstanceId myNetID, int teamSize, int otherTeamSize, string[] itemArray, bool[] stealableArray, bool[] questItemArray, int[] invItemCountArray, string[] contentsArray, string[] invContentsArray, string talkString)
	{
		if (!agent.localPlayer)
		{
			agent.interactionHelper.interactionObject = null;
			return;
		}
		GameObject gameObject = ClientScene.FindLocalObject(myNetID);
		if (gameObject != null)
		{
			PlayfieldObject playfieldObject = gameObject.GetComponent<PlayfieldObject>();
			InvDatabase invDatabase = null;
			if (playfieldObject.playfieldObjectType == "ObjectReal")
			{
				// For an object with a counterAgent, the items belong to that agent's special
				// inventory rather than to the object's own inventory.
				invDatabase = ((!(playfieldObject.counterAgent != null)) ? playfieldObject.objectInvDatabase : playfieldObject.counterAgent.specialInvDatabase);
			}
			else if (playfieldObject.playfieldObjectType == "Agent")
			{
				invDatabase = playfieldObject.specialInvDatabase;
			}
			Debug.Log(playfieldObject + " - " + playfieldObject.specialInvDatabase);
			// Items load and the interaction proceeds only while the target's sprite is still in
			// the agent's trigger list; otherwise nothing further happens and interactionObject is
			// left as it was.
			if (agent.interactionHelper.TriggerList.Contains(playfieldObject.objectSprite.gameObject))
			{
				LoadItems(invDatabase, itemArray, stealableArray, questItemArray, invItemCountArray, contentsArray);
				agent.interactionHelper.clientInteracting = true;
				// Team sizes and the talk string are copied onto whichever agent answers (the
				// target itself, or the object's counterAgent) before Interact runs, so the
				// interaction reads the server's values.
				if (playfieldObject.playfieldObjectType == "Agent")
				{
					playfieldObject.GetComponent<Agent>().clientTeamSize = teamSize;
					playfieldObject.GetComponent<Agent>().clientOtherTeamSize = otherTeamSize;
					playfieldObject.GetComponent<Agent>().extraVarString4 = talkString;
				}
				else if (playfieldObject.counterAgent != null)
				{
					playfieldObject.counterAgent.clientTeamSize = teamSize;
					playfieldObject.counterAgent.clientOtherTeamSize = otherTeamSize;
					playfieldObject.counterAgent.extraVarString4 = talkString;
				}
				// Interact runs before AfterInteract, matching the order used by every interaction
				// RPC here.
				playfieldObject.Interact(agent);
				agent.interactionHelper.AfterInteract(playfieldObject);
			}
		}
	}

	/// <summary>
	/// Same flow as the chest variant, but fills the regular agent inventory (agentInvDatabase) and
	/// takes item contents from invContentsArray.
	/// </summary>
	[ClientRpc]
	public void RpcInteractSuccessLoadItemsFromInventory(NetworkInstanceId myNetID, int teamSize, int otherTeamSize, string[] itemArray, bool[] stealableArray, bool[] questItemArray, int[] invItemCountArray, string[] contentsArray, string[] invContentsArray, string talkString)
	{
		if (!agent.localPlayer)
		{
			agent.interactionHelper.interactionObject = null;
			return;
		}
		GameObject gameObject = ClientScene.FindLocalObject(myNetID);
		if (gameObject != null)
		{
			PlayfieldObject playfieldObject = gameObject.GetComponent<PlayfieldObject>();
			InvDatabase invDatabase = null;
			if (playfieldObject.playfieldObjectType == "ObjectReal")
			{
				invDatabase = ((!(playfieldObject.counterAgent != null)) ? playfieldObject.objectInvDatabase : playfieldObject.counterAgent.agentInvDatabase);
			}
			else if (playfieldObject.playfieldObjectType == "Agent")
			{
				invDatabase = playfieldObject.agentInvDatabase;
			}
			if (agent.interactionHelper.TriggerList.Contains(playfieldObject.objectSprite.gameObject))
			{
				LoadItems(invDatabase, itemArray, stealableArray, questItemArray, invItemCountArray, invContentsArray);
				agent.interactionHelper.clientInteracting = true;
				if (playfieldObject.playfieldObjectType == "Agent")
				{
					playfieldObject.GetComponent<Agent>().clientTeamSize = teamSize;
					playfieldObject.GetComponent<Agent>().clientOtherTeamSize = otherTeamSize;
					playfieldObject.GetComponent<Agent>().extraVarString4 = talkString;
				}
				else if (playfieldObject.counterAgent != null)
				{
					playfieldObject.counterAgent.clientTeamSize = teamSize;
					playfieldObject.counterAgent.clientOtherTeamSize = otherTeamSize;
					playfieldObject.counterAgent.extraVarString4 = talkString;
				}
				playfieldObject.Interact(agent);
				agent.interactionHelper.AfterInteract(playfieldObject);
			}
		}
	}

	/// <summary>
	/// Loads two inventories in one message: the regular inventory from the inv* arrays, then the
	/// special inventory from the other arrays.
	/// </summary>
	[ClientRpc]
	public void RpcInteractSuccessLoadItemsFromChestAndInventory(NetworkInstanceId myNetID, int teamSize, int otherTeamSize, string[] itemArray, bool[] stealableArray, bool[] questItemArray, string[] invItemArray, bool[] invStealableArray, bool[] invQuestItemArray, int[] invItemCountArray, string[] contentsArray, string[] invContentsArray, string talkString)
	{
		if (!agent.localPlayer)
		{
			agent.interactionHelper.interactionObject = null;
			return;
		}
		GameObject gameObject = ClientScene.FindLocalObject(myNetID);
		if (gameObject != null)
		{
			PlayfieldObject playfieldObject = gameObject.GetComponent<PlayfieldObject>();
			InvDatabase invDatabase = null;
			if (playfieldObject.playfieldObjectType == "ObjectReal")
			{
				invDatabase = ((!(playfieldObject.counterAgent != null)) ? playfieldObject.objectInvDatabase : playfieldObject.counterAgent.agentInvDatabase);
			}
			else if (playfieldObject.playfieldObjectType == "Agent")
			{
				invDatabase = playfieldObject.agentInvDatabase;
			}
			// The regular inventory loads before the trigger-list check, so it is refreshed even
			// when the interaction itself does not go ahead.
			LoadItems(invDatabase, invItemArray, invStealableArray, invQuestItemArray, invItemCountArray, invContentsArray);
			invDatabase = null;
			// For an ObjectReal without a counterAgent both loads target objectInvDatabase, so the
			// second load, which starts by blanking every slot, replaces the first.
			if (playfieldObject.playfieldObjectType == "ObjectReal")
			{
				invDatabase = ((!(playfieldObject.counterAgent != null)) ? playfieldObject.objectInvDatabase : playfieldObject.counterAgent.specialInvDatabase);
			}
			else if (playfieldObject.playfieldObjectType == "Agent")
			{
				invDatabase = playfieldObject.specialInvDatabase;
			}
			if (agent.interactionHelper.TriggerList.Contains(playfieldObject.objectSprite.gameObject))
			{
				// A null count array gives every special item its initCount, because the only
				// count array in this message belongs to the regular inventory.
				LoadItems(invDatabase, itemArray, stealableArray, questItemArray, null, contentsArray);
				agent.interactionHelper.clientInteracting = true;
				if (playfieldObject.playfieldObjectType == "Agent")
				{
					playfieldObject.GetComponent<Agent>().clientTeamSize = teamSize;
					playfieldObject.GetComponent<Agent>().clientOtherTeamSize = otherTeamSize;
					playfieldObject.GetComponent<Agent>().extraVarString4 = talkString;
				}
				else if (playfieldObject.counterAgent != null)
				{
					playfieldObject.counterAgent.clientTeamSize = teamSize;
					playfieldObject.counterAgent.clientOtherTeamSize = otherTeamSize;
					playfieldObject.counterAgent.extraVarString4 = talkString;
				}
				playfieldObject.Interact(agent);
				agent.interactionHelper.AfterInteract(playfieldObject);
			}
		}
	}

	/// <summary>
	/// On the owning client, drops the pending interaction object; the target lookup only feeds the
	/// log line and may log null.
	/// </summary>
	[ClientRpc]
	public void RpcInteractFail(NetworkInstanceId myNetID)
	{
		if (agent.localPlayer)
		{
			PlayfieldObject playfieldObject = null;
			if (ClientScene.FindLocalObject(myNetID) != null)
			{
				playfieldObject = ClientScene.FindLocalObject(myNetID).GetComponent<PlayfieldObject>();
			}
			Debug.Log("RPCFAIL " + playfieldObject + " - " + agent);
			agent.interactionHelper.interactionObject = null;
		}
	}

	/// <summary>
	/// Runs on the server and makes the given agent interact with the given item; nothing happens
	/// unless both IDs resolve on the server.
	/// </summary>
	[Command]
	public void CmdNPCPickUp(NetworkInstanceId agentID, NetworkInstanceId itemID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(agentID);
		GameObject gameObject2 = NetworkServer.FindLocalObject(itemID);
		if (gameObject != null && gameObject2 != null)
		{
			Agent component = gameObject.GetComponent<Agent>();
			gameObject2.GetComponent<Item>().Interact(component);
		}
	}

	/// <summary>
	/// Runs only on the owning client of a non-host player; the host returns at once.
	/// </summary>
	[ClientRpc]
	public void RpcInteractFar(NetworkInstanceId myNetID, bool tempNoOperating)
	{
		if (!agent.localPlayer || gc.serverPlayer)
		{
			return;
		}
		GameObject gameObject = ClientScene.FindLocalObject(myNetID);
		if (!(gameObject != null))
		{
			return;
		}
		// Both branches set hiredHackerHacking before the remote interaction, but the order
		// differs: an ObjectReal finishes operating after InteractFar, while an agent finishes
		// first and then rebuilds and shows its buttons.
		if (gameObject.GetComponent<PlayfieldObject>().isObjectReal)
		{
			ObjectReal component = gameObject.GetComponent<ObjectReal>();
			component.hiredHackerHacking = true;
			if (tempNoOperating)
			{
				component.TempNoOperating();
			}
			component.InteractFar(agent);
			component.FinishedOperating();
		}
		else
		{
			Agent component2 = gameObject.GetComponent<Agent>();
			component2.hiredHackerHacking = true;
			component2.FinishedOperating();
			component2.InteractFar(agent);
			component2.DetermineButtons();
			component2.ShowObjectButtons();
		}
	}

	/// <summary>
	/// Marks the agent as operating on the server and (re)starts the fail-safe; stopping any
	/// earlier timer first keeps at most one pending, so each new start gives a fresh ten seconds.
	/// </summary>
	[Command]
	public void CmdStartOperating()
	{
		agent.isOperating = true;
		if (operatingFailSafe != null)
		{
			StopCoroutine(operatingFailSafe);
			operatingFailSafe = null;
		}
		operatingFailSafe = StartCoroutine(OperatingFailSafe());
	}

	/// <summary>
	/// After ten seconds, clears isOperating only if it is still set, logging an error; if
	/// CmdStopOperating ran in the meantime this does nothing.
	/// </summary>
	private IEnumerator OperatingFailSafe()
	{
		yield return new WaitForSeconds(10f);
		if (agent.isOperating)
		{
			Debug.LogError("OperatingFailSafe: " + agent);
			agent.isOperating = false;
		}
	}

	/// <summary>
	/// Does not stop the fail-safe coroutine; the coroutine then finds isOperating false and ends
	/// quietly.
	/// </summary>
	[Command]
	public void CmdStopOperating()
	{
		agent.isOperating = false;
	}

	/// <summary>
	/// Convenience overloads that fill each absent argument with its marker and forward to the
	/// five-argument version.
	/// </summary>
	public void ObjectAction(NetworkInstanceId objectID, string myAction)
	{
		ObjectAction(objectID, myAction, "", -999f, NetworkInstanceId.Invalid);
	}

	public void ObjectAction(NetworkInstanceId objectID, string myAction, string extraString)
	{
		ObjectAction(objectID, myAction, extraString, -999f, NetworkInstanceId.Invalid);
	}

	public void ObjectAction(NetworkInstanceId objectID, string myAction, float extraFloat)
	{
		ObjectAction(objectID, myAction, "", extraFloat, NetworkInstanceId.Invalid);
	}

	public void ObjectAction(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
	{
		ObjectAction(objectID, myAction, "", -999f, extraObjectID);
	}

	public void ObjectAction(NetworkInstanceId objectID, string myAction, float extraFloat, NetworkInstanceId extraObjectID)
	{
		ObjectAction(objectID, myAction, "", extraFloat, extraObjectID);
	}

	/// <summary>
	/// Outside multiplayer this returns without sending anything. Any argument equal to its marker
	/// counts as absent, so a real extraFloat of -999f is never sent.
	/// </summary>
	public void ObjectAction(NetworkInstanceId objectID, string myAction, string extraString, float extraFloat, NetworkInstanceId extraObjectID)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (gc.serverPlayer)
		{
			// The host tries the richest combination first. Combinations without an Rpc of their
			// own fall to a narrower one: string plus object ID with no float reaches the
			// ExtraString branch, and the object ID is dropped.
			if (extraObjectID != NetworkInstanceId.Invalid && extraFloat != -999f && extraString != "" && extraString != null)
			{
				CallRpcObjectActionAll(objectID, myAction, extraString, extraFloat, extraObjectID);
			}
			else if (extraObjectID != NetworkInstanceId.Invalid && extraFloat != -999f)
			{
				CallRpcObjectActionExtraObjectIDAndFloat(objectID, myAction, extraObjectID, extraFloat);
			}
			else if (extraFloat != -999f && extraString != "" && extraString != null)
			{
				CallRpcObjectActionExtraFloatAndString(objectID, myAction, extraFloat, extraString);
			}
			else if (extraFloat != -999f)
			{
				CallRpcObjectActionExtraFloat(objectID, myAction, extraFloat);
			}
			else if (extraString != "" && extraString != null)
			{
				CallRpcObjectActionExtraString(objectID, myAction, extraString);
			}
			else if (extraObjectID != NetworkInstanceId.Invalid)
			{
				CallRpcObjectActionExtraObjectID(objectID, myAction, extraObjectID);
			}
			else
			{
				CallRpcObjectAction(objectID, myAction);
			}
		}
		else if (extraObjectID != NetworkInstanceId.Invalid && extraFloat != -999f)
		{
			CallCmdObjectActionExtraObjectIDAndFloat(objectID, myAction, extraObjectID, extraFloat);
		}
		else if (extraFloat != -999f)
		{
			CallCmdObjectActionExtraFloat(objectID, myAction, extraFloat);
		}
		else if (extraString != "" && extraString != null)
		{
			CallCmdObjectActionExtraString(objectID, myAction, extraString);
		}
		else if (extraObjectID != NetworkInstanceId.Invalid)
		{
			CallCmdObjectActionExtraObjectID(objectID, myAction, extraObjectID);
		}
		else
		{
			CallCmdObjectAction(objectID, myAction);
		}
	}

	/// <summary>
	/// Every Rpc handler below skips the host, finds the target on the client, and runs its
	/// ObjectAction with this agent as the actor; variants with an extra object apply nothing if
	/// that object is not found locally.
	/// </summary>
	[ClientRpc]
	public void RpcObjectActionAll(NetworkInstanceId objectID, string myAction, string extraString, float extraFloat, NetworkInstanceId extraObjectID)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
				GameObject gameObject2 = ClientScene.FindLocalObject(extraObjectID);
				if (gameObject2 != null)
				{
					PlayfieldObject playfieldObject = gameObject2.GetComponent<PlayfieldObject>();
					Debug.Log("RpcObjectActionAll - " + playfieldObject + " - " + myAction + " - " + extraObjectID);
					component.ObjectAction(myAction, extraString, extraFloat, agent, playfieldObject);
				}
			}
		}
	}

	/// <summary>
	/// Every Cmd handler runs on the server with this agent as the actor and passes -999f or "" for
	/// arguments the command does not carry, matching the markers used when sending.
	/// </summary>
	[Command]
	public void CmdObjectAction(NetworkInstanceId objectID, string myAction)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(objectID);
		if (gameObject != null)
		{
			PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
			Debug.Log("CmdObjectAction - " + component + " - " + myAction);
			component.ObjectAction(myAction, "", -999f, agent, null);
		}
	}

	[ClientRpc]
	public void RpcObjectAction(NetworkInstanceId objectID, string myAction)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
				Debug.Log("RpcObjectAction - " + component + " - " + myAction);
				component.ObjectAction(myAction, "", -999f, agent, null);
			}
		}
	}

	[Command]
	public void CmdObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(objectID);
		if (gameObject != null)
		{
			PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
			Debug.Log("CmdObjectActionExtraString - " + component + " - " + myAction + " - " + extraString);
			component.ObjectAction(myAction, extraString, -999f, agent, null);
		}
	}

	[ClientRpc]
	public void RpcObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
				Debug.Log("RpcObjectActionExtraString - " + component + " - " + myAction + " - " + extraString);
				component.ObjectAction(myAction, extraString, -999f, agent, null);
			}
		}
	}

	[Command]
	public void CmdObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(objectID);
		if (gameObject != null)
		{
			PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
			Debug.Log("CmdObjectActionExtraFloat - " + component + " - " + myAction + " - " + extraFloat);
			component.ObjectAction(myAction, "", extraFloat, agent, null);
		}
	}

	[ClientRpc]
	public void RpcObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
				Debug.Log("RpcObjectActionExtraFloat - " + component + " - " + myAction + " - " + extraFloat);
				component.ObjectAction(myAction, "", extraFloat, agent, null);
			}
		}
	}

	[ClientRpc]
	public void RpcObjectActionExtraFloatAndString(NetworkInstanceId objectID, string myAction, float extraFloat, string extraString)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
				Debug.Log("RpcObjectActionExtraFloatAndString - " + component + " - " + myAction + " - " + extraFloat + " - " + extraString);
				component.ObjectAction(myAction, extraString, extraFloat, agent, null);
			}
		}
	}

	/// <summary>
	/// If the extra object is not found on the server the action is dropped, even when the target
	/// exists.
	/// </summary>
	[Command]
	public void CmdObjectActionExtraObjectID(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(objectID);
		if (gameObject != null)
		{
			PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
			GameObject gameObject2 = NetworkServer.FindLocalObject(extraObjectID);
			if (gameObject2 != null)
			{
				PlayfieldObject playfieldObject = gameObject2.GetComponent<PlayfieldObject>();
				Debug.Log("CmdObjectActionExtraObjectID - " + playfieldObject + " - " + myAction + " - " + extraObjectID);
				component.ObjectAction(myAction, "", -999f, agent, playfieldObject);
			}
		}
	}

	[Command]
	public void CmdObjectActionExtraObjectIDAndFloat(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID, float extraFloat)
	{
		GameObject gameObject = NetworkServer.FindLocalObject(objectID);
		if (gameObject != null)
		{
			PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
			GameObject gameObject2 = NetworkServer.FindLocalObject(extraObjectID);
			if (gameObject2 != null)
			{
				PlayfieldObject playfieldObject = gameObject2.GetComponent<PlayfieldObject>();
				Debug.Log("CmdObjectActionExtraObjectIDAndFloat - " + playfieldObject + " - " + myAction + " - " + extraObjectID + " - " + extraFloat);
				component.ObjectAction(myAction, "", extraFloat, agent, playfieldObject);
			}
		}
	}

	/// <summary>
	/// The log label reads ExtraFloat, but this handler carries only the extra object ID.
	/// </summary>
	[ClientRpc]
	public void RpcObjectActionExtraObjectID(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
				GameObject gameObject2 = ClientScene.FindLocalObject(extraObjectID);
				if (gameObject2 != null)
				{
					PlayfieldObject playfieldObject = gameObject2.GetComponent<PlayfieldObject>();
					Debug.Log("RpcObjectActionExtraFloat - " + playfieldObject + " - " + myAction + " - " + extraObjectID);
					component.ObjectAction(myAction, "", -999f, agent, playfieldObject);
				}
			}
		}
	}

	[ClientRpc]
	public void RpcObjectActionExtraObjectIDAndFloat(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID, float extraFloat)
	{
		if (!gc.serverPlayer)
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if (gameObject != null)
			{
				PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
				GameObject gameObject2 = ClientScene.FindLocalObject(extraObjectID);
				if (gameObject2 != null)
				{
					PlayfieldObject playfieldObject = gameObject2.GetComponent<PlayfieldObject>();
					Debug.Log("RpcObjectActionExtraFloat - " + playfieldObject + " - " + myAction + " - " + extraObjectID);
					component.ObjectAction(myAction, "", extraFloat, agent, playfieldObject);
				}
			}
		}
	}

	/// <summary>
	/// Forwards with an empty extra string.
	/// </summary>
	public void SpecialAbility(string myAction, PlayfieldObject affectedObject = null)
	{
		SpecialAbility(myAction, affectedObject, "");
	}

	/// <summary>
	/// A null affectedObject is sent as NetworkInstanceId.Invalid. The host broadcasts the extra
	/// string to clients, while a client's command carries only the action and target ID, so
	/// extraString never reaches the server from a client.
	/// </summary>
	public void SpecialAbility(string myAction, PlayfieldObject affectedObject, string extraString)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		NetworkInstanceId invalid = NetworkInstanceId.Invalid;
		if (affectedObject != null)
		{
			invalid = affectedObject.objectNetID;
		}
		if (gc.serverPlayer)
		{
			CallRpcSpecialAbility(myAction, invalid, extraString);
		}
		else
		{
			CallCmdSpecialAbility(myAction, invalid);
		}
	}
}
