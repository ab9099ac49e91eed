// Runs LoadLevel's level generation (src/LoadLevel*.cs) up to the point where a client would wait
// for the host's game state: the chunk grid, the chunks placed in it and their spawners. The
// controller's helpers are built as prefabs, so their own Awake and Start don't run.
using System.Text;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class LoadLevelTests
{
	static LoadLevel Generate(string seed, int level)
	{
		Engine.Reset();
		Engine.BuildingPrefab = true;
		GameObject gcObject = new GameObject("GameController");
		GameController gc = gcObject.AddComponent<GameController>();
		gc.sessionData = gcObject.AddComponent<SessionData>();
		gc.sessionDataBig = gcObject.AddComponent<SessionDataBig>();
		gc.tileInfo = gcObject.AddComponent<TileInfo>();
		gc.spawnerMain = gcObject.AddComponent<SpawnerMain>();
		gc.poolsScene = gcObject.AddComponent<PoolsScene>();
		Engine.BuildingPrefab = false;
		GameController.gameController = gc;
		gc.levelType = "Normal";
		gc.serverPlayer = false;
		gc.sessionDataBig.curLevel = level;
		gc.sessionDataBig.curLevelEndless = level;
		gc.sessionDataBig.userSetSeed = seed;
		LoadLevel loadLevel = new GameObject("ScriptObject").AddComponent<LoadLevel>();
		gc.loadLevel = loadLevel;
		// The random lists sit on the script object, as in the scene (its Awake finds no live controller here).
		gc.rnd = loadLevel.gameObject.AddComponent<RandomSelection>();
		gc.rnd.gc = gc;
		loadLevel.StartCoroutine(loadLevel.loadStuff2());
		Engine.Run(10);
		return loadLevel;
	}

	static string Map(LoadLevel loadLevel)
	{
		StringBuilder map = new StringBuilder();
		for (int y = loadLevel.levelSizeAxis - 1; y >= 0; y--)
		{
			for (int x = 0; x < loadLevel.levelSizeAxis; x++)
			{
				MapChunk cell = loadLevel.mapChunkArray[x, y];
				map.Append(!cell.filled ? '.' : cell.special == "LevelStart" ? 'S' : cell.special == "LevelEnd" ? 'E' : '#');
			}
			map.Append('\n');
		}
		return map.ToString();
	}

	[Fact]
	public void SameSeedGivesSameLevel()
	{
		string first = Map(Generate("ABC", 1));
		string second = Map(Generate("ABC", 1));
		Assert.Equal(first, second);
		Assert.NotEqual(first, Map(Generate("ABC", 2)));
	}

	[Fact]
	public void LevelHasStartExitAndItsChunks()
	{
		LoadLevel loadLevel = Generate("XYZ", 4);
		string map = Map(loadLevel);
		Assert.True(loadLevel.readyForSetupMore2);
		Assert.True(loadLevel.allChunksFilled);
		Assert.True(GameController.gameController.loadCompleteEarly);
		Assert.Equal(1, map.Split('S').Length - 1);
		Assert.Equal(1, map.Split('E').Length - 1);
		Assert.Equal(loadLevel.levelSize, loadLevel.levelChunks.Count);
		Assert.Equal(loadLevel.levelSize, map.Length - map.Replace("#", "").Replace("S", "").Replace("E", "").Length);
		// Chunk (5, 5) has its centre half a chunk less half a tile from its corner.
		Chunk start = loadLevel.levelChunks[0];
		Assert.True(Vector3.Distance(new Vector3(56f, 56f, 0f), start.transform.position) < 0.001f);
		Assert.Contains(start.spawnerList, s => s.spawnerName == "StartingPoint" && s.spawnerType == "Object");
		Assert.Contains(loadLevel.levelChunks, c => c.spawnerList.Exists(s => s.spawnerName == "ExitPoint"));
	}
}
