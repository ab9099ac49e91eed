/*
 * Keeps an agent asleep. Activate zeros its sight range and cone, shows the Sleep indicator, and
 * snaps it onto startingPosition with no velocity. Process faces it toward startingAngle and marks
 * it sleeping once it is near its original location. Terminate restores sight and clears the sleep
 * flags.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalSleepReal : Goal
{
    public GoalSleepReal() { goalName = "SleepReal"; }

    public override void Activate()
    {
        base.Activate();
        //Stop being alert
        agent.LOSRange = 0;
        agent.LOSCone = 0;
        gc.spawnerMain.SpawnStateIndicator(agent, "Sleep");
        agent.needsCurAngle = true;
        agent.curAngle = agent.tr.eulerAngles.z;
        // Unlike in GoalSitReal, this snap happens with no distance check.
        agent.tr.position = agent.startingPosition;
        agent.rb.velocity = Vector2.zero;
    }

    public override void Process()
    {
        base.Process();
        //Face the defined sleep angle if we're close to the spot
        if (Vector2.Distance(agent.originalLocation, agent.tr.position) < .2f * 3.2f)
        {
            if (agent.pathing == (int)pathingState.NoPath)
            {
                if (agent.startingAngle != agent.curAngle)
                {
                    agent.movement.RotateToAngleTransform(Convert.ToSingle(agent.startingAngle));
                    agent.agentActive = false;
                }
            }

            if (!agent.sleeping)
            {
                agent.sleeping = true;
            }
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        // Sight comes back as fixed values: 3.5 * 3.84 = 13.44 for range and 25 * 3.84 = 96 for
        // the cone. These do not depend on what the agent had before sleeping.
        agent.LOSRange = 3.5f * 3.84f;
        agent.LOSCone = 25 * 3.84f;
        if (agent.sleeping)
        {
            agent.sleeping = false;
        }
        agent.needsCurAngle = false;
    }
}
