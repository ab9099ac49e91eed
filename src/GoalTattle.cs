/*
 * Sends the agent to an alarm button and has it use the button, with fleeingAgent passed as the
 * extra object. Process then watches the button: switched on means success, and destroyed or
 * non-functional means failure.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalTattle : Goal
{
    public AlarmButton alarmButton;
    public Agent fleeingAgent;

    public GoalTattle() { goalName = "Tattle"; goalCode = goalType.Tattle; }

    public override void Activate()
    {
        base.Activate();
        //Find the alarm trigger
        GoalPathToObject newPathTo = new GoalPathToObject();
        newPathTo.pathToObject = alarmButton;
        brain.AddSubgoal(this, newPathTo);

        //Use it
        GoalUseObject newUseObject = new GoalUseObject();
        newUseObject.objectReal = alarmButton;
        newUseObject.extraObject = fleeingAgent;
        brain.AddSubgoal(this, newUseObject);
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        //Check if it's triggered!
        if (alarmButton.switchOn)
        {
            SetGoalState("Completed");

            if (alarmButton.prisonObject == 0)
            {
                agent.TattleOnAgent(fleeingAgent);
            }
        }
        else if (alarmButton.destroyed || !alarmButton.functional)
        {
            SetGoalState("Failed");
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
