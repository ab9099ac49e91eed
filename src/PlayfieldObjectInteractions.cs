/*
 * Decides whether the object under a command's targeting cursor is a valid target, and when
 * combineType is "Combine" it also carries out the action. An agent whose commander targets with
 * Attack, AllAttack, LockpickDoor or HackSomething is checked against the rules for the other
 * object, which is either an agent or an ObjectReal. Any other playfieldObject is treated as an
 * ObjectReal altar using MakeOffering. After an action is performed, the interactor's target
 * display is hidden.
 */
using UnityEngine;

public class PlayfieldObjectInteractions
{
	/// <summary>
	/// Returns true when otherObject is valid for the current target type. With any combineType
	/// other than "Combine" it only checks and changes nothing. A playfieldObject not tagged
	/// "Agent" is cast to ObjectReal.
	/// </summary>
	public bool TargetObject(PlayfieldObject playfieldObject, Agent interactingAgent, PlayfieldObject otherObject, string combineType)
	{
		if (playfieldObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)playfieldObject;
			// A null otherObject or any other target type falls through to the final false.
			if ((agent.commander.target.targetType == "Attack" || agent.commander.target.targetType == "AllAttack" || agent.commander.target.targetType == "LockpickDoor" || agent.commander.target.targetType == "HackSomething") && otherObject != null)
			{
				// In split screen, targets more than 15 units from the commander are rejected, for
				// example one 20 units away.
				if (agent.gc.splitScreen && Vector2.Distance(agent.commander.curPosition, otherObject.curPosition) > 15f)
				{
					return false;
				}
				if (otherObject.CompareTag("Agent"))
				{
					Agent agent2 = (Agent)otherObject;
					// Excludes the agent itself, its own commander, and targets that are
					// invisible, ghosts, holograms or hidden from rogue vision.
					if (agent != agent2 && !agent2.invisible && !agent2.ghost && !agent2.hologram && agent.commander != agent2 && !agent2.rogueVisionInvisible)
					{
						Relationship relationship = agent.relationships.GetRelationship(agent2);
						if (agent.commander.target.targetType == "HackSomething")
						{
							// A target agent is hackable if it has slave owners, or if it is a
							// killer robot, cop bot or electronic, marked hackable and not a
							// player. In either case it must be alive.
							if ((agent2.slaveOwners.Count > 0 || ((agent2.killerRobot || agent2.copBot || agent2.electronic) && agent2.hackable && agent2.isPlayer == 0)) && !agent2.dead)
							{
								if (combineType == "Combine")
								{
									agent2.agentInteractions.HackSomething(agent, agent.commander, agent2);
									agent.agentInteractions.interactor.mainGUI.invInterface.HideTarget();
								}
								return true;
							}
						}
						else if (agent.commander.target.targetType != "LockpickDoor")
						{
							// Aligned targets are skipped unless the agent is submissive to its
							// commander.
							if (agent.relationships.GetRelCode(agent2) != relStatus.Aligned || agent.relationships.GetRelCode(agent.commander) == relStatus.Submissive)
							{
								if (agent2.prisoner == 0 && !agent2.dead && agent != agent2 && (!agent.zombified || !agent2.zombified) && !agent2.mechEmpty && !agent2.butlerBot && !agent.gc.tileInfo.DifferentLockdownZones(agent2.curTileData, agent.curTileData))
								{
									if (combineType == "Combine")
									{
										// Checks every agent that is employed or commanded by the
										// interactor, may be ordered to attack and can understand
										// it. With allAttack, every such follower acts. Otherwise
										// only the targeting agent itself acts.
										for (int i = 0; i < agent.gc.agentList.Count; i++)
										{
											Agent agent3 = agent.gc.agentList[i];
											if ((agent3.employer != null && agent3.employer == agent.agentInteractions.interactor && agent3.CanCommandAttack(agent3, agent3.employer) && agent3.CanUnderstandEachOther(agent3.employer, false, false)) || (agent3.commander != null && agent3.commander == agent.agentInteractions.interactor && agent3.CanCommandAttack(agent3, agent3.commander) && agent3.CanUnderstandEachOther(agent3.commander, false, false)))
											{
												if (agent.agentInteractions.allAttack || agent3 == agent)
												{
													int teamSize = agent3.relationships.GetTeamSize(false);
													int teamSize2 = agent2.relationships.GetTeamSize(false);
													// Own team size minus one is clamped to 1..100, so
													// teams of 1 and 2 both count as 1, and a team of 4
													// counts as 3.
													float num = agent3.relationships.AssessBattle(agent2, Mathf.Clamp(teamSize - 1, 1, 100), teamSize2, 2f, 1f, relationship);
													float num2 = agent3.relationships.AssessFlee(agent2, Mathf.Clamp(teamSize - 1, 1, 100), teamSize2, 1f, 1f, relationship);
													// The follower attacks if its battle score beats its
													// flee score. A slave-owned or zombified follower
													// attacks regardless. Otherwise it refuses.
													if (num > num2 || agent3.slaveOwners.Count > 0 || agent3.zombified)
													{
														agent3.agentInteractions.Attack(agent3, agent.agentInteractions.interactor, agent2, false);
														agent.agentInteractions.interactor.mainGUI.invInterface.HideTarget();
													}
													else
													{
														agent3.SayDialogue("WontAttack");
													}
												}
											}
										}
									}
									// True is returned as soon as the target qualifies, even if no
									// follower attacked.
									return true;
								}
							}
						}
					}
				}
				else if (otherObject.CompareTag("ObjectReal"))
				{
					ObjectReal objectReal = (ObjectReal)otherObject;
					// When set, a submissive relationship to the commander overrides the ownership
					// checks below.
					bool flag = false;
					if (agent.commander != null && agent.relationships.GetRelCode(agent.commander) == relStatus.Submissive)
					{
						flag = true;
					}
					// During lockdown, objects in a different lockdown zone cannot be targeted.
					if (agent.gc.lockdown && agent.gc.tileInfo.GetTileData(objectReal.curPosition).lockdownZone != agent.curTileData.lockdownZone)
					{
						return false;
					}
					if (objectReal.rogueVisionInvisible)
					{
						return false;
					}
					if (agent.commander.target.targetType == "LockpickDoor")
					{
						// flag2 marks a lockpickable target: a window, or a locked door. flag3
						// lets windows pass the prison-object check.
						bool flag2 = false;
						bool flag3 = false;
						if (objectReal.objectName == "Window")
						{
							flag2 = true;
							flag3 = true;
						}
						else if (objectReal.objectName == "Door" && ((Door)objectReal).locked)
						{
							flag2 = true;
						}
						// The object must not belong to the agent, or flag must be set. It belongs
						// when the owner ID and starting chunk both match and the owner ID is
						// nonzero.
						if (flag2 && ((agent.ownerID != objectReal.owner || agent.startingChunk != objectReal.startingChunk || agent.ownerID == 0) || flag) && (objectReal.prisonObject == 0 || objectReal.onPrisonEdge || flag3) && !objectReal.destroyed && !objectReal.destroying && objectReal.fire == null)
						{
							if (combineType == "Combine")
							{
								agent.agentInteractions.LockpickDoor(agent, agent.commander, objectReal);
								agent.agentInteractions.interactor.mainGUI.invInterface.HideTarget();
							}
							return true;
						}
					}
					else if (agent.commander.target.targetType == "HackSomething")
					{
						if (((agent.ownerID != objectReal.owner || agent.startingChunk != objectReal.startingChunk || agent.ownerID == 0) || flag) && objectReal.hackable && objectReal.functional && !objectReal.destroyed && !objectReal.destroying && objectReal.fire == null && !objectReal.someoneInteracting)
						{
							if (combineType == "Combine")
							{
								agent.agentInteractions.HackSomething(agent, agent.commander, objectReal);
								agent.agentInteractions.interactor.mainGUI.invInterface.HideTarget();
							}
							return true;
						}
					}
					else if ((agent.ownerID != objectReal.owner || agent.startingChunk != objectReal.startingChunk || agent.ownerID == 0) || flag)
					{
						if ((objectReal.prisonObject == 0 || objectReal.onPrisonEdge) && !objectReal.destroyed && !objectReal.destroying && objectReal.fire == null && !objectReal.notRealObject && !objectReal.OnFloor && objectReal.mouseable && !objectReal.cantBeDestroyed && !objectReal.cantMakeFollowersAttack && !objectReal.meleeCanPass)
						{
							if (combineType == "Combine")
							{
								// On the server, an object without an object agent gets one
								// spawned before followers are ordered to attack it.
								if (agent.gc.serverPlayer && objectReal.objectAgent == null)
								{
									objectReal.SpawnObjectAgent();
								}
								for (int j = 0; j < agent.gc.agentList.Count; j++)
								{
									Agent agent4 = agent.gc.agentList[j];
									if ((agent4.employer != null && agent4.employer == agent.agentInteractions.interactor && agent4.CanCommandAttack(agent4, agent4.employer) && agent4.CanUnderstandEachOther(agent4.employer, false, false)) || (agent4.commander != null && agent4.commander == agent.agentInteractions.interactor && agent4.CanCommandAttack(agent4, agent4.commander) && agent4.CanUnderstandEachOther(agent4.commander, false, false)))
									{
										if (agent.agentInteractions.allAttack || agent4 == agent)
										{
											agent4.agentInteractions.Attack(agent4, agent.agentInteractions.interactor, objectReal, false);
											agent.agentInteractions.interactor.mainGUI.invInterface.HideTarget();
										}
									}
								}
							}
							return true;
						}
					}
				}
			}
		}
		else
		{
			// Only the MakeOffering command is handled here. When it is combined, the object is
			// cast to Altar.
			ObjectReal objectReal2 = (ObjectReal)playfieldObject;
			if (objectReal2.commander != null && objectReal2.commander.target.targetType == "MakeOffering" && otherObject != null)
			{
				if (objectReal2.gc.splitScreen && Vector2.Distance(objectReal2.commander.curPosition, otherObject.curPosition) > 15f)
				{
					return false;
				}
				if (otherObject.CompareTag("Agent"))
				{
					Agent agent5 = (Agent)otherObject;
					// A valid offering is a dead agent that is not resurrecting, lying indoors in
					// the chunk where the altar started.
					if (agent5.dead && !agent5.resurrect && agent5.curChunk == objectReal2.startingChunk && agent5.gc.tileInfo.IsIndoors(agent5.tr.position))
					{
						if (combineType == "Combine")
						{
							((Altar)objectReal2).ChoseOffering(objectReal2.commander, agent5);
							objectReal2.commander.mainGUI.invInterface.HideTarget();
						}
						return true;
					}
				}
			}
		}
		// Every case that is not accepted above ends here.
		return false;
	}
}
