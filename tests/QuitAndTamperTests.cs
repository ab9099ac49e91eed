// A fault seen in play: a new game after quitting to the main menu.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuitAndTamperTests
{
	// A button's click: what it throws is logged, as the event system does.
	static void Click(System.Action pressed)
	{
		try { pressed(); }
		catch (System.Exception e) { Debug.LogException(e); }
		Engine.Run(5);
	}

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
		Input.SetButton("Menu", true);
		Engine.Run(1);
		Input.SetButton("Menu", false);
		Engine.Run(5);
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
}
