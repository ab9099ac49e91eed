/*
 * Builds and lays out one player's on-screen interface. It finds the inventory, toolbar, sheets,
 * menus and faders, either under its own transform or by name across the whole scene. It positions
 * and tints the panels for that player's seat and controller, and hands references back into
 * helper scripts such as the inventory interface and stats screen. Awake only caches the game
 * controller. RealAwake does the full setup and must run after the player agents exist, because it
 * reads the agent throughout. RealAwakeB later re-binds only the agent and the stats screen link.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Taken from the static GameController.gameController in Awake; every setup method
    /// dereferences it, so Awake must run before RealAwake or RealAwakeB.
    /// </summary>
    GameController gc;
    public GameResources gr;

    /// <summary>
    /// The player this interface serves. RealAwake reassigns it only in coop or four-player mode,
    /// so in any other mode it must already be set before RealAwake runs, since that method reads
    /// agent.controllerTypeSpecific and agent.isPlayer.
    /// </summary>
    public Agent agent;

    //Asset Holders
    public GameObject inventory;
    public GameObject invContent;
    public GameObject toolbar;
    public GameObject characterSheet;
    public GameObject questSheet;
    public GameObject bigImage;
    public GameObject setSeed;
    public GameObject bigMessage;
    public GameObject creditsList;
    public GameObject arcadeGUI;
    public GameObject fader;
    public GameObject fader2;
    /// <summary>
    /// Fader component of the fader object; only resolved on the interface whose GameObject is
    /// named "MainGUI".
    /// </summary>
    public Fader faderReal;
    /// <summary>
    /// These per-player split-screen faders and their Fader components are only resolved on
    /// "MainGUI" when gc.streamingWorld is true; otherwise they stay unassigned.
    /// </summary>
    public GameObject faderP1;
    public GameObject faderP1Coop;
    public GameObject faderP2Coop;
    public GameObject faderP1FourPlayer;
    public GameObject faderP2FourPlayer;
    public GameObject faderP3FourPlayer;
    public GameObject faderP4FourPlayer;
    public Fader faderP1Real;
    public Fader faderP1CoopReal;
    public Fader faderP2CoopReal;
    public Fader faderP1FourPlayerReal;
    public Fader faderP2FourPlayerReal;
    public Fader faderP3FourPlayerReal;
    public Fader faderP4FourPlayerReal;
    public GameObject curtains;
    public GameObject characterSelect;
    public GameObject scrollingMenu;
    public GameObject scrollingMenuPersonal;
    public GameObject characterCreation;
    public GameObject dialogueBox;
    public GameObject statsScreen;
    public GameObject skipCutscene;
    public GameObject controlMapper;
    public GameObject controlMapper2;
    public Transform controlMapperCanvas;
    public Transform controlMapper2Canvas;
    public MenuGUI menuGUI;
    public QuestNotification questNotification;
    public ProTip proTip;

    /// <summary>
    /// Stays 0 unless coop or four-player mode hands out a value from the shared gc.mainGUICount,
    /// so the ID reflects the order in which interfaces ran their setup.
    /// </summary>
    public int mainGUIID = 0;

    //Script Holders
    public InvInterface invInterface;
    public CharacterSheet characterSheetScript;
    public QuestSheet questSheetScript;
    public CharacterSelect characterSelectScript;
    public ScrollingMenu scrollingMenuScript;
    public ScrollingMenu scrollingMenuPersonalScript;
    public CharacterCreation characterCreationScript;
    public DialogueBox dialogueBoxScript;
    public BigImage bigImageScript;
    public SetSeed setSeedScript;
    public BigMessage bigMessageScript;
    public CreditsList creditsListScript;
    public ArcadeGUI arcadeGUIScript;
    public StatsScreen statsScreenScript;

    //vars
    public bool overInterface = false;
    public bool overNonClickableGUI = false;
    public bool showingInterface = false;
    public bool showingTarget = false;
    public bool preventClicks = false;
    public bool dontHideTarget = false;
    public bool uiAnims = false;
    public InvItem targetItem;
    public PlayfieldObject targetObject;
    
    //controller selection
    public Selectable curSelected;
    public int curSelectedChild = 0;
    public Selectable lastSelectedSlot;
    public Selectable lastSelectedPlayerSlot;
    public Selectable lastSelectedPlayerSlotChest;
    public Selectable lastSelectedChestSlot;
    public Transform panelEdgesK;
    public Transform maskPanelEdgesK;

    //character select
    public Selectable previousCurSelectedCharSelect;

    //real checks
    public bool openedInventory = false;
    public bool openedQuestSheet = false;
    public bool openedCharacterSheet = false;
    public bool openedStatsScreen = false;
    public bool openedItemButtons = false;
    public bool openedBigImage = false;
    public bool openedSetSeed = false;
    public bool openedBigMessage = false;
    public bool openedCreditsList = false;
    public bool openedArcadeGUI = false;
    public bool openedCharacterSelect = false;
    public bool openedScrollingMenu = false;
    public bool openedScrollingMenuPersonal = false;
    public bool openedCharacterCreation = false;
    public bool openedDialogueBox = false;
    public bool openedMinimap = false;
    public bool openedExtraInfo = false;
    public bool openedOperatingBar = false;

    public bool justClosedInventory = false;
    public bool justClosedQuestSheet = false;
    public bool justClosedCharacterSheet = false;
    public bool justClosedCharacterSelectMultiplayer = false;
    public bool justClosedItemButtons = false;
    public bool justClosedBigImage = false;
    public bool justClosedSetSeed = false;
    public bool justClosedBigMessage = false;
    public bool justClosedArcadeGUI = false;
    public bool justClosedCharacterSelect = false;
    public bool justClosedScrollingMenu = false;
    public bool justClosedScrollingMenuPersonal = false;
    public bool justClosedCharacterCreation = false;
    public bool justClosedDialogueBox = false;
    public bool justClosedMinimap = false;

    public bool interfaceAnimPlaying = false;
    public bool noInterfaceControl = false;
    public bool noInterfaceControlExternal = false;
    public bool noGameplayControl = false;

    public bool fourPlayerNoToolbar;

    public bool startedMainGUICoroutines = false;

    public bool openedScrollingMenuPersonalSlow = false;

    //Misc
    public bool foundOriginalPositions = false;
    /// <summary>
    /// Original local positions of the inventory, the toolbar and the toolbar's PanelEdgesJ,
    /// captured once for the restore described above.
    /// </summary>
    public Vector3 inventoryOP;
    public Vector3 toolbarOP;
    public Vector3 panelEdgesOP;
    public bool justOpenedClosedMenuMult = false;
    public bool closingMenu = false;
    GameObject lastUseObject;
    public bool justOpenedUseOn = false;
    public bool doingInitialCharacterSelect = false;
    public int interfaceAnimsPlaying = 0;

    public bool alreadyPressing = false;
    public bool alreadyPressing2 = false;

    void Awake()
    {
        //Load Essentials
        gc = GameController.gameController;
        gr = gc.gameResources;
        // Only set here; the four-player layout logic in this file reads the mode flag rather than
        // this field.
        fourPlayerNoToolbar = true;
    }

    /// <summary>
    /// Must be called after the player agents are created. With four players, the interface on
    /// "MainGUI" should also run before the others, because they read stats screens under "MainGUI"
    /// and it pushes its menu to any other interfaces already registered on gc.
    /// </summary>
    public void RealAwake()
    {
        if (gc.coopMode)
        {
            // Post-increment takes the current counter and then bumps it. The first coop interface
            // to run gets ID 0 and player agent 2; the second gets ID 1 and player agent 1.
            mainGUIID = gc.mainGUICount++;
            if (mainGUIID == 0)
            {
                agent = gc.playerAgent2;
            }
            else if (mainGUIID == 1)
            {
                agent = gc.playerAgent;
            }
        }

        // In four-player mode the agent comes from the GameObject name, not the ID; an ID is still
        // consumed from the counter.
        if (gc.fourPlayerMode)
        {
            mainGUIID = gc.mainGUICount++;
            if (base.name == "MainGUI")
            {
                agent = gc.playerAgent;
            }
            else if (base.name == "MainGUI2")
            {
                agent = gc.playerAgent2;
            }
            else if (base.name == "MainGUI3")
            {
                agent = gc.playerAgent3;
            }
            else if (base.name == "MainGUI4")
            {
                agent = gc.playerAgent4;
            }
        }


        uiAnims = true;

        inventory = transform.Find("Inventory").gameObject;
        // Expected hierarchy is Inventory/Mask/InvContent; a missing child makes Find return null
        // and the .gameObject access throw.
        invContent = inventory.transform.Find("Mask").transform.Find("InvContent").gameObject;
        if (gc.fourPlayerMode)
        {
            // Disabling the Mask stops it clipping the inventory contents, and disabling its Image
            // hides the mask graphic itself.
            inventory.transform.Find("Mask").GetComponent<Mask>().enabled = false;
            inventory.transform.Find("Mask").GetComponent<Image>().enabled = false;
        }

        toolbar = transform.Find("Toolbar").gameObject;
        // On the first run the current positions are recorded. On any later run, the saved
        // positions and the keyboard defaults (inventory edge hidden, toolbar mask shown) are
        // restored first. Without this, the 100-unit drop below would stack, moving the inventory
        // down another 100 each setup.
        if (foundOriginalPositions == false)
        {
            foundOriginalPositions = true;
            inventoryOP = inventory.transform.localPosition;
            toolbarOP = toolbar.transform.localPosition;
            panelEdgesOP = toolbar.transform.Find("PanelEdgesJ").localPosition;
        }
        else
        {
            inventory.transform.localPosition = inventoryOP;
            toolbar.transform.localPosition = toolbarOP;
            toolbar.transform.Find("PanelEdgesJ").localPosition = panelEdgesOP;
            invContent.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
            toolbar.transform.Find("Mask").gameObject.SetActive(true);
            // Hides the toolbar one frame later, and only in four-player mode.
            StartCoroutine(HideToolbarLate());
        }

        // Gamepad-style players, and everyone in four-player mode, get the lowered inventory with
        // its own edge panel, and the toolbar mask is hidden. For player agent 2, the toolbar's
        // edge piece also moves 443 units right.
        if (agent.controllerTypeSpecific != "Keyboard" || gc.fourPlayerMode)
        {
            inventory.transform.localPosition = new Vector3(inventory.transform.localPosition.x, inventory.transform.localPosition.y - 100, inventory.transform.localPosition.z);
            invContent.transform.Find("PanelEdgesJ").gameObject.SetActive(true);
            toolbar.transform.Find("Mask").gameObject.SetActive(false);
            Transform t = toolbar.transform.Find("PanelEdgesJ").transform;
            if (agent == gc.playerAgent2)
            {
                t.localPosition = new Vector3(t.localPosition.x + 443, t.localPosition.y, t.localPosition.z);
            }
        }
        else
        { 
            // A keyboard player outside four-player mode has no separate toolbar edge panel.
            toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
        }

        // Four-player screens are quadrants. Players 1 and 2 put the toolbar at y 220 and players
        // 3 and 4 at y -290; the right-hand seats, player 2 and player agent 4, get x 889 and an
        // edge offset of -57. Seats 1 and 2 are matched by isPlayer, seats 3 and 4 by agent
        // reference.
        if (gc.fourPlayerMode)
        {
            Transform t = toolbar.transform.Find("PanelEdgesJ").transform;
            if (agent.isPlayer == 1)
            {
                toolbar.transform.localPosition = new Vector2(toolbar.transform.localPosition.x, 220);
            }
            else if (agent.isPlayer == 2)
            {
                toolbar.transform.localPosition = new Vector2(889f, 220);
                t.localPosition = new Vector3(-57, t.localPosition.y, t.localPosition.z);
            }
            else if (agent == gc.playerAgent3)
            {
                toolbar.transform.localPosition = new Vector2(toolbar.transform.localPosition.x, -290);
            }
            else if (agent == gc.playerAgent4)
            {
                toolbar.transform.localPosition = new Vector2(889f, -290);
                t.localPosition = new Vector3(-57, t.localPosition.y, t.localPosition.z);
            }
        }

        characterSheet = transform.Find("CharacterSheet").gameObject;
        // Objects found with GameObject.Find are looked up scene-wide, so every interface binds
        // the same instance; Find only returns active objects, and a null result throws on
        // .gameObject.
        questSheet = GameObject.Find("QuestSheet").gameObject;
        bigImage = transform.Find("BigImage").gameObject;
        // Only player 1's interface binds the seed panel; the setSeedScript lines below follow the
        // same guard.
        if (agent==gc.playerAgent){
            setSeed = transform.Find("SetSeed").gameObject;
        }
        bigMessage = GameObject.Find("BigMessage").gameObject;
        creditsList = GameObject.Find("CreditsList").gameObject;
        arcadeGUI = transform.Find("ArcadeGUI").gameObject;
        panelEdgesK = toolbar.transform.Find("Mask").transform.Find("PanelEdgesK").transform;
        // Player 1 uses its own StatsScreen child, while players 2 to 4 use StatsScreen2 to 4
        // under the object named "MainGUI". If the agent matches none of the four, statsScreen
        // stays unset and the GetComponent call below throws.
        if (agent == gc.playerAgent)
        {
            statsScreen = transform.Find("StatsScreen").gameObject;
        }
        else if (agent == gc.playerAgent2)
        {
            statsScreen = GameObject.Find("MainGUI").transform.Find("StatsScreen2").gameObject;
        }
        else if (agent == gc.playerAgent3)
        {
            statsScreen = GameObject.Find("MainGUI").transform.Find("StatsScreen3").gameObject;
        }
        else if (agent == gc.playerAgent4)
        {
            statsScreen = GameObject.Find("MainGUI").transform.Find("StatsScreen4").gameObject;
        }
        // Unused stats screens are turned off: single player hides 2 to 4, coop hides 3 and 4
        // (done by player 1's interface), and a three-player four-player session hides 4.
        if (gc.coopMode == false && gc.fourPlayerMode == false)
        {
            GameObject.Find("MainGUI").transform.Find("StatsScreen2").gameObject.SetActive(false);
            GameObject.Find("MainGUI").transform.Find("StatsScreen3").gameObject.SetActive(false);
            GameObject.Find("MainGUI").transform.Find("StatsScreen4").gameObject.SetActive(false);
        }
        else if (gc.coopMode == true && agent.isPlayer == 1)
        {
            GameObject.Find("MainGUI").transform.Find("StatsScreen3").gameObject.SetActive(false);
            GameObject.Find("MainGUI").transform.Find("StatsScreen4").gameObject.SetActive(false);
        }
        else if (gc.fourPlayerMode == true && agent.isPlayer == 1 && gc.sessionDataBig.threePlayer == true)
        {
            GameObject.Find("MainGUI").transform.Find("StatsScreen4").gameObject.SetActive(false);
        }

        characterSelect = GameObject.Find("CharacterSelectMenu").gameObject;
        characterCreation = GameObject.Find("CharacterCreation").gameObject;
        scrollingMenu = GameObject.Find("ScrollingMenu").gameObject;
        scrollingMenuPersonal = transform.Find("ScrollingMenuPersonal").gameObject;
        // Only "MainGUI" binds the dialogue box and turns off the second dialogue canvas; other
        // interfaces leave dialogueBox and dialogueBoxScript null.
        if (base.name == "MainGUI")
        {
            dialogueBox = GameObject.Find("DialogueBox").gameObject;
            GameObject.Find("DialogueBox2").GetComponent<Canvas>().enabled = false;
        }

        //These ones are attached to images also, so we find em with .getcomponent
        characterSheetScript = characterSheet.GetComponent<CharacterSheet>();
        questSheetScript = questSheet.GetComponent<QuestSheet>();
        bigImageScript = bigImage.GetComponent<BigImage>();
        if (agent == gc.playerAgent)
        {
            setSeedScript = setSeed.GetComponent<SetSeed>();
            setSeedScript.myMainGUI = this;
        }
        bigMessageScript = bigMessage.GetComponent<BigMessage>();
        creditsListScript = creditsList.GetComponent<CreditsList>();
        arcadeGUIScript = arcadeGUI.GetComponent<ArcadeGUI>();
        statsScreenScript = statsScreen.GetComponent<StatsScreen>();

        // Gives the stats screen its owner; RealAwakeB repeats this after re-picking the agent.
        statsScreenScript.agent = agent;

        characterSelectScript = characterSelect.GetComponent<CharacterSelect>();
        scrollingMenuScript = scrollingMenu.GetComponent<ScrollingMenu>();
        scrollingMenuPersonalScript = scrollingMenuPersonal.GetComponent<ScrollingMenu>();
        characterCreationScript = characterCreation.GetComponent<CharacterCreation>();
        if (base.name == "MainGUI")
        {
            dialogueBoxScript = dialogueBox.GetComponent<DialogueBox>();
        }

        //This is attached to the invgui prefab so we just get component
        invInterface = inventory.GetComponent<InvInterface>();
        // The chat log is switched on once, by player 1, and only in multiplayer.
        if (agent.isPlayer == 1 && gc.multiplayerMode)
        {
            gc.chatLog.gameObject.SetActive(true);
        }

        // Player 1's tooltip is a direct child; every other player's tooltip sits under
        // TooltipParentUnder.
        if (agent.isPlayer == 1)
        {
            invInterface.tooltip = transform.Find("Tooltip").gameObject;
        }
        else
        {
            invInterface.tooltip = transform.Find("TooltipParentUnder").transform.Find("Tooltip").gameObject;
        }

        invInterface.tooltipCanvas = invInterface.tooltip.GetComponent<Canvas>();
        invInterface.tooltipParentOver = transform.Find("TooltipParentOver").transform;
        invInterface.tooltipParentUnder = transform.Find("TooltipParentUnder").transform;
        invInterface.tooltipParentUnderMask = transform.Find("TooltipParentUnderMask").transform.Find("TooltipParentUnderMask2").transform;
        // These back-references are filled in before the first InvInterface call,
        // SetTooltipPosition.
        invInterface.mainGUI = this;
        invInterface.gc = gc;
        invInterface.SetTooltipPosition("LowImmediate", "Under");
        invInterface.cursorText = transform.Find("CursorTextHolder").transform.Find("CursorText").gameObject;
        invInterface.cursorTextCanvas = invInterface.cursorText.GetComponent<Canvas>();
        // The cursorText2 to 5 and cursorTextBackground objects are not looked up here; they must
        // already be assigned on invInterface, or these GetComponent calls throw.
        invInterface.cursorTextCanvas2 = invInterface.cursorText2.GetComponent<Canvas>();
        invInterface.cursorTextCanvas3 = invInterface.cursorText3.GetComponent<Canvas>();
        invInterface.cursorTextCanvas4 = invInterface.cursorText4.GetComponent<Canvas>();
        invInterface.cursorTextCanvas5 = invInterface.cursorText5.GetComponent<Canvas>();
        invInterface.cursorTextBackgroundCanvas = invInterface.cursorTextBackground.GetComponent<Canvas>();
        invInterface.cursorTextBackgroundCanvas2 = invInterface.cursorTextBackground2.GetComponent<Canvas>();
        // The cursor text objects are made active but their canvases are disabled, so they start
        // hidden while staying active.
        invInterface.cursorText.SetActive(true);
        invInterface.cursorText2.SetActive(true);
        invInterface.cursorText3.SetActive(true);
        invInterface.cursorText4.SetActive(true);
        invInterface.cursorText5.SetActive(true);
        invInterface.cursorTextBackground.SetActive(true);
        invInterface.cursorTextBackground2.SetActive(true);
        invInterface.cursorTextCanvas.enabled = false;
        invInterface.cursorTextCanvas2.enabled = false;
        invInterface.cursorTextCanvas3.enabled = false;
        invInterface.cursorTextCanvas4.enabled = false;
        invInterface.cursorTextCanvas5.enabled = false;
        invInterface.cursorTextBackgroundCanvas.enabled = false;
        invInterface.cursorTextBackgroundCanvas2.enabled = false;

        invInterface.itemButtons = transform.Find("ItemButtons").gameObject;
        
        invInterface.draggedItem = transform.Find("DraggedItemIcon").gameObject;
        invInterface.draggedItemImage = invInterface.draggedItem.GetComponent<Image>();
        // The dragged item's count text is expected on its first child.
        invInterface.draggedItemText = invInterface.draggedItem.transform.GetChild(0).GetComponent<Text>();
        invInterface.draggedItemCanvas = invInterface.draggedItem.GetComponent<Canvas>();
        invInterface.invBackground = transform.Find("InvBackground").gameObject;

        // Only the primary interface owns the full-screen faders, curtains, main menu, cutscene
        // skip, quest notification and pro tip.
        if (base.name == "MainGUI")
        {
            fader = transform.Find("Fader").gameObject;
            // Starts fully covered: the fader is opaque, fader2 is transparent and jumped to its
            // FadedIn state at normalized time 0 on the first layer with that state.
            fader.GetComponent<CanvasGroup>().alpha = 1;
            faderReal = fader.GetComponent<Fader>();
            fader2 = transform.Find("Fader2").gameObject;
            fader2.GetComponent<CanvasGroup>().alpha = 0;
            fader2.GetComponent<Animator>().Play("FadedIn", -1, 0);

            // Every divider fader is fetched, made transparent and jumped to FadedIn. The P1 fader
            // is always activated, the coop pair only in coop, and the four-player set only in
            // four-player mode.
            if (gc.streamingWorld)
            {
                faderP1 = GameObject.Find("Dividers").transform.Find("FaderP1").gameObject;
                faderP1.GetComponent<CanvasGroup>().alpha = 0;
                faderP1Real = faderP1.GetComponent<Fader>();
                faderP1.SetActive(true);
                faderP1Real.GetComponent<Animator>().Play("FadedIn", -1, 0);

                faderP1Coop = GameObject.Find("Dividers").transform.Find("FaderP1Coop").gameObject;
                faderP1Coop.GetComponent<CanvasGroup>().alpha = 0;
                faderP1CoopReal = faderP1Coop.GetComponent<Fader>();
                if (gc.coopMode)
                {
                    faderP1Coop.SetActive(true);
                }
                faderP1CoopReal.GetComponent<Animator>().Play("FadedIn", -1, 0);

                faderP2Coop = GameObject.Find("Dividers").transform.Find("FaderP2Coop").gameObject;
                faderP2Coop.GetComponent<CanvasGroup>().alpha = 0;
                faderP2CoopReal = faderP2Coop.GetComponent<Fader>();
                if (gc.coopMode)
                {
                    faderP2Coop.SetActive(true);
                }
                faderP2CoopReal.GetComponent<Animator>().Play("FadedIn", -1, 0);

                faderP1FourPlayer = GameObject.Find("Dividers").transform.Find("FaderP1FourPlayer").gameObject;
                faderP1FourPlayer.GetComponent<CanvasGroup>().alpha = 0;
                faderP1FourPlayerReal = faderP1FourPlayer.GetComponent<Fader>();
                if (gc.fourPlayerMode)
                {
                    faderP1FourPlayer.SetActive(true);
                }
                faderP1FourPlayerReal.GetComponent<Animator>().Play("FadedIn", -1, 0);

                faderP2FourPlayer = GameObject.Find("Dividers").transform.Find("FaderP2FourPlayer").gameObject;
                faderP2FourPlayer.GetComponent<CanvasGroup>().alpha = 0;
                faderP2FourPlayerReal = faderP2FourPlayer.GetComponent<Fader>();
                if (gc.fourPlayerMode)
                {
                    faderP2FourPlayer.SetActive(true);
                }
                faderP2FourPlayerReal.GetComponent<Animator>().Play("FadedIn", -1, 0);

                faderP3FourPlayer = GameObject.Find("Dividers").transform.Find("FaderP3FourPlayer").gameObject;
                faderP3FourPlayer.GetComponent<CanvasGroup>().alpha = 0;
                faderP3FourPlayerReal = faderP3FourPlayer.GetComponent<Fader>();
                if (gc.fourPlayerMode)
                {
                    faderP3FourPlayer.SetActive(true);
                }
                faderP3FourPlayerReal.GetComponent<Animator>().Play("FadedIn", -1, 0);

                faderP4FourPlayer = GameObject.Find("Dividers").transform.Find("FaderP4FourPlayer").gameObject;
                faderP4FourPlayer.GetComponent<CanvasGroup>().alpha = 0;
                faderP4FourPlayerReal = faderP4FourPlayer.GetComponent<Fader>();
                if (gc.fourPlayerMode)
                {
                    faderP4FourPlayer.SetActive(true);
                }
                faderP4FourPlayerReal.GetComponent<Animator>().Play("FadedIn", -1, 0);
            }

            curtains = transform.Find("Curtains").gameObject;
            curtains.GetComponent<CanvasGroup>().alpha = 1;
            // Demo builds drive the DemoMenu object instead of MainMenu.
            if (gc.demoMode)
            {
                menuGUI = transform.Find("DemoMenu").GetComponent<MenuGUI>();
            }
            else
            {
                menuGUI = transform.Find("MainMenu").GetComponent<MenuGUI>();
            }
            skipCutscene = transform.Find("SkipCutscene").gameObject;


            // Any exception here is swallowed. If the QuestNotification child or its holder is
            // missing, questNotification may stay null or keep its original parent, and setup
            // carries on.
            try
            {
                questNotification = transform.Find("QuestNotification").GetComponent<QuestNotification>();
                questNotification.transform.SetParent(GameObject.Find("QuestNotificationInFrontHolder").transform);
            }
            catch
            {
            }
            proTip = transform.Find("ProTip").GetComponent<ProTip>();
            // Shares this menu with whichever other interfaces are already registered on gc at
            // this point.
            if (gc.mainGUI2 != null)
            {
                gc.mainGUI2.menuGUI = menuGUI;
            }
            if (gc.mainGUI3 != null)
            {
                gc.mainGUI3.menuGUI = menuGUI;
            }
            if (gc.mainGUI4 != null)
            {
                gc.mainGUI4.menuGUI = menuGUI;
            }
        }


        // Edge panels are tinted per seat: player 1 with (33,73,101), player 3 with (101,33,99),
        // player 4 with (101,88,33). Player 2 keeps the prefab colours.
        if (agent.isPlayer == 1)
        {
            Color32 col = new Color32(33, 73, 101, 255);
            Color32 col2 = new Color32(77, 159, 255, 255);
            invContent.transform.Find("PanelEdgesJ").GetComponent<Image>().color = col;
            toolbar.transform.Find("PanelEdgesJ").GetComponent<Image>().color = col;
            toolbar.transform.Find("Mask").transform.Find("PanelEdgesK").GetComponent<Image>().color = col;
            toolbar.transform.Find("Mask").transform.Find("PanelEdges").GetComponent<Image>().color = col;
        }
        else if (agent.isPlayer == 3)
        {
            Color32 col = new Color32(101, 33, 99, 255);
            Color32 col2 = new Color32(255, 77, 147, 255);
            invContent.transform.Find("PanelEdgesJ").GetComponent<Image>().color = col;
            toolbar.transform.Find("PanelEdgesJ").GetComponent<Image>().color = col;
            toolbar.transform.Find("Mask").transform.Find("PanelEdgesK").GetComponent<Image>().color = col;
            toolbar.transform.Find("Mask").transform.Find("PanelEdges").GetComponent<Image>().color = col;
        }
        if (agent.isPlayer == 4)
        {
            Color32 col = new Color32(101, 88, 33, 255);
            Color32 col2 = new Color32(255, 199, 77, 255);
            invContent.transform.Find("PanelEdgesJ").GetComponent<Image>().color = col;
            toolbar.transform.Find("PanelEdgesJ").GetComponent<Image>().color = col;
            toolbar.transform.Find("Mask").transform.Find("PanelEdgesK").GetComponent<Image>().color = col;
            toolbar.transform.Find("Mask").transform.Find("PanelEdges").GetComponent<Image>().color = col;
        }
    }

    /// <summary>
    /// Re-runs only the agent selection and the stats screen link, without re-finding any objects.
    /// It relies on statsScreenScript from an earlier RealAwake, and in coop or four-player mode it
    /// consumes another value from gc.mainGUICount.
    /// </summary>
    public void RealAwakeB()
    {
        if (gc.coopMode)
        {
            mainGUIID = gc.mainGUICount++;
            if (mainGUIID == 0)
            {
                agent = gc.playerAgent2;
            }
            else if (mainGUIID == 1)
            {
                agent = gc.playerAgent;
            }
        }

        if (gc.fourPlayerMode)
        {
            mainGUIID = gc.mainGUICount++;
            if (base.name == "MainGUI")
            {
                agent = gc.playerAgent;
            }
            else if (base.name == "MainGUI2")
            {
                agent = gc.playerAgent2;
            }
            else if (base.name == "MainGUI3")
            {
                agent = gc.playerAgent3;
            }
            else if (base.name == "MainGUI4")
            {
                agent = gc.playerAgent4;
            }
        }

        statsScreenScript.agent = agent;
    }

    /// <summary>
    /// Waits one frame before hiding the toolbar. It is started from RealAwake's restore branch.
    /// </summary>
    IEnumerator HideToolbarLate()
    {
        yield return null;
        if (gc.fourPlayerMode)
        {
            HideToolbar();
        }
    }

    void Start()
    {

    }
}
