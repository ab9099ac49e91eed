/*
 * Drives one cell of an inventory-style grid in Unity UI. Each InvSlot reads the InvItem at its
 * slotNumber from the list that its slotType selects: the player or toolbar inventory, a chest or
 * shop container, the filtered use-on list, a quest entry or a character-select entry. It redraws
 * the icon, the count, any price label and the tint, and it turns pointer and controller input
 * into equip, use, combine, drop, take and buy calls on the owning InvDatabase. Awake caches child
 * UI parts. Start waits until gc.gameEventsStarted before RealStart binds the agent, database and
 * InvInterface. After that, LateUpdate calls UpdateInvSlot, which ends in SetColor, whenever the
 * interface is dirty, open or still loading. The dragged item and the combine target live on
 * InvInterface and MainGUI, so every slot of one player reads the same values. The database flags
 * invItemListCreated and usableItemListCreated decide when SortItems, SortUseItems and the use-on
 * rebuild run again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class InvSlot : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IDragHandler
{
    private GameController gc;
    public GameResources gr;
    public Transform tr;
    public GameObject go;
    /// <summary>
    /// The InvItem this slot currently shows. UpdateInvSlot sets it from the active list and resets
    /// it to null when the entry has a null name, so the click, hover and colour code treats null
    /// as an empty cell. UpdateInvSlot does not assign it for QuestItem slots; there it only reads
    /// the value.
    /// </summary>
    public InvItem item;
    /// <summary>
    /// Read only for QuestItem slots, by EnteredSlot and ExitSlot. When the slot has no named item,
    /// the linked agent's name (or the object's name, from slotObject) is shown as cursor text
    /// instead.
    /// </summary>
    public Agent slotAgent;
    public ObjectReal slotObject;
    /// <summary>
    /// The owning agent's InvDatabase, found in RealStart or RealStartB through the agent on a
    /// parent MainGUI or WorldSpaceGUI. Chest and NPCChest slots read invInterface.chestDatabase
    /// for their items instead, but purchases and takes still add into this database.
    /// </summary>
    public InvDatabase database;
	public Agent agent;
    /// <summary>
    /// The object that UseOn slots test and apply items against. Every call on it sits in a try
    /// block, and the catch falls back to the interaction agent, so a null value here sends UseOn
    /// work to that agent.
    /// </summary>
    public ObjectReal objectReal;
	public InvInterface invInterface;
    public Transform invInterfaceTr;
    public MainGUI mainGUI;
	/// <summary>
	/// Index into whichever list this slot reads. The player grid and toolbar share one index
	/// space, so slot numbers 20 to 24 map to toolbar places 0 to 4 (slotNumber - 20).
	/// CharacterSelect numbers from 32 up map to custom character entry slotNumber - 32, so slot 33
	/// reads entry 1.
	/// </summary>
	public int slotNumber;
    public int totalSlotNumber;
    /// <summary>
    /// SetColor uses this in place of slotNumber as the index into curItemList when an item is
    /// being dragged over a cell whose own entry is empty.
    /// </summary>
    public int realTotalSlotNumber;
    /// <summary>
    /// The string that picks this slot's behaviour in every handler. The code compares it against
    /// "Player", "Toolbar", "UseOn", "Usable", "Chest", "NPCChest", "QuestItem" and
    /// "CharacterSelect". A value that matches none of these takes the default branches, which in
    /// SetColor means the plain grey or hover look.
    /// </summary>
    public string slotType;
    public string formerSlotType;
    public string slotObjectType;
	public Text itemNameText;
    public Image myImage;
    public Image itemImage;
    public Image backgroundImage2;
    private Text itemText;
    public Selectable mySelectable;
    public Text toolbarNumText;
    public Image toolbarArrowImage;
    public GameObject toolbarNumTextGo;
    public GameObject toolbarArrowImageGo;
    public string formerToolbarNumText;
    private Image draggedImage;
    /// <summary>
    /// Static, so every InvSlot instance shares one value. SetupCurItemList copies
    /// gc.autoSortInventory into it. It switches Player and Toolbar slots between
    /// database.sortedItemList and the raw InvItemList, and it also decides whether drops go to any
    /// empty slot or to the exact slotNumber.
    /// </summary>
    public static bool autoSort;
    /// <summary>
    /// The last interaction agent used to test UseOn items. The use-on rebuild falls back to it
    /// when objectReal throws and the interaction helper has no agent at that moment.
    /// </summary>
    public Agent previousUseItemAgent;
    public string characterSelectType;
    /// <summary>
    /// Snapshot from the last redraw. UpdateInvSlot rewrites the count text only when the item
    /// reference or its count differs from previousItem and previousItemCount, and rewrites price
    /// text only when the price differs from previousPrice.
    /// </summary>
    [HideInInspector] public InvItem previousItem;
    [HideInInspector] public int previousItemCount;
    [HideInInspector] public int previousPrice;
    /// <summary>
    /// True while the pointer is over this slot or, for gamepads, while MainGUI's current selection
    /// is this slot. EnteredSlot clears it on every slot in invInterface.Slots before setting it
    /// here, so entering a slot leaves it the only marked one in that array. Keyboard clicks, right
    /// clicks, chest takes and the hover tint all require it.
    /// </summary>
    public bool overSlot;
    /// <summary>
    /// Set in RealStart once the agent links exist. rightClickSlot does nothing until it is true.
    /// </summary>
    public bool slotReady;
    /// <summary>
    /// Lets a left click on a Chest cell reuse the right-click take path. ClickInvBox sets it,
    /// calls rightClickSlot and clears it again, and rightClickSlot treats it like a pressed right
    /// mouse button.
    /// </summary>
    public bool leftClickAsRight;
	/// <summary>
	/// Awake sets the colour constants. standardAlpha is 192 and is used for box colours.
	/// fadedItemAlpha is 40 and is used for icons and counts that cannot be used. br is 160 and is
	/// the channel level for the grey (br,br,br), magenta (br,0,br) and cyan (0,br,br) box tints
	/// that SetColor builds.
	/// </summary>
	public byte standardAlpha;
	public byte brightAlpha;
	public byte fadedItemAlpha; 
	public byte br;
    /// <summary>
    /// Prebuilt text colours. The transparent ones take fadedItemAlpha, which is why Awake fills
    /// them after setting that value.
    /// </summary>
    public Color32 whiteVisible;
    public Color32 whiteTransparent;
    public Color32 yellowVisible;
    public Color32 yellowTransparent;
	/// <summary>
	/// Box sprites picked in RealStart from gr.gui, with one set when the owning GUI's agent is
	/// player 1 and another set otherwise. SetColor switches between the normal, equipped and
	/// can-use boxes.
	/// </summary>
	public Sprite invBoxNormal;
	public Sprite invBoxEquipped;
	public Sprite invBoxCanUse;
	public bool slotTypePlayer;
	public bool slotTypeToolbar;
	public bool slotTypeNPCChest;
	public bool slotTypeChest;
	public bool slotTypeUseOn;
	public bool slotTypeCharacterSelect;
    public bool slotTypeQuestItem;
    /// <summary>
    /// Awake only finds this for slots whose name contains "Quest", is "FakeSlot", or is one of the
    /// two big character slots. LateUpdate and rightClickSlot both read canvas.enabled, so a slot
    /// without an assigned canvas cannot get past those checks.
    /// </summary>
    public Canvas canvas;
    public Texture2D cursorTexture;
    /// <summary>
    /// Set at the start of RealStart. LateUpdate skips every redraw until it is true, so
    /// UpdateInvSlot never runs before the agent links exist.
    /// </summary>
    bool realStarted;
    /// <summary>
    /// Kept true for one frame by PreventRightClicksSlot after character creation is opened. During
    /// that frame rightClickSlot ignores its CharacterSelect branch.
    /// </summary>
    public bool preventRightClicksSlot;

    /// <summary>
    /// Holds a reference, not a copy, to one of the database lists chosen by SetupCurItemList.
    /// SortItems refills sortedItemList in place with Clear and Add, so this slot sees the new
    /// order without being re-pointed. Player and Toolbar index it by slotNumber.
    /// </summary>
    public List<InvItem> curItemList = new List<InvItem>();
    /// <summary>
    /// Scratch buckets shared by SortItems and SortUseItems. Both methods clear all of them first,
    /// so their contents only mean something during a single sort call.
    /// </summary>
    private List<InvItem> toolbarItems = new List<InvItem>();
    private List<InvItem> useItems = new List<InvItem>();
    private List<InvItem> nonUseItems = new List<InvItem>();
    private List<InvItem> combineableItems = new List<InvItem>();
    private List<InvItem> nonUseTools = new List<InvItem>();
    private List<InvItem> passiveItems = new List<InvItem>();
    private List<InvItem> consumables = new List<InvItem>();
    private List<InvItem> firstAidItems = new List<InvItem>();
    private List<InvItem> foodItems = new List<InvItem>();
    private List<InvItem> projectileWeapons = new List<InvItem>();
    private List<InvItem> meleeWeapons = new List<InvItem>();
    private List<InvItem> thrownWeapons = new List<InvItem>();
    private List<InvItem> armorItems = new List<InvItem>();
    private List<InvItem> armorHeadItems = new List<InvItem>();
    private List<InvItem> questItems = new List<InvItem>();
    private List<InvItem> junkItems = new List<InvItem>();
    /// <summary>
    /// A single empty InvItem used to pad the sorted lists. Every padded position points at this
    /// same object, so any change to it would show in all of those positions at once. The sort
    /// loops treat it as empty because its name is null or empty.
    /// </summary>
    private InvItem blankItem = new InvItem();

    /// <summary>
    /// Caches everything that does not depend on the owning agent: the child UI components found by
    /// name, the colour constants and, for some slot names, the canvas. The children
    /// ToolbarSlotNum, InvItemIcon and InvItemCount are looked up without a guard, so the slot's
    /// hierarchy has to contain them. SlotBackground and ToolbarArrowImage are checked first, and
    /// ItemName is wrapped in a try.
    /// </summary>
    private void Awake()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        
        tr = transform;
        go = gameObject;

		standardAlpha = 192;
		brightAlpha = 224;
		fadedItemAlpha = 40; 
		br = 160;

        // A first InvInterface found by the "Inventory" tag. RealStart later replaces it with the
        // owning agent's own interface, which is the one every handler uses afterwards.
        invInterface = GameObject.FindGameObjectWithTag("Inventory").GetComponent<InvInterface>();

        // The background image is optional. UpdateInvSlot's CharacterSelect branch reads
        // backgroundImage2 for slots below 32, so those slots need this child.
        if (gameObject.transform.Find("SlotBackground"))
        {
            backgroundImage2 = gameObject.transform.Find("SlotBackground").GetComponent<Image>();
        }

        myImage = GetComponent<Image>();
        mySelectable = GetComponent<Selectable>();

        // Required child. Its text shows toolbar key numbers, shop prices and machine costs,
        // depending on the slot type.
        toolbarNumText = transform.Find("ToolbarSlotNum").GetComponent<Text>();
        toolbarNumTextGo = toolbarNumText.gameObject;
        // The arrow is optional, but SetColor turns toolbarArrowImageGo on and off for Player
        // cells with gamepads and for PortableSellOMatic and BombMaker drags, so it must exist in
        // those slots.
        if (transform.Find("ToolbarArrowImage"))
        {
            toolbarArrowImage = transform.Find("ToolbarArrowImage").GetComponent<Image>();
            toolbarArrowImageGo = toolbarArrowImage.gameObject;
        }

        itemImage = gameObject.transform.Find("InvItemIcon").GetComponent<Image>();
        itemText = gameObject.transform.Find("InvItemCount").GetComponent<Text>();
        // ItemName is optional. When the child is missing, Find returns null, the GetComponent
        // call throws, the catch swallows the error and itemNameText stays null.
        try
        {
            itemNameText = transform.Find("ItemName").GetComponent<Text>();
        }
        catch
        {
        }

        // Color32 is a struct, so these values are copied now. A later change to fadedItemAlpha
        // would not reach whiteTransparent or yellowTransparent.
        whiteVisible = new Color32(255, 255, 255, 255);
        whiteTransparent = new Color32(255, 255, 255, fadedItemAlpha);

        yellowVisible = new Color32(255, 237, 0, 255);
        yellowTransparent = new Color32(255, 237, 0, fadedItemAlpha);

        // Only these slot names get a canvas here, and each one climbs a fixed number of parents.
        // FakeSlot first tries its direct parent and only goes up one more level when the parent
        // has no Canvas.
        if (name.Contains("Quest"))
        {
            canvas = transform.parent.transform.parent.GetComponent<Canvas>();
        }
        else if (name == "FakeSlot")
        {
            canvas = transform.parent.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = transform.parent.transform.parent.GetComponent<Canvas>();
            }
        }
        else if (name == "CharacterSelectBigSlot" || name == "CharacterCreationBigSlot")
        {
            canvas = transform.parent.transform.parent.GetComponent<Canvas>();
        }
    }
    

    /// <summary>
    /// Hands setup to YieldUntilMultStart, so RealStart runs no earlier than the frame in which
    /// gc.gameEventsStarted becomes true.
    /// </summary>
    void Start ()
    {

        StartCoroutine(YieldUntilMultStart());
    }

    /// <summary>
    /// When a slot is enabled again after loading has finished, it asks the main interface to mark
    /// slots dirty, so that LateUpdate redraws them. Before loadComplete this call is not needed,
    /// because LateUpdate already redraws on every frame while loadComplete is false.
    /// </summary>
    private void OnEnable()
    {
        
        if (gc.loadComplete)
        {
            gc.mainGUI.invInterface.DirtySlots();
        }
    }

    /// <summary>
    /// Yields once per frame until gc.gameEventsStarted is set, then runs RealStart a single time.
    /// Because it is a coroutine started from Start, it stops if the slot's GameObject is
    /// deactivated before then, and RealStart is then not reached.
    /// </summary>
    public IEnumerator YieldUntilMultStart()
    {
        while (!gc.gameEventsStarted)
        {
            yield return null;
        }

        RealStart();
    }

    /// <summary>
    /// Binds the slot to its owning agent. The try looks for a parent MainGUI first; when there is
    /// none, GetComponentInParent returns null, reading .agent throws, and the catch tries a parent
    /// WorldSpaceGUI instead. After binding it picks the item list, box sprites and fonts, and it
    /// schedules the navigation setup for the next frame. realStarted is set first, so LateUpdate
    /// may start redrawing on the next frame.
    /// </summary>
    public void RealStart()
    {
        realStarted = true;
        try
        {
            agent = transform.GetComponentInParent<MainGUI>().agent;
            database = agent.GetComponent<InvDatabase>();
            mainGUI = agent.mainGUI;
            invInterface = agent.mainGUI.invInterface;
        }
        catch 
        {
            agent = transform.GetComponentInParent<WorldSpaceGUI>().agent;
            database = agent.GetComponent<InvDatabase>();
            mainGUI = agent.mainGUI;
            invInterface = agent.mainGUI.invInterface;
        }

        // Cached for UpdateInvSlot, which compares the interface's localScale with one to decide
        // whether Player slots may keep overSlot.
        invInterfaceTr = invInterface.transform;

        slotReady = true;

        // Must run after database is bound, because it reads its lists from database.
        SetupCurItemList();

		// Player 1 gets one set of box sprites and every other player number gets the second set.
		if (mainGUI.agent.isPlayer == 1) {
			invBoxNormal = gr.gui[43];
			invBoxEquipped = gr.gui[44];
			invBoxCanUse = gr.gui[45];
		} else {
			invBoxNormal = gr.gui[46];
			invBoxEquipped = gr.gui[47];
			invBoxCanUse = gr.gui[48];
		}

        // When gc.changeFont is set, every Text below this slot is passed to gc.SetFont, including
        // inactive ones, because of the true argument.
        if (gc.changeFont)
        {
            foreach (Text text in tr.GetComponentsInChildren<Text>(true))
            {
                gc.SetFont(text);
            }
        }

        StartCoroutine(SetThingsDelay());
    }

    /// <summary>
    /// A lighter rebind. It reloads gc, the agent, the database, the MainGUI and the InvInterface
    /// through the same MainGUI-then-WorldSpaceGUI fallback, and picks the item list again. It
    /// leaves realStarted, slotReady, invInterfaceTr, the sprites and the fonts untouched, so
    /// RealStart must have run before for LateUpdate to redraw this slot.
    /// </summary>
    public void RealStartB()
    {
        gc = GameController.gameController;
        

        try
        {
            agent = transform.GetComponentInParent<MainGUI>().agent;
            database = agent.GetComponent<InvDatabase>();
            mainGUI = agent.mainGUI;
            invInterface = agent.mainGUI.invInterface;
        }
        catch 
        {
            agent = transform.GetComponentInParent<WorldSpaceGUI>().agent;
            database = agent.GetComponent<InvDatabase>();
            mainGUI = agent.mainGUI;
            invInterface = agent.mainGUI.invInterface;
        }

        SetupCurItemList();
    }

    /// <summary>
    /// Waits one frame, then switches Unity's automatic Selectable navigation off for this slot.
    /// For non-keyboard controllers it also turns off the Selectable's colour transition. The try
    /// swallows errors from the navigation part, such as a missing Selectable. The transition step
    /// sits outside that try.
    /// </summary>
    IEnumerator SetThingsDelay()
    {
        yield return null;
        try
        {
            if (agent.controllerType != "Keyboard")
            {
                Navigation nav = mySelectable.navigation;
                nav.mode = Navigation.Mode.None;
                mySelectable.navigation = nav;
            }
            else
            {
                Navigation nav2 = mySelectable.navigation;
                nav2.mode = Navigation.Mode.None;
                mySelectable.navigation = nav2;
            }
        }
        catch
        {
        }
        if (agent.controllerType != "Keyboard")
        {
            mySelectable.transition = Selectable.Transition.None;
        }
    }



    /// <summary>
    /// Points curItemList at the database list this slot type reads. Player and Toolbar follow the
    /// static autoSort flag, using sortedItemList when it is on and InvItemList when it is off.
    /// Usable reads newUsableItemList, and every other type gets InvItemList. Because autoSort is
    /// static, a call on one slot updates the flag for all slots, but only this slot's curItemList.
    /// </summary>
    public void SetupCurItemList()
    {
        if (gc.autoSortInventory)
        {
            autoSort = true;
        }
        else
        {
            autoSort = false;
        }

        if (slotType == "Player" || slotType == "Toolbar")
        {
            if (autoSort)
            {
                curItemList = database.sortedItemList;
            }
            else
            {
                curItemList = database.InvItemList;
            }
        }
        else if (slotType == "Usable")
        {
            curItemList = database.newUsableItemList;
        }
        else
        {
            curItemList = database.InvItemList;
        }
    }

    /// <summary>
    /// Only the left button reaches ClickInvBox from pointer events. Right-button presses are not
    /// handled here.
    /// </summary>
    public void OnPointerDown(PointerEventData data)
    {
        if (data.button == PointerEventData.InputButton.Left)
        {
            ClickInvBox(data);
        }
    }

    public void ClickInvBox(PointerEventData data)
    {
        ClickInvBox(data, false);
    }

    /// <summary>
    /// The main click handler. Nothing happens when the slot has no agent, while this player's
    /// gameplay buttons are blocked, or while the agent is hoisting. Keyboard players also need the
    /// left mouse button down with this slot hovered, unless rightClicked is passed. After that it
    /// branches on slotType: Player and Toolbar place, combine, drop or pick up items; UseOn drops
    /// items or applies them to the interaction target; Chest takes; NPCChest buys; CharacterSelect
    /// picks or creates a character.
    /// </summary>
    public void ClickInvBox(PointerEventData data, bool rightClicked)
    {
        if (agent == null)
        {
            return;
        }
        
        // Both block arrays are indexed by isPlayer - 1, so player 1 reads index 0. An agent whose
        // isPlayer is 0 would index out of range here.
        if (gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] == 0 && gc.playerControl.cantPressGameplayButtonsPB[agent.isPlayer - 1] == 0 && !agent.isHoisting)
        {
            // Gamepad agents skip the mouse test entirely. Keyboard agents need mouseButtonDown(0)
            // together with overSlot, or a caller that passes rightClicked.
            if ((gc.playerControl.mouseButtonDown(0) && mainGUI.agent.controllerType == "Keyboard" && overSlot == true) || mainGUI.agent.controllerType != "Keyboard" || rightClicked)
            {

                // While MainGUI is showing a combine target, a click does nothing unless a target
                // item is actually held.
                if (mainGUI.showingTarget)
                {
                    if (mainGUI.targetItem == null)
                    {
                        return;
                    }
                }
    
                // Both stay null for slot types other than Player, Toolbar, UseOn, Chest and
                // NPCChest. Only the Player/Toolbar branch and the UseOn drop dereference them, so
                // other types never touch these nulls.
                InvDatabase invDatabase = null;
                InvItem ourInvItem = null;

                if (slotType == "Player" || slotType == "Toolbar" || slotType == "UseOn")
                {
                    invDatabase = database;
                    // curItemList already follows autoSort, so with sorting on, slotNumber is a
                    // sorted position and not an index into InvItemList.
                    ourInvItem = curItemList[slotNumber];
                }
                else if (slotType == "Chest" || slotType == "NPCChest")
                {
                    // Chest and shop cells read the container shown by the interface, by
                    // slotNumber.
                    invDatabase = invInterface.chestDatabase;
                    ourInvItem = invInterface.chestDatabase.InvItemList[slotNumber];
                }

                if (slotType == "Player" || slotType == "Toolbar")
                {
                    // The action goes ahead when the clicked entry can be dropped, or when the
                    // player has something in hand. For a keyboard agent that means a targetItem;
                    // for a gamepad agent it means a draggedInvItem. So an undroppable item can
                    // still receive a combine or a placement, but cannot be picked up.
                    if (ourInvItem.CantDrop(agent) == false || (!(agent.controllerType == "Keyboard" && mainGUI.targetItem == null) && !(agent.controllerType != "Keyboard" && invInterface.draggedInvItem == null)))
                    {

                        // Something is being dragged. It is placed into an empty cell, combined
                        // into the item already there, or swapped with the item on a toolbar cell.
                        if (invInterface.draggedInvItem != null)
                        {
                            // An empty cell is an InvItem whose invItemName is null, not a null
                            // entry. This placement path runs only for keyboard agents.
                            if (ourInvItem.invItemName == null)
                            {
                                if (agent.controllerType == "Keyboard")
                                {
                                    if (slotType == "Chest" || slotType == "NPCChest")
                                    {
                                        if (invInterface.draggedInvItem.isWeapon && invInterface.draggedInvItem.equipped || ourInvItem.isWeapon && ourInvItem.equipped)
                                        {
                                            database.UnequipWeapon();
                                        }
                                        if (invInterface.draggedInvItem.isArmor && invInterface.draggedInvItem.equipped || ourInvItem.isArmor && ourInvItem.equipped)
                                        {
                                            database.UnequipArmor();
                                        }
                                        if (invInterface.draggedInvItem.isArmorHead && invInterface.draggedInvItem.equipped || ourInvItem.isArmorHead && ourInvItem.equipped)
                                        {
                                            database.UnequipArmorHead();
                                        }
                                    }
                                    // Records the toolbar place of the drop so that SortItems
                                    // keeps the item there. Dropping on slot 22 stores place 2; a
                                    // drop on the main grid (below 20) stores -1, which leaves the
                                    // item free to be placed by the sort.
                                    if (slotNumber >= 20)
                                    {
                                        invInterface.draggedInvItem.autoSortToolbarSlot = slotNumber - 20;
                                    }
                                    else
                                    {
                                        invInterface.draggedInvItem.autoSortToolbarSlot = -1;
                                    }

                                    // The dragged item is given this agent and its inventory as
                                    // owner before it is added, so items taken from another
                                    // container end up owned by the player.
                                    invInterface.draggedInvItem.agent = agent;
                                    invInterface.draggedInvItem.database = agent.inventory;
                                    // If the agent currently tracks no money stack (money is still
                                    // moneyEmpty), a dragged Money item becomes the tracked stack
                                    // before it is added.
                                    if (invInterface.draggedInvItem.invItemName == "Money" && invDatabase.money == invDatabase.moneyEmpty)
                                    {
                                        invDatabase.money = invInterface.draggedInvItem;
                                    }
                                    // With autoSort on, the sort decides the position, so the item
                                    // only needs any empty slot. Without autoSort it lands exactly
                                    // at slotNumber.
                                    if (autoSort)
                                    {
                                        invDatabase.AddItemAtEmptySlot(invInterface.draggedInvItem, true, true);
                                    }
                                    else
                                    {
                                        invDatabase.AddItem(invInterface.draggedInvItem, slotNumber, true);
                                    }
                                    // justPressedAttackOnInterface marks this press as used.
                                    // rightClickSlot's gamepad drop path checks that flag, so the
                                    // same button press does not also drop an item.
                                    invInterface.justPressedAttackOnInterface = true;
                                    invInterface.HideDraggedItem();
                                    invInterface.HideTooltip();
                                    invInterface.HideCursorText();
                                }
                            }
                            else //Add items to item count if it is the same type of item as the item in invSlot
                            {
                                // The target cell is occupied and is not a toolbar cell, so the
                                // dragged item is combined into it.
                                if (slotType != "Toolbar")
                                {
                                    // With autoSort, slotNumber is a sorted position, so the loop
                                    // looks up the item's real index in InvItemList for
                                    // CombineItems. Example: if the clicked item sits at
                                    // InvItemList[7], n becomes 7. If the item is not found, n
                                    // ends equal to InvItemList.Count.
                                    if (autoSort)
                                    {
                                        int n = 0;

                                        for (n = 0; n < database.InvItemList.Count; n++)
                                        {
                                            if (ourInvItem == database.InvItemList[n])
                                            {
                                                break;
                                            }
                                        }
                                        // Only gamepad agents combine by dropping. With autoSort
                                        // on, keyboard agents hear the CantDo sound instead.
                                        if (agent.controllerType != "Keyboard")
                                        {
                                            if (invInterface.draggedInvItem.CombineItems(ourInvItem, n, "Combine", agent))
                                            {
                                                invInterface.HideTooltip();
                                                invInterface.HideCursorText();
                                            }
                                            else
                                            {
                                                gc.audioHandler.Play(agent, "CantDo");
                                            }
                                        }
                                        else
                                        {
                                            gc.audioHandler.Play(agent, "CantDo");
                                        }
                                    }
                                    else
                                    {
                                        // Without autoSort, curItemList is InvItemList, so
                                        // slotNumber is already the real index.
                                        if (agent.controllerType != "Keyboard")
                                        {
                                            if (invInterface.draggedInvItem.CombineItems(ourInvItem, slotNumber, "Combine", agent))
                                            {
                                                invInterface.HideTooltip();
                                                invInterface.HideCursorText();
                                            }
                                            else
                                            {
                                                gc.audioHandler.Play(agent, "CantDo");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Dropping onto an occupied toolbar cell first moves its
                                    // current item back into the inventory. If MoveItemFromToolbar
                                    // returns false, the full-inventory response plays and the
                                    // dragged item is not placed.
                                    if (ourInvItem.invItemName != null)
                                    {
                                        if (invDatabase.MoveItemFromToolbar(slotNumber) == false)
                                        {
                                            invDatabase.PlayerFullResponse(agent);
                                        }
                                        else
                                        {
                                            // The item that was moved out loses its toolbar place.
                                            // The dragged item takes this cell's place, slotNumber
                                            // - 20, and is then added like a normal drop.
                                            ourInvItem.autoSortToolbarSlot = -1;
                                            if (slotNumber >= 20)
                                            {
                                                invInterface.draggedInvItem.autoSortToolbarSlot = slotNumber - 20;
                                            }

                                            invInterface.draggedInvItem.agent = agent;
                                            invInterface.draggedInvItem.database = agent.inventory;
                                            if (invInterface.draggedInvItem.invItemName == "Money" && invDatabase.money == invDatabase.moneyEmpty)
                                            {
                                                invDatabase.money = invInterface.draggedInvItem;
                                            }
                                            if (autoSort)
                                            {
                                                invDatabase.AddItemAtEmptySlot(invInterface.draggedInvItem, true, true);
                                            }
                                            else
                                            {
                                                invDatabase.AddItem(invInterface.draggedInvItem, slotNumber, true);
                                            }
                                            invInterface.justPressedAttackOnInterface = true;
                                            invInterface.HideDraggedItem();
                                            invInterface.HideTooltip();
                                            invInterface.HideCursorText();
                                        }

                                    }

                                }
                            }

                            // Every drop attempt ends here, and the game time scale goes back to
                            // the selected scale if MainGUI reports that it may speed up again.
                            if (mainGUI.CanSpeedUp())
                            {
                                gc.mainTimeScale = gc.selectedTimeScale;
                            }
						}
                        else if (ourInvItem.invItemName != null)
                        {
                            // Nothing is dragged and the cell is occupied. A held keyboard combine
                            // target is combined into this item, and a failed combine plays the
                            // CantDo sound.
                            if (mainGUI.targetItem != null)
                            {
                                if (mainGUI.targetItem.CombineItems(ourInvItem, slotNumber, "Combine", agent))
                                {
                                    invInterface.HideTooltip();
                                    invInterface.HideCursorText();
                                }
                                else
                                {
                                    gc.audioHandler.Play(agent, "CantDo");
                                }
                            }
                            else
                            {

                                // With a modifier key held, the item is dropped to the world
                                // instead of picked up. Left Shift drops the whole stack. Left Alt
                                // drops half when the stack can be split, and the whole item
                                // otherwise. Example: Alt on a stack of 7 drops 7 / 2 = 3 because
                                // of integer division, and 4 stay.
                                if ((Input.GetKey("left shift") || Input.GetKey("left alt")))
                                {
                                    if (slotType != "Chest" && slotType != "NPCChest")
                                    {
                                        InvItem item = null;
                                        // Reads the entry straight from the list that curItemList
                                        // points at under the current autoSort setting.
                                        if (autoSort)
                                        {
                                            item = database.sortedItemList[slotNumber];
                                        }
                                        else
                                        {
                                            item = invDatabase.InvItemList[slotNumber];
                                        }
                                        if (item != null)
                                        {
                                            if (Input.GetKey("left shift"))
                                            {

                                                invDatabase.DropItem(item);
                                            }
                                            else
                                            {
                                                if (item.CanSplitStack())
                                                {
                                                    invDatabase.DropItemAmount(item, item.invItemCount / 2);
                                                }
                                                else
                                                {
                                                    invDatabase.DropItem(item);
                                                }
                                            }
                                        }

                                        invInterface.HideTooltip();

                                        // Dropping while an object interaction is open ends that
                                        // interaction. Each nested try reaches the PlayfieldObject
                                        // a different way: through the world-space GUI's
                                        // interaction object, then the helper's
                                        // interactionObjectReal, then the helper's
                                        // interactionObject through its ObjectSprite. A failed
                                        // lookup throws and moves on to the next way.
                                        if (agent.worldSpaceGUI.openedObjectButtons || agent.isOperating)
                                        {
                                            try
                                            {
                                                StartCoroutine(agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().ServerSaysStopOperating());
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    StartCoroutine(agent.interactionHelper.interactionObjectReal.GetComponent<PlayfieldObject>().ServerSaysStopOperating());
                                                }
                                                catch 
                                                {
                                                    try
                                                    {
                                                        StartCoroutine(agent.interactionHelper.interactionObject.GetComponent<ObjectSprite>().playFieldObject.ServerSaysStopOperating());
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                            }
                                            // StopInteraction goes through the same three-step
                                            // fallback independently of the block above, so the
                                            // two calls can resolve to different objects when a
                                            // lookup fails in only one of them.
                                            try
                                            {
                                                agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    agent.interactionHelper.interactionObjectReal.GetComponent<PlayfieldObject>().StopInteraction();
                                                }
                                                catch 
                                                {
                                                    try
                                                    {
                                                        agent.interactionHelper.interactionObject.GetComponent<ObjectSprite>().playFieldObject.StopInteraction();
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Picking up requires a living agent and a closed quest sheet.
                                    if (!mainGUI.agent.dead && !gc.mainGUI.openedQuestSheet)
                                    {
                                        // Items that do not stack, and all projectile or melee
                                        // weapons, are lifted whole. The item object itself
                                        // becomes the dragged item and its slot is destroyed, and
                                        // the return skips the single-unit pickup below.
                                        if (ourInvItem.stackable == false && ourInvItem.stackableContents == false || (ourInvItem.itemType == "WeaponProjectile" || ourInvItem.itemType == "WeaponMelee"))
                                        {
                                            invInterface.ShowDraggedItem(ourInvItem);
                                            invInterface.HideTooltip();
                                            invInterface.HideCursorText();
                                            if (autoSort)
                                            {
                                                invDatabase.DestroyItem(database.sortedItemList[slotNumber], false);
                                            }
                                            else
                                            {
                                                invDatabase.DestroyItem(slotNumber, false);
                                            }
                                            return;
                                        }
                                    }
                                    // Stackable items are lifted one unit at a time. A new InvItem
                                    // with count 1 takes the name and contents, and the stack is
                                    // reduced by 1. chunks is copied only when the stack held
                                    // exactly one unit. Example: clicking a stack of 5 drags 1 and
                                    // leaves 4.
                                    if (!mainGUI.agent.dead && !gc.mainGUI.openedQuestSheet)
                                    {
                                        InvItem clickedItem = new InvItem();
                                        clickedItem.invItemName = ourInvItem.invItemName;
                                        if (ourInvItem.invItemCount == 1)
                                        {
                                            clickedItem.chunks = ourInvItem.chunks;
                                        }
                                        clickedItem.invItemCount = 1;
                                        clickedItem.contents = ourInvItem.contents;
                                        clickedItem.SetupDetails(true);
                                        invInterface.ShowDraggedItem(clickedItem);
                                        invInterface.HideTooltip();
                                        invInterface.HideCursorText();
                                        if (autoSort)
                                        {
                                            invDatabase.SubtractFromItemCount(database.sortedItemList[slotNumber], 1, false);
                                        }
                                        else
                                        {
                                            invDatabase.SubtractFromItemCount(slotNumber, 1, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (slotType == "UseOn")
                {

                    // UseOn cells react only when nothing is dragged. Left Shift drops this slot's
                    // entry from newUsableItemList, but only when the item shown here is not
                    // CantDrop. Any other click applies the item to the target through UseOnSlot.
                    if (invInterface.draggedInvItem == null)
                    {
                        if (Input.GetKey ("left shift")) 
						{
							if (item != null && item.CantDrop (agent) == false)
							{
                                invDatabase.DropItem(database.newUsableItemList[slotNumber]);
								invInterface.HideTooltip();
                                // As in the Player drop path, an open interaction is ended, but
                                // here only through the world-space GUI's interaction object.
                                if (agent.worldSpaceGUI.openedObjectButtons || agent.isOperating)
                                {
                                    try
                                    {
                                        StartCoroutine(agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().ServerSaysStopOperating());
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
                                    }
                                    catch
                                    {
                                    }
                                }
							}
						}
                        else
                        {
							UseOnSlot();
						}
                    }
                }
                else if (slotType == "Chest" && (invInterface.draggedInvItem == null))
                {
                    leftClickAsRight = true;
                    rightClickSlot();
                    leftClickAsRight = false;
                }
                else if (slotType == "NPCChest" && (invInterface.draggedInvItem == null))
                {
                    // A left click on a shop cell buys at once, and only when nothing is dragged.
                    BuyItem();
                }
                else if (slotType == "CharacterSelect" && Cursor.visible)
                {
                    // Character cells react only while the cursor is visible. Slots from 32 up are
                    // custom entries: slot 35 reads customCharacterSlots[3]. An empty or null
                    // entry opens character creation for that slot, and reactIfPossible then skips
                    // the selection logic.
                    bool reactIfPossible = false;
                    if (slotNumber >= 32)
                    {
                        if (gc.sessionDataBig.customCharacterSlots[slotNumber - 32] == "" || gc.sessionDataBig.customCharacterSlots[slotNumber - 32] == null)
                        {
                            gc.mainGUI.ShowCharacterCreation(null, agent.gc.playerAgent, slotNumber);
                            reactIfPossible = true;
                        }
                    }
                    if (!reactIfPossible)
                    {
                        // Clicking the slot that is already selected confirms the choice. Clicking
                        // any other slot moves the preview agent to this character type.
                        if (mainGUI.characterSelectScript.selectedInvSlot[0] == this)
                        {
                            mainGUI.characterSelectScript.AcceptChoice();
                        }
                        else
                        {
                            mainGUI.characterSelectScript.SetupSlotAgent(48, characterSelectType, agent);
                            
                            if (characterSelectType != "" && characterSelectType != null)
                            {
                                mainGUI.characterSelectScript.slotAgentAnimator[agent.isPlayer - 1].Play("SlotAgentUp", 0, 0.0f);
                            }
                            // If this player had confirmed a choice, moving to another slot takes
                            // the confirmation back. Otherwise a move sound plays, but only for
                            // slots that have a character type.
                            if (mainGUI.characterSelectScript.choiceAccepted[agent.isPlayer - 1])
                            {
                                mainGUI.characterSelectScript.UnAcceptChoice(agent.isPlayer - 1);
                            }
                            else
                            {
                                if (characterSelectType != "" && characterSelectType != null)
                                {
                                    gc.audioHandler.PlayMust(agent, "MenuMove");
                                }
                            }
                        }
                    }
                }
            }
        }
    }
	
    /// <summary>
    /// Mouse hover is handled only for keyboard agents once loading has finished. It is skipped
    /// while invInterface.onPlayer2QuestSheet() is true.
    /// </summary>
    public void OnPointerEnter(PointerEventData data)
    {
        if (gc.loadComplete && agent != null && agent.controllerType == "Keyboard")
        {
            if (invInterface.onPlayer2QuestSheet())
            {
                return;
            }
            EnteredSlot();
        }
    }

    /// <summary>
    /// Shows the tooltip or cursor text for whatever is under the pointer, updates the combine
    /// highlight and marks this slot as the only hovered one. Tooltip positions come from
    /// invInterface.Slots[slotNumber], so for every slot type that shows a tooltip, slotNumber must
    /// be a valid index into Slots.
    /// </summary>
    public void EnteredSlot()
    {
        if (slotType == "Player" || slotType == "UseOn")
        {
            // Player and UseOn tooltips wait until interface animations have finished; Toolbar and
            // chest tooltips do not wait.
            if (!mainGUI.interfaceAnimPlaying)
            {
                if (item != null)
                {
                    invInterface.ShowTooltip(invInterface.Slots[slotNumber].GetComponent<RectTransform>().localPosition, this);
                }
            }
        }
        else if (slotType == "Toolbar")
        {
            if (item != null)
            {
                invInterface.ShowTooltip(invInterface.Slots[slotNumber].GetComponent<RectTransform>().localPosition, this);
            }
        }
        else if (slotType == "Chest" || slotType == "NPCChest")
        {
            if (item != null)
            {
                invInterface.ShowTooltip(invInterface.Slots[slotNumber].GetComponent<RectTransform>().localPosition, this);
            }
        }
        else if (slotType == "QuestItem")
        {
            // Quest cells show the item tooltip when a named item is present. Otherwise they show
            // the name of the linked agent or object as cursor text.
            if (!mainGUI.interfaceAnimPlaying)
            {
                bool foundSomething = false;
                if (item != null && item.invItemName != "" && item.invItemName != null)
                {
                    invInterface.ShowTooltip(invInterface.Slots[slotNumber].GetComponent<RectTransform>().localPosition, this);
                    foundSomething = true;
                }
                if (!foundSomething)
                {
                    if (slotAgent != null)
                    {
                        invInterface.ShowCursorText(slotAgent.agentRealName);
                    }
                    else if (slotObject != null)
                    {
                        invInterface.ShowCursorText(slotObject.objectRealRealName);
                    }
                }
            }
        }
        else if (slotType == "CharacterSelect")
        {
            // Character cells only show cursor text, and only while no interface animation is
            // playing.
            if (!mainGUI.interfaceAnimPlaying)
            {
                if (slotNumber >= 32)
                {
                    // An empty custom entry prompts the player to create a character. The
                    // free-version flag swaps in a restricted message instead.
                    if (gc.sessionDataBig.customCharacterSlots[slotNumber - 32] == "" || gc.sessionDataBig.customCharacterSlots[slotNumber - 32] == null)
                    {
                        if (gc.freeVersion)
                        {
                            invInterface.ShowCursorText(gc.nameDB.GetName("CharacterCreation", "Interface"), "SteamOnly");
                        }
                        else
                        {
                            invInterface.ShowCursorText(gc.nameDB.GetName("ClickToCreateCharacter", "Interface"));
                        }
                    }
                    else
                    {
                        // In multiplayer without password protection, a custom character flagged
                        // exceededPoints is labelled as allowed only in password-protected games,
                        // unless debugMode is on. On a frame where the right button goes down,
                        // exceededPoints stays false, so the code falls through to the branch that
                        // can open the editor.
                        bool exceededPoints = false;
                        if (gc.multiplayerMode && !gc.sessionDataBig.passwordProtection && !Input.GetMouseButtonDown(1))
                        {
                            if (gc.sessionDataBig.customCharacterSlotsDetails[slotNumber - 32] != null)
                            {
                                exceededPoints = gc.sessionDataBig.customCharacterSlotsDetails[slotNumber - 32].exceededPoints;
                            }
                        }

                        if (gc.multiplayerMode && exceededPoints != false && !gc.debugMode)
                        {
                            invInterface.ShowCursorText(gc.sessionDataBig.customCharacterSlots[slotNumber - 32], "OnlyPasswordProtected");
                        }
                        else if (gc.freeVersion)
                        {
                            invInterface.ShowCursorText(gc.sessionDataBig.customCharacterSlots[slotNumber - 32], "SteamOnly");
                        }
                        else
                        {
                            invInterface.ShowCursorText(gc.sessionDataBig.customCharacterSlots[slotNumber - 32], "RightClickToChangeCharacter");
                            // Right-clicking a filled custom slot while it is hovered opens the
                            // editor for that slot. PreventRightClicksSlot then blocks
                            // rightClickSlot's character branch for one frame.
                            if (Input.GetMouseButtonDown(1))
                            {
                                gc.mainGUI.ShowCharacterCreation(null, agent.gc.playerAgent, slotNumber);
                                StartCoroutine(PreventRightClicksSlot());
                            }
                        }

                    }
                }
                else if (characterSelectType != "" && characterSelectType != null)
                {
                    // Built-in characters show their name, with a suffix when the free version
                    // does not include them or when the character is still locked.
                    if (gc.freeVersion && !gc.mainGUI.characterSelectScript.unlockedInFreeVersion.Contains(characterSelectType))
                    {
                        invInterface.ShowCursorText(gc.nameDB.GetName(characterSelectType, "Agent"), "SteamOnlyShort");
                    }
                    else if (!gc.freeVersion && !gc.unlocks.IsUnlocked(characterSelectType, "Agent"))
                    {
                        invInterface.ShowCursorText(gc.nameDB.GetName(characterSelectType, "Agent"), "ClickForRequirements");
                    }
                    else
                    {
                        invInterface.ShowCursorText(gc.nameDB.GetName(characterSelectType, "Agent"));
                    }
                }
            }
        }

        // While a combine target is held, hovering an item sets the cursor highlight from
        // CombineItems. Here it is called with an empty action string, while clicks pass
        // "Combine".
        if (slotType == "Player" || slotType == "UseOn" || slotType == "Toolbar")
        {
            if (mainGUI.targetItem != null && item != null)
            {
                if (mainGUI.targetItem.CombineItems(item, slotNumber, "", agent))
                {
                    invInterface.cursorHighlight = true;
                }
                else
                {
                    invInterface.cursorHighlight = false;
                }
            }
        }

        if (item == null)
        {
            invInterface.HideTooltip();
        }

        // Clears overSlot on every slot in the interface before setting it here, so only one of
        // them is marked after entering.
        foreach (InvSlot otherSlot in invInterface.Slots)
        {
            otherSlot.overSlot = false;
        }
        overSlot = true;
    }

    public void OnPointerExit(PointerEventData data)
    {
        if (invInterface.onPlayer2QuestSheet())
        {
            return;
        }
        ExitSlot();
    }

    /// <summary>
    /// Hides any tooltip or cursor text this slot may have shown and clears overSlot. Before
    /// RealStart has bound mainGUI it returns at once and leaves overSlot unchanged.
    /// </summary>
    public void ExitSlot()
    {

        if (mainGUI == null)
        {
            return;
        }
        // The combine highlight is turned off only when a target item is held, because only then
        // can EnteredSlot have turned it on.
        if (slotType == "Player" || slotType == "Toolbar" || slotType == "UseOn" || slotType == "QuestItem")
        {
            if (item != null || slotAgent != null || slotObject != null)
            {
                invInterface.HideTooltip();
                invInterface.HideCursorText();
            }

            if (mainGUI.targetItem != null)
            {
                invInterface.cursorHighlight = false;
            }
        }
        else if (slotType == "Chest" || slotType == "NPCChest")
        {
            if (item != null)
            {
                invInterface.HideTooltip();
                invInterface.HideCursorText();
            }
        }
        else if (slotType == "CharacterSelect")
        {
            invInterface.HideCursorText();
        }

        overSlot = false;
    }

    /// <summary>
    /// Dragging is handled through the click-to-pick and click-to-place flow in ClickInvBox; this
    /// handler does nothing.
    /// </summary>
    public void OnDrag(PointerEventData data)
	{

	}

	/// <summary>
	/// Repaints the box colour and sprite and the alpha of the icon and count for the current
	/// state. The checks run in this order: an out-of-control agent fades everything; then a
	/// dragged item; a keyboard combine target; a UseOn usability test; and the plain look for each
	/// slot type. After that, equipped Player and Toolbar items are forced to opaque red, and any
	/// player's selection-box animation on this slot is restarted if it is not already playing.
	/// </summary>
	public void SetColor()
	{
        // Used only as a not-null test before the equipped check at the end, so only Player and
        // Toolbar slots reach that check.
        InvDatabase ourInvDatabase = null;

        if (slotType == "Player" || slotType == "Toolbar" || slotType == "UseOn")
        {
            ourInvDatabase = database;
        }
        else if (slotType == "Chest" || slotType == "NPCChest")
        {
            ourInvDatabase = invInterface.chestDatabase;
        }
        // An agent that is out of control sees every slot magenta with a faded icon and count,
        // whatever the slot holds.
        if (agent.outOfControl)
        {
            myImage.color = new Color32(br, 0, br, standardAlpha);
            itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
            myImage.sprite = invBoxNormal;
            
            itemText.color = whiteTransparent;
        }
        else
        {

            // A dragged item colours the Player, Toolbar and container cells by whether it could
            // combine with their items.
            if (invInterface.draggedInvItem != null && (slotType == "Player" || slotType == "Toolbar" || slotType == "Chest" || slotType == "NPCChest"))
            {
                if (curItemList[slotNumber].invItemName != null)
                {
                    // While the inventory is open, Toolbar cells stay neutral and do not show
                    // combine targets.
                    if (slotType == "Toolbar" && mainGUI.openedInventory)
                    {
                        myImage.color = new Color32(br, br, br, standardAlpha);
                        itemImage.color = new Color32(255, 255, 255, 255);
                        myImage.sprite = invBoxNormal;
                        if (itemText.color != Color.red)
                        {
                            itemText.color = whiteVisible;
                        }
                    }
                    else if (invInterface.draggedInvItem.CombineItems(curItemList[slotNumber], slotNumber, "", agent) && slotType != "NPCChest" && agent.controllerType != "Keyboard")
                    {
                        // A combinable cell, for gamepad agents outside shops, turns cyan with the
                        // can-use box.
                        myImage.color = new Color32(0, br, br, standardAlpha);
                        itemImage.color = new Color32(255, 255, 255, 255);
                        myImage.sprite = invBoxCanUse;
                        if (itemText.color != Color.red)
                        {
                            itemText.color = whiteVisible;
                        }
                        // Dragging a PortableSellOMatic shows each cell's sale price in the number
                        // text. Dragging a BombMaker shows each cell's cost, except on a BombMaker
                        // cell, where the number is hidden.
                        if (slotType == "Player" && invInterface.draggedInvItem.invItemName == "PortableSellOMatic")
                        {
                            toolbarNumTextGo.SetActive(true);
                            int toolbarInt2 = agent.determineMoneyCostSelling(item, item.itemValue, "PortableSellOMatic");
                            toolbarNumText.text = "$" + toolbarInt2;
                            toolbarArrowImageGo.SetActive(false);
                        }
                        else if (slotType == "Player" && invInterface.draggedInvItem.invItemName == "BombMaker")
                        {
                            if (item.invItemName == "BombMaker")
                            {
                                toolbarNumTextGo.SetActive(false);
                            }
                            else
                            {
                                toolbarNumTextGo.SetActive(true);
                                int toolbarInt2 = agent.determineMoneyCost(item, item.itemValue, "BombMaker");
                                toolbarNumText.text = "" + toolbarInt2;
                                toolbarArrowImageGo.SetActive(false);
                            }
                        }

                    }
					else if (slotType != "NPCChest") 
					{
                        // A cell that cannot combine turns magenta with a faded icon and count.
                        // For gamepad Player cells, the price number and, for those two tools, the
                        // arrow are hidden.
                        myImage.color = new Color32(br, 0, br, standardAlpha);
						itemImage.color = new Color32 (255, 255, 255, fadedItemAlpha);
						myImage.sprite = invBoxNormal;
						itemText.color = whiteTransparent;
                        if (slotType == "Player" && agent.controllerType != "Keyboard")
                        {
                            toolbarNumTextGo.SetActive(false);
                            if (invInterface.draggedInvItem.invItemName == "PortableSellOMatic" || invInterface.draggedInvItem.invItemName == "BombMaker")
                            {
                                toolbarArrowImageGo.SetActive(false);
                            }
                        }
					}
                }
				else if (curItemList [realTotalSlotNumber].invItemName == null && slotType != "NPCChest") 
				{
                    // Reached when this cell's entry has no name. The test reads curItemList at
                    // realTotalSlotNumber, and the cell shows a neutral grey box.
                    if (agent.controllerType != "Keyboard")
                    {
                        toolbarNumTextGo.SetActive(false);
                    }
                    myImage.color = new Color32(br, br, br, standardAlpha);
					myImage.sprite = invBoxNormal;
				}
				else if (slotType == "Player" && agent.controllerType != "Keyboard" && slotType != "NPCChest")
				{
                    myImage.color = new Color32(br, br, br, standardAlpha);
					toolbarNumTextGo.SetActive (false);
                    if (invInterface.draggedInvItem.invItemName == "PortableSellOMatic" || invInterface.draggedInvItem.invItemName == "BombMaker")
                    {
                        toolbarArrowImageGo.SetActive(false);
                    }
                }
				else if (slotType == "NPCChest") 
				{
                    // Shop cells turn magenta while anything is dragged.
                    myImage.color = new Color32(br, 0, br, standardAlpha);
                }
				else 
				{
                    // In the remaining cases the cell is cyan while hovered and grey otherwise.
                    // Red count text is left alone.
                    if (overSlot)
                    {
                        myImage.color = new Color32(0, br, br, standardAlpha);
                    }
                    else
                    {
                        myImage.color = new Color32(br, br, br, standardAlpha);
                    }
                    myImage.sprite = invBoxNormal;
                    if (itemText.color != Color.red)
                    {
                        itemText.color = whiteVisible;
                    }
                }
                // For non-keyboard agents, the selection box is moved to this slot when it is
                // MainGUI's current selection.
                if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard")
                {
                    invInterface.OnSelectionBox(slotType, tr.position);
                }
            }
            else if (mainGUI.targetItem != null && (slotType == "Player" || slotType == "Toolbar" || slotType == "Chest" || slotType == "NPCChest"))
            {
                // A keyboard combine target uses the same colour scheme, but only for targets of
                // itemType "Combine". Prices for PortableSellOMatic and BombMaker are shown only
                // outside Chest and NPCChest cells.
                if (curItemList[slotNumber].invItemName != null && mainGUI.targetItem.itemType == "Combine")
                {
                    if (mainGUI.targetItem.CombineItems(curItemList[slotNumber], slotNumber, "", agent) && slotType != "NPCChest")
                    {
                        myImage.color = new Color32(0, br, br, standardAlpha);
                        itemImage.color = new Color32(255, 255, 255, 255);
                        myImage.sprite = invBoxCanUse;
                        if (itemText.color != Color.red)
                        {
                            itemText.color = whiteVisible;
                        }
                        if (mainGUI.targetItem.invItemName == "PortableSellOMatic" && slotType != "NPCChest" && slotType != "Chest")
                        {
                            toolbarNumTextGo.SetActive(true);
                            int toolbarInt2 = agent.determineMoneyCostSelling(item, item.itemValue, "PortableSellOMatic");
                            toolbarNumText.text = "$" + toolbarInt2;
                        }
                        else if (mainGUI.targetItem.invItemName == "BombMaker" && slotType != "NPCChest" && slotType != "Chest")
                        {
                            if (item.invItemName == "BombMaker")
                            {
                                toolbarNumTextGo.SetActive(false);
                            }
                            else
                            {
                                toolbarNumTextGo.SetActive(true);
                                int toolbarInt = agent.determineMoneyCost(item, item.itemValue, "BombMaker");
                                toolbarNumText.text = "" + toolbarInt;
                            }
                        }
                    }
                    else if ((slotType != "Toolbar" || mainGUI.openedInventory) && slotType != "NPCChest")
                    {
                        // Toolbar cells keep their look while the inventory is closed; the other
                        // cells turn magenta and faded.
                        myImage.color = new Color32(br, 0, br, standardAlpha);
                        itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
                        myImage.sprite = invBoxNormal;
                        itemText.color = whiteTransparent;
                        if (mainGUI.targetItem.invItemName == "PortableSellOMatic" || mainGUI.targetItem.invItemName == "BombMaker")
                        {
                            toolbarNumTextGo.SetActive(false);
                        }
                    }
                }
                else if (curItemList[slotNumber].invItemName == null && mainGUI.targetItem.itemType == "Combine")
                {
                    // Empty cells go neutral and hide the number text.
                    toolbarNumTextGo.SetActive(false);
                    myImage.color = new Color32(br, br, br, standardAlpha);
                    myImage.sprite = invBoxNormal;
                }
                else if (slotType == "NPCChest")
                {
                    myImage.color = new Color32(br, 0, br, standardAlpha);
                }
                else
                {
                    if (overSlot)
                    {
                        myImage.color = new Color32(0, br, br, standardAlpha);
                    }
                    else
                    {
                        myImage.color = new Color32(br, br, br, standardAlpha);
                    }
                    itemImage.color = new Color32(255, 255, 255, 255);
                    myImage.sprite = invBoxNormal;
                    if (itemText.color != Color.red)
                    {
                        itemText.color = whiteVisible;
                    }
                    if (slotType == "Toolbar")
                    {
                        if (mainGUI.targetItem.invItemName == "PortableSellOMatic" || mainGUI.targetItem.invItemName == "BombMaker")
                        {
                            toolbarNumTextGo.SetActive(false);
                        }
                    }
                }
                if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard")
                {
                    invInterface.OnSelectionBox(slotType, tr.position);
                }
            }
            else if (slotType == "UseOn" && database.newUsableItemList[slotNumber].invItemName != null)
            {
                // UseOn cells ask objectReal whether the item can be used on it, passing an empty
                // action string. When that call throws, for example because objectReal is null,
                // the catch asks the interaction agent instead. If there is no agent either, the
                // colours are left as they were.
                try
                {
                    if (objectReal.UseItemOnObject(item, slotNumber, "", invInterface.useOnType) == true)
                    {
                        myImage.color = new Color32(0, br, br, standardAlpha); 
                        myImage.sprite = invBoxCanUse;
                        itemImage.color = new Color32(255, 255, 255, 255);
                        if (itemText.color != Color.red)
                        {
                            itemText.color = whiteVisible;
                        }
                    }
                    else
                    {
                        myImage.color = new Color32(br, 0, br, standardAlpha);
                        myImage.sprite = invBoxNormal;
                        itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
                        itemText.color = whiteTransparent;
                        toolbarNumTextGo.SetActive(false);
                    }
                }
                catch
                {
                    
                    if (agent.interactionHelper.interactionAgent != null)
                    {
                        if (agent.interactionHelper.interactionAgent.UseItemOnObject(item, slotNumber, "", invInterface.useOnType) == true)
                        {
                            myImage.color = new Color32(0, br, br, standardAlpha);
                            myImage.sprite = invBoxCanUse;
                            itemImage.color = new Color32(255, 255, 255, 255);
                            if (itemText.color != Color.red)
                            {
                                itemText.color = whiteVisible;
                            }
                        }
                        else
                        {
                            myImage.color = new Color32(br, 0, br, standardAlpha);
                            myImage.sprite = invBoxNormal;
                            itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
                            itemText.color = whiteTransparent;
                        }
                    }

                }

                if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard")
                {
                    invInterface.OnSelectionBox(slotType, tr.position);
                }
			} 
			else if (slotType == "NPCChest")
			{

                // Shop cells are cyan while hovered and grey otherwise. They turn magenta with a
                // faded icon for the items BuyItem refuses: quest items not marked as buyable,
                // Money, or anything with itemValue 0.
                if (overSlot)
                {
                    myImage.color = new Color32(0, br, br, standardAlpha);
                }
                else
                {
                    myImage.color = new Color32(br, br, br, standardAlpha);
                }
                itemImage.color = new Color32(255, 255, 255, 255);

				if (item != null)
				{
					if (item.questItem == true && item.questItemCanBuy == false ||
						item.invItemName == "Money" || item.itemValue == 0)
					{
						myImage.color = new Color32(br, 0, br, standardAlpha);
                        itemImage.color = new Color32(255, 255, 255, fadedItemAlpha);
					}
				}


				
				myImage.sprite = invBoxNormal;

				if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard")
				{
					invInterface.OnSelectionBox(slotType, tr.position);
				}
			} 
			else if (slotType == "QuestItem")
			{
                // The same quest cell can be MainGUI's selection for any player, so the check
                // tries the owner first (non-keyboard only), then players 2, 3 and 4 in co-op or
                // four-player mode.
                myImage.color = new Color32(192, 192, 192, 128); 
				itemImage.color = new Color32 (255, 255, 255, 255); 

				if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard")
				{
					invInterface.OnSelectionBox(slotType, tr.position);
				}
                else if (gc.coopMode || gc.fourPlayerMode)
                {
                    if (gc.playerAgent2.mainGUI.curSelected == mySelectable)
                    {
                        gc.playerAgent2.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
                    }
                    else if (gc.fourPlayerMode)
                    {
                        if (gc.playerAgent3.mainGUI.curSelected == mySelectable)
                        {
                            gc.playerAgent3.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
                        }
                        else if (gc.playerAgent4.mainGUI.curSelected == mySelectable)
                        {
                            gc.playerAgent4.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
                        }
                    }
                }
            } 
			else if (slotType == "CharacterSelect") 
			{
				// Character cells are checked against every player's selection. A player's
				// SelectionBoxP animation is replayed from time 0 only when it is not already the
				// current state, so repeated redraws do not keep restarting it.
				myImage.color = new Color32 (255, 255, 255, standardAlpha);

				itemImage.color = new Color32 (255, 255, 255, 255);

				if (gc.coopMode || gc.fourPlayerMode)
                {
                    if (gc.playerAgent2.mainGUI.curSelected == mySelectable)
                    {
                        gc.playerAgent2.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
                        if (gc.playerAgent2.mainGUI.invInterface.selectionBoxMainCanvas.enabled)
                        {
                            if (!gc.playerAgent2.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP2"))
                            {
                                gc.playerAgent2.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP2", -1, 0.0f);
                            }
                        }
                    }
                    if (gc.fourPlayerMode)
                    {
                        if (gc.playerAgent3.mainGUI.curSelected == mySelectable)
                        {
                            gc.playerAgent3.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
                            if (gc.playerAgent3.mainGUI.invInterface.selectionBoxMainCanvas.enabled)
                            {
                                if (!gc.playerAgent3.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP3"))
                                {
                                    gc.playerAgent3.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP3", -1, 0.0f);
                                }
                            }
                        }
                        if (gc.playerAgent4.mainGUI.curSelected == mySelectable)
                        {
                            gc.playerAgent4.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
                            if (gc.playerAgent4.mainGUI.invInterface.selectionBoxMainCanvas.enabled)
                            {
                                if (!gc.playerAgent4.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP4"))
                                {
                                    gc.playerAgent4.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP4", -1, 0.0f);
                                }
                            }
                        }
                    }
                }
                if (gc.playerAgent.mainGUI.curSelected == mySelectable)
                {
                    gc.playerAgent.mainGUI.invInterface.OnSelectionBox(slotType, tr.position);
                    if (gc.playerAgent.mainGUI.invInterface.selectionBoxMainCanvas.enabled)
                    {
                        if (!gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP1"))
                        {
                            gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP1", -1, 0.0f);
                        }
                    }
                }
			} 
			else
			{
                // The plain look for a cell that has no special state: cyan when hovered, grey
                // otherwise, full icon and white count unless the count is red.
                if (overSlot)
                {
                    myImage.color = new Color32(0, br, br, standardAlpha);
                }
                else
                {
                    myImage.color = new Color32(br, br, br, standardAlpha);
                }
				itemImage.color = new Color32 (255, 255, 255, 255); 
				myImage.sprite = invBoxNormal;

                if (itemText.color != Color.red)
                {
                    itemText.color = whiteVisible;
                }
                // Player cells hide the number text. For gamepads, cells 20 to 23 show the arrow
                // unless four-player mode has the toolbar off. Keyboard Toolbar cells show their
                // key number, slotNumber - 19, so slot 20 shows 1 and slot 24 shows 5.
                if (slotType == "Player")
                {
                    toolbarNumTextGo.SetActive(false);
                    
                    if (agent.controllerType != "Keyboard")
                    {
                        if (slotNumber > 19 && slotNumber < 24)
                        {
                            if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                            {
                                toolbarArrowImageGo.SetActive(true);
                            }
                            else
                            {
                                toolbarArrowImageGo.SetActive(false);
                            }
                        }
                    }
                }
                else if (slotType == "Toolbar" && agent.controllerType == "Keyboard")
                {
                    if (!gc.fourPlayerMode || !mainGUI.fourPlayerNoToolbar)
                    {
                        toolbarNumTextGo.SetActive(true);
                        toolbarNumText.text = "" + (slotNumber - 19);
                    }
                    else
                    {
                        toolbarNumTextGo.SetActive(false);
                    }
                }
                if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard")
                {
                    invInterface.OnSelectionBox(slotType, tr.position);
                }
			}
		}

        // Equipped items override any colour set above with opaque red. The equipped box sprite is
        // used only when nothing is being dragged.
        if (ourInvDatabase != null)
        {
            if (slotType == "Player" || slotType == "Toolbar")
            {
                if (curItemList[slotNumber].equipped)
                {
                    myImage.color = new Color32(255, 0, 0, 255);

                    if (invInterface.draggedInvItem == null)
                    {
                        myImage.sprite = invBoxEquipped;
                    }

                    if (mainGUI.curSelected == mySelectable && agent.controllerType != "Keyboard")
                    {
                        invInterface.OnSelectionBox(slotType, tr.position);
                    }
                }
            }
        }
        // A final pass over the selection-box animations, with the same replay-if-not-playing
        // rule. Outside co-op and four-player mode only player 1 is checked.
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.playerAgent2.mainGUI.curSelected == mySelectable && gc.playerAgent2.mainGUI.invInterface.selectionBoxMainCanvas.enabled)
            {
                if (!gc.playerAgent2.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP2"))
                {
                    gc.playerAgent2.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP2", -1, 0.0f);
                }
            }
            if (gc.fourPlayerMode)
            {
                if (gc.playerAgent3.mainGUI.curSelected == mySelectable && gc.playerAgent3.mainGUI.invInterface.selectionBoxMainCanvas.enabled)
                {
                    if (!gc.playerAgent3.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP3"))
                    {
                        gc.playerAgent3.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP3", -1, 0.0f);
                    }
                }
                if (gc.playerAgent4.mainGUI.curSelected == mySelectable && gc.playerAgent4.mainGUI.invInterface.selectionBoxMainCanvas.enabled)
                {
                    if (!gc.playerAgent4.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP4"))
                    {
                        gc.playerAgent4.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP4", -1, 0.0f);
                    }
                }
            }
            if (gc.playerAgent.mainGUI.curSelected == mySelectable && gc.playerAgent.mainGUI.invInterface.selectionBoxMainCanvas.enabled)
            {
                if (!gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP1"))
                {
                    gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP1", -1, 0.0f);
                }
                return;
            }
        }
        else if (gc.playerAgent.mainGUI.curSelected == mySelectable && gc.playerAgent.mainGUI.invInterface.selectionBoxMainCanvas.enabled)
        {
            if (!gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.GetCurrentAnimatorStateInfo(0).IsName("SelectionBoxP1"))
            {
                gc.playerAgent.mainGUI.invInterface.selectionBoxAnimator.Play("SelectionBoxP1", -1, 0.0f);
            }
        }
    }

    /// <summary>
    /// Performs the default action for the item: it toggles weapon, body armor or head armor, uses
    /// consumables, food and items tagged "Usable", or starts a combine. Keyboard agents start a
    /// combine through a target cursor (ShowTarget); other agents go straight to CombineItem. An
    /// open tooltip is refreshed afterwards through SwitchTooltip.
    /// </summary>
    public void UseSlot()
    {
        // Double-check that the item is still in the inventory before using it
        if (!agent.inventory.HasItem(item.invItemName))
        {
            return;
        }

        if (item.isWeapon)
        {
            if (!item.equipped)
            {
                database.EquipWeapon(item);

                // Certain character types can only hold some weapons, others can't hold weapons at all
                if (slotNumber < database.playerInvSlots && (item.itemType != "WeaponProjectile" || agent.statusEffects.hasTrait("CantUseGuns") == false) &&
                    (agent.statusEffects.hasTrait("CantUseWeapons") == false || item.Categories.Contains("NonViolent")) && (agent.statusEffects.hasTrait("CantUseWeapons2") == false || item.isWeapon == false)
                    && (agent.statusEffects.hasTrait("CantAttack") == false || item.isWeapon == false) && (agent.statusEffects.hasTrait("AttacksOneDamage") == false || 
                item.isWeapon == false) && curItemList[slotNumber].invItemName == null)
                {
                    // The tooltip is hidden only when, after EquipWeapon, this main-grid cell
                    // (below playerInvSlots) has become empty and none of the listed traits forbid
                    // the weapon.
                    invInterface.HideTooltip();
                }
            }
            else
            {
                // Unequipping a weapon equips database.fist straight away, so the agent is left
                // holding the fist rather than nothing.
                database.UnequipWeapon();
                database.EquipWeapon(database.fist);
            }
        }
        else if (item.isArmor)
        {
            if (!item.equipped)
            {
                database.EquipArmor(item);
            }
            else
            {
                database.UnequipArmor();
            }

        }
        else if (item.isArmorHead)
        {
            if (!item.equipped)
            {
                database.EquipArmorHead(item);
            }
            else
            {
                database.UnequipArmorHead();
            }


        }
		else if (item.itemType == "Consumable" || item.Categories.Contains("Usable") || item.itemType == "Food") 
		{


            // Using an item can remove its last unit. When the cell's entry then has a null name,
            // the tooltip is hidden.
            item.UseItem();
            if (curItemList[slotNumber].invItemName == null)
            {
                invInterface.HideTooltip();
            }
            invInterface.DirtySlotsMoreTime();
            
        }
        else if (item.itemType == "Combine")
        {
            // Keyboard agents choose the second item with the target cursor. Other controllers
            // pass this slot's index to CombineItem.
            gc.audioHandler.Play(agent, "BeginCombine");
            if (mainGUI.agent.controllerType == "Keyboard")
            {
                invInterface.ShowTarget(item);
            }
            else
            {
                invInterface.CombineItem(item, slotNumber);
            }
        }
        
        if (invInterface.tooltip.gameObject.activeSelf)
        {
            StartCoroutine(invInterface.SwitchTooltip(this));
        }
    }

    /// <summary>
    /// Applies the item to the interaction target with the "Combine" action, on objectReal first
    /// and on the interaction agent when that call throws. On success the tooltip and cursor text
    /// are removed and mainGUI.preventClicks is set. A null item does nothing.
    /// </summary>
    public void UseOnSlot()
	{	

		if (item != null)
        {
            try
            {
                if (objectReal.UseItemOnObject(item, slotNumber, "Combine", invInterface.useOnType))
                {
                    invInterface.HideTooltip();
                    invInterface.HideCursorText();
                    agent.mainGUI.preventClicks = true;
                }
                
            }
            catch
            {
                if (agent.interactionHelper.interactionAgent.UseItemOnObject(item, slotNumber, "Combine", invInterface.useOnType))
                {
                    invInterface.HideTooltip();
                    invInterface.HideCursorText();
                    agent.mainGUI.preventClicks = true;
                }
            }
        }
        
    }

	/// <summary>
	/// Handles secondary actions and gamepad presses. It returns true for a keyboard right-click
	/// use, when this slot's item-button menu is already open, for a successful chest take, and for
	/// a successful purchase. Gamepad use and drop actions return false. It stops early when the
	/// canvas is hidden, while player 1 may not right-click during unpaused play, or while the
	/// agent is hoisting.
	/// </summary>
	public bool rightClickSlot()
	{
        if (!canvas.enabled)
        {
            return false;
        }

        if (gc.playerControl.mouseButtonDown(1) && gc.playerControl.cantRightClick)
        {
            if (agent.isPlayer == 1 && Time.timeScale > 0)
            {
                return false;
            }
        }
        
        if (agent != null && agent.isHoisting)
        {
            return false;
        }

        if (slotReady)
        {
            if (gc.playerControl.mouseButtonDown(1) || leftClickAsRight)
            {
                // While the item-button menu for this slot is open, a keyboard right click only
                // reports true and does nothing else.
                if (mainGUI.agent.controllerType == "Keyboard" && mainGUI.openedItemButtons && invInterface.itemButtonSlot == slotNumber)
                {
                    if (slotType == "Player" || slotType == "Toolbar")
                    {
                        if (invInterface.preventRightClicks == false)
                        {
                            return true;
                        }
                    }
                }
            }
            if (slotType == "Player" || slotType == "Toolbar" || (agent.controllerType != "Keyboard" && slotType == "UseOn"))
            {
                if (invInterface.preventRightClicks == false)
                {
                    if (gc.playerControl.mouseButtonDown(1) || leftClickAsRight)
                    {
                        // A keyboard right click on the hovered, occupied slot, with nothing
                        // dragged, uses the item.
                        if (mainGUI.agent.controllerType == "Keyboard" && overSlot)
                        {
                            if (invInterface.draggedInvItem == null && curItemList[slotNumber].invItemName != null)
                            {
                                UseSlot();
                                return true;
                            }
                        }
                    }

                    // A gamepad interact on the selected slot places the dragged item through
                    // ClickInvBox, or else uses the item (UseOn cells apply it). It needs no
                    // interface animation playing, an opaque inventory and justPressedInteract
                    // clear.
                    if (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer - 1] && mainGUI.agent.controllerType == "Gamepad" &&
                        gc.mainGUI.interfaceAnimsPlaying == 0 && overSlot && invInterface.transparentInventory == false && mySelectable == mainGUI.curSelected && !mainGUI.invInterface.justPressedInteract)
                    {
                        if (mainGUI.invInterface.draggedInvItem != null)
                        {
                            ClickInvBox(null);
                        }
                        else
                        {
                            if (slotType == "UseOn")
                            {
                                if (database.newUsableItemList[slotNumber].invItemName != null)
                                {
                                    UseOnSlot();
                                }
                            }
                            else
                            {
                                if (curItemList[slotNumber].invItemName != null)
                                {
                                    UseSlot();
                                }
                            }
                        }
                    }
                    else if (mainGUI.openedInventory && (gc.playerControl.pressedAttack[mainGUI.agent.isPlayer - 1] || gc.playerControl.pressedSpecialAbility[mainGUI.agent.isPlayer - 1]))
                    {
                        // With the inventory open, gamepad attack drops the whole stack and
                        // special ability drops half when the stack can be split, the whole item
                        // otherwise. Example: a stack of 9 drops 4. It needs nothing dragged, an
                        // item that is not CantDrop, and justPressedAttackOnInterface clear.
                        if (mainGUI.agent.controllerType == "Gamepad" && overSlot && invInterface.transparentInventory == false && mySelectable == mainGUI.curSelected && !mainGUI.invInterface.justPressedAttackOnInterface)
                        {
                            if (mainGUI.invInterface.draggedInvItem == null)
                            {

                                InvItem usingItem = null;
                                if (slotType == "UseOn")
                                {
                                    if (database.newUsableItemList[slotNumber].invItemName != null && database.newUsableItemList[slotNumber].CantDrop(agent) == false)
                                    {
                                        usingItem = database.newUsableItemList[slotNumber];
                                    }
                                }
                                else
                                {
                                    if (curItemList[slotNumber].invItemName != null && curItemList[slotNumber].CantDrop(agent) == false)
                                    {
                                        usingItem = curItemList[slotNumber];
                                    }
                                }
                                if (usingItem != null)
                                {
                                    if (gc.playerControl.pressedAttack[mainGUI.agent.isPlayer - 1])
                                    {
                                        database.DropItem(usingItem);
                                    }
                                    else
                                    {
                                        if (usingItem.CanSplitStack())
                                        {
                                            database.DropItemAmount(usingItem, usingItem.invItemCount / 2);
                                        }
                                        else
                                        {
                                            database.DropItem(usingItem);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (slotType == "Chest" || slotType == "NPCChest")
            {
                if (invInterface.preventRightClicks == false)
                {
                    // Accepts a keyboard right click (or the left-click reuse) on the hovered
                    // cell, or an interact press: players 1 and 2 need a gamepad, players 3 and 4
                    // any controller. In all cases the cell must be hovered and the chest entry
                    // must have a name.
                    if ((((gc.playerControl.mouseButtonDown(1) || leftClickAsRight) && mainGUI.agent.controllerType == "Keyboard" && overSlot == true && invInterface.chestDatabase.InvItemList[slotNumber].invItemName != null)
                    || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer - 1] && mainGUI.agent.isPlayer == 1 && mainGUI.agent.controllerType == "Gamepad") || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer - 1] && mainGUI.agent.isPlayer == 2 && mainGUI.agent.controllerType == "Gamepad")
                    || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer - 1] && mainGUI.agent.isPlayer == 3) || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer - 1] && mainGUI.agent.isPlayer == 4))
                    && overSlot == true && invInterface.chestDatabase.InvItemList[slotNumber].invItemName != null)
                    {
                        if (slotType == "Chest")
                        {
                            // The take happens first. The bookkeeping below runs only on success
                            // and reads item, which still holds the taken InvItem because the slot
                            // has not been redrawn yet.
                            bool success = MoveFromChestToInventory();
                            if (item != null)
                            {

                                if (success)
                                {
                                    // The chest's ObjectReal is found as the parent of the
                                    // interaction object, and the same lookup is repeated below.
                                    agent.objectMult.TakeItemFromChest(agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>(), item.invItemName);
                                    if (item.canHaveStartingOwner == true)
                                    {
                                        // Ownership checks apply only to items that can have a
                                        // starting owner. Taking from a chest that is not allowed
                                        // to be stolen from triggers a "Normal" ownership check,
                                        // unless the agent has NoStealPenalty, the chest is a
                                        // TrashCan, or the item is not stealable.
                                        ObjectReal chestObjectReal = agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>();
                                        if (chestObjectReal.allowedToSteal == false && !agent.statusEffects.hasTrait("NoStealPenalty") && chestObjectReal.objectName != "TrashCan" && item.stealable == true)
                                        {
                                            gc.OwnCheck(agent, invInterface.chestDatabase.gameObject, "Normal", 0);
                                        }

                                        // Don't steal zero value items unless the item is special
                                        if (item.CanSteal(agent) == false)
                                        {
                                            item.stealable = false;
                                            item.treasureVal = 0;
                                        }
                                        // An item with any treasure value is found immediately
                                        else if (item.treasureVal > 1)
                                        {
                                            // Treasure points are added and removed by
                                            // treasureVal, and treasureVal then drops to 1, so the
                                            // item no longer passes the greater-than-1 test and is
                                            // not counted again. Quest items skip the points but
                                            // are still marked and counted as stolen.
                                            if (item.questItem == false)
                                            {
                                                agent.skillPoints.AddPoints("FindTreasure", item.treasureVal);
                                                agent.skillPoints.RemoveTreasureVal(item.treasureVal);
                                            }
                                            item.treasureVal = 1;
                                            item.stealable = false;
                                            chestObjectReal.tookTreasure = true;
                                            gc.stats.AddToStat(agent, "StoleItems", 1);
                                        }
                                        else if (item.stealable && item.treasureVal == 0)
                                        {
                                            // stealable is cleared before the points are added, so
                                            // taking the same item again does not count.
                                            // StealPointsNegative is chosen when stoleFromInnocent
                                            // returns true for the chest owner, and StealPoints
                                            // otherwise.
                                            item.stealable = false;
                                            // Don't steal quest items
                                            if (item.questItem == false)
                                            {
                                                if (agent.inventory.stoleFromInnocent(chestObjectReal.owner, agent.interactionHelper.interactionObjectReal.startingChunk))
                                                {
                                                    agent.skillPoints.AddPoints("StealPointsNegative");
                                                }
                                                else
                                                {
                                                    agent.skillPoints.AddPoints("StealPoints");
                                                }
                                            }
                                            gc.stats.AddToStat(agent, "StoleItems", 1);
                                        }
                                    }
                                }
                            }
                            return success;
                        }
                        else if (slotType == "NPCChest")
                        {
                            return BuyItem();
                        }
                    }
                }
            }
            else if (slotType == "CharacterSelect")
            {
                // A press counts only for player 1 with a gamepad, or for players 2 to 4 with any
                // controller. On a hovered custom slot (32 and up), character creation opens when
                // the entry is empty, or for a keyboard agent even when it is filled.
                if (invInterface.preventRightClicks == false && preventRightClicksSlot == false)
                {

                    if ((gc.playerControl.pressedInteract[mainGUI.agent.isPlayer - 1] && mainGUI.agent.isPlayer == 1 && mainGUI.agent.controllerType == "Gamepad") || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer - 1] && mainGUI.agent.isPlayer == 2)
                        || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer - 1] && mainGUI.agent.isPlayer == 3) || (gc.playerControl.pressedInteract[mainGUI.agent.isPlayer - 1] && mainGUI.agent.isPlayer == 4))
                    {
                        if (overSlot == true && slotNumber >= 32)
                        {
                            if (gc.sessionDataBig.customCharacterSlots[slotNumber - 32] == "" || gc.sessionDataBig.customCharacterSlots[slotNumber - 32] == null || mainGUI.agent.controllerType == "Keyboard")
                            {
                                gc.mainGUI.ShowCharacterCreation(null, agent.gc.playerAgent, slotNumber);
                                StartCoroutine(PreventRightClicksSlot());
                            }


                        }
                    }
                }
            }
        }
		return false;
	}

    /// <summary>
    /// Sets the flag, resumes on the next frame and clears it, so exactly one frame is blocked.
    /// </summary>
    IEnumerator PreventRightClicksSlot()
    {
        preventRightClicksSlot = true;
        yield return null;
        preventRightClicksSlot = false;
    }

	/// <summary>
	/// Moves the chest entry at slotNumber into the agent's inventory. An equipped chest item is
	/// first unequipped in the chest, but only when the inventory has room for it. When
	/// AddItemAtEmptySlot returns false and the slot shows an item, the full-inventory response
	/// plays and false is returned. Every other path returns true, including one with an empty
	/// slot.
	/// </summary>
	public bool MoveFromChestToInventory()
	{
		if (database.hasEmptySlotForItem(invInterface.chestDatabase.InvItemList[slotNumber]) && invInterface.chestDatabase.InvItemList[slotNumber].equipped)
		{
			if (invInterface.chestDatabase.InvItemList [slotNumber].isWeapon) 
			{
				invInterface.chestDatabase.UnequipWeapon ();
			} 
			else if (invInterface.chestDatabase.InvItemList [slotNumber].isArmor) 
			{
                invInterface.chestDatabase.UnequipArmor ();
			}
			else if (invInterface.chestDatabase.InvItemList [slotNumber].isArmorHead) 
			{
				invInterface.chestDatabase.UnequipArmorHead ();
			}
		}
            
        if (database.AddItemAtEmptySlot(invInterface.chestDatabase.InvItemList[slotNumber], true, false) == false)
        {
            if (item != null)
            {
                invInterface.chestDatabase.PlayerFullResponse(agent);
                
                return false;
            }
        }
        else 
        {
                if (item != null)
                {

                    // Only the local player's client plays the UseItem animation and destroys the
                    // chest entry here.
                    if (agent.localPlayer)
                    {
                        // Single-player converts the slot's world position to screen space through
                        // the camera. Co-op and four-player modes pass the world position
                        // unchanged.
                        if (!gc.coopMode && !gc.fourPlayerMode)
                        {
                            gc.spawnerMain.SpawnUIAnim("UseItem", gc.cameraScript.actualCamera.ScreenCamera.WorldToScreenPoint(tr.position), itemImage.sprite, mainGUI);
                        }
                        else
                        {
                            gc.spawnerMain.SpawnUIAnim("UseItem", tr.position, itemImage.sprite, mainGUI);
                        }

                        invInterface.chestDatabase.DestroyItem(slotNumber);
                        invInterface.HideTooltip();
                        invInterface.HideCursorText();
                    }
                }
            
        }
        return true;
    }

    /// <summary>
    /// Buys the shop entry in this slot. Quest items not marked as buyable, Money and items worth 0
    /// are refused with false. The seller is the interaction agent if there is one, and the
    /// interaction object otherwise, with special cases for ATMMachine and LoadoutMachine. The item
    /// itself moves through MoveFromChestToInventory, whose result is returned on the paths that
    /// reach it.
    /// </summary>
    public bool BuyItem()
    {
        if (item != null)
        {
            if (item.questItem == false || item.questItemCanBuy == true)
            {
                if (item.invItemName != "Money" && item.itemValue != 0)
                {

                    InvItem ourVoucher = null;
                    // A voucher in use is passed to hasEmptySlotForItem along with the item.
                    if (agent.usingVoucher)
                    {
                        ourVoucher = agent.inventory.FindItem("FreeItemVoucher");
                    }

                    bool canBuyItem = true;
                    bool destroyingItem = false;
                    // At an ATMMachine in destroy mode the room check is skipped and the entry is
                    // destroyed further down. canBuyItem becomes false when SwapWeaponTypes maps
                    // the item's name to a different name.
                    if (agent.interactionHelper.interactionObjectReal != null && agent.interactionHelper.interactionObjectReal.objectName == "ATMMachine")
                    {
                        if (agent.interactionHelper.interactionObjectReal.GetComponent<ATMMachine>().destroyingItem)
                        {
                            destroyingItem = true;
                        }
                        
                        if (item.invItemName != agent.interactionHelper.interactionObjectReal.objectInvDatabase.SwapWeaponTypes(item.invItemName))
                        {
                            canBuyItem = false;
                        }
                    }

                    if (agent.inventory.hasEmptySlotForItem(item, ourVoucher) == false && destroyingItem == false)
                    {
                        agent.inventory.PlayerFullResponse(agent);
                    }
                    else if (agent.interactionHelper.interactionAgent != null)
                    {
                        // ArtOfTheDealSale applies when the shop inventory is the interaction
                        // agent's own. UpdateInvSlot's NPCChest branch makes the same choice, so
                        // the shown price and the charged price come from the same
                        // determineMoneyCost call.
                        string actionType = "AgentItemSale";
                        if (agent.interactionHelper.interactionAgent.inventory == invInterface.chestDatabase)
                        {
                            actionType = "ArtOfTheDealSale";
                        }
                        int minItems = agent.interactionHelper.interactionAgent.determineMoneyCost(item, item.itemValue, actionType);

                        if (agent.interactionHelper.interactionAgent.moneySuccess(minItems))
                        {
                            // applyObjectOwner copies NPCChestIsSpecial and is passed on when the
                            // take is reported below.
                            bool applyObjectOwner = false;
                            if (agent.NPCChestIsSpecial)
                            {
                                applyObjectOwner = true;
                            }

                            // The voucher is subtracted first, so a later purchase is charged the normal price
                            bool freeItemGift = false;
                            if (agent.usingVoucher)
                            {
                                InvItem foundVoucher = agent.inventory.FindItem("FreeItemVoucher");
                                agent.inventory.SubtractFromItemCount(foundVoucher, 1);
                                if (!agent.inventory.HasItem("FreeItemVoucher"))
                                {
                                    agent.usingVoucher = false;
                                }
                            }
                            else if (agent.statusEffects.hasTrait("ChanceFreeShopItem2"))
                            {
                                // At most one free-item route applies to a purchase: a voucher,
                                // else the stronger trait (base luck 50), else the weaker one
                                // (base luck 25). A trait win adds a new Money item equal to the
                                // price just paid. Example: a 40 price that wins adds 40 money
                                // back.
                                int luck = agent.DetermineLuck(50, "FreeShopItem2", true);
                                if (gc.percentChance(luck))
                                {
                                    InvItem cloneInvItem2 = new InvItem();
                                    cloneInvItem2.invItemName = "Money";
                                    cloneInvItem2.invItemCount = minItems;
                                    cloneInvItem2.ItemSetup(true);
                                    agent.inventory.AddItem(cloneInvItem2);

                                    freeItemGift = true;
                                }
                            }
                            else if (agent.statusEffects.hasTrait("ChanceFreeShopItem"))
                            {
                                int luck = agent.DetermineLuck(25, "FreeShopItem", true);
                                if (gc.percentChance(luck))
                                {
                                    InvItem cloneInvItem2 = new InvItem();
                                    cloneInvItem2.invItemName = "Money";
                                    cloneInvItem2.invItemCount = minItems;
                                    cloneInvItem2.ItemSetup(true);
                                    agent.inventory.AddItem(cloneInvItem2);

                                    freeItemGift = true;
                                }
                            }

                            if (freeItemGift)
                            {
                                agent.interactionHelper.interactionAgent.SayDialogue("GotFreeItem");
                            }
                            else
                            {
                                agent.interactionHelper.interactionAgent.SayDialogue("Bought");
                            }

                            agent.interactionHelper.interactionAgent.SetChangeElectionPoints(agent);

                            // The item moves only after payment has succeeded, so a move that
                            // fails for lack of room returns false after moneySuccess has run.
                            bool success = MoveFromChestToInventory();
                            if (item.invItemName == "MayorHat")
                            {
                                gc.ending.SetMayorTurnover("BoughtHat");
                            }
                            if (success)
                            {
                                // The take is reported to the shop agent, found through the
                                // interaction object's ObjectSprite.
                                agent.objectMult.TakeItemFromShop(agent.interactionHelper.interactionObject.GetComponent<ObjectSprite>().agent, item.invItemName, applyObjectOwner);
                            }
                            return success;
                        }
                    }
                    else if (agent.interactionHelper.interactionObjectReal != null)
                    {
                        // An ATM in destroy mode deletes the entry instead of selling it, plays a
                        // sound and saves unlock data.
                        if (destroyingItem)
                        {
                            invInterface.chestDatabase.DestroyItem(slotNumber);
                            invInterface.HideTooltip();
                            invInterface.HideCursorText();
                            gc.audioHandler.Play(agent, "ItemFallInHoleATM");
                            gc.unlocks.SaveUnlockData(true);

                            return true;

                        }
                        else if (canBuyItem)
                        {
                            // Object sellers charge determineMoneyCost with the object's own name
                            // as the action type.
                            if (agent.interactionHelper.interactionObjectReal.moneySuccess(agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, item.itemValue, agent.interactionHelper.interactionObjectReal.objectName)))
                            {
                                bool success = MoveFromChestToInventory();

                                // Takes from a LoadoutMachine are not reported through
                                // TakeItemFromChest.
                                if (success && (agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>().objectName != "LoadoutMachine"))
                                {
                                    agent.objectMult.TakeItemFromChest(agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>(), item.invItemName);
                                }
                                // After an ATM purchase, the first five entries of the ATM's
                                // specialInvDatabase are saved into storedItem to storedItem5
                                // through GetItemLight, and unlock data is saved. Entries after
                                // index 4 are not stored.
                                if (agent.interactionHelper.interactionObjectReal.objectName == "ATMMachine")
                                {
                                    InvDatabase atmDB = agent.interactionHelper.interactionObjectReal.specialInvDatabase;
                                    for (int i = 0; i < atmDB.InvItemList.Count; i++)
                                    {
                                        if (i == 0)
                                        {
                                            gc.sessionDataBig.storedItem = gc.saveGame.GetItemLight(atmDB.InvItemList[i]);
                                        } else if (i == 1)
                                        {
                                            gc.sessionDataBig.storedItem2 = gc.saveGame.GetItemLight(atmDB.InvItemList[i]);
                                        } else if (i == 2)
                                        {
                                            gc.sessionDataBig.storedItem3 = gc.saveGame.GetItemLight(atmDB.InvItemList[i]);
                                        } else if (i == 3)
                                        {
                                            gc.sessionDataBig.storedItem4 = gc.saveGame.GetItemLight(atmDB.InvItemList[i]);
                                        }
                                        else if (i == 4)
                                        {
                                            gc.sessionDataBig.storedItem5 = gc.saveGame.GetItemLight(atmDB.InvItemList[i]);
                                        }
                                    }
                                    gc.unlocks.SaveUnlockData(true);
                                }
                                return success;
                            }
                        }
                        else
                        {
                            // An object seller whose item fails the canBuyItem test plays the
                            // CantDo sound and the method returns false.
                            gc.audioHandler.Play(agent, "CantDo");
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Clears both "list built" flags on the database. The next UpdateInvSlot then re-sorts the
    /// main list (when autoSort is on) and rebuilds the UseOn list.
    /// </summary>
    public void ResetSortedItems()
    {
        if (database != null)
        {
            database.invItemListCreated = false;
            database.usableItemListCreated = false;
        }
    }

    /// <summary>
    /// Rebuilds database.sortedItemList from InvItemList. The list is padded with blankItem to
    /// playerInvSlots + toolbarSlots positions. Up to five toolbar items take positions 20 to 24.
    /// Toolbar-eligible items beyond five come next from position 0, followed by the other items in
    /// a fixed category order.
    /// </summary>
    public void SortItems()
    {
        database.sortedItemList.Clear();
        toolbarItems.Clear();
        useItems.Clear();
        nonUseItems.Clear();
        combineableItems.Clear();
        nonUseTools.Clear();
        passiveItems.Clear();
        consumables.Clear();
        firstAidItems.Clear();
        foodItems.Clear();
        projectileWeapons.Clear();
        meleeWeapons.Clear();
        thrownWeapons.Clear();
        armorItems.Clear();
        armorHeadItems.Clear();
        questItems.Clear();
        junkItems.Clear();
        // The first pass collects, in InvItemList order, the named items that already hold a
        // toolbar place (autoSortToolbarSlot other than -1).
        for (int i = 0; i < database.InvItemList.Count; i++)
        {
            InvItem item = database.InvItemList[i];
            if (item.invItemName != null)
            {
                if (item.invItemName != "")
                {
                    if (item.autoSortToolbarSlot != -1)
                    {
                        toolbarItems.Add(item);
                    }
                }
            }
        }

        // Items already assigned to the toolbar are added first, the rest after
        for (int i = 0; i < database.InvItemList.Count; i++)
        {
            InvItem item = database.InvItemList[i];
            
            if (item.invItemName != null)
            {
                if (item.invItemName != "")
                {
                    if (!toolbarItems.Contains(item))
                    {
                        // The toolbar holds at most 5 items
                        if (item.goesInToolbar)
                        {
                            if (toolbarItems.Count < 5)
                            {
                                toolbarItems.Add(item);
                            }
                            else
                            {
                                // Toolbar-eligible items beyond the fifth go to useItems, which
                                // are placed at the start of the grid ahead of every category.
                                useItems.Add(item);
                            }
                        }
                        else
                        {
                            nonUseItems.Add(item);

                            // The buckets exclude one another and are tested in this order, so a
                            // projectile weapon (or one waiting to be loaded) lands only in
                            // projectileWeapons, and itemType Combine takes priority over any
                            // category tag.
                            if (item.itemType == "WeaponProjectile" || item.weaponToBeLoaded == true)
                            {
                                projectileWeapons.Add(item);
                            }
                            else if (item.itemType == "Combine")
                            {
                                combineableItems.Add(item);
                            }
                            else if (item.Categories.Contains("NonUsableTool"))
                            {
                                nonUseTools.Add(item);
                            }
                            else if (item.Categories.Contains("Passive"))
                            {
                                passiveItems.Add(item);
                            }
                            else if (item.itemType == "Consumable")
                            {
                                consumables.Add(item);
                            }
                            else if (item.Categories.Contains("Health"))
                            {
                                firstAidItems.Add(item);
                            }
                            else if (item.itemType == "Food")
                            {
                                foodItems.Add(item);
                            }
                            else if (item.itemType == "WeaponMelee")
                            {
                                meleeWeapons.Add(item);
                            }
                            else if (item.itemType == "WeaponThrown")
                            {
                                thrownWeapons.Add(item);
                            }
                            else if (item.isArmor)
                            {
                                armorItems.Add(item);
                            }
                            else if (item.isArmorHead)
                            {
                                armorHeadItems.Add(item);
                            }
                            else if (item.questItem)
                            {
                                questItems.Add(item);
                            }
                            else if (item.Categories.Contains("Junk"))
                            {
                                junkItems.Add(item);
                            }
                        }
                    }
                }
            }
        }

        // Padding first lets the placement loops write by index. Every position that is not filled
        // keeps the shared blankItem.
        for (int i = 0; i < database.playerInvSlots + database.toolbarSlots; i++)
        {
            database.sortedItemList.Add(blankItem);
        }

        // Toolbar place i (0 to 4) is written to sortedItemList[20 + i]. An item whose
        // autoSortToolbarSlot equals i wins; otherwise the first toolbar item still at -1 is given
        // place i. Example: items holding places 2 and -1 end up at 22 and at 20, and the second
        // one's place becomes 0.
        int slotCounter2 = 20;
        // Only toolbar items use autoSortToolbarSlot
        for (int i = 0; i < 5; i++)
        {
            bool sortedSlot = false;
            foreach (InvItem item in toolbarItems)
            {
                if (item.autoSortToolbarSlot == i)
                {
                    sortedSlot = true;
                    database.sortedItemList[slotCounter2] = item;
                    break;
                }
            }
            if (!sortedSlot)
            {
                foreach (InvItem item in toolbarItems)
                {
                    if (item.autoSortToolbarSlot == -1)
                    {
                        item.autoSortToolbarSlot = i;
                        database.sortedItemList[slotCounter2] = item;

                        break;
                    }
                }
            }
            slotCounter2++;
        }

        // After each placement, slotCounter moves to the next empty position, skipping the toolbar
        // items at 20 to 24, and goes back to 0 when it reaches 25. Example: with a full toolbar,
        // an item placed at 19 moves the counter through 20 to 24 to 25, which resets it to 0.
        int slotCounter = 0;
        for (int i = 0; i < useItems.Count; i++)
        {
            InvItem item = useItems[i];
            database.sortedItemList[slotCounter] = item;
            slotCounter++;
            bool openSlotAvail = false;
            while (slotCounter != 25 && openSlotAvail == false)
            {
                if (database.sortedItemList[slotCounter].invItemName != null  && database.sortedItemList[slotCounter].invItemName != "")
                {
                    slotCounter++;
                }
                else
                {
                    openSlotAvail = true;
                }
            }
            if (slotCounter == 25)
            {
                slotCounter = 0;
            }
        }

        // The categories are laid out in a fixed order: combineable, non-usable tools, passive,
        // consumables, health, food, projectile, melee, thrown, armor, head armor, quest and junk.
        for (int i = 0; i < 13; i++)
        {
            List<InvItem> testList = null;

            switch (i)
            {
                case 0:
                    testList = combineableItems;
                    break;
                case 1:
                    testList = nonUseTools;
                    break;
                case 2:
                    testList = passiveItems;
                    break;
                case 3:
                    testList = consumables;
                    break;
                case 4:
                    testList = firstAidItems;
                    break;
                case 5:
                    testList = foodItems;
                    break;
                case 6:
                    testList = projectileWeapons;
                    break;
                case 7:
                    testList = meleeWeapons;
                    break;
                case 8:
                    testList = thrownWeapons;
                    break;
                case 9:
                    testList = armorItems;
                    break;
                case 10:
                    testList = armorHeadItems;
                    break;
                case 11:
                    testList = questItems;
                    break;
                case 12:
                    testList = junkItems;
                    break;
            }
            for (int j = 0; j < testList.Count; j++)
            {
                InvItem item = testList[j];
                database.sortedItemList[slotCounter] = item;
                slotCounter++;
                bool openSlotAvail = false;
                while (slotCounter != 25 && openSlotAvail == false)
                {
                    if (database.sortedItemList[slotCounter].invItemName != null && database.sortedItemList[slotCounter].invItemName != "")
                    {
                        slotCounter++;
                    }
                    else
                    {
                        openSlotAvail = true;
                    }
                }
                if (slotCounter == 25)
                {
                    slotCounter = 0;
                }
            }
            // Marks the sorted list as current. UpdateInvSlot does not call SortItems again until
            // ResetSortedItems clears this flag.
            database.invItemListCreated = true;
        }
    }

    /// <summary>
    /// Builds database.sortedUseItemList with the same padding, category order and wrap-at-25 fill
    /// as SortItems, but without toolbar positions. Items that match no category but have
    /// goesInToolbar are placed first as useItems. No flag is set here; UpdateInvSlot's UseOn
    /// branch sets usableItemListCreated after it builds newUsableItemList from this result.
    /// </summary>
    public void SortUseItems()
    {
        database.sortedUseItemList.Clear();
        toolbarItems.Clear();
        useItems.Clear();
        nonUseItems.Clear();
        combineableItems.Clear();
        nonUseTools.Clear();
        passiveItems.Clear();
        consumables.Clear();
        firstAidItems.Clear();
        foodItems.Clear();
        projectileWeapons.Clear();
        meleeWeapons.Clear();
        thrownWeapons.Clear();
        armorItems.Clear();
        armorHeadItems.Clear();
        questItems.Clear();
        junkItems.Clear();
        
        for (int i = 0; i < database.InvItemList.Count; i++)
        {
            InvItem item = database.InvItemList[i];
            if (item.invItemName != null)
            {
                if (item.invItemName != "")
                {
                    if (!toolbarItems.Contains(item))
                    {
                        nonUseItems.Add(item);

                        if (item.itemType == "WeaponProjectile" || item.weaponToBeLoaded == true)
                        {
                            projectileWeapons.Add(item);
                        }
                        else if (item.itemType == "Combine")
                        {
                            combineableItems.Add(item);
                        }
                        else if (item.Categories.Contains("NonUsableTool"))
                        {
                            nonUseTools.Add(item);
                        }
                        else if (item.Categories.Contains("Passive"))
                        {
                            passiveItems.Add(item);
                        }
                        else if (item.itemType == "Consumable")
                        {
                            consumables.Add(item);
                        }
                        else if (item.Categories.Contains("Health"))
                        {
                            firstAidItems.Add(item);
                        }
                        else if (item.itemType == "Food")
                        {
                            foodItems.Add(item);
                        }
                        else if (item.itemType == "WeaponMelee")
                        {
                            meleeWeapons.Add(item);
                        }
                        else if (item.itemType == "WeaponThrown")
                        {
                            thrownWeapons.Add(item);
                        }
                        else if (item.isArmor)
                        {
                            armorItems.Add(item);
                        }
                        else if (item.isArmorHead)
                        {
                            armorHeadItems.Add(item);
                        }
                        else if (item.questItem)
                        {
                            questItems.Add(item);
                        }
                        else if (item.Categories.Contains("Junk"))
                        {
                            junkItems.Add(item);
                        }
                        else if (item.goesInToolbar)
                        {
                            // An item counts as a use item only when none of the categories above
                            // matched it.
                            useItems.Add(item);
                            nonUseItems.Remove(item);
                        }
                    }
                }
            }
        }
        for (int i = 0; i < database.playerInvSlots + database.toolbarSlots; i++)
        {
            database.sortedUseItemList.Add(blankItem);
        }

        int slotCounter = 0;
        for (int i = 0; i < useItems.Count; i++)
        {
            InvItem item = useItems[i];
            database.sortedUseItemList[slotCounter] = item;
            slotCounter++;
            bool openSlotAvail = false;
            while (slotCounter != 25 && openSlotAvail == false)
            {
                if (database.sortedUseItemList[slotCounter].invItemName != null && database.sortedUseItemList[slotCounter].invItemName != "")
                {
                    slotCounter++;
                }
                else
                {
                    openSlotAvail = true;
                }
            }
            if (slotCounter == 25)
            {
                slotCounter = 0;
            }
        }
        for (int i = 0; i < 13; i++)
        {
            List<InvItem> testList = null;

            switch (i)
            {
                case 0:
                    testList = combineableItems;
                    break;
                case 1:
                    testList = nonUseTools;
                    break;
                case 2:
                    testList = passiveItems;
                    break;
                case 3:
                    testList = consumables;
                    break;
                case 4:
                    testList = firstAidItems;
                    break;
                case 5:
                    testList = foodItems;
                    break;
                case 6:
                    testList = projectileWeapons;
                    break;
                case 7:
                    testList = meleeWeapons;
                    break;
                case 8:
                    testList = thrownWeapons;
                    break;
                case 9:
                    testList = armorItems;
                    break;
                case 10:
                    testList = armorHeadItems;
                    break;
                case 11:
                    testList = questItems;
                    break;
                case 12:
                    testList = junkItems;
                    break;
            }
            
            for (int j = 0; j < testList.Count; j++)
            {
                InvItem item = testList[j];
                database.sortedUseItemList[slotCounter] = item;
                slotCounter++;
                bool openSlotAvail = false;
                while (slotCounter != 25 && openSlotAvail == false)
                {
                    if (database.sortedUseItemList[slotCounter].invItemName != null && database.sortedUseItemList[slotCounter].invItemName != "")
                    {
                        slotCounter++;
                    }
                    else
                    {
                        openSlotAvail = true;
                    }
                }
                if (slotCounter == 25)
                {
                    slotCounter = 0;
                }
            }
        }
    }

    /// <summary>
    /// Copies InvItemList entries into the interface slots in list order, index i to
    /// invInterface.Slots[i]. Slots must therefore have at least as many entries as InvItemList.
    /// </summary>
    public void unSortItems()
    {
        for (int i = 0; i < database.InvItemList.Count; i++) 
        {
            invInterface.Slots [i].item = database.InvItemList [i];		
		}
	}

    /// <summary>
    /// Clears every item's toolbar place, so the next SortItems refills the toolbar in InvItemList
    /// order from the goesInToolbar items.
    /// </summary>
    public void beforeSortItemsFirst()
    {
        for (int i = 0; i < database.InvItemList.Count; i++)
        {
            database.InvItemList[i].autoSortToolbarSlot = -1;
        }
    }

    /// <summary>
    /// The per-frame redraw called from LateUpdate. It resolves the item from the list this slot
    /// type uses, refreshes the icon, the count text and any price label, then calls SetColor.
    /// Count and price text are rewritten only when they differ from the snapshot fields. For
    /// gamepads, overSlot follows the current selection.
    /// </summary>
    public void UpdateInvSlot()
    {
        // An empty curItemList means no list has been picked or the picked one is still empty, so
        // the list is chosen again.
        if (curItemList.Count == 0)
        {
            SetupCurItemList();
        }

        if (slotType == "Player" || slotType == "Toolbar")
        {
            // Sorts on demand when autoSort is on and the sorted list is out of date.
            if (autoSort && database.invItemListCreated == false && database.InvItemList != null)
            {
                SortItems();
            }
            if (curItemList.Count == 0)
            {
                return;
            }
            // An entry with a null name clears item and hides the icon and count.
            if (curItemList[slotNumber].invItemName != null)
            {
                item = curItemList[slotNumber];
                item.slotNum = slotNumber;
                // A toolbar cell whose previous item had an empty name gives its place to the new
                // item: slot 21 sets place 1.
                if (slotNumber >= 20 && previousItem.invItemName == "")
                {
                    item.autoSortToolbarSlot = slotNumber - 20;
                }
                itemImage.enabled = true;
                itemImage.sprite = curItemList[slotNumber].itemIcon;
                itemText.enabled = true;
                if (item.invItemCount != previousItemCount || item != previousItem)
                {
                    // Recharging items show one less than their count, in red. A count equal to
                    // rechargeAmount shows rechargeAmount - 1, and a count of 1 shows nothing.
                    // Example: rechargeAmount 5 with count 3 shows a red 2. SetColor skips its
                    // white-text assignments while the text is red.
                    if (item.rechargeAmount > 0)
                    {
                        if (item.invItemCount == item.rechargeAmount)
                        {
                            itemText.text = "" + (item.rechargeAmount - 1);
                            itemText.color = Color.red;
                        }
                        else if (item.invItemCount != 1)
                        {
                            itemText.text = "" + (item.invItemCount - 1);
                            itemText.color = Color.red;
                        }
                        else
                        {
                            itemText.text = "";
                        }
                    }
                    else if ((item.stackable == true || item.stackableContents == true || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead) && item.noCountText == false)
                    {
                        // Stackable items, weapons and armor show their count unless noCountText
                        // is set; other items show no number.
                        itemText.text = "" + item.invItemCount;
                        itemText.color = Color.white;
                    }
                    else
                    {
                        itemText.text = "";
                    }
                }
                // Saved so that the next frame can skip the text rewrite when nothing has changed.
                previousItem = item;
                previousItemCount = item.invItemCount;
            }
            else
            {
                item = null;
                itemImage.enabled = false;
                itemText.enabled = false;
            }
        }
        else if (slotType == "Chest")
        {
            // Chest cells show chestDatabase.InvItemList at slotNumber, using the same count
            // rules.
            if (invInterface.chestDatabase.InvItemList[slotNumber].invItemName != null)
            {
                item = invInterface.chestDatabase.InvItemList[slotNumber];
                itemImage.enabled = true;
                itemImage.sprite = invInterface.chestDatabase.InvItemList[slotNumber].itemIcon;
                itemText.enabled = true;
                if (item.invItemCount != previousItemCount || item != previousItem)
                {
                    if (item.rechargeAmount > 0)
                    {
                        if (item.invItemCount == item.rechargeAmount)
                        {
                            itemText.text = "" + (item.rechargeAmount - 1);
                            itemText.color = Color.red;
                        }
                        else if (item.invItemCount != 1)
                        {
                            itemText.text = "" + (item.invItemCount - 1);
                            itemText.color = Color.red;
                        }
                        else
                        {
                            itemText.text = "";
                        }
                    }
                    else if (item.stackable == true || item.stackableContents == true || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead)
                    {
                        itemText.color = Color.white;
                        itemText.text = "" + item.invItemCount;
                    }
                    else
                    {
                        itemText.text = "";
                    }
                }
                previousItem = item;
                previousItemCount = item.invItemCount;
            }
            else
            {
                item = null;
                itemImage.enabled = false;
                itemText.enabled = false;
            }
        }
        else if (slotType == "NPCChest")
        {
            // Shop cells also show a price in the number text, worked out by the same seller rules
            // as BuyItem.
            if (invInterface.chestDatabase.InvItemList[slotNumber].invItemName != null)
            {
                // The voucher flag is dropped as soon as the agent holds no FreeItemVoucher.
                if (agent.usingVoucher)
                {
                    if (!agent.inventory.HasItem("FreeItemVoucher"))
                    {
                        agent.usingVoucher = false;
                    }
                }
                item = invInterface.chestDatabase.InvItemList[slotNumber];
                itemImage.enabled = true;
                itemImage.sprite = invInterface.chestDatabase.InvItemList[slotNumber].itemIcon;
                itemText.enabled = true;
                if (itemText.color != Color.red)
                {
                    itemText.color = whiteVisible;
                }
                toolbarNumText.enabled = true;
                // Items that BuyItem refuses hide the price and fade the count.
                if ((item.questItem == true && item.questItemCanBuy == false) || (item.invItemName == "Money" || item.itemValue == 0))
                {
                    toolbarNumText.enabled = false;
                    itemText.color = whiteTransparent;
                }

                if (agent.interactionHelper.interactionAgent != null && agent.worldSpaceGUI.openedNPCChest)
                {
                    string actionType = "AgentItemSale";
                    if (agent.interactionHelper.interactionAgent.inventory == invInterface.chestDatabase)
                    {
                        actionType = "ArtOfTheDealSale";
                    }
                    int toolbarInt = agent.interactionHelper.interactionAgent.determineMoneyCost(item, item.itemValue, actionType);

                    if (toolbarInt != previousPrice)
                    {
                        toolbarNumText.text = "$" + toolbarInt;
                    }
                    // A price of 0 is written on every redraw, even when it has not changed.
                    // Example: 0 followed by 0 writes "$0" again, while 12 followed by 12 leaves
                    // the text alone.
                    if ((toolbarInt == 0))
                    {
                        toolbarNumText.text = "$" + toolbarInt;
                    }
                    previousPrice = toolbarInt;
                }
                else if (agent.interactionHelper.interactionObjectReal != null && agent.worldSpaceGUI.openedNPCChest)
                {
                    // A LoadoutMachine charges by its own name, and a Soldier agent with
                    // superSpecialAbility sees $0.
                    if (agent.interactionHelper.interactionObjectReal.objectName == "LoadoutMachine")
                    {
                        int toolbarInt = agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, item.itemValue, "LoadoutMachine");
                        if (agent.oma.superSpecialAbility && agent.agentName == "Soldier")
                        {
                            toolbarInt = 0;
                        }

                        if (toolbarInt != previousPrice)
                        {
                            toolbarNumText.text = "$" + toolbarInt;
                        }
                        if ((toolbarInt == 0))
                        {
                            toolbarNumText.text = "$" + toolbarInt;
                        }
                        previousPrice = toolbarInt;
                    }
                    else if (agent.interactionHelper.interactionObjectReal.objectName == "ATMMachine")
                    {
                        // An ATM in destroy mode shows no price and sets previousPrice to -1, so
                        // the next real price differs from it and is written.
                        if (agent.interactionHelper.interactionObjectReal.GetComponent<ATMMachine>().destroyingItem)
                        {
                            toolbarNumText.text = "";
                            previousPrice = -1;
                        }
                        else
                        {
                            int priceVal = agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, item.itemValue, "ATMMachine");
                            if (priceVal != previousPrice)
                            {
                                toolbarNumText.text = "$" + priceVal;
                            }
                            if (priceVal == 0)
                            {
                                toolbarNumText.text = "$" + priceVal;
                            }
                            previousPrice = priceVal;
                        }
                    }
                }
                if (item.invItemCount != previousItemCount || item != previousItem)
                {
                    if (item.rechargeAmount > 0)
                    {
                        if (item.invItemCount == item.rechargeAmount)
                        {
                            itemText.text = "" + (item.rechargeAmount - 1);
                            itemText.color = Color.red;
                        }
                        else if (item.invItemCount != 1)
                        {
                            itemText.text = "" + (item.invItemCount - 1);
                            itemText.color = Color.red;
                        }
                        else
                        {
                            itemText.text = "";
                        }
                    }
                    else if (item.stackable == true || item.stackableContents == true || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead)
                    {
                        itemText.color = Color.white;
                        itemText.text = "" + item.invItemCount;
                    }
                    else
                    {
                        itemText.text = "";
                    }
                }
                previousItem = item;
                previousItemCount = item.invItemCount;
            }
            else
            {
                item = null;
                itemImage.enabled = false;
                itemText.enabled = false;
                toolbarNumText.enabled = false;
            }
        }
        else if (slotType == "CharacterSelect")
        {
            // Custom slots (32 and up) show the icon child only while characterSelectType is
            // empty. Built-in slots tint the background green (0,255,0 at alpha 32) once that
            // character's big quest is complete, or for UpperCruster.
            if (slotNumber >= 32)
            {
                if (characterSelectType == "")
                {
                    itemImage.gameObject.SetActive(true);
                }
                else
                {
                    itemImage.gameObject.SetActive(false);
                }
            }
            else
            {
                if (gc.unlocks.isBigQuestCompleted(characterSelectType) || characterSelectType == "UpperCruster")
                {
                    if (!backgroundImage2.enabled)
                    {
                        backgroundImage2.enabled = true;
                        backgroundImage2.color = new Color32(0, 255, 0, 32);
                    }
                }
                else
                {
                    if (backgroundImage2.enabled)
                    {
                        backgroundImage2.enabled = false;
                    }
                }
            }
        }
        else if (slotType == "UseOn")
        {
            // When the usable list is out of date, it is rebuilt once into the shared database.
            // Each named item is tested against objectReal, or against the interaction agent or
            // the last remembered one when that throws. Usable items go first and the rest after.
            if (!database.usableItemListCreated)
            {
                if (autoSort && database.InvItemList != null)
                {
                    SortUseItems();
                }

                database.newUsableItemList.Clear();
                List<InvItem> goodItemList = new List<InvItem>();
                List<InvItem> otherItemList = new List<InvItem>();
                List<InvItem> itemListToCheck = database.sortedUseItemList;
                // With autoSort the items are tested in SortUseItems order; without it, in raw
                // InvItemList order.
                if (!autoSort)
                {
                    itemListToCheck = database.InvItemList;
                }

                foreach (InvItem item in itemListToCheck)
                {
                    if (item.invItemName != null)
                    {
                        try
                        {
                            if (objectReal.UseItemOnObject(item, slotNumber, "", invInterface.useOnType))
                            {
                                goodItemList.Add(item);
                            }
                            else
                            {
                                otherItemList.Add(item);
                            }

                        }
                        catch
                        {
                            // The agent from the helper is remembered in previousUseItemAgent, so
                            // a later rebuild can still test items when the helper has no agent.
                            // With neither, the item is left out.
                            Agent curAgent = null;
                            if (agent.interactionHelper.interactionAgent != null)
                            {
                                curAgent = agent.interactionHelper.interactionAgent;
                                previousUseItemAgent = curAgent;
                            }
                            else
                            {
                                curAgent = previousUseItemAgent;
                            }

                            if (curAgent != null)
                            {
                                if (curAgent.UseItemOnObject(item, slotNumber, "", invInterface.useOnType))
                                {
                                    goodItemList.Add(item);
                                }
                                else
                                {
                                    otherItemList.Add(item);
                                }
                            }
                        }
                    }
                }

                // The list is padded with fresh empty InvItems, one for each player and toolbar
                // slot, so no position is shared.
                for (int i = 0; i < agent.inventory.playerInvSlots + agent.inventory.toolbarSlots; i++)
                {
                    database.newUsableItemList.Add(new InvItem());
                }

                // Gamepad agents start filling at index 20 and keyboard agents at 0, and the
                // counter goes back to 0 at 25. Example: a gamepad agent with 7 items fills 20 to
                // 24, then 0 and 1.
                int counter = 20;
                if (agent.controllerType == "Keyboard")
                {
                    counter = 0;
                }

                foreach (InvItem item in goodItemList)
                {
                    database.newUsableItemList[counter] = item;
                    counter++;
                    if (counter == 25)
                    {
                        counter = 0;
                    }
                }
                foreach (InvItem item in otherItemList)
                {
                    database.newUsableItemList[counter] = item;
                    counter++;
                    if (counter == 25)
                    {
                        counter = 0;
                    }
                }

                database.usableItemListCreated = true;
            }

            if (database.newUsableItemList[slotNumber].invItemName != null)
            {
                item = database.newUsableItemList[slotNumber];
                itemImage.enabled = true;
                itemImage.sprite = item.itemIcon;
                itemText.enabled = true;

                // The number text shows a price that depends on the interaction object: the
                // CloneMachineItem cost, an AmmoDispenser refill, a flat $20 for Transmogrifier,
                // or the sale value at PawnShopMachine and ATMMachine. It is hidden for other
                // objects and when there is no interaction object.
                toolbarNumTextGo.SetActive(true);
                if (agent.interactionHelper.interactionObjectReal != null)
                {
                    if (agent.interactionHelper.interactionObjectReal.objectName == "CloneMachine")
                    {
                        int toolbarInt2 = agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, item.itemValue, "CloneMachineItem");
                        if (previousPrice != toolbarInt2)
                        {
                            toolbarNumText.text = "$" + toolbarInt2;
                        }
                        previousPrice = toolbarInt2;
                    }
                    else if (agent.interactionHelper.interactionObjectReal.objectName == "AmmoDispenser")
                    {
                        // The value passed to determineMoneyCost is the missing share of
                        // itemValue. Example: maxAmmo 10, count 4 and itemValue 50 give
                        // remainingAmmo 20, and 30 is passed on.
                        float remainingAmmo = (item.invItemCount / (float)item.maxAmmo) * item.itemValue;
                        // Clamp so the cost is never negative
                        int priceVal = Mathf.Clamp(agent.interactionHelper.interactionObjectReal.determineMoneyCost(item, (int)(item.itemValue - remainingAmmo), "AmmoDispenser"), 0, 9999);
                        // Only free if the weapon is actually full
                        if (priceVal == 0 && item.invItemCount != item.maxAmmo)
                        {
                            priceVal = 1;
                        }

                        // With superSpecialAbility, Soldier and Doctor agents refill for $0, and
                        // this overrides the minimum of 1.
                        if (agent.oma.superSpecialAbility)
                        {
                            if (agent.agentName == "Soldier" || agent.agentName == "Doctor")
                            {
                                priceVal = 0;
                            }
                        }
                        if (previousPrice != priceVal)
                        {
                            toolbarNumText.text = "$" + priceVal;
                        }
                        previousPrice = priceVal;
                    }
                    else if (agent.interactionHelper.interactionObjectReal.objectName == "Transmogrifier")
                    {
                        toolbarNumText.text = "$20";
                        previousPrice = 20;
                    }
                    else if (agent.interactionHelper.interactionObjectReal.objectName == "PawnShopMachine")
                    {
                        int priceVal = agent.interactionHelper.interactionObjectReal.determineMoneyCostSelling(item, item.itemValue, "PawnShopMachine");
                        // A hacked PawnShopMachine pays 1.5 times the price, cut down to a whole
                        // number: 30 becomes 45 and 31 becomes 46.
                        if (((PawnShopMachine)agent.interactionHelper.interactionObjectReal).hacked == 1)
                        {
                            priceVal = (int)(priceVal * 1.5f);
                        }
                        if (previousPrice != priceVal)
                        {
                            toolbarNumText.text = "$" + priceVal;
                        }
                        previousPrice = priceVal;
                    }
                    else if (agent.interactionHelper.interactionObjectReal.objectName == "ATMMachine")
                    {
                        int priceVal = agent.interactionHelper.interactionObjectReal.determineMoneyCostSelling(item, item.itemValue, "ATMMachine");
                        if (previousPrice != priceVal)
                        {
                            toolbarNumText.text = "$" + priceVal;
                        }
                        previousPrice = priceVal;
                    }
                    else
                    {
                        toolbarNumTextGo.SetActive(false);
                    }
                }
                else
                {
                    toolbarNumTextGo.SetActive(false);
                }

                if (item.invItemCount != previousItemCount || item != previousItem)
                {
                    if (item.rechargeAmount > 0)
                    {
                        if (item.invItemCount == item.rechargeAmount)
                        {
                            itemText.text = "" + (item.rechargeAmount - 1);
                            itemText.color = Color.red;
                        }
                        else if (item.invItemCount != 1)
                        {
                            itemText.text = "" + (item.invItemCount - 1);
                            itemText.color = Color.red;
                        }
                        else
                        {
                            itemText.text = "";
                        }
                    }
                    else if (item.stackable == true || item.stackableContents == true || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead)
                    {
                        itemText.color = Color.white;
                        itemText.text = "" + item.invItemCount;
                    }
                    else
                    {
                        itemText.text = "";
                    }
                }
                previousItem = item;
                previousItemCount = item.invItemCount;
            }
            else
            {
                item = null;
                itemImage.enabled = false;
                itemText.enabled = false;
                toolbarNumTextGo.SetActive(false);
            }
        }
        else if (slotType == "QuestItem")
        {
            // UpdateInvSlot does not assign item for quest cells. The icon sprite is refreshed
            // only while some player's quest sheet is open, checking player 1 first. A count is
            // shown only when it is above 1.
            if (item != null)
            {
                itemImage.enabled = true;
                if (gc.playerAgent.mainGUI.openedQuestSheet)
                {
                    itemImage.sprite = item.itemIcon;
                }
                else if (gc.coopMode || gc.fourPlayerMode)
                {
                    if (gc.playerAgent2.mainGUI.openedQuestSheet)
                    {
                        itemImage.sprite = item.itemIcon;
                    } 
                    else if (gc.fourPlayerMode)
                    {
                        if (gc.playerAgent3.mainGUI.openedQuestSheet)
                        {
                            itemImage.sprite = item.itemIcon;
                        }
                        else if (gc.playerAgent4.mainGUI.openedQuestSheet)
                        {
                            itemImage.sprite = item.itemIcon;
                        }
                    }

                }
                itemText.enabled = true;
                if (item.stackable == true || item.stackableContents == true || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead)
                {
                    if (item.invItemCount > 1)
                    {
                        itemText.text = "" + item.invItemCount;
                    }
                    else
                    {
                        itemText.text = "";
                    }
                }
                else
                {
                    itemText.text = "";
                }
                previousItem = item;
                previousItemCount = item.invItemCount;
            }
            else
            {
                itemImage.enabled = false;
                itemText.enabled = false;
            }
        }

        // For gamepads, overSlot follows whether this slot is MainGUI's current selection once the
        // early load has finished. Keyboard overSlot is left to the pointer events.
        if (mySelectable == mainGUI.curSelected && agent.controllerType == "Gamepad" && gc.loadCompleteEarly)
        {
            overSlot = true;
        }
        else if (agent.controllerType == "Gamepad")
        {
            overSlot = false;
        }

        // Player cells lose hover whenever the inventory transform is scaled away from one.
        if (invInterfaceTr.localScale != Vector3.one && slotType == "Player")
        {
            overSlot = false;
        }
        // SetColor runs last because it reads the item and overSlot values settled above.
        SetColor();
    }

    /// <summary>
    /// Redraws only after game events have started, RealStart has run and the canvas is enabled. It
    /// then redraws whenever the interface marks slots dirty, while character select or this
    /// inventory is open, or until loading completes.
    /// </summary>
    void LateUpdate()
    {
        if (gc.gameEventsStarted && realStarted && canvas.enabled)
        {
            if ((gc.mainGUI.invInterface.slotsDirty || gc.mainGUI.openedCharacterSelect || mainGUI.openedInventory || gc.loadComplete == false))
            {
                UpdateInvSlot();
            }
        }
    }
}
