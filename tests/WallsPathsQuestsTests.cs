using Pathfinding;
using UnityEngine;
using Xunit;

/// <summary>The level's walls (TileInfo, PoolsScene), the agents' paths (PathfindingAI) and the level's quests.</summary>
public class WallsPathsQuestsTests
{
	static GraphNode Node(Vector2 pos)
	{
		GridGraph grid = (GridGraph)AstarPath.active.graphs[0];
		int x, z;
		grid.NodeCoordinates(pos, out x, out z);
		return grid.GetNode(x, z);
	}

	static Vector2 TileCentre(Vector3 pos)
	{
		return new Vector2((int)((pos.x + 0.32f) / 0.64f) * 0.64f, (int)((pos.y + 0.32f) / 0.64f) * 0.64f);
	}

	[Fact]
	public void TheLevelsWallsAreSolidAndTheGraphGoesAroundThem()
	{
		Level.Start();
		Agent player = Level.Next();
		GameController gc = Level.gc;
		int walls = 0;
		TileData[,] tiles = gc.tileInfo.tileArray;
		for (int x = 0; x < tiles.GetLength(0); x++)
			for (int y = 0; y < tiles.GetLength(1); y++)
				if (tiles[x, y].wallMaterial != wallMaterialType.None)
				{
					walls++;
					Vector2 centre = new Vector2(x * 0.64f, y * 0.64f);
					Assert.True(tiles[x, y].wallCollider != null && tiles[x, y].wallCollider.OverlapPoint(centre), "wall " + x + "," + y);
					Assert.False(Node(centre).Walkable);
				}
		Assert.True(walls > 0);
		Assert.Equal(walls, gc.wallsList.Count);
		Assert.True(Node(TileCentre(player.tr.position) + new Vector2(0f, 1.28f)).Walkable);
	}

	[Fact]
	public void AHiredAgentToldToGoSomewhereGetsAPathAroundAWall()
	{
		Agent player = Level.Playable();
		GameController gc = Level.gc;
		Agent npc = Hire("Gangbanger");
		// A wall five tiles high between the agent and where it is sent, built as build mode builds one.
		Vector2 c = TileCentre(npc.tr.position);
		for (int dy = -2; dy <= 2; dy++)
			gc.tileInfo.BuildWallTileAtPosition(c.x + 1.28f, c.y + dy * 0.64f, wallMaterialType.Normal);
		Engine.Run(3);
		Assert.False(Node(new Vector2(c.x + 1.28f, c.y)).Walkable);
		Vector2 goal = new Vector2(c.x + 2.56f, c.y);
		// E beside the agent, its "GoHere" button, then a click on the spot.
		Level.Hold("InteractK", 0.1f);
		player.worldSpaceGUI.PressedButtonMouse(player.worldSpaceGUI.ObjectButtonList.FindIndex(b => b.buttonName == "GoHere") + 1);
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(goal);
		Engine.Run(2);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Level.Seconds(0.5f);
		Assert.Equal("GoHere", npc.job);
		Path path = npc.pathfindingAI.path;
		Assert.NotNull(path);
		Assert.True(Vector2.Distance(path.vectorPath[path.vectorPath.Count - 1], goal) < 0.1f);
		Assert.All(path.vectorPath.GetRange(1, path.vectorPath.Count - 1), p => Assert.True(Node(p).Walkable));
		Assert.Contains(path.vectorPath, p => Mathf.Abs(p.y - c.y) > 1.28f);
		// It walks there (an unlock notice that pops up on the way stops the game only while it shows).
		Level.Seconds(6f);
		Assert.True(Vector2.Distance(npc.tr.position, goal) < 0.64f, "agent at " + npc.tr.position);
		// A wall taken down opens its node again.
		gc.tileInfo.DestroyWallTileAtPosition(c.x + 1.28f, c.y, false, null);
		Engine.Run(5);
		Assert.True(Node(new Vector2(c.x + 1.28f, c.y)).Walkable);
	}

	[Fact]
	public void AFollowerGetsAPathToItsLeader()
	{
		Agent player = Level.Playable();
		Agent npc = Hire("Gangbanger");
		Vector2 start = player.tr.position;
		Level.Hold("MoveDownK", 1f);
		Assert.True(player.tr.position.y < start.y - 1f, "player at " + player.tr.position);
		Path path = npc.pathfindingAI.path;
		Assert.NotNull(path);
		Assert.True(Vector2.Distance(path.vectorPath[path.vectorPath.Count - 1], player.tr.position) < 1f);
	}

	// An agent beside the player hired with E and its "HireAsProtection" button, paid for from the player's money.
	internal static Agent Hire(string agentType)
	{
		Agent player = Level.gc.playerAgent;
		Agent npc = Level.Spawn(agentType, new Vector2(0.64f, 0f));
		player.inventory.AddItem("Money", 1000);
		Level.Hold("InteractK", 0.1f);
		player.worldSpaceGUI.PressedButtonMouse(player.worldSpaceGUI.ObjectButtonList.FindIndex(b => b.buttonName == "HireAsProtection") + 1);
		Level.Seconds(0.5f);
		Assert.Equal(player, npc.employer);
		return npc;
	}

	static SpawnerBasic Spawner(string name, string type, float x, float y, int scale, bool important)
	{
		SpawnerBasic spawner = new SpawnerBasic();
		spawner.spawnerName = name;
		spawner.spawnerType = type;
		spawner.myPosX = x;
		spawner.myPosY = y;
		spawner.myScaleX = scale;
		spawner.myScaleY = scale;
		spawner.important = important;
		return spawner;
	}

	[Fact]
	public void ALevelWhoseChunksHoldImportantAgentsGetsItsQuests()
	{
		Level.Start();
		GameController gc = Level.gc;
		// The level's chunks, as a chunk file gives them: a floor and an important agent (besides the
		// start's and exit's elevator chunks).
		gc.chunkLoadBasic.chunkListBasic.RemoveAll(c => c.shape != 10 && c.shape != 11);
		ChunkData data = new ChunkData();
		data.chunkName = "QuestChunk";
		data.description = "Generic";
		data.functionType = "";
		data.spawnerList.Add(Spawner("DirtyTiles", "Floor", 0f, 0f, 16, false));
		data.spawnerList.Add(Spawner("Hobo", "Agent", 192f, 192f, 1, true));
		gc.chunkLoadBasic.chunkListBasic.Add(data);
		Level.Next();
		Assert.Equal(Mathf.Min(gc.quests.totalQuests, gc.loadLevel.levelChunks.Count), gc.loadLevel.levelChunks.FindAll(c => c.giveQuest > 0).Count);
		// Each quest but the last, which needs a giver (a shopkeeper, bartender ...) that no chunk holds.
		Assert.Equal(gc.quests.totalQuests - 1, gc.quests.numQuests);
		// The quests' targets are the quest chunks' important agents.
		Assert.Equal(gc.quests.numQuests, gc.loadLevel.levelChunks.FindAll(c => c.quested && c.giveQuest > 0 && c.importantObjects.Exists(o => o is Agent && ((Agent)o).agentName == "Hobo")).Count);
	}
}
