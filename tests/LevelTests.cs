using Rewired;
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
		Assert.True(player.health > 0);
		Assert.Equal(12 + gc.sessionDataBig.curLevel, gc.loadLevel.levelSize);
		Assert.Equal(gc.loadLevel.levelSize, gc.loadLevel.levelChunks.Count);
		Assert.True(Vector2.Distance(player.tr.position, gc.startingPoint.transform.position) < 1f);
		Assert.NotNull(Object.FindObjectOfType<ExitPoint>());
	}

	// Movement pushes the body (Rigidbody2D.AddForce); with no physics simulation here the push is
	// read off the body's velocity.
	[Fact]
	public void HeldKeysPushThePlayerTheirWay()
	{
		Agent player = Level.Start();
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		Player input = ReInput.players.GetPlayer(0);
		player.controllerType = "Keyboard";
		body.velocity = Vector2.zero;
		input.SetButton("MoveRightK", true);
		Engine.Run(10);
		input.SetButton("MoveRightK", false);
		Vector2 push = body.velocity;
		Assert.True(push.x > 0f && Mathf.Abs(push.y) < push.x / 4, "velocity " + push);
		body.velocity = Vector2.zero;
		input.SetButton("MoveUpK", true);
		Engine.Run(10);
		input.SetButton("MoveUpK", false);
		push = body.velocity;
		Assert.True(push.y > 0f && Mathf.Abs(push.x) < push.y / 4, "velocity " + push);
	}
}
