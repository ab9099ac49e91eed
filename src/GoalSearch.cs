/*
 * Makes the agent search around a target. Activate queues a path to a search spot by the target,
 * which is skipped for the Whodunit type, and then paths to two wander spots kept apart from it
 * where possible. Once the agent has a path and can see the target, Process removes every Search
 * subgoal from the parent goal, which ends the search early.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalSearch : Goal
{
    public PlayfieldObject searchObject;
    public string searchType; //vent, vendo, etc

    public GoalSearch() { goalName = "Search"; }

    public override void Activate()
    {
        base.Activate();

        //Search the object/agent first
        GoalPathTo newAgentPathTo = new GoalPathTo();
        if (searchType != "Whodunit")
        {
            // searchObject is cast to Agent for this lookup, so outside Whodunit it has to hold an
            // agent.
            newAgentPathTo.pathToPosition = gc.tileInfo.FindSearchLocation(agent, (Agent)searchObject);
            brain.AddSubgoal(this, newAgentPathTo);
        }

        //Then go to other random spots.
        GoalPathTo newPathTo = new GoalPathTo();

        // At most two picks are tried. The pick is redrawn only if the first lands within 6 units
        // of the search spot, and the second pick is kept regardless.
        int loopCounter = 0;
        do
        {
            newPathTo.pathToPosition = gc.tileInfo.FindWanderLocation(agent, false);
            loopCounter++;
        } while (Vector2.Distance(newPathTo.pathToPosition, newAgentPathTo.pathToPosition) < 6 && loopCounter < 2);

        brain.AddSubgoal(this, newPathTo);

        GoalPathTo newPathTo2 = new GoalPathTo();
        loopCounter = 0;
        // Here a redraw happens only when the pick is within 6 units of both the search spot and
        // the first wander spot, again with at most two picks.
        do
        {
            newPathTo2.pathToPosition = gc.tileInfo.FindWanderLocation(agent, false);
            loopCounter++;
        } while (Vector2.Distance(newPathTo2.pathToPosition, newAgentPathTo.pathToPosition) < 6 && Vector2.Distance(newPathTo2.pathToPosition, newPathTo.pathToPosition) < 6 && loopCounter < 2);

        brain.AddSubgoal(this, newPathTo2);
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        if (agent.pathing == (int)pathingState.HasPath)
        {
            // Agents are checked through the relationship's line of sight, and other objects
            // through HasLOSObjectNormal.
            if (searchObject.CompareTag("Agent"))
            {
                if (agent.relationships.GetRelationship(searchObject.playfieldObjectAgent).HasLOS(""))
                {
                    brain.TerminateSubgoalType(parentGoal, "Search");
                    brain.RemoveSubgoalType(parentGoal, "Search");
                }
            }
            else
            {
                if (agent.movement.HasLOSObjectNormal(searchObject))
                {
                    brain.TerminateSubgoalType(parentGoal, "Search");
                    brain.RemoveSubgoalType(parentGoal, "Search");
                }
            }
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
