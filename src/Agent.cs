/*
 * Declares the per-agent state of the partial Agent class, which extends PlayfieldObject. It holds
 * references to helper components, colliders, transforms and other agents, plus a long run of
 * flags, counters, timers and ids. Apart from property accessors, nothing here runs code, so no
 * call order is imposed. The properties under the networking marker keep no storage on Agent: each
 * get and set goes straight to objectMultAgent, or to oma in one case. Several plain fields sit
 * beside one of these properties, such as previousInfluenceAngle beside influenceAngle, so the
 * current value lives on the forwarding object while the earlier one stays on the agent.
 */
using UnityEngine;
using Light2D;
using UnityEngine.UI;
using UnityEngine.Networking;
using Pathfinding;
using Rewired;

public partial class Agent : PlayfieldObject
{

	/// <summary>
	/// Static, so a single count is shared by every Agent instance rather than kept per agent;
	/// changing it from one agent is seen by all others.
	/// </summary>
	public static int gangCount;

	/// <summary>
	/// Handles to helper objects and physics parts the agent works through. Like every reference
	/// field here, each is null until something assigns it, since a field declaration alone gives a
	/// reference its default of null.
	/// </summary>
	public AgentInteractions agentInteractions;
	public StatusEffects statusEffects;
	public Relationships relationships;
	public InvDatabase inventory;
	public Movement movement;
	public SkillPoints skillPoints;
	public InteractionHelper interactionHelper;
	public BoxCollider2D agentItemCollider;
	public Rigidbody2D agentItemColliderRb;
	public Collider2D myCollider2D;
	public Transform agentItemColliderTr;


	/// <summary>
	/// AI-side helpers. Declaring them gives no guarantee that any is present on a given agent, so
	/// code that reads them on agents built differently should expect null.
	/// </summary>
	public Brain brain;
	public BrainUpdate brainUpdate;
	public Combat combat;
	public GoalDetails goalDetails;
	public PathfindingAI pathfindingAI;

	public Gun gun;
	public Melee melee;

	public Target target;

	/// <summary>
	/// Two separate TargetImage references, one for the normal target and one for the throw target.
	/// Assigning one does not touch the other.
	/// </summary>
	public TargetImage targetImage;
	public TargetImage targetImageThrow;

	public Rigidbody2D rigidBody2D;

	public AgentHealthBar agentHealthBar;

	public GameObject playerIdentifier;
	public Transform playerIdentifierTr;

	/// <summary>
	/// The recent goal is kept three ways: this enum code, the mostRecentGoal string and the
	/// mostRecentGoalByte property. Only the last is forwarded to objectMultAgent. The other two
	/// are plain fields, so nothing here keeps the three in step.
	/// </summary>
	public goalType mostRecentGoalCode;
	/// <summary>
	/// A plain string held on the agent itself. It is distinct from the playerUniqueID property
	/// below, which reads and writes through objectMultAgent.
	/// </summary>
	public string playerUniqueIDLocal;

	public LightSprite rogueLight;

	public Transform agentSpriteContainer;
	public Animator agentSpriteAnimator;


	public AgentSecurityBeams agentSecurityBeams;

	public SimpleSmoothModifier simpleSmoothModifier;


	public float rotationThreshold;
	/// <summary>
	/// Quaternion is a struct, so this field holds its own copy of a rotation, and later changes to
	/// a transform's rotation do not alter it.
	/// </summary>
	public Quaternion previousRotation;
	public bool previousWalking;
	public float lerpRateRot;
	/// <summary>
	/// An int to match the influenceAngle property. This earlier value is stored on the agent,
	/// while the current one is read from and written to oma.
	/// </summary>
	public int previousInfluenceAngle;

	/// <summary>
	/// A 64-bit unsigned id that starts at 0 until assigned.
	/// </summary>
	public ulong steamID;


	/// <summary>
	/// Stored on the agent and independent of the multWalking property, which forwards to
	/// objectMultAgent. Setting one does not change the other.
	/// </summary>
	public bool walking;

	public string agentOriginalName;

	public bool jumped;
	public bool ghost;
	public bool frozen;
	public bool zombified;
	public bool customZombified;


	public string mostRecentGoal;
	/// <summary>
	/// Holds an earlier goal byte on the agent. The current value is the mostRecentGoalByte
	/// property on objectMultAgent.
	/// </summary>
	public int previousMostRecentGoalByte;

	/// <summary>
	/// Each job is kept as both a string and a jobType code. jobBig and jobBigCode, and defaultGoal
	/// and defaultGoalCode, follow the same pairing, and nothing here ties each pair's two values
	/// together.
	/// </summary>
	public string job;
	public jobType jobCode;

