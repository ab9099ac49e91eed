/*
 * Moves the agent to a fixed world position. Activate sets it as the final destination with no
 * target object, Process keeps pathing at HasPath until the agent is within 0.72 units or pathing
 * fails, and Terminate stops movement.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathTo: Goal
{
    public Vector3 pathToPosition;

    public GoalPathTo()
    {
        goalName = "PathTo";
    }

    public override void Activate()
    {
        base.Activate();

        agent.SetFinalDestPosition(pathToPosition);
        agent.SetFinalDestObject(null);
        agent.pathing = (int)pathingState.HasPath;
    }

    public override void Process()
    {
        base.Process();

        // A Failed state is never overwritten here, so once pathing fails the goal fails unless
        // the agent is already in range.
        if(agent.pathing != (int)pathingState.Failed)
        {
            agent.pathing = (int)pathingState.HasPath;
        }

        if(Vector2.Distance(agent.tr.position, pathToPosition) <= 0.72f)
        {
            SetGoalState("Completed");

            // Arriving within 0.72 units of the far wander destination as well clears it.
            if(agent.wanderFarDest != Vector3.zero)
            {
                if(Vector2.Distance(agent.tr.position, agent.wanderFarDest) <= 0.72f)
                {
                    agent.wanderFarDest = Vector3.zero;
                }
            }
        }
        else
        {
            if(agent.pathing == (int)pathingState.Failed)
            {
                SetGoalState("Failed");
            }
        }
    }

    public override void Terminate()
    {
        base.Terminate();

        agent.pathing = (int)pathingState.NoPath;
		agent.movement.PathStop();
        agent.investigatingCrime = false;
    }

}
