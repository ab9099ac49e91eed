using System.Collections.Generic;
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
			return Accept(slot);
		}
		gc.loadLevel.NextLevel();
		return Loaded();
	}

	// A character select's slot clicked twice (the first shows the character, the second accepts it), then the level it goes to.
	public static Agent Accept(InvSlot slot)
	{
		ClickSlot(slot);
		ClickSlot(slot);
		return Loaded();
	}

	// The level that is left unloads and the next one loads, its player at the starting point.
	static Agent Loaded()
	{
		int i = 0;
		for (; i < 600 && gc.loadComplete; i++) Engine.Step();
		for (; i < 3000 && !(gc.loadComplete && gc.playerAgent != null && gc.startingPoint != null); i++) Engine.Step();
		Engine.Run(5);
		return gc.playerAgent;
	}

	// The main menu's Home Base start (its Home Base and Start buttons), where the player walks about before choosing a character.
	public static Agent HomeBase(GameController main)
	{
		gc = main;
		gc.menuGUI.PressedHomeBase();
		Engine.Run(5);
		gc.menuGUI.PressedStartGame(1);
		for (int i = 0; i < 3000 && !(gc.loadComplete && gc.playerAgent != null && gc.startingPoint != null); i++) Engine.Step();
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

	// A click on a button: the pointer rests on it (a button over the world is where the camera shows it; the camera
	// leans toward the pointer, so it is set again until it rests there), the left button goes down and up.
	public static void ClickButton(Component button, bool overWorld = true)
	{
		Vector3[] corners = new Vector3[4];
		for (int i = 0; i < 30; i++)
		{
			((RectTransform)button.transform).GetWorldCorners(corners);
			Vector3 at = (corners[0] + corners[2]) / 2f;
			Input.mousePosition = overWorld ? Camera.main.WorldToScreenPoint(at) : at;
			Engine.Step();
		}
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Seconds(0.5f);
	}

	// Level 1 with the controls free, from the start as the character given (one the home base's select offers
	// unlocked), on the seed given as the seed menu sets it (the agents then act the same way each time): the
	// player, who arrives in the elevator (the nearest thing to use there), walks out of it and comes to a stop.
	public static Agent Playable(string character = "Hobo", string seed = "")
	{
		Start();
		gc.sessionDataBig.userSetSeed = seed;
		Agent player = Next(character);
		Engine.Run(2);
		Hold("MoveDownK", 0.5f);
		Seconds(1f);
		return player;
	}

	// Walks the player by the movement keys to a spot, tile by tile along a way around the walls, objects and
	// agents in it (the level's grid, as the player sees it), looking again, round the tile that held it up, until near it.
	public static void WalkTo(Agent player, Vector2 to, float near = 0.3f)
	{
		Rewired.Player keys = Rewired.ReInput.players.GetPlayer(0);
		Pathfinding.GridGraph grid = (Pathfinding.GridGraph)AstarPath.active.graphs[0];
		int w = grid.width, sx, sz, gx, gz;
		HashSet<int> held = new HashSet<int>();
		for (int tries = 0; tries < 20 && Vector2.Distance(player.tr.position, to) > near; tries++)
		{
			grid.NodeCoordinates((Vector2)player.tr.position + new Vector2(0.32f, 0.32f), out sx, out sz);
			grid.NodeCoordinates(to + new Vector2(0.32f, 0.32f), out gx, out gz);
			int goal = gz * w + gx;
			Dictionary<int, int> from = new Dictionary<int, int> { { sz * w + sx, -1 } };
			Queue<int> open = new Queue<int>(from.Keys);
			while (open.Count > 0 && !from.ContainsKey(goal))
			{
				int n = open.Dequeue();
				foreach (int m in new[] { n + 1, n - 1, n + w, n - w })
				{
					Pathfinding.GraphNode node = grid.GetNode(m % w, m / w);
					Vector2 at = new Vector2(m % w * 0.64f, m / w * 0.64f);
					if (node == null || from.ContainsKey(m) || (m != goal && (!node.Walkable || held.Contains(m) || GameController.gameController.agentList.Exists(a => a != player && !a.dead && Vector2.Distance(a.tr.position, at) < 0.7f))))
						continue;
					from[m] = n;
					open.Enqueue(m);
				}
			}
			List<Vector2> way = new List<Vector2> { to };
			for (int n = from.ContainsKey(goal) ? from[goal] : -1; n >= 0 && from[n] >= 0; n = from[n])
				way.Insert(0, new Vector2(n % w * 0.64f, n / w * 0.64f));
			foreach (Vector2 p in way)
			{
				for (int i = 0; i < 40 && Vector2.Distance(player.tr.position, p) > 0.12f && Vector2.Distance(player.tr.position, to) > near; i++)
				{
					Vector2 d = p - (Vector2)player.tr.position;
					keys.SetButton("MoveRightK", d.x > 0.08f);
					keys.SetButton("MoveLeftK", d.x < -0.08f);
					keys.SetButton("MoveUpK", d.y > 0.08f);
					keys.SetButton("MoveDownK", d.y < -0.08f);
					Engine.Step();
				}
				if (Vector2.Distance(player.tr.position, p) > 0.3f)
				{
					held.Add(Mathf.RoundToInt(p.y / 0.64f) * w + Mathf.RoundToInt(p.x / 0.64f));
					break;
				}
			}
			foreach (string k in new[] { "MoveRightK", "MoveLeftK", "MoveUpK", "MoveDownK" }) keys.SetButton(k, false);
			Engine.Run(5);
		}
	}

	// A button pressed for one frame (a key of the keyboard player, or the pad given's), then the frames given run.
	public static void Press(string action, Rewired.Player pad = null, int frames = 1)
	{
		pad = pad ?? Rewired.ReInput.players.GetPlayer(0);
		pad.SetButton(action, true);
		Engine.Step();
		pad.SetButton(action, false);
		Engine.Run(frames);
	}

	// What is logged of the given type while run runs.
	public static List<string> Logged(LogType type, System.Action run)
	{
		List<string> logged = new List<string>();
		Application.LogCallback log = (text, stack, t) => { if (t == type) logged.Add(text); };
		Application.logMessageReceived += log;
		try { run(); }
		finally { Application.logMessageReceived -= log; }
		return logged;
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

	// Each pile of money taken from the floor shows a status text over the player; none of them stays on the next level.
	[Fact]
	public void TheStatusTextsOfALevelAreGoneOnTheNextLevel()
	{
		Agent player = Level.Playable("Hobo", "ITEMS");
		GameController gc = Level.gc;
		foreach (Item pile in gc.itemList.Where(i => i.itemName == "Money").OrderBy(i => Vector2.Distance(i.tr.position, player.tr.position)).Take(3).ToArray())
		{
			Level.WalkTo(player, pile.tr.position, 0.8f);
			LevelItemsAndCopsTests.Use();
		}
		Assert.Equal(3, gc.statusTextList.Count(t => t.fakeActive && t.playfieldObject == player));
		Level.Next();
		Assert.Empty(gc.statusTextList);
	}
}
