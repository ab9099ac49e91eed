/*
 * Walks an agent to a target object and throws a Molotov cocktail at it once close enough.
 * Activate queues a path to the object's position and a random pause of 1 to 1.5. In Process,
 * coming within 4 with 360-degree line of sight removes the subgoals. If a Molotov is in the
 * inventory, the agent equips it when needed and attacks through the gun's attack check. Failed
 * pathing or a global repath request drops the plan. Otherwise the destination keeps tracking the
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalCommitArson : Goal
{
	public ObjectReal arsonObject;
	public GoalCommitArson ()
	{
		goalName = "CommitArson";
		goalCode = goalType.CommitArson;
		baseGoal = true;
	}
	public override void Activate ()
	{
		base.Activate ();
		agent.SetTraversable ("AttackFlee");
		GoalPathTo newPathTo = new GoalPathTo ();
		newPathTo.pathToPosition = arsonObject.tr.position;
		brain.AddSubgoal (this, newPathTo);
		GoalPause newPause = new GoalPause ();
		newPause.pauseTime = UnityEngine.Random.Range (1f, 1.5f);
		brain.AddSubgoal (this, newPause);
	}
	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		// The subgoals are removed on reaching range even when no Molotov is carried; arsonObject
		// stays set in that case, so the check repeats on the next tick.
		if (arsonObject != null && Vector2.Distance (agent.tr.position, arsonObject.tr.position) < 4f && agent.movement.HasLOSPosition(arsonObject.curPosition, "360")) {
			brain.RemoveAllSubgoals (this);
			if (agent.inventory.HasItem ("MolotovCocktail")) {
				bool justCheckAttack = true;
				if (agent.inventory.equippedWeapon != null && agent.inventory.equippedWeapon.invItemName == "MolotovCocktail") {
					justCheckAttack = false;
				}
				if (justCheckAttack) {
					agent.inventory.EquipWeapon (agent.inventory.FindItem ("MolotovCocktail"), false);
				}
				// The opponent is set to the object's agent before CheckAttack runs, so the attack
				// has the target object as its opponent.
				agent.opponent = arsonObject.objectAgent;
				agent.gun.CheckAttack (false);
				agent.didArson = true;
				agent.curArsonTarget = null;
				// Clearing arsonObject stops both the range check and the destination update
				// below, so the throw happens once per target.
				arsonObject = null;
				agent.movement.PathStop ();
			}
		}
		// A pathing value of 2 or gc.wanderersNeedRepath clears the agent's arson target and the
		// queued subgoals.
		if (agent.pathing == 2 || gc.wanderersNeedRepath) {
			agent.curArsonTarget = null;
			brain.RemoveAllSubgoals (this);
		}
		if (arsonObject != null) {
			agent.SetFinalDestPosition (arsonObject.curPosition);
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
	}
}
