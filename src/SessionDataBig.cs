/*
 * Holds game-wide session state in one persistent MonoBehaviour, published through the static
 * sessionDataBig: settings, unlock lists, loadouts, per-player appearance and multiplayer options.
 * Awake destroys a later copy only once an instance has been published. Publishing,
 * DontDestroyOnLoad and the allocation of most collections happen only in RealAwake, so callers
 * must run RealAwake before touching those arrays and lists. RetrieveInitialStats copies stored
 * appearance onto a player's agent. The Reset and Clear methods reallocate or empty the appearance
 * and loadout collections, and GetSaveSlotText turns saveSlot into a platform-specific save name
 * prefix.
 */
using System.Collections.Generic;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SessionDataBig : MonoBehaviour
{
	/// <summary>
	/// Only discards duplicates. The static reference is assigned in RealAwake, not here, so until
	/// some instance has run RealAwake every copy survives Awake.
	/// </summary>
	private void Awake()
	{
		if (sessionDataBig != this && sessionDataBig != null)
		{
			Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Sets loaded on every call but does the setup only when no instance is published yet. A
	/// second call on the published instance, or a call on a surviving duplicate, changes nothing
	/// else. It reads GameController.gameController, so the game controller must already exist.
	/// </summary>
	public void RealAwake()
	{
		loaded = true;
		if (sessionDataBig == null)
		{
			DontDestroyOnLoad(base.gameObject);
			sessionDataBig = this;
			// Per-player appearance arrays hold 10 slots, and RetrieveInitialStats indexes them
			// directly by player number 1 to 4. ResetCharacterLooks reallocates them with the same
			// sizes, so change both together.
			hairType = new string[10];
			hairColor = new string[10];
			facialHairColor = new string[10];
			facialHairType = new string[10];
			skinColor = new string[10];
			hairColor32 = new Color32[10];
			facialHairColor32 = new Color32[10];
			skinColor32 = new Color32[10];
			// The CS arrays are 4 by 50 grids, and the two bool arrays cover only the 50 entries
			// of the second dimension. ResetCharSelect reallocates them with matching sizes.
			CShairType = new string[4, 50];
			CShairColor = new string[4, 50];
			CSfacialHairColor = new string[4, 50];
			CSfacialHairType = new string[4, 50];
			CSskinColor = new string[4, 50];
			CShairColor32 = new Color32[4, 50];
			CSfacialHairColor32 = new Color32[4, 50];
			CSskinColor32 = new Color32[4, 50];
			CSarmorBehindHair = new bool[50];
			CScantShowHair = new bool[50];
			multCampaignData = null;
			// Replaces the empty list from the field initializer with null, so after RealAwake
			// this field is null rather than empty.
			multChunkPackData = null;
			proTips = new List<string>();
			earlyProTips = new List<string>();
			// Each of the 30 loadout lists starts with 5 null entries, so callers can read or
			// assign positions 0 to 4 by index without adding first.
			loadoutList = new List<Unlock>[30];
			for (int i = 0; i < 30; i++)
			{
				loadoutList[i] = new List<Unlock>();
				for (int j = 0; j < 5; j++)
				{
					loadoutList[i].Add(null);
				}
			}
			// Each array element gets its own list, so the 10 slots of each console config array
			// are filled independently and never shared.
			rewardConfigConsoleList = new List<string>[10];
			for (int k = 0; k < 10; k++)
			{
				rewardConfigConsoleList[k] = new List<string>();
			}
			traitConfigConsoleList = new List<string>[10];
			for (int l = 0; l < 10; l++)
			{
				traitConfigConsoleList[l] = new List<string>();
			}
			mutatorConfigConsoleList = new List<string>[10];
			for (int m = 0; m < 10; m++)
			{
				mutatorConfigConsoleList[m] = new List<string>();
			}
			musicTracks = new List<string>();
			dialogueTypes = new List<DialogueType>();
			loadouts1 = new List<string>();
			loadouts2 = new List<string>();
			loadouts3 = new List<string>();
			loadouts4 = new List<string>();
			loadoutsForMachine1 = new List<string>();
			loadoutsForMachine2 = new List<string>();
			loadoutsForMachine3 = new List<string>();
			loadoutsForMachine4 = new List<string>();
			characterStartingItems1 = new List<string>();
			characterStartingItems2 = new List<string>();
			characterStartingItems3 = new List<string>();
			characterStartingItems4 = new List<string>();
			unlocks = new List<Unlock>();
			homeBaseUnlocks = new List<Unlock>();
			agentUnlocks = new List<Unlock>();
			bigQuestUnlocks = new List<Unlock>();
			challengeUnlocks = new List<Unlock>();
			floorUnlocks = new List<Unlock>();
			itemUnlocks = new List<Unlock>();
			itemUnlocksCharacterCreation = new List<Unlock>();
			freeItemUnlocks = new List<Unlock>();
			loadoutUnlocks = new List<Unlock>();
			achievementUnlocks = new List<Unlock>();
			traitUnlocks = new List<Unlock>();
			traitUnlocksCharacterCreation = new List<Unlock>();
			abilityUnlocks = new List<Unlock>();
			highScores = new List<HighScore>();
			// Custom character slots are pre-filled to 16 entries, each an empty name paired with
			// a fresh SaveCharacterData, so indexes 0 to 15 are valid at once.
			customCharacterSlots = new List<string>();
			homeBaseCustomCharacter = new SaveCharacterData[10];
			customCharacterSlotsDetails = new List<SaveCharacterData>();
			for (int n = 0; n < 16; n++)
			{
				customCharacterSlots.Add("");
				customCharacterSlotsDetails.Add(new SaveCharacterData());
			}
			// Assignments are rebuilt when none exist yet, and also whenever debug mode is on,
			// which discards earlier values. The branch depends on player1Controller, which must
			// already hold its value; while it is null the gamepad layout is chosen.
			if (joystickAssignments == null || GameController.gameController.debugMode)
			{
				joystickAssignments = new List<int>();
				// With a keyboard first player the list is 0, 0, 1, 2, 3, so the first two entries
				// share 0; otherwise it is 0, 1, 2, 3, 5.
				if (player1Controller == "Keyboard")
				{
					joystickAssignments.Add(0);
					joystickAssignments.Add(0);
					joystickAssignments.Add(1);
					joystickAssignments.Add(2);
					joystickAssignments.Add(3);
				}
				else
				{
					joystickAssignments.Add(0);
					joystickAssignments.Add(1);
					joystickAssignments.Add(2);
					joystickAssignments.Add(3);
					joystickAssignments.Add(5);
				}
			}
			chunkList = new List<GameObject>();
			// Debug mode forces several gameplay and menu options on but leaves musicOn unchanged.
			// Outside debug mode only musicOn is set here, and the other options keep their
			// current values.
			if (GameController.gameController.debugMode)
			{
				minimapSetting = "AlwaysOn";
				pvp = true;
				autoEquipWeapons = true;
				slowMotionMenus = true;
				slowMotionCinematic = true;
			}
			else
			{
				musicOn = true;
			}
		}
	}

	/// <summary>
	/// Allocates new empty arrays instead of clearing the old ones, so other code still holding the
	/// previous array references keeps seeing the old values.
	/// </summary>
	public void ResetCharacterLooks()
	{
		hairType = new string[10];
		hairColor = new string[10];
		facialHairColor = new string[10];
		facialHairType = new string[10];
		skinColor = new string[10];
		hairColor32 = new Color32[10];
		facialHairColor32 = new Color32[10];
		skinColor32 = new Color32[10];
	}

	public void ResetCharSelect()
	{
		CShairType = new string[4, 50];
		CShairColor = new string[4, 50];
		CSfacialHairColor = new string[4, 50];
		CSfacialHairType = new string[4, 50];
		CSskinColor = new string[4, 50];
		CShairColor32 = new Color32[4, 50];
		CSfacialHairColor32 = new Color32[4, 50];
		CSskinColor32 = new Color32[4, 50];
		CSarmorBehindHair = new bool[50];
		CScantShowHair = new bool[50];
	}

	/// <summary>
	/// Empties the twelve loadout and starting-item lists in place. The lists must already exist,
	/// which only RealAwake ensures, or Clear throws NullReferenceException.
	/// </summary>
	public void ClearLoadouts()
	{
		loadouts1.Clear();
		loadouts2.Clear();
		loadouts3.Clear();
		loadouts4.Clear();
		loadoutsForMachine1.Clear();
		loadoutsForMachine2.Clear();
		loadoutsForMachine3.Clear();
		loadoutsForMachine4.Clear();
		characterStartingItems1.Clear();
		characterStartingItems2.Clear();
		characterStartingItems3.Clear();
		characterStartingItems4.Clear();
	}

	private void Start()
	{
	}

	/// <summary>
	/// Only raises gotData; no values are copied.
	/// </summary>
	public void Store()
	{
		gotData = true;
	}

	public void RetrieveStuff()
	{
	}

	/// <summary>
	/// Applies stored appearance to one player's agent. Players 1 and 2 always resolve, while 3 and
	/// 4 resolve only when the game controller's fourPlayerMode is on. Any other combination leaves
	/// agent null, and the first member access below throws.
	/// </summary>
	public void RetrieveInitialStats(int playerNum)
	{
		Agent agent = null;
		if (playerNum == 1)
		{
			agent = GameController.gameController.playerAgent;
		}
		else if (playerNum == 2)
		{
			agent = GameController.gameController.playerAgent2;
		}
		else if (GameController.gameController.fourPlayerMode)
		{
			if (playerNum == 3)
			{
				agent = GameController.gameController.playerAgent3;
			}
			else if (playerNum == 4)
			{
				agent = GameController.gameController.playerAgent4;
			}
		}
		// A custom agent takes its looks from its own customCharacterData and also writes integer
		// color codes to oma. Facial hair color is read from hairColor after the two
		// GetColorFromString calls, so moving that line above them could copy a different value.
		if (agent.agentName == "Custom")
		{
			agent.agentHitboxScript.GetColorFromString(agent.customCharacterData.hairColorName, "Hair");
			agent.agentHitboxScript.GetColorFromString(agent.customCharacterData.skinColorName, "Skin");
			agent.agentHitboxScript.hairColorName = agent.customCharacterData.hairColorName;
			agent.agentHitboxScript.skinColorName = agent.customCharacterData.skinColorName;
			agent.agentHitboxScript.facialHairColor = agent.agentHitboxScript.hairColor;
			agent.agentHitboxScript.hairType = agent.customCharacterData.hairType;
			agent.agentHitboxScript.facialHairType = agent.customCharacterData.facialHair;
			agent.oma.hairColor = agent.oma.convertColorToInt(agent.customCharacterData.hairColorName);
			agent.oma.skinColor = agent.oma.convertColorToInt(agent.customCharacterData.skinColorName);
		}
		else
		{
			// Other agents read the session arrays at index playerNum; for example, player 2 reads
			// hairColor[2]. The facial hair color name is taken from hairColor, while its Color32
			// comes from facialHairColor32.
			agent.agentHitboxScript.skinColorName = skinColor[playerNum];
			agent.agentHitboxScript.hairColorName = hairColor[playerNum];
			agent.agentHitboxScript.facialHairColorName = hairColor[playerNum];
			agent.agentHitboxScript.skinColor = skinColor32[playerNum];
			agent.agentHitboxScript.hairColor = hairColor32[playerNum];
			agent.agentHitboxScript.facialHairColor = facialHairColor32[playerNum];
			agent.agentHitboxScript.hairType = hairType[playerNum];
			agent.agentHitboxScript.facialHairType = facialHairType[playerNum];
		}
		// Setup is marked done before equipment is chosen. Every agent gets a weapon, and only
		// custom agents also get body and head armor.
		agent.agentHitboxScript.hasSetup = true;
		agent.inventory.ChooseWeapon();
		if (agent.agentName == "Custom")
		{
			agent.inventory.ChooseArmor();
			agent.inventory.ChooseArmorHead();
		}
	}

	/// <summary>
	/// Builds the save name prefix from saveSlot. On UWP or GDK builds, slots 0 and 1 both give
	/// playerSlot_1 and slot 3 gives playerSlot_3. Elsewhere, slot 1 or lower gives no prefix and
	/// slot 2 gives 2_.
	/// </summary>
	public string GetSaveSlotText()
	{
		if (GameController.gameController.usingUWP || GameController.gameController.usingGDK)
		{
			if (saveSlot == 0)
			{
				return "playerSlot_1";
			}
			return "playerSlot_" + saveSlot;
		}
		else
		{
			if (saveSlot <= 1)
			{
				return "";
			}
			return saveSlot + "_";
		}
	}

	/// <summary>
	/// Published instance: null until some instance runs RealAwake, and never cleared in this
	/// class.
	/// </summary>
	public static SessionDataBig sessionDataBig;

	/// <summary>
	/// Set by every RealAwake call, including calls on instances that do not become the published
	/// one.
	/// </summary>
	public bool loaded;

	public bool gotData;

	public bool setupFirstTime;

	public int checkedNewBuild;

	public string checkedNewBuildBeta;

	public string latestDevlog;

	public bool startedGame;

	public bool passwordProtection;

	public bool passedAttract;

	public bool coopMode;

	public bool fourPlayerMode;

	public bool threePlayer;

	public bool musicOn;

	/// <summary>
	/// musicTrackDic, challenges and originalChallenges are created by field initializers, so
	/// unlike most collections here they exist before RealAwake.
	/// </summary>
	public Dictionary<string, AudioClip> musicTrackDic = new Dictionary<string, AudioClip>();

	public List<string> challenges = new List<string>();

	public List<string> originalChallenges = new List<string>();

	public int curLevel;

	public int curLevelEndless;

	public int curLevelActual;

	public int elevatorLevel = -1;

	public string newCharacter;

	public string newCharacter2;

	public string newCharacter3;

	public string newCharacter4;

	public SaveCharacterData customData1;

	public SaveCharacterData customData2;

	public SaveCharacterData customData3;

	public SaveCharacterData customData4;

	public string[] hairType;

	public string[] hairColor;

	public string[] facialHairColor;

	public string[] facialHairType;

	public string[] skinColor;

	public Color32[] hairColor32;

	public Color32[] facialHairColor32;

	public Color32[] skinColor32;

	public string[,] CSskinColor;

	public string[,] CShairColor;

	public string[,] CSfacialHairColor;

	public Color32[,] CSskinColor32;

	public Color32[,] CShairColor32;

	public Color32[,] CSfacialHairColor32;

	public string[,] CShairType;

	public string[,] CSfacialHairType;

	public bool[] CSarmorBehindHair;

	public bool[] CScantShowHair;

	public string player1Controller;

	public string player2Controller;

	public string lightingType;

	public int musicVolume;

	public int SFXVolume;

	public string gameLanguage;

	public bool screenShakeDisabled;

	public bool screenShakeHalved;

	public bool freezeFramesDisabled;

	public bool damageNumbersDisabled;

	public bool objectGlowDisabled;

	public bool autoSortInventory;

	public string autoAim;

	public bool pvp;

	public bool slowMotionMenus;

	public bool slowMotionCinematic;

	public bool autoEquipWeapons;

	public bool bloodEnabled;

	public bool soundWhenUnfocused;

	public bool alienFXEnabled;

	public string fontSelection;

	public bool endLevelTimer;

	public string splitScreenMode;

	public string splitScreenModeFourPlayer;

	public bool vSyncEnabled;

	public bool softwareCursor;

	public int monitorNum;

	public float cameraSpeedKeyboard;

	public float cameraSpeedG1;

	public float cameraSpeedG2;

	public float cameraSpeedG3;

	public float cameraSpeedG4;

	public int vibrationG1;

	public int vibrationG2;

	public int vibrationG3;

	public int vibrationG4;

	public string buttonImagesG1;

	public string buttonImagesG2;

	public string buttonImagesG3;

	public string buttonImagesG4;

	public bool swapMouseButtons;

	public int resNum;

	public bool fullScreen;

	public FullScreenMode fullScreenMode;

	public string minimapSetting;

	public bool twitchOn;

	public string twitchName;

	public string twitchChannel;

	public string twitchOAuth;

	public int twitchVoteDuration;

	public bool twitchTraits;

	public bool twitchLevelFeelings;

	public bool twitchRewards;

	public bool fanTranslationsOn;

	public string regionSetting;

	public string proTipText;

	public string generatingFloorText;

	public string proTipEscText;

	public bool multiplayerMode;

	public string multPlayerName;

	public string multGameType;

	public bool dailyRun;

	public string dailyRunSeed;

	public string dailyRunDate;

	public string dailyRunInitialCharacter;

	public string userSetSeed;

	public bool copiedWorkshopItems;

	public bool dcContent;

	public ControllerScheme player1Keyboard;

	public ControllerScheme player1Gamepad;

	public ControllerScheme player2Gamepad;

	public ControllerScheme player3Gamepad;

	public ControllerScheme player4Gamepad;

	public List<string> proTips;

	public List<string> earlyProTips;

	public bool finishedEarlyProTips;

	public List<string> musicTracks;

	public List<Unlock>[] loadoutList;

	public List<string>[] rewardConfigConsoleList;

	public List<string>[] traitConfigConsoleList;

	public List<string>[] mutatorConfigConsoleList;

	public int demoMusicTrack;

	public bool loadedDialogue;

	public List<DialogueType> dialogueTypes;

	public List<string> loadouts1;

	public List<string> loadouts2;

	public List<string> loadouts3;

	public List<string> loadouts4;

	public List<string> loadoutsForMachine1;

	public List<string> loadoutsForMachine2;

	public List<string> loadoutsForMachine3;

	public List<string> loadoutsForMachine4;

	public List<string> characterStartingItems1;

	public List<string> characterStartingItems2;

	public List<string> characterStartingItems3;

	public List<string> characterStartingItems4;

	/// <summary>
	/// newRewardQueue and newTraitQueue are not allocated in this class and stay null until
	/// assigned.
	/// </summary>
	public List<string> newRewardQueue;

	public List<string> newTraitQueue;

	public List<Unlock> unlocks;

	/// <summary>
	/// extraUnlocks is the only unlock list that RealAwake does not allocate.
	/// </summary>
	public List<Unlock> extraUnlocks;

	public List<Unlock> homeBaseUnlocks;

	public List<Unlock> agentUnlocks;

	public List<Unlock> bigQuestUnlocks;

	public List<Unlock> challengeUnlocks;

	public List<Unlock> floorUnlocks;

	public List<Unlock> itemUnlocks;

	public List<Unlock> itemUnlocksCharacterCreation;

	public List<Unlock> freeItemUnlocks;

	public List<Unlock> loadoutUnlocks;

	public List<Unlock> achievementUnlocks;

	public List<Unlock> traitUnlocks;

	public List<Unlock> traitUnlocksCharacterCreation;

	public List<Unlock> abilityUnlocks;

	public List<HighScore> highScores;

	public List<string> customCharacterSlots;

	public List<SaveCharacterData> customCharacterSlotsDetails;

	/// <summary>
	/// RealAwake rebuilds this only when it is null or in debug mode, so a list assigned earlier
	/// survives otherwise.
	/// </summary>
	public List<int> joystickAssignments;

	public InvItemLight storedItem;

	public InvItemLight storedItem2;

	public InvItemLight storedItem3;

	public InvItemLight storedItem4;

	public InvItemLight storedItem5;

	public int totalDeaths;

	public int totalWins;

	public int totalGamesPlayed;

	public int nuggets;

	public int loadoutNuggetsSpent;

	public string lastDailyRun;

	public bool finishedTutorial;

	public bool viewedReadThis;

	public bool justFinishedTutorial;

	public bool tutorialSeeDoctor;

	public string nextLevelType;

	public bool mustSelectCharacter;

	public bool startedFirstGame;

	public string quitToMainMenuReason;

	public bool progressedToLevel2;

	public bool cheatMode;

	public int fourPlayerStarted;

	public bool restoringGame;

	public bool restoringClientGame;

	public bool comingFromElevator;

	public bool newLanguageNextLevel;

	public string externalIP;

	public string fakePing;

	public bool usingSteam;

	public bool usingSteamReal;

	public bool loadedPoolsScene;

	public int specialLevelFeeling;

	public bool specialCharacterSizeFitting;

	public bool usePolishCharacters;

	public bool trackpadMode;

	public bool showPlayerIdentifier;

	public bool noShowNPCIdentifier;

	public bool timerOn;

	public bool profanityFilter;

	/// <summary>
	/// Read by GetSaveSlotText, where slots 0 and 1 are treated differently depending on the
	/// platform.
	/// </summary>
	public int saveSlot;

	public bool loadedUnlockData;

	public string multLANPlayerName;

	public string multLANLevelSetting;

	public string multInternetLevelSetting;

	public string multHostPort;

	public string multIPAddress;

	public string multClientPort;

	public string multGameTitle;

	public string multPassword;

	public int multPlayerLimit;

	public string multFilter;

	public bool playedLogoMenuAnimation;

	public bool spawnedGalaxyManager;

	public bool levelEditing;

	public bool useCustomLevelChunks;

	public bool useOnlyChunkPackChunks;

	public CampaignData multCampaignData;

	public bool demoAllMusic;

	public SaveCharacterData[] homeBaseCustomCharacter;

	public ulong inviteLobby;

	public bool didInitialInvite;

	public bool extraLifeMode;

	public List<GameObject> chunkList;

	public List<ChunkPackData> multChunkPackData = new List<ChunkPackData>();

	/// <summary>
	/// banList and banList2 are not allocated in this class.
	/// </summary>
	public List<string> banList;

	public List<ulong> banList2;
}
