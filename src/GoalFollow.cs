/*
 * Keeps an agent near another agent. The follow distance comes from the relationship: 0 when
 * Hateful, 1.6 when Annoyed and 2.2 otherwise, with 9 at activation for a mayor whose default goal
 * is WanderFar. Activate queues a path only when the agent is too far, out of sight or on
 * dangerous ground, and is neither held by tempDontMove nor blocked by the target's dangerous
 * tile. Process recomputes the distance, faces the target while not pathing, and changes traversal
 * when a path to a player fails. It clears the subgoals once the agent is close, held or stuck.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalFollow : Goal
{
	public Agent followingAgent;
	public float followDistance;
	public GoalFollow ()
	{
		goalName = "Follow";
		goalCode = goalType.Follow;
	}
	public override void Activate ()
	{
		base.Activate ();
		string newAttitude = agent.relationships.GetRel (followingAgent);
		if (newAttitude == "Hateful") {
			followDistance = 0f;
		} else if (agent.isMayor == true && agent.defaultGoalCode == goalType.WanderFar) {
			followDistance = 9f;
		} else if (newAttitude == "Annoyed") {
			followDistance = 1.6f;
		} else {
			followDistance = 2.2f;
		}
		if (followingAgent != null) {
			if (Vector2.Distance (agent.tr.position, followingAgent.tr.position) > followDistance || (!agent.movement.HasLOSAgent(followingAgent) && !followingAgent.ghost) || gc.tileInfo.GetTileData (agent.tr.position).dangerousToWalk) {
				if (!agent.tempDontMove) {
					// Skips pathing when the agent is within 5 of a target standing on a dangerous
					// tile while the agent's own tile is safe.
					if (!(Vector2.Distance (agent.tr.position, followingAgent.tr.position) < 5f) || gc.tileInfo.GetTileData (agent.tr.position).dangerousToWalk || !gc.tileInfo.GetTileData (followingAgent.tr.position).dangerousToWalk) {
						// Rechecks distance and sight with the relationship's 360-degree line of
						// sight rather than the movement check used above.
						if (Vector2.Distance (agent.tr.position, followingAgent.tr.position) > followDistance || !agent.relationships.GetRelationship(followingAgent).HasLOS("360") || gc.tileInfo.GetTileData(agent.tr.position).dangerousToWalk) {
							GoalPathToObject newGoalPathToObject = new GoalPathToObject ();
							newGoalPathToObject.pathToObject = followingAgent;
							brain.AddSubgoal (this, newGoalPathToObject);
						}
					}
				}
			}
		}
		// Gang members, cop bots and mayor guards follow with NoDoors, and Process returns them to
		// it after an AttackFlee fallback.
		if (agent.gang != 0 || agent.copBot || agent.guardingMayor) {
			agent.SetTraversable ("NoDoors");
		}
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		if (followingAgent != null) {
			string newAttitude = agent.relationships.GetRel (followingAgent);
			if (newAttitude == "Hateful") {
				followDistance = 0f;
			} else if (newAttitude == "Annoyed") {
				followDistance = 1.6f;
			} else {
				followDistance = 2.2f;
			}
			if (agent.pathing == 0) {
				agent.movement.RotateToObject (followingAgent.go);
			}
			// A failed path to a player switches to AttackFlee; once pathing is no longer 2,
			// AttackFlee is swapped back to NoDoors or Normal.
			if (agent.pathing == 2) {
				if (followingAgent.isPlayer != 0) {
					agent.SetTraversable ("AttackFlee");
				}
			} else {
				if (agent.curTraversable == "AttackFlee") {
					if (agent.gang != 0 || agent.copBot || agent.guardingMayor) {
						agent.SetTraversable ("NoDoors");
					} else {
						agent.SetTraversable ("Normal");
					}
				}
			}
			// Arriving within range on safe ground, with sight of the target or a ghost target,
			// stops and clears the path. Every stopping branch also runs the quit-employment
			// check.
			if (Vector2.Distance (agent.tr.position, followingAgent.tr.position) <= followDistance && (agent.movement.HasLOSAgent(followingAgent) || followingAgent.ghost) && !gc.tileInfo.GetTileData (agent.tr.position).dangerousToWalk) {
				agent.movement.PathStop ();
				brain.RemoveAllSubgoals (this);
				agent.agentInteractions.QuitEmploymentCheck (agent);
			} else {
				if (agent.tempDontMove || (Vector2.Distance (agent.tr.position, followingAgent.tr.position) < 5f && !gc.tileInfo.GetTileData (agent.tr.position).dangerousToWalk && gc.tileInfo.GetTileData (followingAgent.tr.position).dangerousToWalk)) {
					agent.movement.PathStop ();
					brain.RemoveAllSubgoals (this);
					agent.agentInteractions.QuitEmploymentCheck (agent);
				} else {
					// An agent that is not pathing, stands on a dangerous tile and lacks
					// 360-degree sight of the target has its subgoals cleared without a PathStop
					// call.
					if (agent.pathing == 0 	&& gc.tileInfo.GetTileData (agent.tr.position).dangerousToWalk && !agent.tempDontMove	&& !agent.relationships.GetRelationship(followingAgent).HasLOS("360")) {
						brain.RemoveAllSubgoals (this);
						agent.agentInteractions.QuitEmploymentCheck (agent);
					}
				}
			}
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		agent.pathfindingAI.DoMustChangeDirection ();
		brain.RemoveAllSubgoals (this);
	}
}
