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

	// On from the home base to the next level, the way the exit does (LoadLevel.NextLevel); the fade's
	// animation ends in the Fader.FadedOut event.
	public static Agent Next()
	{
		gc.loadLevel.NextLevel();
		int i = 0;
		for (; i < 600 && gc.loadComplete; i++) Engine.Step();
		for (; i < 3000 && !(gc.loadComplete && gc.playerAgent != null && gc.startingPoint != null); i++) Engine.Step();
		Engine.Run(5);
		return gc.playerAgent;
	}

	// Level 1 with the controls free, from the start. The level's title that frees them has no caller yet and the end
	// of its animation sends no event yet (issues 25, 21): the test sends QuestNotification.AnimationCompleted for the
	// title and for the notice after it, as Next does Fader.FadedOut.
	public static Agent Playable()
	{
		Start();
		Agent player = Next();
		gc.mainGUI.questNotification.AnimationCompleted();
		gc.mainGUI.questNotification.AnimationCompleted();
		Engine.Run(2);
		return player;
	}

	// A key held for the given time (Rewired's keyboard player), then let go.
	public static void Hold(string action, float s)
	{
		Rewired.ReInput.players.GetPlayer(0).SetButton(action, true);
		Seconds(s);
		Rewired.ReInput.players.GetPlayer(0).SetButton(action, false);
		Engine.Run(1);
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

	[Fact]
	public void LeavingTheHomeBaseGoesOnToANewLevelOfTheRun()
	{
		Level.Start();
		GameController gc = Level.gc;
		int level = gc.sessionDataBig.curLevel;
		Agent player = Level.Next();
		Assert.Equal("Normal", gc.levelType);
		Assert.Equal(level + 1, gc.sessionDataBig.curLevel);
		Assert.True(gc.sessionDataBig.startedGame);
		Assert.Equal(gc.loadLevel.levelSize, gc.loadLevel.levelChunks.Count);
		Assert.True(Vector2.Distance(player.tr.position, gc.startingPoint.transform.position) < 1f);
	}
}
