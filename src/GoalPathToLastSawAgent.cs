/*
 * Sends the agent to the place where it last saw another agent. That place is read from their
 * relationship record, which is fetched once in Activate and re-read on every Process. The goal
 * completes within 0.96 units of that spot and fails when pathing fails. It also removes itself
 * from the parent goal as soon as the target is back in line of sight while a path is active.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathToLastSawAgent: Goal
{
    public Agent pathToAgent;
    private Relationship rel;

    public GoalPathToLastSawAgent()
    {
        goalName = "PathToLastSawAgent";
    }

    public override void Activate()
    {
        base.Activate();

        rel = agent.relationships.GetRelationship(pathToAgent);

        agent.SetFinalDestPosition(rel.lastSawPosition);
        agent.pathing = (int)pathingState.HasPath;

    }

    public override void Process()
    {
        base.Process();

        try
        {
            agent.SetFinalDestPosition(rel.lastSawPosition);
        }
        catch
        {
            // If reading the stored position throws, it is replaced with the target's current
            // position so that a destination is still set.
            rel.lastSawPosition = pathToAgent.tr.position;
            agent.SetFinalDestPosition(rel.lastSawPosition);
        }

        if (agent.pathing != (int)pathingState.Failed)
        {
            agent.pathing = (int)pathingState.HasPath;
        }

        if (Vector2.Distance(agent.tr.position, rel.lastSawPosition) <= 0.96f)
        {
            SetGoalState("Completed");
        }
        else
        {
            if (agent.pathing == (int)pathingState.Failed)
            {
                SetGoalState("Failed");
            }
        }
        if(agent.pathing == (int)pathingState.HasPath)
        {
            if(rel.HasLOS(""))
            {
                brain.TerminateSubgoalType(parentGoal, "PathToLastSawAgent");
                brain.RemoveSubgoalType(parentGoal, "PathToLastSawAgent");
            }
        }
    }

    public override void Terminate()
    {
        base.Terminate();

        agent.pathing = (int)pathingState.NoPath;
		agent.movement.PathStop();
    }

}
