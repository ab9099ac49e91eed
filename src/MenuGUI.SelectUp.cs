/*
 * Moves menu focus one step up on whichever menu panel is showing. It plays a move sound, works
 * out the name of the element above curSelected, then finds that element under the right panel and
 * makes it curSelected. The method first checks whether focus is inside one of the three scrolling
 * lists (matchHelpers, campaignHelpers, chunkPackHelpers). If it is, focus steps to the previous
 * entry and curScrollBar is recomputed directly. A switch keyed on the element name then sets
 * toSelect and fromSelect, and gc build flags reshape the chains where options differ. A final
 * block turns the "BrowserBottom" markers into the last list entry and looks up every other target
 * by name. Shared state is curSelected, curScrollBar, the helper lists and gc.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired;


#pragma warning disable 0618
#pragma warning disable 0414

public partial class MenuGUI : MonoBehaviour {
	/// <summary>
	/// Called once per upward step. A name with no matching case leaves toSelect empty, so focus
	/// stays where it is and only the move sound plays.
	/// </summary>
	public void SelectUp()
	{
		// toSelect is the name of the element to focus next. Leaving it empty skips the whole move
		// block at the end.
		string toSelect = "";
		// fromSelect names the panel whose children are searched for toSelect. If it matches none
		// of the names in the lookup chain at the end, curSelected is not reassigned there.
		string fromSelect = "";
		// The credits Done button scrolls the credits instead of moving focus, so it gets no move
		// sound.
		if (curSelected.name != "DoneButtonCreditsMenu")
			gc.audioHandler.PlayMust (gc.playerAgent, "MenuMove");
		
		// Finds the index i of curSelected in matchHelpers by GameObject identity. From the top
		// entry (i == 0), focus leaves the list for RefreshGamesButton on the join panel. From any
		// other entry it moves to entry i-1.
		if ((curSelected.name.Contains ("GameListing"))) {
			for (int i = 0; i < matchHelpers.Count; i++) {
				if (curSelected.gameObject == matchHelpers[i].gameObject) {
					if (i == 0) {
						toSelect = "RefreshGamesButton";
						fromSelect = "MultiplayerJoin";
						break;
					} else {
						// The hover flag is cleared on the entry being left, before curSelected is
						// reassigned to the previous entry.
						curSelected.GetComponent <MenuButtonHelper>().mouseEnteredSlot = false;
						curSelected = matchHelpers[i-1].GetComponent <Selectable> ();
						// "GameListing" tells the final block to keep curSelected as set here
						// instead of looking it up by name.
						toSelect = "GameListing";

						float fullText = matchHelpers.Count;
						float sliceSize = 60;

						float numSlicingsForWindow = 5;

						float selectAdj = i+1;

						// sliceSize cancels out, so value = Clamp01(1 - (selectAdj - 3.5) / (N -
						// 5)), with N the list count and selectAdj the old index plus one.
						// Example: N = 10, leaving i = 4 gives 1 - (5 - 3.5) / 5 = 0.7. Leaving i
						// = 1 gives 1.3, which clamps to 1. With exactly five entries the divisor
						// is zero, and the infinite result clamps to 0 or 1 depending on the sign
						// of selectAdj - 3.5.
						curScrollBar.value = Mathf.Clamp01(1 - sliceSize/((fullText-numSlicingsForWindow)*sliceSize) * (selectAdj - ((numSlicingsForWindow/2f)+1)));
						break;
					}
				}
			}
		}

		// Campaign list, same pattern. From the top entry, focus goes to GoBackCampaignMenu, which
		// is searched under campaignMenuContent through the "CampaignListings" branch.
		if ((curSelected.name.Contains ("CampaignListing"))) {
			for (int i = 0; i < campaignHelpers.Count; i++) {
				if (curSelected.gameObject == campaignHelpers[i].gameObject) {
					if (i == 0) {
						toSelect = "GoBackCampaignMenu";
						fromSelect = "CampaignListings";
						break;
					} else {
						curSelected.GetComponent <MenuButtonHelper>().mouseEnteredSlot = false;
						// The hover flag on the entry being left was cleared just above; focus now
						// sits on the previous campaign entry.
						curSelected = campaignHelpers[i-1].GetComponent <Selectable> ();
						toSelect = "CampaignListing";

						float fullText = campaignHelpers.Count;
						float sliceSize = 60;

						float numSlicingsForWindow = 5;

						float selectAdj = i+1;

						// Same formula as the match list, with N = campaignHelpers.Count.
						curScrollBar.value = Mathf.Clamp01(1 - sliceSize/((fullText-numSlicingsForWindow)*sliceSize) * (selectAdj - ((numSlicingsForWindow/2f)+1)));
						break;
					}
				}
			}
		}

		// Chunk pack list, same pattern. From the top entry, focus goes to GoBackChunkPackMenu
		// under chunkPackMenuContent.
		if ((curSelected.name.Contains("ChunkPackListing"))){
			for (int i = 0; i < chunkPackHelpers.Count; i++) {
				if(curSelected.gameObject == chunkPackHelpers[i].gameObject){
					if (i == 0)	{
						toSelect = "GoBackChunkPackMenu";
						fromSelect = "ChunkPackListings";
						break;
					}
					else {
						curSelected.GetComponent <MenuButtonHelper>().mouseEnteredSlot = false;
						curSelected = chunkPackHelpers[i-1].GetComponent<Selectable>();
						toSelect = "ChunkPackListing";

						float fullText = chunkPackHelpers.Count;
						float sliceSize = 60;

						float numSlicingsForWindow = 5;

						float selectAdj = i+1;

						// Same formula, with N = chunkPackHelpers.Count.
						curScrollBar.value = Mathf.Clamp01(1 - sliceSize/((fullText-numSlicingsForWindow)*sliceSize) * (selectAdj - ((numSlicingsForWindow/2f)+1)));
						break;
					}
				}
			}
		}

		// The switch reads curSelected.name after the list blocks above may have moved it. No case
		// name contains "Listing", so a list entry falls through untouched. Each case names the
		// element directly above. The top element of a panel wraps around to that panel's bottom
		// element.
		switch (curSelected.name){
		// ResumeGame is the top of the home panel. On console builds it wraps to GiveFeedback on
		// the Xbox title screen and to ReadThisButton otherwise. Other builds wrap to Quit.
		case "ResumeGame":
			if (gc.consoleVersion) {
				if (titleScreen && gc.xboxVersion)
					toSelect = "GiveFeedback";
				else
					toSelect = "ReadThisButton";

			} else {
				toSelect = "Quit";
			}
			fromSelect = "Home";

			break;
		case "StartNewGame":
			// On the title screen with no saved game to resume, StartNewGame is the top item and
			// wraps the same way ResumeGame does. In demo mode it goes to ReadThisButton.
			// Otherwise ResumeGame sits above it.
			if (titleScreen && !canResumeSavedGame) {
				if (gc.consoleVersion) {
					if (titleScreen && gc.xboxVersion)
						toSelect = "GiveFeedback";
					else
						toSelect = "ReadThisButton";

				} else {
					toSelect = "Quit";
				}
			} else if (gc.demoMode)
				toSelect = "ReadThisButton";
			else {
				toSelect = "ResumeGame";
			}
			fromSelect = "Home";
			break;
		case "SettingsButton":
			// In any of these states the chain skips StartNewGame and lands on ResumeGame.
			if (gc.levelType == "HomeBase" || !gc.serverPlayer || gc.questNotification.gameIsOver || gc.finishedLevel || gc.levelEditing)
				toSelect = "ResumeGame";
			else
				toSelect = "StartNewGame";
			fromSelect = "Home";
			break;
		case "ReadThisButton":
			toSelect = "SettingsButton";
			fromSelect = "Home";
			break;
		case "GiveFeedback":
			toSelect = "ReadThisButton";
			fromSelect = "Home";
			break;
		case "Quit":
			// Chinese and console builds both go to ReadThisButton, skipping GiveFeedback. Other
			// builds go to GiveFeedback.
			if (gc.chineseVersion) {
				toSelect = "ReadThisButton";
			} else if (gc.consoleVersion) {
				toSelect = "ReadThisButton";
			} else {
				toSelect = "GiveFeedback";
			}
			fromSelect = "Home";
			break;
		case "QuickStartButton":
			// The top of the game start menu wraps to its go-back button.
			toSelect = "GoBackButtonGameStartMenu";
			fromSelect = "GameStartMenu";
			break;
		case "HomeBaseButton":
			toSelect = "QuickStartButton";
			fromSelect = "GameStartMenu";
			break;
		case "MultiplayerMenuButton":
			toSelect = "HomeBaseButton";
			fromSelect = "GameStartMenu";
			break;
		case "DailyRunButton":
			toSelect = "MultiplayerMenuButton";
			fromSelect = "GameStartMenu";
			break;
		case "CustomContentMenuButton":
			toSelect = "DailyRunButton";
			fromSelect = "GameStartMenu";
			break;
		case "GoBackButtonGameStartMenu":
			// Console and demo builds skip CustomContentMenuButton.
			if (gc.consoleVersion || gc.demoMode)
				toSelect = "DailyRunButton";
			else
				toSelect = "CustomContentMenuButton";
			fromSelect = "GameStartMenu";
			break;
		case "StartDailyRunButton":
			toSelect = "GoBackButtonDailyRun";
			fromSelect = "DailyRun";
			break;
		case "DailyRunLeaderboardsButton":
			toSelect = "StartDailyRunButton";
			fromSelect = "DailyRun";
			break;
		// The go-back button skips DailyRunLeaderboardsButton, so going up from go-back and from
		// leaderboards both lands on StartDailyRunButton.
		case "GoBackButtonDailyRun":
			toSelect = "StartDailyRunButton";
			fromSelect = "DailyRun";
			break;
		case "MultiplayerHostButton":
			toSelect = "GoBackButtonMultiplayerMenu";
			fromSelect = "MultiplayerMenu";
			break;
		case "MultiplayerJoinButton":
			toSelect = "MultiplayerHostButton";
			fromSelect = "MultiplayerMenu";
			break;
		case "MultiplayerLANButton":
			toSelect = "MultiplayerJoinButton";
			fromSelect = "MultiplayerMenu";
			break;
		case "MultiplayerSettingsButton":
			toSelect = "MultiplayerLANButton";
			fromSelect = "MultiplayerMenu";
			break;
		// MultCustomContentMenuButton and MultiplayerSettingsButton both lead to
		// MultiplayerLANButton.
		case "MultCustomContentMenuButton":
			toSelect = "MultiplayerLANButton";
			fromSelect = "MultiplayerMenu";
			break;
		case "GoBackButtonMultiplayerMenu":
			// Console builds skip MultCustomContentMenuButton and MultiplayerLANButton and go
			// straight to MultiplayerJoinButton.
			if (gc.consoleVersion)
				toSelect = "MultiplayerJoinButton";
			else
				toSelect = "MultCustomContentMenuButton";
			fromSelect = "MultiplayerMenu";
			break;
		case "HostNameButton":
			toSelect = "GoBackButtonMultiplayerHost";
			fromSelect = "MultiplayerHost";
			break;
		case "HostPlayerNameButton":
			toSelect = "HostNameButton";
			fromSelect = "MultiplayerHost";
			break;
		case "HostPasswordButton":
			toSelect = "HostPlayerNameButton";
			fromSelect = "MultiplayerHost";
			break;
		case "PlayerLimitButton":
			toSelect = "HostPasswordButton";
			fromSelect = "MultiplayerHost";
			break;
		case "LevelHostButton":
			toSelect = "PlayerLimitButton";
			fromSelect = "MultiplayerHost";
			break;
		case "StartHostMatchButton":
			toSelect = "LevelHostButton";
			fromSelect = "MultiplayerHost";
			break;
		case "ResumeHostMatchButton":
			toSelect = "StartHostMatchButton";
			fromSelect = "MultiplayerHost";
			break;
		// The go-back button skips ResumeHostMatchButton, so it and ResumeHostMatchButton both
		// land on StartHostMatchButton.
		case "GoBackButtonMultiplayerHost":
			toSelect = "StartHostMatchButton";
			fromSelect = "MultiplayerHost";
			break;
		case "RegionButton":
			// Every branch yields the same target, so RegionButton always wraps to
			// GoBackButtonMultiplayerJoin.
			if (gc.freeVersion)
				toSelect = "GoBackButtonMultiplayerJoin";
			else if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
				toSelect = "GoBackButtonMultiplayerJoin";
			else
				toSelect = "GoBackButtonMultiplayerJoin";
			fromSelect = "MultiplayerJoin";
			break;
		case "ClientPlayerNameButton":
			toSelect = "GoBackButtonMultiplayerJoin";
			fromSelect = "MultiplayerJoin";
			break;
		case "FilterButton":
			// The flags are tested in order and the first true one wins. Free builds go to
			// ClientPlayerNameButton. UWP, GDK or UNet matchmaking goes to MultFilterSpecific.
			// Switch, forNow and Galaxy wrap to the go-back button. Anything else goes to
			// RegionButton.
			if (gc.freeVersion)
				toSelect = "ClientPlayerNameButton";
			else if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
				toSelect = "MultFilterSpecific";
			else if (gc.switchVersion || forNow) {
				toSelect = "GoBackButtonMultiplayerJoin";
			}
			else if (gc.usingGalaxy)
				toSelect = "GoBackButtonMultiplayerJoin";
			else
				toSelect = "RegionButton";
			fromSelect = "MultiplayerJoin";
			break;
		case "MultFilterSpecific":
			// Under UWP, GDK or UNet the join chain runs Refresh → Filter → MultFilterSpecific →
			// Region → go-back. Other builds put MultFilterSpecific directly below FilterButton.
			if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
				toSelect = "RegionButton";
			else
				toSelect = "FilterButton";
			fromSelect = "MultiplayerJoin";
			break;
		case "RefreshGamesButton":
			if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
				toSelect = "FilterButton";
			else if (gc.usingGalaxy)
				toSelect = "MultFilterSpecific";
			else
				toSelect = "FilterButton";
			fromSelect = "MultiplayerJoin";
			break;
		case "GoBackButtonMultiplayerJoin":
			// GameBrowserBottom is a marker, not a real element. The final block turns it into the
			// last match entry, or into a join button when the list is empty. Going up from the
			// join panel's go-back button therefore enters the match list from the bottom.
			toSelect = "GameBrowserBottom";
			fromSelect = "MultiplayerJoin";
			break;
		case "LANPlayerNameButton":
			toSelect = "GoBackButtonMultiplayerLAN";
			fromSelect = "MultiplayerLAN";
			break;
		case "LANHostPortButton":
			toSelect = "LANPlayerNameButton";
			fromSelect = "MultiplayerLAN";
			break;
		case "LevelLANButton":
			toSelect = "LANHostPortButton";
			fromSelect = "MultiplayerLAN";
			break;
		case "StartLANHostButton":
			toSelect = "LevelLANButton";
			fromSelect = "MultiplayerLAN";
			break;
		case "ResumeLANHostButton":
			toSelect = "StartLANHostButton";
			fromSelect = "MultiplayerLAN";
			break;
		// LANClientAddressButton skips ResumeLANHostButton, so both of them lead to
		// StartLANHostButton.
		case "LANClientAddressButton":
			toSelect = "StartLANHostButton";
			fromSelect = "MultiplayerLAN";
			break;
		case "LANClientPortButton":
			toSelect = "LANClientAddressButton";
			fromSelect = "MultiplayerLAN";
			break;
		case "StartLANClientButton":
			toSelect = "LANClientPortButton";
			fromSelect = "MultiplayerLAN";
			break;
		case "GoBackButtonMultiplayerLAN":
			toSelect = "StartLANClientButton";
			fromSelect = "MultiplayerLAN";
			break;
		// The top of the settings panel wraps to DoneButtonSettings.
		case "GameplayButton":
			toSelect = "DoneButtonSettings";
			fromSelect = "Settings";
			break;
		case "ControlSetupButton":
			toSelect = "GameplayButton";
			fromSelect = "Settings";
			break;
		case "GraphicsButton":
			toSelect = "ControlSetupButton";
			fromSelect = "Settings";
			break;
		case "AudioButton":
			// Console builds skip GraphicsButton.
			if (gc.consoleVersion)
				toSelect = "ControlSetupButton";
			else
				toSelect = "GraphicsButton";
			fromSelect = "Settings";
			break;
		case "TwitchButton":
			toSelect = "AudioButton";
			fromSelect = "Settings";
			break;
		case "LanguagesButton":
			// Console builds skip TwitchButton.
			if (gc.consoleVersion)
				toSelect = "AudioButton";
			else
				toSelect = "TwitchButton";
			fromSelect = "Settings";
			break;
		case "DoneButtonSettings":
			// Chinese builds skip LanguagesButton.
			if (gc.chineseVersion) {
				toSelect = "AudioButton";
			} else
				toSelect = "LanguagesButton";
			fromSelect = "Settings";
			break;
		// ControlBindingsButton is the top of the first-time graphics panel (firstGraphicsSelect)
		// and wraps to that panel's Done button.
		case "ControlBindingsButton":
			toSelect = "DoneButtonGraphics";
			fromSelect = "FirstGraphics";
			break;
		case "ResolutionButton":
			// ResolutionButton exists in both graphics panels. firstGraphicsSelect.activeSelf
			// tells which panel is showing, and so which container is searched. In the full
			// Graphics panel this button is the top item: it wraps to Done and resets the scroll
			// bar to 0.
			if (firstGraphicsSelect.activeSelf) {
				toSelect = "ControlBindingsButton";
				fromSelect = "FirstGraphics";
			} else {
				toSelect = "DoneButtonGraphics";
				fromSelect = "Graphics";
				curScrollBar.value = 0;
			}
			break;
		case "FullScreenButton":
			toSelect = "ResolutionButton";
			// Same split between the two graphics panels as for ResolutionButton; only the
			// container to search changes.
			if (firstGraphicsSelect.activeSelf)
				fromSelect = "FirstGraphics";
			else
				fromSelect = "Graphics";
			break;
		case "MonitorNumButton":
			toSelect = "FullScreenButton";
			if (firstGraphicsSelect.activeSelf)
				fromSelect = "FirstGraphics";
			else
				fromSelect = "Graphics";
			break;
		case "LightingButton":
			toSelect = "MonitorNumButton";
			fromSelect = "Graphics";
			break;
		case "VSyncButton":
			toSelect = "LightingButton";
			fromSelect = "Graphics";
			break;
		case "SoftwareCursorButton":
			toSelect = "VSyncButton";
			fromSelect = "Graphics";
			break;
		case "BorderlessWindowButton":
			toSelect = "SoftwareCursorButton";
			fromSelect = "Graphics";
			break;
		case "ResetDefaultsButtonGraphics":
			toSelect = "BorderlessWindowButton";
			fromSelect = "Graphics";
			break;
		case "DoneButtonGraphics":
			// In the first-time panel, Done sits right below MonitorNumButton. The full panel puts
			// ResetDefaultsButtonGraphics there instead.
			if (firstGraphicsSelect.activeSelf) {
				fromSelect = "FirstGraphics";
				toSelect = "MonitorNumButton";
			} else {
				toSelect = "ResetDefaultsButtonGraphics";
				fromSelect = "Graphics";
			}
			break;
		case "MusicVolumeButton":
			toSelect = "DoneButtonAudio";
			fromSelect = "Audio";
			break;
		case "SFXVolumeButton":
			toSelect = "MusicVolumeButton";
			fromSelect = "Audio";
			break;
		case "SoundWhenUnfocusedButton":
			toSelect = "SFXVolumeButton";
			fromSelect = "Audio";
			break;
		case "ResetDefaultsButtonAudio":
			// Console builds skip SoundWhenUnfocusedButton.
			if (gc.consoleVersion)
				toSelect = "SFXVolumeButton";
			else
				toSelect = "SoundWhenUnfocusedButton";
			fromSelect = "Audio";
			break;
		case "DoneButtonAudio":
			toSelect = "ResetDefaultsButtonAudio";
			fromSelect = "Audio";
			break;
		// The top of the gameplay panel wraps to Done, and the scroll bar is set to 0 along with
		// the jump.
		case "ScreenShakeButton":
			toSelect = "DoneButtonGameplay";
			fromSelect = "Gameplay";
			curScrollBar.value = 0;
			break;
		case "FreezeFrameButton":
			toSelect = "ScreenShakeButton";
			fromSelect = "Gameplay";
			break;
		case "BloodButton":
			toSelect = "FreezeFrameButton";
			fromSelect = "Gameplay";
			break;
		case "ProfanityFilterButton":
			// Chinese builds skip BloodButton.
			if (gc.chineseVersion)
				toSelect = "FreezeFrameButton";
			else
				toSelect = "BloodButton";
			fromSelect = "Gameplay";
			break;
		case "AlienFXButton":
			toSelect = "ProfanityFilterButton";
			fromSelect = "Gameplay";
			break;
		case "FontSelectionButton":
			// Four outcomes. Chinese console builds go to FreezeFrameButton, skipping Blood,
			// ProfanityFilter and AlienFX. Other Chinese builds go to AlienFX. Other console
			// builds go to Blood, skipping ProfanityFilter and AlienFX. Everything else goes to
			// AlienFX.
			if (gc.chineseVersion) {
				if (gc.consoleVersion)
					toSelect = "FreezeFrameButton";
				else
					toSelect = "AlienFXButton";
			} else {
				if (gc.consoleVersion)
					toSelect = "BloodButton";
				else
					toSelect = "AlienFXButton";
			}
			fromSelect = "Gameplay";
			break;
		case "CoopCameraButton":
			toSelect = "FontSelectionButton";
			fromSelect = "Gameplay";
			break;
		case "FourPlayerCameraButton":
			toSelect = "CoopCameraButton";
			fromSelect = "Gameplay";
			break;
		case "DamageNumbersButton":
			toSelect = "FourPlayerCameraButton";
			fromSelect = "Gameplay";
			break;
		case "ObjectGlowButton":
			toSelect = "DamageNumbersButton";
			fromSelect = "Gameplay";
			break;
		case "ShowPlayerIdentifierButton":
			toSelect = "ObjectGlowButton";
			fromSelect = "Gameplay";
			break;
		case "ShowNPCIdentifierButton":
			toSelect = "ShowPlayerIdentifierButton";
			fromSelect = "Gameplay";
			break;
		case "TimerOnButton":
			toSelect = "ShowNPCIdentifierButton";
			fromSelect = "Gameplay";
			break;
		case "MinimapButton":
			toSelect = "TimerOnButton";
			fromSelect = "Gameplay";
			break;
		case "AutoAimButton":
			toSelect = "MinimapButton";
			fromSelect = "Gameplay";
			break;
		case "AutoSortInventoryButton":
			toSelect = "AutoAimButton";
			fromSelect = "Gameplay";
			break;
		case "AutoEquipWeaponsButton":
			toSelect = "AutoSortInventoryButton";
			fromSelect = "Gameplay";
			break;
		case "PvpButton":
			toSelect = "AutoEquipWeaponsButton";
			fromSelect = "Gameplay";
			break;
		case "EndLevelTimerButton":
			toSelect = "PvpButton";
			fromSelect = "Gameplay";
			break;
		case "SlowMotionMenus1PButton":
			toSelect = "EndLevelTimerButton";
			fromSelect = "Gameplay";
			break;
		case "SlowMotionCinematic1PButton":
			toSelect = "SlowMotionMenus1PButton";
			fromSelect = "Gameplay";
			break;
		case "ChangeSaveSlotButton":
			toSelect = "SlowMotionCinematic1PButton";
			fromSelect = "Gameplay";
			break;
		case "DeleteSaveDataButton":
			toSelect = "ChangeSaveSlotButton";
			fromSelect = "Gameplay";
			break;
		case "ResetDefaultsButtonGameplay":
			// Switch builds skip ChangeSaveSlotButton and DeleteSaveDataButton.
			if (gc.switchVersion)
				toSelect = "SlowMotionCinematic1PButton";
			else
				toSelect = "DeleteSaveDataButton";
			fromSelect = "Gameplay";
			break;
		case "DoneButtonGameplay":
			toSelect = "ResetDefaultsButtonGameplay";
			fromSelect = "Gameplay";
			break;
		case "PlayerNumButton":
			// PlayerNumButton moves only when the controller type is "Gamepad". Otherwise toSelect
			// stays empty and focus does not move.
			if (gc.playerAgent.controllerType == "Gamepad") {


				toSelect = "DoneButtonControlSetup";
				fromSelect = "ControlSetup";
			}
			break;
		case "ControllerTypeButton":
			// ControllerTypeButton is the top of this panel. It wraps to Done and resets the
			// scroll bar to 0.
			toSelect = "DoneButtonControlSetup";
			fromSelect = "ControlSetup";
			curScrollBar.value = 0;

			break;
		case "ControlSetup2Button":
			toSelect = "ControllerTypeButton";
			fromSelect = "ControlSetup";
			break;
		case "ControlSetup3Button":
			// On console builds, ControlSetup3Button is the top item, so it wraps to Done and
			// resets the scroll bar.
			if (gc.consoleVersion)
				toSelect = "DoneButtonControlSetup";
			else
				toSelect = "ControlSetup2Button";
			fromSelect = "ControlSetup";
			if (gc.consoleVersion)
				curScrollBar.value = 0;
			break;
		case "TrackpadModeButton":
			toSelect = "ControlSetup3Button";
			fromSelect = "ControlSetup";
			break;
		case "ButtonImagesG1Button":
			toSelect = "TrackpadModeButton";
			fromSelect = "ControlSetup";
			break;
		case "CameraSpeedKeyboardButton":
			toSelect = "ButtonImagesG1Button";
			fromSelect = "ControlSetup";
			break;
		case "CameraSpeedG1Button":
			// Console builds skip the keyboard camera speed, the G1 button images and the trackpad
			// mode entries.
			if (gc.consoleVersion)
				toSelect = "ControlSetup3Button";
			else
				toSelect = "CameraSpeedKeyboardButton";
			fromSelect = "ControlSetup";
			break;
		case "VibrationG1Button":
			toSelect = "CameraSpeedG1Button";
			fromSelect = "ControlSetup";
			break;
		case "CameraSpeedG2Button":
			toSelect = "VibrationG1Button";
			fromSelect = "ControlSetup";
			break;
		case "VibrationG2Button":
			toSelect = "CameraSpeedG2Button";
			fromSelect = "ControlSetup";
			break;
		// ButtonImagesG2Button and CameraSpeedG3Button both lead to VibrationG2Button. The G3 and
		// G4 groups follow the same shape.
		case "ButtonImagesG2Button":
			toSelect = "VibrationG2Button";
			fromSelect = "ControlSetup";
			break;
		case "CameraSpeedG3Button":
			toSelect = "VibrationG2Button";
			fromSelect = "ControlSetup";
			break;
		case "VibrationG3Button":
			toSelect = "CameraSpeedG3Button";
			fromSelect = "ControlSetup";
			break;
		case "ButtonImagesG3Button":
			toSelect = "VibrationG3Button";
			fromSelect = "ControlSetup";
			break;
		case "CameraSpeedG4Button":
			toSelect = "VibrationG3Button";
			fromSelect = "ControlSetup";
			break;
		case "VibrationG4Button":
			toSelect = "CameraSpeedG4Button";
			fromSelect = "ControlSetup";
			break;
		case "ButtonImagesG4Button":
			toSelect = "VibrationG4Button";
			fromSelect = "ControlSetup";
			break;
		case "ResetDefaultsButtonControlSetup":
			// ResetDefaultsButtonControlSetup skips ButtonImagesG4Button.
			toSelect = "VibrationG4Button";
			fromSelect = "ControlSetup";
			break;
		case "DoneButtonControlSetup":
			toSelect = "ResetDefaultsButtonControlSetup";
			fromSelect = "ControlSetup";
			break;
		case "ResetControlsButton":
			// ResetControlsButton sits directly below ControllerTypeButton in controlSetupContent.
			toSelect = "ControllerTypeButton";
			fromSelect = "ControlSetup";
			break;
		case "KeyAttack":
			// KeyAttack and KeySelectUp head two separate key chains, and both go back up to
			// ResetControlsButton. The other key cases use "Gamepad", which searches inside the
			// GamepadControls child instead.
			toSelect = "ResetControlsButton";
			fromSelect = "ControlSetup";
			break;
		case "KeyCancel":
			toSelect = "KeyAttack";
			fromSelect = "Gamepad";
			break;
		case "KeyInteract":
			toSelect = "KeyCancel";
			fromSelect = "Gamepad";
			break;
		case "KeyUseHealth":
			toSelect = "KeyInteract";
			fromSelect = "Gamepad";
			break;
		case "KeyInventory":
			toSelect = "KeyUseHealth";
			fromSelect = "Gamepad";
			break;
		case "KeyQuests":
			toSelect = "KeyInventory";
			fromSelect = "Gamepad";
			break;
		case "KeyStats":
			toSelect = "KeyQuests";
			fromSelect = "Gamepad";
			break;
		case "KeySelectUp":
			toSelect = "ResetControlsButton";
			fromSelect = "ControlSetup";
			break;
		case "KeySelectDown":
			toSelect = "KeySelectUp";
			fromSelect = "Gamepad";
			break;
		case "KeySelectLeft":
			toSelect = "KeySelectDown";
			fromSelect = "Gamepad";
			break;
		case "KeySelectRight":
			toSelect = "KeySelectLeft";
			fromSelect = "Gamepad";
			break;
		case "KeySelectNext":
			toSelect = "KeySelectRight";
			fromSelect = "Gamepad";
			break;
		case "KeySelectPrev":
			toSelect = "KeySelectNext";
			fromSelect = "Gamepad";
			break;
		case "KeyMenuJ":
			toSelect = "KeySelectPrev";
			fromSelect = "Gamepad";
			break;
		// The top of the languages panel wraps to Done and resets the scroll bar.
		case "EnglishButton":
			toSelect = "DoneButtonLanguages";
			fromSelect = "Languages";
			curScrollBar.value = 0;
			break;
		case "ChineseButton":
			toSelect = "EnglishButton";
			fromSelect = "Languages";
			break;
		case "GermanButton":
			toSelect = "ChineseButton";
			fromSelect = "Languages";
			break;
		case "SpanishButton":
			toSelect = "GermanButton";
			fromSelect = "Languages";
			break;
		case "BrazilianButton":
			toSelect = "SpanishButton";
			fromSelect = "Languages";
			break;
		case "RussianButton":
			toSelect = "BrazilianButton";
			fromSelect = "Languages";
			break;
		case "FrenchButton":
			toSelect = "RussianButton";
			fromSelect = "Languages";
			break;
		case "KoreanButton":
			toSelect = "FrenchButton";
			fromSelect = "Languages";
			break;
		case "FanTranslationsOnButton":
			toSelect = "KoreanButton";
			fromSelect = "Languages";
			break;
		case "DoneButtonLanguages":
			// Console builds skip FanTranslationsOnButton.
			if (gc.consoleVersion)
				toSelect = "KoreanButton";
			else
				toSelect = "FanTranslationsOnButton";
			fromSelect = "Languages";
			break;
		// The top of the Twitch panel wraps to Done and resets the scroll bar.
		case "TwitchOnButton":
			toSelect = "DoneButtonTwitch";
			fromSelect = "Twitch";
			curScrollBar.value = 0;
			break;
		case "TwitchNameButton":
			toSelect = "TwitchOnButton";
			fromSelect = "Twitch";
			break;
		case "TwitchChannelButton":
			toSelect = "TwitchNameButton";
			fromSelect = "Twitch";
			break;
		case "TwitchOAuthButton":
			toSelect = "TwitchChannelButton";
			fromSelect = "Twitch";
			break;
		case "TwitchVoteDurationButton":
			toSelect = "TwitchOAuthButton";
			fromSelect = "Twitch";
			break;
		case "TwitchTraitsButton":
			toSelect = "TwitchVoteDurationButton";
			fromSelect = "Twitch";
			break;
		case "TwitchLevelFeelingsButton":
			toSelect = "TwitchTraitsButton";
			fromSelect = "Twitch";
			break;
		case "TwitchRewardsButton":
			toSelect = "TwitchLevelFeelingsButton";
			fromSelect = "Twitch";
			break;
		case "ResetDefaultsButtonTwitch":
			toSelect = "TwitchRewardsButton";
			fromSelect = "Twitch";
			break;
		case "DoneButtonTwitch":
			toSelect = "ResetDefaultsButtonTwitch";
			fromSelect = "Twitch";
			break;
		case "StartButton":
			// The top of character select wraps to StartBackButton.
			toSelect = "StartBackButton";
			fromSelect = "CharacterSelect";
			break;
		case "StartButton2":
			toSelect = "StartButton";
			fromSelect = "CharacterSelect";
			break;
		case "StartButton3":
			toSelect = "StartButton2";
			fromSelect = "CharacterSelect";
			break;
		case "StartButton4":
			toSelect = "StartButton3";
			fromSelect = "CharacterSelect";
			break;
		case "StartBackButton":
			// Free builds skip StartButton3 and StartButton4.
			if (gc.freeVersion)
				toSelect = "StartButton2";
			else
				toSelect = "StartButton4";
			fromSelect = "CharacterSelect";
			break;
		case "StartButtonGameType":
			// The top of game type select wraps to its back button.
			toSelect = "StartBackButtonGameType";
			fromSelect = "GameTypeSelect";
			break;
		case "StartButtonGameType2":
			toSelect = "StartButtonGameType";
			fromSelect = "GameTypeSelect";
			break;
		case "StartBackButtonGameType":
			toSelect = "StartButtonGameType2";
			fromSelect = "GameTypeSelect";
			break;
		case "BodyType":
			// BodyType is the top of the appearance list and wraps to Randomize at the bottom.
			toSelect = "Randomize";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "BodyColor":
			toSelect = "BodyType";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "HairType":
			toSelect = "BodyColor";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "HairColor":
			toSelect = "HairType";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "FacialHair":
			toSelect = "HairColor";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "SkinColor":
			toSelect = "FacialHair";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "LegsColor":
			toSelect = "SkinColor";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "EyesType":
			toSelect = "LegsColor";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "EyesColor":
			toSelect = "EyesType";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "StartingHeadPiece":
			toSelect = "EyesColor";
			fromSelect = "CharacterCreationAppearance";
			break;
			case "Randomize":
			toSelect = "StartingHeadPiece";
			fromSelect = "CharacterCreationAppearance";
			break;
		case "Endurance":
			// Endurance is the top of the attributes list and wraps to Accuracy.
			toSelect = "Accuracy";
			fromSelect = "CharacterCreationAttributes";
			break;
		case "Speed":
			toSelect = "Endurance";
			fromSelect = "CharacterCreationAttributes";
			break;
		case "Strength":
			toSelect = "Speed";
			fromSelect = "CharacterCreationAttributes";
			break;
		case "Accuracy":
			toSelect = "Strength";
			fromSelect = "CharacterCreationAttributes";
			break;
		case "CharacterName":
			// The basic details section has two fields, so moving up from either one selects the
			// other.
			toSelect = "CharacterDescription";
			fromSelect = "CharacterCreationBasicDetails";
			break;
		case "CharacterDescription":
			toSelect = "CharacterName";
			fromSelect = "CharacterCreationBasicDetails";
			break;
		case "DoneButtonCreditsMenu":
			// The credits Done button nudges the scroll bar instead of moving focus. toSelect
			// stays empty, so the final block is skipped. The step is the same expression the
			// final block uses.
			curScrollBar.value = Mathf.Clamp01(curScrollBar.value + 40/((curNumChoices-8)*40));
			break;
		case "LoadCampaignButton":
			// The top of the custom content menu wraps to its go-back button.
			toSelect = "GoBackButtonCustomContentMenu";
			fromSelect = "CustomContentMenu";
			break;
		case "LoadChunkPackButton":
			toSelect = "LoadCampaignButton";
			fromSelect = "CustomContentMenu";
			break;
		case "LevelEditorButton":
			toSelect = "LoadChunkPackButton";
			fromSelect = "CustomContentMenu";
			break;
			case "GoBackButtonCustomContentMenu":
			toSelect = "LevelEditorButton";
			fromSelect = "CustomContentMenu";
			break;
			case "GoBackCampaignMenu":
			// CampaignBrowserBottom is resolved by the final block into the last campaign entry,
			// or back to GoBackCampaignMenu when the list is empty.
			toSelect = "CampaignBrowserBottom";
			fromSelect = "CampaignListings";
			break;
			case "StartChunkPackGame":
			// With no chunk packs, the marker is skipped and focus goes straight to the go-back
			// button.
			if (chunkPackHelpers.Count == 0) {
				toSelect = "GoBackChunkPackMenu";
			} else {
				toSelect = "ChunkPackBrowserBottom";
			}
			fromSelect = "ChunkPackListings";
			break;
			case "ChunkPackModeButton":
			// When the menu was opened from multiplayer, the chain skips StartChunkPackGame and
			// enters the list from the bottom.
			if (customContentFromMultiplayer) {
				toSelect = "ChunkPackBrowserBottom";
			} else {
				toSelect = "StartChunkPackGame";
			}
			fromSelect = "ChunkPackListings";
			break;
		case "GoBackChunkPackMenu":
			if (customContentFromMultiplayer) {
				toSelect = "ChunkPackModeButton";
			} else {
				toSelect = "ChunkPackModeButton";
			}
			fromSelect = "ChunkPackListings";
			break;
		}

		// Runs only when a target was named. After a list move, curSelected is already the new
		// entry here, so the flag is cleared on that entry.
		if (toSelect != "") {
			curSelected.GetComponent <MenuButtonHelper>().mouseEnteredSlot = false;
			// For an empty match list, the marker is replaced with a real button name:
			// RegionButton on free builds, RefreshGamesButton otherwise. That name is then found
			// under multiplayerJoinContent below, because fromSelect is "MultiplayerJoin".
			if (toSelect == "GameBrowserBottom") {
				if (matchHelpers.Count == 0) {
					if (gc.freeVersion)
						toSelect = "RegionButton";
					else
						toSelect = "RefreshGamesButton";
				}
				else
					curSelected = matchHelpers[matchHelpers.Count-1].GetComponent<Selectable> ();

				float fullText = matchHelpers.Count;
				float sliceSize = 60;

				float numSlicingsForWindow = 5;

				float selectAdj = matchHelpers.Count-1;

				// The offset here is 1.5 instead of 3.5, so value = Clamp01(1 - (N - 2.5) / (N -
				// 5)). For N > 5 the fraction is above 1, so the result clamps to 0; for example,
				// N = 10 gives 1 - 7.5/5 = -0.5, which clamps to 0. An empty list gives 1 -
				// (-0.2)(-2.5) = 0.5.
				curScrollBar.value = Mathf.Clamp01(1 - sliceSize/((fullText-numSlicingsForWindow)*sliceSize) * (selectAdj - ((numSlicingsForWindow/2f)-1)));
			}

			// An empty campaign list sends focus to GoBackCampaignMenu, which is found under
			// campaignMenuContent through fromSelect "CampaignListings". Otherwise the last entry
			// is selected directly.
			if (toSelect == "CampaignBrowserBottom") {
				if (campaignHelpers.Count == 0) {
					toSelect = "GoBackCampaignMenu";
				} else {
					curSelected = campaignHelpers[campaignHelpers.Count - 1].GetComponent<Selectable> ();
				}

				float fullText = campaignHelpers.Count;
				float sliceSize = 60;

				float numSlicingsForWindow = 5;

				float selectAdj = campaignHelpers.Count-1;

				curScrollBar.value = Mathf.Clamp01(1 - sliceSize/((fullText-numSlicingsForWindow)*sliceSize) * (selectAdj - ((numSlicingsForWindow/2f)-1)));
			}

			// An empty chunk pack list sends focus to GoBackChunkPackMenu. Otherwise the last
			// entry is selected directly.
			if (toSelect == "ChunkPackBrowserBottom") {
				if (chunkPackHelpers.Count == 0) {
					toSelect = "GoBackChunkPackMenu";
				} else {
					curSelected = chunkPackHelpers[chunkPackHelpers.Count - 1].GetComponent<Selectable> ();
				}

				float fullText = chunkPackHelpers.Count;
				float sliceSize = 60;

				float numSlicingsForWindow = 5;

				float selectAdj = chunkPackHelpers.Count-1;

				curScrollBar.value = Mathf.Clamp01(1 - sliceSize/((fullText-numSlicingsForWindow)*sliceSize) * (selectAdj - ((numSlicingsForWindow/2f)-1)));
			}

			// Listing names and unresolved markers already have curSelected set to a helper
			// object, so only plain element names go through the name lookup. A marker that was
			// replaced with a button name above passes this test.
			if (toSelect != "GameBrowserBottom" && toSelect != "CampaignBrowserBottom" && toSelect != "GameListing" && toSelect != "CampaignListing" 
				&& toSelect != "ChunkPackBrowserBottom" && toSelect != "ChunkPackListing") {
				// fromSelect picks the container to search. Transform.Find with a plain name
				// searches only direct children, so toSelect must be a direct child of that
				// container. Otherwise Find returns null and the GetComponent call throws.
				if (fromSelect == "Home")
					curSelected = transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "GameStartMenu")
					curSelected = gameStartMenuContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "DailyRun")
					curSelected = dailyRunScreenContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "CreditsMenu")
					curSelected = creditsMenuContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "CustomContentMenu")
					curSelected = customContentMenuContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "CampaignMenu")
					curSelected = campaignMenuContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "ChunkPackMenu")
					curSelected = chunkPackMenuContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "MultiplayerMenu")
					curSelected = multiplayerMenuContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "MultiplayerHost")
					curSelected = multiplayerHostContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "MultiplayerJoin")
					curSelected = multiplayerJoinContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "MultiplayerLAN")
					curSelected = multiplayerLANContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "MultiplayerSettings")
					curSelected = multiplayerSettingsContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "Settings")
					curSelected = settingsContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "ControlSetup")
					curSelected = controlSetupContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "Gamepad")
					curSelected = controlSetupContent.transform.Find ("GamepadControls").transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "Graphics")
					curSelected = settingsGraphicsContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "FirstGraphics")
					curSelected = firstGraphicsSelect.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "Audio")
					curSelected = settingsAudioContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "Gameplay")
					curSelected = settingsGameplayContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "Languages")
					curSelected = settingsLanguagesContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "Twitch")
					curSelected = settingsTwitchContent.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "CharacterSelect")
					curSelected = characterSelect.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "GameTypeSelect")
					curSelected = gameTypeSelect.transform.Find (toSelect).GetComponent<Selectable> ();
				else if (fromSelect == "CharacterCreationAppearance") {
					// The character creation branches also copy the new selection into
					// characterCreationScript's own field for that section, so its record of the
					// current selection matches curSelected.
					curSelected = gc.mainGUI.characterCreationScript.appearance.transform.Find (toSelect).GetComponent<Selectable> ();
					gc.mainGUI.characterCreationScript.curSelectedAppearance = curSelected;
				} else if (fromSelect == "CharacterCreationAttributes") {
					curSelected = gc.mainGUI.characterCreationScript.attributesMenu.transform.Find (toSelect).GetComponent<Selectable> ();
					gc.mainGUI.characterCreationScript.curSelectedAttributes = curSelected;
				}
				else if (fromSelect == "CharacterCreationBasicDetails") {
					curSelected = gc.mainGUI.characterCreationScript.basicDetails.transform.Find (toSelect).GetComponent<Selectable> ();
					gc.mainGUI.characterCreationScript.curSelectedBasicDetails = curSelected;
				}
					else if (fromSelect == "CampaignListings")
					curSelected = campaignMenuContent.transform.Find (toSelect).GetComponent<Selectable> ();
					else if (fromSelect == "ChunkPackListings")
					curSelected = chunkPackMenuContent.transform.Find (toSelect).GetComponent<Selectable> ();
				
			
				// After a named move, outside demo mode, if the new element sits above
				// scrollHelperN, the scroll bar is nudged by the same step the credits case uses.
				if (!gc.demoMode && curSelected.transform.position.y > scrollHelperN.position.y && curScrollBar != null) {
					
					curScrollBar.value = Mathf.Clamp01(curScrollBar.value + 40/((curNumChoices-8)*40));
				}
			}
		}
	}
}
