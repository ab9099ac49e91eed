using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The streaming world (GameController.streamingWorld, set by scene.txt's [streaming] rows): chunks stream in and out around the
// player, and what changed in them is kept as world data (SaveLoadStreaming, WorldData.dat).
public class StreamingWorldTests
{
	// A chunk stands at its lowest cell; a long one (shape 5) covers the cell above it (or, turned, beside it), a huge one (6) both and the corner.
	static bool Loaded(GameController gc, int x, int y)
	{
		return gc.streamingWorldController.chunksLoaded.Any(c => c != null && c.gameObject.activeSelf && c.streamingLoaded
			&& x >= c.chunkX && x <= c.chunkX + (c.shape == 6 || (c.shape == 5 && c.chunkRotate == 1) ? 1 : 0)
			&& y >= c.chunkY && y <= c.chunkY + (c.shape == 6 || (c.shape == 5 && c.chunkRotate == 0) ? 1 : 0));
	}

	// The chunk a position lies in (StreamingWorld.ChunkChanges).
	static Vector2 ChunkOf(Vector3 pos)
	{
		return new Vector2(Mathf.Floor((pos.x + 0.01f) / 10.24f), Mathf.Floor((pos.y + 0.01f) / 10.24f));
	}

	static void RunUntilStreamed(GameController gc)
	{
		StreamingWorld sw = gc.streamingWorldController;
		for (int i = 0; i < 3000 && (sw.loadChunkQueue.Count > 0 || sw.destroyChunkQueue.Count > 0 || sw.loadingChunk.x != -99999f); i++) Engine.Step();
	}

	// Without the argument the released build's value holds: the streaming parts stay switched off.
	[Fact]
	public void TheStreamingWorldIsOffWithoutItsArgument()
	{
		GameController gc = GameStart.ToMainMenu();
		Assert.False(gc.streamingWorld);
		Assert.False(gc.streamingWorldController.enabled);
		Assert.False(gc.streamingGen.enabled);
	}

	// The player starts where the world's map begins: in the start chunk (the down elevator's, shape 10), by its starting point.
	[Fact]
	public void TheStartReachesTheStreamingWorldWithThePlayerInIt()
	{
		GameController gc = GameStart.Start("level", "streaming");
		RunUntilStreamed(gc);
		Assert.True(gc.streamingWorld);
		Assert.Empty(gc.loadLevel.levelChunks);
		// The world's map is laid out from the chunk list: the level's start and exit and the streets between.
		Assert.False(gc.streamingGen.fillingMapChunks);
		string[] names = gc.streamingWorldController.worldChunks.Cast<WorldChunk>().Select(w => w.chunkName).ToArray();
		Assert.Contains("ElevatorDown", names);
		Assert.Contains("ElevatorUp", names);
		Assert.Contains("StreetHuge", names);
		// The streaming world's player carries its phone (Agent.SetupAgentStats).
		Assert.Contains(gc.playerAgent.inventory.InvItemList, i => i.invItemName == "FriendPhone");
		Vector2 start = ChunkOf(gc.playerAgent.tr.position);
		Assert.Equal("ElevatorDown", gc.streamingWorldController.worldChunks[4 + (int)start.x, 4 + (int)start.y].chunkName);
		Assert.NotNull(gc.startingPoint);
		Assert.InRange(Vector2.Distance(gc.playerAgent.tr.position, gc.startingPoint.tr.position), 0f, 1.28f);
		// The 5 x 5 chunks around it are streamed in, their walls on the chunks' own tile maps (the placeholder block beside it).
		for (int x = -2; x <= 2; x++)
			for (int y = -2; y <= 2; y++)
				Assert.True(Loaded(gc, (int)start.x + x, (int)start.y + y), "chunk " + x + "," + y);
		Assert.Contains(gc.streamingWorldController.tileArrays, t => t.pos == start + Vector2.right && t.streamingTileMaps.tilemapWalls.GetTile(8, 8, 0) != -1);
	}

	// W held walks the player out of the start chunk north along the street, a chunk at a time.
	[Fact]
	public void ChunksStreamInAsThePlayerCrossesIntoThem()
	{
		GameController gc = GameStart.Start("level", "streaming");
		RunUntilStreamed(gc);
		Vector2 start = ChunkOf(gc.playerAgent.tr.position);
		Assert.False(Loaded(gc, (int)start.x, (int)start.y + 4));
		Rewired.Player keys = Rewired.ReInput.players.GetPlayer(0);
		// Two chunks north: the row ahead streams in at each crossing, and the one left four chunks behind goes.
		for (int step = 1; step <= 2; step++)
		{
			keys.SetButton("MoveUpK", true);
			for (int i = 0; i < 600 && ChunkOf(gc.playerAgent.tr.position).y < start.y + step; i++) Engine.Step();
			keys.SetButton("MoveUpK", false);
			Assert.Equal(start + new Vector2(0, step), ChunkOf(gc.playerAgent.tr.position));
			Engine.Run(2);
			RunUntilStreamed(gc);
			for (int x = -2; x <= 2; x++)
				Assert.True(Loaded(gc, (int)start.x + x, (int)start.y + 2 + step), "chunk " + x + "," + (2 + step));
			// The player's path graph moves with it, centred on its chunk.
			Assert.Equal(gc.loadLevel.chunkSize * (start.y + step) + gc.loadLevel.halfChunkSize, gc.pathStreaming.gridGraphList[0].center.y, 2);
		}
		for (int x = -2; x <= 2; x++)
			Assert.False(Loaded(gc, (int)start.x + x, (int)start.y - 2), "chunk " + x + ",-2 still loaded");
	}

	// The world's map is laid out in every level theme: in theme 3 too, the path's southernmost and northernmost rows
	// give the start and the exit, and the fill puts the elevators there.
	[Fact]
	public void TheWorldMapIsLaidOutInTheme3()
	{
		GameController gc = GameStart.Start("streaming");
		gc.levelTheme = 3;
		foreach (WorldChunk w in gc.streamingWorldController.worldChunks) if (w != null) w.chunkName = "";
		gc.streamingGen.CreateInitialMap("Main");
		gc.streamingGen.FillMapChunks("Main");
		for (int i = 0; i < 3000 && gc.streamingGen.fillingMapChunks; i++) Engine.Step();
		string[] names = gc.streamingWorldController.worldChunks.Cast<WorldChunk>().Where(w => w != null).Select(w => w.chunkName).ToArray();
		Assert.Contains("ElevatorDown", names);
		Assert.Contains("ElevatorUp", names);
	}

	static StreamingTileArray ChunkAt(GameController gc, Vector2 pos)
	{
		return gc.streamingWorldController.tileArrays.First(t => t.pos == pos && t.chunk != null && t.chunk.gameObject.activeSelf);
	}

	// A button's click, as the host's Click: what it throws is logged.
	static void Click(System.Action pressed) => ScreensTests.Click(pressed);

	// A wall blown up is world data: quitting to the main menu through the in-game menu saves it, and the next start's Resume
	// loads it, so the chunk is rebuilt without that wall. The player (a Soldier) throws one of its grenades at the placeholder
	// block east of the start chunk.
	[Fact]
	public void ASavedWorldLoadsBackAfterARestart()
	{
		string file = Path.Combine(System.AppContext.BaseDirectory, "PersistentData", "WorldData.dat");
		File.Delete(file);
		GameController gc = GameStart.Start("level", "streaming");
		RunUntilStreamed(gc);
		Agent player = gc.playerAgent;
		Vector2 east = ChunkOf(player.tr.position) + Vector2.right;
		Assert.Equal("Grenade", player.inventory.equippedWeapon.invItemName);
		Assert.NotEqual(-1, ChunkAt(gc, east).streamingTileMaps.tilemapWalls.GetTile(0, 8, 0));
		Level.Hold("MoveRightK", 1f);
		Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(new Vector3(east.x * 10.24f + 0.32f, player.tr.position.y, 0f));
		Level.Hold("AttackK", 0.1f);
		Level.Seconds(2f);
		Assert.Equal(-1, ChunkAt(gc, east).streamingTileMaps.tilemapWalls.GetTile(0, 8, 0));
		ScreensTests.Press("Menu");
		// In a run the menu's second button quits to the main menu.
		Click(gc.menuGUI.PressedSettings);
		Click(gc.menuGUI.PressedYesButton);
		for (int i = 0; i < 1000 && !gc.menuGUI.titleScreen; i++) Engine.Step();
		Assert.True(File.Exists(file));

		gc = GameStart.Start("streaming");
		Engine.Run(10);
		Click(gc.menuGUI.PressedReturnToGame);
		for (int i = 0; i < 3000 && !(gc.loadCompleteReally && gc.streamingWorldController.chunksLoaded.Count > 0); i++) Engine.Step();
		RunUntilStreamed(gc);
		Assert.Equal(east, ChunkOf(gc.playerAgent.tr.position) + Vector2.right);
		Assert.Equal(-1, ChunkAt(gc, east).streamingTileMaps.tilemapWalls.GetTile(0, 8, 0));
		Assert.NotEqual(-1, ChunkAt(gc, east).streamingTileMaps.tilemapWalls.GetTile(8, 8, 0));
	}
}
