/*
 * One node in an agent's goal tree. Its state is kept both as a string and as the goalStatus enum,
 * and SetGoalState keeps the two in step for the four known names. Subclasses override Activate,
 * Process and Terminate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;

[Serializable]
public class Goal
{
    public GameController gc;
    public Agent agent;
    public Brain brain;

    public string goalName;
    public goalType goalCode;
    public string goalState = "Inactive";
    public goalStatus goalStateCode;
    public bool baseGoal;
    public Goal parentGoal;

    public List<Goal> SubGoals = new List<Goal>();

    public Goal()
    {
    }

    public virtual void Activate()
    {
        goalState = "Active";
        goalStateCode = goalStatus.Active;
    }

    public virtual void Process()
    {
        // The base Process only activates the goal through brain, so brain must be set first, as
        // Brain.AddSubgoal does.
        brain.ActivateIfInactive(this);
    }

    public virtual void Terminate()
    {

    }

    public void SetGoalState(string myGoalState)
    {
        goalState = myGoalState;

        switch (goalState)
        {
            case "Inactive":
                goalStateCode = goalStatus.Inactive;
                break;
            case "Active":
                goalStateCode = goalStatus.Active;
                break;
            case "Completed":
                goalStateCode = goalStatus.Completed;
                break;
            case "Failed":
                goalStateCode = goalStatus.Failed;
                break;
            // An unknown name still changes goalState but leaves goalStateCode as it was.
            default:
                break;
        }
    }
}
