using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Guards the agent's post: walks back to startingPosition when more than 0.2 away, then stands
/// there turned to startingAngle.
/// </summary>
[Serializable]
public class GoalGuard : Goal
{
    public GoalGuard() { goalName = "Guard"; goalCode = goalType.Guard; }

    public override void Activate()
    {
        base.Activate();
        baseGoal = true;
        if (agent.runBackToPosition || agent.goBackToPosition)
        {
            agent.SetTraversable("IgnoreFireSpewer");
        }
        else
        {
            agent.SetTraversable("Normal");
        }
        //Get back to the post
        if (Vector2.Distance(agent.tr.position, agent.startingPosition) > .2f)
        {
            GoalPathTo newPathTo = new GoalPathTo();
            newPathTo.pathToPosition = agent.startingPosition;
            brain.AddSubgoal(this, newPathTo);
        }
        agent.needsCurAngle = true;
        agent.curAngle = agent.tr.eulerAngles.z;
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        // At the post the agent turns to its starting angle and goes inactive.
        if (agent.pathing == (int)pathingState.NoPath && SubGoals.Count == 0)
        {
            if (agent.startingAngle != agent.curAngle)
            {
                agent.movement.RotateToAngleTransform(Convert.ToSingle(agent.startingAngle));
            }
            agent.agentActive = false;
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        agent.needsCurAngle = false;
    }
}
