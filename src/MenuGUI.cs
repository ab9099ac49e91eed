using UnityEngine;
using UnityEngine.UI;
using UnityXGameSave;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Rewired;
using Rewired.UI.ControlMapper;
using UnityEngine.Networking.Match;
using XGamingRuntime;
using Steamworks;

#if UNITY_EDITOR 
using UnityEditor;
#endif

public partial class MenuGUI : MonoBehaviour {

    private GameController gc;

    //If theres something on screen
    public bool onMenu;
    //If theres something on screen that is a real menu

    public bool onMenuReal;

	public bool titleScreen;

    public GameObject startNewGame;
	public GameObject readThis;
	public GameObject feedbackInfo;
	public GameObject characterSelect;

	public GameObject gameTypeSelect;

    public GameObject blackScreen;

    private bool coopMode;

    private bool fourPlayerMode;

	public GameObject gameStartMenu;

	public GameObject gameStartMenuContent;

	public GameObject dailyRunScreen;

	public GameObject dailyRunScreenContent;

	public GameObject creditsMenu;

	public GameObject creditsMenuContent;

	public GameObject customContentMenu;

	public GameObject customContentMenuContent;

	public GameObject campaignMenu;

	public GameObject campaignMenuContent;

	public GameObject chunkPackMenu;

	public GameObject chunkPackMenuContent;

	public GameObject multiplayerMenu;

	public GameObject multiplayerMenuContent;

	public GameObject multiplayerHost;

	public GameObject multiplayerHostContent;

	public GameObject multiplayerJoin;

	public GameObject multiplayerJoinContent;

	public GameObject multiplayerLAN;

	public GameObject multiplayerLANContent;

	public GameObject multiplayerSettings;

	public GameObject multiplayerSettingsContent;

	public GameObject settings;

	public GameObject settingsContent;

	public GameObject settingsGraphics;

	public GameObject settingsGraphicsContent;

	public GameObject settingsAudio;

	public GameObject settingsAudioContent;

	public GameObject settingsGameplay;

	public GameObject settingsGameplayContent;

	public GameObject settingsLanguages;

	public GameObject settingsLanguagesContent;

	public GameObject settingsTwitch;

	public GameObject settingsTwitchContent;

	public GameObject yesNoScreen;
	public GameObject notification;
	public GameObject multBetaNotification;
	public GameObject passwordEntry;
	public GameObject connecting;

	public GameObject twitchSignIn;

	public GameObject firstSaveNotification;

	public GameObject firstControllerSelect;

	public GameObject firstControllerSelectConsole;

	public GameObject firstGraphicsSelect;

	public GameObject firstLanguageSelect;

	public GameObject firstUserSelect;

    public GameObject controlSetup;

    public GameObject controlSetupContent;

    public GameObject controlSetupOld;

    public GameObject screenBlocker;

    public string startingFontSelection;

    public int startingSaveSlotSetting;

    public int saveSlotSetting;

    public string startingLightingType;

    public string startingButtonImagesG1Setting;

    public string buttonImagesG1Setting;

    public string startingButtonImagesG2Setting;

    public string buttonImagesG2Setting;

    public string startingButtonImagesG3Setting;

    public string buttonImagesG3Setting;

    public string startingButtonImagesG4Setting;

    public string buttonImagesG4Setting;


    public Transform scrollHelperS;

	public Transform scrollHelperN;

	public ControlMapper controlMapper;
    public ControlMapper controlMapper2;

    public Transform controlMapperCanvas;
    public Transform controlMapper2Canvas;

    public GameObject feedbackFormGo;

	public FeedbackForm feedbackForm;

	public MailingList mailingList;

	public GameObject websiteCTA;

	public GameObject websiteCTABeta;

	public GameObject steamButton;

	public GameObject soundtrackButton;

	public GameObject creditsTitle;


    public GameObject creditsTitle2;


    public GameObject creditsTitle3;


    public GameObject creditsTitle4;


    public GameObject creditsTitle5;


    public GameObject creditsTitle6;


    public GameObject copyrightText;


    public GameObject devlogCTA;

	public GameObject latestDevlogButton;

	public GameObject veltaToLogo;

	public GameObject resumeGame;

	public GameObject followButtons;

	public GameObject pressInteractConsole;

	public Text pressInteractConsoleText;

	public Image pressInteractConsoleImage;

	public Text instructionText;

	public Scrollbar curScrollBar;

	public float curNumChoices;

	public GameObject gameBrowser;

