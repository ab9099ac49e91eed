/*
 * Sends the agent to inspect an object tied to an Interest. It paths to a spot that tileInfo
 * chooses for that object, turns toward the object, then pauses. Process does nothing until
 * timeSinceLoad reaches 2. It then cuts the path short once the agent is within observe range and
 * either sees the object or the object blocks view. Failed pathing removes the interest from the
 * agent. Terminate zeroes the interest's value and unlinks it from the agent.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalCuriousObject : Goal
{
	public Interest interest;
	public PlayfieldObject playfieldObject;
	public GoalCuriousObject ()
	{
		goalName = "CuriousObject";
		goalCode = goalType.CuriousObject;
	}
	public override void Activate ()
	{
		base.Activate ();
		// Agents returning to a position use IgnoreFireSpewer traversal; Process switches them
		// back to Normal once they reach observe range.
		if (agent.runBackToPosition || agent.goBackToPosition) {
			agent.SetTraversable ("IgnoreFireSpewer");
		} else {
			agent.SetTraversable ("Normal");
		}
		Vector2 findCuriousObjectLocation = gc.tileInfo.FindCuriousObjectLocation (playfieldObject);
		GoalPathTo newPathTo = new GoalPathTo ();
		newPathTo.pathToPosition = findCuriousObjectLocation;
		brain.AddSubgoal (this, newPathTo);
		GoalRotateToObject newRotate = new GoalRotateToObject ();
		newRotate.playfieldObject = playfieldObject;
		brain.AddSubgoal (this, newRotate);
		GoalPause newPause = new GoalPause ();
		newPause.pauseTime = UnityEngine.Random.Range (0.5f, 1.5f);
		brain.AddSubgoal (this, newPause);
		agent.interest = interest;
	}
	public override void Process ()
	{
		base.Process ();
		// For the first 2 after load, the subgoals are neither processed nor reactivated.
		if (gc.timeSinceLoad < 2f) {
			return;
		}
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		if (agent.pathing == 1) {
			float checkObservableDistance;
			// Example: an object with observeDistance 0 is inspected from 1.2 away, and one with
			// observeDistance 3 from 3.
			if (playfieldObject.observeDistance == 0f) {
				checkObservableDistance = 1.2f;
			} else {
				checkObservableDistance = playfieldObject.observeDistance;
			}
			if (Vector2.Distance (agent.tr.position, playfieldObject.tr.position) <= checkObservableDistance) {
				if (agent.movement.HasLOSObject360(playfieldObject) || playfieldObject.blocksView) {
					brain.TerminateSubgoalType (this, "PathTo");
					brain.RemoveSubgoalType (this, "PathTo");
				}
				if (agent.runBackToPosition || agent.goBackToPosition) {
					agent.SetTraversable ("Normal");
				}
				// Reaching observe range also clears both return-to-position flags, so a later
				// activation picks Normal traversal.
				agent.SetRunBackToPosition (false);
				agent.goBackToPosition = false;
			}
		} else if (agent.pathing == 2) {
			brain.RemoveAllSubgoals (this);
			agent.interests.Remove (interest);
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
		interest.interestValue = 0f;
		agent.interest = null;
	}
}
