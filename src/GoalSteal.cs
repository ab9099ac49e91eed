/*
 * Makes the agent close in on stealingFromAgent and try a steal through melee contact. Activate
 * paths to the victim when it is farther than 0.64 units and records the current angle. Process
 * gives up, by setting the default goal to WanderFar, when the victim is dead or gone, too far
 * away, or after repeated tries.
 */
using System;
using System.Collections.Generic; //For lists
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GoalSteal : Goal
{
    public Agent stealingFromAgent;

    public GoalSteal() { goalName = "Steal"; goalCode = goalType.Steal; }

    public override void Activate()
    {
        base.Activate();
        agent.SetTraversable("AttackFlee");
        if (Vector2.Distance(agent.tr.position, stealingFromAgent.curPosition) > .64f)
        {
            GoalPathToAgent newPathTo = new GoalPathToAgent();
            newPathTo.pathToAgent = stealingFromAgent;
            brain.AddSubgoal(this, newPathTo);
        }
        agent.needsCurAngle = true;
        agent.curAngle = agent.tr.eulerAngles.z;
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this); //Process all subgoals of this goal
        brain.ReactivateIfFailed(this);

        Vector3 myPos = agent.tr.position;
        Vector3 victimPos = stealingFromAgent.tr.position;

        if (stealingFromAgent.dead || stealingFromAgent.disappeared)
        {
            agent.SetDefaultGoal("WanderFar");
        }
        else if (Vector2.Distance(myPos, victimPos) < 1f)
        {
            agent.melee.attackObject = stealingFromAgent;
            agent.melee.CheckAttack(true);
            agent.movement.PathStop();
            brain.RemoveAllSubgoals(this);
            agent.stealAttempts++;
            if (agent.stealAttempts >= 3)
            {
                agent.SetDefaultGoal("WanderFar");
            }
        }
        else if (Vector2.Distance(myPos, victimPos) > 13.44f)
        {
            agent.SetDefaultGoal("WanderFar");
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        agent.needsCurAngle = false;
    }
}
