/*
 * Builds a 10 by 10 grid of level chunks in two stages and writes the result into
 * gc.streamingWorldController.worldChunks. CreateInitialMap grows a connected layout of 20 slots
 * outward from [5, 5] through repeated PlaceChunk calls, recording exits between neighbours. It
 * then adds a LevelEnd slot above the northmost row and a LevelStart slot below the southmost row.
 * FillMapChunks starts the FillMapChunks2 coroutine, which keeps picking random unfilled slots and
 * makes each one a single, two-slot long or four-slot huge piece, choosing a fitting ChunkData
 * through CanUseChunk. Awake must run first, and CreateInitialMap must come before FillMapChunks,
 * because both stages share mapChunkArray, levelSizeAxis and the size fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StreamingGen : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake from GameController.gameController. Every other method reads level settings
    /// (levelTheme, levelShape, customLevel), session data and the chunk pools through it, so none
    /// of them may run before Awake.
    /// </summary>
    private GameController gc;

    private GameResources gr;

    /// <summary>
    /// World size of one tile, set to 0.64 in Awake. halfTileSize, chunkSize and halfChunkSize are
    /// all derived from it, so changing it moves every computed chunk position.
    /// </summary>
    private float tileSize;

    private float halfTileSize;

    /// <summary>
    /// A chunk is 16 tiles wide, so it measures 16 × 0.64 = 10.24 world units. halfChunkSize (5.12)
    /// is the shift used to centre a long or huge piece between the slots it covers.
    /// </summary>
    private float chunkSize;

    private float halfChunkSize;

    private List<Chunk> levelChunks = new List<Chunk>();

    /// <summary>
    /// Read by CanUseChunk only when gc.basicSpawns is false. There, the Chunk component of each
    /// entry is compared with the candidate's component.
    /// </summary>
    private List<GameObject> usedChunksThisLevel = new List<GameObject>();

    /// <summary>
    /// FillMapChunks2 appends every ChunkData it picks here, repeats included. CanUseChunk counts
    /// matching descriptions in this list and rejects the very same entry a second time.
    /// </summary>
    private List<ChunkData> usedChunksThisLevelBasic = new List<ChunkData>();

    /// <summary>
    /// Output grid built by FillMapChunks and indexed [x, y] like mapChunkArray, with y growing
    /// southward. FillMapChunks2 flips its rows before handing the entries to the streaming world
    /// controller.
    /// </summary>
    private WorldChunk[,] worldChunks;

    /// <summary>
    /// Layout grid with levelSizeAxis slots per side. A chunkID of 0 means the slot is empty and
    /// any other value means it is occupied. The MapChunk objects are shared by reference, so
    /// writes through locals such as tempChunk change the grid itself.
    /// </summary>
    private MapChunk[,] mapChunkArray;

    private List<GameObject> chunkList;

    /// <summary>
    /// Main pool of candidate chunks, fetched from gc.loadLevel once it returns a non-null list.
    /// Its first entry is the default pick for every slot.
    /// </summary>
    private List<ChunkData> chunkListBasic;

    /// <summary>
    /// Fallback pool. A slot switches to it after more than 50 failed picks when
    /// gc.sessionDataBig.useOnlyChunkPackChunks is set.
    /// </summary>
    private List<ChunkData> chunkListBasicBackup;

    /// <summary>
    /// Exit flag of the FillMapChunks2 loop. CreateInitialMap clears it. Each pass sets it, then
    /// clears it again if any slot still needs a chunk.
    /// </summary>
    private bool allChunksFilled;

    private int clientDifficulty;

    /// <summary>
    /// Slot count at which the random growth in CreateInitialMap stops (20). The start and end
    /// slots come on top of it, giving 22 occupied slots.
    /// </summary>
    private int levelSizeMax = 0;

    /// <summary>
    /// Side length of mapChunkArray (10). Every scan of the layout grid runs from 0 up to this
    /// value.
    /// </summary>
    private int levelSizeAxis = 0;

    /// <summary>
    /// Running count of occupied slots. PlaceChunk and the start and end placement give each new
    /// slot the ID levelSize + 1, so IDs run 1, 2, 3 and so on in placement order.
    /// </summary>
    private int levelSize = 0;

    /// <summary>
    /// Bounds of the grown layout, kept by PlaceChunk. levelNorth is the smallest occupied row
    /// index and levelSouth the largest, because a step north means y - 1. All four bounds start at
    /// 5 to match the seed slot at [5, 5].
    /// </summary>
    private int levelNorth = 0;

    private int levelSouth = 0;

    private int levelEast = 0;

    private int levelWest = 0;

    /// <summary>
    /// When true, corner and dead-end slots in the standard branch always get shape 0, and straight
    /// slots choose between 0 and 1 instead of 0 and 2.
    /// </summary>
    private bool squareMap;

    /// <summary>
    /// Set once a DeportationCenter chunk has been forced into a theme 4 level, which stops later
    /// slots from searching for one. CreateInitialMap resets neither this flag nor
    /// placedConfiscationCenter.
    /// </summary>
    private bool placedDeportationCenter;

    private bool placedConfiscationCenter;

    /// <summary>
    /// Caches the game controller and its resources, and derives the tile and chunk sizes used for
    /// positions in FillMapChunks2. With tileSize 0.64, halfTileSize is 0.32, chunkSize is 10.24
    /// and halfChunkSize is 5.12.
    /// </summary>
    private void Awake()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        tileSize = 0.64f;
        halfTileSize = tileSize / 2;
        chunkSize = 16 * tileSize;
        halfChunkSize = chunkSize / 2;
    }

    /// <summary>
    /// Places 50 marks at random on a local 100 by 100 grid so that no two marks touch, including
    /// diagonally.
    /// </summary>
    public void CreateRegion()
    {
        int[,] mapArray = new int[100, 100];
        for (int q = 0; q < 50; ++q)
        {
            // Random.Range with int arguments excludes its upper bound, so coordinates run from 1
            // to 98. That keeps the ±1 neighbour reads below inside indices 0 to 99.
            int randNumX = Random.Range(1, 99);
            int randNumY = Random.Range(1, 99);
            if (mapArray[randNumX, randNumY] == 1 || mapArray[randNumX + 1, randNumY] == 1 || mapArray[randNumX - 1, randNumY] == 1 || mapArray[randNumX, randNumY + 1] == 1 || mapArray[randNumX, randNumY - 1] == 1 || mapArray[randNumX + 1, randNumY + 1] == 1 || mapArray[randNumX - 1, randNumY - 1] == 1 || mapArray[randNumX + 1, randNumY - 1] == 1 || mapArray[randNumX - 1, randNumY + 1] == 1)
            {
                // If any cell in the 3×3 block around the pick is already marked, q-- undoes this
                // pass. The loop therefore still ends with exactly 50 marks, however many picks
                // are rejected.
                q--;
            }
            else
            {
                mapArray[randNumX, randNumY] = 1;
            }
        }
    }

    /// <summary>
    /// Builds a map for the "Building" target. CreateInitialMap uses the fixed seed 1234 for that
    /// type, and FillMapChunks then writes the result at offset 99 in the streaming world grid.
    /// FillMapChunks2 reseeds from gc.loadLevel.randomSeedNum, so only the layout follows the fixed
    /// seed, not the chunk choices.
    /// </summary>
    public void CreateTestTeleportMap()
    {        
        filledMapChunksTest = true;
        CreateInitialMap("Building");
        FillMapChunks("Building");
    }

    /// <summary>
    /// Grows the layout in mapChunkArray. It seeds one slot at [5, 5], grows by random PlaceChunk
    /// steps until levelSize reaches levelSizeMax, then adds a LevelEnd slot north of the layout
    /// and a LevelStart slot south of it. Exits are always set in matching pairs, so the slots form
    /// one connected tree of passages.
    /// </summary>
    public void CreateInitialMap(string mapType)
    {
        if (mapType == "Building")
        {
            // Random.InitState reseeds Unity's shared generator. With the same fixed seed, every
            // "Building" layout comes out the same, provided nothing else draws from the generator
            // in between.
            Random.InitState(1234);
        }

        // reset
        allChunksFilled = false;
        // Clearing levelSize matters because it also supplies the next chunkID. Leftover values
        // from an earlier level would shift every ID and stop the growth loop too early.
        levelSize = 0;

        levelNorth = 5;
        levelSouth = 5;
        levelEast = 5;
        levelWest = 5;

        levelSizeMax = 20;
        levelSizeAxis = 10;

        // The results are thrown away, but each call still advances the random state. Removing
        // these two calls would change every later draw and therefore every layout produced from a
        // given seed.
        Random.Range(3, 7);
        Random.Range(3, 7);

        // Create basic map
        mapChunkArray = new MapChunk[levelSizeAxis, levelSizeAxis];
        // Every slot gets its own MapChunk, so later code can read any slot's fields without null
        // checks. The code treats chunkID 0 as empty, and only [5, 5] receives an ID before the
        // growth loop.
        for (int q = 0; q < levelSizeAxis; ++q)
        {
            for (int i = 0; i < levelSizeAxis; ++i)
            {
                mapChunkArray[q, i] = new MapChunk();
            }
        }

        // Create first chunk
        mapChunkArray[5, 5].chunkID = 1;
        // The seed slot counts as the first of the levelSizeMax slots, so the loop below adds 19
        // more.
        levelSize++;
        Debug.Log("LEVEL SIZE: " + levelSizeMax);

        int numLoops = 0;
        // Each pass tries one random step from one random slot. Only successful steps raise
        // levelSize, so the number of passes is unbounded but each pass is cheap. numLoops just
        // counts them.
        while (levelSize < levelSizeMax)
        {
            // Random.Range(1, 9) yields 1 to 8, so the source slot is never on the outer ring.
            // Many picks fail because the source is empty or the target is occupied, and those
            // picks simply cost another pass.
            int randNumH = Random.Range(1, 9);
            int randNumV = Random.Range(1, 9);
            string chunkExit = gc.Choose("N", "S", "E", "W");

            if (PlaceChunk(chunkExit, randNumH, randNumV))
            {
                levelSize++;
            }
            numLoops++;
        }

        // Correct
        if (levelNorth == 0)
        {
            // Clamps the bounds so that the end slot, one row above levelNorth, and the start
            // slot, one row below levelSouth, stay inside rows 0 to 9.
            levelNorth = 1;
        }
        if (levelSouth == 9)
        {
            levelSouth = 8;
        }

        bool placedSouthStart = false;
        bool placedNorthEnd = false;

        // Candidate slots for the ends, stored as parallel x and y lists: AreaTwo holds slots on
        // the northmost row and AreaOne holds slots on the southmost row.
        List<int> chunkArrayAreaOneX = new List<int>();
        List<int> chunkArrayAreaOneY = new List<int>();
        List<int> chunkArrayAreaTwoX = new List<int>();
        List<int> chunkArrayAreaTwoY = new List<int>();

        // Place end chunks
        for (int q = 1; q < levelSizeMax + 1; ++q)
        {
            // The outer q loop walks IDs 1 to levelSizeMax in placement order and scans the whole
            // grid for each ID. Candidates therefore enter the lists in the order their slots were
            // placed. The placed flags are still false here, so every slot on either bounding row
            // is collected.
            for (int i = 0; i < levelSizeAxis; ++i)
            {
                for (int u = 0; u < levelSizeAxis; ++u)
                {
                    if (mapChunkArray[i, u].chunkID == q)
                    {
                        if (u == levelNorth && !placedNorthEnd)
                        {
                            chunkArrayAreaTwoX.Add(i);
                            chunkArrayAreaTwoY.Add(u);
                        }
                        else if (u == levelSouth && !placedSouthStart)
                        {
                            chunkArrayAreaOneX.Add(i);
                            chunkArrayAreaOneY.Add(u);
                        }
                    }
                }
            }
        }
        // Place level end
        int randNum = Random.Range(0, chunkArrayAreaTwoX.Count);
        // The chosen northmost slot gets a north exit, and the slot above it becomes LevelEnd with
        // the matching south exit. Because levelNorth is the smallest occupied row, that slot is
        // empty. For example, a pick at [3, 2] opens [3, 2] to the north and makes [3, 1] the end.
        mapChunkArray[chunkArrayAreaTwoX[randNum], chunkArrayAreaTwoY[randNum]].exitN = true;
        MapChunk mapChunk = mapChunkArray[chunkArrayAreaTwoX[randNum], chunkArrayAreaTwoY[randNum] - 1];
        // Using levelSize + 1 keeps IDs sequential. After growth levelSize is 20, so the end slot
        // gets ID 21 and the start slot, placed next, gets ID 22.
        mapChunk.chunkID = levelSize + 1;
        mapChunk.exitS = true;
        mapChunk.special = "LevelEnd";
        levelSize++;
        placedNorthEnd = true;

        // Place level start
        int randNumB = Random.Range(0, chunkArrayAreaOneX.Count);
        // Mirrors the end placement on the southmost row. The chosen slot gets a south exit, and
        // the empty slot below it becomes LevelStart with a north exit.
        mapChunkArray[chunkArrayAreaOneX[randNumB], chunkArrayAreaOneY[randNumB]].exitS = true;
        MapChunk mapChunkB = mapChunkArray[chunkArrayAreaOneX[randNumB], chunkArrayAreaOneY[randNumB] + 1];
        mapChunkB.chunkID = levelSize + 1;
        mapChunkB.exitN = true;
        mapChunkB.special = "LevelStart";
        levelSize++;
        placedSouthStart = true;
    }

    /// <summary>
    /// Tries to grow the layout one step from [chunkX, chunkY] in the direction chunkExit. It
    /// succeeds only if the source is occupied, the target is empty and the target stays inside
    /// rows and columns 1 to 8. On success it writes matching exits on both slots, gives the target
    /// ID levelSize + 1 and widens the bounds. The caller must raise levelSize after a true result,
    /// or the next new slot reuses the same ID.
    /// </summary>
    public bool PlaceChunk(string chunkExit, int chunkX, int chunkY)
    {
        bool allowMove = true;

        // A step north from row 1, south from row 8, east from column 8 or west from column 1
        // would reach the outer ring, so it is refused. Together with the caller's 1 to 8 range,
        // this keeps rows and columns 0 and 9 free for the start and end slots.
        if (chunkExit == "N" && chunkY == 1)
        {
            allowMove = false;
        }
        else if (chunkExit == "S" && chunkY == 8)
        {
            allowMove = false;
        }
        else if (chunkExit == "E" && chunkX == 8)
        {
            allowMove = false;
        }
        else if (chunkExit == "W" && chunkX == 1)
        {
            allowMove = false;
        }

        // Growth may only start from a slot that already belongs to the layout, so every new slot
        // is connected to the seed through the exits set below.
        if (allowMove && mapChunkArray[chunkX, chunkY].chunkID != 0)
        {
            allowMove = true;

            // The target must be empty. Growing into an occupied slot would overwrite its ID and
            // leave exits that lead nowhere.
            if (chunkExit == "N" && mapChunkArray[chunkX, chunkY - 1].chunkID != 0)
            {
                allowMove = false;
            }
            else if (chunkExit == "S" && mapChunkArray[chunkX, chunkY + 1].chunkID != 0)
            {
                allowMove = false;
            }
            else if (chunkExit == "E" && mapChunkArray[chunkX + 1, chunkY].chunkID != 0)
            {
                allowMove = false;
            }
            else if (chunkExit == "W" && mapChunkArray[chunkX - 1, chunkY].chunkID != 0)
            {
                allowMove = false;
            }

            if (allowMove)
            {
                if (chunkExit == "N")
                {
                    mapChunkArray[chunkX, chunkY].exitN = true;
                    // The source gets the exit toward the target and the target gets the opposite
                    // exit, so both sides of every passage agree. The same pairing holds in the S,
                    // E and W branches below.
                    mapChunkArray[chunkX, chunkY - 1].chunkID = levelSize + 1;
                    mapChunkArray[chunkX, chunkY - 1].exitS = true;
                    // A step north lowers the row index, so only here or via an east or west step
                    // can levelNorth shrink.
                    if (chunkY - 1 < levelNorth)
                    {
                        levelNorth = chunkY - 1;
                    }
                    // A north or south step keeps the source's column, so the east and west bounds
                    // widen only if that column lies outside them. The < 9 and > 0 tests leave
                    // columns 9 and 0 out of the bounds.
                    if (chunkX > levelEast && chunkX < 9)
                    {
                        levelEast = chunkX;
                    }
                    if (chunkX < levelWest && chunkX > 0)
                    {
                        levelWest = chunkX;
                    }
                }
                else if (chunkExit == "S")
                {
                    mapChunkArray[chunkX, chunkY].exitS = true;
                    mapChunkArray[chunkX, chunkY + 1].chunkID = levelSize + 1;
                    mapChunkArray[chunkX, chunkY + 1].exitN = true;
                    if (chunkY + 1 > levelSouth)
                    {
                        levelSouth = chunkY + 1;
                    }
                    if (chunkX > levelEast && chunkX < 9)
                    {
                        levelEast = chunkX;
                    }
                    if (chunkX < levelWest && chunkX > 0)
                    {
                        levelWest = chunkX;
                    }
                }
                else if (chunkExit == "E")
                {
                    mapChunkArray[chunkX, chunkY].exitE = true;
                    mapChunkArray[chunkX + 1, chunkY].chunkID = levelSize + 1;
                    mapChunkArray[chunkX + 1, chunkY].exitW = true;
                    // An east step can only push the east bound outward, by one column past the
                    // source.
                    if (chunkX + 1 > levelEast)
                    {
                        levelEast = chunkX + 1;
                    }
                    // An east or west step stays on the source row, so the north and south bounds
                    // move only if that row was outside them.
                    if (chunkY < levelNorth && chunkY > 0)
                    {
                        levelNorth = chunkY;
                    }
                    if (chunkY > levelSouth && chunkY < 9)
                    {
                        levelSouth = chunkY;
                    }
                }
                else if (chunkExit == "W")
                {
                    mapChunkArray[chunkX, chunkY].exitW = true;
                    mapChunkArray[chunkX - 1, chunkY].chunkID = levelSize + 1;
                    mapChunkArray[chunkX - 1, chunkY].exitE = true;
                    if (chunkX - 1 < levelWest)
                    {
                        levelWest = chunkX - 1;
                    }
                    if (chunkY < levelNorth && chunkY > 0)
                    {
                        levelNorth = chunkY;
                    }
                    if (chunkY > levelSouth && chunkY < 9)
                    {
                        levelSouth = chunkY;
                    }
                }
            }
        }
        else
        {
            allowMove = false;
        }

        // True means a slot was added. The caller raises levelSize on true and simply tries again
        // on false.
        return allowMove;
    }

    public bool fillingMapChunks;

    public bool filledMapChunksTest;

    /// <summary>
    /// Prepares a fresh output grid and starts the FillMapChunks2 coroutine that fills it. fillType
    /// selects where FillMapChunks2 copies the result: "Main" or "Building". fillingMapChunks stays
    /// true until the coroutine finishes, so it can be polled to learn when the world grid is
    /// ready.
    /// </summary>
    public void FillMapChunks(string fillType)
    {
        fillingMapChunks = true;

        // A new grid on every call, so nothing from a previous fill survives. Every slot gets an
        // object, so the copy loops at the end can read the chunkName of any slot.
        worldChunks = new WorldChunk[10, 10];

        for (int i = 0; i < 10; ++i)
        {
            for (int j = 0; j < 10; ++j)
            {
                worldChunks[i, j] = new WorldChunk();
            }
        }

        for (int q = 0; q < levelSizeAxis; ++q)
        {
            for (int i = 0; i < levelSizeAxis; ++i)
            {
                // Empty layout slots are marked filled up front. That way the coroutine's random
                // picks skip them, and its completion check looks only at occupied slots.
                if (mapChunkArray[q, i].chunkID == 0)
                {
                    mapChunkArray[q, i].filled = true;
                }
            }
        }

        // The fill runs as a coroutine so it can wait for the chunk pools and spread its work
        // across frames instead of blocking one frame.
        StartCoroutine(FillMapChunks2(fillType));
    }

    /// <summary>
    /// Gives every occupied layout slot a concrete chunk. Each pass checks whether any eligible
    /// slot is still unfilled, picks one random slot, decides between a single, a long (2 slots) or
    /// a huge (2×2) piece and fixes its shape and orientation. It then draws random chunks from the
    /// pool until one matches the shape and passes CanUseChunk, and records the result in
    /// worldChunks. Finally it flips the grid's rows and copies named entries into
    /// gc.streamingWorldController.worldChunks at an offset chosen by fillType.
    /// </summary>
    IEnumerator FillMapChunks2(string fillType)
    {
        // Wait for a scene object in the LoadLevel static typed script to exist before moving on
        while (gc.loadLevel.GetChunkListStreaming() == null)
        {
            // Polling once per frame means the coroutine may span several frames before any slot
            // is filled. fillingMapChunks stays true throughout.
            yield return null;
        }

        // Get chunk list
        chunkListBasic = gc.loadLevel.GetChunkListStreaming();
        // The backup list is read once here. If it is null, the switch to it after 50 tries would
        // fail for slots that need it.
        chunkListBasicBackup = gc.loadLevel.GetChunkListStreamingBackup();

        // Debug performance
        Debug.LogError("A: " + Time.timeSinceLevelLoad + " - " + Time.realtimeSinceStartup);

        // Variables
        int longChunks = 0;
        int hugeChunks = 0;
        int longTries = 0;
        int hugeTries = 0;
        int maxQuestChunks = gc.quests.totalQuests;
        int triesCount = 0;
        // Real-time budget of 20 ms that the loop may use before yielding a frame. It is checked
        // once per pass, at the end of the loop body.
        float maxChunkTime = 0.02f;

        // Performance setting
        float start = Time.realtimeSinceStartup;

        // Seeds from the level's seed, so a given seed and layout produce the same chunk choices.
        // The reseed at the end of each pass replaces this seed after the first pass.
        Random.InitState(gc.loadLevel.randomSeedNum);

        while (!allChunksFilled)
        {
            // triesCount counts passes, including passes that place nothing. The end-of-pass
            // reseed adds it to the level seed.
            triesCount++;

            // Assumes done, then scans every slot. One occupied, unfilled, eligible slot is enough
            // to keep the loop running.
            allChunksFilled = true;
            for (int q = 0; q < levelSizeAxis; ++q)
            {
                for (int i = 0; i < levelSizeAxis; ++i)
                {
                    MapChunk tempChunk = mapChunkArray[q, i];

                    // If map slot is filled and chunk has not been used then not all chunks are filled
                    if (tempChunk.chunkID != 0 && !tempChunk.filled)
                    {
                        // In a hand-made custom level that is not randomised, only slots flagged
                        // chunkMainTile need filling. Its other slots never block completion. In
                        // every other level, all occupied slots count.
                        if((gc.customLevel && gc.customRandomLevel) || !gc.customLevel)
                        {
                            allChunksFilled = false;
                        }
                        else if(tempChunk.chunkMainTile)
                        {
                            allChunksFilled = false;
                        }
                    }
                }
            }

            // If not all chunks are filled then keep trying
            if (!allChunksFilled)
            {
                // Get random x and y
                int chunkX = Random.Range(0, levelSizeAxis);
                // Slots are sampled at random rather than walked in order. A pick that is already
                // filled, including an empty slot pre-marked as filled, does nothing, and the next
                // pass rescans and tries again.
                int chunkY = Random.Range(0, levelSizeAxis);

                if (!mapChunkArray[chunkX, chunkY].filled)
                {
                    MapChunk tempChunk = mapChunkArray[chunkX, chunkY];
                    MapChunk tempChunkB = null;
                    MapChunk tempChunkC = null;
                    MapChunk tempChunkD = null;

                    if (tempChunk.chunkID != 0 && !tempChunk.filled)
                    {
                        // The same eligibility rule as the completion scan. Non-main slots of a
                        // fixed custom level are never marked filled here, which is fine because
                        // the scan ignores them.
                        if ((gc.customLevel && gc.customRandomLevel) || !gc.customLevel || tempChunk.chunkMainTile)
                        {
                            // Marked filled before the piece is decided. If a long or huge piece
                            // then fails to fit, the flag is set back to false so the slot can be
                            // retried on a later pass.
                            tempChunk.filled = true;

                            int chunkShape = 0;

                            string chunkDirX = "Normal";
                            string chunkDirY = "Normal";
                            int chunkRotate = 0;

                            int longChunkDir = 1;

                            // The exits are copied before any branch below opens extra sides, so
                            // the shape choice is based on the layout's own passages.
                            bool northExit = tempChunk.exitN;
                            bool southExit = tempChunk.exitS;
                            bool eastExit = tempChunk.exitE;
                            bool westExit = tempChunk.exitW;

                            // Custom level pattern. long or normal chunk fit only.
                            int longChunkCheck = 0;
                            int longChunkType = 0;
                            // Custom and random-tile slots take their piece from the slot data:
                            // shape 5 with rotate 0 becomes type 1 (partner north), shape 5 with
                            // rotate 1 becomes type 2 (partner east), and shape 6 becomes type 4
                            // (huge). Any other stored shape, or shape 5 with another rotation,
                            // leaves type 0 with longChunkCheck 1 (partner south) for shape 5, and
                            // longChunkCheck 0 otherwise.
                            if(tempChunk.customLevelChunk || tempChunk.randomTile)
                            {
                                if (tempChunk.chunkShape == 5 || tempChunk.chunkShape == 6)
                                {
                                    longChunkCheck = 1;

                                    if (tempChunk.chunkShape == 5)
                                    {
                                        if (tempChunk.chunkRotate == 0)
                                        {
                                            longChunkType = 1; // Chunk 5 rotate 0
                                        }
                                        else if (tempChunk.chunkRotate == 1)
                                        {
                                            longChunkType = 2; // Chunk 5 rotate 1
                                        }
                                    }
                                    else if (tempChunk.chunkShape == 6)
                                    {
                                        longChunkType = 4; // Chunk 6
                                    }
                                }
                            }
                            // We don't need extra chunk space, handle normally
                            else if (tempChunk.special == "" && tempChunk.functionType == "")
                            { 
                                // The first eligible slots are pushed toward huge pieces until the
                                // theme's quota is met. The quota is 1 by default, 2 for themes 3
                                // and 5, and 4 for theme 4. hugeTries caps these forced attempts
                                // at 50, because failed fits also spend a try. Slots with a
                                // special or a functionType skip this block and stay single.
                                if ((hugeChunks == 0 || (gc.levelTheme == 3 && hugeChunks < 2) || (gc.levelTheme == 4 && hugeChunks < 4) || (gc.levelTheme == 5 && hugeChunks < 2)) && hugeTries < 50)
                                {
                                    longChunkCheck = 1;
                                    longChunkType = 4; // Chunk 6
                                    hugeTries++;
                                }
                                else if ((longChunks == 0 || (gc.levelTheme == 3 && longChunks < 2) || (gc.levelTheme == 4 && longChunks < 4) || (gc.levelTheme == 5 && longChunks < 2)) && longTries < 50)
                                {
                                    // Once the huge quota is met or its tries run out, slots are
                                    // pushed toward long pieces with the same per-theme quotas. A
                                    // random direction 0 to 3 stands for south, north, east or
                                    // west, and longTries caps these attempts at 50.
                                    longChunkCheck = 1;
                                    longChunkType = gc.Choose(0, 1, 2, 3); // Chunk 5 in one of four directions
                                    longTries++;
                                }
                                else if (longChunks >= 3 && hugeChunks >= 2)
                                {
                                    // At 3 long and 2 huge pieces, every remaining ordinary slot
                                    // becomes a single chunk.
                                    longChunkCheck = 0; // Normal chunk
                                }
                                else
                                {
                                    // 25% chance to make 5 or 6 long chunk
                                    longChunkCheck = gc.Choose(0, 0, 0, 1);
                                    
                                    // If under max 3 long chunks and 2 huge chunks
                                    if (longChunks < 3 && hugeChunks < 2)
                                    {
                                        // At least one of the two caps is still open in this
                                        // branch. Type 4 is offered only while fewer than 2 huge
                                        // pieces exist, and types 0 to 3 only while fewer than 3
                                        // long pieces exist. If longChunkCheck came out 0, the
                                        // chosen type is ignored.
                                        longChunkType = gc.Choose(0, 1, 2, 3, 4); // Chunk 5 in one of four directions, or Chunk 6
                                    }
                                    // If under max 3 long chunks but over 2 huge chunks
                                    else if (longChunks < 3 && hugeChunks >= 2)
                                    {
                                        longChunkType = gc.Choose(0, 1, 2, 3); // Chunk 5 in one of four directions
                                    }
                                    else if (longChunks >= 3 && hugeChunks < 2)
                                    {
                                        longChunkType = 4;
                                    }
                                }
                            }

                            // Shifts applied to the slot's centre so that a multi-slot piece is
                            // positioned between the slots it covers. Both stay 0 for single
                            // chunks.
                            float xOffsetFix = 0f;
                            float yOffsetFix = 0f;
                            // True only when a long or huge piece actually claimed its partner
                            // slots. The check after this block uses it to decide whether the
                            // attempt failed.
                            bool hugeChunkMade = false;

                            // Attempt double chunk if conditions are right
                            if (longChunkCheck == 1)
                            {
                                // && binds tighter than ||, so the test reads as: (the slot is not
                                // on the outer ring and has no special) or the slot is custom or a
                                // random tile. The interior test keeps the ±1 partner indices
                                // inside the grid, while custom and random-tile slots skip it.
                                if(chunkX > 0 && chunkY > 0 && chunkX < levelSizeAxis-1 && chunkY < levelSizeAxis-1 && tempChunk.special == "" || (tempChunk.customLevelChunk || tempChunk.randomTile))
                                {
                                    // Chunk 5 extending south
                                    if (longChunkType == 0)
                                    {
                                        // Partner slot one row south. The owner must already have
                                        // a south exit, so the merged piece spans a real passage.
                                        // The partner must be unfilled, have no special or
                                        // functionType, and share the owner's sector. Custom and
                                        // random-tile slots bypass all of these checks through the
                                        // trailing ||.
                                        tempChunkB = mapChunkArray[chunkX, chunkY + 1];
                                        if (tempChunk.exitS && !tempChunkB.filled && tempChunkB.special == "" && tempChunkB.functionType == "" && tempChunk.sector == tempChunkB.sector || (tempChunk.customLevelChunk || tempChunk.randomTile))
                                        {
                                            // The partner becomes part of the owner's piece: it is
                                            // marked filled and takes the owner's chunkID, so
                                            // later passes never pick it alone.
                                            tempChunkB.filled = true;
                                            SetMultiChunkID(tempChunkB.chunkID, tempChunk.chunkID);
                                            tempChunkB.chunkID = tempChunk.chunkID;

                                            chunkShape = 5;
                                            if(tempChunk.customLevelChunk)
                                            {
                                                chunkDirX = tempChunk.chunkDirX;
                                                chunkDirY = tempChunk.chunkDirY;
                                                chunkRotate = tempChunk.chunkRotate;
                                            }
                                            else
                                            {
                                                // Non-custom long pieces get random mirror flags in
                                                // both axes. A south or north partner uses rotate 0,
                                                // while an east or west partner further down uses
                                                // rotate 1.
                                                chunkDirX = gc.Choose("Normal", "Reverse");
                                                chunkDirY = gc.Choose("Normal", "Reverse");
                                                chunkRotate = 0;
                                            }

                                            longChunkDir = 1;
                                            xOffsetFix = 0;
                                            // World y falls as the row index rises, so moving the
                                            // centre down by 5.12 places it midway between the
                                            // owner's row and the partner's row below.
                                            yOffsetFix = -halfChunkSize;

                                            // Open-world layouts (levelShape 0) open every side of
                                            // the partner. Other shapes keep the partner's exits
                                            // from the layout.
                                            if (gc.levelShape == 0)
                                            {
                                                tempChunkB.exitN = true;
                                                tempChunkB.exitS = true;
                                                tempChunkB.exitE = true;
                                                tempChunkB.exitW = true;
                                            }

                                            // The blocked flags mark the seam inside the piece:
                                            // the owner's south side and the partner's north side
                                            // face each other within one chunk.
                                            tempChunk.blockedS = true;
                                            tempChunkB.blockedN = true;

                                            // Counted only on success. These counts feed the quota
                                            // tests that decide how the next slots are handled.
                                            longChunks++;

                                            hugeChunkMade = true;
                                        }
                                    }
                                    // Chunk 5 extending north
                                    else if (longChunkType == 1)
                                    {
                                        // Same rules as the south case, mirrored: the partner is
                                        // one row north, and the owner must already have a north
                                        // exit.
                                        tempChunkB = mapChunkArray[chunkX, chunkY - 1];
                                        if (tempChunk.exitN && !tempChunkB.filled && tempChunkB.special == "" && tempChunkB.functionType == "" && tempChunk.sector == tempChunkB.sector || (tempChunk.customLevelChunk || tempChunk.randomTile))
                                        {
                                            tempChunkB.filled = true;
                                            SetMultiChunkID(tempChunkB.chunkID, tempChunk.chunkID);
                                            tempChunkB.chunkID = tempChunk.chunkID;

                                            chunkShape = 5;
                                            if (tempChunk.customLevelChunk)
                                            {
                                                chunkDirX = tempChunk.chunkDirX;
                                                chunkDirY = tempChunk.chunkDirY;
                                                chunkRotate = tempChunk.chunkRotate;
                                            }
                                            else
                                            {
                                                chunkDirX = gc.Choose("Normal", "Reverse");
                                                chunkDirY = gc.Choose("Normal", "Reverse");
                                                chunkRotate = 0;
                                            }

                                            longChunkDir = 1;
                                            xOffsetFix = 0;
                                            // A partner to the north sits at a higher world y, so
                                            // the centre moves up by half a chunk.
                                            yOffsetFix = halfChunkSize;

                                            if (gc.levelShape == 0)
                                            {
                                                tempChunkB.exitN = true;
                                                tempChunkB.exitS = true;
                                                tempChunkB.exitE = true;
                                                tempChunkB.exitW = true;
                                            }

                                            tempChunk.blockedN = true;
                                            tempChunkB.blockedS = true;

                                            longChunks++;

                                            hugeChunkMade = true;
                                        }
                                    }
                                    // Chunk 5 extending east
                                    else if (longChunkType == 2)
                                    {
                                        // Partner one column east. Rotate 1 below turns the long
                                        // template sideways, and xOffsetFix moves the centre half
                                        // a chunk east.
                                        tempChunkB = mapChunkArray[chunkX + 1, chunkY];
                                        if (tempChunk.exitE && !tempChunkB.filled && tempChunkB.special == "" && tempChunkB.functionType == ""  && tempChunk.sector == tempChunkB.sector || (tempChunk.customLevelChunk || tempChunk.randomTile))
                                        {
                                            tempChunkB.filled = true;
                                            SetMultiChunkID(tempChunkB.chunkID, tempChunk.chunkID);
                                            tempChunkB.chunkID = tempChunk.chunkID;

                                            chunkShape = 5;
                                            if (tempChunk.customLevelChunk)
                                            {
                                                chunkDirX = tempChunk.chunkDirX;
                                                chunkDirY = tempChunk.chunkDirY;
                                                chunkRotate = tempChunk.chunkRotate;
                                            }
                                            else
                                            {
                                                chunkDirX = gc.Choose("Normal", "Reverse");
                                                chunkDirY = gc.Choose("Normal", "Reverse");
                                                chunkRotate = 1;
                                            }

                                            longChunkDir = 1;
                                            xOffsetFix = halfChunkSize;
                                            yOffsetFix = 0;

                                            if (gc.levelShape == 0)
                                            {
                                                tempChunkB.exitN = true;
                                                tempChunkB.exitS = true;
                                                tempChunkB.exitE = true;
                                                tempChunkB.exitW = true;
                                            }

                                            tempChunk.blockedE = true;
                                            tempChunkB.blockedW = true;

                                            longChunks++;

                                            hugeChunkMade = true;
                                        }
                                    }
                                    // Chunk 5 extending west
                                    else if (longChunkType == 3)
                                    {
                                        // Partner one column west. The centre moves half a chunk
                                        // west, so the piece is centred across the two columns.
                                        tempChunkB = mapChunkArray[chunkX - 1, chunkY];
                                        if (tempChunk.exitW && !tempChunkB.filled && tempChunkB.special == "" && tempChunkB.functionType == ""  && tempChunk.sector == tempChunkB.sector || (tempChunk.customLevelChunk || tempChunk.randomTile))
                                        {
                                            tempChunkB.filled = true;
                                            SetMultiChunkID(tempChunkB.chunkID, tempChunk.chunkID);
                                            tempChunkB.chunkID = tempChunk.chunkID;

                                            chunkShape = 5;
                                            if (tempChunk.customLevelChunk)
                                            {
                                                chunkDirX = tempChunk.chunkDirX;
                                                chunkDirY = tempChunk.chunkDirY;
                                                chunkRotate = tempChunk.chunkRotate;
                                            }
                                            else
                                            {
                                                chunkDirX = gc.Choose("Normal", "Reverse");
                                                chunkDirY = gc.Choose("Normal", "Reverse");
                                                chunkRotate = 1;
                                            }

                                            longChunkDir = 1;
                                            xOffsetFix = -halfChunkSize;
                                            yOffsetFix = 0;

                                            if (gc.levelShape == 0)
                                            {
                                                tempChunkB.exitN = true;
                                                tempChunkB.exitS = true;
                                                tempChunkB.exitE = true;
                                                tempChunkB.exitW = true;
                                            }

                                            tempChunk.blockedW = true;
                                            tempChunkB.blockedE = true;

                                            longChunks++;

                                            hugeChunkMade = true;
                                        }
                                    }
                                    // Chunk 6
                                    else if (longChunkType == 4)
                                    {
                                        // A huge piece covers the owner, the slot to its east, and
                                        // the slot above or below both. Custom and random-tile
                                        // slots extend north (y - 1). All other slots extend south
                                        // (y + 1), which the interior test at the top of this
                                        // block keeps in range.
                                        if(tempChunk.customLevelChunk || tempChunk.randomTile)
                                        {
                                            tempChunkB = mapChunkArray[chunkX + 1, chunkY];
                                            tempChunkC = mapChunkArray[chunkX, chunkY - 1];
                                            tempChunkD = mapChunkArray[chunkX + 1, chunkY - 1];
                                        }
                                        else
                                        {
                                            tempChunkB = mapChunkArray[chunkX + 1, chunkY];
                                            tempChunkC = mapChunkArray[chunkX, chunkY + 1];
                                            tempChunkD = mapChunkArray[chunkX + 1, chunkY + 1];
                                        }

                                        // For ordinary slots, all three partners must be unfilled,
                                        // have no special or functionType, and share the owner's
                                        // sector, and the owner must have a south exit into the
                                        // block. Custom and random-tile slots bypass these checks
                                        // through the trailing ||.
                                        if (tempChunk.exitS && !tempChunkB.filled && tempChunkB.special == "" && tempChunkB.functionType == "" && tempChunk.sector == tempChunkB.sector && !tempChunkC.filled && tempChunkC.special == "" && tempChunkC.functionType == "" && tempChunk.sector == tempChunkC.sector && !tempChunkD.filled && tempChunkD.special == "" && tempChunkD.functionType == "" && tempChunk.sector == tempChunkD.sector || (tempChunk.customLevelChunk || tempChunk.randomTile))
                                        {
                                            SetMultiChunkID(tempChunkB.chunkID, tempChunk.chunkID);
                                            SetMultiChunkID(tempChunkC.chunkID, tempChunk.chunkID);
                                            SetMultiChunkID(tempChunkD.chunkID, tempChunk.chunkID);

                                            tempChunkB.filled = true;
                                            tempChunkB.chunkID = tempChunk.chunkID;
                                            tempChunkC.filled = true;
                                            tempChunkC.chunkID = tempChunk.chunkID;
                                            tempChunkD.filled = true;
                                            tempChunkD.chunkID = tempChunk.chunkID;

                                            chunkShape = 6;
                                            if (tempChunk.customLevelChunk)
                                            {
                                                chunkDirX = tempChunk.chunkDirX;
                                                chunkDirY = tempChunk.chunkDirY;
                                                chunkRotate = tempChunk.chunkRotate;
                                            }
                                            else
                                            {
                                                chunkDirX = gc.Choose("Normal", "Reverse");
                                                chunkDirY = gc.Choose("Normal", "Reverse");
                                                // Non-custom huge pieces may also be rotated, unlike
                                                // long pieces, whose rotation follows from their
                                                // direction.
                                                chunkRotate = gc.Choose(0, 1);
                                            }

                                            longChunkDir = 1;
                                            // The centre moves half a chunk east and half a chunk
                                            // toward the partner row. With halfChunkSize 5.12, a
                                            // southward block ends up 5.12 to the right of and
                                            // 5.12 below the owner's centre.
                                            xOffsetFix = halfChunkSize;
                                            if (tempChunk.customLevelChunk || tempChunk.randomTile)
                                            {
                                                yOffsetFix = halfChunkSize;
                                            }
                                            else
                                            {
                                                yOffsetFix = -halfChunkSize;
                                            }

                                            if (gc.levelShape == 0)
                                            {
                                                tempChunkB.exitN = true;
                                                tempChunkB.exitS = true;
                                                tempChunkB.exitE = true;
                                                tempChunkB.exitW = true;

                                                tempChunkC.exitN = true;
                                                tempChunkC.exitS = true;
                                                tempChunkC.exitE = true;
                                                tempChunkC.exitW = true;

                                                tempChunkD.exitN = true;
                                                tempChunkD.exitS = true;
                                                tempChunkD.exitE = true;
                                                tempChunkD.exitW = true;
                                            }
                                            // Shape 1
                                            else
                                            {
                                                // In non-open layouts, the four quarters are linked
                                                // to one another across the internal seams, so the
                                                // whole block counts as connected.
                                                tempChunk.exitE = true;
                                                tempChunk.exitS = true;

                                                tempChunkB.exitW = true;
                                                tempChunkB.exitS = true;

                                                tempChunkC.exitN = true;
                                                tempChunkC.exitE = true;

                                                tempChunkD.exitN = true;
                                                tempChunkD.exitW = true;

                                            }

                                            // Each quarter is blocked on the two sides that face
                                            // the other quarters. These are the same internal
                                            // edges that the exits above open.
                                            tempChunk.blockedS = true;
                                            tempChunk.blockedE = true;

                                            tempChunkB.blockedS = true;
                                            tempChunkB.blockedW = true;

                                            tempChunkC.blockedN = true;
                                            tempChunkC.blockedE = true;

                                            tempChunkD.blockedN = true;
                                            tempChunkD.blockedW = true;

                                            // Counted only on success, feeding the huge quota
                                            // checks for the following slots.
                                            hugeChunks++;

                                            hugeChunkMade = true;
                                        }
                                    }

                                    // Back to normal size chunk if long chunk couldn't fit
                                    if (longChunkDir == 0)
                                    {
                                        longChunkCheck = 0;
                                    }
                                    // If level shape is open world
                                    else if (gc.levelShape == 0)
                                    {
                                        // In open-world layouts the owner slot is opened on all
                                        // four sides as well. This runs whenever the size and
                                        // custom test passed, whether or not the partner was
                                        // claimed.
                                        tempChunk.exitN = true;
                                        tempChunk.exitS = true;
                                        tempChunk.exitE = true;
                                        tempChunk.exitW = true;
                                    }
                                }
                            }

                            if(!hugeChunkMade && longChunkCheck != 0)
                            {
                                // The planned long or huge piece did not fit, so the slot is
                                // released and nothing is written this pass. It will be drawn
                                // again later, possibly with another piece type once the try
                                // counters run out.
                                tempChunk.filled = false;
                            }
                            else
                            {
                                // Standard chunk
                                if (longChunkCheck == 0)
                                {
                                    // Custom level chunk or tile
                                    if (tempChunk.customLevelChunk)
                                    {
                                        // A custom slot's orientation comes straight from the slot
                                        // data, and it is placed as a single shape 0 chunk.
                                        chunkShape = 0;

                                        chunkDirX = tempChunk.chunkDirX;
                                        chunkDirY = tempChunk.chunkDirY;
                                        chunkRotate = tempChunk.chunkRotate;
                                    }
                                    // Exits on all sides
                                    else if (northExit && southExit && eastExit && westExit)
                                    {
                                        // The slot's exit count picks the shape: 0 has four exits,
                                        // 1 three, 2 a straight pair, 3 a corner, 4 one exit. The
                                        // single-exit cases below show this when they open sides
                                        // to match the chosen shape. A four-exit slot can only be
                                        // shape 0, so only its orientation is random.
                                        chunkShape = 0;
                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = gc.Choose("Normal", "Reverse");
                                        chunkRotate = gc.Choose(0, 1);
                                    }
                                    // Exit on 3 sides but not north
                                    else if (!northExit && southExit && eastExit && westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            // Branch layouts (levelShape 2) always take the shape
                                            // whose exits exactly match the slot: 1 for three
                                            // exits, 2 for straight, 3 for corners, 4 for dead
                                            // ends.
                                            chunkShape = 1;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }

                                        // The fixed chunkDirY and chunkRotate values in the four
                                        // three-exit cases are what set them apart from each
                                        // other. They are randomised only when the choice falls to
                                        // shape 0.
                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = "Normal";
                                        if (chunkShape == 0)
                                        {
                                            // Choosing shape 0 also opens the missing side in the
                                            // layout, so the slot's exits stay in step with the
                                            // fully open template.
                                            tempChunk.exitN = true;
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                    }
                                    // Exit on 3 sides but not south
                                    else if (northExit && !southExit && eastExit && westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 1;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }

                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = "Reverse";
                                        if (chunkShape == 0)
                                        {
                                            tempChunk.exitS = true;
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                    }
                                    // Exit on 3 sides but not east
                                    else if (northExit && southExit && !eastExit && westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 1;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }

                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = "Reverse";
                                        chunkRotate = 1;
                                        if (chunkShape == 0)
                                        {
                                            tempChunk.exitE = true;
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                    }
                                    // Exit on 3 sides but not west
                                    else if (northExit && southExit && eastExit && !westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 1;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }

                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = "Normal";
                                        chunkRotate = 1;
                                        if (chunkShape == 0)
                                        {
                                            tempChunk.exitW = true;
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                    }
                                    // Exit north and south but not east and west
                                    else if (northExit && southExit && !eastExit && !westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            // A straight north–south slot becomes a straight piece
                                            // in branch layouts. Elsewhere it is fully open or
                                            // straight.
                                            chunkShape = 2;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(0, 0, 2);
                                        }

                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = gc.Choose("Normal", "Reverse");
                                        if (chunkShape == 0)
                                        {
                                            tempChunk.exitE = true;
                                            tempChunk.exitW = true;
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                    }
                                    // Exit east and west but not north and south
                                    else if (!northExit && !southExit && eastExit && westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 2;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = gc.Choose(0, 0, 1);
                                        }
                                        else
                                        {
                                            // Outside branch and square layouts, an east–west slot
                                            // is always opened to shape 0.
                                            chunkShape = 0;
                                        }

                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = "Normal";
                                        chunkRotate = 1;
                                        if (chunkShape == 0)
                                        {
                                            tempChunk.exitN = true;
                                            tempChunk.exitS = true;
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                    }
                                    // Exit south and east but not north and west
                                    else if (!northExit && southExit && eastExit && !westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 3;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = 0;
                                        }
                                        else
                                        {
                                            // Outside branch and square layouts, a corner slot may
                                            // become fully open (0), a three-exit piece (1) or
                                            // stay a corner (3). The value 3 is listed twice.
                                            chunkShape = gc.Choose(0, 1, 3, 3);
                                        }

                                        chunkDirX = "Normal";
                                        chunkDirY = "Normal";
                                        if (chunkShape == 0)
                                        {
                                            // Shape 0 opens both missing sides and randomises the
                                            // orientation. Shape 1 opens only the west side,
                                            // giving three exits. Shape 3 keeps the corner's fixed
                                            // flips.
                                            tempChunk.exitN = true;
                                            tempChunk.exitW = true;
                                            chunkDirX = gc.Choose("Normal", "Reverse");
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                        else if (chunkShape == 1)
                                        {
                                            // Upgrading to shape 1 adds exactly one exit. Together
                                            // with the existing south and east exits, this gives
                                            // the three sides that shape 1 needs.
                                            tempChunk.exitW = true;
                                            chunkDirX = gc.Choose("Normal", "Reverse");
                                        }
                                    }
                                    // Exit south and west but not north and east
                                    else if (!northExit && southExit && !eastExit && westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 3;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = 0;
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(0, 1, 3, 3);
                                        }

                                        chunkDirX = "Reverse";
                                        chunkDirY = "Normal";
                                        if (chunkShape == 0)
                                        {
                                            tempChunk.exitN = true;
                                            tempChunk.exitE = true;
                                            chunkDirX = gc.Choose("Normal", "Reverse");
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                        else if (chunkShape == 1)
                                        {
                                            tempChunk.exitE = true;
                                            chunkDirX = gc.Choose("Normal", "Reverse");
                                        }
                                    }
                                    // Exit north and east but not south and west
                                    else if (northExit && !southExit && eastExit && !westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 3;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = 0;
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(0, 1, 3, 3);
                                        }

                                        chunkDirX = "Normal";
                                        chunkDirY = "Reverse";
                                        if (chunkShape == 0)
                                        {
                                            tempChunk.exitS = true;
                                            tempChunk.exitW = true;
                                            chunkDirX = gc.Choose("Normal", "Reverse");
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                        else if (chunkShape == 1)
                                        {
                                            tempChunk.exitW = true;
                                            chunkDirX = gc.Choose("Normal", "Reverse");
                                        }
                                    }
                                    // Exit north and west but not south and east
                                    else if (northExit && !southExit && !eastExit && westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 3;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = 0;
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(0, 1, 3, 3);
                                        }

                                        chunkDirX = "Reverse";
                                        chunkDirY = "Reverse";
                                        if (chunkShape == 0)
                                        {
                                            tempChunk.exitS = true;
                                            tempChunk.exitE = true;
                                            chunkDirX = gc.Choose("Normal", "Reverse");
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                            chunkRotate = gc.Choose(0, 1);
                                        }
                                        else if (chunkShape == 1)
                                        {
                                            tempChunk.exitE = true;
                                            chunkDirX = gc.Choose("Normal", "Reverse");
                                        }
                                    }
                                    // Exit south
                                    else if (!northExit && southExit && !eastExit && !westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 4;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = 0;
                                        }
                                        else
                                        {
                                            // Outside branch and square layouts, a dead end may
                                            // become shape 1, 2, 3 or 4. The values 2 and 4 are
                                            // listed twice.
                                            chunkShape = gc.Choose(1, 2, 2, 3, 4, 4);
                                        }

                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = "Normal";
                                        // Extra exits are opened so that the layout matches the
                                        // shape. Shape 1 adds both sides to reach three exits.
                                        // Shape 2 adds the opposite side for a straight run. Shape
                                        // 3 adds one side to form a corner. Shape 4 adds nothing.
                                        if (chunkShape == 1)
                                        {
                                            tempChunk.exitE = true;
                                            tempChunk.exitW = true;
                                        }
                                        else if (chunkShape == 2)
                                        {
                                            tempChunk.exitN = true;
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                        }
                                        else if (chunkShape == 3)
                                        {
                                            // For a corner grown from a dead end, the side that is
                                            // opened follows the random X flip. "Normal" opens
                                            // east and "Reverse" opens west, so the exit and the
                                            // mirrored template agree.
                                            if (chunkDirX == "Normal")
                                            {
                                                tempChunk.exitE = true;
                                            }
                                            else if (chunkDirX == "Reverse")
                                            {
                                                tempChunk.exitW = true;
                                            }
                                        }
                                    }
                                    // Exit north
                                    else if (northExit && !southExit && !eastExit && !westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 4;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = 0;
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(1, 2, 2, 3, 4, 4);
                                        }

                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = "Reverse";
                                        if (chunkShape == 1)
                                        {
                                            tempChunk.exitE = true;
                                            tempChunk.exitW = true;
                                        }
                                        else if (chunkShape == 2)
                                        {
                                            tempChunk.exitS = true;
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                        }
                                        else if (chunkShape == 3)
                                        {
                                            if (chunkDirX == "Normal")
                                            {
                                                tempChunk.exitE = true;
                                            }
                                            else if (chunkDirX == "Reverse")
                                            {
                                                tempChunk.exitW = true;
                                            }
                                        }
                                    }
                                    // Exit east
                                    else if (!northExit && !southExit && eastExit && !westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 4;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = 0;
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(1, 2, 2, 3, 4, 4);
                                        }

                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = "Normal";
                                        chunkRotate = 1;
                                        if (chunkShape == 1)
                                        {
                                            tempChunk.exitN = true;
                                            tempChunk.exitS = true;
                                        }
                                        else if (chunkShape == 2)
                                        {
                                            tempChunk.exitW = true;
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                        }
                                        else if (chunkShape == 3)
                                        {
                                            // East and west dead ends are handled rotated
                                            // (chunkRotate 1), so here the Y flip picks the added
                                            // side: "Normal" opens south and "Reverse" opens
                                            // north.
                                            if (chunkDirY == "Normal")
                                            {
                                                tempChunk.exitS = true;
                                            }
                                            else if (chunkDirY == "Reverse")
                                            {
                                                tempChunk.exitN = true;
                                            }
                                        }
                                    }
                                    // Exit west
                                    else if (!northExit && !southExit && !eastExit && westExit)
                                    {
                                        // level shape 2 (branches)
                                        if (gc.levelShape == 2)
                                        {
                                            chunkShape = 4;
                                        }
                                        // square map
                                        else if (squareMap)
                                        {
                                            chunkShape = 0;
                                        }
                                        else
                                        {
                                            chunkShape = gc.Choose(1, 2, 2, 3, 4, 4);
                                        }

                                        chunkDirX = gc.Choose("Normal", "Reverse");
                                        chunkDirY = "Reverse";
                                        chunkRotate = 1;
                                        if (chunkShape == 1)
                                        {
                                            tempChunk.exitN = true;
                                            tempChunk.exitS = true;
                                        }
                                        else if (chunkShape == 2)
                                        {
                                            tempChunk.exitE = true;
                                            chunkDirY = gc.Choose("Normal", "Reverse");
                                        }
                                        else if (chunkShape == 3)
                                        {
                                            if (chunkDirY == "Normal")
                                            {
                                                tempChunk.exitS = true;
                                            }
                                            else if (chunkDirY == "Reverse")
                                            {
                                                tempChunk.exitN = true;
                                            }
                                        }
                                    }
                                }

                                // Specials override whatever shape was chosen above. LevelStart
                                // keeps only its north exit toward the layout, and LevelEnd keeps
                                // only its south exit. Their X flip is random, while their Y flip
                                // is fixed.
                                if (tempChunk.special == "LevelStart")
                                {
                                    chunkShape = 10;
                                    tempChunk.exitN = true;
                                    tempChunk.exitS = false;
                                    tempChunk.exitE = false;
                                    tempChunk.exitW = false;
                                    chunkDirX = gc.Choose("Normal", "Reverse");
                                    chunkDirY = "Reverse";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "LevelEnd")
                                {
                                    chunkShape = 11;
                                    tempChunk.exitN = false;
                                    tempChunk.exitS = true;
                                    tempChunk.exitE = false;
                                    tempChunk.exitW = false;
                                    chunkDirX = gc.Choose("Normal", "Reverse");
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "Canal")
                                {
                                    // Canal specials map to fixed shapes 12 to 20 with no
                                    // mirroring or rotation, so each canal piece keeps its
                                    // authored orientation.
                                    chunkShape = 12;
                                    chunkDirX = "Normal";
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "CanalBridge")
                                {
                                    chunkShape = 13;
                                    chunkDirX = "Normal";
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "CanalEndE")
                                {
                                    chunkShape = 14;
                                    chunkDirX = "Normal";
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "CanalEndW")
                                {
                                    chunkShape = 15;
                                    chunkDirX = "Normal";
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "CanalCross")
                                {
                                    chunkShape = 16;
                                    chunkDirX = "Normal";
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "CanalNS")
                                {
                                    chunkShape = 17;
                                    chunkDirX = "Normal";
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "CanalEndN")
                                {
                                    chunkShape = 18;
                                    chunkDirX = "Normal";
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "CanalEndS")
                                {
                                    chunkShape = 19;
                                    chunkDirX = "Normal";
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }
                                else if (tempChunk.special == "CanalBridgeNS")
                                {
                                    chunkShape = 20;
                                    chunkDirX = "Normal";
                                    chunkDirY = "Normal";
                                    chunkRotate = 0;
                                }

                                // Some themes only use open chunk shapes
                                if (gc.levelTheme == 2)
                                {
                                    // Theme 2 replaces shapes 1 to 4 with the open shape 0. Long,
                                    // huge and special shapes (5 and up) are left as they are.
                                    if (chunkShape >= 1 && chunkShape <= 4)
                                    {
                                        chunkShape = 0;
                                    }
                                }
                                // Keep chunks next to canals open
                                else if (gc.levelTheme == 3)
                                {
                                    // Theme 3 forces shape 0 on a plain slot whose southern or
                                    // eastern neighbour is a canal piece. Because of the else-if,
                                    // the northern or western neighbour is checked only when the
                                    // slot is in row 9 or column 9.
                                    if (chunkY < 9)
                                    {
                                        if (mapChunkArray[chunkX, chunkY + 1].special.Contains("Canal") && mapChunkArray[chunkX, chunkY].special == "")
                                        {
                                            chunkShape = 0;
                                        }
                                    }
                                    else if (chunkY > 0 && mapChunkArray[chunkX, chunkY - 1].special.Contains("Canal") && mapChunkArray[chunkX, chunkY].special == "")
                                    {
                                        chunkShape = 0;
                                    }

                                    // The east check reads column chunkX + 1, so it is guarded by
                                    // chunkX < 9 to stay inside the 10-wide grid.
                                    if (chunkX < 9)
                                    {
                                        if (mapChunkArray[chunkX + 1, chunkY].special.Contains("Canal") && mapChunkArray[chunkX, chunkY].special == "")
                                        {
                                            chunkShape = 0;
                                        }
                                    }
                                    else if (chunkX > 0 && mapChunkArray[chunkX - 1, chunkY].special.Contains("Canal") && mapChunkArray[chunkX, chunkY].special == "")
                                    {
                                        chunkShape = 0;
                                    }
                                }
                                else if (gc.levelTheme == 4)
                                {
                                    // Themes 4 and 5 likewise reduce shapes 1 to 4 to shape 0.
                                    if (chunkShape >= 1 && chunkShape <= 4)
                                    {
                                        chunkShape = 0;
                                    }
                                }
                                else if (gc.levelTheme == 5 && chunkShape >= 1 && chunkShape <= 4)
                                {
                                    chunkShape = 0;
                                }

                                // Pick a chunk that fits this slot
                                ChunkData chosenChunk = chunkListBasic[0];
                                // foundChunk ends the picking loop, and skipChunk also leaves
                                // worldChunks untouched for this slot. chosenChunk starts as the
                                // first pool entry, which a custom slot keeps if its name matches
                                // nothing.
                                bool foundChunk = false;
                                bool skipChunk = false;
                                // Centre of the slot in world units, with y falling as rows go
                                // south, since 102.4 is 10 × 10.24. For [2, 3] with no offsets: x
                                // = 20.48 − 0.32 + 5.12 = 25.28, and y = −30.72 + 102.4 + 0.32 −
                                // 5.12 − 0.64 = 66.24.
                                Vector3 chunkPos = new Vector2(chunkSize * chunkX - halfTileSize + halfChunkSize + xOffsetFix, -chunkSize * chunkY + 102.4f + halfTileSize - halfChunkSize - tileSize + yOffsetFix);
                                int chunkTries = 0;
                                // Each slot searches the pool for the forced theme 4 chunks at
                                // most once, so a slot whose shape has no such chunk does not
                                // rescan on every try.
                                bool checkedDeportationCenter = false;
                                bool checkedConfiscationCenter = false;

                                while (!foundChunk)
                                {
                                    List<ChunkData> chunkPool = chunkListBasic;
                                    // The pool is chosen afresh on every try, so from try 51
                                    // onward the backup list is used whenever
                                    // useOnlyChunkPackChunks is set.
                                    if (chunkTries > 50 && gc.sessionDataBig.useOnlyChunkPackChunks)
                                    {
                                        chunkPool = chunkListBasicBackup;
                                    }

                                    // Custom level chunk
                                    if (tempChunk.customLevelChunk)
                                    {
                                        bool foundCustomChunk = false;
                                        // A custom slot takes the first pool entry whose chunkName
                                        // equals the slot's. If none matches, the custom level's
                                        // own chunk list is searched next.
                                        foreach (ChunkData data in chunkPool)
                                        {
                                            if (data.chunkName == tempChunk.chunkName)
                                            {
                                                chosenChunk = data;
                                                foundCustomChunk = true;
                                                break;
                                            }
                                        }

                                        if (!foundCustomChunk)
                                        {
                                            foreach (ChunkData data in gc.loadLevel.customLevel.chunkList)
                                            {
                                                if (data.chunkName == tempChunk.chunkName)
                                                {
                                                    chosenChunk = data;
                                                    foundCustomChunk = true;
                                                    break;
                                                }
                                            }
                                        }

                                        // A custom slot always ends the loop after one pass,
                                        // matched or not. No shape or CanUseChunk test applies to
                                        // it.
                                        foundChunk = true;
                                    }
                                    // Custom level slot without a chunk
                                    else if (gc.customLevel && !gc.customRandomLevel && !tempChunk.customLevelChunk && !tempChunk.randomTile)
                                    {
                                        // Slots of a fixed custom level with no chunk assigned are
                                        // finished without writing anything to worldChunks.
                                        foundChunk = true;
                                        skipChunk = true;
                                    }
                                    // Random chunk
                                    else
                                    {
                                        // The index into whichever pool is in use also serves as
                                        // the key recorded in gc.sessionData.usedChunks and
                                        // checked by CanUseChunk.
                                        int randChunkNum = Random.Range(0, chunkPool.Count);
                                        ChunkData randChunk = chunkPool[randChunkNum];
                                        bool forcedChunk = false;

                                        if (gc.levelTheme == 4)
                                        {
                                            // In theme 4, the first slot that searches collects
                                            // every DeportationCenter chunk of this slot's shape.
                                            // If there are any, it takes one at random and marks
                                            // it as placed. Later slots skip this step once it is
                                            // placed.
                                            if (!placedDeportationCenter && !checkedDeportationCenter && !forcedChunk)
                                            {
                                                checkedDeportationCenter = true;
                                                List<ChunkData> deportationChunks = new List<ChunkData>();
                                                for (int poolIndex = 0; poolIndex < chunkPool.Count; ++poolIndex)
                                                {
                                                    // Only chunks whose shape equals the slot's qualify,
                                                    // so a forced chunk always matches the planned
                                                    // piece.
                                                    if (chunkPool[poolIndex].description == "DeportationCenter" && chunkShape == chunkPool[poolIndex].shape)
                                                    {
                                                        deportationChunks.Add(chunkPool[poolIndex]);
                                                    }
                                                }

                                                if (deportationChunks.Count > 0)
                                                {
                                                    randChunk = deportationChunks[Random.Range(0, deportationChunks.Count)];
                                                    forcedChunk = true;
                                                    placedDeportationCenter = true;
                                                }
                                            }

                                            if (!placedConfiscationCenter && !checkedConfiscationCenter && !forcedChunk)
                                            {
                                                checkedConfiscationCenter = true;
                                                List<ChunkData> confiscationChunks = new List<ChunkData>();
                                                for (int poolIndex = 0; poolIndex < chunkPool.Count; ++poolIndex)
                                                {
                                                    if (chunkPool[poolIndex].description == "ConfiscationCenter" && chunkShape == chunkPool[poolIndex].shape)
                                                    {
                                                        confiscationChunks.Add(chunkPool[poolIndex]);
                                                    }
                                                }

                                                if (confiscationChunks.Count > 0)
                                                {
                                                    randChunk = confiscationChunks[Random.Range(0, confiscationChunks.Count)];
                                                    forcedChunk = true;
                                                    placedConfiscationCenter = true;
                                                }
                                            }
                                        }

                                        // A forced chunk skips the CanUseChunk and functionType
                                        // tests below.
                                        if (forcedChunk)
                                        {
                                            foundChunk = true;
                                        }
                                        else if (randChunk == null)
                                        {
                                            // An empty pool entry is skipped, and chunkTries still
                                            // rises so that the relaxed rules can eventually kick
                                            // in.
                                            foundChunk = false;
                                        }
                                        else if (chunkTries < 500 && randChunk.shape == chunkShape && CanUseChunk(null, randChunk, true, randChunkNum, chunkShape, chunkPos) && randChunk.functionType == tempChunk.functionType)
                                        {
                                            // Up to 500 tries, a candidate must match the shape
                                            // and the slot's functionType and pass CanUseChunk
                                            // with the session check. That check rejects chunks
                                            // already recorded in gc.sessionData.usedChunks and
                                            // applies the per-description caps.
                                            foundChunk = true;
                                        }
                                        else if (chunkTries >= 500 && randChunk.shape == chunkShape && CanUseChunk(null, randChunk, false, randChunkNum, chunkShape, chunkPos) && randChunk.functionType == tempChunk.functionType)
                                        {
                                            // From try 500 on, the session check is off. Chunks
                                            // used in earlier levels become allowed, and the
                                            // description caps never trigger because
                                            // sameChunkCount stays 0. Reuse of the same entry in
                                            // this level and the theme 0 ban list still apply.
                                            foundChunk = true;
                                        }

                                        if (foundChunk)
                                        {
                                            chosenChunk = randChunk;
                                            // The index is recorded once, so later slots and
                                            // levels can avoid this pool entry during their first
                                            // 500 tries.
                                            if (!gc.sessionData.usedChunks.Contains(randChunkNum))
                                            {
                                                gc.sessionData.usedChunks.Add(randChunkNum);
                                            }
                                            // Every pick is appended, so CanUseChunk can count
                                            // descriptions and spot repeats for the rest of this
                                            // level.
                                            usedChunksThisLevelBasic.Add(chosenChunk);
                                        }

                                        // Counts only the random-pick path, which drives both the
                                        // backup-pool switch after 50 tries and the relaxed rules
                                        // after 500.
                                        chunkTries++;
                                    }
                                }

                                // Store the chunk in the world grid
                                if (!skipChunk)
                                {
                                    // The stored shape is the chunk's own shape, which equals the
                                    // planned shape for random picks. For custom slots it is
                                    // whatever the named chunk declares.
                                    worldChunks[chunkX, chunkY].chunkName = chosenChunk.chunkName;
                                    worldChunks[chunkX, chunkY].chunkShape = chosenChunk.shape;
                                    // The direction strings are stored as numbers: 0 for "Normal"
                                    // and 1 for "Reverse".
                                    if (chunkDirX == "Normal")
                                    {
                                        worldChunks[chunkX, chunkY].chunkDirX = 0;
                                    }
                                    else
                                    {
                                        worldChunks[chunkX, chunkY].chunkDirX = 1;
                                    }
                                    if (chunkDirY == "Normal")
                                    {
                                        worldChunks[chunkX, chunkY].chunkDirY = 0;
                                    }
                                    else
                                    {
                                        worldChunks[chunkX, chunkY].chunkDirY = 1;
                                    }
                                    worldChunks[chunkX, chunkY].chunkRotate = chunkRotate;
                                    // Corner 0 marks a single-slot chunk, or the south-west part
                                    // of a larger one once the multi-slot branches below have run.
                                    worldChunks[chunkX, chunkY].chunkCorner = 0;

                                    // Copy the chunk to the other slots of a long or huge chunk
                                    if (longChunkCheck == 1)
                                    {
                                        // Each partner copies the owner's name, shape and
                                        // orientation. chunkCorner tells the parts apart: along a
                                        // north–south pair, the northern slot gets 1 and the
                                        // southern 0; along an east–west pair, the eastern slot
                                        // gets 1 and the western 0.
                                        if (longChunkType == 0)
                                        {
                                            worldChunks[chunkX, chunkY + 1].chunkName = worldChunks[chunkX, chunkY].chunkName;
                                            worldChunks[chunkX, chunkY + 1].chunkShape = worldChunks[chunkX, chunkY].chunkShape;
                                            worldChunks[chunkX, chunkY + 1].chunkDirX = worldChunks[chunkX, chunkY].chunkDirX;
                                            worldChunks[chunkX, chunkY + 1].chunkDirY = worldChunks[chunkX, chunkY].chunkDirY;
                                            worldChunks[chunkX, chunkY + 1].chunkRotate = worldChunks[chunkX, chunkY].chunkRotate;
                                            worldChunks[chunkX, chunkY].chunkCorner = 1;
                                            worldChunks[chunkX, chunkY + 1].chunkCorner = 0;
                                        }
                                        else if (longChunkType == 1)
                                        {
                                            worldChunks[chunkX, chunkY - 1].chunkName = worldChunks[chunkX, chunkY].chunkName;
                                            worldChunks[chunkX, chunkY - 1].chunkShape = worldChunks[chunkX, chunkY].chunkShape;
                                            worldChunks[chunkX, chunkY - 1].chunkDirX = worldChunks[chunkX, chunkY].chunkDirX;
                                            worldChunks[chunkX, chunkY - 1].chunkDirY = worldChunks[chunkX, chunkY].chunkDirY;
                                            worldChunks[chunkX, chunkY - 1].chunkRotate = worldChunks[chunkX, chunkY].chunkRotate;
                                            worldChunks[chunkX, chunkY].chunkCorner = 0;
                                            worldChunks[chunkX, chunkY - 1].chunkCorner = 1;
                                        }
                                        else if (longChunkType == 2)
                                        {
                                            worldChunks[chunkX + 1, chunkY].chunkName = worldChunks[chunkX, chunkY].chunkName;
                                            worldChunks[chunkX + 1, chunkY].chunkShape = worldChunks[chunkX, chunkY].chunkShape;
                                            worldChunks[chunkX + 1, chunkY].chunkDirX = worldChunks[chunkX, chunkY].chunkDirX;
                                            worldChunks[chunkX + 1, chunkY].chunkDirY = worldChunks[chunkX, chunkY].chunkDirY;
                                            worldChunks[chunkX + 1, chunkY].chunkRotate = worldChunks[chunkX, chunkY].chunkRotate;
                                            worldChunks[chunkX, chunkY].chunkCorner = 0;
                                            worldChunks[chunkX + 1, chunkY].chunkCorner = 1;
                                        }
                                        else if (longChunkType == 3)
                                        {
                                            worldChunks[chunkX - 1, chunkY].chunkName = worldChunks[chunkX, chunkY].chunkName;
                                            worldChunks[chunkX - 1, chunkY].chunkShape = worldChunks[chunkX, chunkY].chunkShape;
                                            worldChunks[chunkX - 1, chunkY].chunkDirX = worldChunks[chunkX, chunkY].chunkDirX;
                                            worldChunks[chunkX - 1, chunkY].chunkDirY = worldChunks[chunkX, chunkY].chunkDirY;
                                            worldChunks[chunkX - 1, chunkY].chunkRotate = worldChunks[chunkX, chunkY].chunkRotate;
                                            worldChunks[chunkX, chunkY].chunkCorner = 1;
                                            worldChunks[chunkX - 1, chunkY].chunkCorner = 0;
                                        }
                                        else if (longChunkType == 4)
                                        {
                                            // The partner row is recomputed with the same rule as
                                            // when the piece was claimed: north for custom and
                                            // random-tile slots, south for the rest.
                                            int partnerY = (tempChunk.customLevelChunk || tempChunk.randomTile) ? chunkY - 1 : chunkY + 1;
                                            bool partnersNorth = partnerY < chunkY;
                                            worldChunks[chunkX + 1, chunkY].chunkName = worldChunks[chunkX, chunkY].chunkName;
                                            worldChunks[chunkX, partnerY].chunkName = worldChunks[chunkX, chunkY].chunkName;
                                            worldChunks[chunkX + 1, partnerY].chunkName = worldChunks[chunkX, chunkY].chunkName;
                                            worldChunks[chunkX + 1, chunkY].chunkShape = worldChunks[chunkX, chunkY].chunkShape;
                                            worldChunks[chunkX, partnerY].chunkShape = worldChunks[chunkX, chunkY].chunkShape;
                                            worldChunks[chunkX + 1, partnerY].chunkShape = worldChunks[chunkX, chunkY].chunkShape;
                                            worldChunks[chunkX + 1, chunkY].chunkDirX = worldChunks[chunkX, chunkY].chunkDirX;
                                            worldChunks[chunkX, partnerY].chunkDirX = worldChunks[chunkX, chunkY].chunkDirX;
                                            worldChunks[chunkX + 1, partnerY].chunkDirX = worldChunks[chunkX, chunkY].chunkDirX;
                                            worldChunks[chunkX + 1, chunkY].chunkDirY = worldChunks[chunkX, chunkY].chunkDirY;
                                            worldChunks[chunkX, partnerY].chunkDirY = worldChunks[chunkX, chunkY].chunkDirY;
                                            worldChunks[chunkX + 1, partnerY].chunkDirY = worldChunks[chunkX, chunkY].chunkDirY;
                                            worldChunks[chunkX + 1, chunkY].chunkRotate = worldChunks[chunkX, chunkY].chunkRotate;
                                            worldChunks[chunkX, partnerY].chunkRotate = worldChunks[chunkX, chunkY].chunkRotate;
                                            worldChunks[chunkX + 1, partnerY].chunkRotate = worldChunks[chunkX, chunkY].chunkRotate;
                                            // Huge pieces number their quarters 0 south-west, 1
                                            // south-east, 2 north-west and 3 north-east. With
                                            // partners to the south, the owner is the north-west
                                            // quarter and gets 2, and the slot below it gets 0.
                                            worldChunks[chunkX, chunkY].chunkCorner = partnersNorth ? 0 : 2;
                                            worldChunks[chunkX + 1, chunkY].chunkCorner = partnersNorth ? 1 : 3;
                                            worldChunks[chunkX, partnerY].chunkCorner = partnersNorth ? 2 : 0;
                                            worldChunks[chunkX + 1, partnerY].chunkCorner = partnersNorth ? 3 : 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Wait for next frame if it's been maxChunkTime seconds since last
            if (Time.realtimeSinceStartup - start > maxChunkTime)
            {
                // Yields a frame once the 20 ms budget is used up, so a long search does not
                // freeze the game. The check runs only between passes, so a single pass can exceed
                // the budget.
                yield return null;
                // The budget is measured from the resume, not from the coroutine's start, so each
                // frame gets a fresh 20 ms.
                start = Time.realtimeSinceStartup;
            }

            // Should get some variety between tries after a few tries. Otherwise it can sit on the same seed for a LONG time sometimes.
            Random.InitState(gc.loadLevel.randomSeedNum + triesCount);
        }

        // Row 0 of the layout is its northern edge. Flipping the rows makes the new y index grow
        // northward instead.
        WorldChunk[,] worldChunksNew = new WorldChunk[10, 10];
        for (int i = 0; i < 10; ++i)
        {
            for (int j = 0; j < 10; ++j)
            {
                // For example, the entry at [4, 2] moves to [4, 7], since 9 − 2 = 7.
                worldChunksNew[i, j] = worldChunks[i, 9 - j];
            }
        }

        // Debug performance
        Debug.LogError("B: " + Time.timeSinceLevelLoad + " - " + Time.realtimeSinceStartup);

        for (int i = 0; i < 10; ++i)
        {
            for (int j = 0; j < 10; ++j)
            {
                // Slots without a chunk name are not copied, so the target grid keeps whatever
                // those cells already held.
                if(worldChunksNew[i, j].chunkName != "" && worldChunksNew[i, j].chunkName != null)
                {
                    if(fillType == "Main")
                    {
                        // "Main" maps the flipped entry [i, j] to [i + 3, j + 3], and "Building"
                        // maps it to [i + 99, j + 99]. For example, [4, 7] lands at [7, 10] or at
                        // [103, 106]. Any other fillType copies nothing.
                        gc.streamingWorldController.worldChunks[i+3, j+3] = worldChunksNew[i, j];
                    }
                    else if (fillType == "Building")
                    {
                        gc.streamingWorldController.worldChunks[i + 99, j + 99] = worldChunksNew[i, j];
                    }
                }
            }
        }

        // Cleared only after the copy, so a caller polling this flag sees the world grid
        // completely filled.
        fillingMapChunks = false;
    }

    /// <summary>
    /// Decides whether a candidate chunk may be placed. It rejects chunks recorded in earlier
    /// sessions, unless checkSessionData is false, and rejects reusing the same chunk within this
    /// level unless its description is Generic or Lake. In theme 0 it also bans a list of
    /// descriptions outright and caps how often others may repeat. The ChunkData branch reads
    /// myChunkBasic, and the GameObject branch reads the Chunk component of myChunkGo.
    /// </summary>
    public bool CanUseChunk(GameObject myChunkGo, ChunkData myChunkBasic, bool checkSessionData, int randChunkNum, int chunkShape, Vector3 myNewPos)
    {
        Chunk chunkScript = null;
        string chunkDescFinal;
        // gc.basicSpawns selects which argument carries the description: the ChunkData, or the
        // Chunk component on the GameObject.
        if (gc.basicSpawns)
        {
            chunkDescFinal = myChunkBasic.description;
        }
        else
        {
            chunkScript = myChunkGo.GetComponent<Chunk>();
            chunkDescFinal = chunkScript.description;
        }

        int sameChunkCount = 0;
        if (checkSessionData)
        {
            // The session rejection uses the pool index passed by the caller, not the chunk's
            // identity.
            if (gc.sessionData.usedChunks.Contains(randChunkNum))
            {
                return false;
            }
        }

        // Old (scene object chunks)
        if (gc.basicSpawns)
        {
            // Counts same-description picks already made this level, but only when the session
            // check is on. Otherwise the count stays 0 and the caps below cannot fire.
            foreach (ChunkData data in usedChunksThisLevelBasic)
            {
                if (chunkDescFinal == data.description)
                {
                    if (checkSessionData)
                    {
                        sameChunkCount++;
                    }
                }
                // Placing the very same entry twice in one level is refused, except for Generic
                // and Lake chunks, which may repeat freely.
                if (chunkDescFinal != "Generic" && chunkDescFinal != "Lake" && myChunkBasic == data)
                {
                    return false;
                }
            }
        }
        // New (streaming world chunks)
        else
        {
            foreach (GameObject data in usedChunksThisLevel)
            {
                Chunk usedChunkScript = data.GetComponent<Chunk>();
                if (chunkDescFinal == usedChunkScript.description)
                {
                    if (checkSessionData)
                    {
                        sameChunkCount++;
                    }
                }
                if (chunkDescFinal != "Generic" && chunkDescFinal != "Lake" && chunkScript == usedChunkScript)
                {
                    return false;
                }
            }
        }

        // The theme 0 rules apply only to non-Generic chunks, so Generic chunks are never banned
        // or capped here.
        if (gc.levelTheme == 0 && chunkDescFinal != "Generic")
        {
            // Descriptions on this list are never accepted in theme 0, whatever the counts.
            if (chunkDescFinal == "Island" || chunkDescFinal == "Lake" || chunkDescFinal == "Cabin" || chunkDescFinal == "HedgeMaze" || chunkDescFinal == "MilitaryOutpost" || chunkDescFinal == "Cave" || chunkDescFinal == "Greenhouse" || chunkDescFinal == "Farm" || chunkDescFinal == "Arena" || chunkDescFinal == "DanceClub" || chunkDescFinal == "MusicHall" || chunkDescFinal == "Arcade" || chunkDescFinal == "Hotel" || chunkDescFinal == "IceRink" || chunkDescFinal == "Mall" || chunkDescFinal == "MovieTheater" || chunkDescFinal == "TVStation" || chunkDescFinal == "CityPark" || chunkDescFinal == "Church" || chunkDescFinal == "GatedCommunity" || chunkDescFinal == "Mansion" || chunkDescFinal == "Bathhouse" || chunkDescFinal == "Zoo" || chunkDescFinal == "PrivateClub" || chunkDescFinal == "ConfiscationCenter" || chunkDescFinal == "DeportationCenter" || chunkDescFinal == "PoliceOutpost" || chunkDescFinal == "HouseUptown" || chunkDescFinal == "Pit" || chunkDescFinal == "FireStation" || chunkDescFinal == "PodiumPark" || chunkDescFinal == "MayorOffice" || chunkDescFinal == "MayorHouse" || chunkDescFinal == "PoliceStation")
            {
                return false;
            }
            // The caps count picks already made, so a cap of >= 3 allows at most 3 of a kind. For
            // example, with three House chunks already used, a fourth is refused. The >= 2 group
            // allows two and the >= 1 group allows one.
            if (sameChunkCount >= 3)
            {
                if (chunkDescFinal == "Apartments" || chunkDescFinal == "DrugDen" || chunkDescFinal == "House" || chunkDescFinal == "OfficeBuilding" || chunkDescFinal == "Shack")
                {
                    return false;
                }
            }
            if (sameChunkCount >= 2)
            {
                if (chunkDescFinal == "Armory" || chunkDescFinal == "Bar" || chunkDescFinal == "Casino" || chunkDescFinal == "Lab")
                {
                    return false;
                }
            }
            if (sameChunkCount >= 1)
            {
                if (chunkDescFinal == "Bank" || chunkDescFinal == "Bathroom" || chunkDescFinal == "Graveyard" || chunkDescFinal == "Hideout" || chunkDescFinal == "Hospital" || chunkDescFinal == "PoliceStation" || chunkDescFinal == "Prison" || chunkDescFinal == "Shop" || chunkDescFinal == "SlaveShop")
                {
                    return false;
                }
            }
        }

        // Reached only when no rule above rejected the candidate.
        return true;
    }

    public void SetMultiChunkID(int chunkIDOld, int chunkIDNew)
    {
    }
}
