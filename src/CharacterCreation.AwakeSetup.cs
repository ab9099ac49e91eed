using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Steamworks;
#if !DISABLESTEAMWORKS
using Rewired;
#endif

public partial class CharacterCreation : MonoBehaviour
{

    void Awake()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        tr = transform;

        canvas = GetComponent<Canvas>();
        titleText = tr.Find("CharacterCreationTitle").GetComponent<Text>();

        menuSelector = tr.Find("MenuSelector").transform;
        menuSelectorText = menuSelector.Find("Text2").GetComponent<Text>();
        attributesMenu = tr.Find("Attributes");
        savePrompt = tr.Find("SavePrompt");
        workshopSubmitPrompt = tr.Find("WorkshopSubmitPrompt");
        clearCharacterPrompt = tr.Find("ClearCharacterPrompt");
        cancelPrompt = tr.Find("CancelPrompt");
        notification = tr.Find("Notification");
        loadMenu = tr.Find("LoadSelection");
        loadMenuTitleText = loadMenu.Find("LoadSelectionTitle").GetComponent<Text>();
        deletePrompt = loadMenu.transform.Find("DeletePrompt");
        traitsMenu = tr.Find("TraitSelection");
        itemsMenu = tr.Find("ItemSelection");
        basicDetails = tr.Find("BasicDetails");
        appearance = tr.Find("Appearance");
        
        pointTally = tr.Find("PointTally").transform;
        pointTallyText = pointTally.Find("DetailsText").GetComponent<Text>();

        strengthButton = attributesMenu.Find("Strength").GetComponent<MenuButtonHelper>();
        enduranceButton = attributesMenu.Find("Endurance").GetComponent<MenuButtonHelper>();
        accuracyButton = attributesMenu.Find("Accuracy").GetComponent<MenuButtonHelper>();
        speedButton = attributesMenu.Find("Speed").GetComponent<MenuButtonHelper>();
        bodyTypeButton = appearance.Find("BodyType").GetComponent<MenuButtonHelper>();
        bodyColorButton = appearance.Find("BodyColor").GetComponent<MenuButtonHelper>();
        hairTypeButton = appearance.Find("HairType").GetComponent<MenuButtonHelper>();
        hairColorButton = appearance.Find("HairColor").GetComponent<MenuButtonHelper>();
        facialHairButton = appearance.Find("FacialHair").GetComponent<MenuButtonHelper>();
        skinColorButton = appearance.Find("SkinColor").GetComponent<MenuButtonHelper>();
        legsColorButton = appearance.Find("LegsColor").GetComponent<MenuButtonHelper>();
        eyesTypeButton = appearance.Find("EyesType").GetComponent<MenuButtonHelper>();
        eyesColorButton = appearance.Find("EyesColor").GetComponent<MenuButtonHelper>();
        startingHeadPieceButton = appearance.Find("StartingHeadPiece").GetComponent<MenuButtonHelper>();
        randomizeButton = appearance.Find("Randomize").GetComponent<MenuButtonHelper>();
        saveCharacterButton = pointTally.Find("SaveCharacterButton").GetComponent<MenuButtonHelper>();
        deleteButton = loadMenu.Find("DeleteCharacterButton").GetComponent<MenuButtonHelper>();
        sortByButton = tr.Find("SortByButton").GetComponent<MenuButtonHelper>();
        sortByText = tr.Find("SortByText").GetComponent<Text>();
        clearCharacterButton = tr.Find("ClearCharacterButton").GetComponent<MenuButtonHelper>();

        workshopSubmitButton = tr.Find("BasicDetails").transform.Find("WorkshopSubmit").GetComponent<MenuButtonHelper>();
        if (gc.consoleVersion || gc.usingGog || gc.usingUWP || gc.usingGDK || !gc.allowLevelEditor)
        {
            workshopSubmitButton.gameObject.SetActive(false);
        }

