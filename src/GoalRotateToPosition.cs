/*
 * One-shot turn toward pos. The turning flag is set during Process and cleared only in Terminate,
 * so it stays on from the first Process until the goal is terminated.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalRotateToPosition : Goal
{
    public Vector3 pos;

    public GoalRotateToPosition() { goalName = "RotateToPosition"; }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();
        agent.turning = true;
        agent.movement.RotateToPosition(pos);
        SetGoalState("Completed");
    }

    public override void Terminate()
    {
        base.Terminate();
        agent.turning = false;
    }
}
