using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Holds the agent still and turned to the agent interacting with it, for as long as the brain
/// keeps choosing this goal.
/// </summary>
[System.Serializable]
public class GoalInteract : Goal
{
	public Agent interactingAgent;
	public GoalInteract ()
	{
		goalName = "Interact";
		goalCode = goalType.Interact;
	}
	public override void Activate ()
	{
		base.Activate ();
		baseGoal = true;
		agent.needsCurAngle = true;
		agent.curAngle = agent.tr.eulerAngles.z;
		agent.pathfindingAI.DoMustChangeDirection ();
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		if (interactingAgent != null && !interactingAgent.dead) {
			agent.movement.RotateToAgent (interactingAgent);
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
		agent.needsCurAngle = false;
	}
}