	/// <summary>
	/// Declared as int rather than bool, so it can carry more than two states. It starts at 0.
	/// </summary>
	public int prisoner;
	public bool dismissed;
	public bool preventsMindControl;
	public bool preventStatusEffects;

	public bool multExitedLevel;
	public string multNextCharacter;
	public int clientPing;


	public NetworkVisibilityPlayer networkVisibilityPlayer;
	public NetworkVisibility2 networkVisibility2;


	public SaveCharacterData customCharacterData;
	public bool recyclingAgent;
	public int agentID;
	public bool streamingModified;
	public string agentRealName;
	public bool agentActive;
	public bool waitingToRemove;
	/// <summary>
	/// isPlayer is an int and localPlayer a bool, separate from mult_IsPlayer and mult_NotPlayer
	/// further down. Four independent values touch the same idea, and none is derived from another
	/// here.
	/// </summary>
	public int isPlayer;
	public bool localPlayer;
	public int npcFromPreviousLevel;
	public string controllerType;
	public string controllerTypeSpecific;
	public CameraScript agentCamera;
	public SpecialAbilityIndicator specialAbilityIndicator;
	public string playerDir;
	public string previousPlayerDir;
	public string startingDir;
	public string firstName;
	public string lastName;
	public string gender;
	/// <summary>
	/// A float, while the currentHealth property is an int. Any comparison or ratio between them
	/// mixes the two types, for example 37 / 50f gives 0.74.
	/// </summary>
	public float healthMax;
	public int enduranceStatMod;
	public int speedMax;
	public int speedStatMod;
	public int specialWalkSpeed;
	public int strengthStatMod;
	public int accuracyStatMod;
	public string specialAbility;
	public float LOSRange;
	public float LOSCone;
	public float hearingRange;
	public int modMeleeSkill;
	public int modGunSkill;
	public int modVigilant;
	public int modToughness;
	public int tiredness;
	public string weapon;
	public string weaponType;
	public string armor;

	//CALCULATING FINAL DESTINATION
	public int finalDestX;
	/// <summary>
	/// Grid coordinates as ints, kept apart from the Vector3 finalDestPosition. Updating one form
	/// does not update the other.
	/// </summary>
	public int finalDestY;
	public Vector3 finalDestPosition;
	public Vector3 previousFinalDestPosition;
	public PlayfieldObject finalDestObject;
	/// <summary>
	/// A Vector3 is a value type and cannot be null, so finalDestPosition alone cannot show whether
	/// a destination exists. This flag and hasFinalDestObject carry that fact beside the two
	/// fields.
	/// </summary>
	public bool hasFinalDestPosition;
	public bool hasFinalDestObject;
	public bool newTargetPosition;

	/// <summary>
	/// The door reference, the isBlockedByDoor flag and the float timer are three independent
	/// fields. The flag is not computed from whether blockedByDoor is null.
	/// </summary>
	public ObjectReal blockedByDoor;
	public bool isBlockedByDoor;
	public float blockedByDoorTime;

	public Vector3 assignedPos;
	public Agent assignedAgent;
	public ObjectReal assignedObject;
	public Interest interest;
	public PatrolPointInterest patrolPointInterest;

	public Bed chosenBed;
	public Chair chosenChair;
	public BarStool chosenBarStool;

	public int totalPatrolPoints;

	/// <summary>
	/// Numeric ids beside the weapon and armor strings declared earlier. weaponInvSlot is a third,
	/// separate int for the weapon.
	/// </summary>
	public int weaponUID;
	public int armorUID;
	public int weaponInvSlot;

