/*
 * Sends the agent to assignedPos and then runs GoalRuckusReal there. Activate queues both
 * subgoals, Process drives them and calls ReactivateIfFailed, and Terminate removes them.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalRuckus : Goal
{
    public Agent workingForAgent;

    public GoalRuckus() { goalName = "Ruckus"; }

    public override void Activate()
    {
        base.Activate();
        GoalPathTo newPathTo = new GoalPathTo();
        newPathTo.pathToPosition = agent.assignedPos;
        brain.AddSubgoal(this, newPathTo);
        GoalRuckusReal newGoal = new GoalRuckusReal();
        brain.AddSubgoal(this, newGoal);
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
