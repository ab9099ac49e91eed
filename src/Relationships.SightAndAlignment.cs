/*
 * Runs one agent's sight and alignment reactions toward the other agents. LastSaw updates the
 * relationship toward one other agent. It throttles costly sight checks with a per-relationship
 * timer and tests vision bounds, range and line of sight. When it sees the other, it records where
 * that agent was, then calls AlignmentCheck, DeadBodyCheck and ProtectOwned and may reveal a
 * hidden hate. AlignmentCheck spreads hostility: enemies of a seen ally are hated, and allies of a
 * seen enemy are hated. DeadBodyCheck raises noise around a killed ally, and HurtFriendCheck turns
 * a hurt agent's allies against this agent. The didLOS360Check and LOS360CheckResult fields act as
 * a per-pass cache that the paired relationship in the other direction reads, so one raycast can
 * serve both agents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Relationships : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Handles one sight pass from this agent toward otherAgent. It sets hasLOS, hasLOS360,
	/// distance and lastSawPosition/Angle on this agent's Relationship and fires reactions. The
	/// early exits below leave the previous LOS flags untouched; only a pass that reaches the end
	/// without seeing clears them.
	/// </summary>
	public void LastSaw(Agent otherAgent)
	{
		// Agents that are dead or frozen are processed even when their brain is inactive, so
		// bodies and frozen agents can still be noticed.
		if (otherAgent.brain.active || otherAgent.objectMultAgent._dead || otherAgent.oma._frozen)
		{
			// Prison and chunk gate. It passes when both agents have prisoner 0, or when they
			// share a prisoner value and the other is a player or starts in the same chunk. It
			// also passes when they share a nonzero prisoner value, the other is not a player and
			// either starting chunk is 0.
			if (otherAgent.prisoner == 0 && this.agent.prisoner == 0 || (otherAgent.prisoner == this.agent.prisoner && (otherAgent.isPlayer > 0 || otherAgent.startingChunk == this.agent.startingChunk)) || (otherAgent.prisoner == this.agent.prisoner && otherAgent.isPlayer == 0 && (otherAgent.startingChunk == 0 || this.agent.startingChunk == 0) && otherAgent.prisoner != 0))
			{
				// Any successful line-of-sight branch sets this flag. At the end it decides
				// whether the LOS flags are cleared, and it also gates ProtectOwnedLight.
				bool sawAgent = false;
				Relationship relationship = this.RelList2[otherAgent.agentID];
				// Only an Aligned agent that has not yet searched a dead body keeps looking at it.
				// Returning here skips all further work for this pair, including the LOS reset at
				// the end.
				if (otherAgent.objectMultAgent._dead)
				{
					if (relationship.didDeadBodySearch || relationship.relTypeCode != relStatus.Aligned)
					{
						return;
					}
				}
				relationship.lastSawTimer++;
				// A relationship that just went hostile forces an immediate check on this pass.
				if (relationship.justWentHostileLOS)
				{
					relationship.lastSawTimer = 0;
				}
				else
				{
					// When this agent is fighting someone other than a non-player otherAgent, the
					// wrap point is raised to 6. Such distractions are then checked every sixth
					// pass instead of every third.
					if (otherAgent.isPlayer == 0 && (this.agent.isBattling || this.agent.inCombat || this.agent.inFleeCombat) && this.agent.hasOpponent && this.agent.opponentID != otherAgent.agentID)
					{
						if (relationship.lastSawTimer >= 6)
						{
							relationship.lastSawTimer = 0;
						}
					}
					else if (relationship.lastSawTimer >= 3)
					{
						relationship.lastSawTimer = 0;
					}
				}
				relationship.didLOS360Check = false;
				relationship.LOS360CheckResult = false;
				bool hiddenUnderBox = false;
				// The box hides otherAgent until this agent has once spotted it under a box. The
				// hiding is lifted while otherAgent walks on a tile owned by this agent (owner
				// nonzero), or walks near an enforcer whose modProtectsProperty is 1.
				if (otherAgent.underBox && !relationship.sawUnderBox && ((!otherAgent.walking || otherAgent.curOwnerTile != this.agent.ownerID || this.agent.ownerID == 0) && (!otherAgent.walking || !this.agent.enforcer || this.agent.oma.modProtectsProperty != 1)))
				{
					hiddenUnderBox = true;
				}
				if (!otherAgent.invisible || relationship.sawBecomeHidden)
				{
					if (!otherAgent.ghost && !hiddenUnderBox)
					{
						// The cheap vision-bounds test runs before any distance or raycast work.
						if (this.agent.movement.InVisionBoundsAgent(otherAgent))
						{
							if ((relationship.relTypeCode == relStatus.Hostile || (relationship.relTypeCode == relStatus.Annoyed && (otherAgent.curOwnerTile == this.agent.ownerID || this.agent.ownerID == 99) && otherAgent.curChunk == this.agent.startingChunk) || this.agent.followingNum == otherAgent.agentID || (this.agent.agentActive && (otherAgent.mostRecentGoalCode == goalType.Battle || otherAgent.mostRecentGoalCode == goalType.Flee || otherAgent.hasEmployer) && this.agent.mostRecentGoalCode != goalType.Battle && (otherAgent.curOwnerTile == this.agent.ownerID || this.agent.ownerID == 99 || otherAgent.curChunk == this.agent.startingChunk)) || (this.agent.oma._modProtectsProperty != 0 && ((otherAgent.curOwnerTile == this.agent.ownerID || this.agent.ownerID == 99) && otherAgent.curChunk == this.agent.startingChunk || (this.agent.enforcer && this.gc.policeLockdown))) || ((relationship.relTypeCode == relStatus.Aligned || relationship.relTypeCode == relStatus.Loyal) && ((otherAgent.objectMultAgent._dead && !otherAgent.bodyVanished && otherAgent.deadTime < 8f) || otherAgent.hasJustHitByAgent)) || this.agent.losCheckAtIntervalsTime == 9 || otherAgent.oma._frozen || this.agent.haterated || otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent || relationship.justWentHostileLOS || otherAgent.isPlayer != 0) && (!this.agent.notMovedSinceLastAIUpdate || !otherAgent.notMovedSinceLastAIUpdate || this.gc.tileInfo.wallsDirtied || !this.agent.previousActiveState || this.agent.haterated || this.agent.objectMultAgent._dead || this.agent.followingNum == otherAgent.agentID || relationship.justWentHostileLOS) && (relationship.lastSawTimer == 0 || otherAgent.isPlayer != 0 || this.agent.isBattling || this.agent.inCombat || this.agent.inFleeCombat) && (relationship.lastSawTimer == 0 || otherAgent.isPlayer != 0 || ((!this.agent.isBattling && !this.agent.inCombat && !this.agent.inFleeCombat) || !this.agent.hasOpponent || this.agent.opponentID == otherAgent.agentID)) && (relationship.lastSawTimer == 0 || otherAgent.isPlayer != 0 || this.agent.mostRecentGoalCode != goalType.NoiseReact || otherAgent.mostRecentGoalCode != goalType.Battle || relationship.relTypeCode != relStatus.Hostile || this.agent.investigatingCrime))
							{
								// The stored distance is reused later: for the bounty-hunter
								// reveal range and by AlignmentCheck when this agent looks at
								// nearby agents.
								relationship.distance = Vector2.Distance(this.agent.curPosition, otherAgent.curPosition);
								// Effective range shrinks by the target's hardToSeeFromDistance.
								// For example, LOSRange 10 and factor 2 mean otherAgent must be
								// closer than 5.
								if (relationship.distance < this.agent.LOSRange / otherAgent.hardToSeeFromDistance)
								{
									// lastSawGoalSpecial switches to the 360-degree line-of-sight
									// test instead of the normal HasLOSAgent path.
									if (this.lastSawGoalSpecial)
									{
										bool hasLOS360 = false;
										// Line of sight is treated as symmetric here. If
										// otherAgent already ran its 360 check on this agent this
										// pass, its result is reused. Only when it has not checked
										// does this agent raycast and store its own result for
										// otherAgent to reuse.
										Relationship otherRelationship = otherAgent.relationships.RelList2[this.agent.agentID];
										if (otherRelationship.didLOS360Check && otherRelationship.LOS360CheckResult)
										{
											hasLOS360 = true;
										}
										else if (otherRelationship.didLOS360Check && !otherRelationship.LOS360CheckResult)
										{
											hasLOS360 = false;
										}
										else if (this.agent.movement.HasLOSAgent360(otherAgent))
										{
											hasLOS360 = true;
											relationship.didLOS360Check = true;
											relationship.LOS360CheckResult = true;
										}
										else
										{
											relationship.didLOS360Check = true;
											relationship.LOS360CheckResult = false;
										}
										if (hasLOS360)
										{
											sawAgent = true;
											relationship.hasLOS = true;
											relationship.hasLOS360 = true;
											// haterated fires once: the first living, non-object
											// agent seen gets mutual Hateful status at hate 5, and
											// then the flag is cleared.
											if (this.agent.haterated && !otherAgent.objectMultAgent._dead && !otherAgent.objectAgent)
											{
												this.SetRel(otherAgent, "Hateful");
												this.SetRelHate(otherAgent, 5);
												otherAgent.relationships.SetRel(this.agent, "Hateful");
												otherAgent.relationships.SetRelHate(this.agent, 5);
												this.agent.haterated = false;
											}
										}
									}
									else if (this.agent.movement.HasLOSAgent(otherAgent))
									{
										sawAgent = true;
										relationship.hasLOS = true;
										relationship.hasLOS360 = false;
										if (this.agent.haterated && !otherAgent.objectMultAgent._dead && !otherAgent.objectAgent)
										{
											this.SetRel(otherAgent, "Hateful");
											this.SetRelHate(otherAgent, 5);
											otherAgent.relationships.SetRel(this.agent, "Hateful");
											otherAgent.relationships.SetRelHate(this.agent, 5);
											this.agent.haterated = false;
										}
										if ((relationship.relTypeCode == relStatus.Hostile || (relationship.relTypeCode == relStatus.Annoyed && this.agent.mostRecentGoalCode == goalType.Follow)) && otherAgent.curOwnerTile == this.agent.ownerID && this.agent.ownerID != 0 && otherAgent.underBox)
										{
											relationship.sawUnderBox = true;
										}
										if (otherAgent.oma._hidden)
										{
											relationship.sawBecomeHidden = true;
										}
										// On the interval check value 9, every agent seen through
										// the normal LOS path is collected into
										// losCheckAtIntervalsList.
										if (this.agent.losCheckAtIntervalsTime == 9)
										{
											this.agent.losCheckAtIntervalsList.Add(otherAgent);
										}
									}
									// Object agents are retested with object LOS only when this
									// agent is Hostile to them. A burning one uses the
									// four-direction wall-fire test or HasLOSObject. A non-burning
									// one counts only if it blocks view or its object is named
									// "Door". This can set sawAgent even when the agent LOS tests
									// above failed.
									if (otherAgent.objectAgent)
									{
										if (otherAgent.hasObjectAgentFire)
										{
											if (relationship.relTypeCode == relStatus.Hostile)
											{
												if (otherAgent.hasWallFire)
												{
													if (this.agent.movement.HasLOSPosition360FourDirection(otherAgent.tr.position))
													{
														sawAgent = true;
														relationship.hasLOS = true;
														relationship.hasLOS360 = false;
													}
												}
												else if (this.agent.movement.HasLOSObject(otherAgent, "Normal"))
												{
													sawAgent = true;
													relationship.hasLOS = true;
													relationship.hasLOS360 = false;
												}
											}
										}
										else if (relationship.relTypeCode == relStatus.Hostile && (otherAgent.assignedObjectReal.blocksView || otherAgent.assignedObjectReal.objectName == "Door") && this.agent.movement.HasLOSObject(otherAgent, "Normal"))
										{
											sawAgent = true;
											relationship.hasLOS = true;
											relationship.hasLOS360 = false;
										}
									}
									if (sawAgent)
									{
										Vector3 lastSawPosition = relationship.lastSawPosition;
										relationship.lastSawPosition = otherAgent.curPosition;
										relationship.lastSawAngle = otherAgent.curAngle;
										// Rioters, war-zone agents and zombified non-players on
										// either side skip the alignment, body and property
										// reactions. The exception is when otherAgent is being
										// arrested or bitten, which always triggers them.
										if ((!this.agent.oma._rioter || this.agent.isPlayer != 0) && !this.agent.warZoneAgent && !this.agent.zombified && (!otherAgent.oma._rioter || otherAgent.isPlayer != 0) && !otherAgent.warZoneAgent && (!otherAgent.zombified || otherAgent.isPlayer != 0) || otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent)
										{
											this.AlignmentCheck(otherAgent, relationship, false);
											this.DeadBodyCheck(otherAgent, relationship);
											bool employerNotHostile = false;
											if (otherAgent.hasEmployer && otherAgent.employer.ownersNotHostile)
											{
												employerNotHostile = true;
											}
											// ProtectOwned runs for a living otherAgent in either
											// of two cases. One is that this agent protects
											// property (mod 1) and otherAgent is not covered by
											// ownersNotHostile, directly or via its employer, or
											// this agent's starting chunk is 0. The other is that
											// otherAgent stands on a prison tile from a different
											// chunk, outside a panic room unless this agent is
											// following, under the same ownersNotHostile
											// exemption.
											if (!otherAgent.objectMultAgent._dead && ((this.agent.oma._modProtectsProperty == 1 && (!(otherAgent.ownersNotHostile || employerNotHostile) || this.agent.startingChunk == 0)) || (otherAgent.curTileData.prison > 0 && (!otherAgent.curTileData.panicRoom || this.agent.mostRecentGoalCode == goalType.Follow) && otherAgent.startingChunk != this.agent.startingChunk && (!(otherAgent.ownersNotHostile || employerNotHostile) || this.agent.startingChunk == 0))))
											{
												this.ProtectOwned(otherAgent, relationship);
											}
										}
										// A secret or mech hate is revealed only on a first
										// sighting or when the relationship is Hostile, Annoyed,
										// Friendly or Loyal.
										if ((relationship.secretHate || relationship.mechHate) && ((relationship.relTypeCode == relStatus.Hostile || relationship.relTypeCode == relStatus.Annoyed || relationship.relTypeCode == relStatus.Friendly || relationship.relTypeCode == relStatus.Loyal || lastSawPosition == Vector3.zero)))
										{
											bool revealHate = true;
											// Bounty hunters keep the hate hidden until within
											// weapon range: 5.12 with a projectile weapon and 2.56
											// otherwise. For example, at distance 4 with no
											// projectile weapon it stays secret and is retried on
											// a later sighting.
											if (this.agent.bountyHunter)
											{
												if (this.agent.bountyHunterProjectileWeapon && relationship.distance > 5.12f)
												{
													revealHate = false;
												}
												else if (!this.agent.bountyHunterProjectileWeapon && relationship.distance > 2.56f)
												{
													revealHate = false;
												}
											}
											if (this.agent.zombified)
											{
												revealHate = false;
											}
											if (revealHate)
											{
												// A mech hate also makes this agent refuse to flee.
												if (relationship.mechHate)
												{
													this.agent.wontFlee = true;
													this.agent.oma.mustBeGuilty = true;
												}
												// Clearing secretHate makes the reveal happen once;
												// mechHate stays set.
												relationship.secretHate = false;
												this.agent.relationships.SetRel(otherAgent, "Hateful");
												this.agent.relationships.SetRelHate(otherAgent, 5);
												if (!this.agent.oma._mustBeGuilty)
												{
													this.agent.oma.mustBeGuilty = true;
												}
												bool noEnforcerAlert = false;
												// With the RandomPeopleSecretHate trait on
												// otherAgent or a mech hate, noEnforcerAlert is set
												// on this agent and on the allies marked in the loop
												// below.
												if (otherAgent.statusEffects.hasTrait("RandomPeopleSecretHate") || relationship.mechHate)
												{
													this.agent.noEnforcerAlert = true;
													if (!this.agent.oma._mustBeGuilty)
													{
														this.agent.oma.mustBeGuilty = true;
													}
													noEnforcerAlert = true;
												}
												// Every agent this one regards as Aligned, Loyal or
												// Submissive is also marked mustBeGuilty if it
												// shares this agent's starting chunk or stands
												// within 10.8 of it.
												for (int i = 0; i < this.gc.agentList.Count; i++)
												{
													Agent agent = this.gc.agentList[i];
													relStatus relCode = this.agent.relationships.GetRelCode(agent);
													if ((relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Submissive) && (agent.startingChunk == this.agent.startingChunk || Vector2.Distance(this.agent.tr.position, agent.tr.position) < 10.8f))
													{
														if (!agent.oma._mustBeGuilty)
														{
															agent.oma.mustBeGuilty = true;
														}
														if (noEnforcerAlert)
														{
															agent.noEnforcerAlert = true;
														}
													}
												}
												// Bounty hunters re-pick their weapon after
												// revealing, except under the RocketLaunchers
												// challenge.
												if (this.agent.bountyHunter && !this.gc.challenges.Contains("RocketLaunchers"))
												{
													this.agent.inventory.ChooseWeapon();
												}
											}
										}
									}
								}
							}
						}
						else
						{
							relationship.distance = 30f;
						}
					}
				}
				// The property and mugging protection below runs whether or not the vision block
				// above ran. It needs otherAgent to be alive, visible (or seen going hidden), not
				// a ghost, and this agent not angry at the mayor.
				bool protectChecked = false;
				if (this.agent.ModProtectsProperty2Check(otherAgent) || (this.agent.gangLeader && !this.agent.isMayor && !this.agent.hasMugged && !otherAgent.enforcer) || (this.agent.copBot || (this.agent.guardingMayor && otherAgent.distanceFromMayor < 3f && otherAgent.hasLosMayor)))
				{
					if (!otherAgent.objectMultAgent._dead)
					{
						if (!otherAgent.invisible || (otherAgent.oma._hidden && relationship.sawBecomeHidden))
						{
							if (!otherAgent.ghost && !this.agent.angryAtMayor)
							{
								protectChecked = true;
							}
						}
					}
				}
				// Second route into protection: a non-protecting, non-mayor agent that is Annoyed
				// with more than one strike.
				if (!protectChecked && this.agent.oma._modProtectsProperty == 0 && !otherAgent.objectMultAgent._dead && (!otherAgent.invisible || (otherAgent.oma._hidden && relationship.sawBecomeHidden)) && !otherAgent.ghost && relationship.relTypeCode == relStatus.Annoyed && relationship.relStrikes > 1 && !this.agent.isMayor && !this.agent.guardingMayor && !this.agent.angryAtMayor)
				{
					protectChecked = true;
				}
				if (protectChecked)
				{
					// ProtectOwnedLight runs when otherAgent was seen this pass, or when this
					// agent's current first goal is Follow even without sight.
					if (sawAgent || this.agent.brain.Goals[0].goalCode == goalType.Follow || (this.agent.answeringDoor && sawAgent))
					{
						this.ProtectOwnedLight(otherAgent, relationship);
					}
				}
				else if (this.agent.justWarnedID == otherAgent.agentID)
				{
					if (this.agent.talkText != null)
					{
						if (this.agent.gangLeader)
						{
							if (this.agent.talkText.myText.text == this.gc.nameDB.GetName(this.agent.agentName + "_Mug", "Dialogue") || this.agent.talkText.myText.text == this.gc.nameDB.GetName("NA_Mug", "Dialogue"))
							{
								this.agent.Say("");
							}
						}
						else if (this.agent.copBot)
						{
							if (this.agent.talkText.myText.text == this.gc.nameDB.GetName("CopBot_Mug", "Dialogue"))
							{
								this.agent.Say("");
							}
						}
						else if (this.agent.talkText.myText.text == this.gc.nameDB.GetName(this.agent.agentName + "_AnnoyedGetOut", "Dialogue") || this.agent.talkText.myText.text == this.gc.nameDB.GetName("NA_AnnoyedGetOut", "Dialogue"))
						{
							this.agent.Say("");
						}
					}
					this.agent.justWarnedID = -1;
				}
				if (!sawAgent)
				{
					relationship.hasLOS = false;
					relationship.hasLOS360 = false;
				}
			}
		}
	}

	/// <summary>
	/// When myRel is neither Hostile nor Aligned, this asks nearby agents to run AlignmentCheck on
	/// this agent. Each must be active or a player, alive, not a ghost, share this agent's prisoner
	/// value, be within its own LOSRange scaled by this agent's hardToSeeFromDistance, and be
	/// regarded by this agent as Aligned or Loyal.
	/// </summary>
	public void PotentialAlignmentCheck(relStatus myRel)
	{
		bool needsCheck = false;
		Agent agent = this.agent;
		if (myRel != relStatus.Hostile && myRel != relStatus.Aligned)
		{
			needsCheck = true;
		}
		if (needsCheck)
		{
			List<Agent> agentList = this.gc.agentList;
			for (int i = 0; i < agentList.Count; i++)
			{
				Agent nearbyAgent = agentList[i];
				if (nearbyAgent.brain.active || nearbyAgent.isPlayer > 0)
				{
					if (agent.agentID != nearbyAgent.agentID && !nearbyAgent.objectMultAgent._dead && !nearbyAgent.ghost && agent.prisoner == nearbyAgent.prisoner && Vector2.Distance(agent.curPosition, nearbyAgent.curPosition) < nearbyAgent.LOSRange / agent.hardToSeeFromDistance)
					{
						relStatus relCode = agent.relationships.GetRelCode(nearbyAgent);
						if (relCode == relStatus.Aligned || relCode == relStatus.Loyal)
						{
							// An exception from one agent's AlignmentCheck is discarded, so the
							// loop continues with the remaining agents.
							try
							{
								nearbyAgent.relationships.AlignmentCheck(agent);
							}
							catch
							{
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets the 360 cache on this relationship and runs the full check without the LOS
	/// requirement.
	/// </summary>
	public void AlignmentCheck(Agent otherAgent)
	{
		Relationship relationship = this.RelList2[otherAgent.agentID];
		relationship.didLOS360Check = false;
		relationship.LOS360CheckResult = false;
		this.AlignmentCheck(otherAgent, relationship, false);
	}

	/// <summary>
	/// Spreads hostility through relationships. If this agent is Aligned or Loyal to otherAgent, it
	/// hates nearby agents hostile to it. If this agent is Hostile to otherAgent, it hates
	/// otherAgent's allies. Each target finally needs a 360 raycast from this agent.
	/// </summary>
	public void AlignmentCheck(Agent otherAgent, Relationship myRelationship, bool needsLOSCheck)
	{
		// otherAgent must be doing something noteworthy: fighting, fleeing, being a player,
		// mind-controlled, dead for under 8, frozen, being arrested or being bitten.
		if (otherAgent.mostRecentGoalCode == goalType.Battle || otherAgent.mostRecentGoalCode == goalType.Flee || otherAgent.isPlayer != 0 || otherAgent.oma.mindControlled || (otherAgent.objectMultAgent._dead && otherAgent.deadTime < 8f) || otherAgent.oma._frozen || otherAgent.hasGettingArrestedByAgent || otherAgent.hasGettingBitByAgent)
		{
			if (this.agent != otherAgent && (!otherAgent.objectMultAgent._dead || (otherAgent.objectMultAgent._dead && !otherAgent.bodyVanished && otherAgent.deadTime < 8f)))
			{
				relStatus relTypeCode = myRelationship.relTypeCode;
				// Submissive counts as allied only when otherAgent is a player and this agent is
				// enslaved by a player.
				if (relTypeCode == relStatus.Aligned || relTypeCode == relStatus.Loyal || (relTypeCode == relStatus.Submissive && otherAgent.isPlayer != 0 && this.agent.enslavedByPlayer))
				{
					bool canSeeOther = true;
					// With needsLOSCheck, the reverse cache is used first. If otherAgent already
					// checked and failed, canSeeOther stays false with no raycast. This agent
					// raycasts only when otherAgent has not checked, and stores the result for
					// reuse.
					if (needsLOSCheck)
					{
						canSeeOther = false;
						Relationship otherRelationship = otherAgent.relationships.RelList2[this.agent.agentID];
						if (otherRelationship.didLOS360Check && otherRelationship.LOS360CheckResult)
						{
							canSeeOther = true;
						}
						else if (!otherRelationship.didLOS360Check || otherRelationship.LOS360CheckResult)
						{
							if (this.agent.movement.HasLOSObject360(otherAgent))
							{
								canSeeOther = true;
								myRelationship.didLOS360Check = true;
								myRelationship.LOS360CheckResult = true;
							}
							else
							{
								myRelationship.didLOS360Check = true;
								myRelationship.LOS360CheckResult = false;
							}
						}
					}
					if (canSeeOther)
					{
						List<Agent> activeBrainAgentList = this.gc.activeBrainAgentList;
						List<int> activeBrainAgentListIDs = this.gc.activeBrainAgentListIDs;
						// activeBrainAgentListIDs is read by the same index as
						// activeBrainAgentList, so the two lists must stay in the same order and
						// length.
						for (int i = 0; i < activeBrainAgentList.Count; i++)
						{
							if (activeBrainAgentListIDs[i] != this.agent.agentID && Vector2.Distance(this.agent.curPosition, activeBrainAgentList[i].curPosition) <= this.agent.LOSRange / activeBrainAgentList[i].hardToSeeFromDistance)
							{
								Agent nearbyAgent = activeBrainAgentList[i];
								bool canTarget = true;
								// Burning object agents are never chosen as targets.
								if (nearbyAgent.objectAgent)
								{
									if (nearbyAgent.hasObjectAgentFire)
									{
										canTarget = false;
									}
									else if (nearbyAgent.assignedObjectReal.ora.onFire)
									{
										canTarget = false;
									}
								}
								// Hostility is never propagated between two players through this
								// path.
								if (otherAgent.isPlayer != 0 && nearbyAgent.isPlayer != 0)
								{
									canTarget = false;
								}
								if (canTarget)
								{
									Relationship nearbyRelationship = this.RelList2[nearbyAgent.agentID];
									relStatus myRelToNearby = nearbyRelationship.relTypeCode;
									// The loop skips agents already hated, this agent and
									// otherAgent itself. It also skips all of them when this agent
									// has slave owners and is a rescue target for a quest.
									if (myRelToNearby != relStatus.Hostile && this.agent != nearbyAgent && otherAgent != nearbyAgent && (this.agent.slaveOwners.Count <= 0 || this.agent.rescueForQuest == null))
									{
										relStatus nearbyRelToOther = nearbyAgent.relationships.RelList2[otherAgent.agentID].relTypeCode;
										// A non-enraged player's own hostility toward otherAgent
										// is treated as Neutral. It does not trigger allies, but
										// otherAgent's hostility toward the player still does.
										if (nearbyAgent.isPlayer != 0 && !nearbyAgent.enraged && nearbyRelToOther == relStatus.Hostile)
										{
											nearbyRelToOther = relStatus.Neutral;
										}
										relStatus otherRelToNearby = otherAgent.relationships.RelList2[nearbyAgent.agentID].relTypeCode;
										if (otherRelToNearby == relStatus.Hostile || nearbyRelToOther == relStatus.Hostile || (otherRelToNearby == relStatus.Submissive && otherAgent.enslavedByPlayer))
										{
											// This test uses the distance stored by this agent's
											// LastSaw on nearbyAgent, which may be from an earlier
											// pass.
											if (nearbyRelationship.distance <= this.agent.LOSRange / nearbyAgent.hardToSeeFromDistance && this.agent.movement.InVisionBoundsAgent(nearbyAgent))
											{
												if (!nearbyAgent.invisible || nearbyRelationship.sawBecomeHidden)
												{
													if (!nearbyAgent.ghost)
													{
														// A fight challenge at state 2 between the two
														// sides, or with nearbyAgent's employer, exempts the
														// target.
														if (otherAgent.challengedToFightAgentID != nearbyAgent.UID || otherAgent.challengedToFight != 2)
														{
															if (nearbyAgent.challengedToFightAgentID != otherAgent.UID || nearbyAgent.challengedToFight != 2)
															{
																if (this.agent.challengedToFightAgent != nearbyAgent.employer || this.agent.challengedToFight != 2)
																{
																	if (nearbyAgent.deadTime < 8f && !nearbyAgent.oma.bodyGuarded)
																	{
																		// A body-guarded player otherAgent does not turn
																		// allied players against each other. Below that, a
																		// Loyal enforcer spares aboveTheLaw or upperCrusty
																		// agents, and Submissive relations only act against
																		// players.
																		if ((myRelToNearby != relStatus.Aligned && myRelToNearby != relStatus.Loyal && myRelToNearby != relStatus.Submissive) || !otherAgent.oma.bodyGuarded || nearbyAgent.isPlayer == 0)
																		{
																			if (relTypeCode != relStatus.Loyal || (!nearbyAgent.aboveTheLaw && !nearbyAgent.upperCrusty) || !this.agent.enforcer)
																			{
																				if (myRelToNearby != relStatus.Submissive || nearbyAgent.isPlayer != 0)
																				{
																					// Enforcers defend only innocents or the mayor. The
																					// 360 raycast runs last, so only candidates that
																					// passed every cheaper filter pay for it.
																					if (!this.agent.enforcer || otherAgent.statusEffects.IsInnocent(this.agent) || otherAgent.isMayor)
																					{
																						if (this.agent.movement.HasLOSObject360(nearbyAgent))
																						{
																							this.SetRelHate(nearbyAgent, 5);
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else if (relTypeCode == relStatus.Hostile)
				{
					// Hostile branch: the same LOS caching as the allied branch, then targets are
					// otherAgent's allies.
					bool canSeeOther = true;
					if (needsLOSCheck)
					{
						canSeeOther = false;
						Relationship otherRelationship = otherAgent.relationships.RelList2[this.agent.agentID];
						if (otherRelationship.didLOS360Check && otherRelationship.LOS360CheckResult)
						{
							canSeeOther = true;
						}
						else if (!otherRelationship.didLOS360Check || otherRelationship.LOS360CheckResult)
						{
							if (this.agent.movement.HasLOSObject360(otherAgent))
							{
								canSeeOther = true;
								myRelationship.didLOS360Check = true;
								myRelationship.LOS360CheckResult = true;
							}
							else
							{
								myRelationship.didLOS360Check = true;
								myRelationship.LOS360CheckResult = false;
							}
						}
					}
					if (canSeeOther)
					{
						List<Agent> activeBrainAgentList = this.gc.activeBrainAgentList;
						List<int> activeBrainAgentListIDs = this.gc.activeBrainAgentListIDs;
						for (int j = 0; j < activeBrainAgentList.Count; j++)
						{
							if (activeBrainAgentListIDs[j] != this.agent.agentID && Vector2.Distance(this.agent.curPosition, activeBrainAgentList[j].curPosition) <= this.agent.LOSRange / activeBrainAgentList[j].hardToSeeFromDistance)
							{
								Agent nearbyAgent = activeBrainAgentList[j];
								Relationship nearbyRelationship = this.RelList2[nearbyAgent.agentID];
								relStatus myRelToNearby = nearbyRelationship.relTypeCode;
								// In this branch, the slave-owner and rescue exclusion is checked
								// on nearbyAgent rather than on this agent.
								if (myRelToNearby != relStatus.Hostile && this.agent != nearbyAgent && otherAgent != nearbyAgent && (nearbyAgent.slaveOwners.Count <= 0 || nearbyAgent.rescueForQuest == null))
								{
									if (otherAgent.isPlayer != 0 && nearbyAgent.isPlayer != 0)
									{
										continue;
									}
									Relationship nearbyToOtherRelationship = nearbyAgent.relationships.RelList2[otherAgent.agentID];
									relStatus nearbyRelToOther = nearbyToOtherRelationship.relTypeCode;
									if (nearbyAgent.isPlayer != 0 && !nearbyAgent.enraged && nearbyRelToOther == relStatus.Hostile)
									{
										nearbyRelToOther = relStatus.Neutral;
									}
									Relationship otherToNearbyRelationship = otherAgent.relationships.RelList2[nearbyAgent.agentID];
									relStatus otherRelToNearby = otherToNearbyRelationship.relTypeCode;
									// nearbyAgent counts as otherAgent's ally in three cases. It
									// can be allied through otherAgent's Aligned or Loyal
									// relation, with nearbyAgent not Submissive back, and with an
									// employer link either way, both being non-players, or mind
									// control. For Aligned, that relation must also not be a
									// random-people alignment. The third case is nearbyAgent's own
									// non-random Aligned relation to otherAgent.
									if ((otherRelToNearby == relStatus.Aligned && nearbyRelToOther != relStatus.Submissive && !otherToNearbyRelationship.randomPeopleAligned && (nearbyAgent.employer == otherAgent || otherAgent.employer == nearbyAgent || (otherAgent.isPlayer == 0 && nearbyAgent.isPlayer == 0) || otherAgent.mindControlAgent == nearbyAgent)) || (nearbyRelToOther == relStatus.Aligned && !nearbyToOtherRelationship.randomPeopleAligned) || (otherRelToNearby == relStatus.Loyal && nearbyRelToOther != relStatus.Submissive && (nearbyAgent.employer == otherAgent || otherAgent.employer == nearbyAgent || (otherAgent.isPlayer == 0 && nearbyAgent.isPlayer == 0) || otherAgent.mindControlAgent == nearbyAgent)))
									{
										if (nearbyRelationship.distance <= this.agent.LOSRange / nearbyAgent.hardToSeeFromDistance && this.agent.movement.InVisionBoundsAgent(nearbyAgent))
										{
											if (!nearbyAgent.invisible || nearbyRelationship.sawBecomeHidden)
											{
												if (!nearbyAgent.ghost)
												{
													if (otherAgent.challengedToFightAgentID != nearbyAgent.UID || otherAgent.challengedToFight != 2)
													{
														if (nearbyAgent.challengedToFightAgentID != otherAgent.UID || nearbyAgent.challengedToFight != 2)
														{
															if (this.agent.challengedToFightAgent != nearbyAgent.employer || this.agent.challengedToFight != 2)
															{
																// Quest givers and rescue targets never turn on
																// players here.
																if ((this.agent.rescueForQuest == null && this.agent.questGiverQuest == null) || nearbyAgent.isPlayer == 0)
																{
																	if ((myRelToNearby != relStatus.Aligned && myRelToNearby != relStatus.Loyal && myRelToNearby != relStatus.Submissive) || !otherAgent.oma.bodyGuarded || nearbyAgent.isPlayer == 0)
																	{
																		if (nearbyAgent.deadTime < 8f && this.agent.movement.HasLOSObject360(nearbyAgent))
																		{
																			this.SetRelHate(nearbyAgent, 5);
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Raises an alarm for a fresh murder. The body must not be vanished, knocked out asleep or
	/// flagged with a secret killer. The witness must be Aligned to the victim, must not have
	/// searched it yet and must not be the killer, and the body must be within 7.4.
	/// </summary>
	public void DeadBodyCheck(Agent otherAgent, Relationship myRelationship)
	{
		if (this.agent != otherAgent && otherAgent.objectMultAgent._dead && !otherAgent.bodyVanished && !otherAgent.sleepKnockedOut && !otherAgent.hasSecretKiller)
		{
			// Callers may pass null; the relationship is then looked up and its 360 cache reset.
			if (myRelationship == null)
			{
				myRelationship = this.RelList2[otherAgent.agentID];
				myRelationship.didLOS360Check = false;
				myRelationship.LOS360CheckResult = false;
			}
			// Kills from a fight challenge at state 2 between killer and victim raise no alarm.
			if (myRelationship.relTypeCode == relStatus.Aligned && !myRelationship.didDeadBodySearch && otherAgent.killedByAgent != null && this.agent != otherAgent.killedByAgent && (otherAgent.challengedToFightAgentID != otherAgent.killedByAgent.UID || otherAgent.challengedToFight != 2) && (otherAgent.killedByAgent.challengedToFightAgentID != otherAgent.UID || otherAgent.killedByAgent.challengedToFight != 2))
			{
				Relationship relationship = null;
				relationship = this.RelList2[otherAgent.killedByAgent.agentID];
				if (relationship != null && relationship.relTypeCode != relStatus.Aligned && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) < 7.4f)
				{
					myRelationship.didDeadBodySearch = true;
					// A noise of radius 3 at the body, attributed to the killer, with this agent
					// as its source.
					this.gc.spawnerMain.SpawnNoise(otherAgent.curPosition, 3f, null, null, otherAgent.killedByAgent, false, this.agent);
					List<Agent> activeBrainAgentList = this.gc.activeBrainAgentList;
					// Other active agents within 7.4 of the witness get their own noise if they
					// are Aligned to both the witness and the victim and have not searched the
					// body. A missing relationship is logged instead of used.
					for (int i = 0; i < activeBrainAgentList.Count; i++)
					{
						Agent agent = activeBrainAgentList[i];
						if (agent != this.agent && agent != otherAgent)
						{
							if (Vector2.Distance(agent.curPosition, this.agent.curPosition) < 7.4f)
							{
								Relationship witnessRelationship = agent.relationships.RelList2[this.agent.agentID];
								Relationship victimRelationship = agent.relationships.RelList2[otherAgent.agentID];
								if (witnessRelationship == null || victimRelationship == null)
								{
									Debug.LogError(string.Concat(new object[]
									{
										agent,
										" - ",
										witnessRelationship,
										"(",
										this.agent,
										") - ",
										victimRelationship,
										"(",
										otherAgent,
										")"
									}));
								}
								else if (witnessRelationship.relTypeCode == relStatus.Aligned && victimRelationship.relTypeCode == relStatus.Aligned && !victimRelationship.didDeadBodySearch)
								{
									this.gc.spawnerMain.SpawnNoise(otherAgent.curPosition, 3f, null, null, otherAgent.killedByAgent, false, agent);
								}
							}
						}
					}
					// Bodies dead under 8 are passed to OwnCheck with the killer; older ones are
					// passed with gc.dummyAgent instead.
					if (otherAgent.deadTime < 8f)
					{
						this.gc.OwnCheck(otherAgent.killedByAgent, otherAgent.gameObject, "Agent", 0);
					}
					else
					{
						this.gc.OwnCheck(this.gc.dummyAgent, otherAgent.gameObject, "Agent", 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns hurtAgent's allies against this agent. Each active agent Aligned to hurtAgent, and not
	/// Aligned or Submissive to this agent, becomes Hateful at hate 5 toward this agent if it
	/// qualifies on sight, and so does hurtAgent. Returns true if any did.
	/// </summary>
	public bool HurtFriendCheck(Agent hurtAgent, bool moreSpecific = false)
	{
		bool turnedHostile = false;
		// A ghost or invisible agent triggers nothing, and neither does a fight challenge at state
		// 2 between the two in either direction.
		if (!this.agent.ghost && !this.agent.invisible)
		{
			if (this.agent.challengedToFightAgentID != hurtAgent.UID || this.agent.challengedToFight != 2)
			{
				if (hurtAgent.challengedToFightAgentID != this.agent.UID || hurtAgent.challengedToFight != 2)
				{
					List<Agent> activeBrainAgentList = this.gc.activeBrainAgentList;
					for (int i = 0; i < activeBrainAgentList.Count; i++)
					{
						Agent agent = activeBrainAgentList[i];
						if (agent != this.agent && agent != hurtAgent && agent.relationships.GetRelCode(hurtAgent) == relStatus.Aligned)
						{
							Relationship relationship = agent.relationships.GetRelationship(this.agent);
							// moreSpecific makes each witness run fresh 360 raycasts toward either
							// hurtAgent or this agent, within range. Otherwise it relies on hasLOS
							// left by the witness's last LastSaw pass.
							if (moreSpecific)
							{
								if (relationship.relTypeCode != relStatus.Aligned && relationship.relTypeCode != relStatus.Submissive && ((agent.movement.HasLOSAgent360(hurtAgent) && Vector2.Distance(agent.curPosition, hurtAgent.curPosition) <= agent.LOSRange / hurtAgent.hardToSeeFromDistance) || (agent.movement.HasLOSAgent360(this.agent) && Vector2.Distance(agent.curPosition, this.agent.curPosition) <= agent.LOSRange / this.agent.hardToSeeFromDistance)))
								{
									// Logs only when this agent is a player.
									if (this.agent.isPlayer != 0)
									{
										Debug.Log(string.Concat(new object[]
										{
											"HurtFriendCheck1_1: ",
											agent,
											" - ",
											hurtAgent,
											" - ",
											this.agent
										}));
									}
									agent.relationships.SetRel(this.agent, "Hateful");
									agent.relationships.SetRelHate(this.agent, 5);
									// hurtAgent is set Hateful toward this agent again for every
									// witness that qualifies.
									hurtAgent.relationships.SetRel(this.agent, "Hateful");
									hurtAgent.relationships.SetRelHate(this.agent, 5);
									turnedHostile = true;
								}
							}
							else if (relationship.relTypeCode != relStatus.Aligned && relationship.relTypeCode != relStatus.Submissive && relationship.hasLOS)
							{
								if (this.agent.isPlayer != 0)
								{
									Debug.Log(string.Concat(new object[]
									{
										"HurtFriendCheck1_2: ",
										agent,
										" - ",
										hurtAgent,
										" - ",
										this.agent
									}));
								}
								agent.relationships.SetRel(this.agent, "Hateful");
								agent.relationships.SetRelHate(this.agent, 5);
								hurtAgent.relationships.SetRel(this.agent, "Hateful");
								hurtAgent.relationships.SetRelHate(this.agent, 5);
								turnedHostile = true;
							}
						}
					}
				}
			}
		}
		return turnedHostile;
	}
}
