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
		// The player stands in chunk (0, 0); the 5 x 5 chunks around it are streamed in, their walls on the chunks' own tile maps.
		Assert.Equal(Vector2.zero, new Vector2((int)(gc.playerAgent.tr.position.x / 10.24f), (int)(gc.playerAgent.tr.position.y / 10.24f)));
		for (int x = -2; x <= 2; x++)
			for (int y = -2; y <= 2; y++)
				Assert.True(Loaded(gc, x, y), "chunk " + x + "," + y);
		Assert.Contains(gc.streamingWorldController.tileArrays, t => t.pos == Vector2.zero && t.streamingTileMaps.tilemapWalls.GetTile(1, 1, 0) != -1);
	}

	// The physics step does not move bodies by their velocity yet (issue 20), so the player is put into the next chunk as the
	// game's own movement would leave it; the streaming world reacts to the position change.
	[Fact]
	public void ChunksStreamInAsThePlayerCrossesIntoThem()
	{
		GameController gc = GameStart.Start("level", "streaming");
		RunUntilStreamed(gc);
		Assert.False(Loaded(gc, 3, 0));
		// Two chunks east: the column ahead streams in at each crossing, and the one left four chunks behind goes.
		for (int step = 1; step <= 2; step++)
		{
			gc.playerAgent.tr.position += new Vector3(10.24f, 0f, 0f);
			Engine.Run(2);
			RunUntilStreamed(gc);
			for (int y = -2; y <= 2; y++)
				Assert.True(Loaded(gc, 2 + step, y), "chunk " + (2 + step) + "," + y);
			// The player's path graph moves with it, centred on its chunk.
			Assert.Equal(gc.loadLevel.chunkSize * step + gc.loadLevel.halfChunkSize, gc.pathStreaming.gridGraphList[0].center.x, 2);
		}
		for (int y = -2; y <= 2; y++)
			Assert.False(Loaded(gc, -2, y), "chunk -2," + y + " still loaded");
	}

	static StreamingTileArray Chunk00(GameController gc)
	{
		return gc.streamingWorldController.tileArrays.First(t => t.pos == Vector2.zero && t.chunk != null && t.chunk.gameObject.activeSelf);
	}

	// A wall knocked down (as an explosion does, through TileInfo.DestroyWallTileAtPosition) is world data: quitting to the main
	// menu saves it, and the next start's resume loads it, so the chunk is rebuilt without that wall.
	[Fact]
	public void ASavedWorldLoadsBackAfterARestart()
	{
		string file = Path.Combine(System.AppContext.BaseDirectory, "PersistentData", "WorldData.dat");
		File.Delete(file);
		GameController gc = GameStart.Start("level", "streaming");
		RunUntilStreamed(gc);
		Assert.NotEqual(-1, Chunk00(gc).streamingTileMaps.tilemapWalls.GetTile(8, 8, 0));
		gc.tileInfo.DestroyWallTileAtPosition(8 * 0.64f, 8 * 0.64f, true, gc.playerAgent);
		Assert.Equal(-1, Chunk00(gc).streamingTileMaps.tilemapWalls.GetTile(8, 8, 0));
		gc.menuGUI.PressedSettings();
		gc.menuGUI.PressedYesButton();
		Engine.Run(5);
		Assert.True(File.Exists(file));

		gc = GameStart.Start("streaming");
		Engine.Run(10);
		gc.menuGUI.PressedReturnToGame();
		for (int i = 0; i < 3000 && !(gc.loadCompleteReally && gc.streamingWorldController.chunksLoaded.Count > 0); i++) Engine.Step();
		RunUntilStreamed(gc);
		Assert.True(Loaded(gc, 0, 0));
		Assert.Equal(-1, Chunk00(gc).streamingTileMaps.tilemapWalls.GetTile(8, 8, 0));
		Assert.NotEqual(-1, Chunk00(gc).streamingTileMaps.tilemapWalls.GetTile(7, 8, 0));
	}
}
