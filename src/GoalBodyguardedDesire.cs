/*
 * Runs one errand for a hired agent away from its bodyguard post. Activate queues three subgoals
 * on the brain: a path to the assigned object, agent or position, a turn toward it, and the timed
 * GoalBodyguardedDesireReal step. Process drives them and watches the target. It ends the errand
 * when the target becomes unusable, and it cuts the path short once the agent is close and can see
 * the target. The assignedObject, assignedAgent and assignedPos fields must be set before
 * Activate.
 */
using System;
using System.Collections.Generic; //For lists.
using UnityEngine;
using UnityEngine.UI;

//This goal is used to occasionally "Operate" or "inform" the employer, then go back to bodyguarding
[Serializable]
public class GoalBodyguardedDesire : Goal
{
    public Agent workingForAgent;

    public GoalBodyguardedDesire() { goalName = "BodyguardedDesire"; }

    public override void Activate()
    {
        base.Activate();
        agent.SetTraversable("AttackFlee");
        //First path to an object; depending on what task we are to do
        //Also perform it
        if (agent.assignedObject != null)
        {
            GoalPathToObject newPathToObject = new GoalPathToObject();
            newPathToObject.pathToObject = agent.assignedObject;
            brain.AddSubgoal(this, newPathToObject);
        }
        else if (agent.assignedAgent != null)
        {
            GoalPathToAgent newPathToAgent = new GoalPathToAgent();
            newPathToAgent.pathToAgent = agent.assignedAgent;
            brain.AddSubgoal(this, newPathToAgent);
        }
        else
        {
            GoalPathTo newPathTo = new GoalPathTo();
            newPathTo.pathToPosition = agent.assignedPos;
            brain.AddSubgoal(this, newPathTo);
        }

        // The rotation checks the agent before the object, which is the reverse of the path
        // choice. With both set, the agent paths to the object but turns to face the agent. With
        // neither set, playfieldObject stays null and GoalRotateToObject catches the exception its
        // call throws.
        GoalRotateToObject rotateToObject = new GoalRotateToObject();
        if (agent.assignedAgent != null)
        {
            rotateToObject.playfieldObject = agent.assignedAgent;
        }
        else if(agent.assignedObject != null)
        {
            rotateToObject.playfieldObject = agent.assignedObject;
        }

        brain.AddSubgoal(this, rotateToObject);

        GoalBodyguardedDesireReal newGoal = new GoalBodyguardedDesireReal();
        brain.AddSubgoal(this, newGoal);
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        // The target checks run only while a path exists. In any other pathing state, the subgoals
        // alone drive the goal.
        if (agent.pathing == (int)pathingState.HasPath)
        {
            if (agent.assignedAgent != null)
            {
                // The standing of both this agent and its employer toward the target counts, so
                // employer must be non-null here. If either is Annoyed or Hostile, or the target
                // is dead, the errand completes and bodyguardedNeedTime goes back to 0.
                relStatus relCode = agent.relationships.GetRelCode(agent.assignedAgent);
                relStatus relCode2 = agent.employer.relationships.GetRelCode(agent.assignedAgent);

                if (agent.assignedAgent.dead || relCode == relStatus.Annoyed || relCode == relStatus.Hostile || relCode2 == relStatus.Annoyed || relCode2 == relStatus.Hostile)
                {
                    SetGoalState("Completed");
                    agent.bodyguardedNeedTime = 0;
                }
                else if (Vector2.Distance(agent.tr.position, agent.assignedAgent.tr.position) <= 1.28f)
                {
                    if (agent.movement.HasLOSPosition360(agent.assignedAgent.tr.position))
                    {
                        // Within 1.28 units, and with a 360-degree line of sight, the path is cut
                        // short: it is terminated, then removed, and the agent turns straight to
                        // the target.
                        brain.TerminateSubgoalType(this, "PathToAgent");
                        brain.RemoveSubgoalType(this, "PathToAgent");
                        agent.movement.RotateToAgent(agent.assignedAgent);
                    }
                }
            }
            else if (agent.assignedObject != null)
            {
                // A destroyed or non-functional object ends the errand the same way a lost agent
                // target does.
                if (agent.assignedObject.destroyed || !agent.assignedObject.functional)
                {
                    SetGoalState("Completed");
                    agent.bodyguardedNeedTime = 0;
                }
                else if (Vector2.Distance(agent.tr.position, agent.assignedObject.tr.position) <= .25f * 3.2f)
                {
                    if (agent.movement.HasLOSPosition360(agent.assignedObject.tr.position))
                    {
                        brain.TerminateSubgoalType(this, "PathToObject");
                        brain.RemoveSubgoalType(this, "PathToObject");
                        agent.movement.RotateToObject(agent.assignedObject);
                    }
                }
            }
            else
            {
                // A plain position has no early-completion case; only distance and line of sight
                // matter.
                if (Vector2.Distance(agent.tr.position, agent.assignedPos) <= 1.28f)
                {
                    if (agent.movement.HasLOSPosition360(agent.assignedPos))
                    {
                        brain.TerminateSubgoalType(this, "PathTo");
                        brain.RemoveSubgoalType(this, "PathTo");
                        agent.movement.RotateToPosition(agent.assignedPos);
                    }
                }
            }
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        agent.SetTraversable("Normal");
    }
}
