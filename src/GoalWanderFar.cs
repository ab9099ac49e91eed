/*
 * Sends an agent, and the living members of its gang, toward a far random spot on the map.
 * Activate reuses the destination stored in agent.wanderFarDest when one exists. Otherwise it
 * picks a new one and copies it to every other living gang member, so the gang heads to the same
 * point; a zero vector means no destination is stored. The walk is queued as a path subgoal
 * followed by a short pause, which Process drives through the brain. Process picks and shares a
 * new destination whenever a repath is requested, and Terminate clears the subgoals.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GoalWanderFar : Goal
{
    public GoalWanderFar()
        : base()
    {
        goalName = "WanderFar";
        goalCode = goalType.WanderFar;
    }

    public override void Activate()
    {
        base.Activate();

        if (agent.enraged)
        {
            //if we are a havoc agent, target the AttackFlee traversable
            agent.SetTraversable("AttackFlee");
        }
        else
        {
            agent.SetTraversable("Normal");
        }
        GoalPathTo goalPathTo = new GoalPathTo();
        Vector3 dest = Vector3.zero;
        // proceed decides whether the path and pause subgoals get queued at the end, and only the
        // gang check below can turn it false.
        bool proceed = true;

        //If we are mugging stop.
        if (agent.doingMugging != -1)
        {
            agent.relationships.StopMugging();
        }

        //If another person in a gang is wandering far out, join them.
        if (agent.wanderFarDest == Vector3.zero)
        {
            if (agent.gang != 0)
            {
                bool someoneElseSetMe = false;
                // Scans every other living member of the same gang. someoneElseSetMe records
                // whether any of them already holds a destination, and proceed drops to false if
                // any of them is more than 1.92 units away. For example, if a mate holds a
                // destination and some mate stands 3 units away, proceed stays false, so no
                // destination is chosen and nothing is queued this activation.
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent otherAgent = gc.agentList[i];
                    if (otherAgent.gang == agent.gang && !otherAgent.dead && otherAgent != agent)
                    {
                        if (otherAgent.wanderFarDest != Vector3.zero)
                        {
                            someoneElseSetMe = true;
                        }
                        if (Vector2.Distance(otherAgent.tr.position, agent.tr.position) > 1.92f)
                        {
                            proceed = false;
                        }
                    }
                }

                // When no gang mate holds a destination, distance no longer matters and this agent
                // picks one itself.
                if (!someoneElseSetMe)
                {
                    proceed = true;
                }
            }

            //Find a random location and have the other gang member go after us.
            if (proceed)
            {
                if (agent.enraged)
                {
                    dest = gc.tileInfo.FindRandLocation(agent, true);
                }
                else if (agent.warZoneAgent)
                {
                    // War zone agents retry up to 10 times for a spot more than 30 units from the
                    // relevant elevator; if all 10 draws fail, the last spot drawn is used anyway.
                    int count = 0;
                    bool success = false;
                    while (true)
                    {
                        dest = gc.tileInfo.FindRandLocation(agent, false);
                        //If the soldier is outside of 30 units from the elevator, break out of while loop by changing success var to true
                        if (agent.agentName == "Soldier")
                        {
                            if (Vector2.Distance(gc.elevatorUp.curPosition, dest) > 30)
                            {
                                success = true;
                            }
                        }
                        else //Everyone else must be outside of 30 units from the elevator going down
                        {
                            if (Vector2.Distance(gc.elevatorDown.curPosition, dest) > 30)
                            {
                                success = true;
                            }
                        }
                        count++;
                        if (success)
                        {
                            break;
                        }
                        if (count >= 10)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    dest = gc.tileInfo.FindRandLocation(agent, false);
                }

                // Storing the destination lets a later Activate reuse it through the else branch,
                // and copying it to gang mates makes them path to the same point.
                agent.wanderFarDest = dest;

                if (agent.gang != 0)
                {
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        Agent otherAgent = gc.agentList[i];
                        if (otherAgent.gang == agent.gang && !otherAgent.dead && otherAgent != agent)
                        {
                            otherAgent.wanderFarDest = dest;
                        }
                    }
                }
            }
        }
        else
        {
            // A stored destination is reused as is, and proceed is still true here, so the
            // subgoals are queued toward it.
            dest = agent.wanderFarDest;
        }
        
        if (proceed)
        {
            goalPathTo.pathToPosition = dest;
            // The path subgoal is added before the pause, so the agent walks first and then waits
            // 1 to 1.5 seconds.
            brain.AddSubgoal(this, (Goal)goalPathTo);

            GoalPause goalPause = new GoalPause();
            goalPause.pauseTime = Random.Range(1f, 1.5f);
            brain.AddSubgoal(this, (Goal)goalPause);
        }
    }

    public override void Process()
    {
        base.Process();

        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        // A repath happens when agent.pathing equals 2 or either repath flag is set; only the
        // agent's own flag is cleared here, and gc.wanderersNeedRepath is left as it is.
        if (agent.pathing == 2 || agent.wanderRepath || gc.wanderersNeedRepath)
        {
            agent.wanderRepath = false;
            // Queued subgoals are dropped and none are added in this method, so the new
            // destination takes effect only through agent.wanderFarDest. Unlike Activate, this
            // choice skips the war zone elevator distance check.
            brain.RemoveAllSubgoals(this);

            Vector3 dest = Vector3.zero;

            if (agent.enraged)
            {
                dest = gc.tileInfo.FindRandLocation(agent, true);
            }
            else
            {
                dest = gc.tileInfo.FindRandLocation(agent, false);
            }

            agent.wanderFarDest = dest;

            if (agent.gang != 0)
            {
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent otherAgent = gc.agentList[i];
                    if (otherAgent.gang == agent.gang && !otherAgent.dead && otherAgent != agent)
                    {
                        otherAgent.wanderFarDest = dest;
                    }
                }
            }
        }
    }

    public override void Terminate()
    {
        base.Terminate();

        // Clearing the subgoals keeps a path or pause from outliving this goal.
        brain.RemoveAllSubgoals(this);
    }
}
