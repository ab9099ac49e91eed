/*
 * Holds the full runtime state of one quest as public fields with no behavior of its own: status,
 * giver and ender, up to three targets with display names, item rewards, chunk placement,
 * per-player tallies, trigger points and UI links. It keeps live references to agents, objects,
 * items, sprites and buttons, so other code reads and writes its fields directly rather than
 * through methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Quest
{
    /// <summary>
    /// The string status starts as NotAccepted, while questStatusCode below starts at the enum's
    /// default value. Nothing in this class keeps the two in step, so code that changes one has to
    /// set the other itself.
    /// </summary>
    public string questStatus = "NotAccepted";
    public string questType;
    public string questFlavor;
    public string questText; //this is the main text displayed in place of [QUESTTEXT] on all dialogue

    /// <summary>
    /// These four lists are created with the object, so a newly constructed quest has empty rather
    /// than null collections. The arrays further down have no initializer and stay null until
    /// something assigns them.
    /// </summary>
    public List<QuestMarker> lineQuestMarkers = new List<QuestMarker>();
    public List<int> ownerIDs = new List<int>();
    public List<Agent> questAgentList = new List<Agent>();
    public List<ObjectReal> questObjectList = new List<ObjectReal>();

    public Agent questGiver;
    /// <summary>
    /// The flag is a separate field from the reference beside it, so setting or clearing questGiver
    /// does not change hasQuestGiver. The same holds for the ender pair below.
    /// </summary>
    public bool hasQuestGiver;
    public Agent questEnder;
    public bool hasQuestEnder;
    public Agent player;
    /// <summary>
    /// The three fixed target slots pair by number with questTargetName1 to 3, so target 2 is named
    /// by questTargetName2.
    /// </summary>
    public PlayfieldObject questTarget1;
    public PlayfieldObject questTarget2;
    public PlayfieldObject questTarget3;
    public InvItem targetItem;
    public string questTargetName1;
    public string questTargetName2;
    public string questTargetName3;
    public InvItem reward1;
    public InvItem reward2;
    public InvItem startingItem1;
    public InvItem startingItem2;
    public int chunkQuestGiver; //which chunk the quest giver resides in
    public int chunkQuestEnder; //which chunk the quest ender resides in
    public int chunkTarget; //which chunk the target/target item is in
    public int totalTargets; //total number of targets
    public string targetIDName; //which target ID name this quest has
    public bool tookRetrieveTarget; //whether this quest has taken the quest retrieval target out of the playfield
    public string previousQuestStatus; //the quest status related to which exchange item we're currently using

    /// <summary>
    /// The coded status and its previous value run parallel to the questStatus and
    /// previousQuestStatus strings above.
    /// </summary>
    public questStatusType questStatusCode;
    public questStatusType previousQuestStatusCode;

    public bool wasAccepted; //whether this quest is on a list of previously taken quests (so we can put it into "hold" mode for quest chooses)
    public string failureReason; //why this quest failed

    public int triggerPoint; //in setup quest mode, where this quest is triggered
    public int triggerPoint2; //seconds triggerpoint (e.g. when you kill a target AND this thing happens)?
    public int triggerPoint3; //third triggerpoint (e.g. when you kill a target OR this thing happens)?

    public QuestSlot questSlot; //which questslot this goes to
    public int questSlotNum; //which questslot we're currently in
    public int[] playerTally; //depending on the number of playable characters, how many targets have been destroyed (via one per character)
    public int[] itemsDestroyed; //needed for self-destroying items that won't fail the quest (e.g. a bolt-tightener device)
    public Chunk chosenChunk; //the chunk this quest is moving into / based on
    public int chosenChunkID; //another ID for the chunk this quest is moving into / based on
    public int ownerID; //the player id of the character this quest is currently owned by
    public bool discovered; //used to indicate that this quest has been discovered on that character's questslot object
    public bool setTeleportOnce; //determines whether each chunk only does the dungeon generation process once ("unsolved" chunks)
    public bool setupQuestMarkers; //whether this chunk has set up its quest markers/significant quest target viability
    public float lostItemBuffer; //whether a person with this quest lost the item in question

    public bool createdLists; //if this quest has made its agent/object lists or not

    public Sprite targetAgentSprite;
    public Sprite targetAgent2Sprite;
    public Sprite targetObjectSprite;
    public Sprite targetItemSprite;
    public Sprite startingItem1Sprite;
    public Sprite startingItem2Sprite;
    public Sprite reward1Sprite;
    public Sprite reward2Sprite;

    /// <summary>
    /// Both arrays are null until assigned and, like playerTally, have to be sized before any index
    /// is written.
    /// </summary>
    public bool[] killedOnQuest; //for dialogue pose target
    public bool[] angeredOnQuest; //for dialogue pose target

    public bool boughtItem; //if the quest item was bought

    public int questNum;
    public int extraVar; //extra variable for whatever purpose

    public ChooseQuestButton chooseQuestButton;
    public ChooseQuestButton chooseQuestButton2; //when we get the quest with kill and provide dialogue
}
