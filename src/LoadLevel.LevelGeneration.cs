using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level generation: the chunk grid, the chunks placed in it, their spawners, and the
/// loadStuff → SetupMore2..5 sequence that ends in gc.loadComplete.
/// </summary>
public partial class LoadLevel
{
	// The chunk each level spawner belongs to, for the later spawning passes.
	private Dictionary<SpawnerBasic, Chunk> spawnerChunks = new Dictionary<SpawnerBasic, Chunk>();
	// The chunks the level draws from, in the order sessionData.usedChunks indexes them.
	private List<ChunkData> chunkPool = new List<ChunkData>();
	private int nextChunkID;
	// Set when the same level is played again, so it keeps its seed.
	private bool keepSeed;
	// The chunks of the run's final level, which no other level draws.
	private static readonly string[] finalLevelChunks = { "PodiumPark", "MayorHouse", "MayorOffice" };

	// START
	/// <summary>
	/// The host builds the level at once.
	/// </summary>
	public void loadStuff()
	{
		GetGC();
		Debug.Log("loadStuff");
		if (!startedLoadStuff2)
		{
			StartCoroutine(loadStuff2());
		}
	}

	/// <summary>
	/// A client first asks the host for the chunks the run has used, then builds the same level
	/// (TargetRetrieveUsedChunks starts loadStuff2).
	/// </summary>
	public IEnumerator loadStuffWait()
	{
		GetGC();
		Debug.Log("loadStuffWait");
		while (gc.playerAgent == null || gc.playerAgent.objectMult == null)
		{
			yield return null;
		}
		gc.playerAgent.objectMult.CallCmdRetrieveUsedChunks();
	}

	public IEnumerator loadStuff2()
	{
		GetGC();
		if (startedLoadStuff2)
		{
			yield break;
		}
		startedLoadStuff2 = true;
		quittingToMainMenu = false;
		Debug.Log("loadStuff2: level " + gc.sessionDataBig.curLevel + " - " + gc.levelType);
		gc.loadComplete = false;
		gc.loadCompleteEarly = false;
		gc.loadCompleteReally = false;
		// The tutorial's end (ExitPoint) reaches the home base after it, once: its door then plays the leader's intro.
		gc.justFinishedTutorial = gc.sessionDataBig.justFinishedTutorial;
		gc.sessionDataBig.justFinishedTutorial = false;
		if (agentPrefab == null)
		{
			agentPrefab = gc.spawnerMain.agentPrefab;
		}
		if (gc.sessionData.usedChunks == null)
		{
			gc.sessionData.usedChunks = new List<int>();
		}
		usedChunksBeforeLevelLoad.Clear();
		usedChunksBeforeLevelLoad.AddRange(gc.sessionData.usedChunks);
		SetSeed();
		// A campaign plays its levels in order.
		if (gc.customCampaign && customCampaign != null && customCampaign.levelList.Count > 0)
		{
			customLevel = customCampaign.levelList[Mathf.Clamp(gc.sessionDataBig.curLevel - 1, 0, customCampaign.levelList.Count - 1)];
		}
		SetLevelTheme();
		SetLevelFeatures();
		SetupTileArray();
		chunkPool = GetChunkPool();
		if (!gc.basicSpawns && gc.basicSpawn != null)
		{
			// GameController readies the basic spawners only in basic-spawn mode; chunk data
			// needs them whichever mode placed it.
			gc.readChunks.GetInfo();
			gc.basicSpawn.GetInfo();
			gc.basicWall.GetInfo();
			gc.basicFloor.GetInfo();
			gc.basicAgent.GetInfo();
			gc.basicObject.GetInfo();
			gc.basicItem.GetInfo();
			gc.basicLight.GetInfo();
			gc.basicPatrolPoint.GetInfo();
		}
		// The floor, wall and scenario lists the chunks and the tile setup draw from.
		if (!gc.rnd.loadedRandomnessEarly)
		{
			gc.rnd.LoadRandomnessEarly();
		}
		spawnerChunks.Clear();
		nextChunkID = 0;

		// PLACE THE CHUNKS: the seed alone decides the map and the chunks in it.
		Random.InitState(randomSeedNum + gc.sessionDataBig.curLevelEndless);
		if (gc.levelType == "HomeBase" || gc.levelType == "Tutorial")
		{
			PlaceStaticLevel(gc.levelType);
		}
		else if (gc.staticChunk != "" && gc.staticChunk != null)
		{
			// A chunk tried out from the level editor stands alone.
			PlaceStaticLevel(gc.staticChunk);
		}
		else if (gc.customLevel && customLevel != null && customLevel.chunkTiles.Count > 0)
		{
			PlaceCustomLevel();
		}
		else if (!gc.streamingWorld)
		{
			DetermineMapSize();
			FillMap();
		}
		yield return null;
		Random.InitState(randomSeedNum + gc.sessionDataBig.curLevelEndless + 1);
		for (int i = 0; i < chunksInLevel.Count; i++)
		{
			CreateChunk(chunksInLevel[i]);
			curMapChunk = i + 1;
		}
		for (int i = 0; i < levelChunks.Count; i++)
		{
			if (levelChunks[i].description == "MayorHouse")
			{
				placedMayorHouse = true;
			}
			else if (levelChunks[i].description == "MayorOffice")
			{
				placedMayorOffice = true;
			}
			else if (levelChunks[i].description == "PodiumPark")
			{
				placedPodiumPark = true;
			}
			else if (levelChunks[i].description == "ConfiscationCenter")
			{
				placedConfiscationCenter = true;
			}
			else if (levelChunks[i].description == "DeportationCenter")
			{
				placedDeportationCenter = true;
			}
		}
		SetQuestChunks();
		allChunksFilled = true;
		LevelContainsMayor();
		yield return null;

		// WALLS AND FLOORS: the wall objects come from the pool, which the controller finds at its
		// real start (after this in a hosted game).
		while (gc.poolsScene == null)
		{
			yield return null;
		}
		SpawnSpawners("Wall");
		SpawnSpawners("Floor");
		gc.tileInfo.SetupWallTiles(false, null);
		gc.tileInfo.SetupFloorTiles(false, null);
		for (int x = 0; x < gc.tileInfo.tileArray.GetLength(0); x++)
		{
			for (int y = 0; y < gc.tileInfo.tileArray.GetLength(1); y++)
			{
				gc.tileInfo.BuildWallObject(gc.tileInfo.tileArray[x, y], null, false);
			}
		}
		setupInitialWalls = true;
		if (hasLakes)
		{
			PlaceLakes();
		}
		if (hasTracks)
		{
			gc.tileInfo.PlaceTracks();
		}
		if (hasLockdownWalls)
		{
			gc.tileInfo.PlaceLockdownWalls();
		}
		gc.loadCompleteEarly = true;
		yield return null;
		readyForSetupMore2 = true;
		if (gc.serverPlayer)
		{
			SetupMore2();
		}
	}

