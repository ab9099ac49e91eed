/*
 * Turns the agent toward danger every tick while running any attached subgoals. It never sets its
 * own state, so the goal has to be ended from outside, and danger must be set before the first
 * Process.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalWaitForDangerEnd : Goal
{
    public Danger danger;

    public GoalWaitForDangerEnd() { goalName = "WaitForDangerEnd"; goalCode = goalType.WaitForDangerEnd; }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this); //Process all subgoals of this goal
        brain.ReactivateIfFailed(this);

        //Face it.
        agent.movement.RotateToPosition(danger.transform.position);
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
