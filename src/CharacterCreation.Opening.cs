/*
 * Opens the character creation screen and rebuilds its four scrolling lists: traits, items,
 * abilities and big quests. OpenCharacterCreation either keeps the current character (when
 * resetting), loads the saved one in the slot, or resets every field to defaults. It then relabels
 * the interface, refills each list's unlock data, recreates its ButtonData rows and refreshes each
 * scroller. It sets the shared refreshing flag inside its try block, and the MakeButtonsVisible
 * coroutine it starts clears that flag one frame later, along with justPressedSortBy.
 * MakeButtonsVisible2 does the same one-frame finish for the load list's buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Steamworks;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Profiling;

public partial class CharacterCreation : MonoBehaviour
{
    /// <summary>
    /// Has three branches. When resetting, field values and selectedSpace are left as they are, so
    /// the common code below redisplays whatever was already being edited. A non-empty slot string
    /// shows Basic Details and hands the string to LoadCharacter. An empty or null slot resets
    /// everything to a blank character. All three paths then run the same relabelling and list
    /// rebuilding, which reads the field values the chosen branch left behind.
    /// </summary>
    public void OpenCharacterCreation(bool resetting)
    {
        justOpened = true;
        showingCharacterCreation = true;
        curPublishedFileID = Steamworks.PublishedFileId_t.Invalid;
        // The resetting path only marks the character as loaded and touches no panel, so the panel
        // that was showing stays active.
        if (resetting)
        {
            loadedCharacter = true;
        }
        else if (gc.sessionDataBig.customCharacterSlots[slotNumber] != "" && gc.sessionDataBig.customCharacterSlots[slotNumber] != null)
        {
            // Saved-slot path: always opens on Basic Details, with every other panel and prompt
            // hidden, before loading the stored character.
            selectedSpace = "BasicDetails";
            // Keyboard users get no focused control; other controllers get the name field. It is
            // also stored in curSelectedBasicDetails so the restore step further down selects the
            // same field.
            if (agent.controllerType != "Keyboard")
            {
                gc.menuGUI.curSelected = characterName.GetComponent<Selectable>();
                curSelectedBasicDetails = gc.menuGUI.curSelected;
            }
            menuSelectorText.text = gc.nameDB.GetName("BasicDetails", "Interface");
            deletePrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptDeleteCharacter", "Interface");
            basicDetails.gameObject.SetActive(true);
            appearance.gameObject.SetActive(false);
            savePrompt.gameObject.SetActive(false);
            workshopSubmitPrompt.gameObject.SetActive(false);
            clearCharacterPrompt.gameObject.SetActive(false);
            cancelPrompt.gameObject.SetActive(false);
            notification.gameObject.SetActive(false);
            deletePrompt.gameObject.SetActive(false);
            attributesMenu.gameObject.SetActive(false);
            loadMenu.gameObject.SetActive(false);
            traitsMenu.gameObject.SetActive(false);
            itemsMenu.gameObject.SetActive(false);
            abilitiesMenu.gameObject.SetActive(false);
            bigQuestsMenu.gameObject.SetActive(false);
            // GameObject.Find returns null when no active object has this name, so the DummyAgent
            // object must be active in the scene or GetComponent throws here, before LoadCharacter
            // runs.
            dummyAgent = GameObject.Find("DummyAgent").GetComponent<Agent>();
            LoadCharacter(gc.sessionDataBig.customCharacterSlots[slotNumber], false);
        }
        else
        {
            // New-character path: same panel setup as the saved-slot path, followed by a full
            // reset of every chosen value.
            selectedSpace = "BasicDetails";
            if (agent.controllerType != "Keyboard")
            {
                gc.menuGUI.curSelected = characterName.GetComponent<Selectable>();
                curSelectedBasicDetails = gc.menuGUI.curSelected;
            }
            menuSelectorText.text = gc.nameDB.GetName("BasicDetails", "Interface");
            deletePrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptDeleteCharacter", "Interface");
            basicDetails.gameObject.SetActive(true);
            appearance.gameObject.SetActive(false);
            savePrompt.gameObject.SetActive(false);
            workshopSubmitPrompt.gameObject.SetActive(false);
            clearCharacterPrompt.gameObject.SetActive(false);
            cancelPrompt.gameObject.SetActive(false);
            notification.gameObject.SetActive(false);
            deletePrompt.gameObject.SetActive(false);
            attributesMenu.gameObject.SetActive(false);
            loadMenu.gameObject.SetActive(false);
            traitsMenu.gameObject.SetActive(false);
            itemsMenu.gameObject.SetActive(false);
            abilitiesMenu.gameObject.SetActive(false);
            bigQuestsMenu.gameObject.SetActive(false);
            // Each appearance choice falls back to the first entry of its list, so every one of
            // these lists must hold at least one element or indexing throws.
            nameChosen = "";
            descriptionChosen = "";
            bodyType = bodyTypes[0];
            bodyColor = bodyColors[0];
            hairType = hairTypes[0];
            hairColor = hairColors[0];
            facialHair = facialHairTypes[0];
            skinColor = skinColors[0];
            legsColor = legsColors[0];
            eyesType = eyesTypes[0];
            eyesColor = eyesColors[0];
            startingHeadPiece = startingHeadPieces[0];
            // Attributes are kept zero-based and shown as value + 1, so a reset attribute of 0 is
            // displayed as "1".
            endurance = 0;
            strength = 0;
            accuracy = 0;
            speed = 0;
            traitsChosen.Clear();
            itemsChosen.Clear();
            abilityChosen = "";
            bigQuestChosen = "";
            characterNameField.text = nameChosen;
            descriptionField.text = descriptionChosen;
            enduranceTextAmount.text = (endurance + 1).ToString();
            strengthTextAmount.text = (strength + 1).ToString();
            accuracyTextAmount.text = (accuracy + 1).ToString();
            speedTextAmount.text = (speed + 1).ToString();
            dummyAgent = GameObject.Find("DummyAgent").GetComponent<Agent>();
            ShowSlotAgent();
            // Clears the scrolling highlight state of buttons left from a previous opening. These
            // lists are emptied again further down, before new buttons are built.
            foreach (ButtonData buttonData in buttonsDataTraits)
            {
                buttonData.scrollingHighlighted = false;
                buttonData.scrollingHighlighted2 = false;
                buttonData.scrollingHighlighted3 = false;
                buttonData.highlightedSprite = solidObjectButton;
                buttonData.interactable = true;
            }
            foreach (ButtonData buttonData in buttonsDataItems)
            {
                buttonData.scrollingHighlighted = false;
                buttonData.scrollingHighlighted2 = false;
                buttonData.scrollingHighlighted3 = false;
                buttonData.highlightedSprite = solidObjectButton;
                buttonData.interactable = true;
            }
            foreach (ButtonData buttonData in buttonsDataAbilities)
            {
                buttonData.scrollingHighlighted = false;
                buttonData.scrollingHighlighted2 = false;
                buttonData.scrollingHighlighted3 = false;
                buttonData.highlightedSprite = solidObjectButton;
                buttonData.interactable = true;
            }
            foreach (ButtonData buttonData in buttonsDataBigQuests)
            {
                buttonData.scrollingHighlighted = false;
                buttonData.scrollingHighlighted2 = false;
                buttonData.scrollingHighlighted3 = false;
                buttonData.highlightedSprite = solidObjectButton;
                buttonData.interactable = true;
            }
            // Run here for the new character and again after the limits are set below; it is the
            // second call that follows the reset of totalPoints.
            CreatePointTallyText();
            loadedCharacter = true;
        }
        // The sort control only makes sense on the four list panels, so it is hidden on Basic
        // Details, Appearance, Attributes and any other space.
        if (selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items" || selectedSpace == "BigQuest")
        {
            sortByButton.gameObject.SetActive(true);
            sortByText.gameObject.SetActive(true);
        }
        else
        {
            sortByButton.gameObject.SetActive(false);
            sortByText.gameObject.SetActive(false);
        }
        clearCharacterButton.gameObject.SetActive(true);
        // For gamepad or other non-keyboard input, restores the control last focused in the
        // current panel. Any selectedSpace not listed, such as "Load", leaves curSelected
        // unchanged.
        if (agent.controllerType != "Keyboard")
        {
            if (selectedSpace == "BasicDetails")
            {
                agent.mainGUI.curSelected = curSelectedBasicDetails;
            }
            else if (selectedSpace == "Appearance")
            {
                agent.mainGUI.curSelected = curSelectedAppearance;
            }
            else if (selectedSpace == "Attributes")
            {
                agent.mainGUI.curSelected = curSelectedAttributes;
            }
            else if (selectedSpace == "Abilities")
            {
                agent.mainGUI.curSelected = curSelectedAbilities;
            }
            else if (selectedSpace == "Traits")
            {
                agent.mainGUI.curSelected = curSelectedTraits;
            }
            else if (selectedSpace == "Items")
            {
                agent.mainGUI.curSelected = curSelectedItems;
            }
            else if (selectedSpace == "BigQuest")
            {
                agent.mainGUI.curSelected = curSelectedBigQuests;
            }
        }
        // The button label names the active sort mode: name when sortByName is true, point value
        // otherwise.
        sortByText.text = gc.nameDB.GetName("SortByButton", "Interface");
        if (sortByName)
        {
            sortByButton.myText.text = gc.nameDB.GetName("SortByName", "Interface");
        }
        else
        {
            sortByButton.myText.text = gc.nameDB.GetName("SortByPointValue", "Interface");
        }
        titleText.text = gc.nameDB.GetName("CharacterCreation", "Interface");
        loadMenuTitleText.text = gc.nameDB.GetName("LoadCharacterTitle", "Interface");

        // The orange " | 2" suffix is fixed text appended to each localized attribute name; it is
        // not derived from any attribute value.
        attributesMenu.Find("Endurance").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Endurance", "Interface") + " | <color=orange>2</color>";
        attributesMenu.Find("Speed").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Speed", "Interface") + " | <color=orange>2</color>";
        attributesMenu.Find("Strength").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Strength", "Interface") + " | <color=orange>2</color>";
        attributesMenu.Find("Accuracy").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Accuracy", "Interface") + " | <color=orange>2</color>";
        // Repeated after the branches because LoadCharacter may have changed the attributes. The
        // +1 again turns the zero-based value into the displayed one.
        enduranceTextAmount.text = (endurance + 1).ToString();
        speedTextAmount.text = (speed + 1).ToString();
        strengthTextAmount.text = (strength + 1).ToString();
        accuracyTextAmount.text = (accuracy + 1).ToString();

        basicDetails.Find("CharacterName").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("CharacterName", "Interface");
        basicDetails.Find("CharacterDescription").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("CharacterDescription", "Interface");
        appearance.Find("ImportBodyInstructions").GetComponent<Text>().text = gc.nameDB.GetName("ImportBodyText", "Interface");
        // On console builds the body import instructions are hidden, though their text is still
        // set above.
        if (gc.consoleVersion)
        {
            appearance.Find("ImportBodyInstructions").gameObject.SetActive(false);
        }

        // Each appearance label shows the chosen value string directly, whether it came from a
        // load, a reset or the previous session.
        bodyTypeText.text = bodyType;
        bodyColorText.text = bodyColor;
        hairTypeText.text = hairType;
        hairColorText.text = hairColor;
        facialHairText.text = facialHair;
        skinColorText.text = skinColor;
        legsColorText.text = legsColor;
        eyesTypeText.text = eyesType;
        eyesColorText.text = eyesColor;
        startingHeadPieceText.text = startingHeadPiece;
        
        // Limits are restored on every opening: 20 points to spend, and at most 8 traits and 8
        // items.
        totalPoints = 20;
        traitLimit = 8;
        itemLimit = 8;

        characterNameField.transform.Find("Placeholder").GetComponent<Text>().text = "(" + gc.nameDB.GetName("Required", "Interface") + ")";
        descriptionField.transform.Find("Placeholder").GetComponent<Text>().text = "(" + gc.nameDB.GetName("Optional", "Interface") + ")";

        // Recomputes the tally now that totalPoints has been set for this opening.
        CreatePointTallyText();

        StartCoroutine(JustOpenedYield());

        // Detail text boxes get fixed sizes and positions. The traits box is taller (779) and sits
        // lower (-84) than the other three, which share 473 and -8.
        detailsTextTraits.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 779);
        detailsTextTraits.GetComponent<RectTransform>().localPosition = new Vector2(0, -84);
        detailsTextItems.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 473);
        detailsTextItems.GetComponent<RectTransform>().localPosition = new Vector2(0, -8);
        detailsTextAbilities.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 473);
        detailsTextAbilities.GetComponent<RectTransform>().localPosition = new Vector2(0, -8);
        detailsTextBigQuests.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 473);
        detailsTextBigQuests.GetComponent<RectTransform>().localPosition = new Vector2(0, -8);

        titleText.color = Color.white;

        
        // Each list's count comes from a static Unlock count. The list is cleared before
        // SortUnlocks refills it from session data. The build loops below index these lists by
        // button number, so the sorted traits and items lists need at least count + 1 entries, and
        // abilities and big quests at least count. Otherwise the indexer throws outside the try
        // block.
        numButtonsItems = Unlock.itemCountCharacterCreation;
        listUnlocksItems.Clear();
        SortUnlocks(gc.sessionDataBig.itemUnlocksCharacterCreation, "Item");

        numButtonsTraits = Unlock.traitCountCharacterCreation;
        listUnlocksTraits.Clear();
        SortUnlocks(gc.sessionDataBig.traitUnlocksCharacterCreation, "Trait");

        numButtonsAbilities = Unlock.abilityCount;
        listUnlocksAbilities.Clear();
        SortUnlocks(gc.sessionDataBig.abilityUnlocks, "Ability");

        // The big quest count drops one extra entry when dcContent is set. For example, an
        // agentCount of 30 gives 27 buttons with it and 28 without.
        if (gc.dcContent)
        {
            numButtonsBigQuests = Unlock.agentCount - 3;
        }
        else
        {
            numButtonsBigQuests = Unlock.agentCount - 2;
        }
        listUnlocksBigQuests.Clear();
        SortUnlocks(gc.sessionDataBig.agentUnlocks, "BigQuest");
        

        // A list gets a scrollbar only when it has more buttons than fit on screen
        // (numButtonsOnScreen).
        if (numButtonsTraits <= numButtonsOnScreen)
        {
            scrollBarTraits.gameObject.SetActive(false);
        }
        else
        {
            scrollBarTraits.gameObject.SetActive(true);
        }
        if (numButtonsItems <= numButtonsOnScreen)
        {
            scrollBarItems.gameObject.SetActive(false);
        }
        else
        {
            scrollBarItems.gameObject.SetActive(true);
        }
        if (numButtonsAbilities <= numButtonsOnScreen)
        {
            scrollBarAbilities.gameObject.SetActive(false);
        }
        else
        {
            scrollBarAbilities.gameObject.SetActive(true);
        }
        if (numButtonsBigQuests <= numButtonsOnScreen)
        {
            scrollBarBigQuests.gameObject.SetActive(false);
        }
        else
        {
            scrollBarBigQuests.gameObject.SetActive(true);
        }

        // Old trait buttons are marked inactive and un-highlighted before the list is emptied, and
        // the detail pane is blanked so no stale selection shows.
        foreach (ButtonData buttonData in buttonsDataTraits)
        {
            buttonData.isActive = false;
            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = solidObjectButton;
            buttonData.interactable = true;
        }

        buttonsDataTraits.Clear();
        detailsTitleTraits.text = "";
        detailsTextTraits.text = "";
        detailsImageTraits.gameObject.SetActive(false);
        // Traits and items build count + 1 buttons, so their content height is (count + 1) *
        // yOffset. For example, 40 traits with a yOffset of 50 give 2050. Abilities and big quests
        // below build exactly count buttons and use count * yOffset.
        totalSizeTraits = (numButtonsTraits + 1) * yOffset;
        RectTransform contentRect = contentTraits.GetComponent<RectTransform>();
        contentRect.sizeDelta = new Vector2(contentRect.rect.width, totalSizeTraits);
        foreach (ButtonData buttonData in buttonsDataItems)
        {
            buttonData.isActive = false;
            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = solidObjectButton;
            buttonData.interactable = true;
        }
        buttonsDataItems.Clear();
        detailsTitleItems.text = "";
        detailsTextItems.text = "";
        detailsImageItems.gameObject.SetActive(false);
        totalSizeItems = (numButtonsItems + 1) * yOffset;
        contentRect = contentItems.GetComponent<RectTransform>();
        contentRect.sizeDelta = new Vector2(contentRect.rect.width, totalSizeItems);
        foreach (ButtonData buttonData in buttonsDataAbilities)
        {
            buttonData.isActive = false;
            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = solidObjectButton;
            buttonData.interactable = true;
        }
        buttonsDataAbilities.Clear();
        detailsTitleAbilities.text = "";
        detailsTextAbilities.text = "";
        detailsImageAbilities.gameObject.SetActive(false);
        totalSizeAbilities = numButtonsAbilities * yOffset;
        contentRect = contentAbilities.GetComponent<RectTransform>();
        contentRect.sizeDelta = new Vector2(contentRect.rect.width, totalSizeAbilities);
        foreach (ButtonData buttonData in buttonsDataBigQuests)
        {
            buttonData.isActive = false;
            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = solidObjectButton;
            buttonData.interactable = true;
        }
        buttonsDataBigQuests.Clear();
        detailsTitleBigQuests.text = "";
        detailsTextBigQuests.text = "";
        detailsImageBigQuests.gameObject.SetActive(false);
        totalSizeBigQuests = numButtonsBigQuests * yOffset;
        contentRect = contentBigQuests.GetComponent<RectTransform>();
        contentRect.sizeDelta = new Vector2(contentRect.rect.width, totalSizeBigQuests);
        
        detailsTitleLoad.text = "";
        detailsTextLoad.text = "";
        detailsImageLoad.gameObject.SetActive(false);
        SetInstructionText();
        // Twitch voting restarts: the countdown takes the session's vote duration, and the 20 vote
        // counters are replaced with zeros.
        twitchCountdownLimit = gc.sessionDataBig.twitchVoteDuration;
        twitchButtonNum = 0;
        gc.twitchFunctions.voteCount = new int[20];
        timeOnMenu = 0;
        canPressButtons = true;
        // Lets the canvas receive pointer clicks again for this opening.
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        // Cleared before the Setup calls below. They are the only code between here and the
        // needSave check, so unlock data is saved at most once, and only if they set it.
        needSave = false;
        smallTraitList.Clear();
        smallRewardList.Clear();
        smallLevelFeelingList.Clear();
        contentRect = contentLoad.GetComponent<RectTransform>();
        // Only the load list height is reapplied here; totalSizeLoad keeps whatever value it
        // already holds.
        contentRect.sizeDelta = new Vector2(contentRect.rect.width, totalSizeLoad);
        
        // Started now, but the coroutine yields at once, so its work runs next frame. By then this
        // method has returned and refreshing has been set true in the try block below.
        StartCoroutine(MakeButtonsVisible());

        //trait
        for (var i = 0; i < numButtonsTraits + 1; i++)
        {
            ButtonData newButton = new ButtonData();
            newButton.isActive = true; //this button is active
            newButton.mainGUI = agent.mainGUI; //get a reference to the mainGUI script
            newButton.worldSpaceGUI = agent.worldSpaceGUI; //get a reference to the worldSpaceGUI script
            newButton.characterCreation = this; //get a reference to the characterCreation script
            newButton.resizeTextForBestFit = true; //Resize the text to fit the container
            newButton.scrollingButtonNum = i; //mark which button this is
            newButton.agent = agent; //mark which script holds data for the lists of characters being displayed
            newButton.scrollingButtonUnlock = null; //initialize to a value to avoid errors
            newButton.scrollingButtonItem = null; //initialize to a value to avoid errors
            newButton.scrollingButtonTrait = null; //initialize to a value to avoid errors
            newButton.scrollingButtonAgentName = "";
            newButton.scrollingButtonLevelFeeling = "";
            newButton.canvasGroupAlpha = 1;
            newButton.menuType = "Traits";

            buttonsDataTraits.Add(newButton);

            // Binds the button to the unlock at the same position in the sorted list, so a
            // button's index in buttonsDataTraits equals its scrollingButtonNum.
            SetupTraits(newButton, listUnlocksTraits[i]);
        }

        //item
        for (var i = 0; i < numButtonsItems + 1; i++)
        {
            ButtonData newButton = new ButtonData();
            newButton.isActive = true; //this button is active
            newButton.mainGUI = agent.mainGUI; //get a reference to the mainGUI script
            newButton.worldSpaceGUI = agent.worldSpaceGUI; //get a reference to the worldSpaceGUI script
            newButton.characterCreation = this; //get a reference to the characterCreation script
            newButton.resizeTextForBestFit = true; //Resize the text to fit the container
            newButton.scrollingButtonNum = i; //mark which button this is
            newButton.agent = agent; //mark which script holds data for the lists of characters being displayed
            newButton.scrollingButtonUnlock = null; //initialize to a value to avoid errors
            newButton.scrollingButtonItem = null; //initialize to a value to avoid errors
            newButton.scrollingButtonTrait = null; //initialize to a value to avoid errors
            newButton.scrollingButtonAgentName = "";
            newButton.scrollingButtonLevelFeeling = "";
            newButton.canvasGroupAlpha = 1;
            newButton.menuType = "Items";

            buttonsDataItems.Add(newButton);

            // Item buttons are bound the same way, with count + 1 entries read from
            // listUnlocksItems.
            SetupItems(newButton, listUnlocksItems[i]);
        }

        // Abilities build exactly numButtonsAbilities buttons, one fewer than the traits and items
        // pattern.
        for (var i = 0; i < numButtonsAbilities; i++)
        {
            ButtonData newButton = new ButtonData();
            newButton.isActive = true; //this button is active
            newButton.mainGUI = agent.mainGUI; //get a reference to the mainGUI script
            newButton.worldSpaceGUI = agent.worldSpaceGUI; //get a reference to the worldSpaceGUI script
            newButton.characterCreation = this; //get a reference to the characterCreation script
            newButton.resizeTextForBestFit = true; //Resize the text to fit the container
            newButton.scrollingButtonNum = i; //mark which button this is
            newButton.agent = agent; //mark which script holds data for the lists of characters being displayed
            newButton.scrollingButtonUnlock = null; //initialize to a value to avoid errors
            newButton.scrollingButtonItem = null; //initialize to a value to avoid errors
            newButton.scrollingButtonTrait = null; //initialize to a value to avoid errors
            newButton.scrollingButtonAgentName = "";
            newButton.scrollingButtonLevelFeeling = "";
            newButton.canvasGroupAlpha = 1;
            newButton.menuType = "Abilities";

            buttonsDataAbilities.Add(newButton);

            SetupAbilities(newButton, listUnlocksAbilities[i]);
        }

        // Big quest buttons use the count derived from agentCount above, bound one-to-one to
        // listUnlocksBigQuests.
        for (var i = 0; i < numButtonsBigQuests; i++)
        {
            ButtonData newButton = new ButtonData();
            newButton.isActive = true; //this button is active
            newButton.mainGUI = agent.mainGUI; //get a reference to the mainGUI script
            newButton.worldSpaceGUI = agent.worldSpaceGUI; //get a reference to the worldSpaceGUI script
            newButton.characterCreation = this; //get a reference to the characterCreation script
            newButton.resizeTextForBestFit = true; //Resize the text to fit the container
            newButton.scrollingButtonNum = i; //mark which button this is
            newButton.agent = agent; //mark which script holds data for the lists of characters being displayed
            newButton.scrollingButtonUnlock = null; //initialize to a value to avoid errors
            newButton.scrollingButtonItem = null; //initialize to a value to avoid errors
            newButton.scrollingButtonTrait = null; //initialize to a value to avoid errors
            newButton.scrollingButtonAgentName = "";
            newButton.scrollingButtonLevelFeeling = "";
            newButton.canvasGroupAlpha = 1;
            newButton.menuType = "BigQuest";

            buttonsDataBigQuests.Add(newButton);

            SetupBigQuests(newButton, listUnlocksBigQuests[i]);
        }
        
        // Any unlock changes made while setting up the four lists are written once here, after all
        // buttons exist.
        if (needSave)
        {

            gc.unlocks.SaveUnlockData(true);
        }

        // Resets the load list's scrollbar to 1, the same value every list uses after a rebuild.
        scrollBarLoad.value = 1;

        // Alpha is set to 1 here and again one frame later in MakeButtonsVisible.
        foreach (ButtonData buttonData in buttonsDataTraits)
        {
            buttonData.canvasGroupAlpha = 1;
        }
        foreach (ButtonData buttonData in buttonsDataItems)
        {
            buttonData.canvasGroupAlpha = 1;
        }
        foreach (ButtonData buttonData in buttonsDataAbilities)
        {
            buttonData.canvasGroupAlpha = 1;
        }
        foreach (ButtonData buttonData in buttonsDataBigQuests)
        {
            buttonData.canvasGroupAlpha = 1;
        }

        // Each scroller is refreshed in turn. Any exception is swallowed, which skips the
        // remaining menus, and refreshing then stays true until MakeButtonsVisible clears it.
        try
        {
            refreshing = true;
            bool setToActive = false;
            // setToActive is simply the opposite of justPressedSortBy. A normal opening briefly
            // turns each menu on around a full RefreshMenuData(true), then turns it off. A sort
            // press leaves the menus as they are and only redraws the visible cells with
            // RefreshActiveCellViews.
            if (!justPressedSortBy)
            {
                setToActive = true;
            }
            if (setToActive)
            {
                traitsMenu.gameObject.SetActive(true);
            }
            if (justPressedSortBy)
            {
                scrollerControllerTraits.myScroller.RefreshActiveCellViews();
            }
            else
            {
                scrollerControllerTraits.RefreshMenuData(true);
            }

            if (usingEfficientScroller)
            {
                // Only with the efficient scroller. A sort press resets scroll position and
                // gamepad focus only for the list currently shown, so sorting one list does not
                // rewind the others.
                if (!justPressedSortBy || (justPressedSortBy && selectedSpace == "Traits"))
                {
                    scrollBarTraits.value = 1;
                    // The first data cell is focused only for gamepad input and only when the list
                    // has buttons.
                    if (agent.controllerType == "Gamepad" && buttonsDataTraits.Count > 0)
                    {
                        agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
                        agent.mainGUI.curSelectedChild = 0;
                    }
                }
            }
            if (setToActive)
            {
                // When setToActive is true, each menu ends inactive again once its refresh is
                // done, whatever selectedSpace is.
                traitsMenu.gameObject.SetActive(false);
            }
            if (setToActive)
            {
                itemsMenu.gameObject.SetActive(true);
            }
            if (justPressedSortBy)
            {
                scrollerControllerItems.myScroller.RefreshActiveCellViews();
            }
            else
            {
                scrollerControllerItems.RefreshMenuData(true);
            }

            if (usingEfficientScroller)
            {
                // Same rule for items: rewind only on a normal opening or when sorting the items
                // list itself.
                if (!justPressedSortBy || (justPressedSortBy && selectedSpace == "Items"))
                {
                    scrollBarItems.value = 1;
                    if (agent.controllerType == "Gamepad" && buttonsDataItems.Count > 0)
                    {
                        agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
                        agent.mainGUI.curSelectedChild = 0;
                    }
                }
            }
            if (setToActive)
            {
                itemsMenu.gameObject.SetActive(false);
            }
            if (setToActive)
            {
                abilitiesMenu.gameObject.SetActive(true);
            }
            if (justPressedSortBy)
            {
                scrollerControllerAbilities.myScroller.RefreshActiveCellViews();
            }
            else
            {
                scrollerControllerAbilities.RefreshMenuData(true);
            }

            if (usingEfficientScroller)
            {
                // Same rule for abilities.
                if (!justPressedSortBy || (justPressedSortBy && selectedSpace == "Abilities"))
                {
                    scrollBarAbilities.value = 1;
                    if (agent.controllerType == "Gamepad" && buttonsDataAbilities.Count > 0)
                    {
                        agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
                        agent.mainGUI.curSelectedChild = 0;
                    }
                }
            }
            if (setToActive)
            {
                abilitiesMenu.gameObject.SetActive(false);
            }
            if (setToActive)
            {
                bigQuestsMenu.gameObject.SetActive(true);
            }
            if (justPressedSortBy)
            {
                scrollerControllerBigQuests.myScroller.RefreshActiveCellViews();
            }
            else
            {
                scrollerControllerBigQuests.RefreshMenuData(true);
            }

            if (usingEfficientScroller)
            {
                // Same rule for big quests, whose space name is "BigQuest".
                if (!justPressedSortBy || (justPressedSortBy && selectedSpace == "BigQuest"))
                {
                    scrollBarBigQuests.value = 1;
                    if (agent.controllerType == "Gamepad" && buttonsDataBigQuests.Count > 0)
                    {
                        agent.mainGUI.curSelected = scrollerControllerBigQuests.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
                        agent.mainGUI.curSelectedChild = 0;
                    }
                }
            }
            if (setToActive)
            {
                bigQuestsMenu.gameObject.SetActive(false);
            }

        }
        catch
        {

        }
    }

    /// <summary>
    /// Yields one frame, then finishes the opening begun by OpenCharacterCreation. It restores
    /// alpha on all four lists and, with the efficient scroller and non-keyboard input, records a
    /// default focus for every panel. It then applies the focus for the current list panel on
    /// gamepad and clears refreshing and justPressedSortBy. Because justPressedSortBy is cleared
    /// here, a sort-triggered refresh must set it before calling OpenCharacterCreation.
    /// </summary>
    public IEnumerator MakeButtonsVisible()
    {
        yield return null;
        
        foreach (ButtonData buttonData in buttonsDataTraits)
        {
            buttonData.canvasGroupAlpha = 1;
        }
        foreach (ButtonData buttonData in buttonsDataItems)
        {
            buttonData.canvasGroupAlpha = 1;
        }
        foreach (ButtonData buttonData in buttonsDataAbilities)
        {
            buttonData.canvasGroupAlpha = 1;
        }
        foreach (ButtonData buttonData in buttonsDataBigQuests)
        {
            buttonData.canvasGroupAlpha = 1;
        }

        // All default selections and openedAlready depend on usingEfficientScroller; without it
        // only the alpha reset and the flag clearing run.
        if (usingEfficientScroller)
        {
            if (agent.controllerType != "Keyboard")
            {
                // The three fixed panels always default to their first control: the name field,
                // the body type button and the endurance button.
                curSelectedBasicDetails = characterName.GetComponent<Selectable>();
                curSelectedAppearance = bodyTypeButton.GetComponent<Selectable>();
                curSelectedAttributes = enduranceButton.GetComponent<Selectable>();
                // Each list's first visible cell index is read before any scrollbar in this block
                // is set to 1, and that cell becomes the list's default selection.
                int startTraitsIndex = scrollerControllerTraits.myScroller.StartCellViewIndex;
                int startItemsIndex = scrollerControllerItems.myScroller.StartCellViewIndex;
                int startAbilitiesIndex = scrollerControllerAbilities.myScroller.StartCellViewIndex;
                int startBigQuestsIndex = scrollerControllerBigQuests.myScroller.StartCellViewIndex;
                // As in the refresh step, a sort press only recomputes the default for the list
                // being sorted; the other lists keep their stored selections.
                if (!justPressedSortBy || (justPressedSortBy && selectedSpace == "Traits"))
                {
                    scrollBarTraits.value = 1;
                    curSelectedTraits = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(startTraitsIndex).GetComponent<Selectable>();
                }
                if (!justPressedSortBy || (justPressedSortBy && selectedSpace == "Items"))
                {
                    scrollBarItems.value = 1;
                    curSelectedItems = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(startItemsIndex).GetComponent<Selectable>();
                }
                if (!justPressedSortBy || (justPressedSortBy && selectedSpace == "Abilities"))
                {
                    scrollBarAbilities.value = 1;
                    curSelectedAbilities = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(startAbilitiesIndex).GetComponent<Selectable>();
                }
                if (!justPressedSortBy || (justPressedSortBy && selectedSpace == "BigQuest"))
                {
                    scrollBarBigQuests.value = 1;
                    curSelectedBigQuests = scrollerControllerBigQuests.myScroller.GetCellViewAtDataIndex(startBigQuestsIndex).GetComponent<Selectable>();
                }
            }
            // Set only in the efficient-scroller case.
            openedAlready = true;
        }

        if (agent.controllerType == "Gamepad" && usingEfficientScroller)
        {
            // Only the four list panels change focus here. The fixed panels and "Load" keep the
            // selection already set in OpenCharacterCreation.
            switch (selectedSpace)
            {
                case "Traits":
                    agent.mainGUI.curSelected = curSelectedTraits;
                    break;
                case "Items":
                    agent.mainGUI.curSelected = curSelectedItems;
                    break;
                case "Abilities":
                    agent.mainGUI.curSelected = curSelectedAbilities;
                    break;
                case "BigQuest":
                    agent.mainGUI.curSelected = curSelectedBigQuests;
                    break;
                case "BasicDetails":
                    break;
                case "Appearance":
                    break;
                case "Attributes":
                    break;
                case "Load":
                    break;
            }
            // Reset for every space, including the ones whose selection is left unchanged.
            agent.mainGUI.curSelectedChild = 0;
        }
        // Clearing these last marks the refresh as complete. A sort press is handled as a sort
        // only for this single opening.
        refreshing = false;
        justPressedSortBy = false;
    }

    /// <summary>
    /// One-frame finish for the load list: restores alpha on its buttons, sets its scrollbar to 1
    /// and, on gamepad, focuses the first visible cell. Any failure while focusing is ignored, but
    /// curSelectedChild and refreshing are still reset afterwards, whatever the input type.
    /// </summary>
    public IEnumerator MakeButtonsVisible2()
    {
        yield return null;
        foreach (ButtonData buttonData in buttonsDataLoad)
        {
            buttonData.canvasGroupAlpha = 1;
        }

        // Read before the scrollbar is set, as in MakeButtonsVisible.
        int startLoadIndex = scrollerControllerLoad.myScroller.StartCellViewIndex;
        scrollBarLoad.value = 1;
        try
        {
            if (agent.controllerType == "Gamepad" && buttonsDataLoad.Count > 0)
            {
                agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(startLoadIndex).GetComponent<Selectable>();
            }
        }
        catch
        {

        }
        agent.mainGUI.curSelectedChild = 0;
        refreshing = false;
    }
}
