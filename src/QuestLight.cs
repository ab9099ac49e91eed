/*
 * Mirrors Quest as a serializable flat record in which every live object reference is replaced by
 * plain values: agents and targets become integer IDs, names, and X and Y position floats, and
 * inventory items become InvItemLight. It also adds per-target destroyed, dead and zombified
 * flags. Sprites, UI buttons, slot and chunk objects, trigger points, and the agent and object
 * lists have no field here.
 */
using UnityEngine;

[System.Serializable]
public class QuestLight
{
    public string questStatus = "NotAccepted";
    public string questType;
    public string questFlavor;
    public string questText; //this is the main text displayed in place of [QUESTTEXT] on all dialogue

    /// <summary>
    /// Giver and ender each keep their ID, presence flag, name and position together, so the record
    /// describes them without needing the live Agent.
    /// </summary>
    public int questGiverID;
    public bool hasQuestGiver;
    public string questGiverName;
    public float questGiverPosX;
    public float questGiverPosY;
    public int questEnderID;
    public bool hasQuestEnder;
    public string questEnderName;
    public float questEnderPosX;
    public float questEnderPosY;
    public int playerID;
    /// <summary>
    /// Target fields are grouped by attribute rather than by target, so target 2's full description
    /// is questTarget2ID, questTarget2Type, questTarget2NameReal, questTarget2PosX and
    /// questTarget2PosY.
    /// </summary>
    public int questTarget1ID;
    public int questTarget2ID;
    public int questTarget3ID;
    public string questTarget1Type;
    public string questTarget2Type;
    public string questTarget3Type;
    public string questTarget1NameReal;
    public string questTarget2NameReal;
    public string questTarget3NameReal;
    public float questTarget1PosX;
    public float questTarget2PosX;
    public float questTarget3PosX;
    public float questTarget1PosY;
    public float questTarget2PosY;
    public float questTarget3PosY;
    /// <summary>
    /// These flag arrays have no initializer and stay null until something assigns them.
    /// </summary>
    public bool[] questTargetDestroyed;
    public bool[] questTargetDead;
    public bool[] questTargetZombified;
    public InvItemLight targetItem;
    public string questTargetName1;
    public string questTargetName2;
    public string questTargetName3;
    public InvItemLight reward1;
    public InvItemLight reward2;
    public InvItemLight startingItem1;
    public InvItemLight startingItem2;
    public int chunkQuestGiver; //which chunk the quest giver resides in
    public int chunkQuestEnder; //which chunk the quest ender resides in
    public int chunkTarget; //which chunk the target/target item is in
    public int totalTargets; //total number of targets
    public string targetIDName; //which target ID name this quest has
    public bool tookRetrieveTarget; //whether this quest has taken the quest retrieval target out of the playfield

    /// <summary>
    /// Only the current status code is kept; Quest's previous status string and previous code have
    /// no counterpart here.
    /// </summary>
    public questStatusType questStatusCode;

    public bool wasAccepted; //whether this quest is on a list of previously taken quests (so we can put it into "hold" mode for quest chooses)
    public string failureReason; //why this quest failed


    public int questSlotNum; //which questslot we're currently in
    public int[] playerTally; //depending on the number of playable characters, how many targets have been destroyed (via one per character)
    public int[] itemsDestroyed; //needed for self-destroying items that won't fail the quest (e.g. a bolt-tightener device)
    public int chosenChunkID; //another ID for the chunk this quest is moving into / based on
    public int ownerID; //the player id of the character this quest is currently owned by
    /// <summary>
    /// Owner IDs are a plain array here instead of Quest's List, and with no initializer the array
    /// is null until assigned.
    /// </summary>
    public int[] ownerIDs;
    public bool discovered; //used to indicate that this quest has been discovered on that character's questslot object
    public bool setTeleportOnce; //determines whether each chunk only does the dungeon generation process once ("unsolved" chunks)

    public bool[] killedOnQuest; //for dialogue pose target
    public bool[] angeredOnQuest; //for dialogue pose target

    public bool boughtItem; //if the quest item was bought

    public int questNum;
    public int extraVar; //extra variable for whatever purpose
}
