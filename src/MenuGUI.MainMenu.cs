/*
 * Opens and closes the main menu, both on the title screen and during play. OpenMainMenu hides
 * every player's HUD by setting CanvasGroup alpha to 0 and saves the current time scale. It then
 * either freezes time or blocks gameplay buttons, sets up the resume and new-game buttons, and
 * picks the first selection. Next it runs the first-startup panels, and after that reads
 * sessionDataBig.quitToMainMenuReason to reopen submenus and notifications. CloseMainMenu undoes
 * these steps and restores previousTimeScale, so it depends on OpenMainMenu having run first. Two
 * coroutines finish the work: one polls for an invite lobby, and one measures the credits text a
 * frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using UnityEngine.SceneManagement;
using Rewired;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Activates the menu and prepares it for the current context. The same method serves both the
    /// title screen and the in-game pause, and the titleScreen, demoMode and multiplayer flags
    /// decide which steps run.
    /// </summary>
    public void OpenMainMenu()
    {
        gameObject.SetActive(true);

        // In demo mode on the title screen, the menu stays active but is drawn fully transparent.
        if (gc.demoMode && titleScreen)
        {
            GetComponent<CanvasGroup>().alpha = 0;
        }

        // The firstUserSelect panel is hidden outside demo mode. In demo mode it is left as it
        // was.
        if (!gc.demoMode)
        {
            firstUserSelect.SetActive(false);
        }

        // Cursor text and tooltips are hidden only during play, not on the title screen. Player 2
        // is included in coop or four-player mode, and players 3 and 4 only in four-player mode.
        // Only player one's inventory interface is null-checked.
        if (gc.mainGUI.invInterface != null && !titleScreen)
        {
            gc.mainGUI.invInterface.HideCursorText();
            gc.mainGUI.invInterface.HideTooltip();

            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.mainGUI2.invInterface.HideCursorText();
                gc.mainGUI2.invInterface.HideTooltip();

                if (gc.fourPlayerMode)
                {
                    gc.mainGUI3.invInterface.HideCursorText();
                    gc.mainGUI3.invInterface.HideTooltip();
                    gc.mainGUI4.invInterface.HideCursorText();
                    gc.mainGUI4.invInterface.HideTooltip();
                }
            }
        }

        // Both flags are set here, but CloseMainMenu clears only onMenuReal.
        onMenu = true;
        onMenuReal = true;

        if (gc.mainGUI.openedCharacterSelect)
        {
            gc.mainGUI.HideCharacterSelect();
        }

        // The HUD is hidden with alpha rather than by deactivating objects, so CloseMainMenu can
        // bring it back by setting alpha to 1. The toolbar is touched only after
        // gameEventsStarted.
        gc.nonClickableGUI.GetComponent<CanvasGroup>().alpha = 0;

        if (gc.gameEventsStarted)
        {
            gc.mainGUI.toolbar.GetComponent<CanvasGroup>().alpha = 0;
        }

        // Hides the HUD of the extra players. If any object is missing, the exception ends the
        // remaining hides without an error. In a threePlayer session, the fourth player's HUD is
        // left as it is.
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.nonClickableGUI2 != null)
            {
                try
                {
                    gc.nonClickableGUI2.GetComponent<CanvasGroup>().alpha = 0;
                    gc.mainGUI2.toolbar.GetComponent<CanvasGroup>().alpha = 0;
                    gc.coopMinimapSpot.GetComponent<CanvasGroup>().alpha = 0;

                    if (gc.fourPlayerMode)
                    {
                        gc.nonClickableGUI3.GetComponent<CanvasGroup>().alpha = 0;
                        gc.mainGUI3.toolbar.GetComponent<CanvasGroup>().alpha = 0;

                        if (!gc.sessionDataBig.threePlayer)
                        {
                            gc.nonClickableGUI4.GetComponent<CanvasGroup>().alpha = 0;
                            gc.mainGUI4.toolbar.GetComponent<CanvasGroup>().alpha = 0;
                        }
                    }
                }
                catch
                {

                }
            }
        }

        // Turning the version text off and back on makes Unity run its components' OnDisable and
        // OnEnable again. Only the first active one of versionText and versionText2 is toggled.
        if (gc.versionText.gameObject.activeSelf)
        {
            gc.versionText.gameObject.SetActive(false);
            gc.versionText.gameObject.SetActive(true);
        }
        else if (gc.versionText2.gameObject.activeSelf)
        {
            gc.versionText2.gameObject.SetActive(false);
            gc.versionText2.gameObject.SetActive(true);
        }

        gc.dailyRunText.gameObject.SetActive(false);

        // Saves the time scale so CloseMainMenu can restore it. A saved 0 becomes 1, so closing a
        // menu that was opened while time stood still resumes at normal speed. Example:
        // mainTimeScale 0 gives previousTimeScale 1, and closing sets mainTimeScale to 1.
        StartCoroutine(PauseCoroutine());
        previousTimeScale = gc.mainTimeScale;
        if (gc.mainTimeScale == 0)
        {
            previousTimeScale = 1;
        }

        // Single player freezes time once a game has started, in debug, or after level editing. In
        // every other case the game keeps running, and gameplay buttons are blocked under the key
        // "Menu" with value 1 for slots 0 to 3. CloseMainMenu releases the same key with 0. Any
        // exception skips the remaining calls.
        if (!gc.multiplayerMode && (gc.sessionDataBig.startedGame || gc.debugMode || gc.wasLevelEditing))
        {
            gc.SetTimeScaleZero();
        }
        else
        {
            try
            {
                gc.playerControl.SetCantPressGameplayButtons("Menu", 1, 0);
                gc.playerControl.SetCantPressGameplayButtons("Menu", 1, 1);
                gc.playerControl.SetCantPressGameplayButtons("Menu", 1, 2);
                gc.playerControl.SetCantPressGameplayButtons("Menu", 1, 3);

                gc.mainGUI.StartCoroutine(gc.mainGUI.JustOpenedClosedMenuYield(true));
            }
            catch
            {

            }
        }


        // Demo mode hides Resume when it exists. If resumeGame is null in demo mode, the
        // title-screen branch runs instead, which is why that branch checks demoMode again.
        if (gc.demoMode && resumeGame != null)
        {
            resumeGame.SetActive(false);
        }
        else if (titleScreen)
        {
            if (gc.streamingWorld)
            {
                // A streaming world allows resuming both the single-player and the multiplayer
                // save. These flags are only ever set to true in this method and never cleared.
                canResumeSavedGame = true;
                canResumeSavedMultGame = true;
            }
            else
            {
                // When offlineSaveValid is 1, or in the free version, Resume is disabled and its
                // text drops to half alpha. New Game is enabled, and its text is recoloured using
                // Resume's RGB at full alpha.
                if ((offlineSaveValid == 1 || gc.freeVersion) && !gc.demoMode)
                {
                    resumeGame.GetComponent<Button>().interactable = false;
                    Color color = resumeGame.transform.Find("Text").GetComponent<Text>().color;
                    resumeGame.transform.Find("Text").GetComponent<Text>().color = new Color(color.r, color.g, color.b, .5f);
                    startNewGame.GetComponent<Button>().interactable = true;
                    startNewGame.transform.Find("Text").GetComponent<Text>().color = new Color(color.r, color.g, color.b, 1f);
                }
                else
                {
                    canResumeSavedGame = true;
                }
            }

            // Only the value 2 lets the player resume a hosted online save.
            if (onlineHostSaveValid == 2)
            {
                canResumeSavedMultGame = true;
            }

            gc.sessionDataBig.ClearLoadouts();
        }
        else
        {
            // During play, Resume is always shown. New Game is greyed out in the HomeBase level,
            // for players who aren't the server, after game over, after the level is finished, and
            // while editing. Otherwise it is re-enabled, because an earlier open may have disabled
            // it.
            resumeGame.SetActive(true);

            if (gc.levelType == "HomeBase" || !gc.serverPlayer
                || gc.questNotification.gameIsOver || gc.finishedLevel || gc.levelEditing)
            {
                startNewGame.GetComponent<Button>().interactable = false;
                Color color = startNewGame.transform.Find("Text").GetComponent<Text>().color;
                startNewGame.transform.Find("Text").GetComponent<Text>().color = new Color(color.r, color.g, color.b, .5f);
            }
            else
            {
                startNewGame.GetComponent<Button>().interactable = true;
                Color color = startNewGame.transform.Find("Text").GetComponent<Text>().color;
                startNewGame.transform.Find("Text").GetComponent<Text>().color = new Color(color.r, color.g, color.b, 1f);
            }

            // The DLC banner is hidden during play. Nothing in this method turns it back on.
            transform.Find("FollowButtons").transform.Find("DLCBannerButton").gameObject.SetActive(false);
        }

        // Sounds are paused only in single player, which matches the time freeze above.
        if (!gc.multiplayerMode)
        {
            gc.audioHandler.PauseAllSounds();
        }

        if (gc.mainGUI.questNotification != null)
        {
            gc.mainGUI.questNotification.GetComponent<CanvasGroup>().alpha = 0;
        }

        // Stats screens are hidden for each active player. Only the first player's stats screen is
        // null-checked.
        if (gc.playerAgent.mainGUI.statsScreen != null)
        {
            gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;

            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;

                if (gc.fourPlayerMode)
                {
                    gc.playerAgent3.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
                    gc.playerAgent4.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0;
                }
            }
        }
        gc.SetCursorVisible(true);

        // This condition is the exact complement of the first-startup condition further down, so
        // exactly one of the two blocks runs. Here the cursor starts on Resume, unless on the
        // title screen or in demo mode with nothing to resume, in which case it starts on
        // StartNewGame. On first startup, curSelected is left for the first-time panels to set.
        if ((!firstStartup && (gc.sessionDataBig.finishedTutorial || gc.freeVersion)) ||
            (gc.demoMode || gc.sessionDataBig.startedGame || gc.debugMode))
        {
            if (titleScreen || gc.demoMode)
            {
                if (!canResumeSavedGame)
                {
                    curSelected = transform.Find("StartNewGame").GetComponent<Selectable>();
                }
                else
                {
                    curSelected = transform.Find("ResumeGame").GetComponent<Selectable>();
                }
            }
            else
            {
                curSelected = transform.Find("ResumeGame").GetComponent<Selectable>();
            }
        }

        // Button text is set up after the interactable state and colours have been decided.
        resumeGame.GetComponent<MenuButtonHelper>().SetupText();
        startNewGame.GetComponent<MenuButtonHelper>().SetupText();

        SetInstructionText();

        gc.proTip.SetProTipEscText();

        // The controller check takes two steps. A Rewired joystick count above 0 writes "Joy", and
        // then Unity's first joystick name overwrites it if one exists. An empty name array
        // throws, and the catch keeps the earlier value. A non-empty result opens the PC
        // controller-select panel.
        string player0Controller = "";

        try
        {
            if (ReInput.controllers.joystickCount > 0)
            {
                player0Controller = "Joy";
            }
        }
        catch
        {

        }
        try
        {
            player0Controller = Input.GetJoystickNames()[0];
        }
        catch
        {

        }
        // First-startup flow, which runs when none of demo, started game or debug applies.
        if ((firstStartup || (!gc.sessionDataBig.finishedTutorial && !gc.freeVersion))
            && !gc.demoMode && !gc.sessionDataBig.startedGame && !gc.debugMode)
        {
            //if its our first startup then we want to make frames real simple and adjust player controls

            gc.sessionDataBig.playedLogoMenuAnimation = true;
            noTitleMusic = true;

            // On consoles, IncreaseControllerType runs when the stored controller isn't "Gamepad".
            // Xbox then opens user select if GetUserName returns an empty string, and controller
            // select otherwise. Other consoles save settings and go straight to
            // CloseFirstControllerSelectConsole2, with a black screen if the tutorial isn't
            // finished.
            if (gc.consoleVersion)
            {
                if (gc.sessionDataBig.player1Controller != "Gamepad")
                {
                    IncreaseControllerType();
                }
                //if Xbox, we got to ask them to log in and select controller
                if (gc.xboxVersion)
                {
                    if (gc.consoleFunctions.GetUserName() == "")
                    {
                        onFirstUserSelect = true;

                        OpenFirstUserSelect();
                    }
                    else
                    {
                        OpenFirstControllerSelectConsole();
                    }
                }
                else
                {
                    gc.saveLoad.SaveSettings();
                    gc.saveLoad.SaveTechSettings(true);

                    if (!gc.sessionDataBig.finishedTutorial)
                    {
                        blackScreen.SetActive(true);
                        blackScreenCanvasGroup.alpha = 1;
                    }

                    StartCoroutine(CloseFirstControllerSelectConsole2());
                }
            }
            else
            {
                // On PC, the panels are checked in priority order. At 5 or more failed save-file
                // creations the save notification comes first. If a controller was detected,
                // controller select comes next. Otherwise, when "Gamepad" is stored,
                // IncreaseControllerType runs and the graphics panel opens.
                if (gc.saveLoad.couldNotCreateFile >= 5)
                {
                    OpenFirstSaveNotification();
                }
                else if (player0Controller != "")
                {
                    OpenFirstControllerSelect();
                }
                else
                {
                    if(gc.sessionDataBig.player1Controller == "Gamepad")
                    {
                        IncreaseControllerType();
                    }
                    OpenFirstGraphicsSelect();
                }
            }
        }
        else if(!gc.sessionDataBig.viewedReadThis && gc.sessionDataBig.quitToMainMenuReason != "InvitedToMatch"
            && titleScreen && !gc.demoMode && !gc.consoleVersion)
        {
            // Runs only on the PC title screen outside demo mode, and not when the player arrived
            // through an invite. Setting and saving the flag means later opens skip this branch.
            gc.sessionDataBig.viewedReadThis = true;
            gc.playerAgent.gc.unlocks.SaveUnlockData();
        }


        if (nuggetSlot != null)
        {
            // The nugget slot and mutator list are hidden on the title screen, in the free
            // version, in demo mode and around level editing. Otherwise the nugget text is
            // refreshed.
            if (titleScreen || gc.freeVersion || gc.demoMode || gc.levelEditing || gc.wasLevelEditing)
            {
                nuggetSlot.SetActive(false);
                mutatorList.gameObject.SetActive(false);
            }
            else
            {
                nuggetSlot.GetComponent<NuggetSlot>().UpdateNuggetText();
            }
        }

        // Rebuilds where the player was before returning to the main menu. The menus are opened in
        // sequence, outer one first, by chaining the Open calls.
        if (gc.sessionDataBig.quitToMainMenuReason != "" && gc.sessionDataBig.quitToMainMenuReason != null)
        {
            if (gc.sessionDataBig.quitToMainMenuReason == "CancelFromCharacterSelect")
            {
                OpenGameStartMenu();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "OpenOnline")
            {
                OpenGameStartMenu();
                OpenMultiplayerMenu();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "CancelFromCharacterSelectMultHost")
            {
                // Returns from a multiplayer character select clear state through
                // QuitToMainMenuClearStuff before the host, join or LAN screen is reopened.
                gc.loadLevel.QuitToMainMenuClearStuff();
                OpenGameStartMenu();
                OpenMultiplayerMenu();
                OpenMultiplayerHost();

            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "CancelFromCharacterSelectMultJoin")
            {
                gc.loadLevel.QuitToMainMenuClearStuff();
                OpenGameStartMenu();
                OpenMultiplayerMenu();
                OpenMultiplayerJoin();

            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "CancelFromCharacterSelectMultLAN")
            {
                gc.loadLevel.QuitToMainMenuClearStuff();

                OpenGameStartMenu();
                OpenMultiplayerMenu();
                OpenMultiplayerLAN();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "DidDailyRun")
            {
                OpenGameStartMenu();
                OpenDailyRunScreen();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "CustomCampaign")
            {
                OpenGameStartMenu();
                OpenCustomContentMenu();
                OpenCampaignMenu();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "ChangedLanguage")
            {
                 // Returns that come from settings changes reopen Settings. Language, button
                 // images, lighting and font also save settings. A controller-type change opens
                 // the control setup instead.
                 OpenSettings();
                OpenSettingsLanguages();
                gc.saveLoad.SaveSettings();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "ChangedControllerType")
            {
                OpenSettings();
                OpenControlSetup();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "ChangeButtonImages")
            {
                OpenSettings();
                gc.saveLoad.SaveSettings();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "ChangeLightingType")
            {
                OpenSettings();
                gc.saveLoad.SaveSettings();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "ChangeFontSelection")
            {
                OpenSettings();
                gc.saveLoad.SaveSettings();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "Disconnected")
            {
                // For connection failures, a multGameType of "Internet" returns to the join screen
                // and any other value goes to the LAN screen. A notification is then shown.
                // WrongVersion maps to "DifferentVersions" and WrongCustomContent to
                // "DifferentCustomContent". WrongPassword always goes to the join screen.
                if (gc.sessionDataBig.multGameType == "Internet")
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerJoin();
                }
                else
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerLAN();
                }

                notificationType = "Disconnected";
                OpenNotification();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "ServerQuit")
            {
                if (gc.sessionDataBig.multGameType == "Internet")
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerJoin();
                }
                else
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerLAN();
                }

                notificationType = "ServerQuit";
                OpenNotification();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "Kicked")
            {
                if (gc.sessionDataBig.multGameType == "Internet")
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerJoin();
                }
                else
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerLAN();
                }

                notificationType = "Kicked";
                OpenNotification();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "WrongPassword")
            {
                OpenGameStartMenu();
                OpenMultiplayerMenu();
                OpenMultiplayerJoin();

                notificationType = "WrongPassword";
                OpenNotification();
                //make the notification tell the user that they got the password wrong
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "Banned")
            {
                if (gc.sessionDataBig.multGameType == "Internet")
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerJoin();
                }
                else
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerLAN();
                }
                notificationType = "Banned";
                OpenNotification();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "WrongVersion")
            {
                if (gc.sessionDataBig.multGameType == "Internet")
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerJoin();
                }
                else
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerLAN();
                }
                notificationType = "DifferentVersions";
                OpenNotification();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "NotEnoughChunkPack")
            {
                // Both chunk-pack reasons show the same notification. The Mult variant also opens
                // the multiplayer menu.
                OpenGameStartMenu();

                notificationType = "NotEnoughChunkPack";
                OpenNotification();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "NotEnoughChunkPackMult")
            {
                OpenGameStartMenu();
                OpenMultiplayerMenu();

                notificationType = "NotEnoughChunkPack";
                OpenNotification();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "WrongCustomContent")
            {
                //make the notification tell the user that they dont have the same custom stuff

                if (gc.sessionDataBig.multGameType == "Internet")
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerJoin();
                }
                else
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerLAN();
                }

                notificationType = "DifferentCustomContent";
                OpenNotification();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "ServerFull")
            {
                //make the notification tell the user that the server is full

                if (gc.sessionDataBig.multGameType == "Internet")
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerJoin();
                }
                else
                {
                    OpenGameStartMenu();
                    OpenMultiplayerMenu();
                    OpenMultiplayerLAN();
                }

                notificationType = "ServerFull";
                OpenNotification();
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "InvitedToMatch")
            {
                OpenGameStartMenu();
                OpenMultiplayerMenu();
                OpenMultiplayerJoin();

                if (gc.consoleVersion)
                {
                    // Consoles read the lobby password and version using the id -99.
                    string password = gc.consoleFunctions.GetLobbyData(-99, "password");
                    string version = gc.consoleFunctions.GetLobbyData(-99, "version");

                    PressedJoinMatchConsole(-99, password, version);
                }
                else
                {
                    // The lobby id is captured before inviteLobby is reset to 0, and that captured
                    // id is the one passed to PressedJoinMatchSteam.
                    ulong mySteamID = gc.sessionDataBig.inviteLobby;
                    string password = gc.steamGog.GetLobbyData(gc.sessionDataBig.inviteLobby, "password");
                    string version = gc.steamGog.GetLobbyData(gc.sessionDataBig.inviteLobby, "version");
                    string customContent = gc.steamGog.GetLobbyData(gc.sessionDataBig.inviteLobby, "customContent");

                    gc.sessionDataBig.inviteLobby = 0;

                    PressedJoinMatchSteam(mySteamID, password, version, customContent);
                }
            }
            else if (gc.sessionDataBig.quitToMainMenuReason == "InvitedToMatchGalaxy")
            {
                OpenGameStartMenu();
                OpenMultiplayerMenu();
                OpenMultiplayerJoin();

                if (gc.consoleVersion)
                {
                    string password = gc.consoleFunctions.GetLobbyData(-99, "password");
                    string version = gc.consoleFunctions.GetLobbyData(-99, "version");

                    PressedJoinMatchConsole(-99, password, version);
                }
                else
                {
                    // Off console, this invite is handled by the JoinMatchGalaxyInvite coroutine,
                    // because the lobby may not be readable yet.
                    StartCoroutine(JoinMatchGalaxyInvite());
                }
            }

            // The reason is kept while loadLevel.quittingToMainMenu is still set, so a later open
            // can act on it. In every other case it is cleared once it has been handled.
            if (!gc.loadLevel.quittingToMainMenu)
            {
                gc.sessionDataBig.quitToMainMenuReason = "";
            }
        }

        if (titleScreen && !gc.demoMode)
        {
            //update Credits list
            Text creditsTextFake = transform.Find("CreditsTextFake").GetComponent<Text>();
            // The hidden CreditsTextFake is filled from the CreditsList object found by name. Its
            // layout size only becomes readable a frame later, so GetCreditsTextSize measures it
            // then.
            creditsTextFake.text = GameObject.Find("CreditsList").GetComponent<CreditsList>().GetCreditsList();

            StartCoroutine(GetCreditsTextSize(creditsTextFake));
        }

        // Records, for players 1 to 4, whether GetAnalogNEWS reports anything other than "None" at
        // the moment the menu opens. An exception stops the remaining assignments and leaves those
        // flags at their old values.
        try
        {
            if (gc.playerControl.GetAnalogNEWS(1) != "None")
            {
                blockSelect = true;
            }
            else
            {
                blockSelect = false;
            }
            if (gc.playerControl.GetAnalogNEWS(2) != "None")
            {
                blockSelect2 = true;
            }
            else
            {
                blockSelect2 = false;
            }
            if (gc.playerControl.GetAnalogNEWS(3) != "None")
            {
                blockSelect3 = true;
            }
            else
            {
                blockSelect3 = false;
            }
            if (gc.playerControl.GetAnalogNEWS(4) != "None")
            {
                blockSelect4 = true;
            }
            else
            {
                blockSelect4 = false;
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Polls up to 50 times, waiting 0.1 seconds after every check, including the one that
    /// succeeds. In UNet mode, a try succeeds when a matchHelpers entry's match name contains
    /// inviteLobby written in decimal. Otherwise it succeeds when the lobby's "password" data isn't
    /// an empty string. If every try fails, nothing is joined and inviteLobby is not reset.
    /// </summary>
    IEnumerator JoinMatchGalaxyInvite()
    {
        ulong mySteamID = gc.sessionDataBig.inviteLobby;

        bool canConnect = false;
        for (int numTries = 0; !canConnect && numTries < 50; numTries++)
        {
            if (gc.usingUNetMatchmaking)
            {
                string lobbyID = gc.sessionDataBig.inviteLobby.ToString();
                for (int i = 0; i < matchHelpers.Count; i++)
                {
                    if(matchHelpers[i].myMatch.name.Contains(lobbyID))
                    {
                        canConnect = true;
                        break;
                    }
                }
            }
            else if(gc.steamGog.GetLobbyData(gc.sessionDataBig.inviteLobby, "password") != "")
            {
                canConnect = true;
            }

            yield return new WaitForSeconds(.1f);
        }

        // Lobby data is read first. In UNet mode it is replaced by the first matching helper's
        // values and passed to PressedJoinMatchUnet. Otherwise PressedJoinMatchSteam receives the
        // id captured before inviteLobby was reset to 0.
        if (canConnect)
        {
            string password = gc.steamGog.GetLobbyData(gc.sessionDataBig.inviteLobby, "password");
            string version = gc.steamGog.GetLobbyData(gc.sessionDataBig.inviteLobby, "version");
            string customContent = gc.steamGog.GetLobbyData(gc.sessionDataBig.inviteLobby, "customContent");

            if (gc.usingUNetMatchmaking)
            {
                string lobbyID = gc.sessionDataBig.inviteLobby.ToString();
                for (int i = 0; i < matchHelpers.Count; i++)
                {
                    if (matchHelpers[i].myMatch.name.Contains(lobbyID))
                    {
                        password = matchHelpers[i].myMatchPassword;
                        version = matchHelpers[i].myMatchVersionNum;
                        customContent = matchHelpers[i].myCustomContent;
                        PressedJoinMatchUnet(matchHelpers[i].myMatch, password, version, customContent, matchHelpers[i].myLobbyID, 0);
                        break;
                    }
                }
            }

            gc.sessionDataBig.inviteLobby = 0;

            if (!gc.usingUNetMatchmaking)
            {
                PressedJoinMatchSteam(mySteamID, password, version, customContent);
            }
        }
    }

    /// <summary>
    /// In demo mode, once the death sequence has begun, this does nothing and the menu stays open.
    /// Otherwise it reverses OpenMainMenu.
    /// </summary>
    public void CloseMainMenu()
    {
        if (gc.demoMode && gc.mainGUI.questNotification.deathSequenceBegan)
        {

        }
        else
        {
            onMenuReal = false;

            // Restores the value saved on open, which is never 0. It stays at whatever was saved
            // if OpenMainMenu hasn't run since.
            gc.mainTimeScale = previousTimeScale;
            gameObject.SetActive(false);

            if (gc.mainGUI.questNotification != null)
            {
                gc.mainGUI.questNotification.GetComponent<CanvasGroup>().alpha = 1;
            }

            // The null check is on gc.mainGUI, but the writes go through each playerAgent's
            // mainGUI.
            if (gc.mainGUI.statsScreen != null)
            {
                gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1;

                if (gc.coopMode || gc.fourPlayerMode)
                {
                    gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1;

                    if (gc.fourPlayerMode)
                    {
                        gc.playerAgent3.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1;
                        gc.playerAgent4.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1;
                    }
                }
            }

            // While editing a level, the HUD and daily-run text stay hidden.
            if (!gc.levelEditing)
            {
                gc.dailyRunText.gameObject.SetActive(true);

                gc.nonClickableGUI.GetComponent<CanvasGroup>().alpha = 1;

                if (gc.gameEventsStarted)
                {
                    gc.mainGUI.toolbar.GetComponent<CanvasGroup>().alpha = 1;
                }

                if ((gc.coopMode || gc.fourPlayerMode) && gc.nonClickableGUI2 != null)
                {
                    try
                    {
                        gc.nonClickableGUI2.GetComponent<CanvasGroup>().alpha = 1;
                        gc.mainGUI2.toolbar.GetComponent<CanvasGroup>().alpha = 1;
                        gc.coopMinimapSpot.GetComponent<CanvasGroup>().alpha = 1;

                        if (gc.fourPlayerMode)
                        {
                            gc.nonClickableGUI3.GetComponent<CanvasGroup>().alpha = 1;
                            gc.mainGUI3.toolbar.GetComponent<CanvasGroup>().alpha = 1;

                            if (!gc.sessionDataBig.threePlayer)
                            {
                                gc.nonClickableGUI4.GetComponent<CanvasGroup>().alpha = 1;
                                gc.mainGUI4.toolbar.GetComponent<CanvasGroup>().alpha = 1;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }

            if (gc.mainGUI.invInterface != null)
            {
                // Only player one's inventory interface receives justClosedMainMenu.
                gc.playerAgent.mainGUI.invInterface.justClosedMainMenu = true;
            }

            // Clears the hover flag on the six main buttons so the next open doesn't start with a
            // button marked as entered.
            transform.Find("ResumeGame").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            transform.Find("StartNewGame").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            transform.Find("SettingsButton").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            transform.Find("Quit").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            transform.Find("ReadThisButton").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            transform.Find("GiveFeedback").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

            if (gc.playerAgent != null)
            {
                // The cursor stays visible for keyboard players and in debug, unless hideCursor
                // forces it off.
                if ((gc.playerAgent.controllerType != "Keyboard" && !gc.debugMode)
                    || gc.hideCursor)
                {
                    gc.SetCursorVisible(false);
                }
            }

            if (gc.coopMode || gc.fourPlayerMode)
            {
                // SetSplitScreen(false) runs only in coop or four-player mode, outside debug and
                // after the game has started.
                if (!gc.debugMode && gc.sessionDataBig.startedGame)
                {
                    SetSplitScreen(false);
                }
            }

            // Single player outside level editing resumes sounds. Multiplayer or level editing
            // instead releases the "Menu" button block for slots 0 to 3, unless a cinematic is
            // playing. It also starts JustOpenedClosedMenuYield(false).
            if (!gc.multiplayerMode && !gc.levelEditing)
            {
                gc.audioHandler.UnPauseAllSounds();
            }
            else
            {
                if (!gc.cinematic)
                {
                    gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 0);
                    gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 1);
                    gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 2);
                    gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 3);
                }

                gc.mainGUI.StartCoroutine(gc.mainGUI.JustOpenedClosedMenuYield(false));
            }
        }
    }

    /// <summary>
    /// Waits one frame so the layout has sized the fake text, then sizes the scroll content to half
    /// of it. Example: if the fake text is 800 by 4000, creditsSize becomes 4000, the content
    /// becomes 400 by 2000, and the real text is placed at y 1000. The fake text is disabled
    /// afterwards.
    /// </summary>
    IEnumerator GetCreditsTextSize(Text creditsTextFake)
    {
        yield return null;
        creditsSize = creditsTextFake.GetComponent<RectTransform>().sizeDelta.y;
        Text creditsText = creditsMenuContent.transform.Find("CreditsText").GetComponent<Text>();
        creditsMenuContent.GetComponent<RectTransform>().sizeDelta = creditsTextFake.GetComponent<RectTransform>().sizeDelta / 2;
        creditsText.rectTransform.localPosition = new Vector2(0, 
            creditsTextFake.GetComponent<RectTransform>().sizeDelta.y / 4);
        creditsTextFake.enabled = false;
    }
}
