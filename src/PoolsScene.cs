/*
 * Keeps reusable pools of walls, world objects and agents, so levels can show and hide them
 * without creating and destroying GameObjects each time. Walls are filed under a composite index
 * built from collider size and offset. SpawnWall hands a wall out or creates one, and ResetWall,
 * ResetPoolChunk and ResetPool take walls back. Objects and agents use per-pool counters: an
 * iterator marks how many entries are in use, and returned entries move to the end of their list
 * so the in-use ones stay at the front. Start registers UNet client spawn and unspawn handlers, so
 * objects the server spawns are built on clients through these methods, with agents and objects
 * taken from the pools.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using Pathfinding;

/// <summary>
/// Scene component reached through the static poolsScene field. Most methods read flags on the
/// object held in gc, such as streamingWorld, consoleVersion, multiplayerMode and serverPlayer.
/// Those flags choose between streaming and fixed-level behaviour and between server and client
/// paths, so the same call can act quite differently depending on the mode the game is in.
/// </summary>
public class PoolsScene : MonoBehaviour
{
    #region Vars
    /// <summary>
    /// Static instance set in Awake, only when gc.loadPoolsScene is true. A second component that
    /// wakes while one is already registered destroys its own GameObject instead of replacing this
    /// reference.
    /// </summary>
    public static PoolsScene poolsScene;
    /// <summary>
    /// Assigned in Awake from GameController.gameController, so that static reference must already
    /// be set when this component wakes.
    /// </summary>
    private GameController gc;
    private GameResources gr;

    /// <summary>
    /// Sprite written back onto each wall's LightObstacle renderer whenever the wall returns to the
    /// pool, undoing any sprite change made while the wall was in use.
    /// </summary>
    public Sprite LightObstacle;
    public int numWallTypes;
    public int numWallOffsets;
    /// <summary>
    /// Number of slots in the per-index wall arrays. It must be larger than the biggest composite
    /// index, which is 9 * 10 + 8 = 98 for the last size row with the last offset row.
    /// </summary>
    public int bigNumWalls;
    /// <summary>
    /// Per-size starting counts filled by SetupWalls. Indexed by size row 0 to 9, not by the
    /// composite index.
    /// </summary>
    public int[] wallInitial;
    /// <summary>
    /// Per composite index: how many wall instances wallList holds for that index. SpawnWall raises
    /// it whenever it instantiates, and ChangeWallSize moves one unit between indices when a wall
    /// is resized.
    /// </summary>
    public int[] wallCount;
    /// <summary>
    /// Per composite index: how many walls are handed out. On fixed levels the walls at positions 0
    /// to wallIterator-1 of wallList are the ones in use, and the next spawn takes position
    /// wallIterator. ResetWall lowers it and moves the returned wall to the end, which keeps that
    /// front block intact.
    /// </summary>
    public int[] wallIterator;
    /// <summary>
    /// Last prefab SpawnWall chose for each composite index; it is overwritten on every spawn.
    /// </summary>
    public GameObject[] wallPrefabs;
    /// <summary>
    /// Collider size for each of the 10 size rows, filled by SetupWalls. SpawnWall compares tile
    /// data against it and GetWallType compares a wall's BoxCollider2D against it, so wall prefabs
    /// must use exactly these sizes or the two methods disagree.
    /// </summary>
    public Vector2[] wallSize;
    /// <summary>
    /// Collider offset for each of the 8 offset rows. Both SpawnWall and GetWallType store the
    /// matched row plus one, keeping 0 free for "no offset matched".
    /// </summary>
    public Vector2[] wallOffset;
    /// <summary>
    /// Pool lists indexed by size row * 10 + offset type, where offset type is 1 to 8 for a matched
    /// offset row and 0 for none. Example: size row 3 with wallOffset[2] goes to list 33.
    /// </summary>
    public List<GameObject>[] wallList;
    /// <summary>
    /// Parallel to wallList: entry i holds the LightObstacle renderer of wall i. It is only filled
    /// when neither gc.consoleVersion nor NLWalls is set, and every add, move and remove on
    /// wallList is repeated here so the two lists stay aligned.
    /// </summary>
    public List<SpriteRenderer>[] wallLightObstacleList;
    /// <summary>
    /// Prefabs named wallPrefabN_k: N is the size row plus one and k is the offset row plus one.
    /// The plain wallPrefabN is used when no offset row matches. The _NL set has the same layout
    /// and replaces this set whenever gc.consoleVersion or NLWalls is true.
    /// </summary>
    public GameObject wallPrefab1;
    public GameObject wallPrefab2;
    public GameObject wallPrefab3;
    public GameObject wallPrefab4;
    public GameObject wallPrefab5;
    public GameObject wallPrefab6;
    public GameObject wallPrefab7;
    public GameObject wallPrefab8;
    public GameObject wallPrefab9;
    public GameObject wallPrefab10;
    public GameObject wallPrefab1_1;
    public GameObject wallPrefab2_1;
    public GameObject wallPrefab3_1;
    public GameObject wallPrefab4_1;
    public GameObject wallPrefab5_1;
    public GameObject wallPrefab6_1;
    public GameObject wallPrefab7_1;
    public GameObject wallPrefab8_1;
    public GameObject wallPrefab9_1;
    public GameObject wallPrefab10_1;
    public GameObject wallPrefab1_2;
    public GameObject wallPrefab2_2;
    public GameObject wallPrefab3_2;
    public GameObject wallPrefab4_2;
    public GameObject wallPrefab5_2;
    public GameObject wallPrefab6_2;
    public GameObject wallPrefab7_2;
    public GameObject wallPrefab8_2;
    public GameObject wallPrefab9_2;
    public GameObject wallPrefab10_2;
    public GameObject wallPrefab1_3;
    public GameObject wallPrefab2_3;
    public GameObject wallPrefab3_3;
    public GameObject wallPrefab4_3;
    public GameObject wallPrefab5_3;
    public GameObject wallPrefab6_3;
    public GameObject wallPrefab7_3;
    public GameObject wallPrefab8_3;
    public GameObject wallPrefab9_3;
    public GameObject wallPrefab10_3;
    public GameObject wallPrefab1_4;
    public GameObject wallPrefab2_4;
    public GameObject wallPrefab3_4;
    public GameObject wallPrefab4_4;
    public GameObject wallPrefab5_4;
    public GameObject wallPrefab6_4;
    public GameObject wallPrefab7_4;
    public GameObject wallPrefab8_4;
    public GameObject wallPrefab9_4;
    public GameObject wallPrefab10_4;
    public GameObject wallPrefab1_5;
    public GameObject wallPrefab2_5;
    public GameObject wallPrefab3_5;
    public GameObject wallPrefab4_5;
    public GameObject wallPrefab5_5;
    public GameObject wallPrefab6_5;
    public GameObject wallPrefab7_5;
    public GameObject wallPrefab8_5;
    public GameObject wallPrefab9_5;
    public GameObject wallPrefab10_5;
    public GameObject wallPrefab1_6;
    public GameObject wallPrefab2_6;
    public GameObject wallPrefab3_6;
    public GameObject wallPrefab4_6;
    public GameObject wallPrefab5_6;
    public GameObject wallPrefab6_6;
    public GameObject wallPrefab7_6;
    public GameObject wallPrefab8_6;
    public GameObject wallPrefab9_6;
    public GameObject wallPrefab10_6;
    public GameObject wallPrefab1_7;
    public GameObject wallPrefab2_7;
    public GameObject wallPrefab3_7;
    public GameObject wallPrefab4_7;
    public GameObject wallPrefab5_7;
    public GameObject wallPrefab6_7;
    public GameObject wallPrefab7_7;
    public GameObject wallPrefab8_7;
    public GameObject wallPrefab9_7;
    public GameObject wallPrefab10_7;
    public GameObject wallPrefab1_8;
    public GameObject wallPrefab2_8;
    public GameObject wallPrefab3_8;
    public GameObject wallPrefab4_8;
    public GameObject wallPrefab5_8;
    public GameObject wallPrefab6_8;
    public GameObject wallPrefab7_8;
    public GameObject wallPrefab8_8;
    public GameObject wallPrefab9_8;
    public GameObject wallPrefab10_8;
    public GameObject wallPrefab1_NL;
    public GameObject wallPrefab2_NL;
    public GameObject wallPrefab3_NL;
    public GameObject wallPrefab4_NL;
    public GameObject wallPrefab5_NL;
    public GameObject wallPrefab6_NL;
    public GameObject wallPrefab7_NL;
    public GameObject wallPrefab8_NL;
    public GameObject wallPrefab9_NL;
    public GameObject wallPrefab10_NL;
    public GameObject wallPrefab1_NL_1;
    public GameObject wallPrefab2_NL_1;
    public GameObject wallPrefab3_NL_1;
    public GameObject wallPrefab4_NL_1;
    public GameObject wallPrefab5_NL_1;
    public GameObject wallPrefab6_NL_1;
    public GameObject wallPrefab7_NL_1;
    public GameObject wallPrefab8_NL_1;
    public GameObject wallPrefab9_NL_1;
    public GameObject wallPrefab10_NL_1;
    public GameObject wallPrefab1_NL_2;
    public GameObject wallPrefab2_NL_2;
    public GameObject wallPrefab3_NL_2;
    public GameObject wallPrefab4_NL_2;
    public GameObject wallPrefab5_NL_2;
    public GameObject wallPrefab6_NL_2;
    public GameObject wallPrefab7_NL_2;
    public GameObject wallPrefab8_NL_2;
    public GameObject wallPrefab9_NL_2;
    public GameObject wallPrefab10_NL_2;
    public GameObject wallPrefab1_NL_3;
    public GameObject wallPrefab2_NL_3;
    public GameObject wallPrefab3_NL_3;
    public GameObject wallPrefab4_NL_3;
    public GameObject wallPrefab5_NL_3;
    public GameObject wallPrefab6_NL_3;
    public GameObject wallPrefab7_NL_3;
    public GameObject wallPrefab8_NL_3;
    public GameObject wallPrefab9_NL_3;
    public GameObject wallPrefab10_NL_3;
    public GameObject wallPrefab1_NL_4;
    public GameObject wallPrefab2_NL_4;
    public GameObject wallPrefab3_NL_4;
    public GameObject wallPrefab4_NL_4;
    public GameObject wallPrefab5_NL_4;
    public GameObject wallPrefab6_NL_4;
    public GameObject wallPrefab7_NL_4;
    public GameObject wallPrefab8_NL_4;
    public GameObject wallPrefab9_NL_4;
    public GameObject wallPrefab10_NL_4;
    public GameObject wallPrefab1_NL_5;
    public GameObject wallPrefab2_NL_5;
    public GameObject wallPrefab3_NL_5;
    public GameObject wallPrefab4_NL_5;
    public GameObject wallPrefab5_NL_5;
    public GameObject wallPrefab6_NL_5;
    public GameObject wallPrefab7_NL_5;
    public GameObject wallPrefab8_NL_5;
    public GameObject wallPrefab9_NL_5;
    public GameObject wallPrefab10_NL_5;
    public GameObject wallPrefab1_NL_6;
    public GameObject wallPrefab2_NL_6;
    public GameObject wallPrefab3_NL_6;
    public GameObject wallPrefab4_NL_6;
    public GameObject wallPrefab5_NL_6;
    public GameObject wallPrefab6_NL_6;
    public GameObject wallPrefab7_NL_6;
    public GameObject wallPrefab8_NL_6;
    public GameObject wallPrefab9_NL_6;
    public GameObject wallPrefab10_NL_6;
    public GameObject wallPrefab1_NL_7;
    public GameObject wallPrefab2_NL_7;
    public GameObject wallPrefab3_NL_7;
    public GameObject wallPrefab4_NL_7;
    public GameObject wallPrefab5_NL_7;
    public GameObject wallPrefab6_NL_7;
    public GameObject wallPrefab7_NL_7;
    public GameObject wallPrefab8_NL_7;
    public GameObject wallPrefab9_NL_7;
    public GameObject wallPrefab10_NL_7;
    public GameObject wallPrefab1_NL_8;
    public GameObject wallPrefab2_NL_8;
    public GameObject wallPrefab3_NL_8;
    public GameObject wallPrefab4_NL_8;
    public GameObject wallPrefab5_NL_8;
    public GameObject wallPrefab6_NL_8;
    public GameObject wallPrefab7_NL_8;
    public GameObject wallPrefab8_NL_8;
    public GameObject wallPrefab9_NL_8;
    public GameObject wallPrefab10_NL_8;
    public GameObject wallNormalPrefab;
    public GameObject wallNormalFrontPrefab;
    public GameObject wallBorderPrefab;
    public GameObject wallBorderFrontPrefab;
    public GameObject wallWoodPrefab;
    public GameObject wallWoodFrontPrefab;
    public GameObject wallSteelPrefab;
    public GameObject wallSteelFrontPrefab;
    public GameObject wallGlassPrefab;
    public GameObject wallGlassFrontPrefab;
    public GameObject wallNormalNoLightPrefab;
    public GameObject wallNormalFrontNoLightPrefab;
    public GameObject wallBorderNoLightPrefab;
    public GameObject wallBorderFrontNoLightPrefab;
    public GameObject wallWoodNoLightPrefab;
    public GameObject wallWoodFrontNoLightPrefab;
    public GameObject wallSteelNoLightPrefab;
    public GameObject wallSteelFrontNoLightPrefab;
    public GameObject wallGlassNoLightPrefab;
    public GameObject wallGlassFrontNoLightPrefab;
    public List<GameObject> wallNormalList = new();
    public List<GameObject> wallNormalFrontList = new();
    public List<GameObject> wallBorderList = new();
    public List<GameObject> wallBorderFrontList = new();
    public List<GameObject> wallWoodList = new();
    public List<GameObject> wallWoodFrontList = new();
    public List<GameObject> wallSteelList = new();
    public List<GameObject> wallSteelFrontList = new();
    public List<GameObject> wallGlassList = new();
    public List<GameObject> wallGlassFrontList = new();
    public List<SpriteRenderer> wallNormalLightObstacleList = new();
    public List<SpriteRenderer> wallNormalLightObstacleFrontList = new();
    public List<SpriteRenderer> wallBorderLightObstacleList = new();
    public List<SpriteRenderer> wallBorderLightObstacleFrontList = new();
    public List<SpriteRenderer> wallWoodLightObstacleList = new();
    public List<SpriteRenderer> wallWoodLightObstacleFrontList = new();
    public List<SpriteRenderer> wallSteelLightObstacleList = new();
    public List<SpriteRenderer> wallSteelLightObstacleFrontList = new();
    public List<SpriteRenderer> wallGlassLightObstacleList = new();
    public List<SpriteRenderer> wallGlassLightObstacleFrontList = new();
    public int wallNormalIterator;
    public int wallNormalFrontIterator;
    public int wallBorderIterator;
    public int wallBorderFrontIterator;
    public int wallWoodIterator;
    public int wallWoodFrontIterator;
    public int wallSteelIterator;
    public int wallSteelFrontIterator;
    public int wallGlassIterator;
    public int wallGlassFrontIterator;
    /// <summary>
    /// Set true in Awake once this instance registers as poolsScene.
    /// </summary>
    public bool poolLoaded;
    /// <summary>
    /// Local position put back on a wall's LightObstacle child when the wall is reset; Awake sets
    /// it to (0, 0.56).
    /// </summary>
    private Vector2 lightObstaclePosition;
    /// <summary>
    /// Cached transform of this component, set in Awake on the instance that registers.
    /// </summary>
    private Transform tr;
    /// <summary>
    /// Child named WallsPool. Every instantiated wall is parented here, and ResetPool destroys its
    /// children when level editing.
    /// </summary>
    private Transform wallsPoolTr;
    /// <summary>
    /// Child named ObjectRealsPool, looked up in Awake next to WallsPool.
    /// </summary>
    private Transform objectRealsPoolTr;
    public int wallNormalCount;
    public int wallNormalFrontCount;
    public int wallBorderCount;
    public int wallBorderFrontCount;
    public int wallWoodCount;
    public int wallWoodFrontCount;
    public int wallSteelCount;
    public int wallSteelFrontCount;
    public int wallGlassCount;
    public int wallGlassFrontCount;
    public int wallNormalInitial;
    public int wallNormalFrontInitial;
    public int wallBorderInitial;
    public int wallBorderFrontInitial;
    public int wallWoodInitial;
    public int wallWoodFrontInitial;
    public int wallSteelInitial;
    public int wallSteelFrontInitial;
    public int wallGlassInitial;
    public int wallGlassFrontInitial;

    /// <summary>
    /// Filled in Start in the same order as gc.gameResources.objectPrefabList. A prefab without a
    /// NetworkIdentity leaves its slot at the default value.
    /// </summary>
    public NetworkHash128[] objectRealAssetId;
    /// <summary>
    /// Maps assetId.ToString() to its prefab, so SpawnObjectRealClient can find the prefab for an
    /// asset id received from the server.
    /// </summary>
    public Dictionary<string, GameObject> objectRealAssetIDDic = new();
    /// <summary>
    /// When true, or when gc.consoleVersion is true, walls use the _NL prefabs and no LightObstacle
    /// renderers are cached or restored.
    /// </summary>
    public bool NLWalls;
    /// <summary>
    /// While true, SpawnWall only grows the pool. It instantiates a new inactive wall and returns
    /// it without handing it out or moving wallIterator.
    /// </summary>
    public bool spawnStreamingInitial;
    /// <summary>
    /// Walls spawned with buildingStreamingChunk set. SpawnWall does not apply their
    /// GraphUpdateScene when it places them.
    /// </summary>
    public List<GameObject> streamingChunkWallList = new();
    public List<ObjectReal> streamingChunkObjectRealList = new();
    /// <summary>
    /// True only while ResetPoolChunk runs. ResetWall and ResetPool check it to skip the per-wall
    /// GraphUpdateScene.Apply call.
    /// </summary>
    private bool resettingPoolChunk;
    /// <summary>
    /// True only while ResetPoolObjectRealChunk runs. ResetObjectReal checks it to skip the
    /// object's own graph update and the pathing-helper update outside the streaming block.
    /// </summary>
    private bool resettingPoolObjectRealChunk;
    /// <summary>
    /// Object pools keyed by object name. SpawnObjectReal creates a pool the first time a name is
    /// requested.
    /// </summary>
    public Dictionary<string, ObjectRealPool> objectRealPoolDic = new();
    /// <summary>
    /// Pools used instead of objectRealPoolDic when gc.multiplayerMode is set and either the level
    /// type is HomeBase or gc.justCameFromHomeBase is true. The spawn and bulk reset methods all
    /// choose between the two dictionaries with that same test.
    /// </summary>
    public Dictionary<string, ObjectRealPool> objectRealLocalPoolDic = new();

    public delegate GameObject SpawnDelegate(Vector3 position, NetworkHash128 assetId);
    public delegate void UnSpawnDelegate(GameObject spawned);
    /// <summary>
    /// agentListGo and agentList are parallel: index i in both refers to the same agent, and each
    /// insert, remove and move is done on both. The local and object-agent pairs below follow the
    /// same rule.
    /// </summary>
    public List<GameObject> agentListGo = new();
    public List<Agent> agentList = new();
    /// <summary>
    /// Home-base multiplayer agent pool, kept apart from the main pool so its counters move
    /// independently.
    /// </summary>
    public List<GameObject> agentLocalListGo = new();
    public List<Agent> agentLocalList = new();
    /// <summary>
    /// Pool for agents requested under the name ObjectAgent. These are reset more simply by
    /// ResetAgent and spawn without rotation.
    /// </summary>
    public List<GameObject> objectAgentListGo = new();
    public List<Agent> objectAgentList = new();
    /// <summary>
    /// Same counting scheme as the object pools: agentCount entries exist and the first
    /// agentIterator are handed out. SpawnAgent reuses entry agentIterator while it is below
    /// agentCount and appends a new agent otherwise.
    /// </summary>
    public int agentIterator;
    public int agentCount;
    public int agentLocalIterator;
    public int agentLocalCount;
    public int objectAgentIterator;
    public int objectAgentCount;
    private bool resettingPoolAgentChunk;
    /// <summary>
    /// Asset ids read from the spawner prefabs in Start, and used as keys when the client spawn
    /// handlers are registered.
    /// </summary>
    public NetworkHash128 agentAssetId { get; set; }
    public NetworkHash128 itemAssetID { get; set; }
    public NetworkHash128 factoryObjectAssetID { get; set; }
    public NetworkHash128 fireAssetID { get; set; }
    public NetworkHash128 gasAssetID { get; set; }
    #endregion

    /// <summary>
    /// Sets the per-material starting counts, claims the static instance when gc.loadPoolsScene is
    /// true, and then builds the wall tables. SetupWalls runs on every path, including on a
    /// duplicate that has just queued its own destruction; Unity removes that object only at the
    /// end of the frame.
    /// </summary>
    void Awake()
    {
        #region Basic Setup
        gc = GameController.gameController;
        gr = gc.gameResources;
        wallNormalInitial = 1000;
        wallNormalFrontInitial = 1000;
        wallBorderInitial = 1500;
        wallBorderFrontInitial = 1500;
        wallWoodInitial = 500;
        wallWoodFrontInitial = 500;
        wallSteelInitial = 500;
        wallSteelFrontInitial = 500;
        wallGlassInitial = 500;
        wallGlassFrontInitial = 500;
        lightObstaclePosition = new Vector2(0, 0.56f);
        // When gc.loadPoolsScene is false no instance is registered, and tr, wallsPoolTr and
        // objectRealsPoolTr stay unset on this component.
        if (gc.loadPoolsScene)
        {
            if (poolsScene != this && poolsScene != null)
            {
                // Another instance is already registered, so this one removes its whole GameObject
                // rather than taking over the static reference.
                Destroy(gameObject);
            }
            else
            {
                poolsScene = this;
                tr = transform;
                // Both children must exist under this object. Find returns null otherwise, and the
                // .transform access then throws before poolLoaded is set.
                wallsPoolTr = tr.Find("WallsPool").transform;
                objectRealsPoolTr = tr.Find("ObjectRealsPool").transform;
                poolLoaded = true;
            }
        }
        #endregion
        SetupWalls();
    }

    /// <summary>
    /// Allocates fresh wall tables and empty pool lists, discarding any previous ones, and then
    /// fills the size and offset rows. ResetPool calls it again while level editing, after
    /// destroying every pooled wall, which leaves every count and iterator at zero.
    /// </summary>
    public void SetupWalls()
    {
        #region New Walls
        #region Setup
        numWallTypes = 10;//setup wall types
        numWallOffsets = 8;//setup wall offsets
        // Room for every composite index from 0 to 98; see bigNumWalls.
        bigNumWalls = 100;
        wallInitial = new int[numWallTypes];
        wallCount = new int[bigNumWalls];
        wallIterator = new int[bigNumWalls];
        wallPrefabs = new GameObject[bigNumWalls];
        wallSize = new Vector2[numWallTypes];
        wallOffset = new Vector2[numWallOffsets];
        wallList = new List<GameObject>[bigNumWalls];
        wallLightObstacleList = new List<SpriteRenderer>[bigNumWalls];
        // Every one of the 100 composite slots gets its own empty list, so SpawnWall and the reset
        // methods can index any slot without a null check.
        for (var i = 0; i < bigNumWalls; i++)
        {
            wallList[i] = new List<GameObject>();
            wallLightObstacleList[i] = new List<SpriteRenderer>();
        }
        for (var i = 0; i < numWallTypes; i++)
        {
            switch (i)
            {
                case 0:
                    // Size rows 0 to 9. Rows share the widths 0.641, 0.52 and 0.4 and differ by
                    // height, so each width and height pair must stay unique for GetWallType to
                    // map a collider back to exactly one row.
                    wallSize[i] = new Vector2(0.641f, 0.44f);
                    wallInitial[i] = 1000;
                    break;
                case 1:
                    wallSize[i] = new Vector2(0.52f, 0.44f);
                    wallInitial[i] = 400;
                    break;
                case 2:
                    wallSize[i] = new Vector2(0.641f, 0.72f);
                    wallInitial[i] = 600;
                    break;
                case 3:
                    wallSize[i] = new Vector2(0.52f, 0.72f);
                    wallInitial[i] = 1000;
                    break;
                case 4:
                    wallSize[i] = new Vector2(0.52f, 0.88f);
                    wallInitial[i] = 100;
                    break;
                case 5:
                    wallSize[i] = new Vector2(0.4f, 0.72f);
                    wallInitial[i] = 700;
                    break;
                case 6:
                    wallSize[i] = new Vector2(0.4f, 0.64f);
                    wallInitial[i] = 100;
                    break;
                case 7:
                    wallSize[i] = new Vector2(0.4f, 0.88f);
                    wallInitial[i] = 300;
                    break;
                case 8:
                    wallSize[i] = new Vector2(0.4f, 0.44f);
                    wallInitial[i] = 100;
                    break;
                case 9:
                    wallSize[i] = new Vector2(0.4f, 0.48f);
                    wallInitial[i] = 10;
                    break;
            }
        }
        // Offset rows 0 to 7. SpawnWall and GetWallType store the matched row plus one. Example: a
        // collider offset of (0, 0.1) matches row 2 and is stored as offset type 3.
        for (var i = 0; i < numWallOffsets; i++)
        {
            switch (i)
            {
                case 0:
                    wallOffset[i] = new Vector2(0.06f, 0.04f);
                    break;
                case 1:
                    wallOffset[i] = new Vector2(0, 0.04f);
                    break;
                case 2:
                    wallOffset[i] = new Vector2(0, 0.1f);
                    break;
                case 3:
                    wallOffset[i] = new Vector2(-0.06f, 0.04f);
                    break;
                case 4:
                    wallOffset[i] = new Vector2(-0.06f, 0.1f);
                    break;
                case 5:
                    wallOffset[i] = new Vector2(0.06f, 0.1f);
                    break;
                case 6:
                    wallOffset[i] = new Vector2(0.06f, 0.24f);
                    break;
                case 7:
                    wallOffset[i] = new Vector2(0, 0.24f);
                    break;
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Runs after every Awake, so gc.spawnerMain and gc.gameResources can be read here. Each
    /// registration links a prefab's NetworkIdentity asset id to a spawn handler, which returns the
    /// client-side GameObject, and an unspawn handler, which takes it back.
    /// </summary>
    void Start()
    {
        #region SpawnObject Setup
        agentAssetId = gc.spawnerMain.agentPrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(agentAssetId, SpawnAgentClient, UnSpawnAgentClient);
        itemAssetID = gc.spawnerMain.itemPrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(itemAssetID, SpawnItemClient, UnSpawnItemClient);
        factoryObjectAssetID = gc.spawnerMain.factoryObjectPrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(factoryObjectAssetID, SpawnFactoryObjectClient, UnSpawnFactoryObjectClient);
        fireAssetID = gc.spawnerMain.firePrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(fireAssetID, SpawnFireClient, UnSpawnFireClient);
        gasAssetID = gc.spawnerMain.gasPrefab.GetComponent<NetworkIdentity>().assetId;
        ClientScene.RegisterSpawnHandler(gasAssetID, SpawnGasClient, UnSpawnGasClient);
        // Object prefabs are registered one by one. Each one with a NetworkIdentity gets the same
        // pair of handlers, and those handlers look the prefab up again through
        // objectRealAssetIDDic.
        objectRealAssetId = new NetworkHash128[gc.gameResources.objectPrefabList.Count];
        for (var i = 0; i < gc.gameResources.objectPrefabList.Count; i++)
        {
            GameObject myObjectRealPrefab = gc.gameResources.objectPrefabList[i];
            NetworkIdentity myNetworkIdentity = myObjectRealPrefab.GetComponent<NetworkIdentity>();
            // Prefabs without a NetworkIdentity are skipped and never reach the dictionary, so
            // SpawnObjectRealClient has no entry for them.
            if (myNetworkIdentity != null)
            {
                objectRealAssetId[i] = myNetworkIdentity.assetId;
                // Dictionary.Add throws if two prefabs share an asset id, which would stop Start
                // before the remaining prefabs are registered.
                objectRealAssetIDDic.Add(myNetworkIdentity.assetId.ToString(), myObjectRealPrefab);
                ClientScene.RegisterSpawnHandler(objectRealAssetId[i], SpawnObjectRealClient, UnSpawnObjectRealClient);
            }
        }
        #endregion
    }

    private IEnumerator DoInstantiate()
    {
        float maxChunkTime = 0.02f;
        var startTime = Time.realtimeSinceStartup;
        int numThisCycle = 0;
        Vector3 spawnPosition = new Vector3(-100, -100, 0);
        #region Walls
        for (var i = 0; i < numWallTypes; i++)
        {
            GameObject myPrefab = null;
            switch (i)
            {
                case 0:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab1_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab1;
                    }
                    break;
                case 1:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab2_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab2;
                    }
                    break;
                case 2:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab3_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab3;
                    }
                    break;
                case 3:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab4_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab4;
                    }
                    break;
                case 4:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab5_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab5;
                    }
                    break;
                case 5:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab6_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab6;
                    }
                    break;
                case 6:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab7_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab7;
                    }
                    break;
                case 7:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab8_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab8;
                    }
                    break;
                case 8:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab9_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab9;
                    }
                    break;
                case 9:
                    if (gc.consoleVersion || NLWalls)
                    {
                        myPrefab = wallPrefab10_NL;
                    }
                    else
                    {
                        myPrefab = wallPrefab10;
                    }
                    break;
            }
            for (var j = 0; j < wallInitial[i]; j++)
            {
                wallList[i].Add(GameObject.Instantiate(myPrefab, spawnPosition, Quaternion.identity, wallsPoolTr));
                wallList[i][j].SetActive(false);
                wallCount[i]++;
                numThisCycle++;
                if (Time.realtimeSinceStartup - startTime > maxChunkTime)
                {
                    yield return null;
                    startTime = Time.realtimeSinceStartup;
                    numThisCycle = 0;
                }
            }
            myPrefab = null;
        }
        #endregion
        
        yield return null;
        poolLoaded = true;
    }

    #region Spawning/Pooling

    #region Walls
    /// <summary>
    /// Returns a wall for one tile. It works out the composite pool index from the tile's wall size
    /// and offset, or from the streamingSize and streamingOffset rows. Then it either grows the
    /// pool (spawnStreamingInitial) or hands out an idle wall, setting its position, layer and name
    /// and activating it. A streamingSize outside 0 to 9 or a streamingOffset outside 0 to 7 leaves
    /// that choice to the tile data alone.
    /// </summary>
    public GameObject SpawnWall(bool isFront, wallMaterialType myWallMaterial, Vector3 myPos, TileData myTileData, int streamingSize, int streamingOffset, bool buildingStreamingChunk)
    {
        // myTileData is read before anything else is checked, so a null tile throws here.
        Vector2 mySize = myTileData.wallSize;
        GameObject myPrefab = null;
        var wallType = 0;
        var wallOffsetType = 0;
        // Each size test is an OR. A streamingSize equal to the row number selects that row even
        // when the tile's size differs, and the first true test wins. Example: streamingSize 0
        // always lands in size row 0, whatever the tile says. The rows are tested in the order 0,
        // 3, 5, 2, 1, 7, 4, 6, 8, 9.
        if (mySize == wallSize[0] || streamingSize == 0)
        {
            // Offsets follow the same OR rule inside every size row, and wallOffsetType stores the
            // matched offset row plus one.
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab1_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab1_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab1_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab1_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab1_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab1_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab1_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab1_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab1_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab1_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab1_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab1_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab1_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab1_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab1_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab1_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                // No offset row matched, so wallOffsetType stays 0 and the wall uses the
                // offset-free prefab of this size.
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab1_NL;
                }
                else
                {
                    myPrefab = wallPrefab1;
                }
            }
            // The size row is stored here; its offset type is added in when the composite index is
            // built below.
            wallType = 0;
        }
        else if (mySize == wallSize[3] || streamingSize == 3)
        {
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab4_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab4_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab4_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab4_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab4_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab4_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab4_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab4_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab4_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab4_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab4_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab4_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab4_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab4_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab4_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab4_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab4_NL;
                }
                else
                {
                    myPrefab = wallPrefab4;
                }
            }
            wallType = 3;
        }
        else if (mySize == wallSize[5] || streamingSize == 5)
        {
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab6_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab6_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab6_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab6_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab6_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab6_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab6_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab6_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab6_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab6_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab6_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab6_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab6_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab6_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab6_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab6_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab6_NL;
                }
                else
                {
                    myPrefab = wallPrefab6;
                }
            }
            wallType = 5;
        }
        else if (mySize == wallSize[2] || streamingSize == 2)
        {
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab3_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab3_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab3_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab3_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab3_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab3_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab3_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab3_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab3_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab3_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab3_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab3_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab3_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab3_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab3_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab3_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab3_NL;
                }
                else
                {
                    myPrefab = wallPrefab3;
                }
            }
            wallType = 2;
        }
        else if (mySize == wallSize[1] || streamingSize == 1)
        {
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab2_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab2_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab2_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab2_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab2_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab2_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab2_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab2_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab2_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab2_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab2_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab2_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab2_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab2_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab2_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab2_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab2_NL;
                }
                else
                {
                    myPrefab = wallPrefab2;
                }
            }
            wallType = 1;
        }
        else if (mySize == wallSize[7] || streamingSize == 7)
        {
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab8_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab8_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab8_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab8_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab8_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab8_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab8_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab8_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab8_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab8_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab8_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab8_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab8_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab8_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab8_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab8_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab8_NL;
                }
                else
                {
                    myPrefab = wallPrefab8;
                }
            }
            wallType = 7;
        }
        else if (mySize == wallSize[4] || streamingSize == 4)
        {
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab5_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab5_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab5_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab5_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab5_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab5_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab5_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab5_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab5_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab5_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab5_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab5_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab5_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab5_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab5_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab5_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab5_NL;
                }
                else
                {
                    myPrefab = wallPrefab5;
                }
            }
            wallType = 4;
        }
        else if (mySize == wallSize[6] || streamingSize == 6)
        {
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab7_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab7_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab7_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab7_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab7_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab7_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab7_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab7_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab7_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab7_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab7_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab7_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab7_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab7_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab7_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab7_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab7_NL;
                }
                else
                {
                    myPrefab = wallPrefab7;
                }
            }
            wallType = 6;
        }
        else if (mySize == wallSize[8] || streamingSize == 8)
        {
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab9_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab9_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab9_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab9_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab9_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab9_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab9_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab9_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab9_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab9_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab9_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab9_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab9_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab9_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab9_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab9_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab9_NL;
                }
                else
                {
                    myPrefab = wallPrefab9;
                }
            }
            wallType = 8;
        }
        else if (mySize == wallSize[9] || streamingSize == 9)
        {
            if (myTileData.wallOffset == wallOffset[0] || streamingOffset == 0)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab10_NL_1;
                }
                else
                {
                    myPrefab = wallPrefab10_1;
                }
                wallOffsetType = 1;
            }
            else if (myTileData.wallOffset == wallOffset[1] || streamingOffset == 1)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab10_NL_2;
                }
                else
                {
                    myPrefab = wallPrefab10_2;
                }
                wallOffsetType = 2;
            }
            else if (myTileData.wallOffset == wallOffset[2] || streamingOffset == 2)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab10_NL_3;
                }
                else
                {
                    myPrefab = wallPrefab10_3;
                }
                wallOffsetType = 3;
            }
            else if (myTileData.wallOffset == wallOffset[3] || streamingOffset == 3)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab10_NL_4;
                }
                else
                {
                    myPrefab = wallPrefab10_4;
                }
                wallOffsetType = 4;
            }
            else if (myTileData.wallOffset == wallOffset[4] || streamingOffset == 4)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab10_NL_5;
                }
                else
                {
                    myPrefab = wallPrefab10_5;
                }
                wallOffsetType = 5;
            }
            else if (myTileData.wallOffset == wallOffset[5] || streamingOffset == 5)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab10_NL_6;
                }
                else
                {
                    myPrefab = wallPrefab10_6;
                }
                wallOffsetType = 6;
            }
            else if (myTileData.wallOffset == wallOffset[6] || streamingOffset == 6)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab10_NL_7;
                }
                else
                {
                    myPrefab = wallPrefab10_7;
                }
                wallOffsetType = 7;
            }
            else if (myTileData.wallOffset == wallOffset[7] || streamingOffset == 7)
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab10_NL_8;
                }
                else
                {
                    myPrefab = wallPrefab10_8;
                }
                wallOffsetType = 8;
            }
            else
            {
                if (gc.consoleVersion || NLWalls)
                {
                    myPrefab = wallPrefab10_NL;
                }
                else
                {
                    myPrefab = wallPrefab10;
                }
            }
            wallType = 9;
        }
        else
        {
            // No size row matched, so the wall falls back to size row 0 with no offset, which is
            // pool index 0.
            if (gc.consoleVersion || NLWalls)
            {
                myPrefab = wallPrefab1_NL;
            }
            else
            {
                myPrefab = wallPrefab1;
            }
            wallType = 0;
        }
        // Composite index = size row * 10 + offset type. Example: size (0.52, 0.72) is row 3 and
        // offset (0, 0.1) is row 2, stored as 3. The wall goes to pool 33 and uses wallPrefab4_3,
        // or wallPrefab4_NL_3 when the _NL set is active.
        wallType = wallType * 10 + wallOffsetType;
        wallPrefabs[wallType] = myPrefab;
        GameObject mySpawn = null;
        // Pre-fill path: adds one inactive wall at myPos to this index's pool and returns it
        // without raising wallIterator, so a later normal spawn can still hand it out.
        if (spawnStreamingInitial)
        {
            // Gives gc.streamingWorldController the pool index that was just filled.
            gc.streamingWorldController.curWallType = wallType;
            mySpawn = Instantiate(myPrefab, myPos, Quaternion.identity, wallsPoolTr);
            wallList[wallType].Add(mySpawn);
            if (!gc.consoleVersion && !NLWalls)
            {
                // The renderer is cached at the same position as the wall, which keeps
                // wallLightObstacleList aligned with wallList.
                wallLightObstacleList[wallType].Add(mySpawn.transform.Find("LightObstacle").GetComponent<SpriteRenderer>());
            }
            wallCount[wallType]++;
            mySpawn.SetActive(false);
        }
        else
        {
            // Stays false only in streaming worlds when the scan below finds no usable wall; that
            // forces a new instance.
            var foundIdleWall = false;
            // Streaming worlds do not use wallIterator to pick a wall. They scan the whole list
            // for an inactive wall and skip any whose current tile has wallJustDestroyed set.
            if (gc.streamingWorld)
            {
                for (var i = 0; i < wallList[wallType].Count; i++)
                {
                    if (!wallList[wallType][i].activeSelf)
                    {
                        // GetTileData may return null for the wall's current position; that counts
                        // as not just destroyed, so the wall can be reused.
                        TileData isJustDestroyedCheck = gc.tileInfo.GetTileData(wallList[wallType][i].transform.position);
                        var isJustDestroyed = false;
                        if (isJustDestroyedCheck != null && isJustDestroyedCheck.wallJustDestroyed)
                        {
                            isJustDestroyed = true;
                        }
                        if (!isJustDestroyed)
                        {
                            mySpawn = wallList[wallType][i];
                            foundIdleWall = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Fixed levels always take the slot at wallIterator, creating that slot first if
                // the pool is used up.
                foundIdleWall = true;
            }
            // Instantiate when the streaming scan found nothing, or when a fixed level has already
            // handed out every wall of this index. Example: wallCount 3 and wallIterator 3 add a
            // fourth wall at position 3, which the next step then picks.
            if (!foundIdleWall || (!gc.streamingWorld && wallIterator[wallType] >= wallCount[wallType]))
            {
                // New walls are created already at myPos under WallsPool. They only join the
                // renderer list when LightObstacle renderers are in use.
                mySpawn = Instantiate(myPrefab, myPos, Quaternion.identity, wallsPoolTr);
                wallList[wallType].Add(mySpawn);
                if (!gc.consoleVersion && !NLWalls)
                {
                    wallLightObstacleList[wallType].Add(mySpawn.transform.Find("LightObstacle").GetComponent<SpriteRenderer>());
                }
                wallCount[wallType]++;
            }
            if (!gc.streamingWorld)
            {
                // On fixed levels the in-use walls fill positions 0 to wallIterator-1, so position
                // wallIterator is the next free one.
                mySpawn = wallList[wallType][wallIterator[wallType]];
            }
            // Moves a reused wall into place; newly created walls are already at myPos.
            mySpawn.transform.position = myPos;
            // Material sets the physics layer and the GameObject name. Normal and Wood use layer
            // 8, Steel and Border layer 9, Glass layer 21, and front walls get a Front suffix. Any
            // other enum value leaves the name and layer from the wall's previous use.
            switch (myWallMaterial)
            {
                case wallMaterialType.Normal:
                    mySpawn.layer = 8;
                    if (isFront)
                    {
                        mySpawn.name = "WallNormalFront";
                    }
                    else
                    {
                        mySpawn.name = "WallNormal";
                    }
                    break;
                case wallMaterialType.Wood:
                    mySpawn.layer = 8;
                    if (isFront)
                    {
                        mySpawn.name = "WallWoodFront";
                    }
                    else
                    {
                        mySpawn.name = "WallWood";
                    }
                    break;
                case wallMaterialType.Steel:
                    mySpawn.layer = 9;
                    if (isFront)
                    {
                        mySpawn.name = "WallSteelFront";
                    }
                    else
                    {
                        mySpawn.name = "WallSteel";
                    }
                    break;
                case wallMaterialType.Border:
                    mySpawn.layer = 9;
                    if (isFront)
                    {
                        mySpawn.name = "WallBorderFront";
                    }
                    else
                    {
                        mySpawn.name = "WallBorder";
                    }
                    break;
                case wallMaterialType.Glass:
                    mySpawn.layer = 21;
                    if (isFront)
                    {
                        mySpawn.name = "WallGlassFront";
                    }
                    else
                    {
                        mySpawn.name = "WallGlass";
                    }
                    break;
            }
            mySpawn.SetActive(true);
            // Walls built for a streaming chunk are collected in streamingChunkWallList instead of
            // having their pathfinding update applied one by one.
            if (buildingStreamingChunk)
            {
                streamingChunkWallList.Add(mySpawn);
            }
            else
            {
                // Outside chunk building, the wall's GraphUpdateScene is applied at once unless
                // gc.streamingWorldController.settingUpPools is set.
                if (!gc.streamingWorldController.settingUpPools)
                {
                    mySpawn.GetComponent<GraphUpdateScene>().Apply();
                }
            }
            // Raised on every wall handed out, including in streaming worlds where it is not used
            // for selection. ResetWall lowers it again.
            wallIterator[wallType]++;
        }
        return mySpawn;
    }
    

    /// <summary>
    /// Returns every wall to the pool. While level editing it wipes the pools completely and
    /// rebuilds empty tables. Otherwise it deactivates only the handed-out block 0 to
    /// wallIterator-1 of each index, so it relies on ResetWall and ChangeWallSize having kept
    /// in-use walls at the front of each list.
    /// </summary>
    public void ResetPool()
    {
        if (gc.levelEditing)
        {
            // Destroy takes effect at the end of the frame, but SetupWalls replaces the lists
            // right away, so the new lists never refer to the walls being destroyed.
            foreach (Transform wall in wallsPoolTr)
            {
                Destroy(wall.gameObject);
            }
            SetupWalls();
            // gc.wallsList is emptied along with the pools.
            gc.wallsList.Clear();
        }
        else
        {
            for (var l = 0; l < bigNumWalls; l++)
            {
                // Walls beyond wallIterator are already idle and are not touched.
                for (var m = 0; m < wallIterator[l]; m++)
                {
                    if (!resettingPoolChunk)
                    {
                        // Applies the wall's GraphUpdateScene before deactivating it, unless a
                        // chunk reset is running.
                        wallList[l][m].GetComponent<GraphUpdateScene>().Apply();
                    }
                    wallList[l][m].SetActive(false);
                    if (!gc.consoleVersion && !NLWalls)
                    {
                        // Undoes any sprite or position change made to the LightObstacle child
                        // while the wall was in use.
                        wallLightObstacleList[l][m].sprite = LightObstacle;
                        wallLightObstacleList[l][m].transform.localPosition = lightObstaclePosition;
                    }
                }
                // Every wall of this index is now idle, so the next spawn starts again at position
                // 0.
                wallIterator[l] = 0;
            }
        }
    }

    /// <summary>
    /// Returns a batch of walls to their pools and detaches each from its tile. resettingPoolChunk
    /// stays set for the whole loop so ResetWall skips the per-wall graph update, and the caller's
    /// list is emptied afterwards.
    /// </summary>
    public void ResetPoolChunk(List<GameObject> wallsListChunk)
    {
        resettingPoolChunk = true;
        for (var i = 0; i < wallsListChunk.Count; i++)
        {
            // A tile must exist at each wall's position, because the wallCollider assignment below
            // reads the result without a null check.
            TileData wallTileData = gc.tileInfo.GetTileData(wallsListChunk[i].transform.position);
            ResetWall(wallsListChunk[i], wallTileData);
            wallTileData.wallCollider = null;
        }
        wallsListChunk.Clear();
        resettingPoolChunk = false;
    }

    /// <summary>
    /// Recovers a wall's composite pool index from its BoxCollider2D, mirroring SpawnWall without
    /// the streaming rows. A size that matches no row gives size row 0, and an unmatched offset
    /// gives offset type 0. Unity's Vector2 == compares with a small tolerance, so tiny float drift
    /// still matches. Example: size (0.4, 0.72) with offset (0.06, 0.1) gives row 5 and offset type
    /// 6, returning 56.
    /// </summary>
    public int GetWallType(GameObject myWall)
    {
        var wallType = 0;
        var wallOffsetType = 0;
        // Throws if the wall has no BoxCollider2D. ChangeWallSize catches that; ResetWall lets it
        // through.
        Vector2 mySize = myWall.GetComponent<BoxCollider2D>().size;
        Vector2 myOffset = myWall.GetComponent<BoxCollider2D>().offset;
        if (mySize == wallSize[0])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 0;
        }
        else if (mySize == wallSize[3])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 3;
        }
        else if (mySize == wallSize[5])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 5;
        }
        else if (mySize == wallSize[2])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 2;
        }
        else if (mySize == wallSize[1])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 1;
        }
        else if (mySize == wallSize[7])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 7;
        }
        else if (mySize == wallSize[4])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 4;
        }
        else if (mySize == wallSize[6])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 6;
        }
        else if (mySize == wallSize[8])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 8;
        }
        else if (mySize == wallSize[9])
        {
            if (myOffset == wallOffset[0])
            {
                wallOffsetType = 1;
            }
            else if (myOffset == wallOffset[1])
            {
                wallOffsetType = 2;
            }
            else if (myOffset == wallOffset[2])
            {
                wallOffsetType = 3;
            }
            else if (myOffset == wallOffset[3])
            {
                wallOffsetType = 4;
            }
            else if (myOffset == wallOffset[4])
            {
                wallOffsetType = 5;
            }
            else if (myOffset == wallOffset[5])
            {
                wallOffsetType = 6;
            }
            else if (myOffset == wallOffset[6])
            {
                wallOffsetType = 7;
            }
            else if (myOffset == wallOffset[7])
            {
                wallOffsetType = 8;
            }
            wallType = 9;
        }
        // Same packing as SpawnWall, so a wall spawned under index 33 maps back to 33 as long as
        // its collider was not changed in between.
        wallType = wallType * 10 + wallOffsetType;
        return wallType;
    }

    /// <summary>
    /// Returns one wall to its pool. On fixed levels it first moves the wall and its renderer to
    /// the end of their lists; then it deactivates the wall, restores the light obstacle and lowers
    /// wallIterator. The index comes from the wall's current collider, so a resized wall must have
    /// been refiled through ChangeWallSize first, or it is filed under the wrong index.
    /// </summary>
    public void ResetWall(GameObject myWall, TileData myTileData)
    {
        int wallType = GetWallType(myWall);
        #region New Pool Logic
        if (!gc.streamingWorld)
        {
            // Remove followed by Insert at Count moves the wall to the end, so once wallIterator
            // drops by one the remaining in-use walls still fill the front. Example: with A, B, C
            // handed out (iterator 3), resetting B gives A, C, B with iterator 2.
            wallList[wallType].Remove(myWall);
            wallList[wallType].Insert(wallList[wallType].Count, myWall);
            if (!gc.consoleVersion && !NLWalls)
            {
                // Makes the same move for the renderer, so index i in both lists keeps referring
                // to the same wall.
                wallLightObstacleList[wallType].Remove(myWall.transform.Find("LightObstacle").GetComponent<SpriteRenderer>());
                wallLightObstacleList[wallType].Insert(wallLightObstacleList[wallType].Count, myWall.transform.Find("LightObstacle").GetComponent<SpriteRenderer>());
            }
        }
        #endregion
        if (!resettingPoolChunk)
        {
            // Per-wall graph update, made while the wall is still active; it is skipped while
            // ResetPoolChunk is running.
            myWall.GetComponent<GraphUpdateScene>().Apply();
        }
        myWall.SetActive(false);
        #region New Pool Logic
        if (!gc.consoleVersion && !NLWalls)
        {
            // The LightObstacle child must exist whenever these renderers are in use; Find returns
            // null otherwise and GetComponent throws.
            SpriteRenderer myLightObstacle = myWall.transform.Find("LightObstacle").GetComponent<SpriteRenderer>();
            myLightObstacle.sprite = LightObstacle;
            myLightObstacle.transform.localPosition = lightObstaclePosition;
        }
        // Lowered even in streaming worlds, where the list is not reordered, so it stays equal to
        // walls handed out minus walls returned for this index.
        wallIterator[wallType]--;
        #endregion
    }

    /// <summary>
    /// Changes an in-use wall's collider and refiles the wall under the pool index that the new
    /// size and offset produce. A zero vector for either argument keeps the collider's current
    /// value. Any exception is caught and logged with the arguments, so callers never see it.
    /// </summary>
    public void ChangeWallSize(BoxCollider2D myCollider, Vector2 wallSize, Vector2 wallOffset)
    {
        try
        {
            GameObject myWall = myCollider.gameObject;
            int originalWallType = GetWallType(myWall);
            #region New Pool Logic
            // The wall leaves the old index entirely, and because it is in use, that index loses
            // one from both its iterator and its count.
            wallList[originalWallType].Remove(myWall);
            if (!gc.consoleVersion && !NLWalls)
            {
                wallLightObstacleList[originalWallType].Remove(myWall.transform.Find("LightObstacle").GetComponent<SpriteRenderer>());
            }
            wallIterator[originalWallType]--;
            wallCount[originalWallType]--;
            #endregion
            if (wallSize != Vector2.zero)
            {
                myCollider.size = wallSize;
            }
            if (wallOffset != Vector2.zero)
            {
                myCollider.offset = wallOffset;
            }
            // Index read after the collider change. Example: setting size (0.641, 0.44) and offset
            // (0.06, 0.04) gives index 1.
            int newWallType = GetWallType(myWall);
            #region New Pool Logic
            // Inserted at position 0 so the wall joins the in-use block of the new index, whose
            // iterator and count both rise by one. Example: moving from index 33 to index 1 leaves
            // pool 33 one shorter and makes the wall the first entry of pool 1.
            wallList[newWallType].Insert(0, myWall);
            if (!gc.consoleVersion && !NLWalls)
            {
                wallLightObstacleList[newWallType].Insert(0, myWall.transform.Find("LightObstacle").GetComponent<SpriteRenderer>());
            }
            wallIterator[newWallType]++;
            wallCount[newWallType]++;
            #endregion
        }
        catch
        {
            Debug.LogError("ChangeWallSize Error " + myCollider + " - " + wallSize + " - " + wallOffset);
        }
    }
    #endregion
    #region ObjectReals
    /// <summary>
    /// Turns a base object type and a facing into the name of the prefab variant to spawn by adding
    /// a letter suffix. Four-direction objects, and LockdownWall, facing E or W use the B variant
    /// when one exists. Doors and windows pick a suffix by facing, with outdoor doors and some
    /// extraVar doors using their own set. In streaming worlds a few types are chosen from the
    /// current collider in gc.objectVars, and anything else returns objectType unchanged.
    /// </summary>
    public string GetObjectPrefabName(string objectType, Vector2 myPos, string dir, int extraVar, WorldDataObject worldData, int elementPosition)
    {
        var skipDoorCheck = false;
        // objectType must be a key of gc.objectVars.objectVarDic, because it is indexed directly
        // here.
        if (gc.objectVars.objectVarDic[objectType].fourDirection || objectType == "LockdownWall")
        {
            if (dir == "E" || dir == "W")
            {
                if (gc.objectVars.objectVarDic.ContainsKey(objectType + "B"))
                {
                    return objectType + "B";
                }
                // A four-direction type facing E or W with no B variant skips the door and window
                // suffixes and goes on to the streaming checks.
                skipDoorCheck = true;
            }
        }
        if (!skipDoorCheck && (objectType == "Door" || objectType == "Window"))
        {
            var outdoorType = false;
            if (objectType == "Door")
            {
                // A door counts as outdoor when any of the four positions 0.64 units above, below,
                // right or left of it is not indoors.
                if (!gc.tileInfo.IsIndoors(new Vector3(myPos.x, myPos.y + 0.64f, 0)) ||
                    !gc.tileInfo.IsIndoors(new Vector3(myPos.x, myPos.y - 0.64f, 0)) ||
                    !gc.tileInfo.IsIndoors(new Vector3(myPos.x + 0.64f, myPos.y, 0)) ||
                    !gc.tileInfo.IsIndoors(new Vector3(myPos.x - 0.64f, myPos.y, 0)))
                {
                    outdoorType = true;
                }
            }
            if (objectType == "Door")
            {
                if (gc.serverPlayer || gc.clientControlling)
                {
                    // Only when gc.serverPlayer or gc.clientControlling is set: outdoor doors, and
                    // doors whose extraVar is 1, 7, 8, 9 or 10, map S, N, E and W to suffixes E,
                    // F, G and H. Example: an outdoor door facing W returns DoorH.
                    if (outdoorType || extraVar == 1 || extraVar == 7 || extraVar == 8 || extraVar == 9 || extraVar == 10)
                    {
                        if (dir == "S")
                        {
                            return objectType + "E";
                        }
                        else if (dir == "N")
                        {
                            return objectType + "F";
                        }
                        else if (dir == "E")
                        {
                            return objectType + "G";
                        }
                        else if (dir == "W")
                        {
                            return objectType + "H";
                        }
                    }
                }
            }
            // Otherwise N, E and W map to B, C and D. Facing S keeps the base name, which reaches
            // the final return because Door and Window have no streaming case.
            if (dir == "N")
            {
                return objectType + "B";
            }
            else if (dir == "E")
            {
                return objectType + "C";
            }
            else if (dir == "W")
            {
                return objectType + "D";
            }
        }
        // In streaming worlds the variant is read from gc.objectVars.curColliderSize and
        // curColliderOffset, so those must describe the object being spawned before this is
        // called.
        if (gc.streamingWorld)
        {
            switch (objectType)
            {
                case "Bars":
                    // Bars becomes BarsB only for a 0.24 by 0.64 collider; otherwise the break
                    // leads to the plain name.
                    if (gc.objectVars.curColliderSize == new Vector2(0.24f, 0.64f))
                    {
                        return "BarsB";
                    }
                    break;
                case "BarbedWire":
                    // BarbedWire always returns here, choosing BarbedWireB for the same 0.24 by
                    // 0.64 collider.
                    if (gc.objectVars.curColliderSize == new Vector2(0.24f, 0.64f))
                    {
                        return "BarbedWireB";
                    }
                    else
                    {
                        return "BarbedWire";
                    }
                case "Counter":
                    // A saved Counter returns the exact name stored in worldData.stringList at
                    // elementPosition. An elementPosition of -99 skips the stored name and uses
                    // the collider instead.
                    if (worldData != null && elementPosition != -99)
                    {
                        return worldData.stringList[elementPosition];
                    }
                    // Each Counter and Shelf variant is identified by one offset and size pair. A
                    // pair that matches none falls back to the base name.
                    if (gc.objectVars.curColliderOffset == new Vector2(0f, 0.02f) && gc.objectVars.curColliderSize == new Vector2(0.64f, 0.12f))
                    {
                        return "Counter";
                    }
                    else if (gc.objectVars.curColliderOffset == new Vector2(0f, 0f) && gc.objectVars.curColliderSize == new Vector2(0.36f, 0.12f))
                    {
                        return "CounterB";
                    }
                    else if (gc.objectVars.curColliderOffset == new Vector2(0f, 0f) && gc.objectVars.curColliderSize == new Vector2(0.36f, 0.64f))
                    {
                        return "CounterC";
                    }
                    else if (gc.objectVars.curColliderOffset == new Vector2(0f, -0.1f) && gc.objectVars.curColliderSize == new Vector2(0.36f, 0.36f))
                    {
                        return "CounterD";
                    }
                    else if (gc.objectVars.curColliderOffset == new Vector2(0f, 0.12f) && gc.objectVars.curColliderSize == new Vector2(0.36f, 0.32f))
                    {
                        return "CounterE";
                    }
                    return "Counter";
                case "Shelf":
                    if (gc.objectVars.curColliderOffset == new Vector2(0f, 0f) && gc.objectVars.curColliderSize == new Vector2(0.56f, 0.64f))
                    {
                        return "Shelf";
                    }
                    else if (gc.objectVars.curColliderOffset == new Vector2(0f, 0f) && gc.objectVars.curColliderSize == new Vector2(0.24f, 0.64f))
                    {
                        return "ShelfB";
                    }
                    else if (gc.objectVars.curColliderOffset == new Vector2(0f, 0.12f) && gc.objectVars.curColliderSize == new Vector2(0.24f, 0.4f))
                    {
                        return "ShelfC";
                    }
                    else if (gc.objectVars.curColliderOffset == new Vector2(0f, -0.13f) && gc.objectVars.curColliderSize == new Vector2(0.24f, 0.38f))
                    {
                        return "ShelfD";
                    }
                    else if (gc.objectVars.curColliderOffset == new Vector2(0f, 0.04f) && gc.objectVars.curColliderSize == new Vector2(0.24f, 0.16f))
                    {
                        return "ShelfE";
                    }
                    return "Shelf";
            }
        }
        return objectType;
    }

    /// <summary>
    /// Hands out an object for one prefab name from its pool, creating the pool on first use. Entry
    /// objectIterator is reused while it is below objectCount; otherwise a new instance is
    /// appended. Reused objects are reactivated and get RecycleAwake and RecycleStart, while new
    /// instances get no Recycle calls here. Every object handed out is marked dirtyObject so
    /// ResetObjectReal processes it exactly once.
    /// </summary>
    public GameObject SpawnObjectReal(string objectRealName, GameObject objectRealPrefab, Vector3 spawnPosition)
    {
        GameObject objectRealGo = null;
        ObjectRealPool objectRealPool = null;
        // Home-base multiplayer uses objectRealLocalPoolDic and everything else uses
        // objectRealPoolDic.
        if (gc.multiplayerMode && (gc.levelType == "HomeBase" || gc.justCameFromHomeBase))
        {
            try
            {
                // A missing key throws KeyNotFoundException, and the catch turns that into a new
                // empty pool for the name.
                objectRealPool = objectRealLocalPoolDic[objectRealName];
            }
            catch
            {
                objectRealPool = new ObjectRealPool();
                objectRealLocalPoolDic.Add(objectRealName, objectRealPool);
            }
        }
        else
        {
            try
            {
                objectRealPool = objectRealPoolDic[objectRealName];
            }
            catch
            {
                objectRealPool = new ObjectRealPool();
                objectRealPoolDic.Add(objectRealName, objectRealPool);
            }
        }
        var needToInstantiate = false;
        ObjectReal objectReal = null;
        // Pool used up: the new instance is appended at index objectCount, which equals
        // objectIterator when the counters are in step, so the shared increment below accounts for
        // it. Example: count 5 and iterator 5 become count 6 and iterator 6.
        if (objectRealPool.objectIterator >= objectRealPool.objectCount)
        {
            objectRealGo = Instantiate(objectRealPrefab, spawnPosition, Quaternion.Euler(0, 0, 0));
            objectReal = objectRealGo.GetComponent<ObjectReal>();
            objectReal.dirtyObject = true;
            objectRealPool.objectRealList.Add(objectReal);
            objectRealPool.objectCount++;
            needToInstantiate = true;
        }
        if (!needToInstantiate)
        {
            if (!gc.serverPlayer && !gc.clientControlling)
            {
                #region New Pool Logic
                objectReal = objectRealPool.objectRealList[objectRealPool.objectIterator];
                // Unity reports a destroyed object as null, so a slot whose object was destroyed
                // elsewhere is refilled in place with a fresh instance instead of growing the
                // pool.
                if (objectReal == null)
                {
                    objectRealGo = Instantiate(objectRealPrefab, spawnPosition, Quaternion.Euler(0, 0, 0));
                    objectReal = objectRealGo.GetComponent<ObjectReal>();
                    objectReal.dirtyObject = true;
                    objectRealPool.objectRealList[objectRealPool.objectIterator] = objectReal;
                    needToInstantiate = true;
                    Debug.LogError("Pool Object Null, created new object: " + objectReal);
                }
                else
                {
                    objectRealGo = objectReal.gameObject;
                    objectReal = objectRealPool.objectRealList[objectRealPool.objectIterator];
                    objectReal.dirtyObject = true;
                    objectRealGo.SetActive(true);
                    objectReal.RecycleAwake();
                    objectReal.RecycleStart();
                }
                #endregion
                // In this branch only simple objects are moved to spawnPosition. Other reused
                // objects stay where ResetObjectReal left them, which is (-100, -100) unless a
                // level transition was running.
                if (!gc.serverPlayer && !gc.clientControlling)
                {
                    if (objectReal.simpleObject)
                    {
                        objectRealGo.transform.position = new Vector3(spawnPosition.x, spawnPosition.y, spawnPosition.z);
                    }
                }
            }
            else
            {
                #region New Pool Logic
                objectReal = objectRealPool.objectRealList[objectRealPool.objectIterator];
                if (objectReal == null)
                {
                    objectRealGo = Instantiate(objectRealPrefab, spawnPosition, Quaternion.Euler(0, 0, 0));
                    objectReal = objectRealGo.GetComponent<ObjectReal>();
                    objectReal.dirtyObject = true;
                    objectRealPool.objectRealList[objectRealPool.objectIterator] = objectReal;
                    needToInstantiate = true;
                    Debug.LogError("Pool Object Null, created new object: " + objectReal);
                }
                else
                {
                    objectRealGo = objectReal.gameObject;
                    // Here the object is moved before SetActive(true), so it is already at
                    // spawnPosition when it turns on.
                    objectRealGo.transform.position = new Vector3(spawnPosition.x, spawnPosition.y, spawnPosition.z);
                    objectRealGo.SetActive(true);
                    objectReal = objectRealPool.objectRealList[objectRealPool.objectIterator];
                    objectReal.dirtyObject = true;
                    objectReal.RecycleAwake();
                    objectReal.RecycleStart();
                }
                #endregion
            }
        }
        // Counts this object as handed out, on both the new and the reused path.
        objectRealPool.objectIterator++;
        // Objects flagged dontRecycleOrDestroy or mustDestroyNotRecycle leave the pool at once.
        // Removing them and rolling back count and iterator keeps the in-use block intact.
        // Example: count 6 and iterator 6 drop back to 5 and 5, and the pool no longer tracks that
        // object.
        if (objectReal.dontRecycleOrDestroy || objectReal.mustDestroyNotRecycle)
        {
            objectRealPool.objectRealList.Remove(objectReal);
            objectRealPool.objectCount--;
            objectRealPool.objectIterator--;
        }
        return objectRealGo;
    }

    IEnumerator WaitToRecycleObject(GameObject myObject, ObjectReal myObjectReal)
    {
        yield return new WaitForEndOfFrame();
        myObject.SetActive(true);
        myObjectReal.RecycleAwake();
        myObjectReal.RecycleStart();
    }

    /// <summary>
    /// Resets the handed-out entries of every pool in the current dictionary and marks each pool
    /// empty. The loop bound is copied first because ResetObjectReal lowers objectIterator on each
    /// call. A failure on one object is logged and the rest still run.
    /// </summary>
    public void ResetPoolObjectReal()
    {
        Dictionary<string, ObjectRealPool> ourObjectRealPoolDic = objectRealPoolDic;
        if (gc.multiplayerMode)
        {
            if (gc.levelType == "HomeBase" || gc.justCameFromHomeBase)
            {
                ourObjectRealPoolDic = objectRealLocalPoolDic;
            }
        }
        foreach (KeyValuePair<string, ObjectRealPool> entry in ourObjectRealPoolDic)
        {
            var myObjectRealPool = entry.Value;
            var myIterator = myObjectRealPool.objectIterator;
            for (var i = 0; i < myIterator; i++)
            {
                try
                {
                    ResetObjectReal(myObjectRealPool.objectRealList[i], myObjectRealPool);
                }
                catch
                {
                    Debug.LogError("Error in ResetObjectReal: " + myObjectRealPool.objectRealList[i] + " - " + entry.Key);
                }
            }
            // Forced to 0 even when some resets threw or returned early for an object that was
            // already clean.
            myObjectRealPool.objectIterator = 0;
        }
    }

    /// <summary>
    /// Returns the objects that started in one streaming chunk. The whole list is scanned, not just
    /// the in-use block. Matching objects save their world data first, and those for which
    /// StreamingDontDisappear(false) is true are kept. Reordering waits for a second pass, because
    /// moving entries during the indexed scan would shift later ones and cause some to be skipped
    /// or visited twice.
    /// </summary>
    public void ResetPoolObjectRealChunk(int chunkID)
    {
        // Stays set for the whole method so ResetObjectReal skips its first graph update for each
        // object.
        resettingPoolObjectRealChunk = true;
        Dictionary<string, ObjectRealPool> ourObjectRealPoolDic = objectRealPoolDic;
        if (gc.multiplayerMode)
        {
            if (gc.levelType == "HomeBase" || gc.justCameFromHomeBase)
            {
                ourObjectRealPoolDic = objectRealLocalPoolDic;
            }
        }
        foreach (KeyValuePair<string, ObjectRealPool> entry in ourObjectRealPoolDic)
        {
            var myObjectRealPool = entry.Value;
            var myIterator = myObjectRealPool.objectIterator;
            var myObjectRealResetList = new List<ObjectReal>();
            for (var i = 0; i < myObjectRealPool.objectRealList.Count; i++)
            {
                try
                {
                    var myObjectReal = myObjectRealPool.objectRealList[i];
                    if (myObjectReal.startingChunk == chunkID)
                    {
                        myObjectReal.CheckSaveWorldData();
                        if (myObjectReal.StreamingDontDisappear(false))
                        {
                            continue;
                        }
                        else
                        {
                            ResetObjectReal(myObjectReal, myObjectRealPool);
                            myObjectRealResetList.Add(myObjectReal);
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Error in ResetObjectRealChunk: " + myObjectRealPool.objectRealList[i] + " - " + entry.Key);
                }
            }
            // Second pass: each reset object moves to the end of its pool and is removed from the
            // game-wide lists.
            for (var j = 0; j < myObjectRealResetList.Count; j++)
            {
                ResetObjectRealStreamingExtras(myObjectRealResetList[j], myObjectRealPool);
            }
        }
        resettingPoolObjectRealChunk = false;
    }

    /// <summary>
    /// Moves a reset object to the end of its pool, the same idle area that walls use, and then
    /// removes it from the gc registries.
    /// </summary>
    public void ResetObjectRealStreamingExtras(ObjectReal myObjectReal, ObjectRealPool myPool)
    {
        #region New Pool Logic
        myPool.objectRealList.Remove(myObjectReal);
        myPool.objectRealList.Insert(myPool.objectRealList.Count, myObjectReal);
        #endregion
        ResetObjectRealRemoveFromLists(myObjectReal);
    }

    /// <summary>
    /// Drops an object from the game-wide dictionary by UID, from each object list and from the
    /// quest lists.
    /// </summary>
    public void ResetObjectRealRemoveFromLists(ObjectReal myObjectReal)
    {
        gc.playfieldObjectDic.Remove(myObjectReal.UID);
        gc.objectRealList.Remove(myObjectReal);
        gc.objectRealListActive.Remove(myObjectReal);
        gc.objectRealListAnimator.Remove(myObjectReal);
        gc.objectRealListAnimatedSprite.Remove(myObjectReal);
        gc.objectRealListUpdate.Remove(myObjectReal);
        gc.objectRealListLateUpdate.Remove(myObjectReal);
        gc.quests.RemoveObjectFromQuestLists(myObjectReal);
    }

    /// <summary>
    /// Client-side reset that only covers objectRealPoolDic; unlike ResetPoolObjectReal it never
    /// uses the home-base local dictionary. Each pool's in-use block is reset, with the bound
    /// copied before ResetObjectReal lowers the iterator.
    /// </summary>
    public void ResetPoolObjectRealClient()
    {
        foreach (KeyValuePair<string, ObjectRealPool> entry in objectRealPoolDic)
        {
            var myObjectRealPool = entry.Value;
            var myIterator = myObjectRealPool.objectIterator;
            var foundObjectToReset = false;
            for (var i = 0; i < myIterator; i++)
            {
                var myObjectReal = myObjectRealPool.objectRealList[i];
                foundObjectToReset = true;
                try
                {
                    ResetObjectReal(myObjectReal, myObjectRealPool);
                }
                catch
                {
                    Debug.LogError("Error in ResetObjectRealClient: " + myObjectReal);
                }
            }
            // A pool with nothing handed out is left as it is; a pool that had entries is forced
            // to 0 afterwards.
            if (foundObjectToReset)
            {
                myObjectRealPool.objectIterator = 0;
            }
        }
    }

    /// <summary>
    /// Returns one object to an idle state and lowers its pool's iterator by one, never below zero.
    /// dirtyObject makes repeated calls harmless: SpawnObjectReal sets it, the first reset clears
    /// it, and later calls return at once, so the iterator drops only once per spawn. Streaming
    /// worlds also tear down attachments and return shadows to the streaming controller's pools.
    /// The pool list is not reordered here; callers that need the object at the end move it
    /// themselves.
    /// </summary>
    public void ResetObjectReal(ObjectReal myObjectReal, ObjectRealPool myPool)
    {
        if (!myObjectReal.dirtyObject)
        {
            return;
        }
        myObjectReal.dirtyObject = false;
        // The graph update and the deactivation are both wrapped, so a broken reference on the
        // object does not stop the rest of the reset.
        try
        {
            try
            {
                // This graph update is skipped during chunk resets; the streaming block below
                // still applies the pathing helper's update.
                if (myObjectReal.graphUpdateScene.enabled && !resettingPoolObjectRealChunk)
                {
                    myObjectReal.graphUpdateScene.Apply();
                }
            }
            catch
            {
            }
            myObjectReal.go.SetActive(false);
        }
        catch
        {
        }
        // Streaming-only teardown of everything attached to the object: state indicator, animator,
        // particle effect, quest markers, talk text, object agent and fire.
        if (gc.streamingWorld)
        {
            if (myObjectReal.stateIndicator != null)
            {
                myObjectReal.stateIndicator.StateIndicatorOff();
            }
            if (myObjectReal.animator != null)
            {
                myObjectReal.animator.enabled = false;
            }
            if (myObjectReal.attachedParticleEffect != null)
            {
                try
                {
                    // Any failure while recycling the attached effect is swallowed, as are the
                    // marker failures below.
                    myObjectReal.attachedParticleEffect.gameObject.Recycle();
                }
                catch
                {
                }
            }
            if (myObjectReal.questObjectMarker != null)
            {
                try
                {
                    myObjectReal.questObjectMarker.StartCoroutine(myObjectReal.questObjectMarker.DestroyLate());
                }
                catch
                {
                }
            }
            if (myObjectReal.nonQuestObjectMarker != null)
            {
                if (gc.streamingWorld)
                {
                    myObjectReal.nonQuestObjectMarker.DestroyStreaming(false);
                }
                else
                {
                    Destroy(myObjectReal.nonQuestObjectMarker);
                }
            }
            if (myObjectReal.talkText != null)
            {
                myObjectReal.talkText.DestroyMe();
            }
            try
            {
                myObjectReal.RemoveObjectAgent();
            }
            catch
            {
                Debug.LogError("Error Removing ObjectAgent: " + myObjectReal + " - " + myObjectReal.objectAgent);
            }
            // Fire is only shut down if it is not already being destroyed, and its timeLeft is
            // zeroed before DestroyMe.
            if ((myObjectReal.fire != null) && (!myObjectReal.fire.destroying))
            {
                myObjectReal.fire.timeLeft = 0;
                myObjectReal.fire.DestroyMe();
            }
            if (myObjectReal.questObjectMarker != null)
            {
                Destroy(myObjectReal.questObjectMarker);
            }
            if (myObjectReal.nonQuestObjectMarker != null)
            {
                Destroy(myObjectReal.nonQuestObjectMarker);
            }
        }
        // Read before the RevertAllVars calls, so the unspawn decision at the end uses the value
        // the object had while it was in use.
        bool wasSimpleObject = myObjectReal.simpleObject;
        if (myObjectReal.objectInvDatabase != null)
        {
            myObjectReal.objectInvDatabase.RevertAllVars();
        }
        if (myObjectReal.objectSprite != null)
        {
            myObjectReal.objectSprite.RevertAllVars();
        }
        myObjectReal.RevertAllVars();
        // Clears playersObserving and rebuilds the network observers while clearObservers is
        // raised. The flag is lowered right after, so it is only in effect during the rebuild.
        if (myObjectReal.objectMultObject != null)
        {
            myObjectReal.objectMultObject.playersObserving.Clear();
            myObjectReal.objectMultObject.clearObservers = true;
            myObjectReal.objectMultObject.networkIdentity.RebuildObservers(true);
            myObjectReal.objectMultObject.clearObservers = false;
        }
        if (myObjectReal.pathingHelper != null)
        {
            // Sets the pathing helper's graph tag to 0 and applies it, but only outside chunk
            // resets and only when the helper is active.
            if (!resettingPoolObjectRealChunk && myObjectReal.pathingHelper.gameObject.activeSelf)
            {
                myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
                myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            }
        }
        // Moved to (-100, -100) keeping its z; during level transitions the position is left as it
        // is.
        if (!gc.levelTransitioning)
        {
            myObjectReal.tr.position = new Vector3(-100, -100, myObjectReal.tr.position.z);
        }
        myObjectReal.StopAllCoroutines();
        if (!gc.levelTransitioning)
        {
            // Drops the object from each level chunk's importantObjects. The break leaves the
            // inner loop right after Remove has changed that list.
            for (int j = 0; j < gc.loadLevel.levelChunks.Count; j++)
            {
                for (int k = 0; k < gc.loadLevel.levelChunks[j].importantObjects.Count; k++)
                {
                    if (myObjectReal == gc.loadLevel.levelChunks[j].importantObjects[k])
                    {
                        gc.loadLevel.levelChunks[j].importantObjects.Remove(myObjectReal);
                        break;
                    }
                }
            }
        }
        if (gc.streamingWorld)
        {
            if (myObjectReal.objectShadow != null)
            {
                // Shadow sprites return to the streaming controller's pool by the same rule as the
                // wall pools: iterator down by one, entry moved to the end, then the shadow is
                // deactivated and unlinked.
                gc.streamingWorldController.shadowIterator--;
                gc.streamingWorldController.shadowList.Remove(myObjectReal.objectShadow);
                gc.streamingWorldController.shadowList.Insert(gc.streamingWorldController.shadowList.Count, myObjectReal.objectShadow);
                myObjectReal.objectShadow.gameObject.SetActive(false);
                myObjectReal.objectShadow = null;
            }
            if (myObjectReal.objectShadowCustom != null)
            {
                gc.streamingWorldController.shadowIterator--;
                gc.streamingWorldController.shadowList.Remove(myObjectReal.objectShadowCustom);
                gc.streamingWorldController.shadowList.Insert(gc.streamingWorldController.shadowList.Count, myObjectReal.objectShadowCustom);
                myObjectReal.objectShadowCustom.gameObject.SetActive(false);
                myObjectReal.objectShadowCustom = null;
            }
            // Shadow materials follow the same rule with shadowMaterialIterator, but there is no
            // GameObject to deactivate.
            if (myObjectReal.objectShadowMaterial != null)
            {
                gc.streamingWorldController.shadowMaterialIterator--;
                gc.streamingWorldController.shadowMaterialList.Remove(myObjectReal.objectShadowMaterial);
                gc.streamingWorldController.shadowMaterialList.Insert(gc.streamingWorldController.shadowMaterialList.Count, myObjectReal.objectShadowMaterial);
                myObjectReal.objectShadowMaterial = null;
            }
            if (myObjectReal.objectShadowCustomMaterial != null)
            {
                gc.streamingWorldController.shadowMaterialIterator--;
                gc.streamingWorldController.shadowMaterialList.Remove(myObjectReal.objectShadowCustomMaterial);
                gc.streamingWorldController.shadowMaterialList.Insert(gc.streamingWorldController.shadowMaterialList.Count, myObjectReal.objectShadowCustomMaterial);
                myObjectReal.objectShadowCustomMaterial = null;
            }
            // In streaming worlds the pathing helper's tag reset is applied even during chunk
            // resets.
            if (myObjectReal.pathingHelper != null)
            {
                myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
                myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            }
            else
            {
                // With no helper cached, a child named PathingHelper is looked up, cached and
                // reset the same way.
                if (myObjectReal.tr.Find("PathingHelper") != null)
                {
                    myObjectReal.pathingHelper = myObjectReal.tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
                    myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
                    myObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
                }
            }
            // Sounds are stopped only for objects whose ambientAudio is neither null nor empty.
            if (myObjectReal.ambientAudio != "" && myObjectReal.ambientAudio != null)
            {
                gc.audioHandler.StopSoundsOnDeath(myObjectReal);
            }
            if (myObjectReal.dangerHelper != null && myObjectReal.dangerHelper.danger != null)
            {
                myObjectReal.dangerHelper.danger.DestroyLate();
            }
        }
        // On a multiplayer server, objects that were not simple are also unspawned from the
        // network.
        if (gc.multiplayerMode && gc.serverPlayer && !wasSimpleObject)
        {
            NetworkServer.UnSpawn(myObjectReal.go);
        }
        // Lowered by one per reset, with 0 as the floor.
        if (myPool.objectIterator > 0)
        {
            myPool.objectIterator--;
        }
    }

    /// <summary>
    /// Removes a single object outside a bulk reset. It resets the object and moves it to the end
    /// of its pool; in streaming worlds the object also leaves the game-wide lists. The pool is
    /// always looked up in objectRealPoolDic by objectName, which must be a key there or the lookup
    /// throws.
    /// </summary>
    public void RemoveObjectReal(ObjectReal myObjectReal)
    {
        ObjectRealPool myPool = objectRealPoolDic[myObjectReal.objectName];
        ResetObjectReal(myObjectReal, myPool);
        #region New Pool Logic
        if (gc.streamingWorld)
        {
            ResetObjectRealStreamingExtras(myObjectReal, myPool);
        }
        else
        {
            myPool.objectRealList.Remove(myObjectReal);
            myPool.objectRealList.Insert(myPool.objectRealList.Count, myObjectReal);
        }
        #endregion
    }

    /// <summary>
    /// Moves an in-use object from one named pool to another when its type changes. The old pool
    /// loses one from count and iterator; the new pool gains one of each and takes the object at
    /// index 0, inside its in-use block. Both names must already be keys of
    /// gc.poolsScene.objectRealPoolDic. Equal names do nothing.
    /// </summary>
    public void TransferObjectRealPool(ObjectReal myObjectReal, string originalObjectType, string newObjectType)
    {
        if (originalObjectType != newObjectType)
        {
            ObjectRealPool originalPool = gc.poolsScene.objectRealPoolDic[originalObjectType];
            ObjectRealPool newPool = gc.poolsScene.objectRealPoolDic[newObjectType];
            originalPool.objectCount--;
            originalPool.objectIterator--;
            originalPool.objectRealList.Remove(myObjectReal);
            newPool.objectCount++;
            newPool.objectIterator++;
            newPool.objectRealList.Insert(0, myObjectReal);
        }
    }
    #endregion
    #region Agents
    /// <summary>
    /// Hands out an agent from one of three pools, chosen by name and mode: the name ObjectAgent
    /// uses the object-agent pool, home-base multiplayer uses the local pool, and everything else
    /// uses the main pool. Each pool reuses entry iterator while it is below count and appends a
    /// new instance otherwise. Regular agents spawn rotated to 270 degrees on z; object agents have
    /// no rotation. Every agent handed out is marked dirtyObject so ResetAgent acts on it once.
    /// </summary>
    public GameObject SpawnAgent(string agentName, Vector3 spawnPosition)
    {
        if (agentName == "ObjectAgent")
        {
            GameObject agentGo = null;
            Agent agent = null;
            var needToInstantiate = false;
            // Pool used up: the new object agent goes on the end of both parallel lists, at the
            // index the shared increment below then passes.
            if (objectAgentIterator >= objectAgentCount)
            {
                agentGo = Instantiate(gc.spawnerMain.objectAgentPrefab, spawnPosition, Quaternion.Euler(0, 0, 0));
                objectAgentListGo.Add(agentGo);
                agent = agentGo.GetComponent<Agent>();
                agent.dirtyObject = true;
                objectAgentList.Add(agent);
                objectAgentCount++;
                needToInstantiate = true;
                // Growing the pool after gc.loadComplete in a streaming world is logged as an
                // error, but the new agent is still returned.
                if (gc.loadComplete && gc.streamingWorld)
                {
                    Debug.LogError("Instantiate ObjectAgent 1: " + agent + " - " + agentName);
                }
            }
            if (!needToInstantiate)
            {
                agentGo = objectAgentListGo[objectAgentIterator];
                // A destroyed pool entry reads as null and is replaced in the same slot, keeping
                // both parallel lists the same length.
                if (agentGo == null)
                {
                    agentGo = Instantiate(gc.spawnerMain.objectAgentPrefab, spawnPosition, Quaternion.Euler(0, 0, 0));
                    objectAgentListGo[objectAgentIterator] = agentGo;
                    Agent agentTemp = agentGo.GetComponent<Agent>();
                    agentTemp.dirtyObject = true;
                    objectAgentList[objectAgentIterator] = agentTemp;
                    needToInstantiate = true;
                    if (gc.loadComplete && gc.streamingWorld)
                    {
                        Debug.LogError("Instantiate ObjectAgent 2: " + agentTemp + " - " + agentName);
                    }
                }
                else
                {
                    // Reused object agents are moved, activated and renamed, and get RecycleAwake
                    // but no RecycleStart.
                    agentGo.transform.position = spawnPosition;
                    agentGo.SetActive(true);
                    Agent recyclingAgent = objectAgentList[objectAgentIterator];
                    recyclingAgent.dirtyObject = true;
                    recyclingAgent.agentName = agentName;
                    recyclingAgent.recyclingAgent = true;
                    recyclingAgent.RecycleAwake();
                }
            }
            // Raised on every path, new or reused, so the counter matches the number of object
            // agents handed out.
            objectAgentIterator++;
            return agentGo;
        }
        else if (gc.multiplayerMode && (gc.levelType == "HomeBase" || gc.justCameFromHomeBase))
        {
            var needToInstantiate = false;
            GameObject agentGo = null;
            Agent agent = null;
            if (agentLocalIterator >= agentLocalCount)
            {
                agentGo = Instantiate(gc.spawnerMain.agentPrefab, spawnPosition, Quaternion.Euler(0, 0, 270));
                agentLocalListGo.Add(agentGo);
                agent = agentGo.GetComponent<Agent>();
                agent.dirtyObject = true;
                agentLocalList.Add(agent);
                agentLocalCount++;
                needToInstantiate = true;
            }
            if (!needToInstantiate)
            {
                // Same reuse rule as the object-agent pool, applied to the home-base lists and
                // their own counters.
                agentGo = agentLocalListGo[agentLocalIterator];
                if (agentGo == null)
                {
                    agentGo = Instantiate(gc.spawnerMain.agentPrefab, spawnPosition, Quaternion.Euler(0, 0, 270));
                    agentLocalListGo[agentLocalIterator] = agentGo;
                    Agent agentTemp = agentGo.GetComponent<Agent>();
                    agentTemp.dirtyObject = true;
                    agentLocalList[agentLocalIterator] = agentTemp;
                    needToInstantiate = true;
                    Debug.LogError("Pool Agent Null, created new agent: " + agentTemp);
                }
                else
                {
                    agentGo.transform.position = spawnPosition;
                    // Reused agents are turned back to the 270 degree spawn rotation, matching new
                    // instances.
                    agentGo.transform.eulerAngles = new Vector3(0, 0, 270);
                    agentGo.SetActive(true);
                    Agent recyclingAgent = agentLocalList[agentLocalIterator];
                    recyclingAgent.dirtyObject = true;
                    recyclingAgent.agentName = agentName;
                    recyclingAgent.recyclingAgent = true;
                    recyclingAgent.RecycleAwake();
                }
            }
            agentLocalIterator++;
            return agentGo;
        }
        else
        {
            GameObject agentGo = null;
            var needToInstantiate = false;
            if (agentIterator >= agentCount)
            {
                agentGo = Instantiate(gc.spawnerMain.agentPrefab, spawnPosition, Quaternion.Euler(0, 0, 270));
                agentListGo.Add(agentGo);
                Agent newAgent = agentGo.GetComponent<Agent>();
                newAgent.dirtyObject = true;
                agentList.Add(newAgent);
                agentCount++;
                needToInstantiate = true;
                if (gc.loadComplete && gc.streamingWorld)
                {
                    Debug.LogError("Instantiate Agent: " + newAgent + " - " + agentName);
                }
            }
            if (!needToInstantiate)
            {
                // On machines that are neither server nor controlling, the pooled entry must still
                // exist, and agentName is not set here. Activation and the Recycle calls are put
                // off to the end of the frame by WaitToRecycleAgent.
                if (!gc.serverPlayer && !gc.clientControlling)
                {
                    agentGo = agentListGo[agentIterator];
                    Agent recyclingAgent = agentList[agentIterator];
                    recyclingAgent.dirtyObject = true;
                    recyclingAgent.recyclingAgent = true;
                    StartCoroutine(WaitToRecycleAgent(agentGo, recyclingAgent));
                }
                else
                {
                    agentGo = agentListGo[agentIterator];
                    if (agentGo == null)
                    {
                        agentGo = Instantiate(gc.spawnerMain.agentPrefab, spawnPosition, Quaternion.Euler(0, 0, 270));
                        agentListGo[agentIterator] = agentGo;
                        Agent agentTemp = agentGo.GetComponent<Agent>();
                        agentTemp.dirtyObject = true;
                        agentList[agentIterator] = agentTemp;
                        needToInstantiate = true;
                        Debug.LogError("Pool Agent Null, created new agent: " + agentTemp);
                    }
                    else
                    {
                        agentGo.transform.position = spawnPosition;
                        agentGo.transform.eulerAngles = new Vector3(0, 0, 270);
                        agentGo.SetActive(true);
                        Agent recyclingAgent = agentList[agentIterator];
                        recyclingAgent.dirtyObject = true;
                        recyclingAgent.agentName = agentName;
                        recyclingAgent.recyclingAgent = true;
                        recyclingAgent.RecycleAwake();
                    }
                }
            }
            // Raised on every path, so agentIterator always counts agents handed out from the main
            // pool.
            agentIterator++;
            return agentGo;
        }
    }

    private IEnumerator Testt(GameObject myObject)
    {
        yield return null;
    }

    private IEnumerator Testt2(Agent myAgent, GameObject myObject)
    {
        while(myAgent.GetComponent<NetworkIdentity>().netId.ToString() == "0")
        {
            yield return null;
        }
        Debug.LogError("GOT: " + myAgent.GetComponent<NetworkIdentity>().netId + " - " + myObject + " - " + myAgent.agentName + " - " + myAgent.objectNetID);
        yield return null;
    }

    /// <summary>
    /// Runs at the end of the frame: the agent is activated, gets RecycleAwake, has recyclingAgent
    /// cleared and then gets RecycleStart.
    /// </summary>
    IEnumerator WaitToRecycleAgent(GameObject myObject, Agent myAgent)
    {
        yield return new WaitForEndOfFrame();
        myObject.SetActive(true);
        myAgent.RecycleAwake();
        myAgent.recyclingAgent = false;
        myAgent.RecycleStart();
    }

    IEnumerator CheckForPlayerAgent(GameObject myObject)
    {
        yield return new WaitForEndOfFrame();
        var myAgent = myObject.GetComponent<Agent>();
        if (myAgent.playerColor != 0)
        {
            agentList.Remove(myAgent);
            agentListGo.Remove(myObject);
            if (agentIterator > 0)
            {
                agentIterator--;
            }
            if (agentCount > 0)
            {
                agentCount--;
            }
        }
    }

    IEnumerator DoInstantiateAgents()
    {
        List<Agent> fakeAgentList = new List<Agent>();
        for (var i = 0; i < 50; i++)
        {
            var fakeAgentGO = SpawnAgent("ObjectAgent", new Vector3(5, 5, 0));
            var fakeAgent = fakeAgentGO.GetComponent<Agent>();
            fakeAgent.initializingForPool = true;
            fakeAgentList.Add(fakeAgent);
        }
        for (var i = 0; i < fakeAgentList.Count; i++)
        {
            ResetAgent(fakeAgentList[i]);
            gc.agentList.Remove(fakeAgentList[i]);
            gc.agentListWithBackups.Remove(fakeAgentList[i]);
            gc.agentDic.Remove(fakeAgentList[i].agentID);
            gc.agentDicWithBackups.Remove(fakeAgentList[i].agentID);
            gc.lastSawAgentList.Remove(fakeAgentList[i]);
            gc.deadAgentList.Remove(fakeAgentList[i]);
            gc.activeBrainAgentList.Remove(fakeAgentList[i]);
            gc.activeBrainAgentListIDs.Remove(fakeAgentList[i].agentID);
            gc.agentFixedUpdateList.Remove(fakeAgentList[i]);
            try
            {
                gc.loadLevel.AIOffsetGroups[fakeAgentList[i].myAIOffsetGroup].Remove(fakeAgentList[i]);
            }
            catch
            {
            }
        }
        yield return null;
    }

    /// <summary>
    /// Takes an agent, object or item out of the game-wide lists. On the server it then goes
    /// through the normal removal path; other machines only deactivate the GameObject. The first
    /// flag that is true among isAgent, isObjectReal and isItem decides the path.
    /// </summary>
    public void RemoveObjectLateGeneral(PlayfieldObject myObject)
    {
        Debug.LogError("REMOOOOOOOOOOOOVE");
        if (myObject.isAgent)
        {
            ResetAgentRemoveFromLists(myObject.GetComponent<Agent>());
            if (gc.serverPlayer)
            {
                // With callClientToRemove false, no disappear RPC is sent.
                RemoveAgent(myObject.GetComponent<Agent>(), false);
            }
            else
            {
                #region New Pool Logic
                myObject.gameObject.SetActive(false);
                #endregion
            }
        }
        else if (myObject.isObjectReal)
        {
            ResetObjectRealRemoveFromLists(myObject.GetComponent<ObjectReal>());
            if (gc.serverPlayer)
            {
                RemovePlayfieldObject(myObject.gameObject, false);
            }
            else
            {
                #region New Pool Logic
                myObject.gameObject.SetActive(false);
                #endregion
            }
        }
        else if (myObject.isItem)
        {
            Item thisItem = myObject.GetComponent<Item>();
            // Items are removed here by UID and itemID and from the item, money and weapon lists.
            gc.playfieldObjectDic.Remove(thisItem.UID);
            gc.itemDic.Remove(thisItem.itemID);
            gc.itemList.Remove(thisItem);
            gc.moneyList.Remove(thisItem);
            gc.weaponList.Remove(thisItem);
            if (gc.serverPlayer)
            {
                RemovePlayfieldObject(myObject.gameObject, false);
            }
            else
            {
                #region New Pool Logic
                myObject.gameObject.SetActive(false);
                #endregion
            }
        }
    }

    /// <summary>
    /// Removes an agent with a delay that depends on mode, and ignores agents that are already
    /// clean. Object agents and home-base agents are reset and moved to the end of their lists at
    /// once. A server in a loaded multiplayer level, or a loaded single-player level, marks the
    /// agent waitingToRemove and finishes the removal up to 10 or 5 seconds later. Any other state
    /// removes it at once through RemoveAgent2.
    /// </summary>
    public void RemoveAgent(Agent myAgent, bool callClientToRemove)
    {
        if (!myAgent.dirtyObject)
        {
            return;
        }
        if (myAgent.objectAgent)
        {
            ResetAgent(myAgent);
            #region New Pool Logic
            objectAgentList.Remove(myAgent);
            objectAgentList.Insert(objectAgentList.Count, myAgent);
            objectAgentListGo.Remove(myAgent.go);
            objectAgentListGo.Insert(objectAgentListGo.Count, myAgent.go);
            return;
            #endregion
        }
        if (gc.multiplayerMode && (gc.levelType == "HomeBase" || gc.justCameFromHomeBase))
        {
            ResetAgent(myAgent);
            #region New Pool Logic
            agentLocalList.Remove(myAgent);
            agentLocalList.Insert(agentLocalList.Count, myAgent);
            agentLocalListGo.Remove(myAgent.go);
            agentLocalListGo.Insert(agentLocalListGo.Count, myAgent.go);
            return;
            #endregion
        }
        if (gc.serverPlayer && gc.multiplayerMode && gc.loadComplete)
        {
            // waitingToRemove stops a second call from starting another wait. ResetAgent clears
            // the flag, which also makes a pending wait end without removing.
            if (!myAgent.waitingToRemove)
            {
                myAgent.waitingToRemove = true;
                if (callClientToRemove)
                {
                    // With callClientToRemove, the agent disappears through its status effects and
                    // clients are told by RPC; otherwise it is just deactivated on the server.
                    myAgent.statusEffects.Disappear(false, true);
                    myAgent.objectMult.CallRpcDisappearWarZoneSpecial();
                }
                else
                {
                    myAgent.go.SetActive(false);
                }
                StartCoroutine(WaitToRemoveAgent(myAgent));
            }
        }
        else if (!gc.multiplayerMode && !gc.levelTransitioning && gc.loadComplete)
        {
            if (!myAgent.waitingToRemove)
            {
                myAgent.waitingToRemove = true;
                // Single player: the agent disappears through its status effects, and the shorter
                // local wait then finishes the removal.
                myAgent.statusEffects.Disappear(false, true);
                StartCoroutine(WaitToRemoveAgentLocal(myAgent));
            }
        }
        else
        {
            RemoveAgent2(myAgent);
        }
    }

    /// <summary>
    /// Waits up to ten one-second steps, leaving early if the level stops being loaded or starts
    /// transitioning. The agent is then removed only if the level is still loaded, no transition is
    /// running and waitingToRemove is still set. Example: a transition after 3 seconds ends the
    /// loop and skips RemoveAgent2.
    /// </summary>
    IEnumerator WaitToRemoveAgent(Agent myAgent)
    {
        for(var i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(1f);
            if(!gc.loadComplete || gc.levelTransitioning)
            {
                break;
            }
        }
        if (gc.loadComplete && !gc.levelTransitioning)
        {
            if (myAgent.waitingToRemove)
            {
                RemoveAgent2(myAgent);
            }
        }
    }

    /// <summary>
    /// Same as WaitToRemoveAgent with a five-second limit; RemoveAgent uses it for single-player
    /// removals.
    /// </summary>
    IEnumerator WaitToRemoveAgentLocal(Agent myAgent)
    {
        for (var i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(1f);
            if (!gc.loadComplete || gc.levelTransitioning)
            {
                break;
            }
        }
        if (gc.loadComplete && !gc.levelTransitioning)
        {
            if (myAgent.waitingToRemove)
            {
                RemoveAgent2(myAgent);
            }
        }
    }

    /// <summary>
    /// Resets the agent and moves it and its GameObject to the end of the main lists, behind the
    /// in-use block.
    /// </summary>
    public void RemoveAgent2(Agent myAgent)
    {
        ResetAgent(myAgent);
        #region New Pool Logic
        agentList.Remove(myAgent);
        agentList.Insert(agentList.Count, myAgent);
        agentListGo.Remove(myAgent.go);
        agentListGo.Insert(agentListGo.Count, myAgent.go);
        #endregion
    }

    /// <summary>
    /// Resets the handed-out main agents and object agents. The bounds are copied first because
    /// ResetAgent lowers the iterators as it goes. objectAgentIterator is then forced to 0, while
    /// agentIterator falls only through ResetAgent's own decrements, which skip player agents and
    /// agents that are already clean.
    /// </summary>
    public void ResetPoolAgent()
    {
        #region New Pool Logic
        var myIterator = agentIterator;
        for(var i = 0; i < myIterator; i++)
        {
            try
            {
                ResetAgent(agentList[i]);
            }
            catch
            {
                Debug.LogError("Error in ResetPoolAgent: " + agentList[i]);
            }
        }

        myIterator = objectAgentIterator;
        for (var i = 0; i < myIterator; i++)
        {
            try
            {
                ResetAgent(objectAgentList[i]);
            }
            catch
            {
                Debug.LogError("Error in ResetPoolAgent2: " + objectAgentList[i]);
            }
        }

        // Only the object-agent counter is forced to zero here.
        objectAgentIterator = 0;
        #endregion
    }

    /// <summary>
    /// Returns the agents that belong to one streaming chunk. Wanderers are judged by where they
    /// stand now and everyone else by startingChunk. Agents that walked into another loaded chunk,
    /// or for which StreamingDontDisappear(false) is true, are kept. Reset agents move to the end
    /// of the pool in a second pass after the indexed scan, and then object agents that started in
    /// the chunk are reset and moved the same way.
    /// </summary>
    public void ResetPoolAgentChunk(int chunkID)
    {
        resettingPoolAgentChunk = true;
        var iterator = agentIterator;
        var myAgentChunkResetList = new List<Agent>();
        for (var i = 0; i < agentList.Count; i++)
        {
            try
            {
                var targetAgent = agentList[i];
                if (!targetAgent.objectAgent)
                {
                    var resetAgent = false;
                    var startingWander = false;
                    var doNotDisappear = false;
                    var wanderOverride = false;
                    // An agent counts as a wanderer when it has a nonzero startingChunkWander or
                    // WanderFar as its default goal.
                    if (targetAgent.startingChunkWander != 0 || targetAgent.defaultGoalCode == goalType.WanderFar)
                    {
                        startingWander = true;
                        // Only wanderers standing on a tile of this chunk are affected;
                        // GetTileData must return a tile for the agent's position.
                        if (gc.tileInfo.GetTileData(targetAgent.curPosition).chunkID == chunkID)
                        {
                            if (targetAgent.employer != null)
                            {
                                // The test passes unless both jobCode and jobBigCode are GoHere.
                                // An employed agent that passes is moved to a spot
                                // FindLocationNearLocation picks around its employer, with a spawn
                                // effect and sound, and continue skips its reset.
                                if (targetAgent.jobCode != jobType.GoHere || targetAgent.jobBigCode != jobType.GoHere)
                                {
                                    targetAgent.tr.position = gc.tileInfo.FindLocationNearLocation(targetAgent.employer.tr.position, targetAgent.employer, 0.32f, 0.96f, true, false);
                                    targetAgent.SpawnParticleEffect("Spawn", targetAgent.tr.position);
                                    gc.audioHandler.Play(targetAgent, "SpawnOnClients");
                                    doNotDisappear = true;
                                    continue;
                                }
                            }
                            // Otherwise the wanderer is reset, and its home is rebound to this
                            // chunk and its current position, with originalSpawnerPos taken from
                            // the tile coordinates GetTileData32 returns.
                            resetAgent = true;
                            targetAgent.startingChunkWander = chunkID;
                            targetAgent.originalPosReal = targetAgent.curPosition;
                            TileData newTileData = gc.tileInfo.GetTileData32(targetAgent.curPosition);
                            targetAgent.originalSpawnerPos = new Vector2(newTileData.posX, newTileData.posY);
                        }
                    }

                    // Non-wanderers that started in this chunk but now stand in a loaded tilemap
                    // with a different chunkID are marked doNotDisappear, so an agent that walked
                    // into another loaded chunk is not removed along with its starting chunk.
                    if (!startingWander && targetAgent.curTileData != null)
                    {
                        Vector2 myWorldChunk = gc.saveLoadStreaming.GetChunkWorldDataPos(targetAgent.curPosition);
                        int chunkWorldX = (int)myWorldChunk.x;
                        int chunkWorldY = (int)myWorldChunk.y;
                        for (var o = 0; o < gc.streamingWorldController.tilemaps.Count; o++)
                        {
                            Vector2 streamingChunkTilemapWorldChunkPos = gc.streamingWorldController.tilemaps[o].worldChunkPos;
                            Vector2 streamingChunkTilemapPos = gc.streamingWorldController.tilemaps[o].chunk.transform.position;
                            if (streamingChunkTilemapWorldChunkPos == new Vector2(chunkWorldX, chunkWorldY) && targetAgent.startingChunk == chunkID && gc.streamingWorldController.tilemaps[o].chunkID != chunkID)
                            {
                                doNotDisappear = true;
                                Debug.LogError("Don't disappear: " + targetAgent);
                                break;
                            }
                        }
                    }
                    // Reset when the agent started here and is not a wanderer, or when the
                    // wanderer branch chose it, unless it was kept above. StreamingDontDisappear
                    // then gets the final say.
                    if (((targetAgent.startingChunk == chunkID && !startingWander) || resetAgent) && !doNotDisappear)
                    {
                        if (!targetAgent.StreamingDontDisappear(wanderOverride))
                        {
                            // World data is saved and collision turned back on before the reset
                            // reverts the agent's state.
                            targetAgent.CheckSaveWorldData();
                            targetAgent.brainUpdate.TurnOnCollision();
                            ResetAgent(targetAgent);
                            myAgentChunkResetList.Add(targetAgent);
                        }
                    }
                }
            }
            catch
            {
                Debug.LogError("Error in ResetPoolAgentChunk: " + agentList[i]);
            }
        }
        #region New Pool Logic
        // Second pass: the reset agents and their GameObjects move to the end of both parallel
        // lists, behind the in-use block.
        for (var i = 0; i < myAgentChunkResetList.Count; i++)
        {
            agentList.Remove(myAgentChunkResetList[i]);
            agentList.Insert(agentList.Count, myAgentChunkResetList[i]);
            agentListGo.Remove(myAgentChunkResetList[i].go);
            agentListGo.Insert(agentListGo.Count, myAgentChunkResetList[i].go);
            // ResetAgent already takes the agent out of gc.agentList in streaming worlds, so the
            // Contains check avoids a second removal pass.
            if (gc.agentList.Contains(myAgentChunkResetList[i]))
            {
                ResetAgentRemoveFromLists(myAgentChunkResetList[i]);
            }
        }

        var myObjectAgentIterator = objectAgentIterator;
        #endregion
        var objectAgentResetList = new List<Agent>();
        for (var i = 0; i < objectAgentList.Count; i++)
        {
            try
            {
                var targetAgent = objectAgentList[i];
                // Object agents are matched on startingChunk alone, with none of the keep rules
                // used for regular agents.
                if (targetAgent.startingChunk == chunkID)
                {
                    ResetAgent(targetAgent);
                    objectAgentResetList.Add(targetAgent);
                }
            }
            catch
            {
                Debug.LogError("Error in ResetPoolAgentChunk2: " + objectAgentList[i]);
            }
        }
        #region New Pool Logic
        for (var i = 0; i < objectAgentResetList.Count; i++)
        {
            objectAgentList.Remove(objectAgentResetList[i]);
            objectAgentList.Insert(objectAgentList.Count, objectAgentResetList[i]);
            objectAgentListGo.Remove(objectAgentResetList[i].go);
            objectAgentListGo.Insert(objectAgentListGo.Count, objectAgentResetList[i].go);
        }
        #endregion
        resettingPoolAgentChunk = false;
    }

    /// <summary>
    /// Drops an agent from the game-wide dictionaries, agent lists and quest lists, by UID, by
    /// agentID and by reference.
    /// </summary>
    public void ResetAgentRemoveFromLists(Agent myAgent)
    {
        gc.playfieldObjectDic.Remove(myAgent.UID);
        gc.agentDic.Remove(myAgent.agentID);
        gc.agentList.Remove(myAgent);
        gc.activeBrainAgentList.Remove(myAgent);
        gc.activeBrainAgentListIDs.Remove(myAgent.agentID);
        gc.agentFixedUpdateList.Remove(myAgent);
        gc.lastSawAgentList.Remove(myAgent);
        gc.deadAgentList.Remove(myAgent);
        gc.quests.RemoveAgentFromQuestLists(myAgent);
        gc.quests.bigQuestObjectList.Remove(myAgent);
    }

    /// <summary>
    /// Resets the handed-out home-base agents. The bound is copied because ResetAgent lowers
    /// agentLocalIterator while in home-base multiplayer. There is no try/catch here, so an
    /// exception from one agent ends the loop.
    /// </summary>
    public void ResetLocalPoolAgent()
    {
        #region New Pool Logic
        var myIterator = agentLocalIterator;
        for (var i = 0; i < myIterator; i++)
        {
            ResetAgent(agentLocalList[i]);
        }
        #endregion
    }

    /// <summary>
    /// Returns an agent to an idle state. waitingToRemove is cleared before the dirtyObject check,
    /// so even an agent that is already clean loses any pending timed removal. Object agents are
    /// only deactivated and reverted. Other agents are reverted, re-enabled and moved to (-100,
    /// -100) and have their coroutines stopped; in streaming worlds their attachments are torn down
    /// too. Their pool iterator drops for non-players, and the agent may also be unspawned from the
    /// network or removed from the game-wide lists.
    /// </summary>
    public void ResetAgent(Agent myAgent)
    {
        myAgent.waitingToRemove = false;
        if (!myAgent.dirtyObject)
        {
            return;
        }
        myAgent.dirtyObject = false;
        #region New Pool Logic
        if (myAgent.objectAgent)
        {
            myAgent.gameObject.SetActive(false);
            myAgent.RevertAllVars();
            // Object agents lower objectAgentIterator by one, with 0 as the floor.
            if (objectAgentIterator > 0)
            {
                objectAgentIterator--;
            }
        }
        else
        {
            // Raised for the length of the reset and lowered again at the end of this method.
            myAgent.revertingAgent = true;
            // Player agents, whose isPlayer is not 0, stay active; only non-players are
            // deactivated.
            if (myAgent.isPlayer == 0)
            {
                myAgent.gameObject.SetActive(false);
            }
            // Streaming-only teardown of fire, danger, quest markers, talk text, state indicator,
            // health bar, status texts and info panels linked to this agent.
            if (gc.streamingWorld)
            {
                if (myAgent.fire != null && !myAgent.fire.destroying)
                {
                    myAgent.fire.agentDestroyed = true;
                    myAgent.fire.timeLeft = 0;
                    myAgent.fire.DestroyMe();
                }
                try
                {
                    if (myAgent.danger != null)
                    {
                        myAgent.danger.DestroyLate();
                    }
                }
                catch
                {
                    Debug.LogError("Destroy Danger Error: " + myAgent);
                }
                if (myAgent.questObjectMarker != null)
                {
                    try
                    {
                        myAgent.questObjectMarker.StartCoroutine(myAgent.questObjectMarker.DestroyLate());
                    }
                    catch
                    {
                    }
                }
                if (myAgent.nonQuestObjectMarker != null)
                {
                    if (gc.streamingWorld)
                    {
                        myAgent.nonQuestObjectMarker.DestroyStreaming(false);
                    }
                    else
                    {
                        Destroy(myAgent.nonQuestObjectMarker);
                    }
                }
                if (myAgent.talkText != null)
                {
                    myAgent.talkText.DestroyMe();
                }
                if (myAgent.stateIndicator != null)
                {
                    myAgent.stateIndicator.StateIndicatorOff();
                }
                if (myAgent.agentHealthBar != null)
                {
                    myAgent.agentHealthBar.DestroyMe();
                }
                for (var i = 0; i < gc.statusTextList.Count; i++)
                {
                    if (gc.statusTextList[i].playfieldObject == myAgent)
                    {
                        gc.statusTextList[i].DestroyMe();
                    }
                }
                for (var i = 0; i < gc.objectInfoList.Count; i++)
                {
                    if (gc.objectInfoList[i].playfieldObject == myAgent)
                    {
                        gc.objectInfoList[i].DestroyMe();
                    }
                }
                // Any agent whose opponent has this agent's agentID gets its opponent cleared.
                for (var i = 0; i < gc.agentList.Count; i++)
                {
                    Agent queuedAgent = gc.agentList[i];
                    if (queuedAgent.hasOpponent && queuedAgent.opponent.agentID == myAgent.agentID)
                    {
                        queuedAgent.SetOpponent(null);
                    }
                }
                if (myAgent.extraLight != null)
                {
                    Destroy(myAgent.extraLight);
                }
                if (myAgent.hasProtector)
                {
                    myAgent.protectingAgent.hasProtector = false;
                }
                // Stops and clears the status effects' destroySoonCoroutine, so it cannot fire on
                // the agent after it has gone back to the pool.
                if (myAgent.statusEffects.destroySoonCoroutine != null)
                {
                    myAgent.statusEffects.StopCoroutine(myAgent.statusEffects.destroySoonCoroutine);
                    myAgent.statusEffects.destroySoonCoroutine = null;
                }
                if (myAgent.questObjectMarker != null)
                {
                    Destroy(myAgent.questObjectMarker);
                }
                if (myAgent.nonQuestObjectMarker != null)
                {
                    Destroy(myAgent.nonQuestObjectMarker);
                }
            }
            // After RevertAllVars the gun, melee, colliders, hitboxes, item collider, sprite and
            // shadow are switched back on, so the next SpawnAgent gets a fully enabled agent.
            myAgent.RevertAllVars();
            myAgent.gun.enabled = true;
            myAgent.melee.enabled = true;
            myAgent.bulletsCanPass = false;
            myAgent.meleeCanPass = false;
            myAgent.FindSpeed();
            // An agent that fell into a hole is taken off it, its hole flags are cleared, and its
            // whole-body animation is set to Dead.
            if (myAgent.FellInHole())
            {
                myAgent.SetOverHole(false);
                myAgent.fellInHole = false;
                myAgent.fellInHoleLocal = false;
                myAgent.fellInHoleWhileDead = false;
                myAgent.agentHitboxScript.PlayWholeBodyAnim("Dead");
            }
            if (myAgent.lightReal != null)
            {
                myAgent.lightReal.tr.localPosition = new Vector3(0, 0, 1);
                myAgent.lightReal.gameObject.SetActive(true);
            }
            myAgent.EnableColliderIfPossible();
            myAgent.EnableHitboxes(true);
            myAgent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
            if (!gc.consoleVersion)
            {
                myAgent.EnableMouseboxes(true);
            }
            myAgent.agentSpriteTransform.gameObject.SetActive(true);
            myAgent.agentHitboxScript.shadowGO.SetActive(true);
            // Only the first ParticleEffect found among the agent's children is recycled, and any
            // failure is swallowed.
            ParticleEffect myParticle = myAgent.tr.GetComponentInChildren<ParticleEffect>();
            if (myParticle != null)
            {
                try
                {
                    myParticle.gameObject.Recycle();
                }
                catch
                {
                }
            }
            // Moved to (-100, -100) keeping its z, unless a level transition is running.
            if (!gc.levelTransitioning)
            {
                myAgent.tr.position = new Vector3(-100, -100, myAgent.tr.position.z);
            }
            gc.tileInfo.DirtyWalls();
            myAgent.agentHitboxScript.wholeBodyMode = 1;
            // Coroutines are stopped on each component separately, because StopAllCoroutines only
            // affects the MonoBehaviour it is called on.
            myAgent.StopAllCoroutines();
            myAgent.objectMult.StopAllCoroutines();
            myAgent.objectMultAgent.StopAllCoroutines();
            myAgent.inventory.StopAllCoroutines();
            myAgent.melee.StopAllCoroutines();
            if (myAgent.hasSpecialInvDatabase && myAgent.specialInvDatabase != null)
            {
                myAgent.specialInvDatabase.StopAllCoroutines();
            }
            myAgent.relationships.StopAllCoroutines();
            myAgent.movement.StopAllCoroutines();
            myAgent.brainUpdate.StopAllCoroutines();
            // hasSetup is cleared before SetupBodyStrings, so the body setup runs again for the
            // next use.
            myAgent.agentHitboxScript.hasSetup = false;
            myAgent.agentHitboxScript.SetupBodyStrings();
            // Non-player agents have their network observers cleared and rebuilt the same way as
            // objects in ResetObjectReal.
            if (myAgent.isPlayer == 0)
            {
                myAgent.objectMultAgent.playersObserving.Clear();
                myAgent.objectMultAgent.clearObservers = true;
                myAgent.objectMultAgent.networkIdentity.RebuildObservers(true);
                myAgent.objectMultAgent.clearObservers = false;
            }
            // The agent is dropped from each level chunk's importantObjects, except during level
            // transitions.
            if (!gc.levelTransitioning)
            {
                for (int j = 0; j < gc.loadLevel.levelChunks.Count; j++)
                {
                    for (int k = 0; k < gc.loadLevel.levelChunks[j].importantObjects.Count; k++)
                    {
                        if (myAgent == gc.loadLevel.levelChunks[j].importantObjects[k])
                        {
                            gc.loadLevel.levelChunks[j].importantObjects.Remove(myAgent);
                            break;
                        }
                    }
                }
            }
            // The pool iterator drops by one for non-players only, with 0 as the floor. Home-base
            // multiplayer lowers agentLocalIterator; every other mode lowers agentIterator.
            if (myAgent.isPlayer == 0)
            {
                if (gc.multiplayerMode && (gc.levelType == "HomeBase" || gc.justCameFromHomeBase))
                {
                    if (agentLocalIterator > 0)
                    {
                        agentLocalIterator--;
                    }
                }
                else
                {
                    if (agentIterator > 0)
                    {
                        agentIterator--;
                    }
                }
            }
            var needToDestroy = false;
            // On a multiplayer server, non-player agents are unspawned from the network. Clients
            // and player agents, and every agent in a streaming world, instead leave the game-wide
            // lists below.
            if (gc.multiplayerMode && gc.serverPlayer && myAgent.isPlayer == 0)
            {
                NetworkServer.UnSpawn(myAgent.go);
            }
            else if (!gc.serverPlayer || myAgent.isPlayer != 0)
            {
                needToDestroy = true;
            }
            if (gc.streamingWorld)
            {
                needToDestroy = true;
            }
            if (needToDestroy)
            {
                // Only agents still in gc.agentList are taken out, and the quest lists are left
                // alone during level transitions.
                if (gc.agentList.Contains(myAgent))
                {
                    if (myAgent.melee != null)
                    {
                        gc.playfieldObjectDic.Remove(myAgent.melee.UID);
                    }
                    gc.agentDic.Remove(myAgent.agentID);
                    gc.agentDicWithBackups.Remove(myAgent.agentID);
                    gc.agentList.Remove(myAgent);
                    gc.agentListWithBackups.Remove(myAgent);
                    gc.activeBrainAgentList.Remove(myAgent);
                    gc.activeBrainAgentListIDs.Remove(myAgent.agentID);
                    gc.agentFixedUpdateList.Remove(myAgent);
                    gc.deadAgentList.Remove(myAgent);
                    gc.lastSawAgentList.Remove(myAgent);
                    if (!gc.levelTransitioning)
                    {
                        gc.quests.RemoveAgentFromQuestLists(myAgent);
                        gc.quests.bigQuestObjectList.Remove(myAgent);
                    }
                }
            }
            myAgent.revertingAgent = false;
            #endregion
        }
    }
    #endregion
    #region Items/Fire/Gas
    /// <summary>
    /// Hides an item or object at once and finishes its removal up to ten seconds later. Items are
    /// switched to the Clear sprite first. On the server with callClientToRemove, clients get the
    /// disappear RPC. Objects with any other tag only get the delayed removal.
    /// </summary>
    public void RemovePlayfieldObject(GameObject obj, bool callClientToRemove)
    {
        if (obj.CompareTag("Item"))
        {
            Item thisItem = obj.GetComponent<Item>();
            thisItem.spriteName = "Clear";
            thisItem.itemImageReal.SetSprite("Clear");
            obj.SetActive(false);
            if (gc.serverPlayer && callClientToRemove)
            {
                obj.GetComponent<ObjectMultPlayfield>().CallRpcDisappearWarZoneSpecial();
            }
        }
        else if (obj.CompareTag("ObjectReal"))
        {
            ObjectReal thisObjectReal = obj.GetComponent<ObjectReal>();
            obj.SetActive(false);
            if (gc.serverPlayer && callClientToRemove)
            {
                obj.GetComponent<ObjectMultPlayfield>().CallRpcDisappearWarZoneSpecial();
            }
        }
        StartCoroutine(WaitToRemovePlayfieldObject(obj));
    }

    /// <summary>
    /// Unlike the agent waits, removal here happens whether or not the loop ended early. Objects
    /// get RemoveMe, everything else goes to ObjectPool.RecycleLate, and any exception is
    /// swallowed.
    /// </summary>
    IEnumerator WaitToRemovePlayfieldObject(GameObject obj)
    {
        for(var i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(1f);
            if(!gc.loadComplete || gc.levelTransitioning)
            {
                break;
            }
        }
        try
        {
            if (obj.CompareTag("ObjectReal"))
            {
                ObjectReal thisObjectReal = obj.GetComponent<ObjectReal>();
                thisObjectReal.RemoveMe();
            }
            else
            {
                ObjectPool.RecycleLate(obj);
            }
        }
        catch
        {
        }
    }
    #endregion
    #region SpawnObject Hooks
    #region Client Functions
    #region Spawning
    /// <summary>
    /// UNet spawn handler for agents: the client takes an agent from its pool at the position the
    /// server sent. It returns null while quitting to the main menu or outside multiplayer.
    /// </summary>
    public GameObject SpawnAgentClient(Vector3 position, NetworkHash128 assetId)
    {
        if (!gc.loadLevel.quittingToMainMenu && gc.multiplayerMode)
        {
            GameObject returnObject = SpawnAgent("", position);
            return returnObject;
        }
        else
        {
            Debug.LogError("Tried to spawn Agent after disconnect");
            return null;
        }
    }

    /// <summary>
    /// UNet unspawn handler for agents. Agents with a nonzero playerColor are destroyed outright
    /// instead of going back to a pool; other agents go through DestroyMe only while they are still
    /// active.
    /// </summary>
    public void UnSpawnAgentClient(GameObject spawned)
    {
        if (!gc.loadLevel.quittingToMainMenu)
        {
            var myAgent = spawned.GetComponent<Agent>();
            if (myAgent.playerColor != 0)
            {
                Destroy(spawned);
            }
            else
            {
                if (spawned.activeSelf)
                {
                    myAgent.DestroyMe();
                }
            }
        }
    }

    /// <summary>
    /// Item spawn handler: the item comes from the itemPrefab Spawn call, starts with the Clear
    /// sprite, and runs RecycleAwakeClient at the end of the frame through SetupItem.
    /// </summary>
    public GameObject SpawnItemClient(Vector3 position, NetworkHash128 assetId)
    {
        if (!gc.loadLevel.quittingToMainMenu && gc.multiplayerMode)
        {
            GameObject itemGo = gc.spawnerMain.itemPrefab.Spawn(position).gameObject;
            Item myItem = itemGo.GetComponent<Item>();
            myItem.itemImageReal.SetSprite("Clear");
            StartCoroutine(SetupItem(myItem));
            return itemGo;
        }
        else
        {
            Debug.LogError("Tried to spawn Item after disconnect");
            return null;
        }
    }

    /// <summary>
    /// Delays RecycleAwakeClient to the end of the current frame, after the spawn handler has
    /// already returned the item.
    /// </summary>
    IEnumerator SetupItem(Item myItem)
    {
        yield return new WaitForEndOfFrame();
        myItem.RecycleAwakeClient();
    }

    /// <summary>
    /// Only active items are sent through DestroyMe.
    /// </summary>
    public void UnSpawnItemClient(GameObject spawned)
    {
        if (!gc.loadLevel.quittingToMainMenu)
        {
            if (spawned.activeSelf)
            {
                spawned.GetComponent<Item>().DestroyMe();
            }
        }
    }

    /// <summary>
    /// Factory objects use the item setup: they are read as Item components and go through
    /// SetupItem.
    /// </summary>
    public GameObject SpawnFactoryObjectClient(Vector3 position, NetworkHash128 assetId)
    {
        if (!gc.loadLevel.quittingToMainMenu && gc.multiplayerMode)
        {
            GameObject itemGo = gc.spawnerMain.factoryObjectPrefab.Spawn(position).gameObject;
            Item myItem = itemGo.GetComponent<Item>();
            myItem.itemImageReal.SetSprite("Clear");
            StartCoroutine(SetupItem(myItem));
            return itemGo;
        }
        else
        {
            Debug.LogError("Tried to spawn FactoryObject after disconnect");
            return null;
        }
    }

    private IEnumerator Testt5(GameObject myObject)
    {
        yield return null;
        Debug.LogError("SPAWN ITEM: " + myObject + " - " + myObject.GetComponent<NetworkIdentity>().netId);
    }

    public void UnSpawnFactoryObjectClient(GameObject spawned)
    {
        if (!gc.loadLevel.quittingToMainMenu)
        {
            if (spawned.activeSelf)
            {
                spawned.GetComponent<Item>().DestroyMe();
            }
        }
    }

    /// <summary>
    /// Fire spawn handler: same pattern as items, with RecycleAwakeClient delayed to the end of the
    /// frame through SetupFire.
    /// </summary>
    public GameObject SpawnFireClient(Vector3 position, NetworkHash128 assetId)
    {
        if (!gc.loadLevel.quittingToMainMenu && gc.multiplayerMode)
        {
            Debug.Log("SpawnFireClient: " + position + " - " + assetId);
            GameObject fireGo = gc.spawnerMain.firePrefab.Spawn(position).gameObject;
            Fire myFire = fireGo.GetComponent<Fire>();
            StartCoroutine(SetupFire(myFire));
            return fireGo;
        }
        else
        {
            Debug.LogError("Tried to spawn Fire after disconnect");
            return null;
        }
    }

    IEnumerator SetupFire(Fire myFire)
    {
        yield return new WaitForEndOfFrame();
        myFire.RecycleAwakeClient();
    }

    /// <summary>
    /// Unlike agents and items, fire and gas get DestroyMe whether or not they are active.
    /// </summary>
    public void UnSpawnFireClient(GameObject spawned)
    {
        if (!gc.loadLevel.quittingToMainMenu)
        {
            spawned.GetComponent<Fire>().DestroyMe();
        }
    }

    /// <summary>
    /// Gas spawn handler: same pattern as fire, with setup delayed through SetupGas.
    /// </summary>
    public GameObject SpawnGasClient(Vector3 position, NetworkHash128 assetId)
    {
        if (!gc.loadLevel.quittingToMainMenu && gc.multiplayerMode)
        {
            GameObject gasGo = gc.spawnerMain.gasPrefab.Spawn(position).gameObject;
            Gas myGas = gasGo.GetComponent<Gas>();
            StartCoroutine(SetupGas(myGas));
            return gasGo;
        }
        else
        {
            Debug.LogError("Tried to spawn Gas after disconnect");
            return null;
        }
    }

    IEnumerator SetupGas(Gas myGas)
    {
        yield return new WaitForEndOfFrame();
        myGas.RecycleAwakeClient();
    }

    public void UnSpawnGasClient(GameObject spawned)
    {
        if (!gc.loadLevel.quittingToMainMenu)
        {
            spawned.GetComponent<Gas>().DestroyMe();
        }
    }

    /// <summary>
    /// Finds the prefab in objectRealAssetIDDic by the asset id string, which throws for ids not
    /// registered in Start, and spawns it from the pool named after the prefab.
    /// </summary>
    public GameObject SpawnObjectRealClient(Vector3 position, NetworkHash128 assetId)
    {
        if (!gc.loadLevel.quittingToMainMenu && gc.multiplayerMode)
        {
            GameObject myPrefab = objectRealAssetIDDic[assetId.ToString()];
            GameObject returnObject = SpawnObjectReal(myPrefab.name, myPrefab, position);
            return returnObject;
        }
        else
        {
            Debug.LogError("Tried to spawn ObjectReal after disconnect");
            return null;
        }
    }

    /// <summary>
    /// Returns the object through RemoveObjectReal unless its objectName is empty. That path looks
    /// the name up in objectRealPoolDic, so the name must be a pool key there.
    /// </summary>
    public void UnSpawnObjectRealClient(GameObject spawned)
    {
        if (!gc.loadLevel.quittingToMainMenu)
        {
            ObjectReal myObjectReal = spawned.GetComponent<ObjectReal>();
            if (myObjectReal.objectName != "")
            {
                RemoveObjectReal(myObjectReal);
            }
        }
    }
    #endregion
    #endregion
    #endregion
    #endregion
}
