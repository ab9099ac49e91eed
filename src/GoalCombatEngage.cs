/*
 * Keeps an agent flagged as in combat with one opponent and resets the per-fight combat fields on
 * entry and exit. Activate and every Process call reassert inCombat and the opponent, so any
 * change made elsewhere is overwritten on the next tick. Outside arena floors, Process spawns
 * minor, large danger zones around both fighters. It also lets enforcers trigger a lockdown
 * against players. Terminate clears the combat fields, pathing and the final destination object.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class GoalCombatEngage : Goal
{
	public Agent battlingAgent;
	public GoalCombatEngage ()
	{
		goalName = "CombatEngage";
	}
	public override void Activate ()
	{
		base.Activate ();
		agent.inCombat = true;
		agent.SetOpponent (battlingAgent);
		agent.combat.inMeleeRange = false;
		agent.combat.advanceRetreat = 0;
		agent.combat.avoidDanger = null;
	}
	public override void Process ()
	{
		base.Process ();
		agent.inCombat = true;
		agent.SetOpponent (battlingAgent);
		if (!agent.curTileData.arenaFloor) {
			if (!agent.hasDanger && !agent.warZoneAgent) {
				gc.spawnerMain.SpawnDanger (agent, "ReallyMinor", "Large");
			}
			if (!battlingAgent.hasDanger && !agent.warZoneAgent) {
				gc.spawnerMain.SpawnDanger (battlingAgent, "ReallyMinor", "Large");
			}
		}
		// Lockdown is considered only in level theme 4 or on levels with lockdown walls. The
		// enforcer must share the opponent's lockdown zone and stand on a tile that is neither a
		// lockdown wall nor dangerous to walk.
		if (gc.levelTheme == 4 || gc.loadLevel.hasLockdownWalls) {
			if (agent.enforcer && agent.curTileData.lockdownZone == battlingAgent.curTileData.lockdownZone && !agent.curTileData.lockdownWall && !agent.curTileData.dangerousToWalk) {
				// Triggers when no lockdown is active or its timer is below 5, and only against
				// players (isPlayer nonzero).
				if (AlarmButton.lockdownTimer < 5f || !gc.lockdown) {
					if (battlingAgent.isPlayer != 0) {
						agent.CauseLockdown ();
					}
				}
			}
		}
	}
	public override void Terminate ()
	{
		base.Terminate ();
		agent.inCombat = false;
		agent.SetOpponent (null);
		agent.combat.inMeleeRange = false;
		agent.oma.combatInGunRange = false;
		agent.combat.advanceRetreat = 0;
		agent.combat.avoidDanger = null;
		agent.combat.strafe = 0;
		agent.combat.holdingAttack = 0f;
		agent.combat.AIHold = 0f;
		agent.combat.meleeStrength = 0;
		agent.combat.meleeJustHitCooldown = 0f;
		agent.combat.meleeJustHitCloseCooldown = 0f;
		agent.combat.meleeJustBlockedCooldown = 0f;
		agent.pathing = 0;
		agent.SetFinalDestObject (null);
	}
}
