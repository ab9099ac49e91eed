/*
 * Keeps one agent's records of how it regards every other agent, covering relationship type, hate,
 * strikes, secret hate and the anger and kill flags used by stats and quests. Lookups index
 * RelList2 by the other agent's agentID and fall back to a linear scan of RelList when that lookup
 * throws or loading is not complete. After hate or strikes change, the methods pass the record to
 * DetermineRel. Type changes are also sent through objectMult.SetRel. The "2" variants change the
 * other agents' records about this agent instead of this agent's own records.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Relationships : MonoBehaviour
{
	/// <summary>
	/// Only a visible agent counts: if any line-of-sight test passes, the record is flagged for 0.2
	/// seconds and stores where the agent stood at that moment.
	/// </summary>
	private System.Collections.IEnumerator JustWentHostileLOS(Agent otherAgent, Relationship rel)
	{
		if (!otherAgent.invisible)
		{
			bool sawAgent = false;
			// The stored LOS flags are checked first, so the movement query runs only when both
			// are false.
			if (rel.hasLOS || rel.hasLOS360)
			{
				sawAgent = true;
			}
			else if (this.agent.movement.HasLOSAgent360(otherAgent))
			{
				sawAgent = true;
			}
			if (sawAgent)
			{
				rel.justWentHostileLOS = true;
				rel.lastSawPosition = otherAgent.tr.position;
				yield return new WaitForSeconds(0.2f);
				rel.justWentHostileLOS = false;
			}
		}
		yield break;
	}

	/// <summary>
	/// Same as the three-argument overload with mustSendToClient set to false.
	/// </summary>
	public void SetRelInitial(Agent otherAgent, string newRel)
	{
		this.SetRelInitial(otherAgent, newRel, false);
	}

	public void SetRelInitial(Agent otherAgent, string newRel, bool mustSendToClient)
	{
		foreach (Relationship relationship in this.RelList)
		{
			// Empty mechs and butler bots are skipped. The loop does not stop at the first match,
			// so every entry for otherAgent is updated, and both the current and the initial type
			// are set.
			if (relationship.agent == otherAgent && !otherAgent.mechEmpty && !otherAgent.butlerBot)
			{
				this.agent.objectMult.SetRel(otherAgent, newRel, mustSendToClient);
				relationship.SetRelType(newRel);
				relationship.SetInitialRelType(newRel);
			}
		}
	}

	public void SetSecretHate(Agent otherAgent, bool isHate)
	{
		foreach (Relationship relationship in this.RelList)
		{
			// Nothing happens when this agent has no entry for otherAgent.
			if (relationship.agent == otherAgent)
			{
				relationship.secretHate = isHate;
			}
		}
	}

	public void AddToAngerStat(Agent otherAgent, Relationship rel)
	{
		// didAnger makes the Angered stat count at most once per relationship, and only for a
		// local player.
		if (!this.agent.dead && !rel.didAnger && otherAgent.localPlayer)
		{
			rel.didAnger = true;
			this.gc.stats.AddToStat(otherAgent, "Angered", 1);
			Quest currentQuest = this.agent.GetCurrentQuest();
			// The quest flag is set only when an NPC (isPlayer 0) that is not knocked out is
			// angered by a player during a quest whose type is not empty. The array is indexed by
			// that player's isPlayer number.
			if (currentQuest != null && currentQuest != null && this.agent.isPlayer == 0 && otherAgent.isPlayer != 0 && !this.agent.KnockedOut() && currentQuest.questType != string.Empty)
			{
				currentQuest.angeredOnQuest[otherAgent.isPlayer] = true;
			}
		}
	}

	public void AddToKillStat(Agent otherAgent)
	{
		Quest currentQuest = this.agent.GetCurrentQuest();
		// Unlike AddToAngerStat, there is no check for death, local player or didAnger, and
		// otherAgent.isPlayer is used as the index whatever its value.
		if (currentQuest != null && this.agent.isPlayer == 0 && currentQuest.questType != string.Empty)
		{
			currentQuest.killedOnQuest[otherAgent.isPlayer] = true;
		}
	}

	public void SetAllRel(string newRel)
	{
		// Runs only on the server. It rewrites this agent's own view of each other agent and
		// cancels any job tied to that agent.
		if (this.gc.serverPlayer)
		{
			foreach (Relationship relationship in this.RelList)
			{
				if (relationship.agent != this.agent && !this.agent.dead)
				{
					relationship.SetRelType(newRel);
					relationship.SetInitialRelType(newRel);
					this.CancelJob(relationship.agent, newRel);
					this.agent.objectMult.SetRel(relationship.agent, newRel);
				}
			}
		}
	}

	public void SetAllRel2(string newRel)
	{
		if (this.gc.serverPlayer)
		{
			foreach (Relationship rel in this.RelList)
			{
				// The dead check is repeated for each entry, so a dead agent changes nothing.
				if (rel.agent != this.agent && !this.agent.dead)
				{
					// Searches each other agent's list for its record of this agent and changes
					// that record, so the others now regard this agent as newRel.
					foreach (Relationship relationship in rel.agent.relationships.RelList)
					{
						if (relationship.agent == this.agent)
						{
							rel.agent.objectMult.SetRel(this.agent, newRel);
							relationship.SetRelType(newRel);
							relationship.SetInitialRelType(newRel);
							this.CancelJob(relationship.agent, newRel);
						}
					}
				}
			}
		}
	}

	public string GetRel(Agent otherAgent)
	{
		// Before loading completes, only the list scan is used, and it returns null when no entry
		// matches.
		if (!this.gc.loadComplete)
		{
			for (int i = 0; i < this.RelList.Count; i++)
			{
				if (this.RelList[i].agent == otherAgent)
				{
					return this.RelList[i].relType;
				}
			}
			return null;
		}
		if (otherAgent != null)
		{
			// Returns null when the agent is asked about itself (same UID) or about null.
			if (this.agent.UID != otherAgent.UID)
			{
				try
				{
					// If the indexed lookup throws, the catch repeats the scan of RelList.
					return this.RelList2[otherAgent.agentID].relType;
				}
				catch
				{
					for (int j = 0; j < this.RelList.Count; j++)
					{
						if (this.RelList[j].agent == otherAgent)
						{
							return this.RelList[j].relType;
						}
					}
					return null;
				}
			}
			return null;
		}
		return null;
	}

	public relStatus GetRelCode(Agent otherAgent)
	{
		// Works like GetRel but returns relStatus.Neutral instead of null, including for dummy
		// agents and for self.
		if (!this.gc.loadComplete)
		{
			for (int i = 0; i < this.RelList.Count; i++)
			{
				if (this.RelList[i].agent == otherAgent)
				{
					return this.RelList[i].relTypeCode;
				}
			}
			return relStatus.Neutral;
		}
		try
		{
			if (this.agent.UID != otherAgent.UID && !this.agent.isDummy)
			{
				return this.RelList2[otherAgent.agentID].relTypeCode;
			}
			return relStatus.Neutral;
		}
		catch
		{
			for (int j = 0; j < this.RelList.Count; j++)
			{
				if (this.RelList[j].agent == otherAgent)
				{
					return this.RelList[j].relTypeCode;
				}
			}
			return relStatus.Neutral;
		}
	}

	public Relationship GetRelationship(Agent otherAgent)
	{
		try
		{
			// Unlike GetRel, there is no self check here, and a failed lookup is logged as an
			// error.
			return this.RelList2[otherAgent.agentID];
		}
		catch
		{
			Debug.LogError(string.Concat(new object[]
			{
				"GetRelationship Error: ",
				this.agent,
				" - ",
				otherAgent,
				" - ",
				this.agent.tr.position,
				" - ",
				otherAgent.tr.position
			}));
			for (int i = 0; i < this.RelList.Count; i++)
			{
				if (this.RelList[i].agent == otherAgent)
				{
					return this.RelList[i];
				}
			}
			// When no entry is found, a new Relationship is returned that is not in RelList, so
			// changes made to it are not kept.
			return new Relationship();
		}
	}

	public void SetRelHate(Agent otherAgent, int newHate)
	{
		// Ignored when this agent is dead, on the HomeBase level, a butler bot or an empty mech,
		// or mind-controlled unless it was just hypnotized. A missing record also returns
		// silently.
		if (!this.agent.dead && !(this.gc.levelType == "HomeBase") && !this.agent.butlerBot && !this.agent.mechEmpty && (!this.agent.oma.mindControlled || this.agent.justHypnotized))
		{
			Relationship relationship = null;
			try
			{
				relationship = this.RelList2[otherAgent.agentID];
			}
			catch
			{
				return;
			}
			// Once hate is 5 or more it cannot be lowered here. Example: relHate 6 with newHate 3
			// or 0 is ignored, while newHate 8 is applied.
			if (relationship.relHate >= 5f && (float)newHate < relationship.relHate)
			{
				return;
			}
			if (otherAgent.isPlayer != 0 && this.gc.loadComplete && relationship.relHate == 0f)
			{
				Debug.Log(string.Concat(new object[]
				{
					"SETRELHATE: ",
					this.agent,
					" - ",
					otherAgent
				}));
			}
			relationship.relHate = (float)newHate;
			// Setting hate to zero also clears strikes.
			if (newHate == 0)
			{
				relationship.relStrikes = 0;
			}
			this.DetermineRel(otherAgent, relationship);
		}
	}

	public void AddRelHate(Agent otherAgent, int addedHate)
	{
		// Uses the same guards as SetRelHate, and also does nothing on the Tutorial level.
		if (!this.agent.dead && !(this.gc.levelType == "Tutorial") && !(this.gc.levelType == "HomeBase") && !this.agent.butlerBot && !this.agent.mechEmpty && (!this.agent.oma.mindControlled || this.agent.justHypnotized))
		{
			Relationship relationship = null;
			try
			{
				relationship = this.RelList2[otherAgent.agentID];
			}
			catch
			{
				return;
			}
			if (otherAgent.isPlayer != 0 && this.gc.loadComplete && relationship.relHate == 0f)
			{
				Debug.Log(string.Concat(new object[]
				{
					"ADDRELHATE: ",
					this.agent,
					" - ",
					otherAgent
				}));
			}
			int num = addedHate;
			try
			{
				// Needs the other agent's record of this agent. If that lookup fails, the catch
				// logs an error and no hate is added.
				Relationship relationship2 = otherAgent.relationships.RelList2[this.agent.agentID];
				// Integer division when either side is Loyal. Example with addedHate 10: if a
				// player is involved, 10/3 = 3. Between two NPCs where neither side is Hostile,
				// 10/4 = 2. Between NPCs where one side is already Hostile, the full 10 is added.
				if (relationship.relTypeCode == relStatus.Loyal || relationship2.relTypeCode == relStatus.Loyal)
				{
					if (this.agent.isPlayer != 0 || otherAgent.isPlayer != 0)
					{
						num /= 3;
					}
					else if (relationship.relTypeCode != relStatus.Hostile && relationship2.relTypeCode != relStatus.Hostile)
					{
						num /= 4;
					}
				}
				// A player gains hate only toward agents that already regard that player as
				// Hostile.
				if (relationship2.relTypeCode != relStatus.Hostile && this.agent.isPlayer > 0)
				{
					num = 0;
				}
				// Hate is not clamped here.
				relationship.relHate += (float)num;
				this.DetermineRel(otherAgent, relationship);
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Error in AddRelHate: ",
					otherAgent,
					" - ",
					this.agent,
					" - ",
					this.agent.agentID
				}));
			}
		}
	}

	public void SetAllRelHate(int newHate)
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent != this.agent && !this.agent.dead)
			{
				// Skips the guards and the hate floor of SetRelHate.
				relationship.relHate = (float)newHate;
				this.DetermineRel(relationship.agent, relationship);
			}
		}
	}

	public void SetAllRelHate2(int newHate)
	{
		foreach (Relationship rel in this.RelList)
		{
			if (rel.agent != this.agent && !this.agent.dead)
			{
				foreach (Relationship relationship in rel.agent.relationships.RelList)
				{
					if (relationship.agent == this.agent)
					{
						relationship.relHate = (float)newHate;
						// DetermineRel runs on the other agent's Relationships, because the
						// changed record belongs to that agent.
						rel.agent.relationships.DetermineRel(this.agent, relationship);
					}
				}
			}
		}
	}

	public void SetStrikes(Agent otherAgent, int newStrikes)
	{
		// An employer can have strikes reset to zero but never set above zero. Mind control blocks
		// this with no hypnosis exception, and lookup errors are swallowed.
		if (!this.agent.dead && (newStrikes == 0 || !(this.agent.employer == otherAgent)) && !this.agent.butlerBot && !this.agent.mechEmpty && !this.agent.oma.mindControlled)
		{
			try
			{
				Relationship relationship = this.RelList2[otherAgent.agentID];
				relationship.relStrikes = newStrikes;
				if (newStrikes == 0)
				{
					// Clearing strikes also resets the two strike flags.
					relationship.saidStrike1 = false;
					relationship.saidStrike2 = false;
				}
				this.DetermineRel(otherAgent, relationship);
			}
			catch
			{
			}
		}
	}

	public void AddStrikes(Agent otherAgent, int numStrikes)
	{
		// cantAddStrikesAgent blocks the same agent from adding strikes again until the next
		// frame.
		if (!this.agent.dead && !(this.cantAddStrikesAgent == otherAgent) && (numStrikes == 0 || !(this.agent.employer == otherAgent)) && !this.agent.butlerBot && !this.agent.mechEmpty && (!this.agent.oma.mindControlled || this.agent.justHypnotized))
		{
			try
			{
				Relationship relationship = this.RelList2[otherAgent.agentID];
				int num = numStrikes;
				if (relationship.relTypeCode == relStatus.Loyal)
				{
					// Loyal halves the strikes with integer division, so 3 becomes 1 and 1 becomes
					// 0.
					num /= 2;
				}
				// On the Tutorial level, strikes are added only while the count is below 1.
				// Example: at 0, adding 2 gives 2, and later calls change nothing.
				if (!(this.gc.levelType == "Tutorial") || relationship.relStrikes < 1)
				{
					relationship.relStrikes += num;
				}
				this.DetermineRel(otherAgent, relationship);
				// The block starts even when no strikes were actually added.
				base.StartCoroutine(this.CantAddStrikes(otherAgent));
			}
			catch
			{
			}
		}
	}

	private System.Collections.IEnumerator CantAddStrikes(Agent myAgent)
	{
		this.cantAddStrikesAgent = myAgent;
		// Yielding null resumes on the next frame, which then clears the block.
		yield return null;
		this.cantAddStrikesAgent = null;
		yield break;
	}

	public float GetRelHate(Agent otherAgent)
	{
		float result;
		try
		{
			result = (float)this.RelList2[otherAgent.agentID].relHate;
		}
		catch
		{
			// A missing record reads as 0 hate, the same as a real zero.
			result = 0f;
		}
		return result;
	}

	public float GetStrikes(Agent otherAgent)
	{
		float result;
		try
		{
			result = (float)this.RelList2[otherAgent.agentID].relStrikes;
		}
		catch
		{
			// Strikes are returned as a float, and a missing record gives 0.
			result = 0f;
		}
		return result;
	}

	public bool QuestInvolvement(Agent otherAgent)
	{
		// True when either agent is a quest giver, a quest ender or a rescue target for a quest.
		return this.agent.questGiverQuest != null || this.agent.questEnderQuest != null || this.agent.rescueForQuest != null || otherAgent.questGiverQuest != null || otherAgent.questEnderQuest != null || otherAgent.rescueForQuest != null;
	}
}