	/// <summary>
	/// Every bool in this long block starts false. A new agent therefore begins with none of these
	/// states set unless something assigns them.
	/// </summary>
	public bool invisible;
	public bool enraged;
	public bool outOfControl;
	public bool clientOutOfControl;
	public bool suicided;
	public bool justDied;
	public bool justDied2;
	public bool diedOnClient;
	public bool sleepKnockedOut;
	public bool knockedOutLocal;
	public bool resurrect;
	public bool quickResurrect;
	public bool dontHate;
	public bool haterated;
	public bool fakeDead;
	public bool bodyVanished;
	public bool finishedLevel;
	public bool finishedLevelImmediate;
	public bool finishedLevelImmediateMult;
	public bool finishedLevelRealMult;
	public bool stopTime;
	public bool overHole;
	public bool overWall;
	public bool overDanger;
	public bool shrunk;
	public bool underBox;
	public bool wantsToExit;
	public bool reachedExit;
	public bool slaveWantsToExit;
	public bool wasInteractingFar;
	public bool wasInteractingCounter;
	public bool doorFollow;
	public bool answeringDoor;
	public bool canGoBetweenLevels;
	public bool cinematic;
	public bool alwaysRun;
	public bool lowerItemChance;
	public bool addedEndLevelTrait;
	public bool teleporting;
	public bool justTeleported;
	public bool justTeleportedLonger;
	public bool aboveTheLaw;
	public bool copsDontCare;
	public bool upperCrusty;
	public bool objectAgent;
	public bool tempDontMove;
	public bool tempDontMoveIncludingPlayer;
	public bool reversePatrol;
	public bool confused;
	public bool dizzy;
	public bool electrocuted;
	public bool shapeShifter;
	public bool possessing;
	public bool beingPossessed;
	public bool transforming;
	public bool wasTransforming;
	public bool wasPossessing;
	public bool wasPossessed;
	public bool wasPossessed2;
	public bool possessingAndDestroying;
	public bool possessingChanging;
	public bool inhuman;
	public bool beast;
	public bool enforcer;
	public bool shirtless;
	public bool pantsless;
	public bool settingNewHealth;
	public bool scary;
	public bool scary2;
	public bool usesNewHead;
	public bool retrievedAllData;
	public bool finalCheckBeforSceneChangeMult;
	public bool inactivePlayer;
	public bool disappearedArcade;
	public bool aboutToCombust;
	public bool glowDirty;
	public bool currentlySettingUpStats;
	public bool readyForObjects;
	public bool isHoisting;
	public bool slippedOnBananaPeel;
	public bool clientQuitting;
	public bool clientBeingKicked;
	public bool clientBeingBanned;
	public bool rogueVisionSeenDead;
	public bool dontStopForDanger;
	public bool spawnedInChunk;
	public bool enslavedByPlayer;
	public bool enslavedByPlayerLight;
	public bool mutinous;
	public bool hasSecretHate;
	public bool choseSecretHate;
	public bool choseRandomAligned;
	public bool cannotSecretHate;
	public bool onIce;
	public bool zombieWhenDead;

	public bool hasLight;
	public bool checkedRogueVision;
	public bool hasRogueVision;

	public bool nearWater;
	public bool agentHealthBarIsActive;

	public bool notMovedSinceLastAIUpdate;

	public bool deadFiveSeconds;

	public bool lightingTypeMedNon;

	public bool loud;

	public bool needsCurAngle;

	public bool gangLeader;

	public bool hasMugged;

	public bool arenaBattler;
	public bool arenaBattleStarted;
	public bool arenaFighting;

	public bool sitAndListenToJoke;
	public bool guardingSomething;

	public bool didStartReal;
	public bool wanderRepath;

	public bool killerRobot;
	public bool electronic;
	public bool copBot;
	public bool butlerBot;

	public bool hasDangerMajorMinor;

	public bool justStartedGameClient;
	public bool gotAdministerTreatment;

	public bool startedLocalPlayer;

	public bool firefighter;
	public bool fightsFires;
	public bool onFireServer;

	public bool initializingForPool;

	public bool retreatedIndoors;
	public bool retreatedDesperate;
	public bool retreatIndoorsCheck;

	public bool warZoneAgent;
	public bool warZoneHero;
	public bool warZoneOpponent;

	public bool dontChangeRelationships;

	public bool bountyHunter;
	public bool bountyHunterProjectileWeapon;

	public bool showingCursorText;

	public bool hasSecretKiller;

	public bool destroySlaveHelmetNoCauser;

	public bool spawnedAnotherButlerBot;

	public bool setUpBigQuestDetails;

	public bool justEndedTeleport;

	public bool alwaysActiveWanderFar;

	public bool noEnforcerAlert;

	/// <summary>
	/// Two separate fields, so both can be true, or both false, at once. Nothing in these
	/// declarations makes one the negation of the other. feelingLucky and feelingUnlucky below work
	/// the same way.
	/// </summary>
	public bool canChallengeToFight;
	public bool cantChallengeToFight;

	public bool originalWerewolf;
	public bool cantCannibalize;

	public bool AICanGo;

	public bool NPCChestIsSpecial;

	public bool readyToEnterLevel;

	public bool recentlyAddedStatusEffect;

	public bool onCameraOnce;
	public bool onCameraOnce2;

	public int doorStuck;

