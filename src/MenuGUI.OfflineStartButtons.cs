/*
 * Part of the main menu that starts an offline game and answers the menu's buttons and yes/no
 * prompts. The start coroutine checks that split screen fits the window and sets the one-, two- or
 * four-player mode. It then applies any chosen campaign or chunk packs, fades to black, and picks
 * how the session begins: streaming world, loaded save, campaign or daily run at floor 1, or home
 * base at floor 0. After closing the menus and spawning player 1, it hands off to a short
 * follow-up coroutine that clears the black screen one frame later. PressedYesButton routes each
 * confirmation by the shared yesNoType string. The split-screen prompt loops back into a new start
 * through okWithNoSplitScreen and splitScreenPromptNumPlayers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using Pathfinding;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Player count of the start that raised the CantDoSplitScreen prompt, kept so that answering
    /// yes can retry the start with the same count.
    /// </summary>
    private int splitScreenPromptNumPlayers = 2;
    /// <summary>
    /// Starts an offline session for numPlayers players, where -1 means load the saved game. It can
    /// stop early to ask about split screen, and otherwise runs over several frames through the
    /// fade-out and any console save load.
    /// </summary>
    IEnumerator PressedStartOfflineButton(int numPlayers)
    {
        if(!firstStartup && gc.sessionDataBig.finishedTutorial)
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        }
        // Check if split screen will work on this monitor/window
        splitScreenPromptNumPlayers = numPlayers;
        if (numPlayers == 2)
        {
            // Only a window near 16:9 passes, for example 1920x1080 gives about 1.78. A 4:3 window
            // (1.33) or an ultrawide one (about 2.33) opens the prompt unless the player already
            // accepted playing without split screen.
            if (gc.cameraScript.GetComponent<Camera>().aspect < 1.7f || gc.cameraScript.GetComponent<Camera>().aspect > 1.8f)
            {
                if (gc.sessionDataBig.splitScreenMode == "FullAndSplit" || gc.sessionDataBig.splitScreenMode == "Split")
                {
                    if(!okWithNoSplitScreen)
                    {
                        yesNoType = "CantDoSplitScreen";
                        OpenYesNoScreen();
                        yield break;
                    }
                }
            }
        }
        else if (numPlayers >= 3)
        {
            if (gc.cameraScript.GetComponent<Camera>().aspect < 1.7f || gc.cameraScript.GetComponent<Camera>().aspect > 1.8f)
            {
                // For three or four players only the "Split" mode is checked, unlike the
                // two-player check, which also stops on "FullAndSplit".
                if(gc.sessionDataBig.splitScreenModeFourPlayer == "Split" && !okWithNoSplitScreen)
                {
                    yesNoType = "CantDoSplitScreen";
                    OpenYesNoScreen();
                    yield break;
                }
            }
        }

        // Check if 1 player mode, coop mode, or 4 player mode
        if (numPlayers == 1)
        {
            coopMode = false;
            fourPlayerMode = false;
        }
        else if (numPlayers == 2)
        {
            coopMode = true;
            fourPlayerMode = false;
        }
        else if (numPlayers > 2)
        {
            coopMode = false;
            fourPlayerMode = true;
        }

        //CUSTOM CHARACTER CAMPAIGNS
        bool usingCustomCampaignCharacters = false;
        bool allFree = false;
        if (curCampaignData != null)
        {
            gc.customLevel = true;
            gc.customCampaign = true;
            gc.loadLevel.customCampaign = curCampaignData;
            if (curCampaignData.customCharacterData != null)
            {
                gc.sessionDataBig.newCharacter = "Custom";
                gc.sessionDataBig.customData1 = curCampaignData.customCharacterData;
                usingCustomCampaignCharacters = true;
            }
            else if (curCampaignData.character == "None" || curCampaignData.character == "" || curCampaignData.character == null || curCampaignData.character == "PlayerChooses")
            {
                allFree = true;
                gc.sessionDataBig.newCharacter = "";
            }
            else
            {
                gc.sessionDataBig.newCharacter = curCampaignData.character;
                usingCustomCampaignCharacters = true;
            }
            if(coopMode || fourPlayerMode)
            {
                // Once any slot is free, allFree sends each later slot to the free branch, so the
                // campaign's characters are either all fixed or all chosen. Example: character
                // "Soldier" with character2 "PlayerChooses" in coop clears both names and ends
                // with usingCustomCampaignCharacters false.
                if (curCampaignData.customCharacterData2 != null && !allFree)
                {
                    gc.sessionDataBig.newCharacter2 = "Custom";
                    gc.sessionDataBig.customData2 = curCampaignData.customCharacterData2;
                    usingCustomCampaignCharacters = true;
                }
                else if ((curCampaignData.character2 == "None" || curCampaignData.character2 == "" || curCampaignData.character2 == null || curCampaignData.character2 == "PlayerChooses") || allFree)
                {
                    allFree = true;
                    gc.sessionDataBig.newCharacter = "";
                    gc.sessionDataBig.newCharacter2 = "";
                    usingCustomCampaignCharacters = false;
                }
                else
                {
                    gc.sessionDataBig.newCharacter2 = curCampaignData.character2;
                    usingCustomCampaignCharacters = true;
                }
            }

            if(fourPlayerMode)
            {
                // Slot 3 is read for three and four players, and slot 4 only when numPlayers is
                // over 3.
                if (curCampaignData.customCharacterData3 != null && !allFree)
                {
                    gc.sessionDataBig.newCharacter3 = "Custom";
                    gc.sessionDataBig.customData3 = curCampaignData.customCharacterData3;
                    usingCustomCampaignCharacters = true;
                }
                else if ((curCampaignData.character3 == "None" || curCampaignData.character3 == "" || curCampaignData.character3 == null || curCampaignData.character3 == "PlayerChooses") || allFree)
                {
                    allFree = true;
                    gc.sessionDataBig.newCharacter = "";
                    gc.sessionDataBig.newCharacter2 = "";
                    gc.sessionDataBig.newCharacter3 = "";
                    usingCustomCampaignCharacters = false;
                }
                else
                {
                    gc.sessionDataBig.newCharacter3 = curCampaignData.character3;
                    usingCustomCampaignCharacters = true;
                }

                if (numPlayers > 3)
                {
                    if (curCampaignData.customCharacterData4 != null && !allFree)
                    {
                        gc.sessionDataBig.newCharacter4 = "Custom";
                        gc.sessionDataBig.customData4 = curCampaignData.customCharacterData4;
                        usingCustomCampaignCharacters = true;
                    }
                    else if ((curCampaignData.character4 == "None" || curCampaignData.character4 == "" || curCampaignData.character4 == null || curCampaignData.character4 == "PlayerChooses") || allFree)
                    {
                        allFree = true;
                        gc.sessionDataBig.newCharacter = "";
                        gc.sessionDataBig.newCharacter2 = "";
                        gc.sessionDataBig.newCharacter3 = "";
                        gc.sessionDataBig.newCharacter4 = "";
                        usingCustomCampaignCharacters = false;
                    }
                    else
                    {
                        gc.sessionDataBig.newCharacter4 = curCampaignData.character4;
                        usingCustomCampaignCharacters = true;
                    }
                }
            }

            gc.usingCustomCampaignCharacters = usingCustomCampaignCharacters;

            //CUSTOM CHUNK PACKS
            try
            {
                // Campaign chunk packs are added to the level loader's pack list and the chunk
                // list is rebuilt. Any exception in this block is discarded, and the start carries
                // on without custom chunks.
                if (curCampaignData.chunkPackToCampaignList.Count > 0)
                {
                    gc.sessionDataBig.useCustomLevelChunks = true;
                    if(curCampaignData.useOnlyChunkPacks)
                    {
                        gc.sessionDataBig.useOnlyChunkPackChunks = true;
                    }
                    for (int i = 0; i < curCampaignData.chunkPackToCampaignList.Count; i++)
                    {
                        gc.loadLevel.chunkPacks.Add(curCampaignData.chunkPackToCampaignList[i]);
                    }
                    gc.loadLevel.LoadChunkListBasic();
                }
            }
            catch { }
            // The campaign is cleared once applied, so a later start from the menu does not reuse
            // it.
            curCampaignData = null;
        }
        // The null check runs before Contains, so a null charSelectType skips this block instead
        // of throwing.
        if (charSelectType != "" && charSelectType != null && charSelectType.Contains("CustomChunks"))
        {
            gc.sessionDataBig.useCustomLevelChunks = true;
            if (chunkPackMode)
            {
                gc.sessionDataBig.useOnlyChunkPackChunks = true;
            }
            for (int i = 0; i < curChunkPackData.Count; i++)
            {
                gc.loadLevel.chunkPacks.Add(curChunkPackData[i]);
            }
            gc.loadLevel.LoadChunkListBasic();
        }

        gc.sessionDataBig.startedGame = true;
        gc.sessionDataBig.coopMode = coopMode;
        gc.sessionDataBig.fourPlayerMode = fourPlayerMode;

        // If not restoring game or daily run, set to empty so player will select character on level 0
        if(!gc.sessionDataBig.restoringGame && !gc.sessionDataBig.dailyRun && !usingCustomCampaignCharacters)
        {
            gc.sessionDataBig.newCharacter = "";
            gc.sessionDataBig.newCharacter2 = "";
            gc.sessionDataBig.customData1 = null;
            gc.sessionDataBig.customData2 = null;
            gc.sessionDataBig.customData3 = null;
            gc.sessionDataBig.customData4 = null;
        }

        if(numPlayers == 3)
        {
            gc.sessionDataBig.threePlayer = true;
        }

        // The black overlay blocks clicks from here until PressedStartOfflineButton2 releases it.
        CanvasGroup blackScreenCanvasGroup = blackScreen.GetComponent<CanvasGroup>();
        blackScreenCanvasGroup.blocksRaycasts = true;
        if (gc.logoAnimationOn && charSelectType != "Tutorial")
        {
            // A running FadeIn is stopped so it cannot lower the alpha while this loop raises it.
            if (fadeInCoroutine != null)
            {
                StopCoroutine(fadeInCoroutine);
            }
            gc.audioHandler.MusicFade();
            // The fade starts from the current alpha and rises at 6 per second. From 0 at 60 fps
            // that is about 0.1 per frame, so roughly ten frames.
            float fadeTime = blackScreenCanvasGroup.alpha;
            while (fadeTime < 1f)
            {
                fadeTime += Time.deltaTime * 6f;
                blackScreenCanvasGroup.alpha = Mathf.Clamp(fadeTime, 0, 1f);
                yield return null;
            }
            blackScreenCanvasGroup.alpha = 1f;

            // Waits until the music fade coroutine has finished and cleared its handle, so loading
            // does not start while music is still fading.
            while(gc.audioHandler.musicFadeCoroutine != null)
            {
                yield return null;
            }
        }
        else
        {
            blackScreenCanvasGroup.alpha = 1f;
        }

        // One extra frame with the screen fully black before loading begins.
        yield return null;

        gc.pathStreaming.SetAstarGraphs(false);

        if(gc.streamingWorld)
        {

            // A streaming world with numPlayers -1 loads its saved tiles first. Either way it
            // starts a normal level with a fixed set of four characters.
            if(numPlayers == -1)
            {
                gc.saveLoadStreaming.LoadTiles();
                Debug.LogError("LOAD STREAMING WORLD");
            }

            gc.sessionDataBig.nextLevelType = "Normal";
            gc.loadLevel.IncreaseLevel();
            gc.sessionDataBig.newCharacter = "Soldier";
            gc.sessionDataBig.newCharacter2 = "Hobo";
            gc.sessionDataBig.newCharacter3 = "Thief";
            gc.sessionDataBig.newCharacter4 = "Doctor";

            gc.proTip.myText.text = gc.nameDB.GetName("GeneratingFloor", "Interface");
            gc.sessionDataBig.generatingFloorText = gc.proTip.myText.text;
            gc.proTip.SetActualText();

        }
        else if (numPlayers == -1) // If loading save game
        {
            gc.sessionDataBig.restoringGame = true;
            gc.saveGame.Load(false, false);
            // On console, UWP and GDK builds the load finishes later, so the coroutine waits frame
            // by frame for loadedGame. The flag is then reset so the next load waits again.
            if (gc.consoleVersion || gc.usingUWP || gc.usingGDK)
            {
                while (!gc.saveGame.loadedGame)
                {
                    yield return null;
                }
            }
            gc.saveGame.loadedGame = false;
            if (gc.sessionDataBig.useCustomLevelChunks)
            {
                gc.loadLevel.LoadChunkListBasic();
            }
            gc.sessionDataBig.nextLevelType = "Normal";
            gc.sessionData.gotData = true;
            // The mode flags come from the loaded session, not from the count passed in, because
            // -1 matched none of the mode checks above.
            coopMode = gc.sessionDataBig.coopMode;
            fourPlayerMode = gc.sessionDataBig.fourPlayerMode;
            gc.loadLevel.IncreaseLevel();
            gc.proTip.myText.text = gc.nameDB.GetName("GeneratingFloor", "Interface");
            gc.sessionDataBig.generatingFloorText = gc.proTip.myText.text;
            gc.proTip.SetActualText();
            
        }
        else if (usingCustomCampaignCharacters)
        {
            gc.sessionDataBig.nextLevelType = "Normal";
            gc.levelType = "Normal";
            gc.sessionDataBig.curLevel = 1;
            Debug.Log("CURLEVEL_18: " + gc.sessionDataBig.curLevel);
            gc.sessionDataBig.curLevelEndless = 1;
            gc.sessionDataBig.curLevelActual = 1;
            gc.saveGame.Invalidate();
            gc.proTip.myText.text = gc.nameDB.GetName("GeneratingFloor", "Interface");
            gc.sessionDataBig.generatingFloorText = gc.proTip.myText.text;
            gc.proTip.SetActualText();
        }
        else if(gc.sessionDataBig.dailyRun)
        {
            gc.sessionDataBig.nextLevelType = "Normal";
            gc.levelType = "Normal";
            gc.sessionDataBig.curLevel = 1;
            Debug.Log("CURLEVEL_18: " + gc.sessionDataBig.curLevel);
            gc.sessionDataBig.curLevelEndless = 1;
            gc.sessionDataBig.curLevelActual = 1;
            gc.saveGame.Invalidate();
            gc.proTip.myText.text = gc.nameDB.GetName("GeneratingFloor", "Interface");
            gc.sessionDataBig.generatingFloorText = gc.proTip.myText.text;
            gc.proTip.SetActualText();
        }
        else // If player choosing new character
        {
            gc.levelType = "HomeBase";
            gc.sessionDataBig.curLevel = 0;
            gc.sessionDataBig.curLevelActual = 0;
            gc.sessionDataBig.nextLevelType = "HomeBase";

            // The tutorial goes next to the tutorial level with no loading text. A charSelectType
            // containing "HomeBase" skips character selection, and any other type makes the player
            // select one.
            if (charSelectType == "Tutorial")
            {
                gc.sessionDataBig.mustSelectCharacter = false;
                gc.sessionDataBig.nextLevelType = "Tutorial";
                gc.proTip.myText.text = "";
            }
            else if (charSelectType.Contains("HomeBase"))
            {
                gc.sessionDataBig.mustSelectCharacter = false;
                gc.proTip.myText.text = gc.nameDB.GetName("Loading", "Interface");
            }
            else
            {
                gc.sessionDataBig.mustSelectCharacter = true;
                gc.proTip.myText.text = gc.nameDB.GetName("Loading", "Interface");
            }
            gc.sessionDataBig.newCharacter = "Hobo";
            gc.sessionDataBig.newCharacter2 = "Soldier";
            gc.sessionDataBig.newCharacter3 = "Gangbanger";
            gc.sessionDataBig.newCharacter4 = "Thief";
            gc.saveGame.Invalidate();
            gc.sessionDataBig.generatingFloorText = "";
        }

        gc.sessionDataBig.player2Controller = "Gamepad";
        gc.sessionDataBig.ResetCharacterLooks();

        // The UWP network manager's object is destroyed and its static reference cleared before
        // the offline session starts.
        if (NetworkManagerUWP.networkManagerUWP != null)
        {
            Destroy(NetworkManagerUWP.networkManagerUWP.gameObject);
            NetworkManagerUWP.networkManagerUWP = null;
        }
        gc.saveLoad.SaveSettings();
        // A daily run is started from the daily run screen, so that screen is closed. Otherwise
        // the character select and whichever custom content menus are open are closed.
        if (gc.sessionDataBig.dailyRun)
        {
            CloseDailyRunScreen();
            CloseGameStartMenu();
            CloseMainMenu();
        }
        else
        {
            CloseCharSelect();
            if(campaignMenu.activeSelf)
            {
                CloseCampaignMenu();
            }
            if (chunkPackMenu.activeSelf)
            {
                CloseChunkPackMenu();
            }
            if (customContentMenu.activeSelf)
            {
                CloseCustomContentMenu();
            }
            CloseGameStartMenu();
            CloseMainMenu();
        }

        onMenu = false;
        onMenuReal = false;
        titleScreen = false;
        // All four-player slots are marked active when restoring, or at home base when no
        // character must be chosen outside alphas and demo mode. Slot 3 stays off for a
        // three-player game.
        if (fourPlayerMode)
        {
            if (gc.sessionDataBig.restoringGame || (gc.levelType == "HomeBase" && !gc.sessionDataBig.mustSelectCharacter && !gc.alphasMode && !gc.demoMode))
            {
                gc.sessionData.fourPlayerActive[0] = true;
                gc.sessionData.fourPlayerActive[1] = true;
                gc.sessionData.fourPlayerActive[2] = true;
                if (!gc.sessionDataBig.threePlayer)
                {
                    gc.sessionData.fourPlayerActive[3] = true;
                }
            }
        }

        gc.proTip.gameObject.SetActive(true);
        // The loading display starts at 1 of a total of 8 and then increases one step.
        gc.proTip.loadTotal = 8f;
        gc.proTip.loadAmount = 1f;
        Debug.Log("25%");

        gc.proTip.IncreaseLoadAmount();
        // The resume button becomes usable, and its label is set back to full opacity.
        resumeGame.GetComponent<Button>().interactable = true;
        Color tempColor = resumeGame.transform.Find("Text").GetComponent<Text>().color;
        resumeGame.transform.Find("Text").GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f);
        resumeGame.SetActive(true);
        gc.SetControllersAndLighting();
        Debug.Log("CURLEVEL_2: " + gc.sessionDataBig.curLevel);
        Debug.Log("STARTING GAME");
        gc.sessionDataBig.startedFirstGame = true;
        transform.Find("SettingsButton").GetComponent<MenuButtonHelper>().SetupText();
        transform.Find("ReadThisButton").GetComponent<MenuButtonHelper>().SetupText();

        if (!gc.freeVersion && !gc.demoMode && !gc.levelEditing && !gc.wasLevelEditing)
        {
            nuggetSlot.SetActive(true);
            mutatorList.gameObject.SetActive(true);
        }
        gc.SetVersionText();

        // Split screen is turned on for coop and four-player games except in debug mode.
        if (coopMode || fourPlayerMode)
        {
            if (!gc.debugMode)
            {
                SetSplitScreen(true);
            }
        }

        // offlineGameStarting stays true for the frame in which player 1 is spawned.
        // PressedStartOfflineButton2 clears it one frame later.
        gc.offlineGameStarting = true;

        // Player 1 is spawned at (7, 1, 0) turned 270 degrees about the z axis and registered as
        // player 1.
        GameObject player1 = Instantiate(gc.spawnerMain.agentPrefab, new Vector3(7, 1, 0), Quaternion.Euler(0f, 0f, 270f));
        gc.CreateMultPlayerAgent(player1, 1);

        // Started on gc rather than on this menu, so it does not depend on the menu object staying
        // active.
        gc.StartCoroutine(PressedStartOfflineButton2());
    }

    /// <summary>
    /// One frame after player 1 is spawned, it clears the starting flag and hides the black overlay
    /// so it no longer blocks clicks.
    /// </summary>
    IEnumerator PressedStartOfflineButton2()
    {
        yield return null;
        gc.offlineGameStarting = false;
        blackScreen.GetComponent<CanvasGroup>().alpha = 0f;
        blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    /// <summary>
    /// The handle is kept so that PressedStartOfflineButton can stop this fade before fading out.
    /// </summary>
    public void FadeIn()
    {
        fadeInCoroutine = StartCoroutine(FadeIn2());
    }

    /// <summary>
    /// It lowers the black screen from 1 to 0 at 3 per second, about a third of a second. It does
    /// nothing when logoAnimationOn is off.
    /// </summary>
    IEnumerator FadeIn2()
    {
        if (gc.logoAnimationOn)
        {
            float fadeTime = 1;
            blackScreenCanvasGroup.alpha = 1;
            while (fadeTime > 0)
            {
                fadeTime -= Time.deltaTime * 3f;
                blackScreenCanvasGroup.alpha = Mathf.Clamp(fadeTime, 0, 1f);
                yield return null;
            }
            blackScreenCanvasGroup.alpha = 0f;
        }
    }



    /// <summary>
    /// It saves first only for a multiplayer client that confirmed a quit prompt after loading
    /// finished, then waits one frame before quitting the application.
    /// </summary>
    IEnumerator QuitGame()
    {
        if (gc.multiplayerMode && !gc.serverPlayer)
        {
            if (yesNoType == "QuitGame" || yesNoType == "QuitGameClient")
            {
                if (gc.loadComplete)
                {
                    gc.sessionData.Store(gc.playerAgent.playerColor, null, false);
                    gc.saveGame.Save();
                    yield return null;
                }
            }
        }

        Application.Quit();
    }

    /// <summary>
    /// The current user name is stored before the console switches users, so the previous user
    /// stays known.
    /// </summary>
    public void ChangeUser()
    {
        previousUserName = gc.consoleFunctions.GetUserName();
        gc.consoleFunctions.ChangeUser();
    }

    /// <summary>
    /// It opens the main menu if needed and shows the user select with the UserNotFound prompt.
    /// Answering yes to that prompt clears changingUserMidGame again.
    /// </summary>
    public void ChangeUserMidGame(string previousName)
    {
        changingUserMidGame = true;
        previousUserName = previousName;

        if (!onMenu)
        {
            OpenMainMenu();
            // The menu-closing coroutine is skipped only in multiplayer when the main GUI has just
            // opened or closed its menu.
            if (!gc.multiplayerMode || !gc.mainGUI.justOpenedClosedMenuMult)
            {
                gc.StartCoroutine(gc.mainGUI.ClosingMenu());
            }
        }

        firstUserSelect.gameObject.SetActive(true);
        yesNoType = "UserNotFound";
        OpenYesNoScreen();
    }

    /// <summary>
    /// This and the handlers below play the "OpenMenu" sound and then call the matching close,
    /// reset or delete method.
    /// </summary>
    public void PressedDeleteSaveData()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        DeleteSaveData();
    }

    public void PressedCloseReadThis()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseReadThis();
    }

    public void PressedCloseFeedbackInfo()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseFeedbackInfo();
    }

    public void PressedCloseDailyRunScreen()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseDailyRunScreen();
    }

    public void PressedCloseGameStartMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseGameStartMenu();
    }

    public void PressedCloseCreditsMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseCreditsMenu();
    }

    public void PressedCloseCustomContentMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseCustomContentMenu();
    }

    public void PressedCloseCampaignMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseCampaignMenu();
    }

    public void PressedCloseChunkPackMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseChunkPackMenu();
    }

    public void PressedCloseMultiplayerMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerMenu();
    }

    public void PressedCloseMultiplayerHost()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerHost();
    }

    public void PressedCloseMultiplayerJoin()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerJoin();
    }

    public void PressedCloseMultiplayerLAN()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerLAN();
    }

    public void PressedCloseMultiplayerSettings()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerSettings();
    }

    public void PressedCloseSettings()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettings();
    }

    public void PressedCloseSettingsGraphics()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsGraphics();
    }

    public void PressedCloseSettingsAudio()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsAudio();
    }

    public void PressedCloseSettingsGameplay()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsGameplay();
    }

    public void PressedCloseSettingsLanguages()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsLanguages();
    }

    public void PressedCloseSettingsTwitch()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsTwitch();
    }

    public void PressedCloseControlSetup()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseControlSetup();
    }

    public void PressedResetDefaultsGraphics()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        ResetDefaultsGraphics();
    }

    public void PressedResetDefaultsAudio()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        ResetDefaultsAudio();
    }

    public void PressedResetDefaultsGameplay()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        ResetDefaultsGameplay();
    }

    public void PressedResetDefaultsTwitch()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        ResetDefaultsTwitch();
    }

    public void PressedResetDefaultsControlSetup()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        ResetDefaultsControlSetup();
    }

    /// <summary>
    /// The same button does a different thing per mode. In demo mode it starts a one-player game
    /// with keyboard for player 1, on the Xbox title screen it changes user, and otherwise it opens
    /// the feedback form.
    /// </summary>
    public void PressedFeedbackButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        if (gc.demoMode)
        {
            gc.sessionDataBig.player1Controller = "Keyboard";
            gc.sessionDataBig.player2Controller = "Gamepad";
            PressedStartGame(1);
        }
        else
        {
            if (titleScreen && gc.xboxVersion)
            {
                ChangeUser();
            }
            else
            {
                OpenFeedbackForm();
            }
        }
    }

    public void PressedCloseFeedbackButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseFeedbackForm();
    }

    public void PressedSendFeedbackButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        feedbackForm.SubmitFeedback();
    }

    public void PressedSignUp()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        mailingList.SignUp();
    }

    /// <summary>
    /// The fields are found by object name. The sign-in screen closes only when both the name and
    /// the channel are filled in.
    /// </summary>
    public void PressedTwitchAccept()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        string name = GameObject.Find("TwitchNameField").GetComponent<InputField>().text;
        string channel = GameObject.Find("TwitchChannelField").GetComponent<InputField>().text;
        if (name != "" && channel != "")
        {
            CloseTwitchSignIn();
        }
    }

    /// <summary>
    /// While character creation is open, yes goes to the first visible prompt in the order delete,
    /// save, clear, cancel. The method then returns, so yesNoType is not used.
    /// </summary>
    public void PressedYesButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        if (gc.mainGUI.openedCharacterCreation)
        {
            if(gc.mainGUI.characterCreationScript.deletePrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.DoDelete();
            }
            else if (gc.mainGUI.characterCreationScript.savePrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.DoSave();
            }
            else if (gc.mainGUI.characterCreationScript.clearCharacterPrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.DoClearCharacter();
            }
            else if (gc.mainGUI.characterCreationScript.cancelPrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.CloseFromCancelPrompt();
            }
            return;
        }

        if (yesNoType == "EndGame")
        {
            CloseYesNoScreen();
            // A player who is dead without finishing the level gets a notification instead of
            // ending the game.
            if (gc.playerAgent.dead && !gc.playerAgent.finishedLevel)
            {
                notificationType = "CantEndGame";
                OpenNotification();
                return;
            }
            CloseMainMenu();
            endedGame = true;
            gc.playerAgent.Suicide();
        }
        else if (yesNoType == "QuitGame" || yesNoType == "QuitGameDemo" || yesNoType == "QuitGameNoSave" || yesNoType == "QuitGameClient")
        {
            StartCoroutine(QuitGame());
        }
        else if (yesNoType == "RestartDemo")
        {
            gc.loadLevel.RestartGame(201);
            CloseYesNoScreen();
            CloseMainMenu();
        }
        else if (yesNoType == "ResolutionRevert")
        {
            // Accepting the new resolution stops the revert countdown and clears its text.
            // dontRevertResolution is set before the graphics select is closed.
            StopCoroutine(resolutionRevertCountdownCoroutine);
            yesNoScreen.transform.Find("CountdownText").GetComponent<Text>().text = "";
            dontRevertResolution = true;
            CloseYesNoScreen();
            StartCoroutine(CloseFirstGraphicsSelect2());
        }
        else if (yesNoType == "PlayerLeave")
        {
            // The first player, checked from 0 to 3, who pressed submit or MenuJJ this frame is
            // timed out. If none pressed, the prompt just closes.
            if (gc.playerControl.rewiredPlayer[0].GetButtonDown("UISubmit")
                || gc.playerControl.rewiredPlayer[0].GetButtonDown("MenuJJ"))
            {
                gc.playerAgent.mainGUI.arcadeGUIScript.TimedOut();
            }
            else if (gc.playerControl.rewiredPlayer[1].GetButtonDown("UISubmit") 
                || gc.playerControl.rewiredPlayer[1].GetButtonDown("MenuJJ"))
            {
                gc.playerAgent2.mainGUI.arcadeGUIScript.TimedOut();
            }
            else if (gc.playerControl.rewiredPlayer[2].GetButtonDown("UISubmit") 
                || gc.playerControl.rewiredPlayer[2].GetButtonDown("MenuJJ"))
            {
                gc.playerAgent3.mainGUI.arcadeGUIScript.TimedOut();
            }
            else if (gc.playerControl.rewiredPlayer[3].GetButtonDown("UISubmit") 
                || gc.playerControl.rewiredPlayer[3].GetButtonDown("MenuJJ"))
            {
                gc.playerAgent4.mainGUI.arcadeGUIScript.TimedOut();
            }
            CloseYesNoScreen();
            CloseMainMenu();
        }
        else if (yesNoType == "QuitToMainMenu" || yesNoType == "QuitToMainMenuDemo" || yesNoType == "QuitToMainMenuTutorial" || yesNoType == "QuitToMainMenuClient")
        {
            gc.loadLevel.QuitToMainMenu();
        }
        else if (yesNoType == "SkipTutorialPrompt")
        {
            CloseYesNoScreen();
            CloseMainMenu();
            // Menu blocking of gameplay buttons is cleared for all four player slots before the
            // game restarts at level 0.
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 0);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 1);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 2);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 3);
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                gc.SetCursorVisible(true);
            }

            gc.loadLevel.RestartGame(0);

        }
        else if (yesNoType == "SkipEndingPrompt")
        {
            CloseYesNoScreen();
            CloseMainMenu();
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 0);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 1);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 2);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 3);
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                gc.SetCursorVisible(true);
            }

            gc.loadLevel.RestartGame(0);
        }
        else if (yesNoType == "ControllerTypeWarning")
        {
            IncreaseControllerType();
            CloseYesNoScreen();
        }
        else if (yesNoType == "ResetControlsWarning")
        {
            ResetControls();
            CloseYesNoScreen();
        }
        else if (yesNoType == "ChangeControlsWarning")
        {
            // The message names the new type. A player on keyboard gets "SwitchedToGamepad". The
            // tech settings are saved before the restart.
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                gc.loadLevel.switchLevelMessage = "SwitchedToGamepad";
            }
            else
            {
                gc.loadLevel.switchLevelMessage = "SwitchedToKeyboard";
            }
            justChangedControllerType = true;
            IncreaseControllerType();
            gc.saveLoad.SaveTechSettings();
            CloseYesNoScreen();
            CloseMainMenu();
            gc.loadLevel.RestartGame(0);
        }
        else if (yesNoType == "CantDoSplitScreen")
        {
            // The player accepts full screen for both two- and four-player modes, and the start is
            // retried with the stored count. With okWithNoSplitScreen now set, the aspect check no
            // longer stops the start.
            okWithNoSplitScreen = true;
            gc.sessionDataBig.splitScreenMode = "Full";
            gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
            PressedStartGame(splitScreenPromptNumPlayers);
        }
        else if (yesNoType == "DeleteSaveDataWarning")
        {
            // Deleting save data needs two confirmations. The first yes only opens the second
            // prompt.
            CloseYesNoScreen();
            yesNoType = "DeleteSaveDataWarning2";
            OpenYesNoScreen();
        }
        else if (yesNoType == "DeleteSaveDataWarning2")
        {
            gc.unlocks.DeleteUnlockData();
        }
        else if(yesNoType == "SaveSlotWarning")
        {
            // It stores the new slot, resets the unlock statics, and destroys both session data
            // objects after clearing the static reference. It then returns to the main menu with
            // "ChangeSaveSlot".
            gc.sessionDataBig.saveSlot = saveSlotSetting;
            if(!gc.debugMode)
            {
                gc.saveLoad.SaveTechSettings();
            }
            gc.unlocks.ResetStaticVars();
            gc.sessionDataBig.loaded = false;
            SessionDataBig.sessionDataBig = null;
            Destroy(gc.sessionDataBig.gameObject);
            Destroy(gc.sessionData.gameObject);
            gc.loadLevel.QuitToMainMenu("ChangeSaveSlot");
        }
        else if(yesNoType == "UserNotFound")
        {
            CloseYesNoScreen();
            NoUserSelected();
            changingUserMidGame = false;
        }
    }
}
