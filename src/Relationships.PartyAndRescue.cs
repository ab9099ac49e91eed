/*
 * Decides how one agent's relationships, job and endurance change when it joins or leaves a party,
 * is hired, enslaved or rescued, reacts to a zombie, or collects strikes against another agent.
 * Joining normally runs through joinPartyDelay, which waits for the leader to be ready, sets the
 * follow job and employer, and calls JoinParty; JoinParty adjusts endurance and health and spreads
 * the leader's relationships to the new member. After that, joinPartyDelay applies changes that
 * depend on joinType. LeaveParty, CancelJob and LeavePartyAfterSeconds undo membership, and
 * DetermineRel turns strike and hate totals into a relationship status through SetRel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Relationships : MonoBehaviour {

	/// <summary>
	/// Changes otherAgent's reaction only when it is a non-player with no quest role, is not
	/// Aligned, Loyal or Friendly toward this agent, is not a ghost, inhuman, zombified or named
	/// Zombie, and this agent has the EveryoneHatesZombie trait. Any reaction other than "Hateful"
	/// becomes "Scared".
	/// </summary>
	public void SetupZombieReaction (string zombieReaction, Agent otherAgent) {
		if (otherAgent.isPlayer == 0 && otherAgent.questGiverQuest == null && otherAgent.questEnderQuest == null && otherAgent.rescueForQuest == null && otherAgent.relationships.GetRel(agent) != "Aligned" && otherAgent.relationships.GetRel(agent) != "Loyal"
			&& otherAgent.relationships.GetRel(agent) != "Friendly" && !otherAgent.ghost
			&& !otherAgent.inhuman && !otherAgent.zombified && otherAgent.agentName != "Zombie" && agent.statusEffects.hasTrait ("EveryoneHatesZombie")) {
			if (zombieReaction == "Hateful") {
				otherAgent.zombieReaction = "Hateful";
				// Toward a player, the hatred is secret and flagged on otherAgent; toward a
				// non-player, it starts Hateful with hate 5, which is the level DetermineRel
				// treats as Hateful.
				if (agent.isPlayer != 0) {
					otherAgent.relationships.SetSecretHate (agent, true);
					otherAgent.choseSecretHate = true;
					otherAgent.hasSecretHate = true;
				} else {
					otherAgent.relationships.SetRelInitial (agent, "Hateful");
					otherAgent.relationships.SetRelHate (agent, 5);
				}
			} else {
				otherAgent.zombieReaction = "Scared";
			}
		}
	}

	/// <summary>
	/// Checks both directions for four trait and name pairs and returns false if either side hates
	/// the other's kind. For example, this agent with HatesGorilla against an agent named Gorilla
	/// gives false, and so does the reverse.
	/// </summary>
	public bool RelForRescueQuestOkay(Agent otherAgent) {
		if (agent.statusEffects.hasTrait("HatesBlahds") && otherAgent.agentName == "GangbangerB") {
			return false;
		}
		if (otherAgent.statusEffects.hasTrait("HatesBlahds") && agent.agentName == "GangbangerB") {
			return false;
		}
		if (agent.statusEffects.hasTrait("HatesCrepes") && otherAgent.agentName == "Gangbanger") {
			return false;
		}
		if (otherAgent.statusEffects.hasTrait("HatesCrepes") && agent.agentName == "Gangbanger") {
			return false;
		}
		if (agent.statusEffects.hasTrait("HatesScientist") && otherAgent.agentName == "Scientist") {
			return false;
		}
		if (otherAgent.statusEffects.hasTrait("HatesScientist") && agent.agentName == "Scientist") {
			return false;
		}
		if (agent.statusEffects.hasTrait("HatesGorilla") && otherAgent.agentName == "Gorilla") {
			return false;
		}
		if (otherAgent.statusEffects.hasTrait("HatesGorilla") && agent.agentName == "Gorilla") {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Uses names only, without traits: any pairing of Gangbanger with GangbangerB, or Gorilla with
	/// Scientist, in either order, returns false.
	/// </summary>
	public bool RelForRescueQuestOkayMult (string otherAgentName) {
		if (agent.agentName == "Gangbanger" && otherAgentName == "GangbangerB") {
			return false;
		}
		if (otherAgentName == "Gangbanger" && agent.agentName == "GangbangerB") {
			return false;
		}
		if (agent.agentName == "GangbangerB" && otherAgentName == "Gangbanger") {
			return false;
		}
		if (otherAgentName == "GangbangerB" && agent.agentName == "Gangbanger") {
			return false;
		}
		if (agent.agentName == "Gorilla" && otherAgentName == "Scientist") {
			return false;
		}
		if (otherAgentName == "Gorilla" && agent.agentName == "Scientist") {
			return false;
		}
		if (agent.agentName == "Scientist" && otherAgentName == "Gorilla") {
			return false;
		}
		if (otherAgentName == "Scientist" && agent.agentName == "Gorilla") {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads status, hate and strikes from myRel, may raise the hate or speak a warning, and then
	/// maps the hate level onto a new status. Example: a Neutral relationship with 3 strikes and
	/// hate 0 gets hate 5 and becomes Hateful.
	/// </summary>
	public void DetermineRel(Agent otherAgent, Relationship myRel) {
		relStatus status = myRel.relTypeCode;
		float badFeelingLvl = myRel.relHate;
		float strikesTotal = myRel.relStrikes;

		if (status == relStatus.Neutral || status == relStatus.Friendly || status == relStatus.Annoyed) {
			if (strikesTotal >= 3f) {
				myRel.relHate += 5f;
				// Refreshes the local copy so the status mapping below sees the added hate.
				badFeelingLvl = myRel.relHate;
			} else if (strikesTotal == 1f && !myRel.saidStrike1) {
				myRel.saidStrike1 = true;
				// No reaction while loading, for players, object agents, newly spawned or
				// hypnotized agents, agents in battle, or agents whose relationships are being set
				// late.
				if (gc.loadComplete && agent.isPlayer == 0 && !otherAgent.justSpawned && !agent.justSpawned && !agent.objectAgent && !otherAgent.settingRelsLate && !agent.justHypnotized && agent.mostRecentGoalCode != goalType.Battle) {
					// Dialogue and sound play only on the server player, and only if no one is
					// already saying Strike1, so repeated strikes do not stack speech.
					if (!agent.SomeoneSaying ("Strike1") && !agent.currentlySettingUpStats && !otherAgent.currentlySettingUpStats && !resettingAllRelationships
					   && gc.serverPlayer) {
						if (!agent.inhuman) {
							
							agent.SayDialogue("Strike1");
						}
						gc.audioHandler.Play(agent, "AgentAnnoyed");
					}
					// Turning toward the offender happens even when the dialogue above is
					// suppressed.
					agent.movement.RotateToObject(otherAgent.go);
					if (agent.stateIndicator != null) {
						// A static search indicator is replaced with a NoAnim indicator, and an
						// animated one is flagged to switch, so the agent stops looking like it is
						// searching.
						if (agent.stateIndicator.curAnim == "SearchStatic") {
							gc.spawnerMain.SpawnStateIndicator (agent, "NoAnim");
						} else if (agent.stateIndicator.curAnim == "Search") {
							agent.stateIndicator.setSearchToNoAnim = true;
						}
					}
				}
			} else if (strikesTotal == 2f) {
				if (status != relStatus.Annoyed) {
					SetRel(otherAgent, "Annoyed");
				}
				// The second warning is given only while annoyedCountdown equals 10 and only once,
				// through saidStrike2.
				if (gc.loadComplete && !agent.memoryErasing && myRel.annoyedCountdown == 10f && !myRel.saidStrike2) {
					myRel.saidStrike2 = true;
					if (agent.isPlayer == 0 && !otherAgent.justSpawned && !agent.justSpawned && !agent.objectAgent && !otherAgent.settingRelsLate && !agent.justHypnotized && agent.mostRecentGoalCode != goalType.Battle) {
						if (!agent.SomeoneSaying ("Strike2") && !agent.SomeoneSaying ("Strike2Owner") && !agent.SomeoneSaying ("AnnoyedGetOut") && !agent.currentlySettingUpStats && !otherAgent.currentlySettingUpStats
						   && !resettingAllRelationships && !agent.oma.hidden && gc.serverPlayer) {
							if (!agent.inhuman) {
								// Owners who have not fled use the owner version of the warning.
								if (agent.ownerID > 0 && !agent.hasFled) {
									agent.SayDialogue ("Strike2Owner");
								} else {
									agent.SayDialogue ("Strike2");
								}
							}
							gc.audioHandler.Play (agent, "AgentAnnoyed");
						}
						agent.movement.RotateToObject(otherAgent.go);
						agent.cantSleep = true;
						if (agent.stateIndicator != null) {
							if (agent.stateIndicator.curAnim == "SearchStatic") {
								gc.spawnerMain.SpawnStateIndicator (agent, "NoAnim");
							} else if (agent.stateIndicator.curAnim == "Search") {
								agent.stateIndicator.setSearchToNoAnim = true;
							}
						}
					}
				}
			}
		}

		// For Neutral and Friendly, negative hate gives Friendly, 5 or more gives Hateful, and any
		// other positive value gives Annoyed; zero leaves the status as it is.
		if (status == relStatus.Neutral) {
			if (badFeelingLvl < 0) {
				SetRel (otherAgent, "Friendly");
			} else if (badFeelingLvl >= 5) {
				SetRel (otherAgent, "Hateful");
			} else if (badFeelingLvl > 0) {
				SetRel (otherAgent, "Annoyed");
			}
		} else if (status == relStatus.Friendly) {
			if (badFeelingLvl < 0) {
				SetRel (otherAgent, "Friendly");
			} else if (badFeelingLvl >= 5) {
				SetRel (otherAgent, "Hateful");
			} else if (badFeelingLvl > 0) {
				SetRel (otherAgent, "Annoyed");
			}
		} else if (status == relStatus.Annoyed) {
			// An Annoyed relationship calms to Neutral only when hate is negative.
			if (badFeelingLvl < 0) {
				SetRel (otherAgent, "Neutral");
			} else if (badFeelingLvl >= 5) {
				SetRel (otherAgent, "Hateful");
			}
			// An Annoyed relationship keeps at least one strike.
			if (strikesTotal < 1) {
				SetStrikes (otherAgent, 1);
			}
		} else if (status == relStatus.Loyal) {
			// Loyal relationships ignore strikes and change only when hate reaches 5.
			if (badFeelingLvl >= 5) {
				SetRel (otherAgent, "Hateful");
			}
		}
	}

	/// <summary>
	/// Acts only when this agent has a job or is employed by otherAgent, and only when otherAgent
	/// is a player and relType is Hateful. Follow and employer links are cleared only if they point
	/// at otherAgent.
	/// </summary>
	public void CancelJob (Agent otherAgent, string relType) {
		if (agent.job != "" || agent.employer == otherAgent) {
			if (otherAgent.isPlayer > 0 && relType == "Hateful") {
				agent.job = "";
				agent.jobCode = jobType.None;
				agent.jobBig = "";
				agent.jobBigCode = jobType.None;
				if (agent.following == otherAgent) {
					agent.SetFollowing(null);
				}
				if (agent.employer == otherAgent) {
					agent.SetEmployer (null);
				}
				agent.SetTraversable ("");
				LeaveParty (agent);
			}
		}
	}

	/// <summary>
	/// Coroutine. joiningParty stays true for exactly one frame, then the agent waits until a
	/// leader with a nonzero playerColor is ready to enter the level.
	/// </summary>
	public IEnumerator joinPartyDelay (Agent otherAgent, string joinType) {
		joiningParty = true;
		yield return null;
		joiningParty = false;
		if (otherAgent.playerColor != 0 && otherAgent.oma.notReadyToEnterLevel) {
			while (otherAgent.oma.notReadyToEnterLevel) {
				yield return null;
			}
		}
		// CanJoinParty returns true on every path, so the body always runs.
		if (CanJoinParty(otherAgent)) {
			agent.job = "Follow";
			agent.jobCode = jobType.Follow;
			agent.SetFollowing(otherAgent);
			agent.SetEmployer (otherAgent);
			agent.SetTraversable ("");
			agent.SetFormerEmployer(otherAgent);
			agent.challengedToFight = 0;
			agent.challengedToFightAgentID = 0;
			agent.challengedToFightAgent = null;
			JoinParty (otherAgent, joinType);
			// Protection hires become Loyal unless they are already Aligned, and their kill count
			// for the employer restarts at zero.
			if (joinType == "HireAsProtection") {
				if (agent.relationships.GetRel (otherAgent) != "Aligned") {
					agent.relationships.SetRel (otherAgent, "Loyal");
				}
				agent.killsForEmployer = 0;
			} else if (joinType == "HireUnofficially") {
				otherAgent.GetComponent <Relationships> ().SetRel (agent, "Aligned");
				agent.relationships.SetRel (otherAgent, "Aligned");
			} else if (joinType == "GetZombie") {
				otherAgent.GetComponent <Relationships> ().SetRel (agent, "Aligned");
				agent.relationships.SetRel (otherAgent, "Aligned");
				for (int i = 0; i < gc.agentList.Count; i++) {
					Agent a = gc.agentList [i];
					if (a != otherAgent && a != agent) {
						if (a.isPlayer != 0 || a.employer != null) {
							agent.relationships.SetRel (a, "Aligned");
							a.relationships.SetRel (agent, "Aligned");
						}
					}
				}
			} else if (joinType == "GetSlave") {
				// Zombified slaves skip the relationship changes but still get the ownership
				// changes below.
				if (!agent.zombified) {
					if (agent.relationships.GetRel (otherAgent) != "Aligned") {
						agent.relationships.SetRel (otherAgent, "Submissive");
					}
					// Toward other players the slave becomes Neutral; the owner is excluded
					// because it was handled above.
					List <Agent> myPlayerAgentList = gc.playerAgentList;
					for (int i = 0; i < myPlayerAgentList.Count; i++) {
						Agent a = myPlayerAgentList [i];
						if (a != otherAgent) {
							agent.relationships.SetRel (a, "Neutral");
						}
					}
					for (int i = 0; i < gc.agentList.Count; i++) {
						Agent a = gc.agentList [i];

						// Other slaves of the same owner become loyal to agent
						if (a.slaveOwners.Contains (otherAgent) && a != agent && a != otherAgent) {
							agent.relationships.SetRel (a, "Loyal");
							a.relationships.SetRel (agent, "Loyal");

						// Agents within sight that hate me become neutral
						} else if (Vector2.Distance (a.tr.position, agent.tr.position) < (a.LOSRange / agent.hardToSeeFromDistance)
						          && a != agent && a != otherAgent && a.relationships.GetRel (agent) == "Hateful") {
							agent.relationships.SetRel (a, "Neutral");
							a.relationships.SetRel (agent, "Neutral");
						}
					}
				}
				// Ownership is replaced rather than added to: the owner list is cleared before the
				// new owner is recorded on both sides and reported through the player agent's
				// objectMult.
				agent.ClearSlaveOwners();
				agent.slaveOwners.Add (otherAgent);
				otherAgent.slavesOwned.Add (agent);
				agent.canGoBetweenLevels = true;
				agent.gc.playerAgent.objectMult.ChangeSlaveOwners(agent);
				agent.SetGettingArrestedByAgent(null);
			}
			// Links the new member with each other employed agent, and with each player who is not
			// its employer, unless either side already rates the other Aligned. Hate is reset to
			// zero in every case that sets a status.
			for (int i = 0; i < gc.agentList.Count; i++) {
				Agent a = gc.agentList[i];
				if (a != agent && a != otherAgent) {
					if (a.employer != null || (a.isPlayer != 0 && a != agent.employer)) {
						if (agent.relationships.GetRelCode (a) != relStatus.Aligned && a.relationships.GetRelCode (agent) != relStatus.Aligned) {
							// The status copied depends on the member's tie to the leader:
							// Submissive gives mutual Submissive; otherwise it depends on whether
							// the other agent is Loyal or Aligned to the leader.
							if (agent.relationships.GetRelCode (otherAgent) == relStatus.Aligned || agent.relationships.GetRelCode (otherAgent) == relStatus.Loyal || agent.relationships.GetRel (otherAgent) == "Submissive") {
								if (agent.relationships.GetRel (otherAgent) == "Submissive") {
									agent.relationships.SetRelHate (a, 0);
									a.relationships.SetRelHate (agent, 0);
									agent.relationships.SetRel (a, "Submissive");
									a.relationships.SetRel (agent, "Submissive");
								} else if (a.relationships.GetRelCode (otherAgent) == relStatus.Loyal) {
									agent.relationships.SetRelHate (a, 0);
									a.relationships.SetRelHate (agent, 0);
									agent.relationships.SetRel (a, "Loyal");
									a.relationships.SetRel (agent, "Loyal");
								} else if (a.relationships.GetRelCode (otherAgent) == relStatus.Aligned) {
									agent.relationships.SetRelHate (a, 0);
									a.relationships.SetRelHate (agent, 0);
									// Under an Aligned tie to the leader, a bodyguarded member led
									// by a player gets Aligned, and all others get Loyal.
									if (agent.oma.bodyGuarded && otherAgent.isPlayer != 0) {
										agent.relationships.SetRel (a, "Aligned");
										a.relationships.SetRel (agent, "Aligned");
									} else {
										agent.relationships.SetRel (a, "Loyal");
										a.relationships.SetRel (agent, "Loyal");
									}
								}
							}
						}
					}
				}
				// Runs for every agent in the list, including this agent and the leader. When a
				// Gangbanger leader with superSpecialAbility recruits a GangbangerB, each
				// Gangbanger becomes mutually Loyal with every GangbangerB it is Hostile to; the
				// next branch mirrors this.
				if (otherAgent.oma.superSpecialAbility) {
					if (otherAgent.agentName == "Gangbanger" && agent.agentName == "GangbangerB" && a.agentName == "Gangbanger") {
						for (int j = 0; j < gc.agentList.Count; j++) {
							Agent b = gc.agentList[j];
							if (b.agentName == "GangbangerB" && a.relationships.GetRelCode (b) == relStatus.Hostile) {
								b.relationships.SetRelHate (a, 0);
								a.relationships.SetRelHate (b, 0);
								b.relationships.SetRel (a, "Loyal");
								a.relationships.SetRel (b, "Loyal");
							}
						}
					} else if (otherAgent.agentName == "GangbangerB" && agent.agentName == "Gangbanger" && a.agentName == "GangbangerB") {
						for (int j = 0; j < gc.agentList.Count; j++) {
							Agent b = gc.agentList[j];
							if (b.agentName == "Gangbanger" && a.relationships.GetRelCode (b) == relStatus.Hostile) {
								b.relationships.SetRelHate (a, 0);
								a.relationships.SetRelHate (b, 0);
								b.relationships.SetRel (a, "Loyal");
								a.relationships.SetRel (b, "Loyal");
							}
						}
					}
				}
			}
			// Slaves whose only owner is this agent start following it.
			for (int i = 0; i < gc.agentList.Count; i++) {
				Agent a = gc.agentList [i];
				if (a.slaveOwners.Contains (agent) && a.slaveOwners.Count == 1) {
					a.SetFollowing (agent);
				}
			}
		}
	}

	/// <summary>
	/// Returns true at once unless the relationship is Hostile, or Annoyed toward someone without a
	/// Mugger trait, and the agent is not enslaved by a player. In those cases hate is cleared and
	/// the agent becomes Aligned before it returns true. Example: Hostile with hate 7 becomes
	/// Aligned with hate 0.
	/// </summary>
	public bool CanJoinParty (Agent interactingAgent) {
		relStatus otherAgentsRel = GetRelCode (interactingAgent);
		if (otherAgentsRel != relStatus.Hostile && !(otherAgentsRel == relStatus.Annoyed && !interactingAgent.statusEffects.hasTrait ("Mugger") && !interactingAgent.statusEffects.hasTrait ("Mugger2")) || agent.enslavedByPlayer) {
			return true;
		}
		SetRelHate (interactingAgent, 0);
		SetRel (interactingAgent, "Aligned");
		return true;
	}

	public void JoinParty (Agent interactingAgent) {
		JoinParty (interactingAgent, "");
	}

	public void JoinParty (Agent interactingAgent, string joinType) {
		if (CanJoinParty(interactingAgent)) {
			// Health is not reset for an NPC from a previous level during the first 5 seconds
			// after load.
			if (agent.npcFromPreviousLevel <= 0 || gc.timeSinceLoad >= 5f) {
				agent.settingNewHealth = true;
				if (interactingAgent != null) {
					// Each leader trait moves the bonus up one step when the HalfHealth challenge
					// is on: Plus becomes Plus2, and Plus2 becomes Plus3.
					if (interactingAgent.statusEffects.hasTrait ("FollowersExtraHealth")) {
						if (!gc.challenges.Contains ("HalfHealth")) {
							agent.halfEndurancePlus = true;
						} else {
							agent.halfEndurancePlus2 = true;
						}
					} else if (interactingAgent.statusEffects.hasTrait ("FollowersExtraHealth2")) {
						if (!gc.challenges.Contains ("HalfHealth")) {
							agent.halfEndurancePlus2 = true;
						} else {
							agent.halfEndurancePlus3 = true;
						}
					} else {
						agent.halfEndurance = true;
					}
				} else {
					agent.halfEndurance = true;
				}
				agent.SetEndurance (agent.enduranceStatMod);
				// Slaves keep their current health; all other joiners are refilled to healthMax
				// through a coroutine.
				if (joinType != "GetSlave") {
					agent.StartCoroutine(agent.SetHealthDelay (agent.healthMax));
				}
			}
			if (interactingAgent.aboveTheLaw) {
				agent.statusEffects.AddStatusEffect ("AboveTheLaw", true, true);
			}
			// Only pairs that are neither Hateful nor Aligned in either direction are changed.
			for (int i = 0; i < gc.agentList.Count; i++) {
				Agent a = gc.agentList [i];
				if (agent.relationships.GetRel (a) != "Hateful" && a.relationships.GetRel (agent) != "Hateful"
					&& agent.relationships.GetRel (a) != "Aligned" && a.relationships.GetRel (agent) != "Aligned") {
					// A quest giver joining a party drops mutual annoyance to Neutral.
					if (agent.questGiverQuest != null) {
						if (agent.relationships.GetRel (a) == "Annoyed" || a.relationships.GetRel (agent) == "Annoyed") {
							agent.relationships.SetRel (a, "Neutral");
							a.relationships.SetRel (agent, "Neutral");
						}
					}
					if (a.relationships.GetRel (interactingAgent) == "Friendly") {
						agent.relationships.SetRel (a, "Friendly");
						a.relationships.SetRel (agent, "Friendly");
					}
					// Agents submissive to the leader become submissive to the new member, and the
					// member treats them as Loyal.
					if (a.relationships.GetRel (interactingAgent) == "Submissive") {
						agent.relationships.SetRel (a, "Loyal");
						a.relationships.SetRel (agent, "Submissive");
					}
					// When the member is Aligned or Loyal to the leader, agents Loyal or Aligned
					// to the same leader become mutually Loyal if either one is employed by the
					// leader, and mutually Friendly otherwise.
					if (agent.relationships.GetRel (interactingAgent) == "Aligned" || agent.relationships.GetRel (interactingAgent) == "Loyal") {
						if (a.relationships.GetRel (interactingAgent) == "Loyal") {
							if (a.employer == interactingAgent || agent.employer == interactingAgent) {
								agent.relationships.SetRel (a, "Loyal");
								a.relationships.SetRel (agent, "Loyal");
							} else {
								agent.relationships.SetRel (a, "Friendly");
								a.relationships.SetRel (agent, "Friendly");
							}
						}
						if (a.relationships.GetRel (interactingAgent) == "Aligned") {
							if (a.employer == interactingAgent || agent.employer == interactingAgent) {
								agent.relationships.SetRel (a, "Loyal");
								a.relationships.SetRel (agent, "Loyal");
							} else {
								agent.relationships.SetRel (a, "Friendly");
								a.relationships.SetRel (agent, "Friendly");
							}
						}
					}
				}
			}
		}
	}

	public void LeaveParty (Agent interactingAgent) {
		// Under the HalfHealth challenge, halfEndurance stays set. Every bonus flag is cleared,
		// and endurance and the health bar are recalculated.
		if (!gc.challenges.Contains ("HalfHealth")) {
			agent.halfEndurance = false;
		}
		agent.halfEndurancePlus = false;
		agent.halfEndurancePlus2 = false;
		agent.halfEndurancePlus3 = false;
		agent.SetEndurance (agent.enduranceStatMod);
		if (agent.agentHealthBar != null) {
			agent.agentHealthBar.ChangeHealth ();
		}
		if (agent.aboveTheLaw) {
			agent.statusEffects.RemoveStatusEffect ("AboveTheLaw");
		}
		// Only Loyal or Submissive ties, which a party creates, are reverted.
		for (int i = 0; i < gc.agentList.Count; i++) {
			Agent a = gc.agentList [i];
			if (agent.relationships.GetRel (a) == "Loyal" || agent.relationships.GetRel (a) == "Submissive") {
				string relWithAgent = agent.relationships.GetRelationship (a).initialRelType;
				string agentsRelWithMe = a.relationships.GetRelationship (agent).initialRelType;
				// Agents that have finished the level become Friendly. Others go back to their
				// initial types, unless this agent's initial type toward them was Annoyed or
				// Hateful; then both sides become Neutral. Only this agent's initial type is
				// checked, so the other side may get back any initial type.
				if (a.finishedLevel || a.finishedLevelImmediate) {
					agent.relationships.SetRel (a, "Friendly");
					a.relationships.SetRel (agent, "Friendly");
				} else if (relWithAgent != "Annoyed" && relWithAgent != "Hateful") {
					agent.relationships.SetRel (a, relWithAgent);
					a.relationships.SetRel (agent, agentsRelWithMe);
				} else {
					agent.relationships.SetRel (a, "Neutral");
					a.relationships.SetRel (agent, "Neutral");
				}
			}
		}
	}

	public void LeavePartyAfterSeconds (float mySeconds) {
		StartCoroutine(LeavePartyAfterSeconds2 (mySeconds));
	}

	/// <summary>
	/// Waits two frames, then for the agent to get within 4 units of any employer, then mySeconds,
	/// then until its goal is Follow, and only then clears the job, the follow and employer links,
	/// and the kill count.
	/// </summary>
	private IEnumerator LeavePartyAfterSeconds2 (float mySeconds) {
		yield return null;
		yield return null;

		if (agent.employer != null) {
			while (Vector2.Distance (agent.tr.position, agent.employer.tr.position) > 4f) {
				yield return null;
			}
		}

		yield return new WaitForSeconds (mySeconds);

		while (agent.mostRecentGoalCode != goalType.Follow) {
			yield return null;
		}


		agent.job = "";
		agent.jobCode = jobType.None;
		agent.jobBig = "";
		agent.jobBigCode = jobType.None;
		agent.SetFollowing (null);
		agent.SetEmployer (null);
		agent.SetTraversable ("");
		agent.killsForEmployer = 0;
	}

	/// <summary>
	/// Sets the rescued agent to follow its rescuer three times, at 0.1, 0.2 and 0.3 seconds. Each
	/// time is skipped if the agent is dead or the quest has failed.
	/// </summary>
	public IEnumerator RescueFollowFailSafe (Agent rescuer, Quest quest) {
		yield return new WaitForSeconds (0.1f);
		if (!agent.dead && quest.questStatusCode != questStatusType.Failed) {
			agent.job = "Follow";
			agent.jobCode = jobType.Follow;
			agent.SetEmployer (rescuer);
			agent.SetTraversable ("");
			agent.SetFollowing (rescuer);
		}
		yield return new WaitForSeconds (0.1f);
		if (!agent.dead && quest.questStatusCode != questStatusType.Failed) {
			agent.job = "Follow";
			agent.jobCode = jobType.Follow;
			agent.SetEmployer (rescuer);
			agent.SetTraversable ("");
			agent.SetFollowing (rescuer);
		}
		yield return new WaitForSeconds (0.1f);
		if (!agent.dead && quest.questStatusCode != questStatusType.Failed) {
			agent.job = "Follow";
			agent.jobCode = jobType.Follow;
			agent.SetEmployer (rescuer);
			agent.SetTraversable ("");
			agent.SetFollowing (rescuer);
		}
	}

	/// <summary>
	/// Scans RelList linearly and writes the first relationship whose agent is otherAgent into
	/// arrayToFill[0]. The array must have at least one slot, and it is left untouched when no
	/// match exists.
	/// </summary>
	public void GetRelationship2 (Agent otherAgent, Relationship[] arrayToFill) {
		for (int i = 0; i < RelList.Count; i++) {
			if (RelList [i].agent == otherAgent) {
				arrayToFill [0] = RelList[i];
				break;
			}
		}
	}
}
