/*
 * Holds one level chunk's data: grid coordinates, rotation, quest settings, leash objects, edge
 * coordinates and spawners grouped by category. SaveChunk passes the chunk to ReadChunk on the
 * ReadChunks component of the scene object named "ChunkLoadBasic". It then logs "SAVE" at error
 * level.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;

[System.Serializable]
public class Chunk : MonoBehaviour { 
    public int shape;
    public int chunkID;
    public int sector;
    public int chunkX;
    public int chunkY;
    public int chunkRotate;
    public string challenge = "";
    public string description = "";
    public string functionType = "";
    /// <summary>
    /// Size and both direction fields default to "Normal" until a loader or the editor changes
    /// them.
    /// </summary>
    public string chunkSize = "Normal";
    public string chunkDirX = "Normal";
    public string chunkDirY = "Normal";
    public int giveQuest;
    /// <summary>
    /// importantObjects starts as an empty list. The spawner lists below have no initializer here.
    /// </summary>
    public List<PlayfieldObject> importantObjects = new List<PlayfieldObject> ();
    public bool quested;
    public string specificQuest;
    public Quest finalQuest;
    public bool chestAdded;
    public bool userCreated; //Whether the level was made in the Editor
    public int difficultyLevel;

    public GameObject chunkLeash1;
    public GameObject chunkLeash2;
    public GameObject chunkLeash3;
    public GameObject chunkLeash4;
    public Vector2 chunkLeash1Tr;
    public Vector2 chunkLeash2Tr;
    public Vector2 chunkLeash3Tr;
    public Vector2 chunkLeash4Tr;

    public float chunkEdgeE;
    public float chunkEdgeW;
    public float chunkEdgeN;
    public float chunkEdgeS;

    public Vector2 chunkPos;
    public Vector2 worldChunkPos;

    public List<SpawnerBasic> spawnerList;
    public List<SpawnerBasic> wallList;
    public List<SpawnerBasic> floorList;
    public List<SpawnerBasic> objectList;
    public List<SpawnerBasic> agentList;
    public List<SpawnerBasic> itemList;
    public List<SpawnerBasic> lightList;
    public List<SpawnerBasic> patrolPointList;
    public List<SaveCharacterData> customCharacterList; //Used specifically for Level Editor playgrounds. Does not spawn in when in Story

    public List<GameObject> wallsListReal;

    public bool streamingLoaded;
    public bool streamingLoaded2;

    void Start () {
	
	}
        
    public void SaveChunk() {
        // GameObject.Find returns null when no object named "ChunkLoadBasic" exists, and the
        // chained GetComponent call then throws.
        GameObject.Find ("ChunkLoadBasic").GetComponent<ReadChunks> ().ReadChunk (this);
        Debug.LogError ("SAVE");
    }
}
