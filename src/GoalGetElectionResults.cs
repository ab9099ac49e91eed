using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Walks to the podium floor trigger where the election results are given: the mayor's spot
/// for the mayor, the clerk's spot for anyone else, and waits there.
/// </summary>
[System.Serializable]
public class GoalGetElectionResults : Goal
{
	public GoalGetElectionResults ()
	{
		goalName = "GetElectionResults";
		goalCode = goalType.GetElectionResults;
	}
	public override void Activate ()
	{
		base.Activate ();
		baseGoal = true;
		agent.SetTraversable ("Normal");
		string triggerType = agent.isMayor ? "MayorElectionResultsPosition" : "ClerkElectionResultsPosition";
		for (int i = 0; i < gc.objectRealList.Count; i++) {
			ObjectReal objectReal = gc.objectRealList [i];
			if (objectReal.objectName == "EventTriggerFloor" && ((EventTriggerFloor)objectReal).triggerType == triggerType) {
				GoalPathToObject newPathTo = new GoalPathToObject ();
				newPathTo.pathToObject = objectReal;
				brain.AddSubgoal (this, newPathTo);
				break;
			}
		}
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		if (SubGoals.Count == 0 && agent.pathing == (int)pathingState.NoPath) {
			agent.agentActive = false;
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
	}
}
