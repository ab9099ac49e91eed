/*
 * Makes an agent close in on bitingTarget and bite it. Activate adds a path subgoal followed by a
 * GoalBiteReal subgoal only when the target is more than 0.64 units away. Process advances those
 * subgoals and drops the path once the target is within 0.8 units and visible. The previous
 * default goal is restored when the target dies or disappears, and again on Terminate.
 */
using UnityEngine;

[System.Serializable]
public class GoalBite : Goal
{
    public Agent bitingTarget;

    public GoalBite()
    {
        goalName = "Bite";
        goalCode = goalType.Bite;
    }

    public override void Activate()
    {
        base.Activate();

        agent.SetTraversable("AttackFlee");

        // At 0.64 units or closer no subgoals are added, so no GoalBiteReal subgoal is created.
        if (Vector2.Distance(agent.tr.position, bitingTarget.curPosition) > .64f)
        {
            GoalPathToAgent tempSubGoal = new GoalPathToAgent();
            tempSubGoal.pathToAgent = bitingTarget;
            brain.AddSubgoal(this, tempSubGoal);
            GoalBiteReal tempSubGoal2 = new GoalBiteReal();
            brain.AddSubgoal(this, tempSubGoal2);
        }

        agent.needsCurAngle = true;
        agent.curAngle = agent.tr.eulerAngles.z;
    }

    public override void Process()
    {
        base.Process();

        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        if (bitingTarget.dead || bitingTarget.disappeared)
        {
            agent.SetDefaultGoal(agent.previousDefaultGoal);
        }

        // Pathing must be active, the target within 0.8 units and in normal line of sight; then
        // the path is dropped and the agent turns to face it.
        if (agent.pathing == 1 && Vector2.Distance(agent.tr.position, bitingTarget.tr.position) <= .8f && agent.movement.HasLOSPositionNormal(bitingTarget.tr.position))
        {
            brain.TerminateSubgoalType(this, "PathToAgent");
            brain.RemoveSubgoalType(this, "PathToAgent");
            agent.movement.RotateToAgent(bitingTarget);
        }
    }

    public override void Terminate()
    {
        base.Terminate();

        brain.RemoveAllSubgoals(this);
        agent.SetDefaultGoal(agent.previousDefaultGoal);
        agent.needsCurAngle = false;
    }
}
