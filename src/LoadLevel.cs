using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds each level and moves the game between levels. Sits on ScriptObject beside the other
/// level scripts. LevelTransition resets the fields below between levels when no scene change is
/// made; a scene change makes a fresh component.
/// This piece holds the fields and the level flow (next level, restart, continue, quit); the level
/// generation itself is in LoadLevel.LevelGeneration.cs.
/// </summary>
public partial class LoadLevel : MonoBehaviour
{
	private GameController gc;

	// PREFABS USED BY THE BASIC SPAWNERS (set on the component; the agent prefab falls back to
	// SpawnerMain's)
	public GameObject agentPrefab;
	public GameObject itemPrefab;
	public GameObject patrolPointPrefab;

	// LEVEL SIZE. A chunk is 16 tiles of 0.64 units a side.
	public int levelSizeAxis = 10;
	public int levelSize;
	public float levelSizeModifier;
	public float levelSizePixels;
	public float chunkSize = 10.24f;
	public float halfChunkSize = 5.12f;
	public float halfTileSize = 0.32f;
	public bool mapSizeDetermined;
	public bool squareMap;
	public int levelNorth = 5;
	public int levelSouth = 5;
	public int levelEast = 5;
	public int levelWest = 5;

	// CHUNK GRID
	public MapChunk[,] mapChunkArray;
	public int curMapChunk;
	public int mapChunksAdded;
	public int chunkDx;
	public int chunkDy;
	public List<Chunk> levelChunks = new List<Chunk>();
	public List<MapChunk> chunksInLevel = new List<MapChunk>();
	public List<int> usedChunksThisLevel = new List<int>();
	public List<string> usedChunksThisLevelBasic = new List<string>();
	public List<int> usedChunksBeforeLevelLoad = new List<int>();
	public Chunk staticChunk;
	public bool allChunksFilled;

	// CUSTOM CONTENT
	public List<ChunkPackData> chunkPacks = new List<ChunkPackData>();
	public LevelData customLevel;
	public CampaignData customCampaign;
	public bool dontUseOnlyChunkPackChunks;

	// SPAWNERS
	public List<GameObject> spawners = new List<GameObject>();
	public List<SpawnerBasic> spawnersBasic = new List<SpawnerBasic>();
	public List<OneOfEachTracker> oneOfEachList = new List<OneOfEachTracker>();
	public List<Door> doorsMakeHard = new List<Door>();
	public int clientDifficulty;
	public bool replaceCopWithGangbanger;
	public bool spawningAgentPool;
	public bool settingUpInitialStreamingObjects;

	// PLACED SPECIALS AND LEVEL FEATURES
	public bool placedMayorHouse;
	public bool placedMayorOffice;
	public bool placedPodiumPark;
	public bool placedConfiscationCenter;
	public bool placedDeportationCenter;
	public bool levelContainsMayor;
	public bool setLevelContainsMayor;
	public bool hasLakes;
	public bool hasTracks;
	public bool hasFlameGrates;
	public bool hasLockdownWalls;
	public bool hasSetLevelTheme;
	public bool setSecretWerewolf;
	public bool setArsonist;
	public bool shapeshifterSpawned;
	public bool quickGame;

	// SEED
	public int randomSeedNum;
	public string randomSeedLetter = "";

	// AI OFFSET GROUPS: agents are shared out over 6 groups so their brains run on different frames
	public List<List<Agent>> AIOffsetGroups = new List<List<Agent>> { new List<Agent>(), new List<Agent>(), new List<Agent>(), new List<Agent>(), new List<Agent>(), new List<Agent>() };
	public IEnumerator AIOffsetGroupsCoroutine;
	public int curAIOffsetGroup;
	public float totalAISpeedOffset;

	// LOADING FLAGS, read by the rest of the code while a level loads
	public bool startedLoadStuff2;
	public bool readyForSetupMore2;
	public bool startedSetupMore;
	public bool startedSetupMore3;
	public bool startedSetupMore4;
	public bool setupInitialWalls;
	public bool settingNewLightingRenderer;
	public bool recentlyStartedLevel;
	public bool creatingMultPlayerAgent;
	public bool spawnFromPreviousLevel;
	public bool passedFirstLevelClient;
	public bool didComeFromElevator;
	public bool waitingForCompletedRebuildChangedObjectsOverTime;

	// LEVEL FLOW FLAGS
	public bool switchingLevel;
	public string switchLevelMessage = "";
	public bool restartingGame;
	public bool continueGame;
	public bool quittingToMainMenu;
	public bool doReturnToLevelEditor;
	public bool mustInvalidateSave;
	public bool mustDepleteContinue;
	private int restartLevelNum;

