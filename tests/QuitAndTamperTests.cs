// Faults seen in play: a new game after quitting to the main menu; a generator tampered with by E.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuitAndTamperTests
{
	static void Click(System.Action pressed) => ScreensTests.Click(pressed);

	// Quitting at the home base (its character select open hides the HUD) through the in-game menu, then Quick Start
	// and Start: the new game reaches the home base with no exception (the HUD's health bar is found again).
	[Fact]
	public void ANewGameAfterQuittingTheHomeBaseReachesIt()
	{
		List<string> faults = new List<string>();
		Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception) faults.Add(text); };
		Application.logMessageReceived += log;
		Level.Start();
		GameController gc = Level.gc;
		ScreensTests.Press("Menu");
		// In a run the menu's second button quits to the main menu.
		Click(gc.menuGUI.PressedSettings);
		Click(gc.menuGUI.PressedYesButton);
		for (int i = 0; i < 1000 && !gc.menuGUI.titleScreen; i++) Engine.Step();
		Engine.Run(10);
		Click(gc.menuGUI.PressedQuickStart);
		Click(() => gc.menuGUI.PressedStartGame(1));
		for (int i = 0; i < 3000 && !(gc.loadCompleteReally && gc.playerAgent != null && gc.startingPoint != null); i++) Engine.Step();
		Application.logMessageReceived -= log;
		Assert.Empty(faults);
		Assert.Equal("HomeBase", gc.levelType);
		Assert.NotNull(gc.playerAgent.healthBar);
	}

	// A custom character who carries a wrench (character creation's item list) on level 1: E at a generator shows its
	// buttons, E again pushes the first (tamper), and the tamper bar runs to its end: the generator counts down and the wrench
	// wears by 30. The seed's generator stands out of the cops' sight: a cop who sees a tamper turns on the player, and his
	// blow knocks the player out of reach, which cancels it.
	[Fact]
	public void TamperingWithAGeneratorByERunsToItsEnd()
	{
		SaveFiles.FirstStart();
		Level.Start();
		GameController gc = Level.gc;
		gc.sessionDataBig.userSetSeed = "TAMPER";
		for (int i = 0; i < 300 && !gc.mainGUI.openedCharacterSelect; i++) Engine.Step();
		Engine.Run(10);
		Level.ClickSlot(gc.mainGUI.characterSelectScript.slotAgent[32].transform.parent.GetComponent<InvSlot>());
		CharacterCreation cc = gc.mainGUI.characterCreationScript;
		cc.characterNameField.text = "Fixer";
		Click(cc.SetBasicDetails);
		while (cc.selectedSpace != "Items") Click(cc.IncreaseMenuSelector);
		Level.Seconds(1f);
		Click(cc.scrollerControllerItems.myScroller.GetComponentsInChildren<ButtonHelper>().First(b => b.scrollingButtonType == "Wrench").PressedScrollingMenuButtonMouse);
		Click(cc.PressedSave);
		Click(gc.menuGUI.PressedYesButton);
		Agent player = Level.Next("Fixer");
		Engine.Run(2);
		Level.Hold("MoveDownK", 0.5f);
		Level.Seconds(1f);
		Generator generator = (Generator)LevelItemsAndCopsTests.NearestObject(player, "Generator");
		Level.WalkTo(player, generator.tr.position + new Vector3(0f, -0.64f, 0f));
		LevelItemsAndCopsTests.Use();
		Assert.Equal("UseWrenchToDetonate", player.worldSpaceGUI.ObjectButtonList[0].buttonName);
		Level.Seconds(0.5f);
		int wrench = player.inventory.FindItem("Wrench").invItemCount;
		LevelItemsAndCopsTests.Use();
		Level.Seconds(3f);
		Assert.True(generator.timer > 0f);
		Assert.Equal(wrench - 30, player.inventory.FindItem("Wrench").invItemCount);
	}
}
