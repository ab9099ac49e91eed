/*
 * Keeps the state used while setting up quests and converts each quest between the live Quest
 * object and the QuestLight record that the save system stores. Start and RealStart fill in
 * references from GameController. The conversion methods need gc to be set first, because they
 * call gc.saveGame and gc.streamingWorldController. ConvertToQuestLight copies the plain fields
 * and turns each item into an item record. It also flattens the giver, ender, player and targets
 * into IDs, names, types and positions. ConvertToQuest copies the plain fields and items back into
 * an existing Quest but does not rebuild those object references.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public partial class Quests : MonoBehaviour {

    /// <summary>
    /// Cached in both Start and RealStart; both conversion methods dereference it, so calling them
    /// before either has run would fail on gc.
    /// </summary>
    GameController gc;

    /// <summary>
    /// Overwritten from gc.gameResources in Start and RealStart, so any value assigned in the
    /// inspector is replaced.
    /// </summary>
    public GameResources gr;

    /// <summary>
    /// RealStart fills this, tileInfo and loadLevel by fetching components from gc.scriptObject.
    /// </summary>
    public RandomSelection rnd;

    public TileInfo tileInfo;

    public LoadLevel loadLevel;

    public GameObject questMarkerPrefab;
    public GameObject questMarkerSmallPrefab;
    public GameObject questMarkerTextPrefab;
    public GameObject chooseQuestButtonPrefab;

    public bool settingUpQuests;

    public int questTriesMain;

    //CreateQuests
	public int numQuests;

	//Quest Prerequsities
	public bool floorComplete;

	//Quest Generation
	public bool secretWerewolfAssigned;
	public bool guardTargetAssigned;
	public int numGuardSequence;
	public bool createdAssassinTargets;
	public bool guardTargetCheck;


    public QuestSheet questSheet;

    public int questTriesTotal; //Set to 4
    public int totalQuests;  //Set to 4

    public string oneQuest;

    /// <summary>
    /// Set by RealStart to record that the full set of references has been gathered.
    /// </summary>
    bool realStarted;

    Chunk chosenChunk;


    public Quest twitchQuest;


    // set true once, and is determined if park or garden exists; if not, set to false
    public bool determinedIfCanHaveBigQuests;
    // if park or garden exists, then check will be true, and one of these 2 will be set to true
    public bool canHaveBigQuestsAllPlayers;



    private void Awake()
    {
        // Awake assigns both counts, so any serialized inspector value is replaced with 4 before
        // Start runs.
        questTriesTotal = 4;
        totalQuests = 4;
    }

    /// <summary>
    /// Only gc and gr are fetched here; the other references wait for RealStart.
    /// </summary>
    void Start ()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
    }


    /// <summary>
    /// Fetches gc and gr again, so it still works if it is called before this component's Start has
    /// run.
    /// </summary>
    public void RealStart()
    {
        realStarted = true;
        gc = GameController.gameController;
        gr = gc.gameResources;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
        questSheet = gc.mainGUI.questSheetScript;
    }

    /// <summary>
    /// Builds a new record on every call and never changes the source quest. Item fields go through
    /// gc.saveGame.GetItemLight, while plain values and flags are assigned directly.
    /// </summary>
    public QuestLight ConvertToQuestLight(Quest myQuest)
    {
        QuestLight myQuestLight = new QuestLight();
        //Set variables
        myQuestLight.questType = myQuest.questType;
        myQuestLight.questFlavor = myQuest.questFlavor;
        myQuestLight.questText = myQuest.questText;
        myQuestLight.hasQuestGiver = myQuest.hasQuestGiver;
        myQuestLight.hasQuestEnder = myQuest.hasQuestEnder;
        // A null item is skipped, which leaves the record's field unset. ConvertToQuest checks for
        // null the same way, so a missing item stays missing when the quest is loaded.
        if (myQuest.targetItem != null)
        {
            myQuestLight.targetItem = gc.saveGame.GetItemLight(myQuest.targetItem);
        }
        myQuestLight.questTargetName1 = myQuest.questTargetName1;
        myQuestLight.questTargetName2 = myQuest.questTargetName2;
        myQuestLight.questTargetName3 = myQuest.questTargetName3;
        if (myQuest.reward1 != null)
        {
            myQuestLight.reward1 = gc.saveGame.GetItemLight(myQuest.reward1);
        }
        if (myQuest.reward2 != null)
        {
            myQuestLight.reward2 = gc.saveGame.GetItemLight(myQuest.reward2);
        }
        if (myQuest.startingItem1 != null)
        {
            myQuestLight.startingItem1 = gc.saveGame.GetItemLight(myQuest.startingItem1);
        }
        if (myQuest.startingItem2 != null)
        {
            myQuestLight.startingItem2 = gc.saveGame.GetItemLight(myQuest.startingItem2);
        }
        myQuestLight.chunkQuestGiver = myQuest.chunkQuestGiver;
        myQuestLight.chunkQuestEnder = myQuest.chunkQuestEnder;
        myQuestLight.chunkTarget = myQuest.chunkTarget;
        myQuestLight.totalTargets = myQuest.totalTargets;
        myQuestLight.targetIDName = myQuest.targetIDName;
        myQuestLight.tookRetrieveTarget = myQuest.tookRetrieveTarget;
        myQuestLight.questStatus = myQuest.questStatus;
        myQuestLight.questStatusCode = myQuest.questStatusCode;
        myQuestLight.wasAccepted = myQuest.wasAccepted;
        myQuestLight.failureReason = myQuest.failureReason;
        myQuestLight.questSlotNum = myQuest.questSlotNum;
        myQuestLight.playerTally = myQuest.playerTally;
        myQuestLight.itemsDestroyed = myQuest.itemsDestroyed;
        myQuestLight.chosenChunkID = myQuest.chosenChunkID;
        myQuestLight.ownerID = myQuest.ownerID;
        // Copies the list into a new array of the same length. An empty list gives a zero-length
        // array, which ConvertToQuest loops over zero times.
        myQuestLight.ownerIDs = new int[myQuest.ownerIDs.Count];
        for (int j = 0; j < myQuest.ownerIDs.Count; j++)
        {
            myQuestLight.ownerIDs[j] = myQuest.ownerIDs[j];
        }
        myQuestLight.discovered = myQuest.discovered;
        myQuestLight.setTeleportOnce = myQuest.setTeleportOnce;
        myQuestLight.killedOnQuest = myQuest.killedOnQuest;
        myQuestLight.angeredOnQuest = myQuest.angeredOnQuest;
        myQuestLight.boughtItem = myQuest.boughtItem;
        myQuestLight.questNum = myQuest.questNum;
        myQuestLight.extraVar = myQuest.extraVar;
        // The giver is stored as its streamingChunkObjectID, name and raw transform position.
        // Target positions, by contrast, are passed through SetWorldActualPos.
        if (myQuest.questGiver != null)
        {
            myQuestLight.questGiverID = myQuest.questGiver.streamingChunkObjectID;
            myQuestLight.questGiverName = myQuest.questGiver.agentName;
            myQuestLight.questGiverPosX = myQuest.questGiver.tr.position.x;
            myQuestLight.questGiverPosY = myQuest.questGiver.tr.position.y;
        }
        if (myQuest.questEnder != null)
        {
            myQuestLight.questEnderID = myQuest.questEnder.streamingChunkObjectID;
            myQuestLight.questEnderName = myQuest.questEnder.agentName;
            myQuestLight.questEnderPosX = myQuest.questEnder.tr.position.x;
            myQuestLight.questEnderPosY = myQuest.questEnder.tr.position.y;
        }
        if (myQuest.player != null)
        {
            // Stores the player's isPlayer value as playerID; when there is no player the field
            // keeps its default.
            myQuestLight.playerID = myQuest.player.isPlayer;
        }

        // Each array has one slot per target, with index 0 for target 1 through index 2 for target
        // 3. A slot stays false when its target is null, inactive, or a type that does not set
        // that flag.
        myQuestLight.questTargetDestroyed = new bool[3];
        myQuestLight.questTargetDead = new bool[3];
        myQuestLight.questTargetZombified = new bool[3];

        // A target is saved only if it is non-null and its own GameObject is active (activeSelf,
        // which ignores parent state). The type is tested in the order Agent, ObjectReal, Item,
        // and the first match wins. If none match, the type string is left unset but the ID, name
        // and positions are still written.
        if (myQuest.questTarget1 != null && myQuest.questTarget1.gameObject.activeSelf)
        {
            myQuestLight.questTarget1ID = myQuest.questTarget1.streamingChunkObjectID;
            if (myQuest.questTarget1.isAgent)
            {
                myQuestLight.questTarget1Type = "Agent";
                // Dead and zombified are read from the Agent component on each call; these are the
                // only flags set for an agent target.
                myQuestLight.questTargetDead[0] = myQuest.questTarget1.GetComponent<Agent>().dead;
				myQuestLight.questTargetZombified[0] = myQuest.questTarget1.GetComponent<Agent>().zombified;
			}
			else if (myQuest.questTarget1.isObjectReal)
            {
                myQuestLight.questTarget1Type = "Object";
                // For an object target only the destroying flag is recorded, and it goes into
                // questTargetDestroyed.
                myQuestLight.questTargetDestroyed[0] = myQuest.questTarget1.GetComponent<ObjectReal>().destroying;
            }
            else if (myQuest.questTarget1.isItem) myQuestLight.questTarget1Type = "Item";
            myQuestLight.questTarget1NameReal = myQuest.questTarget1.objectName;
            // Each axis is converted separately through SetWorldActualPos before it is stored.
            myQuestLight.questTarget1PosX = gc.streamingWorldController.SetWorldActualPos(myQuest.questTarget1.tr.position.x);
            myQuestLight.questTarget1PosY = gc.streamingWorldController.SetWorldActualPos(myQuest.questTarget1.tr.position.y);
        }
        // Same steps as the first target, writing to index 1 of the flag arrays.
        if (myQuest.questTarget2 != null && myQuest.questTarget2.gameObject.activeSelf)
        {
            myQuestLight.questTarget2ID = myQuest.questTarget2.streamingChunkObjectID;
            if (myQuest.questTarget2.isAgent)
            {
                myQuestLight.questTarget2Type = "Agent";
                myQuestLight.questTargetDead[1] = myQuest.questTarget2.GetComponent<Agent>().dead;
				myQuestLight.questTargetZombified[1] = myQuest.questTarget2.GetComponent<Agent>().zombified;
			}
			else if (myQuest.questTarget2.isObjectReal)
            {
                myQuestLight.questTarget2Type = "Object";
                myQuestLight.questTargetDestroyed[1] = myQuest.questTarget2.GetComponent<ObjectReal>().destroying;
            }
            else if (myQuest.questTarget2.isItem) myQuestLight.questTarget2Type = "Item";
            myQuestLight.questTarget2NameReal = myQuest.questTarget2.objectName;
            myQuestLight.questTarget2PosX = gc.streamingWorldController.SetWorldActualPos(myQuest.questTarget2.tr.position.x);
            myQuestLight.questTarget2PosY = gc.streamingWorldController.SetWorldActualPos(myQuest.questTarget2.tr.position.y);
        }
        // Same steps again for the third target, writing to index 2 of the flag arrays.
        if (myQuest.questTarget3 != null && myQuest.questTarget3.gameObject.activeSelf)
        {
            myQuestLight.questTarget3ID = myQuest.questTarget3.streamingChunkObjectID;
            if (myQuest.questTarget3.isAgent)
            {
                myQuestLight.questTarget3Type = "Agent";
                myQuestLight.questTargetDead[2] = myQuest.questTarget3.GetComponent<Agent>().dead;
				myQuestLight.questTargetZombified[2] = myQuest.questTarget3.GetComponent<Agent>().zombified;
			}
			else if (myQuest.questTarget3.isObjectReal)
            {
                myQuestLight.questTarget3Type = "Object";
                myQuestLight.questTargetDestroyed[2] = myQuest.questTarget3.GetComponent<ObjectReal>().destroying;
            }
            else if (myQuest.questTarget3.isItem) myQuestLight.questTarget3Type = "Item";
            myQuestLight.questTarget3NameReal = myQuest.questTarget3.objectName;
            myQuestLight.questTarget3PosX = gc.streamingWorldController.SetWorldActualPos(myQuest.questTarget3.tr.position.x);
            myQuestLight.questTarget3PosY = gc.streamingWorldController.SetWorldActualPos(myQuest.questTarget3.tr.position.y);
        }

        return myQuestLight;
    }


    /// <summary>
    /// Writes into the Quest passed in and returns that same instance, so the caller must supply a
    /// non-null quest whose ownerIDs list exists. The record's giver, ender, player and target
    /// fields (IDs, names, types, positions and flags) are not read here.
    /// </summary>
    public Quest ConvertToQuest(QuestLight myQuestLight, Quest quest)
    {
        //Set variables
        quest.questType = myQuestLight.questType;
        quest.questFlavor = myQuestLight.questFlavor;
        quest.questText = myQuestLight.questText;
        quest.hasQuestGiver = myQuestLight.hasQuestGiver;
        quest.hasQuestEnder = myQuestLight.hasQuestEnder;
        // When an item in the record is null, the quest's existing item is left as it was rather
        // than cleared.
        if(myQuestLight.targetItem != null)
        {
            quest.targetItem = gc.saveGame.GetItem(myQuestLight.targetItem);
        }
        quest.questTargetName1 = myQuestLight.questTargetName1;
        quest.questTargetName2 = myQuestLight.questTargetName2;
        quest.questTargetName3 = myQuestLight.questTargetName3;
        if (myQuestLight.reward1 != null)
        {
            quest.reward1 = gc.saveGame.GetItem(myQuestLight.reward1);
        }
        if (myQuestLight.reward2 != null)
        {
            quest.reward2 = gc.saveGame.GetItem(myQuestLight.reward2);
        }
        if (myQuestLight.startingItem1 != null)
        {
            quest.startingItem1 = gc.saveGame.GetItem(myQuestLight.startingItem1);
        }
        if (myQuestLight.startingItem2 != null)
        {
            quest.startingItem2 = gc.saveGame.GetItem(myQuestLight.startingItem2);
        }
        quest.chunkQuestGiver = myQuestLight.chunkQuestGiver;
        quest.chunkQuestEnder = myQuestLight.chunkQuestEnder;
        quest.chunkTarget = myQuestLight.chunkTarget;
        quest.totalTargets = myQuestLight.totalTargets;
        quest.targetIDName = myQuestLight.targetIDName;
        quest.tookRetrieveTarget = myQuestLight.tookRetrieveTarget;
        quest.questStatus = myQuestLight.questStatus;
        quest.questStatusCode = myQuestLight.questStatusCode;
        quest.wasAccepted = myQuestLight.wasAccepted;
        quest.failureReason = myQuestLight.failureReason;
        quest.questSlotNum = myQuestLight.questSlotNum;
        quest.playerTally = myQuestLight.playerTally;
        quest.itemsDestroyed = myQuestLight.itemsDestroyed;
        quest.chosenChunkID = myQuestLight.chosenChunkID;
        quest.ownerID = myQuestLight.ownerID;
        // The list is cleared before refilling so a quest that is loaded more than once does not
        // gather duplicate owners. The record's ownerIDs array must not be null.
        quest.ownerIDs.Clear();
        for (int i = 0; i < myQuestLight.ownerIDs.Length; i++)
        {
            quest.ownerIDs.Add(myQuestLight.ownerIDs[i]);
        }
        quest.discovered = myQuestLight.discovered;
        quest.setTeleportOnce = myQuestLight.setTeleportOnce;
        quest.killedOnQuest = myQuestLight.killedOnQuest;
        quest.angeredOnQuest = myQuestLight.angeredOnQuest;
        quest.boughtItem = myQuestLight.boughtItem;
        quest.questNum = myQuestLight.questNum;
        // extraVar and the fields above it are copied exactly as stored, with no range checks.
        quest.extraVar = myQuestLight.extraVar;

        return quest;
    }


}
