// Local co-op (a second player on the same machine) and the tutorial that the first start runs.
using UnityEngine;
using Xunit;

public class CoopAndTutorialTests
{
	[Fact]
	public void StartingATwoPlayerGameMakesASecondLocalPlayer()
	{
		GameController gc = GameStart.ToMainMenu();
		gc.menuGUI.PressedQuickStart();
		// Runs five frames after quick start before pressing the two-player start.
		Engine.Run(5);
		gc.menuGUI.PressedStartGame(2);
		// Steps at most 3000 frames and stops as soon as the level is loaded and the second player
		// exists; if that never happens, the asserts below fail.
		for (int i = 0; i < 3000 && !(gc.loadComplete && gc.playerAgent2 != null); i++) Engine.Step();
		Assert.True(gc.coopMode);
		Assert.True(gc.sessionDataBig.coopMode);
		Assert.NotNull(gc.playerAgent2);
		Assert.NotSame(gc.playerAgent, gc.playerAgent2);
		// isPlayer holds the player's number, 1 for the first player and 2 for the second.
		Assert.Equal(1, gc.playerAgent.isPlayer);
		Assert.Equal(2, gc.playerAgent2.isPlayer);
		Assert.True(gc.playerAgent2.localPlayer);
		Assert.Contains(gc.playerAgent2, gc.agentList);
		// Both players are in the generated level, at its starting point.
		Assert.True(gc.loadLevel.levelChunks.Count > 0);
		Assert.True(Vector2.Distance(gc.playerAgent.transform.position, gc.startingPoint.transform.position) < 1f);
		// The second player is allowed up to 2 units from the starting point, against 1 unit for
		// the first.
		Assert.True(Vector2.Distance(gc.playerAgent2.transform.position, gc.startingPoint.transform.position) < 2f);
	}

	[Fact]
	public void SplitScreenOnAScreenFarFrom16To9AsksFirstAndStartsNothing()
	{
		GameController gc = GameStart.ToMainMenu();
		gc.sessionDataBig.splitScreenMode = "Split";
		// An aspect of 1.6 is well below 16:9, which is about 1.78.
		gc.cameraScript.GetComponent<Camera>().aspect = 1.6f;
		gc.menuGUI.PressedQuickStart();
		Engine.Run(5);
		gc.menuGUI.PressedStartGame(2);
		// After 20 frames the yes/no screen must be showing, and none of the co-op state may have
		// been set.
		Engine.Run(20);
		Assert.Equal("CantDoSplitScreen", gc.menuGUI.yesNoType);
		Assert.True(gc.menuGUI.yesNoScreen.activeSelf);
		Assert.False(gc.coopMode);
		Assert.Null(gc.playerAgent2);
	}

	[Fact]
	public void TheFirstStartRunsTheTutorialLevel()
	{
		GameController gc = SaveFiles.FirstStart();
		Assert.True(gc.menuGUI.firstStartup);
		Assert.False(gc.sessionDataBig.finishedTutorial);
		// The end of the first-start wizard (after the graphics choice).
		gc.menuGUI.FirstStartStuff();
		for (int i = 0; i < 300 && !(gc.loadComplete && gc.levelType == "Tutorial"); i++) Engine.Step();
		Assert.Equal("Tutorial", gc.levelType);
		Assert.Equal("Playerr", gc.playerAgent.name);
		Assert.True(Vector2.Distance(gc.playerAgent.transform.position, gc.startingPoint.transform.position) < 1f);
		// Waiting for the intro, which the animated logo starts.
		Assert.Equal("Move", gc.tutorial.tutorialPart);
		Assert.False(gc.sessionDataBig.finishedTutorial);
	}

	[Fact]
	public void SkippingTheTutorialCountsAsFinishedAfterARestart()
	{
		GameController gc = SaveFiles.FirstStart();
		gc.menuGUI.FirstStartStuff();
		for (int i = 0; i < 300 && !(gc.loadComplete && gc.levelType == "Tutorial"); i++) Engine.Step();
		// The restart in the tutorial shows SkipTutorialPrompt and marks the tutorial finished
		// before any answer; Settle then lets that flag be saved.
		gc.menuGUI.PressedRestartGame();
		Assert.Equal("SkipTutorialPrompt", gc.menuGUI.yesNoType);
		Assert.True(gc.sessionDataBig.finishedTutorial);
		SaveFiles.Settle();

		gc = GameStart.ToMainMenu();
		Assert.True(gc.sessionDataBig.finishedTutorial);
	}
}
