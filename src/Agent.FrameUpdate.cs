/*
 * Runs one agent's game logic for a single frame. It advances timers and then works through
 * several separate behaviours in a fixed order: multiplayer naming and walking sync, arsonist
 * spawning, the bodyguarded-client routine (fans, rewards, needs and mutiny), butler bot
 * replacement, werewolf alerts, ooze damage, ghost bounds, item-use glow on objects, object-agent
 * linking, rotation sync and water state. Most steps that change the world run only when
 * gc.serverPlayer is set, while clients mirror state from synced fields. The only early return is
 * when an ownerless mech destroys itself; every other branch falls through to the next section.
 */
using Pathfinding;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class Agent : PlayfieldObject
{
	public void AgentUpdate()
	{
		// These flags are filled further down from oma on the server and from the agent's own
		// synced fields on clients, so each later check uses the copy that belongs to the side it
		// runs on.
		bool _dead;
		bool isSecretWerewolf;
		bool isGhost;
		bool checkListedOnly;
		bool isUnderWater;
		if (isPlayer > 0)
		{
			_ = gc.streamingWorld;
		}
		if (gc.multiplayerMode)
		{
			if (isPlayer > 0)
			{
				// On a player agent, the placeholder name "PlayerrX" is replaced with "Playerr"
				// plus the unique number, but only once that number is nonzero, so the rename
				// waits until the number is known.
				if (playerUniqueNum != 0 && base.name == "PlayerrX")
				{
					base.name = "Playerr" + playerUniqueNum;
				}
			}
			else
			{
				if (!gc.serverPlayer)
				{
					// On a client, a non-player agent with the placeholder name and a nonzero
					// playerColor is treated as another client's player. It joins playerAgentList
					// once (the Contains check prevents duplicates), gets isPlayer 99 and starts
					// WaitToGetNewClientInfo. Without a colour it is only renamed to agentName
					// plus its network ID.
					if (playerColor != 0 && base.name == "PlayerrX")
					{
						if (!gc.playerAgentList.Contains(this))
						{
							gc.playerAgentList.Add(this);
						}
						isPlayer = 99;
						StartCoroutine(WaitToGetNewClientInfo());
					}
					else if (base.name == "PlayerrX")
					{
						base.name = agentName + " (" + objectNetID + ")";
					}
				}
				// For a mind-controlled agent on the server whose controller isn't local, walking
				// is inferred from speed: distance since previousPositionMindControlled divided by
				// frame time. For example, 0.01 units in 0.016 s gives 0.625, which is above 0.1,
				// so walking is true.
				if (gc.serverPlayer && oma.mindControlled && !mindControlAgent.localPlayer)
				{
					if (Vector2.Distance(tr.position, previousPositionMindControlled) / Time.deltaTime > 0.1f)
					{
						walking = true;
					}
					else
					{
						walking = false;
					}
				}
			}
			if (gc.serverPlayer)
			{
				// multWalking carries the server's walking state; clients copy it back into
				// walking further down.
				if (multWalking != walking)
				{
					multWalking = walking;
				}
				// A mech with mechTiedToPlayer set and nobody inside is removed once no agent in
				// playerAgentList has that isPlayer number. The return skips the rest of the
				// update for the destroyed agent.
				if (mechEmpty && mechTiedToPlayer != 0)
				{
					bool ownerPresent = false;
					for (int i = 0; i < gc.playerAgentList.Count; i++)
					{
						if (gc.playerAgentList[i].isPlayer == mechTiedToPlayer)
						{
							ownerPresent = true;
							break;
						}
					}
					if (!ownerPresent)
					{
						DestroyMe();
						return;
					}
				}
			}
			// On a client, remote agents take walking from multWalking, except non-player agents
			// while clientControlling is set.
			if (!gc.serverPlayer && !localPlayer && (playerColor != 0 || !gc.clientControlling))
			{
				walking = multWalking;
			}
		}
		timeSinceSpawn += Time.deltaTime;
		// pause is decremented while it is zero or above, so it ends just below zero. The other
		// timers stop once they reach zero or less.
		if (pause >= 0f)
		{
			pause -= Time.deltaTime;
		}
		if (recentlyKnockedBack > 0f)
		{
			recentlyKnockedBack -= Time.deltaTime;
		}
		if (cantShowHealthBar > 0f)
		{
			cantShowHealthBar -= Time.deltaTime;
		}
		if (investigatingCrime)
		{
			crimeInvestigationTime += Time.deltaTime;
		}
		if (justKnocked > 0f)
		{
			justKnocked -= Time.deltaTime;
		}
		if (fireChunkTime > 0f)
		{
			fireChunkTime -= Time.deltaTime;
		}
		_dead = oma._dead;
		if (!gc.serverPlayer)
		{
			_dead = dead;
		}
		// Arsonist spawning runs only on the server and stops once needArsonist reaches 3, so
		// starting from 1 at most two arsonists appear. After each spawn, arsonistAppearance (30
		// to 74 seconds, because integer Random.Range excludes its maximum) must run out first.
		// Levels with a mayor never get one.
		if (needArsonist > 0 && gc.serverPlayer)
		{
			if (arsonistAppearance > 0f)
			{
				arsonistAppearance -= Time.deltaTime;
			}
			if (needArsonist < 3 && arsonistAppearance <= 0f && !gc.loadLevel.LevelContainsMayor())
			{
				needArsonistTime += Time.deltaTime;
				// Candidates are searched for every 5 seconds. The timer resets even when this
				// agent is indoors, so an indoor agent just waits for the next 5-second tick.
				if (needArsonistTime >= 5f)
				{
					needArsonistTime = 0f;
					if (!gc.tileInfo.IsIndoors(curPosition))
					{
						List<Agent> candidates = new List<Agent>();
						for (int j = 0; j < gc.activeBrainAgentList.Count; j++)
						{
							Agent candidate = gc.activeBrainAgentList[j];
							relStatus relToMe = candidate.relationships.GetRelCode(this);
							// A candidate must be a living, non-hidden NPC with no owner and
							// startingChunk 0. It must not be a ghost, beast, zombie, rioter,
							// enforcer, firefighter, follower, slave, werewolf or existing
							// arsonist. It must not be Aligned, Loyal or Submissive toward this
							// agent, must be able to use weapons normally, must not be fully tied
							// up in quests, must be within 5 units, and must be on camera when
							// this agent is the local player.
							if (candidate.isPlayer == 0 && !candidate.dead && !candidate.objectAgent && !candidate.oma.rioter && !candidate.ghost && !candidate.inhuman && !candidate.beast && !candidate.zombified && !candidate.oma.hidden && !candidate.arsonist && !candidate.oma.secretWerewolf && candidate.ownerID == 0 && candidate.startingChunk == 0 && !candidate.enforcer && !candidate.arsonist && !candidate.activeArsonist && !candidate.firefighter && !candidate.hasEmployer && relToMe != relStatus.Aligned && relToMe != relStatus.Loyal && relToMe != relStatus.Submissive && candidate.slaveOwners.Count == 0 && !disappeared && !teleporting && !finishedLevel && !candidate.statusEffects.hasTrait("CantUseWeapons") && !candidate.statusEffects.hasTrait("CantUseWeapons2") && !candidate.statusEffects.hasTrait("AttacksOneDamage") && (!localPlayer || candidate.onCamera) && !candidate.QuestInvolvementFull() && Vector2.Distance(candidate.curPosition, curPosition) < 5f)
							{
								candidates.Add(candidate);
							}
						}
						if (candidates.Count > 0)
						{
							// One candidate is picked uniformly at random; integer Random.Range
							// excludes the upper bound, so the index is always valid.
							int pick = Random.Range(0, candidates.Count);
							Agent arsonistAgent = candidates[pick];
							arsonistAgent.arsonist = true;
							needArsonist++;
							arsonistAppearance = Random.Range(30, 75);
							arsonistAgent.mustFlee = false;
							oma.NetworkbigQuestTarget1 = "x";
							if (!gc.quests.bigQuestObjectList.Contains(arsonistAgent))
							{
								gc.quests.bigQuestObjectList.Add(arsonistAgent);
							}
							arsonistAgent.isBigQuestObject = true;
							arsonistAgent.bigQuestType = bigQuest;
							// The quest marker is made visible only if some local player is a
							// firefighter or has the Firefighter big quest. Otherwise the arsonist
							// is still flagged but gets no marker here.
							bool firefighterIsLocal = false;
							for (int k = 0; k < gc.playerAgentList.Count; k++)
							{
								if ((gc.playerAgentList[k].firefighter || gc.playerAgentList[k].bigQuest == "Firefighter") && gc.playerAgentList[k].localPlayer)
								{
									firefighterIsLocal = true;
									break;
								}
							}
							if (firefighterIsLocal)
							{
								arsonistAgent.noBigQuestMarker = false;
								arsonistAgent.showBigQuestMarker = true;
								arsonistAgent.bigQuestMarkerAlwaysSeen = true;
								arsonistAgent.SpawnNewMapMarker();
							}
							arsonistAgent.activeArsonist = true;
							arsonistAgent.noEnforcerAlert = true;
							arsonistAgent.oma.mustBeGuilty = true;
							// The arsonist receives three Molotov cocktails. Pickup sounds are
							// muted around AddItem and switched back on straight after.
							InvItem molotov = new InvItem();
							molotov.invItemName = "MolotovCocktail";
							molotov.SetupDetails();
							molotov.invItemCount = 3;
							arsonistAgent.inventory.DontPlayPickupSounds(true);
							arsonistAgent.inventory.AddItem(molotov);
							arsonistAgent.inventory.DontPlayPickupSounds(false);
							if (gc.multiplayerMode)
							{
								// In multiplayer, the marker is also requested on clients through
								// an RPC sent from the host player's objectMult.
								gc.playerAgent.objectMult.CallRpcCreateBigQuestMarker(arsonistAgent.objectNetID, "Firefighter", false);
							}
							Debug.Log("Set Arsonist: " + arsonistAgent);
						}
					}
				}
			}
		}
		// The bodyguarded routine runs on the server while this agent and its employer are alive
		// and the level has no mayor. Each frame it drives four strands: recruiting fans, paying
		// out a reward, turning on the employer, and the cycle of needs.
		if (oma.bodyGuarded && gc.serverPlayer && employer != null && !gc.loadLevel.LevelContainsMayor() && !employer.dead && !dead)
		{
			// Fan recruiting alternates between a wait (bodyguardedFanTime) and a search window.
			// When both are spent they are re-rolled: 10 to 89 seconds of waiting with no
			// followers, or 40 to 119 with some, then a window of 10 to 19 seconds. Clearing
			// bodyguardedSetNonFans lets the next window mark its onlookers afresh.
			if (bodyguardedFanTime <= 0f && bodyguardedFanTimeWindow <= 0f)
			{
				if (FindNumFollowing(this) == 0)
				{
					bodyguardedFanTime = Random.Range(10, 90);
				}
				else
				{
					bodyguardedFanTime = Random.Range(40, 120);
				}
				bodyguardedFanTimeWindow = Random.Range(10, 20);
				bodyguardedSetNonFans = false;
			}
			else if (FindNumFollowing(this) < 2 && !bodyguardedWantsRevenge && bodyguardedDisobey == 0)
			{
				bodyguardedFanTime -= Time.deltaTime;
				if (bodyguardedFanTime <= 0f)
				{
					bodyguardedFanTimeWindow -= Time.deltaTime;
					bodyguardedFanTimeWindow2 -= Time.deltaTime;
					// Inside the window, the search runs every 0.4 seconds rather than every
					// frame.
					if (bodyguardedFanTimeWindow2 <= 0f)
					{
						// At the first search of a window, every agent already in vision bounds
						// with line of sight is flagged noRecognizeMusician. This means only
						// agents that come into view later can become fans.
						if (!bodyguardedSetNonFans)
						{
							for (int l = 0; l < gc.agentList.Count; l++)
							{
								Agent viewer = gc.agentList[l];
								if (movement.InVisionBounds(viewer) && viewer.movement.HasLOSAgent(this))
								{
									viewer.noRecognizeMusician = true;
								}
							}
							bodyguardedSetNonFans = true;
						}
						bodyguardedFanTimeWindow2 = 0.4f;
						for (int m = 0; m < gc.agentList.Count; m++)
						{
							Agent fan = gc.agentList[m];
							// Skips agents that are dead, in combat, players, followers,
							// quest-linked, working a job, under investigation or otherwise unable
							// to join. Also skips those whose prisoner value differs from this
							// agent's.
							if (fan.dead || fan.zombified || fan.inCombat || invisible || fan.invisible || fan.electronic || fan.mechEmpty || fan.beast || fan.isPlayer != 0 || fan.hasEmployer || fan.isMayor || fan.ghost || prisoner != fan.prisoner || fan.questGiverQuest != null || fan.questEnderQuest != null || fan.rescueForQuest != null || fan.slaveOwners.Count != 0 || fan.inhuman || fan.noRecognizeMusician || fan.oma.secretWerewolf || fan.jobCode != 0 || fan.investigation != 0)
							{
								continue;
							}
							relStatus fanRel = fan.relationships.GetRelCode(this);
							relStatus fanEmployerRel = fan.relationships.GetRelCode(employer);
							// A fan must not dislike this agent or its employer, openly or through
							// secretHate, and must be within its LOSRange divided by
							// hardToSeeFromDistance. It must also see this agent and be able to
							// understand it. The first match joins. Zeroing both windows triggers
							// a re-roll next frame, so at most one fan joins per window.
							if (fanRel != relStatus.Hostile && fanRel != relStatus.Annoyed && fanRel != relStatus.Submissive && fanEmployerRel != relStatus.Hostile && fanEmployerRel != relStatus.Annoyed && fanEmployerRel != relStatus.Submissive && Vector2.Distance(curPosition, fan.curPosition) < fan.LOSRange / hardToSeeFromDistance && fan != this && !fan.relationships.GetRelationship(this).secretHate && !fan.relationships.GetRelationship(employer).secretHate && fan.agentName != "Slavemaster" && fan.movement.HasLOSAgent(this) && fan.CanUnderstandEachOther(this, true, false))
							{
								fan.relationships.SetRel(this, "Aligned");
								fan.relationships.SetRel(employer, "Loyal");
								fan.relationships.StartCoroutine(fan.relationships.joinPartyDelay(this, ""));
								fan.SayDialogue("FanJoinParty");
								gc.audioHandler.Play(fan, "AgentJoin");
								bodyguardedFanTimeWindow = 0f;
								bodyguardedFanTimeWindow2 = 0f;
								fan.StartCoroutine(fan.SetWalkingToPlayerFirstTime());
								break;
							}
						}
					}
				}
			}
			// A pending reward is handed over only when within 2 units of the employer, standing
			// still and out of combat. bodyguardedReward is cleared before the drop, so the reward
			// is paid once.
			if (bodyguardedReward != 0 && Vector2.Distance(curPosition, employer.curPosition) < 2f && !walking && !inCombat)
			{
				SayDialogue("BodyguardedReward");
				string rewardName = "";
				int invItemCount = 0;
				// Cases 1 to 4 give money (10 to 49), a shopkeeper reward item, a syringe or
				// random drug, or a drink. A count of 0 means the item's own initCount is used, as
				// happens for the shop item.
				switch (bodyguardedReward)
				{
				case 1:
					rewardName = "Money";
					invItemCount = Random.Range(10, 50);
					break;
				case 2:
					rewardName = gc.rnd.RandomSelect("ShopkeeperRewards", "Items");
					rewardName = inventory.SwapWeaponTypes(rewardName);
					invItemCount = 0;
					break;
				case 3:
					rewardName = gc.Choose<string>("Syringe", gc.rnd.RandomSelect(gc.Choose<string>("Drugs2", "Drugs3"), "Items"), gc.rnd.RandomSelect(gc.Choose<string>("Drugs2", "Drugs3"), "Items"));
					invItemCount = 1;
					break;
				case 4:
					rewardName = gc.Choose<string>("Beer", "Whiskey", "Cocktail");
					invItemCount = 1;
					break;
				}
				bodyguardedReward = 0;
				InvItem reward = new InvItem();
				reward.invItemName = rewardName;
				reward.ItemSetup();
				if (invItemCount == 0)
				{
					reward.invItemCount = reward.initCount;
				}
				else
				{
					reward.invItemCount = invItemCount;
				}
				inventory.DropItem(reward).tr.position = gc.tileInfo.FindLocationNearLocation(tr.position, this, 0.32f, 0.64f);
			}
			// Turning hostile to the employer triggers revenge once. The need is dropped, and this
			// agent plus every agent it employs are set Hateful with 5 hate added. It also stops
			// fleeing, and bodyguardedWantsRevenge prevents this from repeating.
			if (relationships.GetRelCode(employer) == relStatus.Hostile && !bodyguardedWantsRevenge)
			{
				bodyguardedFilledNeed = true;
				bodyguardedNeed = "";
				relationships.SetRel(employer, "Hateful");
				relationships.AddRelHate(employer, 5);
				for (int n = 0; n < gc.agentList.Count; n++)
				{
					Agent follower = gc.agentList[n];
					if (follower.hasEmployer && follower.employer == this)
					{
						follower.relationships.SetRel(employer, "Hateful");
						follower.relationships.AddRelHate(employer, 5);
					}
				}
				wontFlee = true;
				haterated = false;
				bodyguardedWantsRevenge = true;
			}
			// bodyguardedNeedTime acts as a state. 0 means not yet scheduled. Above 0 is the
			// countdown to the next need. -1 or lower means a need was announced or skipped, and
			// the timer then runs further negative while the need goes unmet.
			if (bodyguardedNeedTime == 0f)
			{
				// If revenge is already wanted, no need is scheduled: the timer jumps to -1 and
				// the second warning is marked as already given.
				if (bodyguardedWantsRevenge)
				{
					bodyguardedNeedTime = -1f;
					bodyguardedSecondWarning = true;
					bodyguardedAnnoyThresholdTime = Random.Range(-10, -15);
				}
				else
				{
					bodyguardedFilledNeed = true;
					bodyguardedNeed = "";
					// The first need comes after 30 to 74 seconds. Later needs come after 50 to 94
					// seconds, because bodyguardedNeedNumber is then above 0.
					// bodyguardedNeedsTotal is rolled only once, as 1 to 3.
					bodyguardedNeedTime = Random.Range(30, 75);
					if (bodyguardedNeedNumber > 0)
					{
						bodyguardedNeedTime += 20f;
					}
				}
				if (bodyguardedNeedsTotal == 0)
				{
					bodyguardedNeedsTotal = Random.Range(1, 4);
				}
				bodyguardedNeedNumber++;
			}
			else if (bodyguardedNeedTime > 0f)
			{
				// The countdown advances only outside battle and fleeing, and only while the
				// employer is still in the level.
				if (mostRecentGoalCode != goalType.Battle && mostRecentGoalCode != goalType.Flee && mostRecentGoalCode != goalType.FleeDanger && !employer.finishedLevel)
				{
					bodyguardedNeedTime -= Time.deltaTime;
				}
				if (bodyguardedNeedTime <= 0f)
				{
					bodyguardedNeedTime = -1f;
					bodyguardedNeed = "";
					int attempts = 0;
					// Up to 50 random draws look for a need that can be met. A toilet or ATM need
					// is kept only if the first working one in objectRealList is more than 10
					// units away. A vendor need is kept only if no vendor of that kind is already
					// hired and the first acceptable vendor found is more than 10 units away.
					// Needs already in bodyguardedCompleted are rejected, so each kind is asked
					// for once.
					do
					{
						bodyguardedNeed = gc.Choose<string>("UseToilet", "GetSupplies", "GetDrugs", "GetDrink", "UseATM");
						attempts++;
						if (bodyguardedNeed == "UseToilet" || bodyguardedNeed == "UseATM")
						{
							bool facilityFound = false;
							string facilityName = "";
							if (bodyguardedNeed == "UseToilet")
							{
								facilityName = "Toilet";
							}
							else if (bodyguardedNeed == "UseATM")
							{
								facilityName = "ATMMachine";
							}
							for (int objIndex = 0; objIndex < gc.objectRealList.Count; objIndex++)
							{
								ObjectReal facility = gc.objectRealList[objIndex];
								if (facility.objectName == facilityName && !facility.destroyed && facility.functional)
								{
									if (Vector2.Distance(facility.tr.position, tr.position) > 10f)
									{
										facilityFound = true;
									}
									break;
								}
							}
							if (!facilityFound)
							{
								bodyguardedNeed = "";
							}
							if (bodyguardedCompleted.Contains(bodyguardedNeed))
							{
								bodyguardedNeed = "";
							}
						}
						else if (bodyguardedNeed == "GetSupplies" || bodyguardedNeed == "GetDrugs" || bodyguardedNeed == "GetDrink")
						{
							bool vendorFound = false;
							string vendorName = "";
							bool vendorHired = false;
							if (bodyguardedNeed == "GetSupplies")
							{
								vendorName = "Shopkeeper";
							}
							else if (bodyguardedNeed == "GetDrugs")
							{
								vendorName = "DrugDealer";
							}
							else if (bodyguardedNeed == "GetDrink")
							{
								vendorName = "Bartender";
							}
							for (int agentIndex = 0; agentIndex < gc.agentList.Count; agentIndex++)
							{
								Agent hiredVendor = gc.agentList[agentIndex];
								if (hiredVendor.agentName == vendorName && hiredVendor.hasEmployer)
								{
									vendorHired = true;
									break;
								}
							}
							if (!vendorHired)
							{
								for (int agentIndex = 0; agentIndex < gc.agentList.Count; agentIndex++)
								{
									Agent vendor = gc.agentList[agentIndex];
									if (vendor.agentName != vendorName || vendor.dead || vendor.prisoner != 0 || vendor.startingChunkRealDescription == "DeportationCenter")
									{
										continue;
									}
									relStatus myRel = relationships.GetRelCode(vendor);
									relStatus employerRel = employer.relationships.GetRelCode(vendor);
									if (myRel != relStatus.Annoyed && myRel != relStatus.Hostile && employerRel != relStatus.Annoyed && employerRel != relStatus.Hostile)
									{
										if (Vector2.Distance(tr.position, vendor.tr.position) > 10f)
										{
											vendorFound = true;
										}
										break;
									}
								}
							}
							if (!vendorFound)
							{
								bodyguardedNeed = "";
							}
							if (bodyguardedCompleted.Contains(bodyguardedNeed))
							{
								bodyguardedNeed = "";
							}
						}
					}
					while (bodyguardedNeed == "" && attempts < 50);
					// If every draw fails, nothing is announced and bodyguardedFilledNeed keeps
					// the true value set at scheduling, so the routine stays idle at -1. Otherwise
					// the need is spoken, marked unmet, given a negative annoyance threshold and
					// recorded in bodyguardedCompleted.
					if (bodyguardedNeed != "")
					{
						SayDialogue("BodyguardedNeed" + bodyguardedNeed);
						gc.audioHandler.Play(this, "AgentAnnoyed");
						bodyguardedFilledNeed = false;
						bodyguardedAnnoyThresholdTime = Random.Range(-45, -60);
						bodyguardedCompleted.Add(bodyguardedNeed);
					}
				}
			}
			else if (!bodyguardedFilledNeed)
			{
				// While a toilet or ATM need is open, the nearest reachable working facility is
				// searched for. Normally only those within 6 units count. While bodyguardedDisobey
				// is 1, any distance is accepted.
				if (bodyguardedNeed == "UseToilet" || bodyguardedNeed == "UseATM")
				{
					ObjectReal nearestFacility = null;
					float nearestDistance = 9999f;
					string facilityName = "";
					if (bodyguardedNeed == "UseToilet")
					{
						facilityName = "Toilet";
					}
					else if (bodyguardedNeed == "UseATM")
					{
						facilityName = "ATMMachine";
					}
					for (int objIndex = 0; objIndex < gc.objectRealList.Count; objIndex++)
					{
						ObjectReal facility = gc.objectRealList[objIndex];
						if (!(facility.objectName == facilityName) || facility.destroyed || !facility.functional)
						{
							continue;
						}
						float distance = Vector2.Distance(tr.position, facility.tr.position);
						if (!(distance < nearestDistance))
						{
							continue;
						}
						if (!(distance < 6f) && bodyguardedDisobey != 1)
						{
							continue;
						}
						bool accessible = true;
						// An indoor facility is blocked when an agent with modProtectsProperty
						// set, from the same chunk and owner, is Neutral, Annoyed or Hostile
						// toward this agent. The exception is when this agent is already indoors
						// in the facility's chunk. Guards with other relations are skipped by the
						// continue.
						if (gc.tileInfo.IsIndoors(facility.curPosition))
						{
							for (int agentIndex = 0; agentIndex < gc.agentList.Count; agentIndex++)
							{
								Agent guard = gc.agentList[agentIndex];
								if (guard.startingChunk == facility.startingChunk && guard.ownerID == facility.owner && guard.oma.modProtectsProperty != 0)
								{
									relStatus guardRel = guard.relationships.GetRelCode(this);
									switch (guardRel)
									{
									case relStatus.Neutral:
										break;
									case relStatus.Annoyed:
										break;
									default:
										if (guardRel != relStatus.Hostile)
										{
											continue;
										}
										break;
									}
									if (facility.curTileData.chunkID != curTileData.chunkID || !gc.tileInfo.IsIndoors(curPosition))
									{
										accessible = false;
										break;
									}
								}
							}
						}
						if (accessible)
						{
							nearestDistance = distance;
							nearestFacility = facility;
						}
					}
					// Finding a facility turns the need into a job aimed at it and marks the need
					// met, and a disobeying agent moves to state 2. If the agent is disobeying and
					// nothing exists anywhere, disobedience resets to 0.
					if (nearestDistance < 6f || (bodyguardedDisobey == 1 && nearestFacility != null))
					{
						job = bodyguardedNeed;
						if (bodyguardedNeed == "UseToilet")
						{
							jobCode = jobType.UseToilet;
						}
						else if (bodyguardedNeed == "UseATM")
						{
							jobCode = jobType.UseATM;
						}
						StartCoroutine(ChangeJobBig());
						assignedPos = nearestFacility.tr.position;
						assignedAgent = null;
						assignedObject = nearestFacility.playfieldObjectReal;
						bodyguardedFilledNeed = true;
						bodyguardedNeed = "";
						if (bodyguardedDisobey == 1)
						{
							bodyguardedDisobey = 2;
						}
					}
					else if (bodyguardedDisobey == 1)
					{
						bodyguardedDisobey = 0;
					}
				}
				else if (bodyguardedNeed == "GetSupplies" || bodyguardedNeed == "GetDrugs" || bodyguardedNeed == "GetDrink")
				{
					// The same search is run for vendors: the nearest living vendor of the needed
					// kind who is not a prisoner, not from the DeportationCenter chunk, and not
					// Annoyed or Hostile toward this agent or its employer. The 6-unit limit is
					// lifted while disobeying.
					Agent nearestVendor = null;
					float nearestDistance = 9999f;
					string vendorName = "";
					if (bodyguardedNeed == "GetSupplies")
					{
						vendorName = "Shopkeeper";
					}
					else if (bodyguardedNeed == "GetDrugs")
					{
						vendorName = "DrugDealer";
					}
					else if (bodyguardedNeed == "GetDrink")
					{
						vendorName = "Bartender";
					}
					for (int agentIndex = 0; agentIndex < gc.agentList.Count; agentIndex++)
					{
						Agent vendor = gc.agentList[agentIndex];
						if (vendor.agentName != vendorName || vendor.dead || vendor.prisoner != 0 || vendor.startingChunkRealDescription == "DeportationCenter")
						{
							continue;
						}
						relStatus myRel = relationships.GetRelCode(vendor);
						relStatus employerRel = employer.relationships.GetRelCode(vendor);
						if (myRel != relStatus.Annoyed && myRel != relStatus.Hostile && employerRel != relStatus.Annoyed && employerRel != relStatus.Hostile)
						{
							float distance = Vector2.Distance(tr.position, vendor.tr.position);
							if (distance < nearestDistance && (distance < 6f || bodyguardedDisobey == 1))
							{
								nearestDistance = distance;
								nearestVendor = vendor;
							}
						}
					}
					if (nearestDistance < 6f || (bodyguardedDisobey == 1 && nearestVendor != null))
					{
						job = bodyguardedNeed;
						if (bodyguardedNeed == "GetSupplies")
						{
							jobCode = jobType.GetSupplies;
						}
						else if (bodyguardedNeed == "GetDrugs")
						{
							jobCode = jobType.GetDrugs;
						}
						else if (bodyguardedNeed == "GetDrink")
						{
							jobCode = jobType.GetDrink;
						}
						StartCoroutine(ChangeJobBig());
						assignedPos = nearestVendor.tr.position;
						assignedObject = null;
						assignedAgent = nearestVendor.playfieldObjectAgent;
						bodyguardedFilledNeed = true;
						bodyguardedNeed = "";
						if (bodyguardedDisobey == 1)
						{
							bodyguardedDisobey = 2;
						}
						// If the chosen vendor has modProtectsProperty set,
						// BecomeFriendlyWithAlliesAllInChunk is called with the vendor and this
						// agent before the job starts.
						if (nearestVendor.oma.modProtectsProperty > 0)
						{
							agentInteractions.BecomeFriendlyWithAlliesAllInChunk(nearestVendor, this);
						}
					}
					else if (bodyguardedDisobey == 1)
					{
						bodyguardedDisobey = 0;
					}
				}
				// An unmet need keeps pushing the timer below -1. For example, with a threshold of
				// -50 the second warning fires once the timer passes -25, about 24 seconds of
				// non-combat time after the need was spoken.
				if (!bodyguardedFilledNeed)
				{
					if (mostRecentGoalCode != goalType.Battle && mostRecentGoalCode != goalType.Flee && mostRecentGoalCode != goalType.FleeDanger && !employer.finishedLevel)
					{
						bodyguardedNeedTime -= Time.deltaTime;
					}
					// Each frame spent below the threshold rolls 50%. One result is mutiny. The
					// other is disobedience, which lets the next frame's search accept any
					// distance; if that search finds nothing, disobedience resets to 0 and the
					// roll happens again.
					if (bodyguardedNeedTime < bodyguardedAnnoyThresholdTime)
					{
						if (gc.percentChance(50))
						{
							bodyguardedFilledNeed = true;
							bodyguardedNeed = "";
							relationships.SetRel(employer, "Hateful");
							relationships.AddRelHate(employer, 5);
							for (int agentIndex = 0; agentIndex < gc.agentList.Count; agentIndex++)
							{
								Agent follower = gc.agentList[agentIndex];
								if (follower.hasEmployer && follower.employer == this)
								{
									follower.relationships.SetRel(employer, "Hateful");
									follower.relationships.AddRelHate(employer, 5);
								}
							}
							// Mutiny drops the need and sets this agent and its own followers
							// Hateful toward the employer with 5 hate added. It also makes the
							// agent stop fleeing and want revenge.
							SayDialogue("BodyguardedMutiny", true);
							wontFlee = true;
							bodyguardedWantsRevenge = true;
						}
						else
						{
							bodyguardedDisobey = 1;
							SayDialogue("BodyguardedDisobey");
							gc.audioHandler.Play(this, "AgentAnnoyed");
						}
					}
					else if (bodyguardedNeedTime < bodyguardedAnnoyThresholdTime / 2f && !bodyguardedSecondWarning && bodyguardedNeed != "")
					{
						SayDialogue("BodyguardedNeed" + bodyguardedNeed + "2");
						gc.audioHandler.Play(this, "AgentAnnoyed");
						bodyguardedSecondWarning = true;
					}
				}
			}
		}
		// On the server, a butler bot replaces itself once timeSinceCleaned passes 20 seconds: it
		// spawns a new bot and destroys itself. spawnedAnotherButlerBot blocks a second spawn, and
		// the rest of this frame's update still runs.
		if (butlerBot && gc.serverPlayer)
		{
			timeSinceCleaned += Time.deltaTime;
			if (timeSinceCleaned > 20f && !spawnedAnotherButlerBot && !fellInHole && !disappeared)
			{
				gc.spawnerMain.SpawnButlerBot();
				spawnedAnotherButlerBot = true;
				SpawnParticleEffect("Spawn", tr.position);
				gc.audioHandler.Play(this, "SpawnOnClients");
				DestroyMe();
			}
		}
		isSecretWerewolf = oma._secretWerewolf;
		if (!gc.serverPlayer)
		{
			isSecretWerewolf = oma.secretWerewolf;
		}
		// A living secret werewolf that is not transforming, zombified or in a cinematic alerts
		// each local, living player who has WerewolfAwareness. The interval is distance divided by
		// 3, clamped to 0.5 to 5 seconds: at 6 units an alert comes every 2 seconds, at 1 unit
		// every 0.5 seconds, and past 9 units never. The shared timer advances once per such
		// player each frame.
		if (isSecretWerewolf && !_dead && !transforming && !gc.cinematic && !zombified)
		{
			List<Agent> players = gc.playerAgentList;
			for (int playerIndex = 0; playerIndex < players.Count; playerIndex++)
			{
				Agent player = players[playerIndex];
				if (!player.statusEffects.hasTrait("WerewolfAwareness") || !player.localPlayer || player.dead || player.ghost)
				{
					continue;
				}
				timeSinceWerewolfAlert += Time.deltaTime;
				float distance = Vector2.Distance(player.curPosition, curPosition);
				if (distance < 9f && timeSinceWerewolfAlert >= Mathf.Clamp(distance / 3f, 0.5f, 5f))
				{
					gc.spawnerMain.SpawnStateIndicator(player, "WerewolfAwareness");
					timeSinceWerewolfAlert = 0f;
				}
			}
		}
		// While retreatIndoorsCheck is set and the agent is outdoors, RetreatIndoors is called. If
		// that succeeds while fleeing danger, the destination becomes the starting position and a
		// new path is requested.
		if (retreatIndoorsCheck && !gc.tileInfo.IsIndoors(curPosition))
		{
			RetreatIndoors();
			if (mostRecentGoal == "FleeDanger" && retreatedIndoors)
			{
				finalDestPosition = startingPosition;
				pathfindingAI.rePath = true;
			}
		}
		// Ooze affects only agents simulated on this machine: NPCs on the server, and each
		// client's own local player. Ghosts, jumping or disappeared agents, and those with
		// preventStatusEffects are excluded.
		if (curTileData.spillOoze)
		{
			if (!ghost && !disappeared && !preventStatusEffects && !jumped && (isPlayer == 0 || localPlayer) && (gc.serverPlayer || localPlayer))
			{
				oozeTime += Time.deltaTime;
				// NPCs on the server that stand in ooze start running and are activated. They
				// retreat indoors when they have no starting chunk or started outdoors.
				if (isPlayer == 0 && gc.serverPlayer)
				{
					tempRun = true;
					agentActive = true;
					if (startingChunk == 0 || !gc.tileInfo.IsIndoors(startingPosition))
					{
						RetreatIndoors();
					}
				}
				// Damage ticks each time oozeTime passes one second: 3 health, or 1 with the
				// LowHealth challenge. Two and a half seconds in ooze gives two ticks, or 6
				// health. The death cause is written only while the agent is alive, so an existing
				// one is kept.
				if (oozeTime > 1f)
				{
					lastHitByAgent = null;
					justHitByAgent2 = null;
					if (!dead)
					{
						deathMethod = "Ooze";
						deathKiller = "Nature";
					}
					if (gc.challenges.Contains("LowHealth"))
					{
						statusEffects.ChangeHealth(-1f);
					}
					else
					{
						statusEffects.ChangeHealth(-3f);
					}
					gc.audioHandler.Play(this, "WithdrawalDamage");
					oozeTime = 0f;
				}
			}
		}
		else
		{
			// Away from ooze, an agent that retreated indoors keeps running until it is indoors.
			// On the frame it leaves ooze, tempRun is cleared anyway, and oozeTime always restarts
			// from zero.
			if (retreatedIndoors)
			{
				if (gc.tileInfo.IsIndoors(curPosition))
				{
					tempRun = false;
				}
				else
				{
					tempRun = true;
				}
			}
			if (oozeTime > 0f)
			{
				tempRun = false;
			}
			oozeTime = 0f;
		}
		if (inCombatRecentlyTime > 0f)
		{
			inCombatRecentlyTime -= Time.deltaTime;
			if (inCombatRecentlyTime <= 0f)
			{
				// inCombatRecently clears on the frame its timer reaches zero.
				inCombatRecently = false;
			}
		}
		// On the server, a hologram expires when hologramTime runs out. It is marked dead and
		// disappears (also through objectMult in multiplayer) with a spawn effect and sound. The
		// !dead check makes this happen once.
		if (hologram && gc.serverPlayer)
		{
			hologramTime -= Time.deltaTime;
			if (hologramTime <= 0f && !dead)
			{
				dead = true;
				statusEffects.Disappear();
				if (gc.multiplayerMode)
				{
					objectMult.Disappear();
				}
				SpawnParticleEffect("Spawn", tr.position);
				gc.audioHandler.Play(this, "SpawnOnClients");
			}
		}
		isGhost = oma._ghost;
		if (!gc.serverPlayer)
		{
			isGhost = ghost;
		}
		// Ghosts are clamped into the square from 0 to levelSizePixels on both axes.
		if (isGhost)
		{
			if (tr.position.x < 0f)
			{
				tr.position = new Vector3(0f, tr.position.y, tr.position.z);
			}
			else if (tr.position.x > gc.loadLevel.levelSizePixels)
			{
				tr.position = new Vector3(gc.loadLevel.levelSizePixels, tr.position.y, tr.position.z);
			}
			if (tr.position.y < 0f)
			{
				tr.position = new Vector3(tr.position.x, 0f, tr.position.z);
			}
			else if (tr.position.y > gc.loadLevel.levelSizePixels)
			{
				tr.position = new Vector3(tr.position.x, gc.loadLevel.levelSizePixels, tr.position.z);
			}
		}
		// A ghost player in coop is pulled back to its partner when they are more than 13.44 units
		// apart and neither has finished the level. In any mode it is also pulled back when it
		// strays outside -3 to 104 on either axis.
		if (ghost && isPlayer > 0)
		{
			if (gc.coopMode)
			{
				Agent otherPlayer = null;
				if (isPlayer == 1)
				{
					otherPlayer = gc.playerAgent2;
				}
				else if (isPlayer == 2)
				{
					otherPlayer = gc.playerAgent;
				}
				if (Vector2.Distance(tr.position, otherPlayer.tr.position) > 13.44f && !finishedLevel && !otherPlayer.finishedLevel)
				{
					TeleportToOtherPlayer();
				}
			}
			if (tr.position.x > 104f || tr.position.x < -3f || tr.position.y > 104f || tr.position.y < -3f)
			{
				TeleportToOtherPlayer();
			}
		}
		// Only player 1 maintains the item-use glow, and it covers every player's inventory.
		// Item-name snapshots are kept per player. On the first run, when a name differs slot by
		// slot from the snapshot, or when a client has glowDirty set, all objects are rechecked;
		// otherwise only objects queued in objectRealCheckList are checked.
		if (isPlayer == 1 && !gc.objectGlowDisabled)
		{
			if (prevItemList.Count == 0)
			{
				for (int itemIndex = 0; itemIndex < inventory.InvItemList.Count; itemIndex++)
				{
					prevItemList.Add(inventory.InvItemList[itemIndex]);
				}
				checkUseWithItemsAgain = true;
				if (gc.coopMode || gc.fourPlayerMode)
				{
					for (int itemIndex = 0; itemIndex < gc.playerAgent2.inventory.InvItemList.Count; itemIndex++)
					{
						prevItemList2.Add(gc.playerAgent2.inventory.InvItemList[itemIndex]);
					}
					checkUseWithItemsAgain = true;
					if (gc.fourPlayerMode)
					{
						for (int itemIndex = 0; itemIndex < gc.playerAgent3.inventory.InvItemList.Count; itemIndex++)
						{
							prevItemList3.Add(gc.playerAgent3.inventory.InvItemList[itemIndex]);
						}
						checkUseWithItemsAgain = true;
						for (int itemIndex = 0; itemIndex < gc.playerAgent4.inventory.InvItemList.Count; itemIndex++)
						{
							prevItemList4.Add(gc.playerAgent4.inventory.InvItemList[itemIndex]);
						}
						checkUseWithItemsAgain = true;
					}
				}
			}
			for (int itemIndex = 0; itemIndex < inventory.InvItemList.Count; itemIndex++)
			{
				if (inventory.InvItemList[itemIndex].invItemName != prevItemList[itemIndex].invItemName)
				{
					checkUseWithItemsAgain = true;
				}
			}
			if (gc.coopMode || gc.fourPlayerMode)
			{
				for (int itemIndex = 0; itemIndex < inventory.InvItemList.Count; itemIndex++)
				{
					if (gc.playerAgent2.inventory.InvItemList[itemIndex].invItemName != prevItemList2[itemIndex].invItemName)
					{
						checkUseWithItemsAgain = true;
					}
					if (gc.fourPlayerMode)
					{
						if (gc.playerAgent3.inventory.InvItemList[itemIndex].invItemName != prevItemList3[itemIndex].invItemName)
						{
							checkUseWithItemsAgain = true;
						}
						if (gc.playerAgent4.inventory.InvItemList[itemIndex].invItemName != prevItemList4[itemIndex].invItemName)
						{
							checkUseWithItemsAgain = true;
						}
					}
				}
			}
			if (gc.multiplayerMode && !gc.serverPlayer && glowDirty)
			{
				checkUseWithItemsAgain = true;
			}
			checkListedOnly = false;
			if (!checkUseWithItemsAgain && objectRealCheckList.Count > 0)
			{
				checkUseWithItemsAgain = true;
				checkListedOnly = true;
			}
			if (checkUseWithItemsAgain)
			{
				List<ObjectReal> objectsToCheck = gc.objectRealList;
				int objectCount = objectsToCheck.Count;
				if (checkListedOnly)
				{
					objectsToCheck = objectRealCheckList;
					objectCount = objectRealCheckList.Count;
				}
				List<InvItem> myItems = inventory.InvItemList;
				int myItemCount = myItems.Count;
				for (int objIndex = 0; objIndex < objectCount; objIndex++)
				{
					ObjectReal obj = objectsToCheck[objIndex];
					// Objects without a sprite, or that are destroyed, burning or currently in
					// use, are skipped and keep their flags.
					if (!(obj.objectSprite != null) || obj.destroyed || !(obj.fire == null) || !(obj.interactingAgent == null))
					{
						continue;
					}
					// Slot 0 of useWithItem and useWithItemB reflects player 1's items, and slot 1
					// reflects the other players' items combined.
					obj.objectSprite.useWithItem[0] = false;
					obj.objectSprite.useWithItemB[0] = false;
					obj.objectSprite.useWithItem[1] = false;
					obj.objectSprite.useWithItemB[1] = false;
					bool hasUsable = false;
					bool hasKeyOrCombination = false;
					bool isDoor = false;
					bool isSafe = false;
					if (obj.objectName == "Door")
					{
						isDoor = true;
					}
					else if (obj.objectName == "Safe")
					{
						isSafe = true;
					}
					// Any usable item sets useWithItem. For ordinary objects the scan stops at the
					// first usable item. Doors keep looking for a key and safes for a safe
					// combination, and finding one also sets useWithItemB.
					for (int itemIndex = 0; itemIndex < myItemCount; itemIndex++)
					{
						InvItem item = myItems[itemIndex];
						if (!obj.playerHasUsableItem(item))
						{
							continue;
						}
						obj.objectSprite.useWithItem[0] = true;
						hasUsable = true;
						if (isDoor)
						{
							if (item.isKey)
							{
								obj.objectSprite.useWithItemB[0] = true;
								hasKeyOrCombination = true;
								break;
							}
							continue;
						}
						if (isSafe)
						{
							if (item.isSafeCombination)
							{
								obj.objectSprite.useWithItemB[0] = true;
								hasKeyOrCombination = true;
								break;
							}
							continue;
						}
						break;
					}
					// In coop or four-player mode, every player other than player 1 is scanned
					// into slot 1 the same way.
					if (gc.coopMode || gc.fourPlayerMode)
					{
						for (int playerIndex = 0; playerIndex < gc.playerAgentList.Count; playerIndex++)
						{
							Agent otherPlayer = gc.playerAgentList[playerIndex];
							if (otherPlayer.isPlayer == 1)
							{
								continue;
							}
							List<InvItem> otherItems = otherPlayer.inventory.InvItemList;
							int otherItemCount = otherItems.Count;
							for (int itemIndex = 0; itemIndex < otherItemCount; itemIndex++)
							{
								InvItem otherItem = otherItems[itemIndex];
								if (!obj.playerHasUsableItem(otherItem))
								{
									continue;
								}
								obj.objectSprite.useWithItem[1] = true;
								hasUsable = true;
								if (isDoor)
								{
									if (otherItem.isKey)
									{
										obj.objectSprite.useWithItemB[1] = true;
										hasKeyOrCombination = true;
										break;
									}
									continue;
								}
								if (isSafe)
								{
									if (otherItem.isSafeCombination)
									{
										obj.objectSprite.useWithItemB[1] = true;
										hasKeyOrCombination = true;
										break;
									}
									continue;
								}
								break;
							}
						}
					}
					// When no one can use anything on the object, each shader slot still showing
					// UseWithItem or UseWithItemB is switched Off and redrawn. Slot 0 is always
					// checked; slots 1 to 3 depend on the player mode.
					if (!hasUsable && !hasKeyOrCombination)
					{
						if (obj.objectSprite.curShader[0] == "UseWithItem" || obj.objectSprite.curShader[0] == "UseWithItemB")
						{
							obj.objectSprite.mustRefreshColor = true;
							obj.objectSprite.curShader[0] = "Off";
							obj.objectSprite.RefreshRenderer();
						}
					}
					if (gc.coopMode || gc.fourPlayerMode)
					{
						if (!hasUsable && !hasKeyOrCombination && (obj.objectSprite.curShader[1] == "UseWithItem" || obj.objectSprite.curShader[1] == "UseWithItemB"))
						{
							obj.objectSprite.mustRefreshColor = true;
							obj.objectSprite.curShader[1] = "Off";
							obj.objectSprite.RefreshRenderer();
						}
						if (gc.fourPlayerMode)
						{
							if (!hasUsable && !hasKeyOrCombination && (obj.objectSprite.curShader[2] == "UseWithItem" || obj.objectSprite.curShader[2] == "UseWithItemB"))
							{
								obj.objectSprite.mustRefreshColor = true;
								obj.objectSprite.curShader[2] = "Off";
								obj.objectSprite.RefreshRenderer();
							}
							if (!hasUsable && !hasKeyOrCombination && (obj.objectSprite.curShader[3] == "UseWithItem" || obj.objectSprite.curShader[3] == "UseWithItemB"))
							{
								obj.objectSprite.mustRefreshColor = true;
								obj.objectSprite.curShader[3] = "Off";
								obj.objectSprite.RefreshRenderer();
							}
						}
					}
				}
			}
			// After the pass, the queue and flags are cleared and the snapshots are retaken, so
			// the next frame compares against this frame's inventories.
			if (objectRealCheckList.Count > 0)
			{
				objectRealCheckList.Clear();
			}
			checkUseWithItemsAgain = false;
			glowDirty = false;
			prevItemList.Clear();
			for (int itemIndex = 0; itemIndex < inventory.InvItemList.Count; itemIndex++)
			{
				prevItemList.Add(inventory.InvItemList[itemIndex]);
			}
			if (gc.coopMode || gc.fourPlayerMode)
			{
				prevItemList2.Clear();
				for (int itemIndex = 0; itemIndex < gc.playerAgent2.inventory.InvItemList.Count; itemIndex++)
				{
					prevItemList2.Add(gc.playerAgent2.inventory.InvItemList[itemIndex]);
				}
				if (gc.fourPlayerMode)
				{
					prevItemList3.Clear();
					for (int itemIndex = 0; itemIndex < gc.playerAgent3.inventory.InvItemList.Count; itemIndex++)
					{
						prevItemList3.Add(gc.playerAgent3.inventory.InvItemList[itemIndex]);
					}
					prevItemList4.Clear();
					for (int itemIndex = 0; itemIndex < gc.playerAgent4.inventory.InvItemList.Count; itemIndex++)
					{
						prevItemList4.Add(gc.playerAgent4.inventory.InvItemList[itemIndex]);
					}
				}
			}
		}
		if (objectAgent)
		{
			// On the server, an object agent follows its object while that object is moving.
			if (gc.serverPlayer && assignedObjectReal != null && assignedObjectReal.movingObject)
			{
				tr.position = assignedObjectReal.tr.position;
			}
			// In multiplayer, the server records the pairing's network IDs. A client looks the
			// object up by assignedObjectRealID through ClientScene.FindLocalObject and links both
			// sides; the lookup repeats every frame.
			if (gc.multiplayerMode && !hasObjectAgentFire)
			{
				if (gc.serverPlayer)
				{
					assignedObjectReal.objectAgentID = objectNetID;
					assignedObjectRealID = assignedObjectReal.objectNetID;
				}
				else
				{
					GameObject gameObject = ClientScene.FindLocalObject(assignedObjectRealID);
					if (gameObject != null)
					{
						assignedObjectReal = gameObject.GetComponent<ObjectReal>();
						assignedObjectReal.objectAgent = this;
						assignedObjectReal.hasObjectAgent = true;
					}
				}
			}
		}
		// Agents not driven locally take their rotation from the synced byte syncAngle. On the
		// server that means remote players; on clients it means remote players, plus NPCs unless
		// clientControlling is set.
		if (gc.multiplayerMode && ((gc.serverPlayer && !localPlayer && isPlayer != 0) || (!gc.serverPlayer && !localPlayer && (!gc.clientControlling || isPlayer != 0))))
		{
			rb.rotation = movement.FindRotationFromByte(syncAngle);
		}
		isUnderWater = oma._underWater;
		if (!gc.serverPlayer)
		{
			isUnderWater = underWater;
		}
		// A jumping agent is made to animate even off screen and plays the stomp or jump
		// animation. Otherwise water is entered or exited whenever the underwater state and
		// depthMask disagree. In multiplayer, an underwater agent on camera that is stuck in
		// AgentSpriteNoAnim gets EnterWater(false) again.
		if (jumped)
		{
			agentSpriteAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
			agentSpriteAnimator.enabled = true;
			if (stomping)
			{
				agentSpriteAnimator.Play("AgentSpriteStomp");
			}
			else
			{
				agentSpriteAnimator.Play("AgentSpriteJump");
			}
		}
		else if (isUnderWater && !depthMask.activeSelf && !jumped)
		{
			agentHitboxScript.EnterWater();
		}
		else if (!isUnderWater && depthMask.activeSelf && !jumped)
		{
			agentHitboxScript.ExitWater();
		}
		else if (isUnderWater && depthMask.activeSelf && !jumped && gc.multiplayerMode && agentSpriteAnimator.GetCurrentAnimatorStateInfo(0).IsName("AgentSpriteNoAnim") && onCamera)
		{
			agentHitboxScript.EnterWater(false);
		}
		// Once a dead agent with dontHitItems slows to speed 4 or below, its hitbox object list is
		// emptied and dontHitItems is cleared.
		if (_dead && agentHitboxScript.dontHitItems && rb.velocity.magnitude <= 4f)
		{
			agentHitboxScript.objectList.Clear();
			agentHitboxScript.dontHitItems = false;
		}
		// Runs once per agent: an empty justHitByAgent defaults to gc.dummyAgent when that exists.
		if (!setInitialJustHitByAgent)
		{
			if (justHitByAgent == null && gc.dummyAgent != null)
			{
				justHitByAgent = gc.dummyAgent;
			}
			setInitialJustHitByAgent = true;
		}
		// While specialAttackTime is positive, HeldSpecialAbility is called every frame.
		if (combat.specialAttackTime > 0f)
		{
			statusEffects.HeldSpecialAbility();
		}
	}
}