	public bool guardingMayor;
	public bool angryAtMayor;
	public bool isMayor;

	public bool dontWalkGang;

	public bool canHaveSuperSpecialAbility;

	public bool losCheckAtIntervals;

	public int deliveriesMade;

	public int previousIdentifierAgentID;
	public float previousIdentifierTime;

	public bool fleeDontMakeNoise;

	public bool specialAbilityAttack;

	public bool availableBackupAgent;

	public float courierPackageDamage;

	public bool feelingLucky;
	public bool feelingUnlucky;

	public int pickpocketedTimes;
	public bool didPickpocket;

	public bool removedBigQuestMarkerSpecial;

	public bool settingRelsLate;

	public bool cantBump;

	public bool currentlyCannibalizing;

	public bool revertingAgent;

	public int justPlayedJumpIntoWater;

	public bool justHypnotized;

	public int stunLocked;

	public int lightBrightnessTiming;

	public int losCheckAtIntervalsTime;
	public int streamingWanderTimer;

	public bool toiletTeleporting;

	public bool stoleStuff;

	public bool verifiedAgent;

	public bool dontRetrieveSessionData;

	/// <summary>
	/// Arson state spread over several types: bools for role and past acts, an int and a float for
	/// the need, and a float for appearance.
	/// </summary>
	public bool arsonist;
	public bool formerArsonist;
	public bool activeArsonist;
	public bool didArson;
	public int needArsonist;
	public float needArsonistTime;
	public float arsonistAppearance;

	public bool hasSpecialAbilityArm2;

	public bool mustSpillMoney;

	public bool dontPickUpWeapons;

	public bool diminutive;

	public bool updateNetworkVisibilityPlayer;

	public bool noRandomPeopleAligned;
	
	public bool usedAlarmButton;

	/// <summary>
	/// Bodyguard state uses floats for times and windows, a string for the current need, ints for
	/// counts, reward and disobedience, and bools for outcomes.
	/// </summary>
	public float bodyguardedNeedTime;
	public float bodyguardedAnnoyThresholdTime;
	public float bodyguardedFanTime;
	public float bodyguardedFanTimeWindow;
	public float bodyguardedFanTimeWindow2;
	public string bodyguardedNeed;
	public bool bodyguardedFilledNeed;
	public bool bodyguardedWantsRevenge;
	public bool bodyguardedSecondWarning;
	public int bodyguardedNeedNumber;
	public int bodyguardedNeedsTotal;
	public int bodyguardedReward;
	public int bodyguardedDisobey;
	public bool noRecognizeMusician;
	public bool bodyguardedSetNonFans;

	public bool fellInHoleLocal;
	public bool fellInHoleWhileDead;

	public bool trippedLocal;

	public bool didShopDrops;

	public bool useQuickEscapeTeleporter;
	public bool usingAugmentationBooth;

	public bool secretShapeShifter;

	public bool sentJoinedGame;

	public bool blockWalking;

	public bool canStealProperty;

	public bool gibbed;

	public bool clientSpawnedAssassins;

	public bool clientRecentlyLandedOnLand;
	public bool clientRecentlyLandedOnWater;
	public bool turnOnCollisionMult2Running;
	public bool turnOnCollisionMult2RunAgain;

	public int clientTeamSize;
	public int clientOtherTeamSize;

	public bool memoryErasing;

	public bool barrelMonkey;

	public bool clonedAgent;

	public bool haunted;

	public bool finishedBigQuestRun;

	public bool startedDeliveries;

	public bool ownersNotHostile;

	public bool guardTargetKill;

	public bool mechEmpty;
	public bool mechFilled;

	public bool bigCollider;

	public bool guardSequence;

	public bool stomping;
	public bool stomping2;

	public float fillWaterPistolClientTime;

	public bool mechPilotTarget;

	public bool hasLosMayor;

	public bool cantBeBountyHunter;

	/// <summary>
	/// One flag per body part: head, two arms and two legs. Each is tracked independently.
	/// </summary>
	public bool reenabledRendererHead;
	public bool reenabledRendererArm1;
	public bool reenabledRendererArm2;
	public bool reenabledRendererLeg1;
	public bool reenabledRendererLeg2;

	public bool fullHealthAfterResurrect;

	public bool enteringBuilding;

	public bool fakeNotActiveStreaming;

	public bool hasQuestGiverQuest;
	public bool hasQuestEnderQuest;

	public bool gdkPlayer;

	public bool walkingToPlayerFirstTime;

	public bool modifiedChestStreaming;

	public bool attackTarget;

	public float fireChunkTime;

