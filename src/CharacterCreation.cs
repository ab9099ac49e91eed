/*
 * Holds the state of a character creation screen as fields only, with no methods. The fields cover
 * the screen's panels and prompts, five scrolling lists (Load, Traits, Items, Abilities, Big
 * Quests), the character's chosen attributes, appearance, ability, quest, name and description,
 * point and count limits, per-section selection memory, and Steam Workshop submission status. Most
 * fields are public, so Unity serializes them and shows them in the Inspector. The few private
 * fields are reachable only from other parts of this partial class.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class CharacterCreation : MonoBehaviour
{
	public GameController gc;
	public GameResources gr;
	public GameObject go;
	public Transform tr;
	public Agent agent;

	public string menuType;
	public PlayfieldObject otherObject;

	public float timeOnMenu;
	public bool canPressButtons;

	public bool usingEfficientScroller;

	public Text titleText;
	public Text loadMenuTitleText;

	public Transform characterName;
	public Transform characterDescription;
	public Transform attributesMenu;
	public Transform loadMenu;
	public Transform savePrompt;
	public Transform workshopSubmitPrompt;
	public Transform clearCharacterPrompt;
	public Transform cancelPrompt;
	public Transform notification;
	public Transform deletePrompt;
	public Transform traitsMenu;
	public Transform itemsMenu;
	public Transform menuSelector;
	public Transform basicDetails;
	public Transform appearance;
	public Transform abilitiesMenu;
	public Transform bigQuestsMenu;
	public Transform pointTally;

	// Load scrollview data
	public GameObject contentLoad;
    /// <summary>
    /// Each scrolling list uses the same set of fields, told apart by a shared suffix: a content
    /// object, a ScrollRect, a list scrollbar, a details scrollbar, a detail box, a
    /// ScrollerController, a numButtons count and a totalSize value. Adding a list means adding
    /// every member of that set.
    /// </summary>
    public ScrollRect scrollViewLoad;
    public Scrollbar scrollBarLoad;
    public Scrollbar scrollBarDetailsLoad;

	// Traits scrollview data
	public GameObject contentTraits;
    public ScrollRect scrollViewTraits;
    public Scrollbar scrollBarTraits;
    public Scrollbar scrollBarDetailsTraits;

	// Items scrollview data
	public GameObject contentItems;
    public ScrollRect scrollViewItems;
    public Scrollbar scrollBarItems;
    public Scrollbar scrollBarDetailsItems;

	// Abilities scrollview data
	public GameObject contentAbilities;
    public ScrollRect scrollViewAbilities;
    public Scrollbar scrollBarAbilities;
    public Scrollbar scrollBarDetailsAbilities;

	// Big Quests scrollview data
	public GameObject contentBigQuests;
    public ScrollRect scrollViewBigQuests;
    public Scrollbar scrollBarBigQuests;
    public Scrollbar scrollBarDetailsBigQuests;

	// Attributes detail box data
	public GameObject detailsAttributes;
	public Text detailsTitleAttributes;
	public Text detailsTextAttributes;

	// Load detail box data
	public GameObject detailsLoad;
	public Text detailsTitleLoad;
	public Text detailsTextLoad;
	public Image detailsImageLoad;

	// Traits detail box data
	public GameObject detailsTraits;
	public Text detailsTitleTraits;
	public Text detailsTextTraits;
	public Image detailsImageTraits;

	// Items detail box data
	public GameObject detailsItems;
	public Text detailsTitleItems;
	public Text detailsTextItems;
	public Image detailsImageItems;

	// Abilities detail box data
	public GameObject detailsAbilities;
	public Text detailsTitleAbilities;
	public Text detailsTextAbilities;
	public Image detailsImageAbilities;

	// Big Quests detail box data
	public GameObject detailsBigQuests;
	public Text detailsTitleBigQuests;
	public Text detailsTextBigQuests;
	public Image detailsImageBigQuests;

	// Instruction Text data
	public Transform instructionText;
	public Text instructionTextMain;
	public Text instructionText1;
	public Text instructionText2;
	public Text instructionText3;
	public Text instructionText4;

	/// <summary>
	/// Five numbered instruction images plus the LB and RB images, alongside four numbered
	/// instruction texts and a main text.
	/// </summary>
	public Image instructionTextImage1;
	public Image instructionTextImage2;
	public Image instructionTextImage3;
	public Image instructionTextImage4;
	public Image instructionTextImage5;
	public Image instructionTextImageLB;
	public Image instructionTextImageRB;

	public Text pointTallyText;
	public Text sortByText;
	public GameObject workshopSubmission;
	public GameObject workshopSubmissionOverlay;

	public GameObject controlInstructions;

	public MenuButtonHelper saveCharacterButton;
	public MenuButtonHelper deleteButton;
	public MenuButtonHelper sortByButton;
	public MenuButtonHelper clearCharacterButton;
	public MenuButtonHelper workshopSubmitButton;
	public MenuButtonHelper cancelButton;
	public MenuButtonHelper cancelButton2;
	public MenuButtonHelper loadButton;

	public bool sortByName;

	public GameObject scrollingMenuButtonGo;
	public ButtonHelper scrollingMenuButton;

	/// <summary>
	/// One controller per scrolling list, matching the five content objects above.
	/// </summary>
	public ScrollerController scrollerControllerLoad;
	public ScrollerController scrollerControllerTraits;
	public ScrollerController scrollerControllerItems;
	public ScrollerController scrollerControllerAbilities;
	public ScrollerController scrollerControllerBigQuests;

	/// <summary>
	/// Button sprites come in families of normal, selected, locked, red and grey. Most families
	/// have a second numbered variant, and the plain family has four.
	/// </summary>
	public Sprite solidObjectButton;
	public Sprite solidObjectButton2;
	public Sprite solidObjectButton3;
	public Sprite solidObjectButton4;
	public Sprite solidObjectButtonSelected;
	public Sprite solidObjectButtonSelected2;
	public Sprite solidObjectButtonLocked;
	public Sprite solidObjectButtonLocked2;
	public Sprite solidObjectButtonRed;
	public Sprite solidObjectButtonRed2;
	public Sprite solidObjectButtonGrey;
	public Sprite solidObjectButtonGrey2;

	public float yOffset;

	/// <summary>
	/// These button counts are declared as float, not int, like the totalSize values beside them.
	/// </summary>
	public float numButtonsLoad;
	public float numButtonsTraits;
	public float numButtonsItems;
	public float numButtonsAbilities;
	public float numButtonsBigQuests;
	public float numButtonsOnScreen;
	public float totalSizeLoad;
	public float totalSizeTraits;
	public float totalSizeItems;
	public float totalSizeAbilities;
	public float totalSizeBigQuests;

	public ButtonHelper curSelectedButton;
	public int curSelectedButtonNum;
	/// <summary>
	/// twitchCountdown is a float, while its limit twitchCountdownLimit is an int.
	/// </summary>
	public int twitchButtonNum;
	public bool twitchCountdownOn;
	public float twitchCountdown;
	public int twitchCountdownLimit;

	public bool justOpened;
	public bool justClosed;

	public bool hasSetupLoadouts;
	public bool loadingLoadouts;

	public NuggetSlot nuggetSlot;
	public InputField characterNameField;
	public InputField descriptionField;

	public Text menuSelectorText;

	/// <summary>
	/// These four texts match the four attribute values endurance, strength, accuracy and speed,
	/// and the four attribute buttons below.
	/// </summary>
	public Text enduranceTextAmount;
	public Text strengthTextAmount;
	public Text accuracyTextAmount;
	public Text speedTextAmount;

	/// <summary>
	/// Attribute values are whole numbers. Their displays are the separate Text fields named with
	/// an Amount suffix.
	/// </summary>
	public int endurance;
	public int strength;
	public int accuracy;
	public int speed;
	/// <summary>
	/// Each appearance choice is a string with a matching Text field and MenuButtonHelper that
	/// share its name plus a Text or Button suffix.
	/// </summary>
	public string bodyType;
	public string bodyColor;
	public string hairType;
	public string hairColor;
	public string facialHair;
	public string skinColor;
	public string legsColor;
	public string eyesType;
	public string eyesColor;
	public string startingHeadPiece;

	public Text bodyTypeText;
	public Text bodyColorText;
	public Text hairTypeText;
	public Text hairColorText;
	public Text facialHairText;
	public Text skinColorText;
	public Text legsColorText;
	public Text eyesTypeText;
	public Text eyesColorText;
	public Text startingHeadPieceText;
	public string abilityChosen;
	public string bigQuestChosen;
	public string nameChosen;
	public string descriptionChosen;
	/// <summary>
	/// Points, traits and items each pair a running value with a ceiling: usedPoints with
	/// totalPoints, traitCount with traitLimit, and itemCount with itemLimit.
	/// </summary>
	public int usedPoints;
	public int totalPoints;
	public int traitCount;
	public int traitLimit;
	public int itemCount;
	public int itemLimit;

	public GameObject slotAgent;
	public Agent dummyAgent;

	/// <summary>
	/// The current and previous selected sections are kept as strings. The Load menu keeps its own
	/// previous value apart from the main one.
	/// </summary>
	public string selectedSpace;
	public string previousSelectedSpace;
	public string previousSelectedSpaceLoad;

	public MenuButtonHelper strengthButton;
	public MenuButtonHelper enduranceButton;
	public MenuButtonHelper accuracyButton;
	public MenuButtonHelper speedButton;
	public MenuButtonHelper bodyTypeButton;
	public MenuButtonHelper bodyColorButton;
	public MenuButtonHelper hairTypeButton;
	public MenuButtonHelper hairColorButton;
	public MenuButtonHelper facialHairButton;
	public MenuButtonHelper skinColorButton;
	public MenuButtonHelper legsColorButton;
	public MenuButtonHelper eyesTypeButton;
	public MenuButtonHelper eyesColorButton;
	public MenuButtonHelper startingHeadPieceButton;
	public MenuButtonHelper randomizeButton;

	/// <summary>
	/// Each section remembers its own selected Selectable, so switching sections can keep a
	/// separate selection for each.
	/// </summary>
	public Selectable curSelectedBasicDetails;
	public Selectable curSelectedAppearance;
	public Selectable curSelectedAttributes;
	public Selectable curSelectedTraits;
	public Selectable curSelectedItems;
	public Selectable curSelectedAbilities;
	public Selectable curSelectedBigQuests;

	/// <summary>
	/// Only the four list sections that use child indices have one. Load and Attributes have no
	/// index field here.
	/// </summary>
	public int curSelectedChildTraits;
	public int curSelectedChildItems;
	public int curSelectedChildAbilities;
	public int curSelectedChildBigQuests;

	/// <summary>
	/// The previously selected menu and main controls are saved, and the main one is also saved
	/// separately for the Load menu.
	/// </summary>
	public Selectable previousCurSelectedMenuGUI;
	public Selectable previousCurSelectedMainGUI;
	public Selectable previousCurSelectedMainGUILoad;



	public Canvas canvas;

	public int slotNumber;

	public bool showingCharacterCreation;
	public bool refreshing;
	public bool justPressedSortBy;
	/// <summary>
	/// Private fields are not serialized by Unity because they carry no SerializeField attribute.
	/// They start at their defaults (false, 0 or null) on each new instance and are not kept in the
	/// scene.
	/// </summary>
	bool needSave;

	bool openedAlready;

	/// <summary>
	/// Stored privately, unlike the public scroll and size fields.
	/// </summary>
	float MaxDetailsScroll;

	string previousButtonName;

	int openLoadCount;

	public bool cantPressButtons;
	bool justDeleted;

	public bool loadedCharacter;

	public bool deleteMode;
	public string curDeleting;

	/// <summary>
	/// Three separate flags record a Workshop submission as in progress, succeeded or failed. Each
	/// can be set on its own, since none is derived from another.
	/// </summary>
	public bool submittingWorkshopContent;
	public bool submittedWorkshopContent;
	public bool failedWorkshopContent;
	/// <summary>
	/// Title, description and file name for a Workshop submission, held privately next to the
	/// published file ID.
	/// </summary>
	string workshopTitle;
	string workshopDescription;
	string curPublishedFileName;
	/// <summary>
	/// A Steamworks.NET published file handle. As a struct, it holds its default value until
	/// something assigns it.
	/// </summary>
	public Steamworks.PublishedFileId_t curPublishedFileID;
}
