/*
 * One-shot turn: the first Process rotates the agent to rotateAngle, which the caller sets
 * beforehand, and completes the goal in the same call.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalRotate : Goal
{
    public float rotateAngle;

    public GoalRotate() { goalName = "Rotate"; }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();
        agent.movement.RotateToAngleTransform(rotateAngle);
        SetGoalState("Completed");
    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
