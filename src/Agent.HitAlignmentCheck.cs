/*
 * Decides, for this agent and another, whether the DontHitOwnKind and DontHitAligned traits block
 * an attack. True means the attack is not blocked, and it is the default. The check first looks
 * for exemptions that return true at once, then applies the own-kind rule, then the aligned-trait
 * rules from both sides and from any employer. The other members delay destruction, raise a short
 * status flag, and switch the agent's colliders and mouse-box rigidbodies on or off as pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Pathfinding;

public partial class Agent : PlayfieldObject
{
	public bool DontHitAlignedCheck(Agent otherAgent, bulletStatus bulletType, string statusEffectName)
	{
		bool result = true;
		bool ownDontHitAligned = statusEffects.hasTrait("DontHitAligned");
		bool otherDontHitAligned = otherAgent.statusEffects.hasTrait("DontHitAligned");
		relStatus myRel = relationships.GetRelCode(otherAgent);
		relStatus otherRel = otherAgent.relationships.GetRelCode(this);
		// Set when the other agent has an unfinished kill quest and is not zombified; while set,
		// none of the trait rules can return false.
		bool otherIsQuestTarget = false;

		if (otherAgent.killForQuest != null && otherAgent.killForQuest.questStatusCode != questStatusType.Completed &&
			otherAgent.killForQuest.questStatusCode != questStatusType.Done && !otherAgent.zombified)
		{
			otherIsQuestTarget = true;
		}

		// A positive status effect is never blocked. A null or empty name skips this check.
		if (statusEffectName != "" && statusEffectName != null && statusEffects.isPositiveStatusEffect(statusEffectName))
		{
			return true;
		}

		if (bulletType == bulletStatus.Taser && oma.bigQuestTarget1 == otherAgent.agentName && oma.bigQuestObjectCount == 0)
		{
			return true;
		}

		if (otherAgent.arsonist && (firefighter || bigQuest == "Firefighter") ||
			(otherAgent.firefighter || otherAgent.bigQuest == "Firefighter") && arsonist)
		{
			return true;
		}

		if (oma.mindControlled || otherAgent.oma.mindControlled)
		{
			return true;
		}

		// Scans every agent; if any agent employed by this one is hostile to otherAgent, the
		// attack is not blocked.
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent hiredAgent = gc.agentList[i];

			if (hiredAgent.hasEmployer && hiredAgent.employer == this && otherAgent.relationships.GetRelCode(hiredAgent) == relStatus.Hostile)
			{
				return true;
			}
		}

		// The server checks guardTargetKill alone, while other peers also require the
		// oma.guardTarget flag to be unset on the guard target.
		if (gc.serverPlayer)
		{
			if (otherAgent.guardTargetKill && bigQuest == "Guard" || guardTargetKill && otherAgent.bigQuest == "Guard")
			{
				return true;
			}
		}
		else if (otherAgent.guardTargetKill && !otherAgent.oma.guardTarget && bigQuest == "Guard" ||
			guardTargetKill && !oma.guardTarget && otherAgent.bigQuest == "Guard")
		{
			return true;
		}

		if (otherAgent.bigQuestType == "MechPilot" && bigQuest == "MechPilot" || bigQuestType == "MechPilot" && otherAgent.bigQuest == "MechPilot")
		{
			return true;
		}

		// The own-kind rule matches agents with the same name, or two zombified agents. "Custom"
		// agents with different real names count as one kind only if both are zombified.
		if (agentName == otherAgent.agentName || zombified && otherAgent.zombified)
		{
			if (!otherAgent.dead)
			{
				bool sameKind = true;

				if (agentName == "Custom" && agentRealName != otherAgent.agentRealName)
				{
					if (!zombified || !otherAgent.zombified)
					{
						sameKind = false;
					}
				}

				if (sameKind)
				{
					if (statusEffects.hasTrait("DontHitOwnKind") || otherAgent.statusEffects.hasTrait("DontHitOwnKind"))
					{
						// Blocked when the other agent is not a quest target and neither side is
						// hostile to the other, where a player's own hostility is ignored; also
						// blocked whenever both agents are players.
						if (!otherIsQuestTarget && ((myRel != relStatus.Hostile || isPlayer != 0) && (otherRel != relStatus.Hostile || otherAgent.isPlayer != 0)) ||
							isPlayer != 0 && otherAgent.isPlayer != 0)
						{
							return false;
						}
					}
				}
			}
		}

		if (isBigQuestObject)
		{
			// Vampire and Assassin quest objects are never blocked. A Gangbanger quest object is
			// not blocked against anyone except a GangbangerB, and a GangbangerB against anyone
			// except a Gangbanger.
			if (bigQuestType == "Gangbanger" && otherAgent.agentName != "GangbangerB" ||
				bigQuestType == "GangbangerB" && otherAgent.agentName != "Gangbanger" ||
				bigQuestType == "Vampire" || bigQuestType == "Assassin")
			{
				return true;
			}
		}

		if (otherAgent.isBigQuestObject)
		{
			if (otherAgent.bigQuestType == "Gangbanger" && agentName != "GangbangerB" ||
				otherAgent.bigQuestType == "GangbangerB" && agentName != "Gangbanger" ||
				otherAgent.bigQuestType == "Vampire" || otherAgent.bigQuestType == "Assassin")
			{
				return true;
			}
		}

		if (ownDontHitAligned || otherDontHitAligned)
		{
			if (!otherAgent.dead)
			{
				bool eitherDontHitAligned = ownDontHitAligned || otherDontHitAligned;

				if (zombified && otherAgent.zombified && eitherDontHitAligned)
				{
					if (myRel != relStatus.Hostile || isPlayer != 0)
					{
						if (otherRel != relStatus.Hostile || isPlayer == 0)
						{
							result = false;
						}
					}
				}

				// Each later block runs only while result is still true, so the first rule that
				// clears it decides the outcome. This block and the next mirror each other,
				// testing the relationship from each side.
				if (result && (myRel == relStatus.Aligned || myRel == relStatus.Loyal || myRel == relStatus.Submissive || isPlayer != 0 && otherAgent.isPlayer != 0))
				{
					if (eitherDontHitAligned && !otherIsQuestTarget)
					{
						if (otherRel != relStatus.Hostile || otherAgent.isPlayer != 0)
						{
							result = false;
						}
					}
				}

				if (result && (otherRel == relStatus.Aligned || otherRel == relStatus.Loyal || otherRel == relStatus.Submissive || isPlayer != 0 && otherAgent.isPlayer != 0))
				{
					if (eitherDontHitAligned && !otherIsQuestTarget)
					{
						if (myRel != relStatus.Hostile || isPlayer != 0)
						{
							result = false;
						}
					}
				}
			}
		}

		// An employed agent also follows its employer's DontHitAligned trait, using the same
		// relationship test as above.
		if (employer != null && result)
		{
			if (myRel == relStatus.Aligned || myRel == relStatus.Loyal || myRel == relStatus.Submissive || isPlayer != 0 && otherAgent.isPlayer != 0)
			{
				if (employer.statusEffects.hasTrait("DontHitAligned") && !otherIsQuestTarget)
				{
					if (otherRel != relStatus.Hostile || otherAgent.isPlayer != 0)
					{
						result = false;
					}
				}
			}
		}

		return result;
	}

	public void SetCheckUseWithItemsAgain(ObjectReal myObjectReal)
	{
		objectRealCheckList.Add(myObjectReal);
	}

	public void DestroyLate()
	{
		StartCoroutine(DestroyLate2());
	}

	IEnumerator DestroyLate2()
	{
		// The coroutine runs on this agent, so it stops if the agent is disabled before the 1.5
		// seconds pass, and DestroyMe is then not called.
		yield return new WaitForSeconds(1.5f);
		DestroyMe();
	}

	IEnumerator RecentlyAddedStatusEffect()
	{
		recentlyAddedStatusEffect = true;
		// Overlapping runs share one flag. If a second run starts 0.5 s after the first, the first
		// clears the flag 0.5 s before the second run's full second ends.
		yield return new WaitForSeconds(1f);
		recentlyAddedStatusEffect = false;
	}

	public void EnableHitboxes(bool isEnabled)
	{
		// Both the normal and the dead colliders change together, whatever state the agent is in.
		agentColliderNormal.enabled = isEnabled;
		agentColliderDead.enabled = isEnabled;
	}

	public void EnableMouseboxes(bool isEnabled)
	{
		agentMouseBoxNormal.mouseBoxCollider.enabled = isEnabled;
		agentMouseBoxDead.mouseBoxCollider.enabled = isEnabled;
	}

	public void SimulateMouseboxesRb(bool isSimulated)
	{
		// With simulated false, each rigidbody and its colliders leave the physics simulation
		// entirely.
		agentMouseBoxNormalRb.simulated = isSimulated;
		agentMouseBoxDeadRb.simulated = isSimulated;
	}
}