        cancelButton = tr.Find("Cancel").GetComponent<MenuButtonHelper>();
        cancelButton2 = loadMenu.Find("Cancel").GetComponent<MenuButtonHelper>();
        loadButton = tr.Find("LoadCharacterButton").GetComponent<MenuButtonHelper>();
        if (gc.consoleVersion)
        {
            loadButton.gameObject.SetActive(false);
        }

        enduranceTextAmount = attributesMenu.Find("Endurance").Find("Text2").GetComponent<Text>();
        strengthTextAmount = attributesMenu.Find("Strength").Find("Text2").GetComponent<Text>();
        accuracyTextAmount = attributesMenu.Find("Accuracy").Find("Text2").GetComponent<Text>();
        speedTextAmount = attributesMenu.Find("Speed").Find("Text2").GetComponent<Text>();
        bodyTypeText = appearance.Find("BodyType").Find("Text2").GetComponent<Text>();
        bodyColorText = appearance.Find("BodyColor").Find("Text2").GetComponent<Text>();
        hairTypeText = appearance.Find("HairType").Find("Text2").GetComponent<Text>();
        hairColorText = appearance.Find("HairColor").Find("Text2").GetComponent<Text>();
        facialHairText = appearance.Find("FacialHair").Find("Text2").GetComponent<Text>();
        skinColorText = appearance.Find("SkinColor").Find("Text2").GetComponent<Text>();
        legsColorText = appearance.Find("LegsColor").Find("Text2").GetComponent<Text>();
        eyesTypeText = appearance.Find("EyesType").Find("Text2").GetComponent<Text>();
        eyesColorText = appearance.Find("EyesColor").Find("Text2").GetComponent<Text>();
        startingHeadPieceText = appearance.Find("StartingHeadPiece").Find("Text2").GetComponent<Text>();

        characterName = basicDetails.Find("CharacterName");
        characterDescription = basicDetails.Find("CharacterDescription");

        characterNameField = basicDetails.Find("CharacterName").transform.Find("CharacterNameField").GetComponent<InputField>();
        descriptionField = basicDetails.Find("CharacterDescription").transform.Find("CharacterDescriptionField").GetComponent<InputField>();

        abilitiesMenu = tr.Find("AbilitiesSelection");

        bigQuestsMenu = tr.Find("BigQuestsSelection");

        scrollViewLoad = loadMenu.Find("ScrollView").GetComponent<ScrollRect>();
        contentLoad = scrollViewLoad.transform.Find("Content").gameObject;
        scrollBarLoad = loadMenu.Find("Scrollbar").GetComponent<Scrollbar>();

        scrollViewTraits = traitsMenu.Find("ScrollView").GetComponent<ScrollRect>();
        contentTraits = scrollViewTraits.transform.Find("Content").gameObject;
        scrollBarTraits = traitsMenu.Find("Scrollbar").GetComponent<Scrollbar>();

        scrollViewItems = itemsMenu.Find("ScrollView").GetComponent<ScrollRect>();
        contentItems = scrollViewItems.transform.Find("Content").gameObject;
        scrollBarItems = itemsMenu.Find("Scrollbar").GetComponent<Scrollbar>();

        scrollViewAbilities = abilitiesMenu.Find("ScrollView").GetComponent<ScrollRect>();
        contentAbilities = scrollViewAbilities.transform.Find("Content").gameObject;
        scrollBarAbilities = abilitiesMenu.Find("Scrollbar").GetComponent<Scrollbar>();

        scrollViewBigQuests = bigQuestsMenu.Find("ScrollView").GetComponent<ScrollRect>();
        contentBigQuests = scrollViewBigQuests.transform.Find("Content").gameObject;
        scrollBarBigQuests = bigQuestsMenu.Find("Scrollbar").GetComponent<Scrollbar>();

        slotAgent = appearance.Find("CharacterCreationBigSlot").transform.Find("SlotAgent").gameObject;

        detailsLoad = loadMenu.Find("Details").gameObject;
        detailsTitleLoad = detailsLoad.transform.Find("DetailsTitle").GetComponent<Text>();
        detailsTextLoad = detailsLoad.transform.Find("DetailsText").GetComponent<Text>();
        detailsImageLoad = detailsLoad.transform.Find("DetailsImage").GetComponent<Image>();

