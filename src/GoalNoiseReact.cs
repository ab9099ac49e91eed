using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Goes to where a heard noise came from, looks at it and waits a moment. The brain replaces the
/// goal when a different noise wins, and Noise keeps a crime noise alive while this goal points
/// at it.
/// </summary>
[System.Serializable]
public class GoalNoiseReact : Goal
{
	public Noise noise;
	public Vector2 noisePosition;
	public GoalNoiseReact ()
	{
		goalName = "NoiseReact";
		goalCode = goalType.NoiseReact;
	}
	public override void Activate ()
	{
		base.Activate ();
		if (agent.runBackToPosition || agent.goBackToPosition) {
			agent.SetTraversable ("IgnoreFireSpewer");
		} else {
			agent.SetTraversable ("Normal");
		}
		if (agent.doingMugging != -1) {
			agent.relationships.StopMugging ();
		}
		GoalPathTo newPathTo = new GoalPathTo ();
		newPathTo.pathToPosition = noisePosition;
		brain.AddSubgoal (this, newPathTo);
		GoalRotateToPosition newRotate = new GoalRotateToPosition ();
		newRotate.pos = noisePosition;
		brain.AddSubgoal (this, newRotate);
		GoalPause newPause = new GoalPause ();
		newPause.pauseTime = UnityEngine.Random.Range (1f, 2f);
		brain.AddSubgoal (this, newPause);
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		// Close to the noise with a clear view, the walk is cut short so the agent turns and looks.
		if (agent.pathing == 1 && Vector2.Distance (agent.tr.position, noisePosition) <= 1f && agent.movement.HasLOSPositionNormal (noisePosition)) {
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
