/*
 * Handles teleporting for an agent: whether a teleport is allowed, where it lands, and how it
 * ends. CanTeleport and CanTeleportToObject return a reason string, where "Yes" means allowed, and
 * can also play feedback. TeleportToObject, TeleportToObjective and TeleportToOtherPlayer use
 * those checks to pick a destination. FindClosestDoor and FindTeleportLocation turn that
 * destination into a reachable spot before Teleport is called. TeleportToObjective cycles through
 * main quests using the teleportQuestNum, teleportFailTries, teleportToOptionalQuest,
 * lastTeleportedQuest and lastTeleportedLocation fields, so its result depends on earlier calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Agent : PlayfieldObject
{
	/// <summary>
	/// Coroutine that runs over four frames. The first frame sets justEndedTeleport and disables
	/// the melee hitbox. After one frame it sets the listed button-block keys to 0 for a local
	/// player and clears teleporting. The next frame clears justEndedTeleport. The remaining frames
	/// only log the block state, so justEndedTeleport stays true for exactly one frame.
	/// </summary>
	private IEnumerator TeleportEndFailSafe()
	{
		justEndedTeleport = true;
		melee.meleeHitbox.SetDisabled();
		yield return null;
		// The player index is isPlayer - 1, so player 1 uses slot 0. Non-player agents (isPlayer
		// 0) and remote players skip the unblocking.
		if (isPlayer > 0 && localPlayer)
		{
			gc.playerControl.SetCantPressGameplayButtons("Teleport", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("Trip", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("Jump", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("FellInHole", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("Charge", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("Bite", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("Frozen", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("Electrocuted", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("Dizzy", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("DizzyB", 0, isPlayer - 1);
			gc.playerControl.SetCantPressGameplayButtons("All", 0, isPlayer - 1);
		}
		// This is cleared only after the one-frame wait, so code that checks teleporting still
		// sees it true for the frame in which justEndedTeleport is first set.
		teleporting = false;
		yield return null;
		justEndedTeleport = false;
		if (isPlayer > 0 && localPlayer)
		{
			Debug.Log("Teleport End 1: " + this + gc.playerControl.cantPressGameplayButtonsP[isPlayer - 1] + gc.playerControl.cantPressGameplayButtons + " - " + teleporting.ToString() + " - " + dead.ToString());
		}
		yield return null;
		if (isPlayer > 0 && localPlayer)
		{
			Debug.Log("Teleport End 2: " + this + gc.playerControl.cantPressGameplayButtonsP[isPlayer - 1] + gc.playerControl.cantPressGameplayButtons + " - " + teleporting.ToString() + " - " + dead.ToString());
		}
		yield return null;
		if (isPlayer > 0 && localPlayer)
		{
			Debug.Log("Teleport End 3: " + this + gc.playerControl.cantPressGameplayButtonsP[isPlayer - 1] + gc.playerControl.cantPressGameplayButtons + " - " + teleporting.ToString() + " - " + dead.ToString());
		}
	}

	/// <summary>
	/// Passes null, so the target is chosen automatically: the partner in co-op, or a searched
	/// player in four-player or multiplayer mode.
	/// </summary>
	public void TeleportToOtherPlayer()
	{
		TeleportToOtherPlayer(null);
	}

	/// <summary>
	/// In co-op the partner is fixed by isPlayer (1 goes to playerAgent2, 2 goes to playerAgent)
	/// and specificOtherAgent is ignored. With no matching mode, or no usable target, nothing
	/// happens.
	/// </summary>
	public void TeleportToOtherPlayer(Agent specificOtherAgent)
	{
		Agent otherAgent = null;
		if (gc.coopMode)
		{
			if (isPlayer == 1)
			{
				otherAgent = gc.playerAgent2;
			}
			else if (isPlayer == 2)
			{
				otherAgent = gc.playerAgent;
			}
		}
		else if (gc.fourPlayerMode || gc.multiplayerMode)
		{
			otherAgent = specificOtherAgent;
			if (otherAgent == null)
			{
				// The loop breaks on its first match. The chosen agent is therefore the first list
				// entry that is not this agent, is alive and not a ghost, and is under 9999 units
				// away.
				float closestDistance = 9999f;
				for (int i = 0; i < gc.playerAgentList.Count; i++)
				{
					Agent candidate = gc.playerAgentList[i];
					float distance = Vector2.Distance(tr.position, candidate.tr.position);
					if (candidate != this && !candidate.dead && !candidate.ghost && distance < closestDistance)
					{
						closestDistance = distance;
						otherAgent = candidate;
						break;
					}
				}
				// Fallback when every other player is dead or a ghost. It takes the first other
				// player in list order regardless of state.
				if (otherAgent == null)
				{
					closestDistance = 9999f;
					for (int j = 0; j < gc.playerAgentList.Count; j++)
					{
						Agent candidate = gc.playerAgentList[j];
						float distance = Vector2.Distance(tr.position, candidate.tr.position);
						if (candidate != this && distance < closestDistance)
						{
							closestDistance = distance;
							otherAgent = candidate;
							break;
						}
					}
				}
			}
		}
		// Requires playerIndicator as well as a target, so agents without an indicator never move
		// here. The indicator is placed 0.64 above the agent's position before Teleport is called.
		if (playerIndicator != null && otherAgent != null)
		{
			playerIndicator.tr.position = new Vector3(tr.position.x, tr.position.y + 0.64f, 0f);
			Teleport(gc.tileInfo.FindLocationNearLocation(otherAgent.tr.position, otherAgent, 0.32f, 0.96f, true, false, false, true), false, true);
			// The three-second indicator display starts only once the level has finished loading.
			if (gc.loadComplete)
			{
				StartCoroutine(DisplayPlayerIndicator(3f));
			}
		}
	}

	/// <summary>
	/// The checks run in sequence, and a later match overwrites an earlier result. The returned
	/// string is therefore the last reason that applied, and more than one dialogue line can be
	/// said in one call. The hateful-agent, gang and cop-bot checks run even after an earlier
	/// refusal. The danger checks from the result == "Yes" block onward run only if nothing before
	/// them refused.
	/// </summary>
	public string CanTeleport(bool sayDialogue)
	{
		string result = "Yes";
		// The CantTeleport trait blocks unless oma.superSpecialAbility is set.
		if (statusEffects.hasTrait("CantTeleport") && !oma.superSpecialAbility)
		{
			result = "CantTeleportTrait";
		}
		// Any nonzero entry in either per-player button-block array counts as incapacitated. An
		// open menu or falling into a hole also counts.
		if (dead || FellInHole() || gc.mainGUI.menuGUI.onMenu || gc.playerControl.cantPressGameplayButtonsP[isPlayer - 1] != 0 || gc.playerControl.cantPressGameplayButtonsPB[isPlayer - 1] != 0)
		{
			result = "CantTeleportWhileIncapacitated";
		}
		if (gc.customLevel && gc.loadLevel.customLevel.allowTeleport)
		{
			if (sayDialogue)
			{
				SayDialogue("CantTeleportCustom");
			}
			result = "CantTeleportCustom";
		}
		// With TeleportAnytime this whole escort scan is skipped. Otherwise an agent working for
		// this one blocks teleporting, but only if its most recent goal is not DoJob. That agent
		// must either have an active rescue quest, where Failed or Done quests are skipped, or, on
		// clients, have the oma.rescuingForQuest flag set.
		if (!statusEffects.hasTrait("TeleportAnytime"))
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				if (gc.agentList[i].rescueForQuest != null && gc.agentList[i].employer == this && gc.agentList[i].mostRecentGoalCode != goalType.DoJob)
				{
					if (gc.agentList[i].rescueForQuest.questStatus == "Failed" || gc.agentList[i].rescueForQuest.questStatus == "Done")
					{
						continue;
					}
					if (sayDialogue)
					{
						SayDialogue("CantTeleportRescuing");
					}
					result = "CantTeleportRescuing";
					break;
				}
				if (!gc.serverPlayer && gc.agentList[i].oma.rescuingForQuest && gc.agentList[i].employer == this && gc.agentList[i].mostRecentGoalCode != goalType.DoJob)
				{
					if (sayDialogue)
					{
						SayDialogue("CantTeleportRescuing");
					}
					result = "CantTeleportRescuing";
					break;
				}
			}
		}
		// levelCleared lifts the level-feeling block further down. Killer needs no living agent
		// named Robot. Zombies needs no living zombified agent, or this agent having the Zombify
		// trait. Lockdown needs no living enforcer. Any other feeling leaves it false.
		bool levelCleared = false;
		if (gc.levelFeeling == "Killer")
		{
			levelCleared = true;
			for (int j = 0; j < gc.agentList.Count; j++)
			{
				if (gc.agentList[j].agentName == "Robot" && !gc.agentList[j].dead)
				{
					levelCleared = false;
				}
			}
		}
		else if (gc.levelFeeling == "Zombies")
		{
			if (statusEffects.hasTrait("Zombify"))
			{
				levelCleared = true;
			}
			bool zombiesRemain = false;
			for (int k = 0; k < gc.agentList.Count; k++)
			{
				if (gc.agentList[k].zombified && !gc.agentList[k].dead)
				{
					zombiesRemain = true;
					break;
				}
			}
			if (!zombiesRemain)
			{
				levelCleared = true;
			}
		}
		else if (gc.levelFeeling == "Lockdown")
		{
			bool enforcersRemain = false;
			for (int l = 0; l < gc.agentList.Count; l++)
			{
				if (gc.agentList[l].enforcer && !gc.agentList[l].dead)
				{
					enforcersRemain = true;
					break;
				}
			}
			if (!enforcersRemain)
			{
				levelCleared = true;
			}
		}
		// Living cop bots only matter on the Hacker big quest. They block teleporting once
		// oma.bigQuestObjectCount is above zero.
		bool copBotsRemain = false;
		if (bigQuest == "Hacker")
		{
			for (int m = 0; m < gc.agentList.Count; m++)
			{
				if (gc.agentList[m].copBot && !gc.agentList[m].dead)
				{
					copBotsRemain = true;
					break;
				}
			}
		}
		if (result == "Yes" && !ghost)
		{
			if (bigQuest == "Hacker" && oma.bigQuestObjectCount > 0 && !statusEffects.hasTrait("TeleportAnytime") && copBotsRemain)
			{
				if (sayDialogue)
				{
					SayDialogue("CantTeleportDangerousLevel");
				}
				result = "CantTeleportDangerousLevel2";
			}
			else if (gc.levelFeeling != "" && gc.levelFeeling != null && (gc.levelFeeling != "FindBombs" || gc.quests.mainQuestList.Count != 0) && !levelCleared && !statusEffects.hasTrait("TeleportAnytime"))
			{
				if (sayDialogue)
				{
					SayDialogue("CantTeleportDangerousLevel");
				}
				result = "CantTeleportDangerousLevel";
			}
			else if (tr == null)
			{
				result = "No";
				sayDialogue = false;
			}
			else if (gc.tileInfo.IsIndoors(tr.position, false) && !statusEffects.hasTrait("TeleportAnytime"))
			{
				if (sayDialogue)
				{
					SayDialogue("CantTeleportIndoors");
				}
				result = "CantTeleportIndoors";
			}
			else if (gc.lockdown && !statusEffects.hasTrait("TeleportAnytime"))
			{
				if (sayDialogue)
				{
					SayDialogue("CantTeleportLockdown");
				}
				result = "CantTeleportLockdown";
			}
			else if (gc.loadLevel.LevelContainsMayor() && !statusEffects.hasTrait("TeleportAnytime"))
			{
				if (sayDialogue)
				{
					SayDialogue("CantTeleportMayor");
				}
				result = "CantTeleportMayor";
			}
			else
			{
				// Only hateful, living agents can block here. They count if they are within 10.24
				// units, or anywhere in a Tutorial level, and their most recent goal is one of the
				// listed active goals or they are tripped.
				for (int n = 0; n < gc.agentList.Count; n++)
				{
					if (!(gc.agentList[n].relationships.GetRel(this) == "Hateful") || gc.agentList[n].dead)
					{
						continue;
					}
					if (!(Vector2.Distance(tr.position, gc.agentList[n].tr.position) < 10.24f) && !(gc.levelType == "Tutorial"))
					{
						continue;
					}
					if (gc.agentList[n].mostRecentGoal == "Battle" || gc.agentList[n].mostRecentGoal == "Flee" || gc.agentList[n].mostRecentGoal == "FleeDanger" || gc.agentList[n].mostRecentGoal == "Follow" || gc.agentList[n].mostRecentGoal == "DoJob" || gc.agentList[n].mostRecentGoal == "NoiseReact" || gc.agentList[n].mostRecentGoal == "WaitForDangerEnd" || gc.agentList[n].mostRecentGoal == "Investigate" || gc.agentList[n].mostRecentGoal == "Trip" || gc.agentList[n].mostRecentGoal == "RobotFollow" || gc.agentList[n].mostRecentGoal == "RobotClean" || gc.agentList[n].tripped)
					{
						if (sayDialogue)
						{
							SayDialogue("CantTeleportHatefulClose");
						}
						result = "CantTeleportHatefulClose";
						break;
					}
				}
			}
		}
		// These checks run whatever the earlier result was. Any member of the gang currently
		// mugging this agent, or the accosting cop bot matched by agentID, blocks if it is within
		// 13.44 units of curPosition. A gangMugging of 0 and a copBotAccosting of -1 mean neither
		// applies.
		if (gangMugging != 0)
		{
			for (int o = 0; o < gc.agentList.Count; o++)
			{
				Agent muggingAgent = gc.agentList[o];
				if (muggingAgent.gang == gangMugging && Vector2.Distance(muggingAgent.curPosition, curPosition) < 13.44f)
				{
					if (sayDialogue)
					{
						SayDialogue("CantTeleportHatefulClose");
					}
					result = "CantTeleportHatefulClose";
					break;
				}
			}
		}
		else if (copBotAccosting != -1)
		{
			for (int p = 0; p < gc.agentList.Count; p++)
			{
				Agent accostingAgent = gc.agentList[p];
				if (accostingAgent.agentID == copBotAccosting && Vector2.Distance(accostingAgent.curPosition, curPosition) < 13.44f)
				{
					if (sayDialogue)
					{
						SayDialogue("CantTeleportHatefulClose");
					}
					result = "CantTeleportHatefulClose";
					break;
				}
			}
		}
		// The refusal sound plays once, after all checks, whichever check refused.
		if (result != "Yes" && sayDialogue)
		{
			gc.audioHandler.Play(this, "CantDo");
		}
		return result;
	}

	/// <summary>
	/// A null object counts as allowed. The ghost check runs after the self and distance checks and
	/// overwrites their result, without saying dialogue. Any object within 7 units is refused as
	/// too close.
	/// </summary>
	public string CanTeleportToObject(PlayfieldObject myObject, bool sayDialogue)
	{
		string result = "Yes";
		if (myObject == null)
		{
			return result;
		}
		if (myObject == this)
		{
			if (sayDialogue)
			{
				SayDialogue("CantTeleportToSelf");
			}
			result = "CantTeleportToSelf";
		}
		else if (Vector2.Distance(myObject.tr.position, tr.position) < 7f)
		{
			if (sayDialogue)
			{
				SayDialogue("CantTeleportTooCloseObject");
			}
			result = "CantTeleportTooCloseObject";
		}
		if (myObject.playfieldObjectType == "Agent" && myObject.playfieldObjectAgent.ghost)
		{
			result = "CantTeleportGhost";
		}
		if (result != "Yes" && sayDialogue)
		{
			gc.audioHandler.Play(this, "CantDo");
		}
		return result;
	}

	/// <summary>
	/// The inner cascade widens the search when a call returns exactly myLocation, which is treated
	/// as no spot found. It tries the argument pairs 0.32–3, then 3–7, 7–11 and 11–15. With a
	/// direction, the spot must also lie within 2 units sideways and more than 1 unit south ("S")
	/// or north ("N") of myLocation. The outer loop retries up to 50 times and returns the last try
	/// even if it never matched.
	/// </summary>
	public Vector2 FindTeleportLocation(Vector3 myLocation, string myDir)
	{
		bool found = false;
		int tries = 0;
		Vector2 result = Vector2.zero;
		do
		{
			result = gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 3f, true, true, false, true);
			if (result.x == myLocation.x && result.y == myLocation.y)
			{
				result = gc.tileInfo.FindLocationNearLocation(myLocation, null, 3f, 7f, true, true, false, true);
				if (result.x == myLocation.x && result.y == myLocation.y)
				{
					result = gc.tileInfo.FindLocationNearLocation(myLocation, null, 7f, 11f, true, true, false, true);
					if (result.x == myLocation.x && result.y == myLocation.y)
					{
						result = gc.tileInfo.FindLocationNearLocation(myLocation, null, 11f, 15f, true, true, false, true);
					}
				}
			}
			// Any direction other than "", "S" or "N" never matches, so the loop uses all 50
			// tries.
			if (myDir != "")
			{
				if (myDir == "S")
				{
					if (result.y < myLocation.y - 1f && result.x > myLocation.x - 2f && result.x < myLocation.x + 2f)
					{
						found = true;
					}
				}
				else if (myDir == "N" && result.y > myLocation.y + 1f && result.x > myLocation.x - 2f && result.x < myLocation.x + 2f)
				{
					found = true;
				}
			}
			else
			{
				found = true;
			}
			tries++;
		}
		while (!found && tries < 50);
		return result;
	}

	/// <summary>
	/// Both players are checked first in full-screen co-op, so a refusal for either stops the
	/// teleport. The object check comes after, so the agent's own refusal dialogue is said before
	/// any distance complaint.
	/// </summary>
	public void TeleportToObject(PlayfieldObject myObject)
	{
		if (!(CanTeleport(true) == "Yes"))
		{
			return;
		}
		bool otherCanTeleport = true;
		if (gc.splitScreenMode == "Full" && gc.coopMode)
		{
			Agent otherPlayer = gc.playerAgent2;
			if (isPlayer == 2)
			{
				otherPlayer = gc.playerAgent;
			}
			if (otherPlayer.CanTeleport(true) != "Yes")
			{
				otherCanTeleport = false;
			}
		}
		if (!otherCanTeleport || !(CanTeleportToObject(myObject, true) == "Yes"))
		{
			return;
		}
		Vector2 targetPos = Vector2.zero;
		// Placed objects aim at their startingPosition. A zero vector, whether unset or not a
		// placed object, falls back to the current transform position.
		if (myObject.isObjectReal)
		{
			targetPos = myObject.startingPosition;
		}
		if (targetPos == Vector2.zero)
		{
			targetPos = myObject.tr.position;
		}
		TileData tileData = gc.tileInfo.GetTileData(targetPos);
		string direction = "";
		// The starting point requires a spot north of it and the exit point a spot south of it.
		// Anything else accepts any nearby spot.
		if (myObject == gc.startingPoint)
		{
			direction = "N";
		}
		else if (myObject == gc.exitPoint)
		{
			direction = "S";
		}
		// Indoor targets are swapped for the nearest outside door of the same chunk, so the search
		// starts outdoors. tileData is read from the original position first so that the chunk is
		// the target's own.
		if (gc.tileInfo.IsIndoors(targetPos))
		{
			targetPos = FindClosestDoor(tileData.chunkID, targetPos);
		}
		Vector2 teleportPos = FindTeleportLocation(targetPos, direction);
		// Fixed landing spots replace the searched one: the Tutorial generator, and in theme 5
		// non-custom or random-custom levels the starting point or the pawn shop machine in a
		// MayorChunkStart chunk. The last two are offset 0.96 up or down from the object.
		if (gc.levelType == "Tutorial")
		{
			if (myObject.objectName == "Generator")
			{
				teleportPos = new Vector2(47.3f, 66.2f);
			}
		}
		else if (gc.levelTheme == 5 && (!gc.customLevel || gc.customRandomLevel))
		{
			if (myObject == gc.startingPoint)
			{
				teleportPos = new Vector2(gc.startingPoint.tr.position.x, gc.startingPoint.tr.position.y + 0.96f);
			}
			else if (myObject.objectName == "PawnShopMachine" && myObject.startingChunkReal != null && myObject.startingChunkReal.name.Contains("MayorChunkStart"))
			{
				teleportPos = new Vector2(myObject.tr.position.x, myObject.tr.position.y - 0.96f);
			}
		}
		Teleport(teleportPos, true, false);
		// In co-op and four-player modes the other players are also moved to the same teleport
		// position.
		if (gc.coopMode || gc.fourPlayerMode)
		{
			TeleportMultiple(teleportPos);
		}
	}

	/// <summary>
	/// Scans objectRealListWithDestroyed, so destroyed doors also count. It keeps "Door" objects
	/// whose startingChunk equals chunkID, casts them to Door and measures only outside doors. It
	/// returns originalPos in Tutorial levels, or when no outside door is found.
	/// </summary>
	public Vector2 FindClosestDoor(int chunkID, Vector2 originalPos)
	{
		if (gc.levelType == "Tutorial")
		{
			return originalPos;
		}
		List<ObjectReal> doors = new List<ObjectReal>();
		for (int i = 0; i < gc.objectRealListWithDestroyed.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealListWithDestroyed[i];
			if (objectReal.objectName == "Door" && objectReal.startingChunk == chunkID)
			{
				doors.Add(objectReal);
			}
		}
		if (doors.Count > 0)
		{
			float closestDistance = 9999f;
			ObjectReal closestDoor = null;
			for (int j = 0; j < doors.Count; j++)
			{
				Door door = (Door)doors[j];
				if (door.outsideDoor)
				{
					float distance = Vector2.Distance(originalPos, door.tr.position);
					if (distance < closestDistance)
					{
						closestDistance = distance;
						closestDoor = door;
					}
				}
			}
			if (closestDoor != null)
			{
				return closestDoor.tr.position;
			}
		}
		return originalPos;
	}

	/// <summary>
	/// Decides between a player jump and a quest or exit jump. Targets within their radius plus 3
	/// are treated as too close. The method then calls itself to move on to the next quest in the
	/// rotation, with teleportFailTries capping this at the number of main quests before it gives
	/// up with a refusal.
	/// </summary>
	public void TeleportToObjective()
	{
		if (gc.levelType == "HomeBase")
		{
			return;
		}
		if (!(CanTeleport(true) == "Yes"))
		{
			return;
		}
		bool teleported = false;
		Quest targetQuest = null;
		Vector2 teleportPos = Vector2.zero;
		Vector2 otherPlayerPos = Vector2.zero;
		// A multiplayer ghost jumps to the first other player found more than 13.44 units away,
		// preferring living non-ghosts. It aims at lastTeleportedLocation when that player is
		// mid-teleport, because their transform may not have moved yet.
		if (gc.multiplayerMode && ghost)
		{
			Agent otherPlayer = null;
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent candidate = gc.playerAgentList[i];
				if (candidate != this && !candidate.dead && !candidate.ghost && Vector2.Distance(tr.position, candidate.tr.position) > 13.44f)
				{
					otherPlayer = candidate;
					break;
				}
			}
			if (otherPlayer == null)
			{
				for (int j = 0; j < gc.playerAgentList.Count; j++)
				{
					Agent candidate = gc.playerAgentList[j];
					if (candidate != this && Vector2.Distance(tr.position, candidate.tr.position) > 13.44f)
					{
						otherPlayer = candidate;
						break;
					}
				}
			}
			if (otherPlayer == null)
			{
				gc.audioHandler.Play(this, "CantDo");
				SayDialogue("CantTeleportTooCloseObject");
				return;
			}
			if (otherPlayer.teleporting)
			{
				otherPlayerPos = otherPlayer.lastTeleportedLocation;
			}
			else
			{
				otherPlayerPos = otherPlayer.tr.position;
			}
			if (Vector2.Distance(tr.position, otherPlayerPos) > 13.44f)
			{
				Teleport(gc.tileInfo.FindLocationNearLocation(otherPlayerPos, null, 0.32f, 1.28f, true, false, false, true), true, false);
				teleportFailTries = 0;
			}
			else
			{
				gc.audioHandler.Play(this, "CantDo");
				SayDialogue("CantTeleportTooCloseObject");
			}
			return;
		}
		// In co-op or four-player split mode, a ghost goes to the first other player who is more
		// than 2 units away. A living player goes to a partner only under the split-screen
		// distance or mode conditions. Otherwise, in full-screen modes, a partner who cannot
		// teleport cancels the whole jump.
		if (gc.coopMode || (gc.fourPlayerMode && gc.splitScreenMode == "Split"))
		{
			Agent otherPlayer = null;
			for (int k = 0; k < gc.playerAgentList.Count; k++)
			{
				otherPlayer = gc.playerAgentList[k];
				if (otherPlayer == this)
				{
					continue;
				}
				if (ghost)
				{
					if (otherPlayer.teleporting)
					{
						otherPlayerPos = otherPlayer.lastTeleportedLocation;
					}
					else
					{
						otherPlayerPos = otherPlayer.tr.position;
					}
					if (Vector2.Distance(tr.position, otherPlayerPos) > 2f)
					{
						Teleport(gc.tileInfo.FindLocationNearLocation(otherPlayerPos, null, 0.32f, 1.28f, true, false, false, true), true, true);
						teleportFailTries = 0;
					}
					else
					{
						gc.audioHandler.Play(this, "CantDo");
						SayDialogue("CantTeleportTooCloseObject");
					}
					return;
				}
				if ((!otherPlayer.dead && !otherPlayer.ghost) || otherPlayer.teleporting)
				{
					if (otherPlayer.teleporting)
					{
						if (otherPlayer.lastTeleportedLocation != Vector2.zero)
						{
							otherPlayerPos = otherPlayer.lastTeleportedLocation;
						}
						else
						{
							otherPlayerPos = otherPlayer.tr.position;
						}
					}
					else
					{
						otherPlayerPos = otherPlayer.tr.position;
					}
					if ((gc.splitScreen && gc.splitScreenMode == "FullAndSplit") || (gc.splitScreen && gc.coopMode && gc.splitScreenMode == "Split" && Vector2.Distance(tr.position, otherPlayerPos) > 13.44f) || (gc.splitScreen && gc.fourPlayerMode && gc.splitScreenMode == "Split" && Vector2.Distance(tr.position, otherPlayerPos) > 13.44f))
					{
						Teleport(gc.tileInfo.FindLocationNearLocation(otherPlayerPos, otherPlayer, 0.32f, 1.28f, true, false, false, true), true, false);
						teleportFailTries = 0;
						return;
					}
					if (((gc.coopMode && gc.splitScreenMode == "Full") || (gc.fourPlayerMode && gc.splitScreenModeFourPlayer == "Full")) && otherPlayer.CanTeleport(true) != "Yes")
					{
						return;
					}
				}
				// Reset after each examined player, so only a branch that returned ever kept a
				// player position from this loop.
				otherPlayerPos = Vector2.zero;
			}
		}
		bool hasUnfinishedMainQuest = false;
		if (gc.coopMode || gc.fourPlayerMode)
		{
			playerIndicator.tr.position = new Vector3(tr.position.x, tr.position.y + 0.64f, 0f);
		}
		// Counts only quests without a quest giver, which are not Done or Failed, as unfinished.
		// This flag later decides whether the exit can be a destination.
		for (int l = 0; l < gc.quests.mainQuestList.Count; l++)
		{
			Quest mainQuest = gc.quests.mainQuestList[l];
			if (mainQuest != null && mainQuest.questGiver == null && mainQuest.questStatus != "Done" && mainQuest.questStatus != "Failed")
			{
				hasUnfinishedMainQuest = true;
			}
		}
		if (targetQuest == null)
		{
			// teleportQuestNum is a rotating index kept between calls. Each step advances it and
			// wraps it to 0 at the list count. With 3 quests and the index at 2, a rejected quest
			// moves it to 0. A picked quest also advances it, so the next call starts at the
			// following quest. Errors inside a step are swallowed.
			for (int m = 0; m < gc.quests.mainQuestList.Count; m++)
			{
				try
				{
					Quest nextQuest = gc.quests.mainQuestList[teleportQuestNum];
					if (nextQuest.discovered && nextQuest.questStatus != "Done" && nextQuest.questStatus != "Failed")
					{
						targetQuest = nextQuest;
						teleportQuestNum++;
						if (teleportQuestNum == gc.quests.mainQuestList.Count)
						{
							teleportQuestNum = 0;
						}
						break;
					}
					teleportQuestNum++;
					if (teleportQuestNum == gc.quests.mainQuestList.Count)
					{
						teleportQuestNum = 0;
					}
				}
				catch
				{
				}
			}
		}
		// The too-close distance is chunkRadius + 3. That gives 10 for a normal chunk and 14 when
		// chosenChunk.shape is 6.
		float chunkRadius = 7f;
		if (targetQuest != null)
		{
			if (targetQuest.chosenChunk != null)
			{
				if (targetQuest.chosenChunk.shape == 6)
				{
					chunkRadius = 11f;
				}
				else
				{
					chunkRadius = 7f;
				}
				// With no unfinished main quest left, each call flips teleportToOptionalQuest.
				// Every other call drops the chosen quest so that the exit point is used instead,
				// making repeated presses alternate between an optional quest and the exit.
				if (!hasUnfinishedMainQuest)
				{
					if (!teleportToOptionalQuest)
					{
						targetQuest = null;
						teleportToOptionalQuest = true;
					}
					else
					{
						teleportToOptionalQuest = false;
					}
				}
				if (targetQuest != null)
				{
					if (targetQuest.questGiver != null)
					{
						// For NotAccepted or Completed quests with a giver, the target is the
						// quest giver, moved to an outside door if the giver is indoors. For any
						// other status, the target is the outside door nearest the quest's chosen
						// chunk.
						if (targetQuest.questStatus == "NotAccepted" || targetQuest.questStatus == "Completed")
						{
							if (Vector2.Distance(targetQuest.questGiver.tr.position, tr.position) < chunkRadius + 3f)
							{
								if (gc.quests.mainQuestList.Count > 0 && teleportFailTries < gc.quests.mainQuestList.Count)
								{
									teleportFailTries++;
									TeleportToObjective();
									return;
								}
								teleportFailTries = 0;
								gc.audioHandler.Play(this, "CantDo");
								SayDialogue("CantTeleportTooCloseObject");
								return;
							}
							// A nonzero otherPlayerPos makes the search near the partner instead.
							// The quest target is then not recorded in lastTeleportedQuest or
							// lastTeleportedLocation.
							if (otherPlayerPos != Vector2.zero)
							{
								teleportPos = gc.tileInfo.FindLocationNearLocation(otherPlayerPos, null, 0.32f, 1.28f, true, true, false, true);
							}
							else
							{
								lastTeleportedQuest = targetQuest;
								Vector2 giverPos = targetQuest.questGiver.tr.position;
								if (gc.tileInfo.IsIndoors(giverPos))
								{
									TileData tileData = gc.tileInfo.GetTileData(targetQuest.questGiver.tr.position);
									giverPos = FindClosestDoor(tileData.chunkID, targetQuest.questGiver.tr.position);
								}
								lastTeleportedLocation = FindTeleportLocation(giverPos, "");
								teleportPos = lastTeleportedLocation;
							}
							Teleport(teleportPos, true, false);
							teleported = true;
						}
						else
						{
							if (Vector2.Distance(targetQuest.chosenChunk.transform.position, tr.position) < chunkRadius + 3f)
							{
								if (gc.quests.mainQuestList.Count > 0 && teleportFailTries < gc.quests.mainQuestList.Count)
								{
									teleportFailTries++;
									TeleportToObjective();
									return;
								}
								teleportFailTries = 0;
								gc.audioHandler.Play(this, "CantDo");
								SayDialogue("CantTeleportTooCloseObject");
								return;
							}
							if (otherPlayerPos != Vector2.zero)
							{
								teleportPos = gc.tileInfo.FindLocationNearLocation(otherPlayerPos, null, 0.32f, 1.28f, true, true, false, true);
							}
							else
							{
								lastTeleportedQuest = targetQuest;
								Vector2 doorPos = FindClosestDoor(targetQuest.chosenChunkID, targetQuest.chosenChunk.transform.position);
								lastTeleportedLocation = FindTeleportLocation(doorPos, "");
								teleportPos = lastTeleportedLocation;
							}
							Teleport(teleportPos, true, false);
							teleported = true;
						}
					}
					else
					{
						if (Vector2.Distance(targetQuest.chosenChunk.transform.position, tr.position) < chunkRadius + 3f)
						{
							if (gc.quests.mainQuestList.Count > 0 && teleportFailTries < gc.quests.mainQuestList.Count)
							{
								teleportFailTries++;
								TeleportToObjective();
								return;
							}
							teleportFailTries = 0;
							gc.audioHandler.Play(this, "CantDo");
							SayDialogue("CantTeleportTooCloseObject");
							return;
						}
						if (otherPlayerPos != Vector2.zero)
						{
							teleportPos = gc.tileInfo.FindLocationNearLocation(otherPlayerPos, null, 0.32f, 1.28f, true, true, false, true);
						}
						else
						{
							lastTeleportedQuest = targetQuest;
							Vector2 doorPos = FindClosestDoor(targetQuest.chosenChunkID, targetQuest.chosenChunk.transform.position);
							lastTeleportedLocation = FindTeleportLocation(doorPos, "");
							teleportPos = lastTeleportedLocation;
						}
						Teleport(teleportPos, true, false);
						teleported = true;
					}
				}
			}
			else if (gc.loadLevel.LevelContainsMayor())
			{
				lastTeleportedQuest = targetQuest;
				Vector2 targetPos = targetQuest.questTarget1.tr.position;
				if (gc.tileInfo.IsIndoors(targetPos))
				{
					TileData targetTileData = gc.tileInfo.GetTileData(targetQuest.questTarget1.tr.position);
					targetPos = FindClosestDoor(targetTileData.chunkID, targetQuest.questTarget1.tr.position);
				}
				lastTeleportedLocation = FindTeleportLocation(targetPos, "");
				teleportPos = lastTeleportedLocation;
				Teleport(teleportPos, true, false);
				teleported = true;
			}
		}
		// The exit is the fallback when no quest is targeted and no unfinished main quest remains.
		// Its too-close distance is 3 + 3 = 6 units, and the spot must lie south of the exit.
		if (targetQuest == null && !hasUnfinishedMainQuest && gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
		{
			chunkRadius = 3f;
			if (Vector2.Distance(gc.exitPoint.tr.position, tr.position) < chunkRadius + 3f)
			{
				if (gc.quests.mainQuestList.Count > 0 && teleportFailTries < gc.quests.mainQuestList.Count)
				{
					teleportFailTries++;
					TeleportToObjective();
					return;
				}
				teleportFailTries = 0;
				gc.audioHandler.Play(this, "CantDo");
				SayDialogue("CantTeleportTooCloseObject");
				return;
			}
			if (otherPlayerPos != Vector2.zero)
			{
				teleportPos = gc.tileInfo.FindLocationNearLocation(otherPlayerPos, null, 0.32f, 1.28f, true, true, false, true);
			}
			else
			{
				lastTeleportedQuest = targetQuest;
				lastTeleportedLocation = FindTeleportLocation(gc.exitPoint.tr.position, "S");
				teleportPos = lastTeleportedLocation;
			}
			Teleport(teleportPos, true, false);
			teleported = true;
		}
		// Cleared here so that the next call starts a fresh retry count after any jump or pass
		// through.
		teleportFailTries = 0;
		// In Tutorial levels, during the QuickTeleport and CompleteMission parts, the agent is
		// sent to the fixed generator spot when any Generator is more than 8 units away. In every
		// other Tutorial case only the refusal sound plays.
		if (gc.levelType == "Tutorial")
		{
			if (gc.tutorial.tutorialPart == "QuickTeleport" || gc.tutorial.tutorialPart == "CompleteMission")
			{
				for (int n = 0; n < gc.objectRealList.Count; n++)
				{
					if (gc.objectRealList[n].objectName == "Generator" && Vector2.Distance(tr.position, gc.objectRealList[n].tr.position) > 8f)
					{
						targetQuest = gc.quests.unchangingQuestList[0];
						Teleport(new Vector2(47.3f, 66.2f));
						return;
					}
				}
			}
			gc.audioHandler.Play(this, "CantDo");
		}
		else
		{
			// Other players follow only when a jump happened and its position is nonzero. A run
			// that made no jump ends with the no-discoveries refusal.
			if (teleported)
			{
				if (gc.coopMode || gc.fourPlayerMode)
				{
					if (teleportPos != Vector2.zero)
					{
						TeleportMultiple(teleportPos);
					}
				}
			}
			if (!teleported)
			{
				gc.audioHandler.Play(this, "CantDo");
				SayDialogue("CantTeleportNoDiscoveries");
			}
		}
	}
}
