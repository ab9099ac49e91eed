/*
 * Picks a wander spot, walks there and then pauses for a random 1 to 1.5. Arrival within 0.6 units
 * ends any run-back or go-back and restores Normal traversal. The subgoals are dropped when the
 * path fails or when gc.wanderersNeedRepath is set.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalWander : Goal
{
    Vector3 myPos;

    public GoalWander() { goalName = "Wander"; goalCode = goalType.Wander; }

    public override void Activate ()
    {
        base.Activate ();
        //No fear
        if (agent.runBackToPosition || agent.goBackToPosition)
            agent.SetTraversable("IgnoreFireSpewer");
        else
            agent.SetTraversable("Normal");

        // A mugging in progress, shown by doingMugging other than -1, is stopped before the
        // wandering starts.
        if (agent.doingMugging != -1)
            agent.relationships.StopMugging();

        GoalPathTo newPathTo = new GoalPathTo();

        // Agents named Cop, Cop2, CopBot or RobotPlayer use FindWanderLocationCop unless
        // retreatedIndoors is set. All other agents use FindWanderLocation.
        if (agent.agentName == "Cop" || agent.agentName == "Cop2" || agent.agentName == "CopBot" || agent.agentName == "RobotPlayer")
        {
            if (!agent.retreatedIndoors)
            {
                //In spawn mode
                if (agent.guardingSomething)
                {
                    //Alternate between it and the spawn area
                    newPathTo.pathToPosition = gc.tileInfo.FindWanderLocationCop(agent, true);
                    // When the agent is guarding, the picker is called with true first. If that
                    // returns the agent's own x and y, the walk would have zero length, so the
                    // picker is called again with false.
                    if (newPathTo.pathToPosition.x == agent.curPosition.x && newPathTo.pathToPosition.y == agent.curPosition.y)
                    {
                        newPathTo.pathToPosition = gc.tileInfo.FindWanderLocationCop(agent, false);
                    }
                }
                else
                {
                    newPathTo.pathToPosition = gc.tileInfo.FindWanderLocationCop(agent, false);
                }
            }
            else
            {
                newPathTo.pathToPosition = gc.tileInfo.FindWanderLocation(agent, false);
            }
        }
        else
        {
            newPathTo.pathToPosition = gc.tileInfo.FindWanderLocation(agent, false);
        }


        myPos = newPathTo.pathToPosition;
        brain.AddSubgoal(this, newPathTo);

        GoalPause newPause = new GoalPause();
        // Random.Range with float bounds returns a value from 1 to 1.5, with both ends included.
        newPause.pauseTime = UnityEngine.Random.Range(1f, 1.5f);
        brain.AddSubgoal(this, newPause);
    }

    public override void Process ()
    {
        base.Process ();
        brain.ProcessSubgoals(this); //Process all subgoals of this goal
        brain.ReactivateIfFailed(this);

        //Set agents back to default!
        if (Vector2.Distance(agent.tr.position, myPos) <= .6f)
        {
            if (agent.runBackToPosition || agent.goBackToPosition)
                agent.SetTraversable("Normal");

            agent.SetRunBackToPosition(false);
            agent.goBackToPosition = false;
        }

        if (agent.pathing == (int)pathingState.Failed || gc.wanderersNeedRepath)
        {
            brain.RemoveAllSubgoals(this);
        }
    }

    public override void Terminate ()
    {
        base.Terminate ();
        brain.RemoveAllSubgoals(this);
    }
}