	/// <summary>
	/// Three category strings plus a flag. The flag is separate from the strings, so null or empty
	/// strings do not by themselves show whether categories were set.
	/// </summary>
	public bool setInitialCategories;
	public string category1;
	public string category2;
	public string category3;

	public int gaveBlood;

	public string bigQuest;
	public int bigQuestObjectCountTemp;
	public int bigQuestObjectCountTotalTemp;

	public bool completedBigQuestLevel;
	public bool completingBigQuestLevel;
	public bool failingBigQuestLevel;

	public string previousStatusEffectChange;

	public float timeSinceCleaned;
	public float timeSinceWerewolfAlert;

	public int quitOnLevel;

	public Agent zombieSpiritAgent;
	public bool hasProtector;


	public int spawnedSupercops;
	public Agent protectingAgent;
	public string zombieReaction;
	public float timeSinceSpawn;
	public int bloodTaken;
	public int cannibalizedAmount;
	public int countdownToInvisible;
	public float timeSinceLastTookDrugs;

	/// <summary>
	/// Both an int id and an Agent reference are kept for the challenger. Nothing here keeps the id
	/// matching the reference.
	/// </summary>
	public int challengedToFight;
	public int challengedToFightAgentID;
	public Agent challengedToFightAgent;

	public int researchedAmount;
	public bool researchedFully;
	public bool researchedStatusEffect;

	public Agent shookDownAgent;
	public int shakedownAmount;

	public ObjectReal hiddenInObject;
	public ObjectReal hiddenInBush;

	public InvItem interactingUsingItem;
	public PlayfieldObject wantsToExitLocation;
	public Agent bitingAgent;
	public Agent bitingTarget;
	public Agent cannibalizingTarget;
	public Agent arrestingAgent;
	public Agent gettingArrestedByAgent;
	public Agent stealingFromAgent;
	public Agent formerPossessor;
	public Agent listeningToAgentsJoke;
	public Agent listeningToAgentsJokeNPC;
	public Item goGettingTarget;
	public ObjectReal hoistingObject;

	/// <summary>
	/// A Vector2 paired with the Quest it relates to. As a struct it defaults to (0, 0), which
	/// cannot be told apart from a real teleport to the origin.
	/// </summary>
	public Vector2 lastTeleportedLocation;
	public Quest lastTeleportedQuest;

	public string curTraversable;

	public float deadTime;
	public float knockedOutTime;
	public float healthBeforeKnockout;
	public int tranqTime;
	public Agent tranqer;
	public int mechTiedToPlayer;
	public float hologramTime;
	public bool hologram;
	public bool usingVoucher;
	public float pause;
	public int timeInWall;
	public int stealAttempts;
	public int investigation;
	public Agent investigationTarget;
	public int investigateX;
	public int investigateY;
	public Vector3 investigatePosition;
	public bool investigatingCrime;
	public float crimeInvestigationTime;
	/// <summary>
	/// Two owner ids, so the current owner can differ from the initial one.
	/// </summary>
	public int ownerID;
	public int initialOwnerID;
	public int initialStartingChunk;
	public int patrolNum;
	public Agent following;
	public Agent previousFollowing;
	public Agent employer;
	public Agent previousEmployer;
	public Agent formerEmployer;
	public float attackCooldown;
	public float weaponCooldown;
	public string jobBig;
	public jobType jobBigCode;
	public bool jobTransitioning;
	public Agent canWarn;
	public int justWarnedID;
	public float canWarnBestDist;
	public float curNoiseVol;
	public int windowClaim;
	public int prisonEscape;
	/// <summary>
	/// Four separate election point counters, each starting at 0.
	/// </summary>
	public int changeElectionPoints;
	public int changeElectionPoints2;
	public int changeElectionPoints3;
	public int changeElectionPoints4;
	public bool missionElectionBonus;
	public Agent formerSlaveOwner;
	public bool hasFormerSlaveOwner;
	public Vector3 podiumPos;
	public bool gaveFreeSlave;
	public bool gotSlaveLegit;
	/// <summary>
	/// This agent's gang number. gangCount, declared static at the top, is a separate shared value.
	/// </summary>
	public int gang;
	public int gangStalking;
	public int gangMugging;
	public int formerGang;
	public bool inCombat;
	public bool inCombatRecently;
	public float inCombatRecentlyTime;
	public bool isBattling;
	public bool inFleeCombat;
	public bool wontFlee;
	public bool mustFlee;
	public bool dontLeavePost;
	public Agent opponent;
	public int opponentID;
	public Agent previousOpponent;
	public Agent mindControlAgent;
	public Agent recentMindControlAgent;
	public Agent recentMindControlAgentInHole;
	public bool bloodyMessed;
	public Vector3 wanderFarDest;
	public bool critted;
	public bool setInitialJustHitByAgent;
	/// <summary>
	/// justHitByAgent and justHitByAgent2 are Agent references, but justHitByAgent3 is a bool
	/// despite the shared name.
	/// </summary>
	public Agent justHitByAgent;
	public Agent justHitByAgent2;
	public bool justHitByAgent3;
	public Agent justHitByAgentClientMindControl;
	public Agent lastHitByAgent;
	public Agent killedByAgent;
	public Agent killedByAgentIndirect;
	public Agent zombifiedByAgent;
	public Agent myBackupAgent;
	public bool killedOnClient;
	public int killsForEmployer;
	public bool cantSleep;
	public bool battlingBeforeTrip;
	public bool justGotUp;
	public bool hasWindow;
	public bool runBackToPosition;
	public bool goBackToPosition;
	public bool hasFled;
	public bool normalEndurance;
	public bool halfEndurance;
	public bool halfEndurancePlus;
	public bool halfEndurancePlus2;
	public bool halfEndurancePlus3;
	public bool chargingForward;
	public bool bouncy;
	public bool setupStats;
	public bool justSpawned;

