// A quest giver's offer on level 1: E at the giver and its Quest button open the quest sheet with the offer in its
// slot, the slot's button takes it; done by play and handed in, it gives its reward and the mission's XP.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class QuestGiverTests
{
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
		Level.WalkTo(player, giver.tr.position + new Vector3(0f, -0.64f, 0f));
		Level.Hold("InteractK", 0.1f);
		Level.ClickButton(player.worldSpaceGUI.ObjectButtonRealList[player.worldSpaceGUI.ObjectButtonList.FindIndex(b => b.buttonName == "Quest")]);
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
			Level.ClickButton(sheet.questSlot[3].questActionButton, false);
			Assert.Equal("Accepted", quest.questStatus);
			Assert.False(player.mainGUI.openedQuestSheet);
			// The player fetches the item from the chest (E, a click on its slot, Tab to close it) and brings it back:
			// E at the giver, its Quest button, E hands it in.
			Level.WalkTo(player, quest.questTarget1.transform.position + new Vector3(0f, 0.64f, 0f));
			Level.Hold("InteractK", 0.1f);
			Level.ClickSlot(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "Chest" && s.item != null && s.item.invItemName == quest.questTargetName1));
			Level.Hold("InventoryK", 0.05f);
			Assert.Equal("Completed", quest.questStatus);
			Level.WalkTo(player, giver.tr.position + new Vector3(0f, -0.64f, 0f));
			Level.Hold("InteractK", 0.1f);
			Level.ClickButton(player.worldSpaceGUI.ObjectButtonRealList[player.worldSpaceGUI.ObjectButtonList.FindIndex(b => b.buttonName == "Quest")]);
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
			Level.WalkTo(player, giver.questGiverQuest.questTarget1.transform.position + new Vector3(0f, 0.64f, 0f));
			Assert.True(Vector2.Distance(at, player.tr.position) > 1f, "the player stayed at " + player.tr.position);
		}
		finally { Application.logMessageReceived -= Log; }
		Assert.Empty(thrown);
	}
}