        detailsAttributes = attributesMenu.Find("Details").gameObject;
        detailsTitleAttributes = detailsAttributes.transform.Find("DetailsTitle").GetComponent<Text>();
        detailsTextAttributes = detailsAttributes.transform.Find("DetailsText").GetComponent<Text>();

        detailsTraits = traitsMenu.Find("Details").gameObject;
        detailsTitleTraits = detailsTraits.transform.Find("DetailsTitle").GetComponent<Text>();
        detailsTextTraits = detailsTraits.transform.Find("DetailsText").GetComponent<Text>();
        detailsImageTraits = detailsTraits.transform.Find("DetailsImage").GetComponent<Image>();

        detailsItems = itemsMenu.Find("Details").gameObject;
        detailsTitleItems = detailsItems.transform.Find("DetailsTitle").GetComponent<Text>();
        detailsTextItems = detailsItems.transform.Find("DetailsText").GetComponent<Text>();
        detailsImageItems = detailsItems.transform.Find("DetailsImage").GetComponent<Image>();

        detailsAbilities = abilitiesMenu.Find("Details").gameObject;
        detailsTitleAbilities = detailsAbilities.transform.Find("DetailsTitle").GetComponent<Text>();
        detailsTextAbilities = detailsAbilities.transform.Find("DetailsText").GetComponent<Text>();
        detailsImageAbilities = detailsAbilities.transform.Find("DetailsImage").GetComponent<Image>();

        detailsBigQuests = bigQuestsMenu.Find("Details").gameObject;
        detailsTitleBigQuests = detailsBigQuests.transform.Find("DetailsTitle").GetComponent<Text>();
        detailsTextBigQuests = detailsBigQuests.transform.Find("DetailsText").GetComponent<Text>();
        detailsImageBigQuests = detailsBigQuests.transform.Find("DetailsImage").GetComponent<Image>();

        workshopSubmission = transform.Find("WorkshopSubmission").gameObject;
        workshopSubmissionOverlay = transform.Find("WorkshopSubmissionOverlay").gameObject;


        instructionText = tr.Find("InstructionText").transform;
        instructionTextMain = tr.Find("InstructionTextMain").GetComponent<Text>();
        instructionText1 = instructionText.Find("InstructionText1").GetComponent<Text>();
        instructionText2 = instructionText.Find("InstructionText2").GetComponent<Text>();
        instructionText3 = instructionText.Find("InstructionText3").GetComponent<Text>();
        instructionTextImage1 = instructionText.Find("InstructionTextImage1").GetComponent<Image>();
        instructionTextImage2 = instructionText.Find("InstructionTextImage2").GetComponent<Image>();
        instructionTextImage3 = instructionText.Find("InstructionTextImage3").GetComponent<Image>();
        instructionTextImage4 = instructionText.Find("InstructionTextImage4").GetComponent<Image>();
        instructionTextImageLB = instructionText.Find("InstructionTextImageLB").GetComponent<Image>();
        instructionTextImageRB = instructionText.Find("InstructionTextImageRB").GetComponent<Image>();