	public bool justSpawnedFourPlayer;
	public bool justSpawnedMult;

	public bool hasMindControl;
	public bool mindControlling;
	public bool justUnderMindControl;
	public Agent justUnderMindControlAgent;
	public int myAIOffsetGroup;
	public float justKnocked;
	/// <summary>
	/// Four separate Vector3 landing positions. Each defaults to Vector3.zero until written.
	/// </summary>
	public Vector3 mostRecentLandPos;
	public Vector3 mostRecentLandPos2;
	public Vector3 mostRecentLandPosLight;
	public Vector3 mostRecentLandPosLight2;
	public Vector2 previousPosTileDataCheck;
	public Vector2 curWallDestroyVelocity;
	public bool isDummy;
	public bool isBackup;
	public bool previousActiveState;
	public Vector2 curRightAngle;
	/// <summary>
	/// Position as two floats and, separately, as the Vector2 curPosLateUpdate. Nothing here
	/// derives one from the other.
	/// </summary>
	public float curPosX;
	public float curPosY;
	public Vector2 curPosLateUpdate;
	public Vector2 previousPosition;
	public Vector3 previousPositionTick;
	public Vector3 previousPositionMindControlled;
	public Vector2 chargeDirection;
	public Vector2 jumpDirection;
	public Vector3 jumpEuler;
	public float jumpSpeed;
	public bool justLanded;
	public bool justLandedFrame;
	public float curAngle;
	/// <summary>
	/// Two steps of angle history beside curAngle. Shifting them in order (previous into
	/// previousPrevious, then current into previous) is what keeps both meaningful.
	/// </summary>
	public float previousAngle;
	public float previousPreviousAngle;
	public string deathMethod;
	public string deathMethodItem;
	public string deathMethodObject;
	public string deathKiller;
	public string mindControlRel;
	public float mindControlHate;
	public relStatus identifierRel;
	public EventTriggerFloor assignedEventTrigger;
	public EventTriggerFloor assignedEventTrigger2;
	public ObjectReal assignedObjectReal;
	public Vector3 knockBackFrom;
	public int lastDamageVal;
	public float cantShowHealthBar;
	public Water swimWater;
	public int swimWaterID;
	public float oozeTime;
	public float timeInWater;
	public string personalObjectButtonsType;
	public ObjectReal curArsonTarget;
	public int pathing;
	public bool turning;
	public string agentFamily;
	public int startingAngle;
	public string defaultGoal;
	public goalType defaultGoalCode;
	public string previousDefaultGoal;
	public goalType previousDefaultGoalCode;
	public Noise mostRecentNoise;
	public PlayfieldObject mostRecentCleaningFocus;
	public int AISpeedOffset;
	public int hue;
	public int enduranceStatDefault;
	public int strengthStatDefault;
	public int speedStatDefault;
	public int accuracyStatDefault;
	public Quest curQuest;
	public Quest questGiverQuest;
	public Quest questEnderQuest;
	public Quest killForQuest;
	public Quest rescueForQuest;
	public string annoyedGetOut;
	public string strike1;
	public string strike2;
	public string strike2Owner;
	public string mugMayor;
	public bool streamingChunkLoaded;
	public int startingChunkWander;
	public Chunk startingChunkWanderReal;
	/// <summary>
	/// Multiplayer values mostly as ints, with mult_NotPlayer and mult_IsPlayer as two independent
	/// bools.
	/// </summary>
	public int mult_PeerID;
	public int mult_ID;
	public int mult_MadePlayer;
	public int mult_LookAtX;
	public int mult_LookAtY;
	public int mult_Inputs;
	public int mult_FirstShot;
	public int mult_NoAI;
	public bool mult_NotPlayer;
	public bool mult_IsPlayer;
	public int mult_BulletAngle;
	public int mult_GhostID;
	public int mult_Moving;

