/*
 * Moves the agent to a wander spot picked with FindWanderLocation's flag set to true, and uses
 * arrival there to end a run-back or go-back. While either flag is set, the path ignores fire
 * spewers. Within 0.6 units of the spot, traversal goes back to Normal and both flags are cleared.
 * A failed path drops the subgoals.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalSwim : Goal
{
    Vector3 myPos;

    public GoalSwim() { goalName = "Swim"; goalCode = goalType.Swim; }

    public override void Activate ()
    {
        base.Activate ();
        
        //No fear
        if (agent.runBackToPosition || agent.goBackToPosition)
            agent.SetTraversable("IgnoreFireSpewer");
        else
            agent.SetTraversable("Normal");

        GoalPathTo newPathTo = new GoalPathTo();
        newPathTo.pathToPosition = gc.tileInfo.FindWanderLocation(agent, true);
        // myPos keeps the destination so that Process can detect arrival.
        myPos = newPathTo.pathToPosition;
        brain.AddSubgoal(this, newPathTo);
    }

    public override void Process ()
    {
        base.Process ();
        brain.ProcessSubgoals(this); //Process all subgoals of this goal
        brain.ReactivateIfFailed(this);

        //Set agents back to default!
        if (Vector2.Distance(agent.tr.position, myPos) <= .6f)
        {
            if (agent.runBackToPosition || agent.goBackToPosition)
                agent.SetTraversable("Normal");

            agent.SetRunBackToPosition(false);
            agent.goBackToPosition = false;
        }

        if (agent.pathing == (int)pathingState.Failed)
        {
            brain.RemoveAllSubgoals(this);
        }
    }

    public override void Terminate ()
    {
        base.Terminate ();
        brain.RemoveAllSubgoals(this);
    }
}
