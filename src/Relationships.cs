/*
 * Keeps one agent's relationship records with every other agent. RelList holds them in the order
 * they were added, and RelList2 holds the same objects indexed by agentID. RelList2 is pre-sized
 * to 150 slots in Awake and grown by AddToRelList2. SetupRelationshipList builds this agent's side
 * with a starting type based on player colors, and SetupRelationshipList2 then makes sure each
 * partner holds a matching reverse record. In a streaming world, relationships that have drifted
 * from their initial type are written into WorldDataAgent lists keyed by streamingChunkObjectID,
 * and LoadWorldDataRels reads them back into seven per-status streaming lists. The component also
 * builds the agent's object interests and patrol points, and regrows their interest values over
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Relationships : MonoBehaviour
{
	/// <summary>
	/// Returns the component to an empty state so the agent can be reused. Outside a streaming
	/// world, it first strips every other agent's records that point at this agent. The handling of
	/// RelList2 differs by mode: a new batch of 150 objects outside streaming, and the existing
	/// objects reverted in place when streaming.
	/// </summary>
	public void RevertAllVars()
	{
		// In a streaming world, other agents' records pointing at this agent are left alone.
		// SetupRelationshipList and SetupRelationshipList2 can later find and revert them by UID.
		if (!this.gc.streamingWorld)
		{
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				// Any exception while scanning one agent's list is swallowed, so a single broken
				// agent does not stop the scan of the rest.
				try
				{
					Agent agent = this.gc.agentList[i];
					for (int j = 0; j < agent.relationships.RelList.Count; j++)
					{
						Relationship relationship = agent.relationships.RelList[j];
						// Records are matched by agentID, not by object reference.
						if (relationship.agent.agentID == this.agent.agentID)
						{
							agent.relationships.RelList.Remove(relationship);
						}
					}
				}
				catch
				{
				}
			}
		}
		// RelList is cleared in both modes. In streaming mode the Relationship objects stay
		// reachable through RelList2, which is reverted below instead of rebuilt.
		this.RelList.Clear();
		if (!this.gc.streamingWorld)
		{
			// 150 empty slots are created so that RelList2[agentID] is valid for any agentID below
			// 150 without growing, matching the prefill in Awake.
			this.RelList2.Clear();
			for (int k = 0; k < 150; k++)
			{
				this.RelList2.Add(new Relationship());
			}
		}
		else
		{
			// Streaming keeps the list's current length and objects, including any growth past 150
			// done by AddToRelList2, and only resets each entry.
			for (int l = 0; l < this.RelList2.Count; l++)
			{
				this.RelList2[l].RevertRelationship(false);
			}
		}
		// These derived lists and per-agent counters are cleared so that nothing from the previous
		// use carries over.
		this.hateList.Clear();
		this.loyalList.Clear();
		this.alignedList.Clear();
		this.alignedLoyalList.Clear();
		this.lastSawGoalSpecial = false;
		this.curTeamSize = 0;
		this.timeSinceLastTeamSizeCheck = 0f;
		this.protectOwnedNoiseNum = 0;
		this.checkedDefaultGoal = false;
		this.defaultGoalCuriousObject = false;
		// LoadWorldDataRels appends to these seven lists without clearing them first, so this is
		// where they get emptied between uses.
		this.alignedStreamingList.Clear();
		this.loyalStreamingList.Clear();
		this.friendlyStreamingList.Clear();
		this.submissiveStreamingList.Clear();
		this.neutralStreamingList.Clear();
		this.annoyedStreamingList.Clear();
		this.hostileStreamingList.Clear();
	}

	/// <summary>
	/// Writes this agent's changed relationships into worldData.relsList[elementPosition], keyed by
	/// the other agents' streamingChunkObjectID. It also queues the other agents' changed feelings
	/// toward this agent into their in-memory streaming lists. Last, it merges this agent's own
	/// streaming lists into the saved lists.
	/// </summary>
	public void SaveWorldDataRels(WorldDataAgent worldData, int elementPosition)
	{
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent agent = this.gc.agentList[i];
			// Only agents with a different streamingChunkObjectID are considered, and only those
			// whose chunk is loaded, that are players, or that have an employer.
			if (this.agent.streamingChunkObjectID != agent.streamingChunkObjectID && (agent.streamingChunkLoaded || agent.isPlayer != 0 || agent.hasEmployer))
			{
				Relationship relationship = this.GetRelationship(agent);
				// A relationship is saved only if it differs from its initial type. Unchanged
				// relationships produce no entry, so the saved lists hold only deviations.
				if (relationship.relTypeCode != relationship.initialRelTypeCode)
				{
					// When an ID is newly added to the list for its current status, it is removed
					// from the other six lists, so the new status replaces any older one. For
					// example, an ID saved as Friendly that is now Hostile moves from friendlyList
					// to hostileList. If the ID is already in the right list, nothing changes. A
					// status outside these seven cases writes nothing.
					switch (relationship.relTypeCode)
					{
					case relStatus.Aligned:
						if (!worldData.relsList[elementPosition].alignedList.Contains(agent.streamingChunkObjectID))
						{
							worldData.relsList[elementPosition].alignedList.Add(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].loyalList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].friendlyList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].submissiveList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].neutralList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].annoyedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].hostileList.Remove(agent.streamingChunkObjectID);
							break;
						}
						break;
					case relStatus.Loyal:
						if (!worldData.relsList[elementPosition].loyalList.Contains(agent.streamingChunkObjectID))
						{
							worldData.relsList[elementPosition].loyalList.Add(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].alignedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].friendlyList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].submissiveList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].neutralList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].annoyedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].hostileList.Remove(agent.streamingChunkObjectID);
							break;
						}
						break;
					case relStatus.Friendly:
						if (!worldData.relsList[elementPosition].friendlyList.Contains(agent.streamingChunkObjectID))
						{
							worldData.relsList[elementPosition].friendlyList.Add(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].alignedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].loyalList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].submissiveList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].neutralList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].annoyedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].hostileList.Remove(agent.streamingChunkObjectID);
							break;
						}
						break;
					case relStatus.Submissive:
						if (!worldData.relsList[elementPosition].submissiveList.Contains(agent.streamingChunkObjectID))
						{
							worldData.relsList[elementPosition].submissiveList.Add(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].alignedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].loyalList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].friendlyList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].neutralList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].annoyedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].hostileList.Remove(agent.streamingChunkObjectID);
							break;
						}
						break;
					case relStatus.Neutral:
						if (!worldData.relsList[elementPosition].neutralList.Contains(agent.streamingChunkObjectID))
						{
							worldData.relsList[elementPosition].neutralList.Add(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].alignedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].loyalList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].friendlyList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].submissiveList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].annoyedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].hostileList.Remove(agent.streamingChunkObjectID);
							break;
						}
						break;
					case relStatus.Annoyed:
						if (!worldData.relsList[elementPosition].annoyedList.Contains(agent.streamingChunkObjectID))
						{
							worldData.relsList[elementPosition].annoyedList.Add(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].alignedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].loyalList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].friendlyList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].submissiveList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].neutralList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].hostileList.Remove(agent.streamingChunkObjectID);
							break;
						}
						break;
					case relStatus.Hostile:
						if (!worldData.relsList[elementPosition].hostileList.Contains(agent.streamingChunkObjectID))
						{
							worldData.relsList[elementPosition].hostileList.Add(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].alignedList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].loyalList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].friendlyList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].submissiveList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].neutralList.Remove(agent.streamingChunkObjectID);
							worldData.relsList[elementPosition].annoyedList.Remove(agent.streamingChunkObjectID);
						}
						break;
					}
				}
				// The reverse direction is recorded only for non-player agents from a different
				// starting chunk. It goes into that agent's own streaming lists, which its own
				// SaveWorldDataRels later merges into its saved data.
				if (this.agent.startingChunk != agent.startingChunk && agent.isPlayer == 0)
				{
					Relationship relationship2 = agent.relationships.GetRelationship(this.agent);
					if (relationship2.relTypeCode != relationship2.initialRelTypeCode)
					{
						// Each status adds this agent's streamingChunkObjectID to the matching
						// streaming list of the other agent, skipping duplicates. Unlike the save
						// above, it is not removed from the other status lists.
						switch (relationship2.relTypeCode)
						{
						case relStatus.Aligned:
							if (agent.relationships.alignedStreamingList.Contains(this.agent.streamingChunkObjectID))
							{
								break;
							}
							agent.relationships.alignedStreamingList.Add(this.agent.streamingChunkObjectID);
							break;
						case relStatus.Loyal:
							if (agent.relationships.loyalStreamingList.Contains(this.agent.streamingChunkObjectID))
							{
								break;
							}
							agent.relationships.loyalStreamingList.Add(this.agent.streamingChunkObjectID);
							break;
						case relStatus.Friendly:
							if (agent.relationships.friendlyStreamingList.Contains(this.agent.streamingChunkObjectID))
							{
								break;
							}
							agent.relationships.friendlyStreamingList.Add(this.agent.streamingChunkObjectID);
							break;
						case relStatus.Submissive:
							if (agent.relationships.submissiveStreamingList.Contains(this.agent.streamingChunkObjectID))
							{
								break;
							}
							agent.relationships.submissiveStreamingList.Add(this.agent.streamingChunkObjectID);
							break;
						case relStatus.Neutral:
							if (agent.relationships.neutralStreamingList.Contains(this.agent.streamingChunkObjectID))
							{
								break;
							}
							agent.relationships.neutralStreamingList.Add(this.agent.streamingChunkObjectID);
							break;
						case relStatus.Annoyed:
							if (agent.relationships.annoyedStreamingList.Contains(this.agent.streamingChunkObjectID))
							{
								break;
							}
							agent.relationships.annoyedStreamingList.Add(this.agent.streamingChunkObjectID);
							break;
						case relStatus.Hostile:
							if (!agent.relationships.hostileStreamingList.Contains(this.agent.streamingChunkObjectID))
							{
								agent.relationships.hostileStreamingList.Add(this.agent.streamingChunkObjectID);
							}
							break;
						}
					}
				}
			}
		}
		// Entries that other agents queued here, plus anything loaded earlier, are merged into the
		// saved lists with duplicate checks. Entries are not removed from other status lists at
		// this stage.
		for (int j = 0; j < this.alignedStreamingList.Count; j++)
		{
			if (!worldData.relsList[elementPosition].alignedList.Contains(this.alignedStreamingList[j]))
			{
				worldData.relsList[elementPosition].alignedList.Add(this.alignedStreamingList[j]);
			}
		}
		for (int k = 0; k < this.loyalStreamingList.Count; k++)
		{
			if (!worldData.relsList[elementPosition].loyalList.Contains(this.loyalStreamingList[k]))
			{
				worldData.relsList[elementPosition].loyalList.Add(this.loyalStreamingList[k]);
			}
		}
		for (int l = 0; l < this.friendlyStreamingList.Count; l++)
		{
			if (!worldData.relsList[elementPosition].friendlyList.Contains(this.friendlyStreamingList[l]))
			{
				worldData.relsList[elementPosition].friendlyList.Add(this.friendlyStreamingList[l]);
			}
		}
		for (int m = 0; m < this.submissiveStreamingList.Count; m++)
		{
			if (!worldData.relsList[elementPosition].submissiveList.Contains(this.submissiveStreamingList[m]))
			{
				worldData.relsList[elementPosition].submissiveList.Add(this.submissiveStreamingList[m]);
			}
		}
		for (int n = 0; n < this.neutralStreamingList.Count; n++)
		{
			if (!worldData.relsList[elementPosition].neutralList.Contains(this.neutralStreamingList[n]))
			{
				worldData.relsList[elementPosition].neutralList.Add(this.neutralStreamingList[n]);
			}
		}
		for (int num = 0; num < this.annoyedStreamingList.Count; num++)
		{
			if (!worldData.relsList[elementPosition].annoyedList.Contains(this.annoyedStreamingList[num]))
			{
				worldData.relsList[elementPosition].annoyedList.Add(this.annoyedStreamingList[num]);
			}
		}
		for (int num2 = 0; num2 < this.hostileStreamingList.Count; num2++)
		{
			if (!worldData.relsList[elementPosition].hostileList.Contains(this.hostileStreamingList[num2]))
			{
				worldData.relsList[elementPosition].hostileList.Add(this.hostileStreamingList[num2]);
			}
		}
	}

	/// <summary>
	/// Appends each of the seven saved status lists into the matching in-memory streaming list, in
	/// the same order. Nothing is cleared or deduplicated here, so a second load without
	/// RevertAllVars in between doubles the entries.
	/// </summary>
	public void LoadWorldDataRels(WorldDataAgent worldData, int elementPosition)
	{
		for (int i = 0; i < worldData.relsList[elementPosition].alignedList.Count; i++)
		{
			this.alignedStreamingList.Add(worldData.relsList[elementPosition].alignedList[i]);
		}
		for (int j = 0; j < worldData.relsList[elementPosition].loyalList.Count; j++)
		{
			this.loyalStreamingList.Add(worldData.relsList[elementPosition].loyalList[j]);
		}
		for (int k = 0; k < worldData.relsList[elementPosition].friendlyList.Count; k++)
		{
			this.friendlyStreamingList.Add(worldData.relsList[elementPosition].friendlyList[k]);
		}
		for (int l = 0; l < worldData.relsList[elementPosition].submissiveList.Count; l++)
		{
			this.submissiveStreamingList.Add(worldData.relsList[elementPosition].submissiveList[l]);
		}
		for (int m = 0; m < worldData.relsList[elementPosition].neutralList.Count; m++)
		{
			this.neutralStreamingList.Add(worldData.relsList[elementPosition].neutralList[m]);
		}
		for (int n = 0; n < worldData.relsList[elementPosition].annoyedList.Count; n++)
		{
			this.annoyedStreamingList.Add(worldData.relsList[elementPosition].annoyedList[n]);
		}
		for (int num = 0; num < worldData.relsList[elementPosition].hostileList.Count; num++)
		{
			this.hostileStreamingList.Add(worldData.relsList[elementPosition].hostileList[num]);
		}
	}

	/// <summary>
	/// Caches the GameController and the sibling Agent component, which every other method here
	/// depends on. It also prefills RelList2 so that AddToRelList2 can index it by agentID straight
	/// away.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.agent = base.GetComponent<Agent>();
		// The 150 slots cover agentIDs 0 to 149. AddToRelList2 grows the list only for IDs of 150
		// or more.
		for (int i = 0; i < 150; i++)
		{
			this.RelList2.Add(new Relationship());
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Decides which ObjectReal objects the agent takes interest in, adds a full-value Interest for
	/// each one, and sets up patrol routes. If an owner-bound CuriousObject agent ends up with no
	/// interests, its default goal is changed to a wander goal.
	/// </summary>
	public void SetupInterests()
	{
		// The roll is made once per call and applies to every object. When it comes up false,
		// agents in non-Normal chunks are limited to nearby objects (see below).
		bool flag = this.gc.percentChance(50);
		foreach (ObjectReal objectReal in this.gc.objectRealList)
		{
			bool flag2 = false;
			// On the HomeBase level, an object is of interest only when its extraVar is non-zero
			// and equal to the agent's extraVar. None of the ownership or distance rules below
			// apply there.
			if (this.gc.levelType == "HomeBase")
			{
				if (objectReal.extraVar == this.agent.extraVar && objectReal.extraVar != 0)
				{
					flag2 = true;
				}
			}
			else
			{
				// An object must not be flagged noInterest, and its prisonObject must equal the
				// agent's prisoner value. Walls are skipped unless the agent's prisoner value is
				// non-zero.
				if (!objectReal.noInterest && this.agent.prisoner == objectReal.prisonObject && (!objectReal.objectWall || this.agent.prisoner != 0))
				{
					// Ownership is read from the tiles under both the agent and the object, not
					// only from the object and the agent themselves.
					TileData tileData = this.gc.tileInfo.GetTileData(this.agent.tr.position);
					TileData tileData2 = this.gc.tileInfo.GetTileData(objectReal.tr.position);
					// Objects owned by someone other than the agent count only if the agent stands
					// on a tile with that same owner and the object shares the agent's starting
					// chunk. They are also excluded when the object's tile is unowned, the agent's
					// tile is owned, and the agent has no ownerID. For example: object owner 3,
					// agent ownerID 0, both tiles owned by 3, same chunk, gives interest.
					if (objectReal.owner > 0 && objectReal.owner != this.agent.ownerID)
					{
						if ((tileData2.owner != 0 || tileData.owner <= 0 || this.agent.ownerID != 0) && tileData.owner == objectReal.owner && objectReal.startingChunk == this.agent.startingChunk)
						{
							flag2 = true;
						}
					}
					else if (objectReal.owner <= 0 || objectReal.owner != this.agent.ownerID || this.agent.startingChunk == objectReal.startingChunk)
					{
						// In this branch the object is unowned or owned by the agent's own
						// ownerID. Unowned objects are dropped if the agent has an ownerID or
						// stands on an owned tile. Any object is dropped if it sits on an unowned
						// tile while the agent stands on an owned tile with no ownerID.
						if (objectReal.owner != 0 || this.agent.ownerID <= 0)
						{
							if (objectReal.owner != 0 || tileData.owner <= 0)
							{
								if (tileData2.owner != 0 || tileData.owner <= 0 || this.agent.ownerID != 0)
								{
									// All accepted objects in the non-HomeBase path must share the
									// agent's starting chunk.
									if (objectReal.startingChunk == this.agent.startingChunk)
									{
										flag2 = true;
									}
								}
							}
						}
					}
				}
				// Outdoor objects are removed from interest when the agent's modProtectsProperty
				// is non-zero or the level feeling is one of these four.
				if (flag2 && !this.gc.tileInfo.IsIndoors(objectReal.tr.position) && (this.agent.oma.modProtectsProperty != 0 || this.gc.levelFeeling == "Lockdown" || this.gc.levelFeeling == "Riot" || this.gc.levelFeeling == "HarmAtIntervals" || this.gc.levelFeeling == "Ooze"))
				{
					flag2 = false;
				}
				// 10.24 is the distance cutoff. An object 12 units away is dropped when the roll
				// failed and the chunk size is not Normal. With a successful roll, or a Normal
				// chunk, distance is not checked.
				if (flag2 && this.agent.startingChunkReal != null && !flag && this.agent.startingChunkReal.chunkSize != "Normal" && Vector2.Distance(objectReal.tr.position, this.agent.tr.position) > 10.24f)
				{
					flag2 = false;
				}
			}
			if (flag2)
			{
				// The interest value starts at its maximum of 50. IncrementInterests only raises
				// values that are below the maximum.
				Interest interest = new Interest();
				interest.interestValue = 50f;
				interest.interestValueMax = 50f;
				interest.playfieldObject = objectReal;
				interest.playfieldObjectID = objectReal.objectRealID;
				this.agent.interests.Add(interest);
			}
		}
		// A patrolling agent without a route adopts the patrolNum of the nearest patrol point in
		// its own starting chunk.
		if (this.agent.patrolNum == 0 && this.agent.defaultGoalCode == goalType.Patrol)
		{
			PatrolPoint patrolPoint = null;
			// The starting best distance is 9999, so a point that far or farther is never picked,
			// and patrolNum stays 0.
			float num = 9999f;
			for (int i = 0; i < this.gc.patrolPointList.Count; i++)
			{
				PatrolPoint patrolPoint2 = this.gc.patrolPointList[i];
				float num2 = Vector2.Distance(this.agent.tr.position, patrolPoint2.tr.position);
				if (num2 < num && patrolPoint2.startingChunk == this.agent.startingChunk)
				{
					patrolPoint = patrolPoint2;
					num = num2;
				}
			}
			if (patrolPoint != null)
			{
				this.agent.patrolNum = patrolPoint.patrolNum;
			}
		}
		// For the agent's route and chunk, every matching point becomes a PatrolPointInterest and
		// is counted in totalPatrolPoints. The nearest one becomes curPatrolPoint.
		foreach (PatrolPoint patrolPoint3 in this.gc.patrolPointList)
		{
			if (this.agent.patrolNum == patrolPoint3.patrolNum && this.agent.startingChunk == patrolPoint3.startingChunk && this.agent.curPatrolPoint == -1)
			{
				float num3 = 999999f;
				PatrolPoint patrolPoint4 = null;
				foreach (PatrolPoint patrolPoint5 in this.gc.patrolPointList)
				{
					if (this.agent.patrolNum == patrolPoint5.patrolNum && this.agent.startingChunk == patrolPoint5.startingChunk)
					{
						this.agent.patrolPointInterests.Add(new PatrolPointInterest
						{
							patrolPoint = patrolPoint5
						});
						this.agent.totalPatrolPoints++;
						if (Vector2.Distance(this.agent.tr.position, patrolPoint5.tr.position) < num3)
						{
							num3 = Vector2.Distance(this.agent.tr.position, patrolPoint5.tr.position);
							patrolPoint4 = patrolPoint5;
						}
					}
				}
				// Setting curPatrolPoint makes the -1 check fail for later outer points. As long
				// as pointNum is not -1, the inner pass runs only once.
				this.agent.curPatrolPoint = patrolPoint4.pointNum;
			}
		}
		// The fallback applies only to owner-bound agents whose default goal is CuriousObject and
		// who found no interest. The indoor check uses their starting position, not their current
		// one.
		if (this.agent.interests.Count == 0 && this.agent.defaultGoal == "CuriousObject" && this.agent.ownerID > 0)
		{
			if (this.gc.tileInfo.IsIndoors(this.agent.startingPosition))
			{
				this.agent.SetDefaultGoal("WanderInOwnedProperty");
				return;
			}
			this.agent.SetDefaultGoal("Wander");
		}
	}

	/// <summary>
	/// Raises each object interest and patrol point interest that is below its maximum by
	/// Time.deltaTime. When called once per frame, this is one unit per second.
	/// </summary>
	public void IncrementInterests()
	{
		List<Interest> interests = this.agent.interests;
		for (int i = 0; i < interests.Count; i++)
		{
			Interest interest = this.agent.interests[i];
			if (interest.interestValue < interest.interestValueMax)
			{
				// The maximum is checked before the add, so a value can pass it by up to one
				// frame. For example, 49.99 plus 0.02 gives 50.01, which then stops rising.
				interest.interestValue += Time.deltaTime;
			}
		}
		List<PatrolPointInterest> patrolPointInterests = this.agent.patrolPointInterests;
		for (int j = 0; j < patrolPointInterests.Count; j++)
		{
			PatrolPointInterest patrolPointInterest = this.agent.patrolPointInterests[j];
			if (patrolPointInterest.interestValue < patrolPointInterest.interestValueMax)
			{
				patrolPointInterest.interestValue += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Stores newRel in RelList2 at the index given by myAgent.agentID, growing the list with empty
	/// Relationship objects when the ID is past its end.
	/// </summary>
	public void AddToRelList2(Agent myAgent, Relationship newRel)
	{
		if (myAgent.agentID >= 150 && myAgent.agentID >= this.RelList2.Count)
		{
			// Example: with Count 150 and agentID 152, num is 3. Three entries are added, giving
			// Count 153, so index 152 becomes valid.
			int num = myAgent.agentID - this.RelList2.Count + 1;
			for (int i = 0; i < num; i++)
			{
				this.RelList2.Add(new Relationship());
			}
		}
		// Any record already in the slot is replaced, not merged.
		this.RelList2[myAgent.agentID] = newRel;
	}

	/// <summary>
	/// Makes sure this agent has a relationship to every other agent in agentListWithBackups,
	/// adding new ones to RelList and RelList2 and giving them a starting type.
	/// SetupRelationshipList2 relies on the RelList built here.
	/// </summary>
	public void SetupRelationshipList()
	{
		for (int i = 0; i < this.gc.agentListWithBackups.Count; i++)
		{
			// The agent never gets a relationship to itself.
			if (this.gc.agentListWithBackups[i].agentID != this.agent.agentID)
			{
				bool flag = true;
				Relationship relationship = null;
				bool flag2 = false;
				// For object agents the search and the type setup are skipped. Every other agent
				// gets a fresh Relationship with no type set and no SetRel call.
				if (!this.agent.objectAgent)
				{
					int j = 0;
					while (j < this.RelList.Count)
					{
						try
						{
							// In a streaming world, the match is by UID. The same UID with the
							// same agentID means the record is already current. The same UID with
							// a different agentID means the record is reverted and reused for the
							// new ID. Outside streaming, only agentID is compared.
							if (this.gc.streamingWorld)
							{
								if (this.RelList[j].agent.UID == this.gc.agentListWithBackups[i].UID)
								{
									if (this.RelList[j].agent.agentID == this.gc.agentListWithBackups[i].agentID)
									{
										flag = false;
										break;
									}
									relationship = this.RelList[j];
									flag2 = true;
									break;
								}
							}
							else if (this.RelList[j].agent.agentID == this.gc.agentListWithBackups[i].agentID)
							{
								flag = false;
								break;
							}
						}
						catch
						{
							// A failed comparison is logged, and the search continues with the
							// next record.
							Debug.LogError("SetupRelationshipList Error: " + this.agent + " - " + this.RelList[j].agent);
						}
						j++;
					}
				}
				if (flag)
				{
					Relationship relationship2 = null;
					// A reused record is already in RelList, so it is reverted but not added a
					// second time.
					if (flag2)
					{
						relationship2 = relationship;
						relationship2.RevertRelationship(false);
					}
					else
					{
						relationship2 = new Relationship();
					}
					relationship2.agent = this.gc.agentListWithBackups[i];
					relationship2.thisAgent = this.agent;
					if (!flag2)
					{
						this.RelList.Add(relationship2);
					}
					// RelList2 is always updated, so a reused record also becomes reachable at the
					// other agent's current agentID.
					this.AddToRelList2(relationship2.agent, relationship2);
					if (!this.agent.objectAgent)
					{
						// Starting types are computed only after loading is complete and when not
						// the server player. Otherwise the relationship is set to Neutral.
						if (this.gc.loadComplete && !this.gc.serverPlayer)
						{
							if (this.agent.playerColor == 0 && relationship2.agent.playerColor == 0)
							{
								relationship2.SetRelType("Neutral");
								relationship2.SetInitialRelType("Neutral");
								relationship2.relHate = 0f;
							}
							else if (this.agent.playerColor != 0 && relationship2.agent.playerColor != 0)
							{
								relationship2.SetRelType("Aligned");
								relationship2.SetInitialRelType("Aligned");
								relationship2.relHate = 0f;
							}
							else
							{
								Agent agent = this.agent;
								Agent agent2 = relationship2.agent;
								// In the mixed case, agent is the one with a non-zero playerColor
								// and agent2 is the other. agent2's oma setting for that player
								// color decides the type.
								if (relationship2.agent.playerColor != 0)
								{
									agent = relationship2.agent;
									agent2 = this.agent;
								}
								// Only colors 2, 3 and 4 set a type here. Any other color leaves
								// relType as the Relationship already had it before
								// SetInitialRelType copies it.
								if (agent.playerColor == 2)
								{
									relationship2.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer2));
								}
								if (agent.playerColor == 3)
								{
									relationship2.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer3));
								}
								if (agent.playerColor == 4)
								{
									relationship2.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer4));
								}
								relationship2.SetInitialRelType(relationship2.relType);
								// A Hateful starting type begins with relHate 5. Every other type
								// begins at 0.
								if (relationship2.relType == "Hateful")
								{
									relationship2.relHate = 5f;
								}
								else
								{
									relationship2.relHate = 0f;
								}
							}
						}
						else
						{
							relationship2.SetRelType("Neutral");
							relationship2.SetInitialRelType("Neutral");
							relationship2.relHate = 0f;
						}
						// The chosen type is also passed to objectMult.SetRel so that the agent's
						// objectMult holds the same value.
						this.agent.objectMult.SetRel(relationship2.agent, relationship2.relType);
					}
				}
			}
		}
	}

	/// <summary>
	/// For every record in RelList, makes sure the other agent holds a record pointing back at this
	/// agent, creating or reusing it with the same rules as SetupRelationshipList. Run it after
	/// SetupRelationshipList, whose RelList it walks.
	/// </summary>
	public void SetupRelationshipList2()
	{
		for (int i = 0; i < this.RelList.Count; i++)
		{
			Relationship relationship = this.RelList[i];
			try
			{
				if (relationship.agent.agentID != this.agent.agentID)
				{
					bool reverseMissing = true;
					Relationship staleReverse = null;
					bool foundByUID = false;
					if (!this.agent.objectAgent)
					{
						int j = 0;
						while (j < relationship.agent.relationships.RelList.Count)
						{
							try
							{
								// The same UID and agentID matching as in SetupRelationshipList is
								// applied, but to the other agent's RelList looking for this
								// agent.
								if (this.gc.streamingWorld)
								{
									if (relationship.agent.relationships.RelList[j].agent.UID == this.agent.UID)
									{
										if (relationship.agent.relationships.RelList[j].agent.agentID == this.agent.agentID)
										{
											reverseMissing = false;
											break;
										}
										staleReverse = relationship.agent.relationships.RelList[j];
										foundByUID = true;
										break;
									}
								}
								else if (relationship.agent.relationships.RelList[j].agent.agentID == this.agent.agentID)
								{
									reverseMissing = false;
									break;
								}
							}
							catch
							{
								Debug.LogError("Error adding relationship x: " + this.agent + " - " + relationship.agent);
							}
							j++;
						}
					}
					// reverseRel has agent set to this agent and thisAgent set to the other agent,
					// the mirror image of the forward record.
					if (reverseMissing)
					{
						Relationship reverseRel = null;
						if (foundByUID)
						{
							reverseRel = staleReverse;
							reverseRel.RevertRelationship(false);
						}
						else
						{
							reverseRel = new Relationship();
						}
						reverseRel.agent = this.agent;
						reverseRel.thisAgent = relationship.agent;
						// The player-color rules are symmetric, so the reverse record gets the
						// same starting type as the forward one, provided both are computed in the
						// same state.
						if (!this.agent.objectAgent)
						{
							if (this.gc.loadComplete && !this.gc.serverPlayer)
							{
								if (this.agent.playerColor == 0 && relationship.agent.playerColor == 0)
								{
									reverseRel.SetRelType("Neutral");
									reverseRel.SetInitialRelType("Neutral");
									reverseRel.relHate = 0f;
								}
								else if (this.agent.playerColor != 0 && relationship.agent.playerColor != 0)
								{
									reverseRel.SetRelType("Aligned");
									reverseRel.SetInitialRelType("Aligned");
									reverseRel.relHate = 0f;
								}
								else
								{
									Agent agent = this.agent;
									Agent agent2 = relationship.agent;
									if (relationship.agent.playerColor != 0)
									{
										agent = relationship.agent;
										agent2 = this.agent;
									}
									if (agent.playerColor == 2)
									{
										reverseRel.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer2));
									}
									if (agent.playerColor == 3)
									{
										reverseRel.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer3));
									}
									if (agent.playerColor == 4)
									{
										reverseRel.SetRelType(agent2.objectMult.GetRelFromInt(agent2.oma.relPlayer4));
									}
									reverseRel.SetInitialRelType(reverseRel.relType);
									if (reverseRel.relType == "Hateful")
									{
										reverseRel.relHate = 5f;
									}
									else
									{
										reverseRel.relHate = 0f;
									}
								}
							}
							else
							{
								reverseRel.SetRelType("Neutral");
								reverseRel.SetInitialRelType("Neutral");
								reverseRel.relHate = 0f;
							}
						}
						// Each registration step has its own try block, so a failure is logged
						// with a numbered message and the later steps still run.
						try
						{
							if (!foundByUID)
							{
								relationship.agent.relationships.RelList.Add(reverseRel);
							}
						}
						catch
						{
							Debug.LogError("Error adding relationship: " + this.agent + " - " + relationship.agent);
						}
						try
						{
							// This registers reverseRel in the other agent's RelList2 at this
							// agent's agentID, even when it was reused.
							relationship.agent.relationships.AddToRelList2(this.agent, reverseRel);
						}
						catch
						{
							Debug.LogError("Error adding relationship 2: " + this.agent + " - " + relationship.agent);
						}
						if (!this.agent.objectAgent)
						{
							try
							{
								relationship.agent.objectMult.SetRel(this.agent, reverseRel.relType);
							}
							catch
							{
								Debug.LogError("Error adding relationship 4: " + this.agent + " - " + relationship.agent);
							}
						}
					}
				}
			}
			catch
			{
				// This outer catch covers anything else that fails for one record, so the
				// remaining records are still processed.
				Debug.LogError("Error adding relationship 0: " + this.agent + " - " + relationship.agent);
			}
		}
	}

	/// <summary>
	/// Replaces every other agent's record about this agent with a fresh Neutral one that has zero
	/// hate and zero strikes, and sets this agent's side to Neutral with zero hate.
	/// resettingAllRelationships is raised while the reset runs and lowered shortly afterwards.
	/// </summary>
	public void ResetAllRelationships()
	{
		this.resettingAllRelationships = true;
		for (int i = 0; i < this.gc.agentListWithBackups.Count; i++)
		{
			Agent agent = this.gc.agentListWithBackups[i];
			for (int j = 0; j < agent.relationships.RelList.Count; j++)
			{
				Relationship relationship = agent.relationships.RelList[j];
				// Records are matched by object reference to this agent, not by agentID or UID.
				if (relationship.agent == this.agent)
				{
					agent.relationships.RelList.Remove(relationship);
					Relationship relationship2 = new Relationship();
					relationship2.agent = this.agent;
					relationship2.thisAgent = agent;
					relationship2.SetRelType("Neutral");
					relationship2.SetInitialRelType("Neutral");
					relationship2.relHate = 0f;
					agent.relationships.RelList.Add(relationship2);
					agent.relationships.AddToRelList2(this.agent, relationship2);
					// Strikes are cleared on the record that GetRelationship returns for this
					// agent.
					agent.relationships.GetRelationship(this.agent).relStrikes = 0;
					agent.objectMult.SetRel(this.agent, relationship2.relType);
					// This agent's own record toward the other agent is set through SetRel and
					// SetRelHate, not replaced.
					this.SetRel(agent, "Neutral");
					this.SetRelHate(agent, 0);
				}
			}
		}
		// The flag is lowered by the coroutine instead of here, so it stays true after the method
		// returns.
		base.StartCoroutine(this.ResetAllRelationships2());
	}

	/// <summary>
	/// Waits 0.1 seconds of scaled game time, then lowers resettingAllRelationships.
	/// </summary>
	private IEnumerator ResetAllRelationships2()
	{
		yield return new WaitForSeconds(0.1f);
		this.resettingAllRelationships = false;
		yield break;
	}

	/// <summary>
	/// Cached in Awake. Every method here reads agent lists, level settings and helpers through it.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// The Agent on the same GameObject, cached in Awake. It is the "this agent" side of every
	/// relationship.
	/// </summary>
	private Agent agent;

	/// <summary>
	/// Set at the start of ResetAllRelationships and cleared by ResetAllRelationships2 0.1 seconds
	/// later.
	/// </summary>
	public bool resettingAllRelationships;

	private Agent cantAddStrikesAgent;

	public bool joiningParty;

	public bool lastSawGoalSpecial;

	/// <summary>
	/// curTeamSize is reset to 0 by RevertAllVars.
	/// </summary>
	public int curTeamSize;

	/// <summary>
	/// timeSinceLastTeamSizeCheck is reset to 0 by RevertAllVars.
	/// </summary>
	public float timeSinceLastTeamSizeCheck;

	/// <summary>
	/// Reset to 0 by RevertAllVars.
	/// </summary>
	private int protectOwnedNoiseNum;

	private Coroutine recentMindControlAgentCoroutine;

	private Coroutine recentMindControlAgentInHoleCoroutine;

	/// <summary>
	/// Reset to false by RevertAllVars, along with defaultGoalCuriousObject.
	/// </summary>
	private bool checkedDefaultGoal;

	private bool defaultGoalCuriousObject;
}
