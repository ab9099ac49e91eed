/*
 * Paths the agent to a playfield object and refreshes the destination from its curPosition on each
 * Process, so a moving object is followed. The goal completes within 0.96 units and fails once
 * pathing reports Failed.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathToObject: Goal
{
    public PlayfieldObject pathToObject;

    public GoalPathToObject()
    {
        goalName = "PathToObject";
    }

    public override void Activate()
    {
        base.Activate();

        agent.SetFinalDestPosition(pathToObject.curPosition);
		agent.SetFinalDestObject(pathToObject);
        agent.pathing = (int)pathingState.HasPath;
    }

    public override void Process()
    {
        base.Process();

        agent.SetFinalDestPosition(pathToObject.curPosition);
		agent.SetFinalDestObject(pathToObject);

        if(agent.pathing != (int)pathingState.Failed)
        {
            agent.pathing = (int)pathingState.HasPath;
        }

        // A null object ends the goal as Completed rather than Failed.
        if(pathToObject != null)
        {
            if(Vector2.Distance(agent.tr.position, pathToObject.tr.position) <= 0.96f)
            {
                SetGoalState("Completed");
            }
            else
            {
                if(agent.pathing == (int)pathingState.Failed)
                {
                    SetGoalState("Failed");
                }
            }
        }
        else
        {
            SetGoalState("Completed");
        }

    }

    public override void Terminate()
    {
        base.Terminate();

        // Clearing pathing and stopping the path keep the agent from going on toward the object
        // after the goal ends.
        agent.pathing = (int)pathingState.NoPath;
		agent.movement.PathStop();
    }

}
