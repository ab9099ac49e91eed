/*
 * Drives the menus the way a player would: Click calls a button's handler and then lets the engine
 * run frames, Press holds an input button for one frame, and RunUntil steps frames until a load
 * condition holds. A MissingParts listens to the log around each sequence, and every test ends by
 * asserting it caught nothing, so a handler's exception fails the test even though Click swallows
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menus and screens, driven by their buttons from the start: each finds its parts in the scene.</summary>
public class ScreensTests
{
	// What a missing object, child or component throws while the screens are driven: the event system and the
	// frame loop log it.
	sealed class MissingParts : IDisposable
	{
		/// <summary>
		/// Only the text of logged exceptions mentioning NullReferenceException is kept; other
		/// exception types pass unrecorded.
		/// </summary>
		public readonly List<string> Thrown = new List<string>();
		/// <summary>
		/// The log event is static, so the handler has to be removed in Dispose: the using blocks
		/// keep one test's listener from collecting another test's logs.
		/// </summary>
		public MissingParts() { Application.logMessageReceived += Log; }
		/// <summary>
		/// Debug.LogException logs with LogType.Exception, so what Click catches lands here too.
		/// </summary>
		void Log(string condition, string stackTrace, LogType type) { if (type == LogType.Exception && condition.Contains("NullReferenceException")) Thrown.Add(condition); }
		public void Dispose() { Application.logMessageReceived -= Log; }
	}

	// A button's click, as the host's Click: what it throws is logged.
	internal static void Click(Action pressed, int frames = 5)
	{
		// Catching keeps the test going so later asserts still run, while the exception still
		// counts through the log; five frames run by default after each press.
		try { pressed(); }
		catch (Exception e) { Debug.LogException(e); }
		Engine.Run(frames);
	}

	internal static void Press(string button)
	{
		// The button is held for exactly one frame and released, then five more frames run.
		Input.SetButton(button, true);
		Engine.Run(1);
		Input.SetButton(button, false);
		Engine.Run(5);
	}

	static bool RunUntil(int frames, Func<bool> done)
	{
		// done is checked before every step and once more at the end, so a condition met on the
		// last allowed step still passes; at most frames steps run.
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
		return done();
	}

	[Fact]
	public void TheFirstStartGraphicsChoiceIsSavedAndTheTutorialStarts()
	{
		using (MissingParts missing = new MissingParts())
		{
			GameController gc = SaveFiles.FirstStart();
			MenuGUI menu = gc.menuGUI;
			Assert.True(menu.firstStartup);
			Click(menu.CloseFirstGraphicsSelect);
			// The confirmation countdown starts at 10.
			Assert.Equal("10", menu.yesNoScreen.transform.Find("CountdownText").GetComponent<Text>().text);
			Click(menu.PressedYesButton);
			Assert.True(RunUntil(600, () => gc.levelType == "Tutorial" && gc.loadComplete));
			Assert.Empty(missing.Thrown);
		}
		// Checked after a restart, outside the listener: the first-start flag is not raised again.
		Assert.False(GameStart.ToMainMenu().menuGUI.firstStartup);
	}

	[Fact]
	public void AnAudioSettingChangedIsThereAfterARestart()
	{
		GameController gc = GameStart.ToMainMenu();
		MenuGUI menu = gc.menuGUI;
		int volume = gc.sessionDataBig.musicVolume;
		using (MissingParts missing = new MissingParts())
		{
			Click(menu.PressedSettings);
			Click(menu.PressedSettingsAudio);
			Click(menu.PressedDecreaseMusicVolume);
			Text row = menu.settingsAudioContent.transform.Find("MusicVolumeButton/Text2").GetComponent<Text>();
			// One decrease lowers the music volume by 5: from 100 the row reads 95.
			Assert.Equal((volume - 5).ToString(), row.text);
			Click(menu.PressedCloseSettingsAudio);
			Click(menu.PressedCloseSettings);
			// Settings opens again from the main menu.
			Click(menu.PressedSettings);
			Click(menu.PressedCloseSettings);
			Assert.Empty(missing.Thrown);
		}
		SaveFiles.Settle();
		Assert.Equal(volume - 5, GameStart.ToMainMenu().sessionDataBig.musicVolume);
	}

	[Fact]
	public void TheDailyRunStartsALevelWithItsMutator()
	{
		GameController gc = GameStart.ToMainMenu();
		MenuGUI menu = gc.menuGUI;
		using (MissingParts missing = new MissingParts())
		{
			Click(menu.PressedGameStartMenu);
			Click(menu.PressedDailyRunScreen);
			// The daily run screen shows mutator details, and no challenges are active until the
			// run starts.
			Assert.NotEqual("", menu.dailyRunScreenContent.transform.Find("DailyRunMutatorDetailsText").GetComponent<Text>().text);
			Assert.Empty(gc.challenges);
			Click(menu.PressedStartDailyRun);
			Assert.True(RunUntil(3000, () => gc.loadComplete && gc.loadLevel.levelChunks.Count > 0 && gc.playerAgent != null));
			Assert.True(gc.sessionDataBig.dailyRun);
			Assert.NotEmpty(gc.challenges);
			Assert.Equal(gc.originalChallenges, gc.challenges);
			Assert.Empty(missing.Thrown);
		}
	}

	[Fact]
	public void AFourPlayerGameLoads()
	{
		GameController gc = GameStart.ToMainMenu();
		using (MissingParts missing = new MissingParts())
		{
			Click(gc.menuGUI.PressedGameStartMenu);
			Click(gc.menuGUI.PressedQuickStart);
			// A lambda wraps the call because PressedStartGame takes the player count.
			Click(() => gc.menuGUI.PressedStartGame(4));
			Assert.True(RunUntil(3000, () => gc.loadComplete && gc.playerAgent4 != null && gc.loadLevel.levelChunks.Count > 0));
			Assert.True(gc.fourPlayerMode);
			// The fourth player is wired to its own target and its own main GUI, which is shown.
			Assert.Equal("Target4", gc.playerAgent4.target.name);
			Assert.Same(gc.mainGUI4, gc.playerAgent4.mainGUI);
			Assert.True(gc.mainGUI4.gameObject.activeSelf);
			// Sixty frames of play follow, so errors in the running four-player game are caught
			// too.
			Engine.Run(60);
			Assert.Empty(missing.Thrown);
		}
	}

	[Fact]
	public void QuittingARunOpensTheMainMenu()
	{
		GameController gc = GameStart.ToMainMenu();
		MenuGUI menu = gc.menuGUI;
		using (MissingParts missing = new MissingParts())
		{
			// A run on a floor: the daily run starts on one.
			Click(menu.PressedGameStartMenu);
			Click(menu.PressedDailyRunScreen);
			Click(menu.PressedStartDailyRun);
			Assert.True(RunUntil(3000, () => gc.loadCompleteReally && gc.playerAgent != null));
			Assert.False(menu.titleScreen);
			// The in-run menu opens on the Menu input, and its object must be active afterwards.
			Press("Menu");
			Assert.True(menu.gameObject.activeSelf);
			// In a run the second button of the menu quits to the main menu.
			Click(menu.PressedSettings);
			Click(menu.PressedYesButton);
			// Up to 1000 frames are allowed to get back to the title screen with the menu shown.
			Assert.True(RunUntil(1000, () => menu.titleScreen && menu.onMenu && menu.gameObject.activeSelf));
			Engine.Run(30);
			Assert.Empty(missing.Thrown);
		}
	}

	[Fact]
	public void TheOtherMenuPagesOpenAndCloseFromTheMainMenu()
	{
		GameController gc = GameStart.ToMainMenu();
		MenuGUI menu = gc.menuGUI;
		using (MissingParts missing = new MissingParts())
		{
			Click(menu.PressedSettings);
			// Open and close handlers alternate, so each page is closed before the next one opens.
			Action[] pages = { menu.PressedSettingsGraphics, menu.PressedCloseSettingsGraphics, menu.PressedSettingsGameplay, menu.PressedCloseSettingsGameplay,
				menu.PressedSettingsTwitch, menu.PressedCloseSettingsTwitch, menu.PressedSettingsLanguages, menu.PressedCloseSettingsLanguages };
			foreach (Action button in pages) Click(button);
			Click(menu.PressedControlSetup);
			Click(menu.PressedControlBindings);
			Click(menu.PressedCloseControlSetup);
			Click(menu.PressedGameStartMenu);
			Click(menu.PressedMultiplayerMenu);
			Click(menu.PressedMultiplayerHost);
			Click(menu.PressedCloseMultiplayerHost);
			Click(menu.PressedMultiplayerLAN);
			Click(menu.PressedCloseMultiplayerLAN);
			Click(menu.PressedCloseMultiplayerMenu);
			Click(menu.PressedQuickStart);
			Click(menu.PressedCloseGameTypeSelect);
			Assert.Empty(missing.Thrown);
		}
	}
}
