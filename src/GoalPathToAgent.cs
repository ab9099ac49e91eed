/*
 * Paths the agent toward another agent, re-aiming on every Process because the target can move.
 * When this agent's oma.bodyGuarded flag is set and the target is not a player, the destination
 * becomes the nearest object named Counter within 0.84 units of the target, if there is one;
 * otherwise it is the target itself. Each branch completes within 0.32 units of the point it aims
 * at and fails once pathing reports Failed.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathToAgent: Goal
{
    public Agent pathToAgent;


    public GoalPathToAgent()
    {
        goalName = "PathToAgent";
    }

    public override void Activate()
    {
        base.Activate();

        agent.SetFinalDestPosition(pathToAgent.curPosition);
        agent.SetFinalDestObject(pathToAgent);
        agent.pathing = (int)pathingState.HasPath;
    }

    public override void Process()
    {
        base.Process();

        if(agent.oma.bodyGuarded && pathToAgent.isPlayer == 0)
        {
            ObjectReal counter = null;
            // 9999 is only a start value larger than any accepted distance, since a counter must
            // also be closer than 0.84. Example: counters at 0.5 and 0.7 from the target pick the
            // 0.5 one, and one at 0.9 is ignored.
            float dist = 9999;

            for(int i = 0; i < gc.objectRealList.Count; i++)
            {
                ObjectReal objectReal = gc.objectRealList[i];

                if(objectReal.objectName == "Counter")
                {
                    float thisDist = Vector2.Distance(objectReal.tr.position, pathToAgent.tr.position);

                    if(thisDist < 0.84f && thisDist < dist)
                    {
                        counter = objectReal;
                        dist = thisDist;
                    }
                }
            }

            // When a counter is found, the agent paths to and stops beside the counter instead of
            // the target.
            if(counter != null)
            {
                agent.SetFinalDestPosition(counter.tr.position);
                agent.SetFinalDestObject(counter);

                if(agent.pathing != (int)pathingState.Failed)
                {
                    agent.pathing = (int)pathingState.HasPath;
                }

                if(Vector2.Distance(agent.tr.position, counter.tr.position) <= 0.32f)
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
                agent.SetFinalDestPosition(pathToAgent.curPosition);
                agent.SetFinalDestObject(pathToAgent);

                if(agent.pathing != (int)pathingState.Failed)
                {
                    agent.pathing = (int)pathingState.HasPath;
                }

                if(Vector2.Distance(agent.tr.position, pathToAgent.tr.position) <= 0.32f)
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
        }
        else
        {
            // The destination comes from curPosition, but completion is measured from tr.position.
            // Vector2.Distance ignores the z component.
            agent.SetFinalDestPosition(pathToAgent.curPosition);
            agent.SetFinalDestObject(pathToAgent);

            if(agent.pathing != (int)pathingState.Failed)
            {
                agent.pathing = (int)pathingState.HasPath;
            }

            if(Vector2.Distance(agent.tr.position, pathToAgent.tr.position) <= 0.32f)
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
    }

    public override void Terminate()
    {
        base.Terminate();

        // Resetting pathing to NoPath and stopping the path leave the agent without a leftover
        // destination after the goal ends.
        agent.pathing = (int)pathingState.NoPath;
		agent.movement.PathStop();
    }

}
