/*
 * One-shot about-face. Activate records the current z rotation in curAngle and sets needsCurAngle.
 * Process turns to the recorded angle minus 180 and completes, and Terminate clears the flag.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalRotate180 : Goal
{
    public GoalRotate180() { goalName = "Rotate180"; }

    public override void Activate()
    {
        base.Activate();
        agent.needsCurAngle = true;
        agent.curAngle = agent.tr.eulerAngles.z;
    }

    public override void Process()
    {
        base.Process();
        // For example, a recorded angle of 90 gives a target of -90.
        agent.movement.RotateToAngleTransform(agent.curAngle - 180);
        SetGoalState("Completed");
    }

    public override void Terminate()
    {
        base.Terminate();
        agent.needsCurAngle = false;
    }
}
