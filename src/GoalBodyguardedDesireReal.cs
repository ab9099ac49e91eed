/*
 * Runs the timed action step of a bodyguard errand. Activate zeros both goal timers, and each
 * Process lets goalDetails.BodyguardedDesireReal advance the work. The goal completes once
 * goalTimer is at or below 0.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalBodyguardedDesireReal : Goal
{
    private bool leaveEmployer = false;

    public GoalBodyguardedDesireReal() { goalName = "BodyguardedDesireReal"; }

    public override void Activate()
    {
        base.Activate();
        agent.goalDetails.goalTimer = 0;
        agent.goalDetails.goalTimer2 = 0;
    }

    public override void Process()
    {
        base.Process();
        agent.goalDetails.BodyguardedDesireReal();
        // Activate leaves the timer at 0, so the goal completes on its first Process unless
        // BodyguardedDesireReal raises the timer.
        if (agent.goalDetails.goalTimer <= 0)
        {
            SetGoalState("Completed");
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        // However the goal ends, the Operating sound is stopped on clients and isOperating is
        // cleared.
        gc.audioHandler.StopOnClients(agent, "Operating");
        agent.isOperating = false;
    }
}
