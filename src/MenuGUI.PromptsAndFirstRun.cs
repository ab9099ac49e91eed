/*
 * Runs the menu's modal prompts (notifications, password entry, connecting, Twitch sign-in), the
 * first-run setup chain and the per-frame pause input loop. Most prompts save curSelected into
 * previousCurSelected when opened, point the selection at one of their own buttons, and restore
 * the saved selection when closed. Notifications carry a notificationType string that is set
 * before opening and read once in CloseNotification, which then resets it. First-run flows from
 * language select to controller select to graphics select with a timed resolution confirmation,
 * and FirstStartStuff ends the chain. PauseCoroutine polls keys and gamepads every frame while
 * onMenu is true, and CloseCurrentMenu closes the topmost open panel in a fixed priority order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Hides the notification and then acts on notificationType: it picks the button to select
	/// next, quits, closes a multiplayer panel or continues first-run. An unrecognised type falls
	/// through to restoring previousCurSelected.
	/// </summary>
	public void CloseNotification(){
		notification.gameObject.SetActive(false);
		// Each child with a MenuButtonHelper has its hover flag cleared, because hiding the panel
		// does not reset the flag from the last hover. The same clearing loop follows each close
		// below.
		foreach (Transform child in notification.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}

		// A refused control change moves the selection back into the control setup panel. Console
		// builds select ControlSetup3Button, and the others select ControllerTypeButton.
		if(notificationType == "CantChangeControls"){
			if(gc.consoleVersion){
				curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
			}
			else{
				curSelected = controlSetupContent.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
			}
		}
		else if(notificationType == "CantChangeControls2"){
			if(gc.consoleVersion){
				curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
			}
			else{
				curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
			}
		}
		else if(notificationType == "CantChangeControlsSpecific"){
			curSelected = controlSetupContent.transform.Find("PlayerNumButton").GetComponent<Selectable>();
		}
		else if(notificationType == "CantChangeControlsBroken"){
			curSelected = controlSetupContent.transform.Find("PlayerNumButton").GetComponent<Selectable>();
		}
		else if(notificationType == "CantChangeAutoSort"){
			curSelected = settingsGameplayContent.transform.Find("AutoSortInventoryButton").GetComponent<Selectable>();
		}
		else if(notificationType == "CantChangeFontSelection"){
			curSelected = settingsGameplayContent.transform.Find("FontSelectionButton").GetComponent<Selectable>();
		}
		else if(notificationType == "JoinMatchFailed"){
			gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultJoin");
		}
		else if(notificationType == "NotLoggedIntoSteam" || notificationType == "NotLoggedIntoGog" || notificationType == "NotLoggedIntoXbox" || notificationType == "NotLoggedIntoUWP" || notificationType == "NotLoggedIntoPS4" || notificationType == "NotLoggedIntoSwitch" || notificationType == "PirateVersion"){
			if(multiplayerHost.activeSelf){
				PressedCloseMultiplayerHost();
			}
			else if(multiplayerJoin.activeSelf){
				PressedCloseMultiplayerJoin();
			}
		}

		else if(notificationType == "NoUserSelected"){
			if(onFirstUserSelect){
				gc.saveLoad.SaveSettings();
				gc.saveLoad.SaveTechSettings(true);
				FirstStartStuff();
			}
			else{
				gc.loadLevel.QuitToMainMenu();
			}
		}
		else if(notificationType == "ControllerDisconnected"){
			// openedCharacterCreationDisconnect is set by ControllerDisconnected when it closed
			// character creation. In that case the main menu is closed here too and the flag is
			// cleared. firstUserSelect, shown by ControllerDisconnected, is hidden again.
			if(openedCharacterCreationDisconnect){
				CloseMainMenu();
				openedCharacterCreationDisconnect = false;
			}
			firstUserSelect.gameObject.SetActive(false);
			curSelected = previousCurSelected;
		}
		else{
			curSelected = previousCurSelected;
		}
		// Clearing the type means a later close without a new type takes the default branch.
		notificationType = "";
	}

	/// <summary>
	/// Marks the session as password protected and shows the password prompt with its localized
	/// text. curSelected is dereferenced without a null check, so a selection must exist when this
	/// is called.
	/// </summary>
	public void OpenPasswordEntry(){
		gc.sessionDataBig.passwordProtection = true;
		previousCurSelected = curSelected;
		passwordEntry.gameObject.SetActive(true);
		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		passwordEntry.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("EnterPassword", "Interface");
		// Menu navigation targets the submit button, while Select() gives the input field the text
		// focus, so typing and submitting both work. The virtual keyboard type is set just before
		// the keyboard is opened.
		curSelected = passwordEntry.transform.Find("SubmitPasswordButton").GetComponent<Selectable>();
		passwordEntry.transform.Find("PasswordEntryField").GetComponent<InputField>().Select();
		virtualKeyboardType = "EnterPassword";
		AccessVirtualKeyboard();
	}

	/// <summary>
	/// Hides the password prompt, restores the selection saved in OpenPasswordEntry and clears
	/// quitToMainMenuReason in session data.
	/// </summary>
	public void ClosePasswordEntry(){
		passwordEntry.gameObject.SetActive(false);
		foreach (Transform child in notification.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		curSelected = previousCurSelected;
		gc.sessionDataBig.quitToMainMenuReason = "";
	}

	/// <summary>
	/// Opens the multiplayer beta notice with NoThanksButton selected by default.
	/// CloseMultBetaNotification returns the selection to the saved one.
	/// </summary>
	public void OpenMultBetaNotification(){
		previousCurSelected = curSelected;
		multBetaNotification.gameObject.SetActive(true);
		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		curSelected = multBetaNotification.transform.Find("NoThanksButton").GetComponent<Selectable>();
	}

	public void CloseMultBetaNotification(){
		multBetaNotification.gameObject.SetActive(false);
		foreach (Transform child in notification.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		curSelected = previousCurSelected;
	}

	/// <summary>
	/// Unlike most openers, this one tolerates a null curSelected, and previousCurSelected may then
	/// hold null.
	/// </summary>
	public void OpenConnecting(){
		previousCurSelected = curSelected;
		connecting.gameObject.SetActive(true);

		if(curSelected != null)
		{
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		}
		connecting.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Connecting", "Interface");
		curSelected = connecting.transform.Find("CancelConnectingButton").GetComponent<Selectable>();


		// Switch builds hide the cancel button and move the text down to y = -48. curSelected
		// still refers to the hidden cancel button.
		if(gc.switchVersion){
			connecting.transform.Find("CancelConnectingButton").gameObject.SetActive(false);
			connecting.transform.Find("Text").GetComponent<Text>().transform.localPosition = new Vector3(0, -48, 0);
		}
	}

	/// <summary>
	/// Skips the hide step when connecting is null but still restores previousCurSelected.
	/// </summary>
	public void CloseConnecting(){
		if(connecting != null){
			connecting.gameObject.SetActive(false);
			foreach (Transform child in connecting.transform)
			{
				if (child.GetComponent<MenuButtonHelper>())
				{
					child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
				}
			}
		}
		curSelected = previousCurSelected;
	}
	
	/// <summary>
	/// Does not save previousCurSelected. Closing it opens ReadThis instead of restoring a
	/// selection. The panel is activated first because GameObject.Find only finds active objects,
	/// and the two placeholder fields are looked up by name across the whole scene.
	/// </summary>
	public void OpenTwitchSignIn(){
		twitchSignIn.gameObject.SetActive(true);
		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		twitchSignIn.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("TwitchSignIn", "Interface");
		GameObject.Find("TwitchNameField").transform.Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("TwitchName", "Interface");
		GameObject.Find("TwitchChannelField").transform.Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("TwitchChannel", "Interface");
	}

	public void CloseTwitchSignIn(){
		twitchSignIn.gameObject.SetActive(false);
		foreach (Transform child in notification.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		OpenReadThis();
	}


	/// <summary>
	/// Shows the first-save notice, localizes its OK label, then calls gc.ChangeFont after the text
	/// is set.
	/// </summary>
	public void OpenFirstSaveNotification(){
		firstSaveNotification.gameObject.SetActive(true);
		firstSaveNotification.transform.Find("OKButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("OKButton", "Interface");
		gc.ChangeFont();
	}

	/// <summary>
	/// Closing plays the open-menu sound and clears hover flags on firstControllerSelect, the panel
	/// that opens next.
	/// </summary>
	public void CloseFirstSaveNotification(){
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		firstSaveNotification.gameObject.SetActive(false);
		foreach (Transform child in firstControllerSelect.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
        OpenFirstControllerSelect();
	}

    /// <summary>
    /// Linux builds switch to 1024x768 windowed before the controller choice is shown. Both button
    /// labels are localized before ChangeFont runs.
    /// </summary>
    public void OpenFirstControllerSelect(){
        if(gc.linuxVersion){
            SetResolution(1024, 768, false);
        }
        firstControllerSelect.gameObject.SetActive(true);
        firstControllerSelect.transform.Find("KeyboardButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Keyboard", "Interface");
        firstControllerSelect.transform.Find("GamepadButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Gamepad", "Interface");
        gc.ChangeFont();
    }

    /// <summary>
    /// After the controller choice, the pro-tip Escape text is refreshed and first-run moves on to
    /// graphics selection.
    /// </summary>
    public void CloseFirstControllerSelect(){
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        firstControllerSelect.gameObject.SetActive(false);
        foreach (Transform child in firstControllerSelect.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        gc.proTip.SetProTipEscText();
        OpenFirstGraphicsSelect();
    }

    /// <summary>
    /// The console variant offers only a gamepad button. PauseCoroutine accepts button 0 on
    /// joysticks 1 to 4 while this panel is active.
    /// </summary>
    public void OpenFirstControllerSelectConsole(){
        firstControllerSelectConsole.transform.Find("PressInteractConsoleText").GetComponent<Text>().text = gc.nameDB.GetName("StatsInstr1", "Interface");
        firstControllerSelectConsole.transform.Find("PressInteractConsoleTextInstr").GetComponent<Text>().text = gc.nameDB.GetName("PressInteractConsoleTextInstr", "Interface");
        firstControllerSelectConsole.gameObject.SetActive(true);
        firstControllerSelectConsole.transform.Find("GamepadButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Gamepad", "Interface");
        gc.ChangeFont();
    }

    public void CloseFirstControllerSelectConsole(){
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        firstControllerSelectConsole.gameObject.SetActive(false);
        gc.proTip.SetProTipEscText();
        // Settings are saved before the first-start flow begins. An unfinished tutorial shows the
        // black screen at full opacity so it covers the transition.
        gc.saveLoad.SaveSettings();
        gc.saveLoad.SaveTechSettings(true);
        if(!gc.sessionDataBig.finishedTutorial){
            blackScreen.SetActive(true);
            blackScreenCanvasGroup.alpha = 1;
        }
        StartCoroutine(CloseFirstControllerSelectConsole2());

    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so this one-second delay only passes while
    /// Time.timeScale is above zero.
    /// </summary>
    IEnumerator CloseFirstControllerSelectConsole2(){
        yield return new WaitForSeconds(1);
        FirstStartStuff();
    }

    /// <summary>
    /// Prepares the graphics step. It selects ControlBindingsButton, refreshes the monitor and
    /// fullscreen labels, and copies fullScreen from session data into the local field.
    /// </summary>
    public void OpenFirstGraphicsSelect(){
        firstGraphicsSelect.gameObject.SetActive(true);
        if(curSelected != null){
            curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        }
        curSelected = firstGraphicsSelect.transform.Find("ControlBindingsButton").GetComponent<Selectable>();
        SetMonitorNumText();
        fullScreen = gc.sessionDataBig.fullScreen;
        SetFullScreenText();

        resolutions = Screen.resolutions;

        // The scan stores, in resNum and session data, the index of the entry whose width and
        // height match the current screen. With no match, both stay unchanged.
        int qqq = 0;
        foreach(UnityEngine.Resolution res in resolutions){
            if(res.width == Screen.width && res.height == Screen.height){
                resNum = qqq;
                gc.sessionDataBig.resNum = resNum;
            }
            qqq += 1;
        }


        // After the scan, resNum becomes the last index: 11 for a list of 12 resolutions. Session
        // fullScreen is set to true, and these are the values CloseFirstGraphicsSelect applies.
        resNum = Screen.resolutions.Length - 1;
        gc.sessionDataBig.resNum = resNum;
        gc.sessionDataBig.fullScreen = true;
        SetResolutionText();
    }
    /// <summary>
    /// Applies resolutions[resNum] at once, then asks for confirmation through a ResolutionRevert
    /// yes/no screen. The countdown's Coroutine handle is kept in
    /// resolutionRevertCountdownCoroutine so it can be stopped.
    /// </summary>
    public void CloseFirstGraphicsSelect(){
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        SetResolution(resolutions[resNum].width, resolutions[resNum].height, gc.sessionDataBig.fullScreen);

        yesNoType = "ResolutionRevert";
        OpenYesNoScreen();
        resolutionRevertCountdownCoroutine = StartCoroutine(ResolutionRevertCountdown());
        
    }



    /// <summary>
    /// Shows 10, 9 and so on down to 1, one number per scaled second. After the tenth wait it calls
    /// PressedNoButton, so no answer counts as "no".
    /// </summary>
    IEnumerator ResolutionRevertCountdown(){
        int countdownNumber = 10;
        while(countdownNumber > 0){
            yesNoScreen.transform.Find("CountdownText").GetComponent<Text>().text = countdownNumber + "";
            countdownNumber -= 1;
            yield return new WaitForSeconds(1);
        }
        PressedNoButton();
    }

    /// <summary>
    /// Saves settings first and shows the black screen if the tutorial is unfinished. It waits one
    /// frame before hiding the graphics panel and starting FirstStartStuff.
    /// </summary>
    IEnumerator CloseFirstGraphicsSelect2(){
        gc.saveLoad.SaveSettings();
        gc.saveLoad.SaveTechSettings(true);
        if(!gc.sessionDataBig.finishedTutorial){
            blackScreen.SetActive(true);
        }
        yield return null;
        firstGraphicsSelect.gameObject.SetActive(false);
        foreach (Transform child in firstGraphicsSelect.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        FirstStartStuff();
    }

    /// <summary>
    /// Shows the user-select backdrop together with a UserNotFound yes/no screen, then refreshes
    /// the font.
    /// </summary>
    public void OpenFirstUserSelect(){
        firstUserSelect.gameObject.SetActive(true);
        yesNoType = "UserNotFound";
        OpenYesNoScreen();
        gc.ChangeFont();

    }

    /// <summary>
    /// The type is set before OpenNotification so that CloseNotification takes the NoUserSelected
    /// branch.
    /// </summary>
    public void NoUserSelected(){
        notificationType = "NoUserSelected";
        OpenNotification();
    }

    /// <summary>
    /// Outside the menu, this opens the main menu and starts mainGUI.ClosingMenu on gc. In
    /// multiplayer, that coroutine is skipped when justOpenedClosedMenuMult is true.
    /// </summary>
    public void ControllerDisconnected(){
        if(!onMenu){
            OpenMainMenu();
            if(!gc.multiplayerMode || gc.mainGUI.justOpenedClosedMenuMult == false){
                gc.StartCoroutine(gc.mainGUI.ClosingMenu());
            }
        }
        // Closing character creation here sets openedCharacterCreationDisconnect, which
        // CloseNotification later uses to close the main menu as well.
        if(gc.mainGUI.openedCharacterCreation){
            openedCharacterCreationDisconnect = true;
            gc.mainGUI.characterCreationScript.CloseAll();

        }
        firstUserSelect.gameObject.SetActive(true);
        notificationType = "ControllerDisconnected";
        OpenNotification();
    }

    /// <summary>
    /// Ends first-run. The free version opens ReadThis. Otherwise an unfinished tutorial starts a
    /// Tutorial game through PressedStartGame(1), and a finished one starts
    /// JustCreatedTechSettingsReload.
    /// </summary>
    public void FirstStartStuff(){

        if(gc.freeVersion)
        {
            OpenReadThis();
        }
        else
        {
            if(!gc.sessionDataBig.finishedTutorial){
                charSelectType = "Tutorial";
                PressedStartGame(1);
            }
            else{
                StartCoroutine(JustCreatedTechSettingsReload());
            }
        }
    }

    /// <summary>
    /// Compares the console user name with previousUserName. For the same user, or an empty name
    /// when not changing mid-game, nothing switches. Otherwise the user changed. Example: mid-game
    /// with a new name "" and a non-empty previous name gives false on both sides, so the else
    /// branch runs.
    /// </summary>
    public void ChangedUser(){
        string newUserName = gc.consoleFunctions.GetUserName();
        if((newUserName == "" && !changingUserMidGame) || newUserName == previousUserName){
            // On a mid-game check with no change, the prompts close and the selection is restored.
            // If nothing was saved, it falls back to this object's ResumeGame child.
            if(changingUserMidGame){
                firstUserSelect.gameObject.SetActive(false);
                CloseYesNoScreen();
                if(previousCurSelected == null){

                    previousCurSelected = transform.Find("ResumeGame").GetComponent<Selectable>();
                }
                curSelected = previousCurSelected;
            }
        }
        else{
            // A real change during first-run saves settings and continues. Anywhere else, it quits
            // to the main menu.
            if(onFirstUserSelect){
                gc.saveLoad.SaveSettings();
                gc.saveLoad.SaveTechSettings(true);
                FirstStartStuff();
            }
            else{
                gc.loadLevel.QuitToMainMenu();
            }
        }
        // Reset on every path, so each mid-game check needs the flag set again.
        changingUserMidGame = false;
    }

    /// <summary>
    /// Clears genericJustClosed one frame after it starts. The flag therefore stays as set for the
    /// rest of the frame in which the coroutine began.
    /// </summary>
    IEnumerator GenericJustClosed(){
        yield return null;
        genericJustClosed = false;
    }

    /// <summary>
    /// Shows the first-run language choice with localized English and translation-files labels.
    /// </summary>
    public void OpenFirstLanguageSelect(){
        firstLanguageSelect.gameObject.SetActive(true);
        firstLanguageSelect.transform.Find("EnglishButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("English", "Interface");
        firstLanguageSelect.transform.Find("TranslationFilesButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("TranslationFiles", "Interface");
    }

    /// <summary>
    /// The close is deferred by a frame, so the language panel stays active for the rest of the
    /// current frame. Controller selection opens only after it is hidden.
    /// </summary>
    public void CloseFirstLanguageSelect(){
        StartCoroutine(CloseFirstLanguageSelect2());
    }

    IEnumerator CloseFirstLanguageSelect2(){
        yield return null;
        firstLanguageSelect.gameObject.SetActive(false);
        foreach (Transform child in firstLanguageSelect.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        OpenFirstControllerSelect();
    }





    /// <summary>
    /// Runs once per frame while onMenu is true. The first pass skips all input handling, so a
    /// button press in the frame the menu opened is not handled again here.
    /// </summary>
    IEnumerator PauseCoroutine(){
        bool justOpenedMenu = true;
        while(onMenu){
            if(!justOpenedMenu){
                // Tracks when a control mapper closes. The ...WasJustOpen2 flag stays set while
                // either mapper is open. On the first frame both are closed,
                // controlMapperJustClosed2 is set, the close sound plays, ControlSetup2 is hidden
                // unless first-run graphics is showing, and joystick assignments are redone.
                if(controlMapper.isOpen || controlMapper2.isOpen){
                    controlMapperWasJustOpen2 = true;
                }
                else{
                    if(controlMapperWasJustOpen2){
                        controlMapperJustClosed2 = true;

                        gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");
                        if(!firstGraphicsSelect.activeSelf){
                            controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(false);              
                        }
                        SetJoystickAssignments();
                    }
                    controlMapperWasJustOpen2 = false;
                }
                // Return acts as the OK button while a notification is showing.
                if(notification.activeSelf && Input.GetKeyDown(KeyCode.Return)){
                    PressedOKButton();
                }
                // Outside demo mode, Return submits the password. Tab moves focus one field
                // forward per press through each panel's fields in a fixed order, and Tab on the
                // last field just drops focus. The else-if chains ensure one press moves only one
                // step.
                if(!gc.demoMode){
                    if(passwordEntry.activeSelf && Input.GetKeyDown(KeyCode.Return)){
                        PressedSubmitPasswordButtonA();
                    }
                    if(settingsTwitch.activeSelf){
                        if(Input.GetKeyDown(KeyCode.Tab)){
                            if(GameObject.Find("TwitchNameField").GetComponent<InputField>().isFocused){
                                GameObject.Find("TwitchChannelField").GetComponent<InputField>().ActivateInputField();
                            }
                            else if(GameObject.Find("TwitchChannelField").GetComponent<InputField>().isFocused){
                                GameObject.Find("TwitchOAuthField").GetComponent<InputField>().ActivateInputField();
                            }
                            else if(GameObject.Find("TwitchOAuthField").GetComponent<InputField>().isFocused){
                                GameObject.Find("TwitchOAuthField").GetComponent<InputField>().DeactivateInputField();
                            }
                        }
                    }
                    if(multiplayerHost.activeSelf){
                        if(Input.GetKeyDown(KeyCode.Tab)){
                            if(GameObject.Find("HostNameField").GetComponent<InputField>().isFocused){
                                GameObject.Find("HostPlayerNameField").GetComponent<InputField>().ActivateInputField();
                            }
                            else if(GameObject.Find("HostPlayerNameField").GetComponent<InputField>().isFocused){
                                GameObject.Find("HostPasswordField").GetComponent<InputField>().ActivateInputField();
                            }
                            else if(GameObject.Find("HostPasswordField").GetComponent<InputField>().isFocused){
                                GameObject.Find("HostPasswordField").GetComponent<InputField>().DeactivateInputField();
                            }
                        }
                    }
                    // The join panel has a single text field, so Tab only releases its focus.
                    if(multiplayerJoin.activeSelf){
                        if(Input.GetKeyDown(KeyCode.Tab)){
                            if(multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().isFocused){
                                multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().DeactivateInputField();
                            }
                        }
                    }
                    // LAN order: player name, host port, client address, then client port.
                    if(multiplayerLAN.activeSelf){
                        if(Input.GetKeyDown(KeyCode.Tab)){
                            if(GameObject.Find("LANPlayerNameField").GetComponent<InputField>().isFocused){
                                GameObject.Find("LANHostPortField").GetComponent<InputField>().ActivateInputField();
                            }
                            else if(GameObject.Find("LANHostPortField").GetComponent<InputField>().isFocused){
                                GameObject.Find("LANClientAddressField").GetComponent<InputField>().ActivateInputField();
                            }
                            else if(GameObject.Find("LANClientAddressField").GetComponent<InputField>().isFocused){
                                GameObject.Find("LANClientPortField").GetComponent<InputField>().ActivateInputField();
                            }
                            else if(GameObject.Find("LANClientPortField").GetComponent<InputField>().isFocused){
                                GameObject.Find("LANClientPortField").GetComponent<InputField>().DeactivateInputField();
                            }
                        }
                    }
                }



                // These two panels are null-checked before use and read through flags, since
                // either may be unassigned.
                bool firstControllerSelectConsoleActive = false;
                if(firstControllerSelectConsole != null && firstControllerSelectConsole.activeSelf){
                    firstControllerSelectConsoleActive = true;
                }
                bool pressInteractConsoleActive = false;
                if(pressInteractConsole != null && pressInteractConsole.activeSelf){
                    pressInteractConsoleActive = true;
                }
                // On UWP, Rewired players 0 to 3 are polled for UISubmit. Any exception, such as a
                // missing player, is swallowed so the poll simply does nothing. Other platforms
                // check button 0 on legacy joysticks 1 to 4. Any hit chooses the gamepad.
                if(firstControllerSelect.activeSelf){
                    if(gc.usingUWP){
                        try{
                            if(gc.playerControl.rewiredPlayer[0].GetButtonDown("UISubmit")){
                                PressedFirstControllerSelectGamepad();
                            }
                            else if(gc.playerControl.rewiredPlayer[1].GetButtonDown("UISubmit")){
                                PressedFirstControllerSelectGamepad();
                            }
                            else if(gc.playerControl.rewiredPlayer[2].GetButtonDown("UISubmit")){
                                PressedFirstControllerSelectGamepad();
                            }
                            else if(gc.playerControl.rewiredPlayer[3].GetButtonDown("UISubmit")){
                                PressedFirstControllerSelectGamepad();
                            }
                        }
                        catch{

                        }
                    }

                    else if(Input.GetKeyDown("joystick 1 button 0")){
                        PressedFirstControllerSelectGamepad();
                    }
                    else if(Input.GetKeyDown("joystick 2 button 0")){
                        PressedFirstControllerSelectGamepad();
                    }
                    else if(Input.GetKeyDown("joystick 3 button 0")){
                        PressedFirstControllerSelectGamepad();
                    }
                    else if(Input.GetKeyDown("joystick 4 button 0")){
                        PressedFirstControllerSelectGamepad();
                    }
                }
                else if(firstControllerSelectConsoleActive){
                    if(Input.GetKeyDown("joystick 1 button 0")){
                        PressedFirstControllerSelectConsole();
                    }
                    else if(Input.GetKeyDown("joystick 2 button 0")){
                        PressedFirstControllerSelectConsole();
                    }
                    else if(Input.GetKeyDown("joystick 3 button 0")){
                        PressedFirstControllerSelectConsole();
                    }
                    else if(Input.GetKeyDown("joystick 4 button 0")){
                        PressedFirstControllerSelectConsole();
                    }
                }
                else if(pressInteractConsoleActive){
                    pressInteractConsoleText.color = new Color32(255, 255, 255, (byte)gc.menuGUI.selectionBoxBrightness);
                    pressInteractConsoleImage.color = new Color32(255, 255, 255, (byte)gc.menuGUI.selectionBoxBrightness);
                    if(Input.GetKeyDown("joystick 1 button 0")){
                        logoMenu.FinishAnimationConsole();
                    }
                    else if(Input.GetKeyDown("joystick 2 button 0")){
                        logoMenu.FinishAnimationConsole();
                    }
                    else if(Input.GetKeyDown("joystick 3 button 0")){
                        logoMenu.FinishAnimationConsole();
                    }
                    else if(Input.GetKeyDown("joystick 4 button 0")){
                        logoMenu.FinishAnimationConsole();
                    }
                }
                else if((Input.GetButtonDown("Menu") && !controlMapper.isOpen && !controlMapper2.isOpen && !controlMapperJustClosed2) || (((gc.playerControl.rewiredPlayer[0].GetButtonDown("UICancel") || (!titleScreen && gc.playerControl.rewiredPlayer[1].GetButtonDown("UICancel")) || (!titleScreen && gc.playerControl.rewiredPlayer[2].GetButtonDown("UICancel")) || (!titleScreen && gc.playerControl.rewiredPlayer[3].GetButtonDown("UICancel"))) && gc.playerAgent.controllerType == "Gamepad" && !controlMapperWindowWasJustOpen && !controlMapper2WindowWasJustOpen && !controlMapperJustClosed2) || ((gc.playerControl.rewiredPlayer[1].GetButtonDown("MenuJJ") || gc.playerControl.rewiredPlayer[2].GetButtonDown("MenuJJ") || gc.playerControl.rewiredPlayer[3].GetButtonDown("MenuJJ")) &&  gc.playerAgent.controllerType == "Keyboard" && !settings.activeSelf))){
                
                    // Ignored while a Twitch field was just left, the virtual keyboard is up, or
                    // the black screen blocks raycasts. When paused, in multiplayer, or before the
                    // game starts, the current menu closes. In a running single-player game, time
                    // is set to zero instead.
                    if(!stoppedModifyingTwitchField && !accessingVirtualKeyboard && !blackScreenCanvasGroup.blocksRaycasts){
                        if(Time.timeScale == 0 || gc.multiplayerMode || !gc.sessionDataBig.startedGame){
                            CloseCurrentMenu();
                        }
                        else if(!gc.multiplayerMode && gc.sessionDataBig.startedGame){
                            gc.SetTimeScaleZero();
                        }
                    }
                    
                }

                // The mapper-closed flag lasts exactly one frame, which is long enough to block
                // the cancel press that closed the mapper.
                gc.mainGUI.CheckMouseOver();
                controlMapperJustClosed2 = false;


                }

            // stoppedModifyingTwitchField is cleared every frame, so it blocks closing only in the
            // frame it was set.
            justOpenedMenu = false;
            stoppedModifyingTwitchField = false;
            yield return null;
        }
    }

    /// <summary>
    /// Calls CloseCurrentMenu up to 30 times, swallowing exceptions so one failed close does not
    /// stop the rest. The loop ends early once CloseCurrentMenu finds nothing left and clears
    /// closingAllMenus. That branch comes before the main-menu and quit fallbacks, so those
    /// fallbacks are not reached from here, though demo mode still closes the main menu.
    /// </summary>
    public void CloseAllMenus(){
        closingAllMenus = true;
        for(int i = 0; closingAllMenus && i < 30; i += 1)
        {
            try{
                CloseCurrentMenu();
            }
            catch{
            }
        }
        closingAllMenus = false;
    }

    /// <summary>
    /// Closes only the highest-priority open panel, starting with the yes/no screen and then
    /// notifications. In demo mode, anything other than a yes/no screen closes the main menu
    /// directly. Control setup is skipped while a key is being changed. A running feedback form
    /// stays open, though the close sound still plays.
    /// </summary>
    public void CloseCurrentMenu(){
        bool runCloseSound = true;
        if(yesNoScreen.activeSelf){
            CloseYesNoScreen();
        }
        else if(gc.demoMode){
            CloseMainMenu();
        }
        else if(notification.activeSelf){
            CloseNotification();
        }
        else if(passwordEntry.activeSelf){
            ClosePasswordEntry();
        }
        else if(multBetaNotification.activeSelf){
            CloseMultBetaNotification();
        }
        else if(connecting.activeSelf){
            PressedCancelConnectingButton();
        }
        else if(readThis.activeSelf){
            CloseReadThis();
        }
        else if(feedbackInfo.activeSelf){
            CloseFeedbackInfo();
        }
        else if(screenBlocker.activeSelf){
            screenBlocker.SetActive(false);
        }
        else if(controlMapper.isOpen){
            CloseControlSetup2();
        }
        else if(controlMapper2.isOpen){
            CloseControlSetup3();
        }
        else if(controlSetup.activeSelf && !changingKey){
            CloseControlSetup();
        }

        else if(settingsGraphics.activeSelf){
            CloseSettingsGraphics();
        }
        else if(settingsAudio.activeSelf){
            CloseSettingsAudio();
        }
        else if(settingsGameplay.activeSelf){
            CloseSettingsGameplay();
        }
        else if(settingsLanguages.activeSelf){
            CloseSettingsLanguages();
        }
        else if(settingsTwitch.activeSelf){
            CloseSettingsTwitch();
        }
        else if(settings.activeSelf){
            CloseSettings();
        }
        else if(characterSelect.gameObject.activeSelf){
            CloseCharSelect();
        }
        else if(gameTypeSelect.gameObject.activeSelf){
            CloseGameTypeSelect();
        }
        else if(campaignMenu.activeSelf){
            CloseCampaignMenu();
        }
        else if(chunkPackMenu.activeSelf){
            CloseChunkPackMenu();
        }
        else if(customContentMenu.activeSelf){
            CloseCustomContentMenu();
        }
        else if(multiplayerHost.activeSelf){
            CloseMultiplayerHost();
        }
        else if(multiplayerJoin.activeSelf){
            CloseMultiplayerJoin();
        }
        else if(multiplayerLAN.activeSelf){
            CloseMultiplayerLAN();
        }
        else if(multiplayerSettings.activeSelf){
            CloseMultiplayerSettings();
        }
        else if(multiplayerMenu.activeSelf){
            CloseMultiplayerMenu();
        }
        else if(creditsMenu.activeSelf){
            CloseCreditsMenu();
        }
        else if(dailyRunScreen.activeSelf){
            CloseDailyRunScreen();
        }
        else if(gameStartMenu.activeSelf){
            CloseGameStartMenu();
        }
        else if(feedbackForm.gameObject.activeSelf)
        {
            if(!feedbackForm.isRunning)
            {
                CloseFeedbackForm();
            }
        }
        else if(closingAllMenus){
            closingAllMenus = false;
        }
        else if(!titleScreen){
            CloseMainMenu();
        }
        else if(gc.consoleVersion == false){
            PressedQuitGame();
            runCloseSound = false;
        }
        if(runCloseSound){
            gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");
        }
    }
}