	public GameObject gameBrowserContent;

	public GameObject campaignBrowser;

	public GameObject campaignBrowserContent;

	public GameObject chunkPackBrowser;

	public GameObject chunkPackBrowserContent;

	public Text gameBrowserMessage;

	public GameObject gameListingPrefab;

	public GameObject campaignListingPrefab;

	public GameObject chunkPackListingPrefab;

	public GameObject nuggetSlot;

	public Text mutatorList;

    public CanvasGroup blackScreenCanvasGroup;

	public Transform mainInstructionText;

	public Text mainInstructionText1;

	public Text mainInstructionText2;

	public Text mainInstructionText3;

	public Image mainInstructionTextImage1;

	public Image mainInstructionTextImage2;

	public Image mainInstructionTextImage3;

	public Text controllerSelectText1;

	public Text controllerSelectText2;

	public Text characterSelectText1;

	public Text characterSelectText2;

	public Text lightingSelectText;

	private string newCharacter;

	private string newCharacter2;

	public bool endedGame;

	public bool demoOver;

	public bool firstStartup;

	public LogoMenu logoMenu;

	public bool onFirstUserSelect;

	public string yesNoType;

	public string notificationType;

	public bool stoppedModifyingTwitchField;

	public bool changingKey;

	private bool justChangedControllerType;

	private bool okWithNoSplitScreen;

	public bool controlMapperWasJustOpen;

	public bool controlMapperJustClosed;


    public bool controlMapperWasJustOpen2;

    public bool controlMapperJustClosed2;

    public bool controlMapperWindowWasJustOpen;

    public bool controlMapper2WindowWasJustOpen;

    public bool genericJustClosed;

    private Coroutine fadeInCoroutine;

	public string previousUserName;

	public float previousTimeScale;

	public bool startingGame;

	private bool changingUserMidGame;

	public bool canResumeSavedGame;

	public bool canResumeSavedMultGame;

	public UnityEngine.UI.Selectable previousCurSelected;
    public UnityEngine.UI.Selectable previousCurSelected2;

    public UnityEngine.UI.Selectable curSelected;

    public UnityEngine.UI.Selectable prevSelected;

    protected Callback<GamepadTextInputDismissed_t> gamepadTextInputDismissed;

    private bool devCheat;
   
    public int offlineSaveValid;
    public int onlineHostSaveValid;
    public int onlineClientSaveValid;

    private bool forNow;

	public bool awoken;

	public bool blockSelect;

    public bool blockSelect2;

    public bool blockSelect3;

    public bool blockSelect4;

    public float selectionBoxBrightnessStart;

	public float selectionBoxBrightness;


	public float timePassed;

	public float creditsSize;

	public bool noTitleMusic;

	public bool accessingVirtualKeyboard;

	public string virtualKeyboardType;

    private string dailyRunSeed;

    private string dailyRunCharacter;

    private string dailyRunMutator;

    private string dailyRunMutator2;

    private string dailyRunMutator3;

    private int dailyRunMutatorCount;

    private string dailyRunDate;

    private Coroutine dailyRunClockCoroutine;

    private bool customContentFromMultiplayer;

	private string gameTypeChunkPacks;

	private bool dontRevertResolution;

	private Coroutine resolutionRevertCountdownCoroutine;

	public bool chunkPackMode;

    public bool chunkPackModeMult;

	private bool openedCharacterCreationDisconnect;

	public bool closingAllMenus;

	private bool findingExternalIP;

	private bool resumingMultGame;

	private MatchInfoSnapshot myCurrentMatch;

	private string myCurrentPassword;

	private string myCurrentLobbyID;

	private string myRealPassword;

	private ulong myCurrentMatchSteam;

	private int myCurrentMatchConsole;

	private bool multFilterSpecificIsHost;

	public string multFilterSpecificTitle;

	private bool translatedControlMapper;

    private bool translatedControlMapper2;

    private bool enteredGamepadBindingsScreen;

    private int tryAnotherRegion;

	private string currentConnectingType;

	private string charSelectType;

	public Coroutine checkForHostStartedCoroutine;

	public Coroutine checkForLANConnectCoroutine;

	public Coroutine checkForInternetConnectCoroutine;

	private CampaignData curCampaignData;

    public bool justFilteredReverse;

    private int resolutionWidth;

    private int resolutionHeight;

    private Resolution[] resolutions;

    private Resolution myResolution;

    private int resNum;

    public bool fullScreen;

}
