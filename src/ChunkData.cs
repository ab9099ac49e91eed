/*
 * Plain serializable records describing a map chunk and the spawners placed in it. ChunkData
 * carries the chunk's text fields, a numeric shape, a userCreated flag, a list of SpawnerBasic
 * entries and a list of SaveCharacterData entries. SpawnerBasic is a flat bag of ints, floats,
 * bools and strings with no behaviour. Neither class holds logic, so any rule about what the
 * fields mean is kept by whatever reads or writes them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChunkData {
public string chunkName;
    public int shape;
    public string description;
    public string functionType;
    public bool userCreated;
    /// <summary>
    /// Both lists are created with the object, so a freshly constructed ChunkData starts with empty
    /// lists rather than null ones.
    /// </summary>
    public List<SpawnerBasic> spawnerList = new List<SpawnerBasic>();
    public List<SaveCharacterData> customCharacterList = new List<SaveCharacterData>();
}

/// <summary>
/// Like ChunkData, this is marked serializable so its public fields can be saved and loaded along
/// with the chunk that holds it in spawnerList.
/// </summary>
[System.Serializable]

public class SpawnerBasic {

    public string spawnerName;
    public string spawnerType;
    public int spawnerID;
    public bool levelEditorSpawner;

    public int startingChunk;
    public int oneOfEachChunk;
    public int allOrNothingChunk;
    public int multipleInChunk;
    public int scenarioYes;
    public int scenarioYes2;
    public int allOrNothingYes;
    public int allOrNothingYes2;

    public bool skipRotations;
    /// <summary>
    /// These strings start as empty rather than null, so a new spawner can be compared or
    /// concatenated without a null check; the other string fields get no initializer and start
    /// null.
    /// </summary>
    public string type = "";
    public string oneOfEachScene = "";
    public string allOrNothingScene = "";
    public string multipleInScene = "";
    public string scenarioChunk = "";
    public string scenarioChoice = "";
    public string scenarioScene = "";
    public string mustSpawn = "";

    public int totalNum;

    public float simplePosX;
    public float simplePosY;

    public float myPosX;
    public float myPosY;
    public float myScaleX;
    public float myScaleY;
    public int leftPos;
    public int rightPos;
    public int topPos;
    public int bottomPos;

    public int spawnChance2;
    public int spawnChance3;

    public bool important;
    public int ownerID;
    public int ownedByID;

    public int extraVar;
    public string extraVarString;
    public string extraVarString2;
    public string extraVarString3;
    public string extraVarString4;
    public bool spawned;

    public bool chunkN;
    public bool chunkS;
    public bool chunkE;
    public bool chunkW;
    public bool chunkNE;
    public bool chunkNW;
    public bool chunkSE;
    public bool chunkSW;

    public int prison;
    public int floorLayer;
    public string direction;
    public string defaultGoal;
    public int protectsProperty;
    public int patrolNum;

    public int lightSize;
    public int lightSizeMedX;
    public int lightSizeMedY;

    /// <summary>
    /// Only these two numeric fields have non-zero defaults: spawnChance starts at 100 and
    /// itemCount at 1; every other number starts at zero.
    /// </summary>
    public int spawnChance = 100;
    public int itemCount = 1;
    public bool onlyFull;
    public bool onlyMed;
    public int pointNum;







}
