/*
 * Handles the main menu's button presses and starts hosted multiplayer games. Most handlers play a
 * menu sound and open a panel; others set yesNoType and open a shared yes/no screen whose text and
 * action depend on that key. Chunk pack choices are kept in two parallel lists, selectedChunkPacks
 * for names and selectedChunkPacksReal for the data, and are copied into session data when chosen
 * for multiplayer. Hosting runs in two steps: a button handler reads and checks the input fields,
 * then a coroutine loads any saved game, writes session data and creates the match or starts the
 * LAN host. The BeginHostMatch and BeginLANHostMatch methods close the menu panels before
 * BeginHostMatch2 runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// The same button does three different jobs. On the title screen it opens the read-this panel.
	/// In demo mode it forces player 1 to Gamepad and asks for a demo restart. Anywhere else it
	/// opens settings.
	/// </summary>
	public void PressedReadThis()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		if (titleScreen)
		{
			OpenReadThis();
			return;
		}
		if (gc.demoMode)
		{
			gc.sessionDataBig.player1Controller = "Gamepad";
			PressedRestartDemo();
			return;
		}
		OpenSettings();
	}

	public void PressedFeedbackInfo()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenFeedbackInfo();
	}

	/// <summary>
	/// Opens the feedback discussion page in the default browser through Application.OpenURL; no
	/// sound plays and no menu state changes.
	/// </summary>
	public void PressedFeedbackInfo2()
	{
		Application.OpenURL("https://steamcommunity.com/app/512900/discussions/1/350544200754984690/");
	}

	public void PressedGameStartMenu()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenGameStartMenu();
	}

	public void PressedQuickStart()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenCharSelect("QuickStart");
	}

	/// <summary>
	/// Home base, like the daily run below, is refused with the "CantDo" sound when freeVersion is
	/// set.
	/// </summary>
	public void PressedHomeBase()
	{
		if (!gc.freeVersion)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
			OpenCharSelect("HomeBase");
			return;
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
	}

	public void PressedDailyRunScreen()
	{
		if (!gc.freeVersion)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
			OpenDailyRunScreen();
			return;
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
	}

	public void PressedCreditsMenu()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenCreditsMenu();
	}

	/// <summary>
	/// Needs both a non-free version and allowLevelEditor. While the multiplayer menu is showing
	/// and a campaign or chunk packs are already chosen, the button clears that choice instead of
	/// opening the menu. It resets both session fields and chunkPackModeMult and refreshes the
	/// label.
	/// </summary>
	public void PressedCustomContentMenu()
	{
		if (!gc.freeVersion && gc.allowLevelEditor)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		}
		if (!gc.freeVersion && gc.allowLevelEditor)
		{
			if (multiplayerMenu.activeSelf && (gc.sessionDataBig.multCampaignData != null || gc.sessionDataBig.multChunkPackData != null))
			{
				gc.sessionDataBig.multCampaignData = null;
				gc.sessionDataBig.multChunkPackData = null;
				chunkPackModeMult = false;
				SetMultCustomContentText();
				return;
			}
			OpenCustomContentMenu();
			return;
		}
		else
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
		}
	}

	/// <summary>
	/// The sound and the permission use different tests, so a free build on betaBranch opens the
	/// multiplayer menu without the "OpenMenu" sound.
	/// </summary>
	public void PressedMultiplayerMenu()
	{
		if (!gc.freeVersion)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		}
		if (gc.betaBranch || !gc.freeVersion)
		{
			OpenMultiplayerMenu();
			return;
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
	}

	public void PressedMultiplayerHost()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenMultiplayerHost();
	}

	public void PressedMultiplayerJoin()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenMultiplayerJoin();
	}

	public void PressedMultiplayerLAN()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenMultiplayerLAN();
	}

	public void PressedMultiplayerSettings()
	{
	}

	public void PressedOpenLevelEditor()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		gc.loadLevel.QuitToMainMenu();
		gc.sessionDataBig.levelEditing = true;
	}

	public void PressedLoadCampaign()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenCampaignMenu();
	}

	/// <summary>
	/// Refuses the campaign when dcContent is false and any of the four character slots names one
	/// of the six listed characters. In that case the "RequiresCharacterDLC" notice is shown.
	/// </summary>
	public void PressedLoadCampaignReal(CampaignData myCampaign)
	{
		if (!gc.dcContent && (myCampaign.character == "Guard" || myCampaign.character == "Bouncer" || myCampaign.character == "Alien" || myCampaign.character == "Courier" || myCampaign.character == "MechPilot" || myCampaign.character == "Demolitionist" || myCampaign.character2 == "Guard" || myCampaign.character2 == "Bouncer" || myCampaign.character2 == "Alien" || myCampaign.character2 == "Courier" || myCampaign.character2 == "MechPilot" || myCampaign.character2 == "Demolitionist" || myCampaign.character3 == "Guard" || myCampaign.character3 == "Bouncer" || myCampaign.character3 == "Alien" || myCampaign.character3 == "Courier" || myCampaign.character3 == "MechPilot" || myCampaign.character3 == "Demolitionist" || myCampaign.character4 == "Guard" || myCampaign.character4 == "Bouncer" || myCampaign.character4 == "Alien" || myCampaign.character4 == "Courier" || myCampaign.character4 == "MechPilot" || myCampaign.character4 == "Demolitionist"))
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "RequiresCharacterDLC";
			OpenNotification();
			return;
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		// When picked for multiplayer, the campaign replaces any chunk packs, because only one
		// kind of custom content is held at a time. Both content menus are closed and character
		// select is skipped.
		if (customContentFromMultiplayer)
		{
			gc.sessionDataBig.multChunkPackData = null;
			gc.sessionDataBig.multCampaignData = myCampaign;
			SetMultCustomContentText();
			CloseCampaignMenu();
			CloseCustomContentMenu();
			return;
		}
		OpenCharSelect("QuickStart", myCampaign);
	}

	public void PressedLoadChunkPack()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenChunkPackMenu();
	}

	/// <summary>
	/// Pressing a pack toggles it. A pack already in the list with the same name and versionNum is
	/// removed; otherwise it is added. The version must match, so with A v1 selected, pressing A v2
	/// adds a second entry. selectedChunkPacks then holds "A" twice, and List.Remove by name drops
	/// only the first.
	/// </summary>
	public void PressedLoadChunkPackReal(ChunkPackData myChunkPack)
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (customContentFromMultiplayer)
		{
			bool alreadySelected = false;
			for (int i = 0; i < selectedChunkPacksReal.Count; i++)
			{
				if (selectedChunkPacksReal[i].chunkPackName == myChunkPack.chunkPackName && selectedChunkPacksReal[i].versionNum == myChunkPack.versionNum)
				{
					alreadySelected = true;
					selectedChunkPacks.Remove(selectedChunkPacksReal[i].chunkPackName);
					selectedChunkPacksReal.Remove(selectedChunkPacksReal[i]);
				}
			}
			if (!alreadySelected)
			{
				selectedChunkPacks.Add(myChunkPack.chunkPackName);
				selectedChunkPacksReal.Add(myChunkPack);
			}
			// Choosing chunk packs clears any multiplayer campaign. multChunkPackData is then
			// rebuilt from the full current selection on every press, so it always matches
			// selectedChunkPacksReal.
			gc.sessionDataBig.multCampaignData = null;
			if (gc.sessionDataBig.multChunkPackData == null)
			{
				gc.sessionDataBig.multChunkPackData = new List<ChunkPackData>();
			}
			if (gc.sessionDataBig.multChunkPackData != null)
			{
				gc.sessionDataBig.multChunkPackData.Clear();
				if (selectedChunkPacksReal != null)
				{
					for (int j = 0; j < selectedChunkPacksReal.Count; j++)
					{
						gc.sessionDataBig.multChunkPackData.Add(selectedChunkPacksReal[j]);
					}
				}
			}
			SetMultCustomContentText();
			return;
		}
		// The single-player path only updates the two selection lists. The packs are used later,
		// when PressedStartChunkPackGame passes selectedChunkPacksReal on.
		bool alreadySelectedLocal = false;
		for (int k = 0; k < selectedChunkPacksReal.Count; k++)
		{
			if (selectedChunkPacksReal[k].chunkPackName == myChunkPack.chunkPackName && selectedChunkPacksReal[k].versionNum == myChunkPack.versionNum)
			{
				alreadySelectedLocal = true;
				selectedChunkPacks.Remove(selectedChunkPacksReal[k].chunkPackName);
				selectedChunkPacksReal.Remove(selectedChunkPacksReal[k]);
			}
		}
		if (!alreadySelectedLocal)
		{
			selectedChunkPacks.Add(myChunkPack.chunkPackName);
			selectedChunkPacksReal.Add(myChunkPack);
		}
	}

	public void PressedStartChunkPackGame()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenGameTypeSelect("QuickStartCustomChunks", selectedChunkPacksReal);
	}

	public void PressedQuickStartCustom()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenChunkPackMenu();
	}

	public void PressedHomeBaseCustom()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenCharSelect("HomeBaseCustomChunks");
	}

	/// <summary>
	/// Outside the title screen and demo mode this button acts as quit-to-main-menu, and the prompt
	/// key is chosen in order. Current or past level editing is tested before tutorial, and
	/// tutorial before client. A client editing a level therefore gets "QuitToMainMenuDemo".
	/// </summary>
	public void PressedSettings()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		if (titleScreen)
		{
			OpenSettings();
			return;
		}
		if (gc.demoMode)
		{
			PressedPlayerLeave();
			return;
		}
		if (gc.demoMode || gc.levelEditing || gc.wasLevelEditing)
		{
			yesNoType = "QuitToMainMenuDemo";
		}
		else if (gc.levelType == "Tutorial")
		{
			yesNoType = "QuitToMainMenuTutorial";
		}
		else if (!gc.serverPlayer)
		{
			yesNoType = "QuitToMainMenuClient";
		}
		else
		{
			yesNoType = "QuitToMainMenu";
		}
		OpenYesNoScreen();
	}

	public void PressedSettingsGraphics()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenSettingsGraphics();
	}

	public void PressedSettingsAudio()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenSettingsAudio();
	}

	public void PressedSettingsGameplay()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenSettingsGameplay();
	}

	public void PressedSettingsLanguages()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenSettingsLanguages();
	}

	public void PressedSettingsTwitch()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenSettingsTwitch();
	}

	public void PressedControlSetup()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenControlSetup();
	}

	public void PressedControlSetup2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenControlSetup2();
	}

	public void PressedControlSetup3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		OpenControlSetup3();
	}

	/// <summary>
	/// Keyboard users get the second control setup screen; any other controller type gets the
	/// third.
	/// </summary>
	public void PressedControlBindings()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			OpenControlSetup2();
			return;
		}
		OpenControlSetup3();
	}

	/// <summary>
	/// On the title screen, with a saved game that can be resumed, this restores it; otherwise it
	/// just closes the main menu.
	/// </summary>
	public void PressedReturnToGame()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		if (titleScreen && canResumeSavedGame)
		{
			RestoreGame();
			return;
		}
		CloseMainMenu();
	}

	/// <summary>
	/// Player 1 is set to Gamepad first, so IncreaseControllerType always starts from the same
	/// value whatever was stored. genericJustClosed is raised before its coroutine starts.
	/// </summary>
	public void PressedFirstControllerSelectKeyboard()
	{
		gc.sessionDataBig.player1Controller = "Gamepad";
		if (gc.sessionDataBig.player1Controller == "Gamepad")
		{
			IncreaseControllerType();
		}
		genericJustClosed = true;
		StartCoroutine(GenericJustClosed());
		CloseFirstControllerSelect();
	}

	/// <summary>
	/// IncreaseControllerType runs only when the stored controller is not already Gamepad; this
	/// choice also closes the control setup panel.
	/// </summary>
	public void PressedFirstControllerSelectGamepad()
	{
		if (gc.sessionDataBig.player1Controller != "Gamepad")
		{
			IncreaseControllerType();
		}
		CloseControlSetup();
		CloseFirstControllerSelect();
	}

	public void PressedFirstControllerSelectConsole()
	{
		CloseFirstControllerSelectConsole();
	}

	public void PressedFirstLanguageSelectEnglish()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		CloseFirstLanguageSelect();
	}

	public void PressedFirstLanguageSelectTranslationFiles()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		IncreaseFanTranslationsOn();
		CloseFirstLanguageSelect();
	}

	/// <summary>
	/// Checks the context in order: title screen, demo, home base, tutorial, ending cinematic, then
	/// a normal run. Only the first matching case acts.
	/// </summary>
	public void PressedRestartGame()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		if (titleScreen)
		{
			PressedGameStartMenu();
			return;
		}
		if (gc.demoMode)
		{
			PressedReturnToGame();
			return;
		}
		if (gc.levelType == "HomeBase")
		{
			CloseMainMenu();
			return;
		}
		// The tutorial is marked finished, and the unlocks are saved once, before the skip prompt
		// opens. The flag therefore stays set even if the player declines.
		if (gc.levelType == "Tutorial")
		{
			if (!gc.sessionDataBig.finishedTutorial)
			{
				gc.sessionDataBig.finishedTutorial = true;
				gc.unlocks.SaveUnlockData(true);
			}
			yesNoType = "SkipTutorialPrompt";
			OpenYesNoScreen();
			return;
		}
		if (gc.cinematic && gc.cinematics.currentCinematic == "Ending")
		{
			yesNoType = "SkipEndingPrompt";
			OpenYesNoScreen();
			return;
		}
		// After the game has ended, nothing happens. During level-edit playtesting the button goes
		// back to the editor. Otherwise the end-game prompt opens only when no character select is
		// open, the quest is not over, the level is not finished and editing is off.
		if (!endedGame)
		{
			if (gc.wasLevelEditing)
			{
				CloseMainMenu();
				gc.levelEditor.ReturnToLevelEditor();
				return;
			}
			if (!gc.mainGUI.openedCharacterSelect && !gc.mainGUI.questNotification.gameIsOver && !gc.finishedLevel && !gc.levelEditing)
			{
				yesNoType = "EndGame";
				OpenYesNoScreen();
			}
		}
	}

	public void PressedRestartDemo()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		yesNoType = "RestartDemo";
		OpenYesNoScreen();
	}

	public void PressedPlayerLeave()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		yesNoType = "PlayerLeave";
		OpenYesNoScreen();
	}

	/// <summary>
	/// In demo mode this button starts a two-player game, keyboard plus gamepad, without the menu
	/// sound. Elsewhere it picks a quit prompt key the same way PressedSettings does, with the
	/// title screen tested first.
	/// </summary>
	public void PressedQuitGame()
	{
		if (gc.demoMode)
		{
			gc.sessionDataBig.player1Controller = "Keyboard";
			gc.sessionDataBig.player2Controller = "Gamepad";
			PressedStartGame(2);
			return;
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		if (titleScreen)
		{
			yesNoType = "QuitGameNoSave";
		}
		else if (gc.demoMode || gc.levelEditing || gc.wasLevelEditing)
		{
			yesNoType = "QuitGameDemo";
		}
		else if (!gc.serverPlayer)
		{
			yesNoType = "QuitGameClient";
		}
		else
		{
			yesNoType = "QuitGame";
		}
		OpenYesNoScreen();
	}

	/// <summary>
	/// Copies the prepared seed, date and character into session data. The first mutator is always
	/// added; the second and third only when not null or empty. The mutators go into both the
	/// challenge and original-challenge lists before those lists are stored on the session and the
	/// run starts as one player.
	/// </summary>
	public void PressedStartDailyRun()
	{
		gc.sessionDataBig.dailyRun = true;
		gc.sessionDataBig.dailyRunSeed = dailyRunSeed;
		gc.sessionDataBig.dailyRunDate = dailyRunDate;
		gc.sessionDataBig.newCharacter = dailyRunCharacter;
		gc.sessionDataBig.dailyRunInitialCharacter = dailyRunCharacter;
		gc.challenges.Add(dailyRunMutator);
		gc.originalChallenges.Add(dailyRunMutator);
		if (dailyRunMutator2 != "" && dailyRunMutator2 != null)
		{
			gc.challenges.Add(dailyRunMutator2);
			gc.originalChallenges.Add(dailyRunMutator2);
		}
		if (dailyRunMutator3 != "" && dailyRunMutator3 != null)
		{
			gc.challenges.Add(dailyRunMutator3);
			gc.originalChallenges.Add(dailyRunMutator3);
		}
		gc.sessionDataBig.challenges = gc.challenges;
		gc.sessionDataBig.originalChallenges = gc.originalChallenges;
		gc.SetDailyRunText();
		PressedStartGame(1);
	}

	/// <summary>
	/// Leaderboards are not reachable from here; the button only plays the "CantDo" sound.
	/// </summary>
	public void PressedDailyRunLeaderboards()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
	}

	/// <summary>
	/// Sets resumingMultGame before delegating; each validation failure in PressedStartHostMatch1
	/// clears it again.
	/// </summary>
	public void PressedResumeHostMatch()
	{
		resumingMultGame = true;
		PressedStartHostMatch();
	}

	/// <summary>
	/// When usingGDK is set, hosting first waits for the platform multiplayer privilege check;
	/// otherwise validation runs at once.
	/// </summary>
	public void PressedStartHostMatch()
	{
		if (gc.usingGDK)
		{
			StartCoroutine(PressedStartHostMatchPrivilegeCheck());
			return;
		}
		PressedStartHostMatch1();
	}

	/// <summary>
	/// Sets the privilege flag to true, waits one frame, starts the check and polls
	/// gettingMultiplayerPrivilege each frame until it reads 0. Hosting goes ahead only if both
	/// privilege flags are true; otherwise a blocked notification is shown.
	/// </summary>
	private IEnumerator PressedStartHostMatchPrivilegeCheck()
	{
		gc.gdkFunctions.hasMultiplayerPrivilege = true;
		yield return null;
		Debug.LogError("PressedStartHostMatchPrivilegeCheck");
		gc.gdkFunctions.CheckMultiplayerPrivilege(0UL);
		while (gc.gdkFunctions.gettingMultiplayerPrivilege != 0)
		{
			yield return null;
		}
		if (!gc.gdkFunctions.hasMultiplayerPrivilege || !gc.gdkFunctions.hasMultiplayerPrivilegeMajorNelson)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "JoinXboxLiveMultiplayerBlocked";
			OpenNotification();
		}
		else
		{
			PressedStartHostMatch1();
		}
		yield break;
	}

	/// <summary>
	/// A "ResumeSavedGame" level setting also turns on resuming. GameObject.Find only returns
	/// active objects, so the host panel fields must be showing when this runs.
	/// </summary>
	public void PressedStartHostMatch1()
	{
		if (levelSettingHost == "ResumeSavedGame")
		{
			resumingMultGame = true;
		}
		string hostName = GameObject.Find("HostNameField").GetComponent<InputField>().text;
		string hostPlayerName = GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text;
		string hostPassword = GameObject.Find("HostPasswordField").GetComponent<InputField>().text;
		if (hostPassword == null)
		{
			hostPassword = "";
		}
		// Player name rules apply only when the name will not later come from the platform or
		// matchmaking. The name must be 1 to 20 characters. '^', '|' and ':' are banned in both
		// names and '#' in the player name, because '^' and '#' are separators in the encoded game
		// name built later.
		if (!gc.sessionDataBig.usingSteam && !gc.consoleVersion && !gc.usingUNetMatchmaking)
		{
			if (hostPlayerName.Length > 20)
			{
				gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
				notificationType = "PlayerNameTooLong";
				OpenNotification();
				resumingMultGame = false;
				return;
			}
			if (hostPlayerName.Length == 0)
			{
				gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
				notificationType = "PlayerNameBlank";
				OpenNotification();
				resumingMultGame = false;
				return;
			}
			if (hostName.Contains("^") || hostPlayerName.Contains("^") || hostName.Contains("|") || hostPlayerName.Contains("|") || hostName.Contains(":") || hostPlayerName.Contains(":") || hostPlayerName.Contains("#"))
			{
				gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
				notificationType = "NamesCantContainChar";
				OpenNotification();
				resumingMultGame = false;
				return;
			}
		}
		// The game name is always checked, allowing 1 to 20 characters; "My Game" (7) passes, and
		// an empty field shows "GameNameBlank".
		if (hostName.Length > 20)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "GameNameTooLong";
			OpenNotification();
			resumingMultGame = false;
			return;
		}
		if (hostName.Length == 0)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "GameNameBlank";
			OpenNotification();
			resumingMultGame = false;
			return;
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		StartCoroutine(PressedStartHostMatch2(hostPlayerName, hostName, hostPassword));
	}

	/// <summary>
	/// Shows the connecting panel and, when the logo animation is on, waits each frame until the
	/// music fade finishes. Any saved game is then loaded before the names, session data and match
	/// are set up.
	/// </summary>
	private IEnumerator PressedStartHostMatch2(string myHostPlayerName, string myHostName, string myHostPassword)
	{
		currentConnectingType = "Host";
		if (gc.networkManagerB.usingNATTraversal)
		{
			OpenConnecting();
		}
		else
		{
			OpenConnecting();
		}
		if (gc.logoAnimationOn)
		{
			gc.audioHandler.MusicFade();
			while (gc.audioHandler.musicFadeCoroutine != null)
			{
				yield return null;
			}
		}
		// A streaming world loads its saved tiles only when resuming, but always moves on with a
		// "Normal" level increase.
		if (gc.streamingWorld)
		{
			if (resumingMultGame)
			{
				gc.saveLoadStreaming.LoadTiles();
				Debug.LogError("LOAD STREAMING WORLD");
			}
			gc.sessionDataBig.nextLevelType = "Normal";
			gc.loadLevel.IncreaseLevel();
		}
		else if (resumingMultGame)
		{
			gc.sessionDataBig.restoringGame = true;
			gc.saveGame.Load(false, true);
			blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;
			gc.sessionDataBig.generatingFloorText = "";
			if (gc.consoleVersion || gc.usingUWP || gc.usingGDK)
			{
				while (!gc.saveGame.loadedGame)
				{
					yield return null;
				}
			}
			gc.saveGame.loadedGame = false;
			blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;
			gc.sessionDataBig.nextLevelType = "Normal";
			gc.sessionData.gotData = true;
			gc.loadLevel.IncreaseLevel();
		}
		// On console and platform builds the typed player name is replaced by the platform user or
		// persona name.
		if (gc.consoleVersion)
		{
			myHostPlayerName = gc.consoleFunctions.GetUserName();
		}
		else if (gc.sessionDataBig.usingSteam || gc.usingUWP || gc.usingUWPFake || gc.usingGDK)
		{
			myHostPlayerName = gc.steamGog.GetPersonaName();
		}
		gc.sessionDataBig.multPlayerName = myHostPlayerName;
		gc.sessionDataBig.multGameType = "Internet";
		if (myHostPassword != "" && myHostPassword != null)
		{
			gc.sessionDataBig.passwordProtection = true;
		}
		else
		{
			gc.sessionDataBig.passwordProtection = false;
		}
		string originalGameName = myHostName;
		// UnityEngine.Random.Range with ints excludes the maximum, so the lobby number is 0 to
		// 9999998, then cast to ulong.
		gc.networkManagerB.myLobby = (ulong)UnityEngine.Random.Range(0, 9999999);
		// Builds the encoded name unless Steam alone is used, and never on console. Fields are
		// joined by '^': name, player, lobby, version, "x" if password, ID, floor, then three
		// challenge slots. With name "Fun", player "Bob", lobby 42, no password and challenges
		// ["A"], this gives "Fun^Bob^42^<version>^^<id>^<floor>^A^^^".
		if (!gc.sessionDataBig.usingSteam || gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
		{
			if (!gc.consoleVersion)
			{
				myHostName = string.Concat(new object[]
				{
					myHostName,
					"^",
					myHostPlayerName,
					"^",
					gc.networkManagerB.myLobby,
					"^",
					gc.version,
					"^",
					gc.sessionDataBig.passwordProtection ? "x" : "",
					"^",
					gc.steamGog.GetID(),
					"^",
					gc.floorNameNum,
					"^"
				});
				if (gc.challenges.Count > 0)
				{
					myHostName = myHostName + gc.challenges[0] + "^";
				}
				else
				{
					myHostName += "^";
				}
				if (gc.challenges.Count > 1)
				{
					myHostName = myHostName + gc.challenges[1] + "^";
				}
				else
				{
					myHostName += "^";
				}
				if (gc.challenges.Count > 2)
				{
					myHostName = myHostName + gc.challenges[2] + "^";
				}
				else
				{
					myHostName += "^";
				}
				// A campaign wins over chunk packs. A campaign adds "Cmp#name#version#". Chunk
				// packs add "Cpk#", then "Y#" or "N#" for the mode, then name#version pairs joined
				// by '#', then a final '#'. Packs P v1 and Q v2 with the mode off give
				// "Cpk#N#P#1#Q#2#".
				bool hasCampaign = false;
				bool hasChunkPacks = false;
				if (gc.sessionDataBig.multCampaignData != null)
				{
					hasCampaign = true;
				}
				else if (gc.sessionDataBig.multChunkPackData != null)
				{
					hasChunkPacks = true;
				}
				if (hasCampaign)
				{
					myHostName = string.Concat(new object[]
					{
						myHostName,
						"Cmp#",
						gc.sessionDataBig.multCampaignData.campaignName,
						"#",
						gc.sessionDataBig.multCampaignData.versionNum,
						"#"
					});
				}
				else if (hasChunkPacks)
				{
					string chunkPackText = "Cpk#";
					if (chunkPackModeMult)
					{
						chunkPackText += "Y#";
					}
					else
					{
						chunkPackText += "N#";
					}
					for (int i = 0; i < gc.sessionDataBig.multChunkPackData.Count; i++)
					{
						ChunkPackData chunkPackData = gc.sessionDataBig.multChunkPackData[i];
						if (i != 0)
						{
							chunkPackText += "#";
						}
						chunkPackText = string.Concat(new object[]
						{
							chunkPackText,
							chunkPackData.chunkPackName,
							"#",
							chunkPackData.versionNum
						});
					}
					myHostName = myHostName + chunkPackText + "#";
				}
			}
		}
		// The title check uses the name as typed, not the encoded one; any name containing "Game "
		// is stored as an empty title.
		gc.sessionDataBig.multInternetLevelSetting = levelSettingHost;
		if (originalGameName.Contains("Game "))
		{
			gc.sessionDataBig.multGameTitle = "";
		}
		else
		{
			gc.sessionDataBig.multGameTitle = originalGameName;
		}
		gc.sessionDataBig.multPassword = myHostPassword;
		gc.sessionDataBig.multPlayerLimit = playerLimitSetting;
		// Settings are saved, and the starting and multiplayer flags are set, before the match
		// request. On console no match is created here.
		gc.saveLoad.SaveSettings();
		startingGame = true;
		gc.multiplayerMode = true;
		if (!gc.consoleVersion)
		{
			// The Steam path is used unless UNet matchmaking is on; it receives the plain typed
			// name unless UWP or GDK caused the name to be encoded above.
			if (gc.sessionDataBig.usingSteam && !gc.usingUNetMatchmaking)
			{
				gc.networkManagerB.CreateMatchSteam(myHostName, myHostPlayerName, playerLimitSetting, myHostPassword);
			}
			else
			{
				gc.networkManagerB.CreateMatch(myHostName, myHostPlayerName, playerLimitSetting, myHostPassword);
			}
		}
		yield break;
	}

	public void PressedResumeLANHostButton()
	{
		resumingMultGame = true;
		PressedStartLANHostButton();
	}

	/// <summary>
	/// LAN hosting checks a 1 to 20 character player name and a non-blank port, but no banned
	/// characters, since no encoded name is built.
	/// </summary>
	public void PressedStartLANHostButton()
	{
		if (levelSettingLAN == "ResumeSavedGame")
		{
			resumingMultGame = true;
		}
		string playerName = GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text;
		string hostPort = GameObject.Find("LANHostPortField").GetComponent<InputField>().text;
		if (playerName.Length > 20)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "PlayerNameTooLong";
			OpenNotification();
			resumingMultGame = false;
			return;
		}
		if (playerName.Length == 0)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "PlayerNameBlank";
			OpenNotification();
			resumingMultGame = false;
			return;
		}
		if (hostPort.Length == 0)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "PortBlank";
			OpenNotification();
			resumingMultGame = false;
			return;
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		StartCoroutine(PressedStartLANHostButton2(playerName, hostPort));
	}

	/// <summary>
	/// With the logo animation on, clicks are blocked and any running fade-in is stopped. Alpha
	/// then rises by deltaTime times 6 per frame, so a screen starting at 0 goes black in about a
	/// sixth of a second. Clicks are unblocked once the music fade ends; otherwise the screen goes
	/// black at once.
	/// </summary>
	private IEnumerator PressedStartLANHostButton2(string myHostPlayerName, string myHostPort)
	{
		if (gc.logoAnimationOn)
		{
			blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;
			gc.sessionDataBig.generatingFloorText = "";
			if (fadeInCoroutine != null)
			{
				StopCoroutine(fadeInCoroutine);
			}
			gc.audioHandler.MusicFade();
			float alpha = blackScreenCanvasGroup.alpha;
			while (alpha < 1f)
			{
				alpha += Time.deltaTime * 6f;
				blackScreenCanvasGroup.alpha = Mathf.Clamp(alpha, 0f, 1f);
				yield return null;
			}
			blackScreenCanvasGroup.alpha = 1f;
			while (gc.audioHandler.musicFadeCoroutine != null)
			{
				yield return null;
			}
			blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
		else
		{
			blackScreenCanvasGroup.alpha = 1f;
		}
		if (gc.streamingWorld)
		{
			if (resumingMultGame)
			{
				gc.saveLoadStreaming.LoadTiles();
				Debug.LogError("LOAD STREAMING WORLD");
			}
			gc.sessionDataBig.nextLevelType = "Normal";
			gc.loadLevel.IncreaseLevel();
		}
		else if (resumingMultGame)
		{
			gc.sessionDataBig.restoringGame = true;
			gc.saveGame.Load(false, true);
			blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;
			gc.sessionDataBig.generatingFloorText = "";
			if (gc.consoleVersion || gc.usingUWP || gc.usingGDK)
			{
				while (!gc.saveGame.loadedGame)
				{
					yield return null;
				}
			}
			gc.saveGame.loadedGame = false;
			blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;
			gc.sessionDataBig.nextLevelType = "Normal";
			gc.sessionData.gotData = true;
			gc.loadLevel.IncreaseLevel();
		}
		// LAN games always mark passwordProtection true. The port is used as an int by the network
		// manager and kept as text in session data for saving.
		gc.sessionDataBig.multPlayerName = myHostPlayerName;
		gc.sessionDataBig.multGameType = "LAN";
		gc.sessionDataBig.passwordProtection = true;
		gc.networkManagerUWP.networkPort = int.Parse(myHostPort);
		gc.sessionDataBig.multLANPlayerName = myHostPlayerName;
		gc.sessionDataBig.multLANLevelSetting = levelSettingLAN;
		gc.sessionDataBig.multHostPort = myHostPort;
		gc.saveLoad.SaveSettings();
		// Menus are closed before StartHost is called; the black screen is hidden afterwards.
		BeginLANHostMatch();
		gc.networkManagerB.StartHost();
		blackScreen.GetComponent<CanvasGroup>().alpha = 0f;
		yield break;
	}

	/// <summary>
	/// Waits frame by frame until NetworkServer.active, then applies the selected time scale. With
	/// NAT traversal it also waits for checkedFacilitator and resets it, so the next host waits
	/// again.
	/// </summary>
	public IEnumerator CheckForHostStarted()
	{
		Debug.Log("WAITING FOR SERVER ACTIVE");
		while (!NetworkServer.active)
		{
			yield return null;
		}
		gc.mainTimeScale = gc.selectedTimeScale;
		Debug.Log("WAITING FOR FACILITOR");
		if (gc.networkManagerB.usingNATTraversal)
		{
			while (!gc.networkManagerB.checkedFacilitator)
			{
				yield return null;
			}
			Debug.Log("STOP WAITING FOR FACILITATOR");
			gc.networkManagerB.checkedFacilitator = false;
		}
		BeginHostMatch();
		yield break;
	}

	/// <summary>
	/// The internet path closes the connecting and host panels, and the LAN path below closes the
	/// LAN panel. Both then close the multiplayer, game start and main menus before
	/// BeginHostMatch2.
	/// </summary>
	public void BeginHostMatch()
	{
		CloseConnecting();
		CloseMultiplayerHost();
		CloseMultiplayerMenu();
		CloseGameStartMenu();
		CloseMainMenu();
		BeginHostMatch2();
	}

	public void BeginLANHostMatch()
	{
		CloseMultiplayerLAN();
		CloseMultiplayerMenu();
		CloseGameStartMenu();
		CloseMainMenu();
		BeginHostMatch2();
	}
}