	// SETUP MORE
	/// <summary>
	/// Objects, items and lights. Clients come here once they hold the host's game state.
	/// </summary>
	public void SetupMore2()
	{
		GetGC();
		if (startedSetupMore)
		{
			return;
		}
		Debug.Log("SetupMore2");
		// The random lists (items, agents, hair, ...) the spawners draw from; agents wait for them.
		gc.rnd.LoadRandomness();
		// The music tracks, and the level's own track a moment later (AudioHandler.MusicLoad).
		gc.audioHandler.MusicLoad();
		SpawnSpawners("Object");
		SpawnSpawners("Item");
		SpawnSpawners("Light");
		startedSetupMore = true;
		StartCoroutine(SetupMore3());
	}

	/// <summary>
	/// Agents and patrol points and the level's feeling, then quests and the pathfinding graph.
	/// </summary>
	private IEnumerator SetupMore3()
	{
		Debug.Log("SetupMore3");
		startedSetupMore3 = true;
		SpawnSpawners("PatrolPoint");
		SpawnSpawners("Agent");
		// The level's feeling comes with its agents, in the frame its objects were placed, so they
		// start knowing it (a manhole stays only on a WarZone level), and before the agents are
		// filled (a bounty hunter keeps its own weapon) and the quests are set (FindBombs).
		if (gc.levelType != "HomeBase" && gc.levelType != "Tutorial")
		{
			gc.levelFeelingsScript.StartLevelFeelings();
		}
		yield return null;
		if (gc.serverPlayer)
		{
			RunPrefabSpawners();
			// The containers' contents (chests, safes, crates …), as the streaming world fills them.
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				if (gc.objectRealList[i].objectInvDatabase != null)
				{
					gc.objectRealList[i].objectInvDatabase.FillChest();
				}
			}
		}
		SetupImportantObjects();
		yield return null;
		if (gc.serverPlayer)
		{
			// The agents' items, weapons and armour once they have woken, as the streaming world gives them.
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				gc.agentList[i].inventory.FillPlacedAgent();
			}
		}
		if (AstarPath.active != null)
		{
			AstarPath.active.Scan();
		}
		if (gc.serverPlayer && gc.levelType != "HomeBase")
		{
			gc.quests.setupQuests();
		}
		yield return null;
		SetupMore4();
	}

	private void SetupMore4()
	{
		Debug.Log("SetupMore4");
		startedSetupMore4 = true;
		recentlyStartedLevel = true;
		// The players start at the level's starting point, side by side.
		if (gc.serverPlayer && gc.startingPoint != null)
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent player = gc.playerAgentList[i];
				if (player != null && player.isPlayer > 0)
				{
					player.tr.position = new Vector3(gc.startingPoint.tr.position.x + 0.8f * (player.isPlayer - 1), gc.startingPoint.tr.position.y, player.tr.position.z);
				}
			}
		}
		gc.loadComplete = true;
		// The level's agents start thinking, as the streaming world starts those of a chunk it loads; players
		// too (their brain keeps them active, so agents can fight them): each joins an AI group.
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			if (!gc.agentList[i].brainUpdate.startedBrain)
			{
				gc.agentList[i].StartCoroutine(gc.agentList[i].brainUpdate.StartBrain(totalAISpeedOffset));
			}
		}
		if (AIOffsetGroupsCoroutine != null)
		{
			StopCoroutine(AIOffsetGroupsCoroutine);
		}
		AIOffsetGroupsCoroutine = AIOffsetGroupsCycle();
		StartCoroutine(AIOffsetGroupsCoroutine);
		// At HomeBase, character select opens first; SetupMore5 follows once a character is chosen.
		if (gc.levelType != "HomeBase" || gc.serverPlayer)
		{
			SetupMore5();
		}
	}

	/// <summary>
	/// Starts the level's events. Clients at HomeBase come here after their character select.
	/// </summary>
	public void SetupMore5()
	{
		GetGC();
		if (gc.loadCompleteReally)
		{
			return;
		}
		Debug.Log("SetupMore5");
		gc.loadCompleteReally = true;
		// Play goes on under the level's title (QuestNotification.LevelStart): the lock of the level change is lifted,
		// and so is each player's block left from before (the level editor's, which held its hidden player still).
		gc.playerControl.SetCantPressGameplayButtons("All", 0, 0);
		gc.playerControl.SetCanPressAllButtons();
		// The loading screen (floor text and pro tip) goes once the level is set up; until then it blocks the menu.
		gc.proTip.ClearProTip();
		// On the run's first level the local players (spawned as "Playerr") become the characters
		// chosen at HomeBase, and at a HomeBase where none must be chosen the ones the menu set
		// (newCharacter …); later levels rebuild them from the session data. Online, the network
		// manager spawns them as their characters. The level editor's own level, before a test play
		// has set newCharacter (LevelEditor.PressedPlayButton), has the editor's test character.
		if (!gc.multiplayerMode && gc.levelType != "Tutorial" && (gc.levelType != "HomeBase" || (!gc.sessionDataBig.mustSelectCharacter && !gc.alphasMode)))
		{
			string first = gc.levelEditing && string.IsNullOrEmpty(gc.sessionDataBig.newCharacter) && gc.levelEditor.testingCharacter != "None" ? gc.levelEditor.testingCharacter : gc.sessionDataBig.newCharacter;
			string[] chosen = { "", first, gc.sessionDataBig.newCharacter2, gc.sessionDataBig.newCharacter3, gc.sessionDataBig.newCharacter4 };
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				Agent player = gc.playerAgentList[i];
				if (!gc.sessionData.filled[player.isPlayer] && chosen[player.isPlayer] != "" && chosen[player.isPlayer] != null)
				{
					gc.spawnerMain.TransformAgent(player, chosen[player.isPlayer]);
					// The run's character is known from here (Store keeps it at each level's end); a game over on this level sends it.
					gc.sessionData.agentName[player.isPlayer] = chosen[player.isPlayer];
					player.agentHitboxScript.hasSetup = false;
					player.agentHitboxScript.StartSetup2();
					player.agentHitboxScript.prevDir = "";
				}
			}
		}
		if (gc.levelType != "HomeBase" && gc.levelType != "Tutorial")
		{
			// The players' time (the level's stats and the clock) runs from here on.
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				gc.playerAgentList[i].stopTime = false;
			}
			gc.clock.StartClock();
			// The title shows first; the level's feeling follows it (QuestNotification.AnimationCompleted).
			gc.StartCoroutine(gc.mainGUI.questNotification.LevelStart());
		}
		else if (gc.levelType == "Tutorial")
		{
			gc.tutorial.enabled = true;
			gc.tutorial.StartCinematics();
		}
		StartCoroutine(RecentlyStartedLevel());
	}

	private IEnumerator RecentlyStartedLevel()
	{
		yield return new WaitForSeconds(3f);
		recentlyStartedLevel = false;
	}

	/// <summary>
	/// Runs the AI a group at a time: each frame the next group's live agents take their brain tick
	/// (BrainUpdate.MyUpdate) and, in a fight, its combat tick (Combat.CombatCheck), so an agent
	/// thinks every sixth frame; gone agents leave their group.
	/// </summary>
	private IEnumerator AIOffsetGroupsCycle()
	{
		int group = 0;
		while (true)
		{
			List<Agent> agents = AIOffsetGroups[group];
			for (int i = agents.Count - 1; i >= 0; i--)
			{
				if (i >= agents.Count)
				{
					continue;
				}
				if (agents[i] == null || !agents[i].gameObject.activeSelf)
				{
					agents.RemoveAt(i);
				}
				else
				{
					agents[i].brainUpdate.MyUpdate();
					// The server's fighters then act on their goal (a client's run in Combat.ClientMelee2).
					if (gc.serverPlayer)
					{
						agents[i].combat.CombatCheck();
					}
				}
			}
			group = (group + 1) % AIOffsetGroups.Count;
			yield return null;
		}
	}

	// SEED AND THEME
	/// <summary>
	/// A run keeps one seed: later levels, a restored save, a replayed level and a continue take
	/// the seed the run already has; a new run takes the player's seed, the daily run's, or a new
	/// one.
	/// </summary>
	private void SetSeed()
	{
		bool runGoesOn = gc.sessionDataBig.curLevelEndless > 1 || gc.sessionDataBig.restoringGame || keepSeed;
		keepSeed = false;
		if (runGoesOn)
		{
			if (gc.sessionData.randomSeedLetter != "" && gc.sessionData.randomSeedLetter != null && gc.sessionData.randomSeedNum != 0)
			{
				gc.sessionData.RetrieveSeeds();
			}
			if (randomSeedLetter != "" && randomSeedLetter != null && randomSeedNum != 0)
			{
				return;
			}
		}
		string seed = gc.sessionDataBig.userSetSeed;
		if (gc.sessionDataBig.dailyRun && gc.sessionDataBig.dailyRunSeed != "" && gc.sessionDataBig.dailyRunSeed != null)
		{
			seed = gc.sessionDataBig.dailyRunSeed;
		}
		if (seed == "" || seed == null)
		{
			seed = "";
			for (int i = 0; i < 6; i++)
			{
				seed += (char)('A' + Random.Range(0, 26));
			}
		}
		randomSeedLetter = seed;
		int num = SeedHash(seed);
		randomSeedNum = num == 0 ? 1 : num;
		Debug.Log("Seed: " + randomSeedLetter + " - " + randomSeedNum);
	}

	// A fixed string hash, so the same letters give the same seed on every run and machine.
	public static int SeedHash(string seed)
	{
		int num = 17;
		for (int i = 0; i < seed.Length; i++)
		{
			num = unchecked(num * 31 + seed[i]);
		}
		return num;
	}

	/// <summary>
	/// Three levels to a theme, up to theme 5; a custom level sets its own.
	/// </summary>
	private void SetLevelTheme()
	{
		if (hasSetLevelTheme)
		{
			return;
		}
		if (gc.customLevel && customLevel != null)
		{
			gc.levelTheme = customLevel.levelTheme;
		}
		else if (!gc.debugMode)
		{
			gc.levelTheme = Mathf.Clamp((gc.sessionDataBig.curLevel - 1) / 3, 0, 5);
		}
		hasSetLevelTheme = true;
	}

	private void SetLevelFeatures()
	{
		quickGame = gc.challenges.Contains("QuickGame");
		replaceCopWithGangbanger = gc.levelTheme == 0 && gc.challenges.Contains("NoCops");
		if (gc.customLevel && customLevel != null)
		{
			hasLakes = customLevel.levelFeatures.Contains("Lakes");
			hasLockdownWalls = customLevel.levelFeatures.Contains("LockdownWalls");
			hasFlameGrates = customLevel.levelFeatures.Contains("FlameGrates");
			for (int i = 0; i < customLevel.levelFeatures.Count; i++)
			{
				if (customLevel.levelFeatures[i].Contains("Tracks"))
				{
					hasTracks = true;
				}
			}
		}
	}

	// CHUNK LISTS
	/// <summary>
	/// The chunks levels are made of: the chunk files (and the chunks already held), plus the
	/// chunks of the chunk packs in use.
	/// </summary>
	public void LoadChunkListBasic()
	{
		GetGC();
		if (gc.chunkLoadBasic == null)
		{
			return;
		}
		List<ChunkData> list = gc.chunkLoadBasic.chunkListBasic;
		if (gc.chunkLoadBasic.chunkListBasic2.Count == 0 && list.Count > 0)
		{
			gc.chunkLoadBasic.chunkListBasic2.AddRange(list);
		}
		list.Clear();
		list.AddRange(gc.chunkLoadBasic.chunkListBasic2);
		if (gc.readChunks != null)
		{
			gc.readChunks.GetInfo();
			int before = list.Count;
			// ReadChunks.LoadChunk adds ".dat" itself, so each file is named without it; the
			// backups and the temporary file beside them are not chunks of their own.
			string chunkFolder = Application.persistentDataPath;
			if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
			{
				chunkFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
			}
			chunkFolder += "/Chunks/";
			if (System.IO.Directory.Exists(chunkFolder))
			{
				string[] files = System.IO.Directory.GetFiles(chunkFolder, "*.dat");
				System.Array.Sort(files, System.StringComparer.Ordinal);
				for (int i = 0; i < files.Length; i++)
				{
					string chunkFileName = System.IO.Path.GetFileNameWithoutExtension(files[i]);
					if (!chunkFileName.StartsWith("Backup") && chunkFileName != "Temp")
					{
						gc.readChunks.LoadChunk(false, chunkFileName);
					}
				}
			}
			for (int i = list.Count - 1; i >= before; i--)
			{
				if (list[i] == null || ContainsChunk(list, list[i].chunkName, i))
				{
					list.RemoveAt(i);
				}
			}
		}
		for (int i = 0; i < chunkPacks.Count; i++)
		{
			if (chunkPacks[i] == null)
			{
				continue;
			}
			for (int j = 0; j < chunkPacks[i].chunkList.Count; j++)
			{
				if (!ContainsChunk(list, chunkPacks[i].chunkList[j].chunkName, list.Count))
				{
					list.Add(chunkPacks[i].chunkList[j]);
				}
			}
		}
		Debug.Log("LoadChunkListBasic: " + list.Count + " chunks");
	}

	private bool ContainsChunk(List<ChunkData> list, string chunkName, int before)
	{
		for (int i = 0; i < before && i < list.Count; i++)
		{
			if (list[i] != null && list[i].chunkName == chunkName)
			{
				return true;
			}
		}
		return false;
	}

	public List<ChunkData> GetChunkListStreaming()
	{
		GetGC();
		if (gc.chunkLoadBasic == null || gc.chunkLoadBasic.chunkListBasic.Count == 0)
		{
			return null;
		}
		return GetChunkPool();
	}

	public List<ChunkData> GetChunkListStreamingBackup()
	{
		GetGC();
		return gc.chunkLoadBasic.chunkListBasic;
	}

	private List<ChunkData> GetChunkPool()
	{
		List<ChunkData> pool = new List<ChunkData>();
		if (gc.customLevel && customLevel != null && customLevel.chunkList.Count > 0)
		{
			pool.AddRange(customLevel.chunkList);
			return pool;
		}
		if (gc.sessionDataBig.useOnlyChunkPackChunks && !dontUseOnlyChunkPackChunks && chunkPacks.Count > 0)
		{
			for (int i = 0; i < chunkPacks.Count; i++)
			{
				pool.AddRange(chunkPacks[i].chunkList);
			}
			return pool;
		}
		if (gc.chunkLoadBasic != null)
		{
			if (gc.chunkLoadBasic.chunkListBasic.Count == 0)
			{
				LoadChunkListBasic();
			}
			for (int i = 0; i < gc.chunkLoadBasic.chunkListBasic.Count; i++)
			{
				ChunkData data = gc.chunkLoadBasic.chunkListBasic[i];
				if (data != null && data.chunkName != "HomeBase" && data.chunkName != "Tutorial")
				{
					pool.Add(data);
				}
			}
		}
		return pool;
	}

	// MAP
	private void SetupTileArray()
	{
		levelSizePixels = levelSizeAxis * 16 * 0.64f;
		int size = levelSizeAxis * 16;
		TileData[,] tileArray = gc.tileInfo.tileArray;
		if (tileArray == null || tileArray.GetLength(0) != size || tileArray.GetLength(1) != size)
		{
			gc.tileInfo.tileArray = new TileData[size, size];
			for (int i = 0; i < size; i++)
			{
				for (int j = 0; j < size; j++)
				{
					gc.tileInfo.tileArray[i, j] = new TileData();
				}
			}
		}
		if (mapChunkArray == null || mapChunkArray.GetLength(0) != levelSizeAxis)
		{
			mapChunkArray = new MapChunk[levelSizeAxis, levelSizeAxis];
			for (int i = 0; i < levelSizeAxis; i++)
			{
				for (int j = 0; j < levelSizeAxis; j++)
				{
					mapChunkArray[i, j] = new MapChunk();
				}
			}
		}
		chunksInLevel.Clear();
		levelNorth = levelSouth = levelEast = levelWest = levelSizeAxis / 2;
	}

	/// <summary>
	/// Levels grow with the run; a quick game keeps them small.
	/// </summary>
	private void DetermineMapSize()
	{
		levelSize = 12 + Mathf.Clamp(gc.sessionDataBig.curLevel, 0, 15);
		if (quickGame || gc.challenges.Contains("QuickGame"))
		{
			levelSize = 8;
		}
		if (gc.challenges.Contains("BigLevels"))
		{
			levelSize += 8;
		}
		levelSize = Mathf.Clamp(levelSize, 1, levelSizeAxis * levelSizeAxis);
		if (chunkPool.Count > 0 && chunkPool.Count < 4)
		{
			levelSize = Mathf.Min(levelSize, chunkPool.Count * 4);
		}
		levelSizeModifier = levelSize / 20f;
		squareMap = false;
		mapSizeDetermined = true;
	}

	/// <summary>
	/// Grows a connected patch of cells from the centre. The first cell holds the start, the cell
	/// farthest from it the exit.
	/// </summary>
	private void FillMap()
	{
		int centre = levelSizeAxis / 2;
		List<MapChunk> filled = new List<MapChunk>();
		FillCell(centre, centre, filled);
		mapChunkArray[centre, centre].special = "LevelStart";
		int tries = 0;
		while (filled.Count < levelSize && tries < 10000)
		{
			tries++;
			MapChunk from = filled[Random.Range(0, filled.Count)];
			int dir = Random.Range(0, 4);
			chunkDx = dir == 2 ? 1 : (dir == 3 ? -1 : 0);
			chunkDy = dir == 0 ? 1 : (dir == 1 ? -1 : 0);
			int x = from.posX + chunkDx;
			int y = from.posY + chunkDy;
			if (x < 0 || y < 0 || x >= levelSizeAxis || y >= levelSizeAxis || mapChunkArray[x, y].filled)
			{
				continue;
			}
			FillCell(x, y, filled);
			MapChunk to = mapChunkArray[x, y];
			if (dir == 0) { from.exitN = true; to.exitS = true; }
			else if (dir == 1) { from.exitS = true; to.exitN = true; }
			else if (dir == 2) { from.exitE = true; to.exitW = true; }
			else { from.exitW = true; to.exitE = true; }
		}
		// THE EXIT: the filled cell farthest from the start
		MapChunk farthest = filled[0];
		int bestDistance = -1;
		for (int i = 1; i < filled.Count; i++)
		{
			int distance = Mathf.Abs(filled[i].posX - centre) + Mathf.Abs(filled[i].posY - centre);
			if (distance > bestDistance)
			{
				bestDistance = distance;
				farthest = filled[i];
			}
		}
		if (farthest != filled[0])
		{
			farthest.special = "LevelEnd";
		}
		else
		{
			filled[0].special = "LevelStartEnd";
		}
		// THE FINAL LEVEL, after the last ordinary one (15, or 10 in a quick game): the podium park
		// and the mayor's house and office stand in it, where the chunk list holds them.
		if (gc.sessionDataBig.curLevel == (quickGame || gc.challenges.Contains("QuickGame") ? 11 : 16) && !gc.challenges.Contains("Endless"))
		{
			List<string> finalChunks = new List<string>(finalLevelChunks);
			int cell = 1;
			for (int i = 0; i < chunkPool.Count; i++)
			{
				while (cell < filled.Count && filled[cell].special != "")
				{
					cell++;
				}
				if (cell < filled.Count && finalChunks.Remove(chunkPool[i].description))
				{
					filled[cell++].chunkName = chunkPool[i].chunkName;
				}
			}
		}
		// OUTER EDGES: sides that face no neighbour are blocked
		for (int i = 0; i < filled.Count; i++)
		{
			MapChunk cell = filled[i];
			cell.blockedN = cell.posY + 1 >= levelSizeAxis || !mapChunkArray[cell.posX, cell.posY + 1].filled;
			cell.blockedS = cell.posY - 1 < 0 || !mapChunkArray[cell.posX, cell.posY - 1].filled;
			cell.blockedE = cell.posX + 1 >= levelSizeAxis || !mapChunkArray[cell.posX + 1, cell.posY].filled;
			cell.blockedW = cell.posX - 1 < 0 || !mapChunkArray[cell.posX - 1, cell.posY].filled;
		}
	}

	private void FillCell(int x, int y, List<MapChunk> filled)
	{
		MapChunk cell = mapChunkArray[x, y];
		cell.posX = x;
		cell.posY = y;
		cell.filled = true;
		cell.chunkShape = 0;
		cell.chunkDirX = "Normal";
		cell.chunkDirY = "Normal";
		cell.chunkMainTile = true;
		filled.Add(cell);
		chunksInLevel.Add(cell);
		mapChunksAdded++;
		levelNorth = Mathf.Max(levelNorth, y);
		levelSouth = Mathf.Min(levelSouth, y);
		levelEast = Mathf.Max(levelEast, x);
		levelWest = Mathf.Min(levelWest, x);
	}

	/// <summary>
	/// A level-editor level: each chunk stands where the editor put it.
	/// </summary>
	private void PlaceCustomLevel()
	{
		List<MapChunk> filled = new List<MapChunk>();
		for (int i = 0; i < customLevel.chunkTiles.Count; i++)
		{
			LevelEditorTileChunk tile = customLevel.chunkTiles[i];
			if (!tile.tileFilled || (tile.chunkShape >= 5 && !tile.chunkMainTile))
			{
				continue;
			}
			int x = Mathf.Clamp((int)tile.posX, 0, levelSizeAxis - 1);
			// The editor counts its rows from the top.
			int y = Mathf.Clamp(levelSizeAxis - 1 - (int)tile.posY, 0, levelSizeAxis - 1);
			if (mapChunkArray[x, y].filled)
			{
				continue;
			}
			FillCell(x, y, filled);
			MapChunk cell = mapChunkArray[x, y];
			cell.chunkName = tile.tileName;
			cell.customLevelChunk = true;
			cell.chunkShape = tile.chunkShape;
			cell.chunkRotate = tile.rotation;
			cell.chunkDirX = tile.directionX == 0 ? "Normal" : "Reverse";
			cell.chunkDirY = tile.directionY == 0 ? "Normal" : "Reverse";
			cell.specificQuest = tile.specificQuest;
		}
		levelSize = filled.Count;
		levelSizeModifier = levelSize / 20f;
		mapSizeDetermined = true;
	}

	/// <summary>
	/// A level of one fixed chunk: HomeBase, the tutorial, or a chunk tried out from the level
	/// editor. It comes from the chunk data of that name; HomeBase and the tutorial otherwise use
	/// the level prefab ChunkLoad keeps.
	/// </summary>
	private void PlaceStaticLevel(string chunkName)
	{
		int centre = levelSizeAxis / 2;
		List<MapChunk> filled = new List<MapChunk>();
		FillCell(centre, centre, filled);
		MapChunk cell = mapChunkArray[centre, centre];
		cell.special = "LevelStartEnd";
		cell.chunkName = chunkName;
		levelSize = 1;
		levelSizeModifier = levelSize / 20f;
		mapSizeDetermined = true;
		if (FindChunkData(chunkName) != null || (chunkName != "HomeBase" && chunkName != "Tutorial"))
		{
			return;
		}
		GameObject prefab = null;
		if (gc.chunkLoad != null)
		{
			prefab = gc.levelType == "HomeBase" ? gc.chunkLoad.homeBase : gc.chunkLoad.tutorialLevel;
		}
		if (prefab == null && gc.chunkLoadBasic != null)
		{
			prefab = gc.levelType == "HomeBase" ? gc.chunkLoadBasic.homeBase : gc.chunkLoadBasic.tutorialLevel;
		}
		if (prefab != null)
		{
			chunksInLevel.Clear();
			GameObject levelObject = Instantiate(prefab, ChunkPosition(centre, centre), Quaternion.identity);
			Chunk chunk = levelObject.GetComponent<Chunk>();
			if (chunk == null)
			{
				chunk = levelObject.AddComponent<Chunk>();
			}
			SetupChunk(chunk, cell);
			staticChunk = chunk;
		}
	}

	private ChunkData FindChunkData(string chunkName)
	{
		for (int i = 0; i < chunkPool.Count; i++)
		{
			if (chunkPool[i].chunkName == chunkName)
			{
				return chunkPool[i];
			}
		}
		if (gc.chunkLoadBasic != null)
		{
			for (int i = 0; i < gc.chunkLoadBasic.chunkListBasic.Count; i++)
			{
				if (gc.chunkLoadBasic.chunkListBasic[i] != null && gc.chunkLoadBasic.chunkListBasic[i].chunkName == chunkName)
				{
					return gc.chunkLoadBasic.chunkListBasic[i];
				}
			}
		}
		return null;
	}

	private Vector3 ChunkPosition(int x, int y)
	{
		// Tile (i, j) has its centre at (i * 0.64, j * 0.64), so a chunk's centre is half a chunk
		// less half a tile from its corner.
		return new Vector3(chunkSize * x + halfChunkSize - halfTileSize, chunkSize * y + halfChunkSize - halfTileSize, 0f);
	}

	// CHUNKS
	private void CreateChunk(MapChunk cell)
	{
		// Without basic spawns the chunk prefabs ChunkLoad holds are used, where there are any.
		bool usePrefabs = !gc.basicSpawns && gc.chunkLoad != null && gc.chunkLoad.chunkList.Count > 0 && (cell.chunkName == null || cell.chunkName == "" || FindChunkData(cell.chunkName) == null);
		ChunkData data = usePrefabs ? null : ChooseChunk(cell);
		GameObject chunkObject;
		if (!usePrefabs)
		{
			if (gc.readChunks != null && gc.readChunks.chunkPrefab != null)
			{
				chunkObject = Instantiate(gc.readChunks.chunkPrefab, ChunkPosition(cell.posX, cell.posY), Quaternion.identity);
			}
			else
			{
				chunkObject = new GameObject("Chunk");
				chunkObject.transform.position = ChunkPosition(cell.posX, cell.posY);
			}
		}
		else
		{
			// Chunk prefabs: their Spawner children register themselves and run in SetupMore3.
			GameObject prefab = gc.chunkLoad.chunkList[Random.Range(0, gc.chunkLoad.chunkList.Count)];
			chunkObject = Instantiate(prefab, ChunkPosition(cell.posX, cell.posY), Quaternion.identity);
			chunkObject.name = prefab.name;
			usedChunksThisLevelBasic.Add(prefab.name);
		}
		Chunk chunk = chunkObject.GetComponent<Chunk>();
		if (chunk == null)
		{
			chunk = chunkObject.AddComponent<Chunk>();
		}
		if (data != null)
		{
			chunkObject.name = data.chunkName;
			chunk.shape = data.shape;
			chunk.description = data.description;
			chunk.functionType = data.functionType;
			chunk.userCreated = data.userCreated;
			chunk.customCharacterList = data.customCharacterList;
			// The chunk data holds no difficulty: it is the chunk prefab's of that name (the missions' weight).
			GameObject prefab = gc.chunkLoad != null ? gc.chunkLoad.chunkList.Find(p => p.name == data.chunkName) : null;
			chunk.difficultyLevel = prefab != null ? prefab.GetComponent<Chunk>().difficultyLevel : 0;
		}
		SetupChunk(chunk, cell);
		if (data != null)
		{
			AddSpawners(chunk, data, cell);
		}
	}

	private void SetupChunk(Chunk chunk, MapChunk cell)
	{
		if (gc.chunksNest != null)
		{
			chunk.transform.SetParent(gc.chunksNest.transform, true);
		}
		chunk.chunkID = nextChunkID++;
		cell.chunkID = chunk.chunkID;
		cell.chunkName = chunk.gameObject.name;
		cell.functionType = chunk.functionType;
		chunk.chunkX = cell.posX;
		chunk.chunkY = cell.posY;
		chunk.chunkRotate = cell.chunkRotate;
		chunk.chunkDirX = cell.chunkDirX ?? "Normal";
		chunk.chunkDirY = cell.chunkDirY ?? "Normal";
		chunk.specificQuest = cell.specificQuest;
		chunk.chunkPos = chunk.transform.position;
		chunk.chunkEdgeE = chunk.transform.position.x + halfChunkSize;
		chunk.chunkEdgeW = chunk.transform.position.x - halfChunkSize;
		chunk.chunkEdgeN = chunk.transform.position.y + halfChunkSize;
		chunk.chunkEdgeS = chunk.transform.position.y - halfChunkSize;
		chunk.spawnerList = new List<SpawnerBasic>();
		chunk.wallList = new List<SpawnerBasic>();
		chunk.floorList = new List<SpawnerBasic>();
		chunk.objectList = new List<SpawnerBasic>();
		chunk.agentList = new List<SpawnerBasic>();
		chunk.itemList = new List<SpawnerBasic>();
		chunk.lightList = new List<SpawnerBasic>();
		chunk.patrolPointList = new List<SpawnerBasic>();
		chunk.wallsListReal = new List<GameObject>();
		if (staticChunk == null)
		{
			staticChunk = chunk;
		}
		levelChunks.Add(chunk);
	}

	/// <summary>
	/// Picks a chunk not yet used this run where one is left; the start and exit cells prefer
	/// chunks that hold a starting point or an exit, the others a chunk of their shape (the
	/// streaming world's long and huge chunks fit no single cell). The final level's own chunks
	/// are placed by name (FillMap) and drawn nowhere else.
	/// </summary>
	private ChunkData ChooseChunk(MapChunk cell)
	{
		if (cell.chunkName != null && cell.chunkName != "")
		{
			ChunkData named = FindChunkData(cell.chunkName);
			if (named != null)
			{
				return named;
			}
		}
		if (chunkPool.Count == 0)
		{
			return PlainChunk(cell);
		}
		string wanted = "";
		if (cell.special == "LevelStart" || cell.special == "LevelStartEnd")
		{
			wanted = "StartingPoint";
		}
		else if (cell.special == "LevelEnd")
		{
			wanted = "ExitPoint";
		}
		List<int> candidates = new List<int>();
		for (int pass = 0; pass < 3 && candidates.Count == 0; pass++)
		{
			for (int i = 0; i < chunkPool.Count; i++)
			{
				bool unused = !gc.sessionData.usedChunks.Contains(i) && !usedChunksThisLevel.Contains(i);
				if (System.Array.IndexOf(finalLevelChunks, chunkPool[i].description) >= 0)
				{
					continue;
				}
				bool fits = wanted == "" ? !HoldsPoint(chunkPool[i], "StartingPoint") && !HoldsPoint(chunkPool[i], "ExitPoint") && chunkPool[i].shape == cell.chunkShape : HoldsPoint(chunkPool[i], wanted);
				if ((pass == 0 && unused && fits) || (pass == 1 && fits) || (pass == 2 && (wanted == "" || unused)))
				{
					candidates.Add(i);
				}
			}
		}
		if (candidates.Count == 0)
		{
			for (int i = 0; i < chunkPool.Count; i++)
			{
				if (System.Array.IndexOf(finalLevelChunks, chunkPool[i].description) < 0)
				{
					candidates.Add(i);
				}
			}
		}
		if (candidates.Count == 0)
		{
			return PlainChunk(cell);
		}
		int chosen = candidates[Random.Range(0, candidates.Count)];
		usedChunksThisLevel.Add(chosen);
		usedChunksThisLevelBasic.Add(chunkPool[chosen].chunkName);
		if (!gc.sessionData.usedChunks.Contains(chosen) && gc.serverPlayer)
		{
			gc.sessionData.usedChunks.Add(chosen);
		}
		return chunkPool[chosen];
	}

	/// <summary>
	/// The level's start or exit: a chunk that holds the point itself, or the elevator chunk of
	/// shape 10 (the elevator down, with the starting point) or 11 (up, with the exit).
	/// </summary>
	private bool HoldsPoint(ChunkData data, string pointName)
	{
		return HoldsSpawner(data, pointName) || (HoldsSpawner(data, "Elevator") && data.shape == (pointName == "StartingPoint" ? 10 : 11));
	}

	private bool HoldsSpawner(ChunkData data, string spawnerName)
	{
		for (int i = 0; i < data.spawnerList.Count; i++)
		{
			if (data.spawnerList[i].spawnerName == spawnerName)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Used when no chunk data exists at all: a bare floor (AddSpawners walls in the level's edge).
	/// </summary>
	private ChunkData PlainChunk(MapChunk cell)
	{
		ChunkData data = new ChunkData();
		data.chunkName = "Plain";
		data.description = "Generic";
		data.functionType = "";
		data.spawnerList.Add(PlainSpawner("DirtyTiles", "Floor", 0f, 0f, 16, 16));
		return data;
	}

	private SpawnerBasic PlainSpawner(string spawnerName, string spawnerType, float posX, float posY, int scaleX, int scaleY)
	{
		SpawnerBasic spawner = new SpawnerBasic();
		spawner.spawnerName = spawnerName;
		spawner.spawnerType = spawnerType;
		spawner.myPosX = posX;
		spawner.myPosY = posY;
		spawner.myScaleX = scaleX;
		spawner.myScaleY = scaleY;
		return spawner;
	}

	private void AddSpawners(Chunk chunk, ChunkData data, MapChunk cell)
	{
		List<SpawnerBasic> list = new List<SpawnerBasic>();
		for (int i = 0; i < data.spawnerList.Count; i++)
		{
			// Copies, so the chunk list's own spawners stay as they were for later levels.
			SpawnerBasic copy = data.spawnerList[i];
			if (gc.readChunks != null)
			{
				copy = new SpawnerBasic();
				gc.readChunks.CopySpawnerData(data.spawnerList[i], copy);
			}
			list.Add(copy);
		}
		// A start or exit cell whose chunk holds none gets one in its middle.
		if ((cell.special == "LevelStart" || cell.special == "LevelStartEnd") && !HoldsPoint(data, "StartingPoint"))
		{
			list.Add(PointSpawner("StartingPoint", -1.5f));
		}
		if ((cell.special == "LevelEnd" || cell.special == "LevelStartEnd") && !HoldsPoint(data, "ExitPoint"))
		{
			list.Add(PointSpawner("ExitPoint", 1.5f));
		}
		// The level's outer edge: a border wall on each side that faces no other chunk.
		if (cell.blockedN)
		{
			list.Add(PlainSpawner("Border", "Wall", 0f, 480f, 16, 1));
		}
		if (cell.blockedS)
		{
			list.Add(PlainSpawner("Border", "Wall", 0f, -480f, 16, 1));
		}
		if (cell.blockedE)
		{
			list.Add(PlainSpawner("Border", "Wall", 480f, 0f, 1, 16));
		}
		if (cell.blockedW)
		{
			list.Add(PlainSpawner("Border", "Wall", -480f, 0f, 1, 16));
		}
		for (int i = 0; i < list.Count; i++)
		{
			SpawnerBasic spawner = list[i];
			spawner.startingChunk = chunk.chunkID;
			spawner.spawned = false;
			chunk.spawnerList.Add(spawner);
			switch (spawner.spawnerType)
			{
				case "Wall": chunk.wallList.Add(spawner); break;
				case "Floor": chunk.floorList.Add(spawner); break;
				case "Object": chunk.objectList.Add(spawner); break;
				case "Agent": chunk.agentList.Add(spawner); break;
				case "Item": chunk.itemList.Add(spawner); break;
				case "Light": chunk.lightList.Add(spawner); break;
				case "PatrolPoint": chunk.patrolPointList.Add(spawner); break;
			}
			gc.spawnerBasicList.Add(spawner);
			spawnersBasic.Add(spawner);
			spawnerChunks[spawner] = chunk;
		}
	}

	private SpawnerBasic PointSpawner(string objectName, float offsetTiles)
	{
		SpawnerBasic spawner = new SpawnerBasic();
		spawner.spawnerName = objectName;
		spawner.spawnerType = "Object";
		spawner.myPosX = offsetTiles * 64f;
		spawner.myPosY = 0f;
		spawner.myScaleX = 1;
		spawner.myScaleY = 1;
		return spawner;
	}

	// SPAWNING
	/// <summary>
	/// Runs every level spawner of one type through BasicSpawn, chunk by chunk, in a seeded order.
	/// </summary>
	private void SpawnSpawners(string spawnerType)
	{
		if (gc.basicSpawn == null)
		{
			return;
		}
		List<SpawnerBasic> ofType = new List<SpawnerBasic>();
		for (int i = 0; i < spawnersBasic.Count; i++)
		{
			if (spawnersBasic[i].spawnerType == spawnerType)
			{
				ofType.Add(spawnersBasic[i]);
			}
		}
		// Clients place only what the host does not send them: walls, floors and lights.
		if (!gc.serverPlayer && spawnerType != "Wall" && spawnerType != "Floor" && spawnerType != "Light")
		{
			for (int i = 0; i < ofType.Count; i++)
			{
				spawnersBasic.Remove(ofType[i]);
			}
			return;
		}
		Random.InitState(randomSeedNum + gc.sessionDataBig.curLevelEndless + spawnerType.Length);
		for (int i = 0; i < ofType.Count; i++)
		{
			SpawnerBasic temp = ofType[i];
			int randomIndex = Random.Range(i, ofType.Count);
			ofType[i] = ofType[randomIndex];
			ofType[randomIndex] = temp;
		}
		for (int i = 0; i < ofType.Count; i++)
		{
			SpawnerBasic spawner = ofType[i];
			if (!spawner.spawned)
			{
				try
				{
					gc.basicSpawn.DetermineSpawnType(spawner, spawnerChunks[spawner]);
				}
				catch (System.Exception e)
				{
					Debug.LogError("Spawner failed: " + spawner.spawnerName + " - " + spawner.spawnerType + " - " + e.Message);
				}
			}
			spawnersBasic.Remove(spawner);
		}
	}

	/// <summary>
	/// Up to the level's number of quests, chunks that hold an important agent or object give a
	/// quest: giveQuest numbers them from 1 in a seeded order (their spawners then draw the quest
	/// scenarios, and Quests takes its targets from them).
	/// </summary>
	private void SetQuestChunks()
	{
		List<Chunk> questChunks = new List<Chunk>();
		for (int i = 0; i < levelChunks.Count; i++)
		{
			levelChunks[i].giveQuest = 0;
			for (int j = 0; j < levelChunks[i].spawnerList.Count; j++)
			{
				SpawnerBasic spawner = levelChunks[i].spawnerList[j];
				if (spawner.important && (spawner.spawnerType == "Agent" || spawner.spawnerType == "Object"))
				{
					questChunks.Add(levelChunks[i]);
					break;
				}
			}
		}
		for (int i = 0; questChunks.Count > 0 && i < gc.quests.totalQuests; i++)
		{
			Chunk chunk = questChunks[Random.Range(0, questChunks.Count)];
			chunk.giveQuest = i + 1;
			questChunks.Remove(chunk);
		}
	}

	/// <summary>
	/// Each chunk's important objects and agents, which its quests are drawn from. An important
	/// object stays important only if an agent from its chunk owns it.
	/// </summary>
	private void SetupImportantObjects()
	{
		gc.importantObjectList.Clear();
		for (int c = 0; c < levelChunks.Count; c++)
		{
			Chunk chunk = levelChunks[c];
			chunk.importantObjects.Clear();
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				ObjectReal objReal = gc.objectRealList[i];
				if (objReal.startingChunk == chunk.chunkID && objReal.important)
				{
					bool foundSomeoneCounts = false;
					for (int j = 0; j < gc.agentList.Count; j++)
					{
						if (gc.agentList[j].ownerID == objReal.owner && gc.agentList[j].startingChunk == objReal.startingChunk && gc.agentList[j].isPlayer == 0)
						{
							foundSomeoneCounts = true;
						}
					}
					objReal.important = foundSomeoneCounts;
					if (objReal.important)
					{
						gc.importantObjectList.Add(objReal);
						chunk.importantObjects.Add(objReal);
					}
				}
			}
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				if (agent.startingChunk == chunk.chunkID && agent.isPlayer == 0 && !agent.objectAgent && agent.important)
				{
					gc.importantObjectList.Add(agent);
					chunk.importantObjects.Add(agent);
				}
			}
		}
	}

	/// <summary>
	/// The Spawner components that chunk prefabs brought in.
	/// </summary>
	private void RunPrefabSpawners()
	{
		List<GameObject> list = new List<GameObject>(spawners);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == null)
			{
				continue;
			}
			Spawner spawner = list[i].GetComponent<Spawner>();
			if (spawner != null && !spawner.spawned)
			{
				spawner.DetermineSpawnType();
			}
		}
	}

	/// <summary>
	/// A few lakes on outdoor floor, away from the start.
	/// </summary>
	private void PlaceLakes()
	{
		string lakeType = WaterToIce() ? "Ice" : "Water";
		int lakes = Mathf.Max(1, levelSize / 8);
		for (int i = 0; i < lakes; i++)
		{
			Vector2 pos = gc.tileInfo.FindRandLocationGeneral(2f);
			if (pos != Vector2.zero)
			{
				gc.tileInfo.CreateLake(pos, 0, 3, lakeType);
			}
		}
	}
}
