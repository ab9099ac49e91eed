/*
 * Sends the agent to an object and cleans it. It queues a PathToObject subgoal and then a
 * RobotCleanObject subgoal, with traversal set to TraverseAll. With no object, no subgoals are
 * added and the goal completes on its first Process.
 */
using UnityEngine;

[System.Serializable]
public class GoalRobotClean: Goal
{

    public PlayfieldObject cleaningObject;

    public GoalRobotClean()
    {
        goalName = "RobotClean";
        goalCode = goalType.RobotClean;
    }

    public override void Activate()
    {
        base.Activate();

        if(cleaningObject != null)
        {
            agent.SetTraversable("TraverseAll");

            GoalPathToObject pathTo = new GoalPathToObject();
            pathTo.pathToObject = cleaningObject;
            brain.AddSubgoal(this, pathTo);

            GoalRobotCleanObject clean = new GoalRobotCleanObject();
            clean.cleaningObject = cleaningObject;
            brain.AddSubgoal(this, clean);
        }
    }

    public override void Process()
    {
        base.Process();

        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        if (cleaningObject != null)
        {
            // Within 1.28 units with an active path, the path subgoal is removed even though it
            // would complete only at 0.96.
            if(agent.pathing == (int)pathingState.HasPath && Vector2.Distance(agent.tr.position, cleaningObject.tr.position) <= 1.28f)
            {
                brain.TerminateSubgoalType(this, "PathToObject");
                brain.RemoveSubgoalType(this, "PathToObject");
            }
        }
        else
        {
            SetGoalState("Completed");
        }

    }

    public override void Terminate()
    {
        base.Terminate();

        brain.RemoveAllSubgoals(this);

        // Clearing both references means the agent no longer keeps the object as its cleaning
        // focus.
        cleaningObject = null;
        agent.mostRecentCleaningFocus = null;
    }

}
