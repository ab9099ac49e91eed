/*
 * Holds an agent seated at its start point until a lockdown has just ended. Activate snaps the
 * agent onto startingPosition and sets a sitting direction when it is near its original location.
 * Process turns it to startingAngle once it has no path. Terminate clears the sitting direction
 * and needsCurAngle.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalSitReal : Goal
{
    public GoalSitReal() { goalName = "SitReal"; }

    public override void Activate()
    {
        base.Activate();
        //Set a defined sit position if we're close to it
        if (Vector2.Distance(agent.originalLocation, agent.tr.position) < .2f * 3.2f)
        {
            agent.needsCurAngle = true;
            agent.curAngle = agent.tr.eulerAngles.z;
            agent.tr.position = agent.startingPosition;
            agent.rb.velocity = Vector2.zero;
            // Directions map to N=1, S=2, E=3 and W=4. Any other startingDir leaves sittingDir as
            // it was.
            if(agent.startingDir == "N")
            {
                agent.oma.sittingDir = 1;
            }
            else if (agent.startingDir == "S")
            {
                agent.oma.sittingDir = 2;
            }
            else if (agent.startingDir == "E")
            {
                agent.oma.sittingDir = 3;
            }
            else if (agent.startingDir == "W")
            {
                agent.oma.sittingDir = 4;
            }
        }
        else
        {
            // When the agent is too far away to sit, sittingDir is set to 0, but not for a dead
            // agent.
            if (!agent.dead)
            {
                agent.oma.sittingDir = 0;
            }
        }
    }

    public override void Process()
    {
        base.Process();
        if (agent.pathing == (int)pathingState.NoPath)
        {
            if (agent.startingAngle != agent.curAngle)
            {
                // Each corrective turn also sets agentActive to false.
                agent.movement.RotateToAngleTransform(Convert.ToSingle(agent.startingAngle));
                agent.agentActive = false;
            }
        }

        if (gc.justEndedLockdown)
        {
            SetGoalState("Completed");
        }

    }

    public override void Terminate()
    {
        base.Terminate();
        if (!agent.dead)
        {
            agent.oma.sittingDir = 0;
        }
        agent.needsCurAngle = false;
    }
}
