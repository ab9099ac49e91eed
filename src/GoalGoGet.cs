using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Walks to an item on the floor (agent.goGettingTarget) and picks it up.
/// </summary>
[System.Serializable]
public class GoalGoGet : Goal
{
	public Item item;
	public InvItem invItem;
	public GoalGoGet ()
	{
		goalName = "GoGet";
		goalCode = goalType.GoGet;
	}
	public override void Activate ()
	{
		base.Activate ();
		agent.SetTraversable ("Normal");
		GoalPathToObject newPathTo = new GoalPathToObject ();
		newPathTo.pathToObject = item;
		brain.AddSubgoal (this, newPathTo);
		GoalPickUp newPickUp = new GoalPickUp ();
		newPickUp.item = item;
		brain.AddSubgoal (this, newPickUp);
	}
	public override void Process ()
	{
		base.Process ();
		// The item is gone (picked up by someone else, fell in a hole or was put away).
		if (item == null || item.fellInHole || !item.go.activeSelf) {
			SetGoalState ("Failed");
			return;
		}
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
	}
}
