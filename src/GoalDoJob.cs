/*
 * Runs a job assigned to the agent, choosing subgoals from the curJob string. Activate copies the
 * job onto the agent unless a job transition is in progress, then queues the matching subgoal:
 * follow, ruckus, lockpick, hack, a bodyguarded errand, walk to assignedPos and wait, or path to
 * an attack target after making both sides hostile. Process abandons Attack, Ruckus and GoHere
 * jobs when pathing reports 2, and keeps assignedPos as the destination. Terminate starts a job
 * transition for most jobs, then sets Follow or no job.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalDoJob : Goal
{
	public Agent workingForAgent;
	public string curJob;
	public jobType curJobCode;
	public Vector3 assignedPos;
	public Agent assignedAgent;
	public ObjectReal assignedObject;
	public GoalDoJob ()
	{
		goalName = "DoJob";
		goalCode = goalType.DoJob;
	}
	public override void Activate ()
	{
		base.Activate ();
		if (!agent.jobTransitioning) {
			agent.job = curJob;
			agent.jobCode = curJobCode;
		}
		if (curJob == "Follow") {
			agent.SetTraversable ("Normal");
			GoalFollow newFollow = new GoalFollow ();
			// Without an employer, the agent's current following target is followed instead.
			if (workingForAgent != null) {
				newFollow.followingAgent = workingForAgent;
			} else {
				newFollow.followingAgent = agent.following;
			}
			brain.AddSubgoal (this, newFollow);
		} else if (curJob == "Ruckus") {
			GoalRuckus newRuckus = new GoalRuckus ();
			brain.AddSubgoal (this, newRuckus);
		} else if (curJob == "LockpickDoor") {
			GoalLockpickDoor newLockpick = new GoalLockpickDoor ();
			brain.AddSubgoal (this, newLockpick);
		} else if (curJob == "HackSomething") {
			GoalHackSomething newHack = new GoalHackSomething ();
			brain.AddSubgoal (this, newHack);
		} else if (curJob == "UseToilet" || curJob == "GetSupplies" || curJob == "GetDrugs" || curJob == "GetDrink" || curJob == "UseATM") {
			GoalBodyguardedDesire newBodyguarded = new GoalBodyguardedDesire ();
			brain.AddSubgoal (this, newBodyguarded);
		} else if (curJob == "GoHere") {
			// Agents with any slave owners use NoDoors traversal for this walk.
			if (agent.slaveOwners.Count > 0) {
				agent.SetTraversable ("NoDoors");
			}
			GoalPathTo newPathTo = new GoalPathTo ();
			newPathTo.pathToPosition = assignedPos;
			brain.AddSubgoal (this, newPathTo);
			GoalPause newPause = new GoalPause ();
			// The pause is effectively endless, so a GoHere job holds the agent at assignedPos
			// until the goal is terminated or pathing fails.
			newPause.pauseTime = 9.999999E+06f;
			brain.AddSubgoal (this, newPause);
		} else if (curJob == "Attack") {
			// Attack uses agent.assignedAgent, not this goal's assignedAgent field. The target
			// returns the hate, with the same value of 25, only if it was Aligned with the agent.
			agent.relationships.SetRel (agent.assignedAgent, "Hateful");
			agent.relationships.SetRelHate (agent.assignedAgent, 25);
			if (agent.assignedAgent.relationships.GetRel(agent) == "Aligned") {
				agent.assignedAgent.relationships.SetRel (agent, "Hateful");
				agent.assignedAgent.relationships.SetRelHate (agent, 25);
			}
			agent.SetTraversable ("NoDoors");
			// For object targets the path goes to the object's own agent, and a dangerous
			// attackable object switches traversal to AttackingDangerousObject, replacing NoDoors.
			if (agent.assignedAgent.objectAgent) {
				if (agent.assignedAgent.assignedObjectReal != null && agent.assignedAgent.assignedObjectReal.dangerousAttackable) {
					agent.SetTraversable ("AttackingDangerousObject");
				}
				GoalPathToObject newPathToObject = new GoalPathToObject ();
				newPathToObject.pathToObject = agent.assignedAgent.assignedObjectReal.objectAgent;
				brain.AddSubgoal (this, newPathToObject);
			} else {
				GoalPathToAgent newPathToAgent = new GoalPathToAgent ();
				newPathToAgent.pathToAgent = agent.assignedAgent;
				brain.AddSubgoal (this, newPathToAgent);
			}
		}
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		// Only these three jobs give up on a failed path. Giving up clears both job pairs, makes
		// the agent say CantPath, and resets an object target to Neutral with hate 0.
		if (agent.pathing == 2) {
			if (curJob == "Attack" || curJob == "Ruckus" || curJob == "GoHere") {
				brain.RemoveAllSubgoals (this);
				agent.job = "";
				agent.jobCode = jobType.None;
				agent.jobBig = "";
				agent.jobBigCode = jobType.None;
				agent.SayDialogue ("CantPath");
				if (agent.assignedAgent != null && agent.assignedAgent.objectAgent) {
					agent.relationships.SetRel (agent.assignedAgent, "Neutral");
					agent.relationships.SetRelHate (agent.assignedAgent, 0);
				}
				return;
			}
		}
		// A zero assignedPos is treated as no position. The destination is reapplied only while no
		// door blocks the agent and its final destination is zero.
		if (assignedPos != Vector3.zero && agent.blockedByDoor == null) {
			if (agent.finalDestPosition == Vector3.zero) {
				agent.SetFinalDestPosition (assignedPos);
			}
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
		if (curJob == "Ruckus" || curJob == "HackSomething" || curJob == "LockpickDoor" || curJob == "UseToilet" || curJob == "GetSupplies" || curJob == "GetDrugs" || curJob == "GetDrink" || curJob == "UseATM") {
			agent.StartCoroutine (agent.JobTransition ());
		}
		// An agent that still has a following target and an empty job reverts to Follow; in every
		// other case the job is cleared.
		if (agent.following != null && agent.job == "") {
			agent.job = "Follow";
			agent.jobCode = jobType.Follow;
		} else {
			agent.job = "";
			agent.jobCode = jobType.None;
		}
		// Undoes the NoDoors or AttackingDangerousObject traversal that Activate set for Attack.
		if (curJob == "Attack") {
			if (agent.curTraversable != "Normal") {
				agent.SetTraversable ("Normal");
			}
		}
	}
}
