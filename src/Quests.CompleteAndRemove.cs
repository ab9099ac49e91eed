/*
 * Runs an accepted quest from acceptance to removal. AddQuestLight attaches a quest to an agent
 * and makes escort or rescue targets loyal to the players. CompleteQuest checks whether the
 * rewards fit, takes the target items, releases escorted agents, gives out rewards and skill
 * points, then marks the quest Done and passes it to RemoveQuest. RemoveQuest takes the quest out
 * of the agent's list and mainQuestList, updates every player's quest sheet buttons, and sets
 * floorComplete. Shared state is mainQuestList, gc.playerAgentList and each player's
 * chooseQuestButtonList; SetQuestProgress keeps the status string and status code in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Quests : MonoBehaviour
{

	/// <summary>
	/// Marks the quest accepted on both the quest and the agent. The wasAccepted flag set here is
	/// what later lets SetQuestProgress restore "Accepted" and lets RemoveQuest reselect another
	/// quest on the sheets.
	/// </summary>
	public void AddQuestLight(Agent myAgent, Quest myQuest)
	{
		myAgent.myQuests.Add(myQuest);
		myQuest.questStatus = "Accepted";
		myQuest.questStatusCode = questStatusType.Accepted;
		myQuest.wasAccepted = true;
		myQuest.player = myAgent;
		// With a quest giver, every player gets this quest as their teleport quest; RemoveQuest
		// resets all of them again.
		if ((bool)myQuest.questGiver)
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent obj = gc.playerAgentList[i];
				obj.SetTeleportQuest(myQuest);
			}
		}
		// questTarget1 is cast to Agent, so an Escort quest must target an agent. Each player and
		// the target become mutually Loyal unless the target is already Aligned, and the target
		// then joins the party and follows the player.
		if (myQuest.questType == "Escort")
		{
			Agent agent = (Agent)myQuest.questTarget1;
			for (int j = 0; j < gc.playerAgentList.Count; j++)
			{
				if (agent.relationships.GetRel(gc.playerAgentList[j]) != "Aligned")
				{
					agent.relationships.SetRel(gc.playerAgentList[j], "Loyal");
					gc.playerAgentList[j].relationships.SetRel(agent, "Loyal");
				}
			}
			agent.relationships.JoinParty(myQuest.player);
			agent.job = "Follow";
			agent.jobCode = jobType.Follow;
			agent.SetEmployer(myQuest.player);
			agent.SetTraversable("");
			agent.SetFollowing(myQuest.player);
			agent.prisonEscape = 0;
		}
		// Rescue and FreeSlave targets only get the mutual loyalty below and do not join the party
		// here; Escort quests return at this point.
		if (!(myQuest.questType == "Rescue") && !(myQuest.questType == "FreeSlave"))
		{
			return;
		}
		Agent agent2 = (Agent)myQuest.questTarget1;
		for (int k = 0; k < gc.playerAgentList.Count; k++)
		{
			if (agent2.relationships.GetRel(gc.playerAgentList[k]) != "Aligned")
			{
				agent2.relationships.SetRel(gc.playerAgentList[k], "Loyal");
				gc.playerAgentList[k].relationships.SetRel(agent2, "Loyal");
			}
		}
	}

	/// <summary>
	/// Compares the free inventory slots (num) with the slots the rewards would take (num2).
	/// Example: a quest that is not a retrieve type, two non-stackable rewards and one empty slot
	/// give num 1 and num2 2, so the result is false and CompleteQuest drops the rewards instead of
	/// adding them.
	/// </summary>
	public bool AgentHasSpaceForReward(Agent myAgent, Quest myQuest)
	{
		if (myQuest.reward1 == null)
		{
			return true;
		}
		if (myQuest.reward1.invItemName == "Nugget")
		{
			return true;
		}
		int num = 0;
		int num2 = 0;
		// With no agent given, the agent is looked up from quest.player. If that fails it falls
		// back to gc.playerAgent, and quest.player is rewritten to match.
		if (!myAgent)
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				if (myQuest.player == gc.playerAgentList[i])
				{
					myAgent = gc.playerAgentList[i];
				}
			}
		}
		if (!myAgent)
		{
			myAgent = gc.playerAgent;
			myQuest.player = myAgent;
		}
		// For the retrieve-type quests, one extra free slot is counted when the temp slot does not
		// hold the first target item, because CompleteQuest removes one target item after this
		// check.
		if ((myQuest.questType == "Retrieve" || myQuest.questType == "Deliver" || myQuest.questType == "KillAndRetrieve" || myQuest.questType == "RetrieveDontKill" || myQuest.questType == "DestroyAndRetrieve") && myAgent.inventory.tempSlot.invItemName != myQuest.questTargetName1)
		{
			num++;
		}
		foreach (InvItem invItem in myAgent.inventory.InvItemList)
		{
			// An empty slot is a non-null item whose name is null or empty.
			if (invItem != null && (invItem.invItemName == null || invItem.invItemName == ""))
			{
				num++;
			}
		}
		// A stackable reward that the agent already holds takes no new slot.
		if (myQuest.reward1 != null && (!myQuest.reward1.stackable || !myAgent.inventory.HasItem(myQuest.reward1.invItemName)))
		{
			num2++;
		}
		if (myQuest.reward2 != null && (!myQuest.reward2.stackable || !myAgent.inventory.HasItem(myQuest.reward2.invItemName)))
		{
			num2++;
		}
		if (num2 > num)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each stage runs in its own try block, so a failure only logs its numbered error and the
	/// later stages still run.
	/// </summary>
	public void CompleteQuest(Agent myAgent, Quest myQuest)
	{
		Debug.Log("Complete Quest: " + myQuest.questType + " - " + myQuest.questGiver + " - " + myAgent);
		try
		{
			if (!myAgent)
			{
				for (int i = 0; i < gc.playerAgentList.Count; i++)
				{
					if (myQuest.player == gc.playerAgentList[i])
					{
						myAgent = gc.playerAgentList[i];
					}
				}
			}
			if ((bool)myAgent && (bool)myQuest.questEnder)
			{
				if (myQuest.questEnder.relationships.GetRel(myAgent) != "Aligned" && myQuest.questEnder.relationships.GetRel(myAgent) != "Loyal")
				{
					myQuest.questEnder.relationships.SetRel(myAgent, "Friendly");
				}
				myQuest.questEnder.agentInteractions.BecomeFriendlyWithAlliesAllInChunk(myQuest.questEnder, myAgent);
			}
		}
		catch
		{
			Debug.LogError("Complete Quest Error 1");
		}
		// Computed before the target items are taken below, so the free-slot count matches
		// AgentHasSpaceForReward's assumptions.
		bool flag = AgentHasSpaceForReward(myAgent, myQuest);
		try
		{
			if (myQuest.questType == "Retrieve" || myQuest.questType == "Deliver" || myQuest.questType == "KillAndRetrieve" || myQuest.questType == "RetrieveDontKill" || myQuest.questType == "DestroyAndRetrieve")
			{
				// flag2 and flag3 limit removal to one item for each target name. num tracks the
				// list index k and is passed to SubtractFromItemCount.
				bool flag2 = false;
				bool flag3 = false;
				int num = 0;
				for (int k = 0; k < myAgent.inventory.InvItemList.Count; k++)
				{
					InvItem invItem = myAgent.inventory.InvItemList[k];
					if (invItem.invItemName == myQuest.questTargetName1 && !flag2)
					{
						flag2 = true;
						myAgent.inventory.SubtractFromItemCount(num, 1, false);
						myAgent.objectMult.DestroyInvItemByName(invItem);
					}
					if (invItem.invItemName == myQuest.questTargetName2 && !flag3)
					{
						flag3 = true;
						myAgent.inventory.SubtractFromItemCount(num, 1, false);
						myAgent.objectMult.DestroyInvItemByName(invItem);
					}
					num++;
				}
			}
		}
		catch
		{
			Debug.LogError("Complete Quest Error 2");
		}
		try
		{
			// FindBombs removes every matching item from every player, then stops the clock, the
			// ExplodeGiant sound and the level feeling.
			if (myQuest.questType == "FindBombs")
			{
				for (int l = 0; l < gc.playerAgentList.Count; l++)
				{
					for (int m = 0; m < gc.playerAgentList[l].inventory.InvItemList.Count; m++)
					{
						InvItem invItem2 = gc.playerAgentList[l].inventory.InvItemList[m];
						if (invItem2.invItemName == myQuest.questTargetName1)
						{
							gc.playerAgentList[l].inventory.DestroyItem(invItem2);
							gc.playerAgentList[l].objectMult.DestroyInvItemByName(invItem2);
						}
					}
				}
				gc.clock.StopClock();
				gc.audioHandler.Stop(gc.playerAgent, "ExplodeGiant");
				gc.levelFeelingsScript.EndLevelFeeling();
			}
		}
		catch
		{
			Debug.LogError("Complete Quest Error 3");
		}
		try
		{
			// The rescued or escorted agent leaves the party, drops its job and employer, takes
			// its current position and angle as its new start, and has its health restored after a
			// delay through the SetHealthDelay coroutine.
			if (myQuest.questType == "Rescue" || myQuest.questType == "Escort")
			{
				Agent agent = (Agent)myQuest.questTarget1;
				agent.relationships.LeaveParty(myAgent);
				agent.job = "";
				agent.jobCode = jobType.None;
				agent.jobBig = "";
				agent.jobBigCode = jobType.None;
				agent.SetFollowing(null);
				agent.SetEmployer(null);
				agent.SetTraversable("");
				agent.prisonEscape = 0;
				agent.SetDefaultGoal("Idle");
				agent.startingPosition = agent.tr.position;
				agent.startingAngle = (int)agent.tr.eulerAngles.z;
				agent.settingNewHealth = true;
				// halfEndurance is kept while the HalfHealth challenge is active.
				if (!gc.challenges.Contains("HalfHealth"))
				{
					agent.halfEndurance = false;
				}
				agent.halfEndurancePlus = false;
				agent.halfEndurancePlus2 = false;
				agent.halfEndurancePlus3 = false;
				agent.SetEndurance(agent.enduranceStatMod);
				agent.StartCoroutine(agent.SetHealthDelay(agent.healthMax));
				agent.oma.rescuingForQuest = false;
				// The players' side ends Neutral. The agent's side is set Neutral, then
				// SetupRelationshipOriginal may change it, and anything that is not Aligned or
				// Loyal is then forced to Loyal.
				for (int n = 0; n < gc.playerAgentList.Count; n++)
				{
					agent.relationships.SetRel(gc.playerAgentList[n], "Neutral");
					agent.relationships.SetupRelationshipOriginal(gc.playerAgentList[n]);
					gc.playerAgentList[n].relationships.SetRel(agent, "Neutral");
					if (agent.relationships.GetRel(gc.playerAgentList[n]) != "Aligned" && agent.relationships.GetRel(gc.playerAgentList[n]) != "Loyal")
					{
						agent.relationships.SetRel(gc.playerAgentList[n], "Loyal");
					}
				}
			}
		}
		catch
		{
			Debug.LogError("Complete Quest Error 4");
		}
		try
		{
			// In multi-player modes a dead or ghost completer hands the rewards to a random
			// living, non-ghost player. If there is none, myAgent is kept.
			if ((gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode) && (myAgent.dead || myAgent.ghost))
			{
				List<Agent> list = new List<Agent>();
				for (int num2 = 0; num2 < gc.playerAgentList.Count; num2++)
				{
					if (!gc.playerAgentList[num2].dead && !gc.playerAgentList[num2].ghost)
					{
						list.Add(gc.playerAgentList[num2]);
					}
				}
				if (list.Count > 0)
				{
					int index = Random.RandomRange(0, list.Count);
					myAgent = list[index];
				}
			}
		}
		catch
		{
			Debug.LogError("Complete Quest Error 5");
		}
		try
		{
			if (myQuest.reward1 != null)
			{
				// A TwitchMystery reward is never added as an item; in Twitch mode outside
				// multiplayer it opens a reward menu after a delay instead.
				if (myQuest.reward1.invItemName != "TwitchMystery")
				{
					// Pickup sounds are muted while rewards are added. Without space both rewards
					// are dropped; otherwise both are added with their counts.
					myAgent.inventory.DontPlayPickupSounds(yesNo: true);
					if (!flag)
					{
						if (myQuest.reward1 != null)
						{
							myAgent.inventory.DropNewItem(myQuest.reward1);
						}
						if (myQuest.reward2 != null)
						{
							myAgent.inventory.DropNewItem(myQuest.reward2);
						}
					}
					else
					{
						if (myQuest.reward1 != null)
						{
							myAgent.inventory.AddItem(myQuest.reward1.invItemName, myQuest.reward1.invItemCount);
						}
						if (myQuest.reward2 != null)
						{
							myAgent.inventory.AddItem(myQuest.reward2.invItemName, myQuest.reward2.invItemCount);
						}
					}
					myAgent.inventory.DontPlayPickupSounds(yesNo: false);
				}
				else if ((gc.twitchMode || (gc.sessionDataBig.twitchOn && gc.sessionDataBig.twitchRewards)) && !gc.multiplayerMode)
				{
					StartCoroutine(GetTwitchReward(myAgent, myQuest));
				}
			}
		}
		catch
		{
			Debug.LogError("Complete Quest Error 6");
		}
		try
		{
			// Only quests with a quest giver grant missionElectionBonus. The server sends an RPC
			// when the agent is not the local player.
			if (myQuest.hasQuestGiver)
			{
				myAgent.missionElectionBonus = true;
				if (gc.serverPlayer && !myAgent.localPlayer)
				{
					myAgent.objectMult.CallRpcGiveMissionElectionBonus();
				}
			}
			// The completer gets full points; in multi-player modes every other player gets the
			// reduced amount (fullPoints false).
			StartCoroutine(SkillPointsLate(myAgent, myQuest, fullPoints: true));
			if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode)
			{
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					if (gc.playerAgentList[j] != myAgent)
					{
						StartCoroutine(SkillPointsLate(gc.playerAgentList[j], myQuest, fullPoints: false));
					}
				}
			}
		}
		catch
		{
			Debug.LogError("Complete Quest Error 7");
		}
		// Started before the status becomes Done and the quest is removed.
		StartCoroutine(gc.mainGUI.questNotification.MissionComplete(myQuest.reward1, myQuest.reward2, myAgent, myQuest));
		try
		{
			if (gc.challenges.Contains("TimeLimitQuestsGiveMoreTime"))
			{
				gc.clock.AddMoreTime(60, showStatusText: true, myAgent);
			}
			myQuest.questStatus = "Done";
			myQuest.questStatusCode = questStatusType.Done;
			// The status was just set to Done, so RemoveQuest takes its Done branch and removes
			// the quest from mainQuestList.
			RemoveQuest(myAgent, myQuest);
			// Clears the giver's and the ender's links to this quest; questEnder is dereferenced
			// here whenever questGiver is set.
			if ((bool)myQuest.questGiver)
			{
				myQuest.questGiver.questGiverQuest = null;
				myQuest.questEnder.questEnderQuest = null;
				myQuest.questGiver.hasQuestGiverQuest = false;
				myQuest.questEnder.hasQuestEnderQuest = false;
			}
			if (!gc.multiplayerMode)
			{
				gc.playerAgent.mainGUI.HideQuestSheet();
			}
		}
		catch
		{
			Debug.LogError("Complete Quest Error 8");
		}
	}

	/// <summary>
	/// Waits 0.4 s and, unless the game is over, stores the quest in twitchQuest and opens the
	/// "Rewards" scrolling menu for the agent.
	/// </summary>
	public IEnumerator GetTwitchReward(Agent myAgent, Quest myQuest)
	{
		yield return new WaitForSeconds(0.4f);
		if (!gc.mainGUI.questNotification.gameIsOver)
		{
			twitchQuest = myQuest;
			gc.mainGUI.ShowScrollingMenu("Rewards", null, myAgent);
		}
	}

	/// <summary>
	/// Runs 0.1 s later and does nothing during a level transition. A FindBombs quest without a
	/// chosen chunk gives CompleteMissionFindBombs. Full points scale with the chunk's difficulty
	/// (2 without a chunk) and add bonuses. Reduced points go only to agents whose health is not
	/// zero.
	/// </summary>
	public IEnumerator SkillPointsLate(Agent myAgent, Quest myQuest, bool fullPoints)
	{
		yield return new WaitForSeconds(0.1f);
		if (!gc.levelTransitioning)
		{
			if (!myQuest.chosenChunk && myQuest.questType == "FindBombs")
			{
				if (myQuest.questType == "FindBombs")
				{
					myAgent.skillPoints.AddPoints("CompleteMissionFindBombs", 1);
				}
			}
			else if (fullPoints)
			{
				if ((bool)myQuest.chosenChunk)
				{
					myAgent.skillPoints.AddPoints("CompleteMission", myQuest.chosenChunk.difficultyLevel);
				}
				else
				{
					myAgent.skillPoints.AddPoints("CompleteMission", 2);
				}
				bool flag = true;
				bool flag2 = true;
				// Reads entries 0 to 9 of angeredOnQuest and killedOnQuest, so both need at least
				// ten entries. A single set flag cancels the matching bonus.
				for (int i = 0; i < 10; i++)
				{
					if (myQuest.angeredOnQuest[i])
					{
						flag = false;
					}
					if (myQuest.killedOnQuest[i])
					{
						flag2 = false;
					}
				}
				if (flag)
				{
					myAgent.skillPoints.AddPoints("NotAlertedBonus");
				}
				if (flag2)
				{
					myAgent.skillPoints.AddPoints("NoKillBonus");
				}
			}
			else if (myAgent.health != 0f)
			{
				if ((bool)myQuest.chosenChunk)
				{
					myAgent.skillPoints.AddPoints("CompleteMissionReduced", myQuest.chosenChunk.difficultyLevel);
				}
				else
				{
					myAgent.skillPoints.AddPoints("CompleteMissionReduced", 2);
				}
			}
		}
	}

	/// <summary>
	/// Failed and Done quests leave the agent and mainQuestList. Any other status returns the quest
	/// to NotAccepted with no buttons and no player, and it stays in mainQuestList.
	/// </summary>
	public void RemoveQuest(Agent myAgent, Quest myQuest)
	{
		if (myQuest.questStatus == "Failed")
		{
			if ((bool)myAgent)
			{
				myAgent.myQuests.Remove(myQuest);
			}
			mainQuestList.Remove(myQuest);
		}
		else if (myQuest.questStatus == "Done")
		{
			if ((bool)myAgent)
			{
				myAgent.myQuests.Remove(myQuest);
			}
			mainQuestList.Remove(myQuest);
		}
		else
		{
			myQuest.questStatus = "NotAccepted";
			myQuest.questStatusCode = questStatusType.NotAccepted;
			myQuest.chooseQuestButton = null;
			myQuest.chooseQuestButton2 = null;
			if ((bool)myAgent)
			{
				myAgent.myQuests.Remove(myQuest);
			}
			myQuest.player = null;
		}
		// Teleport quests are reset for every player after any removal.
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			gc.playerAgentList[i].ResetTeleportQuest();
		}
		int ownerQuestCount = 0;
		if ((bool)myAgent)
		{
			ownerQuestCount = myAgent.myQuests.Count;
		}
		// If the owner still has quests and this one was accepted, the owner's first remaining
		// quest is pressed on each player's sheet. Otherwise every sheet's myQuest is cleared.
		if (ownerQuestCount > 0)
		{
			if (myQuest.wasAccepted)
			{
				foreach (ChooseQuestButton chooseQuestButton in gc.playerAgent.mainGUI.questSheetScript.chooseQuestButtonList)
				{
					if (chooseQuestButton.quest == myAgent.myQuests[0])
					{
						chooseQuestButton.PressedChoose();
					}
				}
				if (gc.coopMode || gc.fourPlayerMode)
				{
					foreach (ChooseQuestButton chooseQuestButton2 in gc.playerAgent2.mainGUI.questSheetScript.chooseQuestButtonList)
					{
						if (chooseQuestButton2.quest == myAgent.myQuests[0])
						{
							chooseQuestButton2.PressedChoose();
						}
					}
					if (gc.fourPlayerMode)
					{
						foreach (ChooseQuestButton chooseQuestButton3 in gc.playerAgent3.mainGUI.questSheetScript.chooseQuestButtonList)
						{
							if (chooseQuestButton3.quest == myAgent.myQuests[0])
							{
								chooseQuestButton3.PressedChoose();
							}
						}
						foreach (ChooseQuestButton chooseQuestButton4 in gc.playerAgent4.mainGUI.questSheetScript.chooseQuestButtonList)
						{
							if (chooseQuestButton4.quest == myAgent.myQuests[0])
							{
								chooseQuestButton4.PressedChoose();
							}
						}
					}
				}
			}
		}
		else
		{
			gc.playerAgent.mainGUI.questSheetScript.myQuest = null;
			if (gc.coopMode || gc.fourPlayerMode)
			{
				gc.playerAgent2.mainGUI.questSheetScript.myQuest = null;
				if (gc.fourPlayerMode)
				{
					gc.playerAgent3.mainGUI.questSheetScript.myQuest = null;
					gc.playerAgent4.mainGUI.questSheetScript.myQuest = null;
				}
			}
		}
		// buttonIndex is the removed button's position. The buttons after it each move up 32 units
		// to close the gap. The break is needed because the list was just changed inside the
		// foreach.
		int buttonIndex = 0;
		foreach (ChooseQuestButton chooseQuestButton5 in gc.playerAgent.mainGUI.questSheetScript.chooseQuestButtonList)
		{
			if (chooseQuestButton5.quest == myQuest)
			{
				Object.Destroy(chooseQuestButton5.gameObject);
				gc.playerAgent.mainGUI.questSheetScript.chooseQuestButtonList.Remove(chooseQuestButton5);
				for (int j = buttonIndex; j < gc.playerAgent.mainGUI.questSheetScript.chooseQuestButtonList.Count; j++)
				{
					ChooseQuestButton chooseQuestButton6 = gc.playerAgent.mainGUI.questSheetScript.chooseQuestButtonList[j];
					chooseQuestButton6.transform.localPosition = new Vector3(chooseQuestButton6.transform.localPosition.x, chooseQuestButton6.transform.localPosition.y + 32f, chooseQuestButton6.transform.localPosition.z);
				}
				break;
			}
			buttonIndex++;
		}
		if (gc.coopMode || gc.fourPlayerMode)
		{
			for (int k = 0; k < gc.playerAgentList.Count; k++)
			{
				Agent agent = gc.playerAgentList[k];
				// Agents with isPlayer 1 are skipped here; the loop above already handled
				// gc.playerAgent's sheet.
				if (agent.isPlayer == 1)
				{
					continue;
				}
				buttonIndex = 0;
				foreach (ChooseQuestButton chooseQuestButton7 in agent.mainGUI.questSheetScript.chooseQuestButtonList)
				{
					if (chooseQuestButton7.quest == myQuest)
					{
						Object.Destroy(chooseQuestButton7.gameObject);
						agent.mainGUI.questSheetScript.chooseQuestButtonList.Remove(chooseQuestButton7);
						for (int l = buttonIndex; l < agent.mainGUI.questSheetScript.chooseQuestButtonList.Count; l++)
						{
							ChooseQuestButton chooseQuestButton8 = agent.mainGUI.questSheetScript.chooseQuestButtonList[l];
							chooseQuestButton8.transform.localPosition = new Vector3(chooseQuestButton8.transform.localPosition.x, chooseQuestButton8.transform.localPosition.y + 32f, chooseQuestButton8.transform.localPosition.z);
						}
						break;
					}
					buttonIndex++;
				}
			}
		}
		// floorComplete is set when every quest left in mainQuestList has a quest giver, including
		// when the list is empty. Example: removing the last quest leaves allHaveGivers true.
		bool allHaveGivers = true;
		foreach (Quest mainQuest in mainQuestList)
		{
			if (!mainQuest.questGiver)
			{
				allHaveGivers = false;
			}
		}
		if (allHaveGivers)
		{
			floorComplete = true;
			if (gc.multiplayerMode)
			{
				gc.playerAgent.objectMult.CallRpcFloorComplete();
			}
		}
		if (!gc.multiplayerMode && myQuest.wasAccepted)
		{
			gc.playerAgent.mainGUI.HideQuestSheet();
			if (gc.coopMode || gc.fourPlayerMode)
			{
				gc.playerAgent2.mainGUI.HideQuestSheet();
				if (gc.fourPlayerMode)
				{
					gc.playerAgent3.mainGUI.HideQuestSheet();
					gc.playerAgent4.mainGUI.HideQuestSheet();
				}
			}
		}
	}

	/// <summary>
	/// Removes the object only from the first quest whose list contains it.
	/// </summary>
	public void RemoveObjectFromQuestLists(ObjectReal myObject)
	{
		for (int i = 0; i < mainQuestList.Count; i++)
		{
			if (mainQuestList[i].questObjectList.Contains(myObject))
			{
				mainQuestList[i].questObjectList.Remove(myObject);
				break;
			}
		}
	}

	/// <summary>
	/// Removes the agent only from the first quest whose list contains it.
	/// </summary>
	public void RemoveAgentFromQuestLists(Agent myAgent)
	{
		for (int i = 0; i < mainQuestList.Count; i++)
		{
			if (mainQuestList[i].questAgentList.Contains(myAgent))
			{
				mainQuestList[i].questAgentList.Remove(myAgent);
				break;
			}
		}
	}

	/// <summary>
	/// Unknown strings, including null, map to NotAccepted through the default case.
	/// </summary>
	public questStatusType GetQuestStatusCode(string myQuestStatus)
	{
		switch (myQuestStatus)
		{
		default:
			return questStatusType.NotAccepted;
		case "NotAccepted":
			return questStatusType.NotAccepted;
		case "Accepted":
			return questStatusType.Accepted;
		case "Done":
			return questStatusType.Done;
		case "Failed":
			return questStatusType.Failed;
		case "Completed":
			return questStatusType.Completed;
		}
	}

	public void SetQuestProgress(Quest myQuest, string questStatus)
	{
		SetQuestProgress(myQuest, questStatus, null);
	}

	/// <summary>
	/// Nothing changes once the game is over. "Accepted" is only restored on quests that were
	/// accepted before. Other statuses are ignored on NotAccepted quests. The first "Completed" on
	/// a quest with a giver points every player's teleport quest at it, guarded by setTeleportOnce.
	/// </summary>
	public void SetQuestProgress(Quest myQuest, string questStatus, string extraDetails)
	{
		if (gc.questNotification.gameIsOver)
		{
			return;
		}
		if (questStatus == "Failed")
		{
			myQuest.questStatus = "Failed";
			myQuest.questStatusCode = questStatusType.Failed;
			myQuest.failureReason = extraDetails;
			gc.audioHandler.Play(myQuest.player, "QuestFail");
			Debug.Log("QUESTFAIL: " + myQuest.questType + " - " + extraDetails);
		}
		else if (questStatus == "Accepted")
		{
			if (myQuest.wasAccepted)
			{
				myQuest.questStatus = "Accepted";
				myQuest.questStatusCode = questStatusType.Accepted;
			}
		}
		else if (myQuest.questStatus != "NotAccepted")
		{
			myQuest.questStatus = questStatus;
			myQuest.questStatusCode = GetQuestStatusCode(questStatus);
			if (questStatus == "Completed" && (bool)myQuest.questGiver && !myQuest.setTeleportOnce)
			{
				myQuest.setTeleportOnce = true;
				for (int i = 0; i < gc.playerAgentList.Count; i++)
				{
					Agent agent = gc.playerAgentList[i];
					agent.SetTeleportQuest(myQuest);
				}
			}
		}
	}

	/// <summary>
	/// Gives the quest to the player with the highest tally. Slot i matches isPlayer i+1, and the
	/// strict comparison keeps the earlier slot on ties. Example: tallies 3, 5, 5 give the quest to
	/// player 2.
	/// </summary>
	public void doPlayerTally(Quest quest)
	{
		if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
		{
			return;
		}
		int num = 0;
		bool flag = false;
		for (int i = 0; i < 10; i++)
		{
			if (quest.playerTally[i] <= num)
			{
				continue;
			}
			for (int j = 0; j < gc.playerAgentList.Count; j++)
			{
				if (gc.playerAgentList[j].isPlayer == i + 1)
				{
					quest.player = gc.playerAgentList[j];
				}
			}
			num = quest.playerTally[i];
			flag = true;
		}
		if (flag)
		{
			return;
		}
		// With no positive tally, the quest goes to a random non-ghost player who is alive or only
		// fake-dead, or to gc.playerAgent if there is none.
		quest.player = gc.playerAgent;
		List<Agent> list = new List<Agent>();
		for (int k = 0; k < gc.playerAgentList.Count; k++)
		{
			if (!gc.playerAgentList[k].dead || gc.playerAgentList[k].fakeDead)
			{
				if (!gc.playerAgentList[k].ghost)
				{
					list.Add(gc.playerAgentList[k]);
				}
			}
		}
		if (list.Count > 0)
		{
			int index = Random.Range(0, list.Count);
			quest.player = list[index];
		}
	}
}
