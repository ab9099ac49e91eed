using UnityEngine;
using Xunit;

/// <summary>A generated first level: the helpers the other job tests share.</summary>
public static class Level
{
	public static GameController gc;

	public static Agent Start()
	{
		gc = GameStart.ToLevel();
		return gc.playerAgent;
	}

	// An agent of the given type spawned at an offset from the player, awake after a few frames.
	public static Agent Spawn(string agentType, Vector2 offset)
	{
		Agent npc = gc.spawnerMain.SpawnAgent((Vector2)gc.playerAgent.tr.position + offset, null, agentType);
		Engine.Run(5);
		return npc;
	}

	public static void Seconds(float s)
	{
		Engine.Run((int)(s / Engine.FrameTime) + 1);
	}
}

public class LevelTests
{
	[Fact]
	public void ARunStartsOnAGeneratedLevelWithThePlayerAtTheStart()
	{
		Agent player = Level.Start();
		GameController gc = Level.gc;
		Assert.True(gc.loadComplete);
		Assert.Equal(1, player.isPlayer);
		Assert.Contains(player, gc.playerAgentList);
		Assert.True(player.health > 0);
		Assert.Equal(gc.loadLevel.levelSize, gc.loadLevel.levelChunks.Count);
		Assert.True(Vector2.Distance(player.tr.position, gc.startingPoint.transform.position) < 1f);
		// The player's brain runs in an AI group, which keeps the player active for the agents around.
		Level.Seconds(0.5f);
		Assert.True(player.brainUpdate.startedBrain);
		Assert.True(player.brain.active);
	}
}
