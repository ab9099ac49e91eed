/*
 * Turns a press on whichever UI object is currently selected into the matching menu action, and
 * runs gamepad navigation once per frame. SelectButton first checks whether the name merely
 * contains a listing marker (game, campaign or chunk pack listings) and hands those to the
 * object's own MenuButtonHelper. It then matches exact names in one large switch, so every static
 * button reaches its handler purely through its GameObject name. Renaming a button in the scene
 * silently disconnects it, because unmatched names do nothing. The fields after Update hold menu
 * state and settings, such as controller choices, filters, volumes, chosen chunk packs and helper
 * lists, initialised to their defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using System.Linq;
using UnityEngine.SceneManagement;
using System;

public partial class MenuGUI : MonoBehaviour {
  /// <summary>
  /// Dispatches on curSelected's name, so this is where a new selectable button must be wired in. A
  /// name that matches no listing marker and no case falls through with no effect and no error.
  /// </summary>
  public void SelectButton() {
    // With nothing selected there is no name to dispatch on, so the press is ignored.
    if(curSelected == null) {
      return;
    }
    // The name is cached for the exact-match switch; the substring checks below read
    // curSelected.name directly.
    string curName = curSelected.name;
    //No switch because these objects aren't static
    if(curSelected.name.Contains("GameListing")) {
      // Listing objects are spawned copies whose names carry extra text, e.g.
      // "GameListing(Clone)", so they are matched with Contains and must carry a MenuButtonHelper
      // component. The returns make the first matching marker win, so a name containing two
      // markers goes to the earlier check.
      curSelected.GetComponent<MenuButtonHelper>().PressedJoinMatch();
      return;
    }
    // Tested only after the game-listing check has failed, so a name containing "CampaignListing"
    // and "GameListing" joins a match instead.
    if(curSelected.name.Contains("CampaignListing")) {
      curSelected.GetComponent<MenuButtonHelper>().PressedLoadCampaign();
      return;
    }
    // The last substring check; names that fail all three markers continue to the exact-name
    // switch.
    if(curSelected.name.Contains("ChunkPackListing")) {
      curSelected.GetComponent<MenuButtonHelper>().PressedLoadChunkPack();
      return;
    }

    //Static names
    //Main Menu
    switch(curName) {
      // Exact, case-sensitive comparisons; "resumegame" or "ResumeGame(Clone)" would match nothing
      // here.
      case "ResumeGame":
        PressedReturnToGame();
        break;
      case "StartNewGame":
        PressedRestartGame();
        break;
      case "SettingsButton":
        PressedSettings();
        break;
      case "ReadThisButton":
        PressedReadThis();
        break;
      case "GiveFeedback":
        PressedFeedbackButton();
        break;
      case "Quit":
        PressedQuitGame();
        break;

      case "DailyRunButton":
        PressedDailyRunScreen();
        break;
      case "StartDailyRunButton":
        PressedStartDailyRun();
        break;
      case "DailyRunLeaderboardsButton":
        PressedDailyRunLeaderboards();
        break;

      case "MultiplayerMenuButton":
        PressedMultiplayerMenu();
        break;
      case "MultiplayerHostButton":
        PressedMultiplayerHost();
        break;
      case "MultiplayerJoinButton":
        PressedMultiplayerJoin();
        break;
      case "MultiplayerLANButton":
        PressedMultiplayerLAN();
        break;
      case "MultCustomContentMenuButton":
        // This name and "CustomContentMenuButton" further down both open the same custom content
        // menu.
        PressedCustomContentMenu();
        break;
      case "MultiplayerSettingsButton":
        PressedMultiplayerSettings();
        break;

      case "StartHostMatchButton":
        PressedStartHostMatch();
        break;
      case "ResumeHostMatchButton":
        PressedResumeHostMatch();
        break;
      case "RefreshGamesButton":
        PressedRefreshMatches();
        break;
      case "StartLANHostButton":
        PressedStartLANHostButton();
        break;
      case "ResumeLANHostButton":
        PressedResumeLANHostButton();
        break;
      case "StartLANClientButton":
        PressedStartLANClientButton();
        break;

      case "ControlBindingsButton":
        PressedControlBindings();
        break;
      case "ControlSetupButton":
        PressedControlSetup();
        break;
      case "ControlSetup2Button":
        PressedControlSetup2();
        break;
      case "ControlSetup3Button":
        PressedControlSetup3();
        break;

      case "GraphicsButton":
        PressedSettingsGraphics();
        break;
      case "AudioButton":
        PressedSettingsAudio();
        break;
      case "GameplayButton":
        PressedSettingsGameplay();
        break;
      case "LanguagesButton":
        PressedSettingsLanguages();
        break;
      case "TwitchButton":
        PressedSettingsTwitch();
        break;

      //Yes/No
      case "NoButton":
        PressedNoButton();
        break;
      case "YesButton":
        PressedYesButton();
        break;
      case "OKButton":
        PressedOKButton();
        break;
      case "NoThanksButton":
        PressedNoThanksButton();
        break;

      //Connecting
      case "SubmitPasswordButton":
        PressedSubmitPasswordButtonA();
        break;
      case "CancelConnectingButton":
        PressedCancelConnectingButton();
        break;

      //Controls
      case "KeyAttack":
        // The action name passed on is the button name without its "Key" prefix, e.g.
        // "KeySelectNext" becomes "SelectNext", so a new binding button should follow that naming.
        PressedChangeKey("Attack");
        break;
      case "KeyCancel":
        PressedChangeKey("Cancel");
        break;
      case "KeyInteract":
        PressedChangeKey("Interact");
        break;
      case "KeyUseHealth":
        PressedChangeKey("UseHealth");
        break;
      case "KeyInventory":
        PressedChangeKey("Inventory");
        break;
      case "KeyQuests":
        PressedChangeKey("Quests");
        break;
      case "KeyStats":
        PressedChangeKey("Stats");
        break;
      case "KeySelectUp":
        PressedChangeKey("SelectUp");
        break;
      case "KeySelectDown":
        PressedChangeKey("SelectDown");
        break;
      case "KeySelectLeft":
        PressedChangeKey("SelectLeft");
        break;
      case "KeySelectRight":
        PressedChangeKey("SelectRight");
        break;
      case "KeySelectNext":
        PressedChangeKey("SelectNext");
        break;
      case "KeySelectPrev":
        PressedChangeKey("SelectPrev");
        break;
      case "KeyMenuJ":
        PressedChangeKey("MenuJ");
        break;

      //Resets
      case "ResetControlsButton":
        PressedResetControls();
        break;
      case "DeleteSaveDataButton":
        PressedDeleteSaveData();
        break;
      case "ResetDefaultsButtonGraphics":
        PressedResetDefaultsGraphics();
        break;
      case "ResetDefaultsButtonAudio":
        PressedResetDefaultsAudio();
        break;
      case "ResetDefaultsButtonGameplay":
        PressedResetDefaultsGameplay();
        break;
      case "ResetDefaultsButtonControlSetup":
        PressedResetDefaultsControlSetup();
        break;
      case "ResetDefaultsButtonTwitch":
        PressedResetDefaultsTwitch();
        break;

      //Returns
      case "GoBackButtonGameStartMenu":
        PressedCloseGameStartMenu();
        break;
      case "GoBackButtonDailyRun":
        PressedCloseDailyRunScreen();
        break;
      case "GoBackButtonMultiplayerMenu":
        PressedCloseMultiplayerMenu();
        break;
      case "GoBackButtonMultiplayerHost":
        PressedCloseMultiplayerHost();
        break;
      case "GoBackButtonMultiplayerJoin":
        PressedCloseMultiplayerJoin();
        break;
      case "GoBackButtonMultiplayerLAN":
        PressedCloseMultiplayerLAN();
        break;
      case "GoBackButtonMultiplayerSettings":
        PressedCloseMultiplayerSettings();
        break;
      case "DoneButtonCreditsMenu":
        PressedCloseCreditsMenu();
        break;
      case "DoneButtonSettings":
        PressedCloseSettings();
        break;
      case "DoneButtonGraphics":
        // Done acts in two steps on the graphics screen. While firstGraphicsSelect is active, only
        // that panel is closed and the graphics settings stay open; a second press, with the panel
        // inactive, closes the graphics settings.
        if(firstGraphicsSelect.activeSelf) {
          CloseFirstGraphicsSelect();
        } else {
          PressedCloseSettingsGraphics();
        }
        break;
      case "DoneButtonAudio":
        PressedCloseSettingsAudio();
        break;
      case "DoneButtonGameplay":
        PressedCloseSettingsGameplay();
        break;
      case "DoneButtonControlSetup":
        PressedCloseControlSetup();
        break;
      case "DoneButtonLanguages":
        PressedCloseSettingsLanguages();
        break;
      case "DoneButtonTwitch":
        PressedCloseSettingsTwitch();
        break;

      //Game Starter
      case "HomeBaseButton":
        PressedHomeBase();
        break;
      case "QuickStartButton":
        // Quick start does not begin a game directly; it opens character selection with
        // "QuickStart" as the argument.
        OpenCharSelect("QuickStart");
        break;
      // Shares its argument with "StartButton2", so both buttons call PressedStartGame(2).
      case "TwoPlayerStartButton":
        PressedStartGame(2);
        break;

      // The trailing digit of the name picks the argument: "StartButton" gives 1, "StartButton3"
      // gives 3, "StartButton4" gives 4.
      case "StartButton":
        PressedStartGame(1);
        break;
      case "StartButton2":
        PressedStartGame(2);
        break;
      case "StartButton3":
        PressedStartGame(3);
        break;
      case "StartButton4":
        PressedStartGame(4);
        break;
      case "StartBackButton":
        PressedCloseCharSelect();
        break;
      case "StartButtonGameType":
        PressedGameTypeQuick();
        break;
      case "StartButtonGameType2":
        PressedGameTypeHomeBase();
        break;
      case "StartBackButtonGameType":
        PressedCloseGameTypeSelect();
        break;

      //ReadThis Menu
      case "ReadThisCloseButton":
        CloseReadThis();
        // The close sound is played through gc.audioHandler for gc.playerAgent after CloseReadThis
        // has run.
        gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");
        break;

      //Virtual Keyboard
      case "HostNameButton":
        // Each virtual keyboard case stores its own button name in virtualKeyboardType before
        // calling AccessVirtualKeyboard, so the value is already in place when that call runs. A
        // new text field needs both steps in this order.
        virtualKeyboardType = "HostNameButton";
        AccessVirtualKeyboard();
        break;
      case "HostPasswordButton":
        virtualKeyboardType = "HostPasswordButton";
        AccessVirtualKeyboard();
        break;
      case "MultFilterSpecific":
        virtualKeyboardType = "MultFilterSpecific";
        AccessVirtualKeyboard();
        break;

      case "LANPlayerNameButton":
        virtualKeyboardType = "LANPlayerNameButton";
        AccessVirtualKeyboard();
        break;
      case "LANHostPortButton":
        virtualKeyboardType = "LANHostPortButton";
        AccessVirtualKeyboard();
        break;
      case "LANClientAddressButton":
        virtualKeyboardType = "LANClientAddressButton";
        AccessVirtualKeyboard();
        break;
      case "LANClientPortButton":
        virtualKeyboardType = "LANClientPortButton";
        AccessVirtualKeyboard();
        break;

      case "TwitchNameButton":
        virtualKeyboardType = "TwitchNameButton";
        AccessVirtualKeyboard();
        break;
      case "TwitchChannelButton":
        virtualKeyboardType = "TwitchChannelButton";
        AccessVirtualKeyboard();
        break;
      case "TwitchOAuthButton":
        virtualKeyboardType = "TwitchOAuthButton";
        AccessVirtualKeyboard();
        break;

      //Languages
      case "EnglishButton":
        // The codes passed are not always plain language names: Chinese passes "schinese" and
        // Korean passes "koreana", so a new language button must use the exact code string its
        // handler expects.
        PressedChangeLanguage("english");
        break;
      case "ChineseButton":
        PressedChangeLanguage("schinese");
        break;
      case "GermanButton":
        PressedChangeLanguage("german");
        break;
      case "SpanishButton":
        PressedChangeLanguage("spanish");
        break;
      case "BrazilianButton":
        PressedChangeLanguage("brazilian");
        break;
      case "RussianButton":
        PressedChangeLanguage("russian");
        break;
      case "FrenchButton":
        PressedChangeLanguage("french");
        break;
      case "KoreanButton":
        PressedChangeLanguage("koreana");
        break;

      // On a gamepad, randomizing is skipped on a frame when player 0's Rewired "MenuJJ" button
      // was just pressed down. With any other controller type the appearance is always randomized.
      case "Randomize":
        if(gc.playerAgent.controllerType == "Gamepad") {
          if(!gc.playerControl.rewiredPlayer[0].GetButtonDown("MenuJJ")) {
            gc.mainGUI.characterCreationScript.RandomizeAppearance();
            // This break leaves the switch just as the one after the if/else does, so both gamepad
            // outcomes end the case in the same way.
            break;
          }
        } else {
            gc.mainGUI.characterCreationScript.RandomizeAppearance();
        }
        break;
      case "CharacterName":
        virtualKeyboardType = "CharacterName";
        AccessVirtualKeyboard();
        break;
      case "CharacterDescription":
        virtualKeyboardType = "CharacterDescription";
        AccessVirtualKeyboard();
        break;

      //Campaign and Puzzle Packs
      case "CustomContentMenuButton":
        // Same handler as "MultCustomContentMenuButton", so the menu is reachable under either
        // name.
        PressedCustomContentMenu();
        break;
      case "LevelEditorButton":
        PressedOpenLevelEditor();
        break;
      case "LoadCampaignButton":
        PressedLoadCampaign();
        break;
      case "LoadChunkPackButton":
        PressedLoadChunkPack();
        break;

      //Extra Content From Starter
      case "QuickStartExtraChunksButton":
        // These two cases start the quick-start or home-base flow through their custom-content
        // variants rather than the plain ones.
        PressedQuickStartCustom();
        break;
      case "HomeBaseExtraChunksButton":
        PressedHomeBaseCustom();
        break;

      case "GoBackButtonCustomContentMenu":
        PressedCloseCustomContentMenu();
        break;
      case "GoBackCampaignMenu":
        PressedCloseCampaignMenu();
        break;
      case "StartChunkPackGame":
        PressedStartChunkPackGame();
        break;
      case "GoBackChunkPackMenu":
        PressedCloseChunkPackMenu();
        break;
    }
  }

  public void Cancel() {

  }

  //If the player is using a controller, allow navigation through the UI using the DPad, etc.
  private void Update() {
    // Runs every frame while this component is enabled, so gamepad navigation is polled
    // continuously rather than driven by events.
    GamepadNavigation();
  }

  /// <summary>
  /// Player one starts on "Keyboard" while player two starts on "None".
  /// </summary>
  public string player1Controller = "Keyboard";

  private string player2Controller = "None";

  string lightingType = "Full";

  string fontSelection = "NormalFont";

  /// <summary>
  /// Chosen chunk packs are kept twice: by name in selectedChunkPacks and as ChunkPackData in
  /// selectedChunkPacksReal.
  /// </summary>
  public List<string> selectedChunkPacks = new List<string>();
  public List<ChunkPackData> selectedChunkPacksReal = new List<ChunkPackData>();

  public List<GameObject> matchesGo = new List<GameObject>();
  /// <summary>
  /// Helper lists for spawned match, campaign and chunk pack listings, the same component type
  /// SelectButton calls for listing objects.
  /// </summary>
  public List<MenuButtonHelper> matchHelpers = new List<MenuButtonHelper>();
  public List<MenuButtonHelper> campaignHelpers = new List<MenuButtonHelper>();
  public List<MenuButtonHelper> chunkPackHelpers = new List<MenuButtonHelper>();

  private int matchListingYOffset = -30;
  private List<ChunkPackData> curChunkPackData = new List<ChunkPackData>();

  string matchRegion = "ClosestRegion";

  /// <summary>
  /// The current and previous multiplayer filters both start at "None".
  /// </summary>
  public string multFilter = "None";
  public string prevMultFilter = "None";

  /// <summary>
  /// Player limit defaults to 4.
  /// </summary>
  public int playerLimitSetting = 4;

  /// <summary>
  /// Host and LAN keep separate level settings, each starting at "NewGame".
  /// </summary>
  public string levelSettingHost = "NewGame";
  public string levelSettingLAN = "NewGame";

  public List<string> resolutionList = new List<string>();
  /// <summary>
  /// Music and sound effect volumes both start at 100.
  /// </summary>
  public int musicVol = 100;
  public int SFXVol = 100;

  /// <summary>
  /// Starts at 1.
  /// </summary>
  private int playerNum = 1;
}
