using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skates about: paths to wander spots (TileInfo picks ice spots for a skating agent, and the
/// agent moves fast on ice while this is its goal), pausing briefly between them.
/// </summary>
[Serializable]
public class GoalIceSkate : Goal
{
    Vector3 myPos;

    public GoalIceSkate() { goalName = "IceSkate"; goalCode = goalType.IceSkate; }

    public override void Activate()
    {
        base.Activate();
        agent.SetTraversable("Normal");
        GoalPathTo newPathTo = new GoalPathTo();
        newPathTo.pathToPosition = gc.tileInfo.FindWanderLocation(agent, false);
        myPos = newPathTo.pathToPosition;
        brain.AddSubgoal(this, newPathTo);

        GoalPause newPause = new GoalPause();
        newPause.pauseTime = UnityEngine.Random.Range(0.5f, 1f);
        brain.AddSubgoal(this, newPause);
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        // The next spot is chosen as soon as the last one is reached and the pause is over.
        if (goalStateCode == goalStatus.Completed || agent.pathing == (int)pathingState.Failed)
        {
            brain.RemoveAllSubgoals(this);
            Activate();
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
