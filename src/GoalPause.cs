/*
 * Holds the agent for pauseTime by setting agent.pause. The goal completes once that value is zero
 * or below, and Terminate zeroes it.
 */
using UnityEngine;

[System.Serializable]
public class GoalPause: Goal
{
	public float pauseTime;

    public GoalPause()
    {
        goalName = "Pause";
    }

    public override void Activate()
    {
        base.Activate();

        agent.pause = pauseTime;
    }

    public override void Process()
    {
        base.Process();

        if (agent.pause <= 0)
        {
            SetGoalState("Completed");
        }
    }

    public override void Terminate()
    {
        base.Terminate();

        agent.pause = 0;
    }

}
