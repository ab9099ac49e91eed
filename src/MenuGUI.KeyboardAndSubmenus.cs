/*
 * Handles the main menu's on-screen keyboard round trip and several of its submenus.
 * AccessVirtualKeyboard reads the field named by virtualKeyboardType, opens the console or Steam
 * gamepad keyboard and sets accessingVirtualKeyboard. When the keyboard closes,
 * DismissVirtualKeyboard writes the text back to the same field and clears the flag a frame later.
 * The Open and Close methods for the read-this, game start, daily run, credits, custom content and
 * campaign screens show or hide panels and move curSelected, clearing mouseEnteredSlot on the
 * button that loses selection. FindRandomMutators and OpenDailyRunScreen draw challenge mutators
 * at random, the latter from a date seed, and DailyRunClock counts down to the next UTC day.
 */
using Rewired;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Opens a platform text-entry keyboard for the field that virtualKeyboardType names.
    /// DismissVirtualKeyboard uses the same set of type strings to write the result back, so a new
    /// field has to be added to both switches. accessingVirtualKeyboard is set only when the
    /// platform call reports that the keyboard was shown.
    /// </summary>
    public void AccessVirtualKeyboard()
    {
        // The starting text stays empty and the limit stays 32 characters unless the switch below
        // matches. Only the host name lowers the limit, to 12.
        string textToEdit = "";
        uint length = 32;
        // The current field text is read only where a platform keyboard can open: Steam without
        // GOG, or a console build. GameObject.Find returns only active objects, so the named field
        // must sit in an active part of the menu when this runs.
        if ((gc.sessionDataBig.usingSteam && !gc.usingGog) || gc.consoleVersion)
        {
            switch (virtualKeyboardType)
            {
                case "HostNameButton":
                    textToEdit = GameObject.Find("HostNameField").GetComponent<InputField>().text;
                    length = 12;
                    break;
                case "HostPlayerNameButton":
                    textToEdit = GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text;
                    break;
                case "HostPasswordButton":
                    textToEdit = GameObject.Find("HostPasswordField").GetComponent<InputField>().text;
                    break;
                case "ClientPlayerNameButton":
                    // The client name field is reached through multiplayerJoinContent instead of
                    // through a scene-wide search by name.
                    textToEdit = multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text;
                    break;
                case "LANPlayerNameButton":
                    textToEdit = GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text;
                    break;
                case "LANHostPortButton":
                    textToEdit = GameObject.Find("LANHostPortField").GetComponent<InputField>().text;
                    break;
                case "LANClientAddressButton":
                    textToEdit = GameObject.Find("LANClientAddressField").GetComponent<InputField>().text;
                    break;
                case "LANClientPortButton":
                    textToEdit = GameObject.Find("LANClientPortField").GetComponent<InputField>().text;
                    break;
                case "TwitchNameButton":
                    textToEdit = GameObject.Find("TwitchNameField").GetComponent<InputField>().text;
                    break;
                case "TwitchChannelButton":
                    textToEdit = GameObject.Find("TwitchChannelField").GetComponent<InputField>().text;
                    break;
                case "TwitchOAuthButton":
                    textToEdit = GameObject.Find("TwitchOAuthField").GetComponent<InputField>().text;
                    break;
                case "EnterPassword":
                    textToEdit = GameObject.Find("PasswordEntryField").GetComponent<InputField>().text;
                    break;
                case "CharacterName":
                    textToEdit = GameObject.Find("CharacterNameField").GetComponent<InputField>().text;
                    break;
                case "CharacterDescription":
                    textToEdit = GameObject.Find("CharacterDescriptionField").GetComponent<InputField>().text;
                    break;
                case "SetSeed":
                    // The seed field belongs to the main GUI's set-seed script, not to this menu.
                    textToEdit = gc.mainGUI.setSeedScript.setSeedInputField.text;
                    break;
            }
        }
        bool accessing = false;
        if (gc.consoleVersion)
        {
            // The prompt title is the localized Interface name, looked up with the
            // virtualKeyboardType string itself.
            accessing = gc.consoleFunctions.AccessVirtualKeyboard(gc.nameDB.GetName(virtualKeyboardType, "Interface"), length, textToEdit);
        }
        else if ((!gc.usingUWP && !gc.usingGDK) && gc.sessionDataBig.usingSteam && !gc.usingGog && (!gc.usingUWP && !gc.usingGDK))
        {
            // ShowGamepadTextInput returns whether Steam showed the keyboard. If SteamManager
            // isn't initialized, accessing stays false and nothing opens.
            if(SteamManager.Initialized)
                accessing = Steamworks.SteamUtils.ShowGamepadTextInput(Steamworks.EGamepadTextInputMode.k_EGamepadTextInputModeNormal, Steamworks.EGamepadTextInputLineMode.k_EGamepadTextInputLineModeSingleLine, gc.nameDB.GetName(virtualKeyboardType, "Interface"), length, textToEdit);
        }

        // A failed open never marks the keyboard as active.
        if (accessing)
        {
            accessingVirtualKeyboard = true;
        }
    }
    /// <summary>
    /// Receives Steam's notice that the gamepad keyboard closed. Only a submitted keyboard has its
    /// text read, with a buffer size of 32. A cancelled one passes an empty string and false, which
    /// DismissVirtualKeyboard treats as no change to the field.
    /// </summary>
    private void OnGamepadTextInputDismissed(Steamworks.GamepadTextInputDismissed_t pCallback)
    {
        bool submitted = false;
        string text = "";
        if (pCallback.m_bSubmitted)
        {
            uint textLength = Steamworks.SteamUtils.GetEnteredGamepadTextLength();
            Steamworks.SteamUtils.GetEnteredGamepadTextInput(out text, 32);
            submitted = true;
        }
        DismissVirtualKeyboard(submitted, text);
    }
    /// <summary>
    /// Finishes a keyboard session, whether it comes from the Steam handler above or from another
    /// caller. On submit, the returned text replaces the field named by virtualKeyboardType,
    /// mirroring the reads in AccessVirtualKeyboard, and EnterPassword also submits the password at
    /// once. On cancel, only EnterPassword reacts, by closing the password entry; every other field
    /// keeps its old text.
    /// </summary>
    public void DismissVirtualKeyboard(bool submitted, string returnedText)
    {
        if (submitted)
        {
            switch (virtualKeyboardType)
            {
                case "HostNameButton":
                    GameObject.Find("HostNameField").GetComponent<InputField>().text = returnedText;
                    break;
                case "HostPlayerNameButton":
                    GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text = returnedText;
                    break;
                case "HostPasswordButton":
                    GameObject.Find("HostPasswordField").GetComponent<InputField>().text = returnedText;
                    break;
                case "ClientPlayerNameButton":
                    multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text = returnedText;
                    break;
                case "LANPlayerNameButton":
                    GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text = returnedText;
                    break;
                case "LANHostPortButton":
                    GameObject.Find("LANHostPortField").GetComponent<InputField>().text = returnedText;
                    break;
                case "LANClientAddressButton":
                    GameObject.Find("LANClientAddressField").GetComponent<InputField>().text = returnedText;
                    break;
                case "LANClientPortButton":
                    GameObject.Find("LANClientPortField").GetComponent<InputField>().text = returnedText;
                    break;
                case "TwitchNameButton":
                    GameObject.Find("TwitchNameField").GetComponent<InputField>().text = returnedText;
                    break;
                case "TwitchChannelButton":
                    GameObject.Find("TwitchChannelField").GetComponent<InputField>().text = returnedText;
                    break;
                case "TwitchOAuthButton":
                    GameObject.Find("TwitchOAuthField").GetComponent<InputField>().text = returnedText;
                    break;
                case "EnterPassword":
                    GameObject.Find("PasswordEntryField").GetComponent<InputField>().text = returnedText;
                    PressedSubmitPasswordButtonA();
                    break;
                case "CharacterName":
                    GameObject.Find("CharacterNameField").GetComponent<InputField>().text = returnedText;
                    break;
                case "CharacterDescription":
                    GameObject.Find("CharacterDescriptionField").GetComponent<InputField>().text = returnedText;
                    break;
                case "SetSeed":
                    gc.mainGUI.setSeedScript.setSeedInputField.text = returnedText;
                    break;
            }
        }
        else
        {
            switch (virtualKeyboardType)
            {
                case "EnterPassword":
                    ClosePasswordEntry();
                    break;
            }
        }

        // The flag is cleared one frame later rather than here, so any code that checks
        // accessingVirtualKeyboard during the rest of this frame still sees it set. Starting the
        // coroutine on gc ties its lifetime to that object instead of to this menu.
        gc.StartCoroutine(StopAccessingVirtualKeyboard());
    }
    /// <summary>
    /// Yields once, then clears the flag on the next frame.
    /// </summary>
    IEnumerator StopAccessingVirtualKeyboard()
    {
        yield return null;
        accessingVirtualKeyboard = false;
    }

    /// <summary>
    /// Chooses the split-screen layouts. Only a camera aspect from 1.7 to 1.8 keeps the modes saved
    /// in sessionDataBig; any other aspect forces Full for both the two-player and four-player
    /// modes. For example, 16:9 is about 1.78 and keeps the saved modes, while 16:10 at 1.6 and
    /// 21:9 at about 2.33 get Full.
    /// </summary>
    void SetSplitScreen(bool startingGame)
    {
        if (startingGame)
        {
            // When a game is starting, the aspect comes from the Camera component on
            // cameraScript's own object.
            if (gc.cameraScript.GetComponent<Camera>().aspect < 1.7f || gc.cameraScript.GetComponent<Camera>().aspect > 1.8f)
            {
                gc.splitScreenMode = "Full";
                gc.splitScreenModeFourPlayer = "Full";
            }
            else
            {
                gc.splitScreenMode = gc.sessionDataBig.splitScreenMode;
                gc.splitScreenModeFourPlayer = gc.sessionDataBig.splitScreenModeFourPlayer;
            }
        }
        else
        {
            //HACK
            if (gc.splitScreen)
                gc.cameraScript.gameObject.SetActive(true);

            // Otherwise the aspect comes from cameraScript.originalCamera. In split screen, the
            // camera object is switched on just for this read and switched off again after it.
            // Both toggles use the same gc.splitScreen test, so they always run as a pair.
            if (gc.cameraScript.originalCamera.aspect < 1.7f || gc.cameraScript.originalCamera.aspect > 1.8f)
            {
                gc.splitScreenMode = "Full";
                gc.splitScreenModeFourPlayer = "Full";
            }
            else
            {                
                gc.splitScreenMode = gc.sessionDataBig.splitScreenMode;
                gc.splitScreenModeFourPlayer = gc.sessionDataBig.splitScreenModeFourPlayer;
            }

            //HACK
            if (gc.splitScreen)
                gc.cameraScript.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Demo mode skips this menu and starts a two-player game with both players on gamepads.
    /// Otherwise a full version opens the credits, and the free version shows the read-this panel
    /// with its close button selected.
    /// </summary>
    public void OpenReadThis()
    {
        if (gc.demoMode)
        {
            gc.sessionDataBig.player1Controller = "Gamepad";
            gc.sessionDataBig.player2Controller = "Gamepad";
            PressedStartGame(2);
        }
        else
        {
            if (!gc.freeVersion)
            {
                OpenCreditsMenu();
            }
            else
            {
                readThis.SetActive(true);
                // Clears the hover flag on the old selection before moving it, a step each Open
                // method here repeats. curSelected must not be null when this runs.
                curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                curSelected = readThis.transform.Find("ReadThisCloseButton").GetComponent<Selectable>();

                if (gc.freeVersion)
                    readThis.transform.Find("FreeText").gameObject.gameObject.SetActive(true);
                else
                    readThis.transform.Find("SteamText").gameObject.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Hides the read-this panel and any yes/no prompt, clears the hover flags on the character
    /// select buttons and returns selection to ReadThisButton. Children without a MenuButtonHelper
    /// are skipped.
    /// </summary>
    public void CloseReadThis()
    {
        readThis.SetActive(false);
        yesNoScreen.gameObject.SetActive(false);
        
            foreach (Transform child in characterSelect.transform)
            {
                if (child.GetComponent<MenuButtonHelper>()) {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                }
        }

        curSelected = gameObject.transform.Find("ReadThisButton").GetComponent<Selectable>();
    }
    public void OpenFeedbackInfo()
    {
        feedbackInfo.SetActive(true);
    }
    public void CloseFeedbackInfo()
    {
        feedbackInfo.SetActive(false);
    }
    /// <summary>
    /// Does nothing in demo mode. Otherwise it clears InstructionText and starts the selection on
    /// QuickStartButton.
    /// </summary>
    public void OpenGameStartMenu()
    {
        if (gc.demoMode)
            return;

        gameStartMenu.SetActive(true);

        instructionText = gameStartMenu.transform.Find("InstructionText").GetComponent<Text>();
        instructionText.text = "";
        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        curSelected = gameStartMenuContent.transform.Find("QuickStartButton").GetComponent<Selectable>();
    }
    /// <summary>
    /// Works when gameStartMenu is missing, but it always moves selection back to StartNewGame, so
    /// that child must exist under this object.
    /// </summary>
    public void CloseGameStartMenu()
    {
        if (gameStartMenu != null)
        {
            gameStartMenu.SetActive(false);
            foreach (Transform child in gameStartMenuContent.transform)
            {
                if (child.GetComponent<MenuButtonHelper>()) {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                }
            }
        }
        curSelected = gameObject.transform.Find("StartNewGame").GetComponent<Selectable>();
    }
    /// <summary>
    /// Adds one or two random challenge mutators to gc.challenges. The candidate list is fixed
    /// here, and the two time-limit mutators join it only when neither the current nor the next
    /// level feeling is FindBombs or HarmAtIntervals. Every caller makes the random draws, but only
    /// the server player changes gc.challenges and copies it to sessionDataBig.
    /// </summary>
    public void FindRandomMutators()
    {
        List<Unlock> availableMutators = new List<Unlock>();
        availableMutators.Add(gc.unlocks.GetUnlock("NoGuns", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("NoMelee", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("RocketLaunchers", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("InfiniteAmmo", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("InfiniteAmmoNormalWeapons", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("InfiniteMeleeDurability", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("HalfHealth", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("FullHealth", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("EveryoneHatesYou", "Challenge"));        
        availableMutators.Add(gc.unlocks.GetUnlock("SpeedUp", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("ZombieMutator", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("RogueVision", "Challenge"));        
        availableMutators.Add(gc.unlocks.GetUnlock("ExplodingBodies", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("NoCops", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("MixedUpLevels", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("SupercopsReplaceCops", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("ManyWerewolf", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("HighCost", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("AssassinsEveryLevel", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("DoctorsMoreImportant", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("BigKnockbackForAll", "Challenge"));
        availableMutators.Add(gc.unlocks.GetUnlock("NoCowards", "Challenge"));
        if(gc.levelFeeling != "FindBombs" && gc.levelFeeling != "HarmAtIntervals" && gc.sessionData.nextLevelFeeling != "FindBombs" && gc.sessionData.nextLevelFeeling != "HarmAtIntervals")
        {
            availableMutators.Add(gc.unlocks.GetUnlock("TimeLimit", "Challenge")); //No Levels where this badly interacts with that
            availableMutators.Add(gc.unlocks.GetUnlock("TimeLimitQuestsGiveMoreTime", "Challenge"));
        }
        
        int randomMutatorCount = gc.Choose<int>(1, 1, 1, 2, 2); //2 in 5 chance of two mutators, otherwise one

        string firstMutator = "";
        string secondMutator = "";
        string thirdMutator = "";
        Unlock randomMutator2;

        // Draws up to 100 times for a first mutator that isn't already in gc.challenges. If every
        // draw is taken, the hundredth pick is kept anyway.
        int count = 0;
        do
        {
            firstMutator = availableMutators[UnityEngine.Random.Range(0, availableMutators.Count)].unlockName;
            count++;
        }
        while (gc.challenges.Contains(firstMutator) && count < 100);
        count = 0;
        // The second pick must differ from the first, must not list the first in its
        // cancellations, and must not already be active. Only the second mutator's cancellations
        // are tested, not the first's. After 100 failed draws, the last candidate stays in
        // secondMutator.
        if (randomMutatorCount > 1)
        {            
            do
            {
                randomMutator2 = availableMutators[UnityEngine.Random.Range(0, availableMutators.Count)];
                secondMutator = randomMutator2.unlockName;
                count++;
                if (secondMutator != firstMutator && !randomMutator2.cancellations.Contains(firstMutator) && !gc.challenges.Contains(secondMutator))
                {
                    break;
                }
            }
            while (count < 100);
        }
        
        if (gc.serverPlayer)
        {
            //Erase all current challenges that aren't an acceptable Challenge type, to ensure we have 1 or 2 and only need to add the random ones
            List<string> currentChallenges = new List<string>();
            for (int i = 0; i < gc.challenges.Count; i++)
            {
                currentChallenges.Add(gc.challenges[i]);
            }

            bool resetChecking = false;
            // Removes every challenge outside the kept set: the listed mode and district names,
            // anything containing NoD_, and anything in gc.originalChallenges. After each removal
            // the scan restarts from index 0, because Remove shifts later entries down. Example:
            // with [NoGuns, Endless, SpeedUp] and none of them original, NoGuns goes first, the
            // scan restarts, then SpeedUp goes, leaving [Endless].
            do
            {        
                resetChecking = false;
                for (int i = 0; i < gc.challenges.Count; i++)
                {
                    string checkedChallenge = gc.challenges[i];
                    if (!(checkedChallenge == "RandomMutators" ||
                    checkedChallenge == "NoSlums" ||
                    checkedChallenge == "NoIndustrial" ||
                    checkedChallenge == "NoPark" ||
                    checkedChallenge == "NoDowntown" ||
                    checkedChallenge == "NoUptown" ||
                    checkedChallenge == "Endless" ||
                    checkedChallenge == "Sandbox" ||
                    checkedChallenge == "RandomLevelThemes" ||
                    checkedChallenge == "NewCharacterEveryLevel" ||
                    checkedChallenge == "LevelFeelingsEveryLevel" ||
                    checkedChallenge == "NoLevelFeelings" ||
                    checkedChallenge == "ContinuesMode" ||
                    checkedChallenge == "QuickGame" ||
                    checkedChallenge.Contains("NoD_") || //Mainly ensures Aspects etc. aren't lost
                    gc.originalChallenges.Contains(gc.challenges[i])))
                    {
                        gc.challenges.Remove(checkedChallenge);
                        resetChecking = true;
                        break;
                    }
                }
            }
            while (resetChecking);

            // The new mutators are added after the pruning, so the pruning can't remove them.
            // Empty or null names are not added.
            gc.challenges.Add(firstMutator);
            if (secondMutator != "" && secondMutator != null)
            {
                gc.challenges.Add(secondMutator);
            }
            if (thirdMutator != "" && thirdMutator != null)
            {
                gc.challenges.Add(thirdMutator);
            }
            // sessionDataBig.challenges is assigned the same List object, not a copy, so later
            // changes through either reference show in both.
            gc.sessionDataBig.challenges = gc.challenges;
            gc.sessionDataBig.originalChallenges = gc.originalChallenges;
            gc.SetDailyRunText();
        }
    }
    /// <summary>
    /// Builds the daily run screen. The run's date is today's UTC date formatted yyyy-MM-dd, and
    /// that same string becomes the seed. This method also starts the countdown clock, stores it in
    /// dailyRunClockCoroutine and fills the info texts.
    /// </summary>
    public void OpenDailyRunScreen()
    {
        dailyRunScreen.SetActive(true);
        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        curSelected = dailyRunScreenContent.transform.Find("StartDailyRunButton").GetComponent<Selectable>();

        instructionText = dailyRunScreen.transform.Find("InstructionText").GetComponent<Text>();
        instructionText.text = "";
        DateTime utcDate = DateTime.UtcNow;
        utcDate = utcDate.ToUniversalTime();
        dailyRunDate = utcDate.ToString("yyyy-MM-dd");
        dailyRunSeed = dailyRunDate;
        // Every draw after this seeds from the date, so adding, removing or reordering Random
        // calls below changes the run for every player on that date. A fixed string hash, so the
        // same date gives the same run on every start and machine.
        UnityEngine.Random.InitState(LoadLevel.SeedHash(dailyRunSeed));

        List<string> characters = GameObject.Find("CharacterSelectMenu").GetComponent<CharacterSelect>().slotAgentTypes;
        // The character is drawn from CharacterSelect's slotAgentTypes, so the CharacterSelectMenu
        // object must be active for GameObject.Find to return it.
        dailyRunCharacter = characters[UnityEngine.Random.Range(0, characters.Count - 1)];
        List<Unlock> availableMutators = new List<Unlock>();
        // Only unlocks not marked unavailable can become daily mutators.
        for (int i = 0; i < gc.sessionDataBig.challengeUnlocks.Count; i++)
        {
            if (!gc.sessionDataBig.challengeUnlocks[i].unavailable)
                availableMutators.Add(gc.sessionDataBig.challengeUnlocks[i]);
        }
        // If Choose picks evenly among its arguments, one mutator comes up 3 times in 6, two
        // mutators 2 in 6, and three mutators 1 in 6.
        dailyRunMutatorCount = gc.Choose<int>(1, 1, 1, 2, 2, 3);
        dailyRunMutator = "";
        dailyRunMutator2 = "";
        dailyRunMutator3 = "";
        Unlock randomMutator;
        Unlock randomMutator2 = null;
        Unlock randomMutator3 = null;

        randomMutator = availableMutators[UnityEngine.Random.Range(0, availableMutators.Count)];
        dailyRunMutator = randomMutator.unlockName;
        // The second mutator is redrawn until it differs from the first and its cancellations
        // don't include the first. The third must likewise clear both earlier picks. Redraws also
        // consume seeded values, so the outcome still depends only on the date.
        if (dailyRunMutatorCount > 1)
        {
            do
            {
                randomMutator2 = availableMutators[UnityEngine.Random.Range(0, availableMutators.Count)];
                dailyRunMutator2 = randomMutator2.unlockName;
            } while (dailyRunMutator2 == dailyRunMutator || randomMutator2.cancellations.Contains(dailyRunMutator));
        }
        if(dailyRunMutatorCount > 2)
        {
            do
            {
                randomMutator3 = availableMutators[UnityEngine.Random.Range(0, availableMutators.Count)];
                dailyRunMutator3 = randomMutator3.unlockName;
            } while (dailyRunMutator3 == dailyRunMutator || randomMutator3.cancellations.Contains(dailyRunMutator) || dailyRunMutator3 == dailyRunMutator2 || randomMutator3.cancellations.Contains(dailyRunMutator2));
        }

        // The handle is kept so that CloseDailyRunScreen can stop this clock.
        dailyRunClockCoroutine = StartCoroutine(DailyRunClock());

        Text dailyRunText = dailyRunScreenContent.transform.Find("DailyRunInfoText").GetComponent<Text>();
        Text dailyRunDetailsText = dailyRunScreenContent.transform.Find("DailyRunMutatorDetailsText").GetComponent<Text>();
        // Rich-text color tags highlight the date and the character name. Mutator descriptions are
        // looked up under the mutator name with a D_ prefix.
        dailyRunText.text = gc.nameDB.GetName("Date", "Interface") + ": <color=yellow>" + dailyRunDate + "</color>" + "\n" + gc.nameDB.GetName("Class", "Interface") + ": <color=yellow>" + gc.nameDB.GetName(dailyRunCharacter, "Agent") + "</color>";
        dailyRunDetailsText.text = "<color=yellow>" + gc.nameDB.GetName(dailyRunMutator, "Unlock") + "</color>: " + gc.nameDB.GetName("D_" + dailyRunMutator, "Unlock");
        // randomMutator2 and randomMutator3 stay null unless the count reached 2 or 3, so detail
        // lines are added only for mutators that were drawn.
        if(randomMutator2 != null)
            dailyRunDetailsText.text += "\n" + "<color=yellow>" + gc.nameDB.GetName(dailyRunMutator2, "Unlock") + "</color>: " + gc.nameDB.GetName("D_" + dailyRunMutator2, "Unlock");
        if (randomMutator3 != null)
            dailyRunDetailsText.text += "\n" + "<color=yellow>" + gc.nameDB.GetName(dailyRunMutator3, "Unlock") + "</color>: " + gc.nameDB.GetName("D_" + dailyRunMutator3, "Unlock");
    }
    /// <summary>
    /// Refreshes the countdown to the next UTC day every frame. Each part is its maximum minus the
    /// current UTC value, so at 18:30:15 UTC the clock shows 05:29:44. The loop keeps running while
    /// dailyRunSeed is not empty.
    /// </summary>
    IEnumerator DailyRunClock()
    {
        string myText = gc.nameDB.GetName("NextDailyRun", "Interface") + ": <color=yellow>";
        Text dailyRunClockText = dailyRunScreenContent.transform.Find("DailyRunClockText").GetComponent<Text>();
        do
        {
            int hourCount = 23;
            DateTime utcDate = DateTime.UtcNow;
            utcDate = utcDate.ToUniversalTime();
            string hours = (hourCount - utcDate.Hour).ToString("00");

            int minutesCount = 59;
            utcDate = DateTime.UtcNow;
            utcDate = utcDate.ToUniversalTime();
            string minutes = (minutesCount - utcDate.Minute).ToString("00");

            int secondsCount = 59;
            utcDate = DateTime.UtcNow;
            utcDate = utcDate.ToUniversalTime();
            string seconds = (secondsCount - utcDate.Second).ToString("00");
                
            dailyRunClockText.text = myText + hours + ":" + minutes + ":" + seconds + "</color>";
            utcDate = DateTime.UtcNow;
            utcDate = utcDate.ToUniversalTime();
            // Once the UTC date passes dailyRunDate, RestartDailyRun stops the coroutine held in
            // dailyRunClockCoroutine, which is this one. OpenDailyRunScreen then stores a fresh
            // clock and a new run for the new date.
            if (dailyRunDate != utcDate.ToString("yyyy-MM-dd"))
            {
                RestartDailyRun();
            }

            yield return null;
        }
        while (dailyRunSeed != "");
    }
    public void RestartDailyRun()
    {
        Debug.Log("RestartDailyRun");
        CloseDailyRunScreen();
        OpenDailyRunScreen();
    }
    /// <summary>
    /// Hides the screen, clears the hover flags on its buttons and, when the game start menu
    /// content exists, selects DailyRunButton. StopCoroutine uses the handle set in
    /// OpenDailyRunScreen, so this call comes after an open.
    /// </summary>
    public void CloseDailyRunScreen()
    {
        dailyRunScreen.SetActive(false);
        foreach (Transform child in dailyRunScreenContent.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        if (gameStartMenuContent != null)
        {
            curSelected = gameStartMenuContent.transform.Find("DailyRunButton").GetComponent<Selectable>();
        }

        StopCoroutine(dailyRunClockCoroutine);
    }
    /// <summary>
    /// Fills the credits text from CreditsList, adds a trailing newline and selects the done
    /// button. The scrollbar value is reset to 1 on each open.
    /// </summary>
    public void OpenCreditsMenu()
    {
        creditsMenu.SetActive(true);
        instructionText = creditsMenu.transform.Find("InstructionText").GetComponent<Text>();
        instructionText.text = "";

        Text creditsText = creditsMenuContent.transform.Find("CreditsText").GetComponent<Text>();
        creditsText.text = GameObject.Find("CreditsList").GetComponent<CreditsList>().GetCreditsList();
        creditsText.text += "\n";

		curNumChoices = 20f;
        curScrollBar = creditsMenu.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        curScrollBar.value = 1;
        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        curSelected = creditsMenu.transform.Find("DoneButtonCreditsMenu").GetComponent<Selectable>();
    }
    /// <summary>
    /// Sizes the credits content from the laid-out text: the content gets half the text's size, and
    /// the text moves up by a quarter of its height. For example, text sized 800 by 2000 gives
    /// content of 400 by 1000 and a text y of 500. The scrollbar value is written three times: once
    /// now and once after each of the next two frames.
    /// </summary>
    IEnumerator OpenCreditsMenu2() //This whole thing needs to wait a frame or two for the textbox to be set to proper size
    {
        yield return new WaitForEndOfFrame();
        Text creditsText = creditsMenuContent.transform.Find("CreditsText").GetComponent<Text>();
        creditsMenuContent.GetComponent<RectTransform>().sizeDelta = creditsText.GetComponent<RectTransform>().sizeDelta / 2f;
        creditsText.rectTransform.localPosition = new Vector2(0, creditsText.GetComponent<RectTransform>().sizeDelta.y / 4f);
        curScrollBar = creditsMenu.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        curScrollBar.value = 1;
        yield return null;
        curScrollBar.value = 1;
        yield return null;
        curScrollBar.value = 1;
    }
    /// <summary>
    /// Selection returns to ReadThisButton only when the game start menu content exists.
    /// </summary>
    public void CloseCreditsMenu()
    {
        if (creditsMenu != null)
        {
            creditsMenu.SetActive(false);
            creditsMenu.transform.Find("DoneButtonCreditsMenu").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        }
        if (gameStartMenuContent != null)
        {
            curSelected = curSelected = gameObject.transform.Find("ReadThisButton").GetComponent<Selectable>();
        }
    }
    /// <summary>
    /// Records whether the menu was opened over the multiplayer menu, so that the close can return
    /// selection there. The workshop button is hidden on UWP and GDK builds.
    /// </summary>
    public void OpenCustomContentMenu()
    {
        if (multiplayerMenu.activeSelf)
            customContentFromMultiplayer = true;

        customContentMenu.SetActive(true);
        instructionText = customContentMenu.transform.Find("InstructionText").GetComponent<Text>();
        instructionText.text = "";
        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        curSelected = customContentMenuContent.transform.Find("LoadCampaignButton").GetComponent<Selectable>();

        if (gc.usingUWP || gc.usingUWPFake || gc.usingGDK || gc.usingGDK)
        {
            customContentMenu.transform.Find("WorkshopButtonButton").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The flag is cleared as it is used, so a later open from the game start menu isn't sent back
    /// to multiplayer.
    /// </summary>
    public void CloseCustomContentMenu()
    {
        if (customContentMenu != null)
        {
            customContentMenu.SetActive(false);
            foreach (Transform child in customContentMenuContent.transform)
            {
                if (child.GetComponent<MenuButtonHelper>())
                {
                    child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                }
            }
        }
        if (customContentFromMultiplayer)
        {
            customContentFromMultiplayer = false;
            if (multiplayerMenuContent != null)
            {
                curSelected = multiplayerMenuContent.transform.Find("MultCustomContentMenuButton").GetComponent<Selectable>();
            }
        }
        else if (gameStartMenuContent != null)
        {
            curSelected = gameStartMenuContent.transform.Find("CustomContentMenuButton").GetComponent<Selectable>();
        }
    }
    /// <summary>
    /// Builds the folder path for a content type, ending in a slash. When usingMyDocuments is set
    /// and the build isn't Mac, Linux or UWP, the base is the Documents folder plus gc.dataFolder;
    /// otherwise the base is Application.persistentDataPath. Example: Campaigns becomes the base
    /// plus /Campaigns/.
    /// </summary>
    public string GetCustomContentDir(string dirType)
    {
        //dirType should be "Campaigns" or "Agents" or "CampaignDownloads" or "AgentDownloads"
        string trueModsPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
        {
            trueModsPath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        return trueModsPath + "/" + dirType + "/";
    }

    /// <summary>
    /// Rebuilds the campaign browser from scratch. Earlier listings in matchesGo are destroyed and
    /// both lists cleared, then one listing is created for each file from GetFullCampaignFileList.
    /// </summary>
    public void OpenCampaignMenu()
    {
        campaignMenu.SetActive(true);
        instructionText = campaignMenu.transform.Find("InstructionText").GetComponent<Text>();
        instructionText.text = "";
        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        campaignHelpers.Clear();

        for (int i = 0; i < matchesGo.Count; i++)
        {
            Destroy(matchesGo[i]);
        }
        matchesGo.Clear();
        RectTransform rt = campaignBrowserContent.GetComponent<RectTransform>();

        // The base folder follows the same rule as GetCustomContentDir and is used only in the
        // instructions text.
        string trueModsPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
        {
            trueModsPath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        List<string> campaignFiles = gc.menuGUI.GetFullCampaignFileList();

        for (int i = 0; i < campaignFiles.Count; i++)
        {
            GameObject newListing = Instantiate(campaignListingPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0), campaignBrowserContent.transform);
            newListing.GetComponent<RectTransform>().localScale = Vector3.one;
            newListing.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
            newListing.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
            // Listings stack 60 units apart, starting from matchListingYOffset, so the third
            // listing (i = 2) sits at matchListingYOffset - 120.
            newListing.GetComponent<RectTransform>().localPosition = new Vector2(-20, (i * -60) + matchListingYOffset);
            newListing.name = "CampaignListing" + i;
            // A _xxD marker in the name flags a campaign from the downloads folder. The marker is
            // stripped before display and recorded in downloadsDir, and the list entry itself is
            // overwritten with the stripped name.
            if (campaignFiles[i].Contains("_xxD"))
            {
                campaignFiles[i] = campaignFiles[i].Replace("_xxD", "");
                newListing.GetComponent<MenuButtonHelper>().downloadsDir = true;
            }
            else
            {
                newListing.GetComponent<MenuButtonHelper>().downloadsDir = false;
            }
            newListing.transform.Find("CampaignName").GetComponent<Text>().text = campaignFiles[i];
            matchesGo.Add(newListing);
            campaignHelpers.Add(newListing.GetComponent<MenuButtonHelper>());

            // Example: after three listings, the content is 3 * 60 + 10 = 190 tall.
            rt.sizeDelta = new Vector2(rt.rect.width, ((i + 1) * 60) + 10); //Scrollable height: 60 per listing plus a buffer of 10 at the end
        }

        // UWP and GDK builds name only the Campaigns folder; other builds name both Campaigns and
        // CampaignDownloads.
        if (gc.usingUWP || gc.usingUWPFake || gc.usingGDK) {
        campaignMenu.transform.Find("CampaignMenuInstructions").GetComponent<Text>().text = gc.nameDB.GetName("CampaignMenuInstructions", "Interface") + " " + trueModsPath + "/Campaigns/";
        } else { 
        campaignMenu.transform.Find("CampaignMenuInstructions").GetComponent<Text>().text = gc.nameDB.GetName("CampaignMenuInstructions", "Interface") + " " + trueModsPath + "/Campaigns/ + " + trueModsPath + "/CampaignDownloads/";
        }

        // With any campaigns, the message is cleared and the first listing is selected. With none,
        // the NoCampaigns text shows and the Go Back button is selected.
        if (campaignFiles.Count > 0)
        {
            campaignBrowser.transform.Find("CampaignBrowserMessage").GetComponent<Text>().text = "";
            curSelected = campaignHelpers[0].GetComponent<Selectable>();
        }
        else
        {
            campaignBrowser.transform.Find("CampaignBrowserMessage").GetComponent<Text>().text = gc.nameDB.GetName("NoCampaigns", "Interface");
            curSelected = campaignMenuContent.transform.Find("GoBackCampaignMenu").GetComponent<Selectable>();
        }
        StartCoroutine(SetCampaignListingScrolling(true));
    }
}
