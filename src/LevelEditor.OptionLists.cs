/*
 * Builds the option lists the editor's scrolling load menu shows when a value such as theme,
 * music, mutator, character, goal, door type, chest item, chunk description, difficulty or quest
 * is being picked. Each Create...List builder fills one or two string lists, calls
 * ActivateLoadMenu, sets numButtonsLoad to the total entry count, hands the lists to
 * OpenObjectLoad and then starts the SetScrollBarPlacement coroutine. With two lists, the first is
 * shown ahead of the second and usually holds None or Random. The two feature-list methods only
 * return names and open no menu. The fields hold editor state shared with the rest of this partial
 * class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public List<LevelEditorTile> levelEditorTiles = new List<LevelEditorTile>();
    public List<LevelEditorTile> selectedTiles = new List<LevelEditorTile>();
    public List<LevelEditorTile> wallTiles = new List<LevelEditorTile>();
    public List<LevelEditorTile> floorTiles = new List<LevelEditorTile>();
    public List<LevelEditorTile> floorTiles2 = new List<LevelEditorTile>();
    public List<LevelEditorTile> floorTiles3 = new List<LevelEditorTile>();
    public List<LevelEditorTile> objectTiles = new List<LevelEditorTile>();
    public List<LevelEditorTile> agentTiles = new List<LevelEditorTile>();
    public List<LevelEditorTile> lightTiles = new List<LevelEditorTile>();
    public List<LevelEditorTile> patrolPointTiles = new List<LevelEditorTile>();
    public List<LevelEditorTile> itemTiles = new List<LevelEditorTile>();
    /// <summary>
    /// RefreshChunks walks these tiles. A tile is reloaded at its posX/posY only when chunkMainTile
    /// is set and its tileName matches a chunk name, so tileName doubles as the chunk key.
    /// </summary>
    public List<LevelEditorTile> chunkTiles = new List<LevelEditorTile>();
    /// <summary>
    /// Chunk data held by the level being edited. RefreshChunks overwrites an entry with the saved
    /// file whose chunkName matches, so entries are identified by chunkName rather than by
    /// position, and the list keeps its length and order.
    /// </summary>
    public List<ChunkData> chunkDataLevelList = new List<ChunkData>();
    /// <summary>
    /// Chunks of the chunk pack being edited. It is emptied when chunk-pack mode is entered, and
    /// RefreshChunksPack swaps its entries in place for the copies saved in the Chunks folder with
    /// the same chunkName.
    /// </summary>
    public List<ChunkData> curChunkPackList = new List<ChunkData>();
    public List<string> curLevelFeatures = new List<string>();
    public List<string> curLevelMutators = new List<string>();
    /// <summary>
    /// CreateCampaignStack passes this list straight to OpenObjectLoad, so its order is the order
    /// of the buttons in the menu.
    /// </summary>
    public List<string> curLevelNameList = new List<string>();
    /// <summary>
    /// Levels of the campaign being edited. RefreshLevels replaces each entry whose levelName
    /// matches a saved level file, keeping its index.
    /// </summary>
    public List<LevelData> curLevelList = new List<LevelData>();
    public List<ChunkPackData> curChunkPackToCampaignList = new List<ChunkPackData>();
    public List<string> curCampaignMutatorList = new List<string>();
    /// <summary>
    /// Replaced on every CreateCharacterList call with the characters read from disk. Names enter
    /// the menu in the same order, after the dashed separator, so the n-th name after the separator
    /// belongs to entry n here; a file that fails to load is left out of both.
    /// </summary>
    public List<SaveCharacterData> customCharacterList = new List<SaveCharacterData>();
    public List<ButtonData> buttonsDataLoad = new List<ButtonData>();
    public List<InputField> inputFieldList = new List<InputField>();

    /// <summary>
    /// Only builds and returns the names; unlike the Create...List builders it opens no menu. A new
    /// list is made on each call, so a caller can change it without affecting later calls.
    /// </summary>
    public List<string> CreateLevelFeatureListUptown()
    {
        List<string> list = new List<string>();
        list.Add("LockdownWall");
        list.Add("PowerBox");
        list.Add("VendingMachine");
        list.Add("TrashCan");
        list.Add("PoliceBox");
        list.Add("AlarmButton");
        list.Add("FireHydrant");
        list.Add("Lamp");
        list.Add("Hobo");
        list.Add("Cop");
        list.Add("CopBot");
        return list;
    }

    /// <summary>
    /// Same pattern as the uptown variant with a different set: Mayor is added, while LockdownWall,
    /// PoliceBox, AlarmButton and CopBot are not included.
    /// </summary>
    public List<string> CreateLevelFeatureListMayorVillage()
    {
        List<string> list = new List<string>();
        list.Add("PowerBox");
        list.Add("VendingMachine");
        list.Add("TrashCan");
        list.Add("FireHydrant");
        list.Add("Lamp");
        list.Add("Mayor");
        list.Add("Hobo");
        list.Add("Cop");
        return list;
    }

    /// <summary>
    /// Six theme names in one list, so numButtonsLoad becomes 6.
    /// </summary>
    public void CreateLevelThemeList()
    {
        List<string> list = new List<string>();
        list.Add("Slums");
        list.Add("Industrial");
        list.Add("Park");
        list.Add("Downtown");
        list.Add("Uptown");
        list.Add("MayorVillage");
        // ActivateLoadMenu is called before numButtonsLoad is set and OpenObjectLoad fills the
        // buttons; SetScrollBarPlacement is started only after the buttons are created. Every
        // builder in this file keeps this order.
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// The first list holds only None. The second is read at call time from the LevelFeelings table
    /// in gc.randomSelection, so the offered names and their order follow that table's elementList.
    /// </summary>
    public void CreateDisasterList()
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        list.Add("None");
        foreach (RandomElement rElement in gc.randomSelection.randomListTableStatic["LevelFeelings"].elementList)
        {
            list2.Add(rElement.rName);
        }
        ActivateLoadMenu();
        // The count covers both lists: None plus a table of 5 elements gives 6 buttons.
        numButtonsLoad = list.Count + list2.Count;
        OpenObjectLoad(list, list2);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Seventeen track names in a fixed order, shown as one list with no None entry, so
    /// numButtonsLoad is 17.
    /// </summary>
    public void CreateMusicList()
    {
        List<string> list = new List<string>();
        list.Add("Home_Base_v2");
        list.Add("Level1_1");
        list.Add("Level1_2");
        list.Add("Level1_3");
        list.Add("Level2_1");
        list.Add("Level2_2");
        list.Add("Level2_3");
        list.Add("Level3_1");
        list.Add("Level3_2");
        list.Add("Level3_3");
        list.Add("Level4_1");
        list.Add("Level4_2");
        list.Add("Level4_3");
        list.Add("Level5_1");
        list.Add("Level5_2");
        list.Add("Level5_3");
        list.Add("Level6");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// A fixed set of 32 mutator names, shown in the order written. The campaign variant below
    /// instead reads its names from unlocks at run time.
    /// </summary>
    public void CreateMutatorListLevel()
    {
        List<string> list = new List<string>();
        list.Add("NoGuns");
        list.Add("NoMelee");
        list.Add("RocketLaunchers");
        list.Add("InfiniteAmmo");
        list.Add("InfiniteAmmoNormalWeapons");
        list.Add("InfiniteMeleeDurability");
        list.Add("LowHealth");
        list.Add("HalfHealth");
        list.Add("FullHealth");
        list.Add("EveryoneHatesYou");
        list.Add("SpeedUp");
        list.Add("SlowDown");
        list.Add("ZombieMutator");
        list.Add("RogueVision");
        list.Add("ExplodingBodies");
        list.Add("NoCops");
        list.Add("MixedUpLevels");
        list.Add("SupercopsReplaceCops");
        list.Add("MoneyRewards");
        list.Add("ManyWerewolf");
        list.Add("HighCost");
        list.Add("AssassinsEveryLevel");
        list.Add("DoctorsMoreImportant");
        list.Add("BigKnockbackForAll");
        list.Add("NoCowards");
        list.Add("CannibalsDontAttack");
        list.Add("TimeLimit");
        list.Add("TimeLimit2");
        list.Add("TimeLimitQuestsGiveMoreTime");
        list.Add("GorillaTown");
        list.Add("NoLimits");
        list.Add("ZombiesWelcome");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Lists the unlockName of every entry in gc.sessionDataBig.challengeUnlocks, unfiltered and
    /// with no None entry, so an empty unlock list opens a menu with zero buttons.
    /// </summary>
    public void CreateMutatorListCampaign()
    {
        List<string> list = new List<string>();
        foreach (Unlock tagUnlock in gc.sessionDataBig.challengeUnlocks)
        {
            list.Add(tagUnlock.unlockName);
        }
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Builds the character picker from built-in names plus every custom character saved on disk.
    /// Custom characters live one per subfolder under CloudData/Characters, each with a .dat file
    /// named after its folder. The custom names go in a second list headed by a dashed separator.
    /// The loaded characters replace customCharacterList before the menu opens, so that list
    /// matches the names being shown.
    /// </summary>
    public void CreateCharacterList()
    {
        List<string> builtInCharacterNames = new List<string>();
        List<string> customCharacterNames = new List<string>();
        // PlayerChooses is offered in every menu type except LoadCharactersTesting.
        if (scrollingMenuType != "LoadCharactersTesting")
        {
            builtInCharacterNames.Add("PlayerChooses");
        }
        builtInCharacterNames.Add("Hobo");
        builtInCharacterNames.Add("Soldier");
        builtInCharacterNames.Add("Gangbanger");
        builtInCharacterNames.Add("Thief");
        builtInCharacterNames.Add("Shopkeeper");
        builtInCharacterNames.Add("GangbangerB");
        builtInCharacterNames.Add("Bartender");
        builtInCharacterNames.Add("Hacker");
        builtInCharacterNames.Add("Doctor");
        builtInCharacterNames.Add("Scientist");
        builtInCharacterNames.Add("Gorilla");
        builtInCharacterNames.Add("Cop");
        builtInCharacterNames.Add("Vampire");
        builtInCharacterNames.Add("Wrestler");
        builtInCharacterNames.Add("Assassin");
        builtInCharacterNames.Add("Comedian");
        builtInCharacterNames.Add("Athlete");
        builtInCharacterNames.Add("ShapeShifter");
        builtInCharacterNames.Add("Businessman");
        builtInCharacterNames.Add("Werewolf");
        builtInCharacterNames.Add("Cannibal");
        builtInCharacterNames.Add("Slavemaster");
        builtInCharacterNames.Add("Zombie");
        builtInCharacterNames.Add("Firefighter");
        builtInCharacterNames.Add("Mafia");
        builtInCharacterNames.Add("RobotPlayer");
        // Six more built-in characters are added only when gc.dcContent is set.
        if (gc.dcContent)
        {
            builtInCharacterNames.Add("Guard");
            builtInCharacterNames.Add("Bouncer");
            builtInCharacterNames.Add("Alien");
            builtInCharacterNames.Add("Courier");
            builtInCharacterNames.Add("MechPilot");
            builtInCharacterNames.Add("Demolitionist");
        }
        // The data root is persistentDataPath unless gc.usingMyDocuments is set on a build that is
        // not Mac, Linux or UWP, in which case it is the Documents folder plus gc.dataFolder.
        // Every file routine in this class picks its root by this same rule.
        string dataPath = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
        {
            dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        // The folder is created when missing so that GetDirectories below does not throw on first
        // use; a fresh folder simply yields no custom characters.
        if (!Directory.Exists(dataPath + "/CloudData/Characters/"))
        {
            Directory.CreateDirectory(dataPath + "/CloudData/Characters/");
        }
        DirectoryInfo[] directories = new DirectoryInfo(dataPath + "/CloudData/Characters/").GetDirectories();
        // numButtonsLoad is first used as the folder loop bound and is overwritten with the real
        // button count before OpenObjectLoad runs.
        numButtonsLoad = directories.Length;
        List<SaveCharacterData> customCharacters = new List<SaveCharacterData>();
        for (int i = 0; i < numButtonsLoad; i++)
        {
            string folderName = directories[i].Name.ToString();
            // For example, folder Bob is read only if Bob/Bob.dat exists, while any folder with
            // Backup in its name is skipped.
            if (!folderName.Contains("Backup") && File.Exists(dataPath + "/CloudData/Characters/" + folderName + "/" + folderName + ".dat"))
            {
                try
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new SaveDataBinder();
                    FileStream fileStream = File.Open(dataPath + "/CloudData/Characters/" + folderName + "/" + folderName + ".dat", FileMode.Open);
                    // A file that fails to deserialize or is not a SaveCharacterData lands in the
                    // catch and is only logged, so one bad file does not stop the rest from
                    // loading.
                    customCharacters.Add((SaveCharacterData)binaryFormatter.Deserialize(fileStream));
                    fileStream.Close();
                }
                catch
                {
                    Debug.LogError("Couldn't load chunks data: " + folderName);
                }
            }
        }
        // The separator is added only when at least one custom character loaded, so with none the
        // menu ends at the built-ins.
        if (customCharacters.Count > 0)
        {
            customCharacterNames.Add("------------------------");
        }
        for (int j = 0; j < customCharacters.Count; j++)
        {
            customCharacterNames.Add(customCharacters[j].characterName);
        }
        customCharacterList = customCharacters;
        ActivateLoadMenu();
        // The separator counts as a button: 27 built-ins (PlayerChooses included, no extra
        // content) plus the separator and 3 custom characters give 31.
        numButtonsLoad = builtInCharacterNames.Count + customCharacterNames.Count;
        OpenObjectLoad(builtInCharacterNames, customCharacterNames);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// None is kept in its own first list, ahead of 14 goal names, so the menu has 15 buttons.
    /// </summary>
    public void CreateGoalList()
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        list.Add("None");
        list2.Add("Idle");
        list2.Add("Guard");
        list2.Add("Patrol");
        list2.Add("Dance");
        list2.Add("IceSkate");
        list2.Add("Swim");
        list2.Add("ListenToJokeNPC");
        list2.Add("Joke");
        list2.Add("Sit");
        list2.Add("Sleep");
        list2.Add("CuriousObject");
        list2.Add("Wander");
        list2.Add("WanderInOwnedProperty");
        list2.Add("WanderFar");
        ActivateLoadMenu();
        numButtonsLoad = list.Count + list2.Count;
        OpenObjectLoad(list, list2);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// None plus the four compass directions, giving 5 buttons in one list.
    /// </summary>
    public void CreateDirectionList()
    {
        List<string> list = new List<string>();
        list.Add("None");
        list.Add("North");
        list.Add("South");
        list.Add("East");
        list.Add("West");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Ten door variants in one list. There is no None entry here; Normal comes first.
    /// </summary>
    public void CreateExtraVarsDoorList()
    {
        List<string> list = new List<string>();
        list.Add("Normal");
        list.Add("LockedMaterialRandom");
        list.Add("LockedNormal");
        list.Add("LockedSteel");
        list.Add("DoorNoEntry");
        list.Add("LockDetonatorNoRandom");
        list.Add("DetonatorRandom");
        list.Add("LockDetonator");
        list.Add("Arena");
        list.Add("PanicRoom");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Two flame grate modes, Intermittent first.
    /// </summary>
    public void CreateExtraVarsFlameGrateList()
    {
        List<string> list = new List<string>();
        list.Add("Intermittent");
        list.Add("Constant");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Four laser emitter modes in one list, Normal first.
    /// </summary>
    public void CreateExtraVarsLaserEmitterList()
    {
        List<string> list = new List<string>();
        list.Add("Normal");
        list.Add("WeaponDetector");
        list.Add("Explosive");
        list.Add("Alarm");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Two elevator roles, LevelStart and LevelEnd, with no None entry.
    /// </summary>
    public void CreateExtraVarsElevatorList()
    {
        List<string> list = new List<string>();
        list.Add("LevelStart");
        list.Add("LevelEnd");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// None is always offered, and Randomized is offered only while currentInterface is Agents. The
    /// second list holds every free-item unlock name from gc.sessionDataBig, with Money always
    /// appended last.
    /// </summary>
    public void CreateExtraVarsStringChestList()
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        list.Add("None");
        if (currentInterface == "Agents")
        {
            list.Add("Randomized");
        }
        foreach (Unlock freeItemUnlock in gc.sessionDataBig.freeItemUnlocks)
        {
            list2.Add(freeItemUnlock.unlockName);
        }
        list2.Add("Money");
        ActivateLoadMenu();
        numButtonsLoad = list.Count + list2.Count;
        OpenObjectLoad(list, list2);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Three choices in one list, No first.
    /// </summary>
    public void CreateProtectsPropertyList()
    {
        List<string> list = new List<string>();
        list.Add("No");
        list.Add("Hostile");
        list.Add("Annoyed");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// None sits in its own first list ahead of 50 descriptions listed in the order written,
    /// Generic last, so the menu has 51 buttons.
    /// </summary>
    public void CreateChunkDescriptionList()
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        list.Add("None");
        list2.Add("Cabin");
        list2.Add("HedgeMaze");
        list2.Add("MilitaryOutpost");
        list2.Add("Cave");
        list2.Add("Greenhouse");
        list2.Add("Farm");
        list2.Add("Arena");
        list2.Add("DanceClub");
        list2.Add("MusicHall");
        list2.Add("Arcade");
        list2.Add("Hotel");
        list2.Add("IceRink");
        list2.Add("Mall");
        list2.Add("MovieTheater");
        list2.Add("TVStation");
        list2.Add("CityPark");
        list2.Add("Church");
        list2.Add("GatedCommunity");
        list2.Add("Mansion");
        list2.Add("Bathhouse");
        list2.Add("Zoo");
        list2.Add("PrivateClub");
        list2.Add("ConfiscationCenter");
        list2.Add("DeportationCenter");
        list2.Add("PoliceOutpost");
        list2.Add("HouseUptown");
        list2.Add("Pit");
        list2.Add("FireStation");
        list2.Add("PodiumPark");
        list2.Add("MayorOffice");
        list2.Add("MayorHouse");
        list2.Add("Apartments");
        list2.Add("DrugDen");
        list2.Add("House");
        list2.Add("OfficeBuilding");
        list2.Add("Shack");
        list2.Add("Armory");
        list2.Add("Bar");
        list2.Add("Casino");
        list2.Add("Lab");
        list2.Add("Bank");
        list2.Add("Bathroom");
        list2.Add("Graveyard");
        list2.Add("Hideout");
        list2.Add("Hospital");
        list2.Add("PoliceStation");
        list2.Add("Prison");
        list2.Add("Shop");
        list2.Add("SlaveShop");
        list2.Add("Generic");
        ActivateLoadMenu();
        numButtonsLoad = list.Count + list2.Count;
        OpenObjectLoad(list, list2);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// None sits in its own first list ahead of the 16 special type names exactly as written,
    /// giving 17 buttons.
    /// </summary>
    public void CreateChunkSpecialTypeList()
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        list.Add("None");
        list2.Add("ChunkType1");
        list2.Add("ChunkType2");
        list2.Add("ChunkType3");
        list2.Add("ChunkType4");
        list2.Add("ChunkType10");
        list2.Add("ChunkType11");
        list2.Add("ChunkType12");
        list2.Add("ChunkType13");
        list2.Add("ChunkType14");
        list2.Add("ChunkType15");
        list2.Add("ChunkType16");
        list2.Add("ChunkType17");
        list2.Add("ChunkType18");
        list2.Add("ChunkType19");
        list2.Add("ChunkType20");
        list2.Add("ChunkType21");
        ActivateLoadMenu();
        numButtonsLoad = list.Count + list2.Count;
        OpenObjectLoad(list, list2);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Automatic plus Difficulty1 through Difficulty10, 11 buttons in one list.
    /// </summary>
    public void CreateDifficultyList()
    {
        List<string> list = new List<string>();
        list.Add("Automatic");
        list.Add("Difficulty1");
        list.Add("Difficulty2");
        list.Add("Difficulty3");
        list.Add("Difficulty4");
        list.Add("Difficulty5");
        list.Add("Difficulty6");
        list.Add("Difficulty7");
        list.Add("Difficulty8");
        list.Add("Difficulty9");
        list.Add("Difficulty10");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// None and Random form the first list and 11 quest types the second, giving 13 buttons.
    /// </summary>
    public void CreateQuestList()
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        list.Add("None");
        list.Add("Random");
        list2.Add("Destroy");
        list2.Add("DestroyAll");
        list2.Add("DestroyAndRetrieve");
        list2.Add("FreeSlave");
        list2.Add("Kill");
        list2.Add("KillAll");
        list2.Add("KillAndRetrieve");
        list2.Add("PrisonBreak");
        list2.Add("Rescue");
        list2.Add("Retrieve");
        list2.Add("UseAll");
        ActivateLoadMenu();
        numButtonsLoad = list.Count + list2.Count;
        OpenObjectLoad(list, list2);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// A two-entry list with NoButton ahead of YesButton; the three builders below use the same two
    /// entries.
    /// </summary>
    public void CreateRandomizeLevelContentList()
    {
        List<string> list = new List<string>();
        list.Add("NoButton");
        list.Add("YesButton");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Same NoButton/YesButton pair as the level-content list.
    /// </summary>
    public void CreateRandomizeQuestsList()
    {
        List<string> list = new List<string>();
        list.Add("NoButton");
        list.Add("YesButton");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Same NoButton/YesButton pair, No first.
    /// </summary>
    public void CreateAllowTeleportList()
    {
        List<string> list = new List<string>();
        list.Add("NoButton");
        list.Add("YesButton");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Same NoButton/YesButton pair, No first.
    /// </summary>
    public void CreateUseOnlyChunkPacksList()
    {
        List<string> list = new List<string>();
        list.Add("NoButton");
        list.Add("YesButton");
        ActivateLoadMenu();
        numButtonsLoad = list.Count;
        OpenObjectLoad(list);
        StartCoroutine(SetScrollBarPlacement());
    }

    /// <summary>
    /// Shows the campaign's current level names in list order with no extra entries; an empty
    /// curLevelNameList opens a menu with zero buttons.
    /// </summary>
    public void CreateCampaignStack()
    {
        ActivateLoadMenu();
        numButtonsLoad = curLevelNameList.Count;
        OpenObjectLoad(curLevelNameList);
        StartCoroutine(SetScrollBarPlacement());
    }
}
