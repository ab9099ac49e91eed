/*
 * Decides whether each SpawnerBasic produces anything, and what, then places the result in the
 * world. DetermineSpawnType resolves scenario choices for the spawner's chunk and scene groups and
 * rolls against spawnChance. It then applies all-or-nothing, theme and quest substitutions and
 * draws a concrete spawn type, honouring mustSpawn and one-of-each limits. Outcomes reach sibling
 * spawners through flags set on the shared spawner list. Spawn turns the spawner's local position
 * into a world position under the chunk's mirroring and rotation, then hands off to the Basic*
 * component matching spawnerType. GetInfo must run first, and it takes those components from this
 * same GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;
using System.IO.Compression;
using Pathfinding;
using Rewired;

public class BasicSpawn : MonoBehaviour
{
    private GameController gc;
    public RandomSelection rnd;

    public GameObject chunkPrefab;

    public LoadLevel loadLevel;

    public BasicWall basicWall;
    public BasicFloor basicFloor;
    public BasicAgent basicAgent;
    public BasicObject basicObject;
    public BasicItem basicItem;
    public BasicLight basicLight;
    public BasicPatrolPoint basicPatrolPoint;

    /// <summary>
    /// Counts each ScenarioDifficulty resolution made for a chunk whose giveQuest is above zero.
    /// </summary>
    public int questChunksCreated;

    public void GetInfo()
    {
        gc = GameController.gameController;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();

        basicWall = GetComponent<BasicWall>();
        basicFloor = GetComponent<BasicFloor>();
        basicAgent = GetComponent<BasicAgent>();
        basicObject = GetComponent<BasicObject>();
        basicItem = GetComponent<BasicItem>();
        basicLight = GetComponent<BasicLight>();
        basicPatrolPoint = GetComponent<BasicPatrolPoint>();
    }

    /// <summary>
    /// Returns nothing and mutates this spawner and others in the same list. The scenarioYes,
    /// scenarioYes2, allOrNothingYes and allOrNothingYes2 flags use 0 for undecided, 1 for included
    /// and 2 for ruled out, as the checks below read them.
    /// </summary>
    public void DetermineSpawnType(SpawnerBasic spawnerBasic, Chunk startingChunkReal)
    {
        string chooseScenario;
        bool doSpawner = false;
        // Starts true and is cleared only below; it decides whether a spawner that does not spawn
        // marks its all-or-nothing groups as ruled out.
        bool doSpawnerNothing = true;

        // The spawners to coordinate with come from the streaming world controller when streaming,
        // otherwise from the game controller.
        List<SpawnerBasic> spawnerBasicList = gc.spawnerBasicList;
        if (gc.streamingWorld)
        {
            spawnerBasicList = gc.streamingWorldController.spawnersBasic;
        }

        // A spawner with a difficulty-2 or difficulty-3 chance but a base spawnChance of zero
        // joins the ScenarioDifficulty group, so it can only spawn when one of those difficulties
        // is chosen.
        if (spawnerBasic.spawnChance2 != 0 || spawnerBasic.spawnChance3 != 0)
        {
            if (spawnerBasic.spawnChance == 0)
            {
                spawnerBasic.scenarioChunk = "ScenarioDifficulty";
            }
        }

        // The first undecided spawner with a scenarioChunk picks the scenario and marks every
        // matching spawner 1 or 2, so later spawners of that group skip this block.
        if (spawnerBasic.scenarioYes == 0 && spawnerBasic.scenarioChunk != "")
        {
            bool success2 = false;
            do
            {
                if (spawnerBasic.scenarioChunk == "ScenarioDifficulty")
                {
                    Chunk chunk = startingChunkReal;
                    // Difficulty starts from the endless-level counter; a custom level with a
                    // nonzero levelDifficulty overrides it.
                    int levelDifficulty = gc.sessionDataBig.curLevelEndless;
                    if (gc.customLevel)
                    {
                        if (gc.loadLevel.customLevel.levelDifficulty != 0)
                        {
                            levelDifficulty = gc.loadLevel.customLevel.levelDifficulty;
                        }
                    }
                    if (chunk.giveQuest > 0)
                    {
                        questChunksCreated++;
                        int scenarioDifficulty = 0;
                        int themeBonus = 0;
                        // In debug mode on levels of difficulty 3 or less, each theme step adds 3;
                        // for example, levelTheme 2 adds 6.
                        if (gc.debugMode && levelDifficulty <= 3)
                        {
                            if (gc.levelTheme > 0)
                            {
                                themeBonus = gc.levelTheme * 3;
                            }
                        }
                        // Only the server computes the difficulty and caps it at 10, storing it in
                        // clientDifficulty; other players reuse that value. For example,
                        // difficulty 4, theme bonus 0 and 1 from FindExtraPlayers give 5.
                        if (gc.serverPlayer)
                        {
                            scenarioDifficulty = levelDifficulty + themeBonus + gc.loadLevel.FindExtraPlayers();
                            if (scenarioDifficulty > 10)
                            {
                                scenarioDifficulty = 10;
                            }
                            gc.loadLevel.clientDifficulty = scenarioDifficulty;
                        }
                        else
                        {
                            scenarioDifficulty = gc.loadLevel.clientDifficulty;
                        }
                        // The table name combines difficulty and quest number: difficulty 3 with
                        // giveQuest 2 looks up ScenarioDifficultyLevel3Quest_2 in Scenarios. A
                        // drawn difficulty 4 or 5 scenario is lowered to 3.
                        chooseScenario = rnd.RandomSelect("ScenarioDifficultyLevel" + scenarioDifficulty + "Quest_" + chunk.giveQuest, "Scenarios");
                        if (chooseScenario == "ScenarioDifficulty4" || chooseScenario == "ScenarioDifficulty5")
                        {
                            chooseScenario = "ScenarioDifficulty3";
                        }
                    }
                    else if (gc.staticChunk != "" && !gc.streamingWorld)
                    {
                        Debug.Log("Scenario Difficulty: " + gc.staticChunkDifficulty);
                        chooseScenario = "ScenarioDifficulty" + gc.staticChunkDifficulty;
                    }
                    else
                    {
                        int scenarioDifficulty = 0;
                        int themeBonus = 0;
                        if (gc.debugMode && levelDifficulty <= 3)
                        {
                            if (gc.levelTheme > 0)
                            {
                                themeBonus = gc.levelTheme * 3;
                            }
                        }
                        if (gc.serverPlayer)
                        {
                            scenarioDifficulty = levelDifficulty + themeBonus + gc.loadLevel.FindExtraPlayers();
                            if (scenarioDifficulty > 10)
                            {
                                scenarioDifficulty = 10;
                            }
                            gc.loadLevel.clientDifficulty = scenarioDifficulty;
                        }
                        else
                        {
                            scenarioDifficulty = gc.loadLevel.clientDifficulty;
                        }
                        // Unlike the quest branch, this branch raises a difficulty of 0 to 1
                        // before the lookup.
                        if (scenarioDifficulty == 0)
                        {
                            scenarioDifficulty = 1;
                        }
                        chooseScenario = rnd.RandomSelect("ScenarioDifficultyLevel" + scenarioDifficulty, "Scenarios");
                        if (chooseScenario == "ScenarioDifficulty4" || chooseScenario == "ScenarioDifficulty5")
                        {
                            chooseScenario = "ScenarioDifficulty3";
                        }
                    }
                    // The choice is written to every agent, object, item and patrol point from
                    // this spawner's chunk, so existing entities follow the same scenario.
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        Agent agent = gc.agentList[i];
                        if (agent.startingChunk == spawnerBasic.startingChunk)
                        {
                            agent.scenarioChoice = chooseScenario;
                        }
                    }
                    for (int j = 0; j < gc.objectRealList.Count; j++)
                    {
                        ObjectReal objectReal = gc.objectRealList[j];
                        if (objectReal.startingChunk == spawnerBasic.startingChunk)
                        {
                            objectReal.scenarioChoice = chooseScenario;
                        }
                    }
                    for (int k = 0; k < gc.itemList.Count; k++)
                    {
                        Item item = gc.itemList[k];
                        if (item.startingChunk == spawnerBasic.startingChunk)
                        {
                            item.scenarioChoice = chooseScenario;
                        }
                    }
                    for (int l = 0; l < gc.patrolPointList.Count; l++)
                    {
                        PatrolPoint patrolPoint = gc.patrolPointList[l];
                        if (patrolPoint.startingChunk == spawnerBasic.startingChunk)
                        {
                            patrolPoint.scenarioChoice = chooseScenario;
                        }
                    }
                    // Spawners in this chunk without a scenarioChunk of their own also take the
                    // choice as their scenarioChoice.
                    foreach (SpawnerBasic spawnerBasic2 in spawnerBasicList)
                    {
                        if (spawnerBasic2.startingChunk == spawnerBasic.startingChunk && spawnerBasic2.scenarioChunk == "")
                        {
                            spawnerBasic2.scenarioChoice = chooseScenario;
                        }
                    }
                }
                else
                {
                    // Any other group draws from the table named by scenarioChunk; if that throws,
                    // the name itself becomes the scenario.
                    try
                    {
                        chooseScenario = rnd.RandomSelect(spawnerBasic.scenarioChunk, "Scenarios");
                    }
                    catch
                    {
                        chooseScenario = spawnerBasic.scenarioChunk;
                    }
                }
                // success2 is set on every pass, so the body runs a single time.
                success2 = true;
            }
            while (!success2);
            // A nonempty gc.scenario overrides the drawn choice, here and for the scene group
            // below.
            if (gc.scenario != "")
            {
                chooseScenario = gc.scenario;
            }
            // Each unspawned, undecided spawner in this chunk and group is marked 1 if its
            // scenarioChoice equals the choice or its difficulty-2/3 chance matches the chosen
            // difficulty; otherwise it is marked 2. When a difficulty chance matches, that chance
            // replaces spawnChance: spawnChance3 40 with ScenarioDifficulty3 gives scenarioYes 1
            // and spawnChance 40.
            foreach (SpawnerBasic spawnerBasic3 in spawnerBasicList)
            {
                if (spawnerBasic3.spawnChance2 != 0 || spawnerBasic3.spawnChance3 != 0)
                {
                    if (spawnerBasic3.spawnChance == 0)
                    {
                        spawnerBasic3.scenarioChunk = "ScenarioDifficulty";
                    }
                }
                if (!spawnerBasic3.spawned && spawnerBasic3.scenarioYes == 0 && spawnerBasic3.startingChunk == spawnerBasic.startingChunk && spawnerBasic3.scenarioChunk == spawnerBasic.scenarioChunk)
                {
                    if (spawnerBasic3.scenarioChoice == chooseScenario || (spawnerBasic3.spawnChance2 != 0 && chooseScenario == "ScenarioDifficulty2") || (spawnerBasic3.spawnChance3 != 0 && chooseScenario == "ScenarioDifficulty3"))
                    {
                        spawnerBasic3.scenarioYes = 1;
                        if (spawnerBasic3.spawnChance2 != 0 && chooseScenario == "ScenarioDifficulty2")
                        {
                            spawnerBasic3.spawnChance = spawnerBasic3.spawnChance2;
                        }
                        if (spawnerBasic3.spawnChance3 != 0 && chooseScenario == "ScenarioDifficulty3")
                        {
                            spawnerBasic3.spawnChance = spawnerBasic3.spawnChance3;
                        }
                    }
                    else
                    {
                        spawnerBasic3.scenarioYes = 2;
                    }
                }
            }
        }

        // The same selection runs per scene group using scenarioYes2, but matching spawners are
        // not limited to this chunk.
        if (spawnerBasic.scenarioYes2 == 0 && spawnerBasic.scenarioScene != "")
        {
            bool success2 = false;
            int sceneAttempts = 0;
            do
            {
                try
                {
                    chooseScenario = rnd.RandomSelect(spawnerBasic.scenarioScene, "Scenarios");
                }
                catch
                {
                    chooseScenario = spawnerBasic.scenarioScene;
                }
                // Draws again, up to 100 times, until the chosen scenario names a child of this
                // spawner's grandparent transform.
                sceneAttempts++;
                // After the hundredth draw the last choice is kept even if no such child exists.
                if (transform.parent.parent.transform.Find(chooseScenario) || sceneAttempts >= 100)
                {
                    success2 = true;
                }
            }
            while (!success2);
            if (gc.scenario != "")
            {
                chooseScenario = gc.scenario;
            }
            foreach (SpawnerBasic spawnerBasic3 in spawnerBasicList)
            {
                if (!spawnerBasic3.spawned && spawnerBasic3.scenarioYes2 == 0 && spawnerBasic3.scenarioScene == spawnerBasic.scenarioScene)
                {
                    if (spawnerBasic3.scenarioChoice == chooseScenario || (spawnerBasic3.spawnChance2 != 0 && chooseScenario == "ScenarioDifficulty2") || (spawnerBasic3.spawnChance3 != 0 && chooseScenario == "ScenarioDifficulty3"))
                    {
                        spawnerBasic3.scenarioYes2 = 1;
                        if (spawnerBasic3.spawnChance2 != 0 && chooseScenario == "ScenarioDifficulty2")
                        {
                            spawnerBasic3.spawnChance = spawnerBasic3.spawnChance2;
                        }
                        if (spawnerBasic3.spawnChance3 != 0 && chooseScenario == "ScenarioDifficulty3")
                        {
                            spawnerBasic3.spawnChance = spawnerBasic3.spawnChance3;
                        }
                    }
                    else
                    {
                        spawnerBasic3.scenarioYes2 = 2;
                    }
                }
            }
        }

        // The integer Random.Range excludes its upper bound, so the roll is 0 to 100. A
        // spawnChance of 100 always passes the roll, and a spawnChance of 0 still passes on a roll
        // of 0.
        int spawnRoll = UnityEngine.Random.Range(0, 101);
        if (spawnRoll <= spawnerBasic.spawnChance && spawnerBasic.allOrNothingYes != 2 && spawnerBasic.allOrNothingYes2 != 2 && spawnerBasic.scenarioYes != 2 && spawnerBasic.scenarioYes2 != 2)
        {
            doSpawner = true;
        }

        // If the roll fails and a scenario has ruled this spawner out, its all-or-nothing groups
        // stay undecided instead of being marked 2.
        if (spawnRoll > spawnerBasic.spawnChance)
        {
            if (spawnerBasic.scenarioYes == 2 || spawnerBasic.scenarioYes2 == 2)
            {
                doSpawnerNothing = false;
            }
        }

        // Once an all-or-nothing group has spawned, its members are forced on regardless of the
        // roll, unless a group or scenario flag is 2.
        if (spawnerBasic.allOrNothingYes == 1 || spawnerBasic.allOrNothingYes2 == 1)
        {
            if (spawnerBasic.allOrNothingYes != 2 && spawnerBasic.allOrNothingYes2 != 2 && spawnerBasic.scenarioYes != 2 && spawnerBasic.scenarioYes2 != 2)
            {
                doSpawner = true;
            }
        }

        // FakeObject spawners never spawn and never mark their groups.
        if (spawnerBasic.spawnerName == "FakeObject")
        {
            doSpawner = false;
            doSpawnerNothing = false;
        }
        // The first ImportantObject in a chunk becomes ChestGood and sets chestAdded; later ones
        // in that chunk become ImportantObjectNoChests.
        if (spawnerBasic.spawnerName == "ImportantObject")
        {
            Chunk editedChunk = startingChunkReal;
            if (!editedChunk.chestAdded)
            {
                spawnerBasic.spawnerName = "ChestGood";
                editedChunk.chestAdded = true;
            }
            else
            {
                spawnerBasic.spawnerName = "ImportantObjectNoChests";
            }
        }

        string spawnType = "";
        // Generic spawner names clear type, so the draw below uses an empty type. Any other name
        // serves as the type itself.
        if (spawnerBasic.spawnerName == "SpawnerAgent" || spawnerBasic.spawnerName == "SpawnerFloor" || spawnerBasic.spawnerName == "SpawnerItem" || spawnerBasic.spawnerName == "SpawnerObject"
            || spawnerBasic.spawnerName == "SpawnerPatrolPoint" || spawnerBasic.spawnerName == "SpawnerWall" || spawnerBasic.spawnerName == "SpawnerLight")
        {
            spawnerBasic.type = "";
        }
        else
        {
            spawnerBasic.type = spawnerBasic.spawnerName;
        }

        // Theme-specific substitutions then rewrite type based on levelTheme and the chunk's
        // description.
        if (gc.levelTheme == 1)
        {
            if (spawnerBasic.spawnerName == "HideoutAgent" && startingChunkReal.description == "Hideout")
            {
                spawnerBasic.type = "HideoutAgentIndustrial";
            }
        }
        else if (gc.levelTheme == 2)
        {
            if (spawnerBasic.spawnerName == "ShadyInteriorLight")
            {
                Chunk chunk = startingChunkReal;
                if (chunk.description == "Hideout" || chunk.description == "Factory")
                {
                    spawnerBasic.type = "ShadyInteriorLightLevel3";
                }
            }
        }
        else if (gc.levelTheme == 4 || gc.levelTheme == 5)
        {
            if (spawnerBasic.spawnerName == "Bartender")
            {
                spawnerBasic.type = "Clerk";
            }
        }

        // On a level without a mayor, a Kidnapped spawner becomes Gorilla and is forced to spawn
        // when any of the five session big quests is Gorilla, or else any player agent's big quest
        // is.
        if (spawnerBasic.type == "Kidnapped" && !gc.loadLevel.LevelContainsMayor())
        {
            for (int i = 0; i < 5; i++)
            {
                if (gc.sessionData.bigQuest[i] == "Gorilla")
                {
                    spawnerBasic.type = "Gorilla";
                    doSpawner = true;
                }
            }
            if (spawnerBasic.type != "Gorilla")
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].bigQuest == "Gorilla")
                    {
                        spawnerBasic.type = "Gorilla";
                        doSpawner = true;
                    }
                }
            }
        }
        else if (spawnerBasic.type == "SlumsAgent")
        {
            Chunk chunk = startingChunkReal;
            if (gc.levelTheme == 3)
            {
                spawnerBasic.type = "DowntownAgent";
            }
            else if (gc.levelTheme == 4 || gc.levelTheme == 5)
            {
                if (chunk.description != "DeportationCenter" && chunk.description != "Zoo")
                {
                    spawnerBasic.type = "UptownAgent";
                }
            }
        }
        else if (spawnerBasic.type == "DowntownAgent")
        {
            if (gc.levelTheme == 1)
            {
                spawnerBasic.type = "SlumsAgent";
            }
            else if (gc.levelTheme == 4 || gc.levelTheme == 5)
            {
                spawnerBasic.type = "UptownAgent";
            }
        }
        else if (spawnerBasic.type == "UptownAgent")
        {
            if (gc.levelTheme == 1)
            {
                spawnerBasic.type = "SlumsAgent";
            }
            else if (gc.levelTheme == 3)
            {
                spawnerBasic.type = "DowntownAgent";
            }
        }
        else if (spawnerBasic.type == "Hooligans")
        {
            // In themes 4 and 5, Hooligans become UptownAgent except in DeportationCenter, Zoo and
            // PoliceStation chunks.
            if (gc.levelTheme == 4 || gc.levelTheme == 5)
            {
                Chunk chunk = startingChunkReal;
                if (chunk.description != "DeportationCenter" && chunk.description != "Zoo" && chunk.description != "PoliceStation")
                {
                    spawnerBasic.type = "UptownAgent";
                }
            }
        }

        if (doSpawner)
        {
            bool success3 = false;
            // A mustSpawn value set by a sibling in a multiple group bypasses both the draw and
            // the one-of-each check.
            if (spawnerBasic.mustSpawn != "")
            {
                spawnType = spawnerBasic.mustSpawn;
            }
            else
            {
                bool success2 = false;
                // Up to 100 draws are made. A draw is rejected when a tracker already holds the
                // same object name for this chunk's oneOfEachChunk group or, outside a streaming
                // world, for the same oneOfEachScene.
                int maxDraws = 100;
                int drawCount;
                for (drawCount = 0; !success2 && drawCount < maxDraws; drawCount++)
                {
                    try
                    {
                        if (spawnerBasic.type == "Cop2" || spawnerBasic.type == "Guard2")
                        {
                            spawnType = spawnerBasic.type;
                        }
                        else if (spawnerBasic.type == "LawWorkers")
                        {
                            // Cop2 and Guard2 are used as they stand, while LawWorkers passes Cop
                            // and Cop2 to gc.Choose.
                            spawnType = gc.Choose<string>("Cop", "Cop2", new string[0]);
                        }
                        else
                        {
                            spawnType = rnd.RandomSelect(spawnerBasic.type, "Basic");
                        }
                    }
                    catch
                    {
                        // If the lookup throws, the type string itself is used.
                        spawnType = spawnerBasic.type;
                    }
                    success2 = true;
                    // Without a one-of-each group the first draw is accepted and the loop ends.
                    if (spawnerBasic.oneOfEachChunk == 0 && spawnerBasic.oneOfEachScene == "")
                    {
                        continue;
                    }
                    foreach (OneOfEachTracker oneOfEach3 in loadLevel.oneOfEachList)
                    {
                        if (spawnerBasic.oneOfEachChunk != 0 && spawnerBasic.startingChunk == oneOfEach3.startingChunk && oneOfEach3.chunkOOE == spawnerBasic.oneOfEachChunk && oneOfEach3.ObjectName == spawnType)
                        {
                            success2 = false;
                            break;
                        }
                        if (!(spawnerBasic.oneOfEachScene != "") || !(oneOfEach3.sceneOOE == spawnerBasic.oneOfEachScene) || !(oneOfEach3.ObjectName == spawnType) || gc.streamingWorld)
                        {
                            continue;
                        }
                        success2 = false;
                        break;
                    }
                }
                // drawCount equals 100 once all 100 draws have run; success3 then skips the spawn,
                // but the group flags below are still updated.
                if (drawCount == maxDraws)
                {
                    success3 = true;
                }
                else if (spawnerBasic.oneOfEachChunk != 0 || (spawnerBasic.oneOfEachScene != "" && !gc.streamingWorld))
                {
                    OneOfEachTracker oneOfEachTracker = new OneOfEachTracker
                    {
                        ObjectName = spawnType,
                        chunkOOE = spawnerBasic.oneOfEachChunk,
                        sceneOOE = spawnerBasic.oneOfEachScene,
                        startingChunk = spawnerBasic.startingChunk
                    };
                    loadLevel.oneOfEachList.Add(oneOfEachTracker);
                }
            }

            // Spawning marks every undecided, unspawned spawner in this chunk's all-or-nothing
            // group 1, which forces them on when their turn comes.
            if (spawnerBasic.allOrNothingChunk != 0 || spawnerBasic.allOrNothingYes != 0)
            {
                foreach (SpawnerBasic spawnerBasic4 in spawnerBasicList)
                {
                    if (!spawnerBasic4.spawned && spawnerBasic4.startingChunk == spawnerBasic.startingChunk && spawnerBasic4.allOrNothingChunk == spawnerBasic.allOrNothingChunk)
                    {
                        if (spawnerBasic4.allOrNothingYes == 0)
                        {
                            spawnerBasic4.allOrNothingYes = 1;
                        }
                    }
                }
            }

            // The scene group is marked the same way, without the chunk restriction.
            if (spawnerBasic.allOrNothingScene != "" || spawnerBasic.allOrNothingYes2 != 0)
            {
                foreach (SpawnerBasic spawnerBasic5 in spawnerBasicList)
                {
                    if (!spawnerBasic5.spawned && spawnerBasic5.allOrNothingScene == spawnerBasic.allOrNothingScene)
                    {
                        if (spawnerBasic5.allOrNothingYes2 == 0)
                        {
                            spawnerBasic5.allOrNothingYes2 = 1;
                        }
                    }
                }
            }
            
            // With no multipleInChunk the spawner spawns alone. Otherwise siblings in this chunk
            // with the same multipleInChunk and spawnerType first get mustSpawn set to this type,
            // so they produce the same thing.
            if (spawnerBasic.multipleInChunk == 0 && !success3)
            {
                Spawn(spawnerBasic, spawnType, startingChunkReal); // single spawn
            }
            else if (!success3)
            {
                foreach (SpawnerBasic spawnerBasic5 in spawnerBasicList)
                {
                    if (!spawnerBasic5.spawned && spawnerBasic5.startingChunk == spawnerBasic.startingChunk && spawnerBasic5.spawnerID != spawnerBasic.spawnerID
                        && spawnerBasic5.multipleInChunk == spawnerBasic.multipleInChunk && spawnerBasic5.spawnerType == spawnerBasic.spawnerType)
                    {
                        spawnerBasic5.mustSpawn = spawnType;
                    }
                }
                Spawn(spawnerBasic, spawnType, startingChunkReal); // multiple spawn
            }

            // Siblings sharing a multipleInScene value other than empty or "0" also get mustSpawn,
            // even when success3 blocked this spawn.
            foreach (SpawnerBasic spawnerBasic5 in spawnerBasicList)
            {
                if (!spawnerBasic5.spawned && spawnerBasic5.multipleInScene != "" && spawnerBasic5.multipleInScene != "0" && spawnerBasic5.multipleInScene == spawnerBasic.multipleInScene
                    && spawnerBasic5.spawnerType == spawnerBasic.spawnerType)
                {
                    spawnerBasic5.mustSpawn = spawnType;
                }
            }
        }
        else if (doSpawnerNothing)
        {
            // A spawner that does not spawn marks undecided members of its all-or-nothing groups
            // 2, which blocks them in both the roll check and the forced path above.
            if (spawnerBasic.allOrNothingChunk != 0)
            {
                foreach (SpawnerBasic spawnerBasic4 in spawnerBasicList)
                {
                    if (!spawnerBasic4.spawned && spawnerBasic4.allOrNothingYes == 0 && spawnerBasic4.startingChunk == spawnerBasic.startingChunk && spawnerBasic4.allOrNothingChunk == spawnerBasic.allOrNothingChunk)
                    {
                        spawnerBasic4.allOrNothingYes = 2;
                    }
                }
            }

            if (spawnerBasic.allOrNothingScene != "")
            {
                foreach (SpawnerBasic spawnerBasic5 in spawnerBasicList)
                {
                    if (!spawnerBasic5.spawned && spawnerBasic5.allOrNothingYes2 == 0 && spawnerBasic5.allOrNothingScene == spawnerBasic.allOrNothingScene)
                    {
                        spawnerBasic5.allOrNothingYes2 = 2;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the world position from the spawner's local offset and passes spawnerName through as
    /// the type to spawn.
    /// </summary>
    public void Spawn(SpawnerBasic spawnerBasic, string spawnerName, Chunk startingChunkReal)
    {
        Vector2 chunkPos = Vector2.zero;

        Vector2 vScale = new Vector2(spawnerBasic.myScaleX, spawnerBasic.myScaleY);
        Chunk chunk = startingChunkReal;

        // Positions are divided by 64 and scaled by 0.64, so (128, -64) becomes (1.28, -0.64).
        Vector2 rotatedPoint = new Vector2(spawnerBasic.myPosX, spawnerBasic.myPosY) / 64f * .64f;
        // Reverse directions mirror the offset unless skipRotations is set.
        if (chunk.chunkDirX == "Reverse" && !spawnerBasic.skipRotations)
        {
            rotatedPoint = new Vector2(-rotatedPoint.x, rotatedPoint.y);
        }
        if (chunk.chunkDirY == "Reverse" && !spawnerBasic.skipRotations)
        {
            rotatedPoint = new Vector2(rotatedPoint.x, -rotatedPoint.y);
        }
        // A chunkRotate of 1 turns the offset 90 degrees, mapping (x, y) to (-y, x), and swaps the
        // scale axes. For example, (1.28, -0.64) becomes (0.64, 1.28).
        if (chunk.chunkRotate == 1 && !spawnerBasic.skipRotations)
        {
            rotatedPoint = new Vector2(-rotatedPoint.y, rotatedPoint.x);
            vScale = new Vector2(vScale.y, vScale.x);
        }

        // The chunk's world position plus the transformed offset gives the spawn point.
        chunkPos = new Vector2(startingChunkReal.transform.position.x, startingChunkReal.transform.position.y) + rotatedPoint;

        // An unmatched spawnerType spawns nothing and leaves spawned as it was.
        switch (spawnerBasic.spawnerType)
        {
            case "Wall":
                basicWall.Spawn(spawnerBasic, spawnerName, chunkPos, vScale, startingChunkReal);
                break;
            case "Floor":
                basicFloor.Spawn(spawnerBasic, spawnerName, chunkPos, vScale, startingChunkReal);
                break;
            case "Agent":
                basicAgent.Spawn(spawnerBasic, spawnerName, chunkPos, vScale, startingChunkReal);
                break;
            case "Object":
                basicObject.Spawn(spawnerBasic, spawnerName, chunkPos, vScale, startingChunkReal);
                break;
            case "Item":
                basicItem.Spawn(spawnerBasic, spawnerName, chunkPos, vScale, startingChunkReal);
                break;
            case "Light":
                basicLight.Spawn(spawnerBasic, spawnerName, chunkPos, vScale, startingChunkReal);
                break;
            case "PatrolPoint":
                basicPatrolPoint.Spawn(spawnerBasic, spawnerName, chunkPos, vScale, startingChunkReal);
                break;
        }
    }
}
