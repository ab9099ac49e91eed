/*
 * Keeps quests, big-quest markers, unlocks, stats, election points, level events and end-of-level
 * state in step between the host and clients in a networked game. Public entry methods check
 * gc.multiplayerMode and gc.serverPlayer: the host calls a CallRpc… helper and a client calls a
 * CallCmd… helper, and the matching Command methods do the work on the host before handing on to
 * their ClientRpc. Most ClientRpc handlers return early on the host, because the host already
 * applied the change on its own path. The ObjectMult state used here includes the per-quest
 * retrieved flags indexed by questNum, the questsRetrieved and totalQuests counters,
 * startedWaitForEveryoneToFinishLevelTimeout and finishedLevelAll. The level-end flow runs in this
 * order: FinishLevel, then the WaitForEveryoneToFinishLevel polling loop with an optional
 * 30-second timeout, then RpcFinishLevelAll.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Internal;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Links one networked object to one role of a quest on a client. Each quest runs up to five of
	/// these coroutines, one per role, and the quest is treated as retrieved only once all five
	/// retrieved flags for its questNum are true.
	/// </summary>
	private IEnumerator RetrieveQuestsWaitForObject(NetworkInstanceId objectID, string purpose, Quest newQuest)
	{
		GameObject myGo;
		// Polls every 0.1 s until the object has spawned locally. Because this is a do-while, it
		// always waits at least one 0.1 s step, even if the object already exists.
		do
		{
			myGo = ClientScene.FindLocalObject(objectID);
			yield return new WaitForSeconds(0.1f);
		}
		while ((Object)myGo == (Object)null);
		string text = purpose;
		// A purpose that matches none of the five names sets no flag, so that quest can never
		// count as fully retrieved.
		if ((text == "QuestGiver"))
		{
			newQuest.questGiver = myGo.GetComponent<Agent>();
			// The retrieved flag is set even when the object has no Agent, so a missing component
			// does not stall the count of retrieved quests.
			if ((Object)newQuest.questGiver != (Object)null)
			{
				newQuest.hasQuestGiver = true;
			}
			retrievedQuestGiver[newQuest.questNum] = true;
			myGo.GetComponent<Agent>().questGiverQuest = newQuest;
			myGo.GetComponent<Agent>().hasQuestGiverQuest = true;
		}
		else if ((text == "QuestEnder"))
		{
			newQuest.questEnder = myGo.GetComponent<Agent>();
			if ((Object)newQuest.questEnder != (Object)null)
			{
				newQuest.hasQuestEnder = true;
			}
			retrievedQuestEnder[newQuest.questNum] = true;
			myGo.GetComponent<Agent>().questEnderQuest = newQuest;
			myGo.GetComponent<Agent>().hasQuestEnderQuest = true;
		}
		else if ((text == "QuestTarget1"))
		{
			newQuest.questTarget1 = myGo.GetComponent<PlayfieldObject>();
			retrievedQuestTarget1[newQuest.questNum] = true;
		}
		else if ((text == "QuestTarget2"))
		{
			newQuest.questTarget2 = myGo.GetComponent<PlayfieldObject>();
			retrievedQuestTarget2[newQuest.questNum] = true;
		}
		else if ((text == "QuestTarget3"))
		{
			newQuest.questTarget3 = myGo.GetComponent<PlayfieldObject>();
			retrievedQuestTarget3[newQuest.questNum] = true;
		}
		// Whichever coroutine finds all five flags true runs sheet setup and adds one to
		// questsRetrieved. gotAllQuests flips once the count equals totalQuests, for example on
		// the third completed quest when totalQuests is 3.
		if ((retrievedQuestGiver[newQuest.questNum] && retrievedQuestEnder[newQuest.questNum] && retrievedQuestTarget1[newQuest.questNum] && retrievedQuestTarget2[newQuest.questNum] && retrievedQuestTarget3[newQuest.questNum]))
		{
			Debug.Log(
				($"Retrieved All? {retrievedQuestGiver[newQuest.questNum]} - {retrievedQuestEnder[newQuest.questNum]} - {retrievedQuestTarget1[newQuest.questNum]}"));
			gc.quests.SetupQuestSheetSprites(newQuest);
			questsRetrieved++;
			if ((questsRetrieved == totalQuests))
			{
				gotAllQuests = true;
				Debug.Log("Got All Quests");
			}
		}
		// Holds marker setup until the level has finished loading and every role of this quest is
		// linked, so markers are never built against half-filled quest fields.
		while ((!gc.loadComplete || (!retrievedQuestGiver[newQuest.questNum] || !retrievedQuestEnder[newQuest.questNum] ||
		                             !retrievedQuestTarget1[newQuest.questNum] || !retrievedQuestTarget2[newQuest.questNum] ||
		                             !retrievedQuestTarget3[newQuest.questNum])))
		{
			yield return null;
		}
		yield return null;
		// This guard keeps a second marker setup off a quest that already has its markers.
		if (!newQuest.setupQuestMarkers)
		{
			gc.quests.SetupQuestMarkers(newQuest);
		}
		var questNum = newQuest.questNum;
		// Quest number 3 goes into quest sheet slot 3 here only if the player has already accepted
		// it.
		if (questNum == 3 && newQuest.questStatus != "NotAccepted")
		{
			agent.mainGUI.questSheetScript.questSlot[3].myQuest = newQuest;
		}
	}

	/// <summary>
	/// Does nothing outside multiplayer. The host broadcasts the accept and posts the chat
	/// announcement itself; a client sends the request to the host.
	/// </summary>
	public void AcceptQuest()
	{
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				CallRpcAcceptQuest();
				Quest mainQuest = null;
				// The loop keeps overwriting, so the main quest is the last entry in
				// unchangingQuestList that has a quest giver.
				for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
				{
					if ((Object)gc.quests.unchangingQuestList[i].questGiver != (Object)null)
					{
						mainQuest = gc.quests.unchangingQuestList[i];
					}
				}
				agent.objectMult.SendChatAnnouncement("AcceptedQuest", mainQuest.questType, "");
			}
			else
			{
				CallCmdAcceptQuest();
			}
		}
	}

	/// <summary>
	/// Runs on the host for the requesting client's ObjectMult. It picks the main quest the same
	/// way AcceptQuest does, gives that client's agent the quest light and slot 3, then tells the
	/// clients.
	/// </summary>
	[Command]
	public void CmdAcceptQuest()
	{
		Quest mainQuest = null;
		for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
		{
			if ((Object)gc.quests.unchangingQuestList[i].questGiver != (Object)null)
			{
				mainQuest = gc.quests.unchangingQuestList[i];
			}
		}
		gc.quests.AddQuestLight(agent, mainQuest);
		agent.mainGUI.questSheetScript.questSlot[3].myQuest = mainQuest;
		CallRpcAcceptQuest();
	}

	[ClientRpc]
	public void RpcAcceptQuest()
	{
		// The host skips this handler because it set its own slot and posted its announcement in
		// AcceptQuest or CmdAcceptQuest.
		if (!gc.serverPlayer)
		{
			Quest mainQuest = null;
			for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
			{
				if ((Object)gc.quests.unchangingQuestList[i].questGiver != (Object)null)
				{
					mainQuest = gc.quests.unchangingQuestList[i];
				}
			}
			agent.mainGUI.questSheetScript.questSlot[3].myQuest = mainQuest;
			
			agent.objectMult.SendChatAnnouncement("AcceptedQuest", mainQuest.questType, "");
		}
	}

	/// <summary>
	/// Only a multiplayer client forwards completion here; on the host this method does nothing.
	/// </summary>
	public void CompleteQuest()
	{
		if ((gc.multiplayerMode && (!gc.serverPlayer)))
		{
			CallCmdCompleteQuest();
		}
	}

	/// <summary>
	/// Completes the main quest for the agent of the client that sent the command, picking the
	/// quest the same way as the accept path.
	/// </summary>
	[Command]
	public void CmdCompleteQuest()
	{
		Quest mainQuest = null;
		for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
		{
			if ((Object)gc.quests.unchangingQuestList[i].questGiver != (Object)null)
			{
				mainQuest = gc.quests.unchangingQuestList[i];
			}
		}
		gc.quests.CompleteQuest(agent, mainQuest);
	}

	public void CheckForQuestMarkerTransition(Quest quest)
	{
		StartCoroutine(CheckForQuestMarkerTransition2(quest));
	}

	/// <summary>
	/// Only item-carrying quest types get a marker here; any other type, or a null quest, ends the
	/// coroutine at once. The loop rescans gc.itemList every frame until an item named
	/// questTargetName1 exists, marks the first match, then stops.
	/// </summary>
	private IEnumerator CheckForQuestMarkerTransition2(Quest quest)
	{
		if ((quest != null) && ((((quest.questType == "Retrieve") || (quest.questType == "KillAndRetrieve"))
		                         || (quest.questType == "DestroyAndRetrieve") || (quest.questType == "FindBombs")) ||
		                        (quest.questType == "MayorQuest")))
		{
			bool createdMarker = false;
			while (true)
			{
				for (int i = 0; i < gc.itemList.Count; i++)
				{
					Item item = gc.itemList[i];
					if ((item.invItem.invItemName == quest.questTargetName1))
					{
						gc.quests.CreateQuestMarker(item, quest, "QuestTarget");
						createdMarker = true;
						break;
					}
				}
				yield return null;
				// The marker flag is checked after the yield, so the frame that creates the marker
				// still waits one more frame before the coroutine ends.
				if (createdMarker)
					break;
			}
		}
	}

	/// <summary>
	/// Host only. A quest and a player cannot be sent as they are, so they go out as questSlotNum
	/// (-1 when there is none) and a network ID (Invalid when there is none).
	/// </summary>
	public void PlayQuestNotification(string notificationType, Quest myQuest, Agent myPlayer, string extraString)
	{
		if (gc.serverPlayer)
		{
			int myQuestNum = -1;
			if (myQuest != null)
			{
				myQuestNum = myQuest.questSlotNum;
			}
			NetworkInstanceId myPlayerID = NetworkInstanceId.Invalid;
			if ((Object)myPlayer != (Object)null)
			{
				myPlayerID = myPlayer.objectNetID;
			}
			CallRpcPlayQuestNotification(notificationType, myQuestNum, myPlayerID, extraString);
		}
	}

	[ClientRpc]
	public void RpcPlayQuestNotification(string notificationType, int myQuestNum, NetworkInstanceId myPlayerID, string extraString)
	{
		if (!gc.serverPlayer)
		{
			Quest myQuest = null;
			Agent myPlayer = null;
			if (myQuestNum != -1)
			{
				// Assumes the sender's questSlotNum is the quest's index in unchangingQuestList.
				myQuest = gc.quests.unchangingQuestList[myQuestNum];
			}
			if (myPlayerID != NetworkInstanceId.Invalid)
			{
				GameObject gameObject = ClientScene.FindLocalObject(myPlayerID);
				if ((Object)gameObject != (Object)null)
				{
					myPlayer = gameObject.GetComponent<Agent>();
				}
			}
			// Only MissionComplete, MissionFailed and FloorComplete do anything; any other type is
			// ignored. MissionComplete reads rewards from the quest, so the sender must pass a
			// quest with it.
			if ((!(notificationType == "MissionComplete")))
			{
				if (notificationType == "MissionFailed")
				{
					StartCoroutine(gc.mainGUI.questNotification.MissionFailed(extraString, myQuest));
					gc.playerAgent.mainGUI.HideQuestSheet();
				}
				else if (notificationType == "FloorComplete")
				{
					StartCoroutine(gc.mainGUI.questNotification.FloorComplete());
				}
			}
			else
			{
				StartCoroutine(gc.mainGUI.questNotification.MissionComplete(myQuest.reward1, myQuest.reward2, myPlayer, myQuest));
				gc.playerAgent.mainGUI.HideQuestSheet();
			}
		}
	}

	/// <summary>
	/// CreatePodium moves every MayorQuest to trigger point 2 and marks the first object named
	/// Podium. DestroyPodium moves them to trigger point 3 and destroys that podium's marker. Any
	/// other state is ignored.
	/// </summary>
	[ClientRpc]
	public void RpcUpdateQuest(string newState)
	{
		if (!gc.serverPlayer)
		{
			if ((newState == "CreatePodium"))
			{
				for (int i = 0; i < gc.quests.mainQuestList.Count; i++)
				{
					Quest quest = gc.quests.mainQuestList[i];
					if ((quest.questType == "MayorQuest"))
					{
						quest.triggerPoint = 2;
						ObjectReal podium = null;
						for (int j = 0; j < gc.objectRealList.Count; j++)
						{
							if ((gc.objectRealList[j].objectName == "Podium"))
							{
								podium = gc.objectRealList[j];
								break;
							}
						}
						if ((Object)podium != (Object)null)
						{
							gc.quests.CreateQuestMarker(podium, quest, "QuestTarget");
						}
					}
				}
			}
			else if ((newState == "DestroyPodium"))
			{
				for (int k = 0; k < gc.quests.mainQuestList.Count; k++)
				{
					Quest quest2 = gc.quests.mainQuestList[k];
					if ((quest2.questType == "MayorQuest"))
					{
						quest2.triggerPoint = 3;
						ObjectReal podium2 = null;
						for (int l = 0; l < gc.objectRealList.Count; l++)
						{
							if ((gc.objectRealList[l].objectName == "Podium"))
							{
								podium2 = gc.objectRealList[l];
								break;
							}
						}
						if (((Object)podium2 != (Object)null) && (podium2.questObjectMarker != (Object)null))
						{
							Object.Destroy(podium2.questObjectMarker.gameObject);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Each marker type takes effect only when the local player's bigQuest matches it and the ID is
	/// valid, except Guard, which is passed whole to the RpcCreateBigQuestMarker2 coroutine
	/// together with extraVar.
	/// </summary>
	[ClientRpc]
	public void RpcCreateBigQuestMarker(NetworkInstanceId myPlayerID, string questMarkerType, bool extraVar)
	{
		if (!gc.serverPlayer)
		{
			if ((questMarkerType == "Assassin"))
			{
				if (((gc.playerAgent.bigQuest == "Assassin") && (myPlayerID != NetworkInstanceId.Invalid)))
				{
					GameObject gameObject = ClientScene.FindLocalObject(myPlayerID);
					if ((Object)gameObject != (Object)null)
					{
						// This local shadows the agent field; from here on it is the target agent,
						// not this ObjectMult's own agent.
						Agent agent = gameObject.GetComponent<Agent>();
						agent.oma.assassinTargetExtra = true;
						// The Contains check keeps repeated broadcasts from adding the same object
						// to bigQuestObjectList twice.
						if ((!gc.quests.bigQuestObjectList.Contains(agent)))
						{
							gc.quests.bigQuestObjectList.Add(agent);
						}
						agent.isBigQuestObject = true;
						agent.bigQuestType = "Assassin";
						agent.showBigQuestMarker = true;
						agent.bigQuestMarkerAlwaysSeen = true;
						agent.SpawnNewMapMarker();
						agent.bigQuestObjectCountTotalTemp++;
					}
				}
			}
			else if ((questMarkerType == "MechPilot"))
			{
				if (((gc.playerAgent.bigQuest == "MechPilot") && (myPlayerID != NetworkInstanceId.Invalid)))
				{
					GameObject gameObject2 = ClientScene.FindLocalObject(myPlayerID);
					if ((Object)gameObject2 != (Object)null)
					{
						Agent agent2 = gameObject2.GetComponent<Agent>();
						agent2.isBigQuestObject = true;
						agent2.bigQuestType = "MechPilot";
						agent2.showBigQuestMarker = true;
						agent2.bigQuestMarkerAlwaysSeen = true;
						// MechPilot targets are the only ones here that must be discovered before
						// their marker shows.
						agent2.bigQuestMarkerMustBeDiscovered = true;
						agent2.SpawnNewMapMarker();
					}
				}
			}
			else if ((questMarkerType == "Guard"))
			{
				StartCoroutine(RpcCreateBigQuestMarker2(myPlayerID, questMarkerType, extraVar));
			}
			else if ((questMarkerType == "Firefighter"))
			{
				if (((gc.playerAgent.bigQuest == "Firefighter") && (myPlayerID != NetworkInstanceId.Invalid)))
				{
					GameObject gameObject3 = ClientScene.FindLocalObject(myPlayerID);
					if ((Object)gameObject3 != (Object)null)
					{
						Agent agent3 = gameObject3.GetComponent<Agent>();
						agent3.isBigQuestObject = true;
						agent3.bigQuestType = "Firefighter";
						agent3.showBigQuestMarker = true;
						agent3.bigQuestMarkerAlwaysSeen = true;
						agent3.MinimapDisplay();
						// Raises needArsonist to at least 2: a value of 0 or 1 becomes 2, while 3
						// stays 3.
						if ((gc.playerAgent.needArsonist <= 1))
						{
							gc.playerAgent.needArsonist = 2;
						}
					}
				}
			}
			else if (((questMarkerType == "Courier") && (gc.playerAgent.bigQuest == "Courier") &&
			          (myPlayerID != NetworkInstanceId.Invalid)))
			{
				GameObject gameObject4 = ClientScene.FindLocalObject(myPlayerID);
				if ((Object)gameObject4 != (Object)null)
				{
					// A Courier target may be an Agent or an ObjectReal. The Agent is tried first,
					// and the ObjectReal path expects an ATMMachine on the same object.
					Agent component = gameObject4.GetComponent<Agent>();
					ObjectReal component2 = gameObject4.GetComponent<ObjectReal>();
					if ((Object)component != (Object)null)
					{
						if ((!gc.quests.bigQuestObjectList.Contains(component)))
						{
							gc.quests.bigQuestObjectList.Add(component);
						}
						component.isBigQuestObject = true;
						component.bigQuestType = "Courier";
						component.showBigQuestMarker = true;
						component.bigQuestMarkerAlwaysSeen = true;
						component.oma.hasCourierPackage = true;
						component.SpawnNewMapMarker();
					}
					else if ((Object)component2 != (Object)null)
					{
						if ((!gc.quests.bigQuestObjectList.Contains(component2)))
						{
							gc.quests.bigQuestObjectList.Add(component2);
						}
						component2.isBigQuestObject = true;
						component2.bigQuestType = "Courier";
						component2.showBigQuestMarker = true;
						component2.bigQuestMarkerAlwaysSeen = true;
						component2.GetComponent<ATMMachine>().readyForDelivery = true;
						component2.SpawnNewMapMarker();
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns a big-quest object back into a normal one on clients. It destroys its non-quest
	/// marker, drops the questMarkerList entries saved with its net ID, clears isBigQuestObject and
	/// refreshes the minimap.
	/// </summary>
	[ClientRpc]
	public void RpcRecreateQuestMarker(NetworkInstanceId objectID)
	{
		if (((!gc.serverPlayer) && (objectID != NetworkInstanceId.Invalid)))
		{
			GameObject gameObject = ClientScene.FindLocalObject(objectID);
			if ((Object)gameObject != (Object)null)
			{
				PlayfieldObject component = gameObject.GetComponent<PlayfieldObject>();
				if ((Object)component.nonQuestObjectMarker != (Object)null)
				{
					Object.Destroy(component.nonQuestObjectMarker);
				}
				for (int i = 0; i < gc.questMarkerList.Count; i++)
				{
					if ((gc.questMarkerList[i].myObjectIDSaved == component.objectNetID))
					{
						gc.questMarkerList.RemoveAt(i);
					}
				}
				component.isBigQuestObject = false;
				component.MinimapDisplay();
			}
		}
	}

	/// <summary>
	/// Moves quest references from questTargetObjectID to the object that replaces it. Both IDs
	/// must be valid and the old object must already exist locally.
	/// </summary>
	[ClientRpc]
	public void RpcUpdateQuestObjectStreamingSwap(NetworkInstanceId questTargetObjectID, NetworkInstanceId objectID)
	{
		if (!gc.serverPlayer)
		{
			Debug.LogError(("SWAP1 " + objectID + " - " + questTargetObjectID));
			if ((objectID != NetworkInstanceId.Invalid) && (questTargetObjectID != NetworkInstanceId.Invalid))
			{
				GameObject gameObject = ClientScene.FindLocalObject(questTargetObjectID);
				if ((Object)gameObject != (Object)null)
				{
					PlayfieldObject questTargetObject = gameObject.GetComponent<PlayfieldObject>();
					StartCoroutine(UpdateQuestObjectStreamingSwap2(objectID, questTargetObject));
				}
			}
		}
	}

	private IEnumerator UpdateQuestObjectStreamingSwap2(NetworkInstanceId objectID, PlayfieldObject questTargetObject)
	{
		GameObject go = null;
		// Waits one frame at a time, with no time limit, until the replacement object has spawned
		// on this client.
		while ((Object)go == (Object)null)
		{
			yield return null;
			go = ClientScene.FindLocalObject(objectID);
		}
		if (((Object)go != (Object)null))
		{
			PlayfieldObject playfieldObject = go.GetComponent<PlayfieldObject>();
			Debug.LogError(("SWAP2 " + questTargetObject + " - " + playfieldObject + " - " + questTargetObject.objectNetID +
			                " - " + playfieldObject.objectNetID + " - " + questTargetObject.UID + " - " +
			                playfieldObject.UID));
			for (int i = 0; i < gc.quests.mainQuestList.Count; i++)
			{
				Quest quest = gc.quests.mainQuestList[i];
				// Every main quest is offered the swap, so any quest that points at the old object
				// is re-pointed to the new one.
				gc.streamingWorldController.QuestObjectStreamingSwap(quest, questTargetObject, playfieldObject);
			}
			questTargetObject.questObjectMarker = null;
			// The marker reference is cleared before the old object goes back to the pool, so a
			// pooled object does not keep a stale marker.
			gc.poolsScene.RemoveObjectLateGeneral(questTargetObject);
		}
	}

	[ClientRpc]
	public void RpcUnlock(string unlockName, string unlockType)
	{
		// Only the client whose local player owns this ObjectMult applies the unlock. The …All
		// variants below apply it on every client.
		if (((!gc.serverPlayer) && (agent == gc.playerAgent)))
		{
			Debug.Log(("DO UNLOCK: " + agent + " - " + unlockName + " - " + unlockType));
			gc.unlocks.DoUnlock(unlockName, unlockType);
		}
	}

	[ClientRpc]
	public void RpcUnlockEarly(string unlockName, string unlockType)
	{
		if (((!gc.serverPlayer) && (agent == gc.playerAgent)))
		{
			Debug.Log(("DO UNLOCK: " + agent + " - " + unlockName + " - " + unlockType));
			gc.unlocks.DoUnlockEarly(unlockName, unlockType);
		}
	}

	[ClientRpc]
	public void RpcUnlockAll(string unlockName, string unlockType)
	{
		if (!gc.serverPlayer)
		{
			gc.unlocks.DoUnlock(unlockName, unlockType);
		}
	}

	[ClientRpc]
	public void RpcUnlockAllEarly(string unlockName, string unlockType)
	{
		if (!gc.serverPlayer)
		{
			gc.unlocks.DoUnlockEarly(unlockName, unlockType);
		}
	}

	[ClientRpc]
	public void RpcUnlockProgressAll(string unlockName, string unlockType)
	{
		if (gc.serverPlayer)
		{
			return;
		}
		// GangbangerB adds one to the session kill count and unlocks once the count reaches
		// gangbangerUnlockAmount; with an amount of 10, the tenth kill unlocks and later kills
		// call DoUnlock again. ManyWerewolf adds one progress step. Any other name is ignored.
		if ((unlockName == "GangbangerB" && unlockType == "Agent"))
		{
			SessionData sessionData = gc.sessionData;
			int gangbangersKilled = sessionData.gangbangersKilled;
			sessionData.gangbangersKilled = gangbangersKilled + 1;
			if (gc.sessionData.gangbangersKilled >= gc.unlocks.gangbangerUnlockAmount)
			{
				gc.unlocks.DoUnlock("GangbangerB", "Agent");
			}
		}
		else if ((unlockName == "ManyWerewolf" && unlockType == "Challenge"))
		{
			gc.unlocks.DoUnlockProgress("ManyWerewolf", "Challenge", 1);
		}
	}

	[ClientRpc]
	public void RpcAddNuggets(int nuggetNum)
	{
		if (!gc.serverPlayer)
		{
			gc.unlocks.AddNuggets(nuggetNum);
		}
	}

	[ClientRpc]
	public void RpcAddSkillPoints(string pointsType, int extraNum)
	{
		if (!gc.serverPlayer)
		{
			agent.skillPoints.AddPoints(pointsType, extraNum);
		}
	}

	[ClientRpc]
	public void RpcAddToStatInt(string statName, int numPoints)
	{
		if (!gc.serverPlayer)
		{
			gc.stats.AddToStat(agent, statName, numPoints);
		}
	}

	[ClientRpc]
	public void RpcAddToStatBool(string statName, bool trueFalse)
	{
		if (!gc.serverPlayer)
		{
			gc.stats.AddToStat(agent, statName, trueFalse);
		}
	}

	[Command]
	public void CmdAddBigQuestPoints(string pointsType)
	{
		// Destruction points go to the global stats counter; any other type is credited to this
		// ObjectMult's agent through the quest system.
		if (pointsType == "Destruction")
		{
			gc.stats.AddDestructionQuestPoints();
		}
		else
		{
			gc.quests.AddBigQuestPoints(agent, pointsType);
		}
	}

	[ClientRpc]
	public void RpcChangeElectionPoints(NetworkInstanceId myAgentID)
	{
		// Runs only on the client where this ObjectMult's agent is the local player. It finds the
		// target agent by ID and hands it this agent.
		if ((!gc.serverPlayer && agent.localPlayer))
		{
			GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
			if ((Object)gameObject != (Object)null)
			{
				Agent component = gameObject.GetComponent<Agent>();
				component.SetChangeElectionPoints(agent);
			}
		}
	}

	[ClientRpc]
	public void RpcChangeMainElectionScore(int numPoints)
	{
		if ((!gc.serverPlayer && agent.localPlayer))
		{
			agent.ChangeMainElectionScore(numPoints);
		}
	}

	[ClientRpc]
	public void RpcGiveMissionElectionBonus()
	{
		if ((!gc.serverPlayer && agent.localPlayer))
		{
			agent.missionElectionBonus = true;
			Debug.Log(("BONUS " + agent));
		}
	}

	public void LevelFeelingEvent(int eventNum)
	{
		if ((gc.multiplayerMode && gc.serverPlayer))
		{
			CallRpcLevelFeelingEvent(eventNum);
		}
	}

	[ClientRpc]
	public void RpcLevelFeelingEvent(int eventNum)
	{
		if (!gc.serverPlayer)
		{
			// Event 0 applies interval harm and event 1 starts the status-effect coroutine. Both
			// are skipped until loading completes, and any other number does nothing.
			switch (eventNum)
			{
				case 0:
					if (gc.loadComplete)
					{
						gc.levelFeelingsScript.HarmAtInterval();
					}
					break;
				case 1:
					if (gc.loadComplete)
					{
						StartCoroutine(gc.levelFeelingsScript.StatusEffectChangeEffect());
					}
					break;
			}
		}
	}

	[ClientRpc]
	public void RpcSpawnBombFalling(Vector3 bombPos)
	{
		if (!gc.serverPlayer)
		{
			BombFalling bombFalling = gc.spawnerMain.SpawnBombFalling(bombPos, "Normal");
			StartCoroutine(bombFalling.DropBomb());
		}
	}

	[ClientRpc]
	public void RpcEndLevelFeeling()
	{
		// Unlike most handlers here, this one also runs on the host, clearing the level feeling
		// everywhere.
		gc.levelFeeling = "";
	}

	public void StopClock()
	{
		if ((gc.multiplayerMode && gc.serverPlayer))
		{
			CallRpcStopClock();
		}
	}

	[ClientRpc]
	public void RpcStopClock()
	{
		if (!gc.serverPlayer)
		{
			gc.clock.StopClock();
		}
	}

	/// <summary>
	/// The host marks its own agent finished and broadcasts. A client sets only
	/// finishedLevelImmediateMult locally and lets CmdFinishLevel set the rest on the host.
	/// </summary>
	public void FinishLevel()
	{
		if ((gc.multiplayerMode))
		{
			if ((gc.serverPlayer))
			{
				agent.finishedLevel = true;
				agent.finishedLevelImmediate = true;
				CallRpcFinishLevel();
			}
			else
			{
				agent.finishedLevelImmediateMult = true;
				CallCmdFinishLevel();
			}
		}
	}

	/// <summary>
	/// The flag makes the host broadcast the timeout only once. The countdown coroutine, however,
	/// starts on every call.
	/// </summary>
	public void WaitForEveryoneToFinishLevelTimeout(bool fullTime)
	{
		if ((!startedWaitForEveryoneToFinishLevelTimeout))
		{
			startedWaitForEveryoneToFinishLevelTimeout = true;
			if ((gc.serverPlayer))
			{
				CallRpcWaitForEveryoneToFinishLevelTimeout();
			}
		}
		StartCoroutine(WaitForEveryoneToFinishLevelTimeout2(fullTime));
	}

	[ClientRpc]
	public void RpcWaitForEveryoneToFinishLevelTimeout()
	{
		if ((!gc.serverPlayer))
		{
			WaitForEveryoneToFinishLevelTimeout(true);
		}
	}

	/// <summary>
	/// The first player found with suicided set ends the check. The host broadcasts AllDead, and
	/// the local player is marked as suiciding on every machine.
	/// </summary>
	public bool CheckIfSuicided()
	{
		bool flag = false;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			if (gc.playerAgentList[i].suicided)
			{
				if ((gc.serverPlayer))
				{
					CallRpcAllDead(true);
				}
				flag = true;
				gc.playerAgent.suiciding = true;
				break;
			}
		}
		return flag;
	}

	/// <summary>
	/// Thirty seconds in total. An optional message plays at the start, a warning at 15 s, and at
	/// 30 s the host finishes the level for everyone.
	/// </summary>
	private IEnumerator WaitForEveryoneToFinishLevelTimeout2(bool fullTime)
	{
		if ((fullTime))
		{
			if ((gc.ending.endingState == 0))
			{
				ShowChatMessagePersonal(gc.nameDB.GetName("MultMsg_WaitForFinishTimeout2", "Interface"));
			}
			else
			{
				ShowChatMessagePersonal(gc.nameDB.GetName("MultMsg_LevelEndTimeout2", "Interface"));
			}
		}
		yield return new WaitForSeconds(15f);
		if (!CheckIfSuicided())
		{
			// The second warning is skipped only when all players have finished and no ending
			// sequence is running.
			if ((!finishedLevelAll || (gc.ending.endingState != 0)))
			{
				if ((gc.ending.endingState == 0))
				{
					ShowChatMessagePersonal(gc.nameDB.GetName("MultMsg_WaitForFinishTimeout3", "Interface"));
				}
				else
				{
					ShowChatMessagePersonal(gc.nameDB.GetName("MultMsg_LevelEndTimeout3", "Interface"));
				}
			}
		}
		yield return new WaitForSeconds(15f);
		if ((gc.serverPlayer))
		{
			bool canProceed = true;
			bool mustYield = false;
			// At 30 s the host keeps waiting, frame by frame, while any player is knocked out or
			// is dead while possessing.
			do
			{
				mustYield = false;
				for (int i = 0; i < gc.playerAgentList.Count; i++)
				{
					if ((gc.playerAgentList[i].KnockedOut()) || ((gc.playerAgentList[i].dead && (gc.playerAgentList[i].possessing))))
					{
						mustYield = true;
					}
				}
				if (mustYield)
				{
					yield return null;
				}
			}
			while (mustYield);
			if ((canProceed))
			{
				if ((!CheckIfSuicided()) && (!finishedLevelAll))
				{
					CallRpcFinishLevelAll();
				}
			}
			else
			{
				WaitForEveryoneToFinishLevelTimeout(false);
			}
		}
	}

	/// <summary>
	/// Polls every 0.1 s. A player blocks the exit while alive or resurrecting and neither a ghost
	/// nor finished, while teleporting, while fallen in a hole with health above 0, or while
	/// knocked out.
	/// </summary>
	public IEnumerator WaitForEveryoneToFinishLevel()
	{
		bool everyoneFinished = false;
		bool atLeastOneFinished = false;
		bool canExit = false;
		do
		{
			everyoneFinished = true;
			atLeastOneFinished = false;
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent agent = gc.playerAgentList[i];
				if ((agent.finishedLevel))
				{
					atLeastOneFinished = true;
				}
				if (((((!agent.dead || agent.resurrect) && (!agent.ghost && !agent.finishedLevel)) ||
				       ((agent.teleporting || (agent.FellInHole() && agent.health > 0.0f)))) || (agent.KnockedOut())))
				{
					everyoneFinished = false;
				}
			}
			// Once the local player has finished, the timeout starts, but only with the end-level
			// timer enabled, no ending under way and no timeout already started.
			if ((gc.playerAgent.finishedLevel && (!startedWaitForEveryoneToFinishLevelTimeout) &&
			     (gc.ending.endingState == 0) &&
			     (gc.sessionDataBig.endLevelTimer)))
			{
				WaitForEveryoneToFinishLevelTimeout(true);
			}
			yield return new WaitForSeconds(0.1f);
			// Exit needs everyone finished and at least one finished. For example, with one player
			// finished and the other a dead ghost, both are true and the loop ends; with everyone
			// a ghost and no one finished, it keeps polling.
			if (((everyoneFinished ? 1 : 0) & (atLeastOneFinished ? 1 : 0)) != 0)
			{
				canExit = true;
			}
		} while (!canExit);
		bool flag = false;
		// Same suicide check as CheckIfSuicided, but the broadcast here is not gated on
		// serverPlayer.
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			if (gc.playerAgentList[i].suicided)
			{
				CallRpcAllDead(true);
				flag = true;
				gc.playerAgent.suiciding = true;
				break;
			}
		}
		if (!flag && (!finishedLevelAll))
		{
			CallRpcFinishLevelAll();
		}
	}

	/// <summary>
	/// On the host, marks the client's agent as finished and fake-dead, sends it through the exit,
	/// then broadcasts so every machine records it.
	/// </summary>
	[Command]
	public void CmdFinishLevel()
	{
		agent.finishedLevel = true;
		agent.finishedLevelImmediate = true;
		agent.fakeDead = true;
		gc.exitPoint.EmployeesExit(agent);
		CallRpcFinishLevel();
	}

	[ClientRpc]
	public void RpcFinishLevel()
	{
		// Every machine, the host included, hides this player's markers on both minimaps, matched
		// by player colour.
		gc.minimap.SetPlayerMarkerInactive(agent.playerColor);
		gc.minimapBig.SetPlayerMarkerInactive(agent.playerColor);
		if ((gc.serverPlayer))
		{
			agent.oma.finishedLevel = true;
			agent.objectMult.SendChatAnnouncement("FinishedLevel", "", "");
		}
		if ((!gc.serverPlayer))
		{
			agent.finishedLevel = true;
			agent.finishedLevelImmediate = true;
			agent.finishedLevelImmediateMult = true;
			agent.fakeDead = true;
		}
	}

	[ClientRpc]
	public void RpcFinishLevelAll()
	{
		// A local player still in the first character select, or not ready to enter, gets the
		// level-end timeout and is flagged as waiting instead of finishing now.
		if (gc.mainGUI.doingInitialCharacterSelect || gc.playerAgent.oma.notReadyToEnterLevel)
		{
			LevelEndTimeout(true);
			gc.playerAgent.objectMult.waitingForClientCharacterSelection = true;
		}
		else
		{
			StartCoroutine(FinishLevelAll2());
		}
	}
}
