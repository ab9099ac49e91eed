/*
 * Same flow as sitting, for sleep. The agent paths back to startingPosition if it is more than 0.2
 * units away, then GoalSleepReal keeps it asleep. Terminate spawns a NoAnim indicator only while
 * the current one still shows Sleep, so an indicator from another state is left alone.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalSleep : Goal
{
    public GoalSleep() { goalName = "Sleep"; goalCode = goalType.Sleep; }

    public override void Activate()
    {
        base.Activate();
        agent.SetTraversable("Normal");
        //Get to the sleep spot
        if (Vector2.Distance(agent.tr.position, agent.startingPosition) > .2f)
        {
            GoalPathTo newPathTo = new GoalPathTo();
            newPathTo.pathToPosition = agent.startingPosition;
            brain.AddSubgoal(this, newPathTo);
        }

        GoalSleepReal newStanding = new GoalSleepReal();
        brain.AddSubgoal(this, newStanding);
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this); //Process all subgoals of this goal
        brain.ReactivateIfFailed(this);
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        if (agent.stateIndicator != null && agent.stateIndicator.curAnim == "Sleep")
        {
            gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
        }
    }
}
