/*
 * Lets one agent take over another and later release it. MindControl checks that the target can be
 * controlled, then wipes its goals, combat state and job. On the server it saves the target's old
 * relationship to the controller, sets it to Aligned, and collects witnesses who see both agents
 * and are Aligned or Loyal toward the target; a clients instead forwards the request as a command.
 * StopMindControl and StopMindControlLight undo the takeover. They also start short coroutines
 * that remember the last controller for a while. All of these share agent.oma.mindControlled,
 * agent.mindControlAgent and recentMindControlAgentCoroutine.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public partial class Relationships : MonoBehaviour
{
	public List<Relationship> RelList = new List<Relationship>();
	public List<Relationship> RelList2 = new List<Relationship>();
	public List<Agent> hateList = new List<Agent>();
	public List<Agent> alignedList = new List<Agent>();
	public List<Agent> loyalList = new List<Agent>();
	public List<Agent> alignedLoyalList = new List<Agent>();

	//for streaming mode
	public List<int> alignedStreamingList = new List<int>();
	public List<int> loyalStreamingList = new List<int>();
	public List<int> friendlyStreamingList = new List<int>();
	public List<int> submissiveStreamingList = new List<int>();
	public List<int> neutralStreamingList = new List<int>();
	public List<int> annoyedStreamingList = new List<int>();
	public List<int> hostileStreamingList = new List<int>();

	public void MindControl(Agent myPlayer)
	{
		Debug.Log("MC0: " + agent.statusEffects.hasSpecialAbility("MindControl") + " - " + agent.statusEffects.hasStatusEffect("MindControlled") + " - " + agent.preventsMindControl);

		// A dead target is only cleaned up here: the controlled flag and controller are cleared,
		// the pending recent-controller timer is cancelled, and no effect is applied.
		if (agent.dead)
		{
			agent.oma.mindControlled = false;

			if (recentMindControlAgentCoroutine != null)
			{
				StopCoroutine(recentMindControlAgentCoroutine);
				agent.recentMindControlAgent = null;
			}

			agent.mindControlAgent = null;
			return;
		}

		// Only agents whose isPlayer is 0 qualify, and only if they are not already controlled,
		// cannot control others, do not prevent it and are not body-guarded. Every other target
		// falls through to the NoEffect text below.
		if (agent.isPlayer == 0 &&
		!agent.statusEffects.hasSpecialAbility("MindControl") && !agent.statusEffects.hasStatusEffect("MindControlled") && !agent.preventsMindControl && !agent.oma.bodyGuarded)
		{
			Debug.Log("MC " + agent + " - " + myPlayer);

			if (gc.serverPlayer)
			{
				if (agent.challengedToFight > 0)
				{
					agent.SayDialogue("NotFair", true);
				}
			}

			agent.oma.mindControlled = true;

			if (recentMindControlAgentCoroutine != null)
			{
				StopCoroutine(recentMindControlAgentCoroutine);
				agent.recentMindControlAgent = null;
			}

			agent.mindControlAgent = myPlayer;
			agent.pathing = 0;

			agent.movement.PathStop();
			agent.brainUpdate.slowAIWait = 0;

			// Subgoals of the first goal are removed before that goal is terminated, and only then
			// is the whole list cleared, so the target is left with no goal and marked as doing
			// nothing.
			if (agent.brain.Goals.Count > 0)
			{
				agent.brain.RemoveAllSubgoals(agent.brain.Goals[0]);
			}

			if (agent.brain.Goals.Count > 0)
			{
				agent.brain.Goals[0].Terminate();
			}

			agent.brain.Goals.Clear();
			agent.mostRecentGoal = "DoNothing";
			agent.mostRecentGoalCode = goalType.DoNothing;
			agent.inCombat = false;
			agent.inFleeCombat = false;
			gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
			agent.melee.attackObject = null;

			StartCoroutine(agent.wallDestroyDetector.RevertWallDestroyDetector(true));


			// Only the server changes status effects, job, employer and relationships. A client
			// sends CallCmdMindControl in the else branch and changes only the local state set
			// above.
			if (gc.serverPlayer)
			{ 
				agent.statusEffects.AddStatusEffect("MindControlled");

				if (agent.employer != null)
				{
					agent.relationships.LeaveParty(agent.employer);
				} 

				agent.job = "";
				agent.jobCode = jobType.None;
				agent.jobBig = "";
				agent.jobBigCode = jobType.None;
				agent.SetFollowing(null);
				agent.SetEmployer(null);
				agent.SetTraversable("");

				agent.killsForEmployer = 0;

				agent.challengedToFight = 0;
				agent.challengedToFightAgentID = 0;
				agent.challengedToFightAgent = null;

				agent.statusEffects.RemoveStatusEffect("Dizzy", false);

				agent.statusEffects.RemoveStatusEffect("DizzyB", false);

				agent.statusEffects.RemoveStatusEffect("Frozen", false);

				agent.statusEffects.RemoveStatusEffect("Confused", false);

				agent.statusEffects.RemoveStatusEffect("Electrocuted", false);

				agent.statusEffects.RemoveStatusEffect("Paralyzed", false);

				agent.statusEffects.RemoveStatusEffect("Fast", false);

				agent.statusEffects.RemoveStatusEffect("Slow", false);

				if (agent.oma.hidden)
				{
					agent.statusEffects.BecomeNotHidden();
				}


				agent.SpawnParticleEffect("Hack2", agent.tr.position);
						
				// The old relationship and hate value are saved before SetRel overwrites them,
				// because StopMindControl uses them to decide what relationship to restore.
				agent.mindControlRel = GetRel(myPlayer);
				agent.mindControlHate = GetRelHate(myPlayer);

				SetRel(myPlayer, "Aligned");

				List<Agent> haters = new List<Agent>();

				for (int i = 0; i < gc.agentList.Count; i++)
				{
					Agent agent2 = gc.agentList[i];

					// A witness must be within its LOS range divided by the target's
					// hardToSeeFromDistance. For example, LOSRange 10 with hardToSeeFromDistance 2
					// gives a limit of 5 units. The check also fails for every agent while the
					// controller is invisible.
					if (Vector2.Distance(agent2.tr.position, agent.tr.position) < agent2.LOSRange / agent.hardToSeeFromDistance && agent2 != agent && agent2 != agent && myPlayer.invisible == false)
					{
						Relationship tempRelation = agent2.relationships.GetRelationship(agent);

						if (tempRelation != null)
						{
							// A witness counts only if it has 360-degree line of sight to both the
							// target and the controller, and it treats the target as Aligned or
							// Loyal.
							if (agent2.movement.HasLOSAgent360(agent) && agent2.movement.HasLOSAgent360(myPlayer))
							{
								relStatus rel = tempRelation.relTypeCode;

								relStatus rel2 = agent.relationships.GetRelationship(agent2).relTypeCode;

								if (rel == relStatus.Aligned || rel == relStatus.Loyal)
								{	
									haters.Add(agent2);
								}
							}
						}
					}
				}

				gc.EnforcerAlert(myPlayer, 7.4f, agent.tr.position, 0);

				// The witness list is handed to a coroutine so that the hostility is applied a
				// moment after the takeover rather than in the same frame.
				StartCoroutine(MindControl2(myPlayer, haters));

				// MindControlling is added to the controller only once, however many agents it
				// controls.
				if (myPlayer.statusEffects.hasStatusEffect("MindControlling") == false)
				{
					myPlayer.statusEffects.AddStatusEffect("MindControlling", true, true);
				}
			}
			else
			{
				myPlayer.objectMult.CallCmdMindControl(agent.objectNetID);
			}
		}
		else
		{
			gc.spawnerMain.SpawnStatusText(agent, "Buff", "NoEffect", "StatusEffect");
		}
	}

	/// <summary>
	/// After 0.1 seconds, each witness that is not Aligned with the controller becomes Hateful
	/// toward it and gains 5 hate. Witnesses that are Aligned by then are left alone.
	/// </summary>
	IEnumerator MindControl2(Agent myPlayer, List<Agent> haters)
	{
		yield return new WaitForSeconds(0.1f);

		for (int i = 0; i < haters.Count; i++)
		{
			if (haters[i].relationships.GetRelCode(myPlayer) != relStatus.Aligned)
			{
				haters[i].relationships.SetRel(myPlayer, "Hateful");
				haters[i].relationships.AddRelHate(myPlayer, 5);
			}
		}
	}

	public void StopMindControl()
	{
		if (gc.dcContentReady)
		{
			Debug.Log("MC2 " + agent + " - " + agent.oma.mindControlled + " - " + agent.mindControlAgent);
		}

				
		// When the target still carries the MindControlled effect, this call only removes the
		// effect and returns. The teardown below runs only on a call made after the effect is
		// gone.
		if (agent.statusEffects.hasStatusEffect("MindControlled"))
		{
			agent.statusEffects.RemoveStatusEffect("MindControlled");
			return;
		}

		if (agent.oma.mindControlled == true)
		{
			//save this for the just under mind control state
			Agent mindControlAgent = agent.mindControlAgent;

			if (gc.serverPlayer)
			{
				agent.oma.NetworkmultPos = agent.tr.position;


				agent.SpawnParticleEffect("Hack2", agent.tr.position);


				// When a remote client controls the agent and the agent's control was handed to
				// that client, control is taken back after 0.2 seconds by
				// StopGiveClientMindControlWait.
				if (agent.mindControlAgent != null && agent.mindControlAgent.localPlayer == false)
				{
					if (agent.objectMult.clientHasControl == true)
					{	
						StartCoroutine(StopGiveClientMindControlWait());
					}
				}


				// justHypnotized is true only while the two relationship setters below run.
				agent.justHypnotized = true;

				// A saved relationship other than Loyal, Aligned or Submissive turns into Hateful
				// with 5 hate. For example, a Neutral target ends up Hateful. A Loyal target goes
				// back to Loyal with its saved hate.
				if (agent.mindControlRel != "Loyal" && agent.mindControlRel != "Aligned" && agent.mindControlRel != "Submissive")
				{
					SetRel(agent.mindControlAgent, "Hateful");
					SetRelHate(agent.mindControlAgent, 5);
				}
				else
				{
					SetRel(agent.mindControlAgent, agent.mindControlRel);
					SetRelHate(agent.mindControlAgent, (int)agent.mindControlHate);
				}
				
				agent.justHypnotized = false;

				gc.audioHandler.Play(agent, "MindControlEnd");

				agent.statusEffects.AddStatusEffect("Dizzy", false);

				if (gc.multiplayerMode)
				{
					gc.playerAgent.objectMult.CallRpcStopMindControl(agent.objectNetID);
				}
			}
			else
			{
				if (agent.mindControlAgent != null && agent.mindControlAgent.localPlayer)
				{
					gc.playerAgent.objectMult.CallCmdStopMindControl(agent.objectNetID);
				}
			}


			agent.oma.mindControlled = false;
			

			if (gc.serverPlayer)
			{
				// The controlled flag was already cleared above, so this scan finds only other
				// agents that still have the same controller. MindControlling is removed only when
				// none are left.
				bool stillHasMindControlledAgent = false;

				for (int i = 0; i < gc.agentList.Count; i++)
				{
					if (gc.agentList[i].oma.mindControlled == true)
					{
						if (gc.agentList[i].mindControlAgent == agent.mindControlAgent)
						{
							stillHasMindControlledAgent = true;
							break;
						}
					}
				}


				if (stillHasMindControlledAgent == false)
				{
					agent.mindControlAgent.statusEffects.RemoveStatusEffect("MindControlling", true, false);
				}
			}

			if (recentMindControlAgentCoroutine != null)
			{ 
				StopCoroutine(recentMindControlAgentCoroutine);
				agent.recentMindControlAgent = null;
			}

			// The recent-controller coroutine must start before mindControlAgent is nulled,
			// because it reads that field as its first step before it yields.
			recentMindControlAgentCoroutine = StartCoroutine(SetRecentMindControlAgent());


			if (agent.FellInHole() == true)
			{
				recentMindControlAgentInHoleCoroutine = StartCoroutine(SetRecentMindControlAgentInHole());
			}

			agent.mindControlAgent = null;
						
			StartCoroutine(agent.wallDestroyDetector.RevertWallDestroyDetector(true));


			if (gc.serverPlayer == false)
			{
				gc.playerAgent.objectMultPlayfield.TempDisableNetworkTransform(agent);
			}
			else
			{
				StartCoroutine(JustUnderMindControl(mindControlAgent));
			}
		}
	}

	/// <summary>
	/// Does the same local teardown as the end of StopMindControl. It does not restore the
	/// relationship, add Dizzy, send network messages or remove MindControlling from the
	/// controller.
	/// </summary>
	public void StopMindControlLight()
	{		
		//save this for the just under mind control state
		Agent mindControlAgent = agent.mindControlAgent;

		agent.oma.mindControlled = false;

		if (recentMindControlAgentCoroutine != null)
		{
			StopCoroutine(recentMindControlAgentCoroutine);
			agent.recentMindControlAgent = null;
		}

		recentMindControlAgentCoroutine = StartCoroutine(SetRecentMindControlAgent());

		if (agent.FellInHole() == true)
		{
			recentMindControlAgentInHoleCoroutine = StartCoroutine(SetRecentMindControlAgentInHole());
		}

		agent.mindControlAgent = null;

		StartCoroutine(agent.wallDestroyDetector.RevertWallDestroyDetector(true));

		if (gc.serverPlayer == false)
		{
			gc.playerAgent.objectMultPlayfield.TempDisableNetworkTransform(agent);
		}
		else
		{
			StartCoroutine(JustUnderMindControl(mindControlAgent));
		}
	}

	/// <summary>
	/// Exposes the former controller for exactly one frame, because yield return null resumes on
	/// the next frame.
	/// </summary>
	IEnumerator JustUnderMindControl(Agent justMindControlling)
	{
		agent.justUnderMindControl = true;
		agent.justUnderMindControlAgent = justMindControlling;

		yield return null;

		agent.justUnderMindControl = false;
		agent.justUnderMindControlAgent = null;
	}

	IEnumerator StopGiveClientMindControlWait()
	{
		yield return new WaitForSeconds(0.2f);

		if (agent.dead == false)
		{
			agent.objectMult.StopGiveClientControl(false);
		}
	}

	/// <summary>
	/// Keeps the controller for 5 seconds. It clears the field afterwards only if the agent is not
	/// controlled again by then. Callers stop an earlier run of this coroutine first, so an old
	/// timer cannot clear a newer value.
	/// </summary>
	IEnumerator SetRecentMindControlAgent()
	{
		agent.recentMindControlAgent = agent.mindControlAgent;

		yield return new WaitForSeconds(5);

		if (agent.oma.mindControlled == false)
		{
			agent.recentMindControlAgent = null;
		}
	}

	/// <summary>
	/// Unlike the coroutine above, this one clears the in-hole controller after 5 seconds no matter
	/// what.
	/// </summary>
	IEnumerator SetRecentMindControlAgentInHole()
	{
		agent.recentMindControlAgentInHole = agent.mindControlAgent;

		yield return new WaitForSeconds(5);

		agent.recentMindControlAgentInHole = null;
	}

	/// <summary>
	/// Runs only for an agent with the MindControl ability. The server releases every agent whose
	/// controller is this agent, and a client forwards the request only when this is the local
	/// player.
	/// </summary>
	public void StopAgentsUnderMindControl()
	{
		if (agent.statusEffects.hasSpecialAbility("MindControl"))
		{
			if (gc.dcContentReady)
			{
				Debug.Log("MC3");
			}

			if (gc.serverPlayer)
			{
				for (int i = 0; i < gc.agentList.Count; i++)
				{
					Agent tempAgent = gc.agentList[i];

					if (tempAgent.oma.mindControlled)
					{
						if (tempAgent.mindControlAgent == agent)
						{
							tempAgent.relationships.StopMindControl();
						}
					}
				}
			}
			else
			{
				if (agent.localPlayer)
				{
					agent.objectMult.CallCmdStopAgentsUnderMindControl();
				}
			}
		}
	}

	/// <summary>
	/// Returns true while the agent is in a hole, tripped, frozen, dizzy, electrocuted, being
	/// arrested or unable to move by melee.
	/// </summary>
	public bool MindControlPause()
	{
		if (agent.fellInHole || agent.tripped || agent.frozen || agent.dizzy || agent.electrocuted || agent.hasGettingArrestedByAgent || agent.hasGettingArrestedByAgent || agent.melee.canMove == false)
		{
			return true;
		}

		return false;
	}

	public void UpdateRelationships()
	{
		// The default goal is checked once, after loading has finished. From then on
		// IncrementInterests runs every update only for agents whose default goal was
		// CuriousObject.
		if (checkedDefaultGoal == false && gc.loadComplete)
		{
			if (agent.defaultGoal == "CuriousObject")
			{
				defaultGoalCuriousObject = true;
			}

			checkedDefaultGoal = true;
		}

		if (defaultGoalCuriousObject)
		{
			IncrementInterests();
		}

		// The timer counts down by frame time and stops once it is no longer above zero. The final
		// value can end slightly below zero.
		if (timeSinceLastTeamSizeCheck > 0)
		{
			timeSinceLastTeamSizeCheck -= Time.deltaTime;
		}
	}
}
