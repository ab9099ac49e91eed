// A chosen character's traits across the levels and Continue, the starts without exceptions, and the stats
// a finished level and an ended run send (AnalyticsFunctions.SendData; the analytics service itself is not
// reached from here, and the stand-in logs each event it is given).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TraitsAndAnalyticsTests
{
	static string Traits(Agent a) => string.Join(",", a.statusEffects.TraitList.Select(t => t.traitName));

	static void Click(Action pressed) => ScreensTests.Click(pressed);

	[Fact]
	public void TheThiefKeepsItsTraitsOnTheNextLevelAndAfterContinue()
	{
		SaveFiles.FirstStart();
		Level.Start();
		Agent player = Level.Next("Thief");
		string traits = Traits(player);
		Assert.Equal("HonorAmongThieves,Suspicious,HardToShoot", traits);
		// No level is cleared within the 2 s the fader keeps from the last fade.
		Level.Seconds(3f);
		player = Level.Next();
		Assert.Equal(2, Level.gc.sessionDataBig.curLevel);
		Assert.Equal(traits, Traits(player));
		SaveFiles.Settle();

		// Continue on the main menu of the next start.
		GameController gc = GameStart.ToMainMenu();
		Level.Seconds(0.5f);
		Click(gc.menuGUI.PressedReturnToGame);
		for (int i = 0; i < 3000 && !(gc.loadComplete && gc.loadCompleteReally && gc.playerAgent != null); i++) Engine.Step();
		Engine.Run(5);
		Assert.Equal(2, gc.sessionDataBig.curLevel);
		Assert.Equal("Thief", gc.playerAgent.agentName);
		Assert.Equal(traits, Traits(gc.playerAgent));
	}

	[Fact]
	public void TheHomeBaseStartsWithoutExceptions()
	{
		Assert.Empty(Level.Logged(LogType.Exception, () => { Level.Start(); Level.Seconds(3f); }));
	}

	// The chests of the streamed-in chunks are filled while the level runs: an inventory without an agent
	// shows no equip animation.
	[Fact]
	public void TheStreamingStartRunsWithoutExceptions()
	{
		Assert.Empty(Level.Logged(LogType.Exception, () => { GameStart.Start("level", "streaming"); Level.Seconds(3f); }));
	}

	[Fact]
	public void AFinishedLevelSendsItsStats()
	{
		Level.Start();
		Level.Next("Thief");
		Level.Seconds(3f);
		List<string> sent = Level.Logged(LogType.Log, () => Level.Next());
		Assert.Contains("Analytics: the service is not reached from here, not sent: A_Level_1", sent);
		Assert.Contains("Analytics: the service is not reached from here, not sent: Thief_Level_1", sent);
	}

	// The menu's End Game ends the run (the player dies, the game is over), and Q on the game over starts
	// over: the run's final stats are sent.
	[Fact]
	public void AnEndedRunSendsItsFinalStats()
	{
		Level.Playable();
		GameController gc = Level.gc;
		ScreensTests.Press("Menu");
		Click(gc.menuGUI.PressedRestartGame);
		Click(gc.menuGUI.PressedYesButton);
		for (int i = 0; i < 1500 && !gc.mainGUI.questNotification.deathAnimationComplete; i++) Engine.Step();
		Assert.True(gc.mainGUI.questNotification.gameIsOver);
		List<string> sent = Level.Logged(LogType.Log, () => Level.Hold("UIExtra", 0.1f));
		Assert.True(gc.loadLevel.restartingGame);
		Assert.Contains("Analytics: the service is not reached from here, not sent: A_FinalStats_1", sent);
		Assert.Contains("Analytics: the service is not reached from here, not sent: Hobo_FinalStats_2", sent);
	}
}
