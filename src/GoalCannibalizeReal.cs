/*
 * Performs the eating step once the agent is beside its target. On the first Process call it
 * either gives up, when the target is already being bitten or is more than 0.8 away, or it starts
 * the status-effect coroutine and stops moving. Later calls keep the agent facing the target and
 * complete the goal once agent.hasBitingAgent becomes false. Terminate clears the agent-level flag
 * that GoalCannibalize's timeout reads.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalCannibalizeReal : Goal
{
	/// <summary>
	/// Local latch, separate from agent.currentlyCannibalizing, that decides whether Process is in
	/// the start branch or the wait-for-finish branch.
	/// </summary>
	private bool currentlyCannibalizing;
	public GoalCannibalizeReal ()
	{
		goalName = "CannibalizeReal";
	}
	public override void Activate ()
	{
		base.Activate ();
		agent.goalDetails.goalTimer = 10f;
	}
	public override void Process ()
	{
		base.Process ();
		agent.movement.RotateToAgent (agent.cannibalizingTarget);
		if (!currentlyCannibalizing) {
			if (agent.cannibalizingTarget.hasGettingBitByAgent || Vector2.Distance (agent.tr.position, agent.cannibalizingTarget.tr.position) > 0.8f) {
				brain.RemoveAllSubgoals (this);
				SetGoalState ("Completed");
				agent.SetDefaultGoal (agent.previousDefaultGoal);
				return;
			} else {
				agent.statusEffects.StartCannibalizing (agent.cannibalizingTarget);
				agent.StartCoroutine (agent.statusEffects.Cannibalize (agent.cannibalizingTarget));
				currentlyCannibalizing = true;
				agent.currentlyCannibalizing = true;
				agent.movement.PathStop ();
			}
		} else if (currentlyCannibalizing && !agent.hasBitingAgent) {
			brain.RemoveAllSubgoals (this);
			SetGoalState ("Completed");
			agent.SetDefaultGoal (agent.previousDefaultGoal);
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		agent.currentlyCannibalizing = false;
	}
}
