/*
 * Carries one agent's relationships, stats and looks over into this agent, and can later rebuild
 * the relationships from a saved backup. CopyRelationships first saves this agent's RelList into a
 * backup agent, then rebuilds RelList from otherAgent's list. Entries toward players and employed
 * agents are then taken back from that saved copy, and other agents' views of otherAgent are
 * copied onto their views of this agent. RestoreBackupRelationships reads the same backup slot
 * back, so the two calls share the choice of slot: player number in single player, playerColor in
 * multiplayer. The stat, look and inventory copies and SetRel act only on the fields they name.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Relationships : MonoBehaviour
{
	/// <summary>
	/// Runs in three phases: save this agent's list into its backup slot, rebuild RelList from
	/// otherAgent's list, then rewrite every other agent's relationship toward this one. For NPCs
	/// the backup is a, otherAgent's myBackupAgent; for players it is gc.backupAgent1 to 4.
	/// </summary>
	public void CopyRelationships(Agent otherAgent)
	{
		Agent a = null;
		if (otherAgent != null)
		{
			a = otherAgent.myBackupAgent;
		}
		try
		{
			// Only players save in this phase, so for an NPC the backup list is left as it was.
			if (agent.isPlayer > 0)
			{
				// The slot is picked by isPlayer in single player and by playerColor in
				// multiplayer. For example, isPlayer 2 in single player writes into
				// gc.backupAgent2.
				if (!gc.multiplayerMode)
				{
					if (agent.isPlayer == 0)
					{
						a.relationships.RelList.Clear();  // clear the RelList of the other agent

						foreach (Relationship i in RelList)
						{
							Relationship o = i.CopyRelationship();  // copy the relationship
							a.relationships.RelList.Add(o);  // add it to the RelList of the other agent
							// RelList2 is not cleared above, so writing by agentID replaces only
							// the entries for IDs still in RelList and leaves any others as they
							// were.
							a.relationships.RelList2[i.agent.agentID] = o;
						}
					}
					else if (agent.isPlayer == 1)
					{
						// Each copy is a fresh object from CopyRelationship, so the RelList and
						// RelList2 of this agent and of the backup share no Relationship
						// instances.
						gc.backupAgent1.relationships.RelList.Clear();

						foreach (Relationship j in RelList)
						{
							Relationship p = j.CopyRelationship();
							gc.backupAgent1.relationships.RelList.Add(p);
							gc.backupAgent1.relationships.RelList2[j.agent.agentID] = p;
						}
					}
					else if (agent.isPlayer == 2)
					{
						gc.backupAgent2.relationships.RelList.Clear();

						foreach (Relationship k in RelList)
						{
							Relationship q = k.CopyRelationship();
							gc.backupAgent2.relationships.RelList.Add(q);
							gc.backupAgent2.relationships.RelList2[k.agent.agentID] = q;
						}
					}
					else if (agent.isPlayer == 3)
					{
						gc.backupAgent3.relationships.RelList.Clear();

						foreach (Relationship l in RelList)
						{
							Relationship r = l.CopyRelationship();
							gc.backupAgent3.relationships.RelList.Add(r);
							gc.backupAgent3.relationships.RelList2[l.agent.agentID] = r;
						}
					}
					else if (agent.isPlayer == 4)
					{
						gc.backupAgent4.relationships.RelList.Clear();

						foreach (Relationship m in RelList)
						{
							Relationship savedRel = m.CopyRelationship();
							gc.backupAgent4.relationships.RelList.Add(savedRel);
							gc.backupAgent4.relationships.RelList2[m.agent.agentID] = savedRel;
						}
					}
				}
				else
				{
					if (agent.isPlayer == 0)
					{
						a.relationships.RelList.Clear();

						foreach (Relationship m in RelList)
						{
							Relationship savedRel = m.CopyRelationship();
							a.relationships.RelList.Add(savedRel);
							a.relationships.RelList2[m.agent.agentID] = savedRel;
						}
					}
					else if (agent.playerColor == 1)
					{
						gc.backupAgent1.relationships.RelList.Clear();

						foreach (Relationship j in RelList)
						{
							Relationship p = j.CopyRelationship();
							gc.backupAgent1.relationships.RelList.Add(p);
							gc.backupAgent1.relationships.RelList2[j.agent.agentID] = p;
						}
					}
					else if (agent.playerColor == 2)
					{
						gc.backupAgent2.relationships.RelList.Clear();

						foreach (Relationship k in RelList)
						{
							Relationship q = k.CopyRelationship();
							gc.backupAgent2.relationships.RelList.Add(q);
							gc.backupAgent2.relationships.RelList2[k.agent.agentID] = q;
						}
					}
					else if (agent.playerColor == 3)
					{
						gc.backupAgent3.relationships.RelList.Clear();

						foreach (Relationship l in RelList)
						{
							Relationship r = l.CopyRelationship();
							gc.backupAgent3.relationships.RelList.Add(r);
							gc.backupAgent3.relationships.RelList2[l.agent.agentID] = r;
						}
					}
					else if (agent.playerColor == 4)
					{
						gc.backupAgent4.relationships.RelList.Clear();

						foreach (Relationship m in RelList)
						{
							Relationship savedRel = m.CopyRelationship();
							gc.backupAgent4.relationships.RelList.Add(savedRel);
							gc.backupAgent4.relationships.RelList2[m.agent.agentID] = savedRel;
						}
					}
				}
			}
		}
		catch
		{
		}

		// RelList is emptied before rebuilding, but RelList2 is only overwritten per agentID as
		// entries are added below.
		RelList.Clear();
		bool selfIsBackup = false;
		// An agent counts as a backup only by its GameObject name containing "Backup". This
		// decides which agent the rebuilt entries name as their owner.
		if (agent.name.Contains("Backup"))
		{
			selfIsBackup = true;
		}

		// The loop reads otherAgent.relationships directly, so otherAgent must be non-null from
		// here on, even though a was guarded above.
		foreach (Relationship sourceRel in otherAgent.relationships.RelList)
		{
			try
			{
				if (selfIsBackup)
				{
					// thisAgent is written on otherAgent's own Relationship before copying, so
					// both the source and the copy end up pointing at the chosen owner.
					sourceRel.thisAgent = otherAgent;
				}
				else
				{
					sourceRel.thisAgent = agent;
				}
				Relationship relationship = sourceRel.CopyRelationship();
				RelList.Add(relationship);
				RelList2[sourceRel.agent.agentID] = relationship;
				// A player keeps its own saved standing toward the other players and toward anyone
				// with an employer, instead of taking the body's standing. For example, if player
				// 1 takes a body, its entry for player 2 comes from gc.backupAgent1 and not from
				// the body. The agent's own entry is excluded.
				if (agent.isPlayer > 0 && agent != sourceRel.agent && (sourceRel.agent.isPlayer != 0 || sourceRel.agent.employer != null))
				{
					// Each replacement is added at the end, so for these entries the order of
					// RelList differs from otherAgent's list.
					RelList.Remove(relationship);
					if (!gc.multiplayerMode)
					{
						if (agent.isPlayer == 0)
						{
							// If this lookup or copy throws, the catch below skips the rest of
							// this entry, and the copy taken from otherAgent is left only in RelList2.
							relationship = a.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
							RelList.Add(relationship);
							RelList2[sourceRel.agent.agentID] = relationship;
						}
						else if (agent.isPlayer == 1)
						{
							relationship = gc.backupAgent1.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
							RelList.Add(relationship);
							RelList2[sourceRel.agent.agentID] = relationship;
						}
						else if (agent.isPlayer == 2)
						{
							relationship = gc.backupAgent2.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
							RelList.Add(relationship);
							RelList2[sourceRel.agent.agentID] = relationship;
						}
						else if (agent.isPlayer == 3)
						{
							relationship = gc.backupAgent3.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
							RelList.Add(relationship);
							RelList2[sourceRel.agent.agentID] = relationship;
						}
						else if (agent.isPlayer == 4)
						{
							relationship = gc.backupAgent4.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
							RelList.Add(relationship);
							RelList2[sourceRel.agent.agentID] = relationship;
						}
					}
					else if (agent.isPlayer == 0)
					{
						relationship = a.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
						RelList.Add(relationship);
						RelList2[sourceRel.agent.agentID] = relationship;
					}
					else if (agent.playerColor == 1)
					{
						relationship = gc.backupAgent1.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
						RelList.Add(relationship);
						RelList2[sourceRel.agent.agentID] = relationship;
					}
					else if (agent.playerColor == 2)
					{
						relationship = gc.backupAgent2.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
						RelList.Add(relationship);
						RelList2[sourceRel.agent.agentID] = relationship;
					}
					else if (agent.playerColor == 3)
					{
						relationship = gc.backupAgent3.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
						RelList.Add(relationship);
						RelList2[sourceRel.agent.agentID] = relationship;
					}
					else if (agent.playerColor == 4)
					{
						relationship = gc.backupAgent4.relationships.GetRelationship(sourceRel.agent).CopyRelationship();
						RelList.Add(relationship);
						RelList2[sourceRel.agent.agentID] = relationship;
					}
				}
			}
			catch
			{
			}
		}

		// Walks every agent, backups included, so each one's view of this agent can be brought in
		// line with its view of otherAgent. Each observer has its own try, so one failure is
		// logged and the rest still run.
		foreach (Agent observer in gc.agentListWithBackups)
		{
			try
			{
				// rewriteView decides whether observer's view is rewritten below. For a player, its
				// followers and other players are skipped so they keep their own view. For an NPC,
				// only unemployed non-players are rewritten.
				bool rewriteView = true;
				if (agent.isPlayer > 0)
				{
					if (observer.employer == agent || observer.isPlayer > 0)
					{
						rewriteView = false;
					}
					else
					{
						rewriteView = true;
					}
				}
				else if (observer.isPlayer == 0 && !observer.hasEmployer)
				{
					rewriteView = true;
				}
				else
				{
					rewriteView = false;
					// This is the case of an NPC taking a body while a player or an employed agent
					// is near. If observer is closer than LOSRange divided by hardToSeeFromDistance
					// and has 360-degree line of sight, both sides turn Hateful and gain 5 hate,
					// unless either has the NoPossessHate trait. For example, LOSRange 12 and
					// hardToSeeFromDistance 2 means closer than 6 units. If observer is not in sight,
					// both sides are reset to Neutral with hate 0. Backups, a, agents that
					// finished the level and those with superSpecialAbility are left alone.
					if (agent != gc.backupAgent1 && agent != gc.backupAgent2 && agent != gc.backupAgent3 && agent != gc.backupAgent4 && agent != a && !observer.finishedLevel && !observer.finishedLevelImmediate && !observer.oma.superSpecialAbility)
					{
						bool inSight = false;
						if (Vector2.Distance(agent.tr.position, observer.tr.position) < agent.LOSRange / observer.hardToSeeFromDistance && agent.movement.HasLOSPosition360(observer.tr.position))
						{
							inSight = true;
							if (!observer.statusEffects.hasTrait("NoPossessHate") && !otherAgent.statusEffects.hasTrait("NoPossessHate"))
							{
								// These calls go through SetRel's two-argument form, which passes
								// cameFromServer false. They therefore change nothing unless this
								// game is the server player.
								agent.relationships.SetRel(observer, "Hateful");
								agent.relationships.AddRelHate(observer, 5);
								observer.relationships.SetRel(agent, "Hateful");
								observer.relationships.AddRelHate(agent, 5);
							}
							else
							{
								agent.relationships.SetRel(observer, "Neutral");
								agent.relationships.SetRelHate(observer, 0);
								observer.relationships.SetRel(agent, "Neutral");
								observer.relationships.SetRelHate(agent, 0);
							}
						}
						if (!inSight)
						{
							agent.relationships.SetRel(observer, "Neutral");
							agent.relationships.SetRelHate(observer, 0);
							observer.relationships.SetRel(agent, "Neutral");
							observer.relationships.SetRelHate(agent, 0);
						}
					}
				}
				// Agents taking part in the swap, the backup slots and agents with rescueForQuest
				// set keep their own relationship toward this agent.
				if (observer != agent && observer != otherAgent && rewriteView && observer != gc.backupAgent1 && observer != gc.backupAgent2 && observer != gc.backupAgent3 && observer != gc.backupAgent4 && observer != a && observer.rescueForQuest == null)
				{
					// If either lookup or the copy below throws, the catch logs Error 3 with the
					// observer and goes on to the next agent.
					Relationship observerRelToAgent = observer.relationships.GetRelationship(agent);
					Relationship observerRelToOtherAgent = observer.relationships.GetRelationship(otherAgent);
					// objectMult is given the new relType before any local field changes.
					observer.objectMult.SetRel(agent, observerRelToOtherAgent.relType);
					observerRelToAgent.relType = observerRelToOtherAgent.relType;
					observerRelToAgent.relTypeCode = observerRelToOtherAgent.relTypeCode;
					// The hate, aligned and loyal lists must match relTypeCode: the agent is in
					// hateList only when Hostile, in alignedList only when Aligned, and in
					// loyalList only when Loyal. The Contains checks stop duplicates from being
					// added.
					if (observerRelToAgent.relTypeCode == relStatus.Hostile)
					{
						if (!observer.relationships.hateList.Contains(agent))
						{
							observer.relationships.hateList.Add(agent);
						}
					}
					else if (observer.relationships.hateList.Contains(agent))
					{
						observer.relationships.hateList.Remove(agent);
					}
					if (observerRelToAgent.relTypeCode == relStatus.Aligned)
					{
						if (!observer.relationships.alignedList.Contains(agent))
						{
							observer.relationships.alignedList.Add(agent);
							// alignedLoyalList gains an entry only together with alignedList or
							// loyalList and loses it together with them, so the guard on
							// alignedList or loyalList also guards it.
							observer.relationships.alignedLoyalList.Add(agent);
						}
					}
					else if (observer.relationships.alignedList.Contains(agent))
					{
						observer.relationships.alignedList.Remove(agent);
						observer.relationships.alignedLoyalList.Remove(agent);
					}
					if (observerRelToAgent.relTypeCode == relStatus.Loyal)
					{
						if (!observer.relationships.loyalList.Contains(agent))
						{
							observer.relationships.loyalList.Add(agent);
							observer.relationships.alignedLoyalList.Add(agent);
						}
					}
					else if (observer.relationships.loyalList.Contains(agent))
					{
						observer.relationships.loyalList.Remove(agent);
						observer.relationships.alignedLoyalList.Remove(agent);
					}
					// The observer's existing Relationship toward this agent is updated field by
					// field rather than replaced. Anything already holding that object therefore
					// sees the copied values.
					observerRelToAgent.initialRelType = observerRelToOtherAgent.initialRelType;
					observerRelToAgent.initialRelTypeCode = observerRelToOtherAgent.initialRelTypeCode;
					observerRelToAgent.relBeforeRage = observerRelToOtherAgent.relBeforeRage;
					observerRelToAgent.relBeforeRageCode = observerRelToOtherAgent.relBeforeRageCode;
					observerRelToAgent.relHate = observerRelToOtherAgent.relHate;
					observerRelToAgent.relHateBeforeRage = observerRelToOtherAgent.relHateBeforeRage;
					observerRelToAgent.relBeforeRageOtherAgent = observerRelToOtherAgent.relBeforeRageOtherAgent;
					observerRelToAgent.relBeforeRageOtherAgentCode = observerRelToOtherAgent.relBeforeRageOtherAgentCode;
					observerRelToAgent.relStrikes = observerRelToOtherAgent.relStrikes;
					observerRelToAgent.lastSawPosition = observerRelToOtherAgent.lastSawPosition;
					observerRelToAgent.lastSawAngle = observerRelToOtherAgent.lastSawAngle;
					observerRelToAgent.annoyedCountdown = observerRelToOtherAgent.annoyedCountdown;
					observerRelToAgent.distance = observerRelToOtherAgent.distance;
					observerRelToAgent.hasLOS = observerRelToOtherAgent.hasLOS;
					observerRelToAgent.hasLOS360 = observerRelToOtherAgent.hasLOS360;
					observerRelToAgent.checkedLOS = observerRelToOtherAgent.checkedLOS;
					observerRelToAgent.checkedLOS360 = observerRelToOtherAgent.checkedLOS360;
					observerRelToAgent.didLOS360Check = observerRelToOtherAgent.didLOS360Check;
					observerRelToAgent.LOS360CheckResult = observerRelToOtherAgent.LOS360CheckResult;
					observerRelToAgent.didDeadBodySearch = observerRelToOtherAgent.didDeadBodySearch;
					observerRelToAgent.sawProjectileWeapon = observerRelToOtherAgent.sawProjectileWeapon;
					observerRelToAgent.saidStrike1 = observerRelToOtherAgent.saidStrike1;
					observerRelToAgent.saidStrike2 = observerRelToOtherAgent.saidStrike2;
					observerRelToAgent.didAnger = observerRelToOtherAgent.didAnger;
					observerRelToAgent.didHostile = observerRelToOtherAgent.didHostile;
					observerRelToAgent.sawUnderBox = observerRelToOtherAgent.sawUnderBox;
					observerRelToAgent.sawBecomeHidden = observerRelToOtherAgent.sawBecomeHidden;
					observerRelToAgent.secretHate = observerRelToOtherAgent.secretHate;
					observerRelToAgent.mechHate = observerRelToOtherAgent.mechHate;
					observerRelToAgent.didCologne = observerRelToOtherAgent.didCologne;
					observerRelToAgent.hitNumberOfTimes = observerRelToOtherAgent.hitNumberOfTimes;
					observerRelToAgent.hitNumberOfTimesInCombat = observerRelToOtherAgent.hitNumberOfTimesInCombat;
					observerRelToAgent.waterHitNumberOfTimes = observerRelToOtherAgent.waterHitNumberOfTimes;
					observerRelToAgent.damageDone = observerRelToOtherAgent.damageDone;
					observerRelToAgent.canBeSetBack = observerRelToOtherAgent.canBeSetBack;
					observerRelToAgent.toldJoke = observerRelToOtherAgent.toldJoke;
					observerRelToAgent.randomPeopleAligned = observerRelToOtherAgent.randomPeopleAligned;
					observerRelToAgent.lastSawTimer = observerRelToOtherAgent.lastSawTimer;
					observerRelToAgent.brainCyclesSinceLastHomeCheck = observerRelToOtherAgent.brainCyclesSinceLastHomeCheck;
					observerRelToAgent.lastHomeCheckDistance = observerRelToOtherAgent.lastHomeCheckDistance;
				}
			}
			catch
			{
				Debug.LogError("CopyRelationships Error 3: " + observer);
			}
		}
	}

	/// <summary>
	/// Reverses the relationship part of CopyRelationships. It rebuilds RelList from the backup
	/// slot chosen the same way the save chose it, then makes each eligible NPC view this agent as
	/// it views that backup.
	/// </summary>
	public void RestoreBackupRelationships(Agent otherAgent)
	{
		Agent a = null;
		if (otherAgent != null)
		{
			a = otherAgent.myBackupAgent;
		}
		// The clear happens before the try, so if the backup is missing and an exception is
		// swallowed, RelList is left empty or partly filled.
		RelList.Clear();
		try
		{
			if (!gc.multiplayerMode)
			{
				// For an NPC the source is a, so a null otherAgent or myBackupAgent throws here
				// and the catch leaves RelList empty.
				if (agent.isPlayer == 0)
				{
					foreach (Relationship i in a.relationships.RelList)
					{
						Relationship o = i.CopyRelationship();  // copy the relationship
						RelList.Add(o);
						RelList2[i.agent.agentID] = o;
					}
				}
				else if (agent.isPlayer == 1)
				{
					foreach (Relationship j in gc.backupAgent1.relationships.RelList)
					{
						Relationship p = j.CopyRelationship();
						RelList.Add(p);
						RelList2[j.agent.agentID] = p;
					}
				}
				else if (agent.isPlayer == 2)
				{
					foreach (Relationship k in gc.backupAgent2.relationships.RelList)
					{
						Relationship q = k.CopyRelationship();
						RelList.Add(q);
						RelList2[k.agent.agentID] = q;
					}
				}
				else if (agent.isPlayer == 3)
				{
					foreach (Relationship l in gc.backupAgent3.relationships.RelList)
					{
						Relationship r = l.CopyRelationship();
						RelList.Add(r);
						RelList2[l.agent.agentID] = r;
					}
				}
				else if (agent.isPlayer == 4)
				{
					foreach (Relationship m in gc.backupAgent4.relationships.RelList)
					{
						Relationship s = m.CopyRelationship();
						RelList.Add(s);
						RelList2[m.agent.agentID] = s;
					}
				}
			}
			else
			{
				if (agent.isPlayer == 0)
				{
					// In multiplayer an NPC is still recognised by isPlayer 0, while players are
					// told apart by playerColor.
					foreach (Relationship m in a.relationships.RelList)
					{
						Relationship s = m.CopyRelationship();
						RelList.Add(s);
						RelList2[m.agent.agentID] = s;
					}
				}
				else if (agent.playerColor == 1)
				{
					foreach (Relationship j in gc.backupAgent1.relationships.RelList)
					{
						Relationship p = j.CopyRelationship();
						RelList.Add(p);
						RelList2[j.agent.agentID] = p;
					}
				}
				else if (agent.playerColor == 2)
				{
					foreach (Relationship k in gc.backupAgent2.relationships.RelList)
					{
						Relationship q = k.CopyRelationship();
						RelList.Add(q);
						RelList2[k.agent.agentID] = q;
					}
				}
				else if (agent.playerColor == 3)
				{
					foreach (Relationship l in gc.backupAgent3.relationships.RelList)
					{
						Relationship r = l.CopyRelationship();
						RelList.Add(r);
						RelList2[l.agent.agentID] = r;
					}
				}
				else if (agent.playerColor == 4)
				{
					foreach (Relationship m in gc.backupAgent4.relationships.RelList)
					{
						Relationship s = m.CopyRelationship();
						RelList.Add(s);
						RelList2[m.agent.agentID] = s;
					}
				}
			}
		}
		catch
		{
		}

		// Errors for one agent are swallowed without logging, and the loop moves on to the next
		// agent.
		foreach (Agent item in gc.agentListWithBackups)
		{
			try
			{
				// Only non-player agents not employed by this agent are rewritten. Unlike
				// CopyRelationships, there is no rewriteView rule and no hostility check here.
				if (item != agent && item != otherAgent && item != gc.backupAgent1 && item != gc.backupAgent2 && item != gc.backupAgent3 && item != gc.backupAgent4 && item != a && item.employer != agent && item.isPlayer == 0 && item.rescueForQuest == null)
				{
					Relationship relationship = item.relationships.GetRelationship(agent);
					Relationship relationship2;
					if (!gc.multiplayerMode)
					{
						if (agent.isPlayer == 0)
						{
							relationship2 = item.relationships.GetRelationship(a);
						}
						else if (agent.isPlayer == 1)
						{
							relationship2 = item.relationships.GetRelationship(gc.backupAgent1);
						}
						else if (agent.isPlayer == 2)
						{
							relationship2 = item.relationships.GetRelationship(gc.backupAgent2);
						}
						else if (agent.isPlayer == 3)
						{
							relationship2 = item.relationships.GetRelationship(gc.backupAgent3);
						}
						else
						{
							relationship2 = item.relationships.GetRelationship(gc.backupAgent4);
						}
					}
					else if (agent.playerColor == 0)
					{
						relationship2 = item.relationships.GetRelationship(a);
					}
					else if (agent.playerColor == 1)
					{
						relationship2 = item.relationships.GetRelationship(gc.backupAgent1);
					}
					else if (agent.playerColor == 2)
					{
						relationship2 = item.relationships.GetRelationship(gc.backupAgent2);
					}
					else if (agent.playerColor == 3)
					{
						relationship2 = item.relationships.GetRelationship(gc.backupAgent3);
					}
					else
					{
						relationship2 = item.relationships.GetRelationship(gc.backupAgent4);
					}
					// From here on the steps match the observer update in CopyRelationships, with
					// the backup's relationship as the source, including keeping the hate, aligned
					// and loyal lists in step with relTypeCode.
					item.objectMult.SetRel(agent, relationship2.relType);
					relationship.relType = relationship2.relType;
					relationship.relTypeCode = relationship2.relTypeCode;
					if (relationship.relTypeCode == relStatus.Hostile)
					{
						if (!item.relationships.hateList.Contains(agent))
						{
							item.relationships.hateList.Add(agent);
						}
					}
					else if (item.relationships.hateList.Contains(agent))
					{
						item.relationships.hateList.Remove(agent);
					}
					if (relationship.relTypeCode == relStatus.Aligned)
					{
						if (!item.relationships.alignedList.Contains(agent))
						{
							item.relationships.alignedList.Add(agent);
							item.relationships.alignedLoyalList.Add(agent);
						}
					}
					else if (item.relationships.alignedList.Contains(agent))
					{
						item.relationships.alignedList.Remove(agent);
						item.relationships.alignedLoyalList.Remove(agent);
					}
					if (relationship.relTypeCode == relStatus.Loyal)
					{
						if (!item.relationships.loyalList.Contains(agent))
						{
							item.relationships.loyalList.Add(agent);
							item.relationships.alignedLoyalList.Add(agent);
						}
					}
					else if (item.relationships.loyalList.Contains(agent))
					{
						item.relationships.loyalList.Remove(agent);
						item.relationships.alignedLoyalList.Remove(agent);
					}
					// The fields copied here are the same as in CopyRelationships. A field added
					// to Relationship has to be added to both lists to carry over.
					relationship.initialRelType = relationship2.initialRelType;
					relationship.initialRelTypeCode = relationship2.initialRelTypeCode;
					relationship.relBeforeRage = relationship2.relBeforeRage;
					relationship.relBeforeRageCode = relationship2.relBeforeRageCode;
					relationship.relHate = relationship2.relHate;
					relationship.relHateBeforeRage = relationship2.relHateBeforeRage;
					relationship.relBeforeRageOtherAgent = relationship2.relBeforeRageOtherAgent;
					relationship.relBeforeRageOtherAgentCode = relationship2.relBeforeRageOtherAgentCode;
					relationship.relStrikes = relationship2.relStrikes;
					relationship.lastSawPosition = relationship2.lastSawPosition;
					relationship.lastSawAngle = relationship2.lastSawAngle;
					relationship.annoyedCountdown = relationship2.annoyedCountdown;
					relationship.distance = relationship2.distance;
					relationship.hasLOS = relationship2.hasLOS;
					relationship.hasLOS360 = relationship2.hasLOS360;
					relationship.checkedLOS = relationship2.checkedLOS;
					relationship.checkedLOS360 = relationship2.checkedLOS360;
					relationship.didLOS360Check = relationship2.didLOS360Check;
					relationship.LOS360CheckResult = relationship2.LOS360CheckResult;
					relationship.didDeadBodySearch = relationship2.didDeadBodySearch;
					relationship.sawProjectileWeapon = relationship2.sawProjectileWeapon;
					relationship.saidStrike1 = relationship2.saidStrike1;
					relationship.saidStrike2 = relationship2.saidStrike2;
					relationship.didAnger = relationship2.didAnger;
					relationship.didHostile = relationship2.didHostile;
					relationship.sawUnderBox = relationship2.sawUnderBox;
					relationship.sawBecomeHidden = relationship2.sawBecomeHidden;
					relationship.secretHate = relationship2.secretHate;
					relationship.mechHate = relationship2.mechHate;
					relationship.didCologne = relationship2.didCologne;
					relationship.hitNumberOfTimes = relationship2.hitNumberOfTimes;
					relationship.hitNumberOfTimesInCombat = relationship2.hitNumberOfTimesInCombat;
					relationship.waterHitNumberOfTimes = relationship2.waterHitNumberOfTimes;
					relationship.damageDone = relationship2.damageDone;
					relationship.canBeSetBack = relationship2.canBeSetBack;
					relationship.toldJoke = relationship2.toldJoke;
					relationship.randomPeopleAligned = relationship2.randomPeopleAligned;
					relationship.lastSawTimer = relationship2.lastSawTimer;
					relationship.brainCyclesSinceLastHomeCheck = relationship2.brainCyclesSinceLastHomeCheck;
					relationship.lastHomeCheckDistance = relationship2.lastHomeCheckDistance;
				}
			}
			catch
			{
			}
		}
	}

	public void CopyImportantStats(Agent otherAgent)
	{
		// Defaults to also copying health.
		CopyImportantStats(otherAgent, true);
	}

	/// <summary>
	/// Copies spawn, patrol, job, stat and look data from otherAgent onto this agent. One try wraps
	/// every step, so the first failure logs the pair and skips all later steps, health included.
	/// </summary>
	public void CopyImportantStats(Agent otherAgent, bool changeHealth)
	{
		try
		{
			agent.customCharacterData = otherAgent.customCharacterData;
			agent.ownerID = otherAgent.ownerID;
			agent.prisonEscape = otherAgent.prisonEscape;
			agent.startingChunk = otherAgent.startingChunk;
			agent.startingChunkReal = otherAgent.startingChunkReal;
			agent.hasStartingChunkReal = otherAgent.hasStartingChunkReal;
			agent.startingChunkRealDescription = otherAgent.startingChunkRealDescription;
			agent.startingSector = otherAgent.startingSector;
			agent.startingPosition = otherAgent.startingPosition;
			agent.startingAngle = otherAgent.startingAngle;
			agent.spawnedInChunk = otherAgent.spawnedInChunk;
			agent.defaultGoal = otherAgent.defaultGoal;
			agent.defaultGoalCode = otherAgent.defaultGoalCode;
			agent.curPatrolPoint = otherAgent.curPatrolPoint;
			agent.startingDir = otherAgent.startingDir;
			agent.sitAndListenToJoke = otherAgent.sitAndListenToJoke;
			agent.oma.mustBeGuilty = otherAgent.oma.mustBeGuilty;
			agent.oma.mustBeInnocent = otherAgent.oma.mustBeInnocent;
			agent.oma.rioter = otherAgent.oma.rioter;
			agent.swimWaterID = otherAgent.swimWaterID;
			// The four stat mods are assigned first, and then the setters are called with the
			// values just copied.
			agent.strengthStatMod = otherAgent.strengthStatMod;
			agent.speedStatMod = otherAgent.speedStatMod;
			agent.enduranceStatMod = otherAgent.enduranceStatMod;
			agent.accuracyStatMod = otherAgent.accuracyStatMod;
			agent.SetStrength(agent.strengthStatMod);
			agent.SetSpeed(agent.speedStatMod);
			agent.SetEndurance(agent.enduranceStatMod);
			agent.SetAccuracy(agent.accuracyStatMod);
			agent.patrolNum = otherAgent.patrolNum;
			agent.totalPatrolPoints = otherAgent.totalPatrolPoints;
			agent.oma.shookDown = otherAgent.oma.shookDown;
			agent.shookDownAgent = otherAgent.shookDownAgent;
			agent.shakedownAmount = otherAgent.shakedownAmount;
			agent.chunkFunctionType = otherAgent.chunkFunctionType;
			agent.originalPosReal = otherAgent.originalPosReal;
			agent.scenarioChoice = otherAgent.scenarioChoice;
			agent.extraVar = otherAgent.extraVar;
			agent.oma.modProtectsProperty = otherAgent.oma.modProtectsProperty;
			agent.important = otherAgent.important;
			// The interest lists keep their own identity and are refilled element by element, so
			// this agent and otherAgent end up holding the same elements in separate lists.
			agent.interests.Clear();
			for (int i = 0; i < otherAgent.interests.Count; i++)
			{
				agent.interests.Add(otherAgent.interests[i]);
			}
			agent.patrolPointInterests.Clear();
			for (int j = 0; j < otherAgent.patrolPointInterests.Count; j++)
			{
				agent.patrolPointInterests.Add(otherAgent.patrolPointInterests[j]);
			}
			// CopyLooks has no try of its own, so its failures are caught and logged here.
			CopyLooks(otherAgent);
			agent.agentHitboxScript.hasSetup = true;
			if (changeHealth)
			{
				// Health is copied only when changeHealth is true. The health bar is started only
				// for a local player, since other agents are not given one here.
				agent.health = otherAgent.health;
				if (agent.isPlayer > 0 && agent.localPlayer)
				{
					agent.healthBar.StartChange();
				}
			}
		}
		catch
		{
			Debug.LogError("CopyImportantStats Error: " + agent + " - " + otherAgent);
		}
	}

	/// <summary>
	/// Copies appearance fields and then refreshes the hitbox so the new values are drawn. Unlike
	/// its caller it has no try, so exceptions reach whoever calls it.
	/// </summary>
	public void CopyLooks(Agent otherAgent)
	{
		agent.agentHitboxScript.skinColorName = otherAgent.agentHitboxScript.skinColorName;
		agent.agentHitboxScript.hairColorName = otherAgent.agentHitboxScript.hairColorName;
		agent.agentHitboxScript.facialHairColorName = otherAgent.agentHitboxScript.facialHairColorName;
		agent.agentHitboxScript.skinColor = otherAgent.agentHitboxScript.skinColor;
		agent.agentHitboxScript.hairColor = otherAgent.agentHitboxScript.hairColor;
		agent.agentHitboxScript.facialHairColor = otherAgent.agentHitboxScript.facialHairColor;
		agent.agentHitboxScript.bodyColor = otherAgent.agentHitboxScript.bodyColor;
		agent.agentHitboxScript.legsColor = otherAgent.agentHitboxScript.legsColor;
		agent.agentHitboxScript.hairType = otherAgent.agentHitboxScript.hairType;
		agent.agentHitboxScript.facialHairType = otherAgent.agentHitboxScript.facialHairType;
		agent.agentHitboxScript.headPieceType = otherAgent.agentHitboxScript.headPieceType;
		agent.agentHitboxScript.canHaveFacialHair = otherAgent.agentHitboxScript.canHaveFacialHair;
		agent.agentHitboxScript.cantShowHairUnderHeadPiece = otherAgent.agentHitboxScript.cantShowHairUnderHeadPiece;
		agent.inventory.defaultArmorHead = otherAgent.inventory.defaultArmorHead;
		// The facial hair objects take their active state from otherAgent directly and are not
		// derived from facialHairType.
		agent.agentHitboxScript.facialHair.gameObject.SetActive(otherAgent.agentHitboxScript.facialHair.gameObject.activeSelf);
		agent.agentHitboxScript.facialHairWB.gameObject.SetActive(otherAgent.agentHitboxScript.facialHairWB.gameObject.activeSelf);
		agent.agentOriginalName = otherAgent.agentOriginalName;
		// These refresh calls come after every field above is set, so the body strings and
		// animation are built from the copied look.
		agent.agentHitboxScript.SetupBodyStrings();
		agent.agentHitboxScript.MustRefresh();
		agent.agentHitboxScript.UpdateAnim();
		agent.melee.realArm2.enabled = true;
	}

	/// <summary>
	/// Copies the special inventory slot by slot only when both agents have one. It creates this
	/// agent's inventory first if that has not been done yet.
	/// </summary>
	public void CopySpecialInvDatabase(Agent otherAgent)
	{
		try
		{
			if (agent.specialInvDatabase != null && otherAgent.specialInvDatabase != null)
			{
				if (!agent.specialInvDatabase.createdInventory)
				{
					agent.specialInvDatabase.CreateInventory();
				}
				// Entries are assigned by index with no copy call. This agent's list must be at
				// least as long as otherAgent's, or the indexer throws. The catch then logs the
				// pair, keeps the entries already written and leaves filledSpecialInv unset.
				for (int i = 0; i < otherAgent.specialInvDatabase.InvItemList.Count; i++)
				{
					agent.specialInvDatabase.InvItemList[i] = otherAgent.specialInvDatabase.InvItemList[i];
				}
				agent.specialInvDatabase.filledSpecialInv = true;
			}
		}
		catch
		{
			Debug.LogError("CopySpecialInvDatabase Error: " + agent + " - " + otherAgent);
		}
	}

	public void SetRel(Agent otherAgent, string newRel)
	{
		// Defaults to a change made locally rather than one received from the server.
		SetRel(otherAgent, newRel, false);
	}

	/// <summary>
	/// Finds the entry whose agentID matches otherAgent and applies newRel to it, updating stats,
	/// interaction and job state on the way. Nothing happens unless this game is the server player
	/// or cameFromServer is true.
	/// </summary>
	public void SetRel(Agent otherAgent, string newRel, bool cameFromServer)
	{
		if (gc.serverPlayer || cameFromServer)
		{
			foreach (Relationship i in RelList)
			{
				try
				{
					// Entries are matched by agentID rather than by reference, and the break below
					// means only the first matching entry changes.
					if (i.agent.agentID == otherAgent.agentID)
					{
						try
						{
							// A Hateful change is dropped when otherAgent is mechEmpty or
							// butlerBot. It is also dropped when both agents count as zombies and
							// agent is not justHitByAgent3. A zombie is an agent named Zombie, or
							// a zombified agent unless it is a Custom agent with the Zombify
							// trait. If this test throws, the catch lets the change go ahead.
							if (newRel == "Hateful" && ((agent.zombified && (!(agent.agentName == "Custom") || !agent.statusEffects.hasTrait("Zombify")) || agent.agentName == "Zombie") && ((otherAgent.zombified && (!(otherAgent.agentName == "Custom") || !otherAgent.statusEffects.hasTrait("Zombify")) || otherAgent.agentName == "Zombie") && !agent.justHitByAgent3) || (otherAgent.mechEmpty || otherAgent.butlerBot)))
							{
								return;
							}
						}
						catch
						{
						}
						// objectMult is given newRel before the local relationship changes.
						agent.objectMult.SetRel(otherAgent, newRel);
						// Hostiled is counted at most once per relationship, because didHostile is
						// set the first time and never cleared here. It also needs a player
						// target, an actual change to Hateful, loadComplete and a living agent.
						if (otherAgent.isPlayer > 0 && newRel == "Hateful" && i.relType != newRel && gc.loadComplete && !i.didHostile && !agent.dead)
						{
							gc.stats.AddToStat(otherAgent, "Hostiled", 1);
							i.didHostile = true;
						}
						// The anger stat also counts when the relationship starts at newRel, since
						// initialRelType equal to newRel passes even with no change.
						if (otherAgent.isPlayer > 0 && ((newRel == "Hateful" || newRel == "Annoyed") && (i.relType != newRel || i.initialRelType == newRel) && gc.loadComplete && !i.didAnger && !agent.enraged))
						{
							AddToAngerStat(otherAgent, i);
						}
						// These checks compare i.relType with newRel, so they must run before
						// SetRelType below. Afterwards the two would be equal and none of these
						// branches would fire.
						if (newRel == "Hateful" && i.relType != newRel)
						{
							gc.tileInfo.DirtyWalls();
							if (agent.isPlayer == 0)
							{
								// Only NPCs start the JustWentHostileLOS coroutine. Turning
								// hostile also clears secretHate and mechHate.
								StartCoroutine(JustWentHostileLOS(otherAgent, i));
							}
							i.secretHate = false;
							i.mechHate = false;
						}
						// An interaction with otherAgent is stopped on turning hostile or annoyed,
						// unless it is a far interaction or this agent is being arrested or
						// bitten.
						if ((newRel == "Hateful" || newRel == "Annoyed") && agent.interactingAgent == otherAgent && !otherAgent.interactionHelper.interactingFar && !agent.hasGettingArrestedByAgent && !agent.hasGettingBitByAgent)
						{
							agent.StopInteraction();
						}

						i.SetRelType(newRel);
						if (!agent.oma.bodyGuarded)
						{
							// A bodyGuarded agent keeps its job regardless of the new
							// relationship.
							CancelJob(otherAgent, newRel);
						}
						break;
					}
				}
				catch
				{
					// An exception after the match skips the break, so the loop logs the pair and
					// keeps scanning the remaining entries.
					Debug.LogError("SetRel Error: " + agent + " - " + otherAgent);
				}
			}
		}
	}
}
