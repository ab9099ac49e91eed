/*
 * Builds the level's quests: setupQuests picks givers, target chunks, agents and objects, settles
 * on a quest type for each, and hands every choice to SetupQuestType until numQuests reaches
 * totalQuests or the retry budget runs out. In a streaming world that already holds
 * mainQuestListLight entries, it instead finds or respawns each saved giver, ender and up to three
 * targets by streamingChunkObjectID, starts SetupQuestTypeLate once per entry, and returns.
 * Otherwise an outer loop bounded by questTriesTotal wraps an inner loop of up to 100 tries per
 * quest, and clearing the shared settingUpQuests flag stops both. Chunks are marked quested as
 * they are used, and levelQuestTypes steers later random picks away from types already given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Quests : MonoBehaviour
{
	/// <summary>
	/// Reads and advances fields such as numQuests, questTriesMain, levelQuestTypes and chosenChunk
	/// without resetting them, so the loops continue from whatever counts those fields already
	/// hold.
	/// </summary>
	public void setupQuests()
	{
		// Raised first so both setup loops can run; each later step that gives up clears it again.
		settingUpQuests = true;
		// Takes these three names out of questItemsGiven before any new quest is chosen.
		questItemsGiven.Remove("Money");
		questItemsGiven.Remove("TwitchMystery");
		questItemsGiven.Remove("Nugget");
		// A mayor in the level forces the single MayorQuest, which the oneQuest branch further
		// down resolves by searching agentList for an agent named Mayor.
		if (gc.loadLevel.LevelContainsMayor())
		{
			oneQuest = "MayorQuest";
		}
		// A forced single quest, the tutorial or a streaming world caps the level at one quest;
		// otherwise totalQuests keeps the value it already had.
		if (oneQuest != "" || gc.levelType == "Tutorial" || gc.streamingWorld)
		{
			totalQuests = 1;
		}
		if (gc.streamingWorld)
		{
			// Seeding from the level's seed number makes the random draws that follow repeatable
			// for the same streaming level.
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum);
			// A non-empty light list means quests already exist for this world, so they are
			// restored rather than generated, and the method returns once every entry is restored.
			if (this.mainQuestListLight.Count > 0)
			{
				Debug.LogError("ALREADY HAVE QUESTS");
				// These holders are reset at the top of each entry, so targets from one saved
				// quest do not carry into the next.
				Agent targetAgent = null;
				ObjectReal targetObject1 = null;
				ObjectReal targetObject2 = null;
				ObjectReal targetObject3 = null;
				for (int questIndex = 0; questIndex < this.mainQuestListLight.Count; questIndex++)
				{
					Agent questGiver = null;
					targetAgent = null;
					targetObject1 = null;
					targetObject2 = null;
					targetObject3 = null;
					QuestLight questLight = this.mainQuestListLight[questIndex];
					// An ID of 0 means the saved quest has no giver, and questGiver then stays
					// null for this entry.
					if (questLight.questGiverID != 0)
					{
						Agent foundGiver = null;
						// The scan does not stop at the first match, so if several agents share
						// the ID, the last one in agentList is used.
						for (int i = 0; i < this.gc.agentList.Count; i++)
						{
							Agent listAgent = this.gc.agentList[i];
							if (listAgent.streamingChunkObjectID == questLight.questGiverID)
							{
								foundGiver = listAgent;
							}
						}
						// No live agent carries the saved ID, so one is spawned at the stored
						// position with the stored name, flagged fakeStreaming and given that ID
						// so later lookups by ID find it.
						if (foundGiver == null)
						{
							foundGiver = this.gc.spawnerMain.SpawnAgent(new Vector2(questLight.questGiverPosX, questLight.questGiverPosY), null, questLight.questGiverName);
							foundGiver.fakeStreaming = true;
							foundGiver.streamingChunkObjectID = questLight.questGiverID;
						}
						questGiver = foundGiver;
					}
					// The ender goes through the same find-or-spawn step as the giver, keyed by
					// questEnderID and its saved position and name.
					if (questLight.questEnderID != 0)
					{
						Agent foundEnder = null;
						for (int j = 0; j < this.gc.agentList.Count; j++)
						{
							Agent listAgent = this.gc.agentList[j];
							if (listAgent.streamingChunkObjectID == questLight.questEnderID)
							{
								foundEnder = listAgent;
							}
						}
						if (foundEnder == null)
						{
							foundEnder = this.gc.spawnerMain.SpawnAgent(new Vector2(questLight.questEnderPosX, questLight.questEnderPosY), null, questLight.questEnderName);
							foundEnder.fakeStreaming = true;
							foundEnder.streamingChunkObjectID = questLight.questEnderID;
						}
					}
					// Each saved quest holds up to three targets in numbered fields; index 0, 1
					// and 2 selects which ID, type, name and position to read, and the same slot
					// of the Destroyed, Dead and Zombified arrays.
					for (int targetIndex = 0; targetIndex < 3; targetIndex++)
					{
						int targetID = 0;
						string targetType = string.Empty;
						string targetName = string.Empty;
						bool isDestroyed = false;
						bool isDead = false;
						bool isZombie = false;
						Vector2 targetPos = Vector2.zero;
						if (targetIndex == 0)
						{
							targetID = questLight.questTarget1ID;
							targetType = questLight.questTarget1Type;
							targetName = questLight.questTarget1NameReal;
							// Saved target positions go through GetWorldActualPos before use,
							// while the giver and ender positions above are used as stored.
							targetPos = this.gc.streamingWorldController.GetWorldActualPos(new Vector2(questLight.questTarget1PosX, questLight.questTarget1PosY));
							isDestroyed = questLight.questTargetDestroyed[0];
							isDead = questLight.questTargetDead[0];
							isZombie = questLight.questTargetZombified[0];
						}
						else if (targetIndex == 1)
						{
							targetID = questLight.questTarget2ID;
							targetType = questLight.questTarget2Type;
							targetName = questLight.questTarget2NameReal;
							targetPos = this.gc.streamingWorldController.GetWorldActualPos(new Vector2(questLight.questTarget2PosX, questLight.questTarget2PosY));
							isDestroyed = questLight.questTargetDestroyed[1];
							isDead = questLight.questTargetDead[1];
							isZombie = questLight.questTargetZombified[1];
						}
						else if (targetIndex == 2)
						{
							targetID = questLight.questTarget3ID;
							targetType = questLight.questTarget3Type;
							targetName = questLight.questTarget3NameReal;
							targetPos = this.gc.streamingWorldController.GetWorldActualPos(new Vector2(questLight.questTarget3PosX, questLight.questTarget3PosY));
							isDestroyed = questLight.questTargetDestroyed[2];
							isDead = questLight.questTargetDead[2];
							isZombie = questLight.questTargetZombified[2];
						}
						// A zero target ID marks an unused slot and is skipped.
						if (targetID != 0)
						{
							// Each target is looked up by ID in the live list for its type
							// (agentList, objectRealListWithDestroyed or itemList) and spawned
							// only when no entry there carries the ID.
							if (targetType == "Agent")
							{
								Agent foundAgent = null;
								Debug.LogError("ID: " + questLight.questTarget1ID);
								for (int l = 0; l < this.gc.agentList.Count; l++)
								{
									Agent listAgent = this.gc.agentList[l];
									if (listAgent.streamingChunkObjectID == targetID)
									{
										foundAgent = listAgent;
										Debug.LogError("FOUND AGENT");
									}
								}
								// Only a freshly spawned agent takes the saved dead and zombified
								// flags; an agent that was found keeps its current state.
								if (foundAgent == null)
								{
									foundAgent = this.gc.spawnerMain.SpawnAgent(targetPos, null, targetName);
									foundAgent.fakeStreaming = true;
									foundAgent.streamingChunkObjectID = targetID;
									foundAgent.dead = isDead;
									foundAgent.zombified = isZombie;
								}
								targetAgent = foundAgent;
							}
							else if (targetType == "Object")
							{
								ObjectReal foundObject = null;
								for (int m = 0; m < this.gc.objectRealListWithDestroyed.Count; m++)
								{
									ObjectReal listObject = this.gc.objectRealListWithDestroyed[m];
									if (listObject.streamingChunkObjectID == targetID)
									{
										foundObject = listObject;
										Debug.LogError("FOUND OBJECT");
									}
								}
								// A respawned object copies the saved destroyed flag into both
								// destroying and destroyed.
								if (foundObject == null)
								{
									foundObject = this.gc.spawnerMain.spawnObjectReal(targetPos, null, targetName);
									foundObject.fakeStreaming = true;
									foundObject.streamingChunkObjectID = targetID;
									foundObject.destroying = isDestroyed;
									foundObject.destroyed = isDestroyed;
								}
								// Object targets are kept per slot in targetObject1 to
								// targetObject3 for the current entry.
								if (targetIndex == 0)
								{
									targetObject1 = foundObject;
								}
								else if (targetIndex == 1)
								{
									targetObject2 = foundObject;
								}
								else if (targetIndex == 2)
								{
									targetObject3 = foundObject;
								}
							}
							else if (targetType == "Item")
							{
								Item foundItem = null;
								for (int n = 0; n < this.gc.itemList.Count; n++)
								{
									Item listItem = this.gc.itemList[n];
									if (listItem.streamingChunkObjectID == targetID)
									{
										foundItem = listItem;
										Debug.LogError("FOUND ITEM");
									}
								}
								// A missing item target is rebuilt as a single-count InvItem
								// flagged as a quest item; SetupDetails runs before SpawnItem, and
								// the spawned item is then tagged with the saved ID.
								if (foundItem == null)
								{
									Debug.LogError("SPAWN QUEST ITEM: " + targetPos + " - " + targetName);
									InvItem invItem = new InvItem();
									invItem.invItemName = targetName;
									invItem.questItem = true;
									invItem.invItemCount = 1;
									invItem.SetupDetails(false);
									foundItem = this.gc.spawnerMain.SpawnItem(targetPos, invItem, false);
									foundItem.streamingChunkObjectID = targetID;
								}
							}
						}
					}
					// Starts one SetupQuestTypeLate coroutine per saved entry, passing the literal
					// type Kill, questGiver in both agent positions, the light record and its
					// index; the coroutine can keep running after this method has returned.
					base.StartCoroutine(this.SetupQuestTypeLate("Kill", questGiver, questGiver, null, null, true, questLight, questIndex));
				}
				// Restoring replaces generation, so the retry loops below do not run on this call.
				return;
			}
		}
		// Each outer pass tries to add one quest with up to 100 inner tries; the loop ends when
		// questTriesTotal passes are used or settingUpQuests is cleared.
		while (this.questTriesMain < this.questTriesTotal && this.settingUpQuests)
		{
			int tries = 0;
			bool questSetUp = false;
			// The inner loop repeats until a quest is set up, 100 tries are used or setup is
			// cancelled; tries only grows inside the foundGiver branch, and a miss there clears
			// the flag and ends the loop.
			while (tries < 100 && !questSetUp && this.settingUpQuests)
			{
				Agent questGiver = null;
				Agent targetAgent = null;
				ObjectReal targetObject = null;
				ObjectReal targetObject2 = null;
				ObjectReal targetObject3 = null;
				string questType = string.Empty;
				string questInfo = string.Empty;
				bool foundGiver = false;
				bool lastQuest;
				// Only the last of several regular quests gets a dedicated giver: when numQuests
				// is one short of totalQuests (numQuests 2 of totalQuests 3, say), with no forced
				// single quest and outside the tutorial.
				if (this.numQuests == this.totalQuests - 1 && this.oneQuest == string.Empty && this.gc.levelType != "Tutorial")
				{
					lastQuest = true;
					// Up to 100 random draws look for an agent that is not yet a QuestGiver and is
					// a Shopkeeper, DrugDealer, Bartender, or a Clerk outside a DeportationCenter
					// chunk; an agent whose starting chunk has giveQuest above 0 is rejected.
					for (int i = 0; i < 100; i++)
					{
						questGiver = this.gc.agentList[UnityEngine.Random.Range(0, this.gc.agentList.Count)];
						// Any exception from these checks is swallowed, and foundGiver keeps the
						// value it had when the throw happened, so a throw from the giveQuest
						// check after a match still counts as found.
						try
						{
							if (!this.CheckIfQuested(questGiver, null, "QuestGiver") && (questGiver.agentName == "Shopkeeper" || questGiver.agentName == "DrugDealer" || (questGiver.agentName == "Clerk" && questGiver.startingChunkRealDescription != "DeportationCenter") || questGiver.agentName == "Bartender"))
							{
								foundGiver = true;
							}
							if (questGiver.startingChunkReal.giveQuest > 0)
							{
								foundGiver = false;
							}
						}
						catch
						{
						}
						if (foundGiver)
						{
							break;
						}
					}
				}
				else
				{
					// Quests other than the last need no giver, so questGiver stays null and the
					// try goes straight on.
					lastQuest = false;
					foundGiver = true;
				}
				if (foundGiver)
				{
					if (this.gc.streamingWorld)
					{
						// Each try in a streaming world reseeds with the seed plus the try count,
						// so try 0 and try 1 draw different but repeatable sequences.
						UnityEngine.Random.InitState(this.gc.loadLevel.randomSeedNum + tries);
					}
					// chosenChunk is cleared at the start of each try, but a chunk that an earlier
					// failed try marked as quested stays marked and is skipped from then on.
					this.chosenChunk = null;
					// The tutorial fixes the quest to destroying the first object named Generator
					// in objectRealList; if there is none, targetObject stays null and the Destroy
					// case falls back to FindObjectType.
					if (this.gc.levelType == "Tutorial")
					{
						questType = "Destroy";
						for (int j = 0; j < this.gc.objectRealList.Count; j++)
						{
							ObjectReal listObject = this.gc.objectRealList[j];
							if (listObject.objectName == "Generator")
							{
								targetObject = listObject;
								break;
							}
						}
					}
					else if (this.oneQuest == string.Empty)
					{
						// Marks the giver's own starting chunk as quested, so the chunk searches
						// below do not choose it.
						if (questGiver != null)
						{
							questGiver.startingChunkReal.quested = true;
						}
						string specificQuest = string.Empty;
						bool allowAnyChunk = true;
						// Custom levels without randomizeQuests first look for an unquested chunk
						// whose specificQuest is set to something other than None, but only during
						// the first 10 tries; a value of Random keeps the chunk but leaves the
						// type to the random pick.
						if (this.gc.customLevel && tries < 10 && !this.gc.loadLevel.customLevel.randomizeQuests)
						{
							foreach (Chunk chunk in this.gc.loadLevel.levelChunks)
							{
								if (chunk.specificQuest != string.Empty && chunk.specificQuest != null && chunk.specificQuest != "None" && !chunk.quested && chunk.importantObjects.Count != 0)
								{
									this.chosenChunk = chunk;
									if (chunk.specificQuest != "Random")
									{
										specificQuest = chunk.specificQuest;
									}
									break;
								}
							}
						}
						// If such a custom level found no matching chunk, allowAnyChunk turns off,
						// so no other chunk is chosen and the type comes from the gang check or
						// the Kill default.
						if (this.gc.customLevel && this.chosenChunk == null && !this.gc.loadLevel.customLevel.randomizeQuests)
						{
							allowAnyChunk = false;
						}
						// Second choice is the first unquested chunk in levelChunks order with
						// giveQuest above 0, at least one important object and a pass from
						// SpecialCasesCheck.
						if (this.chosenChunk == null && allowAnyChunk)
						{
							foreach (Chunk chunk2 in this.gc.loadLevel.levelChunks)
							{
								if (chunk2.giveQuest > 0 && !chunk2.quested && chunk2.importantObjects.Count != 0 && this.SpecialCasesCheck(chunk2))
								{
									this.chosenChunk = chunk2;
									break;
								}
							}
						}
						// Last choice is the eligible chunk with the highest difficultyLevel; the
						// strict comparison keeps the earliest chunk on a tie and skips chunks at
						// level 0, so levels 0, 3, 3 pick the first chunk at 3.
						if (this.chosenChunk == null && allowAnyChunk)
						{
							int highestDifficulty = 0;
							foreach (Chunk chunk3 in this.gc.loadLevel.levelChunks)
							{
								if (!chunk3.quested && chunk3.importantObjects.Count != 0 && this.SpecialCasesCheck(chunk3) && chunk3.difficultyLevel > highestDifficulty)
								{
									highestDifficulty = chunk3.difficultyLevel;
									this.chosenChunk = chunk3;
								}
							}
						}
						// Only the first quest of a level can become a gang hit: a 30% roll
						// enables Musicians, one shared 10% roll enables Mafia and both Gangbanger
						// names, and the first qualifying agent in agentList is taken.
						if (this.numQuests == 0)
						{
							bool musicianChance = this.gc.percentChance(30);
							bool gangChance = this.gc.percentChance(10);
							for (int k = 0; k < this.gc.agentList.Count; k++)
							{
								Agent gangAgent = this.gc.agentList[k];
								if (gangAgent.gang != 0 && !gangAgent.isBigQuestObject && ((gangAgent.agentName == "Musician" && musicianChance) || (gangAgent.agentName == "Mafia" && gangChance) || (gangAgent.agentName == "Gangbanger" && gangChance) || (gangAgent.agentName == "GangbangerB" && gangChance)))
								{
									// A candidate is rejected if any player has its agent name
									// (for the three gang names only), or if any agent of its gang
									// is already a big-quest object.
									bool validTarget = true;
									for (int l = 0; l < this.gc.playerAgentList.Count; l++)
									{
										Agent player = this.gc.playerAgentList[l];
										if ((gangAgent.agentName == "Mafia" || gangAgent.agentName == "Gangbanger" || gangAgent.agentName == "GangbangerB") && player.agentName == gangAgent.agentName)
										{
											validTarget = false;
										}
									}
									for (int l = 0; l < this.gc.agentList.Count; l++)
									{
										Agent otherAgent = this.gc.agentList[l];
										if (otherAgent.gang == gangAgent.gang && otherAgent.isBigQuestObject)
										{
											validTarget = false;
										}
									}
									if (validTarget)
									{
										// A valid gang target overrides the chunk: clearing
										// chosenChunk skips the chunk analysis below and leaves
										// that chunk unmarked, free for a later quest.
										targetAgent = gangAgent;
										this.chosenChunk = null;
										questType = "Kill";
										break;
									}
								}
							}
						}
						// Builds a weighted list of quest types from the chunk's important
						// objects, where a type added more than once is more likely in the random
						// pick, and records in each object's potentialQuestTypes the types it can
						// serve so the target can be matched back later.
						if (this.chosenChunk != null)
						{
							// The chunk is marked before it is known whether a quest comes out of
							// it, so a failed try still uses it up.
							this.chosenChunk.quested = true;
							List<string> list = new List<string>();
							foreach (PlayfieldObject playfieldObject in this.chosenChunk.importantObjects)
							{
								if (playfieldObject.playfieldObjectType == "Agent")
								{
									targetAgent = (Agent)playfieldObject;
									// Objects for which isAlignedInChunk returns true are skipped
									// entirely.
									if (!this.isAlignedInChunk(targetAgent))
									{
										// For an unowned prisoner, the next branch splits on
										// whether the same starting chunk holds other prisoners
										// with a different prisoner value.
										if (targetAgent.prisoner > 0 && targetAgent.ownerID == 0)
										{
											bool otherPrisoners = false;
											for (int m = 0; m < this.gc.agentList.Count; m++)
											{
												if (this.gc.agentList[m].startingChunk == targetAgent.startingChunk && this.gc.agentList[m].prisoner > 0 && this.gc.agentList[m].prisoner != targetAgent.prisoner)
												{
													otherPrisoners = true;
													break;
												}
											}
											if (otherPrisoners)
											{
												if (this.gc.levelFeeling != "Ooze")
												{
													// Every option here is Rescue, and when the weighted
													// list ends up non-empty the pick below replaces
													// questType anyway.
													questType = this.gc.Choose<string>("Rescue", "Rescue", new string[]
													{
														"Rescue"
													});
												}
												// With other prisoners in the chunk, PrisonBreak is
												// offered without any relationship checks and gets
												// three entries in the weighted list.
												targetAgent.potentialQuestTypes.Add("PrisonBreak");
												if (!list.Contains("PrisonBreak"))
												{
													list.Add("PrisonBreak");
													list.Add("PrisonBreak");
													list.Add("PrisonBreak");
												}
												// Rescue is refused if the target is Hateful toward
												// a player or fails RelForRescueQuestOkay for one,
												// if a Gorilla would be rescued on the last quest of
												// a player whose bigQuest is Gorilla, if the target
												// is zombified, or if the giver or anyone from the
												// giver's nonzero starting chunk is Hateful or
												// Annoyed toward it.
												bool canRescue = true;
												for (int n = 0; n < this.gc.playerAgentList.Count; n++)
												{
													if (targetAgent.relationships.GetRel(this.gc.playerAgentList[n]) == "Hateful")
													{
														canRescue = false;
													}
													if (!targetAgent.relationships.RelForRescueQuestOkay(this.gc.playerAgentList[n]))
													{
														canRescue = false;
													}
													if (targetAgent.agentName == "Gorilla" && this.gc.playerAgentList[n].bigQuest == "Gorilla" && lastQuest)
													{
														canRescue = false;
													}
												}
												// On a multiplayer server the same rescue checks
												// also run against each name in nextCharacter.
												if (this.gc.multiplayerMode && this.gc.serverPlayer)
												{
													for (int n = 0; n < this.gc.networkManagerB.nextCharacter.Count; n++)
													{
														if (!targetAgent.relationships.RelForRescueQuestOkayMult(this.gc.networkManagerB.nextCharacter[n]))
														{
															canRescue = false;
														}
														if (targetAgent.agentName == "Gorilla" && this.gc.networkManagerB.nextCharacter[n] == "Gorilla" && lastQuest)
														{
															canRescue = false;
														}
													}
												}
												if (targetAgent.zombified)
												{
													canRescue = false;
												}
												if (questGiver != null)
												{
													// An exception from the giver's relationship lookup
													// is swallowed and leaves canRescue unchanged.
													try
													{
														if (questGiver.relationships.GetRel(targetAgent) == "Hateful" || questGiver.relationships.GetRel(targetAgent) == "Annoyed")
														{
															canRescue = false;
														}
													}
													catch
													{
													}
													for (int n = 0; n < this.gc.agentList.Count; n++)
													{
														Agent chunkAgent = this.gc.agentList[n];
														if (chunkAgent.startingChunk == questGiver.startingChunk && questGiver.startingChunk != 0 && (chunkAgent.relationships.GetRel(targetAgent) == "Hateful" || chunkAgent.relationships.GetRel(targetAgent) == "Annoyed"))
														{
															canRescue = false;
														}
													}
												}
												// Rescue is not added while levelFeeling is Ooze.
												if (canRescue && this.gc.levelFeeling != "Ooze")
												{
													targetAgent.potentialQuestTypes.Add("Rescue");
													if (!list.Contains("Rescue"))
													{
														list.Add("Rescue");
													}
												}
												// Kill is refused when the target is Aligned with
												// any player, when either side has DontHitOwnKind
												// and the player shares the target's agent name, or
												// when the target is zombified; the same test
												// repeats in the branches below.
												bool canKill = true;
												for (int n = 0; n < this.gc.playerAgentList.Count; n++)
												{
													if (targetAgent.relationships.GetRel(this.gc.playerAgentList[n]) == "Aligned" || ((this.gc.playerAgentList[n].statusEffects.hasStatusEffect("DontHitOwnKind") || targetAgent.statusEffects.hasStatusEffect("DontHitOwnKind")) && this.gc.playerAgentList[n].agentName == targetAgent.agentName))
													{
														canKill = false;
													}
												}
												if (targetAgent.zombified)
												{
													canKill = false;
												}
												if (canKill)
												{
													targetAgent.potentialQuestTypes.Add("Kill");
													if (!list.Contains("Kill"))
													{
														list.Add("Kill");
													}
												}
											}
											else
											{
												if (this.gc.levelFeeling != "Ooze")
												{
													questType = this.gc.Choose<string>("Rescue", "Rescue", new string[]
													{
														"Rescue"
													});
												}
												// For a lone prisoner the rescue checks match those
												// above except for the scan of the giver's chunk,
												// Rescue gets two entries, and PrisonBreak is not
												// offered.
												bool canRescue = true;
												for (int n = 0; n < this.gc.playerAgentList.Count; n++)
												{
													if (targetAgent.relationships.GetRel(this.gc.playerAgentList[n]) == "Hateful")
													{
														canRescue = false;
													}
													if (!targetAgent.relationships.RelForRescueQuestOkay(this.gc.playerAgentList[n]))
													{
														canRescue = false;
													}
													if (targetAgent.agentName == "Gorilla" && this.gc.playerAgentList[n].bigQuest == "Gorilla" && lastQuest)
													{
														canRescue = false;
													}
												}
												if (this.gc.multiplayerMode && this.gc.serverPlayer)
												{
													for (int n = 0; n < this.gc.networkManagerB.nextCharacter.Count; n++)
													{
														if (!targetAgent.relationships.RelForRescueQuestOkayMult(this.gc.networkManagerB.nextCharacter[n]))
														{
															canRescue = false;
														}
														if (targetAgent.agentName == "Gorilla" && this.gc.networkManagerB.nextCharacter[n] == "Gorilla" && lastQuest)
														{
															canRescue = false;
														}
													}
												}
												if (targetAgent.zombified)
												{
													canRescue = false;
												}
												if (questGiver != null)
												{
													try
													{
														if (questGiver.relationships.GetRel(targetAgent) == "Hateful" || questGiver.relationships.GetRel(targetAgent) == "Annoyed")
														{
															canRescue = false;
														}
													}
													catch
													{
													}
												}
												if (canRescue && this.gc.levelFeeling != "Ooze")
												{
													targetAgent.potentialQuestTypes.Add("Rescue");
													if (!list.Contains("Rescue"))
													{
														list.Add("Rescue");
														list.Add("Rescue");
													}
												}
												bool canKill = true;
												for (int n = 0; n < this.gc.playerAgentList.Count; n++)
												{
													if (targetAgent.relationships.GetRel(this.gc.playerAgentList[n]) == "Aligned" || ((this.gc.playerAgentList[n].statusEffects.hasStatusEffect("DontHitOwnKind") || targetAgent.statusEffects.hasStatusEffect("DontHitOwnKind")) && this.gc.playerAgentList[n].agentName == targetAgent.agentName))
													{
														canKill = false;
													}
												}
												if (targetAgent.zombified)
												{
													canKill = false;
												}
												if (canKill)
												{
													targetAgent.potentialQuestTypes.Add("Kill");
													if (!list.Contains("Kill"))
													{
														list.Add("Kill");
													}
												}
											}
										}
										else if (targetAgent.agentName == "Slave" && targetAgent.slaveOwners.Count != 0)
										{
											// A Slave with at least one owner yields FreeSlave
											// with double weight.
											questType = "FreeSlave";
											targetAgent.potentialQuestTypes.Add("FreeSlave");
											if (!list.Contains("FreeSlave"))
											{
												list.Add("FreeSlave");
												list.Add("FreeSlave");
											}
										}
										else
										{
											// For any other agent, questType comes from Choose,
											// Kill and KillAndRetrieve are added if the kill test
											// passes, and KillAll is added if a non-ghost coworker
											// outside the Bouncer and Guard names shares chunk and
											// owner; the checks ignore the random choice, so a
											// failing target repeats the same result until
											// killTries reaches 100.
											bool foundKillType = false;
											int killTries = 0;
											do
											{
												questType = this.gc.Choose<string>("Kill", "KillAll", new string[]
												{
													"KillAll",
													"KillAndRetrieve"
												});
												bool canKill = true;
												for (int n = 0; n < this.gc.playerAgentList.Count; n++)
												{
													if (targetAgent.relationships.GetRel(this.gc.playerAgentList[n]) == "Aligned" || ((this.gc.playerAgentList[n].statusEffects.hasStatusEffect("DontHitOwnKind") || targetAgent.statusEffects.hasStatusEffect("DontHitOwnKind")) && this.gc.playerAgentList[n].agentName == targetAgent.agentName))
													{
														canKill = false;
													}
												}
												if (targetAgent.zombified)
												{
													canKill = false;
												}
												if (canKill)
												{
													targetAgent.potentialQuestTypes.Add("Kill");
													if (!list.Contains("Kill"))
													{
														list.Add("Kill");
													}
													targetAgent.potentialQuestTypes.Add("KillAndRetrieve");
													if (!list.Contains("KillAndRetrieve"))
													{
														list.Add("KillAndRetrieve");
													}
													foundKillType = true;
												}
												if (targetAgent.ownerID != 0)
												{
													for (int m = 0; m < this.gc.agentList.Count; m++)
													{
														Agent coworker = this.gc.agentList[m];
														if (targetAgent != coworker && targetAgent.startingChunk == coworker.startingChunk && targetAgent.ownerID == coworker.ownerID && targetAgent.agentName != "Bouncer" && targetAgent.agentName != "Guard" && targetAgent.agentName != "Guard2" && !targetAgent.ghost && coworker.agentName != "Bouncer" && coworker.agentName != "Guard" && coworker.agentName != "Guard2" && !coworker.ghost)
														{
															bool canKillAll = true;
															for (int n = 0; n < this.gc.playerAgentList.Count; n++)
															{
																if (targetAgent.relationships.GetRel(this.gc.playerAgentList[n]) == "Aligned" || ((this.gc.playerAgentList[n].statusEffects.hasStatusEffect("DontHitOwnKind") || targetAgent.statusEffects.hasStatusEffect("DontHitOwnKind")) && this.gc.playerAgentList[n].agentName == targetAgent.agentName))
																{
																	canKillAll = false;
																}
															}
															if (targetAgent.zombified)
															{
																canKillAll = false;
															}
															if (canKillAll)
															{
																targetAgent.potentialQuestTypes.Add("KillAll");
																if (!list.Contains("KillAll"))
																{
																	list.Add("KillAll");
																	// KillAll gains weight deeper into the endless run:
																	// an extra entry past level 9 and another past 12,
																	// or past 6 and 8 under QuickGame; curLevelEndless
																	// 10 without QuickGame gives two KillAll entries.
																	if ((!this.gc.challenges.Contains("QuickGame") && this.gc.sessionDataBig.curLevelEndless > 9) || (this.gc.challenges.Contains("QuickGame") && this.gc.sessionDataBig.curLevelEndless > 6))
																	{
																		list.Add("KillAll");
																	}
																	if ((!this.gc.challenges.Contains("QuickGame") && this.gc.sessionDataBig.curLevelEndless > 12) || (this.gc.challenges.Contains("QuickGame") && this.gc.sessionDataBig.curLevelEndless > 8))
																	{
																		list.Add("KillAll");
																	}
																}
																foundKillType = true;
															}
														}
													}
												}
												killTries++;
												if (foundKillType)
												{
													break;
												}
											}
											while (killTries < 100);
										}
									}
								}
								else if (playfieldObject.playfieldObjectType == "ObjectReal")
								{
									targetObject = (ObjectReal)playfieldObject;
									if (!this.isAlignedInChunk(targetObject))
									{
										// An object with an InvDatabase yields DestroyAndRetrieve
										// if destroyableForQuest, otherwise Retrieve if it is a
										// chestReal that canSpill; plantable containers yield
										// nothing.
										if (targetObject.GetComponent<InvDatabase>() != null)
										{
											if (!targetObject.plantable)
											{
												if (targetObject.destroyableForQuest)
												{
													questType = "DestroyAndRetrieve";
													targetObject.potentialQuestTypes.Add("DestroyAndRetrieve");
													if (!list.Contains("DestroyAndRetrieve"))
													{
														list.Add("DestroyAndRetrieve");
													}
												}
												else if (targetObject.chestReal && targetObject.canSpill)
												{
													questType = "Retrieve";
													targetObject.potentialQuestTypes.Add("Retrieve");
													if (!list.Contains("Retrieve"))
													{
														list.Add("Retrieve");
													}
												}
											}
										}
										else if (targetObject.usable)
										{
											// A usable object yields UseAll only when another
											// object of the same name starts in the same chunk;
											// its two weight entries are added once, however many
											// matches exist.
											for (int m = 0; m < this.gc.objectRealList.Count; m++)
											{
												ObjectReal otherObject = this.gc.objectRealList[m];
												if (targetObject != otherObject && targetObject.startingChunk == otherObject.startingChunk && targetObject.objectName == otherObject.objectName)
												{
													questType = "UseAll";
													targetObject.potentialQuestTypes.Add("UseAll");
													if (!list.Contains("UseAll"))
													{
														list.Add("UseAll");
														list.Add("UseAll");
													}
												}
											}
										}
										else if (!targetObject.OnFloor && (!targetObject.bulletsCanPass || !targetObject.meleeCanPass) && !targetObject.cantBeDestroyed && targetObject.damageAccumulates)
										{
											// A destroyable object that blocks bullets or melee,
											// is off the floor and accumulates damage yields
											// Destroy, unless it is a Generator or Generator2 on
											// the last quest of a player whose bigQuest is
											// Soldier, or a PowerBox on the last quest of one
											// whose bigQuest is RobotPlayer.
											bool canDestroy = true;
											questType = "Destroy";
											for (int m = 0; m < this.gc.playerAgentList.Count; m++)
											{
												if (((targetObject.objectName == "Generator" || targetObject.objectName == "Generator2") && this.gc.playerAgentList[m].bigQuest == "Soldier" && lastQuest) || (targetObject.objectName == "PowerBox" && this.gc.playerAgentList[m].bigQuest == "RobotPlayer" && lastQuest))
												{
													canDestroy = false;
												}
											}
											if (this.gc.multiplayerMode && this.gc.serverPlayer)
											{
												for (int m = 0; m < this.gc.networkManagerB.nextCharacter.Count; m++)
												{
													if (((targetObject.objectName == "Generator" || targetObject.objectName == "Generator2") && this.gc.networkManagerB.nextCharacter[m] == "Soldier" && lastQuest) || (targetObject.objectName == "PowerBox" && this.gc.networkManagerB.nextCharacter[m] == "RobotPlayer" && lastQuest))
													{
														canDestroy = false;
													}
												}
											}
											if (canDestroy)
											{
												targetObject.potentialQuestTypes.Add("Destroy");
												if (!list.Contains("Destroy"))
												{
													list.Add("Destroy");
												}
												// A same-name object in the same chunk adds
												// DestroyAll with double weight alongside Destroy.
												for (int m = 0; m < this.gc.objectRealList.Count; m++)
												{
													ObjectReal otherObject = this.gc.objectRealList[m];
													if (targetObject != otherObject && targetObject.startingChunk == otherObject.startingChunk && targetObject.objectName == otherObject.objectName)
													{
														questType = "DestroyAll";
														targetObject.potentialQuestTypes.Add("DestroyAll");
														if (!list.Contains("DestroyAll"))
														{
															list.Add("DestroyAll");
															list.Add("DestroyAll");
														}
													}
												}
											}
										}
									}
								}
							}
							// The passes above left targetAgent and targetObject pointing at
							// whichever object was examined last, so both are reset and chosen
							// again from the picked type.
							targetAgent = null;
							targetObject = null;
							int pickTries = 0;
							if (list.Count > 0)
							{
								bool pickRandom = true;
								// A specificQuest from the custom chunk is used only if some
								// object in the chunk supports it; otherwise the pick is random.
								if (specificQuest != string.Empty && list.Contains(specificQuest))
								{
									pickRandom = false;
									questType = specificQuest;
								}
								if (pickRandom)
								{
									// Redraws up to 30 times to avoid types already used in this
									// level, keeping the last draw after that; with the list Kill,
									// Kill, KillAll and Kill already used, each draw lands on
									// KillAll with chance one in three.
									do
									{
										questType = list[UnityEngine.Random.Range(0, list.Count)];
										pickTries++;
									}
									while (pickTries < 30 && this.levelQuestTypes.Contains(questType));
								}
								// Recording the type steers the random draws of later quests away
								// from it.
								this.levelQuestTypes.Add(questType);
								// The first important object whose potentialQuestTypes holds the
								// picked type becomes the target, as an agent or an object
								// according to its type.
								foreach (PlayfieldObject questObject in this.chosenChunk.importantObjects)
								{
									if (questObject.potentialQuestTypes.Contains(questType))
									{
										if (questObject.playfieldObjectType == "Agent")
										{
											targetAgent = (Agent)questObject;
											break;
										}
										if (questObject.playfieldObjectType == "ObjectReal")
										{
											targetObject = (ObjectReal)questObject;
											break;
										}
									}
								}
							}
							else
							{
								// With an empty list both targets are null and questType keeps
								// whatever the object passes set, so the switch falls back to the
								// Find helpers.
								Debug.Log("Couldn't find potential quest within chunk: " + this.chosenChunk);
							}
						}
					}
					// Forced single quests replace the chunk analysis above with their own target
					// search.
					if (this.oneQuest != string.Empty)
					{
						if (this.oneQuest == "MayorQuest")
						{
							questType = "MayorQuest";
							// The first agent named Mayor becomes the target and its starting
							// chunk the chosen chunk; without a Mayor, targetAgent stays null and
							// the MayorQuest case adds nothing.
							for (int i = 0; i < this.gc.agentList.Count; i++)
							{
								if (this.gc.agentList[i].agentName == "Mayor")
								{
									targetAgent = this.gc.agentList[i];
									this.chosenChunk = targetAgent.startingChunkReal;
									break;
								}
							}
						}
						else if (this.oneQuest == "FindBombs")
						{
							// FindBombs places up to three targets in chests in three widening
							// passes: chunks with giveQuest above 0, then any unquested chunk,
							// then any chest not already chosen.
							questType = "FindBombs";
							int bombsFound = 0;
							foreach (Chunk chunk4 in this.gc.loadLevel.levelChunks)
							{
								if (chunk4.giveQuest > 0 && !chunk4.quested)
								{
									foreach (KeyValuePair<int, ObjectReal> keyValuePair in this.gc.chestDic)
									{
										ObjectReal chest = keyValuePair.Value;
										// The first pass takes one chest per chunk that can spill,
										// stands indoors per tileInfo and is not a WasteBasket,
										// and marks that chunk quested.
										if (chest.startingChunkReal == chunk4 && chest.canSpill && this.gc.tileInfo.IsIndoors(chest.tr.position) && chest.objectName != "WasteBasket")
										{
											if (bombsFound == 0)
											{
												targetObject = chest;
											}
											else if (bombsFound == 1)
											{
												targetObject2 = chest;
											}
											else if (bombsFound == 2)
											{
												targetObject3 = chest;
											}
											bombsFound++;
											chunk4.quested = true;
											break;
										}
									}
									if (bombsFound == 3)
									{
										break;
									}
								}
							}
							int bombPasses = 0;
							// The second pass drops the giveQuest and WasteBasket conditions and
							// runs up to 5 sweeps, skipping chunks marked in earlier sweeps.
							while (bombsFound < 3 && bombPasses < 5)
							{
								foreach (Chunk chunk5 in this.gc.loadLevel.levelChunks)
								{
									if (!chunk5.quested)
									{
										foreach (KeyValuePair<int, ObjectReal> keyValuePair2 in this.gc.chestDic)
										{
											ObjectReal chest = keyValuePair2.Value;
											if (chest.startingChunkReal == chunk5 && chest.canSpill && this.gc.tileInfo.IsIndoors(chest.tr.position))
											{
												if (bombsFound == 0)
												{
													targetObject = chest;
												}
												else if (bombsFound == 1)
												{
													targetObject2 = chest;
												}
												else if (bombsFound == 2)
												{
													targetObject3 = chest;
												}
												bombsFound++;
												chunk5.quested = true;
												break;
											}
										}
										if (bombsFound == 3)
										{
											break;
										}
									}
								}
								bombPasses++;
							}
							bombPasses = 0;
							// The last pass ignores chunks and indoor checks and takes the first
							// spillable chest not already a target, one per sweep and at most 5
							// sweeps.
							while (bombsFound < 3 && bombPasses < 5)
							{
								foreach (KeyValuePair<int, ObjectReal> keyValuePair3 in this.gc.chestDic)
								{
									ObjectReal chest = keyValuePair3.Value;
									if (chest.canSpill && chest != targetObject && chest != targetObject2 && chest != targetObject3)
									{
										if (bombsFound == 0)
										{
											targetObject = chest;
										}
										else if (bombsFound == 1)
										{
											targetObject2 = chest;
										}
										else if (bombsFound == 2)
										{
											targetObject3 = chest;
										}
										bombsFound++;
										break;
									}
								}
								if (bombsFound == 3)
								{
									break;
								}
								bombPasses++;
							}
						}
					}
					// With no type chosen, Kill is the default, and its case looks for an Enemy
					// target through FindAgentType.
					if (questType == string.Empty)
					{
						questType = "Kill";
					}
					if (questGiver != null)
					{
						// questInfo is set only when there is a giver; otherwise it stays empty
						// and is passed to the Find helpers as it is.
						questInfo = this.setQuestInfo(questGiver.agentName, questType);
					}
					if (this.gc.streamingWorld)
					{
						// Streaming worlds force Kill after questInfo was already worked out from
						// the earlier type.
						questType = "Kill";
					}
					// Each case fills a missing target through a Find helper, then calls
					// SetupQuestType and counts the quest only when a target exists; a null target
					// leaves questSetUp false so the inner loop tries again, and a type with no
					// case adds nothing.
					switch (questType)
					{
					case "Deliver":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "QuestEnder");
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "Destroy":
						if (targetObject == null)
						{
							targetObject = this.FindObjectType(questInfo, questGiver, "Object");
						}
						if (targetObject != null)
						{
							this.SetupQuestType(questType, questGiver, targetObject, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "DestroyAll":
						if (targetObject == null)
						{
							targetObject = this.FindObjectType(questInfo, questGiver, "Object");
						}
						if (targetObject != null)
						{
							this.SetupQuestType(questType, questGiver, targetObject, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "DestroyAndRetrieve":
						if (targetObject == null)
						{
							targetObject = this.FindObjectType(questInfo, questGiver, "Object");
						}
						if (targetObject != null)
						{
							this.SetupQuestType(questType, questGiver, targetObject, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "Escort":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType("Shopkeeper", questGiver, questInfo);
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "FindBombs":
						if (targetObject == null)
						{
							targetObject = this.FindObjectType(questInfo, questGiver, "Object");
						}
						if (targetObject != null)
						{
							// FindBombs passes all three chests, of which the second and third may
							// still be null.
							this.SetupQuestType(questType, questGiver, targetObject, targetObject2, targetObject3, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "FreeSlave":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "Slave");
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "GiveStatusEffect":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "Enemy");
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "Kill":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "Enemy");
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "KillAll":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "Enemy");
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "KillAndRetrieve":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "Enemy");
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "PlantItem":
						if (targetObject == null)
						{
							targetObject = this.FindObjectType(questInfo, questGiver, "Object");
						}
						if (targetObject != null)
						{
							this.SetupQuestType(questType, questGiver, targetObject, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "PrisonBreak":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "Prisoner");
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "Rescue":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "Prisoner");
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "Retrieve":
						if (targetObject == null)
						{
							// Retrieve gets its location from FindRetrieveLocation instead of
							// FindObjectType.
							targetObject = this.FindRetrieveLocation(null, questGiver, "Object");
						}
						if (targetObject != null)
						{
							this.SetupQuestType(questType, questGiver, targetObject, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "RetrieveDontKill":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "Enemy");
						}
						if (targetAgent != null)
						{
							// RetrieveDontKill needs both an agent and an object; the object found
							// for that agent is passed first and the agent second.
							targetObject = this.FindRetrieveDontKillLocation(null, questGiver, "Object", targetAgent);
							if (targetObject != null)
							{
								this.SetupQuestType(questType, questGiver, targetObject, targetAgent, null, lastQuest);
								this.numQuests++;
								questSetUp = true;
							}
						}
						break;
					case "RoughUp":
						if (targetAgent == null)
						{
							targetAgent = this.FindAgentType(questInfo, questGiver, "Enemy");
						}
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "UseObject":
						if (targetObject == null)
						{
							targetObject = this.FindObjectType(questInfo, questGiver, "Object");
						}
						if (targetObject != null)
						{
							this.SetupQuestType(questType, questGiver, targetObject, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "UseAll":
						if (targetObject == null)
						{
							targetObject = this.FindObjectType(questInfo, questGiver, "Object");
						}
						if (targetObject != null)
						{
							this.SetupQuestType(questType, questGiver, targetObject, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					case "MayorQuest":
						// MayorQuest has no fallback search, so only the Mayor found earlier can
						// fill it.
						if (targetAgent != null)
						{
							this.SetupQuestType(questType, questGiver, targetAgent, null, null, lastQuest);
							this.numQuests++;
							questSetUp = true;
						}
						break;
					}
					// Each try that reaches this point had a giver, so tries counts exactly those.
					tries++;
				}
				else
				{
					// Failing to find a last-quest giver in 100 draws cancels the whole setup, not
					// just this quest.
					Debug.Log("Couldn't find quest agent");
					this.settingUpQuests = false;
				}
			}
			// questTriesMain advances once per outer pass, whether or not the inner loop added a
			// quest.
			this.questTriesMain++;
			if (this.numQuests >= this.totalQuests)
			{
				this.settingUpQuests = false;
				Debug.Log("Set up all quests");
			}
		}
		// Reports failure only when the pass cap was reached with setup still flagged; a run
		// already stopped by a cleared flag is not reported again.
		if (this.questTriesMain == this.questTriesTotal && this.settingUpQuests)
		{
			this.settingUpQuests = false;
			Debug.Log("Couldn't set up all quests");
		}
	}
}
