/*
 * Moves the menu cursor one step down for keyboard or gamepad navigation. SelectDown first handles
 * the scrollable listings (matches, campaigns, chunk packs): it advances to the next row and sets
 * the list scrollbar from that row's index. A large switch on the current selection's name then
 * picks the name of the next control plus a panel key, and gc's platform and game flags reroute
 * that order in several panels. A final step uses the panel key to choose which content object to
 * search for the named control, and it scrolls the view one step when the new selection falls
 * below scrollHelperS. curSelected and curScrollBar are the shared state that gets read and
 * replaced.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Each call moves exactly one step. By the end, text holds the target control's name and empty
	/// holds the panel key; if text stays unset, the selection does not change. Most panels wrap,
	/// so moving down from the last button returns to the first.
	/// </summary>
	public void SelectDown()
	{
		// Name of the control to select next. It stays empty when no case applies, and then the
		// whole selection block at the end is skipped.
		string text = "";
		// Panel key. Its value only chooses a branch of the final default case to decide which
		// content object is searched for text.
		string empty = "";
		// The credits screen only scrolls and never changes selection, so it moves without the
		// menu sound.
		if (curSelected.name != "DoneButtonCreditsMenu")
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		}
		// Match rows are matched by substring and then located by object identity in matchHelpers,
		// rather than by a fixed case in the switch below.
		if (curSelected.name.Contains("GameListing"))
		{
			// Finds the current row's index by comparing GameObjects. If no helper matches, this
			// block changes nothing.
			for (int i = 0; i < matchHelpers.Count; i++)
			{
				if (curSelected.gameObject == matchHelpers[i].gameObject)
				{
					// Below the last match the cursor leaves the list for the back button. The
					// listing name matches no case in the switch below, so the default branch
					// later finds that button in multiplayerJoinContent.
					if (i == matchHelpers.Count - 1)
					{
						text = "GoBackButtonMultiplayerJoin";
						empty = "MultiplayerJoin";
						break;
					}
					// Clears the hover flag of the row being left before curSelected moves to the
					// next row.
					curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
					curSelected = matchHelpers[i + 1].GetComponent<Selectable>();
					float num = matchHelpers.Count;
					float num2 = 60f;
					float num3 = 5f;
					float num4 = i + 1;
					// The 60 cancels, leaving 1 - (row - 1.5) / (count - 5), where 1 is the top of
					// the scrollbar. With 15 matches, moving to row 6 gives 1 - 4.5 / 10 = 0.55.
					// Rows 0 and 1 give values above 1, which Clamp01 cuts to 1. With five or
					// fewer matches the divisor is zero or negative, and the clamp still holds the
					// value inside 0..1.
					curScrollBar.value = Mathf.Clamp01(1f - num2 / ((num - num3) * num2) * (num4 - (num3 / 2f - 1f)));
					// Marks that the selection already moved. This name matches no case in the
					// switch below and lands in the no-op case of the final switch, after the
					// hover flag of the new row is cleared.
					text = "GameListing";
					break;
				}
			}
		}
		// Campaign rows follow the same scheme using campaignHelpers. Below the last row, the
		// cursor goes to GoBackCampaignMenu in the CampaignListings panel.
		if (curSelected.name.Contains("CampaignListing"))
		{
			for (int j = 0; j < campaignHelpers.Count; j++)
			{
				if (curSelected.gameObject == campaignHelpers[j].gameObject)
				{
					if (j == campaignHelpers.Count - 1)
					{
						text = "GoBackCampaignMenu";
						empty = "CampaignListings";
						break;
					}
					curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
					curSelected = campaignHelpers[j + 1].GetComponent<Selectable>();
					float num5 = campaignHelpers.Count;
					float num6 = 60f;
					float num7 = 5f;
					float num8 = j + 1;
					// Same mapping as for matches: 1 - (row - 1.5) / (count - 5), clamped to 0..1.
					curScrollBar.value = Mathf.Clamp01(1f - num6 / ((num5 - num7) * num6) * (num8 - (num7 / 2f - 1f)));
					text = "CampaignListing";
					break;
				}
			}
		}
		// Chunk pack rows follow the same scheme using chunkPackHelpers.
		if (curSelected.name.Contains("ChunkPackListing"))
		{
			for (int k = 0; k < chunkPackHelpers.Count; k++)
			{
				if (curSelected.gameObject == chunkPackHelpers[k].gameObject)
				{
					if (k == chunkPackHelpers.Count - 1)
					{
						// Below the last chunk pack, the target depends on
						// customContentFromMultiplayer: if set, the mode button; otherwise the
						// start button.
						if (customContentFromMultiplayer)
						{
							text = "ChunkPackModeButton";
						}
						else
						{
							text = "StartChunkPackGame";
						}
						empty = "ChunkPackListings";
						break;
					}
					curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
					curSelected = chunkPackHelpers[k + 1].GetComponent<Selectable>();
					float num9 = chunkPackHelpers.Count;
					float num10 = 60f;
					float num11 = 5f;
					float num12 = k + 1;
					curScrollBar.value = Mathf.Clamp01(1f - num10 / ((num9 - num11) * num10) * (num12 - (num11 / 2f - 1f)));
					text = "ChunkPackListing";
					break;
				}
			}
		}
		// Switches on the name as it stands now. A listing just selected above matches no case and
		// keeps the text set by its loop.
		switch (curSelected.name)
		{
		case "ResumeGame":
			// StartNewGame is skipped in the home base, for a non-server player, once the game is
			// over, after the level is finished, or while level editing.
			if (gc.levelType == "HomeBase" || !gc.serverPlayer || gc.questNotification.gameIsOver || gc.finishedLevel || gc.levelEditing)
			{
				text = "SettingsButton";
			}
			else
			{
				text = "StartNewGame";
			}
			empty = "Home";
			break;
		case "StartNewGame":
			text = "SettingsButton";
			empty = "Home";
			break;
		case "SettingsButton":
			if (gc.chineseVersion)
			{
				text = "ReadThisButton";
			}
			else
			{
				text = "ReadThisButton";
			}
			empty = "Home";
			break;
		// The Home column ends differently per build. Chinese builds go to Quit. Console builds
		// wrap to the top or go to GiveFeedback on Xbox title screens. Demo builds wrap to
		// StartNewGame. Other builds go to GiveFeedback.
		case "ReadThisButton":
			if (gc.chineseVersion)
			{
				text = "Quit";
			}
			else if (gc.consoleVersion)
			{
				// On Xbox at the title screen, GiveFeedback comes next. Otherwise, on the title
				// screen or in demo mode, ResumeGame is the top entry only if canResumeSavedGame
				// is set, else StartNewGame. Elsewhere ResumeGame is the top.
				if (titleScreen && gc.xboxVersion)
				{
					text = "GiveFeedback";
				}
				else if (titleScreen || gc.demoMode)
				{
					if (canResumeSavedGame)
					{
						text = "ResumeGame";
					}
					else
					{
						text = "StartNewGame";
					}
				}
				else
				{
					text = "ResumeGame";
				}
			}
			else if (gc.demoMode)
			{
				text = "StartNewGame";
			}
			else
			{
				text = "GiveFeedback";
			}
			empty = "Home";
			break;
		case "GiveFeedback":
			// Console builds wrap from GiveFeedback to the top entry using the same save check as
			// Quit below. Other builds continue to Quit.
			if (gc.consoleVersion)
			{
				if (titleScreen && gc.xboxVersion)
				{
					if (titleScreen || gc.demoMode)
					{
						if (canResumeSavedGame)
						{
							text = "ResumeGame";
						}
						else
						{
							text = "StartNewGame";
						}
					}
					else
					{
						text = "ResumeGame";
					}
				}
				else if (titleScreen || gc.demoMode)
				{
					if (canResumeSavedGame)
					{
						text = "ResumeGame";
					}
					else
					{
						text = "StartNewGame";
					}
				}
				else
				{
					text = "ResumeGame";
				}
			}
			else
			{
				text = "Quit";
			}
			empty = "Home";
			break;
		case "Quit":
			// Wraps to the top of Home. On the title screen or in demo mode, ResumeGame is first
			// only when canResumeSavedGame is set; otherwise StartNewGame is first.
			if (titleScreen || gc.demoMode)
			{
				if (canResumeSavedGame)
				{
					text = "ResumeGame";
				}
				else
				{
					text = "StartNewGame";
				}
			}
			else
			{
				text = "ResumeGame";
			}
			empty = "Home";
			break;
		case "QuickStartButton":
			text = "HomeBaseButton";
			empty = "GameStartMenu";
			break;
		case "HomeBaseButton":
			text = "MultiplayerMenuButton";
			empty = "GameStartMenu";
			break;
		case "MultiplayerMenuButton":
			text = "DailyRunButton";
			empty = "GameStartMenu";
			break;
		case "DailyRunButton":
			// Console and demo builds skip CustomContentMenuButton and go straight to the back
			// button.
			if (gc.consoleVersion || gc.demoMode)
			{
				text = "GoBackButtonGameStartMenu";
			}
			else
			{
				text = "CustomContentMenuButton";
			}
			empty = "GameStartMenu";
			break;
		case "CustomContentMenuButton":
			text = "GoBackButtonGameStartMenu";
			empty = "GameStartMenu";
			break;
		case "StartDailyRunButton":
			text = "GoBackButtonDailyRun";
			empty = "DailyRun";
			break;
		case "DailyRunLeaderboardsButton":
			text = "GoBackButtonDailyRun";
			empty = "DailyRun";
			break;
		case "GoBackButtonDailyRun":
			text = "StartDailyRunButton";
			empty = "DailyRun";
			break;
		case "GoBackButtonGameStartMenu":
			text = "QuickStartButton";
			empty = "GameStartMenu";
			break;
		case "MultiplayerHostButton":
			text = "MultiplayerJoinButton";
			empty = "MultiplayerMenu";
			break;
		case "MultiplayerJoinButton":
			// Console builds skip the LAN and custom content buttons.
			if (gc.consoleVersion)
			{
				text = "GoBackButtonMultiplayerMenu";
			}
			else
			{
				text = "MultiplayerLANButton";
			}
			empty = "MultiplayerMenu";
			break;
		case "MultiplayerLANButton":
			text = "MultCustomContentMenuButton";
			empty = "MultiplayerMenu";
			break;
		case "MultiplayerSettingsButton":
			text = "GoBackButtonMultiplayerMenu";
			empty = "MultiplayerMenu";
			break;
		case "MultCustomContentMenuButton":
			text = "GoBackButtonMultiplayerMenu";
			empty = "MultiplayerMenu";
			break;
		case "GoBackButtonMultiplayerMenu":
			text = "MultiplayerHostButton";
			empty = "MultiplayerMenu";
			break;
		case "HostNameButton":
			text = "HostPlayerNameButton";
			empty = "MultiplayerHost";
			break;
		case "HostPlayerNameButton":
			text = "HostPasswordButton";
			empty = "MultiplayerHost";
			break;
		case "HostPasswordButton":
			text = "PlayerLimitButton";
			empty = "MultiplayerHost";
			break;
		case "PlayerLimitButton":
			text = "LevelHostButton";
			empty = "MultiplayerHost";
			break;
		case "LevelHostButton":
			text = "StartHostMatchButton";
			empty = "MultiplayerHost";
			break;
		case "StartHostMatchButton":
			text = "GoBackButtonMultiplayerHost";
			empty = "MultiplayerHost";
			break;
		case "ResumeHostMatchButton":
			text = "GoBackButtonMultiplayerHost";
			empty = "MultiplayerHost";
			break;
		case "GoBackButtonMultiplayerHost":
			text = "HostNameButton";
			empty = "MultiplayerHost";
			break;
		case "RegionButton":
			// The join panel order depends on freeVersion and the matchmaking flags. freeVersion
			// goes from RegionButton to RefreshGamesButton. UWP, GDK and UNet builds run
			// RegionButton, MultFilterSpecific, FilterButton, then refresh.
			if (gc.freeVersion)
			{
				text = "RefreshGamesButton";
			}
			else if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
			{
				text = "MultFilterSpecific";
			}
			else
			{
				text = "FilterButton";
			}
			empty = "MultiplayerJoin";
			break;
		case "ClientPlayerNameButton":
			if (gc.freeVersion)
			{
				text = "RegionButton";
			}
			else
			{
				text = "FilterButton";
			}
			empty = "MultiplayerJoin";
			break;
		case "FilterButton":
			// UWP, GDK and UNet builds reach FilterButton after MultFilterSpecific, so they go on
			// to refresh. Galaxy builds continue from FilterButton to MultFilterSpecific.
			if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
			{
				text = "RefreshGamesButton";
			}
			else if (gc.usingGalaxy)
			{
				text = "MultFilterSpecific";
			}
			else
			{
				text = "RefreshGamesButton";
			}
			empty = "MultiplayerJoin";
			break;
		case "MultFilterSpecific":
			if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
			{
				text = "FilterButton";
			}
			else
			{
				text = "RefreshGamesButton";
			}
			empty = "MultiplayerJoin";
			break;
		case "RefreshGamesButton":
			// GameBrowserTop names no control. It is resolved below to the first match row, or to
			// the back button when there are no matches.
			text = "GameBrowserTop";
			empty = "MultiplayerJoin";
			break;
		case "GoBackButtonMultiplayerJoin":
			// The back button wraps to the first control of the join panel, which differs per
			// build and backend.
			if (gc.freeVersion)
			{
				text = "ClientPlayerNameButton";
			}
			else if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
			{
				text = "RegionButton";
			}
			else if (gc.switchVersion || forNow)
			{
				text = "FilterButton";
			}
			else if (gc.usingGalaxy)
			{
				text = "FilterButton";
			}
			else
			{
				text = "RegionButton";
			}
			empty = "MultiplayerJoin";
			break;
		case "LANPlayerNameButton":
			text = "LANHostPortButton";
			empty = "MultiplayerLAN";
			break;
		case "LANHostPortButton":
			text = "LevelLANButton";
			empty = "MultiplayerLAN";
			break;
		case "LevelLANButton":
			text = "StartLANHostButton";
			empty = "MultiplayerLAN";
			break;
		case "StartLANHostButton":
			text = "LANClientAddressButton";
			empty = "MultiplayerLAN";
			break;
		case "ResumeLANHostButton":
			text = "LANClientAddressButton";
			empty = "MultiplayerLAN";
			break;
		case "LANClientAddressButton":
			text = "LANClientPortButton";
			empty = "MultiplayerLAN";
			break;
		case "LANClientPortButton":
			text = "StartLANClientButton";
			empty = "MultiplayerLAN";
			break;
		case "StartLANClientButton":
			text = "GoBackButtonMultiplayerLAN";
			empty = "MultiplayerLAN";
			break;
		case "GoBackButtonMultiplayerLAN":
			text = "LANPlayerNameButton";
			empty = "MultiplayerLAN";
			break;
		case "GameplayButton":
			text = "ControlSetupButton";
			empty = "Settings";
			break;
		case "ControlSetupButton":
			// Console builds skip GraphicsButton.
			if (gc.consoleVersion)
			{
				text = "AudioButton";
			}
			else
			{
				text = "GraphicsButton";
			}
			empty = "Settings";
			break;
		case "GraphicsButton":
			text = "AudioButton";
			empty = "Settings";
			break;
		case "AudioButton":
			// Chinese builds end the settings column after Audio. Console builds skip
			// TwitchButton.
			if (gc.chineseVersion)
			{
				text = "DoneButtonSettings";
			}
			else if (gc.consoleVersion)
			{
				text = "LanguagesButton";
			}
			else
			{
				text = "TwitchButton";
			}
			empty = "Settings";
			break;
		case "TwitchButton":
			text = "LanguagesButton";
			empty = "Settings";
			break;
		case "LanguagesButton":
			text = "DoneButtonSettings";
			empty = "Settings";
			break;
		case "DoneButtonSettings":
			text = "GameplayButton";
			empty = "Settings";
			break;
		case "ControlBindingsButton":
			text = "ResolutionButton";
			empty = "FirstGraphics";
			break;
		case "ResolutionButton":
			text = "FullScreenButton";
			// These buttons exist both under firstGraphicsSelect and in the normal graphics panel.
			// Whether firstGraphicsSelect is active decides which one is searched.
			if (firstGraphicsSelect.activeSelf)
			{
				empty = "FirstGraphics";
			}
			else
			{
				empty = "Graphics";
			}
			break;
		case "FullScreenButton":
			text = "MonitorNumButton";
			if (firstGraphicsSelect.activeSelf)
			{
				empty = "FirstGraphics";
			}
			else
			{
				empty = "Graphics";
			}
			break;
		case "MonitorNumButton":
			// In the firstGraphicsSelect panel the column ends at the monitor button, so Done
			// comes next.
			if (firstGraphicsSelect.activeSelf)
			{
				text = "DoneButtonGraphics";
				empty = "FirstGraphics";
			}
			else
			{
				text = "LightingButton";
				empty = "Graphics";
			}
			break;
		case "LightingButton":
			text = "VSyncButton";
			empty = "Graphics";
			break;
		case "VSyncButton":
			text = "SoftwareCursorButton";
			empty = "Graphics";
			break;
		case "SoftwareCursorButton":
			text = "BorderlessWindowButton";
			empty = "Graphics";
			break;
		case "BorderlessWindowButton":
			text = "ResetDefaultsButtonGraphics";
			empty = "Graphics";
			break;
		case "ResetDefaultsButtonGraphics":
			text = "DoneButtonGraphics";
			empty = "Graphics";
			break;
		case "DoneButtonGraphics":
			if (firstGraphicsSelect.activeSelf)
			{
				text = "ControlBindingsButton";
				empty = "FirstGraphics";
			}
			else
			{
				text = "ResolutionButton";
				empty = "Graphics";
				// Wrapping to the first graphics option also resets the scrollbar to its top value
				// of 1.
				curScrollBar.value = 1f;
			}
			break;
		case "MusicVolumeButton":
			text = "SFXVolumeButton";
			empty = "Audio";
			break;
		case "SFXVolumeButton":
			// Console builds skip SoundWhenUnfocusedButton.
			if (gc.consoleVersion)
			{
				text = "ResetDefaultsButtonAudio";
			}
			else
			{
				text = "SoundWhenUnfocusedButton";
			}
			empty = "Audio";
			break;
		case "SoundWhenUnfocusedButton":
			text = "ResetDefaultsButtonAudio";
			empty = "Audio";
			break;
		case "ResetDefaultsButtonAudio":
			text = "DoneButtonAudio";
			empty = "Audio";
			break;
		case "DoneButtonAudio":
			text = "MusicVolumeButton";
			empty = "Audio";
			break;
		case "ScreenShakeButton":
			text = "FreezeFrameButton";
			empty = "Gameplay";
			break;
		case "FreezeFrameButton":
			// Chinese builds skip BloodButton. Console builds, from BloodButton, skip the
			// profanity and AlienFX buttons.
			if (gc.chineseVersion)
			{
				text = "ProfanityFilterButton";
			}
			else
			{
				text = "BloodButton";
			}
			empty = "Gameplay";
			break;
		case "BloodButton":
			if (gc.consoleVersion)
			{
				text = "FontSelectionButton";
			}
			else
			{
				text = "ProfanityFilterButton";
			}
			empty = "Gameplay";
			break;
		case "ProfanityFilterButton":
			text = "AlienFXButton";
			empty = "Gameplay";
			break;
		case "AlienFXButton":
			text = "FontSelectionButton";
			empty = "Gameplay";
			break;
		case "FontSelectionButton":
			text = "CoopCameraButton";
			empty = "Gameplay";
			break;
		case "CoopCameraButton":
			text = "FourPlayerCameraButton";
			empty = "Gameplay";
			break;
		case "FourPlayerCameraButton":
			text = "DamageNumbersButton";
			empty = "Gameplay";
			break;
		case "DamageNumbersButton":
			text = "ObjectGlowButton";
			empty = "Gameplay";
			break;
		case "ObjectGlowButton":
			text = "ShowPlayerIdentifierButton";
			empty = "Gameplay";
			break;
		case "ShowPlayerIdentifierButton":
			text = "ShowNPCIdentifierButton";
			empty = "Gameplay";
			break;
		case "ShowNPCIdentifierButton":
			text = "TimerOnButton";
			empty = "Gameplay";
			break;
		case "TimerOnButton":
			text = "MinimapButton";
			empty = "Gameplay";
			break;
		case "MinimapButton":
			text = "AutoAimButton";
			empty = "Gameplay";
			break;
		case "AutoAimButton":
			text = "AutoSortInventoryButton";
			empty = "Gameplay";
			break;
		case "AutoSortInventoryButton":
			text = "AutoEquipWeaponsButton";
			empty = "Gameplay";
			break;
		case "AutoEquipWeaponsButton":
			text = "PvpButton";
			empty = "Gameplay";
			break;
		case "PvpButton":
			text = "EndLevelTimerButton";
			empty = "Gameplay";
			break;
		case "EndLevelTimerButton":
			text = "SlowMotionMenus1PButton";
			empty = "Gameplay";
			break;
		case "SlowMotionMenus1PButton":
			text = "SlowMotionCinematic1PButton";
			empty = "Gameplay";
			break;
		case "SlowMotionCinematic1PButton":
			// Switch builds skip the save slot and delete save buttons.
			if (gc.switchVersion)
			{
				text = "ResetDefaultsButtonGameplay";
			}
			else
			{
				text = "ChangeSaveSlotButton";
			}
			empty = "Gameplay";
			break;
		case "ChangeSaveSlotButton":
			text = "DeleteSaveDataButton";
			empty = "Gameplay";
			break;
		case "DeleteSaveDataButton":
			text = "ResetDefaultsButtonGameplay";
			empty = "Gameplay";
			break;
		case "ResetDefaultsButtonGameplay":
			text = "DoneButtonGameplay";
			empty = "Gameplay";
			break;
		case "DoneButtonGameplay":
			text = "ScreenShakeButton";
			empty = "Gameplay";
			// Wrapping to ScreenShakeButton puts the gameplay scrollbar back at the top.
			curScrollBar.value = 1f;
			break;
		case "PlayerNumButton":
			text = "ControllerTypeButton";
			empty = "ControlSetup";
			break;
		case "ControllerTypeButton":
			text = "ControlSetup2Button";
			empty = "ControlSetup";
			break;
		case "ControlSetup2Button":
			text = "ControlSetup3Button";
			empty = "ControlSetup";
			break;
		case "ControlSetup3Button":
			// Console builds skip the trackpad, button image and keyboard camera speed buttons.
			if (gc.consoleVersion)
			{
				text = "CameraSpeedG1Button";
			}
			else
			{
				text = "TrackpadModeButton";
			}
			empty = "ControlSetup";
			break;
		case "TrackpadModeButton":
			text = "ButtonImagesG1Button";
			empty = "ControlSetup";
			break;
		case "ButtonImagesG1Button":
			text = "CameraSpeedKeyboardButton";
			empty = "ControlSetup";
			break;
		case "CameraSpeedKeyboardButton":
			text = "CameraSpeedG1Button";
			empty = "ControlSetup";
			break;
		case "CameraSpeedG1Button":
			text = "VibrationG1Button";
			empty = "ControlSetup";
			break;
		case "VibrationG1Button":
			text = "CameraSpeedG2Button";
			empty = "ControlSetup";
			break;
		case "CameraSpeedG2Button":
			text = "VibrationG2Button";
			empty = "ControlSetup";
			break;
		case "VibrationG2Button":
			text = "CameraSpeedG3Button";
			empty = "ControlSetup";
			break;
		case "ButtonImagesG2Button":
			text = "CameraSpeedG3Button";
			empty = "ControlSetup";
			break;
		case "CameraSpeedG3Button":
			text = "VibrationG3Button";
			empty = "ControlSetup";
			break;
		case "VibrationG3Button":
			text = "CameraSpeedG4Button";
			empty = "ControlSetup";
			break;
		case "ButtonImagesG3Button":
			text = "CameraSpeedG4Button";
			empty = "ControlSetup";
			break;
		case "CameraSpeedG4Button":
			text = "VibrationG4Button";
			empty = "ControlSetup";
			break;
		case "VibrationG4Button":
			text = "ResetDefaultsButtonControlSetup";
			empty = "ControlSetup";
			break;
		case "ButtonImagesG4Button":
			text = "ResetDefaultsButtonControlSetup";
			empty = "ControlSetup";
			break;
		case "ResetDefaultsButtonControlSetup":
			text = "DoneButtonControlSetup";
			empty = "ControlSetup";
			break;
		case "DoneButtonControlSetup":
			// The wrap target differs by build: ControlSetup3Button on console,
			// ControllerTypeButton elsewhere. The scrollbar returns to the top in both cases.
			if (gc.consoleVersion)
			{
				text = "ControlSetup3Button";
			}
			else
			{
				text = "ControllerTypeButton";
			}
			empty = "ControlSetup";
			curScrollBar.value = 1f;
			break;
		case "ResetControlsButton":
			// The gamepad bindings are entered only when the player's controller type is Gamepad.
			// Otherwise the break leaves text empty and the cursor stays where it is.
			if (!(gc.playerAgent.controllerType == "Gamepad"))
			{
				break;
			}
			// Gamepad entries sit under a GamepadControls child of controlSetupContent; see the
			// Gamepad branch in the final switch.
			text = "KeyAttack";
			empty = "Gamepad";
			break;
		case "KeyAttack":
			text = "KeyCancel";
			empty = "Gamepad";
			break;
		case "KeyCancel":
			text = "KeyInteract";
			empty = "Gamepad";
			break;
		case "KeyInteract":
			text = "KeyUseHealth";
			empty = "Gamepad";
			break;
		case "KeyUseHealth":
			text = "KeyInventory";
			empty = "Gamepad";
			break;
		case "KeyInventory":
			text = "KeyQuests";
			empty = "Gamepad";
			break;
		case "KeyQuests":
			text = "KeyStats";
			empty = "Gamepad";
			break;
		case "KeyStats":
			// The last binding switches back to the ControlSetup key, so the Done button is
			// searched directly in controlSetupContent.
			text = "DoneButtonControlSetup";
			empty = "ControlSetup";
			break;
		case "KeySelectUp":
			text = "KeySelectDown";
			empty = "Gamepad";
			break;
		case "KeySelectDown":
			text = "KeySelectLeft";
			empty = "Gamepad";
			break;
		case "KeySelectLeft":
			text = "KeySelectRight";
			empty = "Gamepad";
			break;
		case "KeySelectRight":
			text = "KeySelectNext";
			empty = "Gamepad";
			break;
		case "KeySelectNext":
			text = "KeySelectPrev";
			empty = "Gamepad";
			break;
		case "KeySelectPrev":
			text = "KeyMenuJ";
			empty = "Gamepad";
			break;
		case "KeyMenuJ":
			text = "DoneButtonControlSetup";
			empty = "ControlSetup";
			break;
		case "EnglishButton":
			text = "ChineseButton";
			empty = "Languages";
			break;
		case "ChineseButton":
			text = "GermanButton";
			empty = "Languages";
			break;
		case "GermanButton":
			text = "SpanishButton";
			empty = "Languages";
			break;
		case "SpanishButton":
			text = "BrazilianButton";
			empty = "Languages";
			break;
		case "BrazilianButton":
			text = "RussianButton";
			empty = "Languages";
			break;
		case "RussianButton":
			text = "FrenchButton";
			empty = "Languages";
			break;
		case "FrenchButton":
			text = "KoreanButton";
			empty = "Languages";
			break;
		case "KoreanButton":
			// Console builds skip FanTranslationsOnButton.
			if (gc.consoleVersion)
			{
				text = "DoneButtonLanguages";
			}
			else
			{
				text = "FanTranslationsOnButton";
			}
			empty = "Languages";
			break;
		case "FanTranslationsOnButton":
			text = "DoneButtonLanguages";
			empty = "Languages";
			break;
		case "DoneButtonLanguages":
			text = "EnglishButton";
			empty = "Languages";
			// Wrapping to EnglishButton puts the language list scrollbar back at the top.
			curScrollBar.value = 1f;
			break;
		case "TwitchOnButton":
			text = "TwitchNameButton";
			empty = "Twitch";
			break;
		case "TwitchNameButton":
			text = "TwitchChannelButton";
			empty = "Twitch";
			break;
		case "TwitchChannelButton":
			text = "TwitchOAuthButton";
			empty = "Twitch";
			break;
		case "TwitchOAuthButton":
			text = "TwitchVoteDurationButton";
			empty = "Twitch";
			break;
		case "TwitchVoteDurationButton":
			text = "TwitchTraitsButton";
			empty = "Twitch";
			break;
		case "TwitchTraitsButton":
			text = "TwitchLevelFeelingsButton";
			empty = "Twitch";
			break;
		case "TwitchLevelFeelingsButton":
			text = "TwitchRewardsButton";
			empty = "Twitch";
			break;
		case "TwitchRewardsButton":
			text = "ResetDefaultsButtonTwitch";
			empty = "Twitch";
			break;
		case "ResetDefaultsButtonTwitch":
			text = "DoneButtonTwitch";
			empty = "Twitch";
			break;
		case "DoneButtonTwitch":
			text = "TwitchOnButton";
			empty = "Twitch";
			// Wrapping to TwitchOnButton puts the Twitch settings scrollbar back at the top.
			curScrollBar.value = 1f;
			break;
		case "StartButton":
			text = "StartButton2";
			empty = "CharacterSelect";
			break;
		case "StartButton2":
			// freeVersion builds go from StartButton2 straight to StartBackButton, skipping
			// StartButton3 and StartButton4.
			if (gc.freeVersion)
			{
				text = "StartBackButton";
			}
			else
			{
				text = "StartButton3";
			}
			empty = "CharacterSelect";
			break;
		case "StartButton3":
			text = "StartButton4";
			empty = "CharacterSelect";
			break;
		case "StartButton4":
			text = "StartBackButton";
			empty = "CharacterSelect";
			break;
		case "StartBackButton":
			text = "StartButton";
			empty = "CharacterSelect";
			break;
		case "StartButtonGameType":
			text = "StartButtonGameType2";
			empty = "GameTypeSelect";
			break;
		case "StartButtonGameType2":
			text = "StartBackButtonGameType";
			empty = "GameTypeSelect";
			break;
		case "StartBackButtonGameType":
			text = "StartButtonGameType";
			empty = "GameTypeSelect";
			break;
		case "BodyType":
			text = "BodyColor";
			empty = "CharacterCreationAppearance";
			break;
		case "BodyColor":
			text = "HairType";
			empty = "CharacterCreationAppearance";
			break;
		case "HairType":
			text = "HairColor";
			empty = "CharacterCreationAppearance";
			break;
		case "HairColor":
			text = "FacialHair";
			empty = "CharacterCreationAppearance";
			break;
		case "FacialHair":
			text = "SkinColor";
			empty = "CharacterCreationAppearance";
			break;
		case "SkinColor":
			text = "LegsColor";
			empty = "CharacterCreationAppearance";
			break;
		case "LegsColor":
			text = "EyesType";
			empty = "CharacterCreationAppearance";
			break;
		case "EyesType":
			text = "EyesColor";
			empty = "CharacterCreationAppearance";
			break;
		case "EyesColor":
			text = "StartingHeadPiece";
			empty = "CharacterCreationAppearance";
			break;
		case "StartingHeadPiece":
			text = "Randomize";
			empty = "CharacterCreationAppearance";
			break;
		case "Randomize":
			text = "BodyType";
			empty = "CharacterCreationAppearance";
			break;
		case "Endurance":
			text = "Speed";
			empty = "CharacterCreationAttributes";
			break;
		case "Speed":
			text = "Strength";
			empty = "CharacterCreationAttributes";
			break;
		case "Strength":
			text = "Accuracy";
			empty = "CharacterCreationAttributes";
			break;
		case "Accuracy":
			text = "Endurance";
			empty = "CharacterCreationAttributes";
			break;
		case "CharacterName":
			text = "CharacterDescription";
			empty = "CharacterCreationBasicDetails";
			break;
		case "CharacterDescription":
			text = "CharacterName";
			empty = "CharacterCreationBasicDetails";
			break;
		case "DoneButtonCreditsMenu":
			// Each press scrolls down by 40 / ((curNumChoices - 8) * 40) = 1 / (curNumChoices -
			// 8); for example, 18 choices gives 0.1. text stays empty, so nothing is reselected.
			curScrollBar.value = Mathf.Clamp01(curScrollBar.value - 40f / ((curNumChoices - 8f) * 40f));
			break;
		case "LoadCampaignButton":
			text = "LoadChunkPackButton";
			empty = "CustomContentMenu";
			break;
		case "LoadChunkPackButton":
			text = "LevelEditorButton";
			empty = "CustomContentMenu";
			break;
		case "LevelEditorButton":
			text = "GoBackButtonCustomContentMenu";
			empty = "CustomContentMenu";
			break;
		case "GoBackButtonCustomContentMenu":
			text = "LoadCampaignButton";
			empty = "CustomContentMenu";
			break;
		case "GoBackCampaignMenu":
			text = "CampaignBrowserTop";
			empty = "CampaignListings";
			break;
		case "StartChunkPackGame":
			text = "ChunkPackModeButton";
			empty = "ChunkPackListings";
			break;
		case "ChunkPackModeButton":
			text = "GoBackChunkPackMenu";
			empty = "ChunkPackListings";
			break;
		case "GoBackChunkPackMenu":
			text = "ChunkPackBrowserTop";
			empty = "ChunkPackListings";
			break;
		}
		// Everything below runs only when a case picked a target.
		if (text != "")
		{
			// Clears the hover flag of the current control. For a listing moved above, this is the
			// newly selected row.
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			if (text == "GameBrowserTop")
			{
				// With no matches, text is rewritten to the back button. The final switch then
				// takes its default branch and finds that button in multiplayerJoinContent.
				if (matchHelpers.Count == 0)
				{
					text = "GoBackButtonMultiplayerJoin";
				}
				else
				{
					curSelected = matchHelpers[0].GetComponent<Selectable>();
				}
				float num13 = matchHelpers.Count;
				float num14 = 60f;
				float num15 = 5f;
				float num16 = 0f;
				// Row 0 gives 1 - (0 - 1.5) / (count - 5), which is above 1 for more than five
				// matches, so Clamp01 puts the scrollbar at the top.
				curScrollBar.value = Mathf.Clamp01(1f - num14 / ((num13 - num15) * num14) * (num16 - (num15 / 2f - 1f)));
			}
			if (text == "CampaignBrowserTop")
			{
				if (campaignHelpers.Count == 0)
				{
					text = "GoBackCampaignMenu";
				}
				else
				{
					curSelected = campaignHelpers[0].GetComponent<Selectable>();
				}
				float num17 = campaignHelpers.Count;
				float num18 = 60f;
				float num19 = 5f;
				float num20 = 0f;
				curScrollBar.value = Mathf.Clamp01(1f - num18 / ((num17 - num19) * num18) * (num20 - (num19 / 2f - 1f)));
			}
			if (text == "ChunkPackBrowserTop")
			{
				if (chunkPackHelpers.Count == 0)
				{
					// With no chunk packs, the cursor goes to the back button when opened from
					// multiplayer and to the start button otherwise.
					if (customContentFromMultiplayer)
					{
						text = "GoBackChunkPackMenu";
					}
					else
					{
						text = "StartChunkPackGame";
					}
				}
				else
				{
					curSelected = chunkPackHelpers[0].GetComponent<Selectable>();
				}
				float num21 = chunkPackHelpers.Count;
				float num22 = 60f;
				float num23 = 5f;
				float num24 = 0f;
				curScrollBar.value = Mathf.Clamp01(1f - num22 / ((num21 - num23) * num22) * (num24 - (num23 / 2f - 1f)));
			}
			// The list pseudo names need no lookup, because curSelected was already set or text
			// was rewritten to a real button.
			switch (text)
			{
			default:
				// The panel key chooses the content object whose child named text becomes
				// curSelected. Transform.Find with a plain name searches only direct children and
				// returns null for a missing name, which makes the chained GetComponent call
				// throw. So every target must be a direct child of its panel.
				if (empty == "Home")
				{
					// Home buttons are direct children of this MenuGUI object.
					curSelected = base.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "GameStartMenu")
				{
					curSelected = gameStartMenuContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "DailyRun")
				{
					curSelected = dailyRunScreenContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "CreditsMenu")
				{
					curSelected = creditsMenuContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "CustomContentMenu")
				{
					curSelected = customContentMenuContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "CampaignMenu")
				{
					curSelected = campaignMenuContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "ChunkPackMenu")
				{
					curSelected = chunkPackMenuContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "MultiplayerMenu")
				{
					curSelected = multiplayerMenuContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "MultiplayerHost")
				{
					curSelected = multiplayerHostContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "MultiplayerJoin")
				{
					curSelected = multiplayerJoinContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "MultiplayerLAN")
				{
					curSelected = multiplayerLANContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "MultiplayerSettings")
				{
					curSelected = multiplayerSettingsContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "Settings")
				{
					curSelected = settingsContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "ControlSetup")
				{
					curSelected = controlSetupContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "Gamepad")
				{
					// Gamepad bindings sit one level deeper, so Find runs twice.
					curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "Graphics")
				{
					curSelected = settingsGraphicsContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "FirstGraphics")
				{
					// The firstGraphicsSelect object itself is searched here, not
					// settingsGraphicsContent.
					curSelected = firstGraphicsSelect.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "Audio")
				{
					curSelected = settingsAudioContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "Gameplay")
				{
					curSelected = settingsGameplayContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "Languages")
				{
					curSelected = settingsLanguagesContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "Twitch")
				{
					curSelected = settingsTwitchContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "CharacterSelect")
				{
					curSelected = characterSelect.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "GameTypeSelect")
				{
					curSelected = gameTypeSelect.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "CharacterCreationAppearance")
				{
					curSelected = gc.mainGUI.characterCreationScript.appearance.transform.Find(text).GetComponent<Selectable>();
					// The character creation script keeps its own selection for each subpanel, so
					// it is updated along with curSelected.
					gc.mainGUI.characterCreationScript.curSelectedAppearance = curSelected;
				}
				else if (empty == "CharacterCreationAttributes")
				{
					curSelected = gc.mainGUI.characterCreationScript.attributesMenu.transform.Find(text).GetComponent<Selectable>();
					gc.mainGUI.characterCreationScript.curSelectedAttributes = curSelected;
				}
				else if (empty == "CharacterCreationBasicDetails")
				{
					curSelected = gc.mainGUI.characterCreationScript.basicDetails.transform.Find(text).GetComponent<Selectable>();
					gc.mainGUI.characterCreationScript.curSelectedBasicDetails = curSelected;
				}
				else if (empty == "CampaignListings")
				{
					// The list back buttons and bottom buttons are searched in the campaign and
					// chunk pack menu content.
					curSelected = campaignMenuContent.transform.Find(text).GetComponent<Selectable>();
				}
				else if (empty == "ChunkPackListings")
				{
					curSelected = chunkPackMenuContent.transform.Find(text).GetComponent<Selectable>();
				}
				// Outside demo mode and the three list panels, which set their scrollbar from the
				// row index, the view scrolls down one step when the new control's world y is
				// below scrollHelperS. The step is 1 / (curNumChoices - 8), the same as for
				// credits.
				if (!(gc.demoMode || empty == "MultiplayerJoin" || empty == "CampaignListings" || empty == "ChunkPackListings") && curSelected.transform.position.y < scrollHelperS.position.y && curScrollBar != null)
				{
					curScrollBar.value = Mathf.Clamp01(curScrollBar.value - 40f / ((curNumChoices - 8f) * 40f));
				}
				break;
			// These pseudo names mean curSelected was already set above, so nothing remains to do.
			case "GameBrowserTop":
			case "CampaignBrowserTop":
			case "GameListing":
			case "CampaignListing":
			case "ChunkPackBrowserTop":
			case "ChunkPackListing":
				break;
			}
		}
	}
}
