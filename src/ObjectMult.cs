/*
 * Declares the network-facing state of ObjectMult, a partial class deriving from
 * ObjectMultPlayfield. Fields marked SyncVar are replicated by Unity's legacy networking layer
 * from the server's copy of the object to each client's copy. The unmarked fields further down are
 * ordinary per-instance values that each peer keeps on its own.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.AI;
using Rewired;
using XGamingRuntime;
using UnityEngine.Networking.Match;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// A SyncVar change is sent to clients only when the server sets it; a client writing one of
	/// these fields changes just its local copy. The ulong fields hold 64 bits each and the uint
	/// fields hold 32.
	/// </summary>
	[SyncVar]
	public ulong intsPack;
	[SyncVar]
	public ulong intsPack5;
	[SyncVar]
	public uint boolsPack2;
	[SyncVar]
	public string objectName;
	[SyncVar]
	public string startingChunkRealDescription;
	[SyncVar]
	public Vector2 startingPosition;
	[SyncVar]
	public ulong intsPack2;
	[SyncVar]
	public ulong intsPack3;
	[SyncVar]
	public ulong intsPack4;
	[SyncVar]
	public ulong intsPack6;
	[SyncVar]
	public uint boolsPack;
	[SyncVar]
	public string equippedWeapon;
	[SyncVar]
	public NetworkInstanceId employerID;
	[SyncVar]
	public NetworkInstanceId followingID;
	[SyncVar]
	public NetworkInstanceId opponentID;
	[SyncVar]
	public string randomSeedLetter;
	[SyncVar]
	public int randomSeedNum;
	[SyncVar]
	public string serverVersion;
	[SyncVar]
	public Vector2 multPos;
	[SyncVar]
	public string gameCode;
	[SyncVar]
	public string bigQuestTarget1;
	[SyncVar]
	public string bigQuestTarget2;
	[SyncVar]
	public string originalName;
	[SyncVar]
	public string playerUniqueID;
	[SyncVar]
	public string agentName;
	[SyncVar]
	public NetworkInstanceId assignedObjectRealID;
	[SyncVar]
	public int currentHealth;
	[SyncVar]
	public string bodyType;
	[SyncVar]
	public string realName;
	[SyncVar]
	public int playerUniqueNum;
	[SyncVar]
	public int bigQuestObjectCount;
	/// <summary>
	/// None of the fields from here on is a SyncVar, so the networking layer never sends them; each
	/// peer's value stays local. Several share a type with a synced field, such as employerID and
	/// previousEmployerID.
	/// </summary>
	public NetworkInstanceId previousEmployerID;
	public NetworkInstanceId previousFollowingID;
	public NetworkInstanceId previousOpponentID;
	public int previousOwnerID;
	public bool previousGhost;
	public bool previousFrozen;
	public bool previousBurnt;
	public bool previousShrunk;
	public jobType previousJob;
	public int previousPrisoner;
	public string previousQuestStatus1;
	public string previousQuestStatus2;
	public string previousQuestStatus3;
	public string previousQuestStatus4;
	public bool previousDiminutive;
	public bool previousShirtless;
	public bool previousPantsless;
	public bool previousKnockedOut;
	public bool previousArrested;
	public bool previousChargingSpecialLunge;
	public bool chargingSpecialLunge;
	public bool previousChargingSpecialCharge;
	public bool chargingSpecialCharge;
	public Agent gettingBitByAgent;
	public Agent mindControlOpponent;
	public bool previousTripped;
	public bool previousJumped;
	public bool previousFellInHole;
	public float previousHealth;
	public float previousHealthMax;
	public bool previousHidden;
	public bool previousNetworkTransformOff;
	public bool retrievedLoadLevelStuff;
	public bool gotReadyForObjects;
	public bool gotPlayerReady;
	public bool gotLoadLevelStuff3;
	public bool gotLoadLevelStuff4;
	public bool gotLoadLevelStuff5;
	public bool completedRebuildChangedObjectsOverTime;
	public int provideRotationCount;
	
	/// <summary>
	/// Fields without an access modifier are private, so Unity neither serializes them nor shows
	/// them in the Inspector, unlike the public fields around them.
	/// </summary>
	Coroutine operatingFailSafe;
	InvItem endOfFrameWeapon;
	InvItem endOfFrameArmor;
	InvItem endOfFrameArmorHead;
	bool equipSfx;
	public Vector3 tempTeleportOldPos;
	bool destroyingWallsEndOfFrame;
    bool destroyingWallsBurntDown;
    bool destroyingWallsMakeNoise;
    float timeDestroyingWallsEndOfFrame;
    Agent destroyingWallsAgentBody;
    bool gotGameState;
    public bool setupRetrieveLoadLevelStuff3;
    public bool setupRetrieveLoadLevelStuff4;
    int totalQuests;
    int questsRetrieved;
    int questsRetrievedStarting;
    public bool gotAllQuests;
    /// <summary>
    /// These arrays have no initializer, so they are null until assigned, and indexing one before
    /// then throws a NullReferenceException.
    /// </summary>
    bool[] retrievedQuestGiver;
    bool[] retrievedQuestEnder;
    bool[] retrievedQuestTarget1;
    bool[] retrievedQuestTarget2;
    bool[] retrievedQuestTarget3;
    bool startedWaitForEveryoneToFinishLevelTimeout;
    public bool finishedLevelAll;
    public bool waitingForClientCharacterSelection;
    public string firstCharacter;
    public bool doingFinalCheckBeforeSceneChange;
    bool waitingForEveryoneToDie;
    public bool allDead;
    /// <summary>
    /// Strings default to null, not an empty string, until assigned.
    /// </summary>
    public string setNewChar1;
    public string setNewChar2;
    public string setNewChar3;
    public string setNewChar4;
    public bool didSetRelPlayer2;
    public bool didSetRelPlayer3;
    public bool didSetRelPlayer4;
}
