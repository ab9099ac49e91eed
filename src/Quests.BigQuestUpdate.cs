/*
 * Recomputes each player's big-quest progress on every call, in three passes. The first pass walks
 * the player list. It scans agents, objects and items, picks targets, and spawns targets or crates
 * for the quest types that need that. The second pass tallies the shared bigQuestObjectList by
 * type into each matching player's temp fields. The last pass copies those temps into the oma
 * fields and starts the completion or failure text coroutines. The temps are zeroed only in the
 * first pass and only added to in the second, so the passes must run in this order. Several quest
 * types keep per-player state across calls through bigQuestUpdateTimer, setUpBigQuestDetails and
 * the oma target strings.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class Quests : MonoBehaviour
{
	/// <summary>
	/// Reads and writes state owned by gc, each player's oma and this component's
	/// bigQuestObjectList, timers and flags, so its results depend on earlier calls.
	/// </summary>
	public void BigQuestUpdate()
	{
		// Once early loading has finished, CanHaveBigQuest(null) is evaluated a single time and
		// cached. If it returned false, every later call exits here before touching any player.
		// Before loadCompleteEarly the gate is skipped entirely and the method always runs.
		if (gc.loadCompleteEarly)
		{
			if (!determinedIfCanHaveBigQuests)
			{
				canHaveBigQuestsAllPlayers = CanHaveBigQuest(null);
				determinedIfCanHaveBigQuests = true;
				if (!canHaveBigQuestsAllPlayers)
				{
					return;
				}
			}
			else if (!canHaveBigQuestsAllPlayers)
			{
				return;
			}
		}
		// Both arrays are indexed by player slot. A true entry means that quest's case keeps its
		// own oma count (first array) or oma total (second array), so the final pass must not
		// overwrite it with the temp value.
		bool[] countHandledByQuest = new bool[gc.playerAgentList.Count];
		bool[] totalHandledByQuest = new bool[gc.playerAgentList.Count];
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			Agent agent = gc.playerAgentList[i];
			// The temps start from zero on each call. The cases below and the bigQuestObjectList
			// pass then only add to them or assign them.
			agent.bigQuestObjectCountTemp = 0;
			agent.bigQuestObjectCountTotalTemp = 0;
			switch (agent.bigQuest)
			{
			// These three quests do nothing here. Their totals and counts come entirely from the
			// bigQuestObjectList pass, and both are copied to oma at the end.
			case "Gangbanger":
				continue;
			case "GangbangerB":
				continue;
			case "MechPilot":
				continue;
			// Guard: re-checks every agent flagged as a guard target, retires targets that died or
			// turned Hostile or Annoyed toward this player, and may pick a replacement. It then
			// derives the temp total from numGuardSequence.
			case "Guard":
			{
				bool hasGuardTarget = false;
				bool guardTargetKilled = false;
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					// Any agent carrying the guardTarget flag at scan time sets hasGuardTarget
					// below, even if it is retired in this same pass.
					if (gc.agentList[j].oma.guardTarget)
					{
						relStatus relCode = gc.agentList[j].relationships.GetRelCode(agent);
						if (gc.agentList[j].dead || relCode == relStatus.Hostile || relCode == relStatus.Annoyed)
						{
							// A retired target is only replaced while no agent anywhere has
							// guardTargetKill set.
							bool anyGuardTargetKill = false;
							for (int k = 0; k < gc.agentList.Count; k++)
							{
								if (gc.agentList[k].guardTargetKill)
								{
									anyGuardTargetKill = true;
									break;
								}
							}
							if (!anyGuardTargetKill)
							{
								// The retired target's starting chunk is remembered so later
								// candidate searches skip it. When the chunk is 0 and nothing was
								// recorded yet, 9999 is added instead, so the list is never empty
								// after a retirement.
								if (gc.agentList[j].startingChunk != 0)
								{
									triedBigQuestChunks.Add(gc.agentList[j].startingChunk);
								}
								if (triedBigQuestChunks.Count == 0)
								{
									triedBigQuestChunks.Add(9999);
								}
								gc.agentList[j].oma.guardTarget = false;
								if (gc.agentList[j].nonQuestObjectMarker != null)
								{
									Object.Destroy(gc.agentList[j].nonQuestObjectMarker.gameObject);
								}
								if (gc.multiplayerMode && gc.serverPlayer)
								{
									gc.playerAgent.objectMult.CallRpcDestroyQuestMarker(gc.agentList[j].objectNetID);
								}
								List<Agent> candidates = new List<Agent>();
								List<int> candidateChunks = new List<int>();
								// Only the server searches for a new target. Clients just see the
								// old flag cleared and the marker removed.
								if (gc.serverPlayer)
								{
									// No replacement is sought on levels with a mayor, on WarZone
									// levels with theme 2, or on Lockdown or Ooze levels.
									if (!gc.loadLevel.LevelContainsMayor() && !(gc.levelFeeling == "WarZone" && gc.levelTheme == 2) && gc.levelFeeling != "Lockdown" && gc.levelFeeling != "Ooze")
									{
										for (int l = 0; l < gc.agentList.Count; l++)
										{
											Agent candidate = gc.agentList[l];
											// A candidate must be a living, visible, human,
											// non-player NPC with a real starting chunk and a
											// nonzero ownerID. It must not be in the retired
											// target's chunk (unless that chunk is 0), and it must
											// not be one of the listed agent names. An agent with
											// nonzero modProtectsProperty is skipped unless the
											// value is 2 and this player's slot i is above 0.
											if (candidate.isPlayer != 0 || candidate.dead || candidate.objectAgent || candidate.oma.rioter || candidate.ghost || candidate.inhuman || candidate.beast || candidate.zombified || candidate.oma.hidden || candidate.oma.guardTarget || candidate.agentName == "Assassin" || candidate.agentName == "Custom" || candidate.agentName == "Cannibal" || candidate.agentName == "Guard" || candidate.agentName == "Guard2" || candidate.agentName == "Bouncer" || candidate.arsonist || candidate.oma.secretWerewolf || !candidate.hasStartingChunkReal || candidate.ownerID == 0 || (candidate.startingChunk == gc.agentList[j].startingChunk && candidate.startingChunk != 0) || (candidate.oma.modProtectsProperty != 0 && (candidate.oma.modProtectsProperty != 2 || i <= 0)))
											{
												continue;
											}
											relStatus candidateRelCode = candidate.relationships.GetRelCode(agent);
											// The candidate must also have free quest involvement
											// and not be Annoyed or Hostile toward this player.
											// Its chunk must not already be in
											// triedBigQuestChunks. Each distinct chunk is counted
											// once in candidateChunks.
											if (!candidate.QuestInvolvementFull() && candidateRelCode != relStatus.Annoyed && candidateRelCode != relStatus.Hostile && !triedBigQuestChunks.Contains(candidate.startingChunk))
											{
												candidates.Add(candidate);
												if (!candidateChunks.Contains(candidate.startingChunk))
												{
													candidateChunks.Add(candidate.startingChunk);
												}
											}
										}
										// With guardTargetCheck clear, any nonempty candidate set
										// is accepted. With it set, at least 3 distinct chunks are
										// needed, or 2 when levelTheme is 2. For example,
										// candidates spread over 2 chunks with guardTargetCheck
										// set are rejected on theme 1 and accepted on theme 2.
										if (candidateChunks.Count > 0 && (candidateChunks.Count >= 3 || !guardTargetCheck || gc.levelTheme == 2) && (candidateChunks.Count >= 2 || !guardTargetCheck || gc.levelTheme != 2))
										{
											// Seeding from the level seed, endless level number
											// and player number makes this pick repeat for the
											// same level and player.
											Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.isPlayer);
											int index = Random.Range(0, candidates.Count);
											Agent newTarget = candidates[index];
											newTarget.oma.guardTarget = true;
											// The player's first target string is set to "x"
											// rather than a name. The chosen agent itself carries
											// the guardTarget flag.
											agent.oma.NetworkbigQuestTarget1 = "x";
											newTarget.isBigQuestObject = true;
											newTarget.bigQuestType = agent.bigQuest;
											// The marker is shown locally only when some local
											// player holds the Guard quest. Remote clients get it
											// through the RPC below.
											bool localGuardPlayer = false;
											for (int m = 0; m < gc.playerAgentList.Count; m++)
											{
												if (gc.playerAgentList[m].bigQuest == "Guard" && gc.playerAgentList[m].localPlayer)
												{
													localGuardPlayer = true;
													break;
												}
											}
											if (localGuardPlayer)
											{
												newTarget.showBigQuestMarker = true;
												newTarget.bigQuestMarkerAlwaysSeen = true;
												newTarget.SpawnNewMapMarker();
											}
											if (gc.serverPlayer)
											{
												newTarget.agentInteractions.BecomeFriendlyWithAlliesAllInChunk(newTarget, agent);
											}
											if (gc.multiplayerMode)
											{
												Debug.Log("MULT");
												gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(newTarget.objectNetID, "Guard", false);
											}
											// Every Guard player, not only this one, is told the
											// requirements changed.
											for (int n = 0; n < gc.playerAgentList.Count; n++)
											{
												if (gc.playerAgentList[n].bigQuest == "Guard")
												{
													gc.spawnerMain.SpawnStatusText(gc.playerAgentList[n], "ItemPickupSlow", "BigQuestRequirementsChanged", "Interface");
												}
											}
											Debug.Log("Guard Target: " + newTarget);
										}
										else if (gc.loadCompleteReally && !guardTargetCheck)
										{
											// Failure is reported only after full loading, and
											// only while guardTargetCheck is clear. Otherwise a
											// rejected search stays silent and is retried on later
											// calls.
											Debug.Log("Guard Target Fail");
											for (int n = 0; n < gc.playerAgentList.Count; n++)
											{
												if (gc.playerAgentList[n].bigQuest == "Guard")
												{
													gc.spawnerMain.SpawnStatusText(gc.playerAgentList[n], "ItemPickupSlow", "BigQuestRequirementsChanged", "Interface");
													gc.playerAgentList[n].oma.NetworkbigQuestTarget1 = "";
													// When the stored total is positive, it and the temp
													// are both pinned to 88. The check at the end of
													// this case then keeps 88 on later calls.
													if (agent.oma.bigQuestObjectCountTotal > 0)
													{
														agent.bigQuestObjectCountTotalTemp = 88;
														agent.oma.bigQuestObjectCountTotal = 88;
													}
												}
											}
										}
									}
									Debug.Log("Set Guard Target");
								}
							}
						}
						// Set for every flagged agent found, whether or not it was just retired.
						hasGuardTarget = true;
					}
					else if (gc.agentList[j].guardTargetKill)
					{
						// An unflagged agent with guardTargetKill ends the scan, and the later
						// agents are not examined.
						guardTargetKilled = true;
						break;
					}
				}
				// With a live target and no kill, the total is numGuardSequence when that is
				// nonzero. Otherwise it is 99 with a count of 0. The next two branches fall back
				// to numGuardSequence in the remaining cases.
				if (hasGuardTarget && !guardTargetKilled)
				{
					if (numGuardSequence != 0)
					{
						agent.bigQuestObjectCountTotalTemp = numGuardSequence;
					}
					else
					{
						agent.bigQuestObjectCountTemp = 0;
						agent.bigQuestObjectCountTotalTemp = 99;
					}
				}
				else if (!hasGuardTarget && !guardTargetKilled && triedBigQuestChunks.Count > 0)
				{
					agent.bigQuestObjectCountTotalTemp = numGuardSequence;
				}
				else if (numGuardSequence != 0)
				{
					agent.bigQuestObjectCountTotalTemp = numGuardSequence;
				}
				// A stored total of 88 always wins over the value computed above.
				if (agent.oma.bigQuestObjectCountTotal == 88)
				{
					agent.bigQuestObjectCountTotalTemp = 88;
				}
				continue;
			}
			case "Zombie":
			{
				// On WarZone levels the Zombie quest reports 0 of 0.
				if (gc.levelFeeling == "WarZone")
				{
					agent.bigQuestObjectCountTemp = 0;
					agent.bigQuestObjectCountTotalTemp = 0;
					continue;
				}
				float zombifiedCount = 0f;
				float eligibleCount = 0f;
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent other = gc.agentList[j];
					// Eligible agents are non-player, not dead or still teleporting, not objects,
					// ghosts, inhuman, already zombified or WarZone agents. Each must have a zero
					// oma total, and setup must have started. Only these form the base for the
					// target.
					if (other.oma.bigQuestObjectCountTotal == 0 && gc.loadLevel.startedSetupMore && other.isPlayer == 0 && ((!other.dead && !other.teleporting) || other.teleporting) && !other.objectAgent && !other.ghost && !other.inhuman && !other.zombified && !other.warZoneAgent)
					{
						eligibleCount += 1f;
					}
					// Any exception while reading an agent's flags is swallowed, and that agent is
					// simply not counted.
					try
					{
						if (other.zombified && other.isPlayer == 0)
						{
							zombifiedCount += 1f;
						}
					}
					catch
					{
					}
				}
				agent.bigQuestObjectCountTemp = (int)zombifiedCount;
				// Before early loading completes, only the count is updated and the temp total
				// stays 0.
				if (!gc.loadCompleteEarly)
				{
					continue;
				}
				if (agent.oma.bigQuestObjectCountTotal == 0)
				{
					// The target is set once from a quarter of the eligible agents, truncated. For
					// example, 18 eligible gives 4.5, so 4. Once the stored total is nonzero, it
					// is reused unchanged.
					agent.bigQuestObjectCountTotalTemp = (int)(eligibleCount * 0.25f);
				}
				else
				{
					agent.bigQuestObjectCountTotalTemp = agent.oma.bigQuestObjectCountTotal;
				}
				continue;
			}
			// These quests keep their own count. Their total still comes from the zeroed temp plus
			// any matching objects in bigQuestObjectList.
			case "Cop":
				countHandledByQuest[i] = true;
				continue;
			case "Doctor":
				countHandledByQuest[i] = true;
				continue;
			case "Bouncer":
				countHandledByQuest[i] = true;
				continue;
			case "Businessman":
				countHandledByQuest[i] = true;
				continue;
			case "Firefighter":
				countHandledByQuest[i] = true;
				continue;
			// ShapeShifter: every 10th call, checks that enough agents still match the two target
			// names. It picks new names when setUpBigQuestDetails is false. Both the count and the
			// total are kept by this case.
			case "ShapeShifter":
			{
				countHandledByQuest[i] = true;
				totalHandledByQuest[i] = true;
				// bigQuestUpdateTimer is indexed by player slot, so each player's recheck runs on
				// its own 10-call cycle.
				bigQuestUpdateTimer[i]++;
				bool requirementsChanged = false;
				if (bigQuestUpdateTimer[i] >= 10)
				{
					bigQuestUpdateTimer[i] = 0;
					if (agent.setUpBigQuestDetails && gc.loadCompleteEarly && !CheckIfBigQuestCompleteFloor(agent))
					{
						int firstTargetCount = 0;
						int secondTargetCount = 0;
						for (int j = 0; j < gc.agentList.Count; j++)
						{
							Agent other = gc.agentList[j];
							// The first target counts agents of that name that are alive or
							// teleporting, non-player, mind-controllable, not hidden, not shape
							// shifters and not fully involved in quests.
							if (other.agentName == agent.oma.bigQuestTarget1 && other.isPlayer == 0 && ((!other.dead && !other.teleporting) || other.teleporting) && !other.objectAgent && !other.ghost && !other.inhuman && !other.hologram && !other.preventsMindControl && !other.shapeShifter && !other.oma.hidden && other.agentName != "Assassin" && other.agentName != "Custom" && !other.QuestInvolvementFull())
							{
								firstTargetCount++;
							}
							else if (other.agentName == agent.oma.bigQuestTarget2 && other.isPlayer == 0 && !other.dead && !other.objectAgent && !other.ghost && !other.inhuman && !other.hologram && !other.preventsMindControl && !other.shapeShifter && !other.oma.hidden && other.agentName != "Assassin" && other.agentName != "Custom" && other.questEnderQuest == null && other.questGiverQuest == null && other.rescueForQuest == null)
							{
								// The second target uses a different test: the agent must be
								// alive, and it must be no quest ender, giver or rescue target,
								// instead of passing the involvement check.
								secondTargetCount++;
							}
						}
						// A player possessing an agent of a target name counts toward that target
						// as well.
						for (int j = 0; j < gc.playerAgentList.Count; j++)
						{
							Agent playerAgent = gc.playerAgentList[j];
							if (playerAgent.agentName == agent.oma.bigQuestTarget1 && playerAgent.possessing)
							{
								firstTargetCount++;
							}
							if (playerAgent.agentName == agent.oma.bigQuestTarget2 && playerAgent.possessing)
							{
								secondTargetCount++;
							}
						}
						// When both targets are gone, the targets are cleared and the total is set
						// to 255. setUpBigQuestDetails stays true, so no new pick follows.
						if (firstTargetCount == 0 && secondTargetCount == 0)
						{
							agent.oma.NetworkbigQuestTarget1 = "";
							agent.oma.NetworkbigQuestTarget2 = "";
							agent.oma.bigQuestObjectCountTotal = 255;
						}
						else if (firstTargetCount == 0 || secondTargetCount == 0)
						{
							// When exactly one target is gone and a total was already set, setup
							// is reset. The selection below then runs on this same call, and the
							// player is later told the requirements changed.
							if (agent.oma.bigQuestObjectCountTotal != 0)
							{
								agent.setUpBigQuestDetails = false;
								agent.oma.NetworkbigQuestTarget1 = "";
								agent.oma.NetworkbigQuestTarget2 = "";
								agent.oma.bigQuestObjectCountTotal = 255;
								requirementsChanged = true;
							}
						}
					}
				}
				// Selection runs only once early loading is done, and only while setup is not yet
				// marked.
				if (agent.setUpBigQuestDetails || !gc.loadCompleteEarly)
				{
					continue;
				}
				agent.setUpBigQuestDetails = true;
				// The two name lists and their parallel counts are filled separately, because the
				// two targets use different eligibility rules. Names are grouped by agentName.
				List<string> firstNames = new List<string>();
				List<string> secondNames = new List<string>();
				List<int> firstCounts = new List<int>();
				List<int> secondCounts = new List<int>();
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent other = gc.agentList[j];
					if (other.isPlayer != 0 || (other.dead && !other.teleporting) || other.objectAgent || other.ghost || other.inhuman || other.hologram || other.preventsMindControl || other.shapeShifter || other.oma.hidden || other.agentName == "Assassin" || other.agentName == "Custom")
					{
						continue;
					}
					if (!other.QuestInvolvementFull())
					{
						if (!firstNames.Contains(other.agentName))
						{
							firstNames.Add(other.agentName);
							firstCounts.Add(1);
						}
						else
						{
							for (int k = 0; k < firstNames.Count; k++)
							{
								if (firstNames[k] == other.agentName)
								{
									firstCounts[k]++;
									break;
								}
							}
						}
					}
					if (other.questEnderQuest == null && other.questGiverQuest == null && other.rescueForQuest == null)
					{
						if (!secondNames.Contains(other.agentName))
						{
							secondNames.Add(other.agentName);
							secondCounts.Add(1);
						}
						else
						{
							for (int k = 0; k < secondNames.Count; k++)
							{
								if (secondNames[k] == other.agentName)
								{
									secondCounts[k]++;
									break;
								}
							}
						}
					}
				}
				bool foundFirst = false;
				bool foundSecond = false;
				int attempts = 0;
				// Seeding makes the tiered picks below repeat for a given level and player.
				Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.isPlayer);
				// Tiered picking: up to 100 uniform draws that need a name with at least 3 agents,
				// then 100 that need 2, then 100 that need 1. For example, with counts [1, 4] a
				// draw of the second name ends the first tier. With counts [1, 1] the first two
				// tiers spend all their draws and the third accepts its first pick. Each draw is
				// assigned before it is tested, so a failed tier leaves its last draw in place. An
				// empty list leaves the target unchanged.
				do
				{
					if (firstNames.Count > 0)
					{
						int pick = Random.Range(0, firstNames.Count);
						agent.oma.NetworkbigQuestTarget1 = firstNames[pick];
						if (firstCounts[pick] >= 3)
						{
							foundFirst = true;
						}
					}
					attempts++;
				}
				while (!foundFirst && attempts < 100);
				if (!foundFirst)
				{
					attempts = 0;
					do
					{
						if (firstNames.Count > 0)
						{
							int pick = Random.Range(0, firstNames.Count);
							agent.oma.NetworkbigQuestTarget1 = firstNames[pick];
							if (firstCounts[pick] >= 2)
							{
								foundFirst = true;
							}
						}
						attempts++;
					}
					while (!foundFirst && attempts < 100);
					if (!foundFirst)
					{
						attempts = 0;
						do
						{
							if (firstNames.Count > 0)
							{
								int pick = Random.Range(0, firstNames.Count);
								agent.oma.NetworkbigQuestTarget1 = firstNames[pick];
								if (firstCounts[pick] >= 1)
								{
									foundFirst = true;
								}
							}
							attempts++;
						}
						while (!foundFirst && attempts < 100);
					}
				}
				// The second target follows the same three tiers, but a draw equal to the first
				// target's name is never accepted. With only one distinct name, foundSecond stays
				// false.
				attempts = 0;
				do
				{
					if (secondNames.Count > 0)
					{
						int pick = Random.Range(0, secondNames.Count);
						agent.oma.NetworkbigQuestTarget2 = secondNames[pick];
						if (secondCounts[pick] >= 3 && agent.oma.bigQuestTarget1 != agent.oma.bigQuestTarget2)
						{
							foundSecond = true;
						}
					}
					attempts++;
				}
				while (!foundSecond && attempts < 100);
				if (!foundSecond)
				{
					attempts = 0;
					do
					{
						if (secondNames.Count > 0)
						{
							int pick = Random.Range(0, secondNames.Count);
							agent.oma.NetworkbigQuestTarget2 = secondNames[pick];
							if (secondCounts[pick] >= 2 && agent.oma.bigQuestTarget1 != agent.oma.bigQuestTarget2)
							{
								foundSecond = true;
							}
						}
						attempts++;
					}
					while (!foundSecond && attempts < 100);
					if (!foundSecond)
					{
						attempts = 0;
						do
						{
							if (secondNames.Count > 0)
							{
								int pick = Random.Range(0, secondNames.Count);
								agent.oma.NetworkbigQuestTarget2 = secondNames[pick];
								if (secondCounts[pick] >= 1 && agent.oma.bigQuestTarget1 != agent.oma.bigQuestTarget2)
								{
									foundSecond = true;
								}
							}
							attempts++;
						}
						while (!foundSecond && attempts < 100);
					}
				}
				// A failed pick sets the total to 255 after full loading and to 0 before it. A
				// success sets it to 1.
				if (!foundFirst || !foundSecond)
				{
					if (gc.loadCompleteReally)
					{
						agent.oma.bigQuestObjectCountTotal = 255;
					}
					else
					{
						agent.oma.bigQuestObjectCountTotal = 0;
					}
				}
				else
				{
					agent.oma.bigQuestObjectCountTotal = 1;
				}
				// The requirements-changed notice is shown only when two distinct, non-empty
				// targets were just set.
				if (requirementsChanged && agent.oma.bigQuestTarget1 != "" && agent.oma.bigQuestTarget2 != "" && agent.oma.bigQuestTarget1 != agent.oma.bigQuestTarget2)
				{
					gc.spawnerMain.SpawnStatusText(agent, "ItemPickupSlow", "BigQuestRequirementsChanged", "Interface");
				}
				continue;
			}
			// Hacker: between rechecks, the temp total mirrors a stored 255 or 0 and otherwise
			// reads 100. The count is kept by this case, while the total is copied from the temp
			// at the end.
			case "Hacker":
			{
				if (agent.oma.bigQuestObjectCountTotal == 255 || agent.oma.bigQuestObjectCountTotal == 0)
				{
					agent.bigQuestObjectCountTotalTemp = agent.oma.bigQuestObjectCountTotal;
				}
				else
				{
					agent.bigQuestObjectCountTotalTemp = 100;
				}
				countHandledByQuest[i] = true;
				// Every 10th call the Hacker case rescans all computers, including destroyed ones.
				bigQuestUpdateTimer[i]++;
				if (bigQuestUpdateTimer[i] < 10)
				{
					continue;
				}
				bigQuestUpdateTimer[i] = 0;
				bool workingComputerLeft = false;
				bool computerFound = false;
				// The temp total is reset to 0 here and only becomes 100 if any computer exists.
				agent.bigQuestObjectCountTotalTemp = 0;
				if (gc.loadCompleteEarly && !CheckIfBigQuestCompleteFloor(agent))
				{
					for (int j = 0; j < gc.objectRealListWithDestroyed.Count; j++)
					{
						if (gc.objectRealListWithDestroyed[j].objectName == "Computer")
						{
							computerFound = true;
							// A computer with installedMalware raises a zero count to 1.
							if (((Computer)gc.objectRealListWithDestroyed[j]).installedMalware && agent.oma.bigQuestObjectCount == 0)
							{
								agent.oma.NetworkbigQuestObjectCount = 1;
							}
							agent.bigQuestObjectCountTotalTemp = 100;
							if (!gc.objectRealListWithDestroyed[j].destroyed && gc.objectRealListWithDestroyed[j].functional)
							{
								workingComputerLeft = true;
							}
						}
					}
				}
				// A completed floor forces a temp total of 1. Otherwise, if computers exist but
				// none is intact and functional, the temp total becomes 255.
				if (CheckIfBigQuestCompleteFloor(agent))
				{
					agent.bigQuestObjectCountTotalTemp = 1;
				}
				else if (!workingComputerLeft && computerFound)
				{
					agent.bigQuestObjectCountTotalTemp = 255;
				}
				continue;
			}
			// These three have fixed totals (5, 75 and 5) and keep their own count.
			case "Werewolf":
				agent.bigQuestObjectCountTotalTemp = 5;
				countHandledByQuest[i] = true;
				continue;
			case "Demolitionist":
				agent.bigQuestObjectCountTotalTemp = 75;
				countHandledByQuest[i] = true;
				continue;
			case "Bartender":
				agent.bigQuestObjectCountTotalTemp = 5;
				countHandledByQuest[i] = true;
				continue;
			// Alien: counts vending machines whose CollectedPart() is true, against a fixed total
			// of 3.
			case "Alien":
			{
				int collectedParts = 0;
				for (int j = 0; j < gc.objectRealListWithDestroyed.Count; j++)
				{
					ObjectReal objectReal = gc.objectRealListWithDestroyed[j];
					if (objectReal.vendingMachine && objectReal.CollectedPart())
					{
						collectedParts++;
					}
				}
				agent.bigQuestObjectCountTemp = collectedParts;
				agent.bigQuestObjectCountTotalTemp = 3;
				continue;
			}
			// Wrestler: every 10th call, checks that an eligible agent of the target name is left,
			// and repicks when none is. Both the count and the total are kept by this case.
			case "Wrestler":
			{
				countHandledByQuest[i] = true;
				totalHandledByQuest[i] = true;
				bigQuestUpdateTimer[i]++;
				bool requirementsChanged = false;
				if (bigQuestUpdateTimer[i] >= 10)
				{
					bigQuestUpdateTimer[i] = 0;
					if (agent.setUpBigQuestDetails && gc.loadCompleteEarly && !CheckIfBigQuestCompleteFloor(agent))
					{
						int targetCount = 0;
						for (int j = 0; j < gc.agentList.Count; j++)
						{
							Agent other = gc.agentList[j];
							if (other.agentName == agent.oma.bigQuestTarget1 && other.isPlayer == 0 && ((!other.dead && !other.teleporting) || other.teleporting) && !other.objectAgent && !other.ghost && !other.inhuman && !other.oma.rioter && !other.QuestInvolvementFull())
							{
								targetCount++;
							}
						}
						for (int j = 0; j < gc.playerAgentList.Count; j++)
						{
							Agent playerAgent = gc.playerAgentList[j];
							if (playerAgent.agentName == agent.oma.bigQuestTarget1 && playerAgent.possessing)
							{
								targetCount++;
							}
						}
						// With no target agents left and a total already set, setup is reset and
						// the target cleared. The selection below then runs on this same call.
						if (targetCount == 0 && agent.oma.bigQuestObjectCountTotal != 0)
						{
							agent.setUpBigQuestDetails = false;
							agent.oma.NetworkbigQuestTarget1 = "";
							agent.oma.bigQuestObjectCountTotal = 255;
							requirementsChanged = true;
						}
					}
				}
				if (agent.setUpBigQuestDetails || !gc.loadCompleteEarly)
				{
					continue;
				}
				agent.setUpBigQuestDetails = true;
				List<string> names = new List<string>();
				List<int> counts = new List<int>();
				List<bool> canChallenge = new List<bool>();
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent other = gc.agentList[j];
					// Candidates must be non-player, alive or teleporting, not objects or ghosts,
					// challengeable, not property-protecting, not prisoners or rioters, and must
					// have a melee weapon equipped.
					if (other.isPlayer == 0 && ((!other.dead && !other.teleporting) || other.teleporting) && !other.objectAgent && !other.ghost && !other.cantChallengeToFight && other.oma.modProtectsProperty == 0 && other.inventory.equippedWeapon.weaponCode == weaponType.WeaponMelee && other.prisoner == 0 && !other.oma.rioter)
					{
						// Enforcers are skipped on Lockdown levels.
						if (other.enforcer && gc.levelFeeling == "Lockdown")
						{
							continue;
						}
						// On Zombies levels, only agents with a nonzero starting chunk qualify.
						if (other.startingChunk != 0 || !(gc.levelFeeling == "Zombies"))
						{
							if (other.slaveOwners.Count == 0 && !other.oma.hidden && other.agentName != "Assassin" && other.agentName != "Custom" && !other.QuestInvolvementFull())
							{
								if (!names.Contains(other.agentName))
								{
									names.Add(other.agentName);
									counts.Add(1);
									canChallenge.Add(other.canChallengeToFight);
								}
								else
								{
									for (int k = 0; k < names.Count; k++)
									{
										if (names[k] == other.agentName)
										{
											counts[k]++;
											break;
										}
									}
								}
							}
						}
					}
				}
				// canChallenge holds the canChallengeToFight value of the first agent seen with
				// each name, so a name is marked challengeable by its first member only.
				List<string> challengeableNames = new List<string>();
				List<int> challengeableCounts = new List<int>();
				bool anyChallengeable = false;
				for (int j = 0; j < names.Count; j++)
				{
					if (canChallenge[j])
					{
						challengeableNames.Add(names[j]);
						challengeableCounts.Add(counts[j]);
						anyChallengeable = true;
					}
				}
				bool foundTarget = false;
				Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.isPlayer);
				// When any name is challengeable, one of those names is picked uniformly, with no
				// count threshold. Otherwise the tiered 3/2/1 picks over all names apply.
				if (anyChallengeable)
				{
					if (challengeableNames.Count > 0)
					{
						int pick = Random.Range(0, challengeableNames.Count);
						agent.oma.NetworkbigQuestTarget1 = challengeableNames[pick];
						foundTarget = true;
					}
				}
				else
				{
					int attempts = 0;
					do
					{
						if (names.Count > 0)
						{
							int pick = Random.Range(0, names.Count);
							agent.oma.NetworkbigQuestTarget1 = names[pick];
							if (counts[pick] >= 3)
							{
								foundTarget = true;
							}
						}
						attempts++;
					}
					while (!foundTarget && attempts < 100);
					if (!foundTarget)
					{
						attempts = 0;
						do
						{
							if (names.Count > 0)
							{
								int pick = Random.Range(0, names.Count);
								agent.oma.NetworkbigQuestTarget1 = names[pick];
								if (counts[pick] >= 2)
								{
									foundTarget = true;
								}
							}
							attempts++;
						}
						while (!foundTarget && attempts < 100);
						if (!foundTarget)
						{
							attempts = 0;
							do
							{
								if (names.Count > 0)
								{
									int pick = Random.Range(0, names.Count);
									agent.oma.NetworkbigQuestTarget1 = names[pick];
									if (counts[pick] >= 1)
									{
										foundTarget = true;
									}
								}
								attempts++;
							}
							while (!foundTarget && attempts < 100);
						}
					}
				}
				// A failed pick sets 255 after full loading and 0 before it. A success sets 1.
				if (!foundTarget)
				{
					if (gc.loadCompleteReally)
					{
						agent.oma.bigQuestObjectCountTotal = 255;
					}
					else
					{
						agent.oma.bigQuestObjectCountTotal = 0;
					}
				}
				else
				{
					agent.oma.bigQuestObjectCountTotal = 1;
				}
				if (requirementsChanged && agent.oma.bigQuestTarget1 != "")
				{
					gc.spawnerMain.SpawnStatusText(agent, "ItemPickupSlow", "BigQuestRequirementsChanged", "Interface");
				}
				continue;
			}
			// Comedian: counts agents whose relationship toward this player records a told joke,
			// against 30% of the eligible agents.
			case "Comedian":
			{
				float jokedCount = 0f;
				float eligibleCount = 0f;
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent other = gc.agentList[j];
					if (other.oma.bigQuestObjectCountTotal == 0 && gc.loadLevel.startedSetupMore && other.isPlayer == 0 && ((!other.dead && !other.teleporting) || other.teleporting) && !other.objectAgent && !other.ghost && !other.inhuman && !other.zombified && !other.warZoneAgent && !other.oma.rioter)
					{
						eligibleCount += 1f;
					}
					try
					{
						// An exception while looking up the relationship is swallowed, and that
						// agent is not counted.
						if (other.relationships.GetRelationship(agent).toldJoke != 0)
						{
							jokedCount += 1f;
						}
					}
					catch
					{
					}
				}
				// On Lockdown levels the Comedian quest reports 0 of 0, after the scan has already
				// run.
				if (gc.levelFeeling == "Lockdown")
				{
					agent.bigQuestObjectCountTemp = 0;
					agent.bigQuestObjectCountTotalTemp = 0;
					continue;
				}
				agent.bigQuestObjectCountTemp = (int)jokedCount;
				if (agent.oma.bigQuestObjectCountTotal == 0)
				{
					// For example, 20 eligible agents give 20 × 0.3 = 6. Once the stored total is
					// nonzero, it is kept instead.
					agent.bigQuestObjectCountTotalTemp = (int)(eligibleCount * 0.3f);
				}
				else
				{
					agent.bigQuestObjectCountTotalTemp = agent.oma.bigQuestObjectCountTotal;
				}
				continue;
			}
			// Slavemaster: every 10th call, checks that target-name agents remain and whether an
			// owned slave has reached the start or exit point. It picks a target name when
			// setUpBigQuestDetails is false.
			case "Slavemaster":
			{
				countHandledByQuest[i] = true;
				totalHandledByQuest[i] = true;
				bigQuestUpdateTimer[i]++;
				bool requirementsChanged = false;
				if (bigQuestUpdateTimer[i] >= 10)
				{
					bigQuestUpdateTimer[i] = 0;
					if (agent.setUpBigQuestDetails && gc.loadCompleteEarly && !CheckIfBigQuestCompleteFloor(agent))
					{
						int targetCount = 0;
						for (int j = 0; j < gc.agentList.Count; j++)
						{
							Agent other = gc.agentList[j];
							if (other.agentName == agent.oma.bigQuestTarget1 && other.isPlayer == 0 && ((!other.dead && !other.teleporting) || other.teleporting) && !other.objectAgent && !other.ghost && !other.inhuman && !other.oma.hidden && other.agentName != "Assassin" && other.agentName != "Custom" && !other.QuestInvolvementFull())
							{
								targetCount++;
							}
						}
						for (int j = 0; j < gc.playerAgentList.Count; j++)
						{
							Agent playerAgent = gc.playerAgentList[j];
							if (playerAgent.agentName == agent.oma.bigQuestTarget1 && playerAgent.possessing)
							{
								targetCount++;
							}
						}
						// Unlike Wrestler, the repick here depends on the stored count being 0
						// rather than the total being set.
						if (targetCount == 0 && agent.oma.bigQuestObjectCount == 0)
						{
							agent.setUpBigQuestDetails = false;
							agent.oma.NetworkbigQuestTarget1 = "";
							agent.oma.bigQuestObjectCountTotal = 255;
							requirementsChanged = true;
						}
					}
					// Owned slaves are agents that list this player among their slaveOwners and
					// carry the target name.
					List<Agent> ownedSlaves = new List<Agent>();
					for (int j = 0; j < gc.agentList.Count; j++)
					{
						Agent other = gc.agentList[j];
						if (other.slaveOwners.Count > 0 && other.slaveOwners.Contains(agent) && other.agentName == agent.oma.bigQuestTarget1)
						{
							ownedSlaves.Add(other);
						}
					}
					// This runs only while the count is still 0. A slave counts when it is not
					// already leaving and is within halfChunkSize of the starting point or of the
					// exit point.
					if (ownedSlaves.Count >= 1 && agent.oma.bigQuestObjectCount == 0)
					{
						int slavesNearPoints = 0;
						for (int j = 0; j < ownedSlaves.Count; j++)
						{
							Agent slave = ownedSlaves[j];
							if (!slave.wantsToExit && Vector2.Distance(slave.transform.position, gc.startingPoint.tr.position) < loadLevel.halfChunkSize)
							{
								slavesNearPoints++;
							}
							else if (!slave.wantsToExit && Vector2.Distance(slave.transform.position, gc.exitPoint.tr.position) < loadLevel.halfChunkSize)
							{
								slavesNearPoints++;
							}
						}
						if (slavesNearPoints >= 1)
						{
							// The loop breaks after its first pass, so only the first owned slave
							// in list order is marked to leave.
							for (int j = 0; j < ownedSlaves.Count; j++)
							{
								Agent slave = ownedSlaves[j];
								slave.wantsToExit = true;
								slave.slaveWantsToExit = true;
								break;
							}
						}
					}
				}
				if (agent.setUpBigQuestDetails || !gc.loadCompleteEarly)
				{
					continue;
				}
				agent.setUpBigQuestDetails = true;
				List<string> names = new List<string>();
				List<int> counts = new List<int>();
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent other = gc.agentList[j];
					// Candidates exclude players, the dead (unless teleporting), objects, ghosts,
					// inhuman, hidden and zombified agents, anyone already owned, and the names
					// Slave, Assassin and Custom.
					if (other.isPlayer != 0 || (other.dead && !other.teleporting) || other.objectAgent || other.ghost || other.inhuman || other.oma.hidden || other.zombified || other.slaveOwners.Count != 0 || other.agentName == "Slave" || other.agentName == "Assassin" || other.agentName == "Custom")
					{
						continue;
					}
					if (!other.QuestInvolvementFull())
					{
						if (!names.Contains(other.agentName))
						{
							names.Add(other.agentName);
							counts.Add(1);
						}
						else
						{
							for (int k = 0; k < names.Count; k++)
							{
								if (names[k] == other.agentName)
								{
									counts[k]++;
									break;
								}
							}
						}
					}
				}
				bool foundTarget = false;
				int attempts = 0;
				Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.isPlayer);
				do
				{
					if (names.Count > 0)
					{
						int pick = Random.Range(0, names.Count);
						agent.oma.NetworkbigQuestTarget1 = names[pick];
						if (counts[pick] >= 3)
						{
							foundTarget = true;
						}
					}
					attempts++;
				}
				while (!foundTarget && attempts < 100);
				if (!foundTarget)
				{
					attempts = 0;
					do
					{
						if (names.Count > 0)
						{
							int pick = Random.Range(0, names.Count);
							agent.oma.NetworkbigQuestTarget1 = names[pick];
							if (counts[pick] >= 2)
							{
								foundTarget = true;
							}
						}
						attempts++;
					}
					while (!foundTarget && attempts < 100);
					if (!foundTarget)
					{
						attempts = 0;
						do
						{
							if (names.Count > 0)
							{
								int pick = Random.Range(0, names.Count);
								agent.oma.NetworkbigQuestTarget1 = names[pick];
								if (counts[pick] >= 1)
								{
									foundTarget = true;
								}
							}
							attempts++;
						}
						while (!foundTarget && attempts < 100);
					}
				}
				// Unlike Wrestler, a failed pick sets 255 even before full loading.
				if (!foundTarget)
				{
					agent.oma.bigQuestObjectCountTotal = 255;
				}
				else
				{
					agent.oma.bigQuestObjectCountTotal = 1;
				}
				if (requirementsChanged && agent.oma.bigQuestTarget1 != "")
				{
					gc.spawnerMain.SpawnStatusText(agent, "ItemPickupSlow", "BigQuestRequirementsChanged", "Interface");
				}
				continue;
			}
			// Hobo keeps its own count. Its total is built from the temps.
			case "Hobo":
				countHandledByQuest[i] = true;
				continue;
			// Mafia: the target is 2 shakedowns on theme 2 levels and 3 otherwise. The count is
			// the number of agents with shookDown set.
			case "Mafia":
			{
				if (gc.levelTheme == 2)
				{
					agent.bigQuestObjectCountTotalTemp = 2;
				}
				else
				{
					agent.bigQuestObjectCountTotalTemp = 3;
				}
				agent.bigQuestObjectCountTemp = 0;
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					if (gc.agentList[j].oma.shookDown)
					{
						agent.bigQuestObjectCountTemp++;
					}
				}
				continue;
			}
			// Courier: any agent carrying the courier package that is Hostile or Annoyed toward
			// this player loses the package. It is also dropped from the quest object list.
			case "Courier":
			{
				countHandledByQuest[i] = true;
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent carrier = gc.agentList[j];
					if (!carrier.oma.hasCourierPackage)
					{
						continue;
					}
					relStatus carrierRelCode = carrier.relationships.GetRelCode(agent);
					if (carrierRelCode == relStatus.Hostile || carrierRelCode == relStatus.Annoyed)
					{
						// previouslyHadCourierPackage is set, and the carrier's own first target
						// becomes "x". Its marker is destroyed, and it is re-shown on the minimap
						// and through the RPC.
						carrier.oma.hasCourierPackage = false;
						carrier.oma.previouslyHadCourierPackage = true;
						gc.quests.bigQuestObjectList.Remove(carrier);
						carrier.isBigQuestObject = false;
						carrier.oma.NetworkbigQuestTarget1 = "x";
						if (carrier.nonQuestObjectMarker != null)
						{
							carrier.nonQuestObjectMarker.DestroyMe();
						}
						carrier.MinimapDisplay();
						if (gc.multiplayerMode)
						{
							gc.playerAgent.objectMult.CallRpcRecreateQuestMarker(carrier.objectNetID);
						}
					}
				}
				continue;
			}
			// Cannibal: picks a target name once after early loading. Every 10th call it then
			// checks that such an agent still exists.
			case "Cannibal":
			{
				countHandledByQuest[i] = true;
				totalHandledByQuest[i] = true;
				if (!agent.setUpBigQuestDetails && gc.loadCompleteEarly)
				{
					agent.setUpBigQuestDetails = true;
					List<string> names = new List<string>();
					List<int> counts = new List<int>();
					for (int j = 0; j < gc.agentList.Count; j++)
					{
						Agent other = gc.agentList[j];
						// Candidates are living or teleporting non-player NPCs that are not
						// zombified, werewolves, inhuman, slaves, marked cantCannibalize or
						// hidden, and have free quest involvement.
						if (other.isPlayer == 0 && ((!other.dead && !other.teleporting) || other.teleporting) && !other.objectAgent && !other.ghost && !other.zombified && !other.originalWerewolf && !other.oma.secretWerewolf && !other.inhuman && other.agentName != "Slave" && !other.cantCannibalize && !other.oma.hidden && other.agentName != "Assassin" && other.agentName != "Custom" && !other.QuestInvolvementFull())
						{
							if (!names.Contains(other.agentName))
							{
								names.Add(other.agentName);
								counts.Add(1);
							}
							else
							{
								for (int k = 0; k < names.Count; k++)
								{
									if (names[k] == other.agentName)
									{
										counts[k]++;
										break;
									}
								}
							}
						}
					}
					bool foundTarget = false;
					int attempts = 0;
					// No reseed happens here, so the picks draw from the current Random state.
					do
					{
						if (names.Count > 0)
						{
							int pick = Random.Range(0, names.Count);
							agent.oma.NetworkbigQuestTarget1 = names[pick];
							// The tiers also cap the group size: 3 to 12 agents first, then 2 to
							// 16, then any nonempty group. For example, a name with 20 agents is
							// accepted only in the third tier.
							if (counts[pick] >= 3 && counts[pick] <= 12)
							{
								foundTarget = true;
							}
						}
						attempts++;
					}
					while (!foundTarget && attempts < 100);
					if (!foundTarget)
					{
						attempts = 0;
						do
						{
							if (names.Count > 0)
							{
								int pick = Random.Range(0, names.Count);
								agent.oma.NetworkbigQuestTarget1 = names[pick];
								if (counts[pick] >= 2 && counts[pick] <= 16)
								{
									foundTarget = true;
								}
							}
							attempts++;
						}
						while (!foundTarget && attempts < 100);
						if (!foundTarget)
						{
							attempts = 0;
							do
							{
								if (names.Count > 0)
								{
									int pick = Random.Range(0, names.Count);
									agent.oma.NetworkbigQuestTarget1 = names[pick];
									if (counts[pick] >= 1)
									{
										foundTarget = true;
									}
								}
								attempts++;
							}
							while (!foundTarget && attempts < 100);
						}
					}
					if (!foundTarget)
					{
						agent.oma.bigQuestObjectCountTotal = 255;
					}
					else
					{
						agent.oma.bigQuestObjectCountTotal = 1;
					}
					// On Zombies levels the pick is overridden with target "x" and both count and
					// total set to 0.
					if (gc.levelFeeling == "Zombies")
					{
						agent.oma.NetworkbigQuestTarget1 = "x";
						agent.oma.NetworkbigQuestObjectCount = 0;
						agent.oma.bigQuestObjectCountTotal = 0;
					}
				}
				bigQuestUpdateTimer[i]++;
				if (bigQuestUpdateTimer[i] < 10)
				{
					continue;
				}
				bigQuestUpdateTimer[i] = 0;
				bool targetStillExists = false;
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent other = gc.agentList[j];
					// Unlike the pick, this presence check does not require the agent to be alive.
					// Any non-player, non-disappeared, non-zombified agent of that name counts.
					if (other.agentName == agent.oma.bigQuestTarget1 && other.isPlayer == 0 && !other.disappeared && !other.zombified && !other.objectAgent && !other.ghost)
					{
						targetStillExists = true;
						break;
					}
				}
				// With the target name gone, a set total and no progress, the total becomes 255.
				if (!targetStillExists && agent.oma.bigQuestObjectCountTotal != 0 && agent.oma.bigQuestObjectCount == 0)
				{
					agent.oma.bigQuestObjectCountTotal = 255;
				}
				continue;
			}
			// Shopkeeper: picks an item name found on NPCs and in chests. Every 30th call it
			// checks that the item still exists somewhere.
			case "Shopkeeper":
			{
				countHandledByQuest[i] = true;
				totalHandledByQuest[i] = true;
				if (!agent.setUpBigQuestDetails && gc.loadCompleteEarly)
				{
					agent.setUpBigQuestDetails = true;
					List<string> itemNames = new List<string>();
					List<int> itemCounts = new List<int>();
					for (int j = 0; j < gc.agentList.Count; j++)
					{
						Agent other = gc.agentList[j];
						// Only living or teleporting non-player NPCs with free quest involvement
						// contribute items.
						if (other.isPlayer != 0 || (other.dead && !other.teleporting) || other.objectAgent || other.ghost || other.QuestInvolvementFull())
						{
							continue;
						}
						for (int k = 0; k < other.inventory.InvItemList.Count; k++)
						{
							InvItem invItem = other.inventory.InvItemList[k];
							// Only the listed item types are considered. Every other type is
							// skipped.
							if (!(invItem.itemType == "Food") && !(invItem.itemType == "Consumable") && !(invItem.itemType == "Wearable") && !(invItem.itemType == "Tool") && !(invItem.itemType == "Combine") && !(invItem.itemType == "WeaponMelee") && !(invItem.itemType == "WeaponProjectile") && !(invItem.itemType == "WeaponThrown"))
							{
								continue;
							}
							// NPC items must be spillable and must not be keys, key cards, safe
							// combinations, slave helmets, syringes or quest items. RocketLauncher
							// is left out while the RocketLaunchers challenge is active.
							if (invItem.invItemName != "Key" && invItem.invItemName != "KeyCard" && invItem.invItemName != "SafeCombination" && invItem.invItemName != "SlaveHelmet" && invItem.invItemName != "Syringe" && !invItem.questItem && invItem.doSpill && (!gc.challenges.Contains("RocketLaunchers") || !(invItem.invItemName == "RocketLauncher")))
							{
								if (!itemNames.Contains(invItem.invItemName))
								{
									itemNames.Add(invItem.invItemName);
									itemCounts.Add(1);
								}
								else
								{
									for (int m = 0; m < itemNames.Count; m++)
									{
										if (itemNames[m] == invItem.invItemName)
										{
											itemCounts[m]++;
											break;
										}
									}
								}
							}
						}
					}
					// Undestroyed real chests add their items too, with a looser filter: no spill
					// requirement, and no exclusion for slave helmets or syringes.
					for (int j = 0; j < gc.objectRealList.Count; j++)
					{
						ObjectReal chest = gc.objectRealList[j];
						if (chest.destroyed || !chest.chestReal)
						{
							continue;
						}
						for (int k = 0; k < chest.objectInvDatabase.InvItemList.Count; k++)
						{
							InvItem invItem = chest.objectInvDatabase.InvItemList[k];
							if (!(invItem.itemType == "Food") && !(invItem.itemType == "Consumable") && !(invItem.itemType == "Wearable") && !(invItem.itemType == "Tool") && !(invItem.itemType == "Combine") && !(invItem.itemType == "WeaponMelee") && !(invItem.itemType == "WeaponProjectile") && !(invItem.itemType == "WeaponThrown"))
							{
								continue;
							}
							if (invItem.invItemName != "Key" && invItem.invItemName != "KeyCard" && invItem.invItemName != "SafeCombination" && !invItem.questItem && (!gc.challenges.Contains("RocketLaunchers") || !(invItem.invItemName == "RocketLauncher")))
							{
								if (!itemNames.Contains(invItem.invItemName))
								{
									itemNames.Add(invItem.invItemName);
									itemCounts.Add(1);
								}
								else
								{
									for (int m = 0; m < itemNames.Count; m++)
									{
										if (itemNames[m] == invItem.invItemName)
										{
											itemCounts[m]++;
											break;
										}
									}
								}
							}
						}
					}
					bool foundTarget = false;
					int attempts = 0;
					// Item tiers need 4 copies, then 2, then 1. Each copy on any NPC or in any
					// chest counts once.
					do
					{
						if (itemNames.Count > 0)
						{
							int pick = Random.Range(0, itemNames.Count);
							agent.oma.NetworkbigQuestTarget1 = itemNames[pick];
							if (itemCounts[pick] >= 4)
							{
								foundTarget = true;
							}
						}
						attempts++;
					}
					while (!foundTarget && attempts < 100);
					if (!foundTarget)
					{
						attempts = 0;
						do
						{
							if (itemNames.Count > 0)
							{
								int pick = Random.Range(0, itemNames.Count);
								agent.oma.NetworkbigQuestTarget1 = itemNames[pick];
								if (itemCounts[pick] >= 2)
								{
									foundTarget = true;
								}
							}
							attempts++;
						}
						while (!foundTarget && attempts < 100);
						if (!foundTarget)
						{
							attempts = 0;
							do
							{
								if (itemNames.Count > 0)
								{
									int pick = Random.Range(0, itemNames.Count);
									agent.oma.NetworkbigQuestTarget1 = itemNames[pick];
									if (itemCounts[pick] >= 1)
									{
										foundTarget = true;
									}
								}
								attempts++;
							}
							while (!foundTarget && attempts < 100);
						}
					}
					if (!foundTarget)
					{
						agent.oma.bigQuestObjectCountTotal = 255;
					}
					else
					{
						agent.oma.bigQuestObjectCountTotal = 1;
					}
				}
				// The existence check runs every 30th call rather than every 10th.
				bigQuestUpdateTimer[i]++;
				if (bigQuestUpdateTimer[i] < 30)
				{
					continue;
				}
				bigQuestUpdateTimer[i] = 0;
				bool targetItemExists = false;
				// The search stops at the first hit. It checks loose items in gc.itemList first,
				// then undestroyed chests, then living agents' regular and special inventories.
				for (int j = 0; j < gc.itemList.Count; j++)
				{
					if (gc.itemList[j].invItem.invItemName == agent.oma.bigQuestTarget1)
					{
						targetItemExists = true;
						break;
					}
				}
				if (!targetItemExists)
				{
					for (int j = 0; j < gc.objectRealList.Count; j++)
					{
						ObjectReal chest = gc.objectRealList[j];
						if (!chest.destroyed && chest.chestReal)
						{
							for (int k = 0; k < chest.objectInvDatabase.InvItemList.Count; k++)
							{
								if (chest.objectInvDatabase.InvItemList[k].invItemName == agent.oma.bigQuestTarget1)
								{
									targetItemExists = true;
									break;
								}
							}
						}
						if (targetItemExists)
						{
							break;
						}
					}
				}
				if (!targetItemExists)
				{
					for (int j = 0; j < gc.agentList.Count; j++)
					{
						Agent other = gc.agentList[j];
						if ((!other.dead || other.teleporting) && !other.objectAgent && !other.ghost)
						{
							for (int k = 0; k < other.inventory.InvItemList.Count; k++)
							{
								if (other.inventory.InvItemList[k].invItemName == agent.oma.bigQuestTarget1)
								{
									targetItemExists = true;
									break;
								}
							}
							if (other.specialInvDatabase != null)
							{
								for (int k = 0; k < other.specialInvDatabase.InvItemList.Count; k++)
								{
									if (other.specialInvDatabase.InvItemList[k].invItemName == agent.oma.bigQuestTarget1)
									{
										targetItemExists = true;
										break;
									}
								}
							}
						}
						if (targetItemExists)
						{
							break;
						}
					}
				}
				// This scan runs whatever the result above. A non-player agent whose agentName
				// equals the target string also counts as the item existing.
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent other = gc.agentList[j];
					if (other.agentName == agent.oma.bigQuestTarget1 && other.isPlayer == 0 && !other.disappeared && !other.objectAgent && !other.ghost)
					{
						targetItemExists = true;
						break;
					}
				}
				// With the item gone, a set total and no progress, the total becomes 255.
				if (!targetItemExists && agent.oma.bigQuestObjectCountTotal != 0 && agent.oma.bigQuestObjectCount == 0)
				{
					agent.oma.bigQuestObjectCountTotal = 255;
				}
				continue;
			}
			// Assassin: on the first call after early loading but before full loading, spawns a
			// target with a bodyguard gang.
			case "Assassin":
			{
				// createdAssassinTargets lives on this component, so the spawn happens once for
				// all Assassin players together, not once for each.
				if (!gc.loadCompleteEarly || gc.loadCompleteReally || createdAssassinTargets)
				{
					continue;
				}
				createdAssassinTargets = true;
				// No target is spawned on Riot, HarmAtIntervals, Lockdown or WarZone levels, or
				// when the level has a mayor.
				if (gc.levelFeeling != "Riot" && gc.levelFeeling != "HarmAtIntervals" && gc.levelFeeling != "Lockdown" && gc.levelFeeling != "WarZone" && !gc.loadLevel.LevelContainsMayor())
				{
					Debug.Log("Loading Big Quest Assassin Gang");
					int targetAmount = 1;
					Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.isPlayer);
					for (int j = 0; j < targetAmount; j++)
					{
						Vector2 spawnPosition = Vector2.zero;
						int attempts = 0;
						// Up to 300 random spots are tried, stopping at the first one at least 10
						// units from gc.playerAgent. If every try falls closer, the last nonzero
						// spot is still used.
						do
						{
							spawnPosition = gc.tileInfo.FindRandLocationGeneral(0.32f);
							attempts++;
							if (spawnPosition != Vector2.zero && Vector2.Distance(spawnPosition, gc.playerAgent.tr.position) >= 10f)
							{
								break;
							}
						}
						while (attempts < 300);
						// The target's type is chosen before the spawn position is checked.
						string agentType = gc.Choose("Musician", "DrugDealer", "Athlete", "Businessman", "Comedian", "Mafia", "UpperCruster", "Wrestler");
						if (spawnPosition != Vector2.zero)
						{
							Agent target = gc.spawnerMain.SpawnAgent(spawnPosition, null, agentType);
							target.movement.RotateToAngleTransform(Random.Range(0, 360));
							target.SetDefaultGoal("WanderFar");
							target.oma.assassinTarget = true;
							target.noRandomPeopleAligned = true;
							if (!bigQuestObjectList.Contains(target))
							{
								bigQuestObjectList.Add(target);
							}
							target.isBigQuestObject = true;
							target.bigQuestType = "Assassin";
							target.showBigQuestMarker = true;
							target.bigQuestMarkerAlwaysSeen = true;
							target.mustSpillMoney = true;
							target.SpawnNewMapMarker();
							// The temp total gains one for each target spawned on this call.
							agent.bigQuestObjectCountTotalTemp++;
							spawnPosition = Vector2.zero;
							attempts = 0;
							do
							{
								// Bodyguards need a spot 0.32 to 1.28 units from the target, tried
								// up to 300 times. With no spot found, the target is left without
								// a gang.
								spawnPosition = gc.tileInfo.FindLocationNearLocation(target.tr.position, null, 0.32f, 1.28f, true, true);
								attempts++;
							}
							while (spawnPosition == Vector2.zero && attempts < 300);
							if (spawnPosition != Vector2.zero)
							{
								// The shared static gangCount is bumped to give this gang a fresh
								// id, and the target joins it.
								Agent.gangCount++;
								target.gang = Agent.gangCount;
								target.modLeashes = 0;
								// Random.Range with int bounds excludes the upper bound, so the
								// gang has 3 or 4 bodyguards.
								int gangSize = Random.Range(3, 5);
								string bodyguardType;
								// Guard2 joins the possible bodyguard types past endless level 9,
								// or past level 6 under the QuickGame challenge. All bodyguards in
								// one gang share a single type.
								if ((!gc.challenges.Contains("QuickGame") && gc.sessionDataBig.curLevelEndless > 9) || (gc.challenges.Contains("QuickGame") && gc.sessionDataBig.curLevelEndless > 6))
								{
									bodyguardType = gc.Choose("Guard", "Guard2", "Mafia", "Athlete", "Cop");
								}
								else
								{
									bodyguardType = gc.Choose("Guard", "Mafia", "Athlete", "Cop");
								}
								for (int k = 0; k < gangSize; k++)
								{
									Agent bodyguard = gc.spawnerMain.SpawnAgent(spawnPosition, null, bodyguardType);
									bodyguard.movement.RotateToAngleTransform(Random.Range(0, 360));
									bodyguard.SetDefaultGoal("WanderFar");
									bodyguard.gang = Agent.gangCount;
									bodyguard.modLeashes = 0;
									bodyguard.modVigilant = 0;
									bodyguard.specialWalkSpeed = target.speedMax;
									bodyguard.noRandomPeopleAligned = true;
									bodyguard.oma.mustBeGuilty = true;
									// Each new bodyguard is set Aligned both ways with every agent
									// already in the gang, and each side adds the other to its
									// gangMembers.
									for (int m = 0; m < gc.agentList.Count; m++)
									{
										Agent member = gc.agentList[m];
										if (member.gang == target.gang)
										{
											bodyguard.relationships.SetRelInitial(member, "Aligned");
											member.relationships.SetRelInitial(bodyguard, "Aligned");
											if (!member.gangMembers.Contains(bodyguard))
											{
												member.gangMembers.Add(bodyguard);
											}
											if (!bodyguard.gangMembers.Contains(member))
											{
												bodyguard.gangMembers.Add(member);
											}
										}
									}
								}
							}
						}
					}
				}
				continue;
			}
			// Scientist: rechecks the target every 10th call like Wrestler. On first setup it
			// places a supply crate linked to this player and picks a target name.
			case "Scientist":
			{
				countHandledByQuest[i] = true;
				totalHandledByQuest[i] = true;
				bigQuestUpdateTimer[i]++;
				bool requirementsChanged = false;
				if (bigQuestUpdateTimer[i] >= 10)
				{
					bigQuestUpdateTimer[i] = 0;
					if (agent.setUpBigQuestDetails && gc.loadCompleteEarly && !CheckIfBigQuestCompleteFloor(agent))
					{
						int targetCount = 0;
						for (int j = 0; j < gc.agentList.Count; j++)
						{
							Agent other = gc.agentList[j];
							if (other.agentName == agent.oma.bigQuestTarget1 && other.isPlayer == 0 && ((!other.dead && !other.teleporting) || other.teleporting) && !other.objectAgent && !other.ghost && !other.inhuman && !other.oma.hidden && other.agentName != "Assassin" && other.agentName != "Custom" && !other.QuestInvolvementFull())
							{
								targetCount++;
							}
						}
						for (int j = 0; j < gc.playerAgentList.Count; j++)
						{
							Agent playerAgent = gc.playerAgentList[j];
							if (playerAgent.agentName == agent.oma.bigQuestTarget1 && playerAgent.possessing)
							{
								targetCount++;
							}
						}
						if (targetCount == 0 && agent.oma.bigQuestObjectCountTotal != 0)
						{
							agent.setUpBigQuestDetails = false;
							agent.oma.NetworkbigQuestTarget1 = "";
							agent.oma.bigQuestObjectCountTotal = 255;
							requirementsChanged = true;
						}
					}
				}
				// On a level with a mayor, setup is marked done without a crate or a target.
				if (gc.loadLevel.LevelContainsMayor())
				{
					agent.setUpBigQuestDetails = true;
					continue;
				}
				if (agent.setUpBigQuestDetails || !gc.loadCompleteEarly)
				{
					continue;
				}
				Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + agent.isPlayer);
				// The crate is placed only on the first setup. A repick after a requirements
				// change skips it.
				if (!requirementsChanged)
				{
					Vector2 cratePosition = Vector2.zero;
					int attempts = 0;
					// First strategy: up to 100 random spots with a margin of 2, rejecting any
					// with water, ice or a bridge nearby, and stopping at the first spot at least
					// 5 units from the player.
					do
					{
						cratePosition = gc.tileInfo.FindRandLocationGeneral(2f);
						if (cratePosition != Vector2.zero)
						{
							gc.tileInfo.GetTileData(cratePosition);
						}
						if (cratePosition != Vector2.zero)
						{
							if (gc.tileInfo.WaterNearby(cratePosition))
							{
								cratePosition = Vector2.zero;
							}
							if (gc.tileInfo.IceNearby(cratePosition))
							{
								cratePosition = Vector2.zero;
							}
							if (gc.tileInfo.BridgeNearby(cratePosition))
							{
								cratePosition = Vector2.zero;
							}
						}
						attempts++;
						if (cratePosition != Vector2.zero && Vector2.Distance(cratePosition, gc.playerAgent.tr.position) >= 5f)
						{
							break;
						}
					}
					while (attempts < 100);
					if (cratePosition == Vector2.zero)
					{
						attempts = 0;
						do
						{
							// Second strategy: up to 100 spots near a wall, accepted at 2 units or
							// more from the player.
							cratePosition = gc.tileInfo.FindRandLocationNearWall(0.64f);
							if (cratePosition != Vector2.zero)
							{
								gc.tileInfo.GetTileData(cratePosition);
								// A spot is rejected when all four neighbours 0.64 units away have
								// tile owner 0.
								if (gc.tileInfo.GetTileData(new Vector2(cratePosition.x, cratePosition.y + 0.64f)).owner == 0 && gc.tileInfo.GetTileData(new Vector2(cratePosition.x + 0.64f, cratePosition.y)).owner == 0 && gc.tileInfo.GetTileData(new Vector2(cratePosition.x, cratePosition.y - 0.64f)).owner == 0 && gc.tileInfo.GetTileData(new Vector2(cratePosition.x - 0.64f, cratePosition.y)).owner == 0)
								{
									cratePosition = Vector2.zero;
								}
								// A spot is also rejected when none of those four neighbours
								// overlaps a Wall, when it overlaps an object sprite within 0.64,
								// or when DestroyIfBetweenWalls returns true.
								if (!gc.tileInfo.IsOverlapping(new Vector2(cratePosition.x, cratePosition.y + 0.64f), "Wall") && !gc.tileInfo.IsOverlapping(new Vector2(cratePosition.x, cratePosition.y - 0.64f), "Wall") && !gc.tileInfo.IsOverlapping(new Vector2(cratePosition.x + 0.64f, cratePosition.y), "Wall") && !gc.tileInfo.IsOverlapping(new Vector2(cratePosition.x - 0.64f, cratePosition.y), "Wall"))
								{
									cratePosition = Vector2.zero;
								}
								if (gc.tileInfo.IsOverlapping(cratePosition, "ObjectRealSprite", 0.64f))
								{
									cratePosition = Vector2.zero;
								}
								if (gc.tileInfo.DestroyIfBetweenWalls(cratePosition))
								{
									cratePosition = Vector2.zero;
								}
							}
							attempts++;
							if (cratePosition != Vector2.zero && Vector2.Distance(cratePosition, gc.playerAgent.tr.position) >= 2f)
							{
								break;
							}
						}
						while (attempts < 100);
						// Third strategy: the same filter as the first, without the margin
						// argument. If all three strategies fail, no crate is spawned.
						if (cratePosition == Vector2.zero)
						{
							attempts = 0;
							do
							{
								cratePosition = gc.tileInfo.FindRandLocationGeneral();
								if (cratePosition != Vector2.zero)
								{
									gc.tileInfo.GetTileData(cratePosition);
								}
								if (cratePosition != Vector2.zero)
								{
									if (gc.tileInfo.WaterNearby(cratePosition))
									{
										cratePosition = Vector2.zero;
									}
									if (gc.tileInfo.IceNearby(cratePosition))
									{
										cratePosition = Vector2.zero;
									}
									if (gc.tileInfo.BridgeNearby(cratePosition))
									{
										cratePosition = Vector2.zero;
									}
								}
								attempts++;
								if (cratePosition != Vector2.zero && Vector2.Distance(cratePosition, gc.playerAgent.tr.position) >= 5f)
								{
									break;
								}
							}
							while (attempts < 100);
						}
						if (cratePosition != Vector2.zero)
						{
							Crate crate = ((Component)gc.spawnerMain.spawnObjectReal(cratePosition, null, "Crate")).GetComponent<Crate>();
							// The crate faces away from the first neighbour with a nonzero owner,
							// checked in the order up, down, right, left. For example, an owned
							// tile above gives "S". It is then shifted toward that side.
							if (gc.tileInfo.GetTileData(new Vector2(cratePosition.x, cratePosition.y + 0.64f)).owner != 0)
							{
								crate.direction = "S";
							}
							else if (gc.tileInfo.GetTileData(new Vector2(cratePosition.x, cratePosition.y - 0.64f)).owner != 0)
							{
								crate.direction = "N";
							}
							else if (gc.tileInfo.GetTileData(new Vector2(cratePosition.x + 0.64f, cratePosition.y)).owner != 0)
							{
								crate.direction = "W";
							}
							else if (gc.tileInfo.GetTileData(new Vector2(cratePosition.x - 0.64f, cratePosition.y)).owner != 0)
							{
								crate.direction = "E";
							}
							crate.ShiftTowardWalls(crate.direction);
							crate.supplyCrate = "Scientist";
							crate.scientistForBigQuest = agent;
							crate.AddSuppliesLate();
							crate.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
							if (gc.loadCompleteReally)
							{
								gc.spawnerMain.SpawnParticleEffect("Spawn", crate.tr.position, 0f);
								gc.audioHandler.Play(crate, "Spawn");
							}
						}
					}
					else
					{
						// A crate placed by the first strategy gets no direction or wall shift.
						Crate crate = ((Component)gc.spawnerMain.spawnObjectReal(cratePosition, null, "Crate")).GetComponent<Crate>();
						crate.supplyCrate = "Scientist";
						crate.scientistForBigQuest = agent;
						crate.AddSuppliesLate();
						crate.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
						if (gc.loadCompleteReally)
						{
							gc.spawnerMain.SpawnParticleEffect("Spawn", crate.tr.position, 0f);
							gc.audioHandler.Play(crate, "Spawn");
						}
					}
				}
				// Setup is marked before the target is picked, so a failed pick is not retried
				// until a recheck resets it.
				agent.setUpBigQuestDetails = true;
				List<string> names = new List<string>();
				List<int> counts = new List<int>();
				List<bool> canChallenge = new List<bool>();
				for (int j = 0; j < gc.agentList.Count; j++)
				{
					Agent other = gc.agentList[j];
					// Candidates exclude agents with preventStatusEffects, along with the usual
					// player, dead, object, ghost, inhuman, hidden, Assassin and Custom cases.
					if (other.isPlayer != 0 || (other.dead && !other.teleporting) || other.objectAgent || other.ghost || other.preventStatusEffects || other.inhuman || other.oma.hidden || other.agentName == "Assassin" || other.agentName == "Custom")
					{
						continue;
					}
					if (!other.QuestInvolvementFull())
					{
						if (!names.Contains(other.agentName))
						{
							names.Add(other.agentName);
							counts.Add(1);
							canChallenge.Add(other.canChallengeToFight);
						}
						else
						{
							for (int k = 0; k < names.Count; k++)
							{
								if (names[k] == other.agentName)
								{
									counts[k]++;
									break;
								}
							}
						}
					}
				}
				List<string> challengeableNames = new List<string>();
				List<int> challengeableCounts = new List<int>();
				bool anyChallengeable = false;
				for (int j = 0; j < names.Count; j++)
				{
					if (canChallenge[j])
					{
						challengeableNames.Add(names[j]);
						challengeableCounts.Add(counts[j]);
						anyChallengeable = true;
					}
				}
				bool foundTarget = false;
				// As with Wrestler, a challengeable name is picked uniformly without thresholds
				// when any exists. Otherwise the tiered picks apply.
				if (anyChallengeable)
				{
					if (challengeableNames.Count > 0)
					{
						int pick = Random.Range(0, challengeableNames.Count);
						agent.oma.NetworkbigQuestTarget1 = challengeableNames[pick];
						foundTarget = true;
					}
				}
				else
				{
					int attempts = 0;
					do
					{
						if (names.Count > 0)
						{
							int pick = Random.Range(0, names.Count);
							agent.oma.NetworkbigQuestTarget1 = names[pick];
							if (counts[pick] >= 3)
							{
								foundTarget = true;
							}
						}
						attempts++;
					}
					while (!foundTarget && attempts < 100);
					if (!foundTarget)
					{
						attempts = 0;
						do
						{
							if (names.Count > 0)
							{
								int pick = Random.Range(0, names.Count);
								agent.oma.NetworkbigQuestTarget1 = names[pick];
								if (counts[pick] >= 2)
								{
									foundTarget = true;
								}
							}
							attempts++;
						}
						while (!foundTarget && attempts < 100);
						if (!foundTarget)
						{
							attempts = 0;
							do
							{
								if (names.Count > 0)
								{
									int pick = Random.Range(0, names.Count);
									agent.oma.NetworkbigQuestTarget1 = names[pick];
									if (counts[pick] >= 1)
									{
										foundTarget = true;
									}
								}
								attempts++;
							}
							while (!foundTarget && attempts < 100);
						}
					}
				}
				// A failed pick sets 255 after full loading and 0 before it. A success sets 1.
				if (!foundTarget)
				{
					if (gc.loadCompleteReally)
					{
						agent.oma.bigQuestObjectCountTotal = 255;
					}
					else
					{
						agent.oma.bigQuestObjectCountTotal = 0;
					}
				}
				else
				{
					agent.oma.bigQuestObjectCountTotal = 1;
				}
				if (requirementsChanged && agent.oma.bigQuestTarget1 != "")
				{
					gc.spawnerMain.SpawnStatusText(agent, "ItemPickupSlow", "BigQuestRequirementsChanged", "Interface");
				}
				continue;
			}
			// Any other quest sets neither flag, so both oma values take the temps: zero plus
			// matching objects.
			default:
				continue;
			}
		}
		// Second pass: each quest object adds 1 to the total of every player whose quest matches
		// its type. Where the object counts as done, it also adds 1 to the count. For example,
		// three Gangbanger objects with one dead give 3 total and 1 count.
		for (int i = 0; i < bigQuestObjectList.Count; i++)
		{
			PlayfieldObject playfieldObject = bigQuestObjectList[i];
			switch (playfieldObject.bigQuestType)
			{
			case "Gangbanger":
			{
				Agent target = (Agent)playfieldObject;
				bool done = false;
				// An agent target is done when it is zombified, or dead without resurrect pending
				// and not teleporting.
				if ((target.dead && ((!target.resurrect && !target.teleporting) || target.zombified)) || target.zombified)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					if (player.bigQuest == playfieldObject.bigQuestType)
					{
						player.bigQuestObjectCountTotalTemp++;
						if (done)
						{
							player.bigQuestObjectCountTemp++;
						}
					}
				}
				break;
			}
			case "GangbangerB":
			{
				Agent target = (Agent)playfieldObject;
				bool done = false;
				if ((target.dead && ((!target.resurrect && !target.teleporting) || target.zombified)) || target.zombified)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					if (player.bigQuest == playfieldObject.bigQuestType)
					{
						player.bigQuestObjectCountTotalTemp++;
						if (done)
						{
							player.bigQuestObjectCountTemp++;
						}
					}
				}
				break;
			}
			case "MechPilot":
			{
				Agent target = (Agent)playfieldObject;
				bool done = false;
				if ((target.dead && ((!target.resurrect && !target.teleporting) || target.zombified)) || target.zombified)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					if (player.bigQuest == playfieldObject.bigQuestType)
					{
						player.bigQuestObjectCountTotalTemp++;
						// MechPilot totals are capped at 25 objects.
						if (player.bigQuestObjectCountTotalTemp > 25)
						{
							player.bigQuestObjectCountTotalTemp = 25;
						}
						if (done)
						{
							player.bigQuestObjectCountTemp++;
						}
					}
				}
				break;
			}
			case "Guard":
			{
				Agent target = (Agent)playfieldObject;
				bool done = false;
				if ((target.dead && ((!target.resurrect && !target.teleporting) || target.zombified)) || target.zombified)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					// Guard objects add only to the count. The Guard total was already set in the
					// first pass.
					if (player.bigQuest == playfieldObject.bigQuestType && done)
					{
						player.bigQuestObjectCountTemp++;
					}
				}
				break;
			}
			case "Gorilla":
			{
				Agent target = (Agent)playfieldObject;
				bool done = false;
				// A gorilla is done once it is no longer a live, non-zombified prisoner whose
				// prisonEscape is 0, provided its ownerID is 0.
				if (!(target.prisoner != 0 && target.prisonEscape == 0 && !target.dead && !target.zombified) && target.ownerID == 0)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					if (player.bigQuest == playfieldObject.bigQuestType)
					{
						player.bigQuestObjectCountTotalTemp++;
						if (done)
						{
							player.bigQuestObjectCountTemp++;
							if (target.nonQuestObjectMarker != null)
							{
								Debug.Log("Destroy QuestMarker for: " + target + " - " + playfieldObject.bigQuestType);
								Object.Destroy(target.nonQuestObjectMarker.gameObject);
							}
							// removedBigQuestMarkerSpecial makes the marker-removal RPC go out
							// only once per gorilla.
							if (!target.removedBigQuestMarkerSpecial && gc.multiplayerMode)
							{
								target.removedBigQuestMarkerSpecial = true;
								gc.playerAgent.objectMult.CallRpcDestroyQuestMarker(target.objectNetID);
							}
						}
					}
				}
				break;
			}
			case "Thief":
			{
				ObjectReal targetObject = (ObjectReal)playfieldObject;
				bool done = false;
				// A thief object is done when its inventory is empty or it is destroyed.
				if (targetObject.objectInvDatabase.isEmpty() || targetObject.destroyed)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					if (player.bigQuest == playfieldObject.bigQuestType)
					{
						player.bigQuestObjectCountTotalTemp++;
						if (done)
						{
							player.bigQuestObjectCountTemp++;
						}
						// The total is capped at 3 after each add, but the count is not capped.
						if (player.bigQuestObjectCountTotalTemp >= 3)
						{
							player.bigQuestObjectCountTotalTemp = 3;
						}
					}
				}
				break;
			}
			case "Athlete":
			{
				ObjectReal targetObject = (ObjectReal)playfieldObject;
				bool done = false;
				if (targetObject.destroyed)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					// An Athlete object counts only for players whose first target names that
					// object type.
					if (player.bigQuest == playfieldObject.bigQuestType && player.oma.bigQuestTarget1 == playfieldObject.objectName)
					{
						player.bigQuestObjectCountTotalTemp++;
						if (done)
						{
							player.bigQuestObjectCountTemp++;
						}
					}
				}
				break;
			}
			case "Soldier":
			{
				ObjectReal targetObject = (ObjectReal)playfieldObject;
				bool done = false;
				if (targetObject.destroyed)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					if (player.bigQuest == playfieldObject.bigQuestType)
					{
						player.bigQuestObjectCountTotalTemp++;
						if (done)
						{
							player.bigQuestObjectCountTemp++;
						}
					}
				}
				break;
			}
			case "RobotPlayer":
			{
				ObjectReal targetObject = (ObjectReal)playfieldObject;
				bool done = false;
				// A robot target is done once it stops being functional.
				if (!targetObject.functional)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					if (player.bigQuest == playfieldObject.bigQuestType)
					{
						player.bigQuestObjectCountTotalTemp++;
						if (done)
						{
							player.bigQuestObjectCountTemp++;
						}
					}
				}
				break;
			}
			case "Vampire":
			{
				Agent target = (Agent)playfieldObject;
				bool done = false;
				if ((target.dead && ((!target.resurrect && !target.teleporting) || target.zombified)) || target.zombified)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					if (player.bigQuest == playfieldObject.bigQuestType)
					{
						player.bigQuestObjectCountTotalTemp++;
						if (done)
						{
							player.bigQuestObjectCountTemp++;
						}
					}
				}
				break;
			}
			case "Assassin":
			{
				Agent target = (Agent)playfieldObject;
				bool done = false;
				if ((target.dead && ((!target.resurrect && !target.teleporting) || target.zombified)) || target.zombified)
				{
					done = true;
				}
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent player = gc.playerAgentList[j];
					if (player.bigQuest == playfieldObject.bigQuestType)
					{
						player.bigQuestObjectCountTotalTemp++;
						if (done)
						{
							player.bigQuestObjectCountTemp++;
						}
					}
				}
				break;
			}
			}
		}
		// Final pass: the temps are written to oma only where they differ and the quest did not
		// claim that value. The count goes through the NetworkbigQuestObjectCount setter, and the
		// total is assigned directly.
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			Agent player = gc.playerAgentList[i];
			if (!countHandledByQuest[i] && player.bigQuestObjectCountTemp != player.oma.bigQuestObjectCount)
			{
				player.oma.NetworkbigQuestObjectCount = player.bigQuestObjectCountTemp;
			}
			if (!totalHandledByQuest[i] && player.bigQuestObjectCountTotalTemp != player.oma.bigQuestObjectCountTotal)
			{
				player.oma.bigQuestObjectCountTotal = player.bigQuestObjectCountTotalTemp;
			}
			// Players already mid-completion or mid-failure are left alone.
			if (player.completingBigQuestLevel || player.failingBigQuestLevel)
			{
				continue;
			}
			if (!player.completedBigQuestLevel)
			{
				// With a nonzero total, completion alone triggers the text. With a zero total,
				// BigQuestBasedOnTotal must also agree.
				if (player.oma.bigQuestObjectCountTotal != 0)
				{
					if (CheckIfBigQuestCompleteFloor(player))
					{
						StartCoroutine(SpawnBigQuestCompletedText(player));
					}
				}
				else if (BigQuestBasedOnTotal(player) && CheckIfBigQuestCompleteFloor(player))
				{
					StartCoroutine(SpawnBigQuestCompletedText(player));
				}
			}
			else if (!CheckIfBigQuestCompleteFloor(player))
			{
				// A player already marked complete whose floor check now fails gets the failed
				// text instead.
				StartCoroutine(SpawnBigQuestFailedText(player));
			}
		}
	}
}
