/*
 * Parks an audience member at its startingPosition and keeps it facing the first agent in
 * agentList whose default goal is Joke and who shares its startingChunk, as long as that agent is
 * alive. Activate queues the walk back and finds the teller once. Process runs the walk and, once
 * nothing is left to do, turns the agent toward the teller and marks it inactive.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A listener in a comedian's audience: back to startingPosition, then faces the joke teller of
/// the same starting chunk. The laughing is done by the teller's goalDetails.JokeReal.
/// </summary>
[Serializable]
public class GoalListenToJokeNPC : Goal
{
    Agent jokeTeller;

    public GoalListenToJokeNPC() { goalName = "ListenToJokeNPC"; goalCode = goalType.ListenToJokeNPC; }

    public override void Activate()
    {
        base.Activate();
        baseGoal = true;
        agent.SetTraversable("Normal");
        // A path is queued only if the agent has strayed more than 0.2 units; an agent 0.15 units
        // away needs no walk.
        if (Vector2.Distance(agent.tr.position, agent.startingPosition) > .2f)
        {
            GoalPathTo newPathTo = new GoalPathTo();
            newPathTo.pathToPosition = agent.startingPosition;
            brain.AddSubgoal(this, newPathTo);
        }
        jokeTeller = null;
        // The search excludes the listener itself and keeps the first match in agentList order. If
        // no teller shares the chunk, jokeTeller stays null and the agent just stands still.
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent curAgent = gc.agentList[i];
            if (curAgent != agent && curAgent.defaultGoalCode == goalType.Joke && curAgent.startingChunk == agent.startingChunk)
            {
                jokeTeller = curAgent;
                break;
            }
        }
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        // Turning waits until the subgoal list is empty and pathing reports NoPath. agentActive is
        // then cleared on every such tick, even when no teller was found.
        if (SubGoals.Count == 0 && agent.pathing == (int)pathingState.NoPath)
        {
            if (jokeTeller != null && !jokeTeller.dead)
            {
                agent.movement.RotateToAgent(jokeTeller);
            }
            agent.agentActive = false;
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
