/*
 * Timed ruckus. Activate sets goalTimer to 10 and plays the AgentRuckus sound. Each Process lets
 * goalDetails.RuckusReal do the work, and the goal completes once goalTimer is 0 or below.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalRuckusReal : Goal
{
    public GoalRuckusReal() { goalName = "RuckusReal"; }

    public override void Activate()
    {
        base.Activate();
        agent.goalDetails.goalTimer = 10;
        agent.gc.audioHandler.Play(agent, "AgentRuckus");
    }

    public override void Process()
    {
        base.Process();
        agent.goalDetails.RuckusReal();
        if (agent.goalDetails.goalTimer <= 0)
        {
            SetGoalState("Completed");
        }
    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
