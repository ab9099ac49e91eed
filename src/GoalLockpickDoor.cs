using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hired agent's job: walk to assignedPos (at the door or window), face it, and open it with
/// goalDetails.LockpickDoorReal. The goal completes when that work switches the job back to
/// Follow.
/// </summary>
[Serializable]
public class GoalLockpickDoor : Goal
{
    public GoalLockpickDoor() { goalName = "LockpickDoor"; }

    public override void Activate()
    {
        base.Activate();
        GoalPathTo newPathTo = new GoalPathTo();
        newPathTo.pathToPosition = agent.assignedPos;
        brain.AddSubgoal(this, newPathTo);
        if (agent.assignedObject != null)
        {
            GoalRotateToObject rotateToObject = new GoalRotateToObject();
            rotateToObject.playfieldObject = agent.assignedObject;
            brain.AddSubgoal(this, rotateToObject);
        }
        // Work starts once in range; the finishing step waits until work has started.
        agent.goalDetails.goalTimer = 9999;
        agent.goalDetails.goalTimer2 = 0;
    }

    public override void Process()
    {
        base.Process();
        if (SubGoals.Count > 0)
        {
            brain.ProcessSubgoals(this);
            brain.ReactivateIfFailed(this);
            goalState = "Active";
            goalStateCode = goalStatus.Active;
            return;
        }
        agent.goalDetails.LockpickDoorReal();
        if (agent.jobCode != jobType.LockpickDoor)
        {
            SetGoalState("Completed");
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        if (agent.isOperating)
        {
            gc.audioHandler.StopOnClients(agent, "Operating");
            agent.isOperating = false;
        }
    }
}
