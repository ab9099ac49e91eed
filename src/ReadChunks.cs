/*
 * Turns chunk objects in the scene into serializable ChunkData records, keeps them in a
 * ChunkLoadBasic list, and writes and reads them as binary files in a Chunks folder.
 * SaveAllChunksInPrefab finds each listed chunk in the scene and calls ReadChunk; ReadChunk walks
 * the chunk's active children; ReadChild chooses a branch by spawner subtype; ReadSpawnerInfo
 * fills the shared fields; SaveChunkInPrefab then replaces or appends the record by chunk name.
 * SaveChunk, LoadAllChunks and LoadChunk share one folder rule and a Backup file-name prefix.
 * LoadAllChunks reads the gc field without setting it, so GetInfo, SaveChunk or LoadChunk must run
 * first. Relationship tracks one agent's stance toward another and keeps the owner's aligned,
 * loyal and hate lists in step with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Component that converts chunk hierarchies into ChunkData and moves that data between the
/// in-memory ChunkLoadBasic list and disk.
/// </summary>
public class ReadChunks : MonoBehaviour
{

    /// <summary>
    /// Cached GameController. GetInfo, SaveChunk and LoadChunk assign it; LoadAllChunks only reads
    /// it.
    /// </summary>
    GameController gc;
    /// <summary>
    /// Filled by GetInfo from the controller's scriptObject, not from this GameObject.
    /// </summary>
    public RandomSelection rnd;
    public GameObject chunkPrefab;
    public LoadLevel loadLevel;

    /// <summary>
    /// Caches the GameController singleton, then takes the RandomSelection and LoadLevel components
    /// from that controller's scriptObject. gameController and scriptObject must already be set
    /// when this runs.
    /// </summary>
    public void GetInfo()
    {
        gc = GameController.gameController;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
    }

    /// <summary>
    /// Builds one new ChunkData per call from the chunk's direct children. An inactive child is
    /// skipped together with everything under it. A child that has a Scenario is searched one level
    /// deeper, and only its spawner grandchildren are read. A child that has a Spawner but no
    /// Scenario is read directly. Deeper nesting is never visited. A child with both components
    /// takes the Scenario path.
    /// </summary>
    public void ReadChunk(Chunk myChunk)
    {
        ChunkData currentChunkSpawns = new ChunkData();

        foreach (Transform child in myChunk.transform)
        {
            if (child.gameObject.activeSelf)
            {
                if (child.GetComponent<Scenario>())
                {
                    foreach (Transform grandChild in child.transform)
                    {
                        if (grandChild.GetComponent<Spawner>())
                        {
                            if (grandChild.gameObject.activeSelf)
                            {
                                // ReadChild has already added the record to the list, so the two
                                // tags below change the stored entry through the same reference.
                                SpawnerBasic spawnerInfo = ReadChild(myChunk, currentChunkSpawns, grandChild);
                                spawnerInfo.scenarioChunk = child.GetComponent<Scenario>().scenarioChunk;
                                // The scenario object's name replaces the scenarioChoice that
                                // ReadSpawnerInfo copied from the spawner. Spawners under one
                                // scenario object therefore share the same choice value.
                                spawnerInfo.scenarioChoice = child.name;
                            }
                        }
                    }
                }
                else if (child.GetComponent<Spawner>())
                {
                    ReadChild(myChunk, currentChunkSpawns, child);
                }
            }
        }

        // Runs once after the walk, so a chunk with no active spawners still gets a record with an
        // empty spawnerList.
        SaveChunkInPrefab(myChunk, currentChunkSpawns);

    }

    /// <summary>
    /// Tests the spawner subtypes in a fixed order, and the first match wins. A transform carrying
    /// both SpawnerWall and SpawnerFloor is recorded only as "Wall". Each branch copies the shared
    /// fields through ReadSpawnerInfo, adds its own fields, sets spawnerType and spawnerName,
    /// appends the record to data.spawnerList and returns that same object. When no subtype
    /// matches, nothing is added and null is returned.
    /// </summary>
    public SpawnerBasic ReadChild(Chunk myChunk, ChunkData data, Transform child)
    {
        if (child.GetComponent<SpawnerWall>())
        {
            SpawnerWall spawner = child.GetComponent<SpawnerWall>();
            SpawnerBasic spawnerInfo2 = ReadSpawnerInfo(child);
            // Copies the eight neighbour-chunk fields as they are, with no checks.
            spawnerInfo2.chunkN = spawner.chunkN;
            spawnerInfo2.chunkS = spawner.chunkS;
            spawnerInfo2.chunkE = spawner.chunkE;
            spawnerInfo2.chunkW = spawner.chunkW;
            spawnerInfo2.chunkNE = spawner.chunkNE;
            spawnerInfo2.chunkNW = spawner.chunkNW;
            spawnerInfo2.chunkSE = spawner.chunkSE;
            spawnerInfo2.chunkSW = spawner.chunkSW;
            // spawnerType is a plain string tag. The values written here are "Wall", "Floor",
            // "Agent", "Object", "Item", "Light" and "PatrolPoint".
            spawnerInfo2.spawnerType = "Wall";
            spawnerInfo2.spawnerName = child.name;
            data.spawnerList.Add(spawnerInfo2);
            return spawnerInfo2;
        }
        else if (child.GetComponent<SpawnerFloor>())
        {
            SpawnerFloor spawner = child.GetComponent<SpawnerFloor>();
            SpawnerBasic spawnerInfo2 = ReadSpawnerInfo(child);
            spawnerInfo2.prison = spawner.prison;
            spawnerInfo2.floorLayer = spawner.floorLayer;
            spawnerInfo2.direction = spawner.direction;
            spawnerInfo2.spawnerType = "Floor";
            spawnerInfo2.spawnerName = child.name;
            data.spawnerList.Add(spawnerInfo2);
            return spawnerInfo2;
        }
        else if (child.GetComponent<SpawnerAgent>())
        {
            SpawnerAgent spawner = child.GetComponent<SpawnerAgent>();
            SpawnerBasic spawnerInfo2 = ReadSpawnerInfo(child);
            // Agent records keep both their goal and patrol fields. patrolNum is also used by the
            // PatrolPoint branch, which pairs it with pointNum.
            spawnerInfo2.defaultGoal = spawner.defaultGoal;
            spawnerInfo2.protectsProperty = spawner.protectsProperty;
            spawnerInfo2.patrolNum = spawner.patrolNum;
            spawnerInfo2.direction = spawner.direction;
            spawnerInfo2.spawnerType = "Agent";
            spawnerInfo2.spawnerName = child.name;
            data.spawnerList.Add(spawnerInfo2);
            return spawnerInfo2;
        }
        else if (child.GetComponent<SpawnerObject>())
        {
            SpawnerObject spawner = child.GetComponent<SpawnerObject>();
            SpawnerBasic spawnerInfo2 = ReadSpawnerInfo(child);
            spawnerInfo2.direction = spawner.direction;
            spawnerInfo2.spawnerType = "Object";
            spawnerInfo2.spawnerName = child.name;
            data.spawnerList.Add(spawnerInfo2);
            return spawnerInfo2;
        }
        else if (child.GetComponent<SpawnerItem>())
        {
            SpawnerItem spawner = child.GetComponent<SpawnerItem>();
            SpawnerBasic spawnerInfo2 = ReadSpawnerInfo(child);
            spawnerInfo2.itemCount = spawner.itemCount;
            spawnerInfo2.spawnerType = "Item";
            spawnerInfo2.spawnerName = child.name;
            data.spawnerList.Add(spawnerInfo2);
            return spawnerInfo2;
        }
        else if (child.GetComponent<SpawnerLight>())
        {
            SpawnerLight spawner = child.GetComponent<SpawnerLight>();
            SpawnerBasic spawnerInfo2 = ReadSpawnerInfo(child);
            // Light records keep the full size plus the separate medium X and Y sizes, along with
            // the two only-flags.
            spawnerInfo2.lightSize = spawner.lightSize;
            spawnerInfo2.lightSizeMedX = spawner.lightSizeMedX;
            spawnerInfo2.lightSizeMedY = spawner.lightSizeMedY;
            spawnerInfo2.onlyFull = spawner.onlyFull;
            spawnerInfo2.onlyMed = spawner.onlyMed;
            spawnerInfo2.spawnerType = "Light";
            spawnerInfo2.spawnerName = child.name;
            data.spawnerList.Add(spawnerInfo2);
            return spawnerInfo2;
        }
        else if (child.GetComponent<SpawnerPatrolPoint>())
        {
            SpawnerPatrolPoint spawner = child.GetComponent<SpawnerPatrolPoint>();
            SpawnerBasic spawnerInfo2 = ReadSpawnerInfo(child);
            spawnerInfo2.patrolNum = spawner.patrolNum;
            spawnerInfo2.pointNum = spawner.pointNum;
            spawnerInfo2.spawnerType = "PatrolPoint";
            spawnerInfo2.spawnerName = child.name;
            data.spawnerList.Add(spawnerInfo2);
            return spawnerInfo2;
        }
        // Reached only when none of the seven subtypes is present on the child.
        return null;
    }

    /// <summary>
    /// Copies the fields common to every spawner into a new SpawnerBasic. It reads a Spawner
    /// component and the parent transform without null checks, so both must exist. Only X and Y are
    /// stored. Scale is the spawner's own local scale; the parent's scale and rotation are not
    /// applied.
    /// </summary>
    public SpawnerBasic ReadSpawnerInfo(Transform myTr)
    {
        Spawner spawner = myTr.GetComponent<Spawner>();
        SpawnerBasic spawnerInfo = new SpawnerBasic();
        // Spawners inside a Scenario add the scenario's local offset so the position is relative
        // to the chunk. For example, a spawner at (1, 2) under a scenario at (3, -1) is stored at
        // (4, 1).
        if (myTr.parent.GetComponent<Scenario>())
        {
            spawnerInfo.myPosX = myTr.localPosition.x + myTr.parent.localPosition.x;
            spawnerInfo.myPosY = myTr.localPosition.y + myTr.parent.localPosition.y;
        }
        else
        {
            spawnerInfo.myPosX = myTr.localPosition.x;
            spawnerInfo.myPosY = myTr.localPosition.y;
        }
        spawnerInfo.myScaleX = myTr.localScale.x;
        spawnerInfo.myScaleY = myTr.localScale.y;
        spawnerInfo.spawnChance = spawner.spawnChance;
        spawnerInfo.important = spawner.important;
        spawnerInfo.ownerID = spawner.ownerID;
        spawnerInfo.ownedByID = spawner.ownedByID;
        spawnerInfo.extraVar = spawner.extraVar;
        // The empty catch swallows any exception from the four string copies. Strings not yet
        // copied stay at their defaults, and the assignments after the catch still run.
        try
        {
            spawnerInfo.extraVarString = spawner.extraVarString;
            spawnerInfo.extraVarString2 = spawner.extraVarString2;
            spawnerInfo.extraVarString3 = spawner.extraVarString3;
            spawnerInfo.extraVarString4 = spawner.extraVarString4;
        }
        catch
        {
        }
        spawnerInfo.multipleInChunk = spawner.multipleInChunk;
        spawnerInfo.multipleInScene = spawner.multipleInScene;
        spawnerInfo.oneOfEachChunk = spawner.oneOfEachChunk;
        spawnerInfo.oneOfEachScene = spawner.oneOfEachScene;
        spawnerInfo.allOrNothingChunk = spawner.allOrNothingChunk;
        spawnerInfo.allOrNothingScene = spawner.allOrNothingScene;
        spawnerInfo.scenarioScene = spawner.scenarioScene;
        spawnerInfo.scenarioChoice = spawner.scenarioChoice;
        return spawnerInfo;
    }

    /// <summary>
    /// Uses the ChunkLoadBasic on this same GameObject. It stamps the chunk-level fields onto data,
    /// then stores data in the list. Records are matched by chunkName only. The first entry with
    /// the same name is replaced and later duplicates are left alone; if no entry matches, data is
    /// appended. Two scene chunks with the same name therefore overwrite each other.
    /// </summary>
    public void SaveChunkInPrefab(Chunk myChunk, ChunkData data)
    {
        ChunkLoadBasic chunkLoad = GetComponent<ChunkLoadBasic>();
        data.chunkName = myChunk.name;
        data.shape = myChunk.shape;
        data.description = myChunk.description;
        data.functionType = myChunk.functionType;

        bool changed = false;
        for (int i = 0; i < chunkLoad.chunkListBasic.Count; i++)
        {
            if (chunkLoad.chunkListBasic[i].chunkName == data.chunkName)
            {
                chunkLoad.chunkListBasic[i] = data;
                changed = true;
                break;
            }
        }
        if (!changed)
        {
            chunkLoad.chunkListBasic.Add(data);
        }
    }

    /// <summary>
    /// Goes through the prefabs listed on the object named "ChunkLoad" and looks up a scene object
    /// with each prefab's name. GameObject.Find returns only an active object, and only the first
    /// match. Chunks that are absent, inactive or lack a Chunk component are skipped, and their
    /// earlier entries in the list stay unchanged.
    /// </summary>
    public void SaveAllChunksInPrefab()
    {
        ChunkLoad chunkLoad = GameObject.Find("ChunkLoad").GetComponent<ChunkLoad>();
        foreach (GameObject go in chunkLoad.chunkList)
        {
            GameObject myChunkGo;
            myChunkGo = GameObject.Find(go.name);
            if (myChunkGo != null)
            {
                Chunk myChunk = myChunkGo.GetComponent<Chunk>();
                if (myChunk != null)
                {
                    ReadChunk(myChunk);
                }
            }
        }
    }

    /// <summary>
    /// Copies the fields one by one into an instance the caller already holds, so references to
    /// newSpawner stay valid. Unlike ReadSpawnerInfo, it also carries the fields set at spawn time,
    /// such as spawned, the scenarioYes flags and the position bounds. The extra strings use the
    /// same swallow-on-failure block.
    /// </summary>
    public void CopySpawnerData(SpawnerBasic originalSpawner, SpawnerBasic newSpawner)
    {
        newSpawner.spawnerName = originalSpawner.spawnerName;
        newSpawner.spawnerType = originalSpawner.spawnerType;
        newSpawner.spawnerID = originalSpawner.spawnerID;
        newSpawner.type = originalSpawner.type;
        newSpawner.startingChunk = originalSpawner.startingChunk;
        newSpawner.oneOfEachChunk = originalSpawner.oneOfEachChunk;
        newSpawner.oneOfEachScene = originalSpawner.oneOfEachScene;
        newSpawner.allOrNothingChunk = originalSpawner.allOrNothingChunk;
        newSpawner.allOrNothingScene = originalSpawner.allOrNothingScene;
        newSpawner.multipleInChunk = originalSpawner.multipleInChunk;
        newSpawner.multipleInScene = originalSpawner.multipleInScene;
        newSpawner.scenarioChunk = originalSpawner.scenarioChunk;
        newSpawner.scenarioChoice = originalSpawner.scenarioChoice;
        newSpawner.scenarioScene = originalSpawner.scenarioScene;
        newSpawner.scenarioYes = originalSpawner.scenarioYes;
        newSpawner.scenarioYes2 = originalSpawner.scenarioYes2;
        newSpawner.allOrNothingYes = originalSpawner.allOrNothingYes;
        newSpawner.allOrNothingYes2 = originalSpawner.allOrNothingYes2;
        newSpawner.mustSpawn = originalSpawner.mustSpawn;
        newSpawner.skipRotations = originalSpawner.skipRotations;
        newSpawner.simplePosX = originalSpawner.simplePosX;
        newSpawner.simplePosY = originalSpawner.simplePosY;
        newSpawner.myPosX = originalSpawner.myPosX;
        newSpawner.myPosY = originalSpawner.myPosY;
        newSpawner.myScaleX = originalSpawner.myScaleX;
        newSpawner.myScaleY = originalSpawner.myScaleY;
        newSpawner.leftPos = originalSpawner.leftPos;
        newSpawner.rightPos = originalSpawner.rightPos;
        newSpawner.topPos = originalSpawner.topPos;
        newSpawner.bottomPos = originalSpawner.bottomPos;
        newSpawner.spawnChance = originalSpawner.spawnChance;
        newSpawner.spawnChance2 = originalSpawner.spawnChance2;
        newSpawner.spawnChance3 = originalSpawner.spawnChance3;
        newSpawner.important = originalSpawner.important;
        newSpawner.ownerID = originalSpawner.ownerID;
        newSpawner.ownedByID = originalSpawner.ownedByID;
        newSpawner.extraVar = originalSpawner.extraVar;
        try
        {
            newSpawner.extraVarString = originalSpawner.extraVarString;
            newSpawner.extraVarString2 = originalSpawner.extraVarString2;
            newSpawner.extraVarString3 = originalSpawner.extraVarString3;
            newSpawner.extraVarString4 = originalSpawner.extraVarString4;
        }
        catch
        {
        }
        newSpawner.spawned = originalSpawner.spawned;
        newSpawner.chunkN = originalSpawner.chunkN;
        newSpawner.chunkS = originalSpawner.chunkS;
        newSpawner.chunkE = originalSpawner.chunkE;
        newSpawner.chunkW = originalSpawner.chunkW;
        newSpawner.chunkNE = originalSpawner.chunkNE;
        newSpawner.chunkNW = originalSpawner.chunkNW;
        newSpawner.chunkSE = originalSpawner.chunkSE;
        newSpawner.chunkSW = originalSpawner.chunkSW;
        newSpawner.prison = originalSpawner.prison;
        newSpawner.floorLayer = originalSpawner.floorLayer;
        newSpawner.direction = originalSpawner.direction;
        newSpawner.defaultGoal = originalSpawner.defaultGoal;
        newSpawner.protectsProperty = originalSpawner.protectsProperty;
        newSpawner.patrolNum = originalSpawner.patrolNum;
        newSpawner.itemCount = originalSpawner.itemCount;
        newSpawner.lightSize = originalSpawner.lightSize;
        newSpawner.lightSizeMedX = originalSpawner.lightSizeMedX;
        newSpawner.lightSizeMedY = originalSpawner.lightSizeMedY;
        newSpawner.onlyFull = originalSpawner.onlyFull;
        newSpawner.onlyMed = originalSpawner.onlyMed;
        newSpawner.pointNum = originalSpawner.pointNum;
    }

    /// <summary>
    /// Writes one chunk to &lt;base&gt;/Chunks/&lt;name&gt;.dat. The base is persistentDataPath, or
    /// Documents/dataFolder when usingMyDocuments is set and the build is not Mac, Linux or UWP. It
    /// creates the folder if needed and returns if the folder still does not exist. Chunk fields
    /// are stamped onto data the same way SaveChunkInPrefab does. Nothing is written on Switch or
    /// Xbox builds.
    /// </summary>
    public void SaveChunk(Chunk myChunk, ChunkData data)
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        string destFile;

        destFile = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
        {
            destFile = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        Debug.LogError("HERE1 " + destFile + "/Chunks/ - " + (bool)gc.serverPlayer);
        if (!System.IO.Directory.Exists(destFile + "/Chunks/"))
        {
            System.IO.Directory.CreateDirectory(destFile + "/Chunks/");
        }
        if (!System.IO.Directory.Exists(destFile + "/Chunks/"))
        {
            Debug.LogError("Could not create directory");
            return;
        }

        data.chunkName = myChunk.name;
        data.shape = myChunk.shape;
        data.description = myChunk.description;
        data.functionType = myChunk.functionType;

        if (!gc.switchVersion && !gc.xboxVersion)
        {
            BinaryFormatter bf2 = new BinaryFormatter();
            // UWP writes straight over the target file, with no temp file and no backup copy.
            if (gc.usingUWP)
            {
                FileStream file3 = File.Create(destFile + "/Chunks/" + myChunk.name + ".dat");
                bf2.Serialize(file3, data);
                file3.Close();
            }
            else
            {
                // Other builds serialize into Temp.dat first. File.Replace then swaps it into
                // place and keeps the previous contents as Backup<name>.dat, which is the name
                // LoadChunk's second try looks for.
                FileStream file2 = File.Create(destFile + "/Chunks/Temp.dat");
                // File.Replace throws if the destination does not exist. On the first save of a
                // chunk, an empty target is created here, so the backup made by that first save is
                // an empty file.
                if (!File.Exists(destFile + "/Chunks/" + myChunk.name + ".dat"))
                {
                    File.Create(destFile + "/Chunks/" + myChunk.name + ".dat").Close();
                }
                bf2.Serialize(file2, data);
                file2.Close();
                // File.Replace moves the source into the destination, so Temp.dat does not remain
                // after a successful save.
                File.Replace(destFile + "/Chunks/Temp.dat", destFile + "/Chunks/" + myChunk.name + ".dat", destFile + "/Chunks/Backup" + myChunk.name + ".dat");
            }
        }
    }

    /// <summary>
    /// Uses the same folder rule as SaveChunk, creating the folder if it is missing. It then passes
    /// every file in it to LoadChunk with its extension stripped. Temp, Backup-prefixed and
    /// non-.dat names are passed too. LoadChunk looks for &lt;name&gt;.dat, so a
    /// Backup&lt;name&gt;.dat file is loaded as a separate entry.
    /// </summary>
    public void LoadAllChunks()
    {
        string destFile;

        destFile = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
        {
            destFile = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        if (!System.IO.Directory.Exists(destFile + "/Chunks/"))
        {
            System.IO.Directory.CreateDirectory(destFile + "/Chunks/");
        }

        DirectoryInfo dir = new DirectoryInfo(destFile + "/Chunks/");
        FileInfo[] desktopFiles = dir.GetFiles();
        foreach (FileInfo file in desktopFiles)
        {
            Debug.Log(file.Name);
            LoadChunk(false, Path.GetFileNameWithoutExtension(file.Name));
        }
    }

    /// <summary>
    /// Loads one chunk file, or its Backup-prefixed copy when secondTry is true, and appends the
    /// result to gc.chunkLoadBasic.chunkListBasic. A missing file is ignored silently. The
    /// recursion is limited to one extra call, because the retry passes true and a failure with
    /// secondTry set never retries again.
    /// </summary>
    public void LoadChunk(bool secondTry, string myFileName)
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        string destFile;

        destFile = Application.persistentDataPath;
        if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
        {
            destFile = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }

        if (secondTry)
        {
            myFileName = "Backup" + myFileName;
        }
        if (File.Exists(destFile + "/Chunks/" + myFileName + ".dat"))
        {
            FileStream file = null;
            try
            {
                ChunkData data = null;
                if (!gc.switchVersion)
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    // Deserialization goes through the LevelEditor.SaveDataBinder binder rather
                    // than the formatter's default type resolution.
                    bf.Binder = new LevelEditor.SaveDataBinder();
                    file = File.Open(destFile + "/Chunks/" + myFileName + ".dat", FileMode.Open);
                    data = (ChunkData)bf.Deserialize(file);
                    Debug.LogError(data.chunkName);
                    file.Close();
                }
                // Appends without looking for an entry with the same chunkName, unlike
                // SaveChunkInPrefab's replace-by-name.
                gc.chunkLoadBasic.chunkListBasic.Add(data);
            }
            catch
            {
                // Only the first attempt on non-UWP builds can fall back to the backup, and only
                // on a non-console build or when fakeConsole is set. All other failures log the
                // error and stop.
                if (!secondTry && !gc.usingUWP)
                {
                    if (!gc.consoleVersion || gc.fakeConsole)
                    {
                        Debug.LogError("Failed to Load Chunk, Trying Backup");
                        try
                        {
                            // An exception from Deserialize skips the Close above, so the handle
                            // is released here before the file is handed on or reopened. The
                            // nested empty catch ignores a failure to close.
                            if (file != null)
                            {
                                file.Close();
                            }
                        }
                        catch
                        {
                        }

                        // Passes the failed file's name to gc.unlocks.CopyToCorrupted before
                        // retrying with the Backup-prefixed name.
                        gc.unlocks.CopyToCorrupted(myFileName, myFileName + ".dat", "");
                        LoadChunk(true, myFileName);
                    }
                    else
                    {
                        Debug.LogError("Failed to Load Chunk!");
                        try
                        {
                            if (file != null)
                            {
                                file.Close();
                            }
                        }
                        catch
                        {
                        }

                        gc.unlocks.CopyToCorrupted(myFileName, "Backup" + myFileName + ".dat", "");
                    }
                }
                else
                {
                    Debug.LogError("Failed to Load Chunk!");
                    try
                    {
                        if (file != null)
                        {
                            file.Close();
                        }
                    }
                    catch
                    {
                    }

                    gc.unlocks.CopyToCorrupted(myFileName, "Backup" + myFileName + ".dat", "");
                }
            }
        }
    }

}

/// <summary>
/// One agent's standing toward another. agent is the other party and thisAgent is the owner whose
/// relationships lists SetRelType and SetInitialRelType update. Each string type has a relStatus
/// twin, and the string "Hateful" maps to relStatus.Hostile.
/// </summary>
[System.Serializable]
public class Relationship
{
    public Agent agent;
    public Agent thisAgent;
    /// <summary>
    /// Kept in step with relTypeCode by SetRelType, which sets both from the same string.
    /// </summary>
    public string relType;
    public string initialRelType;
    public string relBeforeRage;
    public string relBeforeRageOtherAgent;
    public relStatus relTypeCode;
    public relStatus initialRelTypeCode;
    public relStatus relBeforeRageCode;
    public relStatus relBeforeRageOtherAgentCode;
    public float relHate;
    public float relHateBeforeRage;
    public int relStrikes;
    public Vector3 lastSawPosition;
    public float lastSawAngle;
    /// <summary>
    /// Starts at 10, and RevertRelationship restores the same value.
    /// </summary>
    public float annoyedCountdown = 10;
    public float distance;
    public bool hasLOS;
    public bool hasLOS360;
    /// <summary>
    /// Both checked flags start true, and RevertRelationship restores them to true. checkedLOS
    /// decides whether HasLOS returns hasLOS or falls back to hasLOS360.
    /// </summary>
    public bool checkedLOS = true;
    public bool checkedLOS360 = true;
    public bool didLOS360Check;
    public bool LOS360CheckResult;
    public bool didDeadBodySearch;
    public bool sawProjectileWeapon;
    public bool saidStrike1;
    public bool saidStrike2;
    public bool didAnger;
    public bool didHostile;
    public bool sawUnderBox;
    public bool sawBecomeHidden;
    public bool secretHate;
    public bool mechHate;
    public bool justWentHostileLOS;
    public bool didCologne;
    public int hitNumberOfTimes;
    public int hitNumberOfTimesInCombat;
    public int waterHitNumberOfTimes;
    public int damageDone;
    /// <summary>
    /// Starts true and is restored to true by RevertRelationship, like the checked flags.
    /// </summary>
    public bool canBeSetBack = true;
    public int toldJoke;
    public bool randomPeopleAligned;
    public int lastSawTimer;
    public int brainCyclesSinceLastHomeCheck;
    public float lastHomeCheckDistance;

    /// <summary>
    /// Resets the record for reuse. With revertLight false, both agent references are cleared and
    /// the two type strings become empty. With revertLight true, the agents are kept and the
    /// strings become "Neutral". Every flag, counter and code is then reset to the same values as
    /// the field initializers. The owner's aligned, loyal and hate lists are not touched, so an
    /// agent already in them stays there.
    /// </summary>
    public void RevertRelationship(bool revertLight)
    {
        if (!revertLight)
        {
            agent = null;
            thisAgent = null;
            relType = "";
            initialRelType = "";
        }
        else
        {
            relType = "Neutral";
            initialRelType = "Neutral";
        }
        relBeforeRage = "Neutral";
        relBeforeRageOtherAgent = "Neutral";
        relTypeCode = relStatus.Neutral;
        initialRelTypeCode = relStatus.Neutral;
        relBeforeRageCode = relStatus.Neutral;
        relBeforeRageOtherAgentCode = relStatus.Neutral;
        relHate = 0;
        relHateBeforeRage = 0;
        relStrikes = 0;
        lastSawPosition = Vector3.zero;
        lastSawAngle = 0;
        annoyedCountdown = 10;
        distance = 0;
        hasLOS = false;
        hasLOS360 = false;
        checkedLOS = true;
        checkedLOS360 = true;
        didLOS360Check = false;
        LOS360CheckResult = false;
        didDeadBodySearch = false;
        sawProjectileWeapon = false;
        saidStrike1 = false;
        saidStrike2 = false;
        didAnger = false;
        didHostile = false;
        sawUnderBox = false;
        sawBecomeHidden = false;
        secretHate = false;
        mechHate = false;
        justWentHostileLOS = false;
        didCologne = false;
        hitNumberOfTimes = 0;
        hitNumberOfTimesInCombat = 0;
        waterHitNumberOfTimes = 0;
        damageDone = 0;
        canBeSetBack = true;
        toldJoke = 0;
        randomPeopleAligned = false;
        lastSawTimer = 0;
        brainCyclesSinceLastHomeCheck = 0;
        lastHomeCheckDistance = 0;
    }

    /// <summary>
    /// Builds a new Relationship and assigns the fields one at a time. The agent and thisAgent
    /// fields are assigned directly, not duplicated, and lastSawPosition is copied as a Vector3
    /// value.
    /// </summary>
    public Relationship CopyRelationship()
    {
        Relationship clone = new Relationship();
        clone.agent = agent;
        clone.thisAgent = thisAgent;
        clone.relType = relType;
        clone.initialRelType = initialRelType;
        clone.relBeforeRage = relBeforeRage;
        clone.relBeforeRageOtherAgent = relBeforeRageOtherAgent;
        clone.relTypeCode = relTypeCode;
        clone.initialRelTypeCode = initialRelTypeCode;
        clone.relBeforeRageCode = relBeforeRageCode;
        clone.relBeforeRageOtherAgentCode = relBeforeRageOtherAgentCode;
        clone.relHate = relHate;
        clone.relHateBeforeRage = relHateBeforeRage;
        clone.relStrikes = relStrikes;
        clone.lastSawPosition = lastSawPosition;
        clone.lastSawAngle = lastSawAngle;
        clone.annoyedCountdown = annoyedCountdown;
        clone.distance = distance;
        clone.hasLOS = hasLOS;
        clone.hasLOS360 = hasLOS360;
        clone.checkedLOS = checkedLOS;
        clone.checkedLOS360 = checkedLOS360;
        clone.didLOS360Check = didLOS360Check;
        clone.LOS360CheckResult = LOS360CheckResult;
        clone.didDeadBodySearch = didDeadBodySearch;
        clone.sawProjectileWeapon = sawProjectileWeapon;
        clone.saidStrike1 = saidStrike1;
        clone.saidStrike2 = saidStrike2;
        clone.didAnger = didAnger;
        clone.didHostile = didHostile;
        clone.sawUnderBox = sawUnderBox;
        clone.sawBecomeHidden = sawBecomeHidden;
        clone.secretHate = secretHate;
        clone.mechHate = mechHate;
        clone.didCologne = didCologne;
        clone.hitNumberOfTimes = hitNumberOfTimes;
        clone.hitNumberOfTimesInCombat = hitNumberOfTimesInCombat;
        clone.waterHitNumberOfTimes = waterHitNumberOfTimes;
        clone.damageDone = damageDone;
        clone.canBeSetBack = canBeSetBack;
        clone.toldJoke = toldJoke;
        clone.randomPeopleAligned = randomPeopleAligned;
        clone.lastSawTimer = lastSawTimer;
        clone.brainCyclesSinceLastHomeCheck = brainCyclesSinceLastHomeCheck;
        clone.lastHomeCheckDistance = lastHomeCheckDistance;
        return clone;
    }

    /// <summary>
    /// "360" always returns hasLOS360. Any other string returns hasLOS when checkedLOS is true,
    /// otherwise hasLOS360. For example, HasLOS("normal") with checkedLOS false and hasLOS360 true
    /// returns true.
    /// </summary>
    public bool HasLOS(string LOStype)
    {
        if (LOStype == "360")
        {
            return hasLOS360;
        }
        else
        {
            if (checkedLOS)
            {
                return hasLOS;
            }
            else
            {
                return hasLOS360;
            }
        }
    }

    /// <summary>
    /// Sets relType from the argument, or forces "Neutral" if either agent has
    /// dontChangeRelationships set. It then maps the string to relTypeCode and moves agent between
    /// thisAgent's lists based on the old code. alignedLoyalList is meant to hold agents that are
    /// Aligned or Loyal, and hateList holds Hostile ones. Both agents must be set. An unrecognised
    /// string changes relType only, leaving the code and the lists as they were.
    /// </summary>
    public void SetRelType(string myRelType)
    {
        relStatus oldStatus = relTypeCode;
        if (agent.dontChangeRelationships || thisAgent.dontChangeRelationships)
        {
            relType = "Neutral";
        }
        else
        {
            relType = myRelType;
        }
        switch (relType)
        {
            // Neutral, Friendly, Annoyed and Submissive all run the same clean-up: leave the
            // aligned, loyal and combined lists if the old code was Aligned or Loyal, and leave
            // hateList if it was Hostile.
            case "Neutral":
                relTypeCode = relStatus.Neutral;
                if (oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal)
                {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal || oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Hostile)
                {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            case "Aligned":
                relTypeCode = relStatus.Aligned;
                // Going from Loyal to Aligned, the agent is not yet in alignedList, so it is added
                // to alignedList and to alignedLoyalList, where it now appears twice. The Loyal
                // block below then removes one copy, because List.Remove drops only the first
                // match, leaving exactly one. Aligned to Aligned adds nothing.
                if (!thisAgent.relationships.alignedList.Contains(agent))
                {
                    thisAgent.relationships.alignedList.Add(agent);
                    thisAgent.relationships.alignedLoyalList.Add(agent);
                }
                if (oldStatus == relStatus.Loyal)
                {
                    thisAgent.relationships.loyalList.Remove(agent);
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Hostile)
                {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            case "Loyal":
                relTypeCode = relStatus.Loyal;
                // Removing from alignedList is harmless when the agent is absent. The combined
                // list is trimmed only when the old code was Aligned, so Aligned to Loyal ends
                // with one combined entry after the add below.
                thisAgent.relationships.alignedList.Remove(agent);
                if (oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (!thisAgent.relationships.loyalList.Contains(agent))
                {
                    thisAgent.relationships.loyalList.Add(agent);
                    thisAgent.relationships.alignedLoyalList.Add(agent);
                }
                if (oldStatus == relStatus.Hostile)
                {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            case "Friendly":
                relTypeCode = relStatus.Friendly;
                if (oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal)
                {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal || oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Hostile)
                {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            case "Annoyed":
                relTypeCode = relStatus.Annoyed;
                if (oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal)
                {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal || oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Hostile)
                {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            case "Hateful":
                relTypeCode = relStatus.Hostile;
                if (oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal)
                {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal || oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                // The Contains check keeps Hostile to Hostile from adding a second copy to
                // hateList.
                if (!thisAgent.relationships.hateList.Contains(agent))
                {
                    thisAgent.relationships.hateList.Add(agent);
                }
                break;
            case "Submissive":
                relTypeCode = relStatus.Submissive;
                if (oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal)
                {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Loyal || oldStatus == relStatus.Aligned)
                {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (oldStatus == relStatus.Hostile)
                {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;

        }
    }

    /// <summary>
    /// Maps initialRelType to initialRelTypeCode. For Aligned, Loyal and Hateful, it adds agent to
    /// the matching owner lists when not already present. No case removes anything from the lists.
    /// When agent has dontChangeRelationships set, initialRelType keeps its earlier value, and the
    /// switch runs on that value.
    /// </summary>
    public void SetInitialRelType(string myRelType)
    {
        if (agent.dontChangeRelationships)
        {
            relType = "Neutral";
        }
        else
        {
            initialRelType = myRelType;
        }
        switch (initialRelType)
        {
            case "Neutral":
                initialRelTypeCode = relStatus.Neutral;
                break;
            case "Aligned":
                initialRelTypeCode = relStatus.Aligned;
                if (!thisAgent.relationships.alignedList.Contains(agent))
                {
                    thisAgent.relationships.alignedList.Add(agent);
                    thisAgent.relationships.alignedLoyalList.Add(agent);
                }
                break;
            case "Loyal":
                initialRelTypeCode = relStatus.Loyal;
                if (!thisAgent.relationships.loyalList.Contains(agent))
                {
                    thisAgent.relationships.loyalList.Add(agent);
                    thisAgent.relationships.alignedLoyalList.Add(agent);
                }
                break;
            case "Friendly":
                initialRelTypeCode = relStatus.Friendly;
                break;
            case "Annoyed":
                initialRelTypeCode = relStatus.Annoyed;
                break;
            case "Hateful":
                initialRelTypeCode = relStatus.Hostile;
                if (!thisAgent.relationships.hateList.Contains(agent))
                {
                    thisAgent.relationships.hateList.Add(agent);
                }
                break;
            case "Submissive":
                initialRelTypeCode = relStatus.Submissive;
                break;
        }
    }

}

/// <summary>
/// Serializable record pairing a PlayfieldObject and an integer ID with a current interest value
/// and its maximum.
/// </summary>
[System.Serializable]
public class Interest
{
    public PlayfieldObject playfieldObject;
    public int playfieldObjectID;
    public float interestValue;
    public float interestValueMax;
}

/// <summary>
/// Same shape as Interest, but for a PatrolPoint and without an ID field.
/// </summary>
[System.Serializable]
public class PatrolPointInterest
{
    public PatrolPoint patrolPoint;
    public float interestValue;
    public float interestValueMax;
}
