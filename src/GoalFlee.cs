/*
 * Makes an agent flee from one opponent. On activation an UpperCruster may go to the nearest
 * usable alarm button through GoalTattle instead of fleeing. A mayor makes its guards follow it.
 * Otherwise the agent paths to a flee location chosen relative to the opponent and then turns
 * around. The flight is announced with a state indicator and a noise unless fleeDontMakeNoise is
 * set. Process keeps reasserting flee combat and the opponent, and Terminate restores Normal
 * traversal.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalFlee : Goal
{
	public Agent fleeingAgent;
	public GoalFlee ()
	{
		goalName = "Flee";
		goalCode = goalType.Flee;
	}
	public override void Activate ()
	{
		base.Activate ();
		bool alarmPress = false;
		bool tattle = false;
		bool lockdownPress = false;
		agent.inFleeCombat = true;
		agent.SetOpponent (fleeingAgent);
		if (agent.agentName == "UpperCruster") {
			// Tattling requires a non-enforcer threat, no slave owners, no earlier tattle on this
			// threat and no earlier alarm use.
			if (!fleeingAgent.enforcer && agent.slaveOwners.Count == 0 && !agent.tattledOnAgents.Contains (fleeingAgent) && !agent.usedAlarmButton) {
				AlarmButton tattleButton = null;
				float tattleBestDist = 99999f;
				// Keeps the closest AlarmButton under 20 away that is off, functional and has the
				// same prison value as the agent. Example: qualifying buttons at 8 and 15 select
				// the one at 8; a button at 25 is ignored.
				for (int i = 0; i < gc.objectRealList.Count; i++) {
					if (gc.objectRealList [i].objectName == "AlarmButton") {
						float newDist = Vector2.Distance (agent.tr.position, gc.objectRealList [i].tr.position);
						AlarmButton newTattleButton = (AlarmButton)gc.objectRealList [i];
						if (newDist < tattleBestDist) {
							if (newDist < 20f) {
								if (!newTattleButton.switchOn && newTattleButton.prisonObject == agent.prisoner && newTattleButton.functional) {
									tattleBestDist = newDist;
									tattleButton = newTattleButton;
								}
							}
						}
					}
				}
				if (tattleButton != null) {
					tattle = true;
					GoalTattle newGoalTattle = new GoalTattle ();
					newGoalTattle.alarmButton = tattleButton;
					newGoalTattle.fleeingAgent = fleeingAgent;
					brain.AddSubgoal (this, newGoalTattle);
				}
			}
		}
		if (agent.isMayor) {
			for (int i = 0; i < gc.agentList.Count; i++) {
				if (gc.agentList [i].guardingMayor) {
					gc.agentList [i].SetFollowing (agent);
				}
			}
		}
		// A tattle subgoal replaces the flee path and the turn.
		if (!alarmPress && !tattle && !lockdownPress) {
			GoalPathTo newGoalPathTo = new GoalPathTo ();
			newGoalPathTo.pathToPosition = gc.tileInfo.FindFleeAgentLocation (agent, fleeingAgent);
			brain.AddSubgoal (this, newGoalPathTo);
			GoalRotate180 newGoalRotate180 = new GoalRotate180 ();
			brain.AddSubgoal (this, newGoalRotate180);
		}
		agent.pathfindingAI.DoMustChangeDirection ();
		if (!agent.fleeDontMakeNoise) {
			gc.spawnerMain.SpawnStateIndicator (agent, "Flee");
			gc.spawnerMain.SpawnNoise (agent.tr.position, 2f, null, "Flee", fleeingAgent);
		}
		agent.SetTraversable ("AttackFlee");
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		agent.inFleeCombat = true;
		agent.SetOpponent (fleeingAgent);
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
		agent.SetTraversable ("Normal");
		agent.inFleeCombat = false;
		agent.SetOpponent (null);
	}
}
