/*
 * Spawns and configures game agents, and rebuilds an existing agent's type in place. SpawnAgent
 * gets an agent object from the pool, from a player's existing object, or by instantiating a
 * prefab. It resets the agent's per-spawn fields, links it to streaming-world save data, starts
 * its brain and network-spawns it on the server. It then hands off to ActionsAfterAgentSpawn for
 * extra setup that depends on the spawn type. Relationship setup runs once immediately and again a
 * frame later through SetRelsLate, or SetRelsLate2 after TransformAgent, with
 * agent.settingRelsLate held true while that pass is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class SpawnerMain : MonoBehaviour
{
	/// <summary>
	/// Returns the configured Agent, or null when a non-server client only forwards the request to
	/// the server.
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, int fromPreviousLevel, ObjectReal assignedObjectReal, bool multPlayer, string spawnType, Agent cameFromAgent, int playerColor, Fire assignedFire, bool superSpecial, WorldDataAgent worldDataAgents, int worldDataElementPosition, int streamingChunkObjectID)
	{
		// A client outside HomeBase that is not building the agent pool sends a spawn command and
		// stops here. cameFromAgent is read without a null check on this path, so it must be set.
		if (!gc.serverPlayer && gc.levelType != "HomeBase" && !gc.loadLevel.spawningAgentPool)
		{
			gc.playerAgent.objectMult.CallCmdSpawnAgent(agentPos, cameFromAgent.objectNetID, agentType, spawnType);
			return null;
		}
		// The z coordinate is flattened to 0 for every spawned agent.
		Vector3 vector = new Vector3(agentPos.x, agentPos.y, 0f);
		// flag marks object agents. Streaming-world data, hiding the interaction helper, sprite
		// colour and stats setup below all skip them.
		bool flag = false;
		GameObject gameObject = agentPrefab;
		if (agentType == "ObjectAgent")
		{
			gameObject = objectAgentPrefab;
			flag = true;
		}
		// A nonzero playerColor selects the player prefab and overrides the object-agent prefab
		// choice, but flag stays set.
		if (playerColor != 0)
		{
			gameObject = agentPlayerPrefab;
		}
		GameObject gameObject2 = null;
		// There are three sources for the object. The pool is used when pooling is on and this is
		// not a player. Otherwise the existing player object in agentListSolid[playerColor - 1] is
		// reused, so colour 1 uses slot 0, and it is reactivated and recycled. Failing both, a new
		// prefab instance is rotated 270 degrees about z.
		if (gc.agentPools && playerColor == 0)
		{
			gameObject2 = gc.poolsScene.SpawnAgent(agentType, vector);
		}
		else if (playerColor != 0 && gc.networkManagerB.agentListSolid[playerColor - 1] != null)
		{
			gameObject2 = gc.networkManagerB.agentListSolid[playerColor - 1].gameObject;
			Agent component = gameObject2.GetComponent<Agent>();
			component.transform.position = vector;
			gameObject2.SetActive(true);
			component.RecycleAwake();
			component.RecycleStart();
		}
		else
		{
			gameObject2 = UnityEngine.Object.Instantiate(gameObject, vector, Quaternion.Euler(0f, 0f, 270f));
		}
		Agent component2 = gameObject2.GetComponent<Agent>();
		// For example, agentType "Cop" with UID 12 is named "Cop (12)".
		gameObject2.name = agentType + " (" + component2.UID + ")";
		component2.agentName = agentType;
		component2.canHaveSuperSpecialAbility = superSpecial;
		// Custom agents copy their source's character data, preferring its own and falling back to
		// its in-mech data. If both are null, the field is left unchanged.
		if (agentType == "Custom" && cameFromAgent != null)
		{
			if (cameFromAgent.customCharacterData != null)
			{
				component2.customCharacterData = cameFromAgent.customCharacterData;
			}
			else if (cameFromAgent.statusEffects.agentInMechCustomCharacterData != null)
			{
				component2.customCharacterData = cameFromAgent.statusEffects.agentInMechCustomCharacterData;
			}
		}
		component2.objectName = agentType;
		if (playerColor != 0)
		{
			component2.playerColor = playerColor;
		}
		// These fields are reset on every spawn, which matters when the object comes from the pool
		// or a player slot rather than a fresh Instantiate.
		component2.mult_NotPlayer = false;
		component2.startingChunk = 0;
		component2.startingPosition = component2.tr.position;
		component2.startingChunkReal = null;
		component2.hasStartingChunkReal = false;
		component2.npcFromPreviousLevel = fromPreviousLevel;
		component2.SetTraversable("Normal");
		if (spawnType == "WarZoneHero" || spawnType == "WarZoneOpponent")
		{
			component2.warZoneAgent = true;
		}
		component2.curQuest = null;
		component2.questGiverQuest = null;
		component2.questEnderQuest = null;
		component2.killForQuest = null;
		component2.rescueForQuest = null;
		component2.hasQuestGiverQuest = false;
		component2.hasQuestEnderQuest = false;
		// Object agents never load streaming-world data. When save data is passed in, it is loaded
		// directly at the given element position.
		if (gc.streamingWorld && !flag)
		{
			if (worldDataAgents != null)
			{
				component2.LoadWorldData(worldDataAgents, worldDataElementPosition);
				// Tiles are 0.64 units wide and offset by 0.32, so each position rounds to the
				// nearest tile: x = 1.0 gives (1.32 / 0.64) = 2.06, which truncates to tile 2.
				int x = (int)((agentPos.x + 0.32f) / 0.64f);
				int num = (int)((agentPos.y + 0.32f) / 0.64f);
				gc.tileInfo.GetTileArray(x, num);
				TileData tileData = gc.tileInfo.GetTileData32(agentPos);
				Vector2 originalSpawnerPos2 = new Vector2((float)tileData.posX, (float)tileData.posY);
				component2.originalSpawnerPos = originalSpawnerPos2;
			}
			else
			{
				// -99 means no saved element was found, so no world data is loaded below.
				int startingDataElementPosition = -99;
				WorldDataAgent worldDataAgent = null;
				int x2 = (int)((agentPos.x + 0.32f) / 0.64f);
				int num2 = (int)((agentPos.y + 0.32f) / 0.64f);
				gc.tileInfo.GetTileArray(x2, num2);
				// GetTileArray is called first because curStreamingTileArray is read from tileInfo
				// right after it.
				StreamingTileArray curStreamingTileArray = gc.tileInfo.curStreamingTileArray;
				TileData tileData2 = gc.tileInfo.GetTileData32(agentPos);
				Vector2 originalSpawnerPos3 = new Vector2((float)tileData2.posX, (float)tileData2.posY);
				component2.originalSpawnerPos = originalSpawnerPos3;
				bool flag2 = false;
				Chunk chunk = null;
				// This searches the loaded chunks for the spawn tile's chunk. The first match sets
				// the wander chunk and the streaming object ID, using the supplied ID when it is
				// nonzero or a new scattered ID otherwise. With no match, chunk stays null and
				// flag2 stays false.
				for (int i = 0; i < gc.streamingWorldController.chunksLoaded.Count; i++)
				{
					Chunk chunk2 = gc.streamingWorldController.chunksLoaded[i];
					if (chunk2.chunkID == tileData2.chunkID)
					{
						flag2 = true;
						chunk = chunk2;
						component2.startingChunkWander = chunk2.chunkID;
						component2.startingChunkWanderReal = chunk2;
						if (streamingChunkObjectID != 0)
						{
							component2.streamingChunkObjectID = streamingChunkObjectID;
						}
						else
						{
							component2.streamingChunkObjectID = gc.streamingWorldController.GetStreamingChunkObjectIDScattered();
						}
						break;
					}
				}
				if (curStreamingTileArray != null)
				{
					worldDataAgent = gc.saveLoadStreaming.GetChunkWorldDataAgent((int)curStreamingTileArray.worldChunkPos.x, (int)curStreamingTileArray.worldChunkPos.y);
					// The element lookup uses coordinates relative to the chunk's position, so it
					// needs both saved data and a matched chunk; chunk is null otherwise.
					if (worldDataAgent != null & flag2)
					{
						startingDataElementPosition = gc.saveLoadStreaming.GetObjectElementInWorldDataAgent(worldDataAgent, agentPos.x - chunk.transform.position.x, agentPos.y - chunk.transform.position.y);
					}
				}
				if (startingDataElementPosition != -99)
				{
					component2.LoadWorldData(worldDataAgent, startingDataElementPosition);
				}
				// The shared tile-array pointer is cleared so later readers of tileInfo don't pick
				// up this lookup's array.
				gc.tileInfo.curStreamingTileArray = null;
			}
		}
		Relationships component3 = component2.GetComponent<Relationships>();
		// startingChunk was zeroed above, so interests are set up only when something in between,
		// such as LoadWorldData, assigned a chunk.
		if (agentType != "ObjectAgent" && component2.startingChunk != 0)
		{
			component3.SetupInterests();
		}
		if (!multPlayer && !flag)
		{
			component2.transform.Find("InteractionHelper").gameObject.SetActive(value: false);
		}
		// Relationship lists are built here and rebuilt a frame later by SetRelsLate, once other
		// agents exist.
		component2.StartCoroutine(component2.JustSpawned());
		component3.SetupRelationshipList();
		component3.SetupRelationshipList2();
		if (!flag)
		{
			component2.objectSprite.agentColorDirty = true;
		}
		// Agents carried over with a nonzero fromPreviousLevel, multiplayer copies and object
		// agents skip stats setup.
		if (fromPreviousLevel == 0 && !multPlayer && !flag)
		{
			component2.SetupAgentStats("");
		}
		if (flag && assignedFire == null && assignedObjectReal != null)
		{
			component2.assignedObjectReal = assignedObjectReal;
			component2.ownerID = assignedObjectReal.owner;
		}
		if (agentType == "Hologram")
		{
			// Holograms get a 30 timer and no hitboxes.
			component2.hologramTime = 30f;
			component2.EnableHitboxes(isEnabled: false);
		}
		if (agentType != "ObjectAgent")
		{
			StartCoroutine(SetRelsLate(component2, component3));
		}
		if (!multPlayer)
		{
			// Gravestone sources and the PoliceBox, InstallMalware and MayorTrigger spawn types
			// start their brain with a 0 offset. Before loading completes, the level's full offset
			// is used anyway. For example, an offset of 0.5 with a PoliceBox spawn after loading
			// gives 0.
			float num3 = gc.loadLevel.totalAISpeedOffset;
			if (agentSource != null && agentSource.objectName == "Gravestone")
			{
				num3 = 0f;
			}
			if (spawnType == "PoliceBox" || spawnType == "InstallMalware" || spawnType == "MayorTrigger")
			{
				num3 = 0f;
			}
			if (!component2.brainUpdate.startedBrain)
			{
				if (gc.loadComplete)
				{
					StartCoroutine(component2.GetComponent<BrainUpdate>().StartBrain(num3));
				}
				else
				{
					StartCoroutine(component2.GetComponent<BrainUpdate>().StartBrain(gc.loadLevel.totalAISpeedOffset));
				}
			}
		}
		// An agent left by depossession keeps swimming if its source was swimming by default.
		if (spawnType == "DepossessedAgent" && cameFromAgent != null && cameFromAgent.oma.defaultSwimming)
		{
			component2.oma.defaultSwimming = true;
			component2.SetDefaultGoal("Swim");
		}
		component2.SetBrainActive(isActive: true);
		gc.tileInfo.DirtyWalls(1.5f);
		// Relationships to players 2 to 4 default to 4 unless already set. On the server outside
		// HomeBase the object is then network-spawned. Pooled non-players use the pool's asset ID,
		// and pooled object agents are not network-spawned here.
		if (gc.multiplayerMode && !multPlayer)
		{
			if (!component2.objectMult.didSetRelPlayer2)
			{
				component2.objectMult.SetRelPlayer(2, 4);
			}
			if (!component2.objectMult.didSetRelPlayer3)
			{
				component2.objectMult.SetRelPlayer(3, 4);
			}
			if (!component2.objectMult.didSetRelPlayer4)
			{
				component2.objectMult.SetRelPlayer(4, 4);
			}
			if (gc.serverPlayer && gc.levelType != "HomeBase")
			{
				if (gc.agentPools)
				{
					if (playerColor != 0)
					{
						NetworkServer.Spawn(gameObject2);
					}
					else if (!component2.objectAgent)
					{
						NetworkServer.Spawn(gameObject2, gc.poolsScene.agentAssetId);
					}
				}
				else
				{
					NetworkServer.Spawn(gameObject2);
				}
			}
		}
		// A null or empty spawnType skips the type-specific setup.
		if (spawnType != "" && spawnType != null)
		{
			ActionsAfterAgentSpawn(component2, agentSource, cameFromAgent, spawnType);
		}
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			gc.playerAgent.objectMultAgent.RefreshAll();
		}
		// An agent flagged as recycling runs RecycleStart once more after all the setup above, and
		// the flag is cleared.
		if (component2.recyclingAgent)
		{
			component2.recyclingAgent = false;
			component2.RecycleStart();
		}
		// The agent is marked a prisoner from its tile unless that prison was opened. Any
		// exception here is only logged, and the agent is still returned.
		try
		{
			TileData tileData3 = gc.tileInfo.GetTileData(component2.tr.position);
			if (!tileData3.prisonOpened)
			{
				component2.prisoner = tileData3.prison;
			}
		}
		catch
		{
			Debug.LogError((object)("PrisonOpened Error: " + component2));
		}
		return component2;
	}

	/// <summary>
	/// Waits one frame, then network-spawns the instance with the pool's asset ID and logs its net
	/// ID.
	/// </summary>
	private IEnumerator Testt(GameObject agentInstance)
	{
		Agent myAgent = agentInstance.GetComponent<Agent>();
		yield return null;
		NetworkServer.Spawn(agentInstance, gc.poolsScene.agentAssetId);
		Debug.LogError((object)("2: " + agentInstance.GetComponent<NetworkIdentity>().netId + " - " + agentInstance + " - " + myAgent.objectNetID));
	}

	/// <summary>
	/// Runs a frame after spawning. On the server, a remote player's agent also waits until
	/// readyToEnterLevel. The relationship lists are then rebuilt, and original relationships are
	/// set in both directions between this agent and every other agent in gc.agentList.
	/// </summary>
	public IEnumerator SetRelsLate(Agent agent, Relationships rel)
	{
		agent.settingRelsLate = true;
		yield return null;
		if (gc.serverPlayer)
		{
			if (agent.playerColor != 0 && !agent.localPlayer)
			{
				while (!agent.readyToEnterLevel)
				{
					yield return null;
				}
			}
		}
		rel.SetupRelationshipList();
		rel.SetupRelationshipList2();
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent2 = gc.agentList[i];
			if (agent != agent2)
			{
				rel.SetupRelationshipOriginal(agent2);
				agent2.relationships.SetupRelationshipOriginal(agent);
			}
		}
		agent.settingRelsLate = false;
	}

	/// <summary>
	/// Unlike SetRelsLate, this has no unconditional one-frame wait. Relationships are rebuilt only
	/// for "Transforming" or an empty type, while "Possessing" and any other type only dirty the
	/// walls.
	/// </summary>
	private IEnumerator SetRelsLate2(string transformationType, Agent myAgent)
	{
		myAgent.settingRelsLate = true;
		if (myAgent.playerColor != 0 && !myAgent.localPlayer)
		{
			yield return null;
			while (!myAgent.readyToEnterLevel)
			{
				yield return null;
			}
		}
		if (transformationType == "Transforming" || transformationType == "")
		{
			Relationships component = myAgent.GetComponent<Relationships>();
			component.SetupRelationshipList();
			component.SetupRelationshipList2();
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				if (myAgent != agent)
				{
					component.SetupRelationshipOriginal(agent);
					agent.relationships.SetupRelationshipOriginal(myAgent);
				}
			}
			StartCoroutine(myAgent.SpawnDangerMajorMinorLateMoreChecks());
		}
		gc.tileInfo.DirtyWalls();
		myAgent.settingRelsLate = false;
	}

	/// <summary>
	/// Uses an empty transformationType, so traits are cleared and relationships fully rebuilt.
	/// </summary>
	public void TransformAgent(Agent myAgent, string agentType)
	{
		TransformAgent(myAgent, agentType, "");
	}

	public void TransformAgent(Agent myAgent, string agentType, string transformationType)
	{
		try
		{
			// Traits are removed from last to first so each removal doesn't shift the entries
			// still to be visited. Possessing and Transforming keep their traits.
			if (transformationType != "Possessing" && transformationType != "Transforming")
			{
				for (int num = myAgent.statusEffects.TraitList.Count; num > 0; num--)
				{
					myAgent.statusEffects.RemoveTrait(myAgent.statusEffects.TraitList[num - 1].traitName);
				}
			}
		}
		catch
		{
			Debug.LogError((object)("TransformAgent Error in RemoveTrait: " + myAgent + " - " + agentType + " - " + transformationType));
		}
		myAgent.StartCoroutine(myAgent.JustSpawned());
		myAgent.agentName = agentType;
		// Local players that are not possessing take custom data from the session slot matching
		// isPlayer 1 to 4. If that slot is null, no branch matches and customCharacterData becomes
		// null; for example, isPlayer 2 with customData2 null gives null.
		if (myAgent.isPlayer != 0 && myAgent.localPlayer && transformationType != "Possessing")
		{
			try
			{
				SaveCharacterData saveCharacterData = null;
				if (gc.sessionDataBig.customData1 != null && myAgent.isPlayer == 1)
				{
					saveCharacterData = gc.sessionDataBig.customData1;
				}
				else if (gc.sessionDataBig.customData2 != null && myAgent.isPlayer == 2)
				{
					saveCharacterData = gc.sessionDataBig.customData2;
				}
				else if (gc.sessionDataBig.customData3 != null && myAgent.isPlayer == 3)
				{
					saveCharacterData = gc.sessionDataBig.customData3;
				}
				else if (gc.sessionDataBig.customData4 != null && myAgent.isPlayer == 4)
				{
					saveCharacterData = gc.sessionDataBig.customData4;
				}
				myAgent.customCharacterData = saveCharacterData;
			}
			catch
			{
				Debug.LogError((object)("TransformAgent SessionData Error: " + myAgent + " - " + agentType + " - " + transformationType));
			}
		}
		myAgent.SetupAgentStats(transformationType);
		myAgent.agentHitboxScript.prevDir = "";
		myAgent.agentHitboxScript.SetupFeatures();
		try
		{
			// The face portrait is refreshed after a tick only when both the health bar and the
			// GUI are active.
			if (myAgent.isPlayer > 0 && myAgent.localPlayer && myAgent.healthBar.gameObject.activeSelf && gc.nonClickableGUI.gameObject.activeSelf)
			{
				myAgent.healthBar.StartCoroutine(myAgent.healthBar.SetupFaceAfterTick());
			}
		}
		catch
		{
			Debug.LogError((object)("TransformAgent HealthBar Error: " + myAgent + " - " + agentType + " - " + transformationType));
		}
		try
		{
			// A non-custom local player whose hair type is listed in the NotHairStyles table gets
			// white hair, set both as a colour and in its int form on oma.
			if (myAgent.localPlayer && myAgent.agentName != "Custom")
			{
				foreach (RandomElement element in gc.rnd.randomListTableStatic["NotHairStyles"].elementList)
				{
					if (element.rName == myAgent.agentHitboxScript.hairType)
					{
						myAgent.agentHitboxScript.hairColor = AgentHitbox.white;
						myAgent.agentHitboxScript.hairColorName = "White";
						myAgent.oma.hairColor = myAgent.oma.convertColorToInt("White");
						break;
					}
				}
			}
		}
		catch
		{
			Debug.LogError((object)("TransformAgent HairColor Error: " + myAgent + " - " + agentType + " - " + transformationType));
		}
		// Only the server rebuilds relationships after a transform.
		if (gc.serverPlayer)
		{
			StartCoroutine(SetRelsLate2(transformationType, myAgent));
		}
	}

	/// <summary>
	/// Runs the setup for the given spawnType through local functions that capture myAgent and
	/// cameFromAgent. Unlisted types do nothing.
	/// </summary>
	private void ActionsAfterAgentSpawn(Agent myAgent, PlayfieldObject agentSource, Agent cameFromAgent, string spawnType)
	{
		switch (spawnType)
		{
		case "ButlerBot":
			PrepareButlerBotAgent();
			break;
		case "CloneMachine":
			PrepareCloneAgent();
			break;
		case "DepossessedAgent":
			PrepareDepossessedAgent();
			break;
		case "FriendPhone":
			PrepareFriendPhoneAgent();
			break;
		case "Gravestone":
			PrepareGravestoneAgent(agentSource, cameFromAgent);
			break;
		case "BooUrn":
			PrepareBooUrnAgent(cameFromAgent);
			break;
		case "Hologram":
			PrepareHologramAgent();
			break;
		case "MonkeyBarrel":
			PrepareMonkeyBarrel();
			break;
		case "Necronomicon":
			PrepareNecronomiconAgent(cameFromAgent);
			break;
		case "PoliceBox":
			PreparePoliceBoxAgent();
			break;
		case "InstallMalware":
			PrepareInstallMalwareAgent();
			break;
		case "MayorTrigger":
			PrepareMayorTriggerAgent();
			break;
		case "WarZoneHero":
			PrepareWarZoneHero();
			break;
		case "SatelliteDish":
			PrepareSattellitDish();
			break;
		case "SecretShapeshifter":
			PrepareSecretShapeShifter();
			break;
		case "GuardSequence":
			PrepareGuardSequence();
			break;
		}
		// The owner comes from the spawn tile. The starting chunk comes from the level chunk with
		// the same ID, and if several match, the last one wins. If none matches, the values reset
		// in SpawnAgent stay. Unlike most cases here, it plays no spawn sound.
		void PrepareBooUrnAgent(Agent sourceAgent)
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			myAgent.oma.effectsOnSpawn = true;
			myAgent.SetDefaultGoal("WanderInOwnedProperty");
			TileData tileData = gc.tileInfo.GetTileData(myAgent.tr.position);
			myAgent.ownerID = tileData.owner;
			foreach (Chunk levelChunk in gc.loadLevel.levelChunks)
			{
				if (levelChunk.chunkID == tileData.chunkID)
				{
					myAgent.startingChunkReal = levelChunk;
					myAgent.startingChunk = levelChunk.chunkID;
					myAgent.hasStartingChunkReal = true;
				}
			}
			if (sourceAgent != null)
			{
				myAgent.movement.RotateToObject(sourceAgent);
			}
			myAgent.modLeashes = 1;
		}
		void PrepareButlerBotAgent()
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
		}
		// The clone is hired unofficially by its source and given a random weapon with pickup
		// sounds muted, then unmuted. In multiplayer its dialogue is repeated later by
		// SayDialogueAfterSpawn.
		void PrepareCloneAgent()
		{
			myAgent.clonedAgent = true;
			myAgent.agentInteractions.HireUnofficially(myAgent, cameFromAgent);
			myAgent.SayDialogue("CloneMachineAgent");
			if (gc.multiplayerMode)
			{
				StartCoroutine(SayDialogueAfterSpawn(myAgent, "CloneMachineAgent"));
			}
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
			myAgent.canGoBetweenLevels = true;
			myAgent.SetDefaultGoal("WanderFar");
			myAgent.inventory.DontPlayPickupSounds(yesNo: true);
			myAgent.inventory.AddRandWeapon();
			myAgent.inventory.DontPlayPickupSounds(yesNo: false);
		}
		void PrepareDepossessedAgent()
		{
			if (gc.multiplayerMode)
			{
				StartCoroutine(StateIndicatorAfterSpawn(myAgent, "DizzyStarsHigh"));
			}
		}
		// Same as the clone case, but with no default goal set. The agent hates, at level 5, every
		// agent whose opponent is the caller.
		void PrepareFriendPhoneAgent()
		{
			myAgent.clonedAgent = true;
			myAgent.agentInteractions.HireUnofficially(myAgent, cameFromAgent);
			myAgent.SayDialogue("CloneMachineAgent");
			if (gc.multiplayerMode)
			{
				StartCoroutine(SayDialogueAfterSpawn(myAgent, "CloneMachineAgent"));
			}
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
			myAgent.canGoBetweenLevels = true;
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				if (agent.opponent == cameFromAgent)
				{
					myAgent.relationships.SetRelHate(agent, 5);
				}
			}
			myAgent.inventory.DontPlayPickupSounds(yesNo: true);
			myAgent.inventory.AddRandWeapon();
			myAgent.inventory.DontPlayPickupSounds(yesNo: false);
		}
		// agentSource must be an ObjectReal because of the cast below. The agent copies its owner,
		// chunk and sector from that object. It becomes Aligned with every agent that shares its
		// starting chunk.
		void PrepareGravestoneAgent(PlayfieldObject playfieldObject, Agent sourceAgent)
		{
			// The caller is hated unless it has the NoOwnCheckOnBreak trait.
			if (cameFromAgent != null && !cameFromAgent.statusEffects.hasTrait("NoOwnCheckOnBreak"))
			{
				myAgent.relationships.SetRelHate(cameFromAgent, 5);
			}
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
			myAgent.SetDefaultGoal("Wander");
			ObjectReal objectReal = (ObjectReal)playfieldObject;
			myAgent.ownerID = objectReal.owner;
			myAgent.startingChunk = objectReal.startingChunk;
			myAgent.startingChunkReal = objectReal.startingChunkReal;
			myAgent.hasStartingChunkReal = true;
			myAgent.startingSector = objectReal.startingSector;
			if (sourceAgent != null)
			{
				myAgent.movement.RotateToObject(sourceAgent);
			}
			myAgent.modLeashes = 1;
			foreach (Agent agent in gc.agentList)
			{
				if (agent.startingChunk == myAgent.startingChunk)
				{
					agent.relationships.SetRelInitial(myAgent, "Aligned");
					myAgent.relationships.SetRelInitial(agent, "Aligned");
				}
			}
		}
		// Marks the agent as part of a guard sequence and arms it with a random weapon, without
		// setting effectsOnSpawn.
		void PrepareGuardSequence()
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.guardSequence = true;
			myAgent.inventory.DontPlayPickupSounds(yesNo: true);
			myAgent.inventory.AddRandWeapon();
			myAgent.inventory.DontPlayPickupSounds(yesNo: false);
		}
		void PrepareHologramAgent()
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
		}
		// Makes the agent diminutive and enraged, and flags its brain to act on the next update.
		void PrepareMonkeyBarrel()
		{
			myAgent.barrelMonkey = true;
			myAgent.statusEffects.AddTrait("Diminutive");
			myAgent.statusEffects.AddStatusEffect("Enraged");
			myAgent.brainUpdate.activeNextUpdate = true;
		}
		// Hires the agent to the caller. sourceAgent is the same cameFromAgent, so the hate
		// targets are that agent's opponents.
		void PrepareNecronomiconAgent(Agent sourceAgent)
		{
			myAgent.agentInteractions.HireUnofficially(myAgent, cameFromAgent);
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			myAgent.oma.effectsOnSpawn = true;
			myAgent.canGoBetweenLevels = true;
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				if (agent.opponent == sourceAgent)
				{
					myAgent.relationships.SetRelHate(agent, 5);
				}
			}
		}
		void PreparePoliceBoxAgent()
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
		}
		void PrepareInstallMalwareAgent()
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
		}
		void PrepareMayorTriggerAgent()
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
		}
		void PrepareWarZoneHero()
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
		}
		void PrepareSattellitDish()
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
			myAgent.canGoBetweenLevels = true;
			myAgent.SetDefaultGoal("WanderFar");
		}
		// The agent flees and always runs, is marked guilty without alerting enforcers, and hates
		// every player at level 5.
		void PrepareSecretShapeShifter()
		{
			myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
			gc.audioHandler.Play(myAgent, "Spawn");
			myAgent.oma.effectsOnSpawn = true;
			myAgent.canGoBetweenLevels = true;
			myAgent.mustFlee = true;
			myAgent.SetDefaultGoal("WanderFar");
			myAgent.alwaysRun = true;
			myAgent.oma.mustBeGuilty = true;
			myAgent.noEnforcerAlert = true;
			myAgent.StartCoroutine(myAgent.JustSpawnedNoHitbox());
			InvItem invItem = new InvItem();
			invItem.invItemName = "Money";
			// Random.Range with ints excludes the upper bound, so the agent carries 80 to 100
			// money.
			invItem.invItemCount = UnityEngine.Random.Range(80, 101);
			invItem.ItemSetup(false);
			myAgent.inventory.DontPlayPickupSounds(yesNo: true);
			myAgent.inventory.AddItem(invItem);
			myAgent.inventory.DontPlayPickupSounds(yesNo: false);
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				myAgent.relationships.SetRelHate(gc.playerAgentList[i], 5);
			}
		}
	}

	/// <summary>
	/// Says the line again one frame after spawning and once more a second later.
	/// </summary>
	private IEnumerator SayDialogueAfterSpawn(Agent myAgent, string myDialogue)
	{
		yield return null;
		myAgent.SayDialogue(myDialogue);
		yield return new WaitForSeconds(1f);
		myAgent.SayDialogue(myDialogue);
	}

	/// <summary>
	/// After one frame and one second, shows dizzy stars only if the agent is still dizzy.
	/// </summary>
	private IEnumerator StateIndicatorAfterSpawn(Agent myAgent, string myStateIndicator)
	{
		yield return null;
		yield return new WaitForSeconds(1f);
		if (myAgent.dizzy)
		{
			SpawnStateIndicator(myAgent, "DizzyStarsHigh");
		}
	}
}
