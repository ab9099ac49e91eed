/*
 * Holds the state of a world that is streamed in as 16x16 chunks. It keeps a grid of chunk
 * descriptors, queues and sentinel positions for loading and destroying chunks, and pools of
 * inactive objects made ahead of time. Awake gets the shared controller and resources, resets all
 * state through RevertAllVars, seeds and runs world generation, and builds the pools. Pool
 * building finishes in a coroutine that waits on other systems and then pre-spawns walls in time
 * slices. Chunks get small recycled IDs from 1 to 255; in multiplayer the server stores each ID
 * under an "x,y" key so a chunk position keeps its ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public partial class StreamingWorld : MonoBehaviour
{
    /// <summary>
    /// Shared game controller and resource singletons, read in Awake; almost every method here
    /// reaches other systems through gc.
    /// </summary>
    GameController gc;
    GameResources gr;

    /// <summary>
    /// Prefabs for the four tilemap pools that SetupPool fills (40 normal, 15 of each long kind, 15
    /// large).
    /// </summary>
    public GameObject tilemapsStreamingPrefab;
    public GameObject tilemapsStreamingPrefabLong0;
    public GameObject tilemapsStreamingPrefabLong1;
    public GameObject tilemapsStreamingPrefabLarge;

    public bool setupInitialChunks;
    public bool quickLoadChunks;

    public bool didSpawn;

    public bool spawningStreamingObjectReal;

    public List<int> playerPrevPosX;
    public List<int> playerPrevPosY;

    /// <summary>
    /// Last chunk ID handed out by GetChunkID; it cycles through 1 to 255 and starts at 1 after
    /// RevertAllVars.
    /// </summary>
    public int chunkIDTotal;
    public int curLoadingChunkID;

    public List<int> playerMostRecentChunkX;
    public List<int> playerMostRecentChunkY;
    public List<Vector2> loadChunkQueue;
    public List<Vector2> loadChunksAroundPositionQueue;
    public List<Vector2> destroyChunkQueue;
    public List<Vector2> destroyChunkQueueTempPos;

    /// <summary>
    /// These positions use (-99999, -99999) as "none" after RevertAllVars.
    /// </summary>
    public Vector2 loadingChunk;
    public Vector2 destroyingChunk;
    public Chunk destroyingChunkReal;
    public Vector2 removeAfterLoad;

    public List<Chunk> chunksLoaded;
    public List<StreamingTilemaps> tilemaps;
    public List<StreamingTilemaps> tilemapsLarge;
    public List<StreamingTilemaps> tilemapsLong0;
    public List<StreamingTilemaps> tilemapsLong1;
    public List<StreamingTilemaps> removedTilemaps;
    public List<StreamingTileArray> tileArrays;
    public List<StreamingTileArray> tileArrayPool;
    public List<Vector2> worldChunkPositions;
    public StreamingTilemaps curStreamingTilemaps;
    /// <summary>
    /// Chunk descriptors indexed [x, y]; RevertAllVars always allocates 160x160, but without world
    /// generation it fills only the 32x32 corner.
    /// </summary>
    public WorldChunk[,] worldChunks;

    public bool settingUpTiles;

    public int chunkSizeX;
    public int chunkSizeY;
    /// <summary>
    /// Chunk size plus one tile on each side: 16 becomes 18.
    /// </summary>
    public int chunkSizeXextended;
    public int chunkSizeYextended;
    public bool smallTest;


    /// <summary>
    /// Parallel lists: the position at index i belongs to the chunk ID at index i, which
    /// StreamingLoaded relies on for clients.
    /// </summary>
    public List<int> clientLoadedChunkIDs;
    public List<Vector2> clientLoadedChunkPositions;


    public List<StreamingTilemaps> buildList;

    public int tilemapNormalIterator;
    /// <summary>
    /// Each count field grows by one for every object SetupPool adds to the matching list.
    /// </summary>
    public int tilemapNormalCount;
    public List<GameObject> tilemapNormalList;

    public int tilemapLong0Iterator;
    public int tilemapLong0Count;
    public List<GameObject> tilemapLong0List;

    public int tilemapLong1Iterator;
    public int tilemapLong1Count;
    public List<GameObject> tilemapLong1List;

    public int tilemapLargeIterator;
    public int tilemapLargeCount;
    public List<GameObject> tilemapLargeList;

    public int leashIterator;
    public int leashCount;
    public List<GameObject> leashList;

    public int chunkObjectIterator;
    public int chunkObjectCount;

    public int ownerPropertyCount;
    public int ownerPropertyIterator;


    public int questMarkerCount;
    public int questMarkerIterator;
    public int questMarkerSmallCount;
    public int questMarkerSmallIterator;
    public int questMarkerTextCount;
    public int questMarkerTextIterator;

    public int lightRealCount;
    public int lightRealIterator;
    public int lightReal2Count;
    public int lightReal2Iterator;
    public int shadowCount;
    public int shadowIterator;
    public int shadowMaterialCount;
    public int shadowMaterialIterator;
    public int streamingTileArrayPoolCount;
    public int streamingTileArrayPoolIterator;

    public List<GameObject> chunkObjectList;

    public List<GameObject> ownerPropertyList;

    public List<GameObject> questMarkerList;
    public List<GameObject> questMarkerSmallList;
    public List<GameObject> questMarkerTextList;
    public List<GameObject> lightRealList;
    public List<GameObject> lightReal2List;
    public List<tk2dSprite> shadowList;
    public List<Material> shadowMaterialList;


    public List<Vector2> barsList;
    public List<Vector2> barbedWireList;
    public List<Vector2> curBarsList;
    public List<Vector2> curBarbedWireList;
    public List<Vector2>[] specificBarsList;
    public List<Vector2>[] specificBarbedWireList;

    /// <summary>
    /// Plain world coordinates; AdjustZ and the camera depth are derived from the y of such
    /// positions.
    /// </summary>
    public Vector2 playerCurWorldPos; // the physical position of the player


    public List<SpawnerBasic> spawnerListWalls;
    public List<SpawnerBasic> spawnerListFloors;
    public List<SpawnerBasic> spawnerListLights;
    public List<SpawnerBasic> spawnerListOther;
    public List<Vector2> spawnerListOtherPositions;


    /// <summary>
    /// Read by SetupPool2 right after each pre-spawn SpawnWall call to choose how many more walls
    /// to pre-spawn.
    /// </summary>
    public int curWallType;

    public int streamingChunkObjectID;
    public int streamingChunkObjectIDScattered;
    public int streamingNoChunkObjectID;

    public bool usePools;
    public bool useWorldGen;
    public bool settingUpPools;
    public bool spawningScatteredObjects;
    public bool expandChunkArea;

    public bool settingUpChunksAroundPosition;

    public WorldChunk curWorldChunk;


    public bool completedFirstChunkChanges;

    public int consecutiveNChanges;
    public int consecutiveSChanges;
    public int consecutiveEChanges;
    public int consecutiveWChanges;

    int tempRemoveX;
    int tempRemoveY;

    /// <summary>
    /// Unity calls this once before any Start. RevertAllVars runs first so the chunk grid and every
    /// list exist before generation and pooling use them.
    /// </summary>
    void Awake()
    {
        gc = GameController.gameController;
        gr = GameResources.gameResources;

        useWorldGen = true;

        expandChunkArea = false;

        RevertAllVars();

        if (gc.streamingWorld && useWorldGen)
        {
            // A fixed string hash, so the same seed string lays out the same world on every start and machine.
            gc.loadLevel.randomSeedNum = LoadLevel.SeedHash(gc.seedString);
            // A seed string of "abc" gets a fixed seed number in place of its hash.
            if (gc.seedString == "abc")
            {
                gc.loadLevel.randomSeedNum = 96354;
            }
            gc.loadLevel.randomSeedLetter = gc.seedString;
            // Seeds UnityEngine.Random before the two generator calls, so any use of it inside
            // them repeats for a given seed.
            Random.InitState(gc.loadLevel.randomSeedNum);

            gc.streamingGen.CreateInitialMap("Main");
            gc.streamingGen.FillMapChunks("Main");

        }

        // Pools are built only for streaming worlds; a streaming world without world generation is
        // also marked as the small test layout.
        if (gc.streamingWorld)
        {
            usePools = true;
            if (usePools)
            {
                SetupPool();
            }

            if (!useWorldGen)
            {
                smallTest = true;
            }
        }
    }



    /// <summary>
    /// Returns every streaming field to its starting state: empty lists, sentinel positions and a
    /// freshly filled chunk grid. Awake calls it before generation and pooling.
    /// </summary>
    public void RevertAllVars()
    {
        didSpawn = false;
        spawningStreamingObjectReal = false;

        chunkIDTotal = 1;
        // Sentinel meaning no chunk is loading; it is far outside the 1 to 255 range GetChunkID
        // hands out.
        curLoadingChunkID = -999999;

        loadChunkQueue = new List<Vector2>();
        loadChunksAroundPositionQueue = new List<Vector2>();

        destroyChunkQueue = new List<Vector2>();
        destroyChunkQueueTempPos = new List<Vector2>();

        loadingChunk = new Vector2(-99999, -99999);
        destroyingChunk = new Vector2(-99999, -99999);

        destroyingChunkReal = null;


        removeAfterLoad = new Vector2(-99999, -99999);

        playerPrevPosX = new List<int>();
        playerPrevPosY = new List<int>();

        playerMostRecentChunkX = new List<int>();
        playerMostRecentChunkY = new List<int>();


        // Four slots in each list, indexes 0 to 3; previous positions start at 4 and most recent
        // chunks at the -99999 sentinel.
        for (int i = 0; i < 4; i++)
        {
            playerPrevPosX.Add(4);
            playerPrevPosY.Add(4);

            playerMostRecentChunkX.Add(-99999);
            playerMostRecentChunkY.Add(-99999);
        }


        chunksLoaded = new List<Chunk>();
        tilemaps = new List<StreamingTilemaps>();
        tilemapsLarge = new List<StreamingTilemaps>();
        tilemapsLong0 = new List<StreamingTilemaps>();
        tilemapsLong1 = new List<StreamingTilemaps>();
        removedTilemaps = new List<StreamingTilemaps>();
        tileArrays = new List<StreamingTileArray>();
        tileArrayPool = new List<StreamingTileArray>();
        worldChunkPositions = new List<Vector2>();

        curWorldChunk = null;


        chunkSizeX = 0;
        chunkSizeY = 0;
        chunkSizeXextended = 0;
        chunkSizeYextended = 0;




        clientLoadedChunkIDs = new List<int>();
        clientLoadedChunkPositions = new List<Vector2>();

        tilemapNormalList = new List<GameObject>();

        tilemapLong0List = new List<GameObject>();

        tilemapLong1List = new List<GameObject>();

        tilemapLargeList = new List<GameObject>();

        leashList = new List<GameObject>();

        chunkObjectList = new List<GameObject>();


        spawnerListWalls = new List<SpawnerBasic>();
        spawnerListFloors = new List<SpawnerBasic>();
        spawnerListLights = new List<SpawnerBasic>();
        spawnerListOther = new List<SpawnerBasic>();
        spawnerListOtherPositions = new List<Vector2>();

        ownerPropertyList = new List<GameObject>();


        questMarkerList = new List<GameObject>();
        questMarkerSmallList = new List<GameObject>();
        questMarkerTextList = new List<GameObject>();

        lightRealList = new List<GameObject>();

        lightReal2List = new List<GameObject>();

        shadowList = new List<tk2dSprite>();

        shadowMaterialList = new List<Material>();



        barsList = new List<Vector2>();
        barbedWireList = new List<Vector2>();

        curBarsList = new List<Vector2>();
        curBarbedWireList = new List<Vector2>();

        // One bars list and one barbed wire list for each of the same four indexes.
        specificBarsList = new List<Vector2>[4];
        specificBarbedWireList = new List<Vector2>[4];
        for (int i = 0; i < 4; i++)
        {
            specificBarsList[i] = new List<Vector2>();
            specificBarbedWireList[i] = new List<Vector2>();
        }



        playerCurWorldPos = Vector2.zero;

        streamingNoChunkObjectID = 100000000;

        settingUpPools = false;
        spawningScatteredObjects = false;
        settingUpChunksAroundPosition = false;


        worldKeyList = new List<string>();

        int numAdded = 0;

        completedFirstChunkChanges = false;
        worldChunks = new WorldChunk[160, 160];

        // With generation every cell starts as "BorderWall" for the generator to work from;
        // without it a 32x32 block of "Bank_010" cells is laid out, and one of the fixed layouts
        // below is placed over it.
        if (useWorldGen)
        {
            for (int x = 0; x < 160; x++)
            {
                for (int y = 0; y < 160; y++)
                {
                    worldChunks[x, y] = new WorldChunk();
                    worldChunks[x, y].chunkName = "BorderWall";
                    numAdded++;
                }
            }

        }
        else
        {
            for (int x = 0; x < 32; x++)
            {
                for (int y = 0; y < 32; y++)
                {
                    worldChunks[x, y] = new WorldChunk();
                    worldChunks[x, y].chunkName = "Bank_010";

                    worldChunks[x, y].chunkDirX = 0;
                    worldChunks[x, y].chunkDirY = 0;
                    worldChunks[x, y].chunkRotate = 0;
                    numAdded++;
                }
            }


            // Only the branch matching this value runs; each one places a single multi-cell chunk
            // at a fixed grid cell.
            int chunksTest = 1;

            if (chunksTest == 1)
            {
                int xOffsetPosition = 12;
                int yOffsetPosition = 7;

                // Two vertically adjacent cells share the name and shape 5 and differ only in
                // chunkCorner, 0 below and 1 above.
                worldChunks[xOffsetPosition, yOffsetPosition].chunkName = "Casino_Long_009";
                worldChunks[xOffsetPosition, yOffsetPosition].chunkShape = 5;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkDirX = 0;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkDirY = 0;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkRotate = 0;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkCorner = 0;

                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkName = worldChunks[xOffsetPosition, yOffsetPosition].chunkName;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkShape = 5;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkDirX = 0;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkDirY = 0;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkRotate = 0;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkCorner = 1;
            }
            else if (chunksTest == 2)
            {
                int xOffsetPosition = 12;
                int yOffsetPosition = 8;

                // Same pair as above but side by side along x, with chunkRotate 1 on both cells.
                worldChunks[xOffsetPosition, yOffsetPosition].chunkName = "Bar_Long_006";
                worldChunks[xOffsetPosition, yOffsetPosition].chunkShape = 5;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkDirX = 0;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkDirY = 0;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkRotate = 1;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkCorner = 0;

                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkName = worldChunks[xOffsetPosition, yOffsetPosition].chunkName;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkShape = 5;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkDirX = 0;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkDirY = 0;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkRotate = 1;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkCorner = 1;
            }
            else if (chunksTest == 3)
            {
                int xOffsetPosition = 12;
                int yOffsetPosition = 7;

                // A 2x2 block: all four cells share the name and shape 6, with chunkCorner 0 to 3
                // assigned in the order (x,y), (x+1,y), (x,y+1), (x+1,y+1).
                worldChunks[xOffsetPosition, yOffsetPosition].chunkName = "Apartments_Huge_005";
                worldChunks[xOffsetPosition, yOffsetPosition].chunkShape = 6;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkDirX = 0;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkDirY = 0;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkCorner = 0;
                worldChunks[xOffsetPosition, yOffsetPosition].chunkRotate = 0;

                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkName = worldChunks[xOffsetPosition, yOffsetPosition].chunkName;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkShape = 6;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkDirX = 0;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkDirY = 0;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkCorner = 1;
                worldChunks[xOffsetPosition + 1, yOffsetPosition].chunkRotate = 0;

                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkName = worldChunks[xOffsetPosition, yOffsetPosition].chunkName;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkShape = 6;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkDirX = 0;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkDirY = 0;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkCorner = 2;
                worldChunks[xOffsetPosition, yOffsetPosition + 1].chunkRotate = 0;

                worldChunks[xOffsetPosition + 1, yOffsetPosition + 1].chunkName = worldChunks[xOffsetPosition, yOffsetPosition].chunkName;
                worldChunks[xOffsetPosition + 1, yOffsetPosition + 1].chunkShape = 6;
                worldChunks[xOffsetPosition + 1, yOffsetPosition + 1].chunkDirX = 0;
                worldChunks[xOffsetPosition + 1, yOffsetPosition + 1].chunkDirY = 0;
                worldChunks[xOffsetPosition + 1, yOffsetPosition + 1].chunkCorner = 3;
                worldChunks[xOffsetPosition + 1, yOffsetPosition + 1].chunkRotate = 0;
            }
        }
    }



    /// <summary>
    /// Creates the pooled objects up front and leaves each one inactive, so streaming can later
    /// activate them. Each list's count field tracks how many were added. Steps that must wait on
    /// other systems continue in SetupPool2, which also clears settingUpPools.
    /// </summary>
    public void SetupPool()
    {
        settingUpPools = true;

        for (int i = 0; i < 15; i++)
        {
            GameObject curTilemap = (GameObject)Instantiate(tilemapsStreamingPrefabLong0);
            tilemapLong0List.Add(curTilemap);
            tilemapLong0Count++;
            curTilemap.SetActive(false);
        }

        for (int i = 0; i < 15; i++)
        {
            GameObject curTilemap = (GameObject)Instantiate(tilemapsStreamingPrefabLong1);
            tilemapLong1List.Add(curTilemap);
            tilemapLong1Count++;
            curTilemap.SetActive(false);
        }

        for (int i = 0; i < 15; i++)
        {
            GameObject curTilemap = (GameObject)Instantiate(tilemapsStreamingPrefabLarge);
            tilemapLargeList.Add(curTilemap);
            tilemapLargeCount++;
            curTilemap.SetActive(false);
        }

        for (int i = 0; i < 40; i++)
        {
            GameObject curTilemap = (GameObject)Instantiate(tilemapsStreamingPrefab);
            tilemapNormalList.Add(curTilemap);
            tilemapNormalCount++;
            curTilemap.SetActive(false);
        }

        // Leash objects are pooled from the controller's prefab, 25 of them.
        for (int i = 0; i < 25; i++)
        {
            GameObject curLeash = (GameObject)Instantiate(gc.chunkLeashPrefab);
            leashList.Add(curLeash);
            leashCount++;
            curLeash.SetActive(false);
        }

        for (int i = 0; i < 40; i++)
        {
            // Chunk objects are spawned at this component's position and parented under the chunks
            // nest.
            GameObject curChunk = (GameObject)Instantiate(gc.readChunks.chunkPrefab, transform.position, transform.rotation);
            chunkObjectList.Add(curChunk);
            chunkObjectCount++;
            curChunk.transform.SetParent(gc.chunksNest.transform);
            curChunk.SetActive(false);
        }

        for (int i = 0; i < 50; i++)
        {
            GameObject curQuestMarker = (GameObject)Instantiate(gc.quests.questMarkerPrefab, transform.position, Quaternion.Euler(0, 0, 0),gc.questMarkerNest.transform);
            questMarkerList.Add(curQuestMarker);
            questMarkerCount++;
            curQuestMarker.SetActive(false);
        }

        for (int i = 0; i < 50; i++)
        {
            // The small marker pool is filled twice: 50 under the minimap and 50 under the big
            // minimap, 100 in one list and counted together.
            GameObject curQuestMarkerSmall = (GameObject)Instantiate(gc.quests.questMarkerSmallPrefab, transform.position, Quaternion.Euler(0, 0, 0),gc.minimap.transform);
            questMarkerSmallList.Add(curQuestMarkerSmall);
            questMarkerSmallCount++;
            curQuestMarkerSmall.SetActive(false);
        }

        for (int i = 0; i < 50; i++)
        {
            GameObject curQuestMarkerSmallBig = (GameObject)Instantiate(gc.quests.questMarkerSmallPrefab, transform.position, Quaternion.Euler(0, 0, 0), gc.minimapBig.transform);
            questMarkerSmallList.Add(curQuestMarkerSmallBig);
            questMarkerSmallCount++;
            curQuestMarkerSmallBig.SetActive(false);
        }

        for (int i = 0; i < 40; i++)
        {
            GameObject curLightReal = (GameObject)Instantiate(gc.spawnerMain.lightRealPrefab, transform.position, Quaternion.Euler(0, 0, 0));
            lightRealList.Add(curLightReal);
            lightRealCount++;
            curLightReal.transform.SetParent(gc.lightsNest.transform);
            curLightReal.SetActive(false);
        }

        for (int i = 0; i < 40; i++)
        {
            GameObject curLightReal2 = (GameObject)Instantiate(gc.spawnerMain.lightReal2Prefab, transform.position, Quaternion.Euler(0, 0, 0));
            lightReal2List.Add(curLightReal2);
            lightReal2Count++;
            curLightReal2.transform.SetParent(gc.lightsNest.transform);
            curLightReal2.SetActive(false);
        }

        for (int i = 0; i < 100; i++)
        {
            // Shadow sprites are created under the lights nest and then moved under the object
            // reals nest.
            tk2dSprite curShadow2 = (tk2dSprite)Instantiate(gc.spawnerMain.objectShadowPrefab, transform.position, Quaternion.Euler(0, 0, 0),gc.lightsNest.transform);
            shadowList.Add(curShadow2);
            shadowCount++;
            curShadow2.transform.SetParent(gc.objectRealsNest.transform);
            curShadow2.gameObject.SetActive(false);
        }

        // 50 tile arrays of 16x16, one cell per tile of a standard chunk. Every TileData is
        // created here, so a pooled array has no null cells.
        for (int i = 0; i < 50; i++)
        {
            StreamingTileArray curTileArray = new StreamingTileArray();
            curTileArray.tileArray = new TileData[16, 16];
            for (int x = 0; x < 16; x++)
            {
                for (int y = 0; y < 16; y++)
                {
                    curTileArray.tileArray[x, y] = new TileData();
                }
            }
            tileArrayPool.Add(curTileArray);
            streamingTileArrayPoolCount++;
        }


        // Runs as a coroutine because the rest has to wait for other objects to exist.
        StartCoroutine(SetupPool2());
    }



    /// <summary>
    /// Second stage of pooling, which waits across frames. First it waits for the world space text
    /// nest, then fills the text marker and shadow material pools. Next it waits until the pools
    /// scene exists and reports poolLoaded. Last it pre-spawns walls over a 10x9 grid of cells,
    /// yielding whenever more than 0.02 seconds of real time have passed since the last yield.
    /// </summary>
    IEnumerator SetupPool2()
    {
        while (gc.worldSpaceGUI.questMarkerTextNest == null)
        {
            yield return null;
        }

        for (int i = 0; i < 50; i++)
        {
            GameObject curQuestMarkerText = (GameObject)Instantiate(gc.quests.questMarkerTextPrefab, transform.position, Quaternion.Euler(0, 0, 0), gc.worldSpaceGUI.questMarkerTextNest.transform);
            questMarkerTextList.Add(curQuestMarkerText);
            questMarkerTextCount++;
            curQuestMarkerText.SetActive(false);
        }


        // Shadow materials are copies of the material on the player's head renderer, which is
        // stored on spawnerMain first.
        gc.spawnerMain.normalObjectShaderMaterial = gc.playerAgent.agentHitboxScript.head.GetComponent<Renderer>().material;
        for (int i = 0; i < 100; i++)
        {
            Material curShadowMat = (Material)Instantiate(gc.spawnerMain.normalObjectShaderMaterial);
            shadowMaterialList.Add(curShadowMat);
            shadowMaterialCount++;
        }



        while (gc.poolsScene == null)
        {
            yield return null;
        }

        while (!gc.poolsScene.poolLoaded)
        {
            yield return null;
        }

        // Raised for the duration of the wall pre-spawn below and lowered when it ends.
        gc.poolsScene.spawnStreamingInitial = true;

        float timePrev = Time.realtimeSinceStartup;
        float maxChunkTime = 0.02f;

        TileData dummyTileData = new TileData();

        for (int x = 0; x < 10; x++)
        {
            for (int y = 0; y < 9; y++)
            {
                int numWalls = 15;
                // One wall is spawned at the cell itself before curWallType is read, so the count
                // chosen below depends on the value curWallType holds right after this call.
                gc.poolsScene.SpawnWall(false, wallMaterialType.None, new Vector2(x, y), dummyTileData, x, y, false);

                // Types not listed keep the default of 15; for example type 3 gives 1500 extra
                // spawns for that cell and type 22 gives 150.
                if (curWallType == 3)
                {
                    numWalls = 1500;
                }
                else if (curWallType == 52)
                {
                    numWalls = 1000;
                }
                else if (curWallType == 16 || curWallType == 15)
                {
                    numWalls = 400;
                }
                else if (curWallType == 73)
                {
                    numWalls = 700;
                }
                else if (curWallType == 22)
                {
                    numWalls = 150;
                }
                else if (curWallType == 31)
                {
                    numWalls = 150;
                }
                else if (curWallType == 34)
                {
                    numWalls = 100;
                }

                for (int i = 0; i < numWalls; i++)
                {
                    gc.poolsScene.SpawnWall(false, wallMaterialType.None, Vector2.zero, dummyTileData, x, y, false);

                    // Time slicing: once 20 ms of real time have gone by, the loop yields a frame
                    // and restarts the clock, so a cell with 1500 walls spreads over many frames.
                    if (Time.realtimeSinceStartup - timePrev > maxChunkTime)
                    {
                        yield return null;
                        timePrev = Time.realtimeSinceStartup;
                    }
                }
            }
        }

        gc.poolsScene.spawnStreamingInitial = false;
        // Clears the flag that SetupPool raised, after both stages have finished.
        settingUpPools = false;
    }



    /// <summary>
    /// Every call sets a 16x16 chunk and an 18x18 extended area, whatever shape and rotation are
    /// passed.
    /// </summary>
    public void SetChunkSizes(int chunkShape, int chunkRotate)
    {
        chunkSizeX = 16;
        chunkSizeY = 16;
        chunkSizeXextended = 18;
        chunkSizeYextended = 18;
    }

    public void SetChunkSizesStandard()
    {
        chunkSizeX = 16;
        chunkSizeY = 16;
        chunkSizeXextended = 18;
        chunkSizeYextended = 18;
    }

    /// <summary>
    /// Shifts a position by 4, e.g. 0 becomes 4 and -4 becomes 0.
    /// </summary>
    public int GetWorldChunkPos(int myPos) // to get an offset position
    {
        return 4 + myPos;
    }

    /// <summary>
    /// Both helpers hand their input back unchanged.
    /// </summary>
    public Vector2 GetWorldActualPos(Vector2 myPos) // to get an actual position
    {
        return myPos;
    }

    public float SetWorldActualPos(float myPos) // to get an actual position
    {
        return myPos;
    }

    /// <summary>
    /// Decrements before returning, so successive calls give falling IDs, e.g. a field at 0 returns
    /// -1, then -2.
    /// </summary>
    public int GetStreamingChunkObjectIDScattered()
    {
        streamingChunkObjectIDScattered--;
        return streamingChunkObjectIDScattered;
    }



    /// <summary>
    /// Always false until the controller reports loadCompleteReally. The server reads the chunk's
    /// own streamingLoaded flag, and a null chunk counts as not loaded. A client first maps the ID
    /// to a position through the first matching entry in its parallel lists, then looks for any
    /// loaded chunk at that position with streamingLoaded set.
    /// </summary>
    public bool StreamingLoaded(int chunkID,Chunk chunkReal)
    {
        if(!gc.loadCompleteReally)
        {
            return false;
        }

        if (gc.serverPlayer)
        {
            if(chunkReal == null)
            {
                return false;
            }

            return chunkReal.streamingLoaded;
        }
        else
        {
            Vector2 chunkPos = Vector2.zero;
            bool foundOne = false;
            for (int i = 0; i < clientLoadedChunkIDs.Count; i++)
            {
                if (clientLoadedChunkIDs[i] == chunkID)
                {
                    foundOne = true;
                    chunkPos = clientLoadedChunkPositions[i];
                    break;
                }
            }

            if (foundOne)
            {
                for (int i2 = 0; i2 < chunksLoaded.Count; i2++)
                {
                    if (chunksLoaded[i2].worldChunkPos == chunkPos && chunksLoaded[i2].streamingLoaded)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }


    /// <summary>
    /// Acts only in multiplayer. Chunk world data is keyed by "x,y", e.g. position (3, 7) gives
    /// "3,7". With no record yet, the server stores a new one holding this chunk ID, while a client
    /// requests the data with -99 as the ID and notes the key in worldKeyList. The server then
    /// sends the chunk world data with the ID every time, whether the record is new or old.
    /// </summary>
    public void SetupChunkWorld(int worldChunkPosX, int worldChunkPosY, int chunkID)
    {
        if (gc.multiplayerMode )
        {
            string stringKey = worldChunkPosX.ToString() + "," + worldChunkPosY.ToString();
            if (!gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(stringKey))
            {
                if (gc.serverPlayer)
                {
                    WorldDataUnmodified newWorldData = new WorldDataUnmodified();
                    newWorldData.chunkID = chunkID;
                    gc.saveLoadStreaming.allWorldDataUnmodified[stringKey] = newWorldData;
                }
                else // is a client
                {
                    gc.playerAgent.objectMult.StreamingLoadChunkWorldData(worldChunkPosX, worldChunkPosY, -99);
                    worldKeyList.Add(stringKey);
                }
            }

            if (gc.serverPlayer)
            {
                gc.playerAgent.objectMult.StreamingLoadChunkWorldData(worldChunkPosX, worldChunkPosY, chunkID);
            }
        }
    }

    /// <summary>
    /// Hands out a chunk ID from 1 to 255. A multiplayer server first reuses any ID already stored
    /// for this "x,y" key. Otherwise the counter advances with wraparound, 255 going to 1, and a
    /// candidate is skipped while any loaded chunk, any active agent's starting or wander chunk,
    /// any tile array or any tilemap still uses it. For a server, a newly found ID is then stored
    /// under the key so later calls return the same ID.
    /// </summary>
    public int GetChunkID(int worldChunkPosX, int worldChunkPosY)
    {
        int chunkID = -1;
        bool wasNull = false;

        if (gc.multiplayerMode && gc.serverPlayer)
        {
            string stringKey = worldChunkPosX.ToString() + "," + worldChunkPosY.ToString();
            if (gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(stringKey))
            {
                return gc.saveLoadStreaming.allWorldDataUnmodified[stringKey].chunkID;
            }

            wasNull = true;
        }

        while (chunkID == -1)
        {
            chunkIDTotal++;
            if (chunkIDTotal > 255)
            {
                chunkIDTotal = 1;
            }

            bool giveOut = true;

            foreach (Chunk chunk in chunksLoaded)
            {
                if (chunk.chunkID == chunkIDTotal)
                {
                    giveOut = false;
                    break;
                }
            }

            foreach (Agent agent in gc.agentList)
            {
                if (agent.startingChunk == chunkIDTotal || agent.startingChunkWander == chunkIDTotal)
                {
                    if (agent.go.activeSelf)
                    {
                        giveOut = false;
                        break;
                    }
                }
            }

            foreach (StreamingTileArray tileArray in tileArrays)
            {
                if (tileArray.chunkID == chunkIDTotal)
                {
                    giveOut = false;
                    break;
                }
            }

            for (int i = 0; i < tilemaps.Count; i++)
            {
                if (tilemaps[i].chunkID == chunkIDTotal)
                {
                    giveOut = false;
                    break;
                }
            }

            if (giveOut)
            {
                chunkID = chunkIDTotal;
            }
        }

        if (wasNull)
        {
            string stringKey = worldChunkPosX.ToString() + "," + worldChunkPosY.ToString();
            WorldDataUnmodified newWorldData = new WorldDataUnmodified();
            newWorldData.chunkID = chunkID;
            gc.saveLoadStreaming.allWorldDataUnmodified[stringKey] = newWorldData;
        }

        return chunkID;
    }

    /// <summary>
    /// Depth from height: -2 + y / 1000, e.g. y = 500 gives -1.5. Higher y sits further back by a
    /// small amount.
    /// </summary>
    public float AdjustZ(Vector2 myPos)
    {
        return -2f + myPos.y * 100f / 100000f;
    }

    /// <summary>
    /// The camera uses the same slope as AdjustZ from a base of -10, so at any y it sits 8 units in
    /// front of objects placed there, e.g. y = 2000 gives camera -8 and object -0. On the server
    /// only the local player's own camera changes; a client always moves the main camera script.
    /// </summary>
    public void ChangeCameraZPos(Agent myAgent)
    {
        if (!gc.serverPlayer)
        {
            gc.cameraScript.cameraZPos = -10 + myAgent.tr.position.y * 100f / 100000f;
        }
        else
        {
            if (myAgent.localPlayer)
            {
                myAgent.agentCamera.cameraZPos = -10 + myAgent.tr.position.y * 100f / 100000f;
            }
        }
    }


    /// <summary>
    /// Spawns a wall-like object for one tile of a chunk unless the saved data of the chunk marks
    /// it destroyed. The 32-unit tile lookup gives the spawner position used for that saved-data
    /// match, and the regular lookup gives the world chunk position used for the initial offset.
    /// </summary>
    public void SetupWallAsObject(string objectType, int i, int j, Chunk chunk, Vector2 spawnPosition, StreamingTileArray myStreamingTileArray)
    {
        bool setNormally = true;

        Vector2 spawnerPosition = Vector2.zero;
        TileData tileSpawner = gc.tileInfo.GetTileData32(spawnPosition);
        spawnerPosition = new Vector2(tileSpawner.posX, tileSpawner.posY);


        TileData tileData = gc.tileInfo.GetTileData(spawnPosition);
        Vector2 worldChunkPos = new Vector2(tileData.posX, tileData.posY);


        Vector2 excessAdjust = gc.objectVars.SetInitialPos(spawnPosition, worldChunkPos, objectType, "", 0, 0, 0);


        string prefabName = gc.poolsScene.GetObjectPrefabName(objectType, spawnPosition, "", 0, null, -99);
        GameObject curPrefab = gr.objectPrefabDic[prefabName];


        // The offset from SetInitialPos is applied before depth, so Z comes from the adjusted y.
        spawnPosition = new Vector2(spawnPosition.x + excessAdjust.x, spawnPosition.y + excessAdjust.y);
        Vector3 spawnPositionV3 = new Vector3(spawnPosition.x, spawnPosition.y, AdjustZ(spawnPosition));

        WorldDataObject myWorldDataObject = gc.saveLoadStreaming.GetChunkWorldDataObject((int)myStreamingTileArray.worldChunkPos.x, (int)myStreamingTileArray.worldChunkPos.y);

        // A saved record for this tile whose destroyedList entry is set suppresses the spawn; -99
        // means the tile has no entry, and the object is then spawned.
        if (myWorldDataObject != null)
        {
            int dataObjElement = gc.saveLoadStreaming.GetObjectElementInWorldDataObject(myWorldDataObject, tileSpawner.posX, tileSpawner.posY);
            if (dataObjElement != -99 && myWorldDataObject.destroyedList[dataObjElement])
            {
                setNormally = false;
            }
        }


        if (setNormally)
        {
            GameObject objectWall = gc.poolsScene.SpawnObjectReal(prefabName, curPrefab, spawnPositionV3);
            objectWall.transform.SetParent(gc.wallsNest.transform);
            // Names the object "(i.j) prefab", e.g. "(3.5) Wall" for i = 3 and j = 5 with a prefab
            // named Wall.
            objectWall.name = "(" + i + "." + j + ") " + curPrefab.name;


            ObjectReal objectRealScript = objectWall.GetComponent<ObjectReal>();
            objectRealScript.objectName = objectType;
            // The owner comes from the barsOwner of the tile under the object's final position.
            objectRealScript.owner = gc.tileInfo.GetTileData(objectRealScript.tr.position).barsOwner;
            objectRealScript.startingChunkReal = chunk;
            objectRealScript.startingChunkRealDescription = chunk.description;
            objectRealScript.startingChunk = chunk.chunkID;
            objectRealScript.originalSpawnerPos = spawnerPosition;
            objectRealScript.originalPosReal = objectRealScript.tr.position;

            // Applies the object's A* Pathfinding graph update, so paths account for the new
            // object.
            objectRealScript.graphUpdateScene.Apply();

            objectRealScript.prefabName = prefabName;

            objectsInChunkList.Add(objectRealScript);
        }
    }
}
