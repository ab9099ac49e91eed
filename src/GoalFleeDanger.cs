/*
 * Moves an agent away from a Danger. Activate picks a traversal mode from the danger type and the
 * agent's tile, then asks tileInfo for a flee spot. For Gas, Prison or Fire, a result equal to the
 * agent's own position is replaced by a wander spot. It then queues the path and a 180-degree
 * turn, may switch the default goal to WanderFar for Targeted dangers, and makes a flee noise
 * unless suppressed. Terminate resets dangerType and marks the danger unseen in the agent's danger
 * relations.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalFleeDanger : Goal
{
	public Danger danger;
	public string dangerType;
	public dangerStatus dangerTypeCode;
	public Vector3 dangerPos;
	public GoalFleeDanger ()
	{
		goalName = "FleeDanger";
		goalCode = goalType.FleeDanger;
	}
	public override void Activate ()
	{
		base.Activate ();
		GoalPathTo newGoalPathTo = new GoalPathTo ();
		// Order matters: Gas always gets NoLasers; otherwise non-prisoners on a floored tile get
		// IgnoreFireSpewer before the Prison case is checked. Any other case keeps the current
		// traversal.
		if (dangerType == "Gas") {
			agent.SetTraversable ("NoLasers");
		} else if (agent.prisoner == 0 && agent.curTileData.floorMaterial != floorMaterialType.None) {
			agent.SetTraversable ("IgnoreFireSpewer");
		} else if (dangerType == "Prison") {
			agent.SetTraversable ("IgnoreFireSpewer");
		}
		// Prison, Gas and Fire pass true as the last argument, and every other type passes false.
		if (dangerType != "Prison" && dangerType != "Gas" && dangerType != "Fire") {
			newGoalPathTo.pathToPosition = gc.tileInfo.FindFleeDangerLocation (agent, danger, false);
		} else {
			newGoalPathTo.pathToPosition = gc.tileInfo.FindFleeDangerLocation (agent, danger, true);
		}
		// For those three types, a flee spot equal to the current position is replaced with a
		// wander location.
		if (newGoalPathTo.pathToPosition == agent.tr.position) {
			if (dangerType == "Gas" || dangerType == "Prison" || dangerType == "Fire") {
				newGoalPathTo.pathToPosition = gc.tileInfo.FindWanderLocation (agent, false, true, false);
			}
		}
		brain.AddSubgoal (this, newGoalPathTo);
		GoalRotate180 newGoalRotate180 = new GoalRotate180 ();
		brain.AddSubgoal (this, newGoalRotate180);
		gc.spawnerMain.SpawnStateIndicator (agent, "Flee");
		bool fleeDangerSoundSuppressed = false;
		// A slave fleeing a Slavemaster's danger and any Prison danger make no flee noise. These
		// checks read danger.dangerType on the Danger object, not this goal's dangerType field.
		if (danger.agent != null && agent.agentName == "Slave" && danger.agent.agentName == "Slavemaster") {
			fleeDangerSoundSuppressed = true;
		}
		if (danger.dangerType == "Prison") {
			fleeDangerSoundSuppressed = true;
		} else if (danger.dangerType == "Targeted") {
			// Unowned agents from the same starting chunk as a Targeted danger switch to WanderFar
			// on level shape 0 when their default goal is one of the listed idle-like goals; both
			// branches do the same thing.
			if (agent.ownerID == 0 && agent.startingChunk == danger.startingChunk) {
				if (gc.levelShape == 0) {
					if (agent.defaultGoal == "Idle" || agent.defaultGoal == "CuriousObject" || agent.defaultGoal == "Guard") {
						agent.SetDefaultGoal ("WanderFar");
					} else if (agent.defaultGoal == "" || agent.defaultGoal == "Sit" || agent.defaultGoal == "Sleep" || agent.defaultGoal == "WanderInOwnedProperty" || agent.defaultGoal == "DoNothing" || agent.defaultGoal == "Swim") {
						agent.SetDefaultGoal ("WanderFar");
					}
				}
			}
		}
		if (!fleeDangerSoundSuppressed) {
			gc.spawnerMain.SpawnNoise (agent.tr.position, 2f, null, "Flee", agent);
		}
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
		if (dangerType == "Gas" || dangerType == "Prison") {
			agent.SetTraversable ("Normal");
		}
		// dangerType is overwritten only after the traversal check above has read it.
		dangerType = "Stop";
		dangerTypeCode = dangerStatus.Stop;
		// Every DangerRel pointing at this danger has its seen flag cleared.
		for (int i = 0; i < agent.dangerRels.Count; i++) {
			DangerRel rel = agent.dangerRels [i];
			if (rel.myDanger == danger) {
				if (rel.seen) {
					rel.seen = false;
				}
			}
		}
	}
}
