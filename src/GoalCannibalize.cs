/*
 * Drives an agent to a target agent and runs the eating step as a subgoal chain, with a give-up
 * limit. Activate queues a path-to-agent subgoal followed by a GoalCannibalizeReal subgoal, but
 * only when the agent starts more than 0.64 from the target. Process runs those subgoals each tick
 * and drops the path step once close with line of sight. It restores the previous default goal
 * when the target disappears or when cannibalizing has not started after enough ticks.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalCannibalize : Goal
{
	public Agent cannibalizingTarget;
	public float attemptedCannibalizeTime;
	public GoalCannibalize ()
	{
		goalName = "Cannibalize";
		goalCode = goalType.Cannibalize;
	}
	public override void Activate ()
	{
		base.Activate ();
		agent.SetTraversable ("AttackFlee");
		// When the agent is already within 0.64, no subgoals are queued, so this goal itself never
		// starts the eating step; the timeout in Process then ends it.
		if (Vector2.Distance (agent.tr.position, cannibalizingTarget.curPosition) > 0.64f) {
			GoalPathToAgent newPathToAgent = new GoalPathToAgent ();
			newPathToAgent.pathToAgent = cannibalizingTarget;
			brain.AddSubgoal (this, newPathToAgent);
			GoalCannibalizeReal newCannibalize = new GoalCannibalizeReal ();
			brain.AddSubgoal (this, newCannibalize);
		}
		agent.needsCurAngle = true;
		agent.curAngle = agent.tr.eulerAngles.z;
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		if (cannibalizingTarget.disappeared) {
			agent.SetDefaultGoal (agent.previousDefaultGoal);
		}
		// Dropping the path subgoal at 0.8 lets the queued GoalCannibalizeReal run next; that
		// subgoal uses the same 0.8 reach limit.
		if (agent.pathing == 1 && Vector2.Distance (agent.tr.position, cannibalizingTarget.tr.position) <= 0.8f && agent.movement.HasLOSPositionNormal(cannibalizingTarget.tr.position)) {
			brain.TerminateSubgoalType (this, "PathToAgent");
			brain.RemoveSubgoalType (this, "PathToAgent");
			agent.movement.RotateToAgent (cannibalizingTarget);
		}
		if (!agent.currentlyCannibalizing) {
			// Counts Process calls, not seconds, while agent.currentlyCannibalizing is false; on
			// the 50th such call the previous default goal is restored.
			attemptedCannibalizeTime++;
			if (attemptedCannibalizeTime >= 50f) {
				agent.SetDefaultGoal (agent.previousDefaultGoal);
			}
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
		agent.SetDefaultGoal (agent.previousDefaultGoal);
		agent.needsCurAngle = false;
	}
}
