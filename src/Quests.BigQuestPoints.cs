/*
 * Tracks, rewards and announces each player's big quest progress for the current floor, and it
 * does this on the server. AddBigQuestPoints turns an event name into a point change, chosen by
 * the agent's bigQuest string, and adds it to the networked bigQuestObjectCount. The two
 * coroutines set a pending flag, wait half a second and then call the matching Text2 method. That
 * method rechecks CheckIfBigQuestCompleteFloor, shows status text and clears the flag, so clearing
 * the flag during the wait cancels the message. Update drives quest ticking and copies changed
 * quest statuses onto the player's networked fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Quests : MonoBehaviour
{
	private IEnumerator SpawnBigQuestCompletedText(Agent myPlayer)
	{
		// The flag is set before the wait so that anything clearing it during the 0.5 seconds
		// stops the message from appearing.
		myPlayer.completingBigQuestLevel = true;
		yield return new WaitForSeconds(0.5f);
		if (myPlayer.completingBigQuestLevel)
		{
			this.SpawnBigQuestCompletedText2(myPlayer, false);
		}
		yield break;
	}

	public void SpawnBigQuestCompletedText2(Agent myPlayer, bool slower)
	{
		// Completion is judged at call time, so after the coroutine's delay it reflects the state
		// half a second later.
		if (this.CheckIfBigQuestCompleteFloor(myPlayer))
		{
			// The Doctor, Businessman, Firefighter and Bouncer quests get no announcement, text or
			// reward here, but completedBigQuestLevel is still set below. Remote players qualify
			// only once they are ready to enter and are not newly spawned.
			if (myPlayer.bigQuest != "Doctor" && myPlayer.bigQuest != "Businessman" && myPlayer.bigQuest != "Firefighter" && myPlayer.bigQuest != "Bouncer" && (myPlayer.localPlayer || (myPlayer.readyToEnterLevel && !myPlayer.justSpawnedMult)) && !myPlayer.finishedLevel)
			{
				myPlayer.objectMult.SendChatAnnouncement("CompletedBigQuest", string.Empty, string.Empty);
				if (slower)
				{
					this.gc.spawnerMain.SpawnStatusText(myPlayer, "BigQuestCompletedSlower", "BigQuest", "Interface");
				}
				else
				{
					this.gc.spawnerMain.SpawnStatusText(myPlayer, "BigQuestCompleted", "BigQuest", "Interface");
				}
				// The Guard reward finds the first agent flagged as guardTarget. It then counts
				// living (or teleporting or resurrecting), non-zombified agents that share that
				// agent's starting chunk and nonzero owner ID, and pays 50 per agent; for example,
				// 3 such agents give 150 money.
				if (myPlayer.bigQuest == "Guard")
				{
					int i = 0;
					Agent agent = null;
					for (int j = 0; j < this.gc.agentList.Count; j++)
					{
						Agent agent2 = this.gc.agentList[j];
						if (agent2.oma.guardTarget)
						{
							agent = agent2;
							for (int k = 0; k < this.gc.agentList.Count; k++)
							{
								Agent agent3 = this.gc.agentList[k];
								if (agent3.startingChunk == agent2.startingChunk && agent3.ownerID == agent2.ownerID && ((!agent3.dead || agent3.teleporting || agent3.resurrect) && !agent3.zombified) && agent3.ownerID != 0)
								{
									i++;
								}
							}
							// Only the first guard target found is counted.
							break;
						}
					}
					int num = i * 50;
					// When no target exists, i stays 0 and agent stays null, so this check is what
					// keeps agent from being used unset.
					if (num > 0)
					{
						InvItem invItem = new InvItem();
						invItem.invItemName = "Money";
						invItem.invItemCount = num;
						invItem.SetupDetails(false);
						myPlayer.inventory.AddItem(invItem);
						invItem.ShowPickingUpText(myPlayer);
						relStatus relCode = agent.relationships.GetRelCode(myPlayer);
						if (!agent.dead)
						{
							// The target thanks the player only if its relation to them is neither
							// Hostile nor Annoyed.
							if (relCode != relStatus.Hostile && relCode != relStatus.Annoyed)
							{
								agent.SayDialogue("ThanksForGuarding");
							}
							// In multiplayer, the server also tells clients to remove the target's
							// quest marker.
							if (this.gc.serverPlayer && this.gc.multiplayerMode)
							{
								this.gc.playerAgent.objectMult.CallRpcDestroyQuestMarker(agent.objectNetID);
							}
							UnityEngine.Object.Destroy(agent.nonQuestObjectMarker);
						}
					}
				}
			}
			// This is set whenever the floor is complete, whether or not any text was shown.
			myPlayer.completedBigQuestLevel = true;
		}
		// Cleared in every case, which ends any pending completion coroutine check.
		myPlayer.completingBigQuestLevel = false;
	}

	private IEnumerator SpawnBigQuestFailedText(Agent myPlayer)
	{
		myPlayer.failingBigQuestLevel = true;
		yield return new WaitForSeconds(0.5f);
		if (myPlayer.failingBigQuestLevel)
		{
			// The failure announcement is sent here, before Text2 rechecks the floor, whereas the
			// completion announcement is sent inside its Text2 method.
			myPlayer.objectMult.SendChatAnnouncement("FailedBigQuest", string.Empty, string.Empty);
			this.SpawnBigQuestFailedText2(myPlayer, false);
		}
		yield break;
	}

	public void SpawnBigQuestFailedText2(Agent myPlayer, bool slower)
	{
		if (!this.CheckIfBigQuestCompleteFloor(myPlayer))
		{
			if ((myPlayer.localPlayer || (myPlayer.readyToEnterLevel && !myPlayer.justSpawnedMult)) && !myPlayer.finishedLevel)
			{
				if (slower)
				{
					this.gc.spawnerMain.SpawnStatusText(myPlayer, "BigQuestFailedSlower", "BigQuest", "Interface");
				}
				else
				{
					this.gc.spawnerMain.SpawnStatusText(myPlayer, "BigQuestFailed", "BigQuest", "Interface");
				}
			}
			// Failure resets the completed flag, but only when the floor is actually not complete.
			myPlayer.completedBigQuestLevel = false;
		}
		myPlayer.failingBigQuestLevel = false;
	}

	/// <summary>
	/// These overloads pass null for whichever of otherAgent and myItem they do not take.
	/// </summary>
	public void AddBigQuestPoints(Agent myAgent, string pointsType)
	{
		this.AddBigQuestPoints(myAgent, null, null, pointsType);
	}

	public void AddBigQuestPoints(Agent myAgent, Agent otherAgent, string pointsType)
	{
		this.AddBigQuestPoints(myAgent, otherAgent, null, pointsType);
	}

	public void AddBigQuestPoints(Agent myAgent, InvItem myItem, string pointsType)
	{
		this.AddBigQuestPoints(myAgent, null, myItem, pointsType);
	}

	public void AddBigQuestPoints(Agent myAgent, Agent otherAgent, InvItem myItem, string pointsType)
	{
		// Points are counted only for players, and only on the server. Combinations that match no
		// branch leave num at 0, so the final write still happens but changes nothing.
		if (myAgent.isPlayer != 0 && this.gc.serverPlayer)
		{
			int num = 0;
			if (myAgent.bigQuest == "Cop")
			{
				if (pointsType == "KillInnocent")
				{
					// NoArrestXPLoss is checked first, so an agent with both traits loses nothing.
					// With no trait, killing an innocent costs 2 points and arresting one costs 1.
					if (myAgent.statusEffects.hasTrait("NoArrestXPLoss"))
					{
						num = 0;
					}
					else if (myAgent.statusEffects.hasTrait("LessArrestXPLoss"))
					{
						num = -1;
					}
					else
					{
						num = -2;
					}
				}
				else if (pointsType == "KillGuilty")
				{
					num = 1;
				}
				else if (pointsType == "ArrestInnocent")
				{
					if (myAgent.statusEffects.hasTrait("NoArrestXPLoss"))
					{
						num = 0;
					}
					else if (myAgent.statusEffects.hasTrait("LessArrestXPLoss"))
					{
						num = 0;
					}
					else
					{
						num = -1;
					}
				}
				else if (pointsType == "ArrestGuilty")
				{
					num = 2;
				}
			}
			else if (myAgent.bigQuest == "Doctor")
			{
				// A Dead event scores only for victims that are neither inhuman nor zombified, and
				// an Alive event takes a point away.
				if (pointsType == "Dead" && !otherAgent.inhuman && !otherAgent.zombified)
				{
					num = 1;
				}
				else if (pointsType == "Alive")
				{
					num = -1;
				}
			}
			else if (myAgent.bigQuest == "Bouncer")
			{
				if (pointsType == "BodyguardKill")
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Businessman")
			{
				if (pointsType == "Withdrawal")
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Firefighter")
			{
				if (pointsType == "FireDestroy")
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "ShapeShifter")
			{
				// The agent's own name must equal target1 and the victim's name must equal
				// target2.
				if (pointsType == "Neutralize" && myAgent.agentName == myAgent.oma.bigQuestTarget1 && otherAgent.agentName == myAgent.oma.bigQuestTarget2)
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Hacker")
			{
				if (pointsType == "InstallMalware")
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Werewolf")
			{
				if (pointsType == "BloodlustKill")
				{
					// Bloodlust kills count only while transforming and only below the total, so
					// these kills never push the count past bigQuestObjectCountTotal.
					if (myAgent.transforming && myAgent.oma.bigQuestObjectCount < myAgent.oma.bigQuestObjectCountTotal)
					{
						num = 1;
					}
				}
				else if (pointsType == "BloodlustRevert" && myAgent.oma.bigQuestObjectCount < myAgent.oma.bigQuestObjectCountTotal)
				{
					// Reverting before the total is reached throws away all progress.
					myAgent.oma.NetworkbigQuestObjectCount = 0;
				}
			}
			else if (myAgent.bigQuest == "Demolitionist")
			{
				if (pointsType == "Destruction")
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Bartender")
			{
				if (pointsType == "ServeDrink")
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Wrestler")
			{
				// The victim must be the target, have challengedToFight equal to 2 and have been
				// challenged by this agent.
				if (pointsType == "Neutralize" && otherAgent.agentName == myAgent.oma.bigQuestTarget1 && otherAgent.challengedToFight == 2 && otherAgent.challengedToFightAgent == myAgent)
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Slavemaster")
			{
				if (pointsType == "DeliverSlave")
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Hobo")
			{
				if (pointsType == "PutMoneyTowardHome")
				{
					// Hobo progress goes up by 50 per event rather than 1.
					num = 50;
				}
			}
			else if (myAgent.bigQuest == "Scientist")
			{
				if (pointsType == "Research")
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Courier")
			{
				if (pointsType == "DeliverPackage")
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Cannibal")
			{
				if (pointsType == "Cannibalize" && otherAgent.agentName == myAgent.oma.bigQuestTarget1)
				{
					num = 1;
				}
			}
			else if (myAgent.bigQuest == "Shopkeeper" && pointsType == "SellItem")
			{
				num = 1;
			}
			ObjectMultAgent oma = myAgent.oma;
			// The change is added to the current count and written through the Network-prefixed
			// property. Cop changes can be negative, and the sum is stored without limits.
			oma.NetworkbigQuestObjectCount = oma.bigQuestObjectCount + num;
		}
	}

	public bool BigQuestBasedOnTotal(Agent myAgent)
	{
		// Returns true for eight quest names and false for every other quest, including an unset
		// one.
		return myAgent.bigQuest == "Cop" || myAgent.bigQuest == "Doctor" || myAgent.bigQuest == "Hobo" || myAgent.bigQuest == "Businessman" || myAgent.bigQuest == "Firefighter" || myAgent.bigQuest == "Mafia" || myAgent.bigQuest == "Bouncer" || myAgent.bigQuest == "Courier";
	}

	private void Update()
	{
		// Quest logic runs only on the server, and not while the game restarts, a level
		// transitions or the level editor is active.
		if (this.gc.serverPlayer && !this.gc.loadLevel.restartingGame && !this.gc.levelTransitioning && !this.gc.levelEditing)
		{
			if (this.gc.loadComplete)
			{
				this.QuestUpdate();
			}
			// Big quest updates start at level 1, so level 0 is skipped.
			if (this.gc.sessionDataBig.curLevel >= 1)
			{
				this.BigQuestUpdate();
			}
			if (this.gc.multiplayerMode)
			{
				for (int i = 0; i < this.unchangingQuestList.Count; i++)
				{
					Quest quest = this.unchangingQuestList[i];
					// A status is copied only when its code differs from the last recorded one, so
					// each change is synced once.
					if (quest.questStatusCode != quest.previousQuestStatusCode)
					{
						quest.previousQuestStatus = quest.questStatus;
						quest.previousQuestStatusCode = quest.questStatusCode;
						// Only the first four unchanging quests map to questStatus1 to
						// questStatus4. Later entries update their previous values but are not
						// copied.
						if (i == 0)
						{
							this.gc.playerAgent.oma.questStatus1 = this.gc.playerAgent.oma.convertQuestStatusToInt(quest.questStatus);
						}
						else if (i == 1)
						{
							this.gc.playerAgent.oma.questStatus2 = this.gc.playerAgent.oma.convertQuestStatusToInt(quest.questStatus);
						}
						else if (i == 2)
						{
							this.gc.playerAgent.oma.questStatus3 = this.gc.playerAgent.oma.convertQuestStatusToInt(quest.questStatus);
						}
						else if (i == 3)
						{
							this.gc.playerAgent.oma.questStatus4 = this.gc.playerAgent.oma.convertQuestStatusToInt(quest.questStatus);
						}
					}
				}
			}
		}
	}

	public List<Quest> mainQuestList = new List<Quest>();

	public List<Quest> unchangingQuestList = new List<Quest>();

	public List<string> questItemsGiven = new List<string>();

	public List<string> questRetrieveItemsGiven = new List<string>();

	public List<string> levelQuestTypes = new List<string>();

	public List<PlayfieldObject> bigQuestObjectList = new List<PlayfieldObject>();

	public List<Coroutine> questCoroutineList = new List<Coroutine>();

	public List<int> triedBigQuestChunks = new List<int>();

	public List<Agent> streamingQuestAgentList = new List<Agent>();

	public List<QuestLight> mainQuestListLight = new List<QuestLight>();

	private int[] bigQuestUpdateTimer = new int[10];
}