        if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting)
        {
            detailsTextAttributes.resizeTextForBestFit = false;
            detailsTextLoad.resizeTextForBestFit = false;
            detailsTextTraits.resizeTextForBestFit = false;
            detailsTextItems.resizeTextForBestFit = false;
            detailsTextAbilities.resizeTextForBestFit = false;
            detailsTextBigQuests.resizeTextForBestFit = false;
        }

        nuggetSlot = tr.Find("NuggetSlot").GetComponent<NuggetSlot>();

        yOffset = 46;
        numButtonsOnScreen = 16;
        canPressButtons = true;

        menuType = "CharacterCreation";

        sortByName = true;

        bodyTypes.Add("Assassin");
        bodyTypes.Add("Athlete");
        bodyTypes.Add("Bartender");
        bodyTypes.Add("Bouncer");
        bodyTypes.Add("Businessman");
        bodyTypes.Add("Cannibal");
        bodyTypes.Add("Comedian");
        bodyTypes.Add("Cop");
        bodyTypes.Add("Doctor");
        bodyTypes.Add("DrugDealer");
        bodyTypes.Add("Gangbanger");
        bodyTypes.Add("Generic");
        bodyTypes.Add("Gorilla");
        bodyTypes.Add("Guard");
        bodyTypes.Add("Guard2");
        bodyTypes.Add("Hacker");
        bodyTypes.Add("Hobo");
        bodyTypes.Add("OfficeDrone");
        bodyTypes.Add("ResistanceLeader");
        bodyTypes.Add("Robot");
        bodyTypes.Add("Scientist");
        bodyTypes.Add("ShapeShifter");
        bodyTypes.Add("Shopkeeper");
        bodyTypes.Add("Slave");
        bodyTypes.Add("Slavemaster");
        bodyTypes.Add("Soldier");
        bodyTypes.Add("Thief");
        bodyTypes.Add("Vampire");
        bodyTypes.Add("WerewolfB");
        bodyTypes.Add("Worker");
        bodyTypes.Add("Wrestler");
        bodyTypes.Add("UpperCruster");
        bodyTypes.Add("Mafia");
        bodyTypes.Add("Cop2");
        bodyTypes.Add("Musician");
        bodyTypes.Add("Clerk");
        bodyTypes.Add("ButlerBot");
        bodyTypes.Add("CopBot");
        bodyTypes.Add("RobotPlayer");
        bodyTypes.Add("Alien");
        bodyTypes.Add("Firefighter");
        bodyTypes.Add("Mayor");

        if (gc.dcContent)
        {
            bodyTypes.Add("Courier");
            bodyTypes.Add("MechPilot");
            bodyTypes.Add("Mech");
            bodyTypes.Add("Demolitionist");
        }

        bodyTypes.Add("G_Assassin");
        bodyTypes.Add("G_Athlete");
        bodyTypes.Add("G_Bartender");
        bodyTypes.Add("G_Bouncer");
        bodyTypes.Add("G_Businessman");
        bodyTypes.Add("G_Cannibal");
        bodyTypes.Add("G_Comedian");
        bodyTypes.Add("G_Cop");
        bodyTypes.Add("G_Doctor");
        bodyTypes.Add("G_DrugDealer");
        bodyTypes.Add("G_Gangbanger");
        bodyTypes.Add("G_Generic");
        bodyTypes.Add("G_Gorilla");
        bodyTypes.Add("G_Guard");
        bodyTypes.Add("G_Hacker");
        bodyTypes.Add("G_Hobo");
        bodyTypes.Add("G_OfficeDrone");
        bodyTypes.Add("G_ResistanceLeader");
        bodyTypes.Add("G_Robot");
        bodyTypes.Add("G_Scientist");
        bodyTypes.Add("G_Shopkeeper");
        bodyTypes.Add("G_Slave");
        bodyTypes.Add("G_Slavemaster");
        bodyTypes.Add("G_Soldier");
        bodyTypes.Add("G_Thief");
        bodyTypes.Add("G_Vampire");
        bodyTypes.Add("G_WerewolfB");
        bodyTypes.Add("G_Worker");
        bodyTypes.Add("G_Wrestler");
        bodyTypes.Add("G_UpperCruster");
        bodyTypes.Add("G_Mafia");
        bodyTypes.Add("G_Cop2");
        bodyTypes.Add("G_Musician");
        bodyTypes.Add("G_Clerk");
        bodyTypes.Add("G_CopBot");
        bodyTypes.Add("G_Firefighter");
        bodyTypes.Add("G_Mayor");
        if (gc.dcContent)
        {
            bodyTypes.Add("G_Courier");
            bodyTypes.Add("G_MechPilot");
            bodyTypes.Add("G_Mech");
            bodyTypes.Add("G_Demolitionist");
        }

        bodyColors.Add("White");
        bodyColors.Add("Black");
        bodyColors.Add("Grey");
        bodyColors.Add("Brown");
        bodyColors.Add("Blonde");
        bodyColors.Add("Orange");
        bodyColors.Add("Red");
        bodyColors.Add("Green");
        bodyColors.Add("Blue");
        bodyColors.Add("Purple");
        bodyColors.Add("Pink");
        bodyColors.Add("SuperPaleSkin");
        bodyColors.Add("PaleSkin");
        bodyColors.Add("WhiteSkin");
        bodyColors.Add("PinkSkin");
        bodyColors.Add("GoldSkin");
        bodyColors.Add("MixedSkin");
        bodyColors.Add("LightBlackSkin");
        bodyColors.Add("BlackSkin");
        bodyColors.Add("GorillaSkin");
        bodyColors.Add("WerewolfSkin");
        bodyColors.Add("ZombieSkin1");
        bodyColors.Add("ZombieSkin2");
        if (gc.dcContent)
        {
            bodyColors.Add("MechSkin");
        }

        hairTypes.Add("Afro");
        hairTypes.Add("Bald");
        hairTypes.Add("Balding");
        hairTypes.Add("BangsLong");
        hairTypes.Add("BangsMedium");
        hairTypes.Add("Curtains");
        hairTypes.Add("Cutoff");
        hairTypes.Add("FlatLong");
        hairTypes.Add("Leia");
        hairTypes.Add("HoboBeard");
        hairTypes.Add("MessyLong");
        hairTypes.Add("Military");
        hairTypes.Add("Mohawk");
        hairTypes.Add("Normal");
        hairTypes.Add("NormalHigh");
        hairTypes.Add("Pompadour");
        hairTypes.Add("Ponytail");
        hairTypes.Add("PuffyLong");
        hairTypes.Add("PuffyShort");
        hairTypes.Add("Sidewinder");
        hairTypes.Add("Spiky");
        hairTypes.Add("SpikyShort");
        hairTypes.Add("Suave");
        hairTypes.Add("Wave");
        hairTypes.Add("SlavemasterMask");
        hairTypes.Add("AssassinMask");
        hairTypes.Add("Hoodie");
        hairTypes.Add("GorillaHead");
        hairTypes.Add("RobotHead");
        hairTypes.Add("CopBotHead");
        hairTypes.Add("RobotPlayerHead");
        hairTypes.Add("ButlerBotHead");
        hairTypes.Add("WerewolfHead");
        hairTypes.Add("AlienHead");

        facialHairTypes.Add("None");
        facialHairTypes.Add("Mustache");
        facialHairTypes.Add("MustacheCircus");
        facialHairTypes.Add("MustacheRedneck");
        facialHairTypes.Add("Beard");

        hairColors.Add("Brown");
        hairColors.Add("Black");
        hairColors.Add("Blonde");
        hairColors.Add("Orange");
        hairColors.Add("Grey");
        hairColors.Add("Red");
        hairColors.Add("Green");
        hairColors.Add("Purple");
        hairColors.Add("Pink");
        hairColors.Add("Blue");
        hairColors.Add("White");

        skinColors.Add("SuperPaleSkin");
        skinColors.Add("PaleSkin");
        skinColors.Add("WhiteSkin");
        skinColors.Add("PinkSkin");
        skinColors.Add("GoldSkin");
        skinColors.Add("MixedSkin");
        skinColors.Add("LightBlackSkin");
        skinColors.Add("BlackSkin");
        skinColors.Add("GorillaSkin");
        skinColors.Add("WerewolfSkin");
        skinColors.Add("ZombieSkin1");
        skinColors.Add("ZombieSkin2");
        skinColors.Add("White");
        skinColors.Add("Black");
        skinColors.Add("Grey");
        skinColors.Add("Brown");
        skinColors.Add("Blonde");
        skinColors.Add("Orange");
        skinColors.Add("Red");
        skinColors.Add("Green");
        skinColors.Add("Blue");
        skinColors.Add("Purple");
        skinColors.Add("Pink");
        if (gc.dcContent)
        {
            skinColors.Add("MechSkin");
        }

        legsColors.Add("White");
        legsColors.Add("Black");
        legsColors.Add("Grey");
        legsColors.Add("Brown");
        legsColors.Add("Blonde");
        legsColors.Add("Orange");
        legsColors.Add("Red");
        legsColors.Add("Green");
        legsColors.Add("Blue");
        legsColors.Add("Purple");
        legsColors.Add("Pink");
        legsColors.Add("SuperPaleSkin");
        legsColors.Add("PaleSkin");
        legsColors.Add("WhiteSkin");
        legsColors.Add("PinkSkin");
        legsColors.Add("GoldSkin");
        legsColors.Add("MixedSkin");
        legsColors.Add("LightBlackSkin");
        legsColors.Add("BlackSkin");
        legsColors.Add("GorillaSkin");
        legsColors.Add("WerewolfSkin");
        legsColors.Add("ZombieSkin1");
        legsColors.Add("ZombieSkin2");
        if (gc.dcContent)
        {
            legsColors.Add("MechSkin");
        }

        eyesTypes.Add("Eyes");
        eyesTypes.Add("EyesWide");
        eyesTypes.Add("EyesNarrow");
        eyesTypes.Add("EyesCannibal");
        eyesTypes.Add("EyesZombie");
        eyesTypes.Add("EyesDead");

        eyesColors.Add("White");
        eyesColors.Add("Brown");
        eyesColors.Add("Black");
        eyesColors.Add("Blonde");
        eyesColors.Add("Orange");
        eyesColors.Add("Grey");
        eyesColors.Add("Red");
        eyesColors.Add("Green");
        eyesColors.Add("Purple");
        eyesColors.Add("Pink");
        eyesColors.Add("Blue");

        startingHeadPieces.Add("");
        startingHeadPieces.Add("CopHat");
        startingHeadPieces.Add("DoctorHeadLamp");
        startingHeadPieces.Add("HatBlue");
        startingHeadPieces.Add("HatRed");
        startingHeadPieces.Add("Sunglasses");
        startingHeadPieces.Add("HackerGlasses");
        startingHeadPieces.Add("ThiefHat");
        startingHeadPieces.Add("Fedora");
        startingHeadPieces.Add("FireHelmet");
        startingHeadPieces.Add("Cop2Hat");
        startingHeadPieces.Add("Headphones");

        try
        {
            scrollerControllerLoad = loadMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
            scrollerControllerLoad.menuType = "Load";

            scrollerControllerTraits = traitsMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
            scrollerControllerTraits.menuType = "Traits";

            scrollerControllerItems = itemsMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
            scrollerControllerItems.menuType = "Items";

            scrollerControllerAbilities = abilitiesMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
            scrollerControllerAbilities.menuType = "Abilities";

            scrollerControllerBigQuests = bigQuestsMenu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
            scrollerControllerBigQuests.menuType = "BigQuest";
        }
        catch
        {

        }

        solidObjectButton = gr.gui[17];
        solidObjectButton2 = gr.gui[18];

        solidObjectButtonSelected = gr.gui[29];
        solidObjectButtonSelected2 = gr.gui[30];

        solidObjectButtonLocked = gr.gui[22];
        solidObjectButtonLocked2 = gr.gui[23];

        solidObjectButtonRed = gr.gui[27];
        solidObjectButtonRed2 = gr.gui[28];
        solidObjectButtonGrey = gr.gui[51];
        solidObjectButtonGrey2 = gr.gui[52];

        basicDetails.gameObject.SetActive(false);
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
        usingEfficientScroller = true;

        curPublishedFileID = PublishedFileId_t.Invalid;
    }

    IEnumerator JustOpenedYield()
    {
        yield return null;
        justOpened = false;
    }

    IEnumerator JustClosedYield()
    {
        justClosed = true;
        yield return null;
        justClosed = false;
    }

    public bool CanHaveTrait(Unlock myUnlock)
    {
        if (myUnlock.notOnClient && !gc.serverPlayer)
        {
            return false;
        }
        return true;
    }
}
