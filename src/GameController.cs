/*
 * Acts as the scene's central controller. It publishes itself as a static singleton and holds the
 * run's mode flags, the references to helper components it finds or creates by fixed scene names,
 * and the shared lists and dictionaries of live playfield objects. Startup is a chain. Awake wires
 * helpers, settles conflicting flags and prepares save folders, then starts Awake2. Awake2 waits
 * for settings, DLC and unlock data before calling Awake3. Awake3 applies language, options,
 * networking and command-line invites and starts WaitForRealStart, which spawns the local player
 * and reaches RealAwake, AwakenObjects and level loading. Each LateUpdate merges the main,
 * secondary and freeze-frame time scales, and other members handle ownership checks, enforcer
 * alerts, camera shake, floor names, stock prices and random picks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Crosstales.BWF.Model;
using Galaxy.Api;
using Google2u;
using Light2D;
using Rewired;
using Rewired.UI.ControlMapper;
using Steamworks;
using TwitchChatter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Most scene objects are located with GameObject.Find and Transform.Find using fixed names such as
/// "MainGUI", "CameraContainerS3" or "Scaler". Renaming or removing any of them in the scene makes
/// the lookups in Awake, ReturnToMainMenu or RealAwake return null and fail at the first
/// dereference, so scene layout and these strings must change together.
/// </summary>
public class GameController : MonoBehaviour {
	/// <summary>
	/// Set to the newest instance at the start of Awake, so every other component reads the
	/// controller of the currently loaded scene through this field. Code that runs before this
	/// Awake sees the previous scene's instance or null.
	/// </summary>
	public static GameController gameController;

	private PermanentStarter permanentStarter;

	/// <summary>
	/// Holds "Full", "Med" or "None" once SetControllersAndLighting has run. RealAwake uses one
	/// ambient colour for "Full" or "Med" and a lighter one for any other value.
	/// </summary>
	public string lightingType = "Full";

	public string version;

	public string versionConsole;

	public string versionDate;

	/// <summary>
	/// When false, Awake clears the inspector's coop, multiplayer, four-player, joystick and
	/// home-base flags, so those settings are test switches. When true, Awake3 also turns vSync
	/// off, disables freeze frames and leaves the inspector's lightingType untouched.
	/// </summary>
	public bool debugMode;

	public bool debugControls;

	public bool showDebugInfo;

	public bool screenshotMode;

	public bool betaBranch;

	public bool alphasMode;

	public bool freeVersion;

	/// <summary>
	/// When set, the code skips cursor changes, network-manager creation, bad-word filter setup and
	/// command-line parsing. It also forces gamepad input for player 1 and "Med" lighting.
	/// </summary>
	public bool consoleVersion;

	public bool fakeConsole;

	public bool switchVersion;

	public bool xboxVersion;

	public bool ps4Version;

	public bool chineseVersion;

	public bool demoMode;

	public bool twitchMode;

	/// <summary>
	/// Awake widens this one flag into demo, alphas, four-player and unlock-at-start mode and
	/// clears noSceneChangeMainMenu, so those flags need not be set separately.
	/// </summary>
	public bool arcadeMode;

	public bool translationFiles;

	public bool showFPS;

	public bool unlockAtStart;

	public bool multiplayerMode;

	public bool coopMode;

	public bool fourPlayerMode;

	public bool player1Joy;

	public bool startInHomeBase;

	/// <summary>
	/// In debug mode Awake stores this value in originalLevelTheme, and FindScenarioDifficulty maps
	/// themes 0 to 5 onto difficulties 1 to 5.
	/// </summary>
	public int levelTheme;

	public string staticChunk;

	public string scenario;

	public int seedNum;

	public string seedString;

	public int levelShape;

	public string levelFeeling;

	public string testAddTrait;

	public bool noSceneChangeReturn;

	public bool testMe2;

	public bool levelEditing;

	public bool usingGog;

	public bool usingGDK;

	public bool usingUWP;

	public bool usingUWPFake;

	public bool dcContent;

	/// <summary>
	/// When false, Awake disables the StreamingWorld and StreamingGen components on the script
	/// object. When true, Awake instantiates the streaming pathfinding prefab and scales the
	/// ambient transform to a very large area.
	/// </summary>
	public bool streamingWorld;

	// World units per level tile.
	public float tileSize = 0.64f;

	public int __________________;

	public string levelType;

	public int staticChunkDifficulty;

	public float musicVolume;

	public float SFXVolume;

	public bool musicOn;

	public bool SFXOn;

	/// <summary>
	/// Captured from levelFeeling in Awake only when debugMode is set, so other code can read the
	/// inspector value after levelFeeling changes.
	/// </summary>
	public string originalLevelFeeling;

	public bool noSceneChanges;

	public bool noSceneChangeMainMenu;

	public bool usingGalaxy;

	public bool usingUNetMatchmaking;

	public bool logoAnimationOn;

	/// <summary>
	/// When true, WaitForRealStart blocks each frame until the PoolsScene on "ObjectPool2" reports
	/// poolLoaded.
	/// </summary>
	public bool loadPoolsScene;

	public bool objectPools;

	/// <summary>
	/// Combined with spawnedDummyAndBackupAgents in AwakenObjects. With pooling on, the dummy and
	/// backup agents are spawned once and reused. With it off, a fresh set is spawned on every
	/// call.
	/// </summary>
	public bool agentPools;

	public bool releaseReady;

	public bool dcContentReady;

	/// <summary>
	/// Enables the ChunkLoadBasic path. Awake fetches the Basic* readers from that object, and
	/// AwakenObjects calls GetInfo on each of them on the first full initialisation.
	/// </summary>
	public bool basicSpawns;

	public bool testMe;

	public bool oneTimeVersion;

	public bool specialShowVersion;

	public bool player2Joy;

	/// <summary>
	/// When true, RealAwake shrinks player 1's transform to 0.66 of its size on the x and y axes.
	/// </summary>
	public bool scaledDown;

	public bool holeLevel;

	public bool allChunks;

	public bool activePooling;

	public bool allowLevelEditor;

	/// <summary>
	/// Only when this is true does Awake create and migrate the save-data folder tree on a first
	/// non-debug load.
	/// </summary>
	public bool usingMyDocuments;

	public bool wasLevelEditing;

	public bool wasLevelEditingCampaign;

	public bool wasLevelEditingLevel;

	public bool wasLevelEditingChunk;

	/// <summary>
	/// Awake forces this to true on every non-console build. Only console builds can reach the
	/// branch that turns pixelPerfect off on all GUI canvases.
	/// </summary>
	public bool pixelPerfectCanvases;

	public bool outOfFocus;

	public bool didSetSoundEffectVol;

	/// <summary>
	/// Snapshot of levelTheme taken in Awake under debugMode.
	/// </summary>
	public int originalLevelTheme;

	public bool usingCustomCampaignCharacters;

	public MainGUI mainGUIPrefab;

	public WorldSpaceGUI worldSpaceGUIPrefab;

	public NonClickableGUI nonClickableGUIPrefab;

	public GameObject chunkLeashPrefab;

	public UnityEngine.Networking.NetworkManager networkManagerPrefab;

	public UnityEngine.Networking.NetworkManager networkManagerUWPPrefab;

	public GameResources gameResourcesPrefab;

	public GalaxyManager galaxyManagerPrefab;

	public AudioHandler audioHandlerPrefab;

	public ChunkLoad chunkLoadPrefab;

	public ChunkLoadBasic chunkLoadBasicPrefab;

	public ConsoleFunctions consoleFunctionsPrefab;

	public XboxFunctions xboxFunctionsPrefab;

	public PS4Functions ps4FunctionsPrefab;

	public LevelEditor levelEditorPrefab;

	public AstarPath astarPathPrefab;

	public AstarPath astarPathStreamingPrefab;

	public GameObject xboxLiveServicesPrefab;

	public GameObject gdkHelperPrefab;

	public Movie moviePrefab;

	public ControlMapper controlMapper;

	public LanguageData controlMapperEnglish;

	public LanguageData controlMapperSpanish;

	public LanguageData controlMapperChinese;

	public LanguageData controlMapperGerman;

	public LanguageData controlMapperBrazilian;

	public LanguageData controlMapperFrench;

	public LanguageData controlMapperRussian;

	public LanguageData controlMapperKorean;

	public Font munroFont;

	public Font joystixFont;

	public Font aansaFont;

	public Font accentFont;

	public Font russianFont;

	public Font polishFont;

	public Font editundoFont;

	public Font munroExpandedFont;

	public bool macVersion;

	public bool linuxVersion;

	public GameObject scriptObject;

	/// <summary>
	/// Awake fills this and randomSelection from the same RandomSelection component, so both names
	/// refer to one object.
	/// </summary>
	public RandomSelection rnd;

	public float timeSinceLoad;

	public bool customLevel;

	public bool customCampaign;

	public bool customRandomLevel;

	public bool cinematic;

	public bool pvp;

	public static int testGlobal;

	public int testGlobal2;

	/// <summary>
	/// While true, Update adds scaled frame time to timeSinceLoad. Pausing with a time scale of 0
	/// therefore stops the count.
	/// </summary>
	public bool loadComplete;

	public bool loadCompleteEarly;

	public bool loadCompleteReally;

	public bool finishedLevel;

	/// <summary>
	/// Selects per-player camera routing in ScreenShake and ScreenBump. ReturnToMainMenu resets it
	/// to false along with the split cameras.
	/// </summary>
	public bool splitScreen;

	public bool levelEnded;

	public Agent ghostPlayer;

	public Agent finishedLevelPlayer;

	public bool finishedCustomCampaign;

	/// <summary>
	/// Filled by SpawnDummyAndBackupAgents with ten inactive spare agents. AwakenObjects renumbers
	/// entries 0 to 9, so the list must hold at least ten before that loop runs.
	/// </summary>
	public List<Agent> backupAgent0 = new List<Agent>();

	public Agent backupAgent1;

	public Agent backupAgent2;

	public Agent backupAgent3;

	public Agent backupAgent4;

	/// <summary>
	/// Chosen in Awake from freeVersion and arcadeMode among three fixed folder names. On
	/// Windows-style layouts it is the folder under My Documents that holds all save data.
	/// </summary>
	public string dataFolder;

	public bool screenShakeDisabled;

	public bool screenShakeHalved;

	public bool freezeFramesDisabled;

	public bool damageNumbersDisabled;

	public bool objectGlowDisabled;

	public bool soundWhenUnfocused;

	public bool gameEventsStarted;

	public bool clientLevelChange;

	public bool canalHoles;

	public bool pauseOnMenus;

	/// <summary>
	/// Awake3 overwrites both split-screen modes. They are forced to "Full" when the camera aspect
	/// is outside 1.7 to 1.8, and otherwise taken from saved session settings.
	/// </summary>
	public string splitScreenMode = "FullAndSplit";

	public string splitScreenModeFourPlayer = "Full";

	/// <summary>
	/// Default only. Awake3 replaces it with the saved session value outside debug mode.
	/// </summary>
	public bool autoSortInventory = true;

	public int mainGUICount;

	public int worldSpaceGUICount;

	public int nonClickableGUICount;

	/// <summary>
	/// Awake starts this counter and playfieldObjectCount and agentCount at 16. AwakenObjects later
	/// raises agentCount to 32. The low numbers are given by hand to the dummy and backup agents.
	/// </summary>
	public int UIDCount;

	public int playfieldObjectCount;

	public int agentCount;

	public int bulletCount;

	public int itemCount;

	public int noiseCount;

	public int invItemCount;

	public int objectRealCount;

	public int chestCount;

	public int spawnerCount;

	public int floorPenaltiesCount;

	public int lightRealCount;

	/// <summary>
	/// Awake3 copies this from saved settings outside debug mode, except that the Chinese build
	/// always forces it off.
	/// </summary>
	public bool bloodEnabled = true;

	public bool waitingForHostToSelect;

	public bool justFinishedTutorial;

	public bool tutorialSeeDoctor;

	public bool clientControlling;

	public bool justCameFromHomeBase;

	public int loadedPlayerColor;

	public bool clientRestoringCharacter;

	public bool clientRestoringCharacterFail;

	public bool loadedClientData;

	public List<GameObject> wallsList = new List<GameObject>();

	/// <summary>
	/// Keyed by UID. The typed getters below read from this dictionary. CreateMainPlayerAgent and
	/// SpawnDummyAndBackupAgents remove their special agents from it so UID lookups do not reach
	/// them.
	/// </summary>
	public Dictionary<int, PlayfieldObject> playfieldObjectDic = new Dictionary<int, PlayfieldObject>();

	/// <summary>
	/// Keyed by agentID, without the backup agents. SpawnDummyAndBackupAgents removes the dummy and
	/// all backups from this dictionary but removes only the dummy from agentDicWithBackups.
	/// </summary>
	public Dictionary<int, Agent> agentDic = new Dictionary<int, Agent>();

	public Dictionary<int, Agent> agentDicWithBackups = new Dictionary<int, Agent>();

	public List<Agent> agentList = new List<Agent>();

	public List<Agent> agentListWithBackups = new List<Agent>();

	/// <summary>
	/// The set of agents iterated by OwnCheck, EnforcerAlert and EnforcerAlertAttack. An agent that
	/// is alive but missing from this list gets no ownership or crime notifications from those
	/// calls.
	/// </summary>
	public List<Agent> activeBrainAgentList = new List<Agent>();

	public List<Agent> agentFixedUpdateList = new List<Agent>();

	public List<int> activeBrainAgentListIDs = new List<int>();

	public List<Agent> lastSawAgentList = new List<Agent>();

	public List<Agent> deadAgentList = new List<Agent>();

	public List<Agent> butlerBotList = new List<Agent>();

	public Dictionary<int, Bullet> bulletDic = new Dictionary<int, Bullet>();

	public List<Bullet> bulletList = new List<Bullet>();

	public List<ParticleEffect> particleEffectsList = new List<ParticleEffect>();

	public List<Explosion> explosionList = new List<Explosion>();

	public List<Gas> gasesList = new List<Gas>();

	public Dictionary<int, Item> itemDic = new Dictionary<int, Item>();

	public List<Item> itemList = new List<Item>();

	public List<Item> wreckageList = new List<Item>();

	public List<GameObject> wreckageList2 = new List<GameObject>();

	public List<Item> moneyList = new List<Item>();

	public List<Item> weaponList = new List<Item>();

	public List<PlayfieldObject> objectModifyEnvironmentList = new List<PlayfieldObject>();

	public Dictionary<int, Noise> noiseDic = new Dictionary<int, Noise>();

	public List<Noise> noiseList = new List<Noise>();

	public List<QuestMarker> questMarkerList = new List<QuestMarker>();

	public List<QuestMarkerSmall> questMarkerSmallList = new List<QuestMarkerSmall>();

	public List<WeaponSelectImage> weaponSelectImageList = new List<WeaponSelectImage>();

	public Dictionary<int, InvItem> invItemDic = new Dictionary<int, InvItem>();

	public List<ObjectReal> objectRealList = new List<ObjectReal>();

	public List<ObjectReal> objectRealListActive = new List<ObjectReal>();

	public List<ObjectReal> objectRealListAnimator = new List<ObjectReal>();

	public List<ObjectReal> objectRealListAnimatedSprite = new List<ObjectReal>();

	public List<ObjectReal> objectRealListUpdate = new List<ObjectReal>();

	public List<ObjectReal> objectRealListLateUpdate = new List<ObjectReal>();

	public List<ObjectReal> objectRealListWithDestroyed = new List<ObjectReal>();

	public Dictionary<int, ObjectReal> chestDic = new Dictionary<int, ObjectReal>();

	public List<ObjectReal> objectRealListTemp = new List<ObjectReal>();

	public List<ObjectReal> chestList = new List<ObjectReal>();

	public List<Window> windowList = new List<Window>();

	public List<PatrolPoint> patrolPointList = new List<PatrolPoint>();

	public List<Hole> holeList = new List<Hole>();

	public List<ConveyorBelt> conveyorBeltList = new List<ConveyorBelt>();

	public List<LockdownWall> lockdownWallList = new List<LockdownWall>();

	public List<FactoryItem> factoryItemList = new List<FactoryItem>();

	public List<ObjectSprite> extraObjectSprites = new List<ObjectSprite>();

	public Dictionary<int, Spawner> spawnerDic = new Dictionary<int, Spawner>();

	public List<SpawnerBasic> spawnerBasicList = new List<SpawnerBasic>();

	public List<GameObject> floorPenaltiesList = new List<GameObject>();

	public List<GameObject> ownerPropertyList = new List<GameObject>();

	public List<ColliderInfo> collidersList = new List<ColliderInfo>();

	public List<LightReal> lightRealsList = new List<LightReal>();

	public List<LightReal> lightRealsAmbientList = new List<LightReal>();

	public List<Agent> playerAgentList = new List<Agent>();

	public List<PlayfieldObject> importantObjectList = new List<PlayfieldObject>();

	public List<Danger> dangerList = new List<Danger>();

	public List<Danger> dangerListNoCollider = new List<Danger>();

	/// <summary>
	/// Walked by SetTimeScale whenever the time scale changes, to rescale each helper's audio pitch
	/// against its originalPitch.
	/// </summary>
	public List<SoundHelper> soundHelperList = new List<SoundHelper>();

	public List<Fire> firesList = new List<Fire>();

	public List<Water> watersList = new List<Water>();

	public List<BombFalling> bombsFallingList = new List<BombFalling>();

	public List<GameObject> floorDecalsList = new List<GameObject>();

	public List<ObjectInfo> objectInfoList = new List<ObjectInfo>();

	public List<ObjectInfo> objectInfoListAll = new List<ObjectInfo>();

	public List<StatusText> statusTextList = new List<StatusText>();

	public List<ButtonHelper> buttonHelpersList = new List<ButtonHelper>();

	public List<MenuButtonHelper> menuButtonHelpersList = new List<MenuButtonHelper>();

	public List<GameObject> lightObstacles = new List<GameObject>();

	public List<Vector2> lightObstaclePositions = new List<Vector2>();

	public List<GameObject> lightSprites = new List<GameObject>();

	public List<Vector2> lightSpritePositions = new List<Vector2>();

	public List<string> syringesIdentified = new List<string>();

	public List<SyringeReference> syringeReferences = new List<SyringeReference>();

	public List<string> syringeColorsAvailable = new List<string>();

	/// <summary>
	/// Taken from sessionDataBig.challenges in Awake. FindScenarioDifficulty tests it for
	/// "QuickGame".
	/// </summary>
	public List<string> challenges = new List<string>();

	public List<string> originalChallenges = new List<string>();

	/// <summary>
	/// Managed by the RecentlyHitAgent coroutine. An agent stays listed for the requested seconds
	/// and can appear more than once if hit again meanwhile.
	/// </summary>
	public List<Agent> recentlyHitAgents = new List<Agent>();

	/// <summary>
	/// Points to a hidden placeholder from CreateMainPlayerAgent on the title screen.
	/// CreateMultPlayerAgent replaces it with the real local player 1, or player 2 when called with
	/// playerNum 2.
	/// </summary>
	public Agent playerAgent;

	public Agent playerAgent2;

	public Agent playerAgent3;

	public Agent playerAgent4;

	/// <summary>
	/// Created by SpawnDummyAndBackupAgents and given agentID 1 in AwakenObjects. Its physics,
	/// colliders and animators are switched off, but its GameObject stays active.
	/// </summary>
	public Agent dummyAgent;

	public ConsoleFunctions consoleFunctions;

	public string floorName;

	public string floorNameNum;

	public NetworkManagerUWP networkManagerUWP;

	public NetworkManagerB networkManagerB;

	public RandomSelection randomSelection;

	public PlayerControl playerControl;

	public LoadLevel loadLevel;

	public ChunkLoad chunkLoad;

	public ChunkLoadBasic chunkLoadBasic;

	public ReadChunks readChunks;

	public BasicSpawn basicSpawn;

	public BasicWall basicWall;

	public BasicFloor basicFloor;

	public BasicAgent basicAgent;

	public BasicObject basicObject;

	public BasicItem basicItem;

	public BasicLight basicLight;

	public BasicPatrolPoint basicPatrolPoint;

	public TileInfo tileInfo;

	public Quests quests;

	public SpawnerMain spawnerMain;

	public AudioHandler audioHandler;

	public AudioSource musicPlayer;

	public GameResources gameResources;

	public LevelTransition levelTransition;

	public MouseCursorSet mouseCursorSet;

	public FPSCounter fpsCounter;

	public Timer timer;

	public QuestNotification questNotification;

	public SaveLoad saveLoad;

	public SaveGame saveGame;

	public SaveLoadStreaming saveLoadStreaming;

	public UWPFunctions uwpFunctions;

	public GDKFunctions gdkFunctions;

	public SaveConfigs saveConfigs;

	public SessionData sessionData;

	public SessionDataBig sessionDataBig;

	public Unlocks unlocks;

	public PoolsScene poolsScene;

	public BuildMode buildMode;

	public Stats stats;

	public DialogueBox dialogueBox;

	public Cinematics cinematics;

	public Tutorial tutorial;

	public Ending ending;

	public AlienFX alienFX;

	public ObjectVars objectVars;

	public Updater updater;

	public MultFailSafes multFailSafes;

	public AnalyticsFunctions analyticsFunctions;

	public Movie movie;

	public StreamingWorld streamingWorldController;

	public StreamingGen streamingGen;

	public PathStreaming pathStreaming;

	public LevelFeelings levelFeelingsScript;

	public TwitchFunctions twitchFunctions;

	public CameraScript cameraScript;

	public GameObject cameraContainer;

	public CameraScript cameraScriptS1;

	public GameObject cameraContainerS1;

	public CameraScript cameraScriptS2;

	public GameObject cameraContainerS2;

	public CameraScript cameraScriptS3;

	public GameObject cameraContainerS3;

	public CameraScript cameraScriptS4;

	public GameObject cameraContainerS4;

	public MainGUI mainGUI;

	public MainGUI mainGUI2;

	public MainGUI mainGUI3;

	public MainGUI mainGUI4;

	public MenuGUI menuGUI;

	public WorldSpaceGUI worldSpaceGUI;

	public WorldSpaceGUI worldSpaceGUI2;

	public WorldSpaceGUI worldSpaceGUI3;

	public WorldSpaceGUI worldSpaceGUI4;

	public Transform worldSpaceGUIMainTr;

	public Transform worldSpaceGUIP1Tr;

	public Transform worldSpaceGUIP2Tr;

	public Transform worldSpaceGUIP3Tr;

	public Transform worldSpaceGUIP4Tr;

	public Transform worldSpaceGUIAltTr;

	public NonClickableGUI nonClickableGUI;

	public NonClickableGUI nonClickableGUI2;

	public NonClickableGUI nonClickableGUI3;

	public NonClickableGUI nonClickableGUI4;

	public NonClickableGUI nuggetDisplay;

	public ProTip proTip;

	public Minimap minimap;

	public Minimap minimapBig;

	public Transform coopMinimapSpot;

	public Clock clock;

	public Text versionText;

	public Text versionText2;

	public Text dailyRunText;

	public StartingPoint startingPoint;

	public ExitPoint exitPoint;

	public Elevator elevatorUp;

	public Elevator elevatorDown;

	public NameDB nameDB;

	public AgentNameDB AgentNames;

	public ItemNameDB ItemNames;

	public ObjectNameDB ObjectNames;

	public StatusEffectNameDB StatusEffectNames;

	public InterfaceNameDB InterfaceNames;

	public DialogueNameDB DialogueNames;

	public DescriptionNameDB DescriptionNames;

	public UnlockNameDB UnlockNames;

	public GameObject invButton;

	public GameObject characterButton;

	public GameObject questButton;

	public Multiplayer multiplayer;

	public Chatlog chatLog;

	public LevelEditor levelEditor;

	public SteamGog steamGog;

	public GameObject weaponSelectionGO;

	public GameObject weaponSelectionGO2;

	public GameObject weaponSelectionGO3;

	public GameObject weaponSelectionGO4;

	public GameObject objectButtonsGO;

	public GameObject objectButtonsGO2;

	public GameObject objectButtonsGO3;

	public GameObject objectButtonsGO4;

	public GameObject objectNameDisplayGO;

	public GameObject objectNameDisplayGO2;

	public GameObject objectNameDisplayGO3;

	public GameObject objectNameDisplayGO4;

	public Transform ambientTr;

	/// <summary>
	/// True on the host or in offline play; Awake3 sets it for the offline case. OwnCheck and
	/// OwnCheckPosition evaluate only on the server and otherwise forward through the agent's
	/// objectMult. AwakenObjects also uses it to choose direct or deferred level loading.
	/// </summary>
	public bool serverPlayer;

	public Agent hostPlayer;

	/// <summary>
	/// Set by ChangeFont and ChangeFontProtip whenever they swap any GUI font, so other code can
	/// tell that a non-default font is in use.
	/// </summary>
	public bool changeFont;

	public bool hideCursor;

	public bool levelHasGlassWall;

	public bool lockdown;

	public bool policeLockdown;

	public bool wanderersNeedRepath;

	public bool justEndedLockdown;

	public string xID;

	public GameObject edgeColliders;

	public bool stopThreeDSounds;

	public bool levelTransitioning;

	public bool levelJustTransitioned;

	public bool offlineGameStarting;

	public bool mustDoSceneChange;

	/// <summary>
	/// Guard for WaitForRealStart. After the first run, later starts of that coroutine in the same
	/// scene log an error and exit at once.
	/// </summary>
	public bool didWaitForRealStart;

	public bool didSetD;

	/// <summary>
	/// Together with agentPools, stops AwakenObjects from spawning a second set of dummy and backup
	/// agents when pooling keeps the first set alive.
	/// </summary>
	public bool spawnedDummyAndBackupAgents;

	public bool gettingInvitedToGame;

	/// <summary>
	/// Held true for four seconds after the most recent CameraSwitch call.
	/// </summary>
	public bool noCameraSwitch;

	public GameObject agentsNest;

	public GameObject itemsNest;

	public GameObject wreckageNest;

	public GameObject objectRealsNest;

	public GameObject patrolPointsNest;

	public GameObject bulletsNest;

	public GameObject explosionsNest;

	public GameObject firesNest;

	public GameObject gasesNest;

	public GameObject bombsFallingNest;

	public GameObject noisesNest;

	public GameObject lightsNest;

	public GameObject particleEffectsNest;

	public GameObject spawnersNest;

	public GameObject soundHelpersNest;

	public GameObject wallsNest;

	public GameObject holesNest;

	public GameObject chunksNest;

	public GameObject dangersNest;

	public GameObject floorPenaltiesNest;

	public GameObject objectInfoNestP1;

	public GameObject objectInfoNestP2;

	public GameObject objectInfoNestP3;

	public GameObject objectInfoNestP4;

	public GameObject questMarkerNest;

	public GameObject agentHealthBarNest;

	public GameObject operatingBarNest;

	public GameObject playerIndicatorNest;

	/// <summary>
	/// Filled by RealAwake with three tk2d shaders found by name: plain blend, lit blend and
	/// additive blend.
	/// </summary>
	public Shader normalShader;

	public Shader litShader;

	public Shader lightUpShader;

	/// <summary>
	/// Tint colours assigned in RealAwake; the values set there replace any inspector values.
	/// </summary>
	public Color32 normalColor;

	public Color32 darkerColor;

	public Color32 lightUpColor;

	public Color32 brightColor;

	public Color32 flashColor;

	public Color32 burntColor;

	public Color32 frozenColor;

	/// <summary>
	/// Bad-word filter settings built in Awake3 from the game language, on non-console builds only.
	/// </summary>
	public ManagerMask bwfMask;

	public string[] bwfSources;

	public bool clearDataBuild;

	/// <summary>
	/// The Steam callback handles created in Awake3 are kept in these fields, so they stay
	/// referenced as long as this controller exists.
	/// </summary>
	protected Callback<GameLobbyJoinRequested_t> gameLobbyJoinRequested;

	protected Callback<LobbyDataUpdate_t> Callback_lobbyInfo;

	public float selectedTimeScale = 1f;

	/// <summary>
	/// Base time scale applied by SetTimeScale. SetTimeScaleZero sets it to 0, and while it is 0
	/// any active secondaryTimeScale is ignored.
	/// </summary>
	public float mainTimeScale = 1f;

	/// <summary>
	/// Temporary override of mainTimeScale, with -1 meaning none. SetSecondaryTimeScale sets it and
	/// clears it back to -1.
	/// </summary>
	public float secondaryTimeScale = -1f;

	/// <summary>
	/// Remaining freeze length in 60-fps frame units, with -1 meaning no freeze. FreezeFrames sets
	/// it, and SetTimeScale counts it down while holding Time.timeScale at 0.
	/// </summary>
	public float freezeFrame = -1f;

	public bool returningToMainMenu;

	public bool waitingForSaveLoad;

	/// <summary>
	/// Cached placeholder so CreateMainPlayerAgent builds the title-screen agent only once per
	/// controller and reuses it on later calls.
	/// </summary>
	private Agent tempPlayerAgent;

	/// <summary>
	/// Chooses between the full RealAwake/RealStart chain and the lighter RealAwakeB/RealStartB
	/// chain in AwakenObjects. ReturnToMainMenu clears it so the next AwakenObjects runs the full
	/// chain again.
	/// </summary>
	public bool awakenedObjects;

	/// <summary>
	/// Set in Awake on a first normal load so Awake2 loads saved unlock data. The debug flag below
	/// makes Awake2 load initial unlocks and unlock everything instead.
	/// </summary>
	private bool doLoadUnlockData;

	private bool doLoadUnlockDataDebug;

	/// <summary>
	/// Steam lobby from an invite callback or the connect_lobby argument. OnGetLobbyInfo acts only
	/// when it is not CSteamID.Nil.
	/// </summary>
	private CSteamID inviteLobby;

	private ulong inviteLobbyGalaxy;

	/// <summary>
	/// Handle of the running CameraSwitch2 so CameraSwitch can stop it before restarting the
	/// four-second window.
	/// </summary>
	private Coroutine cameraSwitchCoroutine;

	/// <summary>
	/// Time scale seen at the end of the previous SetTimeScale. The pitch and fixedDeltaTime
	/// updates run only when the scale differs from it.
	/// </summary>
	public float prevTimeScale;

	/// <summary>
	/// Set for one SetTimeScale pass when a freeze frame runs out, and cleared at the start of the
	/// next pass.
	/// </summary>
	public bool justEndedFreezeFrame;

	/// <summary>
	/// Looks up by UID and throws KeyNotFoundException when the id is absent, including for the
	/// dummy, backup and placeholder agents removed from the dictionary.
	/// </summary>
	public PlayfieldObject GetPlayfieldObject(int id) {
		return playfieldObjectDic[id];
	}

	/// <summary>
	/// Reads the same UID dictionary and casts the entry. The call throws InvalidCastException if
	/// the UID belongs to a playfield object that is not an Agent. GetBullet, GetItem and
	/// GetObjectReal below follow the same pattern.
	/// </summary>
	public Agent GetAgent(int id) {
		return (Agent)(object)playfieldObjectDic[id];
	}

	public Bullet GetBullet(int id) {
		return (Bullet)(object)playfieldObjectDic[id];
	}

	public Item GetItem(int id) {
		return (Item)(object)playfieldObjectDic[id];
	}

	public ObjectReal GetObjectReal(int id) {
		return (ObjectReal)(object)playfieldObjectDic[id];
	}

	/// <summary>
	/// Unlike the other getters, reads spawnerDic, so spawner ids are a separate key space from
	/// playfield UIDs.
	/// </summary>
	public Spawner GetSpawner(int id) {
		return spawnerDic[id];
	}

	/// <summary>
	/// Runs first in the scene. It publishes the singleton, finds or instantiates the persistent
	/// helper objects, settles conflicting flags, caches component references and creates save
	/// folders on a first load. Most references cached here, such as mainGUI, sessionDataBig and
	/// the nest objects, are read unguarded by every later step. The method ends by starting
	/// Awake2, which continues after the waits that Awake cannot perform.
	/// </summary>
	private void Awake() {
		Debug.Log("------- LOADED SCENE -------");
		Debug.Log(version);
		// Assigned before any helper is touched, because helpers set up below may read
		// GameController.gameController during their own RealAwake.
		gameController = this;
		scriptObject = GameObject.Find("ScriptObject");
		permanentStarter = PermanentStarter.permanentStarter;
		// Find-or-create pattern used for several helpers. If an object with the fixed name
		// already exists, it is reused and re-initialised. Otherwise the prefab is instantiated
		// and renamed so the next scene's Find matches it. RealAwake and SetupDics run in both
		// branches.
		if (GameObject.Find("GameResources") == null) {
			Debug.Log("Instantiate GameResources");
			gameResources = Instantiate(gameResourcesPrefab);
			gameResources.name = "GameResources";
			gameResources.RealAwake();
			gameResources.SetupDics();
		}
		else {
			gameResources = GameResources.gameResources;
			gameResources.RealAwake();
			gameResources.SetupDics();
		}
		streamingWorldController = scriptObject.GetComponent<StreamingWorld>();
		streamingGen = scriptObject.GetComponent<StreamingGen>();
		// The streaming components live on the script object in every scene and are only disabled
		// here, so streamingWorld must be decided before Awake runs.
		if (!streamingWorld) {
			streamingWorldController.enabled = false;
			streamingGen.enabled = false;
		}
		// The basic chunk loader is needed both for basic spawning and for the level editor.
		// Entering the editor also forces debug mode and debug controls on.
		if (basicSpawns || levelEditing) {
			if (GameObject.Find("ChunkLoadBasic") == null) {
				Debug.Log("Instantiate ChunkLoadBasic");
				chunkLoadBasic = Instantiate(chunkLoadBasicPrefab);
				chunkLoadBasic.name = "ChunkLoadBasic";
				chunkLoadBasic.RealAwake();
			}
			else {
				chunkLoadBasic = GameObject.Find("ChunkLoadBasic").GetComponent<ChunkLoadBasic>();
				chunkLoadBasic.RealAwake();
			}
			if (levelEditing) {
				debugMode = true;
				debugControls = true;
			}
		}
		// Arcade mode is turned into the flags it implies before the debug-mode clean-up below.
		// fourPlayerMode survives that clean-up only because demoMode is now set.
		if (arcadeMode) {
			demoMode = true;
			alphasMode = true;
			fourPlayerMode = true;
			unlockAtStart = true;
			noSceneChangeMainMenu = false;
		}
		if (GameObject.Find("ChunkLoad") == null) {
			Debug.Log("Instantiate ChunkLoad");
			chunkLoad = Instantiate(chunkLoadPrefab);
			chunkLoad.name = "ChunkLoad";
			chunkLoad.RealAwake();
		}
		else {
			chunkLoad = GameObject.Find("ChunkLoad").GetComponent<ChunkLoad>();
			chunkLoad.RealAwake();
		}
		if (GameObject.Find("AudioHandler") == null) {
			Debug.Log("Instantiate AudioHandler");
			audioHandler = Instantiate(audioHandlerPrefab);
			audioHandler.name = "AudioHandler";
			// The SoundHelpers nest is looked up in both branches, so it is ready before
			// audioHandler.RealAwake runs.
			soundHelpersNest = GameObject.Find("SoundHelpers");
			audioHandler.RealAwake();
			audioHandler.SetupDics();
		}
		else {
			audioHandler = GameObject.Find("AudioHandler").GetComponent<AudioHandler>();
			soundHelpersNest = GameObject.Find("SoundHelpers");
			audioHandler.RealAwake();
			audioHandler.SetupDics();
		}
		// The helpers get their back-reference to this controller here. chunkLoad and audioHandler
		// get theirs later in Awake.
		gameResources.gc = this;
		// These components exist only on the ChunkLoadBasic object, which is created above only
		// when basicSpawns or levelEditing is set. With basicSpawns on, that object is always
		// present here.
		if (basicSpawns) {
			readChunks = chunkLoadBasic.GetComponent<ReadChunks>();
			basicSpawn = chunkLoadBasic.GetComponent<BasicSpawn>();
			basicWall = chunkLoadBasic.GetComponent<BasicWall>();
			basicFloor = chunkLoadBasic.GetComponent<BasicFloor>();
			basicAgent = chunkLoadBasic.GetComponent<BasicAgent>();
			basicObject = chunkLoadBasic.GetComponent<BasicObject>();
			basicItem = chunkLoadBasic.GetComponent<BasicItem>();
			basicLight = chunkLoadBasic.GetComponent<BasicLight>();
			basicPatrolPoint = chunkLoadBasic.GetComponent<BasicPatrolPoint>();
		}
		// Exactly one pathfinding object named "A*" is created per scene, from the streaming or
		// the normal prefab.
		if (streamingWorld) {
			Instantiate(astarPathStreamingPrefab).name = "A*";
		}
		else {
			Instantiate(astarPathPrefab).name = "A*";
		}
		updater = scriptObject.GetComponent<Updater>();
		levelTransition = scriptObject.GetComponent<LevelTransition>();
		sessionData = GameObject.Find("SessionData").GetComponent<SessionData>();
		sessionDataBig = GameObject.Find("SessionDataBig").GetComponent<SessionDataBig>();
		versionText = GameObject.Find("VersionText").GetComponent<Text>();
		versionText2 = GameObject.Find("VersionText2").GetComponent<Text>();
		uwpFunctions = scriptObject.GetComponent<UWPFunctions>();
		// A level-editor flag saved in the persistent session data carries editor mode across
		// scene loads even when this scene's inspector value is false.
		if (sessionDataBig.levelEditing) {
			levelEditing = true;
		}
		if (specialShowVersion) {
			sessionDataBig.finishedTutorial = true;
		}
		// Platform choice, first match wins. Console or debug builds use no Galaxy. GDK builds
		// find or create the GdkHelper. An initialised Steam, or a session already marked as
		// Steam, keeps Steam. Anything else falls back to GOG by setting usingGog. The GDK branch
		// logs through LogError even on success.
		if (consoleVersion || debugMode) {
			usingGalaxy = false;
		}
		else if (usingGDK) {
			usingGalaxy = false;
			GameObject gameObject = GameObject.Find("GdkHelper");
			Debug.LogError("LOOKING FOR GDKFUNCTIONS");
			if (gameObject != null) {
				gdkFunctions = gameObject.GetComponent<GDKFunctions>();
				Debug.LogError("FOUND GDKFUNCTIONS");
			}
			else {
				gdkFunctions = Instantiate(gdkHelperPrefab).GetComponent<GDKFunctions>();
				gdkFunctions.gameObject.name = "GdkHelper";
			}
		}
		else if (SteamManager.Initialized || sessionDataBig.usingSteamReal) {
			sessionDataBig.usingSteamReal = true;
			Debug.Log("Using Steam");
		}
		else {
			Debug.Log("Using Galaxy");
			usingGog = true;
		}
		if (usingUWP) {
			uwpFunctions.RealAwake();
		}
		else if (usingGDK) {
			gdkFunctions.RealAwake();
		}
		// The spawnedGalaxyManager flag in persistent session data makes the Galaxy manager get
		// instantiated once per session, not once per scene.
		if (usingGalaxy && !sessionDataBig.spawnedGalaxyManager) {
			Instantiate(galaxyManagerPrefab);
			sessionDataBig.spawnedGalaxyManager = true;
		}
		if (freeVersion) {
			dataFolder = "Streets of Rogue Free Version";
		}
		else if (arcadeMode) {
			dataFolder = "Streets of Rogue Arcade Edition";
		}
		else {
			dataFolder = "Streets of Rogue";
		}
		// Logs the active mutators as one comma-separated line. For example, the list "A","B"
		// produces "Mutators: A, B". An empty list logs nothing.
		if (sessionDataBig.challenges.Count != 0) {
			string text = "Mutators: ";
			for (int num = 0; num < sessionDataBig.challenges.Count; num++) {
				text += sessionDataBig.challenges[num];
				if (num < sessionDataBig.challenges.Count - 1) {
					text += ", ";
				}
			}
			Debug.Log(text);
		}
		// A multiplayer campaign record with an empty or null name is dropped to null, so later
		// code can test for a campaign by null alone.
		if (sessionDataBig.multCampaignData != null && (sessionDataBig.multCampaignData.campaignName == "" || sessionDataBig.multCampaignData.campaignName == null)) {
			sessionDataBig.multCampaignData = null;
		}
		// Chunk-pack entries with empty or null names are nulled in place. The list keeps its
		// length, so indexes stay stable.
		if (sessionDataBig.multChunkPackData != null) {
			for (int i = 0; i < sessionDataBig.multChunkPackData.Count; i++) {
				if (sessionDataBig.multChunkPackData[i] != null && (sessionDataBig.multChunkPackData[i].chunkPackName == "" || sessionDataBig.multChunkPackData[i].chunkPackName == null)) {
					sessionDataBig.multChunkPackData[i] = null;
				}
			}
		}
		// Outside debug mode the inspector's mode flags are cleared, and fourPlayerMode is kept
		// only for demo or arcade. In debug mode the modes are made exclusive: multiplayer clears
		// coop and four-player, and coop clears four-player.
		if (!debugMode) {
			coopMode = false;
			multiplayerMode = false;
			if (!demoMode) {
				fourPlayerMode = false;
			}
			player1Joy = false;
			startInHomeBase = false;
		}
		else {
			if (multiplayerMode) {
				coopMode = false;
				fourPlayerMode = false;
			}
			if (coopMode) {
				fourPlayerMode = false;
			}
		}
		// Cursor starts unconfined. SetCursorLocked does nothing on console builds.
		SetCursorLocked(false);
		versionText.gameObject.SetActive(false);
		// Console builds get their ConsoleFunctions helper through the same find-or-create pattern
		// and always run its RealAwake. The cursor is hidden directly here, not through
		// SetCursorVisible.
		if (consoleVersion) {
			if (GameObject.Find("ConsoleFunctions") == null) {
				Debug.Log("Instantiate ConsoleFunctions");
				consoleFunctions = Instantiate(consoleFunctionsPrefab);
				consoleFunctions.name = "ConsoleFunctions";
			}
			else {
				consoleFunctions = GameObject.Find("ConsoleFunctions").GetComponent<ConsoleFunctions>();
			}
			consoleFunctions.RealAwake();
			versionText.gameObject.SetActive(false);
			testMe = true;
			Cursor.visible = false;
		}
		// Debug runs on console default player 1 to a gamepad.
		if (debugMode && consoleVersion) {
			player1Joy = true;
		}
		if (debugMode) {
			originalLevelTheme = levelTheme;
		}
		rnd = scriptObject.GetComponent<RandomSelection>();
		loadLevel = scriptObject.GetComponent<LoadLevel>();
		saveLoad = scriptObject.GetComponent<SaveLoad>();
		saveGame = scriptObject.GetComponent<SaveGame>();
		saveLoadStreaming = scriptObject.GetComponent<SaveLoadStreaming>();
		saveConfigs = scriptObject.GetComponent<SaveConfigs>();
		unlocks = scriptObject.GetComponent<Unlocks>();
		buildMode = scriptObject.GetComponent<BuildMode>();
		nameDB = scriptObject.GetComponent<NameDB>();
		spawnerMain = scriptObject.GetComponent<SpawnerMain>();
		playerControl = scriptObject.GetComponent<PlayerControl>();
		challenges = sessionDataBig.challenges;
		originalChallenges = sessionDataBig.originalChallenges;
		randomSelection = scriptObject.GetComponent<RandomSelection>();
		steamGog = scriptObject.GetComponent<SteamGog>();
		steamGog.gc = this;
		chunkLoad.gc = this;
		audioHandler.gc = this;
		tileInfo = scriptObject.GetComponent<TileInfo>();
		quests = scriptObject.GetComponent<Quests>();
		musicPlayer = scriptObject.GetComponent<AudioSource>();
		mouseCursorSet = scriptObject.GetComponent<MouseCursorSet>();
		// The cursor set must be ready before any menu code below can switch cursors.
		mouseCursorSet.SetupCursors();
		mainGUI = GameObject.Find("MainGUI").GetComponent<MainGUI>();
		mainGUI.faderReal = mainGUI.transform.Find("Fader").GetComponent<Fader>();
		fpsCounter = mainGUI.transform.Find("FPSCounter").GetComponent<FPSCounter>();
		ambientTr = GameObject.Find("Ambient").transform;
		// In a streaming world the ambient transform is stretched to a very large size on x and y
		// so it keeps covering a map that can extend well beyond a normal level.
		if (streamingWorld) {
			ambientTr.localScale = new Vector3(1000000f, 1000000f, 1f);
		}
		timer = mainGUI.transform.Find("Timer").GetComponent<Timer>();
		questNotification = GameObject.Find("QuestNotification").GetComponent<QuestNotification>();
		stats = scriptObject.GetComponent<Stats>();
		cinematics = scriptObject.GetComponent<Cinematics>();
		tutorial = scriptObject.GetComponent<Tutorial>();
		ending = scriptObject.GetComponent<Ending>();
		objectVars = scriptObject.GetComponent<ObjectVars>();
		alienFX = scriptObject.GetComponent<AlienFX>();
		multFailSafes = scriptObject.GetComponent<MultFailSafes>();
		pathStreaming = scriptObject.GetComponent<PathStreaming>();
		dialogueBox = GameObject.Find("DialogueBox").GetComponent<DialogueBox>();
		analyticsFunctions = scriptObject.GetComponent<AnalyticsFunctions>();
		if (demoMode) {
			movie = Instantiate(moviePrefab).GetComponent<Movie>();
		}
		levelFeelingsScript = scriptObject.GetComponent<LevelFeelings>();
		twitchFunctions = scriptObject.GetComponent<TwitchFunctions>();
		cameraContainer = GameObject.Find("CameraContainer");
		cameraScript = cameraContainer.transform.GetChild(0).GetComponent<CameraScript>();
		cameraContainerS1 = GameObject.Find("CameraContainerS1");
		cameraScriptS1 = cameraContainerS1.transform.GetChild(0).GetComponent<CameraScript>();
		cameraContainerS2 = GameObject.Find("CameraContainerS2");
		cameraScriptS2 = cameraContainerS2.transform.GetChild(0).GetComponent<CameraScript>();
		cameraContainerS3 = GameObject.Find("CameraContainerS3");
		cameraScriptS3 = cameraContainerS3.transform.GetChild(0).GetComponent<CameraScript>();
		cameraContainerS4 = GameObject.Find("CameraContainerS4");
		cameraScriptS4 = cameraContainerS4.transform.GetChild(0).GetComponent<CameraScript>();
		worldSpaceGUI = GameObject.Find("WorldSpaceGUI").GetComponent<WorldSpaceGUI>();
		nonClickableGUI = GameObject.Find("NonClickableGUI").GetComponent<NonClickableGUI>();
		// Demo builds drive a separate DemoMenu under MainGUI. Every later menuGUI call therefore
		// reaches that object instead of MainMenu.
		if (demoMode) {
			menuGUI = mainGUI.transform.Find("DemoMenu").GetComponent<MenuGUI>();
		}
		else {
			menuGUI = mainGUI.transform.Find("MainMenu").GetComponent<MenuGUI>();
		}
		// The extra player GUIs may be absent from the scene. A missing object makes Find return
		// null and GetComponent throw, and the empty catch swallows that. In the second block an
		// absence part-way leaves the earlier fields set and the later ones null. For example, if
		// "MainGUI3" is missing, mainGUI2 and its siblings are filled while the player 3 and 4
		// fields stay null.
		try {
			mainGUI2 = GameObject.Find("MainGUI2").GetComponent<MainGUI>();
			nonClickableGUI2 = GameObject.Find("NonClickableGUI2").GetComponent<NonClickableGUI>();
			worldSpaceGUI2 = GameObject.Find("WorldSpaceGUI2").GetComponent<WorldSpaceGUI>();
		}
		catch {
		}
		try {
			mainGUI2 = GameObject.Find("MainGUI2").GetComponent<MainGUI>();
			nonClickableGUI2 = GameObject.Find("NonClickableGUI2").GetComponent<NonClickableGUI>();
			worldSpaceGUI2 = GameObject.Find("WorldSpaceGUI2").GetComponent<WorldSpaceGUI>();
			mainGUI3 = GameObject.Find("MainGUI3").GetComponent<MainGUI>();
			nonClickableGUI3 = GameObject.Find("NonClickableGUI3").GetComponent<NonClickableGUI>();
			worldSpaceGUI3 = GameObject.Find("WorldSpaceGUI3").GetComponent<WorldSpaceGUI>();
			mainGUI4 = GameObject.Find("MainGUI4").GetComponent<MainGUI>();
			nonClickableGUI4 = GameObject.Find("NonClickableGUI4").GetComponent<NonClickableGUI>();
			worldSpaceGUI4 = GameObject.Find("WorldSpaceGUI4").GetComponent<WorldSpaceGUI>();
		}
		catch {
		}
		if (!consoleVersion) {
			pixelPerfectCanvases = true;
		}
		// Reachable only on console builds, because the line above forces pixelPerfectCanvases on
		// elsewhere. Each extra canvas is null-checked because the try blocks above may have left
		// it unset.
		if (!pixelPerfectCanvases) {
			mainGUI.GetComponent<Canvas>().pixelPerfect = false;
			if (mainGUI2 != null) {
				mainGUI2.GetComponent<Canvas>().pixelPerfect = false;
			}
			if (mainGUI3 != null) {
				mainGUI3.GetComponent<Canvas>().pixelPerfect = false;
			}
			if (mainGUI4 != null) {
				mainGUI4.GetComponent<Canvas>().pixelPerfect = false;
			}
			nonClickableGUI.GetComponent<Canvas>().pixelPerfect = false;
			if (nonClickableGUI2 != null) {
				nonClickableGUI2.GetComponent<Canvas>().pixelPerfect = false;
			}
			if (nonClickableGUI3 != null) {
				nonClickableGUI3.GetComponent<Canvas>().pixelPerfect = false;
			}
			if (nonClickableGUI4 != null) {
				nonClickableGUI4.GetComponent<Canvas>().pixelPerfect = false;
			}
		}
		worldSpaceGUIMainTr = GameObject.Find("WorldSpaceGUIMain").transform;
		worldSpaceGUIP1Tr = GameObject.Find("WorldSpaceGUIP1").transform;
		worldSpaceGUIP2Tr = GameObject.Find("WorldSpaceGUIP2").transform;
		worldSpaceGUIP3Tr = GameObject.Find("WorldSpaceGUIP3").transform;
		worldSpaceGUIP4Tr = GameObject.Find("WorldSpaceGUIP4").transform;
		worldSpaceGUIAltTr = GameObject.Find("WorldSpaceGUIAlt").transform;
		nuggetDisplay = GameObject.Find("NuggetDisplay").GetComponent<NonClickableGUI>();
		proTip = GameObject.Find("ProTip").GetComponent<ProTip>();
		minimap = GameObject.Find("Minimap").GetComponent<Minimap>();
		coopMinimapSpot = GameObject.Find("CoopMinimapSpot").transform;
		minimapBig = GameObject.Find("MinimapBig").GetComponent<Minimap>();
		clock = GameObject.Find("Clock").GetComponent<Clock>();
		dailyRunText = GameObject.Find("DailyRunText").GetComponent<Text>();
		GameObject gameObject2 = GameObject.Find("Google2uDatabase").gameObject;
		AgentNames = gameObject2.GetComponent<AgentNameDB>();
		ItemNames = gameObject2.GetComponent<ItemNameDB>();
		ObjectNames = gameObject2.GetComponent<ObjectNameDB>();
		StatusEffectNames = gameObject2.GetComponent<StatusEffectNameDB>();
		InterfaceNames = gameObject2.GetComponent<InterfaceNameDB>();
		DialogueNames = gameObject2.GetComponent<DialogueNameDB>();
		DescriptionNames = gameObject2.GetComponent<DescriptionNameDB>();
		UnlockNames = gameObject2.GetComponent<UnlockNameDB>();
		chatLog = mainGUI.transform.Find("Chatlog").GetComponent<Chatlog>();
		// In editor mode the LevelEditor under MainGUI is reused or instantiated, and the static
		// chunk is fixed to the named test chunk. Outside the editor both editor objects are
		// deactivated if present, and the empty catches cover scenes that lack them.
		if (levelEditing) {
			if (mainGUI.transform.Find("LevelEditor")) {
				levelEditor = mainGUI.transform.Find("LevelEditor").GetComponent<LevelEditor>();
			}
			else {
				levelEditor = Instantiate(levelEditorPrefab, mainGUI.transform).GetComponent<LevelEditor>();
			}
			staticChunk = "TestChunk";
		}
		else {
			try {
				mainGUI.transform.Find("LevelEditor").gameObject.SetActive(false);
			}
			catch {
			}
			try {
				GameObject.Find("LevelEditorTileMaps").gameObject.SetActive(false);
			}
			catch {
			}
		}
		agentsNest = GameObject.Find("Agents");
		itemsNest = GameObject.Find("Items");
		wreckageNest = GameObject.Find("Wreckages");
		objectRealsNest = GameObject.Find("ObjectReals");
		patrolPointsNest = GameObject.Find("PatrolPoints");
		bulletsNest = GameObject.Find("Bullets");
		explosionsNest = GameObject.Find("Explosions");
		firesNest = GameObject.Find("Fires");
		gasesNest = GameObject.Find("Gases");
		bombsFallingNest = GameObject.Find("BombsFalling");
		noisesNest = GameObject.Find("Noises");
		lightsNest = GameObject.Find("Lights");
		particleEffectsNest = GameObject.Find("ParticleEffects");
		spawnersNest = GameObject.Find("Spawners");
		wallsNest = GameObject.Find("Walls");
		holesNest = GameObject.Find("Holes");
		dangersNest = GameObject.Find("Dangers");
		chunksNest = GameObject.Find("Chunks");
		floorPenaltiesNest = GameObject.Find("FloorPenalties");
		// The edge colliders are found and then disabled straight away; nothing in this file
		// enables them again.
		edgeColliders = GameObject.Find("EdgeColliders");
		edgeColliders.SetActive(false);
		objectInfoNestP1 = worldSpaceGUIP1Tr.transform.Find("Scaler").transform.Find("ObjectInfoNest").gameObject;
		objectInfoNestP2 = worldSpaceGUIP2Tr.transform.Find("Scaler").transform.Find("ObjectInfoNest").gameObject;
		objectInfoNestP3 = worldSpaceGUIP3Tr.transform.Find("Scaler").transform.Find("ObjectInfoNest").gameObject;
		objectInfoNestP4 = worldSpaceGUIP4Tr.transform.Find("Scaler").transform.Find("ObjectInfoNest").gameObject;
		// These lookups dereference worldSpaceGUI2 to worldSpaceGUI4 without null checks. Every
		// scene that reaches this point must therefore contain all four world-space GUIs with
		// "Scaler" children holding these named objects.
		weaponSelectionGO = worldSpaceGUI.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
		weaponSelectionGO2 = worldSpaceGUI2.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
		weaponSelectionGO3 = worldSpaceGUI3.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
		weaponSelectionGO4 = worldSpaceGUI4.transform.Find("Scaler").transform.Find("WeaponSelection").gameObject;
		objectButtonsGO = worldSpaceGUI.transform.Find("Scaler").transform.Find("ObjectButtons").gameObject;
		objectButtonsGO2 = worldSpaceGUI2.transform.Find("Scaler").transform.Find("ObjectButtons").gameObject;
		objectButtonsGO3 = worldSpaceGUI3.transform.Find("Scaler").transform.Find("ObjectButtons").gameObject;
		objectButtonsGO4 = worldSpaceGUI4.transform.Find("Scaler").transform.Find("ObjectButtons").gameObject;
		objectNameDisplayGO = worldSpaceGUI.transform.Find("Scaler").transform.Find("ObjectNameDisplay").gameObject;
		objectNameDisplayGO2 = worldSpaceGUI2.transform.Find("Scaler").transform.Find("ObjectNameDisplay").gameObject;
		objectNameDisplayGO3 = worldSpaceGUI3.transform.Find("Scaler").transform.Find("ObjectNameDisplay").gameObject;
		objectNameDisplayGO4 = worldSpaceGUI4.transform.Find("Scaler").transform.Find("ObjectNameDisplay").gameObject;
		questMarkerNest = GameObject.Find("QuestMarkerNest");
		agentHealthBarNest = GameObject.Find("AgentHealthBarNest");
		operatingBarNest = GameObject.Find("WorldSpaceGUIMain").transform.Find("Scaler").transform.Find("OperatingBarNest").gameObject;
		playerIndicatorNest = GameObject.Find("PlayerIndicatorNest");
		// Ids below 16 are kept back for hand-assigned agents: AwakenObjects gives the dummy and
		// the fifteen backup agents agentIDs 1 to 15 and UIDs 2 to 16.
		UIDCount = 16;
		playfieldObjectCount = 16;
		agentCount = 16;
		if (debugMode) {
			originalLevelFeeling = levelFeeling;
		}
		// A cheat mode saved in the session grants debug controls without turning on full debug
		// mode.
		if (sessionDataBig.cheatMode) {
			debugControls = true;
		}
		nameDB.RealAwake();
		// The ProTip loading text must show in the session's language before Awake3 runs the full
		// ChangeFont pass.
		ChangeFontProtip();
		if (sessionDataBig.dcContent) {
			dcContent = true;
		}
		// Save folders are prepared and settings loaded only on the first scene of a session, when
		// sessionDataBig.loaded is still false, and never in debug or editor runs. A first load in
		// debug mode only queues debug unlocks.
		if (!sessionDataBig.loaded && !debugMode && !levelEditing && !wasLevelEditing) {
			if (usingMyDocuments) {
				if (!consoleVersion || fakeConsole) {
					// Builds the data root. On desktop Windows layouts it is My Documents plus "/"
					// + dataFolder + "/". Mac, Linux and UWP replace it with persistentDataPath
					// and a bare "/". Every folder test below appends to this pair.
					string text2 = "/" + dataFolder + "/";
					string text3 = "";
					if (!usingUWP) {
						text3 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
					}
					if (macVersion || linuxVersion || usingUWP) {
						text3 = Application.persistentDataPath;
						text2 = "/";
					}
					// Each CreateDirectory is wrapped, so a failure only logs an error. Creation
					// still continues with the other folders, which then fail or succeed on their
					// own.
					if (!Directory.Exists(text3 + text2)) {
						try {
							Directory.CreateDirectory(text3 + text2);
						}
						catch {
							Debug.LogError("Couldn't Create Streets of Rogue directory");
						}
					}
					// CloudData is created only when neither BackupData nor CloudData exists.
					if (!Directory.Exists(text3 + text2 + "BackupData/") && !Directory.Exists(text3 + text2 + "CloudData/")) {
						try {
							Directory.CreateDirectory(text3 + text2 + "CloudData/");
						}
						catch {
							Debug.LogError("Couldn't Create CloudData directory");
						}
					}
					if (!Directory.Exists(text3 + text2 + "BackupData/")) {
						try {
							Directory.CreateDirectory(text3 + text2 + "BackupData/");
						}
						catch {
							Debug.LogError("Couldn't Create BackupData directory");
						}
					}
					// If an older Characters folder sits at the root, it is moved under CloudData.
					// Otherwise an empty CloudData/Characters folder is created. After this block
					// CloudData/Characters exists unless the move or creation threw.
					if (!Directory.Exists(text3 + text2 + "CloudData/Characters/")) {
						if (Directory.Exists(text3 + text2 + "/Characters/")) {
							Directory.Move(text3 + text2 + "/Characters/", text3 + text2 + "/CloudData/Characters/");
						}
						else {
							Directory.CreateDirectory(text3 + text2 + "CloudData/Characters/");
						}
					}
					if (!Directory.Exists(text3 + text2 + "CloudData/RewardConfigs/")) {
						Directory.CreateDirectory(text3 + text2 + "CloudData/RewardConfigs/");
					}
					if (!Directory.Exists(text3 + text2 + "CloudData/TraitConfigs/")) {
						Directory.CreateDirectory(text3 + text2 + "CloudData/TraitConfigs/");
					}
					if (!Directory.Exists(text3 + text2 + "CloudData/MutatorConfigs/")) {
						Directory.CreateDirectory(text3 + text2 + "CloudData/MutatorConfigs/");
					}
					// Rebuilds the same root as text3 and text2 above, without the trailing
					// separator, for the per-character pass.
					string path = Application.persistentDataPath;
					if (usingMyDocuments && !macVersion && !linuxVersion && !usingUWP) {
						path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + dataFolder;
					}
					// Each character save file gets a folder of its own. For example, "Hero.dat"
					// produces "Characters/Hero/" holding a copy of "Hero.dat". Replace removes
					// every ".dat" occurrence from the name, and a folder that already exists is
					// skipped. UWP creates the folder but copies nothing.
					FileInfo[] files = new DirectoryInfo(path + "/CloudData/Characters/").GetFiles();
					int num2 = files.Length;
					for (int j = 0; j < num2; j++) {
						string text4 = files[j].Name.ToString();
						if (text4.Contains(".dat")) {
							string text5 = text4.Replace(".dat", "");
							if (!Directory.Exists(path + "/CloudData/Characters/" + text5 + "/")) {
								Directory.CreateDirectory(path + "/CloudData/Characters/" + text5 + "/");
								if (!usingUWP) {
									File.Copy(path + "/CloudData/Characters/" + text4, path + "/CloudData/Characters/" + text5 + "/" + text4);
								}
							}
						}
					}
				}
			}
			// The order matters: builds are marked for clearing, then tech settings and settings
			// are loaded, and unlock loading is deferred to Awake2.
			saveLoad.SetBuildsToBeCleared();
			unlocks.SetBuildsToBeCleared();
			saveLoad.LoadTechSettings();
			saveLoad.LoadSettings();
			doLoadUnlockData = true;
			if (sessionDataBig.usingSteamReal) {
				steamGog.CopyWorkshopItems();
			}
		}
		else if (!sessionDataBig.loaded && debugMode) {
			doLoadUnlockDataDebug = true;
		}
		// The rest of start-up needs frame waits, so it continues in a coroutine.
		StartCoroutine(Awake2());
	}

	/// <summary>
	/// Re-runs the title-screen setup on an already-awake controller. It resets per-player UI,
	/// split-screen cameras and the network manager, then restarts WaitForRealStart and RealStart.
	/// Clearing awakenedObjects makes the next AwakenObjects take the full initialisation path
	/// again. The player-agent and save-validity block mirrors the title-screen block in Awake3,
	/// and it opens the menu through NewStuff3, which also closes any yes/no dialog.
	/// </summary>
	public void ReturnToMainMenu() {
		awakenedObjects = false;
		if (!sessionData.gotData && !debugMode && !sessionDataBig.startedGame && !levelEditing && !wasLevelEditing) {
			if (GameObject.Find("NetworkManager") == null) {
				Debug.Log("Instantiate NetworkManager (GameController)");
				InstantiateNetworkManager();
			}
			CreateMainPlayerAgent();
			mainGUI.menuGUI = menuGUI;
			mainGUI.invInterface = mainGUI.transform.Find("Inventory").GetComponent<InvInterface>();
			playerControl.RealAwake();
			playerControl.RealStart();
			playerControl.StartCoroutine(playerControl.analogNEWSUpdate());
			StartCoroutine(NewStuff3());
			saveGame.IsValid(isMultiplayer: false, isClient: false);
			saveGame.IsValid(isMultiplayer: true, isClient: false);
			saveGame.IsValid(isMultiplayer: true, isClient: true);
		}
		// Stops any level-loading coroutines still running on LoadLevel before the menu state is
		// rebuilt.
		loadLevel.StopAllCoroutines();
		mainGUI.doingInitialCharacterSelect = false;
		mainGUI.justClosedCharacterSelect = false;
		mainGUI.toolbar.GetComponent<CanvasGroup>().alpha = 1f;
		chatLog.ResetChatlog();
		playerControl.analogNewsUpdating1 = false;
		playerControl.analogNewsUpdating2 = false;
		playerControl.analogNewsUpdating3 = false;
		playerControl.analogNewsUpdating4 = false;
		mainGUI.toolbar.SetActive(value: true);
		// Only the player 2 toolbar is null-checked here. mainGUI2 itself must exist, or this line
		// throws.
		if (mainGUI2.toolbar != null) {
			mainGUI2.toolbar.SetActive(value: true);
		}
		minimap.playerMarker2.gameObject.SetActive(value: false);
		minimap.playerMarker3.gameObject.SetActive(value: false);
		minimap.playerMarker4.gameObject.SetActive(value: false);
		minimapBig.playerMarker2.gameObject.SetActive(value: false);
		minimapBig.playerMarker3.gameObject.SetActive(value: false);
		minimapBig.playerMarker4.gameObject.SetActive(value: false);
		splitScreen = false;
		cameraScript.originalHealthBarPos1 = Vector3.zero;
		cameraScript.originalBuffDisplayPos1 = Vector3.zero;
		cameraScript.gameObject.SetActive(value: true);
		cameraScriptS1.gameObject.SetActive(value: false);
		cameraScriptS2.gameObject.SetActive(value: false);
		cameraScriptS3.gameObject.SetActive(value: false);
		cameraScriptS4.gameObject.SetActive(value: false);
		cameraScript.dividerImage.enabled = false;
		cameraScript.dividerImage2.enabled = false;
		cameraScript.player4Blocker.enabled = false;
		// Disabling and re-enabling the lighting component forces Unity to run its OnDisable and
		// OnEnable again.
		cameraScript.GetComponent<LightingSystem>().enabled = false;
		cameraScript.GetComponent<LightingSystem>().enabled = true;
		// Each alpha reset sits in its own empty try, so a missing player 2, 3 or 4 GUI skips only
		// that reset.
		try {
			nonClickableGUI2.GetComponent<CanvasGroup>().alpha = 1f;
		}
		catch {
		}
		try {
			mainGUI2.toolbar.GetComponent<CanvasGroup>().alpha = 1f;
		}
		catch {
		}
		try {
			coopMinimapSpot.GetComponent<CanvasGroup>().alpha = 1f;
		}
		catch {
		}
		try {
			nonClickableGUI3.GetComponent<CanvasGroup>().alpha = 1f;
		}
		catch {
		}
		try {
			mainGUI3.toolbar.GetComponent<CanvasGroup>().alpha = 1f;
		}
		catch {
		}
		try {
			nonClickableGUI4.GetComponent<CanvasGroup>().alpha = 1f;
		}
		catch {
		}
		try {
			mainGUI4.toolbar.GetComponent<CanvasGroup>().alpha = 1f;
		}
		catch {
		}
		Debug.Log("GC Network Manager Setup");
		// Prefers the NetworkManagerUWP static instance and falls back to the "NetworkManager"
		// object by name. If neither exists, both fields keep their old values and StartNewLevel
		// is skipped when networkManagerUWP is null.
		if (NetworkManagerUWP.networkManagerUWP == null) {
			GameObject gameObject = GameObject.Find("NetworkManager");
			if (gameObject != null) {
				networkManagerUWP = gameObject.GetComponent<NetworkManagerUWP>();
				networkManagerB = networkManagerUWP.GetComponent<NetworkManagerB>();
			}
		}
		else {
			networkManagerUWP = NetworkManagerUWP.networkManagerUWP;
			networkManagerB = networkManagerUWP.GetComponent<NetworkManagerB>();
		}
		if (networkManagerUWP != null) {
			networkManagerUWP.StartNewLevel();
		}
		// Hides the menu's black screen and lets clicks through it again.
		menuGUI.transform.Find("BlackScreen").GetComponent<CanvasGroup>().alpha = 0f;
		menuGUI.transform.Find("BlackScreen").GetComponent<CanvasGroup>().blocksRaycasts = false;
		// WaitForRealStart runs again only if didWaitForRealStart is false at this point;
		// otherwise it logs an error and stops.
		StartCoroutine(WaitForRealStart());
		RealStart();
		menuGUI.transform.Find("SettingsButton").GetComponent<MenuButtonHelper>().SetupText();
		menuGUI.transform.Find("ReadThisButton").GetComponent<MenuButtonHelper>().SetupText();
		menuGUI.StopAllCoroutines();
	}

	/// <summary>
	/// The second stage of start-up. It waits for settings on console, UWP or GDK, resets the
	/// loaded-settings flags, checks DLC, initialises both session stores, waits for GOG where
	/// needed, loads unlocks, waits for unlock data on those platforms and finally calls Awake3.
	/// Each wait is a frame-by-frame poll with no timeout except the GOG wait, so a flag that never
	/// flips holds start-up here.
	/// </summary>
	private IEnumerator Awake2() {
		// The console, UWP and GDK paths poll until SaveLoad reports both settings sets loaded.
		// Desktop builds do not wait here.
		if (!sessionDataBig.loaded && !debugMode && (consoleVersion || usingUWP || usingGDK) && !levelEditing && !wasLevelEditing) {
			while (!saveLoad.loadedSettings || !saveLoad.loadedTechSettings) {
				yield return null;
			}
		}
		// Those platforms wait one extra frame before continuing.
		if (consoleVersion || usingUWP || usingGDK) {
			yield return null;
		}
		// The loaded flags are cleared after use, so any later wait on them needs a fresh load to
		// set them again.
		saveLoad.loadedSettings = false;
		saveLoad.loadedTechSettings = false;
		if (!sessionDataBig.loaded && !consoleVersion) {
			// GDK asks the helper for DLC and polls until it finishes. If DLC content is active
			// and the character select has already woken without the "Bouncer" slot, the DLC
			// characters are added at once. Other desktop builds ask SteamGog whether the
			// "CharacterPack" DLC is installed and record the answer in the session.
			if (usingGDK) {
				gdkFunctions.CheckForDLC();
				while (gdkFunctions.checkingForDLC) {
					yield return null;
				}
				if (dcContent) {
					CharacterSelect component = GameObject.Find("CharacterSelectMenu").GetComponent<CharacterSelect>();
					if (component.awoken && !component.slotAgentTypes.Contains("Bouncer")) {
						component.AddDLCCharactersSeparate();
					}
				}
			}
			else if (steamGog.DlcInstalled("CharacterPack")) {
				dcContent = true;
				sessionDataBig.dcContent = true;
			}
		}
		// Both session stores are initialised here, after the DLC result is known and before
		// unlocks load.
		sessionDataBig.RealAwake();
		sessionData.RealAwake();
		// On the first start with GOG, waits at most 50 polls of 0.1 s each, about five seconds of
		// scaled time, for the platform to initialise. After that it continues either way.
		if (usingGog && menuGUI.firstStartup) {
			int waitTime;
			for (waitTime = 0; !steamGog.Initialized() && waitTime < 50; waitTime++) {
				yield return new WaitForSeconds(0.1f);
			}
		}
		// Normal first loads read saved unlocks, and free, demo or unlock-at-start builds then
		// unlock everything on top. First debug loads start from the initial unlocks and unlock
		// everything.
		if (doLoadUnlockData && !debugMode) {
			unlocks.LoadUnlockData();
			if (freeVersion || demoMode || unlockAtStart) {
				unlocks.UnlockEverything();
			}
		}
		else if (debugMode && doLoadUnlockDataDebug) {
			unlocks.LoadInitialUnlocks();
			unlocks.UnlockEverything();
		}
		// On console, UWP and GDK, waits for unlock data to finish loading. When doLoadUnlockData
		// is false the condition fails at once and there is no wait.
		if (!sessionDataBig.loaded && !debugMode && (consoleVersion || usingUWP || usingGDK)) {
			while (!sessionDataBig.loadedUnlockData && doLoadUnlockData) {
				yield return null;
			}
		}
		Awake3();
	}

	/// <summary>
	/// The final stage of start-up, run after Awake2's waits. It settles the game language, builds
	/// the bad-word filter sources, copies saved options into the controller, ensures a network
	/// manager and title-screen agent exist when needed, reads command-line invites and fullscreen
	/// switches, registers Steam lobby callbacks, sets up the DLC banner and starts
	/// WaitForRealStart and RealStart. The steps run in this order because
	/// SetControllersAndLighting and ChangeFont read the language and session values set just
	/// before them.
	/// </summary>
	private void Awake3() {
		// The Chinese build always uses "schinese". Otherwise the language is picked only on the
		// first startup: from the console, from Steam or GOG (limited to the eight supported
		// codes), or "english". For example, a platform language of "japanese" becomes "english".
		if (chineseVersion) {
			sessionDataBig.gameLanguage = "schinese";
		}
		else if (menuGUI.firstStartup) {
			if (consoleVersion) {
				sessionDataBig.gameLanguage = consoleFunctions.GetLanguage();
				if (sessionDataBig.gameLanguage == "" || sessionDataBig.gameLanguage == null) {
					sessionDataBig.gameLanguage = "english";
				}
			}
			else if (steamGog.Initialized()) {
				sessionDataBig.gameLanguage = steamGog.GetCurrentGameLanguage();
				if (sessionDataBig.gameLanguage != "english" && sessionDataBig.gameLanguage != "schinese" && sessionDataBig.gameLanguage != "german" && sessionDataBig.gameLanguage != "spanish" && sessionDataBig.gameLanguage != "brazilian" && sessionDataBig.gameLanguage != "russian" && sessionDataBig.gameLanguage != "french" && sessionDataBig.gameLanguage != "koreana") {
					sessionDataBig.gameLanguage = "english";
				}
			}
			else {
				sessionDataBig.gameLanguage = "english";
			}
		}
		// A language switch requested through ChangeLanguage takes effect here. Clearing
		// loadedDialogue and the dialogue type list makes dialogue reload in the new language.
		if (sessionDataBig.newLanguageNextLevel) {
			sessionDataBig.newLanguageNextLevel = false;
			sessionDataBig.loadedDialogue = false;
			sessionDataBig.dialogueTypes.Clear();
		}
		// A queued level type is applied here. "Attract" is left queued, so it carries over to the
		// next scene load, while any other type is consumed.
		if (sessionDataBig.nextLevelType != "") {
			levelType = sessionDataBig.nextLevelType;
			if (sessionDataBig.nextLevelType != "Attract") {
				sessionDataBig.nextLevelType = "";
			}
		}
		SetControllersAndLighting();
		ChangeFont();
		// Maps the game language to a filter source. For example, "brazilian" uses "portuguese",
		// and unknown codes use "english". Simplified Chinese and Korean get an empty source
		// array. Console builds skip this block and keep the fields as they were.
		if (!consoleVersion) {
			bwfMask = ManagerMask.BadWord;
			bwfSources = new string[1];
			switch (sessionDataBig.gameLanguage) {
			case "english":
				bwfSources[0] = "english";
				break;
			case "schinese":
				bwfSources = new string[0];
				break;
			case "german":
				bwfSources[0] = "german";
				break;
			case "spanish":
				bwfSources[0] = "spanish";
				break;
			case "brazilian":
				bwfSources[0] = "portuguese";
				break;
			case "russian":
				bwfSources[0] = "russian";
				break;
			case "french":
				bwfSources[0] = "french";
				break;
			case "koreana":
				bwfSources = new string[0];
				break;
			default:
				bwfSources[0] = "english";
				break;
			}
		}
		// Outside debug mode, saved options replace inspector values. On the very first load music
		// is forced on, in both the controller and the session.
		if (!debugMode) {
			multiplayerMode = sessionDataBig.multiplayerMode;
			musicOn = sessionDataBig.musicOn;
			musicVolume = sessionDataBig.musicVolume;
			SFXVolume = sessionDataBig.SFXVolume;
			if (!sessionDataBig.loaded) {
				musicOn = true;
				sessionDataBig.musicOn = true;
			}
			screenShakeDisabled = sessionDataBig.screenShakeDisabled;
			screenShakeHalved = sessionDataBig.screenShakeHalved;
			freezeFramesDisabled = sessionDataBig.freezeFramesDisabled;
			damageNumbersDisabled = sessionDataBig.damageNumbersDisabled;
			objectGlowDisabled = sessionDataBig.objectGlowDisabled;
			autoSortInventory = sessionDataBig.autoSortInventory;
			// Blood follows the saved setting except in the Chinese build, where it is always off.
			if (chineseVersion) {
				bloodEnabled = false;
			}
			else {
				bloodEnabled = sessionDataBig.bloodEnabled;
			}
			soundWhenUnfocused = sessionDataBig.soundWhenUnfocused;
			// Split-screen modes are forced to "Full" when the main camera's aspect is outside 1.7
			// to 1.8. For example, 16:9 (about 1.78) keeps the saved modes, while 4:3 (about 1.33)
			// or 21:9 (about 2.33) does not.
			if (cameraScript.GetComponent<Camera>().aspect < 1.7f || cameraScript.GetComponent<Camera>().aspect > 1.8f) {
				splitScreenMode = "Full";
				splitScreenModeFourPlayer = "Full";
			}
			else {
				splitScreenMode = sessionDataBig.splitScreenMode;
				splitScreenModeFourPlayer = sessionDataBig.splitScreenModeFourPlayer;
			}
			if (sessionDataBig.vSyncEnabled) {
				QualitySettings.vSyncCount = 1;
			}
			else {
				QualitySettings.vSyncCount = 0;
			}
		}
		// Marks that sound volumes have been set at least once this scene.
		didSetSoundEffectVol = true;
		// Debug mode turns vSync and freeze frames off; console builds always use vSync.
		if (debugMode) {
			QualitySettings.vSyncCount = 0;
			freezeFramesDisabled = true;
		}
		else if (consoleVersion) {
			QualitySettings.vSyncCount = 1;
		}
		// Debug multiplayer runs always get a network manager.
		if (multiplayerMode && debugMode) {
			Debug.Log("Instantiate NetworkManager (GameController)");
			InstantiateNetworkManager();
		}
		// On the title screen (no game data, game not started, not debug, not editing) this
		// ensures a network manager, builds the placeholder player, starts input polling and
		// checks the three save slots. NewStuff2 then opens the main menu once all three results
		// are known.
		if (!sessionData.gotData && !debugMode && !sessionDataBig.startedGame && !levelEditing && !wasLevelEditing) {
			if (GameObject.Find("NetworkManager") == null) {
				Debug.Log("Instantiate NetworkManager (GameController)");
				InstantiateNetworkManager();
			}
			menuGUI.titleScreen = true;
			CreateMainPlayerAgent();
			mainGUI.menuGUI = menuGUI;
			mainGUI.invInterface = mainGUI.transform.Find("Inventory").GetComponent<InvInterface>();
			playerControl.RealAwake();
			playerControl.RealStart();
			playerControl.StartCoroutine(playerControl.analogNEWSUpdate());
			StartCoroutine(NewStuff2());
			saveGame.IsValid(isMultiplayer: false, isClient: false);
			saveGame.IsValid(isMultiplayer: true, isClient: false);
			saveGame.IsValid(isMultiplayer: true, isClient: true);
		}
		Debug.Log("GC Network Manager Setup");
		if (NetworkManagerUWP.networkManagerUWP == null) {
			GameObject gameObject = GameObject.Find("NetworkManager");
			if (gameObject != null) {
				networkManagerUWP = gameObject.GetComponent<NetworkManagerUWP>();
				networkManagerB = networkManagerUWP.GetComponent<NetworkManagerB>();
			}
		}
		else {
			networkManagerUWP = NetworkManagerUWP.networkManagerUWP;
			networkManagerB = networkManagerUWP.GetComponent<NetworkManagerB>();
		}
		// In four-player mode, players 1 to 3 are marked active when debugging, restoring a save,
		// or entering the home base without a pending character pick outside alphas or demo mode.
		// Player 4 is marked active too unless the session is three-player.
		if (fourPlayerMode || gameController.sessionDataBig.fourPlayerMode) {
			if (debugMode || sessionDataBig.restoringGame || (levelType == "HomeBase" && !sessionDataBig.mustSelectCharacter && !alphasMode && !demoMode)) {
				sessionData.fourPlayerActive[0] = true;
				sessionData.fourPlayerActive[1] = true;
				sessionData.fourPlayerActive[2] = true;
				if (!sessionDataBig.threePlayer) {
					sessionData.fourPlayerActive[3] = true;
				}
			}
		}
		if (networkManagerUWP != null) {
			networkManagerUWP.StartNewLevel();
		}
		// Set when a screen-fullscreen argument was handled, so the resolution aspect step at the
		// end is skipped.
		bool flag = false;
		if (!consoleVersion) {
			allowLevelEditor = true;
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			// Invite arguments are read only once per session. For "connect_lobby", the argument
			// after it is the Steam lobby id, and the try covers the case where no argument
			// follows. An argument containing "lobby_" is itself a GOG lobby token. Only the first
			// invite found is used.
			if (!sessionDataBig.didInitialInvite) {
				sessionDataBig.didInitialInvite = true;
				for (int i = 0; i < commandLineArgs.Length; i++) {
					if (commandLineArgs[i].Contains("connect_lobby")) {
						try {
							JoinLobbyAtStart(commandLineArgs[i + 1]);
						}
						catch {
						}
						break;
					}
					if (commandLineArgs[i].Contains("lobby_")) {
						try {
							JoinLobbyAtStartGalaxy(commandLineArgs[i]);
						}
						catch {
						}
						break;
					}
				}
			}
			// This pass runs on every desktop scene load. "+demoAllMusic" only sets a flag, and
			// the scan continues.
			for (int j = 0; j < commandLineArgs.Length; j++) {
				if (commandLineArgs[j].Contains("+demoAllMusic")) {
					sessionDataBig.demoAllMusic = true;
				}
				// For "screen-fullscreen" the next argument decides: "1" sets fullscreen and "0"
				// sets windowed. Any other value keeps scanning. The try covers the case where the
				// switch is the last argument.
				if (!commandLineArgs[j].Contains("screen-fullscreen")) {
					continue;
				}
				try {
					Debug.Log("screen-fullscreen " + commandLineArgs[j + 1]);
					if (commandLineArgs[j + 1] == "1") {
						flag = true;
						// The saved resolution index becomes the last entry in Screen.resolutions
						// whose width and height match the current resolution, whatever its
						// refresh rate. If none match, resNum keeps its previous value. The tech
						// settings are then saved, and the scan stops.
						for (int k = 0; k < Screen.resolutions.Length; k++) {
							if (Screen.currentResolution.width == Screen.resolutions[k].width && Screen.currentResolution.height == Screen.resolutions[k].height) {
								sessionDataBig.resNum = k;
							}
						}
						sessionDataBig.fullScreen = true;
						Debug.Log("ResNum: " + sessionDataBig.resNum);
						Debug.Log(Screen.resolutions[sessionDataBig.resNum].width + " - " + Screen.resolutions[sessionDataBig.resNum].height);
						saveLoad.SaveTechSettings();
						break;
					}
					else if (commandLineArgs[j + 1] == "0") {
						flag = true;
						for (int l = 0; l < Screen.resolutions.Length; l++) {
							if (Screen.currentResolution.width == Screen.resolutions[l].width && Screen.currentResolution.height == Screen.resolutions[l].height) {
								sessionDataBig.resNum = l;
							}
						}
						sessionDataBig.fullScreen = false;
						Debug.Log("ResNum: " + sessionDataBig.resNum);
						Debug.Log(Screen.resolutions[sessionDataBig.resNum].width + " - " + Screen.resolutions[sessionDataBig.resNum].height);
						saveLoad.SaveTechSettings();
						break;
					}
				}
				catch {
				}
			}
		}
		else if (consoleVersion && !sessionDataBig.didInitialInvite) {
			sessionDataBig.didInitialInvite = true;
			consoleFunctions.CheckIfInvitedToMatch();
		}
		// Lobby invite callbacks are registered only for Steam sessions that do not use UWP, GDK
		// or UNet matchmaking.
		if (sessionDataBig.usingSteam && !usingUWP && !usingUWPFake && !usingGDK && !usingUNetMatchmaking) {
			gameLobbyJoinRequested = Callback<GameLobbyJoinRequested_t>.Create(OnGameLobbyJoinRequested);
			Callback_lobbyInfo = Callback<LobbyDataUpdate_t>.Create(OnGetLobbyInfo);
		}
		if (!flag) {
			menuGUI.SetResolutionAspect();
		}
		// The name database is re-initialised here because the language may have changed above.
		// Setting setupNameDB before menuGUI.RealAwake means the menu builds its text from the
		// current language.
		nameDB.RealAwake();
		nameDB.setupNameDB = true;
		menuGUI.RealAwake();
		// The DLC banner appears only in paid builds without the DLC. On console it is moved lower
		// on screen (y of -72), shows the buy prompt with the Y-button icon, and gets a white
		// normal colour. On other platforms the text and gamepad icon are hidden.
		if (!dcContent && !freeVersion) {
			Transform transform = menuGUI.transform.Find("FollowButtons").transform.Find("DLCBannerButton").transform;
			Text component = transform.Find("Text").GetComponent<Text>();
			Image component2 = transform.Find("DLCGamepadButton").GetComponent<Image>();
			transform.gameObject.SetActive(value: true);
			if (consoleVersion) {
				transform.transform.localPosition = new Vector2(transform.transform.localPosition.x, -72f);
				component.text = nameDB.GetName("TooltipBuyJoy", "Interface");
				if (sessionDataBig.gameLanguage != "english") {
					component.transform.localPosition = new Vector2(component.transform.localPosition.x, -74f);
				}
				component2.sprite = playerControl.buttonY;
				ColorBlock colors = transform.GetComponent<Button>().colors;
				colors.normalColor = Color.white;
				transform.GetComponent<Button>().colors = colors;
			}
			else {
				component.gameObject.SetActive(value: false);
				component2.gameObject.SetActive(value: false);
			}
		}
		// Both branches start WaitForRealStart and RealStart. The only difference is that offline
		// play makes this instance the server player.
		if (multiplayerMode) {
			StartCoroutine(WaitForRealStart());
			RealStart();
		}
		else {
			serverPlayer = true;
			StartCoroutine(WaitForRealStart());
			RealStart();
		}
	}

	/// <summary>
	/// Makes the placeholder player used on menus. The first call instantiates an agent, removes it
	/// from every agent and playfield registry so no lookup or loop finds it, deactivates it and
	/// wires its GUI and inventory references. Later calls reuse the same object.
	/// </summary>
	public void CreateMainPlayerAgent() {
		if (tempPlayerAgent == null) {
			playerAgent = Instantiate(spawnerMain.agentPrefab).GetComponent<Agent>();
			playerAgent.dirtyObject = true;
			playerAgent.name = "TempPlayerAgent";
			tempPlayerAgent = playerAgent;
			agentList.Remove(playerAgent);
			playfieldObjectDic.Remove(playerAgent.UID);
			agentDic.Remove(playerAgent.agentID);
			agentListWithBackups.Remove(playerAgent);
			agentDicWithBackups.Remove(playerAgent.agentID);
			playerAgent.tr = playerAgent.GetComponent<Transform>();
			playerAgent.gameObject.SetActive(value: false);
			playerAgent.mainGUI = mainGUI;
			playerAgent.inventory = playerAgent.GetComponent<InvDatabase>();
			playerAgent.worldSpaceGUI = worldSpaceGUI;
		}
		else {
			playerAgent = tempPlayerAgent;
		}
	}

	/// <summary>
	/// Waits one frame, then waits until all three save-validity results (offline, online host,
	/// online client) are nonzero, then opens the main menu. A result that stays 0 keeps the menu
	/// closed.
	/// </summary>
	private IEnumerator NewStuff2() {
		yield return null;
		while (menuGUI.offlineSaveValid == 0 || menuGUI.onlineHostSaveValid == 0 || menuGUI.onlineClientSaveValid == 0) {
			yield return null;
		}
		menuGUI.OpenMainMenu();
	}

	/// <summary>
	/// Same wait as NewStuff2, used when returning to the menu, but it also closes any yes/no
	/// screen left open.
	/// </summary>
	private IEnumerator NewStuff3() {
		yield return null;
		while (menuGUI.offlineSaveValid == 0 || menuGUI.onlineHostSaveValid == 0 || menuGUI.onlineClientSaveValid == 0) {
			yield return null;
		}
		menuGUI.OpenMainMenu();
		menuGUI.CloseYesNoScreen();
	}

	/// <summary>
	/// Creates the network manager only on non-console builds, from the UWP prefab, under the name
	/// "NetworkManager". Other code finds it by that name.
	/// </summary>
	public void InstantiateNetworkManager() {
		if (!consoleVersion) {
			GameObject gameObject = Instantiate(networkManagerUWPPrefab).gameObject;
			gameObject.name = "NetworkManager";
			gameObject.GetComponent<NetworkManagerUWP>().RealAwake();
		}
	}

	/// <summary>
	/// Decides joystick use for players 1 and 2 and the lighting quality for this scene. Later
	/// branches and the level-editor checks override earlier ones.
	/// </summary>
	public void SetControllersAndLighting() {
		if (consoleVersion) {
			sessionDataBig.player1Controller = "Gamepad";
		}
		// The title screen and attract mode treat both players as gamepad users. In a started
		// game, coop, four-player and each player's controller come from saved session choices,
		// and any value other than "Keyboard" counts as a joystick.
		if (!sessionData.gotData && !debugMode && !levelEditing && !sessionDataBig.startedGame) {
			player1Joy = true;
			player2Joy = true;
		}
		else if (levelType == "Attract") {
			player1Joy = true;
			player2Joy = true;
		}
		else if (sessionDataBig.startedGame) {
			if (sessionDataBig.coopMode) {
				coopMode = true;
			}
			else {
				coopMode = false;
			}
			if (sessionDataBig.fourPlayerMode) {
				fourPlayerMode = true;
			}
			else {
				fourPlayerMode = false;
			}
			if (sessionDataBig.player1Controller == "Keyboard") {
				player1Joy = false;
			}
			else {
				player1Joy = true;
			}
			if (sessionDataBig.player2Controller == "Keyboard") {
				player2Joy = false;
			}
			else {
				player2Joy = true;
			}
		}
		if (levelEditing) {
			player1Joy = false;
		}
		// Priority order: console uses "Med". Otherwise the saved "Med" or "None" is used.
		// Otherwise "Full", except in debug mode, which keeps the inspector value. The level
		// editor always uses "Full".
		if (consoleVersion) {
			lightingType = "Med";
		}
		else if (sessionDataBig.lightingType == "Med") {
			lightingType = "Med";
		}
		else if (sessionDataBig.lightingType == "None") {
			lightingType = "None";
		}
		else if (!debugMode) {
			lightingType = "Full";
		}
		if (levelEditing) {
			lightingType = "Full";
		}
	}

	/// <summary>
	/// Runs once per scene because of the guard. Debug multiplayer switches to a 640x480 window.
	/// After a 0.1-second wait it caches the pools scene and, when loadPoolsScene is set, polls
	/// until the pool reports loaded. Offline games that have started, and debug or editor runs,
	/// then spawn player 1 and hand it to CreateMultPlayerAgent. In multiplayer this coroutine
	/// creates no agent.
	/// </summary>
	public IEnumerator WaitForRealStart() {
		if (didWaitForRealStart) {
			Debug.LogError("ERROR: Already did WaitForRealStart");
			yield break;
		}
		didWaitForRealStart = true;
		Debug.Log("WaitForRealStart");
		if (multiplayerMode && debugMode) {
			menuGUI.SetResolution(640, 480, fullScreen: false);
		}
		yield return new WaitForSeconds(0.1f);
		Debug.Log("WaitForRealStart 2");
		permanentStarter = PermanentStarter.permanentStarter;
		poolsScene = GameObject.Find("ObjectPool2").GetComponent<PoolsScene>();
		if (loadPoolsScene) {
			while (!poolsScene.poolLoaded) {
				yield return null;
			}
		}
		Debug.Log("WaitForRealStart 3 " + sessionDataBig.startedGame);
		if (!multiplayerMode && (sessionDataBig.startedGame || debugMode || levelEditing || wasLevelEditing)) {
			// Player 1 spawns at (7, 1) with a 270-degree z rotation. The level-loading code
			// started from CreateMultPlayerAgent comes after this.
			GameObject myMultPlayerAgent = Instantiate(spawnerMain.agentPrefab, new Vector3(7f, 1f, 0f), Quaternion.Euler(0f, 0f, 270f));
			myMultPlayerAgent.GetComponent<Agent>().dirtyObject = true;
			myMultPlayerAgent.GetComponent<Agent>().agentName = "Playerr";
			CreateMultPlayerAgent(myMultPlayerAgent, 1);
		}
	}

	/// <summary>
	/// Names the agent by player slot and decides whether it counts as a player. Slot 2 is named
	/// only in coop or four-player mode, and slots 3 and 4 only in four-player mode. Any other slot
	/// gets "PlayerrX" in multiplayer or keeps its name. isPlayer gets the slot number when this
	/// instance is the server, when the agent has a nonzero playerUniqueNum, or when it is named
	/// "Playerr" or "Playerr2". Otherwise isPlayer is 0.
	/// </summary>
	public Agent AddMultPlayerDetails(GameObject myMultPlayerAgent, int playerNum) {
		Agent component = myMultPlayerAgent.GetComponent<Agent>();
		if (playerNum == 1) {
			component.name = "Playerr";
			if (sessionDataBig.customData1 != null && multiplayerMode) {
				component.customCharacterData = sessionDataBig.customData1;
			}
		}
		else if (playerNum == 2 && (coopMode || fourPlayerMode)) {
			component.name = "Playerr2";
		}
		else if (playerNum == 3 && fourPlayerMode) {
			component.name = "Playerr3";
		}
		else if (playerNum == 4 && fourPlayerMode) {
			component.name = "Playerr4";
		}
		else if (multiplayerMode) {
			component.name = "PlayerrX";
		}
		if (serverPlayer || component.playerUniqueNum != 0 || component.name == "Playerr" || component.name == "Playerr2") {
			component.isPlayer = playerNum;
			// Agents without a NetworkVisibilityPlayer component are flagged so it can be added
			// later.
			if (!component.GetComponent<NetworkVisibilityPlayer>()) {
				component.updateNetworkVisibilityPlayer = true;
			}
		}
		else {
			component.isPlayer = 0;
		}
		component.stopTime = true;
		// Only server-side agents and local agents named "Playerr" or "Playerr2" join
		// playerAgentList.
		if (serverPlayer || component.name == "Playerr" || component.name == "Playerr2") {
			playerAgentList.Add(component);
		}
		return component;
	}

	/// <summary>
	/// Turns a spawned agent into local player 1 or 2 and, in coop or four-player mode, spawns the
	/// extra local players at player 1's position. For playerNum 1 it then applies any queued level
	/// type (except "Attract"), runs RealAwake and AwakenObjects, which starts level loading.
	/// loadLevel.creatingMultPlayerAgent is raised first.
	/// </summary>
	public void CreateMultPlayerAgent(GameObject myMultPlayerAgent, int playerNum) {
		Debug.Log("CreateMultPlayerAgent " + myMultPlayerAgent + " - " + playerNum);
		loadLevel.creatingMultPlayerAgent = true;
		Agent agent = AddMultPlayerDetails(myMultPlayerAgent, playerNum);
		// Slots 1 and 2 both become playerAgent. The controller type follows player1Joy: a
		// joystick gives "Xbox" and the keyboard gives "Keyboard". Slots 3 and up leave
		// playerAgent unchanged.
		if (playerNum < 3) {
			playerAgent = agent;
			playerAgent.localPlayer = true;
			playerAgent.controllerTypeSpecific = "Keyboard";
			if (!player1Joy) {
				playerAgent.controllerTypeSpecific = "Keyboard";
			}
			else {
				playerAgent.controllerTypeSpecific = "Xbox";
			}
		}
		// The second local player uses player2Joy. In four-player mode players 3 and 4 are always
		// set to "Xbox". All extra players start at playerAgent's current position.
		if (coopMode || fourPlayerMode) {
			GameObject myMultPlayerAgent2 = Instantiate(scriptObject.GetComponent<SpawnerMain>().agentPrefab, playerAgent.transform.position, Quaternion.Euler(0f, 0f, 270f));
			Agent agent2 = AddMultPlayerDetails(myMultPlayerAgent2, 2);
			agent2.dirtyObject = true;
			playerAgent2 = agent2;
			playerAgent2.localPlayer = true;
			playerAgent2.controllerTypeSpecific = "Xbox";
			if (!player2Joy) {
				playerAgent2.controllerTypeSpecific = "Keyboard";
			}
			else {
				playerAgent2.controllerTypeSpecific = "Xbox";
			}
		}
		if (fourPlayerMode) {
			GameObject myMultPlayerAgent3 = Instantiate(scriptObject.GetComponent<SpawnerMain>().agentPrefab, playerAgent.transform.position, Quaternion.Euler(0f, 0f, 270f));
			Agent agent3 = AddMultPlayerDetails(myMultPlayerAgent3, 3);
			agent3.dirtyObject = true;
			playerAgent3 = agent3;
			playerAgent3.localPlayer = true;
			playerAgent3.controllerTypeSpecific = "Xbox";
			GameObject myMultPlayerAgent4 = Instantiate(scriptObject.GetComponent<SpawnerMain>().agentPrefab, playerAgent.transform.position, Quaternion.Euler(0f, 0f, 270f));
			Agent agent4 = AddMultPlayerDetails(myMultPlayerAgent4, 4);
			agent4.dirtyObject = true;
			playerAgent4 = agent4;
			playerAgent4.localPlayer = true;
			playerAgent4.controllerTypeSpecific = "Xbox";
		}
		Debug.Log("37%");
		proTip.IncreaseLoadAmount();
		if (playerNum == 1) {
			if (sessionDataBig.nextLevelType != "" && sessionDataBig.nextLevelType != "Attract") {
				levelType = sessionDataBig.nextLevelType;
				if (sessionDataBig.nextLevelType != "Attract") {
					sessionDataBig.nextLevelType = "";
				}
			}
			RealAwake();
			AwakenObjects();
		}
	}

	/// <summary>
	/// Binds each local player's HUD pieces and initialises cameras, input and GUIs in a fixed
	/// order: cameras, input, extra GUIs before player 1's, inventories, then the start calls. The
	/// first call after an awakenedObjects reset uses RealAwake/RealStart. Later calls use the B
	/// variants and first re-point each HUD element at its agent. It then ensures the dummy and
	/// backup agents exist, renumbers them and starts level loading.
	/// </summary>
	public void AwakenObjects() {
		Debug.Log("AwakenObjects");
		gameEventsStarted = true;
		// Health bar, skill bar, status display and trait display are taken from each player's
		// NonClickableGUI. The extra GUIs must therefore exist in coop or four-player mode.
		playerAgent.healthBar = nonClickableGUI.GetComponentInChildren<HealthBar>();
		playerAgent.skillBar = nonClickableGUI.GetComponentInChildren<SkillBar>();
		playerAgent.statusEffects.myStatusEffectDisplay = nonClickableGUI.transform.Find("StatusEffectDisplay").GetComponentInChildren<StatusEffectDisplay>();
		playerAgent.statusEffects.myTraitDisplay = nonClickableGUI.transform.Find("TraitDisplay").GetComponent<StatusEffectDisplay>();
		if (coopMode || fourPlayerMode) {
			playerAgent2.healthBar = nonClickableGUI2.GetComponentInChildren<HealthBar>();
			playerAgent2.skillBar = nonClickableGUI2.GetComponentInChildren<SkillBar>();
			playerAgent2.statusEffects.myStatusEffectDisplay = nonClickableGUI2.transform.Find("StatusEffectDisplay").GetComponentInChildren<StatusEffectDisplay>();
			playerAgent2.statusEffects.myTraitDisplay = nonClickableGUI2.transform.Find("TraitDisplay").GetComponent<StatusEffectDisplay>();
			if (fourPlayerMode) {
				playerAgent3.healthBar = nonClickableGUI3.GetComponentInChildren<HealthBar>();
				playerAgent3.skillBar = nonClickableGUI3.GetComponentInChildren<SkillBar>();
				playerAgent3.statusEffects.myStatusEffectDisplay = nonClickableGUI3.transform.Find("StatusEffectDisplay").GetComponentInChildren<StatusEffectDisplay>();
				playerAgent3.statusEffects.myTraitDisplay = nonClickableGUI3.transform.Find("TraitDisplay").GetComponent<StatusEffectDisplay>();
				playerAgent4.healthBar = nonClickableGUI4.GetComponentInChildren<HealthBar>();
				playerAgent4.skillBar = nonClickableGUI4.GetComponentInChildren<SkillBar>();
				playerAgent4.statusEffects.myStatusEffectDisplay = nonClickableGUI4.transform.Find("StatusEffectDisplay").GetComponentInChildren<StatusEffectDisplay>();
				playerAgent4.statusEffects.myTraitDisplay = nonClickableGUI4.transform.Find("TraitDisplay").GetComponent<StatusEffectDisplay>();
			}
		}
		// This flag is set at once, so a second AwakenObjects before the next reset takes the
		// lighter path.
		if (!awakenedObjects) {
			awakenedObjects = true;
			cameraScript.RealAwake();
			cameraScript.RealStart();
			// Coop wakes split cameras 1 and 2, four-player wakes all four, and the main camera is
			// always woken.
			if (coopMode) {
				cameraScriptS1.RealAwake();
				cameraScriptS1.RealStart();
				cameraScriptS2.RealAwake();
				cameraScriptS2.RealStart();
			}
			else if (fourPlayerMode) {
				cameraScriptS1.RealAwake();
				cameraScriptS1.RealStart();
				cameraScriptS2.RealAwake();
				cameraScriptS2.RealStart();
				cameraScriptS3.RealAwake();
				cameraScriptS3.RealStart();
				cameraScriptS4.RealAwake();
				cameraScriptS4.RealStart();
			}
			playerControl.RealAwake();
			if (coopMode) {
				mainGUI2.RealAwake();
			}
			if (fourPlayerMode) {
				mainGUI2.RealAwake();
				mainGUI3.RealAwake();
				mainGUI4.RealAwake();
			}
			mainGUI.RealAwake();
			if (coopMode) {
				worldSpaceGUI2.RealAwake();
			}
			if (fourPlayerMode) {
				worldSpaceGUI2.RealAwake();
				worldSpaceGUI3.RealAwake();
				worldSpaceGUI4.RealAwake();
			}
			worldSpaceGUI.RealAwake();
			if (coopMode) {
				mainGUI2.invInterface.RealAwake();
			}
			if (fourPlayerMode) {
				mainGUI2.invInterface.RealAwake();
				mainGUI3.invInterface.RealAwake();
				mainGUI4.invInterface.RealAwake();
			}
			mainGUI.invInterface.RealAwake();
			playerControl.RealStart();
			if (coopMode) {
				mainGUI2.RealStart();
			}
			if (fourPlayerMode) {
				mainGUI2.RealStart();
				mainGUI3.RealStart();
				mainGUI4.RealStart();
			}
			mainGUI.RealStart();
			if (coopMode) {
				worldSpaceGUI2.RealStart();
			}
			if (fourPlayerMode) {
				worldSpaceGUI2.RealStart();
				worldSpaceGUI3.RealStart();
				worldSpaceGUI4.RealStart();
			}
			worldSpaceGUI.RealStart();
			quests.RealStart();
			if (coopMode || fourPlayerMode) {
				playerAgent2.healthBar.RealAwake();
				playerAgent2.healthBar.RealStart();
				playerAgent2.skillBar.RealAwake();
				playerAgent2.skillBar.RealStart();
				if (fourPlayerMode) {
					playerAgent3.healthBar.RealAwake();
					playerAgent3.healthBar.RealStart();
					playerAgent3.skillBar.RealAwake();
					playerAgent3.skillBar.RealStart();
					playerAgent4.healthBar.RealAwake();
					playerAgent4.healthBar.RealStart();
					playerAgent4.skillBar.RealAwake();
					playerAgent4.skillBar.RealStart();
				}
			}
			playerAgent.healthBar.RealAwake();
			playerAgent.healthBar.RealStart();
			playerAgent.skillBar.RealAwake();
			playerAgent.skillBar.RealStart();
			if (coopMode) {
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStart();
			}
			if (fourPlayerMode) {
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStart();
				nonClickableGUI3.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStart();
				nonClickableGUI4.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStart();
			}
			nonClickableGUI.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStart();
			// Besides the money slots under each BuffDisplay, the first object named "MoneySlot"
			// in the scene also gets RealStart.
			GameObject.Find("MoneySlot").GetComponent<MoneySlot>().RealStart();
			if (coopMode) {
				mainGUI2.characterSheetScript.RealStart();
			}
			if (fourPlayerMode) {
				mainGUI2.characterSheetScript.RealStart();
				mainGUI3.characterSheetScript.RealStart();
				mainGUI4.characterSheetScript.RealStart();
			}
			mainGUI.characterSheetScript.RealStart();
			if (coopMode) {
				mainGUI2.bigImageScript.RealStart();
			}
			if (fourPlayerMode) {
				mainGUI2.bigImageScript.RealStart();
				mainGUI3.bigImageScript.RealStart();
				mainGUI4.bigImageScript.RealStart();
			}
			mainGUI.bigImageScript.RealStart();
			mainGUI.setSeedScript.RealStart();
			mainGUI.bigMessageScript.RealStart();
			mainGUI.creditsListScript.RealStart();
			// Arcade GUI scripts are started only in four-player mode, and with RealStart on both
			// paths.
			if (fourPlayerMode) {
				mainGUI.arcadeGUIScript.RealStart();
				mainGUI2.arcadeGUIScript.RealStart();
				mainGUI3.arcadeGUIScript.RealStart();
				mainGUI4.arcadeGUIScript.RealStart();
			}
			if (coopMode) {
				playerAgent2.statusEffects.myStatusEffectDisplay.RealStart();
			}
			if (fourPlayerMode) {
				playerAgent2.statusEffects.myStatusEffectDisplay.RealStart();
				playerAgent3.statusEffects.myStatusEffectDisplay.RealStart();
				playerAgent4.statusEffects.myStatusEffectDisplay.RealStart();
			}
			playerAgent.statusEffects.myStatusEffectDisplay.RealStart();
			if (coopMode) {
				playerAgent2.statusEffects.myTraitDisplay.RealStart();
			}
			if (fourPlayerMode) {
				playerAgent2.statusEffects.myTraitDisplay.RealStart();
				playerAgent3.statusEffects.myTraitDisplay.RealStart();
				playerAgent4.statusEffects.myTraitDisplay.RealStart();
			}
			playerAgent.statusEffects.myTraitDisplay.RealStart();
			if (coopMode) {
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().RealStart();
			}
			if (fourPlayerMode) {
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().RealStart();
				nonClickableGUI3.GetComponentInChildren<BuffDisplay>().RealStart();
				nonClickableGUI4.GetComponentInChildren<BuffDisplay>().RealStart();
			}
			nonClickableGUI.GetComponentInChildren<BuffDisplay>().RealStart();
			if (coopMode) {
				playerAgent2.mainGUI.characterSelectScript.RealStart();
			}
			if (fourPlayerMode) {
				playerAgent2.mainGUI.characterSelectScript.RealStart();
				playerAgent3.mainGUI.characterSelectScript.RealStart();
				playerAgent4.mainGUI.characterSelectScript.RealStart();
			}
			playerAgent.mainGUI.characterSelectScript.RealStart();
			if (fourPlayerMode) {
				playerAgent.mainGUI.statsScreenScript.SetFourPlayerVals();
				playerAgent2.mainGUI.statsScreenScript.SetFourPlayerVals();
				playerAgent3.mainGUI.statsScreenScript.SetFourPlayerVals();
				playerAgent4.mainGUI.statsScreenScript.SetFourPlayerVals();
			}
			else {
				playerAgent.mainGUI.statsScreenScript.SetNormalVals();
				if (coopMode) {
					playerAgent2.mainGUI.statsScreenScript.SetNormalVals();
				}
			}
			// On the first full initialisation only, the basic-spawn readers load their data.
			if (basicSpawns) {
				readChunks.GetInfo();
				basicSpawn.GetInfo();
				basicWall.GetInfo();
				basicFloor.GetInfo();
				basicAgent.GetInfo();
				basicObject.GetInfo();
				basicItem.GetInfo();
				basicLight.GetInfo();
				basicPatrolPoint.GetInfo();
			}
			minimap.SetMinimapPosition();
			minimap.SetupPlayerMarkers();
			minimapBig.SetupPlayerMarkers();
		}
		else {
			// Repeat initialisation. Level feelings are re-woken first, then each component's B
			// variants run in the same order as the full path.
			levelFeelingsScript.RealAwakeB();
			cameraScript.RealAwakeB();
			if (coopMode) {
				cameraScriptS1.RealAwakeB();
				cameraScriptS2.RealAwakeB();
			}
			else if (fourPlayerMode) {
				cameraScriptS1.RealAwakeB();
				cameraScriptS2.RealAwakeB();
				cameraScriptS3.RealAwakeB();
				cameraScriptS4.RealAwakeB();
			}
			playerControl.RealAwakeB();
			if (coopMode) {
				mainGUI2.RealAwakeB();
			}
			if (fourPlayerMode) {
				mainGUI2.RealAwakeB();
				mainGUI3.RealAwakeB();
				mainGUI4.RealAwakeB();
			}
			mainGUI.RealAwakeB();
			if (coopMode) {
				worldSpaceGUI2.RealAwakeB();
			}
			if (fourPlayerMode) {
				worldSpaceGUI2.RealAwakeB();
				worldSpaceGUI3.RealAwakeB();
				worldSpaceGUI4.RealAwakeB();
			}
			worldSpaceGUI.RealAwakeB();
			if (coopMode) {
				mainGUI2.invInterface.RealAwakeB();
			}
			if (fourPlayerMode) {
				mainGUI2.invInterface.RealAwakeB();
				mainGUI3.invInterface.RealAwakeB();
				mainGUI4.invInterface.RealAwakeB();
			}
			mainGUI.invInterface.RealAwakeB();
			playerControl.RealStart();
			if (coopMode) {
				mainGUI2.RealStartB();
			}
			if (fourPlayerMode) {
				mainGUI2.RealStartB();
				mainGUI3.RealStartB();
				mainGUI4.RealStartB();
			}
			mainGUI.RealStartB();
			if (coopMode) {
				worldSpaceGUI2.RealStartB();
			}
			if (fourPlayerMode) {
				worldSpaceGUI2.RealStartB();
				worldSpaceGUI3.RealStartB();
				worldSpaceGUI4.RealStartB();
			}
			worldSpaceGUI.RealStartB();
			if (coopMode) {
				nonClickableGUI2.RealStartB();
			}
			if (fourPlayerMode) {
				nonClickableGUI2.RealStartB();
				nonClickableGUI3.RealStartB();
				nonClickableGUI4.RealStartB();
			}
			nonClickableGUI.RealStartB();
			if (coopMode || fourPlayerMode) {
				// Each bar is re-pointed at its agent before its B methods run, because the player
				// agents are new objects while the GUI objects persist.
				playerAgent2.healthBar.agent = playerAgent2;
				playerAgent2.healthBar.RealAwakeB();
				playerAgent2.healthBar.RealStartB();
				playerAgent2.skillBar.agent = playerAgent2;
				playerAgent2.skillBar.RealAwakeB();
				playerAgent2.skillBar.RealStartB();
				if (fourPlayerMode) {
					playerAgent3.healthBar.agent = playerAgent3;
					playerAgent3.healthBar.RealAwakeB();
					playerAgent3.healthBar.RealStartB();
					playerAgent3.skillBar.agent = playerAgent3;
					playerAgent3.skillBar.RealAwakeB();
					playerAgent3.skillBar.RealStartB();
					playerAgent4.healthBar.agent = playerAgent4;
					playerAgent4.healthBar.RealAwakeB();
					playerAgent4.healthBar.RealStartB();
					playerAgent4.skillBar.agent = playerAgent4;
					playerAgent4.skillBar.RealAwakeB();
					playerAgent4.skillBar.RealStartB();
				}
			}
			playerAgent.healthBar.agent = playerAgent;
			playerAgent.healthBar.RealAwakeB();
			playerAgent.healthBar.RealStartB();
			playerAgent.skillBar.agent = playerAgent;
			playerAgent.skillBar.RealAwakeB();
			playerAgent.skillBar.RealStartB();
			if (coopMode) {
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().agent = playerAgent2;
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStartB();
			}
			if (fourPlayerMode) {
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().agent = playerAgent2;
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStartB();
				nonClickableGUI3.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().agent = playerAgent3;
				nonClickableGUI3.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStartB();
				nonClickableGUI4.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().agent = playerAgent4;
				nonClickableGUI4.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStartB();
			}
			nonClickableGUI.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().agent = playerAgent;
			nonClickableGUI.GetComponentInChildren<BuffDisplay>().transform.Find("MoneySlot").GetComponent<MoneySlot>().RealStartB();
			if (coopMode) {
				mainGUI2.characterSheetScript.RealStartB();
			}
			if (fourPlayerMode) {
				mainGUI2.characterSheetScript.RealStartB();
				mainGUI3.characterSheetScript.RealStartB();
				mainGUI4.characterSheetScript.RealStartB();
			}
			mainGUI.characterSheetScript.RealStartB();
			if (coopMode) {
				mainGUI2.bigImageScript.RealStartB();
			}
			if (fourPlayerMode) {
				mainGUI2.bigImageScript.RealStartB();
				mainGUI3.bigImageScript.RealStartB();
				mainGUI4.bigImageScript.RealStartB();
			}
			mainGUI.bigImageScript.RealStartB();
			mainGUI.setSeedScript.RealStartB();
			mainGUI.bigMessageScript.RealStartB();
			mainGUI.creditsListScript.RealStartB();
			if (fourPlayerMode) {
				mainGUI.arcadeGUIScript.RealStart();
				mainGUI2.arcadeGUIScript.RealStart();
				mainGUI3.arcadeGUIScript.RealStart();
				mainGUI4.arcadeGUIScript.RealStart();
			}
			if (coopMode) {
				playerAgent2.statusEffects.myStatusEffectDisplay.RealStartB();
			}
			if (fourPlayerMode) {
				playerAgent2.statusEffects.myStatusEffectDisplay.RealStartB();
				playerAgent3.statusEffects.myStatusEffectDisplay.RealStartB();
				playerAgent4.statusEffects.myStatusEffectDisplay.RealStartB();
			}
			playerAgent.statusEffects.myStatusEffectDisplay.RealStartB();
			if (coopMode) {
				playerAgent2.statusEffects.myTraitDisplay.RealStartB();
			}
			if (fourPlayerMode) {
				playerAgent2.statusEffects.myTraitDisplay.RealStartB();
				playerAgent3.statusEffects.myTraitDisplay.RealStartB();
				playerAgent4.statusEffects.myTraitDisplay.RealStartB();
			}
			playerAgent.statusEffects.myTraitDisplay.RealStartB();
			if (coopMode) {
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().agent = playerAgent2;
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().RealStartB();
			}
			if (fourPlayerMode) {
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().agent = playerAgent2;
				nonClickableGUI2.GetComponentInChildren<BuffDisplay>().RealStartB();
				nonClickableGUI3.GetComponentInChildren<BuffDisplay>().agent = playerAgent3;
				nonClickableGUI3.GetComponentInChildren<BuffDisplay>().RealStartB();
				nonClickableGUI4.GetComponentInChildren<BuffDisplay>().agent = playerAgent4;
				nonClickableGUI4.GetComponentInChildren<BuffDisplay>().RealStartB();
			}
			nonClickableGUI.GetComponentInChildren<BuffDisplay>().agent = playerAgent;
			nonClickableGUI.GetComponentInChildren<BuffDisplay>().RealStartB();
			if (coopMode) {
				playerAgent2.mainGUI.characterSelectScript.RealStartB();
			}
			if (fourPlayerMode) {
				playerAgent2.mainGUI.characterSelectScript.RealStartB();
				playerAgent3.mainGUI.characterSelectScript.RealStartB();
				playerAgent4.mainGUI.characterSelectScript.RealStartB();
			}
			playerAgent.mainGUI.characterSelectScript.RealStartB();
			if (fourPlayerMode) {
				playerAgent.mainGUI.statsScreenScript.SetFourPlayerVals();
				playerAgent2.mainGUI.statsScreenScript.SetFourPlayerVals();
				playerAgent3.mainGUI.statsScreenScript.SetFourPlayerVals();
				playerAgent4.mainGUI.statsScreenScript.SetFourPlayerVals();
			}
			else {
				playerAgent.mainGUI.statsScreenScript.SetNormalVals();
				if (coopMode) {
					playerAgent2.mainGUI.statsScreenScript.SetNormalVals();
				}
			}
			mainGUI.questSheetScript.StartRealB();
			stats.RealStart();
			// The slot count of player 1's inventory drives every player's loop, so the extra
			// inventories must have at least as many slots.
			for (int i = 0; i < mainGUI.invInterface.Slots.Count; i++) {
				mainGUI.invInterface.Slots[i].RealStartB();
				if (coopMode || fourPlayerMode) {
					mainGUI2.invInterface.Slots[i].RealStartB();
				}
				if (fourPlayerMode) {
					mainGUI3.invInterface.Slots[i].RealStartB();
					mainGUI4.invInterface.Slots[i].RealStartB();
				}
			}
			// Each helper is wrapped on its own, so one that throws does not stop the rest.
			for (int j = 0; j < buttonHelpersList.Count; j++) {
				try {
					buttonHelpersList[j].RealStartB();
				}
				catch {
				}
			}
			for (int k = 0; k < mainGUI.questSheetScript.questSlot.Length; k++) {
				QuestSlot questSlot = mainGUI.questSheetScript.questSlot[k];
				questSlot.RealStartB();
				for (int l = 0; l < questSlot.invSlots.Count; l++) {
					questSlot.invSlots[l].RealStartB();
				}
			}
			minimap.SetMinimapPosition();
			minimap.SetupPlayerMarkers();
			minimapBig.SetupPlayerMarkers();
		}
		// Spawns a new set unless pooling is on and a set was already spawned.
		if (!agentPools || !spawnedDummyAndBackupAgents) {
			SpawnDummyAndBackupAgents();
			spawnedDummyAndBackupAgents = true;
		}
		// Hand-assigned ids use post-increment, so each UID is one above its agentID. The dummy
		// gets agentID 1 and UID 2, backups 1 to 4 get agentIDs 2 to 5, and backupAgent0 entries 0
		// to 9 get agentIDs 6 to 15 with UIDs 7 to 16. These match the 16 reserved in Awake.
		int num = 1;
		dummyAgent.agentID = num++;
		dummyAgent.UID = num;
		backupAgent1.agentID = num++;
		backupAgent1.UID = num;
		backupAgent2.agentID = num++;
		backupAgent2.UID = num;
		backupAgent3.agentID = num++;
		backupAgent3.UID = num;
		backupAgent4.agentID = num++;
		backupAgent4.UID = num;
		for (int m = 0; m < 10; m++) {
			backupAgent0[m].agentID = num++;
			backupAgent0[m].UID = num;
		}
		// Regular agents are numbered from here, above the reserved range.
		agentCount = 32;
		// The server loads the level directly. Clients start the waiting variant as a coroutine.
		if (serverPlayer) {
			loadLevel.loadStuff();
		}
		else {
			StartCoroutine(loadLevel.loadStuffWait());
		}
	}

	/// <summary>
	/// Prepares the live game scene after the local players exist. It links aim targets, sets
	/// ambient light, shaders and tints, and attaches each world-space, non-clickable and main GUI
	/// to its player. Duplicate copies receive only the per-player parts, and unused extra GUIs are
	/// hidden. It needs playerAgent and, in coop or four-player mode, the extra player agents to be
	/// set already, as CreateMultPlayerAgent does.
	/// </summary>
	public void RealAwake() {
		Debug.Log("GC RealAwake");
		if (scaledDown) {
			playerAgent.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		playerAgent.target = GameObject.Find("Target1").GetComponent<Target>();
		playerAgent.targetImage = GameObject.Find("TargetImage1").GetComponent<TargetImage>();
		playerAgent.targetImageThrow = GameObject.Find("TargetImageThrow1").GetComponent<TargetImage>();
		playerAgent.targetImage.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
		playerAgent.targetImage.agent = playerAgent;
		playerAgent.targetImageThrow.agent = playerAgent;
		// With more than one local player, player 1's throw marker switches to its numbered
		// sprite.
		if (coopMode || fourPlayerMode) {
			playerAgent.targetImageThrow.spr.SetSprite("TargetP1");
		}
		if (coopMode || fourPlayerMode) {
			// Players 2 to 4 get target objects only when not on a keyboard. In a three-player
			// session player 4's target mesh is not enabled.
			if (playerAgent2.controllerTypeSpecific != "Keyboard") {
				playerAgent2.target = GameObject.Find("Target2").GetComponent<Target>();
				playerAgent2.targetImage = GameObject.Find("TargetImage2").GetComponent<TargetImage>();
				playerAgent2.targetImageThrow = GameObject.Find("TargetImageThrow2").GetComponent<TargetImage>();
				playerAgent2.targetImage.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
				playerAgent2.targetImage.agent = playerAgent2;
				playerAgent2.targetImageThrow.agent = playerAgent2;
				playerAgent2.targetImageThrow.spr.SetSprite("TargetP2");
			}
			if (fourPlayerMode) {
				if (playerAgent3.controllerTypeSpecific != "Keyboard") {
					playerAgent3.target = GameObject.Find("Target3").GetComponent<Target>();
					playerAgent3.targetImage = GameObject.Find("TargetImage3").GetComponent<TargetImage>();
					playerAgent3.targetImageThrow = GameObject.Find("TargetImageThrow3").GetComponent<TargetImage>();
					playerAgent3.targetImage.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
					playerAgent3.targetImage.agent = playerAgent3;
					playerAgent3.targetImageThrow.agent = playerAgent3;
					playerAgent3.targetImageThrow.spr.SetSprite("TargetP3");
				}
				if (playerAgent4.controllerTypeSpecific != "Keyboard") {
					playerAgent4.target = GameObject.Find("Target4").GetComponent<Target>();
					playerAgent4.targetImage = GameObject.Find("TargetImage4").GetComponent<TargetImage>();
					playerAgent4.targetImageThrow = GameObject.Find("TargetImageThrow4").GetComponent<TargetImage>();
					if (!sessionDataBig.threePlayer) {
						playerAgent4.targetImage.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
					}
					playerAgent4.targetImage.agent = playerAgent4;
					playerAgent4.targetImageThrow.agent = playerAgent4;
					playerAgent4.targetImageThrow.spr.SetSprite("TargetP4");
				}
			}
		}
		// Ambient light depends on lightingType, so SetControllersAndLighting must run before this
		// method.
		if (lightingType == "Full" || lightingType == "Med") {
			RenderSettings.ambientLight = new Color32(58, 58, 58, byte.MaxValue);
		}
		else {
			RenderSettings.ambientLight = new Color32(79, 79, 79, byte.MaxValue);
		}
		normalShader = Shader.Find("tk2d/BlendVertexColor");
		litShader = Shader.Find("tk2d/LitBlendVertexColor");
		lightUpShader = Shader.Find("tk2d/BlendAdditiveVertexColor");
		normalColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		darkerColor = new Color32(170, 170, 170, byte.MaxValue);
		lightUpColor = new Color32(82, 75, 50, byte.MaxValue);
		brightColor = new Color32(25, 25, 25, byte.MaxValue);
		flashColor = new Color32(254, 254, 254, 254);
		burntColor = new Color32(64, 64, 64, byte.MaxValue);
		frozenColor = new Color32(0, 150, byte.MaxValue, byte.MaxValue);
		playerAgent.worldSpaceGUI = worldSpaceGUI;
		worldSpaceGUI.agent = playerAgent;
		if (coopMode || fourPlayerMode) {
			worldSpaceGUI2.gameObject.SetActive(value: true);
			worldSpaceGUIP2Tr.gameObject.SetActive(value: true);
			playerAgent2.worldSpaceGUI = worldSpaceGUI2;
			worldSpaceGUI2.agent = playerAgent2;
			// Extra world-space GUIs lose their talk and status-effect text nests. Destroy takes
			// effect at the end of the frame, so removing children inside this foreach does not
			// disturb the loop.
			foreach (Transform item in worldSpaceGUI2.transform) {
				if (item.name == "TalkTextNest" || item.name == "StatusEffectTextNest") {
					UnityEngine.Object.Destroy(item.gameObject);
				}
			}
			// Coop hides the world-space anchors for players 3 and 4. Four-player mode enables and
			// links GUIs 3 and 4 the same way as GUI 2.
			if (coopMode) {
				worldSpaceGUIP3Tr.gameObject.SetActive(value: false);
				worldSpaceGUIP4Tr.gameObject.SetActive(value: false);
			}
			if (fourPlayerMode) {
				worldSpaceGUI3.gameObject.SetActive(value: true);
				worldSpaceGUIP3Tr.gameObject.SetActive(value: true);
				playerAgent3.worldSpaceGUI = worldSpaceGUI3;
				worldSpaceGUI3.agent = playerAgent3;
				foreach (Transform item2 in worldSpaceGUI3.transform) {
					if (item2.name == "TalkTextNest" || item2.name == "StatusEffectTextNest") {
						UnityEngine.Object.Destroy(item2.gameObject);
					}
				}
				worldSpaceGUI4.gameObject.SetActive(value: true);
				worldSpaceGUIP4Tr.gameObject.SetActive(value: true);
				playerAgent4.worldSpaceGUI = worldSpaceGUI4;
				worldSpaceGUI4.agent = playerAgent4;
				foreach (Transform item3 in worldSpaceGUI4.transform) {
					if (item3.name == "TalkTextNest" || item3.name == "StatusEffectTextNest") {
						UnityEngine.Object.Destroy(item3.gameObject);
					}
				}
			}
		}
		else if (fourPlayerMode) {
			try {
				worldSpaceGUI2.gameObject.SetActive(value: false);
				worldSpaceGUI3.gameObject.SetActive(value: false);
				worldSpaceGUI4.gameObject.SetActive(value: false);
				worldSpaceGUIP2Tr.gameObject.SetActive(value: false);
				worldSpaceGUIP3Tr.gameObject.SetActive(value: false);
				worldSpaceGUIP4Tr.gameObject.SetActive(value: false);
			}
			catch {
			}
		}
		else {
			// Single-player hides every extra world-space GUI. The try covers GUIs that are null
			// because the scene lacks them.
			try {
				worldSpaceGUI2.gameObject.SetActive(value: false);
				worldSpaceGUI3.gameObject.SetActive(value: false);
				worldSpaceGUI4.gameObject.SetActive(value: false);
				worldSpaceGUIP2Tr.gameObject.SetActive(value: false);
				worldSpaceGUIP3Tr.gameObject.SetActive(value: false);
				worldSpaceGUIP4Tr.gameObject.SetActive(value: false);
			}
			catch {
			}
		}
		nonClickableGUI.agent = playerAgent;
		if (coopMode || fourPlayerMode) {
			nonClickableGUI2.gameObject.SetActive(value: true);
			nonClickableGUI2.agent = playerAgent2;
			// Extra non-clickable GUIs lose their own minimaps, so only player 1's minimap objects
			// remain.
			foreach (Transform item4 in nonClickableGUI2.transform) {
				if (item4.name == "Minimap" || item4.name == "MinimapBig") {
					UnityEngine.Object.Destroy(item4.gameObject);
				}
			}
			if (fourPlayerMode) {
				nonClickableGUI3.gameObject.SetActive(value: true);
				nonClickableGUI3.agent = playerAgent3;
				foreach (Transform item5 in nonClickableGUI3.transform) {
					if (item5.name == "Minimap" || item5.name == "MinimapBig") {
						UnityEngine.Object.Destroy(item5.gameObject);
					}
				}
				nonClickableGUI4.gameObject.SetActive(value: true);
				nonClickableGUI4.agent = playerAgent4;
				foreach (Transform item6 in nonClickableGUI4.transform) {
					if (item6.name == "Minimap" || item6.name == "MinimapBig") {
						UnityEngine.Object.Destroy(item6.gameObject);
					}
				}
			}
			else {
				nonClickableGUI3.gameObject.SetActive(value: false);
				nonClickableGUI4.gameObject.SetActive(value: false);
			}
		}
		else if (fourPlayerMode) {
			try {
				nonClickableGUI2.gameObject.SetActive(value: false);
				nonClickableGUI3.gameObject.SetActive(value: false);
				nonClickableGUI4.gameObject.SetActive(value: false);
			}
			catch {
			}
		}
		else {
			try {
				nonClickableGUI2.gameObject.SetActive(value: false);
				nonClickableGUI3.gameObject.SetActive(value: false);
				nonClickableGUI4.gameObject.SetActive(value: false);
			}
			catch {
			}
		}
		// In arcade mode the HUD canvases of all four players are hidden on current levels 0 and
		// 201, and the bottom title text is shown.
		if (arcadeMode) {
			if (sessionDataBig.curLevel == 0 || sessionDataBig.curLevel == 201) {
				nonClickableGUI.GetComponent<Canvas>().enabled = false;
				nonClickableGUI2.GetComponent<Canvas>().enabled = false;
				nonClickableGUI3.GetComponent<Canvas>().enabled = false;
				nonClickableGUI4.GetComponent<Canvas>().enabled = false;
			}
			mainGUI.transform.Find("TitleTextBottom").gameObject.SetActive(value: true);
		}
		playerAgent.mainGUI = mainGUI;
		mainGUI.agent = playerAgent;
		if (coopMode || fourPlayerMode) {
			mainGUI.gameObject.SetActive(value: true);
			try {
				// mainGUI2 is looked up again in case Awake left it null. Because the catch is
				// empty, a scene without it will throw on the next line.
				mainGUI2 = GameObject.Find("MainGUI2").GetComponent<MainGUI>();
			}
			catch {
			}
			mainGUI2.gameObject.SetActive(value: true);
			mainGUI2.agent = playerAgent2;
			playerAgent2.mainGUI = mainGUI2;
			foreach (Transform item7 in mainGUI2.transform) {
				// Extra main GUIs lose the menus, fader, timer, FPS counter, version texts,
				// divider and curtains, which exist only on player 1's GUI.
				if (item7.name == "Fader" || item7.name == "MainMenu" || item7.name == "DemoMenu" || item7.name == "FPSCounter" || item7.name == "Timer" || item7.name == "FeedbackButton" || item7.name == "VersionText" || item7.name == "VersionText2" || item7.name == "Divider" || item7.name == "Curtains") {
					UnityEngine.Object.Destroy(item7.gameObject);
				}
			}
			if (fourPlayerMode) {
				mainGUI3.gameObject.SetActive(value: true);
				mainGUI3.agent = playerAgent3;
				playerAgent3.mainGUI = mainGUI3;
				foreach (Transform item8 in mainGUI3.transform) {
					if (item8.name == "Fader" || item8.name == "MainMenu" || item8.name == "DemoMenu" || item8.name == "FPSCounter" || item8.name == "Timer" || item8.name == "FeedbackButton" || item8.name == "VersionText" || item8.name == "VersionText2" || item8.name == "Divider" || item8.name == "Curtains") {
						UnityEngine.Object.Destroy(item8.gameObject);
					}
				}
				mainGUI4.gameObject.SetActive(value: true);
				mainGUI4.agent = playerAgent4;
				playerAgent4.mainGUI = mainGUI4;
				foreach (Transform item9 in mainGUI4.transform) {
					if (item9.name == "Fader" || item9.name == "MainMenu" || item9.name == "DemoMenu" || item9.name == "FPSCounter" || item9.name == "Timer" || item9.name == "FeedbackButton" || item9.name == "VersionText" || item9.name == "VersionText2" || item9.name == "Divider" || item9.name == "Curtains") {
						UnityEngine.Object.Destroy(item9.gameObject);
					}
				}
				// Four local players trigger a recalculation of the resolution aspect.
				menuGUI.SetResolutionAspect();
			}
			else {
				mainGUI3.gameObject.SetActive(value: false);
				mainGUI4.gameObject.SetActive(value: false);
			}
		}
		else if (fourPlayerMode) {
			try {
				mainGUI2.startedMainGUICoroutines = false;
				mainGUI3.startedMainGUICoroutines = false;
				mainGUI4.startedMainGUICoroutines = false;
				mainGUI2.gameObject.SetActive(value: false);
				mainGUI3.gameObject.SetActive(value: false);
				mainGUI4.gameObject.SetActive(value: false);
			}
			catch {
			}
		}
		else {
			// Single-player clears player 2's coroutine flag and hides GUIs 2 to 4, and the try
			// covers absent GUIs.
			try {
				mainGUI2.startedMainGUICoroutines = false;
				mainGUI2.gameObject.SetActive(value: false);
				mainGUI3.gameObject.SetActive(value: false);
				mainGUI4.gameObject.SetActive(value: false);
			}
			catch {
			}
		}
	}

	/// <summary>
	/// The new language is stored at once but applied on the next level load, when Awake3 sees
	/// newLanguageNextLevel and reloads dialogue.
	/// </summary>
	public void ChangeLanguage(string myLanguage) {
		sessionDataBig.newLanguageNextLevel = true;
		sessionDataBig.gameLanguage = myLanguage;
	}

	/// <summary>
	/// ProTip texts go through SetFont for the five listed European languages or when fan
	/// translations are on. Simplified Chinese and Korean get the Munro font directly. Other
	/// languages leave the fonts untouched.
	/// </summary>
	public void ChangeFontProtip() {
		if (sessionDataBig.gameLanguage == "brazilian" || sessionDataBig.gameLanguage == "spanish" || sessionDataBig.gameLanguage == "french" || sessionDataBig.gameLanguage == "russian" || sessionDataBig.gameLanguage == "german" || sessionDataBig.fanTranslationsOn) {
			changeFont = true;
			SetFont(proTip.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>());
			SetFont(proTip.transform.GetChild(0).Find("ProTipEscText").GetComponent<Text>());
			SetFont(proTip.transform.GetChild(0).Find("ProTipEscTextJ").GetComponent<Text>());
		}
		else if (sessionDataBig.gameLanguage == "schinese" || sessionDataBig.gameLanguage == "koreana") {
			proTip.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().font = munroFont;
			proTip.transform.GetChild(0).Find("ProTipEscText").GetComponent<Text>().font = munroFont;
			proTip.transform.GetChild(0).Find("ProTipEscTextJ").GetComponent<Text>().font = munroFont;
		}
	}

	/// <summary>
	/// Refreshes the ProTip texts and then, for any language other than English or when the
	/// alternate font is chosen, passes every Text under all four players' GUIs, the zoom GUI and
	/// the world-space anchors through SetFont, inactive ones included. All of mainGUI2 to mainGUI4
	/// and their sibling GUIs must be set, because they are dereferenced without checks.
	/// </summary>
	public void ChangeFont() {
		ChangeFontProtip();
		if (sessionDataBig.gameLanguage == "brazilian" || sessionDataBig.gameLanguage == "spanish" || sessionDataBig.gameLanguage == "french" || sessionDataBig.gameLanguage == "russian" || sessionDataBig.gameLanguage == "german" || sessionDataBig.gameLanguage == "schinese" || sessionDataBig.gameLanguage == "koreana" || sessionDataBig.fanTranslationsOn || sessionDataBig.fontSelection == "AlternateFont") {
			changeFont = true;
			Text[] componentsInChildren = mainGUI.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText in componentsInChildren) {
				SetFont(myText);
			}
			componentsInChildren = worldSpaceGUI.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText2 in componentsInChildren) {
				SetFont(myText2);
			}
			componentsInChildren = nonClickableGUI.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText3 in componentsInChildren) {
				SetFont(myText3);
			}
			componentsInChildren = mainGUI2.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText4 in componentsInChildren) {
				SetFont(myText4);
			}
			componentsInChildren = worldSpaceGUI2.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText5 in componentsInChildren) {
				SetFont(myText5);
			}
			componentsInChildren = nonClickableGUI2.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText6 in componentsInChildren) {
				SetFont(myText6);
			}
			componentsInChildren = mainGUI3.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText7 in componentsInChildren) {
				SetFont(myText7);
			}
			componentsInChildren = worldSpaceGUI3.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText8 in componentsInChildren) {
				SetFont(myText8);
			}
			componentsInChildren = nonClickableGUI3.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText9 in componentsInChildren) {
				SetFont(myText9);
			}
			componentsInChildren = mainGUI4.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText10 in componentsInChildren) {
				SetFont(myText10);
			}
			componentsInChildren = worldSpaceGUI4.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText11 in componentsInChildren) {
				SetFont(myText11);
			}
			componentsInChildren = nonClickableGUI4.transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText12 in componentsInChildren) {
				SetFont(myText12);
			}
			componentsInChildren = GameObject.Find("WorldSpaceGUIZoom").transform.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText13 in componentsInChildren) {
				SetFont(myText13);
			}
			componentsInChildren = worldSpaceGUIP1Tr.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText14 in componentsInChildren) {
				SetFont(myText14);
			}
			componentsInChildren = worldSpaceGUIP2Tr.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText15 in componentsInChildren) {
				SetFont(myText15);
			}
			componentsInChildren = worldSpaceGUIP3Tr.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText16 in componentsInChildren) {
				SetFont(myText16);
			}
			componentsInChildren = worldSpaceGUIP4Tr.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText17 in componentsInChildren) {
				SetFont(myText17);
			}
			componentsInChildren = worldSpaceGUIAltTr.GetComponentsInChildren<Text>(includeInactive: true);
			foreach (Text myText18 in componentsInChildren) {
				SetFont(myText18);
			}
		}
	}

	/// <summary>
	/// Picks one font by precedence: Russian uses the Russian font. Korean and Simplified Chinese
	/// switch to Munro only on console and are otherwise left alone. Polish characters and the
	/// alternate font both lead to the Russian font, and everything else gets the expanded Munro.
	/// For example, German with "AlternateFont" uses the Russian font, and Chinese on desktop keeps
	/// its existing font.
	/// </summary>
	public void SetFont(Text myText) {
		if (sessionDataBig.gameLanguage == "russian") {
			myText.font = russianFont;
		}
		else if (sessionDataBig.gameLanguage == "koreana" || sessionDataBig.gameLanguage == "schinese") {
			if (consoleVersion) {
				myText.font = munroFont;
			}
		}
		else if (sessionDataBig.usePolishCharacters) {
			if (sessionDataBig.fontSelection == "AlternateFont") {
				myText.font = russianFont;
			}
			else {
				myText.font = munroExpandedFont;
			}
		}
		else if (sessionDataBig.fontSelection == "AlternateFont") {
			myText.font = russianFont;
		}
		else {
			myText.font = munroExpandedFont;
		}
	}

	/// <summary>
	/// Returns a copy with each listed accented letter and the literal text "&amp;Euml;" removed.
	/// Unlisted characters pass through unchanged, and a null input throws.
	/// </summary>
	public string linuxFixString(string originalString) {
		return originalString.Replace("İ", "").Replace("į", "").Replace("Ĳ", "").Replace("ı", "").Replace("Ĵ", "")
			.Replace("Ě", "")
			.Replace("ě", "")
			.Replace("Ĝ", "")
			.Replace("ĝ", "")
			.Replace("Ğ", "")
			.Replace("ğ", "")
			.Replace("Ġ", "")
			.Replace("ġ", "")
			.Replace("Ģ", "")
			.Replace("ģ", "")
			.Replace("Ĥ", "")
			.Replace("ĥ", "")
			.Replace("Ę", "")
			.Replace("ę", "")
			.Replace("ĕ", "")
			.Replace("Ĭ", "")
			.Replace("&Euml;", "")
			.Replace("Ķ", "");
	}

	/// <summary>
	/// Both version labels are hidden in special, console and demo builds. Otherwise only the
	/// second label shows, with a fixed title for the "Alpha E3" version string or the version
	/// string itself.
	/// </summary>
	public void SetVersionText() {
		if (version.Contains("special") || consoleVersion) {
			versionText.gameObject.SetActive(value: false);
			versionText2.gameObject.SetActive(value: false);
		}
		else if (demoMode) {
			versionText.gameObject.SetActive(value: false);
			versionText2.gameObject.SetActive(value: false);
		}
		else {
			versionText.gameObject.SetActive(value: false);
			versionText2.gameObject.SetActive(value: true);
			if (version == "Alpha E3") {
				versionText2.text = "Streets of Rogue";
			}
			else if (consoleVersion) {
				versionText2.text = versionConsole;
			}
			else {
				versionText2.text = version;
			}
		}
	}

	/// <summary>
	/// Fills two displays. dailyRunText is a one-line summary with daily-run date, seed, a
	/// character-limit warning and at most three mutators followed by "...". menuGUI.mutatorList
	/// holds one entry per line, listing every mutator. Both are cleared first. They are filled
	/// only once a game has started or when coming back from the level or campaign editor, and demo
	/// builds leave them empty.
	/// </summary>
	public void SetDailyRunText() {
		if (version.Contains("special")) {
			return;
		}
		dailyRunText.text = "";
		if (!demoMode) {
			if (menuGUI.mutatorList == null) {
				menuGUI.mutatorList = menuGUI.transform.Find("MutatorList").GetComponent<Text>();
			}
			menuGUI.mutatorList.text = "";
		}
		if (!sessionDataBig.startedGame && !wasLevelEditingLevel && !wasLevelEditingCampaign) {
			return;
		}
		if (!demoMode) {
			dailyRunText.gameObject.SetActive(value: true);
			dailyRunText.GetComponent<Canvas>().sortingOrder = 15;
			// Counts entries already on the summary line, so the mutator switch knows where commas
			// and the ellipsis go.
			int num = 0;
			if (sessionDataBig.dailyRun) {
				dailyRunText.text = nameDB.GetName("DailyRunButton", "Interface") + " " + gameController.sessionDataBig.dailyRunDate;
				if (sessionDataBig.challenges.Count > 0) {
					dailyRunText.text += " - ";
				}
			}
			if (!string.IsNullOrEmpty(sessionDataBig.userSetSeed)) {
				Text text = dailyRunText;
				text.text = text.text + nameDB.GetName("Seed", "Interface") + ": " + sessionDataBig.userSetSeed;
				if (sessionData.charactersExceed) {
					dailyRunText.text += ", ";
				}
				num++;
			}
			if (sessionData.charactersExceed && !usingCustomCampaignCharacters) {
				dailyRunText.text += nameDB.GetName("CharacterExceeded", "Interface");
				num++;
			}
			// Trace with a daily run, no seed and mutators A, B, C, D, E: num goes 0 to 3, giving
			// "A", ", B", ", C", then "...", and E adds nothing. With a seed already shown, num
			// starts at 1, giving ", A", ", B" and "...".
			if (sessionDataBig.challenges.Count > 0) {
				foreach (string challenge in sessionDataBig.challenges) {
					string challengeName = unlocks.GetChallengeName(challenge);
					switch (num) {
					case 0:
						dailyRunText.text += challengeName;
						break;
					case 1: {
						Text text = dailyRunText;
						text.text = text.text + ", " + challengeName;
						break;
					}
					case 2: {
						Text text = dailyRunText;
						text.text = text.text + ", " + challengeName;
						break;
					}
					case 3:
						dailyRunText.text += "...";
						break;
					}
					num++;
				}
			}
			menuGUI.mutatorList.text = "";
			if (!string.IsNullOrEmpty(sessionDataBig.userSetSeed)) {
				Text mutatorList = menuGUI.mutatorList;
				mutatorList.text = mutatorList.text + nameDB.GetName("Seed", "Interface") + ": " + sessionDataBig.userSetSeed + "\n";
			}
			else if (levelType != "HomeBase" && levelType != "Tutorial") {
				Text mutatorList = menuGUI.mutatorList;
				mutatorList.text = mutatorList.text + nameDB.GetName("Seed", "Interface") + ": " + loadLevel.randomSeedLetter + "\n";
			}
			if (sessionData.charactersExceed && !usingCustomCampaignCharacters) {
				Text mutatorList = menuGUI.mutatorList;
				mutatorList.text = mutatorList.text + nameDB.GetName("CharacterExceeded", "Interface") + "\n";
			}
			for (int i = 0; i < sessionDataBig.challenges.Count; i++) {
				Text mutatorList = menuGUI.mutatorList;
				mutatorList.text = mutatorList.text + unlocks.GetChallengeName(sessionDataBig.challenges[i]) + "\n";
			}
			menuGUI.mutatorList.text += "\n";
		}
	}

	/// <summary>
	/// Refreshes both session singletons before building the version and run text, then finds the
	/// character select menu and loads its characters.
	/// </summary>
	private void RealStart() {
		sessionData = SessionData.sessionData;
		sessionDataBig = SessionDataBig.sessionDataBig;
		SetVersionText();
		SetDailyRunText();
		mainGUI.characterSelectScript = GameObject.Find("CharacterSelectMenu").GetComponent<CharacterSelect>();
		mainGUI.characterSelectScript.LoadCharacters();
	}

	/// <summary>
	/// Creates the dummy agent and fifteen backups (ten in backupAgent0 plus backups 1 to 4) at
	/// fixed points around (500, 500) and marks them dirty. It then removes them from the live
	/// agent and playfield registries. Each call adds ten more entries to backupAgent0.
	/// </summary>
	public void SpawnDummyAndBackupAgents() {
		dummyAgent = Instantiate(scriptObject.GetComponent<SpawnerMain>().agentPrefab, new Vector3(500f, 500f, 0f), Quaternion.Euler(0f, 0f, 90f)).GetComponent<Agent>();
		dummyAgent.dirtyObject = true;
		dummyAgent.name = "DummyAgent";
		int num = 10;
		for (int i = 0; i < num; i++) {
			Agent agent = Instantiate(scriptObject.GetComponent<SpawnerMain>().agentPrefab, new Vector3(512f, 500f, 0f), Quaternion.Euler(0f, 0f, 90f)).GetComponent<Agent>();
			agent.dirtyObject = true;
			backupAgent0.Add(agent);
			agent.name = "BackupAgent0_" + i;
			agent.SetupSpecialInvDatabase();
			agent.isBackup = true;
			agent.availableBackupAgent = true;
		}
		GameObject obj = Instantiate(scriptObject.GetComponent<SpawnerMain>().agentPrefab, new Vector3(503f, 500f, 0f), Quaternion.Euler(0f, 0f, 90f));
		backupAgent1 = obj.GetComponent<Agent>();
		backupAgent1.dirtyObject = true;
		backupAgent1.name = "BackupAgent1";
		backupAgent1.SetupSpecialInvDatabase();
		backupAgent1.isBackup = true;
		GameObject obj2 = Instantiate(scriptObject.GetComponent<SpawnerMain>().agentPrefab, new Vector3(506f, 500f, 0f), Quaternion.Euler(0f, 0f, 90f));
		backupAgent2 = obj2.GetComponent<Agent>();
		backupAgent2.dirtyObject = true;
		backupAgent2.name = "BackupAgent2";
		backupAgent2.SetupSpecialInvDatabase();
		backupAgent2.isBackup = true;
		GameObject obj3 = Instantiate(scriptObject.GetComponent<SpawnerMain>().agentPrefab, new Vector3(509f, 500f, 0f), Quaternion.Euler(0f, 0f, 90f));
		backupAgent3 = obj3.GetComponent<Agent>();
		backupAgent3.dirtyObject = true;
		backupAgent3.name = "BackupAgent3";
		backupAgent3.SetupSpecialInvDatabase();
		backupAgent3.isBackup = true;
		GameObject obj4 = Instantiate(scriptObject.GetComponent<SpawnerMain>().agentPrefab, new Vector3(512f, 500f, 0f), Quaternion.Euler(0f, 0f, 90f));
		backupAgent4 = obj4.GetComponent<Agent>();
		backupAgent4.dirtyObject = true;
		backupAgent4.name = "BackupAgent4";
		backupAgent4.SetupSpecialInvDatabase();
		backupAgent4.isBackup = true;
		dummyAgent.isDummy = true;
		// Only the dummy is also taken out of the with-backups registries, so the backup agents
		// stay reachable through agentDicWithBackups and agentListWithBackups.
		agentDic.Remove(dummyAgent.agentID);
		agentList.Remove(dummyAgent);
		agentDicWithBackups.Remove(dummyAgent.agentID);
		agentListWithBackups.Remove(dummyAgent);
		playfieldObjectDic.Remove(dummyAgent.UID);
		for (int j = 0; j < backupAgent0.Count; j++) {
			agentDic.Remove(backupAgent0[j].agentID);
			agentList.Remove(backupAgent0[j]);
			playfieldObjectDic.Remove(backupAgent0[j].UID);
		}
		agentDic.Remove(backupAgent1.agentID);
		agentList.Remove(backupAgent1);
		playfieldObjectDic.Remove(backupAgent1.UID);
		agentDic.Remove(backupAgent2.agentID);
		agentList.Remove(backupAgent2);
		playfieldObjectDic.Remove(backupAgent2.UID);
		agentDic.Remove(backupAgent3.agentID);
		agentList.Remove(backupAgent3);
		playfieldObjectDic.Remove(backupAgent3.UID);
		agentDic.Remove(backupAgent4.agentID);
		agentList.Remove(backupAgent4);
		playfieldObjectDic.Remove(backupAgent4.UID);
		List<Agent> list = new List<Agent>();
		list.Add(dummyAgent);
		for (int k = 0; k < backupAgent0.Count; k++) {
			list.Add(backupAgent0[k]);
		}
		list.Add(backupAgent1);
		list.Add(backupAgent2);
		list.Add(backupAgent3);
		list.Add(backupAgent4);
		// Index 0 is the dummy: it stays active but has its colliders, rigidbody simulation and
		// animators switched off. Every backup agent is fully deactivated.
		for (int l = 0; l < list.Count; l++) {
			Agent agent2 = list[l];
			if (l == 0) {
				agent2.rb.collisionDetectionMode = CollisionDetectionMode2D.None;
				agent2.wallDestroyDetector.rb.collisionDetectionMode = CollisionDetectionMode2D.None;
				agent2.agentCollider.enabled = false;
				agent2.EnableHitboxes(isEnabled: false);
				agent2.agentItemCollider.enabled = false;
				agent2.dangerDetector.enabled = false;
				agent2.wallDestroyDetectorCollider.enabled = false;
				agent2.wallDestroyDetector.mySmallerDetectorCollider.enabled = false;
				agent2.rb.simulated = false;
				agent2.agentColliderNormalRb.simulated = false;
				agent2.agentColliderDeadRb.simulated = false;
				agent2.agentItemColliderRb.simulated = false;
				agent2.wallDestroyDetector.rb.simulated = false;
				agent2.SimulateMouseboxesRb(isSimulated: false);
				agent2.agentSpriteAnimator.enabled = false;
				agent2.gun.gunAnim.enabled = false;
				agent2.gun.gunContainerAnim.enabled = false;
				agent2.melee.meleeContainerAnim.enabled = false;
				agent2.agentHitboxScript.headAnim.enabled = false;
				agent2.agentHitboxScript.bodyAnim.enabled = false;
				agent2.agentHitboxScript.armsAnim.enabled = false;
				agent2.agentHitboxScript.legsAnim.enabled = false;
				agent2.agentHitboxScript.wholeBodyAnim.enabled = false;
			}
			else {
				agent2.gameObject.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// A Steam invite stores the lobby id and asks Steam for its data. The join itself happens in
	/// OnGetLobbyInfo when that data arrives.
	/// </summary>
	private void OnGameLobbyJoinRequested(GameLobbyJoinRequested_t pCallback) {
		Debug.Log("OnGameLobbyJoinRequested");
		inviteLobby = pCallback.m_steamIDLobby;
		SteamMatchmaking.RequestLobbyData(inviteLobby);
	}

	private void JoinLobbyAtStart(string myLobbyString) {
		Debug.Log("JoinLobbyAtStart: " + myLobbyString);
		StartCoroutine(JoinLobbyAtStart2(myLobbyString));
	}

	/// <summary>
	/// Waits until the menu is showing before parsing the lobby id, so the data callback is handled
	/// from the menu.
	/// </summary>
	private IEnumerator JoinLobbyAtStart2(string myLobbyString) {
		while (!menuGUI.onMenu) {
			yield return null;
		}
		Debug.Log("JoinLobbyAtStart2: " + myLobbyString);
		ulong lobbyId = ulong.Parse(myLobbyString);
		inviteLobby = new CSteamID(lobbyId);
		SteamMatchmaking.RequestLobbyData(inviteLobby);
	}

	/// <summary>
	/// Runs for any lobby-data update while an invite lobby is stored. It records the lobby in the
	/// session, reads the password and version entries (only the version is logged) and quits to
	/// the main menu with the "InvitedToMatch" reason. gettingInvitedToGame is true only during
	/// that call.
	/// </summary>
	private void OnGetLobbyInfo(LobbyDataUpdate_t result) {
		if (inviteLobby != CSteamID.Nil) {
			gettingInvitedToGame = true;
			sessionDataBig.inviteLobby = inviteLobby.m_SteamID;
			string lobbyData = steamGog.GetLobbyData(sessionDataBig.inviteLobby, "password");
			string lobbyData2 = steamGog.GetLobbyData(sessionDataBig.inviteLobby, "version");
			Debug.Log("Version: " + lobbyData2);
			loadLevel.QuitToMainMenu("InvitedToMatch");
			gettingInvitedToGame = false;
		}
	}

	/// <summary>
	/// Drops the first six characters of the argument. For example, "lobby_12345" becomes "12345"
	/// before it is parsed as a number.
	/// </summary>
	private void JoinLobbyAtStartGalaxy(string myLobbyString) {
		myLobbyString = myLobbyString.Remove(0, 6);
		Debug.Log("JoinLobbyAtStartGalaxy: " + myLobbyString);
		StartCoroutine(JoinLobbyAtStartGalaxy2(myLobbyString));
	}

	/// <summary>
	/// Waits for the menu, parses the id, waits two more frames and, on GOG, up to about five
	/// seconds for initialisation. It then stores the lobby and quits to the main menu with the
	/// Galaxy invite reason.
	/// </summary>
	private IEnumerator JoinLobbyAtStartGalaxy2(string myLobbyString) {
		while (!menuGUI.onMenu) {
			yield return null;
		}
		Debug.Log("JoinLobbyAtStartGalaxy2: " + myLobbyString);
		ulong num = ulong.Parse(myLobbyString);
		inviteLobbyGalaxy = num;
		int i;
		for (i = 0; i < 2; i++) {
			yield return null;
		}
		if (usingGog) {
			for (i = 0; !steamGog.Initialized() && i < 50; i++) {
				yield return new WaitForSeconds(0.1f);
			}
		}
		gettingInvitedToGame = true;
		sessionDataBig.inviteLobby = inviteLobbyGalaxy;
		loadLevel.QuitToMainMenu("InvitedToMatchGalaxy");
		gettingInvitedToGame = false;
	}

	/// <summary>
	/// Returns one argument with equal chance. The integer Range excludes its upper bound, so the
	/// pick is 0 to p.Length + 1. For example, Choose(a, b) is 50/50, and Choose(x, y, y, z) gives
	/// y half the time. p must be non-null.
	/// </summary>
	public T Choose<T>(T a, T b, params T[] p) {
		int num = UnityEngine.Random.Range(0, p.Length + 2);
		if (num == 0) {
			return a;
		}
		if (num == 1) {
			return b;
		}
		return p[num - 2];
	}

	/// <summary>
	/// Draws 0 to 99 and returns true when the draw is below myChance. For example, 25 succeeds 25
	/// times in 100, 0 never succeeds and 100 or more always does.
	/// </summary>
	public bool percentChance(int myChance) {
		if (UnityEngine.Random.Range(0, 100) >= myChance) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Maps y to a small z offset. For example, y = 5 gives 0.0005.
	/// </summary>
	public float FindZPosition(float yPosition) {
		return yPosition / 10000f;
	}

	/// <summary>
	/// A fixed scenario choice sets the difficulty directly, with 6 capped at 5. Otherwise debug
	/// mode maps levelTheme 0 to 5 onto 1 to 5. Normal play bands the endless level counter in
	/// steps of three (1 to 3 gives 1, up to 13 and above gives 5). QuickGame, or a custom level
	/// with a nonzero difficulty, uses steps of two. For example, level 8 gives 3 normally and 4 in
	/// QuickGame.
	/// </summary>
	public int FindScenarioDifficulty(PlayfieldObject myObject) {
		switch (myObject.scenarioChoice) {
		case "ScenarioDifficulty1":
			return 1;
		case "ScenarioDifficulty2":
			return 2;
		case "ScenarioDifficulty3":
			return 3;
		case "ScenarioDifficulty4":
			return 4;
		case "ScenarioDifficulty5":
			return 5;
		case "ScenarioDifficulty6":
			return 5;
		default: {
			if (debugMode) {
				if (levelTheme == 0) {
					return 1;
				}
				if (levelTheme == 1) {
					return 2;
				}
				if (levelTheme == 2) {
					return 3;
				}
				if (levelTheme == 3) {
					return 4;
				}
				if (levelTheme == 4) {
					return 5;
				}
				if (levelTheme == 5) {
					return 5;
				}
				return 1;
			}
			int num = sessionDataBig.curLevelEndless;
			bool flag = false;
			if (customLevel && loadLevel.customLevel.levelDifficulty != 0) {
				num = loadLevel.customLevel.levelDifficulty;
				flag = true;
			}
			if (challenges.Contains("QuickGame") | flag) {
				if (num <= 2) {
					return 1;
				}
				if (num >= 3 && num <= 4) {
					return 2;
				}
				if (num >= 5 && num <= 6) {
					return 3;
				}
				if (num >= 7 && num <= 8) {
					return 4;
				}
				if (num >= 9) {
					return 5;
				}
				return 1;
			}
			if (num <= 3) {
				return 1;
			}
			if (num >= 4 && num <= 6) {
				return 2;
			}
			if (num >= 7 && num <= 9) {
				return 3;
			}
			if (num >= 10 && num <= 12) {
				return 4;
			}
			if (num >= 13) {
				return 5;
			}
			return 1;
		}
		}
	}

	/// <summary>
	/// Sets floorNameNum and floorName from curLevel. QuickGame runs through the themes twice as
	/// fast, for example level 5 is "3-1" instead of "2-2". A Tutorial level gets its name first
	/// and then also runs the curLevel switch and mutator rules below, so they can replace it.
	/// Levels outside 1 to 16 keep the earlier names.
	/// </summary>
	public void findFloorName() {
		if (levelType == "Tutorial") {
			floorName = nameDB.GetName("Tutorial", "Interface");
		}
		if (levelType == "HomeBase") {
			floorNameNum = "0";
			floorName = nameDB.GetName("HomeBase", "Interface");
		}
		else {
			bool flag = sessionDataBig.challenges.Contains("QuickGame");
			switch (sessionDataBig.curLevel) {
			case 1:
				if (flag) {
					floorNameNum = "1-1";
					floorName = nameDB.GetName("Floor1Name", "Interface") + " 1";
				}
				else {
					floorNameNum = "1-1";
					floorName = nameDB.GetName("Floor1Name", "Interface") + " 1";
				}
				break;
			case 2:
				// The one-time build skips ahead on levels 2 and 3, to "3-1" and "4-1".
				if (oneTimeVersion) {
					floorNameNum = "3-1";
					floorName = nameDB.GetName("Floor3Name", "Interface") + " 1";
				}
				else if (flag) {
					floorNameNum = "1-2";
					floorName = nameDB.GetName("Floor1Name", "Interface") + " 2";
				}
				else {
					floorNameNum = "1-2";
					floorName = nameDB.GetName("Floor1Name", "Interface") + " 2";
				}
				break;
			case 3:
				if (oneTimeVersion) {
					floorNameNum = "4-1";
					floorName = nameDB.GetName("Floor4Name", "Interface") + " 1";
				}
				else if (flag) {
					floorNameNum = "2-1";
					floorName = nameDB.GetName("Floor2Name", "Interface") + " 1";
				}
				else {
					floorNameNum = "1-3";
					floorName = nameDB.GetName("Floor1Name", "Interface") + " 3";
				}
				break;
			case 4:
				if (flag) {
					floorNameNum = "2-2";
					floorName = nameDB.GetName("Floor2Name", "Interface") + " 2";
				}
				else {
					floorNameNum = "2-1";
					floorName = nameDB.GetName("Floor2Name", "Interface") + " 1";
				}
				break;
			case 5:
				if (flag) {
					floorNameNum = "3-1";
					floorName = nameDB.GetName("Floor3Name", "Interface") + " 1";
				}
				else {
					floorNameNum = "2-2";
					floorName = nameDB.GetName("Floor2Name", "Interface") + " 2";
				}
				break;
			case 6:
				if (flag) {
					floorNameNum = "3-2";
					floorName = nameDB.GetName("Floor3Name", "Interface") + " 2";
				}
				else {
					floorNameNum = "2-3";
					floorName = nameDB.GetName("Floor2Name", "Interface") + " 3";
				}
				break;
			case 7:
				if (flag) {
					floorNameNum = "4-1";
					floorName = nameDB.GetName("Floor4Name", "Interface") + " 1";
				}
				else {
					floorNameNum = "3-1";
					floorName = nameDB.GetName("Floor3Name", "Interface") + " 1";
				}
				break;
			case 8:
				if (flag) {
					floorNameNum = "4-2";
					floorName = nameDB.GetName("Floor4Name", "Interface") + " 2";
				}
				else {
					floorNameNum = "3-2";
					floorName = nameDB.GetName("Floor3Name", "Interface") + " 2";
				}
				break;
			case 9:
				if (flag) {
					floorNameNum = "5-1";
					floorName = nameDB.GetName("Floor5Name", "Interface") + " 1";
				}
				else {
					floorNameNum = "3-3";
					floorName = nameDB.GetName("Floor3Name", "Interface") + " 3";
				}
				break;
			case 10:
				if (flag) {
					floorNameNum = "5-2";
					floorName = nameDB.GetName("Floor5Name", "Interface") + " 2";
				}
				else {
					floorNameNum = "4-1";
					floorName = nameDB.GetName("Floor4Name", "Interface") + " 1";
				}
				break;
			case 11:
				if (flag) {
					floorNameNum = "6";
					floorName = nameDB.GetName("Floor6Name", "Interface");
				}
				else {
					floorNameNum = "4-2";
					floorName = nameDB.GetName("Floor4Name", "Interface") + " 2";
				}
				break;
			case 12:
				floorNameNum = "4-3";
				floorName = nameDB.GetName("Floor4Name", "Interface") + " 3";
				break;
			case 13:
				floorNameNum = "5-1";
				floorName = nameDB.GetName("Floor5Name", "Interface") + " 1";
				break;
			case 14:
				floorNameNum = "5-2";
				floorName = nameDB.GetName("Floor5Name", "Interface") + " 2";
				break;
			case 15:
				floorNameNum = "5-3";
				floorName = nameDB.GetName("Floor5Name", "Interface") + " 3";
				break;
			case 16:
				floorNameNum = "6";
				floorName = nameDB.GetName("Floor6Name", "Interface");
				break;
			}
			// Custom campaigns and levels number floors by the endless counter.
			if (customCampaign || customLevel) {
				floorNameNum = sessionDataBig.curLevelEndless.ToString();
			}
			// With a theme-removing or random-theme mutator, or custom content, a loaded custom
			// level shows its title, or "Floor" plus the number when the title is empty. Without a
			// loaded custom level the endless counter is appended in parentheses. Debug and
			// Endless runs also append the counter.
			if (sessionDataBig.challenges.Contains("NoSlums") || sessionDataBig.challenges.Contains("NoIndustrial") || sessionDataBig.challenges.Contains("NoPark") || sessionDataBig.challenges.Contains("NoDowntown") || sessionDataBig.challenges.Contains("NoUptown") || sessionDataBig.challenges.Contains("RandomLevelThemes") || customCampaign || customLevel) {
				if (loadLevel.customLevel != null) {
					if (loadLevel.customLevel.levelTitle != "") {
						floorName = loadLevel.customLevel.levelTitle;
					}
					else {
						floorName = nameDB.GetName("Floor", "Interface") + " " + floorNameNum;
					}
				}
				else {
					floorName = floorName + " (" + sessionDataBig.curLevelEndless + ")";
				}
			}
			else if (debugMode || sessionDataBig.challenges.Contains("Endless")) {
				floorName = floorName + " (" + sessionDataBig.curLevelEndless + ")";
			}
		}
	}

	/// <summary>
	/// Clients forward the check through the agent's objectMult. The server skips agents carrying a
	/// PropertyDeed. It reads the tile's owner and chunk at the position and asks every living
	/// non-player agent in agentList, other than the actor, to judge it.
	/// </summary>
	public void OwnCheckPosition(Agent otherAgent, Vector2 myPosition, int strikes = 0) {
		if (!serverPlayer) {
			otherAgent.objectMult.OwnCheckPosition(myPosition, strikes);
		}
		else {
			if (!(otherAgent != null) || otherAgent.inventory.HasItem("PropertyDeed")) {
				return;
			}
			TileData tileData = tileInfo.GetTileData(myPosition);
			int owner = tileData.owner;
			int chunkID = tileData.chunkID;
			for (int i = 0; i < agentList.Count; i++) {
				if (agentList[i].agentID != otherAgent.agentID && !agentList[i].dead && agentList[i].isPlayer == 0) {
					agentList[i].relationships.OwnCheckPosition(otherAgent, myPosition, owner, chunkID, strikes);
				}
			}
		}
	}

	public void OwnCheck(Agent otherAgent, GameObject affectedGameObject, string ownCheckType, int strikes = 0) {
		OwnCheck(otherAgent, affectedGameObject, ownCheckType, strikes, null);
	}

	/// <summary>
	/// Clients forward to objectMult. On the server the target's tag is turned into a type code:
	/// ObjectReal 1, ObjectRealSprite 2, Item 3, Wall 4, Agent 5, AgentSprite 6, and anything else
	/// 0. A name containing "ExtraSprite" is flagged too. Unlike OwnCheckPosition, only agents in
	/// activeBrainAgentList are asked, and the deed test reads inventory.hasPropertyDeed.
	/// </summary>
	public void OwnCheck(Agent otherAgent, GameObject affectedGameObject, string ownCheckType, int strikes, Fire fire) {
		if (!serverPlayer) {
			otherAgent.objectMult.OwnCheck(affectedGameObject, ownCheckType, strikes, fire);
			return;
		}
		int affectedGameObjectType = 0;
		switch (affectedGameObject.tag) {
		case "ObjectReal":
			affectedGameObjectType = 1;
			break;
		case "ObjectRealSprite":
			affectedGameObjectType = 2;
			break;
		case "Item":
			affectedGameObjectType = 3;
			break;
		case "Wall":
			affectedGameObjectType = 4;
			break;
		case "Agent":
			affectedGameObjectType = 5;
			break;
		case "AgentSprite":
			affectedGameObjectType = 6;
			break;
		}
		bool flag = affectedGameObject.name.Contains("ExtraSprite");
		if (!otherAgent.inventory.hasPropertyDeed) {
			for (int i = 0; i < activeBrainAgentList.Count; i++) {
				Agent agent = activeBrainAgentList[i];
				if (agent.agentID != otherAgent.agentID && !agent.dead && agent.isPlayer == 0) {
					agent.relationships.OwnCheck(otherAgent, affectedGameObject, affectedGameObjectType, ownCheckType, flag, strikes, fire);
				}
			}
		}
	}

	/// <summary>
	/// Notifies every living enforcer with an active brain in activeBrainAgentList, except the
	/// criminal, passing the strike count and no victim.
	/// </summary>
	public void EnforcerAlert(Agent criminal, float noiseDist, Vector2 noisePos, int numStrikes) {
		for (int i = 0; i < activeBrainAgentList.Count; i++) {
			Agent agent = activeBrainAgentList[i];
			if (agent.enforcer && agent.brain.active && !agent.dead && agent.agentID != criminal.agentID) {
				agent.relationships.EnforcerAlert(criminal, noiseDist, noisePos, numStrikes, null);
			}
		}
	}

	/// <summary>
	/// Overload without a noise position. It passes Vector2.zero.
	/// </summary>
	public void EnforcerAlertAttack(Agent criminal, Agent victim, float noiseDist) {
		EnforcerAlertAttack(criminal, victim, noiseDist, Vector2.zero);
	}

	/// <summary>
	/// Skipped when the victim is dead (unless it just died or the criminal has a biting agent),
	/// zombified or exempt. It is also skipped when either agent challenged the other and that
	/// challenge is in state 2, or when both are players. Otherwise enforcers other than the two
	/// parties are alerted with zero strikes and the victim.
	/// </summary>
	public void EnforcerAlertAttack(Agent criminal, Agent victim, float noiseDist, Vector2 noisePos) {
		if (victim.dead && !victim.justDied2 && !criminal.hasBitingAgent) {
			return;
		}
		if (victim.zombified || victim.noEnforcerAlert) {
			return;
		}
		if (criminal.UID == victim.challengedToFightAgentID && victim.challengedToFight == 2) {
			return;
		}
		if (victim.UID == criminal.challengedToFightAgentID && criminal.challengedToFight == 2) {
			return;
		}
		if (criminal.isPlayer > 0 && victim.isPlayer > 0) {
			return;
		}
		for (int i = 0; i < activeBrainAgentList.Count; i++) {
			Agent agent = activeBrainAgentList[i];
			if (agent.enforcer && agent.brain.active && !agent.dead && agent != criminal && agent != victim) {
				agent.relationships.EnforcerAlert(criminal, noiseDist, noisePos, 0, victim);
			}
		}
	}

	/// <summary>
	/// Returns true only for "HalloweenWeek" when the UTC date is month 10, day 23 or later. Every
	/// other dateType returns false.
	/// </summary>
	public bool SpecialDate(string dateType) {
		DateTime utcNow = DateTime.UtcNow;
		if (dateType == "HalloweenWeek" && utcNow.Month == 10 && utcNow.Day >= 23) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adjusts the raw stock price: "Positive" adds 0.15, "Negative" subtracts 0.05, "Negative2"
	/// subtracts 0.15, and "Random" adds 0.05 or 0.15 a quarter of the time each and 0.1 half the
	/// time. Unknown types change nothing, and there is no lower or upper clamp.
	/// </summary>
	public void ChangeStockPrice(string changeType) {
		switch (changeType) {
		case "Positive":
			sessionData.currentStockPrice += 0.15f;
			break;
		case "Negative":
			sessionData.currentStockPrice -= 0.05f;
			break;
		case "Negative2":
			sessionData.currentStockPrice -= 0.15f;
			break;
		case "Random":
			sessionData.currentStockPrice += Choose(0.05f, 0.1f, 0.1f, 0.15f);
			break;
		}
	}

	/// <summary>
	/// Math.Round uses round-half-to-even. For example, 1.27 becomes 1.3 and 1.25 becomes 1.2.
	/// </summary>
	public void SetMainStockPrice() {
		sessionData.stockPrice = (float)Math.Round(sessionData.currentStockPrice, 1);
	}

	/// <summary>
	/// Multiplying by 100 and then dividing by 100 leaves the price unchanged, so the result is
	/// price times money truncated toward zero. For example, 1.5 × 30 is 45, and 1.5 × 25 = 37.5
	/// becomes 37.
	/// </summary>
	public int FindStockMoney(int myMoney) {
		return (int)(sessionData.stockPrice * 100f / 100f * (float)myMoney);
	}

	/// <summary>
	/// Removes the agent from the fire collision set after 0.05 s of scaled time.
	/// </summary>
	public IEnumerator FireAgentCollisionTimer(Agent myAgent) {
		yield return new WaitForSeconds(0.05f);
		Fire.AgentCollisions.Remove(myAgent);
	}

	/// <summary>
	/// Adds, waits scaled seconds, then removes one matching entry. Overlapping calls each remove
	/// one of their own additions.
	/// </summary>
	public IEnumerator RecentlyHitAgent(Agent myAgent, float timeAmount) {
		recentlyHitAgents.Add(myAgent);
		yield return new WaitForSeconds(timeAmount);
		recentlyHitAgents.Remove(myAgent);
	}

	/// <summary>
	/// In split screen an agent routes the shake to that player's camera. Without an agent, every
	/// local player within 13.44 world units of myPos shakes, and a zero position skips the shake.
	/// Player 4 is left out in a three-player session. Without split screen, a zero position or
	/// player 1 within range shakes the main camera.
	/// </summary>
	public void ScreenShake(float time, float offset, Vector2 myPos, Agent myAgent) {
		if (splitScreen) {
			if (myAgent != null) {
				if (myAgent == playerAgent) {
					cameraScriptS1.StartScreenShake(time, offset);
				}
				else if (myAgent == playerAgent2) {
					cameraScriptS2.StartScreenShake(time, offset);
				}
				else if (myAgent == playerAgent3) {
					cameraScriptS3.StartScreenShake(time, offset);
				}
				else if (myAgent == playerAgent4) {
					cameraScriptS4.StartScreenShake(time, offset);
				}
			}
			else {
				if (!(myPos != Vector2.zero)) {
					return;
				}
				if (Vector2.Distance(playerAgent.tr.position, myPos) < 13.44f) {
					cameraScriptS1.StartScreenShake(time, offset);
				}
				if (Vector2.Distance(playerAgent2.tr.position, myPos) < 13.44f) {
					cameraScriptS2.StartScreenShake(time, offset);
				}
				if (fourPlayerMode) {
					if (Vector2.Distance(playerAgent3.tr.position, myPos) < 13.44f) {
						cameraScriptS3.StartScreenShake(time, offset);
					}
					if (!sessionDataBig.threePlayer && Vector2.Distance(playerAgent4.tr.position, myPos) < 13.44f) {
						cameraScriptS4.StartScreenShake(time, offset);
					}
				}
			}
		}
		else if (myPos == Vector2.zero || Vector2.Distance(playerAgent.tr.position, myPos) < 13.44f) {
			cameraScript.StartScreenShake(time, offset);
		}
	}

	/// <summary>
	/// In split screen an agent that is not a local player causes no bump; otherwise the main
	/// camera always bumps.
	/// </summary>
	public void ScreenBump(float bumpTimeTotal, int bumpOffset, Agent myAgent) {
		if (splitScreen) {
			if (myAgent == playerAgent) {
				cameraScriptS1.StartScreenBump(bumpTimeTotal, bumpOffset, myAgent);
			}
			else if (myAgent == playerAgent2) {
				cameraScriptS2.StartScreenBump(bumpTimeTotal, bumpOffset, myAgent);
			}
			else if (myAgent == playerAgent3) {
				cameraScriptS3.StartScreenBump(bumpTimeTotal, bumpOffset, myAgent);
			}
			else if (myAgent == playerAgent4) {
				cameraScriptS4.StartScreenBump(bumpTimeTotal, bumpOffset, myAgent);
			}
		}
		else {
			cameraScript.StartScreenBump(bumpTimeTotal, bumpOffset, myAgent);
		}
	}

	/// <summary>
	/// Restarts the four-second no-switch window. The empty catch also covers the stop call when no
	/// earlier handle exists.
	/// </summary>
	public void CameraSwitch() {
		try {
			StopCoroutine(cameraSwitchCoroutine);
		}
		catch {
		}
		cameraSwitchCoroutine = StartCoroutine(CameraSwitch2());
	}

	private IEnumerator CameraSwitch2() {
		noCameraSwitch = true;
		yield return new WaitForSeconds(4f);
		noCameraSwitch = false;
	}

	/// <summary>
	/// Called every LateUpdate unless screenshot mode is on. An active secondary scale overrides
	/// the main one except while the main one is 0. When the scale changes, sounds are re-pitched:
	/// for example, 0.5 halves the pitch, while 0.8 and above keep it normal. Physics steps at 1/60
	/// s at scale 1 or more and 0.01 s between 0 and 1. A freeze then forces 0 until its counter
	/// falls below -1.
	/// </summary>
	public void SetTimeScale() {
		if (!screenshotMode) {
			if (justEndedFreezeFrame) {
				justEndedFreezeFrame = false;
			}
			if (mainTimeScale != 0f && secondaryTimeScale != -1f) {
				Time.timeScale = secondaryTimeScale;
			}
			else {
				Time.timeScale = mainTimeScale;
			}
			if (Time.timeScale != prevTimeScale) {
				foreach (SoundHelper soundHelper in soundHelperList) {
					if (!(Time.timeScale <= 0f) && !soundHelper.noSlowdown && !soundHelper.twoDSound) {
						float num = Mathf.Clamp(Time.timeScale, 0f, 1f);
						if (Time.timeScale >= 0.8f) {
							num = 1f;
						}
						soundHelper.audioSource.pitch = soundHelper.originalPitch * num;
					}
				}
				if (Time.timeScale >= 1f) {
					Time.fixedDeltaTime = 1f / 60f;
				}
				else if (Time.timeScale > 0f) {
					Time.fixedDeltaTime = 0.01f;
				}
			}
			// At 60 fps each frame subtracts about 1. For example, FreezeFrames(3) counts 2, 1, 0,
			// -1, -2 and holds the scale at 0 for about five frames before resetting to -1.
			if (freezeFrame != -1f && !freezeFramesDisabled) {
				if (!freezeFramesDisabled) {
					Time.timeScale = 0f;
				}
				freezeFrame -= Time.unscaledDeltaTime * 60f;
				if (freezeFrame < -1f) {
					freezeFrame = -1f;
					justEndedFreezeFrame = true;
				}
			}
			else if (Time.timeScale == 0f) {
				playerControl.StopVibration();
			}
			if (freezeFramesDisabled) {
				freezeFrame = -1f;
			}
			prevTimeScale = Time.timeScale;
		}
	}

	/// <summary>
	/// Pauses through mainTimeScale. SetTimeScale applies it on the next LateUpdate.
	/// </summary>
	public void SetTimeScaleZero() {
		mainTimeScale = 0f;
	}

	/// <summary>
	/// The audio handler is told about the freeze at the same time as the counter is set.
	/// </summary>
	public void FreezeFrames(int numFrames) {
		freezeFrame = numFrames;
		audioHandler.AccountForFreezeFrames(numFrames);
	}

	/// <summary>
	/// Applies a temporary scale only when none is active and the character select has not been
	/// opened. WaitForSeconds runs on scaled time, so amount 0.5 for myTime 1 lasts about two real
	/// seconds.
	/// </summary>
	public IEnumerator SetSecondaryTimeScale(float amount, float myTime) {
		if (!mainGUI.openedCharacterSelect) {
			if (secondaryTimeScale == -1f) {
				secondaryTimeScale = amount;
				yield return new WaitForSeconds(myTime);
				secondaryTimeScale = -1f;
			}
			else {
				yield return null;
			}
		}
	}

	public void SetCursorVisible(bool isVisible) {
		if (!consoleVersion) {
			Cursor.visible = isVisible;
		}
	}

	/// <summary>
	/// Locking confines the cursor to the window except with debug controls; console builds never
	/// change it.
	/// </summary>
	public void SetCursorLocked(bool isLocked) {
		if (consoleVersion) {
			return;
		}
		if (isLocked && !debugControls) {
			Cursor.lockState = CursorLockMode.Confined;
		}
		else {
			Cursor.lockState = CursorLockMode.None;
		}
	}

	private void SetD() {
		if (!consoleVersion) {
			didSetD = true;
			Debug.Log("DidSetD");
		}
	}

	public void SetDTest() {
		if (!consoleVersion) {
			networkManagerUWP.SetDRunningTest();
		}
	}

	public void InitializeXbox() {
	}

	public static void InitializePS4() {
	}

	/// <summary>
	/// Time scale is settled after every Update of the frame, so changes made during Update apply
	/// from the next frame on.
	/// </summary>
	private void LateUpdate() {
		SetTimeScale();
	}

	private void Update() {
		if (loadComplete) {
			timeSinceLoad += Time.deltaTime;
		}
	}
}
