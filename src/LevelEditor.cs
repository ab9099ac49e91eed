/*
 * Holds the shared state of a Unity level editor component. It keeps references to a tile map and
 * a render-data object for each drawing layer, the sprite collections, UI panels and input fields,
 * and the values of whatever chunk, level or campaign is being edited. The class is partial and is
 * a MonoBehaviour that also declares itself a handler for pointer down, up, enter and exit events,
 * so Unity's EventSystem delivers those events to it. Awake is the only behaviour here: it caches
 * the game controller and the LevelEditorMenus component on the same GameObject for the rest of
 * the class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Rewired;
using Steamworks;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {
	/// <summary>
	/// Filled in Awake from the static GameController.gameController, so it is null if that static
	/// is still unset when Awake runs.
	/// </summary>
	GameController gc;
	public GameObject levelEditorTileMaps;
	public GameObject levelEditorTileMapsPrefab;
    public GameObject levelEditorTile;
	public GameObject levelEditorTileAgentObject;
	public GameObject levelEditorTileFloorBottom;
	public GameObject levelEditorTileFull;
	public GameObject levelEditorTileSimple;
	/// <summary>
	/// 2D Toolkit sprite collections, one for each kind of placeable content plus one for interface
	/// graphics.
	/// </summary>
	public tk2dSpriteCollectionData objectSprites;
	public tk2dSpriteCollectionData itemSprites;
	public tk2dSpriteCollectionData floorSprites;
	public tk2dSpriteCollectionData wallSprites;
	public tk2dSpriteCollectionData agentSprites;
	public tk2dSpriteCollectionData interfaceSprites;
	/// <summary>
	/// One 2D Toolkit tile map per editor layer, from background through selection box; each has a
	/// GameObject field of matching name in the next block.
	/// </summary>
	public tk2dTileMap tilemapBackground;
	public tk2dTileMap tilemapFloor;
	public tk2dTileMap tilemapFloor2;
	public tk2dTileMap tilemapFloor3;
	public tk2dTileMap tilemapWall;
	public tk2dTileMap tilemapPatrolPoint;
	public tk2dTileMap tilemapItem;
	public tk2dTileMap tilemapLight;
	public tk2dTileMap tilemapObject;
	public tk2dTileMap tilemapAgent;
	public tk2dTileMap tilemapDivider;
	public tk2dTileMap tilemapSelectionBox;
	/// <summary>
	/// Render-data objects that pair one to one, by name, with the tile maps above.
	/// </summary>
	public GameObject tilemapBackgroundRenderData;
	public GameObject tilemapFloorRenderData;
	public GameObject tilemapFloor2RenderData;
	public GameObject tilemapFloor3RenderData;
	public GameObject tilemapWallRenderData;
	public GameObject tilemapPatrolPointRenderData;
	public GameObject tilemapItemRenderData;
	public GameObject tilemapLightRenderData;
	public GameObject tilemapObjectRenderData;
	public GameObject tilemapAgentRenderData;
	public GameObject tilemapDividerRenderData;
	public GameObject tilemapSelectionBoxRenderData;

	//Level Editor data/Loaded chunk data
	public string curLevelDisaster;
	/// <summary>
	/// Settings of the level or chunk currently loaded; tempLevelMusic is a second music slot kept
	/// apart from curLevelMusic.
	/// </summary>
	public string curLevelMusic;
	public string tempLevelMusic;
	public int curLevelDifficulty;
	public bool curRandomizeLevelContent;
	public bool curRandomizeQuests;
	public bool curAllowTeleport;
	public int curLevelTheme;
	/// <summary>
	/// Four campaign character slots; each name here lines up by its number suffix with one of the
	/// SaveCharacterData fields that follow.
	/// </summary>
	public string curCampaignCharacter;
	public string curCampaignCharacter2;
	public string curCampaignCharacter3;
	public string curCampaignCharacter4;
	public SaveCharacterData curCustomCharacterData;
	public SaveCharacterData curCustomCharacterData2;
	public SaveCharacterData curCustomCharacterData3;
	public SaveCharacterData curCustomCharacterData4;

	/// <summary>
	/// Steamworks identifier of a published Workshop item, kept alongside the file name in the next
	/// field.
	/// </summary>
	public PublishedFileId_t curPublishedFileID;
	public string curPublishedFileName;

	public int curStackNum;
	public int curVersionNum;

	public bool curUseOnlyChunkPacks;

	/// <summary>
	/// A character name paired with its own SaveCharacterData, separate from the four campaign
	/// slots.
	/// </summary>
	public string testingCharacter;
	public SaveCharacterData testingCustomCharacterData;

	public string chunkName;
	public string levelTitle;
	public int chunkShape;
	public string chunkDescription;
	public int chunkShapelevelMode;
	public ChunkData loadedChunkData;
	public int chunkIDCount;
	/// <summary>
	/// Input and selection flags kept as fields so they persist between frames; as bools they all
	/// start false.
	/// </summary>
	public bool holdingLeftMouse;
	public bool holdingRightMouse;
	public bool usingSquare;
	public bool deselecting;
	public bool clickedOverInterface;

	//***STUFF FOR SELECTING AGENTS/ITEMS/OBJECTS/FLOORS/WALLS***
	public string mode;
	/// <summary>
	/// Plain strings, so any check against them compares exact text and a misspelt value matches
	/// nothing.
	/// </summary>
	public string currentInterface;
    public string currentLayer;
	public bool showingOneLayer;
	public bool loadingPrefab;
	public string scrollingMenuType;
	/// <summary>
	/// Three separate flags rather than one value, so the type does not stop more than one of them
	/// being true at once.
	/// </summary>
	public bool levelMode;
	public bool campaignMode;
	public bool chunkPacksMode;

	/// <summary>
	/// Private fields without SerializeField are not serialized by Unity, so these UI references
	/// cannot be set in the inspector and must be assigned in code before use.
	/// </summary>
	private GameObject fileButtons;
	private GameObject playSettingsButtons;
	private GameObject modeButtons;
	private GameObject objectTypeButtons;
	private GameObject wallsButton;
	private GameObject floorsButton;
	private GameObject floors2Button;
	private GameObject floors3Button;
	private GameObject objectsButton;
	private GameObject agentsButton;
	private GameObject lightsButton;
	private GameObject patrolPointsButton;
	private GameObject itemsButton;
	private GameObject chunksButton;
	private GameObject levelsButton;
	private GameObject campaignsButton;
	private GameObject chunkPacksButton;
	private GameObject campaignBackground;
	private GameObject chunkPackBackground;
	//INTERFACES
	private GameObject levelEditorInterfaces;
	private GameObject wallInterface;
	private GameObject floorInterface;
	private GameObject objectInterface;
	private GameObject agentInterface;
	private GameObject lightInterface;
	private GameObject patrolPointInterface;
	private GameObject itemInterface;
	private GameObject chunkInterface;
	private GameObject chunkEditingButtons;
	private GameObject levelEditingButtons;
	private GameObject campaignEditingButtons;
	private GameObject chunkPackEditingButtons;
	private GameObject chunkSelectionBox;
	private GameObject chunkSelectionBox2;
	public GameObject questSelectionBox;
	/// <summary>
	/// Null until a list is assigned, unlike the single public questSelectionBox above.
	/// </summary>
	private List<GameObject> questSelectionBoxes;

	/// <summary>
	/// Two rectangles for drawing a drag selection, with the start and end positions of the drag
	/// stored beside them.
	/// </summary>
	private RectTransform squareSelect;
	private RectTransform squareSelect2;
	private Vector3 squareSelectStart;
	private Vector3 squareSelectEnd;

	private GameObject initialSelection;
	private InputField chunkShapeField;
	private InputField chunkDescriptionField;
	private InputField chunkSpecialTypeField;
	private InputField chunkNameField;
	private InputField levelTitleField;
	private GameObject notification;
	private Text notificationText;
	private GameObject longDescription;
	private Text longDescriptionText;

	public string curLongDescriptionText;

	private GameObject helpScreen;
	private Text helpScreenText;

	private GameObject helpButtonChunk;
	private GameObject yesNoSelection;
	private GameObject extraBackground;
	/// <summary>
	/// Strings that travel with the yes/no prompt and its ButtonHelper.
	/// </summary>
	private string yesNoType;
	private string yesNoInfo;
	private ButtonHelper yesNoButtonHelper;
	private bool recentYesNoChoice;

	private GameObject workshopSubmission;
	private GameObject workshopSubmissionOverlay;
	public GameObject loadMenu;
	public Scrollbar scrollBarLoad;
	public Scrollbar scrollBarHelp;
	public GameObject contentLoad;
	public ScrollerController scrollerControllerLoad;
	public Text detailsTextTitleLoad;
	public Text detailsTextDescriptionLoad;
	public Image detailsTextImageLoad;
	public Image detailsTextImageColor;
	public GameObject chunkPreviewImage;
	public GameObject chunkPreviewImageEditor;
	public GameObject loadMenuCancelButton;
	public GameObject loadMenuExtraButton;
	public Text loadInstructions;
	public GameObject loadingBlocker;
	private Text modeText;
	private GameObject drawSelectButton;
	private Text interfaceTypeText;
	private Text lightingButtonText;
	private Text staticChunkDifficultyText;
	private Button lightingButton;
	private Button levelThemeChunkButton;
	private Button staticChunkDifficultyButton;
	private Button helpScreenButtonPlay;
	private GameObject loadPrefabButton;
	private GameObject loadDownloadsButton;
	private GameObject playButton;
	private GameObject playSettingsButton;
	/// <summary>
	/// Public List fields are serialized by Unity, so this may already hold values set in the
	/// inspector.
	/// </summary>
	public List<float> loadScrollbarPosAll;
    //INTERFACE INPUT FIELDS AND STUFF
    //Wall Interface
    private InputField tileNameWall;
	private InputField spawnChanceWall;
	private InputField ownedByIDWall;
	private InputField extraVarWall;
	private InputField multipleInChunkWall;
    //Floor Interface
    private InputField tileNameFloor;
	private InputField spawnChanceFloor;
	private InputField ownedByIDFloor;
	private InputField extraVarFloor;
	private InputField multipleInChunkFloor;
	private InputField prisonFloor;
	private InputField layerFloor;
	private InputField directionFloor;
    //Object Interface
    private InputField tileNameObject;
	private InputField spawnChanceObject;
	private InputField importantObject;
	private InputField ownedByIDObject;
	private InputField extraVarObject;
	private InputField extraVarStringObject;
	private InputField extraVarString2Object;
	private InputField extraVarString3Object;
	private InputField directionObject;
	private InputField oneOfEachSceneObject;
	//Agent Interface
	private InputField tileNameAgent;
	private InputField spawnChanceAgent;
	private InputField spawnChance2Agent;
	private InputField spawnChance3Agent;
	private InputField importantAgent;
	private InputField ownerIDAgent;
	private InputField extraVarAgent;
	private InputField extraVarStringAgent;
	private InputField extraVarString2Agent;
	private InputField extraVarString3Agent;
	private InputField extraVarString4Agent;
	private InputField defaultGoalAgent;
	private InputField protectsPropertyAgent;
	private InputField patrolNumAgent;
	private InputField directionAgent;
	private InputField scenarioChunkAgent;
	private InputField scenarioChoiceAgent;
	//Light Interface
	private InputField tileNameLight;
    private InputField spawnChanceLight;
	private InputField lightSizeLight;
	private InputField lightSizeMedXLight;
	private InputField lightSizeMedYLight;
	private InputField onlyFullLight;
	private InputField onlyMedLight;
	//Patrol Point Interface
	private InputField tileNamePatrolPoint;
    private InputField spawnChancePatrolPoint;
	private InputField patrolNumPatrolPoint;
	private InputField pointNumPatrolPoint;
	//Item Interface
	private InputField tileNameItem;
    private InputField spawnChanceItem;
	private InputField ownedByIDItem;
	private InputField objectCountItem;
	//Chunk Interface
	private InputField tileNameChunk;
	/// <summary>
	/// A second tile-name field for chunks, next to tileNameChunk.
	/// </summary>
	private InputField tileNameChunkSelect;
    private InputField rotationChunk;
	private InputField directionXChunk;
	private InputField directionYChunk;
	private InputField specificQuestChunk;
	private Text chunkShapeText;

	/// <summary>
	/// Reference to a ChunkLoadBasic component; this part never assigns it, so it keeps whatever
	/// the inspector holds.
	/// </summary>
	public ChunkLoadBasic chunkLoadBasic;
	public bool overInterface;
	private LevelEditorMenus levelEditorMenus;
	private bool placingStartTiles;
	private bool autoToggling;

	/// <summary>
	/// Stored as a float even though it is named as a count.
	/// </summary>
	private float numButtonsLoad;
	private string workshopTitle;
	private string workshopDescription;
	/// <summary>
	/// Workshop title, description and this flag start as null, null and false until code sets
	/// them.
	/// </summary>
	private bool submittingWorkshopContent;

	private string curNotificationType;

    /// <summary>
    /// Unity calls Awake once when the component loads, before any Start. The controller reference
    /// is copied at that moment, so a controller that is set up later is not seen here.
    /// </summary>
    void Awake() {
		gc = GameController.gameController;
		// GetComponent looks only on this same GameObject and returns null if no LevelEditorMenus
		// is attached there.
		levelEditorMenus = gameObject.GetComponent<LevelEditorMenus>();
	}

	/// <summary>
	/// Last mouse tile and mouse position kept as fields so they can be compared with the current
	/// ones; the ints and floats start at zero.
	/// </summary>
	public int previousMouseTileX;
	public int previousMouseTileY;
	public float previousMousePosX;
	public float previousMousePosY;
}
