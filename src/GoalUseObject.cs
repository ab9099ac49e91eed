/*
 * Single-step action: the first Process calls objectReal.NPCUseObject with this agent and
 * extraObject and completes in the same call. Callers such as GoalTattle queue it after a path
 * subgoal.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

//UseObject uses an object once it has been reached.
[Serializable]
public class GoalUseObject : Goal
{
    public ObjectReal objectReal;
    public PlayfieldObject extraObject;

    public GoalUseObject() { goalName = "UseObject"; }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();
        objectReal.NPCUseObject(agent, extraObject);
        SetGoalState("Completed");
    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
