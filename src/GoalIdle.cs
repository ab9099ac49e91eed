using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands still where the agent is, facing its starting angle once it has stopped. As a subgoal
/// (after a PathTo) it holds the agent in place; it never completes by itself.
/// </summary>
[Serializable]
public class GoalIdle : Goal
{
    public GoalIdle() { goalName = "Idle"; goalCode = goalType.Idle; }

    public override void Activate()
    {
        base.Activate();
        baseGoal = true;
        agent.SetTraversable("Normal");
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        if (agent.pathing == (int)pathingState.NoPath)
        {
            agent.agentActive = false;
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
