/*
 * Sends the agent back to its starting position if it is more than 0.2 units away, then hands over
 * to GoalSitReal, which holds the seated pose. Process drives both subgoals and Terminate removes
 * them.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalSit : Goal
{
    public GoalSit() { goalName = "Sit"; goalCode = goalType.Sit; }

    public override void Activate()
    {
        base.Activate();
        agent.SetTraversable("Normal");
        //Get to the sit spot
        if (Vector2.Distance(agent.tr.position, agent.startingPosition) > .2f)
        {
            GoalPathTo newPathTo = new GoalPathTo();
            newPathTo.pathToPosition = agent.startingPosition;
            brain.AddSubgoal(this, newPathTo);
        }

        GoalSitReal newStanding = new GoalSitReal();
        brain.AddSubgoal(this, newStanding);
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
