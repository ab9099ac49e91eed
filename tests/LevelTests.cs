using System.Linq;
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

	// On to the next level: from the home base as a user leaves it, through the character select that
	// opens there (a click on the character shows it, a second accepts it, and the run leaves); later
	// levels the way the exit does (LoadLevel.NextLevel). The fade's animation ends in the Fader.FadedOut event.
	public static Agent Next(string character = "Hobo")
	{
		if (gc.levelType == "HomeBase")
		{
			InvSlot slot = null;
			for (int j = 0; j < 300 && slot == null; j++)
			{
				Engine.Step();
				if (gc.mainGUI.openedCharacterSelect)
					slot = gc.mainGUI.characterSelectScript.slotAgent.Take(CharacterSelect.gridSlots)
						.Select(a => a.transform.parent.GetComponent<InvSlot>()).FirstOrDefault(s => s.characterSelectType == character);
			}
			Assert.True(slot != null, "no " + character + " in the character select " + gc.mainGUI.openedCharacterSelect + gc.levelType + string.Join(",", gc.mainGUI.characterSelectScript.slotAgent.Take(CharacterSelect.gridSlots).Select(a => a.transform.parent.GetComponent<InvSlot>().characterSelectType)));
			Engine.Run(10);
			ClickSlot(slot);
			ClickSlot(slot);
		}
		else
			gc.loadLevel.NextLevel();
		int i = 0;
		for (; i < 600 && gc.loadComplete; i++) Engine.Step();
		for (; i < 3000 && !(gc.loadComplete && gc.playerAgent != null && gc.startingPoint != null); i++) Engine.Step();
		Engine.Run(5);
		return gc.playerAgent;
	}

	// A click on a slot (the left button, or 1 for the right): the pointer rests on it, then the button goes
	// down and up. A slot of a canvas over the world is on the screen where the camera shows it.
	public static void ClickSlot(InvSlot slot, int button = 0)
	{
		Vector3[] corners = new Vector3[4];
		((RectTransform)slot.transform).GetWorldCorners(corners);
		Vector3 at = (corners[0] + corners[2]) / 2f;
		Input.mousePosition = slot.GetComponentInParent<Canvas>().renderMode == RenderMode.WorldSpace ? Camera.main.WorldToScreenPoint(at) : at;
		Engine.Run(2);
		Input.SetMouseButton(button, true);
		Engine.Step();
		Input.SetMouseButton(button, false);
		Engine.Run(2);
	}

	// Level 1 with the controls free, from the start: the player, who arrives in the elevator (the
	// nearest thing to use there), walks out of it and comes to a stop.
	public static Agent Playable()
	{
		Start();
		Agent player = Next();
		Engine.Run(2);
		Hold("MoveDownK", 0.5f);
		Seconds(1f);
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
