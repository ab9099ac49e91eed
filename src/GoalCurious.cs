/*
 * Sends the agent to look at a position: it paths there, turns toward the position, then pauses
 * for a random 0.5 to 1.5. Process runs that queue and cancels the path step early once the agent
 * is within 1 with line of sight, so the rotate and pause steps run next. Terminate forces a
 * pathfinding direction change and clears the subgoals.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalCurious : Goal
{
	public Vector3 curiousPosition;
	public GoalCurious ()
	{
		goalName = "Curious";
	}
	public override void Activate ()
	{
		base.Activate ();
		GoalPathTo newPathTo = new GoalPathTo ();
		newPathTo.pathToPosition = curiousPosition;
		brain.AddSubgoal (this, newPathTo);
		GoalRotateToPosition newRotate = new GoalRotateToPosition ();
		newRotate.pos = curiousPosition;
		brain.AddSubgoal (this, newRotate);
		GoalPause newPause = new GoalPause ();
		newPause.pauseTime = UnityEngine.Random.Range (0.5f, 1.5f);
		brain.AddSubgoal (this, newPause);
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		if (agent.pathing == 1 && Vector2.Distance (agent.tr.position, curiousPosition) <= 1f && agent.movement.HasLOSPositionNormal(curiousPosition)) {
			brain.TerminateSubgoalType (this, "PathTo");
			brain.RemoveSubgoalType (this, "PathTo");
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		agent.pathfindingAI.DoMustChangeDirection ();
		brain.RemoveAllSubgoals (this);
	}
}