	/// <summary>
	/// Normal and dead collider sets each get their own GameObject, BoxCollider2D and Rigidbody2D.
	/// The mouse boxes below follow the same normal and dead split.
	/// </summary>
	public GameObject agentHitboxGo;
	public GameObject agentColliderNormalGo;
	public GameObject agentColliderDeadGo;
	public BoxCollider2D agentColliderNormal;
	public BoxCollider2D agentColliderDead;
	public Rigidbody2D agentColliderNormalRb;
	public Rigidbody2D agentColliderDeadRb;
	public CircleCollider2D agentCollider;
	public WallDestroyDetector wallDestroyDetector;
	public AgentHitbox agentHitboxScript;
	public Transform agentSpriteTransform;
	public Transform agentHeadTransform;
	public Transform agentHeadTransformWB;
	public Transform agentMouseBoxTr;
	public AgentMouseBox agentMouseBoxNormal;
	public Rigidbody2D agentMouseBoxNormalRb;
	public AgentMouseBox agentMouseBoxDead;
	public Rigidbody2D agentMouseBoxDeadRb;
	public Transform agentHelperTr;
	/// <summary>
	/// Two Seeker references for separate searches, written with the full namespace name although
	/// Pathfinding is imported. noiseSeekerScript is a different type, NoiseSeeker.
	/// </summary>
	public Pathfinding.Seeker pathSeeker;
	public Pathfinding.Seeker noiseSeeker;
	public NoiseSeeker noiseSeekerScript;
	public HealthBar healthBar;
	public SkillBar skillBar;
	public OperatingBar operatingBar;
	public PlayerIndicator playerIndicator;
	public WholeBody wholeBody;
	public CircleCollider2D dangerDetector;
	public CircleCollider2D wallDestroyDetectorCollider;
	public GameObject depthMask;
	public TileData curTileData;
	public GameObject extraLight;

	public bool testingNewWallDestroy;
	public bool testingNewClientLerps;
	public goalType testGoal;

	/// <summary>
	/// Private handle to a running Unity coroutine, the kind of value StartCoroutine returns and
	/// StopCoroutine accepts. It is null when none is held.
	/// </summary>
	Coroutine tempDontMoveCoroutine;

	/// <summary>
	/// Private teleport bookkeeping: a quest number, a retry counter and an optional-quest flag,
	/// all starting at 0 or false.
	/// </summary>
	int teleportQuestNum;
	int teleportFailTries;
	bool teleportToOptionalQuest;

	//================NETWORKING
	public string playerUniqueID
	{
		get
		{
			// Every property in this block dereferences objectMultAgent, or oma, on each access.
			// If that reference is null, any get or set here throws.
			return objectMultAgent.playerUniqueID;
		}
		set
		{
			// The setter writes NetworkplayerUniqueID while the getter reads playerUniqueID.
			// playerUniqueNum, agentName, assignedObjectRealID and currentHealth use the same
			// split, while the other properties here write the plain field they read.
			objectMultAgent.NetworkplayerUniqueID = value;
		}
	}
	public int playerUniqueNum
	{
		get
		{
			return objectMultAgent.playerUniqueNum;
		}
		set
		{
			objectMultAgent.NetworkplayerUniqueNum = value;
		}
	}
	
