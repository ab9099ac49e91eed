/*
 * Walks the agent to a wander spot inside property, then pauses for 1 to 1.5 seconds. Activate
 * picks the spot and stores it in myPos. On each call, Process checks the agent's distance to
 * myPos and clears the run-back and go-back flags once the agent is near it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GoalWanderInOwnedProperty : Goal
{
    private Vector3 myPos; //We have to store this since the pathing can change during travel.

    public GoalWanderInOwnedProperty()
        : base()
    {
        goalName = "WanderInOwnedProperty";
        goalCode = goalType.WanderInOwnedProperty;
    }

    public override void Activate()
    {
        base.Activate();

        //If we are running or going back to our position, ignore fire spewers on the way.
        if (agent.runBackToPosition || agent.goBackToPosition)
        {
            agent.SetTraversable("IgnoreFireSpewer");
        }
        else
        {
            agent.SetTraversable("Normal");
        }

        //If we are mugging stop.
        if (agent.doingMugging != -1)
        {
            agent.relationships.StopMugging();
        }

        GoalPathTo goalPathTo = new GoalPathTo();

        // Cops that have not retreated indoors use the cop-specific search. Every other agent,
        // including cops that have retreated, uses FindWanderLocation.
        if (agent.agentName == "Cop" && !agent.retreatedIndoors)
        {
            goalPathTo.pathToPosition = gc.tileInfo.FindWanderLocationCop(agent, false);
        }
        else
        {
            goalPathTo.pathToPosition = gc.tileInfo.FindWanderLocation(agent, true, true);
        }

        myPos = goalPathTo.pathToPosition;
        brain.AddSubgoal(this, (Goal)goalPathTo);

        GoalPause goalPause = new GoalPause();
        goalPause.pauseTime = Random.Range(1f, 1.5f);
        brain.AddSubgoal(this, (Goal)goalPause);
    }

    public override void Process()
    {
        base.Process();

        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        // Being within 0.6 units of myPos counts as arrival. The fire-spewer traversable set in
        // Activate is switched back to Normal and both return flags are cleared, so the next
        // Activate uses Normal.
        if (Vector2.Distance(agent.tr.position, myPos) <= 0.6f)
        {
            if (agent.runBackToPosition || agent.goBackToPosition)
            {
                agent.SetTraversable("Normal");
            }

            agent.SetRunBackToPosition(false);
            agent.goBackToPosition = false;
        }

        // When agent.pathing equals 2, the subgoals are dropped and not replaced here.
        if (agent.pathing == 2)
        {
            brain.RemoveAllSubgoals(this);
        }
    }

    public override void Terminate()
    {
        base.Terminate();

        brain.RemoveAllSubgoals(this);
    }
}
