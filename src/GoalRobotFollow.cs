/*
 * Makes a robot chase and attack the nearest valid player, or a nearer hologram. Activate starts a
 * path to followingAgent, which must be set beforehand. Each Process picks the target again and
 * also makes it the agent's opponent. The robot shoots or punches when close enough. It drops its
 * path subgoals once within stopping range, or when every player has finished the level.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalRobotFollow : Goal
{
    public Agent followingAgent;
    public float followDistance;

    public GoalRobotFollow() { goalName = "RobotFollow"; goalCode = goalType.RobotFollow; }

    public override void Activate()
    {
        base.Activate();
        agent.SetTraversable("TraverseAll");
        GoalPathToAgent newPathToAgent = new GoalPathToAgent();
        newPathToAgent.pathToAgent = followingAgent;
        brain.AddSubgoal(this, newPathToAgent);
        // This overwrites any followDistance set before activation. Only the ranged branch uses
        // it, as the stopping range.
        followDistance = 7;
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this); //Process all subgoals of this goal
        brain.ReactivateIfFailed(this);
        // Any living, non-ghost, unfinished player nearer than the running minimum replaces the
        // target. If no player qualifies, followingAgent keeps whatever it held before.
        float closestDist = 1000000;
        Agent closestAgent = gc.playerAgent;
        //First check all the players
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if (Vector2.Distance(gc.playerAgentList[i].tr.position, agent.tr.position) < closestDist)
            {
                if (!gc.playerAgentList[i].dead && !gc.playerAgentList[i].ghost && !gc.playerAgentList[i].finishedLevel)
                {
                    closestAgent = gc.playerAgentList[i];
                    closestDist = Vector2.Distance(closestAgent.tr.position, agent.tr.position);
                    followingAgent = closestAgent;
                    agent.SetOpponent(closestAgent);
                }
            }
        }
        //Then check the first hologram agent
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            if (gc.agentList[i].hologram && !gc.agentList[i].disappeared)
            {
                if (Vector2.Distance(gc.agentList[i].tr.position, agent.tr.position) < Vector2.Distance(followingAgent.tr.position, agent.tr.position))
                {
                    followingAgent = gc.agentList[i];
                    agent.SetOpponent(gc.agentList[i]);
                }
                break;
            }
        }
        if (agent.pathing == (int)pathingState.NoPath)
        {
            agent.movement.RotateToObject(followingAgent.gameObject);
        }
        //Shoot the follower!
        if (agent.inventory.equippedWeapon.itemType == "WeaponProjectile")
        {
            if (Vector2.Distance(agent.opponent.tr.position, agent.tr.position) < 3.5f * 3.84f && agent.relationships.GetRelationship(followingAgent).HasLOS("360") == true && followingAgent.dead == false && agent.tripped == false)
            {
                agent.gun.StartCoroutine(agent.gun.CheckAttackDelay());
            }
            //Destroy goal if agent is within follow distance
            if (Vector2.Distance(agent.tr.position, followingAgent.tr.position) <= followDistance && agent.relationships.GetRelationship(followingAgent).HasLOS(""))
            {
                agent.movement.PathStop();
                brain.RemoveAllSubgoals(this);
            }
        }
        else
        {
            //Punch the follower!
            if (Vector2.Distance(agent.opponent.tr.position, agent.tr.position) < 1.28f && agent.relationships.GetRelationship(followingAgent).HasLOS("360") == true && followingAgent.dead == false)
            {
                agent.melee.Attack(followingAgent);
            }

            //Destroy goal if agent is within follow distance
            if (Vector2.Distance(agent.tr.position, followingAgent.tr.position) <= 0.64f && agent.relationships.GetRelationship(followingAgent).HasLOS(""))
            {
                agent.movement.PathStop();
                brain.RemoveAllSubgoals(this);
            }
        }
        //If all player agents are finished, destroy this goal!
        bool allFinished = true;
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if (!gc.playerAgentList[i].finishedLevel)
            {
                allFinished = false;
            }
        }
        if (allFinished == true)
        {
            agent.movement.PathStop();
            brain.RemoveAllSubgoals(this);
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        followingAgent = null;
    }
}
