/*
 * Keeps an agent dancing at its starting spot, facing 270 degrees. Activate queues a walk back
 * plus an idle step only when the agent is more than 0.2 from startingPosition. Process sets the
 * dance flag whenever pathing is 0 and clears it while pathing is nonzero. Terminate clears the
 * flag unless the agent is dead.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalDance : Goal
{
	public GoalDance ()
	{
		goalName = "Dance";
		goalCode = goalType.Dance;
	}
	public override void Activate ()
	{
		base.Activate ();
		baseGoal = true;
		if (agent.runBackToPosition || agent.goBackToPosition) {
			agent.SetTraversable ("IgnoreFireSpewer");
		} else {
			agent.SetTraversable ("Normal");
		}
		if (Vector2.Distance (agent.tr.position, agent.startingPosition) > 0.2f) {
			GoalPathTo newGoalPathTo = new GoalPathTo ();
			newGoalPathTo.pathToPosition = agent.startingPosition;
			brain.AddSubgoal (this, newGoalPathTo);
			GoalIdle newGoalIdle = new GoalIdle ();
			brain.AddSubgoal (this, newGoalIdle);
		}
		agent.needsCurAngle = true;
		agent.curAngle = agent.tr.eulerAngles.z;
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		if (agent.pathing == 0) {
			// agentActive is switched off on every tick the agent is not pathing, and this goal
			// never switches it back on.
			agent.agentActive = false;
			if (agent.curAngle != 270f) {
				agent.movement.RotateToAngleTransform (270f);
			}
			if (!agent.dancing) {
				agent.dancing = true;
			}
		} else if (agent.dancing) {
			agent.dancing = false;
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
		agent.needsCurAngle = false;
		if (!agent.dead && agent.dancing) {
			agent.dancing = false;
		}
	}
}
