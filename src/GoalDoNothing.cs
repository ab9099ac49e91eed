/*
 * Idle goal that adds no subgoals of its own and never sets its own state. It only runs whatever
 * subgoals are attached to it and calls ReactivateIfFailed each tick.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalDoNothing : Goal
{
    public GoalDoNothing() { goalName = "DoNothing"; goalCode = goalType.DoNothing; }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this); //Process all subgoals of this goal
        brain.ReactivateIfFailed(this);
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