	/// <summary>
	/// Reads and writes the plain syncAngle field on objectMultAgent, not a Network-prefixed
	/// member.
	/// </summary>
	public int syncAngle
	{
		get
		{
			return objectMultAgent.syncAngle;
		}
		set
		{
			objectMultAgent.syncAngle = value;
		}
	}
	public int influenceAngle
	{
		get
		{
			// This property alone goes through oma instead of objectMultAgent.
			return oma.influenceAngle;
		}
		set
		{
			oma.influenceAngle = value;
		}
	}
	public bool multWalking
	{
		get
		{
			return objectMultAgent.multWalking;
		}
		set
		{
			objectMultAgent.multWalking = value;
		}
	}
	public string agentName
	{
		get
		{
			return objectMultAgent.agentName;
		}
		set
		{
			objectMultAgent.NetworkagentName = value;
		}
	}
	public bool dead
	{
		get
		{
			// No value is stored on Agent. Setting dead to true assigns objectMultAgent.dead, and
			// a later read returns whatever that field then holds.
			return objectMultAgent.dead;
		}
		set
		{
			objectMultAgent.dead = value;
		}
	}
	public bool knockedOut
	{
		get
		{
			return objectMultAgent.knockedOut;
		}
		set
		{
			objectMultAgent.knockedOut = value;
		}
	}
	public bool sleeping
	{
		get
		{
			return objectMultAgent.sleeping;
		}
		set
		{
			objectMultAgent.sleeping = value;
		}
	}
	public bool tripped
	{
		get
		{
			return objectMultAgent.tripped;
		}
		set
		{
			objectMultAgent.tripped = value;
		}
	}
	public bool underWater
	{
		get
		{
			return objectMultAgent.underWater;
		}
		set
		{
			objectMultAgent.underWater = value;
		}
	}
	public bool dancing
	{
		get
		{
			return objectMultAgent.dancing;
		}
		set
		{
			objectMultAgent.dancing = value;
		}
	}
	public bool arrested
	{
		get
		{
			return objectMultAgent.arrested;
		}
		set
		{
			objectMultAgent.arrested = value;
		}
	}
	public bool fellInHole
	{
		get
		{
			return objectMultAgent.fellInHole;
		}
		set
		{
			objectMultAgent.fellInHole = value;
		}
	}
	public bool disappeared
	{
		get
		{
			return objectMultAgent.disappeared;
		}
		set
		{
			objectMultAgent.disappeared = value;
		}
	}
	public int mostRecentGoalByte
	{
		get
		{
			// An int forwarded to objectMultAgent. mostRecentGoal and mostRecentGoalCode are plain
			// fields and are not updated by this setter.
			return objectMultAgent.mostRecentGoalByte;
		}
		set
		{
			objectMultAgent.mostRecentGoalByte = value;
		}
	}
	public int playerColor
	{
		get
		{
			return objectMultAgent.playerColor;
		}
		set
		{
			objectMultAgent.playerColor = value;
		}
	}
	public NetworkInstanceId assignedObjectRealID
	{
		get
		{
			// A network id forwarded to objectMultAgent, separate from the assignedObjectReal
			// reference field. Setting one does not set the other.
			return objectMultAgent.assignedObjectRealID;
		}
		set
		{
			objectMultAgent.NetworkassignedObjectRealID = value;
		}
	}
	public bool isOperating
	{
		get
		{
			return objectMultAgent.isOperating;
		}
		set
		{
			objectMultAgent.isOperating = value;
		}
	}
	
	public int currentHealth
	{
		get
		{
			// An int, while healthMax and healthBeforeKnockout are floats. Assigning a float from
			// either to this property needs an explicit cast that drops the fraction, for example
			// 12.9 becomes 12.
			return objectMultAgent.currentHealth;
		}
		set
		{
			objectMultAgent.NetworkcurrentHealth = value;
		}
	}

	/// <summary>
	/// Most of these flags share a name with an Agent or Item reference above, such as hasOpponent
	/// and opponent. The exception is hasGettingBitByAgent, which has no matching reference field.
	/// Each flag is a separate bool, not computed from its reference.
	/// </summary>
	public bool suiciding;
	public bool hasOpponent;
	public bool hasPreviousOpponent;
	public bool hasEmployer;
	public bool hasPreviousEmployer;
	public bool hasFormerEmployer;
	public bool hasJustHitByAgent;
	public bool hasArrestingAgent;
	public bool hasBitingAgent;
	public bool hasGettingArrestedByAgent;
	public bool hasGettingBitByAgent;
	public bool hasStealingFromAgent;
	public bool hasBitingTarget;
	public bool hasCannibalizingTarget;
	public bool hasGoGettingTarget;
	public bool hasFollowing;
	/// <summary>
	/// An int kept apart from the following reference and the hasFollowing flag.
	/// </summary>
	public int followingNum;
	/// <summary>
	/// Private int for a light alpha. lightFadingIn and lightFadingOut are two independent bools,
	/// so both can be set at once.
	/// </summary>
	int oldLightAlpha;
	public bool lightFadingIn;
	public bool lightFadingOut;
	public bool checkUseWithItemsAgain;

}
