/*
 * Walks the agent to a fire, then pauses for a random 1 to 1.5. Process ends the walk once the
 * agent is within 0.96 and either sees the fire in 360 degrees or the fire's tile has a wall
 * material. It also drops all subgoals when pathing is 2 or when wanderers need a repath.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalFindFire : Goal
{
	public Fire fire;
	public GoalFindFire ()
	{
		goalName = "FindFire";
		goalCode = goalType.FindFire;
		baseGoal = true;
	}
	public override void Activate ()
	{
		base.Activate ();
		agent.SetTraversable ("Normal");
		GoalPathTo newPathTo = new GoalPathTo ();
		newPathTo.pathToPosition = fire.tr.position;
		brain.AddSubgoal (this, newPathTo);
		GoalPause newPause = new GoalPause ();
		newPause.pauseTime = UnityEngine.Random.Range (1f, 1.5f);
		brain.AddSubgoal (this, newPause);
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		if (Vector2.Distance (agent.tr.position, fire.tr.position) < 0.96f) {
			// A fire on a wall tile counts as reached without line of sight.
			if (agent.movement.HasLOSObject(fire, "360") || fire.curTileData.wallMaterial != wallMaterialType.None) {
				brain.RemoveAllSubgoals (this);
			}
		}
		if (agent.pathing == 2 || gc.wanderersNeedRepath) {
			brain.RemoveAllSubgoals (this);
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
	}
}
