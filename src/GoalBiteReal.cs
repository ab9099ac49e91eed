/*
 * Performs the bite itself, using agent.bitingTarget rather than a field of its own. Each Process
 * call turns the agent toward the target. The bite starts only if the target is within 0.8 units
 * and not already being bitten, and the goal then completes once the agent no longer has
 * hasBitingAgent set.
 */
using UnityEngine;

[System.Serializable]
public class GoalBiteReal : Goal
{
    bool currentlyBiting;

    public GoalBiteReal()
    {
        goalName = "BiteReal";
    }

    public override void Activate()
    {
        base.Activate();

        // Sets a 10-second timer on the agent's GoalDetails, and UpdateGoalDetails counts it down.
        agent.goalDetails.goalTimer = 10;
    }

    public override void Process()
    {
        base.Process();

        agent.movement.RotateToAgent(agent.bitingTarget);

        if (!currentlyBiting)
        {
            // If the target is already being bitten or is out of reach, the goal ends at once and
            // the default goal is restored.
            if ((agent.bitingTarget.hasGettingBitByAgent) || (Vector2.Distance(agent.tr.position, agent.bitingTarget.tr.position) > .8f))
            {
                brain.RemoveAllSubgoals(this);
                SetGoalState("Completed");
                agent.SetDefaultGoal(agent.previousDefaultGoal);
            }
            else
            {
                agent.statusEffects.StartBiting(agent.bitingTarget);
                // The bite runs as a coroutine on the agent, and this goal only waits for
                // hasBitingAgent to clear.
                agent.StartCoroutine(agent.statusEffects.Bite(agent.bitingTarget));
                currentlyBiting = true;
                agent.movement.PathStop();
            }
        }
        else
        {
            if (currentlyBiting && !agent.hasBitingAgent)
            {
                brain.RemoveAllSubgoals(this);
                SetGoalState("Completed");
                agent.SetDefaultGoal(agent.previousDefaultGoal);
            }
        }
    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
