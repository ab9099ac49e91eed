/*
 * Resets and relays per-agent multiplayer state. RevertAllVars returns the fields on oma, and this
 * object's own cached previous values, flags, invokes and coroutines, to their defaults. The other
 * methods carry walking, facing and attacks across the network by the acting agent's role. The
 * server calls an Rpc directly, a local client calls a Cmd, and any other non-server agent routes
 * an NPC Cmd through the player agent's objectMult, passing its own net ID. Each Cmd applies the
 * action on the server and rebroadcasts the matching Rpc, which then filters out the sides that
 * have already applied it.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Types;
using System.Collections.Generic;
using System;
using UnityEngine.Analytics;
using Rewired;
using UnityEngine.Rendering;
using UnityEngine.Networking.Match;
using static ObjectMult;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Returns every tracked field to its default so the object can start clean. Most oma fields
	/// are written only when they differ from the default, while a few strings, the seed number and
	/// the position are always written through their Network-prefixed properties.
	/// </summary>
	public void RevertAllVars()
	{
		if(oma.hostPlayer){ oma.hostPlayer = false; }
		if(oma.equippedWeapon != ""){ oma.NetworkequippedWeapon = ""; }
		if(oma.equippedArmor != 0){ oma.equippedArmor = 0; }
		if(oma.equippedArmorHead != 0){ oma.equippedArmorHead = 0; }

		// Relationship IDs use NetworkInstanceId.Invalid as their empty value, while the owner IDs
		// below use 0.
		if(oma.employerID != NetworkInstanceId.Invalid){ oma.NetworkemployerID = NetworkInstanceId.Invalid; }
		if(oma.previousEmployerID != NetworkInstanceId.Invalid){ oma.previousEmployerID = NetworkInstanceId.Invalid; }
		if(oma.followingID != NetworkInstanceId.Invalid){ oma.NetworkfollowingID = NetworkInstanceId.Invalid; }
		if(oma.previousFollowingID != NetworkInstanceId.Invalid){ oma.previousFollowingID = NetworkInstanceId.Invalid; }
		if(oma.opponentID != NetworkInstanceId.Invalid){ oma.NetworkopponentID = NetworkInstanceId.Invalid; }
		if(oma.previousOpponentID != NetworkInstanceId.Invalid){ oma.previousOpponentID = NetworkInstanceId.Invalid; }
		if(oma.ownerID != 0){ oma.ownerID = 0; }
		if(oma.previousOwnerID != 0){ oma.previousOwnerID = 0; }

		if(oma.ghost){ oma.ghost = false; }
		if(oma.previousGhost){ oma.previousGhost = false; }
		if(oma.frozen){ oma.frozen = false; }
		if(oma.previousFrozen){ oma.previousFrozen = false; }
		if(oma.burnt){ oma.burnt = false; }
		if(oma.previousBurnt){ oma.previousBurnt = false; }
		if(oma.shrunk){ oma.shrunk = false; }
		if(oma.previousShrunk){ oma.previousShrunk = false; }

		if(oma.job != 0){ oma.job = 0; }
		// previousJob is reset to jobType.None, while job is compared against and set to 0.
		if(oma.previousJob != jobType.None){ oma.previousJob = jobType.None; }
		if(oma.prisoner != 0){ oma.prisoner = 0; }
		if(oma.previousPrisoner != 0){ oma.previousPrisoner = 0; }

		if(oma.skinColor != 0){ oma.skinColor = 0; }
		if(oma.hairColor != 0){ oma.hairColor = 0; }
		if(oma.hairType != 0){ oma.hairType = 0; }
		if(oma.facialHairType != 0){ oma.facialHairType = 0; }
		if(oma.questStatus1 != 0){ oma.questStatus1 = 0; }
		// The previous quest statuses are strings reset to empty, while the current quest statuses
		// are numeric and reset to 0.
		if(oma.previousQuestStatus1 != ""){ oma.previousQuestStatus1 = ""; }
		if(oma.questStatus2 != 0){ oma.questStatus2 = 0; }
		if(oma.previousQuestStatus2 != ""){ oma.previousQuestStatus2 = ""; }
		if(oma.questStatus3 != 0){ oma.questStatus3 = 0; }
		if(oma.previousQuestStatus3 != ""){ oma.previousQuestStatus3 = ""; }
		if(oma.questStatus4 != 0){ oma.questStatus4 = 0; }
		if(oma.previousQuestStatus4 != ""){ oma.previousQuestStatus4 = ""; }

		if(oma.hasKey){ oma.hasKey = false; }
		if(oma.hasSafeCombination){ oma.hasSafeCombination = false; }
		if(oma.hasQuestItem){ oma.hasQuestItem = false; }
		if(oma.hasAttacked){ oma.hasAttacked = false; }
		if(oma.rescuingForQuest){ oma.rescuingForQuest = false; }

		if(oma.modProtectsProperty != 0){ oma.modProtectsProperty = 0; }
		if(oma.mustBeGuilty){ oma.mustBeGuilty = false; }
		if(oma.mustBeInnocent){ oma.mustBeInnocent = false; }
		if(oma.rioter){ oma.rioter = false; }

		// These cached values belong to this object rather than oma, so any later comparison
		// against them starts again from the defaults.
		previousKnockedOut = false;
		previousArrested = false;
		previousChargingSpecialLunge = false;
		chargingSpecialLunge = false;
		previousChargingSpecialCharge = false;
		chargingSpecialCharge = false;
		gettingBitByAgent = null;
		mindControlOpponent = null;
		previousTripped = false;
		previousJumped = false;
		previousFellInHole = false;
		previousHealth = 0;
		previousHealthMax = 0;
		previousHidden = false;

		// Clears the load-sequence progress flags, so each load stage counts as not yet done.
		retrievedLoadLevelStuff = false;
		gotReadyForObjects = false;
		gotPlayerReady = false;
		gotLoadLevelStuff3 = false;
		gotLoadLevelStuff4 = false;
		gotLoadLevelStuff5 = false;
		completedRebuildChangedObjectsOverTime = false;
		setupRetrieveLoadLevelStuff3 = false;
		setupRetrieveLoadLevelStuff4 = false;

		// Halts every pending Invoke and coroutine on this component, so no wait or load step
		// started before the reset can run later and write to the fields that were just cleared.
		CancelInvoke();
		StopAllCoroutines();

		didSetRelPlayer2 = false;
		didSetRelPlayer3 = false;
		didSetRelPlayer4 = false;

		oma.NetworkrandomSeedLetter = "";
		oma.NetworkrandomSeedNum = 0;
		if(oma.clientDifficulty != 0){ oma.clientDifficulty = 0; }
		if(oma.curLevel != 0){ oma.curLevel = 0; }
		if(oma.curLevelEndless != 0){ oma.curLevelEndless = 0; }
		if(oma.levelFeeling != 0){ oma.levelFeeling = 0; }
		if(oma.levelType != 0){ oma.levelType = 0; }
		if(oma.hasTracks){ oma.hasTracks = false; }
		if(oma.quickGame){ oma.quickGame = false; }
		oma.NetworkserverVersion = "";
		if(oma.pvp){ oma.pvp = false; }
		if(oma.serverInitiallyFull){ oma.serverInitiallyFull = false; }
		if(oma.notReadyToEnterLevel){ oma.notReadyToEnterLevel = false; }
		if(oma.finishedLevel){ oma.finishedLevel = false; }

		oma.NetworkmultPos = Vector2.zero;
		if(oma.hidden){ oma.hidden = false; }
		if(oma.sittingDir != 0){ oma.sittingDir = 0; }
		if(oma.didAsk){ oma.didAsk = false; }
		if(oma.clockTime != 0){ oma.clockTime = 0; }
		if(oma.relPlayer2 != 0){ oma.relPlayer2 = 0; }
		if(oma.relPlayer3 != 0){ oma.relPlayer3 = 0; }
		if(oma.relPlayer4 != 0){ oma.relPlayer4 = 0; }
		if(oma.bodyColor != 0){ oma.bodyColor = 0; }
		oma.NetworkbodyType = "";
		if(oma.legsColor != 0){ oma.legsColor = 0; }
		if(oma.eyesType != 0){ oma.eyesType = 0; }
		if(oma.eyesColor != 0){ oma.eyesColor = 0; }
		if(oma.startingHeadPiece != 0){ oma.startingHeadPiece = 0; }
		oma.NetworkrealName = "";
		if(oma.effectsOnSpawn){ oma.effectsOnSpawn = false; }
		oma.NetworkgameCode = "";
		// The empty value for levelTheme is -1, not 0.
		if(oma.levelTheme != -1){ oma.levelTheme = -1; }
		oma.NetworkbigQuestObjectCount = 0;
		if(oma.bigQuestObjectCountTotal != 0){ oma.bigQuestObjectCountTotal = 0; }
		oma.NetworkbigQuestTarget1 = "";
		oma.NetworkbigQuestTarget2 = "";
		if(oma.continues != 0){ oma.continues = 0; }
		oma.NetworkoriginalName = "";
		if(oma.hasMayorBadge){ oma.hasMayorBadge = false; }
		if(oma.secretWerewolf){ oma.secretWerewolf = false; }
		if(oma.assassinTarget){ oma.assassinTarget = false; }
		if(oma.assassinTargetExtra){ oma.assassinTargetExtra = false; }
		if(oma.offeredOfficeDrone){ oma.offeredOfficeDrone = false; }
		if(oma.cantDoMoreTasks){ oma.cantDoMoreTasks = false; }

		if(oma.endingCrowdAgent != 0){ oma.endingCrowdAgent = 0; }
		if(oma.mayorTurnover != 0){ oma.mayorTurnover = 0; }
		if(oma.defaultGoalCode != 0){ oma.defaultGoalCode = 0; }
		if(oma.superSpecialAbility){ oma.superSpecialAbility = false; }
		if(oma.equippedSpecialAbility != 0){ oma.equippedSpecialAbility = 0; }

		if(oma.diminutive){ oma.diminutive = false; }
		// The previous copies of these three flags are written every time, while the current
		// values are written only when set.
		oma.previousDiminutive = false;
		if(oma.shirtless){ oma.shirtless = false; }
		oma.previousShirtless = false;
		if(oma.pantsless){ oma.pantsless = false; }
		oma.previousPantsless = false;
		if(oma.offeredDrink){ oma.offeredDrink = false; }
		if(oma.defaultSwimming){ oma.defaultSwimming = false; }
		if(oma.networkTransformOff){ oma.networkTransformOff = false; }
		if(oma.secretShapeShifter){ oma.secretShapeShifter = false; }
		if(oma.explosiveStimulatorRunning){ oma.explosiveStimulatorRunning = false; }
		if(oma.emptyInventoryPickpocket){ oma.emptyInventoryPickpocket = false; }
		if(oma.shookDown){ oma.shookDown = false; }
		if(oma.bodyGuarded){ oma.bodyGuarded = false; }
		if(oma.hasCourierPackage){ oma.hasCourierPackage = false; }
		if(oma.previouslyHadCourierPackage){ oma.previouslyHadCourierPackage = false; }
		if(oma.guardTarget){ oma.guardTarget = false; }
		if(oma.mindControlled){ oma.mindControlled = false; }

		// These are this object's own previous copies, separate from the same-named oma fields
		// cleared above.
		previousEmployerID = NetworkInstanceId.Invalid;
		previousFollowingID = NetworkInstanceId.Invalid;
		previousOpponentID = NetworkInstanceId.Invalid;
		previousOwnerID = 0;
		previousGhost = false;
		previousFrozen = false;
		previousBurnt = false;
		previousShrunk = false;
		previousJob = jobType.None;
		previousPrisoner = 0;
		previousQuestStatus1 = "";
		previousQuestStatus2 = "";
		previousQuestStatus3 = "";
		previousQuestStatus4 = "";
		previousDiminutive = false;
		previousShirtless = false;
		previousPantsless = false;
		previousKnockedOut = false;
		previousArrested = false;
		previousChargingSpecialCharge = false;
		previousChargingSpecialLunge = false;
		chargingSpecialLunge = false;
		chargingSpecialCharge = false;
		gettingBitByAgent = null;
		previousTripped = false;
		previousJumped = false;
		previousFellInHole = false;
		previousHealth = 0;
		previousHidden = false;
		previousNetworkTransformOff = false;

		provideRotationCount = 0;
		endOfFrameWeapon = null;
		endOfFrameArmor = null;
		endOfFrameArmorHead = null;
		equipSfx = false;
		gotGameState = false;

		provideRotationCount = 0;
		totalQuests = 0;
		questsRetrieved = 0;
		questsRetrievedStarting = 0;
		gotAllQuests = false;

		// New four-element arrays replace the old ones rather than clearing them, so any other
		// holder of an old array keeps its values.
		retrievedQuestGiver = new bool[4];
		retrievedQuestEnder = new bool[4];
		retrievedQuestTarget1 = new bool[4];
		retrievedQuestTarget2 = new bool[4];
		retrievedQuestTarget3 = new bool[4];

		startedWaitForEveryoneToFinishLevelTimeout = false;
		finishedLevelAll = false;
		waitingForClientCharacterSelection = false;
		// A new empty list replaces the old one for the same reason.
		pauseEndLevelCountdowns = new List<Agent>();
		firstCharacter = "";
		doingFinalCheckBeforeSceneChange = false;
		waitingForEveryoneToDie = false;
		allDead = false;

		setNewChar1 = "";
		setNewChar2 = "";
		setNewChar3 = "";
		setNewChar4 = "";

		// The ping time limit goes back to 30, not to zero.
		timeLimitForPing = 30;

		didSetRelPlayer2 = false;
		didSetRelPlayer3 = false;
		didSetRelPlayer4 = false;

		// Set the netAgent to this agent.
		oma.netAgent = agent;

		// Wall-destruction state is reset here. The two position collections are cleared in place
		// with Clear rather than replaced.
		destroyingWallsEndOfFrame = false;
		timeDestroyingWallsEndOfFrame = 0;
		destroyingWallsBurntDown = false;
		destroyingWallsMakeNoise = false;
		destroyingWallsAgentBody = null;
		destroyingWallsPos.Clear();
		destroyingWallsObjectPos.Clear();
		operatingFailSafe = null;
	}

	/// <summary>
	/// Returns the agent's net ID only when, in multiplayer, this side is not the server and the
	/// agent is the local player; otherwise it returns Invalid. The host, for example, always gets
	/// Invalid.
	/// </summary>
	public NetworkInstanceId IsFromClient ()
	{
		bool b = false;
		if(gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer){ b = true; }
		if(b){ return agent.objectNetID; }
		return NetworkInstanceId.Invalid;
	}

	/// <summary>
	/// Sends only on transitions, with previousWalking tracking the last value sent. If walking
	/// goes from false to true, true is sent once, and further calls send nothing until walking
	/// turns false again.
	/// </summary>
	void ProvideWalkingToServer ()
	{
		if(!gc.serverPlayer && agent.localPlayer)
		{
			if(agent.walking && !agent.previousWalking)
			{
				CallCmdProvideWalkingToServer(true);
				agent.previousWalking = true;
			}
			else if(!agent.walking && agent.previousWalking)
			{
				CallCmdProvideWalkingToServer(false);
				agent.previousWalking = false;
			}
		}
	}

	[Command] //Client to Server
	void CmdProvideWalkingToServer (bool isWalking)
	{
		// Runs on the server and writes the walking state only when it differs from the current
		// value.
		if(isWalking != agent.walking){ agent.walking = isWalking; }
	}
	
	/// <summary>
	/// While loading is incomplete, a client's local player takes the first branch and skips normal
	/// syncing. On every tenth call, it forces the agent to face south at rotation 270 and sends
	/// that. Calls 1 to 9 only count up; call 10 sends and resets the count to 0.
	/// </summary>
	void ProvideRotationToServer ()
	{
		if(!gc.loadComplete && !gc.serverPlayer && agent.localPlayer)
		{
			provideRotationCount ++;
			if(provideRotationCount == 10)
			{
				provideRotationCount = 0;

				agent.rb.rotation = 270;
				agent.previousPlayerDir = "S";
				agent.playerDir = "S";
				CallCmdProvideRotationToServer(agent.movement.FindByteFromPlayerDir(agent.playerDir));
			}
			return;
		}

		// previousPlayerDir is updated only in the branches that act. On the server, an agent
		// belonging to a remote client therefore keeps its mismatch and is left for that client's
		// command to resolve.
		if(agent.previousPlayerDir != agent.playerDir)
		{
			if(!gc.serverPlayer && agent.localPlayer)
			{
				agent.previousPlayerDir = agent.playerDir;
				CallCmdProvideRotationToServer(agent.movement.FindByteFromPlayerDir(agent.playerDir));
			}
			else if(gc.serverPlayer)
			{
				// Because && binds tighter than ||, this reads as local player, or a non-player
				// agent whose brain colliders are enabled. For these, the server writes syncAngle
				// directly instead of sending a command.
				if(agent.localPlayer || agent.isPlayer == 0 && agent.brainUpdate.collidersEnabled)
				{
					agent.syncAngle = agent.movement.FindByteFromPlayerDir(agent.playerDir);
					agent.previousPlayerDir = agent.playerDir;
				}
			}
		}

		// Only a client's local player sends its influence angle, and only when it has changed
		// since the last send.
		if(agent.previousInfluenceAngle != agent.influenceAngle && !gc.serverPlayer && agent.localPlayer)
		{
			agent.previousInfluenceAngle = agent.influenceAngle;
			CallCmdProvideInfluenceAngleToServer(agent.influenceAngle);
		}
	}

	[Command] //Client to Server
	void CmdProvideRotationToServer (int myRotation)
	{
		// Stores the received direction value directly as the server's syncAngle.
		agent.syncAngle = myRotation;
	}

	[Command] //Client to Server
	void CmdProvideInfluenceAngleToServer (int myInfluence)
	{
		agent.influenceAngle = myInfluence;
	}
	
	/// <summary>
	/// Same as the full overload, with specialLunge set to false.
	/// </summary>
	public void MultAttackMelee (PlayfieldObject aimObject, bool specialAbility)
	{
		MultAttackMelee(aimObject, specialAbility, false);
	}
	
	/// <summary>
	/// Does nothing outside multiplayer mode. When a target is given and is an agent with an
	/// assigned ObjectReal, the attack targets that object instead of the agent. With no target, an
	/// aim position is sent instead.
	/// </summary>
	public void MultAttackMelee (PlayfieldObject aimObject, bool specialAbility, bool specialLunge)
	{
		if(gc.multiplayerMode)
		{
			Agent aimAgent;
			ObjectReal aimObjectReal;
			if(aimObject != null)
			{
				//See if this is an agent and not a specific body part, in this case, the melee does friendly fire damage now
				aimAgent = aimObject.GetComponent<Agent>();
				if(aimAgent != null)
				{
					aimObjectReal = aimAgent.assignedObjectReal;
					if(aimObjectReal != null)
					{
						aimObject = aimObjectReal;
					}
				}

				// The server broadcasts, a local client asks the server, and any other agent on a
				// client is relayed through the player agent's objectMult with its own net ID.
				if(gc.serverPlayer){ CallRpcAttackMeleeObject(aimObject.objectNetID, specialAbility, specialLunge); }
				else if(agent.localPlayer){ CallCmdAttackMeleeObject(aimObject.objectNetID, specialAbility, specialLunge); }
				else{ gc.playerAgent.objectMult.CallCmdNPCAttackMeleeObject(agent.objectNetID, aimObject.objectNetID, specialLunge); }
			}
			else
			{
				// Derives an aim point 10 units ahead along the melee container's local x axis. If
				// its local position is (1,0,0), it is moved to (11,0,0), its world position is
				// read and the original position is restored, so the transform ends up unchanged.
				Vector2 aimPosition = Vector2.zero;
				Vector3 saveLocal = agent.melee.meleeContainer2Tr.localPosition;
				agent.melee.meleeContainer2Tr.localPosition = new Vector3(saveLocal.x + 10, saveLocal.y, saveLocal.z);
				aimPosition = agent.melee.meleeContainer2Tr.position;
				agent.melee.meleeContainer2Tr.localPosition = saveLocal;
				
				if(gc.serverPlayer){ CallRpcAttackMeleePos(aimPosition, specialAbility, specialLunge); }
				else if(agent.localPlayer){ CallCmdAttackMeleePos(aimPosition, specialAbility, specialLunge); }
				else{ gc.playerAgent.objectMult.CallCmdNPCAttackMeleePos(agent.objectNetID, aimPosition, specialLunge); }
			}
		}
	}
	
	/// <summary>
	/// Finds the target by net ID and does nothing if it is not found locally. If an attack
	/// animation is already playing, the attack is queued through didAttackAgain rather than
	/// started.
	/// </summary>
	public void AttackMeleeObject (NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
	{
		GameObject attackObject = ClientScene.FindLocalObject(attackObjectID);
		if(attackObject != null)
		{
			PlayfieldObject attackPFO = attackObject.GetComponent<PlayfieldObject>();
			// The target is assigned even when the attack is only queued.
			agent.melee.attackObject = attackPFO;
			
			if(agent.melee.attackAnimPlaying)
			{
				agent.melee.didAttackAgain = true;
				agent.melee.didAttackAgainSpecial = specialAbility;
			}
			else
			{
				// specialLunge is set only when a new attack starts, so a queued attack does not
				// carry it.
				agent.melee.specialLunge = specialLunge;
				agent.melee.Attack(specialAbility);
			}
		}
	}

	/// <summary>
	/// Applies the attack on the server first, then broadcasts it to clients.
	/// </summary>
	[Command] //Client to Server
	public void CmdAttackMeleeObject (NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
	{
		AttackMeleeObject(attackObjectID, specialAbility, specialLunge);
		CallRpcAttackMeleeObject(attackObjectID, specialAbility, specialLunge);
	}

	/// <summary>
	/// Sent through the player's objectMult on behalf of another agent, which is looked up by
	/// myAgentID. specialAbility is always false on this path, and dead agents are ignored.
	/// </summary>
	[Command] //Client to Server
	public void CmdNPCAttackMeleeObject (NetworkInstanceId myAgentID, NetworkInstanceId attackObjectID, bool specialLunge)
	{
		GameObject retrieveObject = ClientScene.FindLocalObject(myAgentID);
		if(retrieveObject != null)
		{
			Agent retrieveAgent = retrieveObject.GetComponent<Agent>();
			if(!retrieveAgent.dead)
			{
				retrieveAgent.objectMult.AttackMeleeObject(attackObjectID, false, specialLunge);
				retrieveAgent.objectMult.CallRpcAttackMeleeObject(attackObjectID, false, specialLunge);
			}
		}
	}

	[ClientRpc] //Server to Client
	public void RpcAttackMeleeObject (NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
	{
		// Skips the agent's own local player and the server, which have already applied the
		// attack. It also skips agents using clientMelee, agents that died on this client, and
		// agents that this client's player is mind-controlling.
		if(!isLocalPlayer && !gc.serverPlayer && !agent.combat.clientMelee && !agent.diedOnClient && (agent.mindControlAgent != gc.playerAgent))
		{
			AttackMeleeObject(attackObjectID, specialAbility, specialLunge);
		}
	}
	
	public void AttackMeleePos (Vector2 aimPosition, bool specialAbility, bool specialLunge)
	{
		// Clears the object target so the melee uses the position instead; otherwise this matches
		// AttackMeleeObject.
		agent.melee.attackObject = null;
		agent.melee.attackPosition = aimPosition;

		if(agent.melee.attackAnimPlaying)
		{
			agent.melee.didAttackAgain = true;
			agent.melee.didAttackAgainSpecial = specialAbility;
		}
		else
		{
			agent.melee.specialLunge = specialLunge;
			agent.melee.Attack(specialAbility);
		}
	}

	[Command] //Client to Server
	public void CmdAttackMeleePos (Vector2 aimPosition, bool specialAbility, bool specialLunge)
	{
		AttackMeleePos(aimPosition, specialAbility, specialLunge);
		CallRpcAttackMeleePos(aimPosition, specialAbility, specialLunge);
	}

	[Command] //Client to Server
	public void CmdNPCAttackMeleePos (NetworkInstanceId myAgentID, Vector2 aimPosition, bool specialLunge)
	{
		GameObject retrieveObject = ClientScene.FindLocalObject(myAgentID);
		if(retrieveObject != null)
		{
			Agent retrieveAgent = retrieveObject.GetComponent<Agent>();
			if(!retrieveAgent.dead)
			{
				retrieveAgent.objectMult.AttackMeleePos(aimPosition, false, specialLunge);
				retrieveAgent.objectMult.CallRpcAttackMeleePos(aimPosition, false, specialLunge);
			}
		}
	}

	[ClientRpc] //Server to Client
	public void RpcAttackMeleePos (Vector2 aimPosition, bool specialAbility, bool specialLunge)
	{
		//Mind Control may either equip last frame or this frame and since the status effect isn't synced, tell it to play
		bool mindControlledEquipLag = false;
		// This case is set when the agent is mind-controlled by this client's own player.
		if(agent.oma.mindControlled && agent.mindControlAgent == gc.playerAgent){ mindControlledEquipLag = true; }

		if(!isLocalPlayer && !gc.serverPlayer && !agent.combat.clientMelee && !agent.diedOnClient && !mindControlledEquipLag)
		{
			AttackMeleePos(aimPosition, specialAbility, specialLunge);
		}
	}
	
	/// <summary>
	/// Needs both multiplayer mode and a completed load. The bullet gets a random ID from 0 to
	/// 9999, which travels with every path so that receivers can match the shot.
	/// </summary>
	public void MultAttackProjectile (PlayfieldObject aimObject, Bullet bullet, bool specialAbility, bool silenced, bool rubber, int NPCAngle)
	{
		if(gc.multiplayerMode && gc.loadComplete)
		{
			//Make a random bullet ID for predictive prediction
			bullet.bulletNetID = UnityEngine.Random.Range(0, 10000);
			
			Agent aimAgent;
			ObjectReal aimObjectReal;
			// Rocket, MindControl, Water2 and FireExtinguisher bullets always take the position
			// path, even when a target is given.
			if(aimObject != null && bullet.bulletType != bulletStatus.Rocket && bullet.bulletType != bulletStatus.MindControl 
				&& bullet.bulletType != bulletStatus.Water2 && bullet.bulletType != bulletStatus.FireExtinguisher)
			{
				//See if this is an agent and not a specific body part, in this case, the melee does friendly fire damage now
				aimAgent = aimObject.GetComponent<Agent>();
				if(aimAgent != null)
				{
					aimObjectReal = aimAgent.assignedObjectReal;
					if(aimObjectReal != null)
					{
						aimObject = aimObjectReal;
					}
				}

				// Only the server Rpc carries NPCAngle; the client Cmds later pass 0 in its place.
				if(gc.serverPlayer){ CallRpcAttackProjectileObject(aimObject.objectNetID, specialAbility, silenced, rubber, bullet.bulletNetID, bullet.statusEffect, NPCAngle); }
				else if(agent.localPlayer){ CallCmdAttackProjectileObject(aimObject.objectNetID, specialAbility, silenced, rubber, bullet.bulletNetID, bullet.statusEffect); }
				else{ gc.playerAgent.objectMult.CallCmdAttackProjectileObjectNPC(agent.objectNetID, aimObject.objectNetID, specialAbility, silenced, rubber, bullet.bulletNetID, bullet.statusEffect); }
			}
			else
			{
				//Otherwise we want to send down where they're aiming at
				Vector2 aimPosition = Vector2.zero;
				// Derives an aim point 10 units ahead along the bullet's direction helper on its
				// local y axis, then restores the helper's local position.
				Vector3 saveLocal = bullet.dirHelper.localPosition;
				bullet.dirHelper.localPosition = new Vector3(saveLocal.x, saveLocal.y + 10, saveLocal.z);
				aimPosition = bullet.dirHelper.position;
				bullet.dirHelper.localPosition = saveLocal;
				
				if(gc.serverPlayer){ CallRpcAttackProjectilePos(aimPosition, specialAbility, silenced, rubber, bullet.bulletNetID, bullet.statusEffect); }
				else if(agent.localPlayer){ CallCmdAttackProjectilePos(aimPosition, specialAbility, silenced, rubber, bullet.bulletNetID, bullet.statusEffect); }
				else{ gc.playerAgent.objectMult.CallCmdNPCAttackProjectilePos(agent.objectNetID, aimPosition, specialAbility, silenced, rubber, bullet.bulletNetID, bullet.statusEffect); }
			}
		}
	}
	
	/// <summary>
	/// Always handles exactly three bullets, so bulletList must hold at least three, and only the
	/// first three are sent. Every ID is assigned before any aim position is read.
	/// </summary>
	public void MultAttackProjectileMore (PlayfieldObject aimObject, List<Bullet> bulletList, bool specialAbility, bool silenced, bool rubber)
	{
		if(gc.multiplayerMode && gc.loadComplete)
		{
			int loops = 3;
			int [] bulletIDs = null; bulletIDs = new int[loops];
			Vector2 [] aimPositions = null; aimPositions = new Vector2[loops];
			for(int i = 0; i < loops; i ++)
			{
				//Make a random bullet ID for predictive prediction
				bulletList[i].bulletNetID = UnityEngine.Random.Range(0, 10000);
				bulletIDs[i] = bulletList[i].bulletNetID;
			}
			
			//Have to do this separately since they might be destroyed
			for(int i = 0; i < loops; i ++)
			{
				//Otherwise we want to send down where they're aiming at
				Vector3 saveLocal = bulletList[i].dirHelper.localPosition;
				bulletList[i].dirHelper.localPosition = new Vector3(saveLocal.x, saveLocal.y + 10, saveLocal.z);
				aimPositions[i] = bulletList[i].dirHelper.position;
				bulletList[i].dirHelper.localPosition = saveLocal;
			}
				
			if(gc.serverPlayer){ CallRpcAttackProjectilePosMore(aimPositions, specialAbility, silenced, rubber, bulletIDs); }
			else if(agent.localPlayer){ CallCmdAttackProjectilePosMore(aimPositions, specialAbility, silenced, rubber, bulletIDs); }
			else{ gc.playerAgent.objectMult.CallCmdNPCAttackProjectilePosMore(agent.objectNetID, aimPositions, specialAbility, silenced, rubber, bulletIDs); }
		}
	}
	
	/// <summary>
	/// Sets clientNPCAngle only for the duration of this Shoot call, then resets it to 0.
	/// holdAttackAimPoint is taken from the target's position after shooting.
	/// </summary>
	public void AttackProjectileObject (NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect, int NPCAngle)
	{
		GameObject attackObject = ClientScene.FindLocalObject(attackObjectID);
		if(attackObject != null)
		{
			PlayfieldObject attackPFO = attackObject.GetComponent<PlayfieldObject>();
			agent.melee.attackObject = attackPFO;
			agent.gun.clientNPCAngle = NPCAngle;
			agent.gun.Shoot(specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
			
			agent.gun.holdAttackAimPoint = attackPFO.tr.position;
			agent.gun.clientNPCAngle = 0;
		}
	}

	[Command] //Client to Server
	public void CmdAttackProjectileObject (NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		Debug.Log("CmdAttackProjectileObject " + bulletNetID);
		// Applies the shot on the server with NPCAngle 0, then broadcasts the same values.
		AttackProjectileObject(attackObjectID, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect, 0);
		CallRpcAttackProjectileObject(attackObjectID, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect, 0);
	}

	[Command] //Client to Server
	public void CmdAttackProjectileObjectNPC (NetworkInstanceId myAgentID, NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		// Looks up the acting agent by myAgentID and passes specialAbility through as sent, unlike
		// the melee NPC commands, which force it to false.
		GameObject retrieveObject = ClientScene.FindLocalObject(myAgentID);
		if(retrieveObject != null)
		{
			Agent retrieveAgent = retrieveObject.GetComponent<Agent>();
			Debug.Log("CmdAttackProjectileObject " + bulletNetID);
			retrieveAgent.objectMult.AttackProjectileObject(attackObjectID, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect, 0);
			retrieveAgent.objectMult.CallRpcAttackProjectileObject(attackObjectID, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect, 0);
		}
	}

	[ClientRpc] //Server to Client
	public void RpcAttackProjectileObject (NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect, int NPCAngle)
	{
		// Filters out the local player, the server and the mind-controlling player's own agent.
		// Unlike the melee Rpcs, it does not check clientMelee or diedOnClient.
		if(!isLocalPlayer && !gc.serverPlayer && (agent.mindControlAgent != gc.playerAgent))
		{
			AttackProjectileObject(attackObjectID, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect, NPCAngle);
		}
	}
	
	/// <summary>
	/// Clears the object target and aims at the position. Without specialAbility, it always shoots.
	/// With it, only the zombie spit, mind control, water cannon and laser gun cases fire, and any
	/// other special ability only updates the aim point.
	/// </summary>
	public void AttackProjectilePos (Vector2 aimPosition, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		if(gc.debugMode){ print ("AimPosition: " + aimPosition); }
		
		agent.melee.attackObject = null;
		agent.melee.attackPosition = aimPosition;
		
		//Client side prediction checking so nothing is spawned twice here client side
		if(specialAbility)
		{
			//Some specific NPC attacks need to be synced
			if(agent.agentName == "Zombie" || agent.statusEffects.hasSpecialAbility("ZombieSpit"))
			{
				agent.gun.spawnBullet(bulletStatus.ZombieSpit, null, bulletNetID, true);
				gc.audioHandler.Stop(agent, "ZombieSpitCharge");
				gc.audioHandler.Play(agent, "ZombieSpitFire");
			}
			else if(agent.statusEffects.hasSpecialAbility("MindControl"))
			{
				agent.gun.spawnBullet(bulletStatus.MindControl, null, bulletNetID, true);
				gc.audioHandler.Play(agent, "MindControlFire");
			}
			else if(agent.statusEffects.hasSpecialAbility("WaterCannon") || agent.statusEffects.hasSpecialAbility("LaserGun"))
			{
				agent.gun.Shoot(specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
			}
		}
		else
		{
			agent.gun.Shoot(specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
		}
		
		// Set in every case, after any shot.
		agent.gun.holdAttackAimPoint = aimPosition;
	}

	[Command] //Client to Server
	public void CmdAttackProjectilePos (Vector2 aimPosition, bool specialAbility, bool silenced, bool rubber, int bulletNetID, string bulletStatusEffect)
	{
		// Applies the shot on the server, then broadcasts it with the same bullet ID so that
		// clients can match it.
		Debug.Log("CmdAttackProjectilePos " + bulletNetID);
		AttackProjectilePos(aimPosition, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
		CallRpcAttackProjectilePos(aimPosition, specialAbility, silenced, rubber, bulletNetID, bulletStatusEffect);
	}
}
