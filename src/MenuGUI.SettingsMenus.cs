/*
 * Opens, closes and resets the main menu's settings panels: multiplayer LAN, multiplayer settings,
 * the general settings hub, graphics, audio, gameplay, languages and Twitch. Each Open method
 * activates its panel and clears the hover flag on the outgoing selection. It then moves
 * curSelected to the panel's first button and rebinds instructionText to the panel's own text.
 * Scrolling panels also set curNumChoices and put the scrollbar at value 1, and the Set...Text
 * helpers refresh the option labels. Each Close method deactivates the panel, clears hover flags
 * on its children and hands selection back to the button that opened it. Graphics, gameplay and
 * Twitch closes also act on values captured at open time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;
using Rewired;
using TwitchChatter;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Fills the LAN panel's fields from gc.sessionDataBig and picks the start mode from
    /// canResumeSavedMultGame before refreshing the dependent labels.
    /// </summary>
    public void OpenMultiplayerLAN()
    {
        // The panel is activated first because GameObject.Find only returns active objects; the
        // lookups below would find nothing while it is hidden.
        multiplayerLAN.SetActive(true);
        instructionText = multiplayerLAN.transform.Find("InstructionText").GetComponent<Text>();
        this.instructionText.text = "";

        GameObject.Find("LANHostText").GetComponent<Text>().text = gc.nameDB.GetName("LANHostText", "Interface");
        GameObject.Find("LANJoinText").GetComponent<Text>().text = gc.nameDB.GetName("LANJoinText", "Interface");

        // A null or empty stored port shows "7777". Any other stored text is shown as it is, with
        // no numeric check here. The client port below follows the same rule.
        if (gc.sessionDataBig.multHostPort == "" || gc.sessionDataBig.multHostPort == null)
        {
            GameObject.Find("LANHostPortField").GetComponent<InputField>().text = "7777";
        }
        else
        {
            GameObject.Find("LANHostPortField").GetComponent<InputField>().text = gc.sessionDataBig.multHostPort;
        }

        if (gc.sessionDataBig.multClientPort == "" || gc.sessionDataBig.multClientPort == null)
        {
            GameObject.Find("LANClientPortField").GetComponent<InputField>().text = "7777";
        }
        else
        {
            GameObject.Find("LANClientPortField").GetComponent<InputField>().text = gc.sessionDataBig.multClientPort;
        }

        // The address field is refilled from FindIPAddress on every open, not from saved session
        // data, so an edited address is replaced when the panel reopens.
        GameObject.Find("LANClientAddressField").GetComponent<InputField>().text = gc.saveLoad.FindIPAddress();

        if (gc.sessionDataBig.multLANPlayerName == "" || gc.sessionDataBig.multLANPlayerName == null)
        {
            GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text = "";
        }
        else
        {
            GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text = gc.sessionDataBig.multLANPlayerName;
        }

        
        this.SetPlayerLimitText();

        // Clears the hover flag on the button selected before this panel opened, since curSelected
        // is about to move into the new panel. curSelected must already carry a MenuButtonHelper,
        // or this access throws.
        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        this.curSelected = multiplayerLANContent.transform.Find("LANPlayerNameButton").GetComponent<Selectable>();

        // levelSettingLAN is only "NewGame" or "ResumeSavedGame" here. SetLevelTextLAN below
        // displays whichever was chosen.
        if (!canResumeSavedMultGame)
        {
            this.levelSettingLAN = "NewGame";
        }
        else
        {
            this.levelSettingLAN = "ResumeSavedGame";
        }

        this.SetLevelTextLAN();

        this.SetMultCustomContentText();
    }

    /// <summary>
    /// Hides the LAN panel and returns selection to the MultiplayerLANButton in the parent
    /// multiplayer menu. Nothing is saved here.
    /// </summary>
    public void CloseMultiplayerLAN()
    {


        multiplayerLAN.SetActive(false);

        // Enumerating a Transform visits direct children only. Each child with a MenuButtonHelper
        // gets its hover flag cleared, and other children are skipped.
        foreach(Transform trans in multiplayerLANContent.transform)
        {
            if (trans.GetComponent<MenuButtonHelper>())
            {
                trans.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        this.curSelected = multiplayerMenuContent.transform.Find("MultiplayerLANButton").GetComponent<Selectable>();
    }

    /// <summary>
    /// Same pattern as the LAN panel, with the GameplayButton as the first selection and no fields
    /// to fill.
    /// </summary>
    public void OpenMultiplayerSettings()
    {
        multiplayerSettings.SetActive(true);

        instructionText = multiplayerSettings.transform.Find("InstructionText").GetComponent<Text>();
        this.instructionText.text = "";

        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        this.curSelected = multiplayerSettingsContent.transform.Find("GameplayButton").GetComponent<Selectable>();
    }

    public void CloseMultiplayerSettings()
    {
        multiplayerSettings.SetActive(false);

        foreach (Transform trans in multiplayerSettingsContent.transform)
        {
            if (trans.GetComponent<MenuButtonHelper>())
            {
                trans.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        this.curSelected = multiplayerMenuContent.transform.Find("MultiplayerSettingsButton").GetComponent<Selectable>();
    }


    /// <summary>
    /// In demo mode the settings panel never opens. Both players are forced to gamepad and a
    /// two-player game starts through PressedStartGame(2) instead.
    /// </summary>
    public void OpenSettings()
    {
        if (gc.demoMode)
        {
            gc.sessionDataBig.player1Controller = "Gamepad";
            gc.sessionDataBig.player2Controller = "Gamepad";
            this.PressedStartGame(2);
            return;
        }

        settings.SetActive(true);

        instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();
        this.instructionText.text = "";

        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        this.curSelected = settingsContent.transform.Find("GameplayButton").GetComponent<Selectable>();
    }

    public void CloseSettings()
    {
        settings.SetActive(false);

        foreach (Transform trans in settingsContent.transform)
        {
            if (trans.GetComponent<MenuButtonHelper>())
            {
                trans.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        // Transform.Find with a plain name searches direct children of this menu. The title screen
        // returns to SettingsButton, and any other context returns to ReadThisButton.
        if (titleScreen)
        {
            this.curSelected = this.transform.Find("SettingsButton").GetComponent<Selectable>();
        }
        else
        {
            this.curSelected = this.transform.Find("ReadThisButton").GetComponent<Selectable>();
        }

    }

    /// <summary>
    /// Builds the graphics panel. It records the current resolution index, full-screen flag and
    /// lighting type so CloseSettingsGraphics can tell what changed.
    /// </summary>
    public void OpenSettingsGraphics()
    {
        settingsGraphics.SetActive(true);

        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        this.curSelected = settingsGraphicsContent.transform.Find("ResolutionButton").GetComponent<Selectable>();
        instructionText = settingsGraphics.transform.Find("InstructionText").GetComponent<Text>();
        this.instructionText.text = "";

        // Each option row is 80 units tall, so nine rows give a content height of 9 * 80 = 720.
        // The x of 0 leaves the width to the anchors.
        this.curNumChoices = 9;
        settingsGraphicsContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, this.curNumChoices * 80);
        curScrollBar = settingsGraphics.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        this.curScrollBar.value = 1;

        this.SetLightingTypeText();
        this.SetVSyncText();
        this.SetSoftwareCursorText();
        this.SetMonitorNumText();

        // this.fullScreen is a snapshot that CloseSettingsGraphics compares against the session
        // value.
        this.fullScreen = gc.sessionDataBig.fullScreen;
        this.SetFullScreenText();

        // resNum becomes the index of the last entry in Screen.resolutions whose width and height
        // match the current screen. For [1280x720, 1920x1080@60, 1920x1080@144] on a 1920x1080
        // screen, the loop ends with resNum 2. If nothing matches, resNum keeps its previous
        // value. The session copy is set alongside, so both start equal.
        this.resolutions = Screen.resolutions;

        Int32 i = 0;

        foreach (Resolution resolution in resolutions)
        {

            if (resolution.width == Screen.width && resolution.height == Screen.height)
            {
                this.resNum = i;
                gc.sessionDataBig.resNum = this.resNum;
            }

            i += 1;
        }

        this.SetResolutionText();

        // Snapshot used on close to detect a lighting change.
        startingLightingType = lightingType;
    }

    /// <summary>
    /// Outside debug mode it saves both settings files and reapplies the resolution if it changed.
    /// It then restores the hub selection and handles a lighting change.
    /// </summary>
    public void CloseSettingsGraphics()
    {
        if (!gc.debugMode)
        {
            gc.saveLoad.SaveSettings();
            gc.saveLoad.SaveTechSettings();

            // Open made these pairs equal, so a difference means one of them changed while the
            // panel was open.
            if (this.resNum != gc.sessionDataBig.resNum || this.fullScreen != gc.sessionDataBig.fullScreen)
            {
                // Indexes the resolutions array captured on open. The full-screen argument comes
                // from the session value, not from this.fullScreen.
                this.SetResolution(resolutions[resNum].width, resolutions[resNum].height, gc.sessionDataBig.fullScreen);
            }
        }

        settingsGraphics.SetActive(false);

        foreach (Transform trans in settingsGraphicsContent.transform)
        {
            if (trans.GetComponent<MenuButtonHelper>())
            {
                trans.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        this.curSelected = settingsContent.transform.Find("GraphicsButton").GetComponent<Selectable>();

        // The hub's instruction text becomes active again, because the graphics panel's text is
        // now hidden.
        instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();

        // A changed lighting type is handled only on close. When closingAllMenus is set, the field
        // reverts to the snapshot and the method stops. Otherwise, on the title screen,
        // QuitToMainMenu("ChangeLightingType") reloads to apply it. Elsewhere, nothing further
        // happens here.
        if (lightingType != startingLightingType)
        {
            if (this.closingAllMenus)
            {
                this.lightingType = this.startingLightingType;
                return;
            }
            else
            {
                if (titleScreen)
                {
                    gc.loadLevel.QuitToMainMenu("ChangeLightingType");
                }
            }
        }
    }

    /// <summary>
    /// Restores graphics defaults: full screen, lighting "Med" on console and "Full" elsewhere,
    /// vsync on, and the software cursor on only under UWP. Only gc.sessionDataBig.fullScreen is
    /// set, not this.fullScreen. If the panel opened windowed, CloseSettingsGraphics therefore sees
    /// a difference and reapplies the resolution full screen.
    /// </summary>
    public void ResetDefaultsGraphics()
    {
        gc.sessionDataBig.fullScreen = true;
        this.SetFullScreenText();

        if (gc.consoleVersion)
        {
            this.lightingType = "Med";
        }
        else
        {
            this.lightingType = "Full";
        }

        this.SetLightingTypeText();

        // A vSyncCount of 1 makes Unity wait for one vertical blank per frame. The session flag
        // mirrors it for saving.
        QualitySettings.vSyncCount = 1;
        gc.sessionDataBig.vSyncEnabled = true;
        this.SetVSyncText();

        if (gc.usingUWP)
        {
            gc.sessionDataBig.softwareCursor = true;
        }
        else
        {
            gc.sessionDataBig.softwareCursor = false;
        }

        this.SetSoftwareCursorText();

        // Rebuilds the cursors so the software cursor default takes effect at once.
        gc.mouseCursorSet.SetupCursors();
    }

    /// <summary>
    /// Applies the resolution through Screen.SetResolution. Outside debug mode it then schedules
    /// the canvas scaling update one frame later through SetResolutionAspectWait.
    /// </summary>
    public void SetResolution(Int32 width, Int32 height, Boolean fullScreen)
    {
        Screen.SetResolution(width, height, fullScreen);

        if (!gc.debugMode)
        {
            StartCoroutine(SetResolutionAspectWait());
        }
    }

    /// <summary>
    /// Yielding null resumes on the next frame, giving the new screen size time to reach the camera
    /// before its aspect is read.
    /// </summary>
    private IEnumerator SetResolutionAspectWait()
    {
        yield return null;
        this.SetResolutionAspect();
    }

    /// <summary>
    /// Chooses how every GUI canvas scales from the camera's aspect ratio and then rebuilds the
    /// cursors. gc is re-read from the GameController singleton first, so the call works even if
    /// this menu's reference is not yet set.
    /// </summary>
    public void SetResolutionAspect()
    {
        gc = GameController.gameController;
        // Above 1.8 (wider than 16:9, which is about 1.78), the canvases match height (1). A
        // 2560x1080 screen at about 2.37 takes this branch, while 1920x1080 at 1.78 and 16:10 at
        // 1.6 match width (0). mainGUI and nonClickableGUI are used without null checks; the
        // numbered extras and nuggetDisplay are optional.
        if (gc.cameraScript.GetComponent<Camera>().aspect > 1.8f)
        {
            gc.mainGUI.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            if (gc.mainGUI2 != null)
            {
                gc.mainGUI2.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            }
            if (gc.mainGUI3 != null)
            {
                gc.mainGUI3.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            }
            if (gc.mainGUI4 != null)
            {
                gc.mainGUI4.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            }

            gc.nonClickableGUI.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            if (gc.nonClickableGUI2 != null)
            {
                gc.nonClickableGUI2.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            }
            if (gc.nonClickableGUI3 != null)
            {
                gc.nonClickableGUI3.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            }
            if (gc.nonClickableGUI4 != null)
            {
                gc.nonClickableGUI4.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            }

            if (gc.nuggetDisplay != null)
            {
                gc.nuggetDisplay.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            }

            // Letterbox sides are removed only once loading has completed. The else branch does
            // not restore them.
            if (gc.loadComplete)
            {
                gc.mainGUI.fader.GetComponent<Fader>().RemoveLetterboxSides();
            }
        }
        else
        {
            gc.mainGUI.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            if (gc.mainGUI2 != null)
            {
                gc.mainGUI2.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            }
            if (gc.mainGUI3 != null)
            {
                gc.mainGUI3.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            }
            if (gc.mainGUI4 != null)
            {
                gc.mainGUI4.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            }

            gc.nonClickableGUI.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            if (gc.nonClickableGUI2 != null)
            {
                gc.nonClickableGUI2.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            }
            if (gc.nonClickableGUI3 != null)
            {
                gc.nonClickableGUI3.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            }
            if (gc.nonClickableGUI4 != null)
            {
                gc.nonClickableGUI4.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            }

            if (gc.nuggetDisplay != null)
            {
                gc.nuggetDisplay.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
            }
        }

        gc.mouseCursorSet.SetupCursors();
    }

    /// <summary>
    /// Builds the audio panel with four options. Unlike graphics, it leaves the content height as
    /// it is. The sound-when-unfocused label is refreshed only outside console builds.
    /// </summary>
    public void OpenSettingsAudio()
    {
        settingsAudio.SetActive(true);

        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        this.curSelected = settingsAudioContent.transform.Find("MusicVolumeButton").GetComponent<Selectable>();
        instructionText = settingsAudio.transform.Find("InstructionText").GetComponent<Text>();
        this.instructionText.text = "";
        this.curNumChoices = 4;
        curScrollBar = settingsAudio.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        this.curScrollBar.value = 1;

        this.SetMusicVolText();
        this.SetSFXVolText();
        if (!gc.consoleVersion)
        {
            this.SetSoundWhenUnfocusedText();
        }
    }

    /// <summary>
    /// Saves settings outside debug mode, then hides the panel and returns selection to the hub's
    /// AudioButton.
    /// </summary>
    public void CloseSettingsAudio()
    {
        if (!gc.debugMode)
        {
            gc.saveLoad.SaveSettings();
            gc.saveLoad.SaveTechSettings();
        }

        settingsAudio.SetActive(false);

        foreach (Transform trans in settingsAudioContent.transform)
        {
            if (trans.GetComponent<MenuButtonHelper>())
            {
                trans.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        this.curSelected = settingsContent.transform.Find("AudioButton").GetComponent<Selectable>();
        instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();
    }

    /// <summary>
    /// Each volume is written to three places: this menu's field, the saved session data and the
    /// live GameController value. The audio handler is then told to apply it, and the defaults are
    /// 60 for music and 70 for sound effects.
    /// </summary>
    public void ResetDefaultsAudio()
    {
        this.musicVol = 60;
        gc.sessionDataBig.musicVolume = this.musicVol;
        gc.musicVolume = this.musicVol;
        gc.audioHandler.SetMusicVol();
        this.SetMusicVolText();

        this.SFXVol = 70;
        gc.sessionDataBig.SFXVolume = this.SFXVol;
        gc.SFXVolume = this.SFXVol;
        gc.audioHandler.ChangeAllSoundVolumes();
        this.SetSFXVolText();

        // The unfocused-sound option exists only outside console builds, so only those builds
        // reset it.
        if (!gc.consoleVersion)
        {
            gc.sessionDataBig.soundWhenUnfocused = false;
            gc.soundWhenUnfocused = false;
            this.SetSoundWhenUnfocusedText();
        }
    }
    
    /// <summary>
    /// Builds the gameplay panel and captures the save slot and font so CloseSettingsGameplay can
    /// detect changes.
    /// </summary>
    public void OpenSettingsGameplay()
    {
        settingsGameplay.SetActive(true);

        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        this.curSelected = settingsGameplayContent.transform.Find("ScreenShakeButton").GetComponent<Selectable>();
        instructionText = settingsGameplay.transform.Find("InstructionText").GetComponent<Text>();
        this.instructionText.text = "";

        // The row count depends on the platform. PC shows 25 rows, or 24 in the Chinese build.
        // Other consoles show 23, or 22 in Chinese, and Switch shows 21, or 20 in Chinese. The
        // Chinese build drops one row, and Switch drops two more than other consoles; 25 rows give
        // a content height of 2000.
        if (gc.consoleVersion)
        {
            if (gc.chineseVersion)
            {
                if (gc.switchVersion)
                {
                    this.curNumChoices = 20;
                }
                else
                {
                    this.curNumChoices = 22;
                }
            }
            else
            {
                if (gc.switchVersion)
                {
                    this.curNumChoices = 21;
                }
                else
                {
                    this.curNumChoices = 23;
                }
            }
        }
        else
        {
            if (gc.chineseVersion)
            {
                this.curNumChoices = 24;
            }
            else
            {
                this.curNumChoices = 25;
            }
        }

        settingsGameplayContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, this.curNumChoices * 80);
        curScrollBar = settingsGameplay.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        this.curScrollBar.value = 1;

        this.SetScreenShakeText();
        this.SetBloodTypeText();
        this.SetAlienFXText();
        this.SetFontSelectionText();
        this.SetEndLevelTimerText();
        this.Set2PlayerCameraText();
        this.Set4PlayerCameraText();
        this.SetFreezeFrameText();
        this.SetDamageNumbersText();
        this.SetObjectGlowText();
        this.SetMinimapText();
        this.SetAutoAimText();
        this.SetAutoSortInventoryText();
        this.SetAutoEquipWeaponsText();
        this.SetPvpText();
        this.SetSlowMotionMenusText();
        this.SetSlowMotionCinematicText();
        this.SetShowPlayerIdentifierText();
        this.SetShowNPCIdentifierText();
        this.SetTimerOnText();
        this.SetProfanityFilterText();

        // saveSlotSetting starts equal to its snapshot, so any difference at close time comes from
        // a change made in this panel.
        this.saveSlotSetting = gc.sessionDataBig.saveSlot;
        this.startingSaveSlotSetting = this.saveSlotSetting;
        this.SetSaveSlotText();

        startingFontSelection = fontSelection;
    }

    /// <summary>
    /// Saves first, then restores the hub selection and reacts to a changed save slot or font.
    /// </summary>
    public void CloseSettingsGameplay()
    {
        if (!gc.debugMode)
        {
            gc.saveLoad.SaveSettings();
            gc.saveLoad.SaveTechSettings();
        }

        settingsGameplay.SetActive(false);

        foreach (Transform trans in settingsGameplayContent.transform)
        {
            if (trans.GetComponent<MenuButtonHelper>())
            {
                trans.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        this.curSelected = settingsContent.transform.Find("GameplayButton").GetComponent<Selectable>();

        instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();

        // The save-slot check comes first, and the font check is an else-if. When both changed,
        // only the save-slot warning opens. When closingAllMenus is set, a changed value reverts
        // to its snapshot and nothing else happens.
        if (this.saveSlotSetting != this.startingSaveSlotSetting)
        {
            if (this.closingAllMenus)
            {
                this.saveSlotSetting = this.startingSaveSlotSetting;
                return;
            }
            else
            {
                // yesNoType must be set before OpenYesNoScreen so the shared confirmation screen
                // knows which prompt it is showing.
                yesNoType = "SaveSlotWarning";
                this.OpenYesNoScreen();
            }
        }
        else if (fontSelection != startingFontSelection)
        {
            if (this.closingAllMenus)
            {
                fontSelection = this.startingFontSelection;
                return;
            }
            else
            {
                // A font change reloads to the main menu only on the title screen; elsewhere the
                // new value simply stays.
                if (titleScreen)
                {
                    gc.loadLevel.QuitToMainMenu("ChangeFontSelection");
                }
            }
        }

    }

    /// <summary>
    /// Restores gameplay defaults in both the live GameController fields and gc.sessionDataBig,
    /// refreshing each label after its value is set.
    /// </summary>
    public void ResetDefaultsGameplay()
    {
        gc.screenShakeDisabled = false;
        gc.screenShakeHalved = false;
        gc.sessionDataBig.screenShakeDisabled = gc.screenShakeDisabled;
        gc.sessionDataBig.screenShakeHalved = gc.screenShakeHalved;
        this.SetScreenShakeText();

        // The default for blood is off in the Chinese build and on in all others.
        if (gc.chineseVersion)
        {
            gc.bloodEnabled = false;
        }
        else
        {
            gc.bloodEnabled = true;
        }

        gc.sessionDataBig.bloodEnabled = gc.bloodEnabled;
        this.SetBloodTypeText();

        gc.sessionDataBig.alienFXEnabled = true;
        this.SetAlienFXText();

        gc.sessionDataBig.splitScreenMode = "FullAndSplit";
        this.Set2PlayerCameraText();

        gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
        this.Set4PlayerCameraText();

        gc.freezeFramesDisabled = false;
        gc.sessionDataBig.freezeFramesDisabled = gc.freezeFramesDisabled;
        this.SetFreezeFrameText();

        gc.damageNumbersDisabled = false;
        gc.sessionDataBig.damageNumbersDisabled = gc.damageNumbersDisabled;
        this.SetDamageNumbersText();

        gc.objectGlowDisabled = false;
        gc.sessionDataBig.objectGlowDisabled = gc.objectGlowDisabled;
        this.SetObjectGlowText();

        gc.sessionDataBig.minimapSetting = "AlwaysOn";
        this.SetMinimapText();

        // Auto-sort inventory is reset only before a game has started or while the level type is
        // "HomeBase". Its label is refreshed only in that case.
        if (!gc.sessionDataBig.startedGame || gc.levelType == "HomeBase")
        {
            gc.autoSortInventory = true;
            gc.sessionDataBig.autoSortInventory = gc.autoSortInventory;
            this.SetAutoSortInventoryText();
        }

        gc.sessionDataBig.autoAim = "On";
        this.SetAutoAimText();

        gc.sessionDataBig.autoEquipWeapons = true;
        this.SetAutoEquipWeaponsText();

        gc.sessionDataBig.pvp = true;
        this.SetPvpText();

        gc.sessionDataBig.slowMotionMenus = true;
        this.SetSlowMotionMenusText();

        gc.sessionDataBig.slowMotionCinematic = true;
        this.SetSlowMotionCinematicText();

        gc.sessionDataBig.showPlayerIdentifier = false;
        this.SetShowPlayerIdentifierText();

        gc.sessionDataBig.noShowNPCIdentifier = false;
        this.SetShowNPCIdentifierText();

        gc.sessionDataBig.timerOn = false;
        this.SetTimerOnText();

        gc.sessionDataBig.profanityFilter = false;
        this.SetProfanityFilterText();

        // Resetting the font to "NormalFont" counts as a change on close if the panel opened with
        // another font, so CloseSettingsGameplay then takes its font path.
        fontSelection = "NormalFont";
        gc.sessionDataBig.fontSelection = "NormalFont";
        this.SetFontSelectionText();

        gc.sessionDataBig.endLevelTimer = false;
        this.SetEndLevelTimerText();
    }

    /// <summary>
    /// Only sets yesNoType and opens the yes/no screen. This method deletes nothing itself.
    /// </summary>
    public void DeleteSaveData()
    {
        yesNoType = "DeleteSaveDataWarning";
        this.OpenYesNoScreen();
    }

    /// <summary>
    /// Builds the languages panel: 9 rows on console and 10 elsewhere. It also fills the
    /// fan-translations button's secondary label, wrapping the localized text in parentheses.
    /// </summary>
    public void OpenSettingsLanguages()
    {
        settingsLanguages.SetActive(true);

        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        this.curSelected = settingsLanguagesContent.transform.Find("EnglishButton").GetComponent<Selectable>();
        instructionText = settingsLanguages.transform.Find("InstructionText").GetComponent<Text>();
        instructionText.text = "";

        if (gc.consoleVersion)
        {
            this.curNumChoices = 9;
        }
        else
        {
            this.curNumChoices = 10;
        }

        settingsLanguagesContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, this.curNumChoices * 80);
        curScrollBar = settingsLanguages.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        this.curScrollBar.value = 1;

        settingsLanguagesContent.transform.Find("FanTranslationsOnButton").transform.Find("Text3").GetComponent<Text>().text = "(" + gc.nameDB.GetName("FanTranslationsOnButton2", "Interface") + ")";
        this.SetFanTranslationsOnText();
    }

    /// <summary>
    /// After saving and returning to the hub, it refreshes the pro-tip escape text.
    /// </summary>
    public void CloseSettingsLanguages()
    {
        if (!gc.debugMode)
        {
            gc.saveLoad.SaveSettings();
            gc.saveLoad.SaveTechSettings();
        }

        settingsLanguages.SetActive(false);

        foreach (Transform trans in settingsLanguagesContent.transform)
        {
            if (trans.GetComponent<MenuButtonHelper>())
            {
                trans.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        this.curSelected = settingsContent.transform.Find("LanguagesButton").GetComponent<Selectable>();
        instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();

        gc.proTip.SetProTipEscText();
    }

    /// <summary>
    /// Builds the Twitch panel. It localizes the field placeholders and restores saved name,
    /// channel and OAuth text. It sets ten choices but does not resize the content.
    /// </summary>
    public void OpenSettingsTwitch()
    {
        settingsTwitch.SetActive(true);

        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        this.curSelected = settingsTwitchContent.transform.Find("TwitchOnButton").GetComponent<Selectable>();
        instructionText = settingsTwitch.transform.Find("InstructionText").GetComponent<Text>();

        GameObject.Find("TwitchNameField").transform.Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("TwitchName", "Interface");
        GameObject.Find("TwitchChannelField").transform.Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("TwitchChannel", "Interface");
        GameObject.Find("TwitchOAuthField").transform.Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("TwitchOAuth", "Interface");

        // A field is overwritten only when its stored value is not the empty string. An empty
        // stored value leaves whatever the field already shows.
        if (gc.sessionDataBig.twitchName != "")
        {
            GameObject.Find("TwitchNameField").GetComponent<InputField>().text = gc.sessionDataBig.twitchName;
        }
        if (gc.sessionDataBig.twitchChannel != "")
        {
            GameObject.Find("TwitchChannelField").GetComponent<InputField>().text = gc.sessionDataBig.twitchChannel;
        }
        if (gc.sessionDataBig.twitchOAuth != "")
        {
            GameObject.Find("TwitchOAuthField").GetComponent<InputField>().text = gc.sessionDataBig.twitchOAuth;
        }

        settingsTwitchContent.transform.Find("ResetDefaultsButtonTwitch").transform.Find("Text3").GetComponent<Text>().text = "(" + gc.nameDB.GetName("OfflineOnly", "Interface") + ")";

        this.instructionText.text = "";
        this.curNumChoices = 10;
        curScrollBar = settingsTwitch.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        this.curScrollBar.value = 1;

        this.SetTwitchOnText();
        this.SetTwitchVoteDurationText();
        this.SetTwitchTraitsText();
        this.SetTwitchLevelFeelingsText();
        this.SetTwitchRewardsText();
    }

    /// <summary>
    /// Copies the three field values into session data and, if Twitch is on, signs in. It then
    /// saves, hides the panel and returns to the hub.
    /// </summary>
    public void CloseSettingsTwitch()
    {
        // The fields are read before settingsTwitch is deactivated, because GameObject.Find cannot
        // see them once the panel is hidden.
        String name = GameObject.Find("TwitchNameField").GetComponent<InputField>().text;
        String channel = GameObject.Find("TwitchChannelField").GetComponent<InputField>().text;
        String oAuth = GameObject.Find("TwitchOAuthField").GetComponent<InputField>().text;

        // Name and channel are lowercased before storing. The OAuth text is stored unchanged.
        name = name.ToLower();
        channel = channel.ToLower();

        gc.sessionDataBig.twitchName = name;
        gc.sessionDataBig.twitchChannel = channel;
        gc.sessionDataBig.twitchOAuth = oAuth;

        // Sign-in runs only when Twitch is enabled and all three values are non-empty. Blank
        // fields are still saved, but no connection is attempted.
        if (gc.sessionDataBig.twitchOn && name != "" && channel != "" && oAuth != "")
        {
            gc.twitchFunctions.SignIn(name, channel, oAuth);
        }

        // Saving comes after the session fields are updated, so the saved settings include the
        // edits made in this panel.
        if (!gc.debugMode)
        {
            gc.saveLoad.SaveSettings();
            gc.saveLoad.SaveTechSettings();
        }

        settingsTwitch.SetActive(false);

        foreach (Transform trans in settingsTwitchContent.transform)
        {
            if (trans.GetComponent<MenuButtonHelper>())
            {
                trans.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        this.curSelected = settingsContent.transform.Find("TwitchButton").GetComponent<Selectable>();
        instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();
    }

    /// <summary>
    /// Turns Twitch off, clears the stored and displayed credentials, and restores a vote duration
    /// of 30 with traits, level feelings and rewards enabled. The field lookups rely on the Twitch
    /// panel being active when this runs.
    /// </summary>
    public void ResetDefaultsTwitch()
    {
        gc.sessionDataBig.twitchOn = false;
        this.SetTwitchOnText();

        gc.sessionDataBig.twitchName = "";
        gc.sessionDataBig.twitchChannel = "";
        gc.sessionDataBig.twitchOAuth = "";
        GameObject.Find("TwitchNameField").GetComponent<InputField>().text = "";
        GameObject.Find("TwitchChannelField").GetComponent<InputField>().text = "";
        GameObject.Find("TwitchOAuthField").GetComponent<InputField>().text = "";

        gc.sessionDataBig.twitchVoteDuration = 30;
        this.SetTwitchVoteDurationText();
        gc.sessionDataBig.twitchTraits = true;
        this.SetTwitchTraitsText();
        gc.sessionDataBig.twitchLevelFeelings = true;
        this.SetTwitchLevelFeelingsText();
        gc.sessionDataBig.twitchRewards = true;
        this.SetTwitchRewardsText();
    }
}
