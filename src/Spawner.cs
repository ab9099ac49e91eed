/*
 * Level-generation placeholders that decide, when DetermineSpawnType runs, whether and what to
 * spawn at their position, then destroy themselves. Each spawner registers in gc.spawnerDic on
 * Awake, and that shared dictionary is how spawners reach each other: the one that decides first
 * writes scenario verdicts, all-or-nothing verdicts and forced names (mustSpawn) into
 * still-unspawned spawners of the same chunk or scene. The spawn overloads here are empty hooks
 * for subclasses, so DetermineSpawnType only chooses a name and hands it to spawn(string).
 * Verdicts already written by earlier spawners are respected, so the order in which spawners run
 * decides which of them sets a group's outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Spawner : MonoBehaviour {

	public GameController gc;
	public GameResources gr;
	public RandomSelection rnd;
	public LoadLevel loadLevel;
	public TileInfo tileInfo;

	protected tk2dTileMap tilemapWalls;
	protected tk2dTileMap tilemapFloors;
	protected tk2dTileMap tilemapFloors2;
	protected tk2dTileMap tilemapFloors3;
	protected tk2dTileMap tilemapFloors4;
	protected tk2dTileMap tilemapLiquid;
	protected tk2dTileMap tilemapShadows;
	protected tk2dTileMap tilemapOutsideW;
	protected tk2dTileMap tilemapOutsideE;

	public GameObject itemPrefab;
	public GameObject objectRealPrefab;
	public GameObject bulletPrefab;
	public GameObject interactionHelperPrefab;

	/// <summary>
	/// Static counter shared by all spawners, incremented each time a quest chunk draws a
	/// difficulty scenario in DetermineSpawnType.
	/// </summary>
	public static int questChunksCreated;


	/// <summary>
	/// Set by subclasses, for example "Agent"; forced names from multipleInChunk and
	/// multipleInScene groups only pass between spawners with the same value.
	/// </summary>
	public string spawnerType;
	public bool skipRotations;
	public bool destroyed;
	/// <summary>
	/// Taken from gc.spawnerCount in Awake and used as this spawner's key in gc.spawnerDic.
	/// </summary>
	public int spawnerID;
	protected string spawnerName;
	/// <summary>
	/// Once true, this spawner is skipped when other spawners write scenario verdicts,
	/// all-or-nothing verdicts or forced names into their groups.
	/// </summary>
	public bool spawned;
	/// <summary>
	/// When non-empty, DetermineSpawnType uses this name instead of a random draw; other spawners
	/// fill it in so a whole group spawns the same thing.
	/// </summary>
	public string mustSpawn = "";
	/// <summary>
	/// All-or-nothing verdict for the chunk group: 0 undecided, 1 forces a spawn, 2 blocks it.
	/// allOrNothingYes2 holds the same for the scene group.
	/// </summary>
	public int allOrNothingYes;
	public int allOrNothingYes2;

	public int scenarioYes; //scenarioYes: 1 - will spawn, 2 - will not spawn, 0 - undetermined (yet)
	public int scenarioYes2;
	/// <summary>
	/// Chunk index that the group rules compare to decide which spawners share a chunk.
	/// </summary>
	public int startingChunk;
	public string scenarioChunk = ""; //if two spawners in this chunk have the same scenario chunk, they cannot both spawn
	public string multipleInScene = "";
	public string oneOfEachScene = "";
	public string allOrNothingScene = "";

	public string scenarioScene = "";
	public string scenarioChoice = ""; //string for scenario. If scenarioYes == 0 when determining, if scenarioChoice = spawner scenarioChunk, then spawner will spawn, if the scenarioChoice not the spawner scenarioChunk, then spawner will not spawn

	/// <summary>
	/// Selection key derived by DetermineSpawnType from the GameObject name; left empty for the
	/// generic spawner names.
	/// </summary>
	public string type;
	public string _______________;
	/// <summary>
	/// Compared against a roll of 0 to 100 inclusive, so 100 always passes and 0 still passes when
	/// the roll is 0.
	/// </summary>
	public int spawnChance; //chance %
	public bool important;
	public int ownerID;
	public int ownedByID;
	public int extraVar;
	public string extraVarString;
	public string extraVarString2;
	public string extraVarString3;
	public string extraVarString4;

	/// <summary>
	/// A non-zero value groups spawners in one chunk that must all spawn the same name.
	/// </summary>
	public int multipleInChunk;
	/// <summary>
	/// A non-zero value groups spawners in one chunk whose picks must all differ; oneOfEachScene
	/// does the same across the scene.
	/// </summary>
	public int oneOfEachChunk;
	/// <summary>
	/// A non-zero value groups spawners in one chunk that spawn together or not at all.
	/// </summary>
	public int allOrNothingChunk;

	/// <summary>
	/// Caches controller references and registers this spawner under the next spawnerID; a spawner
	/// that registers after a peer has run DetermineSpawnType misses any group results that peer
	/// wrote.
	/// </summary>
	protected virtual void Awake () {
		gc = GameController.gameController;
		gr = gc.gameResources;
		rnd = gc.scriptObject.GetComponent<RandomSelection>();
		loadLevel = gc.scriptObject.GetComponent<LoadLevel> ();
		tileInfo = gc.scriptObject.GetComponent<TileInfo> ();
		tilemapWalls = tileInfo.tilemapWalls;
		tilemapFloors = tileInfo.tilemapFloors;
		tilemapFloors2 = tileInfo.tilemapFloors2;
		tilemapFloors3 = tileInfo.tilemapFloors3;
		tilemapFloors4 = tileInfo.tilemapFloors4;
		tilemapLiquid = tileInfo.tilemapLiquid;
		tilemapOutsideW = tileInfo.tilemapOutsideW;
		tilemapOutsideE = tileInfo.tilemapOutsideE;
		tilemapShadows = tileInfo.tilemapShadows;
		spawnerID = gc.spawnerCount;
		gc.spawnerCount += 1;
		gc.spawnerDic.Add(spawnerID, this);
		gc.loadLevel.spawners.Add(this.gameObject);
	}

	void Start () {
	}

	/// <summary>
	/// Empty hooks for subclasses; DetermineSpawnType only calls the spawn(string) overload.
	/// </summary>
	public virtual void spawn()
	{

	}

	public virtual void spawn(string name)
	{

	}

	public virtual void spawn(string name, int count)
	{

	}

	/// <summary>
	/// Runs in stages: settle scenario verdicts, roll against spawnChance, map the GameObject name
	/// to a selection key, pick a name, spread the result to group members, spawn, and finally
	/// destroy this GameObject whatever the outcome.
	/// </summary>
	public void DetermineSpawnType()
	{
		bool spawnThis = false;
		bool spawnThis2 = true;
		string scenarioString;
		string spawnName;

		//	Scenario Chunk
		if(scenarioYes == 0 && scenarioChunk != "")
		{
			// Draws scenario names until the grandparent transform, the chunk, has a child with
			// that name; a spawner whose verdict a peer already set skips this stage.
			bool fnd = false;
			do
			{
				if(scenarioChunk == "Hideout")
				{
					Chunk thisChunk = this.transform.parent.transform.parent.GetComponent<Chunk>();
				}
				// Difficulty Appropriate Scenario
				if(scenarioChunk == "ScenarioDifficulty")
				{
					// The server sums the endless level (or a non-zero custom level difficulty), a
					// debug theme bonus and extra players, caps it at 10 and stores it in
					// clientDifficulty; clients read that stored value instead. Example: level 8
					// with 3 extra players gives 11, capped to 10.
					Chunk thisChunk = this.transform.parent.transform.parent.GetComponent<Chunk>();
					int curLevel = gc.sessionDataBig.curLevelEndless;
					if(gc.customLevel == true)
					{
						if(gc.loadLevel.customLevel.levelDifficulty != 0)
						{
							curLevel = gc.loadLevel.customLevel.levelDifficulty;
						}
					}
					if(thisChunk.giveQuest > 0)
					{
						questChunksCreated ++;
						int diffNum = 0;
						int levelThemeMod = 0;
						// Only in debug mode on the first three levels: three per theme step, so
						// theme 2 adds 6.
						if(gc.debugMode == true && curLevel <= 3 && gc.levelTheme > 0)
						{
							levelThemeMod = gc.levelTheme * 3;
						}
						// Only set the diff on the Server.
						if(gc.serverPlayer == true)
						{
							diffNum = curLevel + levelThemeMod + gc.loadLevel.FindExtraPlayers();
							if(diffNum > 10)
							{
								diffNum = 10;
							}
							gc.loadLevel.clientDifficulty = diffNum;
						}
						// Set the diff on the client from communication with the server.
						else
						{
							diffNum = gc.loadLevel.clientDifficulty;
						}
						// Quest chunks draw from a quest-specific list; results of difficulty 4 or
						// 5 are lowered to 3, as in the non-quest draw below.
						scenarioString = rnd.RandomSelect("ScenarioDifficultyLevel" + diffNum + "Quest_" + thisChunk.giveQuest, "Scenarios");
						if(scenarioString == "ScenarioDifficulty4" || scenarioString == "ScenarioDifficulty5")
						{
							scenarioString = "ScenarioDifficulty3";
						}
					}
					else
					{
						if(gc.staticChunk != "")
						{
							Debug.Log("Scenario Difficulty: " + gc.staticChunkDifficulty);
							scenarioString = "ScenarioDifficulty" + gc.staticChunkDifficulty;
						}
						else
						{
							int diffNum = 0;
							int levelThemeMod = 0;
							if(gc.debugMode == true && curLevel <= 3 && gc.levelTheme > 0)
							{
								levelThemeMod = gc.levelTheme * 3;
							}
							if(gc.serverPlayer == true)
							{
								diffNum = curLevel + levelThemeMod + gc.loadLevel.FindExtraPlayers();
								if(diffNum > 10)
								{
									diffNum = 10;
								}
								gc.loadLevel.clientDifficulty = diffNum;
							}
							else
							{
								diffNum = gc.loadLevel.clientDifficulty;
							}
							scenarioString = rnd.RandomSelect("ScenarioDifficultyLevel" + diffNum, "Scenarios");
							if(scenarioString == "ScenarioDifficulty4" || scenarioString == "ScenarioDifficulty5")
							{
								scenarioString = "ScenarioDifficulty3";
							}
						}
					}
					// Pushes the drawn scenario into every agent, object, item and patrol point of
					// this chunk, and into spawners here without a scenarioChunk of their own, so
					// content already placed carries the same choice.
					for(int i = 0; i < gc.agentList.Count; i ++)
					{
						Agent ag = gc.agentList[i];
						if(ag.startingChunk == startingChunk)
						{
							ag.scenarioChoice = scenarioString;
						}
					}
					for(int i = 0; i < gc.objectRealList.Count; i ++)
					{
						ObjectReal or = gc.objectRealList[i];
						if(or.startingChunk == startingChunk)
						{
							or.scenarioChoice = scenarioString;
						}
					}
					for(int i = 0; i < gc.itemList.Count; i ++)
					{
						Item it = gc.itemList[i];
						if(it.startingChunk == startingChunk)
						{
							it.scenarioChoice = scenarioString;
						}
					}
					for(int i = 0; i < gc.patrolPointList.Count; i ++)
					{
						PatrolPoint pp = gc.patrolPointList[i];
						if(pp.startingChunk == startingChunk)
						{
							pp.scenarioChoice = scenarioString;
						}
					}
					foreach(KeyValuePair<int, Spawner> entry in gc.spawnerDic)
					{
						Spawner spn = entry.Value;
						if(spn.startingChunk == startingChunk)
						{
							if(spn.scenarioChunk == "")
							{
								spn.scenarioChoice = scenarioString;
							}
						}
					}
				}
				else
				{	try{		scenarioString = rnd.RandomSelect(scenarioChunk, "Scenarios");	}
					catch{			scenarioString = scenarioChunk; 	}
				}
				if(this.transform.parent.transform.parent.transform.Find(scenarioString) != null)
				{
					fnd = true;
				}
			} while (fnd == false);
			// A forced gc.scenario replaces the draw after the search, so it sets the verdicts
			// even when the chunk has no child of that name.
			if(gc.scenario != "") {
				scenarioString = gc.scenario;
			}
			// Settles the chunk group at once, this spawner included: each undecided, unspawned
			// spawner here with the same scenarioChunk gets 1 if its scenarioChoice equals the
			// chosen scenario and 2 otherwise.
			foreach(KeyValuePair<int, Spawner> entry in gc.spawnerDic)
			{
				Spawner spn = entry.Value;
				if(spn.spawned == false && spn.scenarioYes == 0)
				{
					if(spn.startingChunk == startingChunk)
					{
						if(spn.scenarioChunk == scenarioChunk)
						{
							if(spn.scenarioChoice == scenarioString)
							{
								spn.scenarioYes = 1;
							}
							else
							{
								spn.scenarioYes = 2;
							}
						}
					}
				}
			}
		}
		// Scenario Scene
		if(scenarioYes2 == 0 && scenarioScene != "")
		{
			// Same draw as the chunk stage but for scenarioScene; verdicts go into scenarioYes2 of
			// matching spawners anywhere in the scene, not only this chunk.
			bool fnd = false;
			do
			{
				try{		scenarioString = rnd.RandomSelect(scenarioScene, "Scenarios");	}
				catch{			scenarioString = scenarioScene; 	}
				if(this.transform.parent.transform.parent.transform.Find(scenarioString) != null)
				{
					fnd = true;
				}
			}
			while (fnd == false);
			if(gc.scenario != "") {
				scenarioString = gc.scenario;
			}
			foreach(KeyValuePair<int, Spawner> entry in gc.spawnerDic)
			{
				Spawner spn = entry.Value;
				if(spn.spawned == false && spn.scenarioYes2 == 0)
				{
					if(spn.scenarioScene == scenarioScene)
					{
						if(spn.scenarioChoice == scenarioString)
						{
							spn.scenarioYes2 = 1;
						}
						else
						{
							spn.scenarioYes2 = 2;
						}
					}
				}
			}
		}
		// Random.Range with ints excludes the upper bound, so the roll is 0 to 100; passing it
		// spawns only if no verdict is 2.
		int rnd2 = UnityEngine.Random.Range (0, 101);
		if(rnd2 <= spawnChance && allOrNothingYes != 2 && allOrNothingYes2 != 2 && scenarioYes != 2 && scenarioYes2 != 2)
		{
			spawnThis = true;
		}
		// Failing the roll while a scenario rules this spawner out ends it quietly; any other way
		// of not spawning reaches the branch that vetoes its all-or-nothing groups.
		if(rnd2 > spawnChance)
		{
			if(scenarioYes == 2 || scenarioYes2 == 2)
			{
				spawnThis2 = false; //this spawner will not spawn anything, just delete itself
			}
		}
		// A verdict of 1 from a group member forces a spawn regardless of the roll, unless some
		// verdict is 2.
		if(allOrNothingYes == 1 || allOrNothingYes2 == 1)
		{
			if(allOrNothingYes != 2 && allOrNothingYes2 != 2 && scenarioYes != 2 && scenarioYes2 != 2)
			{
				spawnThis = true;
			}	
		}

		// FakeObject never spawns and never vetoes a group.
		if(this.name == "FakeObject")
		{
			spawnThis = false;
			spawnThis2 = false;
		}

		// Only the first ImportantObject in a parent chunk becomes a good chest; chestAdded marks
		// the chunk so later ones take the no-chest name. The new name feeds the selection key
		// below.
		if(this.name == "ImportantObject")
		{
			Chunk parChunk = this.transform.parent.GetComponent<Chunk>();
			if(parChunk.chestAdded == false)
			{
				this.name = "ChestGood";
				parChunk.chestAdded = true;
			}else
			{
				this.name = "ImportantObjectNoChests";
			}
		}

		spawnName = "";
		// Generic spawner names give an empty key; any other GameObject name is itself the key.
		if(this.name == "SpawnerAgent" || this.name == "SpawnerFloor" || this.name == "SpawnerItem" || this.name == "SpawnerObject"
		   || this.name == "SpawnerPatrolPoint" || this.name == "SpawnerWall" || this.name == "SpawnerLight")
		{
			type = "";			
		}else
		{
			type = this.name;		
		}

		// Theme-specific key substitutions, for example Bartender becomes Clerk in theme 4.
		if(gc.levelTheme == 1)
		{
			if(this.name == "HideoutAgent")
			{
				Chunk parChunk = this.transform.parent.transform.parent.GetComponent<Chunk>();
				if(parChunk.description == "Hideout")
				{
					type = "HideoutAgentIndustrial";
				}
			}
		}else if(gc.levelTheme == 2)
		{
			if(this.name == "ShadyInteriorLight")
			{
				Chunk parChunk = this.transform.parent.GetComponent<Chunk>();
				if(parChunk.description == "Hideout" || parChunk.description == "Factory")
				{
					type = "ShadyInteriorLightLevel3";
				}
			}
		}else if(gc.levelTheme == 4)
		{
			if(this.name == "Bartender")
			{
				type = "Clerk";
			}
		}

		// With no mayor on the level, a kidnapping spot becomes a forced Gorilla if any of the
		// first five session quests, or any player agent's quest, is Gorilla.
		if(type == "Kidnapped")
		{
			if(gc.loadLevel.LevelContainsMayor() == false)
			{
				//first check the all death quests
				for(int i = 0; i < 5; i ++)
				{
					if(gc.sessionData.bigQuest[i] == "Gorilla")
					{
						type = "Gorilla";
						spawnThis = true;
					}
				}
				//if no gorillas in the first five, check all the agents for a death quest
				if(type != "Gorilla")
				{
					for(int i = 0; i < gc.playerAgentList.Count; i ++)
					{
						if(gc.playerAgentList[i].bigQuest == "Gorilla")
						{
							type = "Gorilla";
							spawnThis = true;
						}
					}
				}
			}
		}else if(type == "SlumsAgent")
		{
			// Agent keys follow the theme: 1 gives SlumsAgent, 3 DowntownAgent, 4 and 5
			// UptownAgent. For SlumsAgent and Hooligans the Uptown switch skips DeportationCenter
			// and Zoo chunks, and PoliceStation too for Hooligans. The chunk is looked up on the
			// parent first, then the grandparent.
			Chunk parChunk = this.transform.parent.GetComponent<Chunk>();
			if(parChunk == null)
			{
				parChunk = this.transform.parent.transform.parent.GetComponent<Chunk>();
			}
			if(gc.levelTheme == 3)
			{
				type = "DowntownAgent";
			}else if(gc.levelTheme == 4 || gc.levelTheme == 5)
			{
				if(parChunk.description != "DeportationCenter" && parChunk.description != "Zoo")
				{
					type = "UptownAgent";
				}
			}
		}
		else if(type == "DowntownAgent")
		{
			Chunk parChunk = this.transform.parent.GetComponent<Chunk>();
			if(parChunk == null)
			{
				parChunk = this.transform.parent.transform.parent.GetComponent<Chunk>();
			}
			if(gc.levelTheme == 1)
			{
				type = "SlumsAgent";
			}else if(gc.levelTheme == 4 || gc.levelTheme == 5)
			{
				type = "UptownAgent";
			}
		}
		else if(type == "UptownAgent")
		{
			Chunk parChunk = this.transform.parent.GetComponent<Chunk>();
			if(parChunk == null)
			{
				parChunk = this.transform.parent.transform.parent.GetComponent<Chunk>();
			}
			if(gc.levelTheme == 1)
			{
				type = "SlumsAgent";
			}else if(gc.levelTheme == 3)
			{
				type = "DowntownAgent";
			}
		}
		else if(type == "Hooligans")
		{
			if(gc.levelTheme == 4 || gc.levelTheme == 5)
			{
				Chunk parChunk = this.transform.parent.GetComponent<Chunk>();
				if(parChunk == null)
				{
					parChunk = this.transform.parent.transform.parent.GetComponent<Chunk>();
				}
				if(parChunk.description != "DeportationCenter" && parChunk.description != "Zoo" && parChunk.description != "PoliceStation")
				{
					type = "UptownAgent";
				}
			}
		}

		if(spawnThis == true)
		{
			bool stop = false;
			// A forced name from a group member bypasses the random draw and the one-of-each
			// checks.
			if(mustSpawn != "") {
				spawnName = mustSpawn;
			}
			else
			{
				bool isGood = false;
				int timesTried = 0;
				int maximumRandomTries = 100;
				// Draws up to 100 names, rejecting any already in oneOfEachList for the same chunk
				// group (same startingChunk and oneOfEachChunk) or the same scene group; if
				// RandomSelect throws, the key itself is the name.
				while(isGood == false && timesTried < maximumRandomTries)
				{
					try{		spawnName = rnd.RandomSelect(type, "Basic");	}
					catch{			spawnName = type; 	}
					isGood = true;
					if(oneOfEachChunk != 0 || oneOfEachScene != "") {
						foreach (OneOfEachTracker ooe in loadLevel.oneOfEachList)
						{
							if(oneOfEachChunk != 0) {
								if(startingChunk == ooe.startingChunk)
								{
									if(ooe.chunkOOE == oneOfEachChunk && ooe.ObjectName == spawnName)
									{
										isGood = false;
									}
								}
							}
							if(oneOfEachScene != "")
							{
								if(ooe.sceneOOE == oneOfEachScene && ooe.ObjectName == spawnName)
								{
									isGood = false;
								}
							}
						}
					}
					timesTried ++;
				}
				// When the loop ran through all 100 tries, stop is set and nothing spawns;
				// otherwise the pick is recorded so later group members avoid it.
				if(timesTried == maximumRandomTries) 
				{
					stop = true;
				}
				else if(oneOfEachChunk != 0 || oneOfEachScene != "") 
				{
					OneOfEachTracker oot = new OneOfEachTracker();
					oot.ObjectName = spawnName;
					oot.chunkOOE = oneOfEachChunk;
					oot.sceneOOE = oneOfEachScene;
					oot.startingChunk = startingChunk;
					loadLevel.oneOfEachList.Add(oot);
				}
			}
			// Deciding to spawn sets undecided, unspawned members of this spawner's chunk and
			// scene all-or-nothing groups to 1, forcing them to spawn when they run; this happens
			// even when stop is set.
			if(allOrNothingChunk != 0 || allOrNothingYes != 0)
			{
				foreach(KeyValuePair<int, Spawner> entry in gc.spawnerDic)
				{
					Spawner spn = entry.Value;
					if(spn.spawned == false)
					{
						if(spn.startingChunk == startingChunk)
						{
							if(spn.allOrNothingChunk == allOrNothingChunk)
							{
								if(spn.allOrNothingYes == 0) {
									spn.allOrNothingYes = 1;
								}
							}
						}
					}
				}
			}
			if(allOrNothingScene != "" || allOrNothingYes2 != 0)
			{
				foreach(KeyValuePair<int, Spawner> entry in gc.spawnerDic)
				{
					Spawner spn = entry.Value;
					if(spn.spawned == false)
					{
						if(spn.allOrNothingScene == allOrNothingScene)
						{
							if(spn.allOrNothingYes2 == 0) {
								spn.allOrNothingYes2 = 1;
							}
						}
					}
				}
			}
			// With a multipleInChunk group, the other unspawned spawners of the same type and
			// group in this chunk get this name in mustSpawn before spawning here.
			if(multipleInChunk == 0 && stop == false) {
				spawn(spawnName);
			}
			else if(stop == false) {
				foreach(KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
					Spawner spn = entry.Value;
					if(spn.spawned == false) {
						if(spn.startingChunk == startingChunk && spn.spawnerID != spawnerID && spn.multipleInChunk == multipleInChunk && spn.spawnerType == spawnerType) {
							spn.mustSpawn = spawnName;
						}
					}
				}
				spawn(spawnName);
			}
			// Unspawned spawners of the same type sharing a non-empty, non-"0" multipleInScene
			// value are also forced to this name.
			foreach(KeyValuePair<int, Spawner> entry in gc.spawnerDic)
			{
				Spawner spn = entry.Value;
				if(spn.spawned == false)
				{
					if(spn.multipleInScene != "" && spn.multipleInScene != "0") {
						if(spn.multipleInScene == multipleInScene) {
							if(spn.spawnerType == spawnerType) {
								spn.mustSpawn = spawnName;
							}
						}
					}
				}
			}
		}
		else if(spawnThis2 == true)
		{
			// Not spawning vetoes the undecided, unspawned members of this spawner's chunk and
			// scene all-or-nothing groups by setting them to 2.
			if(allOrNothingChunk != 0)
			{
				foreach(KeyValuePair<int, Spawner> entry in gc.spawnerDic)
				{
					Spawner spn = entry.Value;
					if(spn.spawned == false)
					{
						if(spn.allOrNothingYes == 0)
						{
							if(spn.startingChunk == startingChunk)
							{
								if(spn.allOrNothingChunk == allOrNothingChunk)
								{
									spn.allOrNothingYes = 2;
								}
							}
						}
					}
				}
			}
			if(allOrNothingScene != "")
			{
				foreach(KeyValuePair<int, Spawner> entry in gc.spawnerDic)
				{
					Spawner spn = entry.Value;
					if(spn.spawned == false)
					{
						if(spn.allOrNothingYes2 == 0)
						{
							if(spn.allOrNothingScene == allOrNothingScene)
							{
								spn.allOrNothingYes2 = 2;
							}
						}
					}
				}
			}
		}
		// The spawner is removed whether or not anything spawned.
		Destroy(this.gameObject);
	}
	void Update () {
	}
}
