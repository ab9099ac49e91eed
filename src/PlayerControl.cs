using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// Cached GameController singleton. Awake and RealAwake2 both read it from
	/// GameController.gameController, so that static has to be set before this component wakes.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Resource holder taken from gc; RealAwake2 picks the button prompt sprites out of its
	/// gamepadButtons list and its gui list.
	/// </summary>
	public GameResources gr;

	/// <summary>
	/// Number of local player slots. RealAwake2 sets it to 4 whatever the mode, and every per-slot
	/// array is sized from it, so the loops in RealStart, Update and FixedUpdate always run four
	/// times and skip inactive slots with the coop and four-player test.
	/// </summary>
	public int players;

	/// <summary>
	/// Size of every cantPressGameplayButtons cause array, set to 5 in RealAwake2, one entry more
	/// than players; SetCantPressGameplayButtons indexes these arrays directly with its playerNum
	/// argument.
	/// </summary>
	public int playersWithClients;

	/// <summary>
	/// Per-slot references that RealStart copies from each active agent: inventory object, screen
	/// GUI, world-space GUI and inventory interface. Slots the mode leaves inactive stay null, so
	/// code that indexes these must keep to active slots.
	/// </summary>
	public GameObject[] inventory;

	public MainGUI[] mainGUI;

	public WorldSpaceGUI[] worldSpaceGUI;

	public InvInterface[] invInterface;

	/// <summary>
	/// Agents for slots 0 to 3, copied from gc.playerAgent through gc.playerAgent4 by RealAwake2
	/// and again by RealAwakeB2; slots the current mode does not use may hold null.
	/// </summary>
	public Agent[] player;

	/// <summary>
	/// Agent that reads keyboard and mouse, set by ChangeKeys and set to null there when player 1
	/// is on a gamepad in the saved-settings path. RealStart enables mouse buttons on its GUI, and
	/// Update sends number-key toolbar uses through it rather than through player[i].
	/// </summary>
	public Agent keyboardPlayer;

	public CameraScript myCamera;

	/// <summary>
	/// Label that ChangeKeys writes for each slot, "Keyboard" or "Xbox". In the fallback path of
	/// ChangeKeys, controller1 decides whether gamepad players 2 to 4 take xbox2 to xbox4 or xbox1
	/// to xbox3.
	/// </summary>
	public string controller1;

	public string controller2;

	public string controller3;

	public string controller4;

	/// <summary>
	/// Default control schemes built in RealAwake2: keyboard uses Unity key names, each pad scheme
	/// names its own pad's Keys constants, and an empty string marks an action with no binding.
	/// Session data stores copies of these made by TransferToMyScheme, never the objects
	/// themselves.
	/// </summary>
	public ControllerScheme keyboard;

	public ControllerScheme xbox1;

	public ControllerScheme xbox2;

	public ControllerScheme xbox3;

	public ControllerScheme xbox4;
	
	/// <summary>
	/// Per-slot press flags in sets of three: pressed is true on the frame the Rewired action went
	/// down, released on the frame it went up, held while it is down. Update sets them in its
	/// gathering loop and clears them at the end of each slot's pass, except the attack and
	/// special-ability sets, which FixedUpdate clears.
	/// </summary>
	public bool[] pressedAttack;

	public bool[] releasedAttack;

	public bool[] heldAttack;
	
	public bool[] pressedCancel;

	public bool[] releasedCancel;

	public bool[] heldCancel;
	
	public bool[] pressedSpecialAbility;

	public bool[] releasedSpecialAbility;

	public bool[] heldSpecialAbility;
	
	public bool[] pressedInteract;

	public bool[] releasedInteract;

	public bool[] heldInteract;
	
	public bool[] pressedInventory;

	public bool[] releasedInventory;

	public bool[] heldInventory;

	public bool[] pressedQuests;

	public bool[] releasedQuests;

	public bool[] heldQuests;

	public bool[] pressedStats;

	public bool[] releasedStats;

	public bool[] heldStats;

	public bool[] pressedUseItem;

	public bool[] releasedUseItem;

	public bool[] heldUseItem;

	public bool[] pressedUseHealth;

	public bool[] releasedUseHealth;

	public bool[] heldUseHealth;

	public bool[] pressedItemA;

	public bool[] releasedItemA;

	public bool[] heldItemA;

	public bool[] pressedItemB;

	public bool[] releasedItemB;

	public bool[] heldItemB;

	public bool[] pressedItemX;

	public bool[] releasedItemX;

	public bool[] heldItemX;

	public bool[] pressedItemY;

	public bool[] releasedItemY;

	public bool[] heldItemY;

	public bool[] pressedItem1;
	public bool[] releasedItem1;
	public bool[] heldItem1;

	public bool[] pressedItem2;
	public bool[] releasedItem2;
	public bool[] heldItem2;

	public bool[] pressedItem3;
	public bool[] releasedItem3;
	public bool[] heldItem3;

	public bool[] pressedItem4;
	public bool[] releasedItem4;
	public bool[] heldItem4;

	public bool[] pressedItem5;
	public bool[] releasedItem5;
	public bool[] heldItem5;

	public bool[] pressedMenu;

	public bool[] releasedMenu;

	public bool[] heldMenu;

	public bool[] pressedChat;

	public bool[] pressedChatA;

	public bool[] pressedSelectUp;

	public bool[] pressedSelectDown;

	public bool[] pressedSelectLeft;

	public bool[] pressedSelectRight;

	public bool[] pressedSelectNext;

	public bool[] pressedSelectPrev;

	/// <summary>
	/// Keyboard movement buttons for a slot; on the keyboard path they are set false and then
	/// re-read every frame, so a released key reads false at once.
	/// </summary>
	public bool[] heldLeftK;

	public bool[] heldRightK;

	public bool[] heldUpK;

	public bool[] heldDownK;

	/// <summary>
	/// Movement axes read from MoveXJ and MoveYJ while a slot uses a gamepad. They are not reset on
	/// the keyboard path, so they keep their last gamepad value there.
	/// </summary>
	public float[] heldAxisX;

	public float[] heldAxisY;

	/// <summary>
	/// Flags shared by all slots that Update only sets for slot 0. The end-of-pass reset sits
	/// inside the per-slot loop, so once slot 0's pass has finished they read false for slots 1 to
	/// 3 in the same frame.
	/// </summary>
	public bool pressedShift;

	public bool pressedExtraInfo;

	public bool pressedTeleportToObjective;

	public bool pressed1;

	public bool pressed2;

	public bool pressed3;

	public bool pressed4;

	public bool pressed5;

	public bool pressed6;

	public bool pressed7;

	public bool pressed8;

	public bool pressed9;

	public bool pressed0;

	/// <summary>
	/// Set when the R key goes down while input is allowed, and cleared at the end of the same
	/// Update pass.
	/// </summary>
	public bool pressedR;

	public bool cycleUp;

	public bool cycleDown;

	/// <summary>
	/// Rewired action names per slot, built in RealAwake2 as a base name plus "K" for keyboard
	/// actions or "J" for joystick actions; Update passes them to GetButtonDown, GetButtonUp and
	/// GetButton.
	/// </summary>
	public string[] leftStr;

	public string[] rightStr;

	public string[] downStr;

	public string[] upStr;

	public string[] aimLeftStr;

	public string[] aimRightStr;

	public string[] aimDownStr;

	public string[] aimUpStr;
	
	public string[] selectLeftStr;

	public string[] selectRightStr;

	public string[] selectDownStr;

	public string[] selectUpStr;

	public string[] selectNextStr;

	public string[] selectPrevStr;

	public string[] attackStr;

	public string[] cancelStr;

	public string[] specialAbilityStr;

	public string[] interactStr;

	public string[] inventoryStr;

	public string[] questsStr;

	public string[] statsStr;

	public string[] useItemStr;

	public string[] useHealthStr;

	public string[] itemAStr;

	public string[] itemBStr;

	public string[] itemXStr;

	public string[] itemYStr;

	public string[] item1Str;
	public string[] item2Str;
	public string[] item3Str;
	public string[] item4Str;
	public string[] item5Str;

	public string[] menuJStr;

	public string[] chatStr;

	public string[] chatAStr;

	public float holdTime = 0.25f;

	/// <summary>
	/// True once something this frame consumed a right-click: the inventory interface, the
	/// world-space GUI or an inventory slot. While it is true, the right-click-closes-panels step
	/// in Update is skipped. Reset at the end of each slot's pass.
	/// </summary>
	public bool rightClickSuccess;

	/// <summary>
	/// Marks a slot whose gamepad D-pad just moved an inventory item into the toolbar, so the
	/// face-button item uses later in the same Update do not also fire; cleared at the end of the
	/// slot's pass.
	/// </summary>
	public bool[] justMovedToToolbar;

	/// <summary>
	/// Action names that keyCheck and keyCheckHeld compare with the requested action to decide
	/// whether it is an analog trigger. RealAwake2 sets every slot to "AttackJ" for the right
	/// trigger and "SpecialAbilityJ" for the left.
	/// </summary>
	public string[] rightTriggerKey;

	/// <summary>
	/// Trigger reading that keyCheck stored on its previous call, used to detect the moment a
	/// trigger crosses the 0.3 press threshold. Setting it to 0.31 blocks the next crossing until a
	/// reading at or below 0.3 is stored again.
	/// </summary>
	public float[] lastRightTriggerVal;

	public string[] leftTriggerKey;

	public float[] lastLeftTriggerVal;

	/// <summary>
	/// Hold timers per slot: 0 means no hold in progress, and a positive value means a press
	/// started it and Update adds real frame time while the button stays down. For example,
	/// interact held past 0.25 s shows the extra-info panel, and quests held past 0.4 s teleports
	/// to the objective.
	/// </summary>
	public float[] pressedInteractTime;

	public float[] pressedCancelTime;

	public float[] pressedQuestsTime;

	public float[] pressedSpecialAbilityTime;

	/// <summary>
	/// Face-button hold timers: a press sets 0.01, each held frame adds Time.deltaTime, and a
	/// release sets 0. The gamepad D-pad toolbar move also sets the timer for the same toolbar
	/// position back to 0.
	/// </summary>
	public float[] heldItemATime;

	public float[] heldItemBTime;

	public float[] heldItemXTime;

	public float[] heldItemYTime;

	/// <summary>
	/// Latches that make one pull of a trigger count as one press in keyCheck; set when a press is
	/// reported, and cleared once the trigger reading starts going back down.
	/// </summary>
	public bool[] initialPressAttackTrigger;

	public bool[] initialPressSpecialAbilityTrigger;

	/// <summary>
	/// Compass direction per slot produced by analogNEWSUpdate: "N", "E", "S", "W" or "None". A
	/// direction stays here for one frame per event, so readers see one step per stick push and one
	/// more per auto-repeat.
	/// </summary>
	public string[] analogNEWSDir;

	/// <summary>
	/// Per-slot step counter of analogNEWSUpdate. 0 means the stick is centred, and while it is
	/// non-zero the slot's helper coroutine keeps looping.
	/// </summary>
	public float[] analogNEWSTime;

	/// <summary>
	/// Debug commands read from Unity Input only while gc.debugControls is on and the level editor
	/// is closed; Update acts on them later in the same pass and clears them at its end.
	/// </summary>
	public bool pressedTeleport;

	public bool pressedTeleport2;

	public bool pressedZoomIn;

	public bool pressedZoomOut;

	public bool pressedPause;

	public bool pressedSlowMo1;

	public bool pressedSlowMo2;

	public bool pressedInvincible;

	public bool pressedInterfaceOff;

	public bool pressedNextLevel;

	public bool pressedIncreaseMusicVol;

	public bool pressedDecreaseMusicVol;

	/// <summary>
	/// Global lock set by SetCantPressGameplayButtons("All"). While it is true, Update skips its
	/// whole gathering block, pressButtonDown returns false unless a scrolling menu is open, the
	/// mouse helpers return false and keyCheck returns false.
	/// </summary>
	public bool cantPressButtons;

	/// <summary>
	/// Staged global block that Update tests with "== 0". FixedUpdate turns a 1 into 2 and a 2 into
	/// 0, so setting it to 1 blocks gameplay buttons until two fixed steps have passed; other
	/// values are left alone.
	/// </summary>
	public int cantPressGameplayButtons;

	/// <summary>
	/// Per-slot gameplay block: 1 while any cause array below holds 1 for that slot.
	/// SetCantPressGameplayButtons recomputes it whenever a cause changes, and a non-zero value
	/// stops Update from gathering gameplay presses for the slot.
	/// </summary>
	public int[] cantPressGameplayButtonsP;

	/// <summary>
	/// Per-slot menu block, written only through SetCantPressGameplayButtons("Menu"). The cause
	/// recompute never touches it, and it also stops the reduced input set Update reads while a
	/// slot is otherwise blocked.
	/// </summary>
	public int[] cantPressGameplayButtonsPB;

	/// <summary>
	/// One array per blocking cause, each entry 0 or 1 per slot; only SetCantPressGameplayButtons
	/// writes them and SetCanPressAllButtons clears them.
	/// </summary>
	public int[] cantPressGameplayButtonsDead;

	public int[] cantPressGameplayButtonsFrozen;

	public int[] cantPressGameplayButtonsEnraged;

	public int[] cantPressGameplayButtonsDizzy;

	public int[] cantPressGameplayButtonsDizzyB;

	public int[] cantPressGameplayButtonsElectrocuted;
	
	public int[] cantPressGameplayButtonsBite;

	public int[] cantPressGameplayButtonsTeleport;

	public int[] cantPressGameplayButtonsTrip;

	public int[] cantPressGameplayButtonsJump;

	public int[] cantPressGameplayButtonsFellInHole;

	public int[] cantPressGameplayButtonsCharge;

	public int[] cantPressGameplayButtonsCinematics;

	public int[] cantPressGameplayButtonsChatlog;

	public int[] cantPressGameplayButtonsAttract;

	/// <summary>
	/// Button prompt sprites for gamepad UI, chosen in RealAwake2 from gr.gamepadButtons according
	/// to the platform build and the saved button-image setting.
	/// </summary>
	public Sprite buttonA;
	public Sprite buttonB;
	public Sprite buttonX;
	public Sprite buttonY;
	public Sprite buttonDPad;
	public Sprite buttonAnalogL;
	public Sprite buttonAnalogR;
	public Sprite buttonStart;
	public Sprite buttonBack;
	public Sprite buttonRB;
	public Sprite buttonLB;
	public Sprite buttonRT;
	public Sprite buttonLT;
	public Sprite buttonClear;

	/// <summary>
	/// Idle time in demo mode, counted in real seconds. Any key or pad button resets it, and Update
	/// restarts the game once it reaches 90 outside an Attract level.
	/// </summary>
	public float timeUntilTimeout;

	/// <summary>
	/// Raised by the slot's helper coroutine every 0.17 real seconds while the stick is off centre;
	/// analogNEWSUpdate consumes it to emit the direction again, which gives the stick its
	/// auto-repeat.
	/// </summary>
	bool[] doAnalogNewsChange;

	/// <summary>
	/// Per-slot flag a helper coroutine sets while it loops. analogNEWSUpdate clears it just before
	/// replacing the helper, and a helper only raises doAnalogNewsChange while it is true.
	/// </summary>
	bool[] analogNewsUpdateHelperRunning;

	/// <summary>
	/// True after analogNEWSUpdate has started a new stick push and before it has emitted that
	/// push's first direction.
	/// </summary>
	bool[] startedNewAnalogNEWS;

	public Rewired.Player systemPlayer;
	/// <summary>
	/// Rewired players 0 to 3, one per slot, fetched in RealAwake2; systemPlayer is Rewired's
	/// system player. Most methods index this array without a null check, so they assume RealAwake2
	/// has reached this point.
	/// </summary>
	public Rewired.Player[] rewiredPlayer;

	/// <summary>
	/// When true, SetInGameControllers2 reloads the default joystick, keyboard and mouse maps for
	/// all four Rewired players; demo mode instead always reloads only the joystick maps.
	/// </summary>
	public bool resetControls;
	/// <summary>
	/// Real seconds left in the right-click cooldown. Update starts it at 0.1 on a right-click and
	/// clears cantRightClick when it runs out.
	/// </summary>
	public float timeSinceLastRightClick;
	/// <summary>
	/// True during the right-click cooldown. mouseButtonDown(1) returns false and keyboard
	/// special-ability presses are ignored while it is set.
	/// </summary>
	public bool cantRightClick = false;
	/// <summary>
	/// When true, SetInGameControllers2 strips joysticks from all four Rewired players and hands
	/// them out again from the saved joystick assignments.
	/// </summary>
	public bool changingKeyboardGamepad = false;
	/// <summary>
	/// True for about 0.1 s plus one frame after the window regains focus while player 1 uses the
	/// keyboard; ApplicationJustFocused sets and clears it.
	/// </summary>
	public bool applicationJustFocused = false;

	bool realStarted = false;

	/// <summary>
	/// One guard per slot so only one analogNEWSUpdate loop runs for that slot: the first call sets
	/// it, and later calls for the slot find it set and end at once.
	/// </summary>
	public bool analogNewsUpdating1;
	public bool analogNewsUpdating2;
	public bool analogNewsUpdating3;
	public bool analogNewsUpdating4;

	/// <summary>
	/// Handles of the running helper coroutines, kept so analogNEWSUpdate can stop an old helper
	/// before starting a fresh one.
	/// </summary>
	private Coroutine analogNewsUpdateHelperCoroutine;
	private Coroutine analogNewsUpdateHelper2Coroutine;
	private Coroutine analogNewsUpdateHelper3Coroutine;
	private Coroutine analogNewsUpdateHelper4Coroutine;

	/// <summary>
	/// Picks which half of keyCheck and keyCheckHeld runs: true uses a single Joy axis 3 where
	/// negative is the right trigger and positive the left, false uses Rewired's AttackTriggerJ and
	/// LeftTrigger axes. It starts false and nothing in this class changes it.
	/// </summary>
	bool alternativeTriggerMode = false;

	/// <summary>
	/// SFX volume saved when the window loses focus, so OnApplicationFocus can restore it when
	/// focus returns.
	/// </summary>
	float soundEffectVol;

	/// <summary>
	/// Runs when the component loads; GameController.gameController must already exist or reading
	/// gameResources throws.
	/// </summary>
	void Awake()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
	}

	/// <summary>
	/// Entry point other code calls to begin setup; the work runs as a coroutine because it has to
	/// wait for the player agents to exist.
	/// </summary>
	public void RealAwake()
	{
		StartCoroutine(RealAwake2());
	}

	private IEnumerator RealAwake2()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
		// Waits frame by frame until the agents the mode needs exist: player 1 always, player 2 in
		// coop or four-player, players 3 and 4 only in four-player. If an agent never appears the
		// coroutine waits forever and none of the setup below runs.
		while (gc.playerAgent == null)
		{
			yield return null;
		}
		if (gc.coopMode || gc.fourPlayerMode)
		{
			while (gc.playerAgent2 == null)
			{
				yield return null;
			}
		}
		if (gc.fourPlayerMode)
		{
			while (gc.playerAgent3 == null)
			{
				yield return null;
			}
			while (gc.playerAgent4 == null)
			{
				yield return null;
			}
		}
		
		// Rewired player ids 0 to 3 map straight onto slots 0 to 3, and every later index into
		// rewiredPlayer relies on that order.
		rewiredPlayer = new Rewired.Player[4];
		systemPlayer = Rewired.ReInput.players.SystemPlayer;
		rewiredPlayer[0] = Rewired.ReInput.players.GetPlayer(0);
		rewiredPlayer[1] = Rewired.ReInput.players.GetPlayer(1);
		rewiredPlayer[2] = Rewired.ReInput.players.GetPlayer(2);
		rewiredPlayer[3] = Rewired.ReInput.players.GetPlayer(3);
		foreach (Rewired.InputAction actionM in Rewired.ReInput.mapping.Actions)
		{
		}

		
		// Fixed slot counts: four players and five entries for the block arrays. Everything below
		// allocates fresh arrays, so running RealAwake again drops all pending press flags, timers
		// and block states.
		players = 4;
		playersWithClients = 5;
		inventory = new GameObject[players];
		mainGUI = new MainGUI[players];
		worldSpaceGUI = new WorldSpaceGUI[players];
		invInterface = new InvInterface[players];
		player = new Agent[players];
		pressedAttack = new bool[players];
		releasedAttack = new bool[players];
		heldAttack = new bool[players];
		pressedCancel = new bool[players];
		releasedCancel = new bool[players];
		heldCancel = new bool[players];
		pressedSpecialAbility = new bool[players];
		releasedSpecialAbility = new bool[players];
		heldSpecialAbility = new bool[players];
		pressedInteract = new bool[players];
		releasedInteract = new bool[players];
		heldInteract = new bool[players];
		pressedInventory = new bool[players];
		releasedInventory = new bool[players];
		heldInventory = new bool[players];
		pressedQuests = new bool[players];
		releasedQuests = new bool[players];
		heldQuests = new bool[players];
		pressedStats = new bool[players];
		releasedStats = new bool[players];
		heldStats = new bool[players];
		pressedUseItem = new bool[players];
		releasedUseItem = new bool[players];
		heldUseItem = new bool[players];
		pressedUseHealth = new bool[players];
		releasedUseHealth = new bool[players];
		heldUseHealth = new bool[players];
		pressedItemA = new bool[players];
		releasedItemA = new bool[players];
		heldItemA = new bool[players];
		pressedItemB = new bool[players];
		releasedItemB = new bool[players];
		heldItemB = new bool[players];
		pressedItemX = new bool[players];
		releasedItemX = new bool[players];
		heldItemX = new bool[players];
		pressedItemY = new bool[players];
		releasedItemY = new bool[players];
		heldItemY = new bool[players];
		pressedItem1 = new bool[players];
		releasedItem1 = new bool[players];
		heldItem1 = new bool[players];
		pressedItem2 = new bool[players];
		releasedItem2 = new bool[players];
		heldItem2 = new bool[players];
		pressedItem3 = new bool[players];
		releasedItem3 = new bool[players];
		heldItem3 = new bool[players];
		pressedItem4 = new bool[players];
		releasedItem4 = new bool[players];
		heldItem4 = new bool[players];
		pressedItem5 = new bool[players];
		releasedItem5 = new bool[players];
		heldItem5 = new bool[players];
		pressedMenu = new bool[players];
		releasedMenu = new bool[players];
		heldMenu = new bool[players];
		pressedChat = new bool[players];
		pressedChatA = new bool[players];
		pressedSelectUp = new bool[players];
		pressedSelectDown = new bool[players];
		pressedSelectLeft = new bool[players];
		pressedSelectRight = new bool[players];
		pressedSelectNext = new bool[players];
		pressedSelectPrev = new bool[players];
		heldLeftK = new bool[players];
		heldRightK = new bool[players];
		heldUpK = new bool[players];
		heldDownK = new bool[players];
		heldAxisX = new float[players];
		heldAxisY = new float[players];
		justMovedToToolbar = new bool[players];
		rightTriggerKey = new string[players];
		lastRightTriggerVal = new float[players];
		leftTriggerKey = new string[players];
		lastLeftTriggerVal = new float[players];
		pressedInteractTime = new float[players];
		pressedCancelTime = new float[players];
		pressedQuestsTime = new float[players];
		pressedSpecialAbilityTime = new float[players];
		heldItemATime = new float[players];
		heldItemBTime = new float[players];
		heldItemXTime = new float[players];
		heldItemYTime = new float[players];
		initialPressAttackTrigger = new bool[players];
		initialPressSpecialAbilityTrigger = new bool[players];
		analogNEWSDir = new string[players];
		analogNEWSTime = new float[players];
		cantPressGameplayButtonsP = new int[playersWithClients];
		cantPressGameplayButtonsPB = new int[playersWithClients];
		cantPressGameplayButtonsDead = new int[playersWithClients];
		cantPressGameplayButtonsFrozen = new int[playersWithClients];
		cantPressGameplayButtonsEnraged = new int[playersWithClients];
		cantPressGameplayButtonsDizzy = new int[playersWithClients];
		cantPressGameplayButtonsDizzyB = new int[playersWithClients];
		cantPressGameplayButtonsElectrocuted = new int[playersWithClients];
		cantPressGameplayButtonsBite = new int[playersWithClients];
		cantPressGameplayButtonsTeleport = new int[playersWithClients];
		cantPressGameplayButtonsTrip = new int[playersWithClients];
		cantPressGameplayButtonsJump = new int[playersWithClients];
		cantPressGameplayButtonsFellInHole = new int[playersWithClients];
		cantPressGameplayButtonsCharge = new int[playersWithClients];
		cantPressGameplayButtonsCinematics = new int[playersWithClients];
		cantPressGameplayButtonsChatlog = new int[playersWithClients];
		cantPressGameplayButtonsAttract = new int[playersWithClients];

		// Builds the built-in default schemes. Session data only takes copies of them when nothing
		// is saved yet, so these objects stay unchanged for the reset path of ChangeKeys.
		keyboard = new ControllerScheme();
		xbox1 = new ControllerScheme();
		xbox2 = new ControllerScheme();
		xbox3 = new ControllerScheme();
		xbox4 = new ControllerScheme();

		keyboard.leftKey = "A";
		keyboard.rightKey = "D";
		keyboard.downKey = "S";
		keyboard.upKey = "W";
		keyboard.aimLeftKey = "";
		keyboard.aimRightKey = "";
		keyboard.aimDownKey = "";
		keyboard.aimUpKey = "";
		keyboard.selectLeftKey = "";
		keyboard.selectRightKey = "";
		keyboard.selectDownKey = "";
		keyboard.selectUpKey = "";
		keyboard.selectNext = "Mouse Wheel Down";
		keyboard.selectPrev = "Mouse Wheel Up";
		keyboard.attack = "Mouse0";
		keyboard.cancel = "Mouse1";
		keyboard.specialAbility = "Mouse1";
		keyboard.interact = "E";
		keyboard.inventory = "Q";
		keyboard.quests = "Tab";
		keyboard.stats = "R";
		keyboard.useItem = "";
		keyboard.useHealth = "F";
		keyboard.itemA = "";
		keyboard.itemB = "";
		keyboard.itemX = "";
		keyboard.itemY = "";
		keyboard.item1 = "Alpha1";
		keyboard.item2 = "Alpha2";
		keyboard.item3 = "Alpha3";
		keyboard.item4 = "Alpha4";
		keyboard.item5 = "Alpha5";

		// The four pad schemes share one layout and differ only in which pad's Keys constants they
		// name; the face buttons double as item buttons A, B, X and Y, and the number-key items
		// are unbound.
		xbox1.leftKey = Keys.Xbox1LStickLeft;
		xbox1.rightKey = Keys.Xbox1LStickRight;
		xbox1.downKey = Keys.Xbox1LStickDown;
		xbox1.upKey = Keys.Xbox1LStickUp;
		xbox1.aimLeftKey = Keys.Xbox1RStickLeft;
		xbox1.aimRightKey = Keys.Xbox1RStickRight;
		xbox1.aimDownKey = Keys.Xbox1RStickDown;
		xbox1.aimUpKey = Keys.Xbox1RStickUp;
		xbox1.selectLeftKey = Keys.Xbox1DPadLeft;
		xbox1.selectRightKey = Keys.Xbox1DPadRight;
		xbox1.selectDownKey = Keys.Xbox1DPadDown;
		xbox1.selectUpKey = Keys.Xbox1DPadUp;
		xbox1.attack = Keys.Xbox1TriggerRight;
		xbox1.cancel = Keys.Xbox1B;
		xbox1.interact = Keys.Xbox1A;
		xbox1.inventory = Keys.Xbox1X;
		xbox1.quests = Keys.Xbox1Y;
		xbox1.stats = Keys.Xbox1Back;
		xbox1.useItem = "";
		xbox1.specialAbility = Keys.Xbox1TriggerLeft;
		xbox1.itemA = Keys.Xbox1A;
		xbox1.itemB = Keys.Xbox1B;
		xbox1.itemX = Keys.Xbox1X;
		xbox1.itemY = Keys.Xbox1Y;
		xbox1.menu = Keys.Xbox1Start;
		xbox1.item1 = "";
		xbox1.item2 = "";
		xbox1.item3 = "";
		xbox1.item4 = "";
		xbox1.item5 = "";
		xbox1.selectNext = Keys.Xbox1BumperRight;
		xbox1.selectPrev = Keys.Xbox1BumperLeft;

		xbox2.leftKey = Keys.Xbox2LStickLeft;
		xbox2.rightKey = Keys.Xbox2LStickRight;
		xbox2.downKey = Keys.Xbox2LStickDown;
		xbox2.upKey = Keys.Xbox2LStickUp;
		xbox2.aimLeftKey = Keys.Xbox2RStickLeft;
		xbox2.aimRightKey = Keys.Xbox2RStickRight;
		xbox2.aimDownKey = Keys.Xbox2RStickDown;
		xbox2.aimUpKey = Keys.Xbox2RStickUp;
		xbox2.selectLeftKey = Keys.Xbox2DPadLeft;
		xbox2.selectRightKey = Keys.Xbox2DPadRight;
		xbox2.selectDownKey = Keys.Xbox2DPadDown;
		xbox2.selectUpKey = Keys.Xbox2DPadUp;
		xbox2.attack = Keys.Xbox2TriggerRight;
		xbox2.cancel = Keys.Xbox2B;
		xbox2.interact = Keys.Xbox2A;
		xbox2.inventory = Keys.Xbox2X;
		xbox2.quests = Keys.Xbox2Y;
		xbox2.stats = Keys.Xbox2Back;
		xbox2.useItem = "";
		xbox2.specialAbility = Keys.Xbox2TriggerLeft;
		xbox2.itemA = Keys.Xbox2A;
		xbox2.itemB = Keys.Xbox2B;
		xbox2.itemX = Keys.Xbox2X;
		xbox2.itemY = Keys.Xbox2Y;
		xbox2.menu = Keys.Xbox2Start;
		xbox2.item1 = "";
		xbox2.item2 = "";
		xbox2.item3 = "";
		xbox2.item4 = "";
		xbox2.item5 = "";
		xbox2.selectNext = Keys.Xbox2BumperRight;
		xbox2.selectPrev = Keys.Xbox2BumperLeft;

		xbox3.leftKey = Keys.Xbox3LStickLeft;
		xbox3.rightKey = Keys.Xbox3LStickRight;
		xbox3.downKey = Keys.Xbox3LStickDown;
		xbox3.upKey = Keys.Xbox3LStickUp;
		xbox3.aimLeftKey = Keys.Xbox3RStickLeft;
		xbox3.aimRightKey = Keys.Xbox3RStickRight;
		xbox3.aimDownKey = Keys.Xbox3RStickDown;
		xbox3.aimUpKey = Keys.Xbox3RStickUp;
		xbox3.selectLeftKey = Keys.Xbox3DPadLeft;
		xbox3.selectRightKey = Keys.Xbox3DPadRight;
		xbox3.selectDownKey = Keys.Xbox3DPadDown;
		xbox3.selectUpKey = Keys.Xbox3DPadUp;
		xbox3.attack = Keys.Xbox3TriggerRight;
		xbox3.cancel = Keys.Xbox3B;
		xbox3.interact = Keys.Xbox3A;
		xbox3.inventory = Keys.Xbox3X;
		xbox3.quests = Keys.Xbox3Y;
		xbox3.stats = Keys.Xbox3Back;
		xbox3.useItem = "";
		xbox3.specialAbility = Keys.Xbox3TriggerLeft;
		xbox3.itemA = Keys.Xbox3A;
		xbox3.itemB = Keys.Xbox3B;
		xbox3.itemX = Keys.Xbox3X;
		xbox3.itemY = Keys.Xbox3Y;
		xbox3.menu = Keys.Xbox3Start;
		xbox3.item1 = "";
		xbox3.item2 = "";
		xbox3.item3 = "";
		xbox3.item4 = "";
		xbox3.item5 = "";
		xbox3.selectNext = Keys.Xbox3BumperRight;
		xbox3.selectPrev = Keys.Xbox3BumperLeft;

		xbox4.leftKey = Keys.Xbox4LStickLeft;
		xbox4.rightKey = Keys.Xbox4LStickRight;
		xbox4.downKey = Keys.Xbox4LStickDown;
		xbox4.upKey = Keys.Xbox4LStickUp;
		xbox4.aimLeftKey = Keys.Xbox4RStickLeft;
		xbox4.aimRightKey = Keys.Xbox4RStickRight;
		xbox4.aimDownKey = Keys.Xbox4RStickDown;
		xbox4.aimUpKey = Keys.Xbox4RStickUp;
		xbox4.selectLeftKey = Keys.Xbox4DPadLeft;
		xbox4.selectRightKey = Keys.Xbox4DPadRight;
		xbox4.selectDownKey = Keys.Xbox4DPadDown;
		xbox4.selectUpKey = Keys.Xbox4DPadUp;
		xbox4.attack = Keys.Xbox4TriggerRight;
		xbox4.cancel = Keys.Xbox4B;
		xbox4.interact = Keys.Xbox4A;
		xbox4.inventory = Keys.Xbox4X;
		xbox4.quests = Keys.Xbox4Y;
		xbox4.stats = Keys.Xbox4Back;
		xbox4.useItem = "";
		xbox4.specialAbility = Keys.Xbox4TriggerLeft;
		xbox4.itemA = Keys.Xbox4A;
		xbox4.itemB = Keys.Xbox4B;
		xbox4.itemX = Keys.Xbox4X;
		xbox4.itemY = Keys.Xbox4Y;
		xbox4.menu = Keys.Xbox4Start;
		xbox4.item1 = "";
		xbox4.item2 = "";
		xbox4.item3 = "";
		xbox4.item4 = "";
		xbox4.item5 = "";
		xbox4.selectNext = Keys.Xbox4BumperRight;
		xbox4.selectPrev = Keys.Xbox4BumperLeft;

		// Starts joystick assignment now; the coroutine itself waits for early level loading to
		// complete unless the title screen is up.
		SetInGameControllers();
		
		// Fills session defaults only when nothing is saved: player 1 starts on gamepad on console
		// builds and on keyboard elsewhere, player 2 always on gamepad, and missing schemes are
		// copied from the defaults built above.
		if (gc.sessionDataBig.player1Controller == null)
		{
			if (gc.consoleVersion)
			{
				gc.sessionDataBig.player1Controller = "Gamepad";
			}
			else
			{
				gc.sessionDataBig.player1Controller = "Keyboard";
			}
		}
		if (gc.sessionDataBig.player2Controller == null)
		{
			gc.sessionDataBig.player2Controller = "Gamepad";
		}
		if (gc.sessionDataBig.player1Keyboard == null)
		{
			gc.sessionDataBig.player1Keyboard = TransferToMyScheme(keyboard);
		}
		if (gc.sessionDataBig.player1Gamepad == null)
		{
			gc.sessionDataBig.player1Gamepad = TransferToMyScheme(xbox1);
		}
		if (gc.sessionDataBig.player2Gamepad == null)
		{
			gc.sessionDataBig.player2Gamepad = TransferToMyScheme(xbox2);
		}
		// In four-player mode the schemes for players 3 and 4 are replaced with fresh copies of
		// the defaults on every run, unlike the saved-only-if-missing entries above.
		if (gc.fourPlayerMode)
		{
			gc.sessionDataBig.player3Gamepad = TransferToMyScheme(xbox3);
			gc.sessionDataBig.player4Gamepad = TransferToMyScheme(xbox4);
		}
		
		// Tells keyCheck and keyCheckHeld which action names belong to the right and the left
		// trigger for each slot.
		rightTriggerKey[0] = "AttackJ";
		rightTriggerKey[1] = "AttackJ";
		rightTriggerKey[2] = "AttackJ";
		rightTriggerKey[3] = "AttackJ";
		leftTriggerKey[0] = "SpecialAbilityJ";
		leftTriggerKey[1] = "SpecialAbilityJ";
		leftTriggerKey[2] = "SpecialAbilityJ";
		leftTriggerKey[3] = "SpecialAbilityJ";

		// Agents 3 and 4, and agent 2 outside coop, can be null here; later code reaches them only
		// for slots the current mode marks as active.
		player[0] = gc.playerAgent;
		player[1] = gc.playerAgent2;
		player[2] = gc.playerAgent3;
		player[3] = gc.playerAgent4;
		
		// Every prompt sprite starts as buttonClear and then one set replaces them. The tests run
		// in order: Switch build, saved image setting "NintendoSwitch", PS4 build or "PlayStation"
		// setting, Xbox build or "XboxOne" setting, otherwise the generic set. The
		// "NintendoSwitch" setting uses the same sprites as the Switch build with A and B, and X
		// and Y, exchanged.
		buttonA = buttonClear;
		buttonB = buttonClear;
		buttonX = buttonClear;
		buttonY = buttonClear;
		buttonDPad = buttonClear;
		buttonAnalogL = buttonClear;
		buttonAnalogR = buttonClear;
		buttonStart = buttonClear;
		buttonBack = buttonClear;
		buttonLB = buttonClear;
		buttonRB = buttonClear;
		buttonLT = buttonClear;
		buttonRT = buttonClear;
		if (gc.switchVersion) 
		{
			buttonA = gr.gamepadButtons[14];
			buttonB = gr.gamepadButtons[15];
			buttonX = gr.gamepadButtons[16];
			buttonY = gr.gamepadButtons[17];
			buttonDPad = gr.gamepadButtons[38];
			buttonAnalogL = gr.gamepadButtons[6];
			buttonAnalogR = gr.gamepadButtons[7];
			buttonStart = gr.gamepadButtons[19];
			buttonBack = gr.gamepadButtons[18];
			buttonLB = gr.gamepadButtons[20];
			buttonRB = gr.gamepadButtons[21];
			buttonLT = gr.gamepadButtons[22];
			buttonRT = gr.gamepadButtons[23];
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "NintendoSwitch") 
		{
			buttonA = gr.gamepadButtons[15];
			buttonB = gr.gamepadButtons[14];
			buttonX = gr.gamepadButtons[17];
			buttonY = gr.gamepadButtons[16];
			buttonDPad = gr.gamepadButtons[38];
			buttonAnalogL = gr.gamepadButtons[6];
			buttonAnalogR = gr.gamepadButtons[7];
			buttonStart = gr.gamepadButtons[19];
			buttonBack = gr.gamepadButtons[18];
			buttonLB = gr.gamepadButtons[20];
			buttonRB = gr.gamepadButtons[21];
			buttonLT = gr.gamepadButtons[22];
			buttonRT = gr.gamepadButtons[23];
		}
		else if (gc.ps4Version || gc.sessionDataBig.buttonImagesG1 == "PlayStation") 
		{
			buttonA = gr.gamepadButtons[24];
			buttonB = gr.gamepadButtons[25];
			buttonX = gr.gamepadButtons[26];
			buttonY = gr.gamepadButtons[27];
			buttonDPad = gr.gamepadButtons[41];
			buttonAnalogL = gr.gamepadButtons[6];
			buttonAnalogR = gr.gamepadButtons[7];
			buttonStart = gr.gamepadButtons[29];
			buttonBack = gr.gamepadButtons[28];
			buttonLB = gr.gamepadButtons[30];
			buttonRB = gr.gamepadButtons[31];
			buttonLT = gr.gamepadButtons[32];
			buttonRT = gr.gamepadButtons[33];
		}
		else if (gc.xboxVersion || gc.sessionDataBig.buttonImagesG1 == "XboxOne") 
		{
			buttonA = gr.gamepadButtons[34];
			buttonB = gr.gamepadButtons[35];
			buttonX = gr.gamepadButtons[36];
			buttonY = gr.gamepadButtons[37];
			buttonDPad = gr.gamepadButtons[4];
			buttonAnalogL = gr.gamepadButtons[6];
			buttonAnalogR = gr.gamepadButtons[7];
			buttonStart = gr.gamepadButtons[40];
			buttonBack = gr.gamepadButtons[39];
			buttonLB = gr.gamepadButtons[10];
			buttonRB = gr.gamepadButtons[11];
			buttonLT = gr.gamepadButtons[12];
			buttonRT = gr.gamepadButtons[13];
		}
		else
		{
			buttonA = gr.gamepadButtons[0];
			buttonB = gr.gamepadButtons[1];
			buttonX = gr.gamepadButtons[2];
			buttonY = gr.gamepadButtons[3];
			buttonDPad = gr.gamepadButtons[4];
			buttonAnalogL = gr.gamepadButtons[6];
			buttonAnalogR = gr.gamepadButtons[7];
			buttonStart = gr.gamepadButtons[9];
			buttonBack = gr.gamepadButtons[8];
			buttonLB = gr.gamepadButtons[10];
			buttonRB = gr.gamepadButtons[11];
			buttonLT = gr.gamepadButtons[12];
			buttonRT = gr.gamepadButtons[13];
		}
		// Every branch above overwrites all thirteen sprites, so the buttonClear copies only
		// matter for a sprite a branch leaves out; buttonClear itself takes its gr.gui sprite
		// here, after those copies.
		buttonClear = gr.gui[0];

		leftStr = new string[players];
		rightStr = new string[players];
		downStr = new string[players];
		upStr = new string[players];
		aimLeftStr = new string[players];
		aimRightStr = new string[players];
		aimDownStr = new string[players];
		aimUpStr = new string[players];
		selectLeftStr = new string[players];
		selectRightStr = new string[players];
		selectDownStr = new string[players];
		selectUpStr = new string[players];
		selectNextStr = new string[players];
		selectPrevStr = new string[players];
		attackStr = new string[players];
		cancelStr = new string[players];
		specialAbilityStr = new string[players];
		interactStr = new string[players];
		inventoryStr = new string[players];
		questsStr = new string[players];
		statsStr = new string[players];
		useItemStr = new string[players];
		useHealthStr = new string[players];
		itemAStr = new string[players];
		itemBStr = new string[players];
		itemXStr = new string[players];
		itemYStr = new string[players];
		item1Str = new string[players];
		item2Str = new string[players];
		item3Str = new string[players];
		item4Str = new string[players];
		item5Str = new string[players];
		menuJStr = new string[players];
		chatStr = new string[players];
		chatAStr = new string[players];
		// Builds each slot's action names. Slot 0 gets the "K" suffix when player 1's
		// controllerTypeSpecific is "Keyboard" and "J" otherwise; slots 1 to 3 always get "J". For
		// example, slot 0 on keyboard reads "AttackK" and slot 2 reads "AttackJ". The four Select
		// direction names are fixed to the J versions for every slot.
		for (int j = 0; j < players; j++)
		{
			string str = "";
			if (j == 0 )
			{
				if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
				{
					str = "K";
				}
				else
				{
					str = "J";
				}
			}
			else
			{
				str = "J";
			}
			leftStr[j] = "Left" + str;
			rightStr[j] = "Right" + str;
			downStr[j] = "Down" + str;
			upStr[j] = "Up" + str;
			aimLeftStr[j] = "AimLeft" + str;
			aimRightStr[j] = "AimRight" + str;
			aimDownStr[j] = "AimDown" + str;
			aimUpStr[j] = "AimUp" + str;
			selectLeftStr[j] = "SelectLeftJ";
			selectRightStr[j] = "SelectRightJ";
			selectDownStr[j] = "SelectDownJ";
			selectUpStr[j] = "SelectUpJ";
			selectNextStr[j] = "SelectNext" + str;
			selectPrevStr[j] = "SelectPrev" + str;
			attackStr[j] = "Attack" + str;
			cancelStr[j] = "Cancel" + str;
			specialAbilityStr[j] = "SpecialAbility" + str;
			interactStr[j] = "Interact" + str;
			inventoryStr[j] = "Inventory" + str;
			questsStr[j] = "Quests" + str;
			statsStr[j] = "Stats" + str;
			useItemStr[j] = "UseItem" + str;
			useHealthStr[j] = "UseHealth" + str;
			itemAStr[j] = "ItemA" + str;
			itemBStr[j] = "ItemB" + str;
			itemXStr[j] = "ItemX" + str;
			itemYStr[j] = "ItemY" + str;
			item1Str[j] = "Item1" + str;
			item2Str[j] = "Item2" + str;
			item3Str[j] = "Item3" + str;
			item4Str[j] = "Item4" + str;
			item5Str[j] = "Item5" + str;
			menuJStr[j] = "MenuJ" + str;
			chatStr[j] = "Chat" + str;
			chatAStr[j] = "ChatA" + str;
		}
		// The stick-direction state is sized four directly rather than from players.
		doAnalogNewsChange = new bool[4];
		analogNewsUpdateHelperRunning = new bool[4];
		startedNewAnalogNEWS = new bool[4];
	}

	/// <summary>
	/// Re-reads the agents into player without reallocating any other state, for use after the
	/// agents have been replaced.
	/// </summary>
	public void RealAwakeB()
	{
		StartCoroutine(RealAwakeB2());
	}

	private IEnumerator RealAwakeB2()
	{
		// Same waits as RealAwake2; player must already exist, so RealAwake2 has to have run once
		// before this.
		while (gc.playerAgent == null)
		{
			yield return null;
		}
		if (gc.coopMode || gc.fourPlayerMode)
		{
			while (gc.playerAgent2 == null)
			{
				yield return null;
			}
		}
		if (gc.fourPlayerMode)
		{
			while (gc.playerAgent3 == null)
			{
				yield return null;
			}
			while (gc.playerAgent4 == null)
			{
				yield return null;
			}
		}

		player[0] = gc.playerAgent;
		player[1] = gc.playerAgent2;
		player[2] = gc.playerAgent3;
		player[3] = gc.playerAgent4;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Binds each active slot: ChangeKeys sets its controller type and keyboardPlayer, then the
	/// slot's inventory and GUI references are cached. player[i] must be set for every active slot,
	/// so RealAwake2 or RealAwakeB2 has to have finished first.
	/// </summary>
	public void RealStart()
	{
		realStarted = true;
		for (int i = 0; i < players; i++)
		{
			// Active-slot rule used throughout the class: slot 0 always, slot 1 in coop, and every
			// slot in four-player mode.
			if (i == 0 || (gc.coopMode && i <= 1) || gc.fourPlayerMode)
			{
				ChangeKeys(i + 1, player[i].controllerTypeSpecific, false);
				inventory[i] = player[i].inventory.gameObject;
				mainGUI[i] = player[i].mainGUI;
				worldSpaceGUI[i] = player[i].worldSpaceGUI;
				invInterface[i] = mainGUI[i].invInterface;
			}
		}
		
		myCamera = gc.cameraScript;
		// keyboardPlayer was set by the ChangeKeys calls in the loop above, so this check has to
		// come after that loop.
		if (keyboardPlayer != null)  //Enables mouse-oriented buttons for keyboard players
		{	
			foreach (Transform child in keyboardPlayer.mainGUI.transform)
			{
				if (child.gameObject.name == "InvButton" || child.gameObject.name == "QuestButton" || child.gameObject.name == "CharacterButton")
				{
					child.GetComponent<Button>().interactable = true;
				}
			}
		}
	}

	/// <summary>
	/// Title-screen assignment: Rewired player n takes joystick n when at least n + 1 pads are
	/// connected, and each gets its Gamepad/Default joystick maps enabled. Player 0 keeps any
	/// controllers it already had, while players 1 to 3 are emptied first. The true passed to
	/// AddController removes that joystick from any other Rewired player.
	/// </summary>
	public void SetTitleControllers()
	{
		if (Rewired.ReInput.controllers.joystickCount > 0)
		{
			if (Rewired.ReInput.controllers.Joysticks[0] != null)
			{
				rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[0], true);
			}
		}
		rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");

		rewiredPlayer[1].controllers.ClearAllControllers();
		if (Rewired.ReInput.controllers.joystickCount > 1)
		{
			if (Rewired.ReInput.controllers.Joysticks[1] != null)
			{
				rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[1], true);
			}
		}
		rewiredPlayer[1].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");

		rewiredPlayer[2].controllers.ClearAllControllers();
		if (Rewired.ReInput.controllers.joystickCount > 2)
		{
			if (Rewired.ReInput.controllers.Joysticks[2] != null)
			{
				rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[2], true);
			}
		}
		rewiredPlayer[2].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");

		rewiredPlayer[3].controllers.ClearAllControllers();
		if (Rewired.ReInput.controllers.joystickCount > 3)
		{
			if (Rewired.ReInput.controllers.Joysticks[3] != null)
			{
				rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[3], true);
			}
		}
		rewiredPlayer[3].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
	}

	public void SetInGameControllers()
	{
		StartCoroutine(SetInGameControllers2());
	}

	/// <summary>
	/// Hands joysticks to the four Rewired players for gameplay. It waits for early level loading
	/// (outside the title screen) and for rewiredPlayer[0], then enables either the Keyboard or the
	/// Gamepad map category for Rewired player 0 depending on player 1's controller setting, and
	/// assigns pads to the others.
	/// </summary>
	private IEnumerator SetInGameControllers2()
	{
		bool usingFix = false;
		if (!gc.menuGUI.titleScreen)
		{
			while (!gc.loadCompleteEarly)
			{
				yield return null;
			}
		}
		while (rewiredPlayer[0] == null)
		{
			yield return null;
		}

		// Both Default map categories are switched off first, so only the Keyboard or Gamepad
		// category enabled next is live for Rewired player 0.
		rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Keyboard, "Default", "Default");
		rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Default", "Default");
		
		// Player 1 counts as keyboard when either the agent's specific type or the saved session
		// setting says "Keyboard"; in debug mode the two are then forced to agree.
		if (gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
		{
			if (usingFix)
			{
				Debug.Log("F1");
			}
			rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Keyboard, "Keyboard", "Default");
			rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
			if (gc.debugMode)
			{
				gc.playerAgent.controllerTypeSpecific = "Keyboard";
				gc.sessionDataBig.player1Controller = "Keyboard";
			}
		}
		else
		{
			if (usingFix)
			{
				Debug.Log("F2");
			}
			rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Keyboard, "Keyboard", "Default");
			rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
			if (gc.debugMode)
			{
				gc.playerAgent.controllerTypeSpecific = "Gamepad";
				gc.sessionDataBig.player1Controller = "Gamepad";
			}
		}

		if (gc.coopMode || gc.fourPlayerMode || gc.menuGUI.titleScreen || (!gc.coopMode && (!gc.coopMode))) 
		{
			bool zed = false;
			if (usingFix)
			{
				Debug.Log("F3");
			}
			// With player 1 on keyboard, the pad at joystickAssignments[0] goes to Rewired player
			// 1, falling back to the second connected pad, and in four-player mode assignments 1
			// and 2 go to Rewired players 2 and 3. For example, with assignments starting 0, 1 in
			// four-player mode, pad 0 goes to slot 1 and pad 1 to slot 2. zed records that some
			// pad was handed out.
			if (gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
			{
				rewiredPlayer[1].controllers.ClearAllControllers();
				if (usingFix)
				{
					Debug.Log("F4");
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
				{
					if (usingFix)
					{
						Debug.Log("F5");
					}
					if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]] != null && !usingFix)
					{
						rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
						// Loading Rewired's user data store after adding a pad applies any saved
						// mapping data to it.
						Rewired.ReInput.userDataStore.Load();

						zed = true;
					}
					else if (Rewired.ReInput.controllers.Joysticks.Count > 1 && Rewired.ReInput.controllers.Joysticks[1] != null)
					{
						if (usingFix)
						{
							Debug.Log("F6");
						}
						rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[1], true);
						Rewired.ReInput.userDataStore.Load();

						zed = true;
					}
				}
				if (gc.fourPlayerMode)
				{
					if (usingFix)
					{
						Debug.Log("F7");
					}
					rewiredPlayer[2].controllers.ClearAllControllers();
					if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
					{
						if (usingFix)
						{
							Debug.Log("F8");
						}
						if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]] != null && !usingFix)
						{
							rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
							Rewired.ReInput.userDataStore.Load();
							zed = true;

						}
						else if (Rewired.ReInput.controllers.Joysticks.Count > 2 && Rewired.ReInput.controllers.Joysticks[2] != null)
						{
							if (usingFix)
							{
								Debug.Log("F9");
							}
							rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[2], true);
							Rewired.ReInput.userDataStore.Load();
							zed = true;
						}
					}
					rewiredPlayer[3].controllers.ClearAllControllers();
					if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
					{
						if (usingFix)
						{
							Debug.Log("F10");
						}
						if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]] != null && !usingFix)
						{
							rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
							Rewired.ReInput.userDataStore.Load();
							zed = true;
						}
						else if (Rewired.ReInput.controllers.Joysticks.Count > 3 && Rewired.ReInput.controllers.Joysticks[3] != null)
						{
							if (usingFix)
							{
								Debug.Log("F11");
							}
							rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[3], true);
							Rewired.ReInput.userDataStore.Load();
							zed = true;
						}
					}
				}
			}
			else
			{
				if (usingFix)
				{
					if (!gc.menuGUI.titleScreen)
					{
						Debug.Log("F12");
						rewiredPlayer[0].controllers.ClearAllControllers();
						if (Rewired.ReInput.controllers.Joysticks.Count > gc.sessionDataBig.joystickAssignments[0])
						{
							if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]] != null)
							{
								Debug.Log("F13");
								rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
								Rewired.ReInput.userDataStore.Load();
							}
						}
						rewiredPlayer[1].controllers.ClearAllControllers();
						if (Rewired.ReInput.controllers.Joysticks.Count > gc.sessionDataBig.joystickAssignments[1])
						{
							if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]] != null)
							{
								Debug.Log("F14");
								rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
								Rewired.ReInput.userDataStore.Load();
							}
						}
						if (gc.fourPlayerMode)
						{
							rewiredPlayer[2].controllers.ClearAllControllers();
							if (Rewired.ReInput.controllers.Joysticks.Count > gc.sessionDataBig.joystickAssignments[2])
							{
								if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]] != null)
								{
									Debug.Log("F15");
									rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
									Rewired.ReInput.userDataStore.Load();
								}
							}
							if (Rewired.ReInput.controllers.Joysticks.Count > gc.sessionDataBig.joystickAssignments[3])
							{
								rewiredPlayer[3].controllers.ClearAllControllers();
								if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]] != null)
								{
									Debug.Log("F16");
									rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
									Rewired.ReInput.userDataStore.Load();
								}

							}
						}
					}
				}
			}
			// On the title screen, when no pad was handed out above, Rewired player i takes the
			// pad at joystickAssignments[i] for each i whose assignment is below the connected pad
			// count.
			if (!zed && gc.menuGUI.titleScreen)
			{
				if (usingFix)
				{
					Debug.Log("F17");
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
				{
					rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
				{
					rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
				{
					rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
				{
					rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
				}
				Rewired.ReInput.userDataStore.Load();
			}
			// Gives the pad at joystickAssignments[i] to each Rewired player i when that pad
			// exists, then enables Gamepad maps for players 0 and 1, plus 2 and 3 in four-player
			// mode. Because AddController is called with true, a pad handed to another player
			// earlier in this coroutine moves to the player named here.
			if (gc.coopMode || gc.fourPlayerMode || (!gc.coopMode && (!gc.coopMode))) 
			{
				if (usingFix)
				{
					Debug.Log("F18");
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
				{
					rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
				{
					rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
				{
					rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
				{
					rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
				}
				Rewired.ReInput.userDataStore.Load();
				rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
				rewiredPlayer[1].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
				if (gc.fourPlayerMode)
				{
					if (usingFix)
					{
						Debug.Log("F19");
					}
					rewiredPlayer[2].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
					rewiredPlayer[3].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
				}

				// A keyboard player 1 must not also read a pad, so the joystick just given to
				// Rewired player 0 is removed again.
				if (gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
				{
					rewiredPlayer[0].controllers.ClearControllersOfType<Rewired.Joystick>();
				}
				
				// Full reassignment after switching between keyboard and gamepad: every joystick
				// is removed, then with player 1 on keyboard the pads at assignments 1 to 3 go to
				// Rewired players 1 to 3 and player 0 gets none; otherwise the pad at assignment i
				// goes to player i for all four.
				if (changingKeyboardGamepad)
				{
					if (gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
					{
						rewiredPlayer[0].controllers.ClearControllersOfType<Rewired.Joystick>();
						rewiredPlayer[1].controllers.ClearControllersOfType<Rewired.Joystick>();
						rewiredPlayer[2].controllers.ClearControllersOfType<Rewired.Joystick>();
						rewiredPlayer[3].controllers.ClearControllersOfType<Rewired.Joystick>();
						if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
						{
							rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
						}
						if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
						{
							rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
						}
						if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
						{
							rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
						}
					}
					else
					{
						rewiredPlayer[0].controllers.ClearControllersOfType<Rewired.Joystick>();
						rewiredPlayer[1].controllers.ClearControllersOfType<Rewired.Joystick>();
						rewiredPlayer[2].controllers.ClearControllersOfType<Rewired.Joystick>();
						rewiredPlayer[3].controllers.ClearControllersOfType<Rewired.Joystick>();
						if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
						{
							rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
						}
						if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
						{
							rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
						}
						if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
						{
							rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
						}
						if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
						{
							rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
						}
					}
				}
			}
		}
		else
		{
			if (usingFix)
			{
				Debug.Log("F20");
			}
			if (gc.playerAgent.controllerTypeSpecific != "Keyboard" || gc.sessionDataBig.player1Controller != "Keyboard")
			{
				if (usingFix)
				{
					Debug.Log("F21");
				}
				rewiredPlayer[0].controllers.ClearAllControllers();
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[0])
				{
					if (usingFix)
					{
						Debug.Log("F22");
					}
					if (Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]] != null && !usingFix)
					{
						rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[0]], true);
						Rewired.ReInput.userDataStore.Load();
						Debug.Log("Normal");
					}
					else if (Rewired.ReInput.controllers.Joysticks.Count > 1)
					{
						if (usingFix)
						{
							Debug.Log("F23");
						}
						if (Rewired.ReInput.controllers.Joysticks[1] != null)
						{
							if (usingFix)
							{
								Debug.Log("F24");
							}
							rewiredPlayer[0].controllers.AddController(Rewired.ReInput.controllers.Joysticks[1], true);
							Rewired.ReInput.userDataStore.Load();
							Debug.Log("Other");
						}
					}
				}
				rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, Rewired.ControllerType.Joystick, "Gamepad", "Default");
				rewiredPlayer[1].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
				rewiredPlayer[2].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
				rewiredPlayer[3].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
			}
			else
			{
				rewiredPlayer[0].controllers.ClearAllControllers();
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[1])
				{
					rewiredPlayer[1].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[1]], true);
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[2])
				{
					rewiredPlayer[2].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[2]], true);
				}
				if (Rewired.ReInput.controllers.joystickCount > gc.sessionDataBig.joystickAssignments[3])
				{
					rewiredPlayer[3].controllers.AddController(Rewired.ReInput.controllers.Joysticks[gc.sessionDataBig.joystickAssignments[3]], true);
				}
				Rewired.ReInput.userDataStore.Load();
				if (usingFix)
				{
					Debug.Log("F25");

				}
				rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
				rewiredPlayer[1].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
				rewiredPlayer[2].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
				rewiredPlayer[3].controllers.maps.SetMapsEnabled(false, Rewired.ControllerType.Joystick, "Gamepad", "Default");
			}
		}

		// Demo mode always returns pads to the default joystick maps; otherwise resetControls
		// restores defaults for joystick, keyboard and mouse on all four Rewired players.
		if (gc.demoMode) 
		{
			rewiredPlayer[0].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
			rewiredPlayer[1].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
			rewiredPlayer[2].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
			rewiredPlayer[3].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
		}
		else if (resetControls && !gc.demoMode)
		{
			Debug.Log("RESET CONTROLS");
			rewiredPlayer[0].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
			rewiredPlayer[0].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);
			rewiredPlayer[0].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);
			rewiredPlayer[1].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
			rewiredPlayer[1].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);
			rewiredPlayer[1].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);
			rewiredPlayer[2].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
			rewiredPlayer[2].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);
			rewiredPlayer[2].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);
			rewiredPlayer[3].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Joystick);
			rewiredPlayer[3].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Keyboard);
			rewiredPlayer[3].controllers.maps.LoadDefaultMaps(Rewired.ControllerType.Mouse);
		}
	}

	/// <summary>
	/// Returns a new scheme with every binding copied field by field from existingScheme, so
	/// storing the result in session data never shares an object with the defaults. existingScheme
	/// must not be null.
	/// </summary>
	public ControllerScheme TransferToMyScheme(ControllerScheme existingScheme)
	{
		ControllerScheme controllerScheme = new ControllerScheme();
		controllerScheme.leftKey = existingScheme.leftKey;
		controllerScheme.rightKey = existingScheme.rightKey;
		controllerScheme.downKey = existingScheme.downKey;
		controllerScheme.upKey = existingScheme.upKey;
		controllerScheme.aimLeftKey = existingScheme.aimLeftKey;
		controllerScheme.aimRightKey = existingScheme.aimRightKey;
		controllerScheme.aimDownKey = existingScheme.aimDownKey;
		controllerScheme.aimUpKey = existingScheme.aimUpKey;
		controllerScheme.selectLeftKey = existingScheme.selectLeftKey;
		controllerScheme.selectRightKey = existingScheme.selectRightKey;
		controllerScheme.selectDownKey = existingScheme.selectDownKey;
		controllerScheme.selectUpKey = existingScheme.selectUpKey;
		controllerScheme.selectNext = existingScheme.selectNext;
		controllerScheme.selectPrev = existingScheme.selectPrev;
		controllerScheme.attack = existingScheme.attack;
		controllerScheme.cancel = existingScheme.cancel;
		controllerScheme.specialAbility = existingScheme.specialAbility;
		controllerScheme.interact = existingScheme.interact;
		controllerScheme.inventory = existingScheme.inventory;
		controllerScheme.quests = existingScheme.quests;
		controllerScheme.stats = existingScheme.stats;
		controllerScheme.useItem = existingScheme.useItem;
		controllerScheme.useHealth = existingScheme.useHealth;
		controllerScheme.itemA = existingScheme.itemA;
		controllerScheme.itemB = existingScheme.itemB;
		controllerScheme.itemX = existingScheme.itemX;
		controllerScheme.itemY = existingScheme.itemY;
		controllerScheme.menu = existingScheme.menu;
		controllerScheme.chat = existingScheme.chat;
		controllerScheme.chatA = existingScheme.chatA;
		controllerScheme.item1 = existingScheme.item1;
		controllerScheme.item2 = existingScheme.item2;
		controllerScheme.item3 = existingScheme.item3;
		controllerScheme.item4 = existingScheme.item4;
		controllerScheme.item5 = existingScheme.item5;
		controllerScheme.selectNext = existingScheme.selectNext;
		controllerScheme.selectPrev = existingScheme.selectPrev;
		return controllerScheme;
	}

	/// <summary>
	/// Sets a slot's controller type, its controllerN label and keyboardPlayer; playerNum is
	/// 1-based. With a saved keyboard scheme and debug mode off it follows the session's
	/// player1Controller, and otherwise it follows playerScheme, which the saved-settings path
	/// ignores.
	/// </summary>
	public void ChangeKeys(int playerNum, string playerScheme, bool reset)
	{
		ControllerScheme myScheme = TransferToMyScheme(keyboard);
		if (gc.sessionDataBig.player1Keyboard != null && !gc.debugMode)
		{
			if (playerNum == 1)
			{
				// Player 1 is treated as keyboard when the session says so or while the level
				// editor is or was in use, and then becomes keyboardPlayer; with reset the default
				// scheme is taken, otherwise the saved one.
				if (gc.sessionDataBig.player1Controller == "Keyboard" || gc.levelEditing || gc.wasLevelEditing)
				{
					player[0].controllerType = "Keyboard";
					controller1 = "Keyboard";
					keyboardPlayer = player[0];
					if (reset)
					{
						myScheme = TransferToMyScheme(keyboard);
					}
					else
					{
						myScheme = TransferToMyScheme(gc.sessionDataBig.player1Keyboard);
					}
				}
				else if (gc.sessionDataBig.player1Controller == "Gamepad")
				{
					player[0].controllerType = "Gamepad";
					controller1 = "Xbox";
					keyboardPlayer = null;
					if (reset)
					{
						myScheme = TransferToMyScheme(xbox1);
					}
					else
					{
						myScheme = TransferToMyScheme(gc.sessionDataBig.player1Gamepad);
					}
				}
			}
			else if (playerNum == 2)
			{
				// Players 2 to 4 are always gamepads in the saved-settings path. When player 1 is
				// on keyboard the pad schemes shift down by one: player 3, for example, then uses
				// xbox2 or player2Gamepad instead of xbox3 or player3Gamepad.
				if (player[1] != null)
				{
					player[1].controllerType = "Gamepad";
				}
				controller2 = "Xbox";
				if (gc.sessionDataBig.player1Controller == "Keyboard")
				{
					if (reset)
					{
						myScheme = TransferToMyScheme(xbox1);
					}
					else
					{
						myScheme = TransferToMyScheme(gc.sessionDataBig.player1Gamepad);
					}
				}
				else
				{
					if (reset)
					{
						myScheme = TransferToMyScheme(xbox2);
					}
					else
					{
						myScheme = TransferToMyScheme(gc.sessionDataBig.player2Gamepad);
					}
				}
			}
			else if (playerNum == 3)
			{
				if (player[2] != null)
				{
					player[2].controllerType = "Gamepad";
				}
				controller3 = "Xbox";
				if (gc.sessionDataBig.player1Controller == "Keyboard")
				{
					if (reset)
					{
						myScheme = TransferToMyScheme(xbox2);
					}
					else
					{
						myScheme = TransferToMyScheme(gc.sessionDataBig.player2Gamepad);
					}
				}
				else
				{
					if (reset)
					{
						myScheme = TransferToMyScheme(xbox3);
					}
					else
					{
						myScheme = TransferToMyScheme(gc.sessionDataBig.player3Gamepad);
					}
				}
			}
			else if (playerNum == 4)
			{
				if (player[3] != null)
				{
					player[3].controllerType = "Gamepad";
				}
				controller4 = "Xbox";
				if (gc.sessionDataBig.player1Controller == "Keyboard")
				{
					if (reset)
					{
						myScheme = TransferToMyScheme(xbox3);
					}
					else
					{
						myScheme = TransferToMyScheme(gc.sessionDataBig.player3Gamepad);
					}
				}
				else
				{
					if (reset)
					{
						myScheme = TransferToMyScheme(xbox4);
					}
					else
					{
						myScheme = TransferToMyScheme(gc.sessionDataBig.player4Gamepad);
					}
				}
			}
		}
		else
		{
			// Fallback path, used in debug mode or when no keyboard scheme is saved: "Xbox" picks
			// a default pad scheme, one lower when controller1 is not "Xbox", and "Keyboard" picks
			// the default keyboard scheme. The slot's type labels are then written from that pick;
			// the keyboard labels only cover slots 1 and 2.
			if (playerScheme == "Xbox")
			{
				if (playerNum == 1)
				{
					myScheme = xbox1;
				}
				if (playerNum == 2)
				{
					if (controller1 == "Xbox")
					{
						myScheme = xbox2;
					}
					else
					{
						myScheme = xbox1;
					}
				}
				else if (playerNum == 3)
				{
					if (controller1 == "Xbox")
					{
						myScheme = xbox3;
					}
					else
					{
						myScheme = xbox2;
					}
				}
				else if (playerNum == 4)
				{
					if (controller1 == "Xbox")
					{
						myScheme = xbox4;
					}
					else
					{
						myScheme = xbox3;
					}
				}
			}
			else if (playerScheme == "Keyboard")
			{
				myScheme = keyboard;
			}
			if (myScheme == keyboard)
			{
				if (playerNum == 1)
				{
					controller1 = "Keyboard";
					player[0].controllerType = "Keyboard";
					keyboardPlayer = player[0];
				}
				else
				{
					if (playerNum == 2)
					{
						controller2 = "Keyboard";
						player[1].controllerType = "Keyboard";
						keyboardPlayer = player[1];
					}
				}
			}
			else if (myScheme == xbox1 || myScheme == xbox2 || myScheme == xbox3 || myScheme == xbox4)
			{
				if (playerNum == 1)
				{
					controller1 = "Xbox";
					player[0].controllerType = "Gamepad";
				}
				else if (playerNum == 2)
				{
					controller2 = "Xbox";
					player[1].controllerType = "Gamepad";
				}
				else if (playerNum == 3)
				{
					controller3 = "Xbox";
					player[2].controllerType = "Gamepad";
				}
				else if (playerNum == 4)
				{
					controller4 = "Xbox";
					player[3].controllerType = "Gamepad";
				}
			}
		}
	}

	/// <summary>
	/// Sets one block flag for a 0-based slot. For the cause types it then recomputes
	/// cantPressGameplayButtonsP as 1 when any cause entry equals 1: with Dead and Frozen both 1,
	/// clearing Dead leaves P at 1 until Frozen clears too. "Gameplay" writes P directly without
	/// the recompute, so the next cause update overwrites it; "Menu" writes the separate PB flag;
	/// "All" sets the global lock for any non-zero status; an unknown type does nothing.
	/// </summary>
	public void SetCantPressGameplayButtons(string myType, int myStatus, int playerNum = 0)
	{
		bool setAny = false;
		switch (myType)
		{
		case "Dead":
			cantPressGameplayButtonsDead[playerNum] = myStatus;
			setAny = true;
			break;
		
		case "Frozen":
			cantPressGameplayButtonsFrozen[playerNum] = myStatus;
			setAny = true;
			break;
		
		case "Enraged":
			cantPressGameplayButtonsEnraged[playerNum] = myStatus;
			setAny = true;
			break;
			
		case "Dizzy":
			cantPressGameplayButtonsDizzy[playerNum] = myStatus;
			setAny = true;
			break;

		case "DizzyB":
			cantPressGameplayButtonsDizzyB[playerNum] = myStatus;
			setAny = true;
			break;
			
		case "Electrocuted":
			cantPressGameplayButtonsElectrocuted[playerNum] = myStatus;
			setAny = true;
			break;

		case "Bite":
			cantPressGameplayButtonsBite[playerNum] = myStatus;
			setAny = true;
			break;

		case "Teleport":
			cantPressGameplayButtonsTeleport[playerNum] = myStatus;
			setAny = true;
			break;

		case "Trip":
			cantPressGameplayButtonsTrip[playerNum] = myStatus;
			setAny = true;
			break;

		case "Jump":
			cantPressGameplayButtonsJump[playerNum] = myStatus;
			setAny = true;
			break;

		case "FellInHole":
			cantPressGameplayButtonsFellInHole[playerNum] = myStatus;
			setAny = true;
			break;

		case "Charge":
			cantPressGameplayButtonsCharge[playerNum] = myStatus;
			setAny = true;
			break;

		case "Cinematics":
			cantPressGameplayButtonsCinematics[playerNum] = myStatus;
			setAny = true;
			break;

		case "Chatlog":
			cantPressGameplayButtonsChatlog[playerNum] = myStatus;
			setAny = true;
			break;

		case "Attract":
			cantPressGameplayButtonsAttract[playerNum] = myStatus;
			setAny = true;
			break;
			
		case "Gameplay":
			cantPressGameplayButtonsP[playerNum] = myStatus;
			break;
		
		case "Menu":
			cantPressGameplayButtonsPB[playerNum] = myStatus;
			break;

		case "All":
			if (myStatus == 0)
			{
				cantPressButtons = false;
			}
			else
			{
				cantPressButtons = true;
			}
			break;
		}	

		// Only entries equal to exactly 1 count, so a cause stored with some other non-zero status
		// does not block input.
		if (setAny)
		{
			cantPressGameplayButtonsP[playerNum] = 0;
			if (cantPressGameplayButtonsDead[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsFrozen[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsEnraged[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsDizzy[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsDizzyB[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsElectrocuted[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsBite[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsTeleport[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsTrip[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsJump[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsFellInHole[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsCharge[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsCinematics[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsChatlog[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
			if (cantPressGameplayButtonsAttract[playerNum] == 1)
			{
				cantPressGameplayButtonsP[playerNum] = 1;
			}
		}
	}

	/// <summary>
	/// Clears every cause flag and both per-slot blocks for slots 0 up to the number of agents in
	/// gc.playerAgentList; the global cantPressButtons and cantPressGameplayButtons keep their
	/// values.
	/// </summary>
	public void SetCanPressAllButtons()
	{
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			cantPressGameplayButtonsDead[i] = 0;
			cantPressGameplayButtonsFrozen[i] = 0;
			cantPressGameplayButtonsEnraged[i] = 0;
			cantPressGameplayButtonsDizzy[i] = 0;
			cantPressGameplayButtonsDizzyB[i] = 0;
			cantPressGameplayButtonsElectrocuted[i] = 0;
			cantPressGameplayButtonsBite[i] = 0;
			cantPressGameplayButtonsTeleport[i] = 0;
			cantPressGameplayButtonsTrip[i] = 0;
			cantPressGameplayButtonsJump[i] = 0;
			cantPressGameplayButtonsFellInHole[i] = 0;
			cantPressGameplayButtonsCharge[i] = 0;
			cantPressGameplayButtonsCinematics[i] = 0;
			cantPressGameplayButtonsChatlog[i] = 0;
			cantPressGameplayButtonsAttract[i] = 0;
			cantPressGameplayButtonsP[i] = 0;
			cantPressGameplayButtonsPB[i] = 0;
		}
	}

	/// <summary>
	/// Handles the frame's input in stages: early chat and menu reads, then (unless globally locked
	/// or the level is finished) a gathering loop that fills the press flags and does inventory
	/// mouse and D-pad work, then finished-level menu handling, then a second per-slot loop that
	/// acts on the flags and clears them. Nothing runs during a level transition, the clearing
	/// included.
	/// </summary>
	private void Update()
	{
		if (gc.levelTransitioning)
		{
			return;
		}

		// Chat and menu are read before the lock checks, so they still work while cantPressButtons
		// is set. A keyboard player 1 reads chat through its Rewired action; otherwise Unity
		// Input's "Chat" button is used.
		if (player.Length > 0)
		{
			if (player[0].controllerType == "Keyboard")
			{
				if (rewiredPlayer[0].GetButtonDown(chatStr[0]))
				{
					pressedChat[0] = true;
				}
			}
			else
			{
				if (Input.GetButtonDown("Chat"))
				{
					pressedChat[0] = true;
				}
			}
			// While the chat box is open, Unity's Menu button still registers for slot 0, so the
			// menu step later can leave chat.
			if (gc.chatLog.chatting && Input.GetButtonDown("Menu"))
			{
				pressedMenu[0] = true;
			}
		}

		// Everything from here to the demo timeout is skipped while the global lock is on or the
		// level has finished.
		if (!cantPressButtons && !gc.finishedLevel)
		{
			if (Input.GetButtonDown("Menu"))
			{
				pressedMenu[0] = true;
			}
			// Any key at all resets the demo idle timer.
			if (Input.anyKeyDown)
			{
				timeUntilTimeout = 0f;
			}

			if (Input.GetKeyDown("r"))
			{
				pressedR = true;

			}

			// Debug level jumps: F1 to F12 pick level indices 0 to 11 and keypad 7, 8, 9 and plus
			// pick 12 to 15, setting both the campaign and endless counters before NextLevel loads
			// it. Only the first matching key in the chain acts in a frame.
			if (gc.debugControls)
			{
				if (Input.GetKeyDown(KeyCode.F1))
				{
					gc.sessionDataBig.curLevel = 0;
					gc.sessionDataBig.curLevelEndless = 0;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F2))
				{
					gc.sessionDataBig.curLevel = 1;
					gc.sessionDataBig.curLevelEndless = 1;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F3))
				{
					gc.sessionDataBig.curLevel = 2;
					gc.sessionDataBig.curLevelEndless = 2;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F4))
				{
					gc.sessionDataBig.curLevel = 3;
					gc.sessionDataBig.curLevelEndless = 3;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F5))
				{
					gc.sessionDataBig.curLevel = 4;
					gc.sessionDataBig.curLevelEndless = 4;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F6))
				{
					gc.sessionDataBig.curLevel = 5;
					gc.sessionDataBig.curLevelEndless = 5;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F7))
				{
					gc.sessionDataBig.curLevel = 6;
					gc.sessionDataBig.curLevelEndless = 6;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F8))
				{
					gc.sessionDataBig.curLevel = 7;
					gc.sessionDataBig.curLevelEndless = 7;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F9))
				{
					gc.sessionDataBig.curLevel = 8;
					gc.sessionDataBig.curLevelEndless = 8;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F10))
				{
					gc.sessionDataBig.curLevel = 9;
					gc.sessionDataBig.curLevelEndless = 9;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F11))
				{
					gc.sessionDataBig.curLevel = 10;
					gc.sessionDataBig.curLevelEndless = 10;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.F12))
				{
					gc.sessionDataBig.curLevel = 11;
					gc.sessionDataBig.curLevelEndless = 11;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.Keypad7))
				{
					gc.sessionDataBig.curLevel = 12;
					gc.sessionDataBig.curLevelEndless = 12;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.Keypad8))
				{
					gc.sessionDataBig.curLevel = 13;
					gc.sessionDataBig.curLevelEndless = 13;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.Keypad9))
				{
					gc.sessionDataBig.curLevel = 14;
					gc.sessionDataBig.curLevelEndless = 14;
					gc.loadLevel.NextLevel();
				}
				else if (Input.GetKeyDown(KeyCode.KeypadPlus))
				{
					gc.sessionDataBig.curLevel = 15;
					gc.sessionDataBig.curLevelEndless = 15;
					gc.loadLevel.NextLevel();
				}
			}
			if (gc.demoMode)
			{
				if (Input.GetKey("m") && Input.GetKey("l") && (Input.GetKey("i")))
				{
					if (!gc.sessionDataBig.extraLifeMode)
					{
						gc.sessionDataBig.extraLifeMode = true;
						Debug.Log ("Extra Life Mode On");
						gc.loadLevel.LoadScene("BetweenLevels");
					}
					else
					{
						gc.sessionDataBig.extraLifeMode = false;
						Debug.Log ("Extra Life Mode Off");
						gc.loadLevel.LoadScene("BetweenLevels");
					}
				}
				// Demo music volume keys step by 10: "." raises it while it is below 100 and ","
				// lowers it while above 0; the new value is copied to gc and applied at once.
				if (Input.GetKeyDown("."))
				{
					if (gc.sessionDataBig.musicVolume < 100)
					{
						gc.sessionDataBig.musicVolume += 10;
					}
					Debug.Log ("Music Vol: " + gc.sessionDataBig.musicVolume);
					gc.musicVolume = gc.sessionDataBig.musicVolume;
					gc.audioHandler.SetMusicVol();
				}
				if (Input.GetKeyDown(","))
				{
					if (gc.sessionDataBig.musicVolume > 0)
					{
						gc.sessionDataBig.musicVolume -= 10;
					}
					Debug.Log ("Music Vol: " + gc.sessionDataBig.musicVolume);
					gc.musicVolume = gc.sessionDataBig.musicVolume;
					gc.audioHandler.SetMusicVol();
				}
			}

			for (int i = 0; i < players; i++)
			{
				if (i == 0 || (gc.coopMode && i <= 1) || gc.fourPlayerMode)
				{
					string str = "";
					if (i > 0)
					{
						str += i + 1;
					}
					// In demo mode any Rewired button from an active slot resets the idle timer,
					// and in four-player mode it also refills that player's arcade timeout.
					if (gc.demoMode && rewiredPlayer[i].GetAnyButtonDown())
					{
						timeUntilTimeout = 0f;
						if (gc.fourPlayerMode && gc.demoMode)
						{
							player[i].mainGUI.arcadeGUIScript.gameTimeOut = player[i].mainGUI.arcadeGUIScript.gameTimeOutStandard;
						}
					}
					// Gamepad slots read the menu action and the movement axes; keyboard slots
					// read four movement buttons, clearing them first so a released key reads
					// false.
					if (player[i].controllerType != "Keyboard")
					{
						if (rewiredPlayer[i].GetButtonDown(menuJStr[i]))
						{
							pressedMenu[i] = true;
						}
						
						heldAxisX[i] = rewiredPlayer[i].GetAxis("MoveXJ");
						heldAxisY[i] = rewiredPlayer[i].GetAxis("MoveYJ");
					}
					else
					{
						heldLeftK[i] = false;
						heldRightK[i] = false;
						heldUpK[i] = false;
						heldDownK[i] = false;
						if (rewiredPlayer[i].GetButton("MoveLeftK"))
						{
							heldLeftK[i] = true;
						}
						if (rewiredPlayer[i].GetButton("MoveRightK"))
						{
							heldRightK[i] = true;
						}
						if (rewiredPlayer[i].GetButton("MoveUpK"))
						{
							heldUpK[i] = true;
						}
						if (rewiredPlayer[i].GetButton("MoveDownK"))
						{
							heldDownK[i] = true;
						} 
					}

					// Gameplay presses are gathered only while the slot's agent is alive and not
					// in a hole, no menu is up and neither per-slot block is set; otherwise the
					// reduced set further down is read instead.
					if (!player[i].dead && !player[i].FellInHole() && !gc.mainGUI.menuGUI.onMenu && cantPressGameplayButtonsP[i] == 0 && cantPressGameplayButtonsPB[i] == 0)
					{
						if (rewiredPlayer[i].GetButtonDown(item1Str[i]))
						{
							pressedItem1[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(item2Str[i]))
						{
							pressedItem2[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(item3Str[i]))
						{
							pressedItem3[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(item4Str[i]))
						{
							pressedItem4[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(item5Str[i]))
						{
							pressedItem5[i] = true;
						}
						// Attack and special-ability flags set here are cleared by FixedUpdate
						// rather than at the end of this pass, so a press stays visible until the
						// next fixed step.
						if (rewiredPlayer[i].GetButtonDown(attackStr[i]))
						{
							pressedAttack[i] = true;
						}
						if (rewiredPlayer[i].GetButtonUp(attackStr[i]))
						{
							releasedAttack[i] = true;
						}
						if (rewiredPlayer[i].GetButton(attackStr[i]))
						{
							heldAttack[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(cancelStr[i]))
						{
							pressedCancel[i] = true;
						}
						if (rewiredPlayer[i].GetButtonUp(cancelStr[i]))
						{
							releasedCancel[i] = true;
						}
						if (rewiredPlayer[i].GetButton(cancelStr[i]))
						{
							heldCancel[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(specialAbilityStr[i]))
						{
							pressedSpecialAbility[i] = true;
						}
						if (rewiredPlayer[i].GetButtonUp(specialAbilityStr[i]))
						{
							releasedSpecialAbility[i] = true;
						}
						if (rewiredPlayer[i].GetButton(specialAbilityStr[i]))
						{
							heldSpecialAbility[i] = true;
						}
						// Once neither attack nor special ability is held, the latch that stops a
						// click on the interface from also attacking is cleared, which lets
						// keyCheck report presses for this slot again.
						if (!rewiredPlayer[i].GetButton(specialAbilityStr[i]) && !rewiredPlayer[i].GetButton(attackStr[i]))
						{
							mainGUI[i].invInterface.justPressedAttackOnInterface = false;
						}
						if (rewiredPlayer[i].GetButtonDown(interactStr[i]))
						{
							pressedInteract[i] = true;
						}
						if (rewiredPlayer[i].GetButtonUp(interactStr[i]))
						{
							releasedInteract[i] = true;
						}
						if (rewiredPlayer[i].GetButton(interactStr[i]))
						{
							heldInteract[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(inventoryStr[i]))
						{
							pressedInventory[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(questsStr[i]))
						{
							pressedQuests[i] = true;
						}
						
						if (rewiredPlayer[i].GetButtonUp(questsStr[i]))
						{
							releasedQuests[i] = true;
						}
						if (rewiredPlayer[i].GetButton(questsStr[i]))
						{
							heldQuests[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(chatAStr[i]))
						{
							pressedChatA[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(statsStr[i]))
						{
							pressedStats[i] = true;
						}
						// keyCheck gives health use its trigger-aware test first; the plain
						// Rewired press is the fallback when keyCheck reports nothing.
						if (keyCheck(buttonType.UseHealth, player[i]))
						{
							pressedUseHealth[i] = true;
						}
						else if (rewiredPlayer[i].GetButtonDown(useHealthStr[i]))
						{
							pressedUseHealth[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(selectUpStr[i]))
						{
							pressedSelectUp[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(selectDownStr[i]))
						{
							pressedSelectDown[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(selectLeftStr[i]))
						{
							pressedSelectLeft[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(selectRightStr[i]))
						{
							pressedSelectRight[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(selectNextStr[i]))
						{
							pressedSelectNext[i] = true;
						}
						if (rewiredPlayer[i].GetButtonDown(selectPrevStr[i]))
						{
							pressedSelectPrev[i] = true;
						}
						// Modifier, extra info and teleport-to-objective exist only for slot 0 and
						// land in the shared single flags.
						if (i == 0)
						{
							if (rewiredPlayer[0].GetButton("ModifierK"))
							{
								pressedShift = true;
							}
							if (rewiredPlayer[0].GetButton("ExtraInfo"))
							{
								pressedExtraInfo = true;
							}
							if (rewiredPlayer[0].GetButtonDown("TeleportToObjective"))
							{
								pressedTeleportToObjective = true;
							}
						}
						
						// Debug commands come from Unity Input, except that console builds load
						// the next level straight from Rewired player 0's NextLevel action.
						if (gc.debugControls && !gc.levelEditing)
						{
							if (Input.GetButtonDown("Teleport"))
							{
								pressedTeleport = true;
							}
							if (Input.GetButtonDown("Teleport2"))
							{
								pressedTeleport2 = true;
							}
							if (Input.GetButtonDown("ZoomIn"))
							{
								pressedZoomIn = true;
							}
							if (Input.GetButtonDown("ZoomOut"))
							{
								pressedZoomOut = true;
							}
							if (Input.GetButtonDown("Pause"))
							{
								pressedPause = true;
							}
							if (Input.GetButtonDown("SlowMo1"))
							{
								pressedSlowMo1 = true;
							}
							if (Input.GetButtonDown("SlowMo2"))
							{
								pressedSlowMo2 = true;
							}
							if (Input.GetButtonDown("Invincible"))
							{
								pressedInvincible = true;
							}
							if (Input.GetButtonDown("InterfaceOff"))
							{
								pressedInterfaceOff = true;
							}
							if (Input.GetButtonDown("NextLevel"))
							{
								pressedNextLevel = true;
							}
							if (Input.GetButtonDown("IncreaseMusicVol"))
							{
								pressedIncreaseMusicVol = true;
							}
							if (Input.GetButtonDown("DecreaseMusicVol"))
							{
								pressedDecreaseMusicVol = true;
							}
							if (rewiredPlayer[0].GetButtonDown("NextLevel") && gc.consoleVersion)
							{
								gc.loadLevel.NextLevel();
							}
						}

						// Keyboard path: each GUI layer that consumes a right-click marks
						// rightClickSuccess, so the close-panels step below does not also run for
						// the same click.
						if (player[i].controllerType == "Keyboard")
						{
							if (invInterface[i].RightClickInvInterface() && !rightClickSuccess)
							{
								rightClickSuccess = true;
							}

							if (worldSpaceGUI[i].RightClickWorldSpaceGUI() && !rightClickSuccess)
							{
								rightClickSuccess = true;
							}

							foreach (InvSlot invSlot in invInterface[i].Slots)
							{
								if (invSlot.isActiveAndEnabled)
								{
									int toolbarSlot = -1;
									
									// Shift plus a number key over an inventory slot moves that
									// item into toolbar position 0 to 4 and clears the number
									// press so the item is not also used. The target index is the
									// database's playerInvSlots plus the position: with
									// playerInvSlots 20, Shift+3 moves the item to index 22.
									// Chest, NPC chest and use-on slots are excluded, as is a
									// four-player slot without a toolbar.
									if (pressedItem1[i] && pressedShift && invSlot.overSlot)
									{
										pressedItem1[i] = false;
										toolbarSlot = 0;
									}
									if (pressedItem2[i] && pressedShift && invSlot.overSlot)
									{
										pressedItem2[i] = false;
										toolbarSlot = 1;
									}
									if (pressedItem3[i] && pressedShift && invSlot.overSlot)
									{
										pressedItem3[i] = false;
										toolbarSlot = 2;
									}
									if (pressedItem4[i] && pressedShift && invSlot.overSlot)
									{
										pressedItem4[i] = false;
										toolbarSlot = 3;
									}
									
									if (pressedItem5[i] && pressedShift && invSlot.overSlot)
									{
										pressedItem5[i] = false;
										toolbarSlot = 4;
									}
									
									if (toolbarSlot != -1 && invSlot.slotType != "Chest" && invSlot.slotType != "NPCChest" && invSlot.slotType != "UseOn") 
									{
										if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
										{
											invSlot.database.MoveItemToToolbarSlot(invSlot.slotNumber, invSlot.database.playerInvSlots + toolbarSlot);
											StartCoroutine(invInterface[i].SwitchTooltip(invSlot));
										}
									}
									if (invSlot.rightClickSlot() && !rightClickSuccess)
									{
										rightClickSuccess = true;
									}
								}
							}
							// A right-click that landed on no interface, or any right-click while
							// this player's quest sheet is open, closes panels; it also sets
							// justPressedAttackOnInterface so the same click does not act in the
							// world.
							if (Input.GetMouseButtonDown(1) && !cantRightClick)
							{
								if ((!mainGUI[i].overInterface && !worldSpaceGUI[i].overInterface && !rightClickSuccess) || mainGUI[i].openedQuestSheet)
								{
									// When some player opened the quest sheet, only player 1's
									// ownership lets this click close it and stop the current
									// interaction.
									if (gc.mainGUI.questSheetScript.openedByPlayer != null)
									{
										if (gc.mainGUI.questSheetScript.openedByPlayer == gc.playerAgent)
										{
											if (mainGUI[i].openedQuestSheet)
											{
												mainGUI[i].invInterface.justPressedAttackOnInterface = true;
												mainGUI[i].HideQuestSheet();
											}
											
											if (player[i].interactionHelper.interactionObject != null)
											{
												// The interaction object may carry its
												// PlayfieldObject on its parent or its grandparent;
												// a failed lookup throws, for example a null
												// reference when the component is missing, and the
												// catch tries the next level up.
												try
												{
													player[i].interactionHelper.interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
												}
												catch
												{
													player[i].interactionHelper.interactionObject.transform.parent.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
												}
											}
										}
									}
									else
									{
										if (mainGUI[i].openedInventory)
										{
											mainGUI[i].invInterface.justPressedAttackOnInterface = true;
											mainGUI[i].HideInventory();
										}
										
										if (mainGUI[i].openedCharacterSheet)
										{
											mainGUI[i].invInterface.justPressedAttackOnInterface = true;
											mainGUI[i].HideCharacterSheet();
										}
										
										if (mainGUI[i].openedBigImage)
										{
											mainGUI[i].invInterface.justPressedAttackOnInterface = true;
											mainGUI[i].HideBigImage();
										}
										
										if (mainGUI[i].openedSetSeed)
										{
											mainGUI[i].invInterface.justPressedAttackOnInterface = true;
											mainGUI[i].HideSetSeed();
										}

										if (player[i].interactionHelper.interactionObject != null)
										{
											try
											{
												player[i].interactionHelper.interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
											}
											catch
											{
												try
												{
													player[i].interactionHelper.interactionObject.transform.parent.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
												}
												catch
												{
													player[i].interactionHelper.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
												}
											}
										}
									}
								}
							}
						}
						else
						{
							// Gamepad path: a D-pad press over an inventory slot moves that item
							// into the toolbar, up to position 0, left 1, right 2, down 3, and
							// zeroes the face-button timer that uses the same position (Y, X, B,
							// A). It needs the inventory open and not transparent, and sets
							// justMovedToToolbar so the same frame does not also use the item.
							foreach (InvSlot invSlot in invInterface[i].Slots)
							{
								if (invSlot.isActiveAndEnabled)
								{
									int toolbarSlot = -1;
									
									if (invSlot.overSlot && rewiredPlayer[i].GetButtonDown(selectUpStr[i]))
									{
										toolbarSlot = 0;
										heldItemYTime[i] = 0f;
									}
									if (invSlot.overSlot && rewiredPlayer[i].GetButtonDown(selectLeftStr[i]))
									{
										toolbarSlot = 1;
										heldItemXTime[i] = 0f;
									}
									if (invSlot.overSlot && rewiredPlayer[i].GetButtonDown(selectRightStr[i]))
									{
										toolbarSlot = 2;
										heldItemBTime[i] = 0f;
									}
									if (invSlot.overSlot && rewiredPlayer[i].GetButtonDown(selectDownStr[i]))
									{
										toolbarSlot = 3;
										heldItemATime[i] = 0f;
									}
									
									if (toolbarSlot != -1 && invSlot.slotType != "Chest" && invSlot.slotType != "NPCChest" && invSlot.slotType != "UseOn" && mainGUI[i].openedInventory && !mainGUI[i].invInterface.transparentInventory) 
									{
										if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
										{
											invSlot.database.MoveItemToToolbarSlot(invSlot.slotNumber, invSlot.database.playerInvSlots + toolbarSlot);
											StartCoroutine(invInterface[i].SwitchTooltip(invSlot));
											justMovedToToolbar[i] = true;
										}
									}
									invSlot.rightClickSlot();
								}
							}
						} 
					}
					else
					{
						// While the slot is blocked, a running special ability is released so it
						// cannot stay active under the block.
						if (pressedSpecialAbilityTime[i] > 0f)
						{
							pressedSpecialAbilityTime[i] = 0f;
							player[i].statusEffects.ReleasedSpecialAbility();
						}
						// While blocked by a cause, interact, stats and quests still work, as long
						// as the menu block is clear and no cinematic or chat is active.
						if (!player[i].dead && !player[i].FellInHole() && !gc.mainGUI.menuGUI.onMenu && cantPressGameplayButtonsPB[i] == 0 && !gc.cinematic && !gc.chatLog.chatting)
						{
							if (i == 0 && rewiredPlayer[0].GetButton("ExtraInfo"))
							{
								pressedExtraInfo = true;
							}
							if (rewiredPlayer[i].GetButtonDown(interactStr[i]))
							{
								pressedInteract[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(interactStr[i]))
							{
								releasedInteract[i] = true;
							}
							if (rewiredPlayer[i].GetButton(interactStr[i]))
							{
								heldInteract[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(statsStr[i]))
							{
								pressedStats[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(questsStr[i]))
							{
								pressedQuests[i] = true;
							}
						}
					}
					// Cleared every frame for each active slot, so preventRightClicks only lasts
					// until the next Update.
					invInterface[i].preventRightClicks = false;
				}
			}

			// Adds deltaTime divided by timeScale, which is the real frame time: at timeScale 0.5
			// a 0.02 s frame has deltaTime 0.01 and adds 0.02. The timer stops while time is
			// paused, and at 90 s outside Attract levels the game restarts.
			if (gc.demoMode)
			{
				if (Time.timeScale != 0f)
				{
					timeUntilTimeout += Time.deltaTime * (1f / Time.timeScale);
				}
				if (timeUntilTimeout >= 90f && gc.levelType != "Attract")
				{
					gc.loadLevel.RestartGame(201);
				}
			}
		}

		// After the level ends, Unity's Menu button or any slot's MenuJ opens the main menu unless
		// a level switch, restart or quit is under way or the menu was just closed.
		if (gc.finishedLevel)
		{
			if (!gc.loadLevel.switchingLevel && !gc.loadLevel.restartingGame && !gc.loadLevel.quittingToMainMenu)
			{
				if (Input.GetButtonDown("Menu") && !gc.playerAgent.mainGUI.invInterface.justClosedMainMenu && !gc.mainGUI.menuGUI.gameObject.activeSelf)
				{
					gc.mainGUI.ShowMainMenu();
				}
				for (int i = 0; i < players; i++)
				{
					if (rewiredPlayer[i].GetButtonDown(menuJStr[i]) && !gc.playerAgent.mainGUI.invInterface.justClosedMainMenu && !gc.mainGUI.menuGUI.gameObject.activeSelf)
					{
						gc.mainGUI.ShowMainMenu();
					}
				}
			}
			// Finishes closing the menu when its object is already inactive but onMenu is still
			// true; in multiplayer this waits while justOpenedClosedMenuMult is set.
			if (!gc.multiplayerMode || !gc.mainGUI.justOpenedClosedMenuMult)
			{
				if (!gc.mainGUI.menuGUI.gameObject.activeSelf && gc.mainGUI.menuGUI.onMenu && !gc.mainGUI.closingMenu)
				{
					StartCoroutine(gc.mainGUI.ClosingMenu());
				}
			}
		}

		// Second per-slot loop. It runs even while cantPressButtons is set, but most flags it
		// reads are only set by the gathering loop, which was skipped then.
		for (int i = 0; i < players; i++)
		{
			if (i == 0 || (gc.coopMode && i <= 1) || gc.fourPlayerMode)
			{
				string str = "";
				if (i > 0)
				{
					str += i + 1;
				}
				// UISubmit on the end screens: a win message closes, a finished level continues
				// from the stats screen, and after a single-player death the mode decides: demo
				// returns to the main menu, daily runs and level-editor tests restart, a remaining
				// continue resumes (on the server player only), a custom campaign restarts or
				// reopens character select, and otherwise character select is shown.
				if (rewiredPlayer[i].GetButtonDown("UISubmit") || rewiredPlayer[i].GetButtonDown("UISubmit2"))
				{
					if (!gc.mainGUI.openedCharacterSelect && !gc.mainGUI.menuGUI.onMenu && !gc.chatLog.chatting)
					{
						if (gc.mainGUI.questNotification.showingWinMessage)
						{
							if (gc.mainGUI.openedBigMessage)
							{
								gc.mainGUI.questNotification.showingWinMessage = false;
								gc.mainGUI.HideBigMessage();
							}
						}
						else if (gc.finishedLevel)
						{
							player[i].mainGUI.statsScreenScript.Continue();
						}
						else if (player[0].dead && !player[0].fakeDead && !gc.coopMode && !gc.fourPlayerMode && gc.mainGUI.questNotification.deathAnimationComplete)
						{
							if (gc.demoMode) 
							{
								gc.mainGUI.questNotification.GetComponent<CanvasGroup>().alpha = 0f;
								gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
								if (gc.coopMode)
								{
									gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
								}
								if (gc.fourPlayerMode)
								{
									gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
									gc.playerAgent3.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
									gc.playerAgent4.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
								}
								gc.worldSpaceGUI.HideEverything();
								gc.mainGUI.ShowMainMenu();
							}
							else if (gc.sessionDataBig.dailyRun)
							{
								gc.loadLevel.RestartGame(1);
							}
							else if (gc.wasLevelEditing)
							{
								gc.loadLevel.RestartGame(1);
							}
							else if (gc.mainGUI.questNotification.continues > 0)
							{
								if (gc.serverPlayer)
								{
									gc.loadLevel.ContinueGame();
								}
							}
							else if (gc.customCampaign)
							{
								if (gc.usingCustomCampaignCharacters)
								{
									gc.loadLevel.RestartGame(1);
								}
								else
								{
									if (mainGUI[i].openedCharacterSelect)
									{
										gc.mainGUI.HideCharacterSelect();
									}
									gc.mainGUI.ShowCharacterSelect();
								}
							}
							else
							{
								// Character select is hidden first when already open, so
								// ShowCharacterSelect opens it afresh.
								if (mainGUI[i].openedCharacterSelect)
								{
									gc.mainGUI.HideCharacterSelect();
								}
								gc.mainGUI.ShowCharacterSelect();
							}
						}
						else if (gc.coopMode)
						{
							// && binds tighter than ||, so each player counts as out when really
							// dead (not fakeDead) or a ghost; both players must be out and the
							// death animation finished.
							if ((player[0].dead && !player[0].fakeDead || player[0].ghost) && gc.mainGUI.questNotification.deathAnimationComplete && (player[1].dead && !player[1].fakeDead || player[1].ghost))
							{
								if (gc.demoMode) 
								{
									gc.mainGUI.questNotification.GetComponent<CanvasGroup>().alpha = 0f;
									gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
									if (gc.coopMode)
									{
										gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
									}
									gc.worldSpaceGUI.HideEverything();
									gc.mainGUI.ShowMainMenu();
								}
								else if (gc.mainGUI.questNotification.continues > 0)
								{
									if (gc.serverPlayer)
									{
										gc.loadLevel.ContinueGame();
									}
								}
								else
								{
									gc.mainGUI.ShowCharacterSelect();
								}
							}
						}
						else if (gc.fourPlayerMode && gc.mainGUI.questNotification.deathAnimationComplete)
						{
							// Four-player mode checks only that the death animation has finished
							// before offering these choices.
							if (gc.demoMode) 
							{
								gc.loadLevel.RestartGame(201);
							}
							else if (gc.mainGUI.questNotification.continues > 0)
							{
								if (gc.serverPlayer)
								{
									gc.loadLevel.ContinueGame();
								}
							}
							else
							{
								gc.mainGUI.ShowCharacterSelect();
							}
						}
					}
				}
				// UIExtra after death is the quit or restart choice; it is ignored in demo mode
				// and while alphasMode and freeVersion are both on.
				if (rewiredPlayer[i].GetButtonDown("UIExtra"))
				{
					if (!gc.mainGUI.openedCharacterSelect && !gc.mainGUI.menuGUI.onMenu && !gc.mainGUI.questNotification.showingWinMessage)
					{
						if (player[0].dead && !player[0].fakeDead && !gc.coopMode && !gc.fourPlayerMode && gc.mainGUI.questNotification.deathAnimationComplete && !gc.loadLevel.restartingGame)
						{
							if ((!gc.alphasMode || !gc.freeVersion) && !gc.demoMode) 
							{
								if (gc.sessionDataBig.dailyRun)
								{
									gc.loadLevel.QuitToMainMenu("DidDailyRun");
								}
								else if (gc.wasLevelEditing)
								{
									gc.levelEditor.ReturnToLevelEditor();
								}
								else if (gc.customCampaign)
								{
									gc.loadLevel.QuitToMainMenu("CustomCampaign");
								}
								else if (gc.serverPlayer)
								{
									gc.loadLevel.RestartGame(0);
								}
							}
						}
						else if (gc.coopMode || gc.fourPlayerMode)
						{
							if ((player[0].dead && !player[0].fakeDead || player[0].ghost) && (player[1].dead && !player[1].fakeDead || player[1].ghost) && gc.mainGUI.questNotification.deathAnimationComplete && !gc.loadLevel.restartingGame)
							{
								if (!gc.alphasMode || !gc.freeVersion) 
								{
									if (!gc.demoMode) 
									{
										if (gc.customCampaign)
										{
											gc.loadLevel.QuitToMainMenu("CustomCampaign");
										}
										else
										{
											gc.loadLevel.RestartGame(0);
										}
									}
								}
							}
						}
					}
				}

				// Acting on the flags needs both GUI control flags clear, the staged global block
				// at 0 and the level editor closed.
				if (!mainGUI[i].noInterfaceControl && !mainGUI[i].noGameplayControl && cantPressGameplayButtons == 0 && !gc.levelEditing)
				{
					// Inventory and character-sheet toggles are ignored while the character-select
					// canvas is showing.
					if (pressedInventory[i] && useItemCheck(buttonType.Inventory, i + 1) && !mainGUI[i].characterSelectScript.canvas.enabled)
					{
						mainGUI[i].ToggleInventory();
					}

					if (pressedStats[i] && useItemCheck(buttonType.Stats, i + 1) && !mainGUI[i].characterSelectScript.canvas.enabled)
					{
						mainGUI[i].ToggleCharacterSheet();
					}
					
					// While any local quest sheet is open, weapon cycling and toolbar item use are
					// off for every slot.
					if (!SomeoneOpenedQuestSheet())
					{
						// Wheel or bumper cycles the weapon selection, "Up" for previous and
						// "Down" for next, except in scrolling menus and the HomeBase level; on
						// keyboard it is also skipped while the character sheet is open under the
						// pointer.
						if (pressedSelectPrev[i])
						{
							if (!player[i].mainGUI.openedScrollingMenu && !player[i].mainGUI.openedScrollingMenuPersonal && gc.levelType != "HomeBase")
							{
								if (player[i].controllerType != "Keyboard" || !player[i].mainGUI.openedCharacterSheet || !player[i].mainGUI.overInterface)
								{
									player[i].inventory.cycleWeapon("Up");
								}
							}
						}
						if (pressedSelectNext[i])
						{
							if (!player[i].mainGUI.openedScrollingMenu && !player[i].mainGUI.openedScrollingMenuPersonal && gc.levelType != "HomeBase")
							{
								if (player[i].controllerType != "Keyboard" || !player[i].mainGUI.openedCharacterSheet || !player[i].mainGUI.overInterface)
								{
									player[i].inventory.cycleWeapon("Down");
								}
							}
						}

						// D-pad use of toolbar positions, matching the D-pad move mapping above:
						// up uses playerInvSlots + 0, left + 1, right + 2, down + 3, and UseItem +
						// 4. autoSort decides whether the sorted or the unsorted item list is
						// indexed. Nothing happens while an opaque interface is showing.
						if (pressedSelectUp[i])
						{
							if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
							{
								if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
								{
									if (InvSlot.autoSort)
									{
										player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots].OperateItem();
									}
									else
									{
										player[i].inventory.InvItemList[player[i].inventory.playerInvSlots].OperateItem();
									}
								}
							}
						}
						if (pressedSelectDown[i])
						{
							if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
							{
								if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
								{
									if (InvSlot.autoSort)
									{
										player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 3].OperateItem();
									}
									else
									{
										player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 3].OperateItem();
									}
								}
							}
						}
						if (pressedSelectLeft[i])
						{
							if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
							{
								if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
								{
									if (InvSlot.autoSort)
									{
										player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 1].OperateItem();
									}
									else
									{
										player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 1].OperateItem();
									}
								}
							}
						}
						if (pressedSelectRight[i])
						{
							if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
							{
								if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
								{
									if (InvSlot.autoSort)
									{
										player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 2].OperateItem();
									}
									else
									{
										player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 2].OperateItem();
									}
								}
							}
						}
						
						if (pressedUseItem[i])
						{
							if (!mainGUI[i].showingInterface || mainGUI[i].invInterface.transparentInventory)
							{
								if (InvSlot.autoSort)
								{
									player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 4].OperateItem();
								}
								else
								{
									player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 4].OperateItem();
								}
							}
						}

						// Face-button toolbar use: pressing A, B, X or Y while UseItem is held
						// uses position +3, +2, +1 or +0, the same positions as D-pad down, right,
						// left and up. The press also starts that button's hold timer at 0.01; it
						// grows by deltaTime while held and returns to 0 on release.
						if (heldItemA[i] && heldItemATime[i] > 0f)
						{
							heldItemATime[i] += Time.deltaTime;
						}
						if (releasedItemA[i])
						{
							heldItemATime[i] = 0f;
						}
						if (pressedItemA[i])
						{
							if (!justMovedToToolbar[i])
							{
								if (heldUseItem[i])
								{
									if (!mainGUI[i].openedInventory || mainGUI[i].invInterface.transparentInventory)
									{
										if (InvSlot.autoSort)
										{
											player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 3].OperateItem();
										}
										else
										{
											player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 3].OperateItem();
										}
									}
								}
							}
							heldItemATime[i] = 0.01f;
						}

						if (heldItemB[i] && heldItemBTime[i] > 0f)
						{
							heldItemBTime[i] += Time.deltaTime;
						}
						if (releasedItemB[i])
						{
							heldItemBTime[i] = 0f;
						}
						if (pressedItemB[i])
						{
							if (!justMovedToToolbar[i])
							{
								if (heldUseItem[i])
								{
									if (!mainGUI[i].openedInventory || mainGUI[i].invInterface.transparentInventory)
									{
										if (InvSlot.autoSort)
										{
											player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 2].OperateItem();
										}
										else
										{
											player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 2].OperateItem();
										}
									}
								}
							}
							heldItemBTime[i] = 0.01f;
						}

						if (heldItemX[i] && heldItemXTime[i] > 0f)
						{
							heldItemXTime[i] += Time.deltaTime;
						}
						if (releasedItemX[i])
						{
							heldItemXTime[i] = 0f;
						}
						if (pressedItemX[i])
						{
							if (!justMovedToToolbar[i])
							{
								if (heldUseItem[i])
								{
									if (!mainGUI[i].openedInventory || mainGUI[i].invInterface.transparentInventory)
									{
										if (InvSlot.autoSort)
										{
											player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots + 1].OperateItem();
										}
										else
										{
											player[i].inventory.InvItemList[player[i].inventory.playerInvSlots + 1].OperateItem();
										}
									}
								}
							}
							heldItemXTime[i] = 0.01f;
						}

						if (heldItemY[i] && heldItemYTime[i] > 0f)
						{
							heldItemYTime[i] += Time.deltaTime;
						}
						if (releasedItemY[i])
						{
							heldItemYTime[i] = 0f;
						}
						if (pressedItemY[i])
						{
							if (!justMovedToToolbar[i])
							{
								if (heldUseItem[i])
								{
									if (!mainGUI[i].openedInventory || mainGUI[i].invInterface.transparentInventory)
									{
										if (InvSlot.autoSort)
										{
											player[i].inventory.sortedItemList[player[i].inventory.playerInvSlots].OperateItem();
										}
										else
										{
											player[i].inventory.InvItemList[player[i].inventory.playerInvSlots].OperateItem();
										}
									}
								}
							}
							heldItemYTime[i] = 0.01f;
						}
					}
					// An attack press ends any special ability in progress.
					if (pressedAttack[i])
					{
						pressedSpecialAbilityTime[i] = 0f;
						player[i].statusEffects.ReleasedSpecialAbility();
					}
					// A special-ability press starts only when its timer is 0, no interface is
					// showing, the agent is not operating something, the attack-on-interface latch
					// is clear and time is running. Showing a target blocks it unless the target
					// item is named "Laptop". Keyboard players must also be off every GUI and
					// outside the right-click cooldown.
					if (pressedSpecialAbility[i])
					{
						bool extraCheck = false;
						if (mainGUI[i].showingTarget)
						{
							extraCheck = true;
							if (mainGUI[i].targetItem != null)
							{
								if (mainGUI[i].targetItem.invItemName == "Laptop")
								{
									extraCheck = false;
								}
							}
						}
						if (player[i].controllerType != "Keyboard" || (!mainGUI[i].overInterface && !worldSpaceGUI[i].overInterface && !cantRightClick))
						{
							if (!mainGUI[i].showingInterface && !player[i].isOperating && !extraCheck && !mainGUI[i].invInterface.justPressedAttackOnInterface && Time.timeScale > 0f && pressedSpecialAbilityTime[i] == 0f)
							{
								pressedSpecialAbilityTime[i] += Time.deltaTime;
								player[i].statusEffects.PressedSpecialAbility();
							}
						}
					}

					// While held, the timer keeps growing and HeldSpecialAbility runs each frame,
					// and any failing condition releases the ability. Nothing changes here while
					// time is paused; the check after this block releases it then.
					if (heldSpecialAbility[i])
					{
						bool extraCheck2 = false;
						if (mainGUI[i].showingTarget)
						{
							extraCheck2 = true;
							if (mainGUI[i].targetItem != null)
							{
								if (mainGUI[i].targetItem.invItemName == "Laptop")
								{
									extraCheck2 = false;
								}
							}
						}
						if (Time.timeScale > 0f)
						{
							if (!mainGUI[i].showingInterface && !player[i].isOperating && !extraCheck2 && !mainGUI[i].invInterface.justPressedAttackOnInterface && pressedSpecialAbilityTime[i] > 0f)
							{
								pressedSpecialAbilityTime[i] += Time.deltaTime;
								player[i].statusEffects.HeldSpecialAbility();
							}
							else
							{
								pressedSpecialAbilityTime[i] = 0f;
								player[i].statusEffects.ReleasedSpecialAbility();
							}
						}
					}

					if (releasedSpecialAbility[i])
					{
						pressedSpecialAbilityTime[i] = 0f;
						player[i].statusEffects.ReleasedSpecialAbility();
					}
					
					// In multiplayer after full load, ChatA opens the emote menu: the player
					// becomes its own interaction target with the "Emote" object-button type, and
					// chat opens without text input.
					if (pressedChatA[i] && gc.multiplayerMode && !gc.mainGUI.openedCharacterSelect && gc.loadCompleteReally)
					{
						gc.mainGUI.HideEverything();
						gc.playerAgent.mainGUI.invInterface.SetTooltipPosition("LowImmediate", "Under");
						player[i].interactionHelper.interactionObject = player[i].go;
						player[i].worldSpaceGUI.objectNameDisplayText.text = gc.nameDB.GetName("Emote", "Interface");
						player[i].personalObjectButtonsType = "Emote";
						player[i].Interact(player[i]);
						gc.chatLog.OpenedChatNoInput();
					}

					// Gamepad quest button held: the timer grows in real time while gameplay is
					// visible, and past 0.4 s the player teleports to the objective and the timer
					// resets to 0, so the later release does not also toggle the quest sheet.
					if (heldQuests[i])
					{
						if (player[i].controllerType != "Keyboard")
						{
							if (pressedQuestsTime[i] > 0f)
							{
								if (!(mainGUI[i].showingInterface || Time.timeScale <= 0f || player[i].controllerType == "Keyboard" || player[i].teleporting || gc.arcadeMode))
								{
									pressedQuestsTime[i] += Time.deltaTime * (1f / Time.timeScale);
									if (pressedQuestsTime[i] > 0.4f)
									{
										player[i].TeleportToObjective();
										pressedQuestsTime[i] = 0f;
									}
								}
							}
						}
					}

					// A gamepad release with the timer still positive was a tap, so it opens the
					// quest sheet unless it is already open or in arcade mode; the timer is reset
					// in every case.
					if (releasedQuests[i])
					{
						if (player[i].controllerType != "Keyboard" && useItemCheck(buttonType.Quests, i + 1))
						{
							if ((mainGUI[i].questSheetScript.openedByPlayer == null || mainGUI[i].questSheetScript.openedByPlayer == mainGUI[i].agent))
							{
								if (!mainGUI[i].characterSelectScript.canvas.enabled && pressedQuestsTime[i] > 0f && !gc.arcadeMode && !mainGUI[i].noGameplayControl && !mainGUI[i].openedQuestSheet)
								{
									mainGUI[i].ToggleQuestSheet();
								}
							}
						}
						pressedQuestsTime[i] = 0f;
					}
					// Keyboard players, or any slot with another panel open, toggle the quest
					// sheet on the press itself. Otherwise a gamepad press only starts the hold
					// timer and the tap-or-hold decision waits for the release; arcade mode
					// toggles at once, and in multiplayer an open sheet closes first.
					if (pressedQuests[i])
					{
						if (player[i].controllerType == "Keyboard" || mainGUI[i].openedBigImage || mainGUI[i].openedCharacterSheet || mainGUI[i].openedInventory || worldSpaceGUI[i].openedObjectButtons)
						{
							if (useItemCheck(buttonType.Quests, i + 1))
							{
								if ((mainGUI[i].questSheetScript.openedByPlayer == null || mainGUI[i].questSheetScript.openedByPlayer == mainGUI[i].agent))
								{
									if (!mainGUI[i].characterSelectScript.canvas.enabled && !mainGUI[i].noGameplayControl)
									{
										mainGUI[i].ToggleQuestSheet();
									}
								}
							}
						}
						else 
						{
							if (gc.multiplayerMode && mainGUI[i].openedQuestSheet)
							{
								mainGUI[i].HideQuestSheet();
							}
							if (gc.arcadeMode)
							{
								mainGUI[i].ToggleQuestSheet();
							}
							else if (!mainGUI[i].showingInterface && !player[i].isOperating && Time.timeScale > 0f && !mainGUI[i].justClosedQuestSheet && !player[i].teleporting && player[i].controllerType != "Keyboard")
							{
								pressedQuestsTime[i] += Time.deltaTime * (1f / Time.timeScale);
							}
						}
					}
					
					// The cancel button, in order: picks a health item when nothing is open, hides
					// the thrown-item display, drops a target for gamepad players with a sound,
					// runs CancelThings for gamepad players and starts the cancel timer.
					if (releasedCancel[i])
					{
						pressedCancelTime[i] = 0f;
					}
					if (pressedCancel[i])
					{
						
						if (!mainGUI[i].showingInterface && !player[i].isOperating && !mainGUI[i].showingTarget && Time.timeScale > 0f)
						{
							player[i].inventory.ChooseHealthItem();
						}
						
						if (!mainGUI[i].showingInterface)
						{
							mainGUI[i].invInterface.HideThrownItem();
						}
						
						if (mainGUI[i].showingTarget && player[i].controllerType != "Keyboard")
						{
							gc.audioHandler.Play(player[i], "BeginCombine");
							mainGUI[i].invInterface.HideTarget();
						}
						
						// CancelThings runs here for gamepad players only; keyboard players close
						// panels through the right-click step above.
						if (useItemCheck(buttonType.Cancel, i + 1) && player[i].controllerType != "Keyboard")
						{
							CancelThings(i);
						}

						if (!mainGUI[i].showingInterface && !player[i].isOperating && Time.timeScale > 0f  && player[i].controllerType != "Keyboard")
						{
							pressedCancelTime[i] += Time.deltaTime * (1f / Time.timeScale);
						}
					}
					
					// Interact held on a gamepad: after 0.25 s of real time the extra-info panel
					// shows on each frame, and releasing after that closes it. Any release also
					// clears the just-closed and just-pressed interface latches.
					if (heldInteract[i])
					{
						if (!mainGUI[i].showingInterface && pressedInteractTime[i] > 0f && Time.timeScale > 0f && player[i].controllerType != "Keyboard")
						{
							pressedInteractTime[i] += Time.deltaTime * (1f / Time.timeScale);
							if (pressedInteractTime[i] > 0.25f)
							{
								mainGUI[i].HeldExtraInfo();
							}
						}
					}
					if (releasedInteract[i])
					{
						mainGUI[i].invInterface.justClosedInterface = false;
						mainGUI[i].invInterface.justPressedInteract = false;
						if (pressedInteractTime[i] > 0.25f && player[i].controllerType != "Keyboard")
						{
							mainGUI[i].ReleasedExtraInfo();
						}
						pressedInteractTime[i] = 0f;
					}
					// An interact press first closes a big image, marking justClosedInterface,
					// when no interface animation is playing.
					if (pressedInteract[i])
					{
						if (mainGUI[i].openedBigImage && mainGUI[i].interfaceAnimsPlaying == 0)
						{
							mainGUI[i].HideBigImage();
							mainGUI[i].invInterface.justClosedInterface = true;
						}
						// In character select, a controller player's interact press accepts the character on
						// its selected slot (player 1 on the keyboard clicks it, InvSlot.ClickInvBox).
						if (mainGUI[i].openedCharacterSelect && !mainGUI[i].openedCharacterCreation && (i != 0 || player[i].controllerType != "Keyboard"))
						{
							gc.mainGUI.characterSelectScript.AcceptChoice(i);
						}
						// Starts the interact hold timer with one frame of real time.
						if (!mainGUI[i].showingInterface && !mainGUI[i].showingTarget && Time.timeScale > 0f && player[i].controllerType != "Keyboard")
						{
							pressedInteractTime[i] += Time.deltaTime * (1f / Time.timeScale);
						}
					}
					// Keyboard player 1 shows extra info while its key is held and hides it on
					// release; teleport-to-objective works when not already teleporting or just
					// done, no static chunk is set and arcade mode is off.
					if (i == 0 && player[i].controllerType == "Keyboard")
					{
						if (pressedExtraInfo)
						{
							if (Time.timeScale > 0f)
							{
								gc.mainGUI.HeldExtraInfo();
							}
						}
						else
						{
							if (gc.mainGUI.openedExtraInfo)
							{
								gc.mainGUI.ReleasedExtraInfo();
							}
						}
						
						if (pressedTeleportToObjective)
						{	
							if (!player[i].teleporting && !player[i].justEndedTeleport)
							{
								if (gc.staticChunk == "" && !gc.arcadeMode)
								{
									player[i].TeleportToObjective();
								}
							}
						}
					}

					if (pressedUseHealth[i])
					{
						player[i].inventory.ChooseHealthItem();
					}

					// Menu press handling, skipped on the title screen. While chatting it only
					// deselects the UI. Otherwise an active menu object is hidden; with an
					// interface or target showing, open panels are cancelled first; otherwise the
					// main menu opens unless the agent has disappeared in arcade mode.
					if (!pressedMenu[i] || !gc.mainGUI.menuGUI.titleScreen)
					{
						if (pressedMenu[i] && gc.chatLog.chatting)
						{
							EventSystem.current.SetSelectedGameObject(null);
						}
						else
						{
							if (pressedMenu[i])
							{
								if (!gc.mainGUI.menuGUI.onMenu)
								{
									if (!gc.mainGUI.openedCharacterCreation && !gc.mainGUI.justClosedCharacterCreation)
									{
										if (gc.mainGUI.menuGUI.gameObject.activeSelf)
										{
											gc.mainGUI.HideMainMenu();
										}
										else
										{
											// GetButton is also true on the frame a MenuJ press
											// goes down, so a gamepad menu press skips this branch
											// and opens the main menu; presses that arrived only
											// through Unity's Menu input cancel open panels first.
											if ((player[i].mainGUI.showingInterface || player[i].mainGUI.showingTarget) && !rewiredPlayer[i].GetButton(menuJStr[i]))
											{
												CancelThings(i);
												// If the death sequence has begun, the main menu
												// opens after the cancel.
												if (gc.mainGUI.questNotification.deathSequenceBegan && !gc.mainGUI.openedCharacterSelect && !gc.mainGUI.openedCharacterCreation && !player[i].disappearedArcade)
												{
													gc.mainGUI.ShowMainMenu();
												}
												if (mainGUI[i].openedCharacterSelect && !mainGUI[i].openedCharacterCreation)
												{
													mainGUI[i].HideCharacterSelect();
												}
											}
											else
											{
												if (!player[i].disappearedArcade)
												{
													gc.mainGUI.ShowMainMenu();
												}
											}
										}
										if (!gc.multiplayerMode || !gc.mainGUI.justOpenedClosedMenuMult)
										{
											StartCoroutine(gc.mainGUI.ClosingMenu());
										}						
									}
								}
							}
						}
					}

					// Multiplayer chat: Return while the chat input field is selected sends the
					// message; a chat press opens and selects the field unless the player is
					// typing in the character-creation name or description field.
					if (gc.multiplayerMode && !gc.mainGUI.openedSetSeed && !gc.mainGUI.justClosedSetSeed && gc.playerAgent.playerColor != 0)
					{
						if (EventSystem.current.currentSelectedGameObject == gc.chatLog.inputField.gameObject && Input.GetKeyDown(KeyCode.Return))
						{
							gc.chatLog.PlayerEntersInput();
						}
						else if (pressedChat[i])
						{
							bool canActivateInput = true;
							if (gc.mainGUI.openedCharacterCreation)
							{
								if (EventSystem.current.currentSelectedGameObject == gc.mainGUI.characterCreationScript.characterNameField.gameObject || EventSystem.current.currentSelectedGameObject == gc.mainGUI.characterCreationScript.descriptionField.gameObject)
								{
									canActivateInput = false;
								}
							}
							if (canActivateInput)
							{
								gc.chatLog.inputField.gameObject.SetActive(true);
								gc.chatLog.inputField.Select();
							}
						}
					}
					
					// Number keys first close keyboardPlayer's open object buttons by stopping its
					// interaction. These number-key steps go through keyboardPlayer, which
					// ChangeKeys sets when a slot is on keyboard.
					if (pressedItem1[i] || pressedItem2[i] || pressedItem3[i] || pressedItem4[i] || pressedItem5[i])
					{
						if (keyboardPlayer.worldSpaceGUI.openedObjectButtons)
						{
							if (keyboardPlayer.interactionHelper.interactionObjectReal != null)
							{
								keyboardPlayer.interactionHelper.interactionObjectReal.StopInteraction();
							}
							else if (keyboardPlayer.interactionHelper.interactionAgent != null)
							{
								keyboardPlayer.interactionHelper.interactionAgent.StopInteraction();
							}
						}
					}

					// Number keys 1 to 5 use keyboardPlayer's toolbar positions +0 to +4 unless a
					// use-on panel is open.
					if (!SomeoneOpenedQuestSheet())
					{
						if (pressedItem1[i] && !player[i].worldSpaceGUI.openedUseOn)
						{
							if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
							{
								if (InvSlot.autoSort)
								{
									keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots].OperateItem();
								}
								else
								{
									keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots].OperateItem();
								}
							}
						}
						if (pressedItem2[i] && !player[i].worldSpaceGUI.openedUseOn)
						{
							if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
							{
								if (InvSlot.autoSort)
								{
									keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 1].OperateItem();
								}
								else
								{
									keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 1].OperateItem();
								}
							}
						}
						if (pressedItem3[i] && !player[i].worldSpaceGUI.openedUseOn)
						{
							if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
							{
								if (InvSlot.autoSort)
								{
									keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 2].OperateItem();
								}
								else
								{
									keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 2].OperateItem();
								}
							}
						}
						if (pressedItem4[i] && !player[i].worldSpaceGUI.openedUseOn)
						{
							if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
							{
								if (InvSlot.autoSort)
								{
									keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 3].OperateItem();
								}
								else
								{
									keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 3].OperateItem();
								}
							}
						}
						if (pressedItem5[i] && !player[i].worldSpaceGUI.openedUseOn)
						{
							if (!gc.fourPlayerMode || !mainGUI[i].fourPlayerNoToolbar)
							{
								if (InvSlot.autoSort)
								{
									keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 4].OperateItem();
								}
								else
								{
									keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 4].OperateItem();
								}
							}
						}
					}

					// Debug teleport moves player 1, and in four-player mode players 2 and 3 plus
					// 4 unless the session is three-player, to the mouse position in player 1's
					// camera and stops them. Zoom resets to 1.5 when scaled down, otherwise 0.9
					// with 0.8 for split coop cameras or 0.6 for four split cameras; the camera
					// snaps and walls are marked for refresh.
					if (pressedTeleport && gc.debugControls)
					{
						if (!gc.mainGUI.openedCharacterCreation)
						{
							player[0].movement.SetPositionToMouse(player[0].agentCamera.actualCamera);
							player[0].rb.velocity = Vector2.zero;
							if (gc.scaledDown)
							{
								myCamera.zoomLevel = 1.5f;
							}
							else
							{
								myCamera.zoomLevel = 0.9f;
								if (gc.coopMode && gc.splitScreen)
								{
									gc.cameraScriptS1.zoomLevel = 0.8f;
									gc.cameraScriptS2.zoomLevel = 0.8f;
								}
								else if (gc.fourPlayerMode && gc.splitScreen)
								{
									gc.cameraScriptS1.zoomLevel = 0.6f;
									gc.cameraScriptS2.zoomLevel = 0.6f;
									gc.cameraScriptS3.zoomLevel = 0.6f;
									gc.cameraScriptS4.zoomLevel = 0.6f;
								}
							}
							player[0].agentCamera.fastLerpTime = 1f;
							if (gc.fourPlayerMode)
							{
								player[1].movement.SetPositionToMouse(player[0].agentCamera.actualCamera);
								player[1].rb.velocity = Vector2.zero;
								player[2].movement.SetPositionToMouse(player[0].agentCamera.actualCamera);
								player[2].rb.velocity = Vector2.zero;
								if (!gc.sessionDataBig.threePlayer)
								{
									player[3].movement.SetPositionToMouse(player[0].agentCamera.actualCamera);
									player[3].rb.velocity = Vector2.zero;
								}
							}
							gc.tileInfo.DirtyWalls();
						}
					}
					// Same for player 2 alone in coop, aimed through player 2's camera.
					if (pressedTeleport2 && gc.debugControls && gc.coopMode)
					{
						
						if (!gc.mainGUI.openedCharacterCreation)
						{
							player[1].movement.SetPositionToMouse(player[1].agentCamera.actualCamera);
							player[1].rb.velocity = Vector2.zero;
							if (gc.scaledDown)
							{
								myCamera.zoomLevel = 1.5f;
							}
							else
							{
								myCamera.zoomLevel = 0.9f;
								if (gc.coopMode && gc.splitScreen)
								{
									gc.cameraScriptS1.zoomLevel = 0.8f;
									gc.cameraScriptS2.zoomLevel = 0.8f;
								}
								else if (gc.fourPlayerMode && gc.splitScreen)
								{
									gc.cameraScriptS1.zoomLevel = 0.6f;
									gc.cameraScriptS2.zoomLevel = 0.6f;
									gc.cameraScriptS3.zoomLevel = 0.6f;
									gc.cameraScriptS4.zoomLevel = 0.6f;
								}
							}
							player[1].agentCamera.fastLerpTime = 1f;
							gc.tileInfo.DirtyWalls();
						}
					} 

					// Debug zoom steps of 0.1 on the main camera and on every split-screen camera
					// in use.
					if (pressedZoomIn && gc.debugControls)
					{
						if (!gc.mainGUI.openedCharacterCreation)
						{
							myCamera.zoomLevel += 0.1f;
							if (gc.coopMode && gc.splitScreen)
							{
								gc.cameraScriptS1.zoomLevel += 0.1f;
								gc.cameraScriptS2.zoomLevel += 0.1f;
							}
							else if (gc.fourPlayerMode && gc.splitScreen)
							{
								gc.cameraScriptS1.zoomLevel += 0.1f;
								gc.cameraScriptS2.zoomLevel += 0.1f;
								gc.cameraScriptS3.zoomLevel += 0.1f;
								gc.cameraScriptS4.zoomLevel += 0.1f;
							}
						}
					}
					if (pressedZoomOut && gc.debugControls)
					{
						if (!gc.mainGUI.openedCharacterCreation)
						{
							myCamera.zoomLevel -= 0.1f;
							if (gc.coopMode && gc.splitScreen)
							{
								gc.cameraScriptS1.zoomLevel -= 0.1f;
								gc.cameraScriptS2.zoomLevel -= 0.1f;
							}
							else if (gc.fourPlayerMode && gc.splitScreen)
							{
								gc.cameraScriptS1.zoomLevel -= 0.1f;
								gc.cameraScriptS2.zoomLevel -= 0.1f;
								gc.cameraScriptS3.zoomLevel -= 0.1f;
								gc.cameraScriptS4.zoomLevel -= 0.1f;
							}
						}
					}
					// Debug pause toggles between zero time and gc.selectedTimeScale. The
					// slow-motion keys compare Time.timeScale exactly with 0.2 or 0.4: pressing
					// SlowMo1 at 0.2 returns to the selected scale, and at any other scale it sets
					// 0.2.
					if (pressedPause && gc.debugControls)
					{
						if (!gc.mainGUI.openedCharacterCreation)
						{

							if (Time.timeScale == 0f)
							{
								gc.mainTimeScale = gc.selectedTimeScale;
							}
							else
							{
								gc.SetTimeScaleZero();
							}
						}
					}
					if (pressedSlowMo1 && gc.debugControls)
					{
						if (!gc.mainGUI.openedCharacterCreation)
						{

							if (Time.timeScale == 0.2f)
							{
								gc.mainTimeScale = gc.selectedTimeScale;
							}
							else
							{
								gc.mainTimeScale = 0.2f;
							}
						}
					}
					if (pressedSlowMo2 && gc.debugControls)
					{
						if (!gc.mainGUI.openedCharacterCreation)
						{

							
							if (Time.timeScale == 0.4f)
							{
								gc.mainTimeScale = gc.selectedTimeScale;
							}
							else
							{
								gc.mainTimeScale = 0.4f;
							}
						}
					}
					if (pressedInvincible && gc.debugControls)
					{
						if (!gc.mainGUI.openedCharacterCreation)
						{

							if (gc.playerAgent.statusEffects.hasStatusEffect("Invincible"))
							{
								gc.playerAgent.statusEffects.RemoveStatusEffect("Invincible");
							}
							else
							{
								gc.playerAgent.statusEffects.AddStatusEffect("Invincible");
							}
						}
					}
					// Toggles the HUD as a group, using the main toolbar's active state as the
					// switch: toolbars, non-clickable GUIs, version, daily-run and FPS text for
					// every screen in use.
					if (pressedInterfaceOff && gc.debugControls)
					{
						if (!gc.mainGUI.openedCharacterCreation)
						{

							if (gc.mainGUI.toolbar.activeSelf)
							{
								gc.mainGUI.toolbar.SetActive(false);
								gc.nonClickableGUI.HideGUI();
								gc.versionText2.gameObject.SetActive(false);
								gc.dailyRunText.gameObject.SetActive(false);
								gc.fpsCounter.gameObject.SetActive(false);
								if (gc.coopMode || gc.fourPlayerMode)
								{
									gc.mainGUI2.toolbar.SetActive(false);
									gc.nonClickableGUI2.HideGUI();
									if (gc.fourPlayerMode)
									{
										gc.mainGUI3.toolbar.SetActive(false);
										gc.nonClickableGUI3.HideGUI();
										gc.mainGUI4.toolbar.SetActive(false);
										gc.nonClickableGUI4.HideGUI();
									}
								}
							}
							else
							{
								gc.mainGUI.toolbar.SetActive(true);
								gc.nonClickableGUI.ShowGUI();
								gc.versionText2.gameObject.SetActive(true);
								gc.dailyRunText.gameObject.SetActive(true);
								gc.fpsCounter.gameObject.SetActive(true);
								if (gc.coopMode || gc.fourPlayerMode)
								{
									gc.mainGUI2.toolbar.SetActive(true);
									gc.nonClickableGUI2.ShowGUI();
									if (gc.fourPlayerMode)
									{
										gc.mainGUI3.toolbar.SetActive(true);
										gc.nonClickableGUI3.ShowGUI();
										gc.mainGUI4.toolbar.SetActive(true);
										gc.nonClickableGUI4.ShowGUI();
									}
								}
							}
						}
					}
					if (pressedNextLevel && gc.debugControls)
					{
						if (!gc.mainGUI.openedCharacterCreation)
						{
							gc.loadLevel.NextLevel();
						}
					}
				}
				// When time is stopped outside a freeze frame, a running special ability is
				// released so it does not stay held through the pause.
				if (Time.timeScale == 0f && gc.freezeFrame == -1f && !gc.justEndedFreezeFrame && pressedSpecialAbilityTime[i] > 0f)
				{
					pressedSpecialAbilityTime[i] = 0f;
					player[i].statusEffects.ReleasedSpecialAbility();
				}
			}

			// End-of-pass reset for this slot, run for all four slots whether active or not.
			// Attack and special-ability flags are left for FixedUpdate, while the shared single
			// flags are cleared here on every pass.
			pressedCancel[i] = false;
			releasedCancel[i] = false;
			heldCancel[i] = false;
			pressedInteract[i] = false;
			releasedInteract[i] = false;
			heldInteract[i] = false;
			pressedInventory[i] = false;
			releasedInventory[i] = false;
			heldInventory[i] = false;
			pressedQuests[i] = false;
			releasedQuests[i] = false;
			heldQuests[i] = false;
			pressedStats[i] = false;
			releasedStats[i] = false;
			heldStats[i] = false;
			pressedUseItem[i] = false;
			releasedUseItem[i] = false;
			heldUseItem[i] = false;
			pressedUseHealth[i] = false;
			releasedUseHealth[i] = false;
			heldUseHealth[i] = false;
			pressedItemA[i] = false;
			releasedItemA[i] = false;
			heldItemA[i] = false;
			pressedItemB[i] = false;
			releasedItemB[i] = false;
			heldItemB[i] = false;
			pressedItemX[i] = false;
			releasedItemX[i] = false;
			heldItemX[i] = false;
			pressedItemY[i] = false;
			releasedItemY[i] = false;
			heldItemY[i] = false;
			pressedItem1[i] = false;
			releasedItem1[i] = false;
			heldItem1[i] = false;
			pressedItem2[i] = false;
			releasedItem2[i] = false;
			heldItem2[i] = false;
			pressedItem3[i] = false;
			releasedItem3[i] = false;
			heldItem3[i] = false;
			pressedItem4[i] = false;
			releasedItem4[i] = false;
			heldItem4[i] = false;
			pressedItem5[i] = false;
			releasedItem5[i] = false;
			heldItem5[i] = false;
			pressedMenu[i] = false;
			releasedMenu[i] = false;
			heldMenu[i] = false;
			pressedChat[i] = false;
			pressedChatA[i] = false;
			pressedSelectUp[i] = false;
			pressedSelectDown[i] = false;
			pressedSelectLeft[i] = false;
			pressedSelectRight[i] = false;
			pressedSelectNext[i] = false;
			pressedSelectPrev[i] = false;
			pressedShift = false;
			pressedExtraInfo = false;
			pressedTeleportToObjective = false;
			pressed1 = false;
			pressed2 = false;
			pressed3 = false;
			pressed4 = false;
			pressed5 = false;
			pressed6 = false;
			pressed7 = false;
			pressed8 = false;
			pressed9 = false;
			pressed0 = false;
			pressedR = false;
			cycleUp = false;
			cycleDown = false;
			rightClickSuccess = false;
			pressedTeleport = false;
			pressedTeleport2 = false;
			pressedZoomIn = false;
			pressedZoomOut = false;
			pressedPause = false;
			pressedSlowMo1 = false;
			pressedSlowMo2 = false;
			pressedInvincible = false;
			pressedInterfaceOff = false;
			pressedNextLevel = false;
			pressedIncreaseMusicVol = false;
			pressedDecreaseMusicVol = false;
			justMovedToToolbar[i] = false;
			// Right-click cooldown for keyboard player 1: a right-click starts 0.1 s of real time
			// during which cantRightClick is set, about six frames at 60 frames per second. The
			// countdown runs first, so a new right-click is only looked for once the cooldown has
			// ended.
			if (i == 0 && gc.playerAgent.controllerType == "Keyboard")
			{
				if (timeSinceLastRightClick > 0f && Time.timeScale > 0f)
				{
					timeSinceLastRightClick -= Time.deltaTime * (1f / Time.timeScale);
					if (timeSinceLastRightClick <= 0f)
					{
						cantRightClick = false;
					}
				}
				else if (mouseButtonDown(1) && Time.timeScale > 0f)
				{
					timeSinceLastRightClick = 0.1f;
					cantRightClick = true;
				}
			}
		}
	}

	/// <summary>
	/// Long-running loop for 0-based slot i that turns stick positions into one-frame direction
	/// events with auto-repeat. With the stick held north: frame 1 starts the step counter and the
	/// helper; frame 2 sees the previous value "None" with the start flag and emits "N"; later
	/// frames give "None" until the helper raises doAnalogNewsChange after 0.17 real seconds, which
	/// emits "N" again. Centring the stick sets the counter to 0, ending the helper.
	/// </summary>
	public IEnumerator analogNEWSUpdate(int i = 0)
	{
		// The guard for the slot is set on the first call only; a second call for the same slot
		// skips the loop and returns at once.
		bool canDoUpdate = true;

		if (i == 0)
		{
			if (analogNewsUpdating1)
			{
				canDoUpdate = false;
			}
			else
			{
				analogNewsUpdating1 = true;
			}
		}
		else if (i == 1)
		{
			if (analogNewsUpdating2)
			{
				canDoUpdate = false;
			}
			else
			{
				analogNewsUpdating2 = true;
			}
		}
		else if (i == 2)
		{
			if (analogNewsUpdating3)
			{
				canDoUpdate = false;
			}
			else
			{
				analogNewsUpdating3 = true;
			}
		}
		else if (i == 3)
		{
			if (analogNewsUpdating4)
			{
				canDoUpdate = false;
			}
			else
			{
				analogNewsUpdating4 = true;
			}
		}
		while (canDoUpdate)
		{
			string tempString = analogNEWSDir[i];
			// Resetting to "None" every frame is what makes each emitted direction last exactly
			// one frame.
			analogNEWSDir[i] = "None";
			// The counter only needs to be non-zero; 0.02 per frame is a step, not elapsed time.
			float timeMin = 0.02f;
			string direction = GetAnalogNEWS(i + 1);
			if (direction != "None" || startedNewAnalogNEWS[i])
			{
				if (analogNEWSTime[i] == 0f)
				{
					analogNEWSTime[i] += timeMin;
					analogNewsUpdateHelperRunning[i] = false;
					if (i == 0)
					{
						if (analogNewsUpdateHelperCoroutine != null)
						{
							StopCoroutine(analogNewsUpdateHelperCoroutine);
						}
						// StartCoroutine with a string finds the helper by method name, so
						// renaming analogNEWSUpdateHelper or its numbered copies stops it from
						// starting.
						analogNewsUpdateHelperCoroutine = StartCoroutine("analogNEWSUpdateHelper");
					}
					else if (i == 1)
					{
						if (analogNewsUpdateHelper2Coroutine != null)
						{
							StopCoroutine(analogNewsUpdateHelper2Coroutine);
						}
						analogNewsUpdateHelper2Coroutine = StartCoroutine("analogNEWSUpdateHelper2");
					}
					else if (i == 2)
					{
						if (analogNewsUpdateHelper3Coroutine != null)
						{
							StopCoroutine(analogNewsUpdateHelper3Coroutine);
						}
						analogNewsUpdateHelper3Coroutine = StartCoroutine("analogNEWSUpdateHelper3");
					}
					else if (i == 3)
					{
						if (analogNewsUpdateHelper4Coroutine != null)
						{
							StopCoroutine(analogNewsUpdateHelper4Coroutine);
						}
						analogNewsUpdateHelper4Coroutine = StartCoroutine("analogNEWSUpdateHelper4");
					}
					startedNewAnalogNEWS[i] = true;
				}
				else
				{
					if (tempString == "None" && startedNewAnalogNEWS[i])
					{
						analogNEWSDir[i] = direction;
						startedNewAnalogNEWS[i] = false;
					}
					analogNEWSTime[i] += timeMin;
					// A doAnalogNewsChange from the helper re-emits the current direction; 0.0001
					// keeps the counter non-zero so the helper keeps looping.
					if (doAnalogNewsChange[i])
					{
						analogNEWSDir[i] = direction;
						analogNEWSTime[i] = 0.0001f;
						doAnalogNewsChange[i] = false;
					}
				}
			}
			else
			{
				analogNEWSTime[i] = 0f;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Helper for slot 0; the numbered copies do the same for slots 1 to 3. Every 0.17 s of real
	/// time, so also while time is paused, it asks analogNEWSUpdate to emit the direction again,
	/// and it stops at the first wake-up after the step counter has returned to 0.
	/// </summary>
	public IEnumerator analogNEWSUpdateHelper()
	{
		analogNewsUpdateHelperRunning[0] = true;
		while (analogNEWSTime[0] != 0f)
		{
			yield return new WaitForSecondsRealtime(0.17f);
			if (analogNewsUpdateHelperRunning[0])
			{
				doAnalogNewsChange[0] = true;
			}
		}
		analogNewsUpdateHelperRunning[0] = false;
	}

	public IEnumerator analogNEWSUpdateHelper2()
	{
		analogNewsUpdateHelperRunning[1] = true;
		while (analogNEWSTime[1] != 0f)
		{
			yield return new WaitForSecondsRealtime(0.17f);
			if (analogNewsUpdateHelperRunning[1])
			{
				doAnalogNewsChange[1] = true;
			}
		}
		analogNewsUpdateHelperRunning[1] = false;
	}

	public IEnumerator analogNEWSUpdateHelper3()
	{
		analogNewsUpdateHelperRunning[2] = true;
		while (analogNEWSTime[2] != 0f)
		{
			yield return new WaitForSecondsRealtime(0.17f);
			if (analogNewsUpdateHelperRunning[2])
			{
				doAnalogNewsChange[2] = true;
			}
		}
		analogNewsUpdateHelperRunning[2] = false;
	}

	public IEnumerator analogNEWSUpdateHelper4()
	{
		analogNewsUpdateHelperRunning[3] = true;
		while (analogNEWSTime[3] != 0f)
		{
			yield return new WaitForSecondsRealtime(0.17f);
			if (analogNewsUpdateHelperRunning[3])
			{
				doAnalogNewsChange[3] = true;
			}
		}
		analogNewsUpdateHelperRunning[3] = false;
	}

	/// <summary>
	/// Returns the compass direction for a 1-based playerNum. The stick angle in degrees (57.29578
	/// converts radians to degrees) falls in one of four 90-degree sectors, and the component along
	/// that direction must exceed ADNBase, 0.35. For example (0.3, 0.5) is about 59 degrees, the N
	/// sector, and 0.5 is above 0.35, giving "N"; (0.3, 0.2) is about 34 degrees, the E sector, but
	/// 0.3 is not above 0.35, giving "None".
	/// </summary>
	public string GetAnalogNEWS(int playerNum)
	{
		Vector2 position = new Vector2(0f, 0f);
		float ADNBase = 0.35f;
		
		// On the title screen, players 2 to 4 are read straight from their Rewired UI axes without
		// needing an agent.
		if (gc.menuGUI.titleScreen && playerNum > 1)
		{
			string axis1 = "";
			string axis2 = "";
			if (playerNum == 2)
			{
				axis1 = "Joy2 Axis 1";
				axis2 = "Joy2 Axis 2";
			}
			else if (playerNum == 3)
			{
				axis1 = "Joy3 Axis 1";
				axis2 = "Joy3 Axis 2";
			}
			else if (playerNum == 4)
			{
				axis1 = "Joy4 Axis 1";
				axis2 = "Joy4 Axis 2";
			}

			position = new Vector2(Input.GetAxis(axis1), Input.GetAxis(axis2));
			float myHor = rewiredPlayer[playerNum - 1].GetAxis("UIHorizontal2");
			float myVer = rewiredPlayer[playerNum - 1].GetAxis("UIVertical2");
			position = new Vector2(myHor, myVer);
			if (position != Vector2.zero)
			{
				float angle = Mathf.Atan2(position.normalized.y, position.normalized.x) * 57.29578f;
				
				if (angle > -135f && angle <= -45f && myVer < -ADNBase)
				{
					return "S";
				}
				else if ((angle > 135f || angle <= -135f) && myHor < -ADNBase)
				{
					return "W";
				}
				else if (angle > 45f && angle <= 135f && myVer > ADNBase)
				{
					return "N";
				}
				else if (angle > -45f && angle <= 45f && myHor > ADNBase)
				{
					return "E";
				}
			}
			return "None";
		}

		// Outside the title screen, numbers other than 1 to 4 and empty slots give "None".
		Agent agent = null;
		if (playerNum == 1)
		{
			agent = player[0];
		}
		else if (playerNum == 2)
		{
			agent = player[1];
		}
		else if (playerNum == 3)
		{
			agent = player[2];
		}
		else if (playerNum == 4)
		{
			agent = player[3];
		}
		else
		{
			return "None";
		}


		if (agent == null)
		{
			return "None";
		}
		if (agent.controllerType != "Keyboard")
		{
			float myHor = rewiredPlayer[playerNum - 1].GetAxis("UIHorizontal2");
			float myVer = rewiredPlayer[playerNum - 1].GetAxis("UIVertical2");
			position = new Vector2(myHor, myVer);
			if (position != Vector2.zero)
			{
				float angle = Mathf.Atan2(position.normalized.y, position.normalized.x) * 57.29578f;
				if (angle > -135f && angle <= -45f && myVer < -ADNBase)
				{
					return "S";
				}
				else if ((angle > 135f || angle <= -135f) && myHor < -ADNBase)
				{
					return "W";
				}
				else if (angle > 45f && angle <= 135f && myVer > ADNBase)
				{
					return "N";
				}
				else if (angle > -45f && angle <= 45f && myHor > ADNBase)
				{
					return "E";
				}
			}
			
			// In menus, character select, scrolling menus, object buttons, a quest sheet or the
			// character sheet, the pad's menu direction buttons also count, checked after the
			// stick in the order up, down, left, right.
			if (gc.menuGUI.onMenu || gc.mainGUI.openedCharacterSelect || gc.mainGUI.openedScrollingMenu || agent.mainGUI.openedScrollingMenuPersonal || agent.worldSpaceGUI.openedObjectButtons || SomeoneOpenedQuestSheet() || agent.mainGUI.openedCharacterSheet)
			{
				if (rewiredPlayer[playerNum - 1].GetButton("MenuUpJ"))
				{
					return "N";
				}
				else if (rewiredPlayer[playerNum - 1].GetButton("MenuDownJ"))
				{
					return "S";
				}
				else if (rewiredPlayer[playerNum - 1].GetButton("MenuLeftJ"))
				{
					return "W";
				}
				else if (rewiredPlayer[playerNum - 1].GetButton("MenuRightJ"))
				{
					return "E";
				}
			}
		}
		else
		{
			// A keyboard agent gives only north and south, and only when it is player 1, read from
			// Rewired player 0's move keys.
			if (agent.isPlayer == 1)
			{
				if (rewiredPlayer[0].GetButton("MoveUpK"))
				{
					return "N";
				}
				else if (rewiredPlayer[0].GetButton("MoveDownK"))
				{
					return "S";
				}
			}
		}
		return "None";
	}

	/// <summary>
	/// Press test for a Rewired action by name, using the agent's 1-based isPlayer to pick the
	/// Rewired player. Non-player agents with isPlayer 0 always get false, as does everyone while
	/// cantPressButtons is set, except when a global or personal scrolling menu is open.
	/// </summary>
	public bool pressButtonDown(string buttonName, Agent myAgent)
	{
		if (cantPressButtons && !gc.mainGUI.openedScrollingMenu && !myAgent.mainGUI.openedScrollingMenuPersonal)
		{
			return false;
		}

		if (myAgent.isPlayer == 0)
		{
			return false;
		}
		if (rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(buttonName))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Mouse press test that honours the global lock and, for the right button, the right-click
	/// cooldown.
	/// </summary>
	public bool mouseButtonDown(int buttonNum)
	{
		if (cantPressButtons)
		{
			return false;
		}
		if (Input.GetMouseButtonDown(buttonNum))
		{
			if (buttonNum == 1 && cantRightClick)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	public bool mouseButtonUp(int buttonNum)
	{
		if (cantPressButtons)
		{
			return false;
		}
		if (Input.GetMouseButtonUp(buttonNum))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the quest sheet is open on any screen the current mode uses: screen 1 always,
	/// screen 2 in coop or four-player, screens 3 and 4 in four-player.
	/// </summary>
	public bool SomeoneOpenedQuestSheet()
	{
		if (gc.mainGUI.openedQuestSheet)
		{
			return true;
		}
		if (gc.coopMode || gc.fourPlayerMode)
		{
			if (gc.mainGUI2.openedQuestSheet)
			{
				return true;
			}
		}
		if (gc.fourPlayerMode)
		{
			if (gc.mainGUI3.openedQuestSheet)
			{
				return true;
			}
			if (gc.mainGUI4.openedQuestSheet)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// One-frame press test for the five buttonType actions that also treats an analog trigger as a
	/// button. It returns false for non-local or non-player agents, while any block applies, and
	/// while the attack-on-interface latch is set. Player 1 on keyboard uses the "K" action names;
	/// every other case uses "J".
	/// </summary>
	public bool keyCheck(buttonType button, Agent myAgent)
	{
		if (myAgent.isPlayer > 0 && myAgent.localPlayer)
		{
			if (!myAgent.mainGUI.noInterfaceControl && !myAgent.mainGUI.noGameplayControl && !cantPressButtons && cantPressGameplayButtonsP[myAgent.isPlayer - 1] == 0 && cantPressGameplayButtonsPB[myAgent.isPlayer - 1] == 0 && !myAgent.FellInHole())
			{
				int playerNum = myAgent.isPlayer;
				if (playerNum == 0)
				{
					return false;
				}
				// Joy axis 3 is read for any player only when player 1 is not on keyboard; only
				// the alternativeTriggerMode branch uses the reading.
				float triggerVal = 0f;
				bool isKeyboard = false;
				if (gc.playerAgent.controllerType == "Keyboard")
				{
					isKeyboard = true;
				}
				if (playerNum == 1)
				{
					if (!isKeyboard)
					{
						triggerVal = Input.GetAxis("Joy1 Axis 3");
					}
				}
				else if (playerNum == 2)
				{
					if (!isKeyboard)
					{
						triggerVal = Input.GetAxis("Joy2 Axis 3");
					}
				}
				else if (playerNum == 3)
				{
					if (!isKeyboard)
					{
						triggerVal = Input.GetAxis("Joy3 Axis 3");
					}
				}
				else if (playerNum == 4 && !isKeyboard)
				{
					triggerVal = Input.GetAxis("Joy4 Axis 3");
				}
				bool myController = false;
				if (playerNum == 1)
				{
					if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
					{
						myController = true;
					}
					else
					{
						myController = false;
					}
				}
				else
				{
					myController = false;
				}
				if (mainGUI[playerNum - 1].invInterface.justPressedAttackOnInterface)
				{
					return false;
				}
				string stringButton = "";
				switch (button)
				{
				case buttonType.Attack:
					if (myController)
					{
						stringButton = "AttackK";
					}
					else
					{
						stringButton = "AttackJ";
					}
					break;
				case buttonType.Cancel:
					if (myController)
					{
						stringButton = "CancelK";
					}
					else
					{
						stringButton = "CancelJ";
					}
					break;
				case buttonType.Interact:
					if (myController)
					{
						stringButton = "InteractK";
					}
					else
					{
						stringButton = "InteractJ";
					}
					break;
				case buttonType.SpecialAbility:
					if (myController)
					{
						stringButton = "SpecialAbilityK";
					}
					else
					{
						stringButton = "SpecialAbilityJ";
					}
					break;
				case buttonType.UseHealth:
					if (myController)
					{
						stringButton = "UseHealthK";
					}
					else
					{
						stringButton = "UseHealthJ";
					}
					break;
				}
				// Alternative mode reads both triggers from one axis: below -0.3 counts as the
				// right (attack) trigger and above 0.3 as the left, with the same latch and
				// last-value edge detection as the default branch.
				if (alternativeTriggerMode)
				{
					bool pressedButton = rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(stringButton);

					if (button == buttonType.Attack && (triggerVal < -0.01f || pressedButton) && useItemCheck(button, playerNum))
					{
						if (myAgent.inventory.weaponSelectImageList[0].parentCanvasGroup.alpha != 0f && !myAgent.mainGUI.invInterface.itemButtons.activeSelf)
						{
							for (int i = 0; i < myAgent.inventory.weaponSelectImageList.Count; ++i)
							{

								myAgent.inventory.weaponSelectImageList[i].timeLeft = 0.01f;
								if (gc.mainGUI.CanSpeedUp())
								{
									gc.mainTimeScale = gc.selectedTimeScale;
									gc.SetTimeScale();
								}
							}

							if (button == buttonType.Attack)
							{
								initialPressAttackTrigger[playerNum - 1] = true;
							}
							return true;
						}
						else if (myAgent.mainGUI.invInterface.thrownItem != null)
						{
							if (button == buttonType.Attack)
							{
								initialPressAttackTrigger[playerNum - 1] = true;
							}
							return true;
						}
						else if (myAgent.mainGUI.showingTarget)
						{
							if (button == buttonType.Attack)
							{
								initialPressAttackTrigger[playerNum - 1] = true;
							}
							lastRightTriggerVal[playerNum - 1] = 0.31f;
							lastLeftTriggerVal[playerNum - 1] = 0.31f;
							return true;
						}
					}
					if (pressedButton && useItemCheck(button, playerNum - 1))
					{
						if ((button != buttonType.Attack && button != buttonType.UseHealth) || myAgent.controllerType == "Keyboard")
						{
							return true;
						}
					}
					if (button == buttonType.Attack && triggerVal < -0.3f && !initialPressAttackTrigger[playerNum - 1] && triggerVal <= lastRightTriggerVal[playerNum - 1] && useItemCheck(button, playerNum - 1))
					{
						initialPressAttackTrigger[playerNum - 1] = true;
						return true;
					}
					if (button == buttonType.UseHealth && triggerVal > 0.3f && !initialPressSpecialAbilityTrigger[playerNum - 1] && triggerVal >= lastLeftTriggerVal[playerNum - 1] && useItemCheck(button, playerNum - 1))
					{
						initialPressSpecialAbilityTrigger[playerNum - 1] = true;
						return true;
					}

					if (triggerVal > lastRightTriggerVal[playerNum - 1])
					{
						initialPressAttackTrigger[playerNum - 1] = false;
					}
					else if (triggerVal < lastLeftTriggerVal[playerNum - 1])
					{
						initialPressSpecialAbilityTrigger[playerNum - 1] = false;
					}
					if (stringButton == rightTriggerKey[playerNum - 1] && myAgent.controllerType != "Keyboard")
					{
						if (triggerVal < -0.3f && lastRightTriggerVal[playerNum - 1] >= -0.3f && !initialPressAttackTrigger[playerNum - 1])
						{
							lastRightTriggerVal[playerNum - 1] = triggerVal;
							return true;
						}
						lastRightTriggerVal[playerNum - 1] = triggerVal;
						return false;
					}
					else if (stringButton == leftTriggerKey[playerNum - 1] && myAgent.controllerType != "Keyboard")
					{
						if (triggerVal > 0.3f && lastLeftTriggerVal[playerNum - 1] <= 0.3f && !initialPressSpecialAbilityTrigger[playerNum - 1])
						{
							lastLeftTriggerVal[playerNum - 1] = triggerVal;
							return true;
						}
						lastLeftTriggerVal[playerNum - 1] = triggerVal;
						return false;
					}
				}
				else
				{
					// Default branch. A press of any of these buttons while the weapon-select
					// display is visible closes it by setting each image's time left to 0.01 and
					// restores the chosen time scale when allowed; that press is consumed. A press
					// while a thrown item is pending or a target is showing is also consumed and
					// returns true.
					bool skipAttackTrigger = false;
					bool pressedButton = rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(stringButton);
					float attackTriggerVal;
					if (pressedButton && useItemCheck(button, playerNum) && myAgent.inventory.weaponSelectImageList[0].parentCanvasGroup != null)
					{
						if (myAgent.inventory.weaponSelectImageList[0].parentCanvasGroup.alpha != 0f && !myAgent.mainGUI.invInterface.itemButtons.activeSelf)
						{
							for (int i = 0; i < myAgent.inventory.weaponSelectImageList.Count; ++i)
							{

								myAgent.inventory.weaponSelectImageList[i].timeLeft = 0.01f;
								if (gc.mainGUI.CanSpeedUp())
								{
									gc.mainTimeScale = gc.selectedTimeScale;
									gc.SetTimeScale();
								}
							}
							
							if (button == buttonType.Attack && !skipAttackTrigger)
							{
								initialPressAttackTrigger[playerNum - 1] = true;
							}

							return true;
						}
						else if (myAgent.mainGUI.invInterface.thrownItem != null)
						{
							if (button == buttonType.Attack && !skipAttackTrigger)
							{
								initialPressAttackTrigger[playerNum - 1] = true;
							}
							return true;
						}
						else if (myAgent.mainGUI.showingTarget)
						{
							if (button == buttonType.Attack && !skipAttackTrigger)
							{
								initialPressAttackTrigger[playerNum - 1] = true;
							}
							// Setting both last trigger values to 0.31 makes the next trigger
							// crossing test fail until a reading at or below 0.3 is stored, so the
							// same pull does not fire twice.
							lastRightTriggerVal[playerNum - 1] = 0.31f;
							lastLeftTriggerVal[playerNum - 1] = 0.31f;
							return true;
						}
					}

					// Any press other than a gamepad attack is reported straight away; a gamepad
					// attack press is reported too but also sets the trigger latch.
					if (pressedButton && useItemCheck(button, playerNum - 1))
					{
						if (button != buttonType.Attack || myAgent.controllerType == "Keyboard")
						{
							return true;
						}
					}
					if (pressedButton && useItemCheck(button, playerNum - 1))
					{
						if (button == buttonType.Attack)
						{
							initialPressAttackTrigger[playerNum - 1] = true;
						}
						return true;
					}
					// Analog attack trigger: a reading lower than the last one clears the latch,
					// and a reading above 0.3 reports a press when the last reading was at or
					// below 0.3 and the latch is clear. For example, readings 0.1, 0.5, 0.8, 0.2,
					// 0.6 on successive calls report presses at 0.5 and at 0.6 only.
					attackTriggerVal = rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AttackTriggerJ");
				
					if (attackTriggerVal < lastRightTriggerVal[playerNum - 1])
					{
						initialPressAttackTrigger[playerNum - 1] = false;
					}
					
					if (stringButton == rightTriggerKey[playerNum - 1] && myAgent.controllerType != "Keyboard")
					{
						if (attackTriggerVal > 0.3f && lastRightTriggerVal[playerNum - 1] <= 0.3f && !initialPressAttackTrigger[playerNum - 1])
						{
							lastRightTriggerVal[playerNum - 1] = attackTriggerVal;
							return true;
						}
						lastRightTriggerVal[playerNum - 1] = attackTriggerVal;
						return false;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Hold test for the same actions. In the default mode a gamepad trigger counts as held above
	/// 0.3 on AttackTriggerJ for the right or LeftTrigger for the left. The button paths also need
	/// heldAttack or heldSpecialAbility for the slot, which Update only sets while gameplay input
	/// is unblocked; the trigger paths do not look at the block flags.
	/// </summary>
	public bool keyCheckHeld(buttonType button, Agent myAgent)
	{
		int playerNum = myAgent.isPlayer;
		float triggerVal = 0f;
		if (playerNum == 0 || !myAgent.localPlayer)
		{
			return false;
		}
		bool isKeyboard = false;
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			isKeyboard = true;
		}
		if (playerNum == 1)
		{
			if (!isKeyboard)
			{
				triggerVal = Input.GetAxis("Joy1 Axis 3");
			}
		}
		else if (playerNum == 2)
		{
			if (!isKeyboard)
			{
				triggerVal = Input.GetAxis("Joy2 Axis 3");
			}
		}
		else if (playerNum == 3)
		{
			if (!isKeyboard)
			{
				triggerVal = Input.GetAxis("Joy3 Axis 3");
			}
		}
		else if (playerNum == 4 && !isKeyboard)
		{
			triggerVal = Input.GetAxis("Joy4 Axis 3");
		}
		bool myController = false;
		if (playerNum == 1)
		{
			if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
			{
				myController = true;
			}
			else
			{
				myController = false;
			}
		}
		else
		{
			myController = false;
		}
		if (mainGUI[playerNum - 1].invInterface.justPressedAttackOnInterface)
		{
			return false;
		}
		string stringButton = "";
		switch (button)
		{
		case buttonType.Attack:
			if (myController)
			{
				stringButton = "AttackK";
			}
			else
			{
				stringButton = "AttackJ";
			}
			break;
		case buttonType.Cancel:
			if (myController)
			{
				stringButton = "CancelK";
			}
			else
			{
				stringButton = "CancelJ";
			}
			break;
		case buttonType.Interact:
			if (myController)
			{
				stringButton = "InteractK";
			}
			else
			{
				stringButton = "InteractJ";
			}
			break;
		case buttonType.SpecialAbility:
			if (myController)
			{
				stringButton = "SpecialAbilityK";
			}
			else
			{
				stringButton = "SpecialAbilityJ";
			}
			break;
		case buttonType.UseHealth:
			if (myController)
			{
				stringButton = "UseHealthK";
			}
			else
			{
				stringButton = "UseHealthJ";
			}
			break;
		}
		if (alternativeTriggerMode)
		{
			if (stringButton == rightTriggerKey[playerNum - 1] && !isKeyboard && triggerVal < -0.3f)
			{
				return true;
			}
			else if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(stringButton) && useItemCheck(button, playerNum) && heldAttack[playerNum - 1])
			{
				return true;
			}
			else if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(stringButton) && heldSpecialAbility[playerNum - 1])
			{
				return true;
			}
		}
		else
		{
			if (stringButton == rightTriggerKey[playerNum - 1] && !isKeyboard && rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AttackTriggerJ") > 0.3f)
			{
				return true;
			}
			else if (stringButton == leftTriggerKey[playerNum - 1] && !isKeyboard && rewiredPlayer[myAgent.isPlayer - 1].GetAxis("LeftTrigger") > 0.3f)
			{
				return true;
			}
			else if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(stringButton) && useItemCheck(button, playerNum) && heldAttack[playerNum - 1])
			{
				return true;
			}
			else if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(stringButton) && heldSpecialAbility[playerNum - 1])
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Returns true for every button and player, so each useItemCheck condition in this class
	/// passes.
	/// </summary>
	public bool useItemCheck(buttonType button, int playerNum)
	{
		return true;
	}

	/// <summary>
	/// Rumbles a player's pad at intensity for seconds. A vibration setting of 50 halves the
	/// intensity, so 0.8 becomes 0.4, and 0 turns it off. When player 1 is on keyboard, player n's
	/// pad uses the setting stored for gamepad n minus 1, and player 1 gets no rumble.
	/// </summary>
	public void Vibrate(int playerNum, float intensity, float seconds)
	{
		if (playerNum == 1 && gc.playerAgent.controllerType != "Keyboard")
		{
			if (gc.sessionDataBig.vibrationG1 == 50)
			{
				intensity *= 0.5f;
			}
			if (gc.sessionDataBig.vibrationG1 != 0)
			{
				DoVibration(1, intensity);
				StartCoroutine(Vibrate2(playerNum, intensity, seconds));
			}
		}
		else if (playerNum == 2)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				if (gc.sessionDataBig.vibrationG1 == 50)
				{
					intensity *= 0.5f;
				}
				if (gc.sessionDataBig.vibrationG1 != 0)
				{
					DoVibration(2, intensity);
					StartCoroutine(Vibrate2(playerNum, intensity, seconds));
				}
			}
			else
			{
				if (gc.sessionDataBig.vibrationG2 == 50)
				{
					intensity *= 0.5f;
				}
				if (gc.sessionDataBig.vibrationG2 != 0)
				{
					DoVibration(2, intensity);
					StartCoroutine(Vibrate2(playerNum, intensity, seconds));
				}
			}
		}
		else if (playerNum == 3)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				if (gc.sessionDataBig.vibrationG2 == 50)
				{
					intensity *= 0.5f;
				}
				if (gc.sessionDataBig.vibrationG2 != 0)
				{
					DoVibration(3, intensity);
					StartCoroutine(Vibrate2(playerNum, intensity, seconds));
				}
			}
			else
			{
				if (gc.sessionDataBig.vibrationG3 == 50)
				{
					intensity *= 0.5f;
				}
				if (gc.sessionDataBig.vibrationG3 != 0)
				{
					DoVibration(3, intensity);
					StartCoroutine(Vibrate2(playerNum, intensity, seconds));
				}
			}
		}
		else if (playerNum == 4)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				if (gc.sessionDataBig.vibrationG3 == 50)
				{
					intensity *= 0.5f;
				}
				if (gc.sessionDataBig.vibrationG3 != 0)
				{
					DoVibration(4, intensity);
					StartCoroutine(Vibrate2(playerNum, intensity, seconds));
				}
			}
			else
			{
				if (gc.sessionDataBig.vibrationG4 == 50)
				{
					intensity *= 0.5f;
				}
				if (gc.sessionDataBig.vibrationG4 != 0)
				{
					DoVibration(4, intensity);
					StartCoroutine(Vibrate2(playerNum, intensity, seconds));
				}
			}
		}
	}

	/// <summary>
	/// Turns the rumble off after seconds have passed; WaitForSeconds counts scaled time, so the
	/// stop is delayed while time is paused.
	/// </summary>
	private IEnumerator Vibrate2(int playerNum, float intensity, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (playerNum == 1 && gc.playerAgent.controllerType != "Keyboard")
		{
			DoVibration(1, 0f);
		}
		else if (playerNum == 2)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				DoVibration(2, 0f);
			}
			else
			{
				DoVibration(2, 0f);
			}
		}
		else if (playerNum == 3)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				DoVibration(3, 0f);
			}
			else
			{
				DoVibration(3, 0f);
			}
		}
		else if (playerNum == 4)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				DoVibration(4, 0f);
			}
			else
			{
				DoVibration(4, 0f);
			}
		}
	}

	/// <summary>
	/// Sets both motors of the first pad owned by that Rewired player; does nothing before
	/// rewiredPlayer exists, without a pad, or when the pad cannot vibrate.
	/// </summary>
	public void DoVibration(int playerNum, float intensity)
	{
		if (rewiredPlayer != null)
		{
			if (rewiredPlayer[playerNum - 1].controllers.Joysticks.Count > 0)
			{
				if (rewiredPlayer[playerNum - 1].controllers.Joysticks[0].supportsVibration)
				{
					rewiredPlayer[playerNum - 1].controllers.Joysticks[0].SetVibration(intensity, intensity);
				}
			}
		}
	}

	/// <summary>
	/// Stops rumble on the first pad of each slot the current mode uses.
	/// </summary>
	public void StopVibration()
	{
		if (rewiredPlayer != null)
		{
			if (rewiredPlayer[0].controllers.Joysticks.Count > 0)
			{
				if (rewiredPlayer[0].controllers.Joysticks[0].supportsVibration)
				{
					rewiredPlayer[0].controllers.Joysticks[0].StopVibration();
				}
			}
			if (gc.coopMode)
			{
				if (rewiredPlayer[1].controllers.Joysticks.Count > 0)
				{
					if (rewiredPlayer[1].controllers.Joysticks[0].supportsVibration)
					{
						rewiredPlayer[1].controllers.Joysticks[0].StopVibration();
					}
				}
			}
			if (gc.fourPlayerMode)
			{
				if (rewiredPlayer[1].controllers.Joysticks.Count > 0)
				{
					if (rewiredPlayer[1].controllers.Joysticks[0].supportsVibration)
					{
						rewiredPlayer[1].controllers.Joysticks[0].StopVibration();
					}
				}
				if (rewiredPlayer[2].controllers.Joysticks.Count > 0)
				{
					if (rewiredPlayer[2].controllers.Joysticks[0].supportsVibration)
					{
						rewiredPlayer[2].controllers.Joysticks[0].StopVibration();
					}
				}
				if (rewiredPlayer[3].controllers.Joysticks.Count > 0)
				{
					if (rewiredPlayer[3].controllers.Joysticks[0].supportsVibration)
					{
						rewiredPlayer[3].controllers.Joysticks[0].StopVibration();
					}
				}
			}
		}
	}

	/// <summary>
	/// On losing focus, once gc has set up its sound volume, it stops rumble, marks gc out of
	/// focus, and pauses music and mutes sound effects unless soundWhenUnfocused is on, saving the
	/// old SFX volume. On regaining focus music resumes and the saved volume returns when it was
	/// non-zero. For a keyboard player 1 the tooltip is hidden and clicks are briefly blocked.
	/// </summary>
	private void OnApplicationFocus(bool focusStatus)
	{
		if (gc != null && gc.didSetSoundEffectVol)
		{
			if (!focusStatus)
			{
				StopVibration();
				Debug.Log("Window Lose Focus");
				gc.outOfFocus = true;
				if (!gc.soundWhenUnfocused)
				{
					gc.musicPlayer.Pause();
				}
				soundEffectVol = gc.SFXVolume;
				if (gc.SFXVolume != 0f && !gc.soundWhenUnfocused)
				{
					gc.SFXVolume = 0f;
					gc.audioHandler.ChangeAllSoundVolumes();
				}
			}
		}
		if (focusStatus)
		{
			Debug.Log("Window Gain Focus");
			gc.outOfFocus = false;
			gc.musicPlayer.UnPause();

			if (soundEffectVol != 0f)
			{
				gc.SFXVolume = soundEffectVol;
				gc.audioHandler.ChangeAllSoundVolumes();
			}
		}
		if (gc != null)
		{
			if (gc.playerAgent != null) 
			{
				if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
				{
					gc.mainGUI.invInterface.HideTooltip();
					StartCoroutine(ApplicationJustFocused());
				}

				if (!gc.playerAgent.mainGUI.openedCharacterSelect && !gc.playerAgent.mainGUI.openedCharacterCreation)
				{
					gc.playerAgent.mainGUI.overInterface = false;
				}
				
				if (gc.multiplayerMode)
				{
					StartCoroutine(gc.chatLog.RetainCurrentVal());
				}
			}
		}
	}

	/// <summary>
	/// Sets preventClicks and keeps applicationJustFocused true for 0.1 s of scaled time plus one
	/// frame; preventClicks is not cleared here.
	/// </summary>
	private IEnumerator ApplicationJustFocused()
	{
		gc.mainGUI.preventClicks = true;
		applicationJustFocused = true;
		yield return new WaitForSeconds(0.1f);
		yield return null;
		applicationJustFocused = false;
	}

	/// <summary>
	/// On builds other than consoles, releases the effects handle held by gc before the application
	/// exits.
	/// </summary>
	private void OnApplicationQuit()
	{
		if (!gc.consoleVersion)
		{
			gc.alienFX.ReleaseAlienFX();
		}
	}

	/// <summary>
	/// Cancels the topmost thing open for slot i, one step per call: item buttons first, then a
	/// dragged item (put back), then a target. Only when none of those is open does it close the
	/// other panels outside character select, leave a hiding box when no interface shows, and stop
	/// the current interaction. With item buttons open and an item being dragged, one call only
	/// closes the item buttons.
	/// </summary>
	public void CancelThings(int i)
	{
		if (mainGUI[i].openedItemButtons)
		{
			gc.audioHandler.Play(player[i], "HideInterface");
			mainGUI[i].invInterface.HideItemButtons();
		}
		else if (mainGUI[i].invInterface.draggedInvItem != null)
		{
			gc.audioHandler.Play(player[i], "BeginCombine");
			mainGUI[i].invInterface.PutDraggedItemBack();
		}
		else if (mainGUI[i].showingTarget)
		{
			mainGUI[i].invInterface.HideTarget();
		}
		else
		{
			if (!mainGUI[i].openedCharacterSelect)
			{
				if (!mainGUI[i].showingInterface && player[i].underBox)
				{
					player[i].statusEffects.ExitBox(false);
					player[i].statusEffects.RemoveInvisibleLimited();
				}
				
				if (mainGUI[i].openedInventory)
				{
					mainGUI[i].HideInventory();
				}
				if (mainGUI[i].openedQuestSheet)
				{
					mainGUI[i].HideQuestSheet();
				}
				if (mainGUI[i].openedBigImage)
				{
					mainGUI[i].HideBigImage();
				}
				if (mainGUI[i].openedSetSeed)
				{
					mainGUI[i].HideSetSeed();
				}

				if (mainGUI[i].openedCharacterSheet)
				{
					mainGUI[i].HideCharacterSheet();
				}

				if (player[i].interactionHelper.interactionObject != null)
				{
					// Tries the PlayfieldObject on the parent, then on the grandparent, then the
					// agent's own StopInteraction, moving on whenever a step throws; a failure at
					// the last step is ignored.
					try
					{
						player[i].interactionHelper.interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
					}
					catch
					{
						try
						{
							player[i].interactionHelper.interactionObject.transform.parent.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
						}
						catch
						{
							try
							{
								player[i].StopInteraction();
							}
							catch
							{
								
							}
						}
					}
				}
			}

		}
	}

	/// <summary>
	/// Runs once per physics step after game events have started: clears the attack-on-interface
	/// latch on a release, clears the attack and special-ability flags for the slots in use, and
	/// advances the staged global block.
	/// </summary>
	private void FixedUpdate()
	{
		if (!gc.gameEventsStarted)
		{
			return;
		}
		
		for (int i = 0; i < players; i++)
		{
			if (i == 0 || (gc.coopMode && i <= 1) || gc.fourPlayerMode)
			{
				string str = "";
				if (i > 0)
				{
					str += i + 1;
				}
				// A release of attack or special ability clears the latch that a click on the
				// interface set, so the next press can act in the world again.
				if (releasedAttack[i] || releasedSpecialAbility[i])
				{
					mainGUI[i].invInterface.justPressedAttackOnInterface = false;
				}
			}
		}
		
		// Because these flags are cleared here instead of at the end of Update, a press read in
		// Update stays visible across every frame until the next fixed step.
		pressedAttack[0] = false;
		releasedAttack[0] = false;
		heldAttack[0] = false;
		pressedSpecialAbility[0] = false;
		releasedSpecialAbility[0] = false;
		heldSpecialAbility[0] = false;
		
		if (gc.coopMode)
		{
			pressedAttack[1] = false;
			releasedAttack[1] = false;
			heldAttack[1] = false;
			pressedSpecialAbility[1] = false;
			releasedSpecialAbility[1] = false;
			heldSpecialAbility[1] = false;
		}
		if (gc.fourPlayerMode)
		{
			pressedAttack[1] = false;
			releasedAttack[1] = false;
			heldAttack[1] = false;
			pressedAttack[2] = false;
			releasedAttack[2] = false;
			heldAttack[2] = false;
			pressedAttack[3] = false;
			releasedAttack[3] = false;
			heldAttack[3] = false;
			pressedSpecialAbility[1] = false;
			releasedSpecialAbility[1] = false;
			heldSpecialAbility[1] = false;
			pressedSpecialAbility[2] = false;
			releasedSpecialAbility[2] = false;
			heldSpecialAbility[2] = false;
			pressedSpecialAbility[3] = false;
			releasedSpecialAbility[3] = false;
			heldSpecialAbility[3] = false;
		}

		// Staged block: a 1 becomes 2 on this step and 0 on the next, so setting 1 blocks Update's
		// gameplay step until two fixed steps have run; values other than 1 and 2 are left alone.
		if (cantPressGameplayButtons == 1)
		{
			cantPressGameplayButtons = 2;
		}
		else
		{
			if (cantPressGameplayButtons == 2)
			{
				cantPressGameplayButtons = 0;
			}
		}
	}
}