	private void Awake()
	{
		levelSizePixels = levelSizeAxis * 16 * 0.64f;
	}

	private void GetGC()
	{
		if (gc == null)
		{
			gc = GameController.gameController;
		}
	}

	// NEXT LEVEL
	public void NextLevel()
	{
		GetGC();
		Debug.Log("NextLevel: " + gc.sessionDataBig.curLevel);
		// The host tells the clients first, so everyone fades out together.
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			gc.playerAgent.objectMult.CallRpcNextLevel();
		}
		// Leaving HomeBase or the tutorial leads into the run proper.
		string nextLevelType = gc.sessionDataBig.nextLevelType;
		if (nextLevelType == "" || nextLevelType == null || nextLevelType == gc.levelType && (gc.levelType == "HomeBase" || gc.levelType == "Tutorial"))
		{
			gc.sessionDataBig.nextLevelType = "Normal";
		}
		// The home base's Floors elevator (ScrollingMenu) starts the run on the chosen floor's first level.
		if (gc.levelType == "HomeBase" && gc.sessionDataBig.elevatorLevel > 0)
		{
			gc.sessionDataBig.curLevel = gc.sessionDataBig.elevatorLevel - 1;
			gc.sessionDataBig.curLevelEndless = gc.sessionDataBig.elevatorLevel - 1;
		}
		// A won run (its ending has played and invalidated the save) is over: nothing is kept or
		// saved, and the players go back to HomeBase for a new run, as a new game from the menu does.
		if (gc.ending.endingState != 0)
		{
			gc.analyticsFunctions.SendData("EndGame");
			gc.sessionDataBig.nextLevelType = "HomeBase";
			gc.sessionDataBig.curLevel = 0;
			gc.sessionDataBig.curLevelEndless = 0;
			gc.sessionDataBig.curLevelActual = 0;
			gc.sessionData.ClearData();
			gc.sessionData.ClearNPCData();
			gc.sessionData.gotData = false;
			gc.sessionData.usedChunks.Clear();
			if (gc.sessionDataBig.userSetSeed == "" || gc.sessionDataBig.userSetSeed == null)
			{
				randomSeedLetter = "";
				randomSeedNum = 0;
			}
		}
		// The players (and the run's seed) are kept for the next level, which builds them again,
		// and the run is saved: Continue loads it and goes on to the next level. The run itself
		// starts after HomeBase, with the characters chosen there. The level's stats are sent first,
		// before Store adds them to the run's totals.
		else if (gc.levelType != "HomeBase" && gc.levelType != "Tutorial")
		{
			gc.analyticsFunctions.SendData("EndLevel");
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				gc.sessionData.Store(gc.multiplayerMode ? gc.playerAgentList[i].playerColor : gc.playerAgentList[i].isPlayer, null, true);
			}
			if (gc.serverPlayer)
			{
				gc.saveGame.Save();
			}
		}
		IncreaseLevel();
		switchingLevel = true;
		gc.sessionDataBig.startedGame = true;
		gc.mainGUI.fader.GetComponent<Fader>().FadeOut();
	}

	public IEnumerator NextLevelDelayed()
	{
		GetGC();
		yield return new WaitForSeconds(1f);
		if (!restartingGame && !switchingLevel && !quittingToMainMenu)
		{
			NextLevel();
		}
	}

	/// <summary>
	/// Moves the run's counters on by one level. HomeBase and Tutorial levels don't count.
	/// </summary>
	public void IncreaseLevel()
	{
		GetGC();
		SessionDataBig sdb = gc.sessionDataBig;
		if (sdb.nextLevelType == "HomeBase" || sdb.nextLevelType == "Tutorial")
		{
			Debug.Log("IncreaseLevel: " + sdb.nextLevelType + " (level stays " + sdb.curLevel + ")");
			return;
		}
		sdb.curLevel++;
		sdb.curLevelEndless++;
		sdb.curLevelActual++;
		Debug.Log("CURLEVEL_IncreaseLevel: " + sdb.curLevel);
	}

	/// <summary>
	/// Called by the fader once it has faded out while switchingLevel is set.
	/// </summary>
	public void LoadLevel2()
	{
		GetGC();
		Debug.Log("LoadLevel2");
		gc.levelType = gc.sessionDataBig.nextLevelType;
		gc.StartCoroutine(gc.proTip.SetProTipLevelEnd());
	}

	/// <summary>
	/// Host side of the level end: waits until every player has left the level, then moves on.
	/// </summary>
	public IEnumerator WaitForEveryoneToFinishLevel()
	{
		GetGC();
		bool everyoneDone = false;
		while (!everyoneDone)
		{
			everyoneDone = true;
			if (gc.multiplayerMode)
			{
				for (int i = 0; i < gc.playerAgentList.Count; i++)
				{
					Agent player = gc.playerAgentList[i];
					if (player != null && !player.multExitedLevel && !player.dead)
					{
						everyoneDone = false;
					}
				}
			}
			if (!everyoneDone)
			{
				yield return null;
			}
		}
		if (gc.loadComplete && !restartingGame && !switchingLevel)
		{
			NextLevel();
		}
	}

	// RESTART
	/// <summary>
	/// 0 plays the current level again from its start; any other number starts the run over at
	/// that level (201 is the demo's restart, which also starts over at level 1).
	/// </summary>
	public void RestartGame(int restartNum)
	{
		GetGC();
		Debug.Log("RestartGame: " + restartNum);
		if (restartingGame)
		{
			return;
		}
		// A restart after the game over leaves the run that ended there.
		if (gc.mainGUI.questNotification.gameIsOver)
		{
			gc.analyticsFunctions.SendData("EndGame");
		}
		restartLevelNum = restartNum > 200 ? restartNum - 200 : restartNum;
		restartingGame = true;
		if (gc.levelType == "HomeBase" || gc.levelType == "Attract")
		{
			if (restartNum == 0)
			{
				restartLevelNum = 1;
			}
		}
		// The tutorial's end (or its skip) leads to HomeBase, where the run's characters are chosen.
		gc.sessionDataBig.nextLevelType = gc.levelType == "Tutorial" && restartNum == 0 ? "HomeBase" : "Normal";
		gc.mainGUI.fader.GetComponent<Fader>().FadeOut();
	}

	/// <summary>
	/// Called by the fader once it has faded out while restartingGame is set.
	/// </summary>
	public void RestartGame2()
	{
		GetGC();
		Debug.Log("RestartGame2: " + restartLevelNum);
		SessionDataBig sdb = gc.sessionDataBig;
		if (restartLevelNum != 0)
		{
			// Starting over is a new run, as a new game is: the stored players (the next level takes the
			// characters chosen), the run's chunks, seed and counters begin again.
			sdb.curLevel = restartLevelNum;
			sdb.curLevelEndless = restartLevelNum;
			sdb.curLevelActual = restartLevelNum;
			if (gc.sessionData != null && gc.sessionData.usedChunks != null)
			{
				gc.sessionData.ClearData();
				gc.sessionData.ClearNPCData();
				gc.sessionData.gotData = false;
				gc.sessionData.usedChunks.Clear();
			}
			if (gc.sessionDataBig.userSetSeed == "" || gc.sessionDataBig.userSetSeed == null)
			{
				randomSeedLetter = "";
				randomSeedNum = 0;
			}
		}
		else if (gc.sessionData != null && gc.sessionData.usedChunks != null)
		{
			keepSeed = true;
			// The same level again: the chunks it used are free for it once more.
			for (int i = 0; i < usedChunksThisLevel.Count; i++)
			{
				gc.sessionData.usedChunks.Remove(usedChunksThisLevel[i]);
			}
		}
		mustInvalidateSave = true;
		gc.levelType = sdb.nextLevelType;
		sdb.startedGame = true;
		gc.StartCoroutine(gc.proTip.SetProTipLevelEnd());
	}

	// CONTINUE
	/// <summary>
	/// Uses up one continue and plays the current level again.
	/// </summary>
	public void ContinueGame()
	{
		GetGC();
		Debug.Log("ContinueGame");
		if (continueGame)
		{
			return;
		}
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			gc.playerAgent.objectMult.ContinueGame();
		}
		continueGame = true;
		mustDepleteContinue = true;
		gc.mainGUI.fader.GetComponent<Fader>().FadeOut();
	}

	public IEnumerator ContinueGame2()
	{
		GetGC();
		Debug.Log("ContinueGame2");
		if (mustDepleteContinue)
		{
			gc.mainGUI.questNotification.continues--;
			mustDepleteContinue = false;
		}
		yield return null;
		keepSeed = true;
		if (gc.sessionData != null && gc.sessionData.usedChunks != null)
		{
			for (int i = 0; i < usedChunksThisLevel.Count; i++)
			{
				gc.sessionData.usedChunks.Remove(usedChunksThisLevel[i]);
			}
		}
		gc.levelType = gc.sessionDataBig.nextLevelType == "" || gc.sessionDataBig.nextLevelType == null ? "Normal" : gc.sessionDataBig.nextLevelType;
		gc.StartCoroutine(gc.proTip.SetProTipLevelEnd());
	}

	// QUIT
	public void QuitToMainMenu()
	{
		QuitToMainMenu("");
	}

	public void QuitToMainMenu(string quitReason)
	{
		GetGC();
		Debug.Log("QuitToMainMenu: " + quitReason);
		if (quittingToMainMenu)
		{
			return;
		}
		quittingToMainMenu = true;
		// The streaming world keeps what changed in its chunks (WorldData.dat) for the next resume.
		if (gc.streamingWorld)
		{
			gc.saveLoadStreaming.UpdateCurrentAgentsObjects();
			gc.saveLoadStreaming.SaveTiles();
		}
		gc.sessionDataBig.quitToMainMenuReason = quitReason;
		gc.sessionDataBig.startedGame = false;
		gc.sessionDataBig.nextLevelType = "Normal";
		gc.levelType = gc.sessionDataBig.nextLevelType;
		gc.menuGUI.titleScreen = true;
		gc.StartCoroutine(gc.proTip.SetProTipLevelEnd());
	}

	/// <summary>
	/// Drops the custom content of a match that was cancelled from character select.
	/// </summary>
	public void QuitToMainMenuClearStuff()
	{
		GetGC();
		chunkPacks.Clear();
		customCampaign = null;
		customLevel = null;
		gc.customLevel = false;
		gc.customCampaign = false;
		gc.sessionDataBig.useCustomLevelChunks = false;
		gc.sessionDataBig.useOnlyChunkPackChunks = false;
		gc.sessionDataBig.multCampaignData = null;
		gc.sessionDataBig.multChunkPackData = null;
		LoadChunkListBasic();
	}

	public void LoadScene(string sceneName)
	{
		GetGC();
		Debug.Log("LoadScene: " + sceneName);
		SceneManager.LoadScene(sceneName);
	}

	// PLAYERS AND SPECIALS
	/// <summary>
	/// How many players beyond the first are in the level; each adds one to the difficulty rolls.
	/// </summary>
	public int FindExtraPlayers()
	{
		GetGC();
		int players = 0;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			if (gc.playerAgentList[i] != null)
			{
				players++;
			}
		}
		if (players == 0)
		{
			if (gc.fourPlayerMode)
			{
				players = 4;
			}
			else if (gc.coopMode)
			{
				players = 2;
			}
		}
		return Mathf.Max(players - 1, 0);
	}

	/// <summary>
	/// Whether a mayor's house or office stands in this level. Worked out once per level, when
	/// the chunks are placed.
	/// </summary>
	public bool LevelContainsMayor()
	{
		if (!setLevelContainsMayor)
		{
			levelContainsMayor = placedMayorHouse || placedMayorOffice;
			if (allChunksFilled)
			{
				setLevelContainsMayor = true;
			}
		}
		return levelContainsMayor;
	}

	/// <summary>
	/// Lakes freeze in the levels of theme 3 and in custom levels that ask for it.
	/// </summary>
	public bool WaterToIce()
	{
		GetGC();
		if (gc.customLevel && customLevel != null)
		{
			return customLevel.levelFeatures.Contains("Ice") || customLevel.levelFeatures.Contains("FrozenLakes");
		}
		return gc.levelTheme == 3;
	}

	/// <summary>
	/// Sends assassins after an agent who owes money: more of them the bigger the debt.
	/// </summary>
	public void SpawnAssassins(Agent myAgent, int myDebt)
	{
		GetGC();
		if (myAgent == null)
		{
			return;
		}
		int num = Mathf.Clamp(1 + myDebt / 500, 1, 4);
		Debug.Log("SpawnAssassins: " + myAgent + " - " + myDebt + " - " + num);
		for (int i = 0; i < num; i++)
		{
			Vector2 spawnLocation = gc.tileInfo.FindLocationNearLocation(myAgent.tr.position, null, 3.2f, 6.4f, true, true);
			if (spawnLocation == Vector2.zero)
			{
				spawnLocation = gc.tileInfo.FindRandLocationGeneral(2f);
			}
			Agent assassin = gc.spawnerMain.SpawnAgent(spawnLocation, null, "Assassin");
			if (assassin != null)
			{
				assassin.relationships.SetRelInitial(myAgent, "Hateful");
			}
		}
	}

	/// <summary>
	/// Clears the wall tile under a door or window that a streaming chunk placed into a wall run.
	/// </summary>
	public void ClearDoorWindowWalls(string objectType, float x, float y)
	{
		GetGC();
		TileData tileData = gc.tileInfo.GetTileData(new Vector3(x, y, 0f));
		if (tileData != null && gc.tileInfo.WallExist(tileData))
		{
			gc.tileInfo.DestroyWallTileAtPosition(x, y, Vector3.zero, false, null, false, false, true, null, false);
		}
	}
}
