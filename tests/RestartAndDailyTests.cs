using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A new run after a game over (past level 1, when the run has stored its players), the daily run's draw for a date, and
// the final stats a game over on level 1 sends.
public class RestartAndDailyTests
{
	static void Click(Action pressed)
	{
		pressed();
		Engine.Run(5);
	}

	static void WaitForGameOver(GameController gc)
	{
		for (int i = 0; i < 1500 && !gc.mainGUI.questNotification.deathAnimationComplete; i++) Engine.Step();
		Assert.True(gc.mainGUI.questNotification.gameIsOver);
	}

	// Level 2 of a run as a Soldier (on a set seed, as the seed menu sets it), walked out of the elevator.
	static Agent SoldierOnLevel2()
	{
		Level.Start();
		Level.gc.sessionDataBig.userSetSeed = "RESTART";
		Level.Next("Soldier");
		Level.Seconds(3f);
		Agent player = Level.Next();
		Assert.Equal(2, Level.gc.sessionDataBig.curLevel);
		Level.Hold("MoveDownK", 0.5f);
		Level.Seconds(1f);
		return player;
	}

	// The game over's Enter opens the select; a Hobo clicked twice starts level 1 as itself with its own kit, none of the Soldier's.
	static void NewRunAsHobo(GameController gc)
	{
		WaitForGameOver(gc);
		Level.Hold("UISubmit", 0.1f);
		Level.Accept(RunStepsTests.CharacterSlot(gc, "Hobo"));
		Level.Seconds(1f);
		List<string> kit = gc.playerAgent.inventory.InvItemList.Select(i => i.invItemName).ToList();
		Assert.Equal(1, gc.sessionDataBig.curLevel);
		Assert.Equal("Hobo", gc.playerAgent.agentName);
		Assert.Contains("Whiskey", kit);
		Assert.DoesNotContain("MachineGun", kit);
	}

	// Grenades thrown at the player's own feet (the pointer there, the attack key) until the player is dead.
	[Fact]
	public void AfterADeathOnLevel2TheCharacterPickedStartsTheNewRun()
	{
		Agent player = SoldierOnLevel2();
		for (int i = 0; i < 5 && !player.dead; i++)
		{
			Input.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(player.tr.position + new Vector3(0.3f, 0f, 0f));
			Level.Hold("AttackK", 0.1f);
			Level.Seconds(2f);
		}
		Assert.True(player.dead);
		NewRunAsHobo(Level.gc);
	}

	// The in-game menu's key opens it; its End Game button (StartNewGame) and Yes end the game.
	static void EndGame(GameController gc)
	{
		ScreensTests.Press("Menu");
		Click(gc.menuGUI.PressedRestartGame);
		Click(gc.menuGUI.PressedYesButton);
	}

	[Fact]
	public void AfterEndGameOnLevel2TheCharacterPickedStartsTheNewRun()
	{
		SoldierOnLevel2();
		EndGame(Level.gc);
		NewRunAsHobo(Level.gc);
	}

	// Q on the game over starts over: the run's final stats are sent (the Analytics stand-in logs each event's data).
	[Fact]
	public void AGameOverOnLevel1SendsTheCharacterInTheFinalStats()
	{
		Level.Playable();
		GameController gc = Level.gc;
		EndGame(gc);
		WaitForGameOver(gc);
		List<string> logged = new List<string>();
		Application.LogCallback log = (text, stack, type) => logged.Add(text);
		Application.logMessageReceived += log;
		Level.Hold("UIExtra", 0.1f);
		Application.logMessageReceived -= log;
		Assert.Contains(logged, l => l.StartsWith("Analytics: A_FinalStats_1 data: agentName=Hobo, "));
	}

	// The daily run's screen on two starts of the program: the same date draws the same character and mutators.
	[Fact]
	public void TwoStartsOnOneDateOpenTheSameDailyRun()
	{
		string[] drawn = new string[2];
		for (int i = 0; i < 2; i++)
		{
			GameController gc = GameStart.ToMainMenu();
			Click(gc.menuGUI.PressedGameStartMenu);
			Click(gc.menuGUI.PressedDailyRunScreen);
			Click(gc.menuGUI.PressedStartDailyRun);
			drawn[i] = gc.sessionDataBig.newCharacter + ": " + string.Join(",", gc.challenges);
		}
		Assert.Equal(drawn[0], drawn[1]);
	}
}
