/*
 * One-shot turn toward playfieldObject, which completes on the first Process.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalRotateToObject : Goal
{
    public PlayfieldObject playfieldObject;

    public GoalRotateToObject() { goalName = "RotateToObject"; }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();
        // Any exception from the rotation call, including one caused by an unset playfieldObject,
        // is caught, so the goal still completes.
        try
        {
            agent.movement.RotateToObject(playfieldObject.gameObject);
        }
        catch { }
        SetGoalState("Completed");

    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
