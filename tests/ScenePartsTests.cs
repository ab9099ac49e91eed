// The scene's parts that faulted in play: the ATM's stored item taken back, the generators through level changes
// and a hit, four players' special abilities, a second player's pad in the character select.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScenePartsTests
{
	// The ATM keeps the item the player stores (E, its first button pushed by E, the item clicked), and its
	// second button shows what it keeps: a click on the item gives it back for the fee.
	[Fact]
	public void AnItemStoredInTheATMIsTakenBackForItsFee()
	{
		// A new profile: the ATM keeps nothing from an earlier run.
		if (System.IO.Directory.Exists(SaveFiles.Dir)) System.IO.Directory.Delete(SaveFiles.Dir, true);
		Agent player = Level.Playable("Hobo", "ITEMS");
		// Two piles of the floor's money pay the fees.
		foreach (Item pile in Level.gc.itemList.Where(i => i.itemName == "Money").OrderBy(i => Vector2.Distance(i.tr.position, player.tr.position)).Take(2).ToArray())
		{
			Level.WalkTo(player, pile.tr.position, 0.8f);
			LevelItemsAndCopsTests.Use();
		}
		ObjectReal atm = LevelItemsAndCopsTests.NearestObject(player, "ATMMachine");
		Level.WalkTo(player, atm.tr.position + new Vector3(0f, -0.64f, 0f));
		LevelItemsAndCopsTests.Use();
		Level.Seconds(0.5f);
		LevelItemsAndCopsTests.Use();
		Level.ClickSlot(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "UseOn" && s.item != null && s.item.invItemName == "Whiskey"));
		Assert.True(atm.specialInvDatabase.HasItem("Whiskey"));
		Level.Seconds(0.5f);
		LevelItemsAndCopsTests.Use();
		Assert.Equal("RetrieveStoredItem", player.worldSpaceGUI.ObjectButtonList[1].buttonName);
		Level.ClickButton(player.worldSpaceGUI.ObjectButtonRealList[1]);
		int money = player.inventory.money.invItemCount;
		Level.ClickSlot(player.mainGUI.invInterface.Slots.Find(s => s.slotType == "NPCChest" && s.item != null && s.item.invItemName == "Whiskey"));
		Assert.True(player.inventory.HasItem("Whiskey"));
		Assert.False(atm.specialInvDatabase.HasItem("Whiskey"));
		Assert.True(player.inventory.money.invItemCount < money);
	}

	// The player punches level 1's generator until it flashes (as a hit of 15 or more sets it off), and it blows up;
	// at the level change the pools reset every generator with no error logged.
	[Fact]
	public void AHitGeneratorExplodesAndTheLevelChangesWithNoResetError()
	{
		List<string> faults = new List<string>();
		Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception || type == LogType.Error && text.StartsWith("Error in")) faults.Add(text); };
		Application.logMessageReceived += log;
		Agent player = Level.Playable("Hobo", "ITEMS");
		ObjectReal generator = LevelItemsAndCopsTests.NearestObject(player, "Generator");
		Level.WalkTo(player, generator.tr.position + new Vector3(0f, -0.64f, 0f));
		for (int i = 0; i < 10 && !generator.startedFlashing; i++)
		{
			Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(generator.tr.position);
			Level.Hold("AttackK", 0.05f);
			Level.Seconds(0.6f);
		}
		Level.Seconds(3f);
		Assert.True(generator.destroyed);
		Fader fader = Level.gc.mainGUI.fader.GetComponent<Fader>();
		for (int i = 0; i < 300 && fader.recentlyFadedOut; i++) Engine.Step();
		Level.Next();
		Application.logMessageReceived -= log;
		Assert.Equal(2, Level.gc.sessionDataBig.curLevel);
		Assert.Empty(faults);
	}

	// Four players at the home base: the first clicks the Hacker twice; the second's pad moves right from the
	// Soldier to the Thief, the third's left from the Gangbanger to the Doctor, and they and the fourth (on the
	// Thief) accept with their pads' interact button. On level 1 each player's buff display shows its special ability.
	[Fact]
	public void FourPlayersPadsMoveInTheSelectAndEachShowsItsSpecialAbilityOnLevelOne()
	{
		SaveFiles.FirstStart();
		GameController gc = GameStart.ToMainMenu();
		gc.menuGUI.PressedQuickStart();
		Engine.Run(5);
		gc.menuGUI.PressedStartGame(4);
		for (int i = 0; i < 3000 && !(gc.loadComplete && gc.playerAgent4 != null && gc.mainGUI.openedCharacterSelect); i++) Engine.Step();
		Engine.Run(30);
		Rewired.Player[] pads = gc.playerControl.rewiredPlayer;
		Level.Press("MenuRightJ", pads[1], 10);
		Level.Press("MenuLeftJ", pads[2], 10);
		for (int p = 1; p < 4; p++) Level.Press("InteractJ", pads[p], 10);
		Level.gc = gc;
		Level.Next("Hacker");
		for (int i = 0; i < 3000 && !(gc.levelType == "Normal" && gc.loadCompleteReally && gc.playerAgent4 != null); i++) Engine.Step();
		Engine.Run(30);
		Assert.Equal(new[] { "Hacker", "Thief", "Doctor", "Thief" }, gc.playerAgentList.Select(a => a.agentName));
		Assert.All(gc.playerAgentList, a => Assert.NotNull(a.inventory.buffDisplay.specialAbilitySlot));
	}
}
