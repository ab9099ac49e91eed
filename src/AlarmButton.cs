/*
 * Runs an alarm button that spawns an enforcer from the nearest police box. On levels whose
 * levelTheme is 4 or that have lockdown walls, it also starts lockdowns that raise walls and close
 * prison doors. On the server ToggleSwitch spawns enforcers, with per-player limits, while clients
 * forward each press as an ObjectAction. DoLockdown starts a repeating EndLockdownCoroutine tick
 * that counts down static timers shared by every alarm button. Once cops stop investigating or a
 * timer expires, that tick calls EndLockdown, which lowers the walls, reopens doors and starts a
 * cooldown. switchOn, numSpawns and hacked live in ora and are saved with the world data.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class AlarmButton : ObjectReal
{

	/// <summary>
	/// Set by RemoveIfNoPoliceBox when no police box shares this button's lockdown zone. It then
	/// suppresses the walls, the DoLockdown broadcast and agent repathing, and lets SpawnEnforcer
	/// accept police boxes in any zone.
	/// </summary>
	public bool noLockdown;

	/// <summary>
	/// Static, so all buttons share one countdown. It is reset to 7.5 whenever a lockdown starts or
	/// is triggered again, and drops by 0.1 each tick.
	/// </summary>
	public static float lockdownTimer;

	/// <summary>
	/// Caps a lockdown at 40 seconds (400 ticks). It is set only when a new lockdown begins, so
	/// repeated triggers extend lockdownTimer but not this.
	/// </summary>
	public static float lockdownTimerBig;

	/// <summary>
	/// While above zero, DoLockdown does nothing. LockdownCooldown sets it to 5 and counts it down.
	/// </summary>
	public static float lockdownTimerCooldown;

	public bool endLockDownGoing;

	/// <summary>
	/// Recomputed on every tick and decides whether the lockdown continues.
	/// </summary>
	public bool keepGoing;

	/// <summary>
	/// True only for the first tick after DoLockdown, where an immediate end is turned into forced
	/// continuation.
	/// </summary>
	public bool firstTick;

	/// <summary>
	/// Once set, later ticks skip the cop check, so only the timers can end the lockdown.
	/// </summary>
	public bool mustKeepGoing;

	public bool switchOn
	{
		get
		{
			return ora.bool1;
		}
		set
		{
			ora.bool1 = value;
		}
	}

	/// <summary>
	/// Counts player-triggered spawns from this button. Reaching 8 makes the button non-functional.
	/// </summary>
	public int numSpawns
	{
		get
		{
			return ora.objectInt1;
		}
		set
		{
			ora.objectInt1 = value;
		}
	}

	/// <summary>
	/// Once true, any agent may press the button in Interact, not only upper-crust agents.
	/// </summary>
	public bool hacked
	{
		get
		{
			return ora.bool2;
		}
		set
		{
			ora.bool2 = value;
		}
	}

	/// <summary>
	/// Also resets the static timers, so creating or recycling any button restores the timers
	/// shared by all buttons. It starts the police-box check as well.
	/// </summary>
	public void SetVars()
	{
		shiftTowardWalls = true;
		this.damageThreshold = 30;
		usable = true;
		this.customShadow = true;
		this.animates = true;
		this.pickUppable = false;
		this.hackable = true;
		this.noStrikesIfDestroyed = true;
		this.electronic = true;
		AlarmButton.lockdownTimer = 7.5f;
		AlarmButton.lockdownTimerBig = 40f;
		AlarmButton.lockdownTimerCooldown = 0f;
		StartCoroutine(RemoveIfNoPoliceBox());
	}

	/// <summary>
	/// The button is written to streaming data whenever any saved value differs from its default.
	/// Otherwise the base class decides.
	/// </summary>
	public override void CheckSaveWorldData()
	{
		if (streamingModified || switchOn || numSpawns != 0 || hacked)
		{
			gc.saveLoadStreaming.UpdateTileObject(this);
		}
		else
		{
			base.CheckSaveWorldData();
		}
	}

	/// <summary>
	/// The three values sit at the same element position in three parallel lists, and LoadWorldData
	/// reads them back from those same slots.
	/// </summary>
	public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.SaveWorldData(worldData, elementPosition);
		worldData.boolList[elementPosition] = switchOn;
		worldData.intList[elementPosition] = numSpawns;
		worldData.boolList2[elementPosition] = hacked;
	}

	public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
	{
		base.LoadWorldData(worldData, elementPosition);
		switchOn = worldData.boolList[elementPosition];
		numSpawns = worldData.intList[elementPosition];
		hacked = worldData.boolList2[elementPosition];
	}

	/// <summary>
	/// Clears saved state and all lockdown flags, and stops coroutines and invokes, which also ends
	/// a running EndLockdownCoroutine repeat on this instance.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		if (switchOn)
		{
			switchOn = false;
		}
		if (numSpawns != 0)
		{
			numSpawns = 0;
		}
		noLockdown = false;
		if (hacked)
		{
			hacked = false;
		}
		endLockDownGoing = false;
		keepGoing = false;
		firstTick = false;
		mustKeepGoing = false;
		base.StopAllCoroutines();
		CancelInvoke();
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	/// <summary>
	/// Waits frame by frame until gc.loadComplete, so all police boxes exist before the search.
	/// Only a box with the same lockdownZone as this button's tile counts.
	/// </summary>
	IEnumerator RemoveIfNoPoliceBox()
	{
		do
		{
			yield return null;
		}
		while (!gc.loadComplete);
		bool foundPoliceBox = false;
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal obj = gc.objectRealList[i];
			if (!(obj.objectName == "PoliceBox") || !(obj.curTileData.lockdownZone == curTileData.lockdownZone))
			{
				continue;
			}
			foundPoliceBox = true;
			break;
		}
		if (!foundPoliceBox)
		{
			noLockdown = true;
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!isBroken())
		{
			lastHitByAgent = interactingAgent;
			if (agent.upperCrusty || hacked)
			{
				ToggleSwitch(interactingAgent, null);
			}
			else
			{
				Say("CantUseAlarmButton");
			}
			StopInteraction();
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!isBroken() && !tempNoOperating)
		{
			HackObject(agent);
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (interactingAgent.interactionHelper.interactingFar)
		{
			if (!hacked)
			{
				buttons.Add("AllAccessAlarmButton");
			}
			// Offered only to a Hacker using the super special ability or to an agent with the
			// HacksBlowUpObjects trait.
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
			}
		}
	}

	public override void FinishedOperating()
	{
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		if (buttonText == "AllAccessAlarmButton")
		{
			// Agents without those powers leave the button unhackable afterwards. The others keep
			// hackable, so HackExplode stays reachable.
			if ((!interactingAgent.oma.superSpecialAbility || !(interactingAgent.agentName == "Hacker")) && !interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				hackable = false;
			}
			hacked = true;
			// A client sets hacked locally and sends AllAccess, so the server repeats the same
			// logic in ObjectAction.
			if (!gc.serverPlayer)
			{
				gc.playerAgent.objectMult.ObjectAction(objectNetID, "AllAccess");
			}
			StopInteraction();
		}
		else
		{
			StopInteraction();
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (noMoreObjectActions)
		{
			noMoreObjectActions = false;
			return;
		}
		switch (myAction)
		{
		case "ToggleSwitch":
			ToggleSwitch(causerAgent, null);
			break;
		// The server drives lockdowns itself, so it ignores these messages. Clients replay only
		// the visible part.
		case "DoLockdown":
			if (!gc.serverPlayer)
			{
				DoLockdown(true);
			}
			break;
		case "EndLockdown":
			if (!gc.serverPlayer)
			{
				EndLockdown();
			}
			break;
		case "AllAccess":
			if ((!causerAgent.oma.superSpecialAbility || !(causerAgent.agentName == "Hacker")) && !causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				hackable = false;
			}
			hacked = true;
			break;
		}
		noMoreObjectActions = false;
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	/// <summary>
	/// Fills lastHitByAgent only when it is empty. It starts from gc.playerAgent and a 100000
	/// distance, then takes the nearest player agent that is neither a ghost nor dead.
	/// </summary>
	public void DetermineCloserAgent()
	{
		if (!(lastHitByAgent == null))
		{
			return;
		}
		float num = 100000f;
		lastHitByAgent = gc.playerAgent;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			float num2 = Vector2.Distance(gc.playerAgentList[i].tr.position, tr.position);
			if (!(num2 < num) || gc.playerAgentList[i].ghost || gc.playerAgentList[i].dead)
			{
				continue;
			}
			num = num2;
			lastHitByAgent = gc.playerAgentList[i];
		}
	}

	public void ToggleSwitch(Agent causerAgent, Agent criminal)
	{
		if (gc.serverPlayer)
		{
			// Player presses (isPlayer non-zero) are refused while the causer has a protector, or
			// after 3 spawned supercops unless the NoLimits challenge is on. NPC presses take the
			// else-if branch.
			if (causerAgent.isPlayer != 0)
			{
				bool alreadyHaveSupercopActive = false;
				if (causerAgent.hasProtector)
				{
					alreadyHaveSupercopActive = true;
				}
				if (alreadyHaveSupercopActive)
				{
					Say("AlarmAlreadyActive");
					StopInteraction();
				}
				else if (causerAgent.spawnedSupercops >= 3 && !gc.challenges.Contains("NoLimits"))
				{
					Say("AlarmLimitReached");
					StopInteraction();
				}
				else
				{
					gc.audioHandler.Play(this, "AlarmButton");
					SpawnEnforcer(causerAgent, criminal);
					numSpawns++;
					if (causerAgent.localPlayer)
					{
						gc.unlocks.DoUnlock("SupercopsReplaceCops", "Challenge");
					}
					else if (gc.multiplayerMode && !causerAgent.localPlayer)
					{
						causerAgent.objectMult.CallRpcUnlock("SupercopsReplaceCops", "Challenge");
					}
					// After the eighth player-triggered spawn the button stops working, for
					// example after four players press twice each.
					if (numSpawns >= 8)
					{
						MakeNonFunctional(causerAgent);
					}
				}
			}
			else if (!switchOn)
			{
				// NPC presses act only while the switch is off. SetSwitchOn keeps it on for 0.5
				// seconds, which blocks repeated presses, including through NPCUseObject, in that
				// window.
				if (!switchOn)
				{
					StartCoroutine(SetSwitchOn());
				}
				if (!destroyed || destroying)
				{
					gc.audioHandler.Play(this, "AlarmButton");
				}
				if (functional)
				{
					StartCoroutine(WaitToBecomeActive());
					SpawnEnforcer(causerAgent, criminal);
				}
				if (!destroying)
				{
					causerAgent.usedAlarmButton = true;
				}
			}
			// A lockdown follows whenever the criminal is a player, whichever branch ran above.
			if (criminal != null && criminal.isPlayer != 0)
			{
				DoLockdown(true);
			}
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "ToggleSwitch");
		}
	}

	IEnumerator SetSwitchOn()
	{
		switchOn = true;
		yield return new WaitForSeconds(0.5f);
		switchOn = false;
	}

	/// <summary>
	/// Picks the nearest PoliceBox and asks spawnerMain to spawn an enforcer from it. When
	/// levelTheme is 4, only boxes in this button's lockdown zone count unless noLockdown is set.
	/// Nothing spawns if no box is found or the nearest one is not functional, and spawnedSupercops
	/// rises only when a spawn happens.
	/// </summary>
	public void SpawnEnforcer(Agent causerAgent, Agent criminal)
	{
		ObjectReal closePoliceBox = null;
		float closestDist = 99999f;
		if (gc.levelTheme != 4)
		{
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal obj = gc.objectRealList[i];
				// An exception from one object is logged, and the search goes on with the next
				// object.
				try
				{
					if (obj.objectName == "PoliceBox")
					{
						float dist = Vector2.Distance(obj.tr.position, tr.position);
						if (dist < closestDist)
						{
							closestDist = dist;
							closePoliceBox = obj;
						}
					}
					continue;
				}
				catch
				{
					Debug.LogError("Error in AlarmButton.SpawnEnforcer: " + obj);
					continue;
				}
			}
		}
		else if (gc.levelTheme == 4 || gc.loadLevel.hasLockdownWalls)
		{
			TileData myTileData = gc.tileInfo.GetTileData(tr.position);
			for (int j = 0; j < gc.objectRealList.Count; j++)
			{
				ObjectReal obj2 = gc.objectRealList[j];
				try
				{
					TileData objTileData = gc.tileInfo.GetTileData(obj2.tr.position);
					if (obj2.objectName == "PoliceBox")
					{
						if (objTileData.lockdownZone == myTileData.lockdownZone || noLockdown)
						{
							float dist2 = Vector2.Distance(obj2.tr.position, tr.position);
							if (dist2 < closestDist)
							{
								closestDist = dist2;
								closePoliceBox = obj2;
							}
						}
					}
					continue;
				}
				catch
				{
					Debug.LogError("Error in AlarmButton.SpawnEnforcer 2: " + obj2);
					continue;
				}
			}
		}
		if (!(closePoliceBox != null) || !closePoliceBox.functional)
		{
			return;
		}
		PoliceBox pb = (PoliceBox)closePoliceBox;
		gc.spawnerMain.SpawnEnforcer(criminal, causerAgent, pb, "PoliceBox", Vector3.zero);
		if (causerAgent != null)
		{
			causerAgent.spawnedSupercops++;
		}
	}

	/// <summary>
	/// Yields every frame and never finishes on its own. It stops only through StopAllCoroutines,
	/// as in RevertAllVars.
	/// </summary>
	IEnumerator WaitToBecomeActive()
	{
		while (true)
		{
			yield return null;
		}
	}

	public override void NPCUseObject(Agent interactingNPC, PlayfieldObject extraObject)
	{
		base.NPCUseObject(interactingNPC, extraObject);
		if (!switchOn)
		{
			// extraObject is cast to Agent and passed as the criminal, so the caller must supply
			// an Agent or null.
			ToggleSwitch(interactingNPC, (Agent)extraObject);
		}
	}

	/// <summary>
	/// Does nothing on levels without lockdown or during the cooldown. On the server, a lockdown
	/// already in progress only has lockdownTimer reset to 7.5. A new lockdown sets both timers,
	/// broadcasts DoLockdown, and calls EndLockdownCoroutine every 0.1 seconds after a 0.01-second
	/// delay.
	/// </summary>
	public void DoLockdown(bool closePanicRoomDoors)
	{
		if (!(gc.levelTheme == 4 || gc.loadLevel.hasLockdownWalls) || lockdownTimerCooldown > 0f)
		{
			return;
		}
		if (gc.serverPlayer)
		{
			if (gc.lockdown)
			{
				AlarmButton.lockdownTimer = 7.5f;
			}
			else
			{
				AlarmButton.lockdownTimer = 7.5f;
				AlarmButton.lockdownTimerBig = 40f;
				if (!noLockdown)
				{
					gc.playerAgent.objectMult.ObjectAction(objectNetID, "DoLockdown");
				}
				endLockDownGoing = true;
				keepGoing = true;
				firstTick = true;
				mustKeepGoing = false;
				InvokeRepeating("EndLockdownCoroutine", 0.01f, 0.1f);
				if (!noLockdown)
				{
					List<Agent> list = gc.agentList;
					for (int j = 0; j < list.Count; j++)
					{
						Agent a2 = list[j];
						// Agents whose pathing is 1 get rePath set, so their routes are recomputed
						// with the walls up.
						if (a2.pathing == 1)
						{
							a2.pathfindingAI.rePath = true;
							gc.tileInfo.DoWandererRepath();
						}
					}
				}
			}
		}
		// Walls rise only if noLockdown is off, the level feeling is not WarZone, Ooze, Riot or
		// Zombies, the ZombieMutator challenge is off, and gc.lockdown is not already set.
		if (!noLockdown && gc.levelFeeling != "WarZone" && gc.levelFeeling != "Ooze" && gc.levelFeeling != "Riot" && gc.levelFeeling != "Zombies" && !gc.challenges.Contains("ZombieMutator") && !gc.lockdown)
		{
			gc.audioHandler.Play(gc.playerAgent, "LockdownWallUp");
			for (int i = 0; i < gc.lockdownWallList.Count; i++)
			{
				LockdownWall wall = gc.lockdownWallList[i];
				wall.SetWallUpAnim();
			}
		}
		// Clients stop here, and so does the destruction path, which passes false.
		if (!gc.serverPlayer || !closePanicRoomDoors)
		{
			return;
		}
		// Only doors in the same starting chunk and in the same non-zero prison zone as the
		// button's tile are affected.
		int lockdownZoneID = gc.tileInfo.GetTileData(tr.position).prison;
		for (int j = 0; j < gc.objectRealList.Count; j++)
		{
			ObjectReal obj = gc.objectRealList[j];
			if (!(obj.startingChunk == startingChunk) || !(obj.objectName == "Door") || lockdownZoneID == 0 || lockdownZoneID != gc.tileInfo.GetTileData(obj.tr.position).prison)
			{
				continue;
			}
			bool nobodyInTheWay = true;
			for (int k = 0; k < gc.agentList.Count; k++)
			{
				Agent a2 = gc.agentList[k];
				// One agent in that zone of this chunk who is not upper-crust, and who has a
				// different owner or starting chunk, keeps every door of the zone open, because
				// the check does not depend on the door.
				if (a2.curTileData.prison == lockdownZoneID && a2.curTileData.chunkID == startingChunk && (a2.ownerID != owner || a2.startingChunk != startingChunk) && !a2.upperCrusty)
				{
					nobodyInTheWay = false;
				}
			}
			if (nobodyInTheWay)
			{
				((Door)obj).CloseDoor(null);
			}
		}
	}

	/// <summary>
	/// Ends the lockdown on the first tick where keepGoing is false or either timer has reached
	/// zero. keepGoing holds while any living Cop2 has an investigation other than 0 or 4, and when
	/// a timer runs out, such cops not recently in combat get investigation 6. If no such cop
	/// exists on the first tick, mustKeepGoing is set, and the lockdown lasts until lockdownTimer
	/// expires, about 75 ticks (7.5 s) after its last reset.
	/// </summary>
	public void EndLockdownCoroutine()
	{
		AlarmButton.lockdownTimer -= 0.1f;
		AlarmButton.lockdownTimerBig -= 0.1f;
		keepGoing = false;
		if (mustKeepGoing)
		{
			keepGoing = true;
		}
		else
		{
			List<Agent> list = gc.agentList;
			for (int i = 0; i < list.Count; i++)
			{
				Agent agent = list[i];
				if (!(agent.agentName == "Cop2") || agent.investigation == 4 || agent.investigation == 0 || agent.dead)
				{
					continue;
				}
				if (AlarmButton.lockdownTimer <= 0f || AlarmButton.lockdownTimerBig <= 0f)
				{
					if (!agent.inCombatRecently)
					{
						agent.investigation = 6;
						continue;
					}
				}
				keepGoing = true;
				break;
			}
		}
		if (firstTick)
		{
			if (!keepGoing)
			{
				mustKeepGoing = true;
				keepGoing = true;
			}
			firstTick = false;
		}
		if (!keepGoing || !(AlarmButton.lockdownTimer > 0f) || !(AlarmButton.lockdownTimerBig > 0f))
		{
			CancelInvoke();
			this.EndLockdown();
			keepGoing = false;
			firstTick = false;
			mustKeepGoing = false;
		}
	}

	/// <summary>
	/// Starts the 5-second cooldown unless one is running. On lockdown levels it then has the
	/// server broadcast EndLockdown, repaths agents and lowers each wall whose collider is still
	/// enabled. It also reopens the prison-zone doors for every AlarmButton in
	/// objectRealListWithDestroyed, destroyed ones included, not only this button.
	/// </summary>
	public void EndLockdown()
	{
		if (AlarmButton.lockdownTimerCooldown <= 0f)
		{
			StartCoroutine(LockdownCooldown());
		}
		if (gc.levelTheme != 4 && !gc.loadLevel.hasLockdownWalls)
		{
			return;
		}
		if (gc.serverPlayer)
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "EndLockdown");
		}
		if (!noLockdown)
		{
			List<Agent> list = gc.agentList;
			for (int i = 0; i < list.Count; i++)
			{
				Agent a = list[i];
				if (a.pathing == 1)
				{
					a.pathfindingAI.rePath = true;
					gc.tileInfo.DoWandererRepath();
				}
			}
		}
		if (gc.lockdown)
		{
			gc.audioHandler.Play(gc.playerAgent, "LockdownWallDown");
		}
		for (int j = 0; j < gc.lockdownWallList.Count; j++)
		{
			LockdownWall wall = gc.lockdownWallList[j];
			if (wall.objectCollider.enabled)
			{
				wall.SetWallDownAnim();
			}
		}
		for (int k = 0; k < gc.objectRealListWithDestroyed.Count; k++)
		{
			ObjectReal obj = gc.objectRealListWithDestroyed[k];
			if (!(obj.objectName == "AlarmButton") || !(obj != null))
			{
				continue;
			}
			int lockdownZoneID = gc.tileInfo.GetTileData(obj.tr.position).prison;
			for (int l = 0; l < gc.objectRealList.Count; l++)
			{
				ObjectReal obj2 = gc.objectRealList[l];
				if (obj2.startingChunk == obj.startingChunk && obj2.objectName == "Door" && lockdownZoneID != 0 && lockdownZoneID == gc.tileInfo.GetTileData(obj2.tr.position).prison)
				{
					((Door)obj2).OpenDoor(null);
				}
			}
		}
		// gc.justEndedLockdown stays true for 0.4 seconds afterwards.
		StartCoroutine(JustEndedLockdown());
	}

	/// <summary>
	/// Counts from 5 down by 0.1 every 0.1 seconds, about 50 steps. While gc.loadComplete is false,
	/// the cooldown drops to 0 at once.
	/// </summary>
	IEnumerator LockdownCooldown()
	{
		AlarmButton.lockdownTimerCooldown = 5f;
		while (AlarmButton.lockdownTimerCooldown > 0f)
		{
			AlarmButton.lockdownTimerCooldown -= 0.1f;
			if (!gc.loadComplete)
			{
				AlarmButton.lockdownTimerCooldown = 0f;
			}
			yield return new WaitForSeconds(0.1f);
		}
		AlarmButton.lockdownTimerCooldown = 0f;
	}

	IEnumerator JustEndedLockdown()
	{
		gc.justEndedLockdown = true;
		yield return new WaitForSeconds(0.4f);
		gc.justEndedLockdown = false;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// On the server, a button destroyed while still functional, and not by a hack explosion,
	/// sounds the alarm and spawns an enforcer with lastHitByAgent as both causer and criminal. If
	/// that agent is a player, a lockdown starts without closing doors. The base destruction always
	/// runs.
	/// </summary>
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!destroying && gc.serverPlayer)
		{
			if (!hackExploding && functional)
			{
				gc.audioHandler.Play(this, "AlarmButton");
				SpawnEnforcer(lastHitByAgent, lastHitByAgent);
				if (lastHitByAgent != null && lastHitByAgent.isPlayer != 0)
				{
					DoLockdown(false);
				}
			}
		}
		base.DestroyMe(damagerObject);
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		// Items usable on computers count as usable here, but only while the button is functional.
		if (myItem.canBeUsedOnComputer && functional)
		{
			return true;
		}
		return false;
	}
}
