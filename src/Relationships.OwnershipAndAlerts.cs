/*
 * Decides how this agent reacts when another agent damages, uses or enters something: an object,
 * an item, a wall tile, a door or an agent body. OwnCheck reads the owner ID and chunk of the
 * affected thing from the tag type and applies exemptions that cancel the check or zero the
 * strikes. If the culprit is seen, it is then given hate or strikes; if only heard, a NoiseCrime
 * is filed on a nearby noise. Door reactions may start StopFollowing, which keeps the agent
 * following the intruder for a bounded number of ticks and then clears the follow job.
 * EnforcerCheck finds the nearest visible enforcer, EnforcerAlert lets an enforcer punish a crime
 * it perceived, and FollowerAlert turns employed followers against whoever clashes with their
 * employer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using UnityEngine.UI;
using Pathfinding;
using UnityEngine.Video;
using System.Xml.Serialization;
using UnityEngine.Networking;

public partial class Relationships : MonoBehaviour
{
	/// <summary>
	/// otherAgent is the culprit. tagType picks how affectedGameObject is read: 1 object on itself,
	/// 2 object on its parent (grandparent when extraSprite), 3 item, 4 wall tile, 5 agent, 6 agent
	/// on its grandparent. ownCheckType picks the reaction branch: "Agent", "Door" or the general
	/// one. fire is read only for "Fire" wall checks.
	/// </summary>
	public void OwnCheck(Agent otherAgent, GameObject affectedGameObject, int tagType, string ownCheckType, bool extraSprite, int strikes, Fire fire)
	{
		// Stays true unless an exemption below applies; false returns before any reaction.
		bool flag = true;
		// ownerID and num (the chunk) are later matched against this agent's ownerID and
		// startingChunk.
		int ownerID = 0;
		int num = 0;
		ObjectReal objectReal = null;
		Agent agent2 = null;
		// Set only for doors when this agent has no employer; it lets a heard door event lead to
		// following and a search indicator.
		bool flag2 = false;
		bool flag3 = false;
		bool flag4 = false;
		bool flag5 = false;
		bool flag6 = false;
		bool flag7 = false;
		bool flag8 = false;
		// A tagType outside 1 to 6 sets no flag, so ownerID and num stay 0 and agent2 stays null.
		switch (tagType)
		{
		case 1:
			flag3 = true;
			break;
		case 2:
			flag4 = true;
			break;
		case 3:
			flag5 = true;
			break;
		case 4:
			flag6 = true;
			break;
		case 5:
			flag7 = true;
			break;
		case 6:
			flag8 = true;
			break;
		}
		if (flag4 || flag3)
		{
			if (flag4)
			{
				if (extraSprite)
				{
					// With extraSprite the hit collider sits two levels below the ObjectReal
					// instead of one.
					objectReal = affectedGameObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					objectReal = affectedGameObject.transform.parent.GetComponent<ObjectReal>();
				}
			}
			else if (flag3)
			{
				objectReal = affectedGameObject.GetComponent<ObjectReal>();
			}
			// objectReal must have been found by now; a missing component would throw here.
			ownerID = objectReal.owner;
			num = objectReal.startingChunk;
			// Prison objects are exempt except doors, windows, cameras, laser emitters and safes,
			// and except when the check is "Operating".
			if (objectReal.prisonObject > 0 && objectReal.objectName != "Door" && objectReal.objectName != "Window" && objectReal.objectName != "SecurityCam" && objectReal.objectName != "LaserEmitter" && objectReal.objectName != "Safe" && ownCheckType != "Operating")
			{
				flag = false;
			}
			if (objectReal.noOwnCheck)
			{
				flag = false;
			}
			// Doors flagged openingOwnCheck are ignored when the opener is aligned, loyal,
			// friendly or submissive toward this agent.
			if (objectReal.objectName == "Door" && ((Door)objectReal).openingOwnCheck)
			{
				relStatus relCode = this.GetRelCode(otherAgent);
				if (relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Friendly || relCode == relStatus.Submissive)
				{
					flag = false;
				}
			}
			if (objectReal.objectName == "Window" && ownCheckType != "AgentBody" && ((Window)objectReal).reallyDestroyedWindow)
			{
				strikes = 0;
			}
			// Zeroing strikes does not cancel the check: a witnessed act then reaches the strikes
			// == 0 branch, which raises hate instead of adding strikes.
			if (objectReal.destroyForQuest != null || objectReal.useForQuest != null || this.agent.oma._modProtectsProperty == 1)
			{
				strikes = 0;
			}
			else if (objectReal.noStrikesIfDestroyed && objectReal.destroying && ownCheckType != "AgentBody")
			{
				strikes = 0;
			}
			else if (objectReal.noStrikesIfHit && ownCheckType != "AgentBody")
			{
				strikes = 0;
			}
			else if (!objectReal.strikeOnHit && !objectReal.destroying && strikes != 0 && objectReal != otherAgent.hoistingObject && !objectReal.tempCanOwnCheck)
			{
				flag = false;
			}
			// For this trait, breaking checks are cancelled on everything but intact doors;
			// "Operating" and "Security" checks still run.
			if (otherAgent.statusEffects.hasTrait("NoOwnCheckOnBreak") && ownCheckType != "Operating" && ownCheckType != "Security")
			{
				if (objectReal.objectName != "Door" || objectReal.destroying)
				{
					flag = false;
				}
			}
			if (objectReal.objectName == "Door" && ownCheckType != "AgentBody" && !this.agent.hasEmployer)
			{
				flag2 = true;
			}
		}
		else if (flag5)
		{
			// Items are judged by startingOwner, not by whoever holds them now.
			Item component = affectedGameObject.GetComponent<Item>();
			ownerID = component.startingOwner;
			num = component.startingChunk;
			if (component.prisonObject > 0)
			{
				flag = false;
			}
			// Agents with canStealProperty ignore item theft.
			if (this.agent.canStealProperty)
			{
				flag = false;
			}
		}
		else if (flag6)
		{
			// For "Fire" the owner and chunk come from the fire's recorded wall, not from a tile
			// lookup at the object's position.
			if (ownCheckType == "Fire")
			{
				ownerID = fire.wallOwner;
				num = fire.wallStartingChunk;
			}
			else
			{
				TileData tileData = this.gc.tileInfo.GetTileData(affectedGameObject.transform.position);
				ownerID = tileData.owner;
				num = tileData.chunkID;
			}
			if (this.agent.oma._modProtectsProperty == 1)
			{
				strikes = 0;
			}
			if (otherAgent.statusEffects.hasTrait("NoOwnCheckOnBreak"))
			{
				flag = false;
			}
		}
		else if (flag7)
		{
			// Agent targets carry no owner here, so ownerID and num stay 0.
			agent2 = affectedGameObject.GetComponent<Agent>();
		}
		else if (flag8)
		{
			agent2 = affectedGameObject.transform.parent.transform.parent.GetComponent<Agent>();
		}
		if (!flag)
		{
			return;
		}
		// "Agent" branch: reacts only when the victim agent2 is aligned to this agent and the
		// culprit is neither aligned nor loyal.
		if (ownCheckType == "Agent")
		{
			bool flag9 = false;
			bool flag10 = false;
			// flag10 marks the culprit as unseeable: invisible, ghost, or under a box this agent
			// has not seen through.
			if (otherAgent.invisible || otherAgent.ghost)
			{
				flag10 = true;
			}
			else if (otherAgent.underBox && !this.GetRelationship(otherAgent).sawUnderBox)
			{
				flag10 = true;
			}
			relStatus relCode2 = this.GetRelCode(agent2);
			relStatus relCode3 = this.GetRelCode(otherAgent);
			if (relCode2 == relStatus.Aligned && relCode3 != relStatus.Aligned)
			{
				if (relCode3 != relStatus.Loyal)
				{
					// Sight needs line of sight, vision bounds and a distance within LOSRange
					// divided by hardToSeeFromDistance; for example LOSRange 10 and a factor of 2
					// allow 5 units.
					if (this.agent.movement.HasLOSObjectNormal(otherAgent) && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && !flag10 && this.agent.movement.InVisionBoundsAgent(otherAgent))
					{
						flag9 = true;
					}
					Noise noise = null;
					Vector2 v = affectedGameObject.transform.position;
					List<Noise> noiseList = this.gc.noiseList;
					// Any noise within 7.4 of this agent and within 0.512 of the victim counts as
					// hearing the act.
					for (int i = 0; i < noiseList.Count; i++)
					{
						noise = this.gc.noiseList[i];
						if (Vector2.Distance(this.agent.curPosition, noise.curPosition) < 7.4f && Vector2.Distance(v, noise.curPosition) < 0.512f)
						{
							// The heard path uses 360-degree line-of-sight checks to both the
							// culprit and the spot, and fails when hearing is blocked.
							if (this.agent.movement.HasLOSObject360(otherAgent) && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && !flag10 && this.agent.movement.HasLOSPosition360(v) && this.agent.movement.InVisionBoundsAgent(otherAgent) && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
							{
								flag9 = true;
							}
							else
							{
								// If the culprit is not confirmed, the noise is kept alive for 5
								// seconds with a NoiseCrime at range 7.4 and volume 1, and
								// slowAIWait is zeroed.
								noise.timeLeft = 5f;
								NoiseCrime noiseCrime = new NoiseCrime();
								noiseCrime.criminal = otherAgent;
								if (otherAgent != null)
								{
									noiseCrime.hasCriminal = true;
								}
								noiseCrime.victim = this.agent;
								noiseCrime.playfieldObject = agent2;
								this.agent.brainUpdate.slowAIWait = 0;
								noise.noiseCrimes.Add(noiseCrime);
								noise.noiseDistance = 7.4f;
								noise.volume = 1f;
								noise.initialPause = noise.standardInitialPause;
								if (strikes == 0)
								{
									this.agent.cantSleep = true;
								}
							}
						}
					}
					// Several noises may each set flag9, but hate is applied once.
					if (flag9)
					{
						this.SetRelHate(otherAgent, 5);
					}
				}
			}
		}
		else if (ownCheckType != "Door")
		{
			// General branch for every ownCheckType except "Agent" and "Door".
			relStatus relCode4 = this.GetRelCode(otherAgent);
			bool flag11 = false;
			// flag11: the culprit is being arrested by an enforcer, which lets an enforcer react
			// whatever the relationship.
			if (otherAgent.hasArrestingAgent && otherAgent.arrestingAgent.enforcer)
			{
				flag11 = true;
			}
			// Reacts when the culprit is neither aligned nor loyal and one of these holds: the
			// owner matches (ownerID nonzero and equal, or 99, and the same chunk unless ownerID
			// is 255); this agent is an enforcer and the culprit is not aboveTheLaw or
			// upperCrusty; or an enforcer and ownerID 888. An enforcer with flag11 reacts
			// regardless. Example: object owner 3 in chunk 12 matches agent owner 3 in chunk 12,
			// but not in chunk 7.
			if (((this.agent.ownerID != 0 && ((this.agent.ownerID == ownerID || this.agent.ownerID == 99) && (this.agent.startingChunk == num || this.agent.ownerID == 255))) || (this.agent.enforcer && !otherAgent.aboveTheLaw && !otherAgent.upperCrusty) || (this.agent.enforcer && ownerID == 888)) && (relCode4 != relStatus.Aligned && relCode4 != relStatus.Loyal) || (this.agent.enforcer && flag11))
			{
				bool flag12 = false;
				bool flag13 = false;
				if (otherAgent.invisible || otherAgent.ghost)
				{
					flag13 = true;
				}
				else if (otherAgent.underBox && !this.GetRelationship(otherAgent).sawUnderBox)
				{
					flag13 = true;
				}
				Vector2 v2 = affectedGameObject.transform.position;
				// For fire, sight also needs line of sight to the wall helper. An enforcer that
				// did not see it returns before any hearing check.
				if (ownCheckType == "Fire")
				{
					if (fire.ownCheckWallHelper != null && this.agent.movement.HasLOSObjectNormal(otherAgent) && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && !flag13 && this.agent.movement.HasLOSPositionNormal(fire.ownCheckWallHelper.position) && this.agent.movement.InVisionBoundsAgent(otherAgent))
					{
						flag12 = true;
					}
					if (this.agent.enforcer && !flag12)
					{
						return;
					}
				}
				else if (this.agent.movement.HasLOSObjectNormal(otherAgent) && !flag13 && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && this.agent.movement.InVisionBoundsAgent(otherAgent) && this.agent.movement.InVisionBoundsPos(v2))
				{
					flag12 = true;
				}
				// A door counts as seen whenever the culprit is visible, even outside the object's
				// bounds. The empty catch makes a missing ObjectReal count as not a door.
				if (this.agent.movement.HasLOSObjectNormal(otherAgent) && !flag13 && this.agent.movement.InVisionBoundsAgent(otherAgent))
				{
					try
					{
						if (affectedGameObject.GetComponent<ObjectReal>().objectName == "Door")
						{
							flag12 = true;
						}
					}
					catch
					{
					}
				}
				Noise noise2 = null;
				List<Noise> noiseList2 = this.gc.noiseList;
				for (int j = 0; j < noiseList2.Count; j++)
				{
					noise2 = this.gc.noiseList[j];
					// A noise qualifies if this agent is within its range, or if it is bullet
					// noise and the culprit is within 10.8, or if the culprit is within range of
					// this agent and within 0.96 of the noise.
					if (Vector2.Distance(this.agent.curPosition, noise2.curPosition) < noise2.noiseDistance || (noise2.bulletMadeNoise && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) < 10.8f) || (Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) < noise2.noiseDistance && Vector2.Distance(otherAgent.curPosition, noise2.curPosition) < 0.96f))
					{
						// The noise must also be near the object: 0.512 normally, 2.048 for
						// volume-3 explosions, 0.768 for walls. "Security" accepts any qualifying
						// noise.
						if (Vector2.Distance(v2, noise2.curPosition) < 0.512f || (ownCheckType == "Explosion" && noise2.volume == 3f && Vector2.Distance(v2, noise2.curPosition) < 2.048f) || (flag6 && Vector2.Distance(v2, noise2.curPosition) < 0.768f) || ownCheckType == "Security")
						{
							// Only fresh noises (timeTotal 0) are handled, and every path below
							// breaks out of the loop, so at most one noise is used.
							if (noise2.timeTotal == 0f)
							{
								if (this.agent.movement.HasLOSObject360(otherAgent) && !flag13 && Vector2.Distance(this.agent.curPosition, otherAgent.curPosition) <= this.agent.LOSRange / otherAgent.hardToSeeFromDistance && this.agent.movement.HasLOSPosition360(v2) && this.agent.movement.InVisionBoundsAgent(otherAgent) && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
								{
									flag12 = true;
								}
								else
								{
									bool flag14 = false;
									// A guarding enforcer does not raise an enforcer alert over a
									// PowerBox or ATMMachine.
									if (this.agent.enforcer && this.agent.guardingSomething && objectReal != null)
									{
										if (objectReal.objectName == "PowerBox" || objectReal.objectName == "ATMMachine")
										{
											flag14 = true;
										}
									}
									bool flag15 = false;
									// Enforcers with modVigilant 3 raise no alert for walls.
									if (this.agent.enforcer && !flag14 && (!flag6 || this.agent.modVigilant != 3))
									{
										this.gc.EnforcerAlert(otherAgent, noise2.noiseDistance, noise2.curPosition, strikes);
										// When the culprit is hostile, this agent's ownerID is 0
										// or 99, or its chunk is nonzero and differs from the
										// object's, no NoiseCrime is filed after the alert.
										if (this.GetRelCode(otherAgent) == relStatus.Hostile || this.agent.ownerID == 0 || this.agent.ownerID == 99 || (this.agent.startingChunk != num && this.agent.startingChunk != 0))
										{
											flag15 = true;
										}
									}
									if (!flag15)
									{
										noise2.timeLeft = 5f;
										NoiseCrime noiseCrime2 = new NoiseCrime();
										noiseCrime2.criminal = otherAgent;
										if (otherAgent != null)
										{
											noiseCrime2.hasCriminal = true;
										}
										noiseCrime2.victim = this.agent;
										noiseCrime2.playfieldObject = objectReal;
										this.agent.brainUpdate.slowAIWait = 0;
										// The tutorial level always files exactly one strike.
										if (this.gc.levelType == "Tutorial")
										{
											noiseCrime2.strikes = 1;
										}
										else
										{
											noiseCrime2.strikes = strikes;
										}
										noise2.noiseCrimes.Add(noiseCrime2);
										noise2.state = 0;
										noise2.initialPause = noise2.standardInitialPause;
										// Bullet noise is moved to the culprit's position so
										// investigators head there.
										if (noise2.bulletMadeNoise)
										{
											noise2.curPosition = otherAgent.curPosLateUpdate;
										}
										if (strikes == 0 && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
										{
											this.agent.cantSleep = true;
										}
										// For bodies, a living culprit with positive strikes gets
										// 2. criminal2 is the agent that just hit the culprit, if
										// that agent is not this one, not invisible and not a
										// dummy; otherwise it is the culprit's visible opponent.
										if (ownCheckType == "AgentBody")
										{
											if (strikes > 0 && !otherAgent.objectMultAgent._dead)
											{
												noiseCrime2.strikes = 2;
											}
											if (otherAgent.hasJustHitByAgent && otherAgent.justHitByAgent != this.agent && !otherAgent.justHitByAgent.invisible && !otherAgent.justHitByAgent.isDummy)
											{
												noiseCrime2.criminal2 = otherAgent.justHitByAgent;
												noiseCrime2.hasCriminal2 = true;
											}
											if (noiseCrime2.criminal2 == null && otherAgent.opponent != null && otherAgent.opponent != this.agent && !otherAgent.opponent.invisible)
											{
												noiseCrime2.criminal2 = otherAgent.opponent;
												noiseCrime2.hasCriminal2 = true;
											}
										}
									}
								}
								// Only doors with flag2 go on to follow or search. An invisible
								// culprit, blocked hearing without sight, or a haunted agent stops
								// here.
								if (!flag2 || otherAgent.statusEffects.hasStatusEffect("Invisible") || (!flag12 && this.agent.statusEffects.hasStatusEffect("HearingBlocked")) || this.agent.haunted)
								{
									break;
								}
								TileData tileData2 = this.gc.tileInfo.GetTileData(otherAgent.tr.position);
								// Follows only when the culprit is indoors in the door's chunk.
								// StopFollowing "Door" gives up after 8 waits of 0.5 seconds.
								if (tileData2 != null && this.gc.tileInfo.IsIndoors(otherAgent.tr.position) && num == tileData2.chunkID)
								{
									this.agent.job = "Follow";
									this.agent.jobCode = jobType.Follow;
									this.agent.SetFollowing(otherAgent);
									base.StartCoroutine(this.StopFollowing("Door", otherAgent));
								}
								try
								{
									// An empty goal list throws here; the catch still spawns the
									// search indicator.
									if (this.agent.brain.Goals[0].goalCode != goalType.Battle && this.agent.brain.Goals[0].goalCode != goalType.Flee)
									{
										base.StartCoroutine(this.SpawnSearchIndicatorLate());
									}
									break;
								}
								catch
								{
									base.StartCoroutine(this.SpawnSearchIndicatorLate());
									break;
								}
							}
						}
					}
				}
				if (flag12)
				{
					bool flag16 = true;
					// Enforcers not answering an arrest act only on neutral, annoyed or friendly
					// culprits who are neither enforcers nor copsDontCare.
					if (this.agent.enforcer && !flag11)
					{
						switch (relCode4)
						{
						case relStatus.Neutral:
						case relStatus.Annoyed:
						case relStatus.Friendly:
							if (otherAgent.enforcer || otherAgent.copsDontCare)
							{
								flag16 = false;
							}
							break;
						default:
							flag16 = false;
							break;
						}
					}
					if (flag16)
					{
						// A living body culprit with positive strikes gets 2 strikes. One more
						// agent also gets 2: the one who just hit it, or failing that its
						// opponent, within the same enforcer exemptions.
						if (ownCheckType == "AgentBody")
						{
							if (strikes > 0 && !otherAgent.objectMultAgent._dead && !otherAgent.statusEffects.hasTrait("NoOwnCheckOnBreak"))
							{
								this.SetStrikes(otherAgent, 2);
							}
							bool flag17 = false;
							if (otherAgent.hasJustHitByAgent && otherAgent.justHitByAgent != this.agent && !otherAgent.justHitByAgent.invisible && !otherAgent.justHitByAgent.isDummy && !otherAgent.justHitByAgent.statusEffects.hasTrait("NoOwnCheckOnBreak"))
							{
								bool flag18 = true;
								if (this.agent.enforcer && !flag11 && (otherAgent.justHitByAgent.enforcer || otherAgent.justHitByAgent.copsDontCare))
								{
									flag18 = false;
								}
								if (flag18)
								{
									this.SetStrikes(otherAgent.justHitByAgent, 2);
									flag17 = true;
								}
							}
							if (!flag17 && otherAgent.opponent != null && otherAgent.opponent != this.agent && !otherAgent.opponent.invisible && !otherAgent.opponent.statusEffects.hasTrait("NoOwnCheckOnBreak"))
							{
								bool flag19 = true;
								if (this.agent.enforcer && !flag11 && (otherAgent.opponent.enforcer || otherAgent.opponent.copsDontCare))
								{
									flag19 = false;
								}
								if (flag19)
								{
									this.SetStrikes(otherAgent.opponent, 2);
								}
							}
						}
						else if (strikes == 0)
						{
							if (this.agent.enforcer && flag11)
							{
								this.SetRel(otherAgent, "Hateful");
							}
							this.SetRelHate(otherAgent, 5);
						}
						else if (strikes > 0)
						{
							this.AddStrikes(otherAgent, strikes);
						}
					}
				}
			}
		}
		else
		{
			TileData tileData3 = otherAgent.curTileData;
			relStatus relCode5 = this.GetRelCode(otherAgent);
			// Requires tagType 1 or 2 with a Door, so that objectReal is set and castable.
			Door door = (Door)objectReal;
			bool flag20 = false;
			if (otherAgent.hasEmployer && otherAgent.employer.ownersNotHostile)
			{
				flag20 = true;
			}
			bool flag21 = false;
			// flag21: non-player agents from the DeportationCenter chunk lose the friendly and
			// same-chunk exemptions.
			if (otherAgent.startingChunkRealDescription == "DeportationCenter" && otherAgent.isPlayer == 0)
			{
				flag21 = true;
			}
			// The next three returns require a matching owner (equal or 99) and the same chunk;
			// unlike the general branch, 255 gives no exemption here.
			if (this.agent.ownerID == 0)
			{
				return;
			}
			if (this.agent.ownerID != ownerID && this.agent.ownerID != 99)
			{
				return;
			}
			if (this.agent.startingChunk != num)
			{
				return;
			}
			if (door.canComeIn)
			{
				return;
			}
			if (relCode5 == relStatus.Friendly && !flag21)
			{
				return;
			}
			if (relCode5 == relStatus.Aligned || relCode5 == relStatus.Loyal)
			{
				return;
			}
			// Hate of 5 or more means the agent already reacts, so nothing more is done.
			if (this.GetRelHate(otherAgent) >= 5f)
			{
				return;
			}
			if (relCode5 == relStatus.Submissive)
			{
				return;
			}
			if (door.outsideDoor && otherAgent.startingChunk == this.agent.startingChunk && !flag21)
			{
				return;
			}
			if (otherAgent.enforcer && otherAgent.isPlayer == 0)
			{
				return;
			}
			if (otherAgent.firefighter && otherAgent.isPlayer == 0)
			{
				return;
			}
			if (otherAgent.fightsFires && this.agent.fireChunkTime > 0f)
			{
				return;
			}
			// Proceeds only if the property is protected (mod value 1 or extraVar 2) and neither
			// the culprit nor its employer has ownersNotHostile, or if it is a prison object and
			// the culprit comes from another chunk.
			if (!(((this.agent.oma._modProtectsProperty == 1 || objectReal.extraVar == 2) && !otherAgent.ownersNotHostile && !flag20) || (objectReal.prisonObject > 0 && otherAgent.startingChunk != this.agent.startingChunk)))
			{
				return;
			}
			if (this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
			{
				return;
			}
			// Guards follow an intruder within 1.92 of the door or in line of sight. StopFollowing
			// "DoorSetHate" polls every 0.1 seconds for up to 40 rounds and sets hate whenever the
			// intruder is seen.
			if (this.agent.mostRecentGoalCode == goalType.Guard)
			{
				bool flag22 = false;
				if (otherAgent.invisible || otherAgent.ghost)
				{
					flag22 = true;
				}
				else if (otherAgent.underBox && !this.GetRelationship(otherAgent).sawUnderBox)
				{
					flag22 = true;
				}
				if ((Vector2.Distance(this.agent.curPosition, affectedGameObject.transform.position) < 1.92f || this.agent.movement.HasLOSAgent(otherAgent)) && !flag22 && this.agent.following == null)
				{
					TileData tileData4 = this.gc.tileInfo.GetTileData(otherAgent.tr.position);
					if (tileData4 != null && this.gc.tileInfo.IsIndoors(otherAgent.tr.position) && num == tileData4.chunkID)
					{
						this.agent.job = "Follow";
						this.agent.jobCode = jobType.Follow;
						this.agent.SetFollowing(otherAgent);
						base.StartCoroutine(this.StopFollowing("DoorSetHate", otherAgent));
					}
				}
			}
			else
			{
				bool flag23 = false;
				if (otherAgent.invisible || otherAgent.ghost)
				{
					flag23 = true;
				}
				else if (otherAgent.underBox && !this.GetRelationship(otherAgent).sawUnderBox)
				{
					flag23 = true;
				}
				// Non-guards only set hate when they see the intruder right away.
				if (this.agent.movement.HasLOSObject(otherAgent, "Normal") && !flag23 && this.agent.movement.InVisionBoundsAgent(otherAgent))
				{
					this.SetRelHate(otherAgent, 5);
				}
			}
		}
	}

	/// <summary>
	/// Keeps this agent following for as long as followType allows. "Door" runs 8 rounds of 0.5
	/// seconds and "DoorSetHate" 40 rounds of 0.1 seconds. "Hack" checks every frame while
	/// gettingHacked stays true. Any other type waits once for 0.5 seconds. The loop ends early if
	/// the agent stops following anyone or the followed agent turns invisible.
	/// </summary>
	public IEnumerator StopFollowing(string followType, Agent followingAgent)
	{
		this.agent.doorFollow = true;
		int myTime = 0;
		bool gettingHacked = false;
		if (followType == "Hack")
		{
			gettingHacked = true;
		}
		for (;;)
		{
			if (this.agent.following == null)
			{
				this.agent.doorFollow = false;
			}
			else if (followType == "Hack")
			{
				// The hack continues while the followed agent is operating, someone interacts with
				// this agent, or the followed agent is not a player. Seeing the followed agent
				// then adds hate 5 and ends the loop.
				if (this.agent.following.isOperating || this.agent.interactingAgent != null || this.agent.following.isPlayer == 0)
				{
					gettingHacked = true;
					if (this.agent.movement.HasLOSAgent(this.agent.following))
					{
						this.agent.relationships.AddRelHate(this.agent.following, 5);
						gettingHacked = false;
					}
				}
				else
				{
					gettingHacked = false;
				}
				yield return null;
			}
			else if (followType == "DoorSetHate")
			{
				// Checks this agent's own underBox, not the followed agent's.
				if (this.agent.following.invisible || this.agent.underBox)
				{
					this.agent.doorFollow = false;
				}
				else
				{
					if (this.agent.movement.HasLOSAgent(followingAgent))
					{
						this.SetRelHate(followingAgent, 5);
					}
					yield return new WaitForSeconds(0.1f);
				}
			}
			else if (this.agent.following.invisible)
			{
				this.agent.doorFollow = false;
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}
			// The counter advances after every round, including a round that clears doorFollow
			// without yielding.
			int num = myTime;
			myTime = num + 1;
			if (!this.agent.doorFollow)
			{
				break;
			}
			if (followType == "Door" && myTime < 8)
			{
				continue;
			}
			if (followType == "DoorSetHate" && myTime < 40)
			{
				continue;
			}
			if (followType != "Hack" || !gettingHacked)
			{
				break;
			}
		}
		// The job is cleared only if it is still "Follow", so a job set meanwhile is kept.
		this.agent.SetFollowing(null);
		this.agent.doorFollow = false;
		if (this.agent.job == "Follow")
		{
			this.agent.job = "";
			this.agent.jobCode = jobType.None;
		}
		yield break;
	}

	/// <summary>
	/// Waits 0.1 seconds before showing the "Search" indicator over this agent.
	/// </summary>
	public IEnumerator SpawnSearchIndicatorLate()
	{
		yield return new WaitForSeconds(0.1f);
		this.gc.spawnerMain.SpawnStateIndicator(this.agent, "Search");
		yield break;
	}

	/// <summary>
	/// Returns the nearest enforcer, other than this agent, that is alive, not invisible, not a
	/// ghost, inside vision bounds, within LOSRange divided by hardToSeeFromDistance, and in
	/// 360-degree line of sight. Returns null if none qualifies or if this agent is itself an
	/// enforcer. The strict less-than keeps the first found on a distance tie.
	/// </summary>
	public Agent EnforcerCheck()
	{
		float num = 1000000f;
		Agent result = null;
		List<Agent> activeBrainAgentList = this.gc.activeBrainAgentList;
		for (int i = 0; i < activeBrainAgentList.Count; i++)
		{
			if (this.gc.activeBrainAgentList[i].enforcer)
			{
				Agent agent = this.gc.activeBrainAgentList[i];
				if (agent.agentID != this.agent.agentID)
				{
					if (!this.agent.enforcer)
					{
						if (!agent.invisible)
						{
							if (!agent.ghost)
							{
								if (!agent.objectMultAgent._dead)
								{
									if (this.agent.movement.InVisionBoundsAgent(agent))
									{
										float num2 = Vector2.Distance(this.agent.curPosition, agent.curPosition);
										if (num2 <= this.agent.LOSRange / agent.hardToSeeFromDistance)
										{
											if (num2 < num)
											{
												if (this.agent.movement.HasLOSObject360(agent))
												{
													num = num2;
													result = agent;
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
		return result;
	}

	/// <summary>
	/// Exits if the criminal is above the law, upper crusty, invisible, a ghost, or has
	/// CopsDontCare, or if the victim has CopsDontCare.
	/// </summary>
	public void EnforcerAlert(Agent criminal, float noiseDist, Vector2 noisePos, int numStrikes, Agent victim)
	{
		bool flag = false;
		if (victim != null && victim.statusEffects.hasTrait("CopsDontCare"))
		{
			flag = true;
		}
		if (criminal.aboveTheLaw || criminal.upperCrusty || flag || criminal.statusEffects.hasTrait("CopsDontCare") || criminal.invisible)
		{
			return;
		}
		if (criminal.ghost)
		{
			return;
		}
		bool flag2 = false;
		// A noiseDist of 0 means direct sight: vision bounds, range and normal line of sight are
		// enough.
		if (noiseDist == 0f && this.agent.movement.InVisionBoundsAgent(criminal) && Vector2.Distance(criminal.curPosition, this.agent.curPosition) <= this.agent.LOSRange / criminal.hardToSeeFromDistance && this.agent.movement.HasLOSObjectNormal(criminal))
		{
			flag2 = true;
		}
		if (!flag2 && this.agent.movement.InVisionBoundsAgent(criminal))
		{
			float num = Vector2.Distance(criminal.curPosition, this.agent.curPosition);
			float num2 = Vector2.Distance(noisePos, this.agent.curPosition);
			// Otherwise the criminal must be within noiseDist and in sight range, and the noise
			// must be within noiseDist; a zero noisePos skips the noise test. A given victim must
			// also be in 360-degree line of sight.
			if (num < noiseDist && (num2 < noiseDist || noisePos == Vector2.zero) && num <= this.agent.LOSRange / criminal.hardToSeeFromDistance && this.agent.movement.HasLOSObject360(criminal) && ((victim != null && this.agent.movement.HasLOSObject360(victim)) || victim == null))
			{
				flag2 = true;
			}
		}
		if (!flag2)
		{
			return;
		}
		TileData tileData = criminal.curTileData;
		relStatus relCode = this.agent.relationships.GetRelCode(criminal);
		// Only criminals with ownerID 0 and no PropertyDeed are punished.
		if (criminal.ownerID == 0)
		{
			if (!criminal.inventory.HasItem("PropertyDeed"))
			{
				switch (relCode)
				{
				case relStatus.Neutral:
				case relStatus.Annoyed:
				case relStatus.Friendly:
					if (!criminal.enforcer && !criminal.copsDontCare)
					{
						// Any nonzero numStrikes adds exactly one strike; numStrikes 3 still adds
						// 1. Zero sets hate 5.
						if (numStrikes != 0)
						{
							this.AddStrikes(criminal, 1);
						}
						else
						{
							this.agent.relationships.SetRelHate(criminal, 5);
						}
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns unless otherAgent or this agent is a player. Followers employed by otherAgent turn
	/// on this agent, and followers employed by this agent turn on otherAgent.
	/// </summary>
	public void FollowerAlert(Agent otherAgent)
	{
		if (otherAgent.isPlayer == 0)
		{
			if (this.agent.isPlayer == 0)
			{
				return;
			}
		}
		for (int i = 0; i < this.gc.activeBrainAgentList.Count; i++)
		{
			Agent agent = this.gc.activeBrainAgentList[i];
			if (agent.hasEmployer)
			{
				if (agent.employer == otherAgent)
				{
					// A follower qualifies if it is not submissive to its employer, has no rescue
					// quest, is not on a GoHere job, and is within 7.4 of its employer.
					if (agent.relationships.GetRelationship(otherAgent).relTypeCode != relStatus.Submissive && agent.rescueForQuest == null && agent.jobCode != jobType.GoHere)
					{
						float num = Vector2.Distance(agent.curPosition, otherAgent.curPosition);
						if (num < 7.4f)
						{
							Relationship relationship = agent.relationships.GetRelationship(this.agent);
							if (relationship.relTypeCode != relStatus.Aligned && relationship.relTypeCode != relStatus.Loyal)
							{
								if (agent.mostRecentGoalCode != goalType.Battle)
								{
									agent.SetJustHitByAgent(this.agent);
								}
								relationship.lastSawPosition = this.agent.curPosition;
								relationship.distance = num;
								// Only the server, or a follower whose mostRecentGoalByte is 1,
								// applies the hate directly. Otherwise a local player involved
								// sends a command with the other side's net ID and returns;
								// failing that, the scan stops.
								if (this.gc.serverPlayer || agent.mostRecentGoalByte == 1)
								{
									if (relationship.relTypeCode != relStatus.Hostile)
									{
										// Hate is skipped when this agent's challengedToFight is 2
										// against otherAgent's UID.
										if (this.agent.challengedToFightAgentID != otherAgent.UID || this.agent.challengedToFight != 2)
										{
											agent.relationships.SetRel(this.agent, "Hateful");
											agent.relationships.AddRelHate(this.agent, 5);
										}
									}
								}
								else if (this.agent.isPlayer != 0 && this.agent.localPlayer)
								{
									this.agent.objectMult.CallCmdFollowerAlert(otherAgent.objectNetID);
									return;
								}
								else if (otherAgent.isPlayer != 0 && otherAgent.localPlayer)
								{
									otherAgent.objectMult.CallCmdFollowerAlert(this.agent.objectNetID);
									return;
								}
								else
								{
									break;
								}
							}
						}
					}
				}
				else if (agent.employer == this.agent && agent.relationships.GetRelationship(this.agent).relTypeCode != relStatus.Submissive && agent.rescueForQuest == null && agent.jobCode != jobType.GoHere)
				{
					float num = Vector2.Distance(agent.curPosition, this.agent.curPosition);
					if (num < 7.4f)
					{
						Relationship relationship2 = agent.relationships.GetRelationship(otherAgent);
						if (relationship2.relTypeCode != relStatus.Aligned && relationship2.relTypeCode != relStatus.Loyal)
						{
							if (agent.mostRecentGoalCode != goalType.Battle)
							{
								agent.SetJustHitByAgent(otherAgent);
							}
							relationship2.lastSawPosition = otherAgent.curPosition;
							relationship2.distance = num;
							// This side applies hate without the server check, under the matching
							// challenge test on otherAgent.
							if (relationship2.relTypeCode != relStatus.Hostile)
							{
								if (otherAgent.challengedToFightAgentID != this.agent.UID || otherAgent.challengedToFight != 2)
								{
									agent.relationships.SetRel(otherAgent, "Hateful");
									agent.relationships.AddRelHate(otherAgent, 5);
								}
							}
						}
					}
				}
			}
		}
	}
}
