/*
 * Opens and closes the control-setup panel, the two Rewired ControlMapper binding screens, the
 * character and game-type select panels, the feedback form, the yes/no dialog and the notification
 * popup. Most Open methods clear the hover flag on the current selection, sometimes store it in
 * previousCurSelected or previousCurSelected2, and point curSelected at a default button in the
 * new panel. The matching Close method restores that selection or picks a fixed one. Closing
 * control setup writes joystick indices into session data and saves settings, and it can send the
 * title screen back to the main menu when bindings or button-image choices changed. yesNoType and
 * notificationType must be set before OpenYesNoScreen or OpenNotification, because they choose the
 * text and, on close, where focus goes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Rewired;
using Rewired.UI.ControlMapper;

public partial class MenuGUI : MonoBehaviour {

	/// <summary>
	/// Shows the control-setup panel, picks the first focused row, sizes the scroll content,
	/// refreshes every setting label and snapshots the four button-image settings so
	/// CloseControlSetup can tell whether they changed.
	/// </summary>
	public void OpenControlSetup () {
		controlSetup.SetActive (true);
		SetControllerTypeText();
		
		// curSelected must be non-null and carry a MenuButtonHelper here, or this line throws
		// before the panel is set up.
		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

		// Console builds start focus on ControlSetup3Button (the gamepad binding screen); other
		// builds start on ControllerTypeButton.
		if (gc.consoleVersion) {
			curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
		} else {
			curSelected = controlSetupContent.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
		}
		
		controlSetupContent.transform.Find("ControlSetup2Button").transform.Find("Text3").GetComponent<Text>().text = "(" + gc.nameDB.GetName("P2MustUseGamepad", "Interface") + ")";
		
		instructionText = controlSetup.transform.Find("InstructionText").GetComponent<Text>();
		// curNumChoices drives the content height at 80 units per row: console 11 rows gives 880,
		// otherwise 16 rows gives 1280. Adding or removing rows means changing these counts.
		if (gc.consoleVersion) {
			curNumChoices = 11;
		} else {
			curNumChoices = 16;
		}
		controlSetupContent.GetComponent<RectTransform>().sizeDelta = new Vector2 (0, curNumChoices*80f);
		curScrollBar = controlSetup.transform.Find("Scrollbar").GetComponent<Scrollbar>();
		// Resets the scrollbar to 1 so the list opens at the same end each time it is shown.
		curScrollBar.value = 1;
		instructionText.text = "";
		
		SetTrackpadModeText();
		SetCameraSpeedKeyboardText();
		SetCameraSpeedG1Text();
		SetCameraSpeedG2Text();
		SetCameraSpeedG3Text();
		SetCameraSpeedG4Text();
		SetVibrationG1Text();
		SetVibrationG2Text();
		SetVibrationG3Text();
		SetVibrationG4Text();
		
		SetButtonImagesG1Text();
		SetButtonImagesG2Text();
		SetButtonImagesG3Text();
		SetButtonImagesG4Text();
		// These starting values are compared against the live ones in CloseControlSetup; they must
		// be taken after the Set...Text calls above, which run first.
		startingButtonImagesG1Setting = buttonImagesG1Setting;
		startingButtonImagesG2Setting = buttonImagesG2Setting;
		startingButtonImagesG3Setting = buttonImagesG3Setting;
		startingButtonImagesG4Setting = buttonImagesG4Setting;
	}

	/// <summary>
	/// Variant that looks up ControllerTypeButton directly under controlSetup rather than
	/// controlSetupContent, and does not resize the list or refresh the camera, vibration or
	/// button-image labels.
	/// </summary>
	public void OpenControlSetupOld () {
		controlSetup.SetActive (true);

		SetPlayerNumText();
		SetControllerTypeText();
		SetControlText();

		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		curSelected = controlSetup.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
		instructionText = controlSetup.transform.Find("InstructionText").GetComponent<Text>();
		instructionText.text = "";
	}

	/// <summary>
	/// Opens the first ControlMapper inside the ControlSetup2 container. On the first open only,
	/// each InputGridLabel text is replaced by its nameDB translation. The flag stops an already
	/// translated string from being used as a lookup key a second time.
	/// </summary>
	public void OpenControlSetup2 () {
		controlMapper.Open();
		controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(true);

		if (!translatedControlMapper) {
			translatedControlMapper = true;
			// Passing true includes inactive children, so labels on pages not yet shown are
			// translated too.
			Text[] textList = controlMapper.GetComponentsInChildren<Text>(true);
			foreach (Text childText in textList) {
				if (childText.name.Contains("InputGridLabel")) {
					childText.text = gc.nameDB.GetName(childText.text, "Interface");
				}
			}	
		}
	}


	/// <summary>
	/// Opens the second ControlMapper for gamepad bindings. Once a game has started in coop or
	/// four-player mode it shows the CantChangeControls2 notification and returns instead; a
	/// started single-player game passes through.
	/// </summary>
	public void OpenControlSetup3 () {
		if (gc.sessionDataBig.startedGame) {
			if (gc.coopMode || gc.fourPlayerMode) {
				notificationType = "CantChangeControls2";
			}
			if (gc.coopMode || gc.fourPlayerMode) {
				OpenNotification();
				return;
			}
		}
		// Never reset in this file; CloseControlSetup reads it together with titleScreen to decide
		// on a return to the main menu.
		enteredGamepadBindingsScreen = true;
		controlMapper2.Open();
		controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(true);

		if (!translatedControlMapper2) {
			translatedControlMapper2 = true;
			Text[] textList = controlMapper2.GetComponentsInChildren<Text>(true);
			foreach (Text childText in textList) {
				if (childText.name.Contains("InputGridLabel")) {
					childText.text = gc.nameDB.GetName(childText.text, "Interface");
				}
			}	
		}

		// With player 1 on keyboard, Player1Button is clicked to select that Rewired player and
		// Player0Button is hidden. Each remaining button then takes the position of the one before
		// it. The copies run from the bottom up (3 takes 2, 2 takes 1, 1 takes 0), so each one
		// reads a position that has not yet been overwritten.
		if (player1Controller == "Keyboard") {
			GameObject player0ButtonGameObject = controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player0Button").gameObject;
			GameObject player1ButtonGameObject = controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player1Button").gameObject;
			GameObject player2ButtonGameObject = controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player2Button").gameObject;
			GameObject player3ButtonGameObject = controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player3Button").gameObject;
			player1ButtonGameObject.GetComponent<CustomButton>().onClick.Invoke();
			player0ButtonGameObject.SetActive (false);
			player3ButtonGameObject.transform.position = player2ButtonGameObject.transform.position;
			player2ButtonGameObject.transform.position = player1ButtonGameObject.transform.position;
			player1ButtonGameObject.transform.position = player0ButtonGameObject.transform.position;
		} else {
			// Otherwise the mapper starts on Player0.
			controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player0Button").GetComponent<CustomButton>().onClick.Invoke();	
		}

		// On console the AssignController button is hidden, and the Calibrate and Remove buttons
		// are hidden as well after Calibrate is moved to Remove's position.
		if (gc.consoleVersion) {
			controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("ControllerGroup").transform.Find("ControllerSettingsGroup").transform.Find("ButtonLayoutGroup").transform.Find("AssignControllerButton").gameObject.SetActive (false);
			GameObject calibrateButtonGameObject = controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("ControllerGroup").transform.Find("ControllerSettingsGroup").transform.Find("ButtonLayoutGroup").transform.Find("CalibrateButton").gameObject;
			GameObject removeButtonGameObject = controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("ControllerGroup").transform.Find("ControllerSettingsGroup").transform.Find("ButtonLayoutGroup").transform.Find("RemoveButton").gameObject;
			calibrateButtonGameObject.transform.position = removeButtonGameObject.transform.position;
			removeButtonGameObject.SetActive(false);
			calibrateButtonGameObject.SetActive(false);
		}
	}
		
	/// <summary>
	/// Order matters: joystick indices are written into sessionDataBig before both save calls, so
	/// the saved settings hold the current assignment.
	/// </summary>
	public void CloseControlSetup () {
		SetJoystickAssignments();
		
		gc.saveLoad.SaveSettings();
		gc.saveLoad.SaveTechSettings();
		
		controlSetup.SetActive (false);
		// Clears the hover flag on every row that has a MenuButtonHelper, so no row stays
		// highlighted the next time the panel opens.
		foreach (Transform child in controlSetupContent.transform) {
			if (child.GetComponent<MenuButtonHelper>()) {
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		curSelected = settingsContent.transform.Find("ControlSetupButton").GetComponent<Selectable>();
		instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();
		gc.proTip.SetProTipEscText();
		
		// On the title screen, a visit to the gamepad binding screen always reloads the main menu.
		// Otherwise, if any of the four button-image settings differ from the snapshot,
		// closingAllMenus restores the snapshot values. Without closingAllMenus, the reload
		// happens only on the title screen and only when the player agent is not on keyboard. In
		// every other case nothing further happens.
		if (enteredGamepadBindingsScreen && titleScreen) {
			gc.loadLevel.QuitToMainMenu("ChangeButtonImages");
		} else if (buttonImagesG1Setting != startingButtonImagesG1Setting || buttonImagesG2Setting != startingButtonImagesG2Setting ||
					buttonImagesG3Setting != startingButtonImagesG3Setting || buttonImagesG4Setting != startingButtonImagesG4Setting) {
			if (closingAllMenus) {
				buttonImagesG1Setting = startingButtonImagesG1Setting;
				buttonImagesG2Setting = startingButtonImagesG2Setting;
				buttonImagesG3Setting = startingButtonImagesG3Setting;
				buttonImagesG4Setting = startingButtonImagesG4Setting;
			} else if (titleScreen && gc.playerAgent.controllerType != "Keyboard") {
				gc.loadLevel.QuitToMainMenu("ChangeButtonImages");
			}
		}
	}

	/// <summary>
	/// For each of the four Rewired players that owns at least one joystick, stores the index of
	/// its first joystick in ReInput's global joystick list. Players without a joystick keep their
	/// previous value.
	/// </summary>
	public void SetJoystickAssignments() {
		for (int i = 0; i < 4; i ++) {
			if (gc.playerControl.rewiredPlayer[i].controllers.Joysticks.Count > 0) {
				for (int j = 0; j < ReInput.controllers.Joysticks.Count; j ++) {
					if (gc.playerControl.rewiredPlayer[i].controllers.Joysticks[0] == ReInput.controllers.Joysticks[j]) {
						gc.sessionDataBig.joystickAssignments[i] = j;
					}
				}
			}	
		}
		// De-duplicates in player order: an index already claimed by an earlier player becomes 5
		// and is not added to the list. Player index 1 is the exception when player1Controller is
		// "Keyboard" and keeps the duplicate. Example: [0,0,0,1] becomes [0,5,5,1]; with keyboard
		// player 1, [0,0,1,2] stays unchanged.
		List<int> curJoystickAssignmentList = new List<int>();
		for (int i = 0; i < 4; i ++) {
			if (curJoystickAssignmentList.Contains(gc.sessionDataBig.joystickAssignments[i])) {
				if (player1Controller != "Keyboard" || i != 1) {
					gc.sessionDataBig.joystickAssignments[i] = 5;
				} else {
					curJoystickAssignmentList.Add(gc.sessionDataBig.joystickAssignments[i]);
				}
			} else {
				curJoystickAssignmentList.Add(gc.sessionDataBig.joystickAssignments[i]);
			}
		}
	}


	/// <summary>
	/// Writes default values into sessionDataBig and refreshes each label right after its value.
	/// Nothing is saved here; saving happens when CloseControlSetup runs.
	/// </summary>
	public void ResetDefaultsControlSetup() {
		gc.sessionDataBig.trackpadMode = false;
		SetTrackpadModeText();

		gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		SetCameraSpeedKeyboardText();
		gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		SetCameraSpeedG1Text();
		gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		SetCameraSpeedG2Text();
		gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		SetCameraSpeedG3Text();
		gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		SetCameraSpeedG4Text();
		gc.sessionDataBig.vibrationG1 = 100;
		SetVibrationG1Text();
		gc.sessionDataBig.vibrationG2 = 100;
		SetVibrationG2Text();
		gc.sessionDataBig.vibrationG3 = 100;
		SetVibrationG3Text();
		gc.sessionDataBig.vibrationG4 = 100;
		SetVibrationG4Text();

		gc.sessionDataBig.buttonImagesG1 = "Recommended";
		SetButtonImagesG1Text();
		gc.sessionDataBig.buttonImagesG2 = "Recommended";
		SetButtonImagesG2Text();
		gc.sessionDataBig.buttonImagesG3 = "Recommended";
		SetButtonImagesG3Text();
		gc.sessionDataBig.buttonImagesG4 = "Recommended";
		SetButtonImagesG4Text();
	}


	public void CloseControlSetupOld () {
	}

	/// <summary>
	/// Close(true) asks Rewired's ControlMapper to save mapping changes. If the
	/// first-graphics-select screen is active, the mapper was reached from there, so focus returns
	/// to its ControlBindings button. Otherwise focus returns to ControlSetup2Button and the
	/// panel's own instruction text.
	/// </summary>
	public void CloseControlSetup2 () {
		controlMapper.Close(true);
		controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(false);
		if (firstGraphicsSelect.activeSelf) {
			curSelected = firstGraphicsSelect.transform.Find("ControlBindings").GetComponent<Selectable>();
		} else {
			curSelected = controlSetupContent.transform.Find("ControlSetup2Button").GetComponent<Selectable>();
			instructionText = controlSetup.transform.Find("InstructionText").GetComponent<Text>();
		}
	}

	/// <summary>
	/// Same as CloseControlSetup2 but for the second mapper, returning to ControlSetup3Button.
	/// </summary>
	public void CloseControlSetup3 () {
		controlMapper2.Close(true);
		controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(false);
		if (firstGraphicsSelect.activeSelf) {
			curSelected = firstGraphicsSelect.transform.Find("ControlBindings").GetComponent<Selectable>();
		} else {
			curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
			instructionText = controlSetup.transform.Find("InstructionText").GetComponent<Text>();
		}
	}


	/// <summary>
	/// The shorter overloads pass null for the missing campaign or chunk-pack data into the
	/// three-argument form.
	/// </summary>
	public void OpenCharSelect(string menuType) {
		OpenCharSelect(menuType, null, null);
	}

	public void OpenCharSelect(string menuType, CampaignData myCampaignData) { 
		OpenCharSelect(menuType, myCampaignData, null);
	}

	public void OpenCharSelect(string menuType, List<ChunkPackData> myChunkPackData) {
		OpenCharSelect(menuType, null, myChunkPackData);
	}
	
	/// <summary>
	/// Stores the menu type and data for the start buttons and saves the current selection in
	/// previousCurSelected for CloseCharSelect to restore. OpenYesNoScreen writes the same field,
	/// so a yes/no dialog opened on top replaces it.
	/// </summary>
	public void OpenCharSelect (string menuType, CampaignData myCampaignData, List<ChunkPackData> myChunkPackData) {
		characterSelect.SetActive (true);
		charSelectType = menuType;
		curCampaignData = myCampaignData;
		curChunkPackData = myChunkPackData;
		previousCurSelected = curSelected;
		
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		
		controllerSelectText1 = characterSelect.transform.Find ("ControllerSelect1").GetComponentInChildren<Text>();
		controllerSelectText2 = characterSelect.transform.Find ("ControllerSelect2").GetComponentInChildren<Text>();
		characterSelectText1 = characterSelect.transform.Find ("CharacterSelectText1").GetComponent<Text>();
		characterSelectText2 = characterSelect.transform.Find ("CharacterSelectText2").GetComponent<Text>();
		characterSelectText1.text = newCharacter;
		// The second character label shows newCharacter2 only when player 2 has a controller;
		// otherwise it shows the localized "None".
		if (player2Controller != "None") {
			characterSelectText2.text = newCharacter2;
		} else {
			characterSelectText2.text = gc.nameDB.GetName("None", "Interface");
		}
		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

		curSelected = characterSelect.transform.Find("StartButton").GetComponent<Selectable>();

		// Free builds disable StartButton3 and StartButton4, dim their text to alpha 90 of 255,
		// and show the two SteamOnlyText labels with localized text.
		if (gc.freeVersion) {
			GameObject startButton3GameObject = characterSelect.transform.Find("StartButton3").gameObject;
			GameObject startButton4GameObject = characterSelect.transform.Find("StartButton4").gameObject;
			startButton3GameObject.GetComponent<Selectable>().interactable = false;
			startButton4GameObject.GetComponent<Selectable>().interactable = false;
			startButton3GameObject.transform.Find("Text").GetComponent<Text>().color = new Color32(255,255,255,90);
			startButton4GameObject.transform.Find("Text").GetComponent<Text>().color = new Color32(255,255,255,90);
			GameObject steamOnlyText3GameObject = characterSelect.transform.Find("SteamOnlyText3").gameObject;
			GameObject steamOnlyText4GameObject = characterSelect.transform.Find("SteamOnlyText4").gameObject;
			steamOnlyText3GameObject.SetActive(true);
			steamOnlyText4GameObject.SetActive(true);
			steamOnlyText3GameObject.GetComponent<Text>().text = gc.nameDB.GetName("Steam", "Interface");
			steamOnlyText4GameObject.GetComponent<Text>().text = gc.nameDB.GetName("Steam", "Interface");
		}
	}

	/// <summary>
	/// Plays the menu sound and then closes. CloseCharSelect itself is silent, so CloseYesNoScreen
	/// can call it without a sound.
	/// </summary>
	public void PressedCloseCharSelect() {
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		CloseCharSelect();
	}

	/// <summary>
	/// Also hides the yes/no dialog and resets the hover flags before focus returns to
	/// previousCurSelected.
	/// </summary>
	public void CloseCharSelect () {
		characterSelect.SetActive (false);
		yesNoScreen.gameObject.SetActive (false);
		
		foreach (Transform child in characterSelect.transform) {
			if (child.GetComponent<MenuButtonHelper>()) {
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
	
		curSelected = previousCurSelected;
		
		curCampaignData = null;
		// curChunkPackData holds the caller's list reference, so Clear empties that same list
		// object.
		if (curChunkPackData != null) {
			curChunkPackData.Clear();
		}
		// When the chunk-pack menu is still open before a game has started, the game-type panel is
		// shown again.
		if (chunkPackMenu.activeSelf && !gc.sessionDataBig.startedGame) {
			gameTypeSelect.SetActive(true);
		}
	}

	public void OpenGameTypeSelect(string menuType) {
		OpenGameTypeSelect(menuType, null, null);
	}

	public void OpenGameTypeSelect(string menuType, CampaignData myCampaignData) { 
		OpenGameTypeSelect(menuType, myCampaignData, null);
	}

	public void OpenGameTypeSelect(string menuType, List<ChunkPackData> myChunkPackData) {
		OpenGameTypeSelect(menuType, null, myChunkPackData);
	}
	
	/// <summary>
	/// Mirrors OpenCharSelect but saves the selection in previousCurSelected2, so this panel and
	/// the character select can be stacked without overwriting each other's saved selection.
	/// </summary>
	public void OpenGameTypeSelect (string menuType, CampaignData myCampaignData, List<ChunkPackData> myChunkPackData) {
		gameTypeSelect.SetActive (true);
		charSelectType = menuType;
		curCampaignData = myCampaignData;
		curChunkPackData = myChunkPackData;
		previousCurSelected2 = curSelected;
		
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		curSelected = gameTypeSelect.transform.Find("StartButtonGameType").GetComponent<Selectable>();
	}

	public void PressedCloseGameTypeSelect() {
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		CloseGameTypeSelect();
	}

	public void CloseGameTypeSelect () {
		gameTypeSelect.SetActive (false);
		yesNoScreen.gameObject.SetActive (false);
		
		foreach (Transform child in gameTypeSelect.transform) {
			if (child.GetComponent<MenuButtonHelper>()) {
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
	
		curSelected = previousCurSelected2;
		
		curCampaignData = null;
		if (curChunkPackData != null) {
			curChunkPackData.Clear();
		}
		// The chosen chunk-pack string is reset as well, unlike in CloseCharSelect.
		gameTypeChunkPacks = "";
	}

	/// <summary>
	/// Free non-beta builds also show the FeedbackFree object. UWP and GDK builds hide the forum
	/// and second info buttons and move the instruction to local position (0,276). JustOpened is
	/// called after this layout.
	/// </summary>
	public void OpenFeedbackForm() {
		if (gc.freeVersion && !gc.betaBranch) {
			feedbackForm.gameObject.SetActive (true);
			transform.Find("FeedbackFree").gameObject.SetActive (true);
		} else {
			feedbackForm.gameObject.SetActive (true);
		}

		if (gc.usingUWP || gc.usingUWPFake || gc.usingGDK) {
			feedbackForm.transform.Find("FeedbackForumButton").gameObject.SetActive (false);
			feedbackForm.transform.Find("FeedbackInfoButton2").gameObject.SetActive (false);
			feedbackForm.transform.Find("FeedbackInstruction").transform.localPosition = new Vector2(0,276);
		}

		feedbackForm.JustOpened();
	}

	/// <summary>
	/// Hides the same objects OpenFeedbackForm showed for the current build type.
	/// </summary>
	public void CloseFeedbackForm() {
		if (gc.freeVersion && !gc.betaBranch) {
			feedbackForm.gameObject.SetActive (false);
			transform.Find("FeedbackFree").gameObject.SetActive (false);
		} else {
			feedbackForm.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Default focus is NoButton. The empty catch lets the dialog open when curSelected is null or
	/// has no MenuButtonHelper.
	/// </summary>
	public void OpenYesNoScreen() {
		previousCurSelected = curSelected;
		yesNoScreen.gameObject.SetActive (true);
		try {
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		} catch {
		}
		yesNoScreen.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName(yesNoType, "Interface");
		curSelected = yesNoScreen.transform.Find("NoButton").GetComponent<Selectable>();
	}

	/// <summary>
	/// Picks where focus goes from yesNoType. Types not listed leave curSelected unchanged.
	/// yesNoType is cleared at the end, so the next dialog must set it again.
	/// </summary>
	public void CloseYesNoScreen () {
		yesNoScreen.gameObject.SetActive (false);
		
		foreach (Transform child in yesNoScreen.transform) {
			if (child.GetComponent<MenuButtonHelper>()) {
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}

		if (yesNoType == "EndGame") {
			curSelected = transform.Find("StartNewGame").GetComponent<Selectable>();
		} else if (yesNoType == "QuitGame" || yesNoType == "QuitGameDemo" || yesNoType == "QuitGameClient") {
			curSelected = previousCurSelected;
		} else if (yesNoType == "QuitGameNoSave") {
			curSelected = previousCurSelected;
		} else if (yesNoType == "QuitToMainMenu" || yesNoType == "QuitToMainMenuDemo" || yesNoType == "QuitToMainMenuTutorial" || yesNoType == "QuitToMainMenuClient") { 
			curSelected = transform.Find("SettingsButton").GetComponent<Selectable>();
		} else if (yesNoType == "SkipTutorialPrompt") {
			curSelected = transform.Find("StartNewGame").GetComponent<Selectable>();
		} else if (yesNoType == "SkipEndingPrompt") {
			curSelected = transform.Find("StartNewGame").GetComponent<Selectable>();
		} else if (yesNoType == "RestartDemo") {
			curSelected = transform.Find("ReadThisButton").GetComponent<Selectable>();
		} else if (yesNoType == "PlayerLeave") {
			curSelected = transform.Find("SettingsButton").GetComponent<Selectable>();
		} else if (yesNoType == "ControllerTypeWarning") {
			if (gc.consoleVersion) {
				curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
			} else {
				curSelected = controlSetupContent.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
			}
		} else if (yesNoType == "ResetControlsWarning") {
			curSelected = controlSetupContent.transform.Find("ResetControlsButton").GetComponent<Selectable>();
		} else if (yesNoType == "ChangeControlsWarning") {
			if (gc.consoleVersion) {
				curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
			} else {
				curSelected = controlSetupContent.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
			}
		} else if (yesNoType == "ResolutionRevert") {
			// Stops the countdown and clears its text. Unless dontRevertResolution was set,
			// SetResolution(1024, 768, false) is called. The flag is then reset so the next
			// confirmation starts from false.
			StopCoroutine(resolutionRevertCountdownCoroutine);
			yesNoScreen.transform.Find("CountdownText").GetComponent<Text>().text = "";
			if (dontRevertResolution == false) {
				SetResolution(1024, 768, false);
			}
			dontRevertResolution = false;
			curSelected = firstGraphicsSelect.transform.Find("DoneButtonGraphics").GetComponent<Selectable>();
		} else if (yesNoType == "CantDoSplitScreen") {
			// CloseCharSelect restores previousCurSelected, which OpenYesNoScreen overwrote, so
			// focus is then set explicitly from charSelectType: HomeBase types go to
			// HomeBaseButton, all others to QuickStartButton.
			CloseCharSelect();
			if (charSelectType.Contains("HomeBase")) {
				curSelected = gameStartMenuContent.transform.Find("HomeBaseButton").GetComponent<Selectable>();
			} else {
				curSelected = gameStartMenuContent.transform.Find("QuickStartButton").GetComponent<Selectable>();
			}
		} else if (yesNoType == "DeleteSaveDataWarning") {
			curSelected = settingsGameplayContent.transform.Find("DeleteSaveDataButton").GetComponent<Selectable>();
		} else if (yesNoType == "DeleteSaveDataWarning2") {
			curSelected = settingsGameplayContent.transform.Find("DeleteSaveDataButton").GetComponent<Selectable>();
		} else if (yesNoType == "SaveSlotWarning") {
			curSelected = settingsContent.transform.Find("GameplayButton").GetComponent<Selectable>();
		}
		yesNoType = "";
	}

	/// <summary>
	/// Opens with no extra text appended.
	/// </summary>
	public void OpenNotification() {
		OpenNotification("");
	}

	/// <summary>
	/// JoinMatchFailed keeps the previousCurSelected saved by an earlier screen instead of
	/// overwriting it. Unlike other openers, this one checks curSelected for null before clearing
	/// its hover flag.
	/// </summary>
	public void OpenNotification(string extraVar) {
		if (notificationType != "JoinMatchFailed") {
			previousCurSelected = curSelected;
		}
		notification.gameObject.SetActive (true);
		if (curSelected != null) {
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		}
		
		// TakesEffectNextLevel looks up the FanTranslationsOnButton2 entry, not its own key.
		// DifferentVersions and DifferentCustomContent append a non-empty extraVar in parentheses:
		// "v2" gives "<localized text> (v2)".
		if (notificationType == "TakesEffectNextLevel") {
			notification.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("FanTranslationsOnButton2", "Interface");
		} else if (notificationType == "DifferentVersions" && extraVar != "") {
			notification.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName(notificationType, "Interface") + " (" + extraVar + ")";
		} else if (notificationType == "DifferentCustomContent" && extraVar != "") {
			notification.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName(notificationType, "Interface") + " (" + extraVar + ")";
		} else {
			notification.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName(notificationType, "Interface");
		}

		curSelected = notification.transform.Find("OKButton").GetComponent<Selectable>();
	}

}
