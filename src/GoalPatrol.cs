/*
 * Walks the agent to one patrol point and waits there, using a PathTo subgoal followed by a
 * half-second Pause subgoal and reactivating after a failure. Arriving within 0.72 units clears
 * the run-back and go-back flags and restores Normal traversal. Terminate then advances the
 * agent's patrol index within 1..totalPatrolPoints.
 */
using UnityEngine;

[System.Serializable]
public class GoalPatrol: Goal
{

    public PatrolPointInterest patrolPointInterest;
    public PatrolPoint patrolPoint;

    public GoalPatrol()
    {
        goalName = "Patrol";
        goalCode = goalType.Patrol;
    }

    public override void Activate()
    {
        base.Activate();

        GoalPathTo pathTo = new GoalPathTo();
        pathTo.pathToPosition = patrolPoint.tr.position;
        brain.AddSubgoal(this, pathTo);

        GoalPause pause = new GoalPause();
        pause.pauseTime = 0.5f;
        brain.AddSubgoal(this, pause);

        agent.patrolPointInterest = patrolPointInterest;

        // While returning to its post the agent may path through fire spewers. This is reverted on
        // arrival.
        if (agent.runBackToPosition || agent.goBackToPosition)
        {
            agent.SetTraversable("IgnoreFireSpewer");
        }
        else
        {
            agent.SetTraversable("Normal");
        }
    }

    public override void Process()
    {
        base.Process();

        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        if(agent.movement.GetDistance(agent.go, patrolPoint.go) <= 0.72f)
        {
            if (agent.runBackToPosition || agent.goBackToPosition)
            {
                agent.SetTraversable("Normal");
            }

            agent.SetRunBackToPosition(false);
            agent.goBackToPosition = false;
        }
    }

    public override void Terminate()
    {
        base.Terminate();

        brain.RemoveAllSubgoals(this);

        // The index moves only if the agent actually reached the point, so an interrupted patrol
        // heads for the same point next time. Example: with 4 points, 4 forward wraps to 1, and 1
        // in reverse wraps to 4.
        if(agent.movement.GetDistance(agent.go, patrolPoint.go) <= 0.72f)
        {
            if(!agent.reversePatrol)
            {
                agent.curPatrolPoint++;

                if(agent.curPatrolPoint > agent.totalPatrolPoints)
                {
                    agent.curPatrolPoint = 1;
                }
            }
            else
            {
                agent.curPatrolPoint--;

                if(agent.curPatrolPoint < 1)
                {
                    agent.curPatrolPoint = agent.totalPatrolPoints;
                }
            }
        }
    }

}
