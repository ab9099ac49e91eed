using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The comedian's goal: back to startingPosition, then tell jokes there with goalDetails.JokeReal,
/// which times the joke, the laughs of the listeners and the next joke.
/// </summary>
[Serializable]
public class GoalJoke : Goal
{
    public GoalJoke() { goalName = "Joke"; goalCode = goalType.Joke; }

    public override void Activate()
    {
        base.Activate();
        baseGoal = true;
        agent.SetTraversable("Normal");
        if (Vector2.Distance(agent.tr.position, agent.startingPosition) > .2f)
        {
            GoalPathTo newPathTo = new GoalPathTo();
            newPathTo.pathToPosition = agent.startingPosition;
            brain.AddSubgoal(this, newPathTo);
        }
        // The first joke comes at once; the laugh step waits until the joke sets its timer.
        agent.goalDetails.goalTimer = 9999;
        agent.goalDetails.goalTimer2 = 0;
        agent.needsCurAngle = true;
        agent.curAngle = agent.tr.eulerAngles.z;
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        if (SubGoals.Count == 0 && agent.pathing == (int)pathingState.NoPath)
        {
            if (agent.startingAngle != agent.curAngle)
            {
                agent.movement.RotateToAngleTransform(Convert.ToSingle(agent.startingAngle));
            }
            agent.agentActive = false;
            agent.goalDetails.JokeReal();
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        agent.needsCurAngle = false;
    }
}
