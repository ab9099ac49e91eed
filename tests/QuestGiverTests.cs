// A quest giver's offer on level 1: E at the giver and its Quest button open the quest sheet with the offer in its
// slot, the slot's button takes it; done by play and handed in, it gives its reward and the mission's XP.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class QuestGiverTests
{
	static readonly Rewired.Player keys = Rewired.ReInput.players.GetPlayer(0);

	// Walks the player by the movement keys to a spot, tile by tile along a way around the walls, objects and
	// agents in it (the level's grid, as the player sees it), looking again when held up.
	internal static void WalkTo(Agent player, Vector2 to)
	{
		Pathfinding.GridGraph grid = (Pathfinding.GridGraph)AstarPath.active.graphs[0];
		int w = grid.width, sx, sz, gx, gz;
		for (int tries = 0; tries < 20 && Vector2.Distance(player.tr.position, to) > 0.3f; tries++)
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
					if (node == null || from.ContainsKey(m) || (m != goal && (!node.Walkable || Level.gc.agentList.Exists(a => a != player && !a.dead && Vector2.Distance(a.tr.position, at) < 0.7f))))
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
				for (int i = 0; i < 40 && Vector2.Distance(player.tr.position, p) > 0.12f; i++)
				{
					Vector2 d = p - (Vector2)player.tr.position;
					keys.SetButton("MoveRightK", d.x > 0.08f);
					keys.SetButton("MoveLeftK", d.x < -0.08f);
					keys.SetButton("MoveUpK", d.y > 0.08f);
					keys.SetButton("MoveDownK", d.y < -0.08f);
					Engine.Step();
				}
				if (Vector2.Distance(player.tr.position, p) > 0.3f) break;
			}
			foreach (string k in new[] { "MoveRightK", "MoveLeftK", "MoveUpK", "MoveDownK" }) keys.SetButton(k, false);
			Engine.Run(5);
		}
	}

	// A click on a button: the pointer rests on it (a button over the world is where the camera shows it), the left
	// button goes down and up.
	internal static void Click(Component button, bool overWorld)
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
		Level.Seconds(0.5f);
	}

	// Level 1 on the seed "A" (as the seed menu sets it): its quest giver offers to fetch what a chest
	// holds. The player walks up to the giver, presses E and clicks its Quest button.
	static QuestSheet OpenTheGiversSheet(out Agent player, out Agent giver)
	{
		Level.Start();
		Level.gc.sessionDataBig.userSetSeed = "A";
		player = Level.Next();
		Level.Hold("MoveDownK", 0.5f);
		Level.Seconds(1f);
		giver = Level.gc.agentList.Find(a => a.questGiverQuest != null);
		WalkTo(player, giver.tr.position + new Vector3(0f, -0.64f, 0f));
		Level.Hold("InteractK", 0.1f);
		Click(player.worldSpaceGUI.ObjectButtonRealList[player.worldSpaceGUI.ObjectButtonList.FindIndex(b => b.buttonName == "Quest")], true);
		Assert.True(player.mainGUI.openedQuestSheet);
		return player.mainGUI.questSheetScript;
	}

	static List<string> thrown = new List<string>();
	static void Log(string text, string stack, LogType type) { if (type == LogType.Exception) thrown.Add(text + stack); }

	[Fact]
	public void AGiversOfferTakenWithAClickAndDoneByPlayGivesItsRewardAndTheMissionsXP()
	{
		thrown.Clear();
		Application.logMessageReceived += Log;
		try
		{
			Agent player, giver;
			QuestSheet sheet = OpenTheGiversSheet(out player, out giver);
			Quest quest = giver.questGiverQuest;
			Assert.Equal("Retrieve", quest.questType);
			Assert.Same(quest, sheet.questSlot[3].quest);
			Click(sheet.questSlot[3].questActionButton, false);
			Assert.Equal("Accepted", quest.questStatus);
			Assert.False(player.mainGUI.openedQuestSheet);
			// The player fetches the item from the chest (E, a click on its slot, Tab to close it) and brings it back:
			// E at the giver, its Quest button, E hands it in.
			WalkTo(player, quest.questTarget1.transform.position + new Vector3(0f, 0.64f, 0f));
			Level.Hold("InteractK", 0.1f);
			Level.ClickSlot(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "Chest" && s.item != null && s.item.invItemName == quest.questTargetName1));
			Level.Hold("InventoryK", 0.05f);
			Assert.Equal("Completed", quest.questStatus);
			WalkTo(player, giver.tr.position + new Vector3(0f, -0.64f, 0f));
			Level.Hold("InteractK", 0.1f);
			Click(player.worldSpaceGUI.ObjectButtonRealList[player.worldSpaceGUI.ObjectButtonList.FindIndex(b => b.buttonName == "Quest")], true);
			int xp = Level.gc.sessionData.skillPoints[1], nuggets = Level.gc.sessionDataBig.nuggets;
			Level.Hold("InteractK", 0.05f);
			// The mission-complete notice stops the game for its 4 s.
			Level.Seconds(6f);
			Assert.Equal("Done", quest.questStatus);
			Assert.Equal(nuggets + quest.reward1.invItemCount, Level.gc.sessionDataBig.nuggets);
			// The mission (300, its chunk of difficulty 1-5) and the bonuses for no alarm and no kill (100 each), each
			// half as much again for the Hobo's trait.
			Assert.True(player.statusEffects.hasTrait("MoreSkillPoints2"));
			Assert.Equal(xp + 450 + 150 + 150, Level.gc.sessionData.skillPoints[1]);
		}
		finally { Application.logMessageReceived -= Log; }
		Assert.Empty(thrown);
	}

	// The sheet opened at a giver closes with its key (Q): the giver's buttons close with it and the player walks on.
	[Fact]
	public void TheSheetOpenedAtAGiverClosesWithItsKeyAndThePlayerWalksOn()
	{
		thrown.Clear();
		Application.logMessageReceived += Log;
		try
		{
			Agent player, giver;
			OpenTheGiversSheet(out player, out giver);
			Level.Seconds(1f);
			Level.Hold("QuestsK", 0.05f);
			Level.Seconds(0.5f);
			Assert.False(player.mainGUI.openedQuestSheet);
			Assert.False(player.worldSpaceGUI.openedObjectButtons);
			Vector3 at = player.tr.position;
			WalkTo(player, giver.questGiverQuest.questTarget1.transform.position + new Vector3(0f, 0.64f, 0f));
			Assert.True(Vector2.Distance(at, player.tr.position) > 1f, "the player stayed at " + player.tr.position);
		}
		finally { Application.logMessageReceived -= Log; }
		Assert.Empty(thrown);
	}
}
