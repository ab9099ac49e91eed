/*
 * A goal that first walks the agent to its target through subgoals, then calls
 * goalDetails.HackSomethingReal on every Process tick until that call sets goalTimer to the
 * finishing value. Activate picks the target in priority order (assigned object, then assigned
 * agent, then assigned position) and seeds the two timers. Terminate drops any leftover subgoals
 * and stops the operating sound.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hired hacker's job: go to the assigned object (or agent, or position), face it and hack it
/// with goalDetails.HackSomethingReal, which marks a finished hack with a goalTimer of -9999.
/// </summary>
[Serializable]
public class GoalHackSomething : Goal
{
    public GoalHackSomething() { goalName = "HackSomething"; }

    public override void Activate()
    {
        base.Activate();
        // An assigned object wins over an assigned agent. Only when both are null does the agent
        // head for assignedPos, and in that case no rotate subgoal is added, so the agent keeps
        // whatever facing the path left it with.
        if (agent.assignedObject != null)
        {
            GoalPathToObject newPathToObject = new GoalPathToObject();
            newPathToObject.pathToObject = agent.assignedObject;
            brain.AddSubgoal(this, newPathToObject);
            GoalRotateToObject rotateToObject = new GoalRotateToObject();
            rotateToObject.playfieldObject = agent.assignedObject;
            brain.AddSubgoal(this, rotateToObject);
        }
        else if (agent.assignedAgent != null)
        {
            GoalPathToAgent newPathToAgent = new GoalPathToAgent();
            newPathToAgent.pathToAgent = agent.assignedAgent;
            brain.AddSubgoal(this, newPathToAgent);
            GoalRotateToObject rotateToObject = new GoalRotateToObject();
            rotateToObject.playfieldObject = agent.assignedAgent;
            brain.AddSubgoal(this, rotateToObject);
        }
        else
        {
            GoalPathTo newPathTo = new GoalPathTo();
            newPathTo.pathToPosition = agent.assignedPos;
            brain.AddSubgoal(this, newPathTo);
        }
        // goalTimer starts at 9999, far from the -9999 checked in Process, so a fresh hack cannot
        // look finished before HackSomethingReal has changed it.
        agent.goalDetails.goalTimer = 9999;
        agent.goalDetails.goalTimer2 = 0;
    }

    public override void Process()
    {
        base.Process();
        // While any subgoal remains, the hack is not attempted; this tick only advances the path
        // or the rotation and keeps the goal Active.
        if (SubGoals.Count > 0)
        {
            brain.ProcessSubgoals(this);
            brain.ReactivateIfFailed(this);
            goalState = "Active";
            goalStateCode = goalStatus.Active;
            return;
        }
        agent.goalDetails.HackSomethingReal();
        if (agent.goalDetails.goalTimer == -9999)
        {
            SetGoalState("Completed");
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        // If the goal ends mid-hack, the Operating sound is stopped on clients and the flag is
        // cleared, so the agent is not left marked as operating.
        if (agent.isOperating)
        {
            gc.audioHandler.StopOnClients(agent, "Operating");
            agent.isOperating = false;
        }
    }
}
