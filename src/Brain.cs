/*
 * Drives an agent's goal-based behavior. It holds the top-level Goals list and helpers that edit
 * Goal trees. Start seeds the list with InitialGoal. RevertAllVars clears everything, and
 * RecycleStart seeds it again so a pooled brain can be reused. ProcessSubgoals advances only the
 * front subgoal of a goal, and Goal.Process calls back into ActivateIfInactive here. The methods
 * ending in 2 work on plain lists by name, and the new goals they make have no brain, gc or agent
 * set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;

public class Brain : MonoBehaviour
{
    GameController gc;
    Agent agent;

    public List<Goal> Goals = new List<Goal>();

    public bool active;

    /// <summary>
    /// This stops coroutines and invokes and drops all goals, but it adds no new goal; call
    /// RecycleStart afterwards to seed InitialGoal again.
    /// </summary>
    public void RevertAllVars()
    {
        Goals.Clear();
        active = false;
        StopAllCoroutines();
        CancelInvoke();
    }

    void Start()
    {
        // Only brain is set on the initial goal; gc and agent stay unset here.
        Goal myGoal = new Goal();
        myGoal.goalName = "InitialGoal";
        myGoal.goalCode = goalType.InitialGoal;
        myGoal.brain = this;
        Goals.Add(myGoal);
    }

    public void RecycleStart()
    {
        Start();
    }

    // Processes all the subgoals
    public void ProcessSubgoals(Goal goal)
    {
        // Only the front subgoal is handled. For example, with subgoals [A Completed, B Inactive],
        // A is terminated and removed, then B.Process runs, which activates B, and the parent
        // stays Active. At most one finished subgoal is removed per call.
        if (goal.SubGoals.Count > 0)
        {
            // Remove the first subgoal if it is completed or failed
            if (goal.SubGoals[0].goalStateCode == goalStatus.Failed ||
                goal.SubGoals[0].goalStateCode == goalStatus.Completed)
            {
                goal.SubGoals[0].Terminate();
                RemoveSubgoal(goal, goal.SubGoals[0]);
            }

            // Process subgoals status
            if (goal.SubGoals.Count > 0)
            {
                goal.SubGoals[0].Process();
            }
        }

        // Check if there are any subgoals and leave goal
        if (goal.SubGoals.Count == 0 && goal.baseGoal == false)
        {
            goal.goalState = "Completed";
            goal.goalStateCode = goalStatus.Completed;
        }
        else
        {
            goal.goalState = "Active";
            goal.goalStateCode = goalStatus.Active;
        }
    }

    // Add goal to subgoal list
    public void AddSubgoal(Goal goal, Goal subGoal)
    {
        // New subgoals go to the back, so they run after the existing ones. Copying gc, agent and
        // brain lets the subgoal call back into this brain.
        goal.SubGoals.Add(subGoal);

        // Set it to inactive
        subGoal.goalState = "Inactive";
        subGoal.goalStateCode = goalStatus.Inactive;

        subGoal.parentGoal = goal;

        subGoal.gc = goal.gc;
        subGoal.agent = goal.agent;
        subGoal.brain = goal.brain;
    }

    // Remove goal from subgoal list
    public void RemoveSubgoal(Goal goal, Goal subGoal)
    {
        goal.SubGoals.Remove(subGoal);
    }

    /// <summary>
    /// Only the first subgoal with a matching name is removed, and Terminate is not called on it.
    /// The break ends the foreach right after Remove, before the enumerator moves on over the
    /// changed list.
    /// </summary>
    public void RemoveSubgoalType(Goal goal, string type)
    {
        foreach (Goal subGoal in goal.SubGoals)
        {
            if (subGoal.goalName == type)
            {
                goal.SubGoals.Remove(subGoal);
                break;
            }
        }
    }

    /// <summary>
    /// Only the front subgoal gets Terminate; the rest are cleared without it.
    /// </summary>
    public void RemoveAllSubgoals(Goal goal)
    {
        if (goal.SubGoals.Count > 0)
        {
            if (goal.SubGoals[0] != null)
            {
                TerminateSubgoal(goal.SubGoals[0]);
            }

            goal.SubGoals.Clear();
        }
    }

    public void TerminateSubgoal(Goal subGoal)
    {
        subGoal.Terminate();
    }

    /// <summary>
    /// Every subgoal with a matching name is terminated, but all of them stay in the list.
    /// </summary>
    public void TerminateSubgoalType(Goal goal, string type)
    {
        foreach (Goal subGoal in goal.SubGoals)
        {
            if (subGoal.goalName == type)
            {
                subGoal.Terminate();
            }
        }
    }

    // Reactivates the goal if its first subgoal failed
    public void ReactivateIfFailed(Goal goal)
    {
        if (goal.SubGoals.Count > 0)
        {
            if (goal.SubGoals[0].goalStateCode == goalStatus.Failed)
            {
                // Activate is called on the parent goal, not on the failed subgoal, so an override
                // can rebuild its plan.
                goal.Activate();
            }
        }
    }

    // Activates the goal if it is inactive
    public void ActivateIfInactive(Goal goal)
    {
        if (goal.goalStateCode == goalStatus.Inactive)
        {
            goal.Activate();
        }
    }

    // Checks if goal is in the subgoal tree
    public bool HasGoal(Goal goal, string goalName)
    {
        if (goal.goalName == goalName)
        {
            return true;
        }
        else
        {
            if (goal.SubGoals.Count > 0)
            {
                if (goal.SubGoals[0].goalName == goalName)
                {
                    return true;
                }
                else
                {
                    return HasGoal(goal.SubGoals[0], goalName);
                }
            }
            else
            {
                return false;
            }
        }
    }

    // Checks if goal is in the subgoal tree
    public bool HasGoalDeep(Goal goal, string goalName)
    {
        if (goal.goalName == goalName)
        {
            return true;
        }
        else
        {
            if (goal.SubGoals.Count > 0)
            {
                foreach (Goal goal2 in goal.SubGoals)
                {
                    if (HasGoalDeep(goal2, goalName))
                    {
                        return true;
                    }
                }

                return false;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The result depends only on whether the list is empty; the goals' states are not checked.
    /// </summary>
    public string ProcessSubgoals2(List<Goal> myGoals)
    {
        // Check if there are any subgoals and leave goal
        if (myGoals.Count == 0)
        {
            return "Completed";
        }
        else
        {
            return "Active";
        }
    }

    // Add goal to subgoal list
    public void AddSubgoal2(List<Goal> myGoals, string goalName)
    {
        // The new goal gets no brain, gc or agent, so its base Process would fail until those are
        // set.
        Goal newGoal = new Goal();
        myGoals.Add(newGoal);
        newGoal.goalName = goalName;

        // Set it to inactive
        newGoal.goalState = "Inactive";
        newGoal.goalStateCode = goalStatus.Inactive;
    }

    // Remove goal from subgoal list
    public void RemoveSubgoal2(List<Goal> myGoals, string goalName)
    {
        // Only the first matching goal is removed, and the break ends the loop before the
        // enumerator advances.
        foreach (Goal myNewGoal in myGoals)
        {
            if (myNewGoal.goalName == goalName)
            {
                myGoals.Remove(myNewGoal);
                break;
            }
        }
    }

    public void RemoveAllSubgoals2(List<Goal> myGoals)
    {
        // Indexes [0], so the list must not be empty. It passes the first goal's subgoals, not
        // myGoals itself.
        TerminateSubgoal2(myGoals[0].SubGoals);
        myGoals.Clear();
    }

    public void TerminateSubgoal2(List<Goal> myGoals)
    {
    }

    public void ReactivateIfFailed2(List<Goal> myGoals)
    {
        if (myGoals[0].goalStateCode == goalStatus.Failed)
        {
        }
    }

    public void ActivateIfInactive2(List<Goal> myGoals)
    {
        if (myGoals[0].goalStateCode == goalStatus.Inactive)
        {
        }
    }

    public void CreateSubgoalArray2(List<Goal> myGoals)
    {
    }

    public void DestroySubgoalArray2(List<Goal> myGoals)
    {
    }

    public string GetSubgoal2(List<Goal> myGoals)
    {
        // Throws on an empty list.
        return myGoals[0].goalName;
    }

    // Checks if goal is the first in the list
    public bool HasGoal2(List<Goal> myGoals, string goalName)
    {
        // Only the first entry is compared, so an empty list returns false.
        if (myGoals.Count > 0 && myGoals[0].goalName == goalName)
        {
            return true;
        }
        else
        {
            if (myGoals.Count > 0)
            {
                return false;
            }
            else
            {
                return false;
            }
        }
    }
}
