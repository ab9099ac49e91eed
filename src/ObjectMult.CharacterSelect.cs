/*
 * Runs the multiplayer end-of-level sequence and keeps each player's chosen character in step
 * between the server and the clients. FinishLevelAll2 pulls every remaining player and
 * body-guarded NPC out of the level, shows the stats screen, then starts the LevelEndTimeout2
 * countdown. After its chat warnings, the server either waits longer for players still picking a
 * character or disconnects them and loads the next level. Character choices go from client to
 * server as commands. The server stores them in networkManagerB's per-slot arrays and broadcasts
 * RPCs that rename, restyle and transform the agent on every machine. The "Late" coroutines defer
 * trait, status-effect and item grants by one frame, and the PlayerReady and ReadyForObjects
 * commands each get a TargetRpc reply to the sender.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Coroutine that ends the level for everyone at once; when it finishes, every player carries
	/// all three finished flags, finishedLevelAll is set and the full-length timeout is running.
	/// </summary>
	private IEnumerator FinishLevelAll2()
	{
		// While endingState is 1 or 2, this checks again each frame and moves on only once the
		// ending leaves those states.
		while (gc.ending.endingState == 1 || gc.ending.endingState == 2)
		{
			yield return null;
		}
		for (int num = 0; num < gc.agentList.Count; num++)
		{
			Agent agent = gc.agentList[num];
			// Body-guarded NPCs leave with the players. Only the server resurrects a truly dead
			// one, meaning dead, not fakeDead and not teleporting. Every body-guarded agent, alive
			// or revived, then gets ExitLevelNPC.
			if (agent.oma.bodyGuarded)
			{
				if (agent.dead && !agent.fakeDead && !agent.teleporting && gc.serverPlayer)
				{
					agent.statusEffects.Resurrect();
				}
				agent.ExitLevelNPC();
			}
		}
		for (int num2 = 0; num2 < gc.playerAgentList.Count; num2++)
		{
			Agent agent2 = gc.playerAgentList[num2];
			// Ghosts, knocked-out players and players who have not finished yet are removed from
			// play here. Players who already finished skip to the flag assignments at the bottom
			// of the loop.
			if (agent2.ghost || agent2.KnockedOut() || (!agent2.finishedLevel && !agent2.finishedLevelImmediate))
			{
				// The removal only happens when endingState is 0. In any other state these players
				// just get the finished flags.
				if (gc.ending.endingState == 0)
				{
					// Players who already disappeared get no spawn particle or sound, so they
					// don't get a second effect.
					if (!agent2.disappeared)
					{
						gc.spawnerMain.SpawnParticleEffect("Spawn", agent2.tr.position);
						gc.audioHandler.Play(agent2, "Spawn");
					}
					gc.spawnerMain.SpawnStateIndicator(agent2, "NoAnim");
					if (agent2.localPlayer)
					{
						// Only the local player's own agent is moved to the exit point, taking its
						// x and y and keeping the agent's own z.
						agent2.tr.position = new Vector3(gc.exitPoint.tr.position.x, gc.exitPoint.tr.position.y, agent2.tr.position.z);
					}
					// Collider off, Disappear, then stopTime, so the agent leaves the level
					// without colliding while the rest of the sequence runs.
					agent2.GetComponent<CircleCollider2D>().enabled = false;
					agent2.statusEffects.Disappear();
					agent2.stopTime = true;
					if (agent2.localPlayer)
					{
						// The server ends possession directly and sends the Depossess ability. A
						// client only asks with DepossessStart and sets possessingChanging, so a
						// later pass through this code does not send the request again.
						if (agent2.possessing)
						{
							if (gc.serverPlayer)
							{
								agent2.statusEffects.DepossessStart(agent2.inventory.FindItem("Depossessor"));
								agent2.objectMult.SpecialAbility("Depossess", null);
							}
							else if (!agent2.possessingChanging)
							{
								agent2.objectMult.SpecialAbility("DepossessStart", null);
								agent2.possessingChanging = true;
							}
						}
						// A mech-filled agent turns back the same way: the server runs
						// MechTransformBackStart itself and a client only sends a request. A
						// MechPilot just calls MechDisappear.
						if (agent2.agentName == "MechFilled")
						{
							if (gc.serverPlayer)
							{
								agent2.statusEffects.MechTransformBackStart();
								agent2.objectMult.SpecialAbility("MechTransformBack", null);
							}
							else
							{
								agent2.objectMult.SpecialAbility("MechTransformBackStartExit", null);
							}
						}
						else if (agent2.agentName == "MechPilot")
						{
							agent2.objectMult.MechDisappear();
						}
						// Errors from the inventory GUI are logged and swallowed, so the coroutine
						// still reaches the stats screen and the timeout.
						try
						{
							agent2.mainGUI.invInterface.HideTarget();
							agent2.mainGUI.invInterface.PutDraggedItemBack();
						}
						catch
						{
							Debug.LogError("FinishLevelAll2 Error");
						}
					}
					// Ghosts and knocked-out players skip this cleanup. Everyone else has their
					// GUI hidden, leaves any box, gets the special ability recharged, loses the
					// status effects that don't carry between levels, and is marked fakeDead.
					if (!agent2.ghost && !agent2.KnockedOut())
					{
						agent2.mainGUI.HideEverything();
						agent2.statusEffects.ExitBox();
						agent2.statusEffects.RechargeSpecialAbilityImmediate();
						agent2.statusEffects.RemoveAllStatusEffectsNotBetweenLevels();
						agent2.fakeDead = true;
					}
				}
			}
			// All three flags are set for every player, whichever branch ran above.
			agent2.finishedLevel = true;
			agent2.finishedLevelImmediate = true;
			agent2.finishedLevelImmediateMult = true;
		}
		// The stats screen opens for the local playerAgent, and then the full countdown (fullTime
		// true) starts.
		StartCoroutine(gc.playerAgent.mainGUI.ShowStatsScreenDelayed());
		finishedLevelAll = true;
		LevelEndTimeout(true);
	}

	/// <summary>
	/// Starts LevelEndTimeout2 as a coroutine. FinishLevelAll2 calls it with true, and
	/// LevelEndTimeout2 calls it again with false to give unready players one more shorter round.
	/// </summary>
	public void LevelEndTimeout(bool fullTime)
	{
		StartCoroutine(LevelEndTimeout2(fullTime));
	}

	/// <summary>
	/// Countdown before moving on. With fullTime, three 15-second stages give at least 45 seconds;
	/// without it, one 15-second stage. Each wait also stretches while pauseEndLevelCountdowns is
	/// non-empty. Clients only show the chat messages; the server then decides what happens.
	/// Example: fullTime true and one player still unready gives 45 s, a "waiting" announcement, a
	/// second 15 s round, the disconnect, 5 s, then NextLevel.
	/// </summary>
	private IEnumerator LevelEndTimeout2(bool fullTime)
	{
		if (fullTime)
		{
			ShowChatMessagePersonal(gc.nameDB.GetName("MultMsg_LevelEndTimeout", "Interface"));
			yield return new WaitForSeconds(15f);
			// The countdown stays frozen while anything is in the local player's
			// pauseEndLevelCountdowns list, and every stage boundary below checks that list again.
			while (gc.playerAgent.objectMult.pauseEndLevelCountdowns.Count > 0)
			{
				yield return null;
			}
			ShowChatMessagePersonal(gc.nameDB.GetName("MultMsg_LevelEndTimeout2", "Interface"));
			yield return new WaitForSeconds(15f);
		}
		while (gc.playerAgent.objectMult.pauseEndLevelCountdowns.Count > 0)
		{
			yield return null;
		}
		ShowChatMessagePersonal(gc.nameDB.GetName("MultMsg_LevelEndTimeout3", "Interface"));
		yield return new WaitForSeconds(15f);
		while (gc.playerAgent.objectMult.pauseEndLevelCountdowns.Count > 0)
		{
			yield return null;
		}
		// Only the server disconnects players or changes the level; clients stop after the last
		// message.
		if (!gc.serverPlayer)
		{
			yield break;
		}
		// flag stays true unless a full-time round finds an unready player. result turns true once
		// a shortened round has tried to disconnect someone.
		bool flag = true;
		bool result = false;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			// Only players still marked notReadyToEnterLevel are handled; ready players are
			// skipped.
			if (!gc.playerAgentList[i].oma.notReadyToEnterLevel)
			{
				continue;
			}
			// On the full-time round, unready players are only announced, once per unready player,
			// and the level change is put off.
			if (fullTime)
			{
				flag = false;
				SendChatAnnouncement("WaitingForCharacterSelections", "", "");
				continue;
			}
			try
			{
				// playerColor is 1-based here: color 2 disconnects networkConnectionList[1]. Color
				// 0 is never disconnected, yet result is still set.
				if (gc.playerAgentList[i].playerColor != 0)
				{
					gc.networkManagerB.networkConnectionList[gc.playerAgentList[i].playerColor - 1].Disconnect();
				}
				result = true;
			}
			catch
			{
				// A failed disconnect still counts, so the level still advances after the grace
				// period below.
				result = true;
				try
				{
					Debug.LogError("Error disconnecting someone at end of level 1: " + gc.playerAgentList[i]);
				}
				catch
				{
					Debug.LogError("Error disconnecting someone at end of level 1");
				}
			}
		}
		// After disconnecting, the server waits 5 s plus any pause, tries to disconnect anyone
		// still unready, then loads the next level if loading is complete and no restart or level
		// switch is already under way.
		if (result)
		{
			yield return new WaitForSeconds(5f);
			while (gc.playerAgent.objectMult.pauseEndLevelCountdowns.Count > 0)
			{
				yield return null;
			}
			for (int j = 0; j < gc.playerAgentList.Count; j++)
			{
				try
				{
					if (gc.playerAgentList[j].oma.notReadyToEnterLevel && gc.playerAgentList[j].playerColor != 0)
					{
						gc.networkManagerB.networkConnectionList[gc.playerAgentList[j].playerColor - 1].Disconnect();
					}
				}
				catch
				{
					try
					{
						Debug.LogError("Error disconnecting someone at end of level 2: " + gc.playerAgentList[j]);
					}
					catch
					{
						Debug.LogError("Error disconnecting someone at end of level 2");
					}
				}
			}
			if (gc.loadComplete && !gc.loadLevel.restartingGame && !gc.loadLevel.switchingLevel)
			{
				gc.loadLevel.NextLevel();
			}
			yield break;
		}
		// flag is still true here only when nobody was unready. After one more second the server
		// makes a last disconnect pass for anyone who became unready in the meantime, then
		// advances the same way.
		if (flag)
		{
			yield return new WaitForSeconds(1f);
			for (int k = 0; k < gc.playerAgentList.Count; k++)
			{
				try
				{
					if (gc.playerAgentList[k].oma.notReadyToEnterLevel && gc.playerAgentList[k].playerColor != 0)
					{
						gc.networkManagerB.networkConnectionList[gc.playerAgentList[k].playerColor - 1].Disconnect();
					}
				}
				catch
				{
					try
					{
						Debug.LogError("Error disconnecting someone at end of level 3: " + gc.playerAgentList[k]);
					}
					catch
					{
						Debug.LogError("Error disconnecting someone at end of level 3");
					}
				}
			}
			if (gc.loadComplete && !gc.loadLevel.restartingGame && !gc.loadLevel.switchingLevel)
			{
				gc.loadLevel.NextLevel();
			}
		}
		else
		{
			// Someone was unready on the full-time round, so the countdown runs again as the
			// single 15-second stage, and that round disconnects them.
			LevelEndTimeout(fullTime: false);
		}
	}

	[Command]
	public void CmdFinishLevelRealMult()
	{
		// Server-side record that this player's agent really finished in multiplayer.
		agent.finishedLevelRealMult = true;
	}

	/// <summary>
	/// Sends the local player's character choice. Single-player returns at once. A client asks the
	/// server through a command. The host writes the slot itself and broadcasts. "Custom" sends the
	/// whole appearance and stat set from customData1, not just a name.
	/// </summary>
	public void CharacterSelected(string characterName)
	{
		if (!gc.multiplayerMode)
		{
			return;
		}
		if (!gc.serverPlayer)
		{
			if (characterName == "Custom")
			{
				// The trait list is copied into an array so it can be passed as a network
				// argument.
				string[] array = new string[gc.sessionDataBig.customData1.traits.Count];
				for (int i = 0; i < gc.sessionDataBig.customData1.traits.Count; i++)
				{
					array[i] = gc.sessionDataBig.customData1.traits[i];
				}
				// The initial-select variant sends no status-effect array, and the other Custom
				// variant passes null. Both variants leave status effects unchanged on the
				// receivers.
				if (!gc.mainGUI.doingInitialCharacterSelect)
				{
					CallCmdCharacterSelectedCustom(characterName, gc.sessionDataBig.customData1.characterName, gc.sessionDataBig.customData1.bodyType, gc.sessionDataBig.customData1.bodyColorName, gc.sessionDataBig.customData1.hairType, gc.sessionDataBig.customData1.hairColorName, gc.sessionDataBig.customData1.facialHair, gc.sessionDataBig.customData1.skinColorName, gc.sessionDataBig.customData1.legsColorName, gc.sessionDataBig.customData1.eyesType, gc.sessionDataBig.customData1.eyesColorName, gc.sessionDataBig.customData1.startingHeadPiece, gc.sessionDataBig.customData1.exceededPoints, array, null, gc.sessionDataBig.customData1.strength, gc.sessionDataBig.customData1.endurance, gc.sessionDataBig.customData1.accuracy, gc.sessionDataBig.customData1.speed, gc.sessionDataBig.customData1.bigQuest);
				}
				else
				{
					CallCmdCharacterSelectedInitialCustom(characterName, gc.sessionDataBig.customData1.characterName, gc.sessionDataBig.customData1.bodyType, gc.sessionDataBig.customData1.bodyColorName, gc.sessionDataBig.customData1.hairType, gc.sessionDataBig.customData1.hairColorName, gc.sessionDataBig.customData1.facialHair, gc.sessionDataBig.customData1.skinColorName, gc.sessionDataBig.customData1.legsColorName, gc.sessionDataBig.customData1.eyesType, gc.sessionDataBig.customData1.eyesColorName, gc.sessionDataBig.customData1.startingHeadPiece, gc.sessionDataBig.customData1.exceededPoints, array, gc.sessionDataBig.customData1.strength, gc.sessionDataBig.customData1.endurance, gc.sessionDataBig.customData1.accuracy, gc.sessionDataBig.customData1.speed, gc.sessionDataBig.customData1.bigQuest);
				}
			}
			else if (!gc.mainGUI.doingInitialCharacterSelect)
			{
				CallCmdCharacterSelected(characterName, gc.unlocks.isBigQuestCompleted(characterName));
			}
			else
			{
				CallCmdCharacterSelectedInitial(characterName, gc.unlocks.isBigQuestCompleted(characterName));
			}
			return;
		}
		// Outside the initial select, multNextCharacter is also set. The networkManagerB slot
		// (playerColor − 1, so color 1 is slot 0) is written every time.
		if (!gc.mainGUI.doingInitialCharacterSelect)
		{
			agent.multNextCharacter = characterName;
		}
		gc.networkManagerB.nextCharacter[agent.playerColor - 1] = characterName;
		gc.networkManagerB.nextCharacterSuperSpecial[agent.playerColor - 1] = gc.unlocks.isBigQuestCompleted(characterName);
		if (characterName == "Custom")
		{
			string[] array2 = new string[gc.sessionDataBig.customData1.traits.Count];
			for (int j = 0; j < gc.sessionDataBig.customData1.traits.Count; j++)
			{
				array2[j] = gc.sessionDataBig.customData1.traits[j];
			}
			CallRpcCharacterSelectedCustom(characterName, gc.sessionDataBig.customData1.characterName, gc.sessionDataBig.customData1.bodyType, gc.sessionDataBig.customData1.bodyColorName, gc.sessionDataBig.customData1.hairType, gc.sessionDataBig.customData1.hairColorName, gc.sessionDataBig.customData1.facialHair, gc.sessionDataBig.customData1.skinColorName, gc.sessionDataBig.customData1.legsColorName, gc.sessionDataBig.customData1.eyesType, gc.sessionDataBig.customData1.eyesColorName, gc.sessionDataBig.customData1.startingHeadPiece, gc.sessionDataBig.customData1.exceededPoints, array2, null, gc.sessionDataBig.customData1.strength, gc.sessionDataBig.customData1.endurance, gc.sessionDataBig.customData1.accuracy, gc.sessionDataBig.customData1.speed, gc.sessionDataBig.customData1.bigQuest);
		}
		else
		{
			CallRpcCharacterSelected(characterName, gc.unlocks.isBigQuestCompleted(characterName));
		}
	}

	/// <summary>
	/// Sends a loaded player's current state to the server so the others can rebuild this agent.
	/// The inventory is compacted: empty or null item names are dropped, so the remaining items are
	/// renumbered from 0.
	/// </summary>
	public void LoadSavedClient()
	{
		int playerColor = agent.playerColor;
		string[] array = new string[agent.statusEffects.TraitList.Count];
		List<string> list = new List<string>();
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
		{
			if (agent.inventory.InvItemList[i].invItemName != "" && agent.inventory.InvItemList[i].invItemName != null)
			{
				list.Add(agent.inventory.InvItemList[i].invItemName);
			}
		}
		string[] array2 = new string[list.Count];
		for (int j = 0; j < agent.statusEffects.TraitList.Count; j++)
		{
			array[j] = agent.statusEffects.TraitList[j].traitName;
		}
		string[] array3 = new string[agent.statusEffects.StatusEffectList.Count];
		for (int k = 0; k < agent.statusEffects.StatusEffectList.Count; k++)
		{
			array3[k] = agent.statusEffects.StatusEffectList[k].statusEffectName;
		}
		for (int l = 0; l < list.Count; l++)
		{
			array2[l] = list[l];
		}
		// A custom agent sends its appearance from sessionData.customCharacterData, indexed by
		// playerColor itself rather than playerColor − 1, together with traits and status effects.
		// That path sends no item array.
		if (agent.agentName == "Custom")
		{
			CallCmdCharacterSelectedCustom(agent.agentName, gc.sessionData.customCharacterData[playerColor].characterName, gc.sessionData.customCharacterData[playerColor].bodyType, gc.sessionData.customCharacterData[playerColor].bodyColorName, gc.sessionData.customCharacterData[playerColor].hairType, gc.sessionData.customCharacterData[playerColor].hairColorName, gc.sessionData.customCharacterData[playerColor].facialHair, gc.sessionData.customCharacterData[playerColor].skinColorName, gc.sessionData.customCharacterData[playerColor].legsColorName, gc.sessionData.customCharacterData[playerColor].eyesType, gc.sessionData.customCharacterData[playerColor].eyesColorName, gc.sessionData.customCharacterData[playerColor].startingHeadPiece, gc.sessionData.customCharacterData[playerColor].exceededPoints, array, array3, gc.sessionData.customCharacterData[playerColor].strength, gc.sessionData.customCharacterData[playerColor].endurance, gc.sessionData.customCharacterData[playerColor].accuracy, gc.sessionData.customCharacterData[playerColor].speed, gc.sessionData.customCharacterData[playerColor].bigQuest);
		}
		else
		{
			CallCmdLoadSavedClient(agent.agentName, array, array3, array2, gc.unlocks.isBigQuestCompleted(agent.agentName));
		}
		// The local player's starting items are added here; other machines rebuild them through
		// AddItemsLate.
		AddItemsPlayerStart();
	}

	[Command]
	public void CmdLoadSavedClient(string characterName, string[] traitArray, string[] statusEffectArray, string[] invItemArray, bool superSpecial)
	{
		Debug.Log(string.Concat("CmdLoadSavedClient: ", characterName, " - ", traitArray.Length, " - ", statusEffectArray.Length));
		if (!gc.mainGUI.questNotification.gameIsOver)
		{
			agent.multNextCharacter = characterName;
		}
		gc.networkManagerB.nextCharacter[agent.playerColor - 1] = characterName;
		gc.networkManagerB.nextCharacterSuperSpecial[agent.playerColor - 1] = superSpecial;
		CallRpcLoadSavedClient(characterName, traitArray, statusEffectArray, invItemArray);
	}

	[ClientRpc]
	public void RpcLoadSavedClient(string characterName, string[] traitArray, string[] statusEffectArray, string[] invItemArray)
	{
		Debug.Log(string.Concat("RpcLoadSavedClient: ", characterName, " - ", traitArray.Length, " - ", statusEffectArray.Length));
		agent.agentRealName = gc.nameDB.GetName(characterName, "Agent");
		// If the looked-up display name contains "E_", the raw characterName is used as the name
		// instead.
		if (agent.agentRealName.Contains("E_"))
		{
			agent.agentRealName = characterName;
		}
		StartCoroutine(AddTraitsLate(traitArray));
		StartCoroutine(AddStatusEffectsLate(statusEffectArray));
		if (!agent.localPlayer)
		{
			StartCoroutine(AddItemsLate(invItemArray));
		}
		// The agent is transformed only once the early load has completed, only if it is alive or
		// has finished the level, and never on the machine whose playerAgent it is.
		// justStartedGameClient is true only for the duration of TransformAgent.
		if (gc.loadCompleteEarly && (!agent.dead || agent.finishedLevel || agent.finishedLevelImmediate) && agent != gc.playerAgent)
		{
			agent.justStartedGameClient = true;
			gc.spawnerMain.TransformAgent(agent, characterName);
			agent.justStartedGameClient = false;
		}
	}

	[Command]
	public void CmdCharacterSelected(string characterName, bool finishedBigQuest)
	{
		if (!gc.loadLevel.restartingGame)
		{
			agent.multNextCharacter = characterName;
			gc.networkManagerB.nextCharacter[agent.playerColor - 1] = characterName;
			gc.networkManagerB.nextCharacterSuperSpecial[agent.playerColor - 1] = finishedBigQuest;
			CallRpcCharacterSelected(characterName, finishedBigQuest);
		}
	}

	[Command]
	public void CmdCharacterSelectedCustom(string characterName, string realName, string bodyType, string bodyColorName, string myHairType, string hairColorName, string facialHair, string skinColorName, string legsColorName, string eyesType, string eyesColorName, string startingHeadPiece, bool exceededPoints, string[] traitArray, string[] statusEffectArray, int strength, int endurance, int accuracy, int speed, string bigQuest)
	{
		if (!gc.loadLevel.restartingGame)
		{
			agent.multNextCharacter = characterName;
			gc.networkManagerB.nextCharacter[agent.playerColor - 1] = characterName;
			CallRpcCharacterSelectedCustom(characterName, realName, bodyType, bodyColorName, myHairType, hairColorName, facialHair, skinColorName, legsColorName, eyesType, eyesColorName, startingHeadPiece, exceededPoints, traitArray, statusEffectArray, strength, endurance, accuracy, speed, bigQuest);
		}
	}

	[Command]
	public void CmdCharacterSelectedInitial(string characterName, bool finishedBigQuest)
	{
		if (!gc.loadLevel.restartingGame)
		{
			gc.networkManagerB.nextCharacter[agent.playerColor - 1] = characterName;
			gc.networkManagerB.nextCharacterSuperSpecial[agent.playerColor - 1] = finishedBigQuest;
			CallRpcCharacterSelected(characterName, finishedBigQuest);
		}
	}

	[Command]
	public void CmdCharacterSelectedInitialCustom(string characterName, string realName, string bodyType, string bodyColorName, string myHairType, string hairColorName, string facialHair, string skinColorName, string legsColorName, string eyesType, string eyesColorName, string startingHeadPiece, bool exceededPoints, string[] traitArray, int strength, int endurance, int accuracy, int speed, string bigQuest)
	{
		if (!gc.loadLevel.restartingGame)
		{
			gc.networkManagerB.nextCharacter[agent.playerColor - 1] = characterName;
			CallRpcCharacterSelectedCustom(characterName, realName, bodyType, bodyColorName, myHairType, hairColorName, facialHair, skinColorName, legsColorName, eyesType, eyesColorName, startingHeadPiece, exceededPoints, traitArray, null, strength, endurance, accuracy, speed, bigQuest);
		}
	}

	[ClientRpc]
	public void RpcCharacterSelected(string characterName, bool finishedBigQuest)
	{
		if (characterName == "")
		{
			characterName = firstCharacter;
		}
		if (!agent.localPlayer)
		{
			agent.agentRealName = gc.nameDB.GetName(characterName, "Agent");
		}
		if (agent.agentRealName.Contains("E_"))
		{
			agent.agentRealName = characterName;
		}
		if (gc.loadCompleteEarly && (!agent.dead || agent.finishedLevel || agent.finishedLevelImmediate) && agent != gc.playerAgent)
		{
			agent.justStartedGameClient = true;
			// The super-special permission is set before TransformAgent so that the new form sees
			// it.
			agent.canHaveSuperSpecialAbility = finishedBigQuest;
			gc.spawnerMain.TransformAgent(agent, characterName);
			agent.justStartedGameClient = false;
		}
	}

	[ClientRpc]
	public void RpcCharacterSelectedCustom(string characterName, string realName, string bodyType, string bodyColorName, string myHairType, string hairColorName, string facialHair, string skinColorName, string legsColorName, string eyesType, string eyesColorName, string startingHeadPiece, bool exceededPoints, string[] traitArray, string[] statusEffectArray, int strength, int endurance, int accuracy, int speed, string bigQuest)
	{
		if (characterName == "")
		{
			characterName = firstCharacter;
		}
		if (characterName == "Custom")
		{
			agent.agentRealName = realName;
		}
		else
		{
			agent.agentRealName = gc.nameDB.GetName(characterName, "Agent");
		}
		agent.customCharacterData = new SaveCharacterData();
		agent.customCharacterData.characterName = realName;
		agent.customCharacterData.bodyType = bodyType;
		agent.customCharacterData.bodyColorName = bodyColorName;
		agent.customCharacterData.hairType = myHairType;
		agent.customCharacterData.hairColorName = hairColorName;
		agent.customCharacterData.facialHair = facialHair;
		agent.customCharacterData.skinColorName = skinColorName;
		agent.customCharacterData.legsColorName = legsColorName;
		agent.customCharacterData.eyesType = eyesType;
		agent.customCharacterData.eyesColorName = eyesColorName;
		agent.customCharacterData.startingHeadPiece = startingHeadPiece;
		agent.customCharacterData.exceededPoints = exceededPoints;
		agent.customCharacterData.bigQuest = bigQuest;
		agent.customCharacterData.strength = strength;
		agent.customCharacterData.endurance = endurance;
		agent.customCharacterData.accuracy = accuracy;
		agent.customCharacterData.speed = speed;
		agent.SetStrength(strength);
		agent.SetEndurance(endurance);
		agent.SetAccuracy(accuracy);
		agent.SetSpeed(speed);
		// Only the server reruns the character-exceed check, one frame later, after the stats
		// above have been set.
		if (gc.serverPlayer)
		{
			StartCoroutine(ExceedCheckLate());
		}
		agent.agentHitboxScript.hairColorName = agent.customCharacterData.hairColorName;
		agent.agentHitboxScript.skinColorName = agent.customCharacterData.skinColorName;
		agent.agentHitboxScript.GetColorFromString(agent.customCharacterData.hairColorName, "Hair");
		agent.agentHitboxScript.GetColorFromString(agent.customCharacterData.skinColorName, "Skin");
		// The facial-hair color copies hairColor only after GetColorFromString has filled it for
		// "Hair", so these two lines must stay in this order.
		agent.agentHitboxScript.facialHairColor = agent.agentHitboxScript.hairColor;
		agent.agentHitboxScript.hairType = agent.customCharacterData.hairType;
		agent.agentHitboxScript.facialHairType = agent.customCharacterData.facialHair;
		oma.skinColor = oma.convertColorToInt(skinColorName);
		oma.hairType = oma.convertHairTypeToInt(myHairType);
		oma.hairColor = oma.convertColorToInt(hairColorName);
		oma.facialHairType = agent.oma.convertFacialHairTypeToInt(facialHair);
		oma.bodyColor = oma.convertColorToInt(bodyColorName);
		oma.NetworkbodyType = bodyType;
		oma.legsColor = oma.convertColorToInt(legsColorName);
		oma.eyesType = oma.convertEyesTypeToInt(eyesType);
		oma.eyesColor = oma.convertColorToInt(eyesColorName);
		agent.inventory.AddStartingHeadPiece(startingHeadPiece);
		agent.agentHitboxScript.SetUsesNewHead();
		StartCoroutine(AddTraitsLate(traitArray));
		// A null array (from the initial select and plain custom picks) leaves status effects
		// untouched. An empty array also adds nothing.
		if (statusEffectArray != null)
		{
			StartCoroutine(AddStatusEffectsLate(statusEffectArray));
		}
		if (gc.loadCompleteEarly && (!agent.dead || agent.finishedLevel || agent.finishedLevelImmediate) && agent != gc.playerAgent)
		{
			gc.spawnerMain.TransformAgent(agent, characterName);
		}
	}

	/// <summary>
	/// Adds traits a frame later. Null, empty and already-held names are skipped. Each trait is
	/// also recorded in customCharacterData.traits, and any exception from that bookkeeping is
	/// swallowed so the remaining traits are still added.
	/// </summary>
	private IEnumerator AddTraitsLate(string[] traitArray)
	{
		yield return null;
		for (int i = 0; i < traitArray.Length; i++)
		{
			if (!agent.statusEffects.hasTrait(traitArray[i]) && traitArray[i] != null && traitArray[i] != "")
			{
				agent.statusEffects.AddTrait(traitArray[i]);
			}
			try
			{
				if (!agent.customCharacterData.traits.Contains(traitArray[i]) && traitArray[i] != null && traitArray[i] != "")
				{
					agent.customCharacterData.traits.Add(traitArray[i]);
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Adds status effects one frame later, skipping null, empty and already-active names.
	/// </summary>
	private IEnumerator AddStatusEffectsLate(string[] statusEffectArray)
	{
		yield return null;
		for (int i = 0; i < statusEffectArray.Length; i++)
		{
			if (!agent.statusEffects.hasStatusEffect(statusEffectArray[i]) && statusEffectArray[i] != null && statusEffectArray[i] != "")
			{
				agent.statusEffects.AddStatusEffect(statusEffectArray[i]);
			}
		}
	}

	/// <summary>
	/// Rebuilds another player's inventory: it clears everything, then puts each named item back at
	/// the same index with its initial count, marked as a starting item. Because LoadSavedClient
	/// compacts the list, items fill slots 0 to n − 1.
	/// </summary>
	private IEnumerator AddItemsLate(string[] invItemArray)
	{
		yield return null;
		agent.inventory.ClearInventory(reallyEverything: true);
		for (int k = 0; k < invItemArray.Length; k++)
		{
			if (!(invItemArray[k] == "") && invItemArray[k] != null)
			{
				InvItem invItem = new InvItem();
				invItem.invItemName = invItemArray[k];
				invItem.SetupDetails(false);
				invItem.invItemCount = invItem.initCount;
				invItem.startingItem = true;
				agent.inventory.InvItemList[k] = invItem;
			}
		}
	}

	/// <summary>
	/// On the server, one frame after a custom pick, this works out whether the characters exceed
	/// the limit and broadcasts only when the result differs from the stored session value.
	/// </summary>
	public IEnumerator ExceedCheckLate()
	{
		yield return null;
		bool charactersExceed = gc.unlocks.CharactersExceed();
		if (charactersExceed != gc.sessionData.charactersExceed)
		{
			CallRpcCharactersExceed(charactersExceed);
		}
	}

	[ClientRpc]
	public void RpcCharactersExceed(bool exceeds)
	{
		gc.sessionData.charactersExceed = exceeds;
		gc.SetDailyRunText();
	}

	[Command]
	public void CmdForceShowCharacterSelect(string floorName)
	{
		gc.mainGUI.ShowCharacterSelect();
		CallRpcForceShowCharacterSelect();
		SendChatAnnouncement("WantsToGo", floorName, "");
	}

	[ClientRpc]
	public void RpcForceShowCharacterSelect()
	{
		// Skipped on the host, which already opened it, and on the client whose own agent sent the
		// request.
		if (!gc.serverPlayer && agent != gc.playerAgent)
		{
			gc.mainGUI.ShowCharacterSelect();
		}
	}

	[Command]
	public void CmdForceHideCharacterSelect()
	{
		gc.mainGUI.HideCharacterSelect();
		CallRpcForceHideCharacterSelect();
		SendChatAnnouncement("NeedsMoreTime", "", "");
	}

	[ClientRpc]
	public void RpcForceHideCharacterSelect()
	{
		if (!gc.serverPlayer && agent != gc.playerAgent)
		{
			gc.mainGUI.HideCharacterSelect();
		}
	}

	[Command]
	public void CmdCheckIfOnHomeBaseCharacterSelect()
	{
		if (gc.mainGUI.openedCharacterSelect)
		{
			CallTargetCheckIfOnHomeBaseCharacterSelect(base.connectionToClient);
		}
	}

	[TargetRpc]
	public void TargetCheckIfOnHomeBaseCharacterSelect(NetworkConnection targetConnection)
	{
		if (!gc.serverPlayer)
		{
			gc.mainGUI.ShowCharacterSelect();
		}
	}

	[ClientRpc]
	public void RpcFinalCheckBeforSceneChange()
	{
		if (!gc.serverPlayer && gc.mainGUI.characterSelectScript.choiceAccepted[0])
		{
			gc.playerAgent.objectMult.doingFinalCheckBeforeSceneChange = true;
			bool addNewLine = true;
			if (gc.chatLog.scrollBar.value != 0f && gc.chatLog.scrollBarGo.activeSelf)
			{
				addNewLine = false;
			}
			gc.audioHandler.PlayMust(gc.playerAgent, "ChatCommand");
			gc.chatLog.AddChatlogText(gc.nameDB.GetName("MultMsg_ExitingLevel", "Interface"), addNewLine);
			if (!gc.serverPlayer)
			{
				gc.playerAgent.objectMult.CallCmdFinalCheckBeforSceneChange();
			}
		}
	}

	[Command]
	public void CmdFinalCheckBeforSceneChange()
	{
		agent.finalCheckBeforSceneChangeMult = true;
		Debug.Log("FINALCHECK");
	}

	[ClientRpc]
	public void RpcCancelFinalCheckBeforeSceneChange()
	{
		gc.playerAgent.objectMult.doingFinalCheckBeforeSceneChange = false;
		Debug.Log("CANCELFINALCHECK");
	}

	[ClientRpc]
	public void RpcLevelTransition()
	{
		if (!gc.serverPlayer)
		{
			Debug.Log("RpcLevelTransition");
			gc.levelTransition.ChangeLevel();
		}
	}

	[Command]
	public void CmdPlayerReady(float myHealth, bool myGhost)
	{
		Debug.Log(string.Concat("CmdPlayerReady " + this, " - ", gotPlayerReady, " - ", myHealth, " - ", myGhost));
		if (!gotPlayerReady)
		{
			gotPlayerReady = true;
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				StartCoroutine(gc.agentList[i].SpawnBigQuestMapMarker(true));
			}
			for (int j = 0; j < gc.objectRealList.Count; j++)
			{
				StartCoroutine(gc.objectRealList[j].SpawnBigQuestMapMarker(true));
			}
			for (int k = 0; k < gc.itemList.Count; k++)
			{
				StartCoroutine(gc.itemList[k].SpawnBigQuestMapMarker(true));
			}
			agent.health = myHealth;
			// A non-ghost has its pending ghost respawn stopped and its sprite color marked for a
			// refresh; a ghost restarts the respawn-as-ghost process.
			if (!myGhost)
			{
				agent.statusEffects.StopRespawnAsGhost();
				agent.ghost = false;
				agent.objectSprite.agentColorDirty = true;
			}
			else
			{
				agent.statusEffects.RestartRespawnAsGhost();
			}
			CallRpcPlayerReady();
		}
		CallTargetPlayerReady(base.connectionToClient);
	}

	[TargetRpc]
	public void TargetPlayerReady(NetworkConnection targetConnection)
	{
		Debug.Log("TargetPlayerReady");
		// Client side of the acknowledgement, marking this player's readiness as received.
		gotPlayerReady = true;
	}

	[ClientRpc]
	public void RpcPlayerReady()
	{
		// Other machines run PlayerReadyWait for this agent; the owner's own machine does not.
		if (!agent.localPlayer)
		{
			StartCoroutine(PlayerReadyWait());
		}
	}

	[Command]
	public void CmdReadyForObjects()
	{
		agent.readyForObjects = true;
		CallTargetReadyForObjects(base.connectionToClient);
	}

	[TargetRpc]
	public void TargetReadyForObjects(NetworkConnection targetConnection)
	{
		Debug.Log("TargetReadyForObjects");
		gotReadyForObjects = true;
	}

	/// <summary>
	/// Marks the agent ready for objects after ten seconds, with no reply from the server involved.
	/// </summary>
	private IEnumerator ReadyForObjects2()
	{
		yield return new WaitForSeconds(10f);
		agent.readyForObjects = true;
	}

	[ClientRpc]
	public void RpcRealAwake()
	{
		Debug.Log("RpcRealAwake");
		// setupStats guards the start-up, so StartReal, RealAwake and AwakenObjects run only when
		// the local playerAgent hasn't set up its stats yet.
		if (!gc.playerAgent.setupStats)
		{
			gc.playerAgent.StartReal();
			gc.RealAwake();
			gc.AwakenObjects();
		}
	}
}
