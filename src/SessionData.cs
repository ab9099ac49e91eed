/*
 * Carries agent state from one level to the next in a persistent singleton of parallel 30-entry
 * arrays, plus session-wide counters and shared lists. Slots up to 5 are players, and slots from 6
 * upward hold their followers. Store copies a player agent into its slot and then calls itself for
 * up to five qualifying followers. On the next level, RetrieveStats, RetrieveInventory and
 * RetrieveStatusEffects each start a coroutine that waits until the slot's agent can be found,
 * then write the saved values back; the inventory and status-effect steps set their slot lists to
 * null once used. RealAwake has to run first because it creates the arrays, and the Clear methods
 * reset slots for a new run or drop follower data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a GameObject that survives scene loads once RealAwake registers it. Every per-agent
/// member is an array indexed by the same slot number, so one Store or Retrieve call reads or
/// writes one column across all of them.
/// </summary>
public class SessionData : MonoBehaviour
{
    /// <summary>
    /// Set only by RealAwake, to the first instance that runs it. Awake compares against it to
    /// destroy later copies.
    /// </summary>
    public static SessionData sessionData;

    /// <summary>
    /// Store sets this to true when it exits early for a missing slot or agent, and when it stores
    /// a slot up to 5. Stores of follower slots do not change it.
    /// </summary>
    public bool gotData;
    /// <summary>
    /// The seed letter and number are copied from the level loader in Store, and copied back onto
    /// it by RetrieveSeeds.
    /// </summary>
    public string randomSeedLetter;
    public int randomSeedNum;
    public string gameCode;

    /// <summary>
    /// Store sets a slot's flag to true, and ClearNormalData sets it back to false. Slot layout for
    /// every array of this kind: 1 to 4 are players, matched by playerColor in multiplayer and by
    /// isPlayer otherwise. Player 1's followers go to 6 to 10, player 2's to 11 to 15, player 3's
    /// to 16 to 20 and player 4's to 21 to 25. ClearNPCData walks slots 6 to 29.
    /// </summary>
    public bool[] filled;
    public string[] agentName;
    public string[] agentOriginalName;
    public string[] gender;
    public string[] firstName;
    public string[] lastName;
    /// <summary>
    /// Store writes 0 here for a dead or ghosted player slot on the server or owning client,
    /// because it zeroes the agent's health before copying it.
    /// </summary>
    public float[] health;
    public float[] healthMax;
    public bool[] ghost;

    public bool[] zombified;
    public bool[] loud;
    public bool[] shapeShifter;
    public bool[] electronic;
    public bool[] bodyGuarded;
    public bool[] inhuman;
    public bool[] beast;
    public bool[] enforcer;
    public bool[] firefighter;
    public bool[] shirtless;
    public bool[] pantsless;
    public bool[] scary;
    public bool[] scary2;
    public bool[] ownersNotHostile;
    public bool[] bigCollider;
    public bool[] hasMindControl;
    public bool[] bodyguardedWantsRevenge;
    public bool[] confused;
    public bool[] diminutive;
    public bool[] upperCrusty;
    public bool[] aboveTheLaw;
    public bool[] copsDontCare;
    public bool[] enslavedByPlayer;
    public bool[] mutinous;
    public bool[] preventsMindControl;
    public bool[] preventStatusEffects;
    public bool[] wontFlee;
    public bool[] mustFlee;
    public bool[] originalWerewolf;
    public bool[] superSpecialAbility;
    public bool[] feelingLucky;
    public bool[] feelingUnlucky;
    /// <summary>
    /// ClearNormalData resets this to 1, not 0, unlike the other numeric fields.
    /// </summary>
    public float[] hardToSeeFromDistance;
    public float[] timeSinceLastTookDrugs;
    public int[] enduranceStatDefault;
    public int[] enduranceStatMod;
    public int[] speedMax;
    public int[] speedStatDefault;
    public int[] speedStatMod;
    public int[] strength;
    public int[] strengthMax;
    public int[] strengthStatDefault;
    public int[] strengthStatMod;
    public int[] accuracyStatDefault;
    public int[] accuracyStatMod;
    public int[] critChance;
    /// <summary>
    /// 0 means no employer was recorded. Values 1 to 4 name a player: Store records the employer's
    /// playerColor in multiplayer and its isPlayer otherwise, and RetrieveStats3 maps 1 to 4 back
    /// to playerAgent through playerAgent4.
    /// </summary>
    public int[] employerNum;
    public int[] debtAmount;
    public int[] revenueAmount;
    public int[] investment;
    public int[] specialAbilityCount;
    public int[] levelsGained;
    public string[] deathMethod;
    public string[] deathMethodItem;
    public string[] deathMethodObject;
    public string[] deathKiller;
    public string[] previousAgentName;

    public int[] modMeleeSkill;
    public int[] modGunSkill;
    public int[] modToughness;
    public int[] modVigilant;

    /// <summary>
    /// Store fills these with a fresh list per slot. RetrieveStatusEffects3 hands these same list
    /// objects to the agent and then sets the slot entry to null, so each stored list can be
    /// restored only once.
    /// </summary>
    public List<StatusEffect>[] statusEffectList;
    public List<Trait>[] traitList;

    /// <summary>
    /// Holds references to the agent's InvItem objects, not copies. RetrieveInventory3 links them
    /// to the new agent and then sets the slot to null.
    /// </summary>
    public List<InvItem>[] invItemList;
    /// <summary>
    /// RealAwake gives every slot an empty list here, and ClearNormalData clears it in place rather
    /// than replacing it.
    /// </summary>
    public List<string>[] shownTraits;

    /// <summary>
    /// References to what the agent had equipped at Store time. RetrieveInventory3 looks items up
    /// again by name and count in the restored inventory, not by reference.
    /// </summary>
    public InvItem[] equippedWeapon;
    public InvItem[] equippedSpecialAbility;
    public InvItem[] equippedArmor;
    public InvItem[] equippedArmorHead;
    public InvItem[] defaultArmorHead;

    /// <summary>
    /// RealAwake starts every skillLevel at 1, and ClearDataIndividual puts it back to 1 with 0
    /// skill points.
    /// </summary>
    public int[] skillPoints;
    public int[] skillLevel;

    /// <summary>
    /// Starts at -5 for every slot. ClearDataIndividual uses -3 instead during a QuickGame
    /// challenge, unless the player is quitting to the main menu.
    /// </summary>
    public int[] electionScore;
    public bool[] electionBribedMob;

    public bool[] setInitialCategories;
    public string[] category1;
    public string[] category2;
    public string[] category3;

    public int[] drankAlcoholicBeverages;
    public int[] firesExtinguished;
    public int[] usedOnlyFists;

    public int[] mechHealth;

    public string[] bigQuest;
    public string[] bigQuestStatusGame;
    public string[] bigQuestStatusTheme;
    public int[] bigQuestCountGame;
    public int[] bigQuestCountTheme;
    public List<string> bigQuestsCompleted;
    public List<int> agentsCompletedBigQuest;

    /// <summary>
    /// These counters are shared by the whole session, yet ClearDataIndividual zeroes them on every
    /// call, so clearing any single slot resets them.
    /// </summary>
    public int gangbangersKilled;
    public int gravestonesDestroyed;
    public float timeTakenTotal;

    /// <summary>
    /// Both prices start at 1 in RealAwake and go back to 1 in ClearData.
    /// </summary>
    public float stockPrice;
    public float currentStockPrice;

    public Color32[] skinColor;
    public string[] skinColorName;
    public Color32[] hairColor;
    public string[] hairColorName;
    public Color32[] facialHairColor;
    public string[] facialHairColorName;

    public Color32[] bodyColor;
    public Color32[] legsColor;
    public Color32[] eyesColor;
    public string[] bodyType;
    public string[] bodyColorName;
    public string[] legsColorName;
    public string[] hairType;
    public string[] facialHairType;
    public string[] headPieceType;
    public bool[] canHaveFacialHair;
    public bool[] cantShowHairUnderHeadPiece;

    /// <summary>
    /// Holds the agent's own customCharacterData reference. RetrieveStats3 calls SetupBodyStrings
    /// whenever the restored value is not null.
    /// </summary>
    public SaveCharacterData[] customCharacterData;

    /// <summary>
    /// RealAwake creates entries only for slots 1 to 29, leaving slot 0 null. ClearNPCData sets
    /// follower slots back to null. Store and ClearData check for null before touching a slot's
    /// EndStats.
    /// </summary>
    public EndStats[] endStats;

    /// <summary>
    /// Sized 4, one flag per player, unlike the 30-slot arrays. ClearData sets every flag to false.
    /// </summary>
    public bool[] fourPlayerActive;

    /// <summary>
    /// Store points these fields at the GameController's own lists, and RetrieveStats3 points the
    /// controller back at them. After either step both sides hold the same list objects.
    /// </summary>
    public List<string> syringesIdentified;
    public List<SyringeReference> syringeReferences;
    public List<string> syringeColorsAvailable;

    public List<string> questItemsGiven;

    public List<int> usedChunks;

    /// <summary>
    /// RealAwake creates empty dictionaries. Store then replaces them with gc.rnd's dictionaries,
    /// so from then on these fields refer to that object's tables.
    /// </summary>
    public Dictionary<string, RandomList> randomListTable;
    public Dictionary<string, RandomList> randomListTableStatic;

    /// <summary>
    /// In multiplayer with the NewCharacterEveryLevel challenge, the server removes each character
    /// name that Store assigns, so the same name is not offered twice.
    /// </summary>
    public List<string> availableAgentsNewCharacterEveryLevel;

    public string nextLevelFeeling;
    public bool nextLevelExtraCops;

    /// <summary>
    /// -1 is the starting value here, in RealAwake and in ClearData.
    /// </summary>
    public int levelTheme = -1;

    public bool charactersExceed;

    public bool didCanalHoles;
    /// <summary>
    /// Set to 3 by RealAwake and again by ClearData.
    /// </summary>
    public int continues;

    /// <summary>
    /// Destroys this GameObject only when a different instance is already registered. A first
    /// instance is not registered here; it stays unregistered until RealAwake runs.
    /// </summary>
    void Awake()
    {
        if (sessionData != this && sessionData != null)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Does all the setup, but only while no instance is registered. A second call after
    /// registration does nothing. Until this runs every array is null, and the Store, Retrieve and
    /// Clear methods index them without checking.
    /// </summary>
    public void RealAwake()
    {
        if (sessionData == null)
        {
            // Registers this instance and keeps its GameObject alive across scene loads, so the
            // arrays outlive the level that filled them.
            DontDestroyOnLoad(gameObject);
            sessionData = this;

            filled = new bool[30];
            agentName = new string[30];
            agentOriginalName = new string[30];
            gender = new string[30];
            firstName = new string[30];
            lastName = new string[30];

            health = new float[30];
            healthMax = new float[30];

            ghost = new bool[30];
            zombified = new bool[30];
            loud = new bool[30];
            shapeShifter = new bool[30];
            electronic = new bool[30];
            bodyGuarded = new bool[30];
            inhuman = new bool[30];
            beast = new bool[30];
            enforcer = new bool[30];
            firefighter = new bool[30];
            shirtless = new bool[30];
            pantsless = new bool[30];
            scary = new bool[30];
            scary2 = new bool[30];
            ownersNotHostile = new bool[30];
            bigCollider = new bool[30];
            hasMindControl = new bool[30];
            bodyguardedWantsRevenge = new bool[30];
            feelingLucky = new bool[30];
            feelingUnlucky = new bool[30];
            confused = new bool[30];
            diminutive = new bool[30];
            upperCrusty = new bool[30];
            aboveTheLaw = new bool[30];
            copsDontCare = new bool[30];
            enslavedByPlayer = new bool[30];
            mutinous = new bool[30];
            preventsMindControl = new bool[30];
            preventStatusEffects = new bool[30];
            wontFlee = new bool[30];
            mustFlee = new bool[30];
            originalWerewolf = new bool[30];
            superSpecialAbility = new bool[30];

            timeSinceLastTookDrugs = new float[30];
            hardToSeeFromDistance = new float[30];
            enduranceStatDefault = new int[30];
            enduranceStatMod = new int[30];
            speedMax = new int[30];
            speedStatDefault = new int[30];
            speedStatMod = new int[30];
            strength = new int[30];
            strengthMax = new int[30];
            strengthStatDefault = new int[30];
            strengthStatMod = new int[30];
            accuracyStatDefault = new int[30];
            accuracyStatMod = new int[30];
            critChance = new int[30];
            employerNum = new int[30];
            debtAmount = new int[30];
            revenueAmount = new int[30];
            investment = new int[30];
            specialAbilityCount = new int[30];
            levelsGained = new int[30];
            deathMethod = new string[30];
            deathMethodItem = new string[30];
            deathMethodObject = new string[30];
            deathKiller = new string[30];
            previousAgentName = new string[30];

            modMeleeSkill = new int[30];
            modGunSkill = new int[30];
            modToughness = new int[30];
            modVigilant = new int[30];

            statusEffectList = new List<StatusEffect>[30];
            traitList = new List<Trait>[30];

            invItemList = new List<InvItem>[30];
            shownTraits = new List<string>[30];

            // Only shownTraits gets a list per slot here. statusEffectList, traitList and
            // invItemList stay null until Store fills a slot.
            for (int i = 0; i < 30; i++)
            {
                shownTraits[i] = new List<string>();
            }

            equippedWeapon = new InvItem[30];
            equippedSpecialAbility = new InvItem[30];
            equippedArmor = new InvItem[30];
            equippedArmorHead = new InvItem[30];
            defaultArmorHead = new InvItem[30];

            skillLevel = new int[30];
            // Slots begin at skill level 1, not the default 0.
            for (int i = 0; i < 30; i++)
            {
                skillLevel[i] = 1;
            }
            skillPoints = new int[30];

            electionScore = new int[30];

            for (int i = 0; i < 30; i++)
            {
                electionScore[i] = -5;
            }

            electionBribedMob = new bool[30];

            setInitialCategories = new bool[30];
            category1 = new string[30];
            category2 = new string[30];
            category3 = new string[30];

            drankAlcoholicBeverages = new int[30];
            firesExtinguished = new int[30];
            mechHealth = new int[30];
            usedOnlyFists = new int[30];

            bigQuest = new string[30];
            bigQuestStatusGame = new string[30];
            bigQuestStatusTheme = new string[30];
            bigQuestCountGame = new int[30];
            bigQuestCountTheme = new int[30];

            skinColor = new Color32[30];
            skinColorName = new string[30];
            hairColor = new Color32[30];
            hairColorName = new string[30];
            facialHairColor = new Color32[30];
            facialHairColorName = new string[30];
            bodyColor = new Color32[30];
            legsColor = new Color32[30];
            eyesColor = new Color32[30];
            bodyType = new string[30];
            bodyColorName = new string[30];
            legsColorName = new string[30];
            hairType = new string[30];
            facialHairType = new string[30];
            headPieceType = new string[30];
            canHaveFacialHair = new bool[30];
            cantShowHairUnderHeadPiece = new bool[30];

            customCharacterData = new SaveCharacterData[30];
            endStats = new EndStats[30];

            // The loop starts at 1, so endStats[0] stays null and Store's null check rejects a
            // bare slot 0.
            for (int i = 1; i < 30; i++)
            {
                endStats[i] = new EndStats();
            }

            fourPlayerActive = new bool[4];

            usedChunks = new List<int>();

            randomListTable = new Dictionary<string, RandomList>();

            randomListTableStatic = new Dictionary<string, RandomList>();

            availableAgentsNewCharacterEveryLevel = new List<string>();

            // Same session defaults that ClearData restores: three continues, level theme -1 and
            // both stock prices at 1.
            continues = 3;
            levelTheme = -1;

            stockPrice = 1f;
            currentStockPrice = 1f;

        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Copies one agent into slot playerNum. It first resolves the agent from the controller's
    /// player list, falling back to npcAgent. For slots up to 5 it also adds this level's stats to
    /// the running totals and then stores the agent's followers through recursive calls. Next it
    /// strips status effects that do not persist, then copies names, flags, stats, inventory,
    /// status lists and appearance. Each group sits in its own try block, so a failure logs an
    /// error and leaves the later groups still running. isLevelEnd adds unlinking and destroying of
    /// level-bound items.
    /// </summary>
    public void Store(int playerNum, Agent npcAgent, bool isLevelEnd)
    {
        Debug.Log("SessionData Store: " + playerNum + " - " + npcAgent);
        GameController gc = GameController.gameController;

        Agent myAgent = null;
        try
        {
            // Multiplayer player slots are matched by playerColor and everything else by isPlayer.
            // For example, slot 2 in multiplayer picks the agent whose playerColor is 2.
            if (gc.multiplayerMode && playerNum > 0)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].isPlayer == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("PlayerAgentList Error (Store)");
        }

        // A client that is quitting to the main menu always stores its own playerAgent, whatever
        // the list lookup found.
        if (!gc.serverPlayer && gc.loadLevel.quittingToMainMenu)
        {
            myAgent = gc.playerAgent;
        }

        if (myAgent == null)
        {
            myAgent = npcAgent;
        }

        // Either no player agent and no npcAgent was found, or a player slot has no EndStats. The
        // slot is left untouched, but gotData is still set so anything waiting on it can continue.
        if ((playerNum <= 5 && endStats[playerNum] == null) || myAgent == null)
        {
            Debug.LogError("Couldn't store data for player " + playerNum);
            gotData = true;
            return;
        }

        // Only player slots run this block. Follower slots from 6 upward skip the stats totals,
        // the seed copy and the follower search.
        if (playerNum <= 5)
        {

            Debug.Log("Store MyAgent: " + myAgent + " - " + playerNum);
            gotData = true;

            try
            {
                randomSeedLetter = gc.loadLevel.randomSeedLetter;
                randomSeedNum = gc.loadLevel.randomSeedNum;

                // The += accumulates each level's counters on top of the earlier ones, so EndStats
                // holds run totals. The gunsUsed and meleeUsed flags only ever switch on here,
                // never off.
                endStats[playerNum].killed += gc.stats.killed[playerNum];
                endStats[playerNum].knockedOut += gc.stats.knockedOut[playerNum];
                endStats[playerNum].indirectlyKilled += gc.stats.indirectlyKilled[playerNum];
                endStats[playerNum].innocentsKilled += gc.stats.innocentsKilled[playerNum];
                endStats[playerNum].angered += gc.stats.angered[playerNum];
                endStats[playerNum].damageTaken += gc.stats.damageTaken[playerNum];
                endStats[playerNum].timeTaken += gc.stats.timeTaken[playerNum];
                endStats[playerNum].destruction += gc.stats.destruction[playerNum];
                endStats[playerNum].stoleItems += gc.stats.stoleItems[playerNum];
                endStats[playerNum].treasuresFound += gc.stats.treasuresFound[playerNum];
                endStats[playerNum].moneyFound += gc.stats.moneyFound[playerNum];
                endStats[playerNum].moneySpent += gc.stats.moneySpent[playerNum];
                endStats[playerNum].itemsUsed += gc.stats.itemsUsed[playerNum];
                if (gc.stats.gunsUsed[playerNum])
                {
                    endStats[playerNum].gunsUsed = true;
                }
                if (gc.stats.meleeUsed[playerNum])
                {
                    endStats[playerNum].meleeUsed = true;
                }

                // Added only during player 1's store, so the shared total grows once per level
                // rather than once per player.
                if (playerNum == 1)
                {
                    timeTakenTotal += gc.stats.timeTakenTotal;
                }

                // Plain reference assignments, so the session and the controller share these lists
                // and tables from this point on.
                syringesIdentified = gc.syringesIdentified;
                syringeReferences = gc.syringeReferences;
                syringeColorsAvailable = gc.syringeColorsAvailable;

                questItemsGiven = gc.quests.questItemsGiven;

                randomListTable = gc.rnd.randomListTable;
                randomListTableStatic = gc.rnd.randomListTableStatic;
            }
            catch
            {
                Debug.LogError("Store Error 1");
            }

            // Picks the first follower slot for this player: 1 maps to 6, 2 to 11, 3 to 16, 4 to
            // 21, and any other number falls back to 6. With curPlayerNum incremented per stored
            // follower, player 3's third follower lands in slot 18.
            int curPlayerNum = 6;

            if (playerNum == 2)
            {
                curPlayerNum = 11;
            }

            if (playerNum == 3)
            {
                curPlayerNum = 16;
            }

            if (playerNum == 4)
            {
                curPlayerNum = 21;
            }

            int goStuff = 0;
            try
            {
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent tempAgent = gc.agentList[i];
                    bool dieOrFakeDie = false;
                    // Counts an agent as dead if it is dead and not only faking it, or if its
                    // health is zero or below.
                    if ((tempAgent.dead && !tempAgent.fakeDead) || tempAgent.health <= 0f)
                    {
                        dieOrFakeDie = true;
                    }
                    // Two ways in, by operator precedence. The first branch takes a living, active
                    // employee of this player, other than the player itself, that may change
                    // levels or whose employer has AgentsFollowToNextLevel, unless it is
                    // bodyguarded during NewCharacterEveryLevel. The second branch takes any
                    // bodyguarded employee when that challenge is off, even a dead or inactive
                    // one.
                    if (tempAgent != myAgent && tempAgent.employer != null && tempAgent.employer == myAgent && !dieOrFakeDie && tempAgent.gameObject.activeSelf && ((tempAgent.canGoBetweenLevels || myAgent.statusEffects.hasTrait("AgentsFollowToNextLevel")) && (!tempAgent.oma.bodyGuarded || !gc.challenges.Contains("NewCharacterEveryLevel")))
                        || tempAgent.oma.bodyGuarded && tempAgent.employer == myAgent && !gc.challenges.Contains("NewCharacterEveryLevel"))
                    {
                        // A bodyguard with zero or negative health is raised to 1 before storing,
                        // so it carries over alive.
                        if (tempAgent.oma.bodyGuarded && tempAgent.health <= 0f)
                        {
                            tempAgent.health = 1;
                        }
                        tempAgent.canGoBetweenLevels = true;

                        // The recursive call stores the follower into its own slot; it skips this
                        // player-only block because the slot is 6 or more. goStuff stops the
                        // search after five followers, so each player's block of five slots never
                        // spills into the next player's.
                        gc.sessionData.Store(curPlayerNum, tempAgent, isLevelEnd);
                        goStuff++;
                        curPlayerNum++;
                        if (goStuff == 5)
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
                Debug.LogError("Error storing agent employees: " + myAgent);
            }

        }

        // Each pass removes the first effect without keepBetweenLevels and then rescans from the
        // start, because removal changes the list. The 50-pass cap limits this to at most 50
        // removals.
        try
        {
            bool removed = false;
            int loopNum = 0;
            while (!removed && loopNum < 50)
            {
                removed = true;
                loopNum++;
                for (int i = 0; i < myAgent.statusEffects.StatusEffectList.Count; i++)
                {
                    if (!myAgent.statusEffects.StatusEffectList[i].keepBetweenLevels)
                    {
                        myAgent.statusEffects.RemoveStatusEffect(myAgent.statusEffects.StatusEffectList[i].statusEffectName, false);
                        removed = false;
                        break;
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("Error in Store RemoveStatusEffects");
        }

        // Marked filled before the field copies, so the flag is set even if a later block fails.
        filled[playerNum] = true;

        try
        {
            // Only multiplayer player agents at level end under NewCharacterEveryLevel take this
            // branch. The slot records the next character chosen for that playerColor instead of
            // the current one, and RetrieveStats3 later applies it as the agent's name.
            if (gc.challenges.Contains("NewCharacterEveryLevel") && (myAgent.isPlayer != 0 || myAgent.playerColor != 0) && gc.multiplayerMode && isLevelEnd)
            {
                if (myAgent.playerColor == 1)
                {
                    agentName[playerNum] = gc.playerAgent.objectMult.setNewChar1;
                }
                else if (myAgent.playerColor == 2)
                {
                    agentName[playerNum] = gc.playerAgent.objectMult.setNewChar2;
                }
                else if (myAgent.playerColor == 3)
                {
                    agentName[playerNum] = gc.playerAgent.objectMult.setNewChar3;
                }
                else if (myAgent.playerColor == 4)
                {
                    agentName[playerNum] = gc.playerAgent.objectMult.setNewChar4;
                }

                // The server also records the choice in networkManagerB.nextCharacter, at index
                // playerColor minus 1, and removes it from the pool of available characters.
                if (gc.serverPlayer)
                {
                    if (myAgent.playerColor == 1)
                    {
                        gc.networkManagerB.nextCharacter[0] = gc.playerAgent.objectMult.setNewChar1;
                    }
                    else if (myAgent.playerColor == 2)
                    {
                        gc.networkManagerB.nextCharacter[1] = gc.playerAgent.objectMult.setNewChar2;
                    }
                    else if (myAgent.playerColor == 3)
                    {
                        gc.networkManagerB.nextCharacter[2] = gc.playerAgent.objectMult.setNewChar3;
                    }
                    else if (myAgent.playerColor == 4)
                    {
                        gc.networkManagerB.nextCharacter[3] = gc.playerAgent.objectMult.setNewChar4;
                    }

                    availableAgentsNewCharacterEveryLevel.Remove(agentName[playerNum]);
                }
            }
            else
            {
                // Every other case keeps the agent's current character name.
                agentName[playerNum] = myAgent.agentName;
            }

        }
        catch
        {
            Debug.LogError("Error in Store NewCharacterEveryLevel");
        }

        try
        {
            agentOriginalName[playerNum] = myAgent.agentOriginalName;
            gender[playerNum] = myAgent.gender;
            firstName[playerNum] = myAgent.firstName;
            lastName[playerNum] = myAgent.lastName;

            ghost[playerNum] = myAgent.ghost;

            zombified[playerNum] = myAgent.zombified;

            // A custom character that is zombified is also flagged customZombified on the live
            // agent, not only in the stored slot.
            if (myAgent.zombified && myAgent.agentName == "Custom")
            {
                myAgent.customZombified = true;
            }

            loud[playerNum] = myAgent.loud;
            shapeShifter[playerNum] = myAgent.shapeShifter;

            // These single-field try blocks swallow any exception with no log, so a failed copy
            // leaves the slot's earlier value in place.
            try
            {
                electronic[playerNum] = myAgent.electronic;
            }
            catch
            {
            }

            try
            {
                bodyGuarded[playerNum] = myAgent.oma.bodyGuarded;
            }
            catch
            {
            }

            inhuman[playerNum] = myAgent.inhuman;
            try
            {
                beast[playerNum] = myAgent.beast;
            }
            catch
            {
            }

            enforcer[playerNum] = myAgent.enforcer;

            try
            {
                firefighter[playerNum] = myAgent.firefighter;
            }
            catch
            {
            }

            shirtless[playerNum] = myAgent.shirtless;
            pantsless[playerNum] = myAgent.pantsless;
            scary[playerNum] = myAgent.scary;

            try
            {
                scary2[playerNum] = myAgent.scary2;
            }
            catch
            {
            }

            try
            {
                ownersNotHostile[playerNum] = myAgent.ownersNotHostile;
            }
            catch
            {
            }

            try
            {
                bigCollider[playerNum] = myAgent.bigCollider;
            }
            catch
            {
            }

            try
            {
                hasMindControl[playerNum] = myAgent.hasMindControl;
            }
            catch
            {
            }

            try
            {
                feelingLucky[playerNum] = myAgent.feelingLucky;
                feelingUnlucky[playerNum] = myAgent.feelingUnlucky;
            }
            catch
            {
            }

            confused[playerNum] = myAgent.confused;

            try
            {
                diminutive[playerNum] = myAgent.diminutive;
            }
            catch
            {
            }

            upperCrusty[playerNum] = myAgent.upperCrusty;

            try
            {
                aboveTheLaw[playerNum] = myAgent.aboveTheLaw;
            }
            catch
            {
            }

            try
            {
                copsDontCare[playerNum] = myAgent.copsDontCare;
            }
            catch
            {
            }

            enslavedByPlayer[playerNum] = myAgent.enslavedByPlayer;
            mutinous[playerNum] = myAgent.mutinous;

            try
            {
                preventsMindControl[playerNum] = myAgent.preventsMindControl;
                preventStatusEffects[playerNum] = myAgent.preventStatusEffects;
                wontFlee[playerNum] = myAgent.wontFlee;
                mustFlee[playerNum] = myAgent.mustFlee;
                originalWerewolf[playerNum] = myAgent.originalWerewolf;
            }
            catch
            {
            }

            try
            {
                superSpecialAbility[playerNum] = myAgent.oma.superSpecialAbility;
            }
            catch
            {
            }

            hardToSeeFromDistance[playerNum] = myAgent.hardToSeeFromDistance;

            timeSinceLastTookDrugs[playerNum] = myAgent.timeSinceLastTookDrugs;

            // A player-controlled agent that is dead, a ghost or out of health is stored as a
            // ghost with health 0. Only the server or the owning client does this, so only one
            // machine writes it. health is copied after this point, so the stored health is also
            // 0.
            if (myAgent.dead || myAgent.ghost || myAgent.health <= 0f)
            {
                if (myAgent.isPlayer > 0 || myAgent.playerColor != 0)
                {
                    if (gc.serverPlayer || myAgent.localPlayer)
                    {
                        Debug.Log("SessionData Ghost: " + myAgent + " - " + myAgent.playerColor + " - " + myAgent.dead + " - " + myAgent.ghost + " - " + myAgent.health);
                        ghost[playerNum] = true;
                        myAgent.health = 0;
                    }
                }
            }

            health[playerNum] = myAgent.health;
            healthMax[playerNum] = myAgent.healthMax;

            enduranceStatDefault[playerNum] = myAgent.enduranceStatDefault;
            enduranceStatMod[playerNum] = myAgent.enduranceStatMod;
            speedMax[playerNum] = myAgent.speedMax;
            speedStatDefault[playerNum] = myAgent.speedStatDefault;
            speedStatMod[playerNum] = myAgent.speedStatMod;
            strength[playerNum] = myAgent.strength;
            strengthMax[playerNum] = myAgent.strengthMax;
            strengthStatDefault[playerNum] = myAgent.strengthStatDefault;
            strengthStatMod[playerNum] = myAgent.strengthStatMod;
            accuracyStatDefault[playerNum] = myAgent.accuracyStatDefault;
            accuracyStatMod[playerNum] = myAgent.accuracyStatMod;
            deathMethod[playerNum] = myAgent.deathMethod;
            deathMethodItem[playerNum] = myAgent.deathMethodItem;
            deathMethodObject[playerNum] = myAgent.deathMethodObject;
            deathKiller[playerNum] = myAgent.deathKiller;

            // Records the character this agent is leaving as. RetrieveInventory3 uses it under
            // NewCharacterEveryLevel to strip that character's exclusive starting items.
            previousAgentName[playerNum] = myAgent.agentName;
        }
        catch
        {
            Debug.LogError("Store Error 2");
        }

        // Keeps the ability item's current count. RetrieveInventory3 puts it back for projectile
        // abilities.
        try
        {
            if (myAgent.inventory.equippedSpecialAbility != null)
            {
                specialAbilityCount[playerNum] = myAgent.inventory.equippedSpecialAbility.invItemCount;
            }
        }
        catch
        {
        }

        try
        {
            bigQuest[playerNum] = myAgent.bigQuest;
            Debug.Log("Storing BigQuest: " + playerNum + " - " + myAgent + " - " + myAgent.bigQuest);
        }
        catch
        {
            Debug.LogError("Couldn't Store BigQuest: " + playerNum + " - " + myAgent + " - " + myAgent.bigQuest);
        }

        try
        {
            setInitialCategories[playerNum] = myAgent.setInitialCategories;
            category1[playerNum] = myAgent.category1;
            category2[playerNum] = myAgent.category2;
            category3[playerNum] = myAgent.category3;
        }
        catch
        {
        }

        try
        {
            modMeleeSkill[playerNum] = myAgent.modMeleeSkill;
            modGunSkill[playerNum] = myAgent.modGunSkill;
            modToughness[playerNum] = myAgent.modToughness;
            modVigilant[playerNum] = myAgent.modVigilant;

            // With no employer, employerNum keeps whatever value the slot already held.
            if (myAgent.employer != null)
            {
                if (gc.multiplayerMode)
                {
                    employerNum[playerNum] = myAgent.employer.playerColor;
                }
                else
                {
                    employerNum[playerNum] = myAgent.employer.isPlayer;
                }
            }

            // A new list per store means entries from an earlier store of this slot never mix in.
            // The loops copy references to the agent's own StatusEffect and Trait objects.
            statusEffectList[playerNum] = new List<StatusEffect>();
            traitList[playerNum] = new List<Trait>();

            statusEffectList[playerNum].Clear();
            traitList[playerNum].Clear();

            if (myAgent.statusEffects.StatusEffectList != null)
            {
                for (int i = 0; i < myAgent.statusEffects.StatusEffectList.Count; i++)
                {
                    statusEffectList[playerNum].Add(myAgent.statusEffects.StatusEffectList[i]);
                }
            }

            if (myAgent.statusEffects.TraitList != null)
            {
                for (int i = 0; i < myAgent.statusEffects.TraitList.Count; i++)
                {
                    traitList[playerNum].Add(myAgent.statusEffects.TraitList[i]);
                }
            }

            // At level end each item's links to the agent, inventory database, interface and world
            // object are cleared, so stored items keep no references to objects from the level
            // being left. RetrieveInventory3 sets agent, database and interface again for the new
            // agent.
            if (isLevelEnd)
            {
                foreach (InvItem invItem in myAgent.inventory.InvItemList)
                {
                    invItem.agent = null;
                    invItem.database = null;
                    invItem.invInterface = null;
                    invItem.objectReal = null;
                }
                // This unlinks the head piece left by an earlier Store of this slot, because the
                // current default head piece is only copied in further down.
                if (defaultArmorHead[playerNum] != null)
                {
                    defaultArmorHead[playerNum].agent = null;
                    defaultArmorHead[playerNum].database = null;
                    defaultArmorHead[playerNum].invInterface = null;
                    defaultArmorHead[playerNum].objectReal = null;
                }
            }

            invItemList[playerNum] = new List<InvItem>();
            if (myAgent.inventory.InvItemList != null)
            {
                for (int i = 0; i < myAgent.inventory.InvItemList.Count; i++)
                {
                    invItemList[playerNum].Add(myAgent.inventory.InvItemList[i]);
                }
            }

            // References to the equipped items. RetrieveInventory3 uses only their names and
            // counts to find matching items again.
            equippedWeapon[playerNum] = myAgent.inventory.equippedWeapon;
            equippedSpecialAbility[playerNum] = myAgent.inventory.equippedSpecialAbility;
            equippedArmor[playerNum] = myAgent.inventory.equippedArmor;
            equippedArmorHead[playerNum] = myAgent.inventory.equippedArmorHead;
            defaultArmorHead[playerNum] = myAgent.inventory.defaultArmorHead;

            skinColor[playerNum] = myAgent.agentHitboxScript.skinColor;
            skinColorName[playerNum] = myAgent.agentHitboxScript.skinColorName;
            hairColor[playerNum] = myAgent.agentHitboxScript.hairColor;
            hairColorName[playerNum] = myAgent.agentHitboxScript.hairColorName;
            facialHairColor[playerNum] = myAgent.agentHitboxScript.facialHairColor;
            facialHairColorName[playerNum] = myAgent.agentHitboxScript.facialHairColorName;

            bodyColor[playerNum] = myAgent.agentHitboxScript.bodyColor;
            legsColor[playerNum] = myAgent.agentHitboxScript.legsColor;
            eyesColor[playerNum] = myAgent.agentHitboxScript.eyesColor;
            // Body type and the body and leg colour names are stored only for the Custom
            // character. Other agents keep whatever the slot held before.
            if (myAgent.agentName == "Custom")
            {
                bodyType[playerNum] = myAgent.customCharacterData.bodyType;
                bodyColorName[playerNum] = myAgent.customCharacterData.bodyColorName;
                legsColorName[playerNum] = myAgent.customCharacterData.legsColorName;
            }
            hairType[playerNum] = myAgent.agentHitboxScript.hairType;
            facialHairType[playerNum] = myAgent.agentHitboxScript.facialHairType;
            headPieceType[playerNum] = myAgent.agentHitboxScript.headPieceType;
            canHaveFacialHair[playerNum] = myAgent.agentHitboxScript.canHaveFacialHair;
            cantShowHairUnderHeadPiece[playerNum] = myAgent.agentHitboxScript.cantShowHairUnderHeadPiece;

            customCharacterData[playerNum] = myAgent.customCharacterData;

            // Items marked destroyAtLevelEnd or questItem are destroyed on the agent. Their stored
            // entry is replaced with a blank InvItem instead of being removed, so the indices of
            // the remaining items stay the same.
            if (isLevelEnd)
            {
                for (int i = 0; i < invItemList[playerNum].Count; i++)
                {
                    InvItem curItem = invItemList[playerNum][i];
                    if (curItem.destroyAtLevelEnd || curItem.questItem)
                    {
                        myAgent.inventory.DestroyItem(curItem);
                        invItemList[playerNum][i] = new InvItem();
                    }
                }
                gc = null;
            }
        }
        catch
        {
            Debug.LogError("Store Error 3");
        }

    }

    /// <summary>
    /// Writes the seed that Store captured back onto the level loader.
    /// </summary>
    public void RetrieveSeeds()
    {
        GameController gc = GameController.gameController;

        gc.loadLevel.randomSeedLetter = randomSeedLetter;
        gc.loadLevel.randomSeedNum = randomSeedNum;
    }

    /// <summary>
    /// Starts the coroutine rather than applying data at once, because the slot's agent may not
    /// exist yet. npcAgent is only the fallback when no player agent matches.
    /// </summary>
    public void RetrieveStats(int playerNum, Agent npcAgent = null)
    {
        StartCoroutine(RetrieveStats2(playerNum, npcAgent));
    }

    /// <summary>
    /// Repeats the player-list lookup once per frame until an agent is found or npcAgent is
    /// non-null, then calls RetrieveStats3. If neither ever appears, the coroutine keeps yielding.
    /// </summary>
    public IEnumerator RetrieveStats2(int playerNum, Agent npcAgent)
    {
        GameController gc = GameController.gameController;

        Agent myAgent = null;
        do
        {
            if (gc.multiplayerMode && playerNum > 0)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].isPlayer == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }

            if (myAgent == null)
            {
                myAgent = npcAgent;
            }

            if (myAgent == null)
            {
                yield return null;
            }
        } while (myAgent == null);
        RetrieveStats3(myAgent, playerNum, npcAgent);
    }

    /// <summary>
    /// Writes names, health, stats, employer and appearance from the slot onto the agent. Under
    /// NewCharacterEveryLevel a player agent keeps its new character's own stats and looks; only
    /// health and the employer come from the slot. It finishes by pointing the controller's syringe
    /// and quest lists back at the session's lists.
    /// </summary>
    public void RetrieveStats3(Agent myAgent, int playerNum, Agent npcAgent)
    {
        Debug.Log("RetrieveStats3: " + myAgent + " - " + playerNum + " - " + npcAgent);
        GameController gc = GameController.gameController;

        // For player agents under this challenge, the stored name, which Store set to the next
        // character, is applied only in multiplayer and not while a saved game loads. Body strings
        // are rebuilt in all these cases.
        if (gc.challenges.Contains("NewCharacterEveryLevel") && (myAgent.isPlayer != 0 || myAgent.playerColor != 0))
        {
            if (gc.multiplayerMode && !gc.saveGame.loadingSavedGame)
            {
                myAgent.agentName = agentName[playerNum];
                myAgent.agentRealName = gc.nameDB.GetName(agentName[playerNum], "Agent");
            }
            myAgent.agentHitboxScript.SetupBodyStrings();
        }
        else
        {
            myAgent.agentName = agentName[playerNum];
            // Custom characters keep their existing display name; the other characters look theirs
            // up in the name database.
            if (myAgent.agentName != "Custom")
            {
                myAgent.agentRealName = gc.nameDB.GetName(agentName[playerNum], "Agent");
            }
        }

        myAgent.agentOriginalName = agentOriginalName[playerNum];

        if (myAgent.agentName == "Zombie")
        {
            myAgent.agentHitboxScript.SetupBodyStrings();
        }

        myAgent.gender = gender[playerNum];
        myAgent.firstName = firstName[playerNum];
        myAgent.lastName = lastName[playerNum];

        myAgent.health = health[playerNum];

        myAgent.skillPoints.levelsGained = levelsGained[myAgent.isPlayer];

        // Non-player agents take this branch even under the challenge, so followers always get
        // their full stored stats back.
        if (!gc.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0))
        {
            myAgent.healthMax = healthMax[playerNum];
            if (gc.multiplayerMode)
            {
                // The network copy of healthMax is an int, so a fraction is dropped; for example
                // 87.5 becomes 87.
                myAgent.oma.healthMax = (int)myAgent.healthMax;
            }
            myAgent.enduranceStatDefault = enduranceStatDefault[playerNum];
            myAgent.enduranceStatMod = enduranceStatMod[playerNum];
            myAgent.speedMax = speedMax[playerNum];
            myAgent.speedStatDefault = speedStatDefault[playerNum];
            myAgent.speedStatMod = speedStatMod[playerNum];
            myAgent.strength = strength[playerNum];
            myAgent.strengthMax = strengthMax[playerNum];
            myAgent.strengthStatDefault = strengthStatDefault[playerNum];
            myAgent.strengthStatMod = strengthStatMod[playerNum];
            myAgent.accuracyStatDefault = accuracyStatDefault[playerNum];
            myAgent.accuracyStatMod = accuracyStatMod[playerNum];
            myAgent.deathMethod = deathMethod[playerNum];
            myAgent.deathMethodItem = deathMethodItem[playerNum];
            myAgent.deathMethodObject = deathMethodObject[playerNum];
            myAgent.deathKiller = deathKiller[playerNum];

            try
            {
                myAgent.bigQuest = bigQuest[playerNum];
                Debug.Log("Set BigQuest from SessionData: " + playerNum + " - " + myAgent + " - " + myAgent.bigQuest);
            }
            catch
            {
                Debug.LogError("Couldn't retrieve Big Quest: " + playerNum + " - " + myAgent);
            }

            myAgent.modMeleeSkill = modMeleeSkill[playerNum];
            myAgent.modGunSkill = modGunSkill[playerNum];
            myAgent.modToughness = modToughness[playerNum];
            myAgent.modVigilant = modVigilant[playerNum];

            try
            {
                myAgent.setInitialCategories = setInitialCategories[playerNum];
                myAgent.category1 = category1[playerNum];
                myAgent.category2 = category2[playerNum];
                myAgent.category3 = category3[playerNum];
            }
            catch
            {
            }
        }
        else
        {
            // A new character that keeps the stored health is capped at its own maximum. For
            // example, stored health 120 with a new healthMax of 100 becomes 100.
            if (myAgent.health > myAgent.healthMax)
            {
                myAgent.health = myAgent.healthMax;
            }
        }

        // Reconnects hired agents to whichever player agent now has that number. A value of 0 or
        // above 4 leaves the employer unchanged.
        if (employerNum[playerNum] == 1)
        {
            myAgent.SetEmployer(gc.playerAgent);
        }
        else if (employerNum[playerNum] == 2)
        {
            myAgent.SetEmployer(gc.playerAgent2);
        }
        else if (employerNum[playerNum] == 3)
        {
            myAgent.SetEmployer(gc.playerAgent3);
        }
        else if (employerNum[playerNum] == 4)
        {
            myAgent.SetEmployer(gc.playerAgent4);
        }

        if (!gc.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0))
        {
            myAgent.agentHitboxScript.skinColor = skinColor[playerNum];
            myAgent.agentHitboxScript.skinColorName = skinColorName[playerNum];
            myAgent.agentHitboxScript.hairColor = hairColor[playerNum];
            myAgent.agentHitboxScript.hairColorName = hairColorName[playerNum];
            myAgent.agentHitboxScript.facialHairColor = facialHairColor[playerNum];
            myAgent.agentHitboxScript.facialHairColorName = facialHairColorName[playerNum];

            myAgent.agentHitboxScript.bodyColor = bodyColor[playerNum];
            myAgent.agentHitboxScript.legsColor = legsColor[playerNum];
            myAgent.agentHitboxScript.eyesColor = eyesColor[playerNum];
            myAgent.agentHitboxScript.hairType = hairType[playerNum];
            myAgent.agentHitboxScript.facialHairType = facialHairType[playerNum];
            myAgent.agentHitboxScript.headPieceType = headPieceType[playerNum];
            myAgent.agentHitboxScript.canHaveFacialHair = canHaveFacialHair[playerNum];
            myAgent.agentHitboxScript.cantShowHairUnderHeadPiece = cantShowHairUnderHeadPiece[playerNum];
            // On a multiplayer server a Custom character's colour names are converted to the
            // integer form kept on oma, alongside the body type.
            if (gc.serverPlayer && gc.multiplayerMode)
            {
                if (myAgent.agentName == "Custom")
                {
                    myAgent.oma.bodyColor = myAgent.oma.convertColorToInt(bodyColorName[playerNum]);
                    myAgent.oma.NetworkbodyType = bodyType[playerNum];
                    myAgent.oma.legsColor = myAgent.oma.convertColorToInt(legsColorName[playerNum]);
                    myAgent.oma.hairColor = myAgent.oma.convertColorToInt(hairColorName[playerNum]);
                    myAgent.oma.skinColor = myAgent.oma.convertColorToInt(skinColorName[playerNum]);
                }
            }
        }

        myAgent.customCharacterData = customCharacterData[playerNum];

        if (myAgent.customCharacterData != null)
        {
            myAgent.agentHitboxScript.SetupBodyStrings();
        }

        // Marked as set up whatever branch ran above.
        myAgent.agentHitboxScript.hasSetup = true;

        // Points the controller at the lists saved by Store. These are usually the same objects
        // Store took from it.
        gc.syringesIdentified = syringesIdentified;
        gc.syringeReferences = syringeReferences;
        gc.syringeColorsAvailable = syringeColorsAvailable;

        gc.quests.questItemsGiven = questItemsGiven;

        gc = null;
    }

    /// <summary>
    /// Like RetrieveStats, this defers the work to a coroutine that waits for the agent.
    /// </summary>
    public void RetrieveInventory(int playerNum, Agent npcAgent)
    {
        StartCoroutine(RetrieveInventory2(playerNum, npcAgent));
    }

    /// <summary>
    /// Waits one frame, then waits through a client character restore until client data has loaded.
    /// It then waits for a local playerAgent and for the slot's agent to resolve. Under
    /// RandomItemsEveryLevel it also waits for the random selection data before calling
    /// RetrieveInventory3.
    /// </summary>
    IEnumerator RetrieveInventory2(int playerNum, Agent npcAgent)
    {
        yield return null;

        GameController gc = GameController.gameController;

        Agent myAgent = null;
        while (gc.clientRestoringCharacter)
        {
            if (gc.loadedClientData)
            {
                break;
            }
            yield return null;
        }
        while (GameController.gameController.playerAgent == null)
        {
            yield return null;
        }
        do
        {
            if (gc.multiplayerMode && playerNum > 0)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].isPlayer == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }

            if (myAgent == null)
            {
                myAgent = npcAgent;
            }

            if (myAgent == null)
            {
                yield return null;
            }
        } while (myAgent == null);

        if (gc.challenges.Contains("RandomItemsEveryLevel") && myAgent.isPlayer != 0)
        {
            while (!gc.randomSelection.loadedRandomness)
            {
                yield return null;
            }
        }

        RetrieveInventory3(myAgent, playerNum, npcAgent);
    }

    /// <summary>
    /// Replaces the agent's inventory with the stored items, refreshes their display names and
    /// applies the challenge rules. It then relinks the items to this agent, re-equips weapon,
    /// ability and armour, restores the default head piece, and applies refill and money traits.
    /// Each step has its own try block, so one failed step logs an error and later steps still run.
    /// </summary>
    public void RetrieveInventory3(Agent myAgent, int playerNum, Agent npcAgent)
    {
        Debug.Log("RetrieveInventory3: " + myAgent + " - " + playerNum + " - " + npcAgent);
        GameController gc = GameController.gameController;

        // Under NewCharacterEveryLevel, items flagged as just added for the new character are set
        // aside first, because the inventory is about to be replaced with the stored list.
        List<InvItem> toKeep = new List<InvItem>();
        try
        {
            if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel"))
            {
                for (int i = 0; i < myAgent.inventory.InvItemList.Count; i++)
                {
                    if (myAgent.inventory.InvItemList[i].justAddedForNewCharacterEveryLevel)
                    {
                        toKeep.Add(myAgent.inventory.InvItemList[i]);
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 1");
        }

        try
        {
            // Clearing and refilling keeps the agent's own list object while its contents become
            // the stored items. If the slot is null, for example after an earlier retrieve, the
            // current inventory is kept.
            if (invItemList[playerNum] != null)
            {
                myAgent.inventory.InvItemList.Clear();
                for (int i = 0; i < invItemList[playerNum].Count; i++)
                {
                    myAgent.inventory.InvItemList.Add(invItemList[playerNum][i]);
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 2 - " + myAgent.inventory + " - " + invItemList);
        }

        // Display name and description are looked up again from each item's invItemName.
        for (int i = 0; i < myAgent.inventory.InvItemList.Count; i++)
        {
            InvItem tempItem = myAgent.inventory.InvItemList[i];
            tempItem.invItemRealName = gc.nameDB.GetName(tempItem.invItemName, "Item");
            tempItem.invItemDescription = gc.nameDB.GetName(tempItem.invItemName, "Description");
        }

        try
        {

            // Player agents under RandomItemsEveryLevel lose every droppable item except Money.
            // They then get one random melee item, one gun, two healing items and three non-weapon
            // tools.
            if (gc.challenges.Contains("RandomItemsEveryLevel") && myAgent.isPlayer != 0)
            {
                int goes = 0;
                int goes2 = 0;
                for (int i = 0; i < myAgent.inventory.InvItemList.Count; i++)
                {
                    InvItem invItem = myAgent.inventory.InvItemList[i];
                    if (!invItem.CantDrop(myAgent) && invItem.invItemName != "Money")
                    {
                        myAgent.inventory.DestroyItem(invItem);
                    }
                }
                // Each pick is rerolled while the agent already holds the result, up to 100 tries.
                // When all 100 tries land on held items the slot is skipped, and nothing is added
                // for it.
                string randomItemEveryLevel = "";
                do
                {
                    randomItemEveryLevel = gc.rnd.RandomSelect("RandomItemsEveryLevelMelee", "Items");
                    goes++;
                } while (myAgent.inventory.HasItem(randomItemEveryLevel) && goes < 100);
                if (goes < 100)
                {
                    InvItem tempItem = new InvItem();
                    tempItem.invItemName = randomItemEveryLevel;
                    // A throwaway InvItem is set up only to read initCount, which becomes the
                    // starting count of the added item.
                    tempItem.ItemSetup(false);
                    tempItem.invItemCount = tempItem.initCount;
                    myAgent.inventory.AddItemPlayerStart(randomItemEveryLevel, tempItem.invItemCount);
                }

                goes = 0;
                do
                {
                    randomItemEveryLevel = gc.rnd.RandomSelect("RandomItemsEveryLevelGun", "Items");
                    goes++;
                } while (myAgent.inventory.HasItem(randomItemEveryLevel) && goes < 100);
                if (goes < 100)
                {
                    InvItem tempItem = new InvItem();
                    tempItem.invItemName = randomItemEveryLevel;
                    tempItem.ItemSetup(false);
                    tempItem.invItemCount = tempItem.initCount;
                    myAgent.inventory.AddItemPlayerStart(randomItemEveryLevel, tempItem.invItemCount);
                }

                // Healing items are always added with a count of 1, not their initCount.
                for (int j = 0; j < 2; j++)
                {
                    goes = 0;
                    do
                    {
                        randomItemEveryLevel = gc.rnd.RandomSelect("RandomItemsEveryLevelHealing", "Items");
                        goes++;
                    } while (myAgent.inventory.HasItem(randomItemEveryLevel) && goes < 100);
                    if (goes < 100)
                    {
                        InvItem tempItem = new InvItem();
                        tempItem.invItemName = randomItemEveryLevel;
                        tempItem.ItemSetup(false);
                        tempItem.invItemCount = 1;
                        myAgent.inventory.AddItemPlayerStart(randomItemEveryLevel, tempItem.invItemCount);
                    }
                }

                // Tool picks that turn out to be weapons are rerolled. goes2 is not reset between
                // the three tools, so they share one budget of 100 weapon rerolls, and a tool is
                // skipped once that budget is spent.
                for (int j = 0; j < 3; j++)
                {
                    InvItem tempItem = new InvItem();
                    do
                    {
                        goes = 0;
                        do
                        {
                            randomItemEveryLevel = gc.rnd.RandomSelect("RandomItemsEveryLevelTool", "Items");
                            goes++;
                        } while (myAgent.inventory.HasItem(randomItemEveryLevel) && goes < 100);
                        if (goes < 100)
                        {
                            tempItem = new InvItem();
                            tempItem.invItemName = randomItemEveryLevel;
                            tempItem.ItemSetup(false);
                            tempItem.invItemCount = tempItem.initCount;
                        }
                        goes2++;
                    } while (tempItem.isWeapon && goes2 < 100);
                    if (goes2 < 100)
                    {
                        myAgent.inventory.AddItemPlayerStart(randomItemEveryLevel, tempItem.invItemCount);
                    }
                }
            }

        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 2.5 - " + myAgent.inventory + " - " + invItemList);
        }

        try
        {

            // Removes the previous character's exclusive starting items one at a time, rescanning
            // after each removal, for at most 20 passes.
            if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel"))
            {
                bool doAgain = false;
                int goes = 0;
                do
                {
                    goes++;
                    doAgain = false;
                    for (int i = 0; i < myAgent.inventory.InvItemList.Count; i++)
                    {
                        InvItem invItem = myAgent.inventory.InvItemList[i];
                        if (invItem.CharacterExclusiveSpecificCharacter(previousAgentName[playerNum]) && invItem.startingItem)
                        {
                            myAgent.inventory.DestroyItem(invItem);
                            doAgain = true;
                            break;
                        }
                    }
                } while (doAgain && goes < 20);

                // Re-adds the new character's set-aside items the agent does not already hold.
                // When the inventory is full, the first droppable item is dropped at the agent's
                // start position to make room. startingItem is saved before AddItem and restored
                // on the returned item, and the just-added flag is cleared.
                foreach (InvItem keepItem in toKeep)
                {
                    if (!myAgent.inventory.HasItem(keepItem.invItemName))
                    {
                        bool tempBool;
                        if (!myAgent.inventory.hasEmptySlot())
                        {
                            for (int i = 0; i < myAgent.inventory.InvItemList.Count; i++)
                            {
                                InvItem invItem = myAgent.inventory.InvItemList[i];
                                if (!invItem.CantDrop(previousAgentName[playerNum]))
                                {
                                    Item droppedItem = myAgent.inventory.DropItem(invItem);
                                    myAgent.inventory.DropItemAtStart(droppedItem);
                                    break;
                                }
                            }
                        }
                        tempBool = keepItem.startingItem;
                        InvItem tempItem = myAgent.inventory.AddItem(keepItem);
                        tempItem.justAddedForNewCharacterEveryLevel = false;
                        tempItem.startingItem = tempBool;
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 3");
        }

        try
        {

            // A slot that was already retrieved or never stored stops here, after the challenge
            // steps above but before relinking and equipping.
            if (invItemList[playerNum] == null)
            {
                Debug.LogError("Couldn't retrieve inventory for player " + playerNum);
                return;
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 4");
        }

        try
        {

            // Links every stored item to the new agent, its inventory and its interface. A Money
            // item is assigned to inventory.money only later, once loading completes, so the log
            // just below still shows the old money.
            foreach (InvItem invItem in invItemList[playerNum])
            {
                invItem.agent = myAgent;
                invItem.database = myAgent.inventory;
                invItem.invInterface = myAgent.mainGUI.invInterface;
                if (invItem.invItemName == "Money")
                {
                    Debug.Log("Money Test: " + myAgent + " - " + invItem.invItemCount);
                    StartCoroutine(SetInventoryMoney(myAgent, invItem));
                }
            }
            // Clearing the slot makes a second retrieve of this slot end at the null check above.
            invItemList[playerNum] = null;
            Debug.Log("Money Test 2: " + myAgent + " - " + myAgent.inventory.money.invItemCount);
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 5");
        }

        try
        {

            // The equipped weapon is found by name and count in the restored inventory. Its
            // equipped flag is cleared before EquipWeapon is called. If no item matches, nothing
            // is equipped.
            if (equippedWeapon[playerNum] != null && equippedWeapon[playerNum].invItemName != null)
            {
                InvItem weaponItem = myAgent.inventory.FindItemWithCount(equippedWeapon[playerNum].invItemName, equippedWeapon[playerNum].invItemCount);
                if (weaponItem != null)
                {
                    weaponItem.equipped = false;
                    myAgent.inventory.EquipWeapon(weaponItem, false);
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 6");
        }

        try
        {

            // Under NewCharacterEveryLevel a player's old special ability is not restored.
            // Otherwise the ability is given again by name. A projectile ability gets back the
            // count saved by Store, and a Firefighter with superSpecialAbility gets a full
            // initCount instead.
            if (!gc.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0))
            {
                if (equippedSpecialAbility[playerNum] != null && equippedSpecialAbility[playerNum].invItemName != null)
                {
                    equippedSpecialAbility[playerNum].equipped = false;
                    myAgent.statusEffects.GiveSpecialAbility(equippedSpecialAbility[playerNum].invItemName);
                    if (myAgent.inventory.equippedSpecialAbility != null)
                    {
                        try
                        {
                            if (myAgent.inventory.equippedSpecialAbility.itemType == "WeaponProjectile")
                            {
                                myAgent.inventory.equippedSpecialAbility.invItemCount = specialAbilityCount[playerNum];
                            }
                            if (myAgent.agentName == "Firefighter" && myAgent.oma.superSpecialAbility)
                            {
                                myAgent.inventory.equippedSpecialAbility.invItemCount = myAgent.inventory.equippedSpecialAbility.initCount;
                            }
                        }
                        catch
                        {

                        }
                    }
                    // Only a local player agent has the buff display updated.
                    if (myAgent.isPlayer > 0 && myAgent.localPlayer)
                    {
                        myAgent.inventory.buffDisplay.AddSpecialAbility();
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 7");
        }

        try
        {

            if (equippedArmor[playerNum] != null && equippedArmor[playerNum].invItemName != null)
            {
                InvItem armorItem = myAgent.inventory.FindItemWithCount(equippedArmor[playerNum].invItemName, equippedArmor[playerNum].invItemCount);
                if (armorItem != null)
                {
                    armorItem.equipped = false;
                    myAgent.inventory.EquipArmor(armorItem, false);
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 8");
        }
        try
        {

            // Under NewCharacterEveryLevel a player's permanent head piece is not re-equipped,
            // though the item remains in the inventory.
            if (equippedArmorHead[playerNum] != null && equippedArmorHead[playerNum].invItemName != null)
            {
                InvItem armorItem = myAgent.inventory.FindItemWithCount(equippedArmorHead[playerNum].invItemName, equippedArmorHead[playerNum].invItemCount);
                if (armorItem != null)
                {
                    armorItem.equipped = false;

                    if (!gc.challenges.Contains("NewCharacterEveryLevel") || ((myAgent.isPlayer == 0 && myAgent.playerColor == 0) || !equippedArmorHead[playerNum].permanentHeadPiece))
                    {
                        myAgent.inventory.EquipArmorHead(armorItem, false);
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 9");
        }

        try
        {

            // The default head piece is restored only outside the challenge or for non-player
            // agents. On the server a player's head piece is also converted to its integer form
            // for oma.
            if (!gc.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0))
            {
                if (defaultArmorHead[playerNum] != null && defaultArmorHead[playerNum].invItemName != null)
                {
                    myAgent.inventory.defaultArmorHead = defaultArmorHead[playerNum];
                    myAgent.agentHitboxScript.prevDir = "XX";

                    if (gc.serverPlayer && myAgent.isPlayer != 0 && myAgent.inventory.defaultArmorHead != null)
                    {
                        myAgent.oma.startingHeadPiece = myAgent.oma.convertArmorHeadToInt(myAgent.inventory.defaultArmorHead.invItemName);
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 10");
        }

        try
        {
            // A player who is a Slavemaster or has the Enslave ability has their SlaveHelmetRemote
            // count set to 3 at each level start.
            if (myAgent.agentName == "Slavemaster" || myAgent.statusEffects.hasSpecialAbility("Enslave"))
            {
                if (myAgent.isPlayer != 0)
                {
                    InvItem invItem = myAgent.inventory.FindItem("SlaveHelmetRemote");
                    if (invItem != null)
                    {
                        invItem.invItemCount = 3;
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 11");
        }

        try
        {
            myAgent.inventory.RechargeItemsFully();
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 12");
        }

        try
        {

            // Only the owning client or, for NPCs, this machine applies the refill.
            // ReloadWeaponsNewLevel adds 40% of maxAmmo and is checked first; the second trait
            // adds 65%. Both are truncated and capped at maxAmmo. With maxAmmo 24 and 20 rounds
            // held, the 40% trait adds 9, and 29 is capped to 24.
            if (myAgent.statusEffects.hasTrait("ReloadWeaponsNewLevel") || myAgent.statusEffects.hasTrait("ReloadWeaponsNewLevel2"))
            {
                if (myAgent.localPlayer || myAgent.isPlayer == 0)
                {
                    foreach (InvItem invItem in myAgent.inventory.InvItemList)
                    {
                        if (invItem.itemType == "WeaponProjectile" && !invItem.noRefills && !invItem.Categories.Contains("NotRealWeapons"))
                        {
                            if (myAgent.statusEffects.hasTrait("ReloadWeaponsNewLevel"))
                            {
                                invItem.invItemCount += (int)(invItem.maxAmmo * 0.4f);
                            }
                            else if (myAgent.statusEffects.hasTrait("ReloadWeaponsNewLevel2"))
                            {
                                invItem.invItemCount += (int)(invItem.maxAmmo * 0.65f);
                            }
                            if (invItem.invItemCount > invItem.maxAmmo)
                            {
                                invItem.invItemCount = invItem.maxAmmo;
                            }
                        }
                    }
                    // A projectile special ability is refilled to initCount whenever either refill
                    // trait is present.
                    if (myAgent.inventory.equippedSpecialAbility != null && myAgent.inventory.equippedSpecialAbility.itemType == "WeaponProjectile")
                    {
                        myAgent.inventory.equippedSpecialAbility.invItemCount = myAgent.inventory.equippedSpecialAbility.initCount;
                    }
                }
            }

        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 13");
        }

        try
        {
            // The owning client handles player agents and the server handles NPCs, so each bonus
            // is paid on one machine only.
            if (myAgent.statusEffects.hasTrait("MoneyAtLevelStart") || myAgent.statusEffects.hasTrait("MoneyAtLevelStart2"))
            {
                if ((myAgent.isPlayer != 0 && myAgent.localPlayer) || (gc.serverPlayer && myAgent.isPlayer == 0))
                {
                    myAgent.AddMoneyAtPlayerStart();
                }
            }

            if (myAgent.statusEffects.hasStatusEffect("Revenue"))
            {
                if ((myAgent.isPlayer != 0 && myAgent.localPlayer) || (gc.serverPlayer && myAgent.isPlayer == 0))
                {
                    myAgent.AddRevenueAtPlayerStart();
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVEINVENTORY 13");
        }

        gc = null;
    }

    /// <summary>
    /// Waits until the level reports loadCompleteReally before making the stored Money item the
    /// inventory's money and running MoneyCheck.
    /// </summary>
    IEnumerator SetInventoryMoney(Agent myAgent, InvItem myInvItem)
    {
        GameController gc = GameController.gameController;

        while (!gc.loadCompleteReally)
        {
            yield return null;
        }

        Debug.Log("Money Test 3: " + myAgent + " - " + myInvItem.invItemCount);
        myAgent.inventory.money = myInvItem;
        myAgent.inventory.MoneyCheck();
    }

    public void RetrieveStatusEffects(int playerNum, Agent npcAgent)
    {
        StartCoroutine(RetrieveStatusEffects2(playerNum, npcAgent));
    }

    /// <summary>
    /// Waits through a client character restore until client data has loaded. It then resolves the
    /// agent the same way as the other retrieve coroutines, with no extra wait for playerAgent, and
    /// calls RetrieveStatusEffects3.
    /// </summary>
    public IEnumerator RetrieveStatusEffects2(int playerNum, Agent npcAgent)
    {
        GameController gc = GameController.gameController;

        Agent myAgent = null;
        while (gc.clientRestoringCharacter)
        {
            if (gc.loadedClientData)
            {
                break;
            }
            yield return null;
        }
        do
        {
            if (gc.multiplayerMode && playerNum > 0)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].isPlayer == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }

            if (myAgent == null)
            {
                myAgent = npcAgent;
            }

            if (myAgent == null)
            {
                yield return null;
            }
        } while (myAgent == null);

        RetrieveStatusEffects3(myAgent, playerNum, npcAgent);
    }

    /// <summary>
    /// Gives the agent the stored status-effect and trait lists, prunes them, restores the new
    /// character's set-aside traits, and starts the update coroutines. It then schedules
    /// RetrieveStatusEffects4 for the flag and trait follow-ups.
    /// </summary>
    public void RetrieveStatusEffects3(Agent myAgent, int playerNum, Agent npcAgent)
    {
        Debug.Log("RetrieveStatusEffects3: " + myAgent + " - " + playerNum + " - " + npcAgent);
        List<Trait> toKeep = new List<Trait>();
        // Traits added for a new character are saved before the agent's trait list is swapped out
        // below.
        if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            for (int i = 0; i < myAgent.statusEffects.TraitList.Count; i++)
            {
                if (myAgent.statusEffects.TraitList[i].justAddedForNewCharacterEveryLevel)
                {
                    toKeep.Add(myAgent.statusEffects.TraitList[i]);
                }
            }
        }

        // A slot already retrieved or never stored stops here, before the agent's lists are
        // replaced.
        if (statusEffectList[playerNum] == null)
        {
            Debug.LogError("Couldn't retrieve status effects for player " + playerNum);
            return;
        }

        // The agent now holds the same list objects as the slot. Removing from
        // statusEffectList[playerNum] or traitList[playerNum] below changes the agent's lists as
        // well.
        myAgent.statusEffects.StatusEffectList = statusEffectList[playerNum];
        myAgent.statusEffects.TraitList = traitList[playerNum];

        // Removing from a list during foreach would throw, so each foreach removes one entry and
        // breaks, and the do loop repeats until a full pass removes nothing. A pass drops one
        // effect that is not kept between levels or has curTime 0, together with the trait of the
        // same name.
        bool removedSomething = false;
        do
        {
            removedSomething = false;
            foreach (StatusEffect curStatusEffect in statusEffectList[playerNum])
            {
                if (!curStatusEffect.keepBetweenLevels || curStatusEffect.curTime == 0)
                {
                    statusEffectList[playerNum].Remove(curStatusEffect);
                    if (!myAgent.localPlayer)
                    {
                        myAgent.statusEffects.StatusEffectList.Remove(curStatusEffect);
                    }
                    removedSomething = true;
                    for (int i = 0; i < traitList[playerNum].Count; i++)
                    {
                        if (traitList[playerNum][i].traitName == curStatusEffect.statusEffectName)
                        {
                            Trait matchingTrait = traitList[playerNum][i];
                            traitList[playerNum].Remove(matchingTrait);
                            if (myAgent.localPlayer)
                            {
                                break;
                            }
                            myAgent.statusEffects.TraitList.Remove(matchingTrait);
                            break;
                        }
                    }
                    break;
                }
            }

            // Under NewCharacterEveryLevel, player agents also lose, one per pass, every trait not
            // added in game, which strips the old character's built-in traits.
            foreach (Trait curTrait in traitList[playerNum])
            {
                if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel"))
                {
                    if (myAgent.isPlayer != 0 || myAgent.playerColor != 0)
                    {
                        if (!curTrait.addedInGame)
                        {
                            traitList[playerNum].Remove(curTrait);
                            if (!myAgent.localPlayer)
                            {
                                myAgent.statusEffects.TraitList.Remove(curTrait);
                            }
                            removedSomething = true;
                            break;
                        }
                    }
                }
            }
        } while (removedSomething);

        // The set-aside traits are added to what is now the agent's own trait list, and their
        // just-added flag is cleared so a later retrieve does not keep them again.
        if (myAgent.gc.challenges.Contains("NewCharacterEveryLevel"))
        {
            foreach (Trait toKeepTrait in toKeep)
            {
                traitList[playerNum].Add(toKeepTrait);
                toKeepTrait.justAddedForNewCharacterEveryLevel = false;
            }
        }

        try
        {
            // Traits that need updates and every remaining status effect get their update
            // coroutines restarted on this agent.
            foreach (Trait tempTrait in traitList[playerNum])
            {
                if (tempTrait.requiresUpdates)
                {
                    myAgent.statusEffects.StartCoroutine(myAgent.statusEffects.UpdateTrait(tempTrait));
                }
            }
        }
        catch
        {
            Debug.LogError("Error: Couldn't finish UpdateTraits in SessionData");
        }

        try
        {
            foreach (StatusEffect tempStatusEffect in statusEffectList[playerNum])
            {
                myAgent.StartCoroutine(myAgent.statusEffects.UpdateStatusEffect(tempStatusEffect, true));
            }
        }
        catch
        {
            Debug.LogError("Error: Couldn't finish UpdateStatusEffects in SessionData");
        }

        // The slot lists are set to null after the agent has taken them, so the agent keeps the
        // lists and the slot reads as already retrieved.
        StartCoroutine(RetrieveStatusEffects4(playerNum, npcAgent));
        statusEffectList[playerNum] = null;
        traitList[playerNum] = null;
    }

    /// <summary>
    /// Runs a frame later and after playerAgent exists. It looks the agent up once more, with no
    /// retry, falling back to npcAgent. It then applies the stored flags, ghost respawn, size and
    /// physics traits, status displays and debt steps. Under superSpecialAbility on a level with a
    /// mayor it adds character-specific boosts. It ends by setting retrievedAllData.
    /// </summary>
    IEnumerator RetrieveStatusEffects4(int playerNum, Agent npcAgent)
    {
        yield return null;

        GameController gc = GameController.gameController;
        Debug.Log("RetrieveStatusEffects4: " + playerNum + " - " + npcAgent + " - " + gc.playerAgent);
        Agent myAgent = null;
        while (gc.playerAgent == null)
        {
            yield return null;
        }

        try
        {
            if (gc.multiplayerMode && playerNum > 0)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].isPlayer == playerNum)
                    {
                        myAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 1");
        }

        if (myAgent == null)
        {
            myAgent = npcAgent;
        }

        try
        {
            // Only the server or the owning client restores the ghost flag.
            if (gc.serverPlayer || myAgent.localPlayer)
            {
                myAgent.ghost = ghost[playerNum];
            }

            // Player agents under NewCharacterEveryLevel skip the old character's flags. Their
            // only possible carry-over is upperCrusty, in the else branch below.
            if (!gc.challenges.Contains("NewCharacterEveryLevel") || (myAgent.isPlayer == 0 && myAgent.playerColor == 0))
            {
                myAgent.zombified = zombified[playerNum];
                myAgent.loud = loud[playerNum];
                myAgent.shapeShifter = shapeShifter[playerNum];

                try
                {
                    myAgent.electronic = electronic[playerNum];
                }
                catch
                {
                }

                try
                {
                    myAgent.oma.bodyGuarded = bodyGuarded[playerNum];
                    if (myAgent.oma.bodyGuarded)
                    {
                        myAgent.SpawnNewMapMarker();
                    }
                }
                catch
                {
                }

                myAgent.inhuman = inhuman[playerNum];
                try
                {
                    myAgent.beast = beast[playerNum];
                }
                catch
                {
                }

                myAgent.enforcer = enforcer[playerNum];

                try
                {
                    myAgent.firefighter = firefighter[playerNum];
                }
                catch
                {
                }

                myAgent.timeSinceLastTookDrugs = timeSinceLastTookDrugs[playerNum];

                // Shirtless and pantsless go through the hitbox setters. The renderer is refreshed
                // when either flag is set on the agent.
                myAgent.agentHitboxScript.SetShirtless(shirtless[playerNum]);
                myAgent.agentHitboxScript.SetPantsless(pantsless[playerNum]);

                if (myAgent.shirtless || myAgent.pantsless)
                {
                    myAgent.objectSprite.agentColorDirty = true;
                    myAgent.objectSprite.RefreshRenderer();
                }

                try
                {
                    myAgent.upperCrusty = upperCrusty[playerNum];
                }
                catch
                {
                }

                try
                {
                    myAgent.aboveTheLaw = aboveTheLaw[playerNum];
                }
                catch
                {
                }

                try
                {
                    myAgent.copsDontCare = copsDontCare[playerNum];
                }
                catch
                {
                }

                try
                {
                    myAgent.confused = confused[playerNum];

                    // diminutive is not restored under NewCharacterEveryLevel, even for followers.
                    if (!gc.challenges.Contains("NewCharacterEveryLevel"))
                    {
                        try
                        {
                            myAgent.diminutive = diminutive[playerNum];
                        }
                        catch
                        {
                        }
                    }

                    myAgent.enslavedByPlayer = enslavedByPlayer[playerNum];
                    try
                    {
                        myAgent.oma.superSpecialAbility = superSpecialAbility[playerNum];
                    }
                    catch
                    {
                    }

                    // A client's local agent with superSpecialAbility sends it to the server,
                    // since that side does not run this line.
                    if (myAgent.oma.superSpecialAbility && !gc.serverPlayer && myAgent.localPlayer)
                    {
                        myAgent.objectMult.CallCmdSetSuperSpecial(true);
                    }

                    myAgent.mutinous = mutinous[playerNum];
                    try
                    {
                        myAgent.preventsMindControl = preventsMindControl[playerNum];
                        myAgent.preventStatusEffects = preventStatusEffects[playerNum];
                        myAgent.wontFlee = wontFlee[playerNum];
                        myAgent.mustFlee = mustFlee[playerNum];
                        myAgent.originalWerewolf = originalWerewolf[playerNum];

                        myAgent.ownersNotHostile = ownersNotHostile[playerNum];
                        myAgent.bigCollider = bigCollider[playerNum];
                        myAgent.hasMindControl = hasMindControl[playerNum];
                        myAgent.bodyguardedWantsRevenge = bodyguardedWantsRevenge[playerNum];
                    }
                    catch
                    {
                    }

                    myAgent.hardToSeeFromDistance = hardToSeeFromDistance[playerNum];
                    myAgent.feelingLucky = feelingLucky[playerNum];
                    myAgent.feelingUnlucky = feelingUnlucky[playerNum];
                    myAgent.scary = scary[playerNum];
                    myAgent.scary2 = scary2[playerNum];
                }
                catch
                {
                    Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 3");
                }

            }
            else
            {
                // The new character keeps the stored upperCrusty value only if it already has an
                // UpperCrusty trait added in game.
                try
                {
                    bool statusEffectActive = false;

                    for (int i = 0; i < myAgent.statusEffects.TraitList.Count; i++)
                    {
                        Trait tempTrait = myAgent.statusEffects.TraitList[i];
                        if (tempTrait.traitName == "UpperCrusty" && tempTrait.addedInGame)
                        {
                            statusEffectActive = true;
                        }
                    }

                    if (statusEffectActive)
                    {
                        myAgent.upperCrusty = upperCrusty[playerNum];
                    }
                }
                catch
                {
                }
            }

        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 2");
        }

        try
        {
            // On the server, agents with EveryoneHatesZombie have danger markers spawned late and
            // are marked as having them.
            if (myAgent.statusEffects.hasTrait("EveryoneHatesZombie") && gc.serverPlayer)
            {
                myAgent.StartCoroutine(myAgent.SpawnDangerMajorMinorLate());
                myAgent.hasDangerMajorMinor = true;
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 4");
        }

        try
        {

            // A ghost, or a player agent at zero health, is respawned as a ghost by the server or
            // owning client, once the level reports loadComplete.
            if (myAgent.ghost || (myAgent.health <= 0f && (myAgent.isPlayer > 0 || myAgent.playerColor != 0)))
            {
                if (gc.serverPlayer || myAgent.localPlayer)
                {
                    Debug.Log("SessionData Ghost 2: " + myAgent + " - " + myAgent.playerColor + " - " + myAgent.ghost + " - " + myAgent.health);
                    StartCoroutine(RespawnAsGhostWhenPossible(myAgent));
                }
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 5");
        }

        try
        {

            // A Diminutive trait, or the stored diminutive flag outside NewCharacterEveryLevel,
            // scales the sprite to two thirds on x and y while keeping z.
            if (myAgent.statusEffects.hasTrait("Diminutive") || (diminutive[playerNum] && !gc.challenges.Contains("NewCharacterEveryLevel")))
            {
                myAgent.oma.diminutive = true;
                myAgent.agentSpriteTransform.localScale = new Vector3(0.666666f, 0.666666f, myAgent.agentSpriteTransform.localScale.z);
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 6");
        }

        try
        {
            // Roller skate traits switch the agent to normal physics with the bouncy light
            // material and show all four footwear sprites.
            if (myAgent.statusEffects.hasTrait("RollerSkates") || myAgent.statusEffects.hasTrait("RollerSkates2"))
            {
                myAgent.movement.SetPhysics("Normal");
                myAgent.GetComponent<CircleCollider2D>().sharedMaterial = myAgent.movement.bouncyLightPhysics;
                myAgent.agentHitboxScript.footwear1.gameObject.SetActive(true);
                myAgent.agentHitboxScript.footwear2.gameObject.SetActive(true);
                myAgent.agentHitboxScript.footwear1WB.gameObject.SetActive(true);
                myAgent.agentHitboxScript.footwear2WB.gameObject.SetActive(true);
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 6.5");
        }

        try
        {
            if (myAgent.statusEffects.hasTrait("BigCollider"))
            {
                myAgent.bigCollider = true;
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 6.5");
        }

        try
        {
            // AlwaysCrit adds 100 to critChance on every retrieve rather than setting it.
            if (myAgent.statusEffects.hasTrait("AlwaysCrit"))
            {
                myAgent.critChance += 100;
            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 6.7");
        }

        try
        {
            // A local player's display gets a piece for each trait added in game that has no
            // matching status effect or existing piece, and for each status effect other than
            // Ghost that has no piece yet.
            if (myAgent.isPlayer > 0 || myAgent.playerColor != 0)
            {
                if (myAgent.localPlayer)
                {
                    foreach (Trait tempTrait in myAgent.statusEffects.TraitList)
                    {
                        if (!myAgent.statusEffects.hasStatusEffect(tempTrait.traitName) && tempTrait.addedInGame && !myAgent.statusEffects.myStatusEffectDisplay.HasPiece(tempTrait.traitName))
                        {
                            myAgent.statusEffects.myTraitDisplay.AddDisplayPiece(null, tempTrait);
                        }
                    }
                    foreach (StatusEffect tempStatusEffect in myAgent.statusEffects.StatusEffectList)
                    {
                        if (tempStatusEffect.statusEffectName != "Ghost" && !myAgent.statusEffects.myStatusEffectDisplay.HasPiece(tempStatusEffect.statusEffectName))
                        {
                            myAgent.statusEffects.myStatusEffectDisplay.AddDisplayPiece(tempStatusEffect, null);
                        }
                    }
                    myAgent.statusEffects.myStatusEffectDisplay.RefreshStatusEffectText();
                    myAgent.statusEffects.myTraitDisplay.RefreshStatusEffectText();
                }

                // Debt steps up once per level: InDebt becomes InDebt2, and InDebt2 becomes
                // InDebt3. InDebt3 stays as it is.
                if (myAgent.statusEffects.hasStatusEffect("InDebt"))
                {
                    myAgent.statusEffects.RemoveStatusEffect("InDebt");
                    myAgent.statusEffects.AddStatusEffect("InDebt2", false, true);
                    if (myAgent.localPlayer)
                    {
                        myAgent.statusEffects.myTraitDisplay.RefreshStatusEffectText();
                    }
                }
                else if (myAgent.statusEffects.hasStatusEffect("InDebt2"))
                {
                    myAgent.statusEffects.RemoveStatusEffect("InDebt2");
                    myAgent.statusEffects.AddStatusEffect("InDebt3", false, true);
                    if (myAgent.localPlayer)
                    {
                        myAgent.statusEffects.myTraitDisplay.RefreshStatusEffectText();
                    }
                }

                // With MustPayCops, OweCops1 becomes OweCops2, and an agent with neither gets
                // OweCops1. OweCops2 is left in place.
                if (myAgent.statusEffects.hasTrait("MustPayCops"))
                {
                    if (myAgent.statusEffects.hasStatusEffect("OweCops1"))
                    {
                        myAgent.statusEffects.RemoveStatusEffect("OweCops1");
                        myAgent.statusEffects.AddStatusEffect("OweCops2", false, true);
                        if (myAgent.localPlayer)
                        {
                            myAgent.statusEffects.myTraitDisplay.RefreshStatusEffectText();
                        }
                    }
                    else if (!myAgent.statusEffects.hasStatusEffect("OweCops2"))
                    {
                        myAgent.statusEffects.AddStatusEffect("OweCops1", false, true);
                        if (myAgent.localPlayer)
                        {
                            myAgent.statusEffects.myTraitDisplay.RefreshStatusEffectText();
                        }
                    }
                }


            }
        }
        catch
        {
            Debug.LogError("FAILED RETRIEVESTATUSEFFECTS 7");
        }

        // On the server, each listed trait that a hired agent already has is added again through
        // AddTrait.
        if (myAgent.hasEmployer && gc.serverPlayer)
        {
            if (myAgent.statusEffects.hasTrait("GenericAgentsAligned"))
            {
                myAgent.statusEffects.AddTrait("GenericAgentsAligned", false, true);
            }
            if (myAgent.statusEffects.hasTrait("MafiaAligned"))
            {
                myAgent.statusEffects.AddTrait("MafiaAligned", false, true);
            }
            if (myAgent.statusEffects.hasTrait("Likeable"))
            {
                myAgent.statusEffects.AddTrait("Likeable", false, true);
            }
            if (myAgent.statusEffects.hasTrait("Likeable2"))
            {
                myAgent.statusEffects.AddTrait("Likeable2", false, true);
            }
            if (myAgent.statusEffects.hasTrait("Unlikeable"))
            {
                myAgent.statusEffects.AddTrait("Unlikeable", false, true);
            }
            if (myAgent.statusEffects.hasTrait("TheLaw"))
            {
                myAgent.statusEffects.AddTrait("TheLaw", false, true);
            }
            if (myAgent.statusEffects.hasTrait("HatesCrepes"))
            {
                myAgent.statusEffects.AddTrait("HatesCrepes", false, true);
            }
            if (myAgent.statusEffects.hasTrait("HatesBlahds"))
            {
                myAgent.statusEffects.AddTrait("HatesBlahds", false, true);
            }
            if (myAgent.statusEffects.hasTrait("HatesScientist"))
            {
                myAgent.statusEffects.AddTrait("HatesScientist", false, true);
            }
            if (myAgent.statusEffects.hasTrait("HatesGorilla"))
            {
                myAgent.statusEffects.AddTrait("HatesGorilla", false, true);
            }
            if (myAgent.statusEffects.hasTrait("DontHitOwnKind"))
            {
                myAgent.statusEffects.AddTrait("DontHitOwnKind", false, true);
            }
        }

        Debug.Log("RetrievedAllData: " + myAgent + " - " + myAgent.playerUniqueID);
        // Set before the client-restore and mayor-level steps below, which can still change the
        // agent.
        myAgent.retrievedAllData = true;

        // Player 1 on a client that is restoring a character loads its saved client data here and
        // ends the restore. This releases the other retrieve coroutines still waiting on
        // clientRestoringCharacter.
        if (gc.clientRestoringCharacter && myAgent.isPlayer == 1 && myAgent.localPlayer && !gc.serverPlayer)
        {
            myAgent.objectMult.LoadSavedClient();
            gc.clientRestoringCharacter = false;
        }

        if (myAgent.agentName == "Zombie")
        {
            myAgent.objectSprite.agentColorDirty = true;
            myAgent.agentHitboxScript.MustRefresh();
        }

        // On a level with a mayor, superSpecialAbility agents get per-character extras. Stat
        // setters are called only when the current mod is below a floor. For a Cop2 with
        // strengthStatMod 1, SetStrength(2) runs; with 3, nothing changes.
        if (myAgent.oma.superSpecialAbility && gc.loadLevel.LevelContainsMayor())
        {
            switch (myAgent.agentName)
            {
                case "Cop2":
                    {
                        if (myAgent.strengthStatMod < 2)
                        {
                            myAgent.SetStrength(2);
                        }
                        if (myAgent.enduranceStatMod < 3)
                        {
                            myAgent.SetEndurance(3);
                        }
                        if (myAgent.accuracyStatMod < 3)
                        {
                            myAgent.SetAccuracy(3);
                        }
                        if (myAgent.speedStatMod < 2)
                        {
                            myAgent.SetSpeed(2);
                        }
                        myAgent.inventory.startingHeadPiece = "Cop2Hat";
                        break;
                    }
                case "Guard2":
                    {
                        if (myAgent.strengthStatMod < 2)
                        {
                            myAgent.SetStrength(2);
                        }
                        if (myAgent.enduranceStatMod < 2)
                        {
                            myAgent.SetEndurance(2);
                        }
                        if (myAgent.accuracyStatMod < 3)
                        {
                            myAgent.SetAccuracy(3);
                        }
                        if (myAgent.speedStatMod < 2)
                        {
                            myAgent.SetSpeed(2);
                        }
                        break;
                    }
                case "Gorilla":
                    {
                        if (!myAgent.statusEffects.hasTrait("FollowersExtraHealth"))
                        {
                            myAgent.statusEffects.AddTrait("FollowersExtraHealth");
                        }
                        break;
                    }
                case "Firefighter":
                    {
                        if (myAgent.inventory.equippedSpecialAbility != null)
                        {
                            myAgent.inventory.equippedSpecialAbility.invItemCount = myAgent.inventory.equippedSpecialAbility.initCount;
                        }
                        break;
                    }
                // These items are added on every qualifying retrieve, with no check for items
                // already held.
                case "Scientist":
                    {
                        myAgent.inventory.AddItem("CritterUpper", 3);
                        myAgent.inventory.AddItem("CyanidePill", 3);
                        myAgent.inventory.AddItem("ElectroPill", 3);
                        myAgent.inventory.AddItem("Giantizer", 3);
                        myAgent.inventory.AddItem("RagePoison", 3);
                        myAgent.inventory.AddItem("KillerThrower", 3);
                        myAgent.inventory.AddItem("Shrinker", 3);
                        myAgent.inventory.AddItem("Steroids", 3);
                        break;
                    }
                case "Slavemaster":
                    {
                        myAgent.statusEffects.RemoveTrait("RandomPeopleSecretHate");
                        break;
                    }
                case "Soldier":
                    {
                        if (myAgent.accuracyStatMod < 4)
                        {
                            myAgent.SetAccuracy(4);
                        }
                        break;
                    }
                case "Thief":
                    {
                        myAgent.inventory.AddItem("SkeletonKey", 1);
                        myAgent.inventory.AddItem("SafeCrackingTool", 1);
                        break;
                    }
                case "UpperCruster":
                    {
                        if (myAgent.enduranceStatMod < 2)
                        {
                            myAgent.SetEndurance(2);
                        }
                        if (myAgent.speedStatMod < 2)
                        {
                            myAgent.SetSpeed(2);
                        }
                        if (!myAgent.statusEffects.hasTrait("UpperCrusty"))
                        {
                            myAgent.statusEffects.AddTrait("UpperCrusty");
                        }
                        // The legs colour is set to a fixed grey on the hitbox script.
                        myAgent.agentHitboxScript.legsColor = new Color32(74, 74, 74, 255);
                        break;
                    }
                case "Zombie":
                    {
                        if (myAgent.strengthStatMod < 3)
                        {
                            myAgent.SetStrength(3);
                        }
                        // Raising a Zombie's endurance also refills health to the new maximum. The
                        // local player's health bar or the remote agent's bar is then updated.
                        if (myAgent.enduranceStatMod < 2)
                        {
                            myAgent.SetEndurance(2);
                            myAgent.health = myAgent.healthMax;
                            if (myAgent.isPlayer > 0 && myAgent.localPlayer)
                            {
                                myAgent.healthBar.StartChange();
                            }
                            else if (!myAgent.localPlayer && myAgent.agentHealthBar != null)
                            {
                                myAgent.agentHealthBar.ChangeHealth();
                            }
                        }
                        if (myAgent.speedStatMod < 2)
                        {
                            myAgent.SetSpeed(2);
                        }
                        break;
                    }
                // A Businessman with FeelingGood gets four status effects.
                case "Businessman":
                    {
                        if (myAgent.statusEffects.hasTrait("FeelingGood"))
                        {
                            myAgent.statusEffects.AddStatusEffect("Fast", false);
                            myAgent.statusEffects.AddStatusEffect("KillerThrower", false);
                            myAgent.statusEffects.AddStatusEffect("ResistDamageMed", false);
                            myAgent.statusEffects.AddStatusEffect("Accurate", false);
                        }
                        break;
                    }

            }

        }

    }

    /// <summary>
    /// Respawning waits until the level reports loadComplete.
    /// </summary>
    IEnumerator RespawnAsGhostWhenPossible(Agent myAgent)
    {
        while (!myAgent.gc.loadComplete)
        {
            yield return null;
        }
        myAgent.statusEffects.RespawnAsGhost(true, true);
    }

    public void FinalRetrieve()
    {

    }

    /// <summary>
    /// Zeroes debt, investment and revenue for all 30 slots.
    /// </summary>
    public void ClearDebtAndInvestments()
    {
        for (int i = 0; i < 30; i++)
        {
            try
            {
                debtAmount[i] = 0;
                investment[i] = 0;
                revenueAmount[i] = 0;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Resets the whole session. Every slot that still has an EndStats is cleared through
    /// ClearDataIndividual, which skips slot 0 and any follower slots ClearNPCData has already
    /// nulled. Shared lists are emptied on both the session and the controller, the session
    /// defaults are restored, and the controller's level theme and type are reset.
    /// </summary>
    public void ClearData()
    {
        Debug.Log("CLEAR DATA");
        GameController gc = GameController.gameController;

        for (int i = 0; i < 30; i++)
        {
            if (endStats[i] != null)
            {
                ClearDataIndividual(i);
            }
        }

        for (int i = 0; i < 4; i++)
        {
            fourPlayerActive[i] = false;
        }

        // If Store has already pointed these fields at the controller's lists, the controller's
        // lists are cleared here too; the clears below then act on the same lists again.
        syringesIdentified.Clear();
        syringeReferences.Clear();
        syringeColorsAvailable.Clear();

        gc.syringesIdentified.Clear();
        gc.syringeReferences.Clear();
        gc.syringeColorsAvailable.Clear();

        questItemsGiven.Clear();
        availableAgentsNewCharacterEveryLevel.Clear();

        continues = 3;
        levelTheme = -1;

        stockPrice = 1f;
        currentStockPrice = 1f;

        agentsCompletedBigQuest.Clear();

        // Debug mode goes back to the original level theme; otherwise theme 0 is used.
        if (gc.debugMode)
        {
            gc.levelTheme = gc.originalLevelTheme;
        }
        else
        {
            gc.levelTheme = 0;
        }

        // Leaving HomeBase is recorded before the level type is forced back to Normal.
        if (gc.levelType == "HomeBase")
        {
            gc.justCameFromHomeBase = true;
        }
        gc.levelType = "Normal";

        gameCode = "";
    }

    /// <summary>
    /// Zeroes the slot's EndStats and its run-long values: skills, election, categories, counters,
    /// debt and names. It then calls ClearNormalData for the rest. The caller must make sure
    /// endStats[i] is not null.
    /// </summary>
    public void ClearDataIndividual(int i)
    {
        GameController gc = GameController.gameController;

        endStats[i].killed = 0;
        endStats[i].knockedOut = 0;
        endStats[i].indirectlyKilled = 0;
        endStats[i].innocentsKilled = 0;
        endStats[i].angered = 0;
        endStats[i].damageTaken = 0;
        endStats[i].timeTaken = 0;
        endStats[i].destruction = 0;
        endStats[i].stoleItems = 0;
        endStats[i].treasuresFound = 0;
        endStats[i].moneyFound = 0;
        endStats[i].moneySpent = 0;
        endStats[i].itemsUsed = 0;
        endStats[i].gunsUsed = false;
        endStats[i].meleeUsed = false;

        skillLevel[i] = 1;
        skillPoints[i] = 0;

        try
        {
            // A QuickGame not being quit to the main menu starts the election score at -3 instead
            // of the usual -5.
            if (gc.sessionDataBig.challenges.Contains("QuickGame") && !gc.loadLevel.quittingToMainMenu)
            {
                electionScore[i] = -3;
            }
            else
            {
                electionScore[i] = -5;
            }
        }
        catch
        {
        }

        try
        {
            electionBribedMob[i] = false;
        }
        catch
        {
        }

        try
        {

            setInitialCategories[i] = false;
            category1[i] = "";
            category2[i] = "";
            category3[i] = "";
        }
        catch
        {
        }

        drankAlcoholicBeverages[i] = 0;

        try
        {
            firesExtinguished[i] = 0;
        }
        catch
        {
        }

        try
        {
            mechHealth[i] = 0;
        }
        catch
        {
        }

        usedOnlyFists[i] = 0;

        // These counters belong to the whole session, so clearing any one slot resets them.
        gangbangersKilled = 0;
        gravestonesDestroyed = 0;

        timeTakenTotal = 0;

        critChance[i] = 0;
        debtAmount[i] = 0;
        try
        {
            revenueAmount[i] = 0;
        }
        catch
        {
        }
        try
        {
            investment[i] = 0;
        }
        catch
        {
        }
        try
        {
            specialAbilityCount[i] = 0;
        }
        catch
        {
        }
        levelsGained[i] = 0;
        deathMethod[i] = "";
        deathMethodItem[i] = "";
        deathMethodObject[i] = "";
        deathKiller[i] = "";
        agentOriginalName[i] = "";
        previousAgentName[i] = "";
        agentName[i] = "";

        ClearNormalData(i);
    }

    /// <summary>
    /// Wipes every filled follower slot from 6 to 29 and sets its EndStats to null, which makes
    /// ClearData skip that slot afterwards.
    /// </summary>
    public void ClearNPCData()
    {
        for (int i = 6; i < 30; i++)
        {
            if (filled[i])
            {
                filled[i] = false;
                agentName[i] = "";
                agentOriginalName[i] = "";
                gender[i] = "";
                firstName[i] = "";
                lastName[i] = "";
                ClearNormalData(i);
                endStats[i] = null;
            }
        }
    }

    /// <summary>
    /// Resets a slot's per-level data: flags, stats, equipment, lists and appearance. Lists are
    /// cleared in place, not set to null. A list an agent received during retrieval has already
    /// been removed from the slot, so it is not touched here.
    /// </summary>
    public void ClearNormalData(int i)
    {
        filled[i] = false;

        health[i] = 0f;
        healthMax[i] = 0f;

        ghost[i] = false;
        zombified[i] = false;
        loud[i] = false;
        shapeShifter[i] = false;
        try
        {
            electronic[i] = false;
        }
        catch
        {
        }
        try
        {
            bodyGuarded[i] = false;
        }
        catch
        {
        }
        inhuman[i] = false;
        try
        {
            beast[i] = false;
        }
        catch
        {

        }
        enforcer[i] = false;
        try
        {
            firefighter[i] = false;
        }
        catch
        {

        }
        shirtless[i] = false;
        pantsless[i] = false;
        scary[i] = false;
        scary2[i] = false;
        try
        {
            ownersNotHostile[i] = false;
        }
        catch
        {
        }
        try
        {
            bigCollider[i] = false;
        }
        catch
        {
        }
        try
        {
            hasMindControl[i] = false;
        }
        catch
        {
        }
        try
        {
            bodyguardedWantsRevenge[i] = false;
        }
        catch
        {
        }
        feelingLucky[i] = false;
        feelingUnlucky[i] = false;
        confused[i] = false;
        diminutive[i] = false;
        upperCrusty[i] = false;
        try
        {
            aboveTheLaw[i] = false;
        }
        catch
        {
        }
        try
        {
            copsDontCare[i] = false;
        }
        catch
        {
        }
        enslavedByPlayer[i] = false;
        mutinous[i] = false;

        try
        {
            preventsMindControl[i] = false;
            preventStatusEffects[i] = false;
            wontFlee[i] = false;
            mustFlee[i] = false;
            originalWerewolf[i] = false;
        }
        catch
        {
        }
        try
        {
            superSpecialAbility[i] = false;
        }
        catch
        {
        }

        // 1 is the reset value here, while the other numeric fields go to 0.
        hardToSeeFromDistance[i] = 1f;
        timeSinceLastTookDrugs[i] = 0;

        enduranceStatDefault[i] = 0;
        enduranceStatMod[i] = 0;
        speedMax[i] = 0;
        speedStatDefault[i] = 0;
        speedStatMod[i] = 0;
        strength[i] = 0;
        strengthMax[i] = 0;
        strengthStatDefault[i] = 0;
        strengthStatMod[i] = 0;
        accuracyStatDefault[i] = 0;
        accuracyStatMod[i] = 0;
        critChance[i] = 0;
        employerNum[i] = 0;
        debtAmount[i] = 0;
        try
        {
            revenueAmount[i] = 0;
        }
        catch
        {
        }
        try
        {
            specialAbilityCount[i] = 0;
        }
        catch
        {
        }
        levelsGained[i] = 0;
        deathMethod[i] = "";
        deathMethodItem[i] = "";
        deathMethodObject[i] = "";
        deathKiller[i] = "";
        agentOriginalName[i] = "";
        previousAgentName[i] = "";

        // The big-quest, debt and revenue entries cleared here are at index i - 1, so clearing
        // slot 1 resets entry 0. The i > 0 guard keeps slot 0 from reaching index -1.
        if (i > 0)
        {
            try
            {
                bigQuest[i - 1] = "";
                bigQuestStatusGame[i - 1] = "";
                bigQuestStatusTheme[i - 1] = "";
                bigQuestCountGame[i - 1] = 0;
                bigQuestCountTheme[i - 1] = 0;
            }
            catch
            {
                Debug.LogError("Error Clearing BigQuests");
            }

            try
            {
                debtAmount[i - 1] = 0;
            }
            catch
            {
            }
            try
            {
                revenueAmount[i - 1] = 0;
            }
            catch
            {
            }
        }

        modMeleeSkill[i] = 0;
        modGunSkill[i] = 0;
        modToughness[i] = 0;
        modVigilant[i] = 0;

        if (statusEffectList[i] != null)
        {
            statusEffectList[i].Clear();
        }
        if (traitList[i] != null)
        {
            traitList[i].Clear();
        }
        if (invItemList[i] != null)
        {
            invItemList[i].Clear();
        }
        try
        {
            if (shownTraits[i] != null)
            {
                shownTraits[i].Clear();
            }
        }
        catch
        {

        }
        equippedWeapon[i] = null;
        equippedSpecialAbility[i] = null;
        equippedArmor[i] = null;
        equippedArmorHead[i] = null;
        defaultArmorHead[i] = null;

        // Color.white converts implicitly to Color32. Only body, legs and eyes are reset; skin and
        // hair colours keep their stored values.
        bodyColor[i] = Color.white;
        legsColor[i] = Color.white;
        eyesColor[i] = Color.white;
        bodyType[i] = "";
        bodyColorName[i] = "";
        legsColorName[i] = "";

        cantShowHairUnderHeadPiece[i] = false;

        customCharacterData[i] = null;
    }

}
