using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Walks to agent.investigatePosition, looks around there and then ends the investigation, so
/// the brain stops choosing this goal.
/// </summary>
[System.Serializable]
public class GoalInvestigate : Goal
{
	public Vector3 investigatePosition;
	public GoalInvestigate ()
	{
		goalName = "Investigate";
		goalCode = goalType.Investigate;
	}
	public override void Activate ()
	{
		base.Activate ();
		agent.SetTraversable ("Normal");
		GoalPathTo newPathTo = new GoalPathTo ();
		newPathTo.pathToPosition = investigatePosition;
		brain.AddSubgoal (this, newPathTo);
		GoalRotateToPosition newRotate = new GoalRotateToPosition ();
		newRotate.pos = investigatePosition;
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
		// Once every step is done the place has been looked at.
		if (goalStateCode == goalStatus.Completed && agent.investigatePosition == investigatePosition) {
			agent.investigation = 0;
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		agent.pathfindingAI.DoMustChangeDirection ();
		brain.RemoveAllSubgoals (this);
	}
}
