/*
 * Makes the agent interact with one item and completes on the first Process call, without checking
 * distance or outcome.
 */
using UnityEngine;

[System.Serializable]
public class GoalPickUp: Goal
{

    public Item item;

    public GoalPickUp()
    {
        goalName = "PickUp";
    }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();

        item.Interact(agent);

        SetGoalState("Completed");
    }

    public override void Terminate()
    {
        base.Terminate();
    }

}
