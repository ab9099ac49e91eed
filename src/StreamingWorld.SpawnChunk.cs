/*
 * Builds one streaming world chunk as a coroutine, yielding a frame whenever a real-time budget is
 * spent. SpawnChunk maps the requested cell to the anchor cell of its world chunk, finds or
 * synthesizes spawner data, takes tilemaps, tile arrays, chunk objects and leashes from growable
 * pools, and links normal-sized cells to loaded neighbours in eight directions. Spawners then run
 * in a fixed order, saved state is reapplied, neighbour seams are redrawn, props are scattered
 * and, on the server, agents are prepared. UnityEngine.Random is reseeded from the anchor cell
 * again and again, and all three of its exits reset loadingChunk and drop loadChunkQueue's head.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public partial class StreamingWorld : MonoBehaviour
{
    /// <summary>
    /// Coroutine that loads the chunk covering stream cell (xPos, yPos). Both parameters may be
    /// lowered by one when the requested cell is not the anchor of a multi-cell chunk, and the
    /// lowered values are the ones stored on the tilemaps, tile arrays and Chunk record. The method
    /// expects the chunk it is loading to be at the head of loadChunkQueue, because both failure
    /// exits and the normal end remove index 0 from that queue.
    /// </summary>
    private IEnumerator SpawnChunk(int xPos, int yPos)
    {
        // Real-time budget per frame: 0.001 s (1 ms), or 0.02 s (20 ms) when quickLoadChunks is
        // set. Throughout the method, once Time.realtimeSinceStartup minus chunkStartTime exceeds
        // this, the coroutine yields one frame and restarts the clock, so a loop that has run 1.3
        // ms yields while one at 0.8 ms carries on. realtimeSinceStartup keeps counting when
        // Time.timeScale is zero, so the budget still applies while the game is paused.
        var chunkStartTime = Time.realtimeSinceStartup;
        var maxChunkTime = 0.001f;
        if (quickLoadChunks)
        {
            maxChunkTime = 0.02f;
        }
        // Records the cell being built, before any anchor shift below, so it holds the cell as
        // requested. The end of the method compares it with removeAfterLoad to decide whether to
        // unload the chunk at once, and every exit puts it back to the (-99999, -99999) sentinel.
        loadingChunk = new Vector2(xPos, yPos);
        // spawnersBasic holds this load's runtime spawner copies, filled further down; each is
        // removed as soon as it has run, so clearing here discards anything a previous run left
        // behind, such as one that stopped part-way.
        spawnersBasic.Clear();
        ChunkData chunkDataBasic = null;
        string chunkToSpawn = "Bank_010";
        // The stream cell is converted to indexes into worldChunks, and GetChunkID derives the
        // chunk ID from those indexes. On clients the ID may still be replaced further down by the
        // one stored in saved world data.
        int worldChunkPosX = GetWorldChunkPos(xPos);
        int worldChunkPosY = GetWorldChunkPos(yPos);
        int loadChunkID = GetChunkID(worldChunkPosX, worldChunkPosY);
        curWorldChunk = worldChunks[worldChunkPosX, worldChunkPosY];
        Debug.Log("WorldChunk: " + loadChunkID + " - " + curWorldChunk.chunkName + " - " + worldChunkPosX + "," + worldChunkPosY + " - " + curWorldChunk.chunkShape + " - " + curWorldChunk.chunkRotate + " - " + curWorldChunk.chunkDirX + " - " + curWorldChunk.chunkDirY + " - " + curWorldChunk.chunkCorner);
        // worldChunkPositions receives every world cell this chunk covers: one for a normal chunk,
        // two for shape 5 and four for shape 6. The requested cell goes in first and the branches
        // below add the other cells of the same chunk.
        worldChunkPositions.Add(new Vector2(worldChunkPosX, worldChunkPosY));
        // Shape 5 covers two cells: with chunkRotate 0 they are stacked in y, with 1 they sit side
        // by side in x, and chunkCorner says which one was requested. Corner 0 is the lower cell
        // and already the anchor; for corner 1 the code steps back one cell so that curWorldChunk,
        // yPos and worldChunkPosY all refer to the lower cell. Example: rotate 0, corner 1 at
        // world cell (4, 7) makes the anchor (4, 6) and adds (4, 6) to worldChunkPositions.
        if (curWorldChunk.chunkShape == 5)
        {
            if (curWorldChunk.chunkRotate == 0)
            {
                if (curWorldChunk.chunkCorner == 0)
                {
                    worldChunkPositions.Add(new Vector2(worldChunkPosX, worldChunkPosY + 1));
                }
                else if (curWorldChunk.chunkCorner == 1)
                {
                    curWorldChunk = worldChunks[worldChunkPosX, worldChunkPosY - 1];
                    yPos -= 1;
                    worldChunkPositions.Add(new Vector2(worldChunkPosX, worldChunkPosY - 1));
                    worldChunkPosY -= 1;
                }
            }
            else if (curWorldChunk.chunkRotate == 1)
            {
                // Horizontal pairs follow the same rule along x: corner 0 is the left cell, and
                // corner 1 moves the anchor one cell to the left, so a request at world cell (9,
                // 2) anchors at (8, 2).
                if (curWorldChunk.chunkCorner == 0)
                {
                    worldChunkPositions.Add(new Vector2(worldChunkPosX + 1, worldChunkPosY));
                }
                else if (curWorldChunk.chunkCorner == 1)
                {
                    curWorldChunk = worldChunks[worldChunkPosX - 1, worldChunkPosY];
                    xPos -= 1;
                    worldChunkPositions.Add(new Vector2(worldChunkPosX - 1, worldChunkPosY));
                    worldChunkPosX -= 1;
                }
            }
        }
        else if (curWorldChunk.chunkShape == 6)
        {
            // Shape 6 covers a 2x2 block whose anchor is the cell with the lowest x and y. Corners
            // 1, 2 and 3 step back in x, in y, or in both, and each branch adds the three cells
            // other than the requested one. Example: corner 3 requested at (5, 7) anchors at (4,
            // 6) and adds (4, 6), (5, 6) and (4, 7), which together with the (5, 7) added earlier
            // gives all four cells.
            if (curWorldChunk.chunkCorner == 0)
            {
                worldChunkPositions.Add(new Vector2(worldChunkPosX + 1, worldChunkPosY));
                worldChunkPositions.Add(new Vector2(worldChunkPosX, worldChunkPosY + 1));
                worldChunkPositions.Add(new Vector2(worldChunkPosX + 1, worldChunkPosY + 1));
            }
            else if (curWorldChunk.chunkCorner == 1)
            {
                curWorldChunk = worldChunks[worldChunkPosX - 1, worldChunkPosY];
                xPos -= 1;
                worldChunkPositions.Add(new Vector2(worldChunkPosX - 1, worldChunkPosY));
                worldChunkPositions.Add(new Vector2(worldChunkPosX - 1, worldChunkPosY + 1));
                worldChunkPositions.Add(new Vector2(worldChunkPosX, worldChunkPosY + 1));
                worldChunkPosX -= 1;
            }
            else if (curWorldChunk.chunkCorner == 2)
            {
                curWorldChunk = worldChunks[worldChunkPosX, worldChunkPosY - 1];
                yPos -= 1;
                worldChunkPositions.Add(new Vector2(worldChunkPosX, worldChunkPosY - 1));
                worldChunkPositions.Add(new Vector2(worldChunkPosX + 1, worldChunkPosY - 1));
                worldChunkPositions.Add(new Vector2(worldChunkPosX + 1, worldChunkPosY));
                worldChunkPosY -= 1;
            }
            else if (curWorldChunk.chunkCorner == 3)
            {
                curWorldChunk = worldChunks[worldChunkPosX - 1, worldChunkPosY - 1];
                xPos -= 1;
                yPos -= 1;
                worldChunkPositions.Add(new Vector2(worldChunkPosX - 1, worldChunkPosY - 1));
                worldChunkPositions.Add(new Vector2(worldChunkPosX, worldChunkPosY - 1));
                worldChunkPositions.Add(new Vector2(worldChunkPosX - 1, worldChunkPosY));
                worldChunkPosX -= 1;
                worldChunkPosY -= 1;
            }
        }
        // Non-server players wait here until every key listed in worldKeyList exists in
        // allWorldDataUnmodified, checking once per frame with no time limit, so the coroutine
        // stays parked until all of them are present. The list is then emptied so the next chunk
        // does not wait on the same keys.
        if (!gc.serverPlayer)
        {
            for (int i = 0; i < worldKeyList.Count; i++)
            {
                while (!gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(worldKeyList[i]))
                {
                    yield return null;
                }
            }
            worldKeyList.Clear();
            // Saved world data is keyed by the anchor's world indexes as "x,y", for example "4,6";
            // when an entry exists its chunkID replaces the locally computed one, so the ID
            // stamped on tiles, spawners and objects below is the one from that entry.
            string wcKey = worldChunkPosX.ToString() + "," + worldChunkPosY.ToString();
            if (gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(wcKey))
            {
                loadChunkID = gc.saveLoadStreaming.allWorldDataUnmodified[wcKey].chunkID;
            }
        }
        // Seed for every UnityEngine.Random reseed in this method, made by joining the decimal
        // text of the anchor's world indexes: (4, 6) gives "46", so 46, and (12, 3) gives 123. It
        // depends only on the cell, so loading the same cell again repeats the same shuffles and
        // rolls.
        int randomSeedNum = int.Parse(worldChunkPosX.ToString() + worldChunkPosY.ToString());
        chunkToSpawn = curWorldChunk.chunkName;
        // Set before any spawner runs and reset to -999999 on every exit, so for the whole load it
        // holds the ID of the chunk being built.
        curLoadingChunkID = loadChunkID;
        // The layout is looked up by exact name in gc.chunkLoadBasic.chunkListBasic; the first
        // match wins, and no match leaves chunkDataBasic null for the placeholder branch below.
        for (int i = 0; i < gc.chunkLoadBasic.chunkListBasic.Count; i++)
        {
            if (gc.chunkLoadBasic.chunkListBasic[i].chunkName == chunkToSpawn)
            {
                chunkDataBasic = gc.chunkLoadBasic.chunkListBasic[i];
                break;
            }
        }
        // With no stored layout a placeholder is built from nine "Wall" spawners named "Border",
        // each with spawnChance 100. One sits at (0, 0) scaled 14 by 14, four strips sit at ±480
        // on one axis scaled 14 by 1 or 1 by 14, and four single-unit ones sit at the corners
        // (±480, ±480).
        if (chunkDataBasic == null)
        {
            chunkDataBasic = new ChunkData();
            chunkDataBasic.chunkName = curWorldChunk.chunkName;
            chunkDataBasic.description = curWorldChunk.chunkName;
            
            SpawnerBasic spawner1 = new SpawnerBasic();
            chunkDataBasic.spawnerList.Add(spawner1);
            spawner1.spawnerName = "Border";
            spawner1.spawnerType = "Wall";
            spawner1.spawnChance = 100;
            spawner1.myPosX = 0;
            spawner1.myPosY = 0;
            spawner1.myScaleX = 14;
            spawner1.myScaleY = 14;
            
            SpawnerBasic spawner2 = new SpawnerBasic();
            chunkDataBasic.spawnerList.Add(spawner2);
            spawner2.spawnerName = "Border";
            spawner2.spawnerType = "Wall";
            spawner2.spawnChance = 100;
            spawner2.myPosX = 0;
            spawner2.myPosY = 480;
            spawner2.myScaleX = 14;
            spawner2.myScaleY = 1;
            
            SpawnerBasic spawner3 = new SpawnerBasic();
            chunkDataBasic.spawnerList.Add(spawner3);
            spawner3.spawnerName = "Border";
            spawner3.spawnerType = "Wall";
            spawner3.spawnChance = 100;
            spawner3.myPosX = 0;
            spawner3.myPosY = -480;
            spawner3.myScaleX = 14;
            spawner3.myScaleY = 1;
            
            SpawnerBasic spawner4 = new SpawnerBasic();
            chunkDataBasic.spawnerList.Add(spawner4);
            spawner4.spawnerName = "Border";
            spawner4.spawnerType = "Wall";
            spawner4.spawnChance = 100;
            spawner4.myPosX = 480;
            spawner4.myPosY = 0;
            spawner4.myScaleX = 1;
            spawner4.myScaleY = 14;
            
            SpawnerBasic spawner5 = new SpawnerBasic();
            chunkDataBasic.spawnerList.Add(spawner5);
            spawner5.spawnerName = "Border";
            spawner5.spawnerType = "Wall";
            spawner5.spawnChance = 100;
            spawner5.myPosX = -480;
            spawner5.myPosY = 0;
            spawner5.myScaleX = 1;
            spawner5.myScaleY = 14;
            
            SpawnerBasic spawner6 = new SpawnerBasic();
            chunkDataBasic.spawnerList.Add(spawner6);
            spawner6.spawnerName = "Border";
            spawner6.spawnerType = "Wall";
            spawner6.spawnChance = 100;
            spawner6.myPosX = 480;
            spawner6.myPosY = 480;
            spawner6.myScaleX = 1;
            spawner6.myScaleY = 1;
            
            SpawnerBasic spawner7 = new SpawnerBasic();
            chunkDataBasic.spawnerList.Add(spawner7);
            spawner7.spawnerName = "Border";
            spawner7.spawnerType = "Wall";
            spawner7.spawnChance = 100;
            spawner7.myPosX = -480;
            spawner7.myPosY = 480;
            spawner7.myScaleX = 1;
            spawner7.myScaleY = 1;
            
            SpawnerBasic spawner8 = new SpawnerBasic();
            chunkDataBasic.spawnerList.Add(spawner8);
            spawner8.spawnerName = "Border";
            spawner8.spawnerType = "Wall";
            spawner8.spawnChance = 100;
            spawner8.myPosX = 480;
            spawner8.myPosY = -480;
            spawner8.myScaleX = 1;
            spawner8.myScaleY = 1;
            
            SpawnerBasic spawner9 = new SpawnerBasic();
            chunkDataBasic.spawnerList.Add(spawner9);
            spawner9.spawnerName = "Border";
            spawner9.spawnerType = "Wall";
            spawner9.spawnChance = 100;
            spawner9.myPosX = -480;
            spawner9.myPosY = -480;
            spawner9.myScaleX = 1;
            spawner9.myScaleY = 1;
            
            // A corner spawner is dropped when the diagonal world cell is "BorderWall" but neither
            // cell sharing an edge with both is; spawner9 at (-480, -480) goes when (x-1, y-1) is
            // a border wall while (x-1, y) and (x, y-1) are not. The pairs are spawner9 with (x-1,
            // y-1), spawner6 with (x+1, y+1), spawner8 with (x+1, y-1) and spawner7 with (x-1,
            // y+1).
            try
            {
                if (worldChunks[worldChunkPosX - 1, worldChunkPosY - 1].chunkName == "BorderWall"
                    && worldChunks[worldChunkPosX - 1, worldChunkPosY].chunkName != "BorderWall" && worldChunks[worldChunkPosX, worldChunkPosY - 1].chunkName != "BorderWall")
                {
                    chunkDataBasic.spawnerList.Remove(spawner9);
                }
                if (worldChunks[worldChunkPosX + 1, worldChunkPosY + 1].chunkName == "BorderWall"
                    && worldChunks[worldChunkPosX + 1, worldChunkPosY].chunkName != "BorderWall" && worldChunks[worldChunkPosX, worldChunkPosY + 1].chunkName != "BorderWall")
                {
                    chunkDataBasic.spawnerList.Remove(spawner6);
                }
                if (worldChunks[worldChunkPosX + 1, worldChunkPosY - 1].chunkName == "BorderWall"
                    && worldChunks[worldChunkPosX + 1, worldChunkPosY].chunkName != "BorderWall" && worldChunks[worldChunkPosX, worldChunkPosY - 1].chunkName != "BorderWall")
                {
                    chunkDataBasic.spawnerList.Remove(spawner8);
                }
                if (worldChunks[worldChunkPosX - 1, worldChunkPosY + 1].chunkName == "BorderWall"
                    && worldChunks[worldChunkPosX - 1, worldChunkPosY].chunkName != "BorderWall" && worldChunks[worldChunkPosX, worldChunkPosY + 1].chunkName != "BorderWall")
                {
                    chunkDataBasic.spawnerList.Remove(spawner7);
                }
            }
            catch
            {
                // Reaching here means reading a neighbour cell threw, for example one outside
                // worldChunks for a placeholder on the edge of the grid. The load is abandoned:
                // the loading markers return to their sentinels, the queue head is dropped so the
                // next queued chunk can start, and yield break ends the coroutine before any
                // pooled object has been taken.
                Debug.LogError("Break SpawnChunk: " + loadingChunk);
                loadingChunk = new Vector2(-99999, -99999);
                curLoadingChunkID = -999999;
                if (loadChunkQueue.Count > 0)
                {
                    loadChunkQueue.RemoveAt(0);
                }
                yield break;
            }
        }
        // The shape comes from the layout data while rotation and mirroring come from the world
        // chunk, so one layout can be placed turned or flipped. Shapes 5 and 6 select the long and
        // huge paths everywhere below; any other value is handled as a single normal cell.
        int chunkShape = chunkDataBasic.shape;
        int chunkRotate = curWorldChunk.chunkRotate;
        int chunkDirX = curWorldChunk.chunkDirX;
        int chunkDirY = curWorldChunk.chunkDirY;
        GameObject tilemapObject = null;
        // SetChunkSizes runs before any tile array is created or reset, and chunkSizeX and
        // chunkSizeY are read further down to size and walk those arrays.
        SetChunkSizes(chunkShape, chunkRotate);
        if (chunkShape == 5)
        {
            if (chunkRotate == 0)
            {
                // Every pool in this method works the same way: the Count field is how many
                // objects exist and the Iterator field is the next slot to hand out. When every
                // object is in use one is instantiated and appended, then the object at the
                // iterator is activated and taken. Example: with tilemapLong0Count 3 and
                // tilemapLong0Iterator 3, the new object becomes index 3 and both values go to 4.
                // This method only advances the iterators.
                if (tilemapLong0Iterator >= tilemapLong0Count)
                {
                    tilemapObject = Instantiate(tilemapsStreamingPrefabLong0).gameObject;
                    tilemapLong0List.Add(tilemapObject);
                    tilemapLong0Count++;
                }
                tilemapLong0List[tilemapLong0Iterator].SetActive(true);
                tilemapObject = tilemapLong0List[tilemapLong0Iterator];
                tilemapLong0Iterator++;
            }
            else
            {
                // Any rotation other than 0 uses the Long1 prefab and its own pool.
                if (tilemapLong1Iterator >= tilemapLong1Count)
                {
                    tilemapObject = Instantiate(tilemapsStreamingPrefabLong1).gameObject;
                    tilemapLong1List.Add(tilemapObject);
                    tilemapLong1Count++;
                }
                tilemapLong1List[tilemapLong1Iterator].SetActive(true);
                tilemapObject = tilemapLong1List[tilemapLong1Iterator];
                tilemapLong1Iterator++;
            }
        }
        else if (chunkShape == 6)
        {
            if (tilemapLargeIterator >= tilemapLargeCount)
            {
                tilemapObject = Instantiate(tilemapsStreamingPrefabLarge).gameObject;
                tilemapLargeList.Add(tilemapObject);
                tilemapLargeCount++;
            }
            tilemapLargeList[tilemapLargeIterator].SetActive(true);
            tilemapObject = tilemapLargeList[tilemapLargeIterator];
            tilemapLargeIterator++;
        }
        else
        {
            if (tilemapNormalIterator >= tilemapNormalCount)
            {
                tilemapObject = Instantiate(tilemapsStreamingPrefab).gameObject;
                tilemapNormalList.Add(tilemapObject);
                tilemapNormalCount++;
            }
            tilemapNormalList[tilemapNormalIterator].SetActive(true);
            tilemapObject = tilemapNormalList[tilemapNormalIterator];
            tilemapNormalIterator++;
        }
        // The tilemap prefab must have direct children with exactly these names, each carrying a
        // tk2dTileMap; Transform.Find returns null for a missing child and GetComponent on it
        // would then throw.
        tk2dTileMap tileMapWalls = tilemapObject.transform.Find("TileMapWalls").GetComponent<tk2dTileMap>();
        tk2dTileMap tileMapWallTops = tilemapObject.transform.Find("TileMapWallTops").GetComponent<tk2dTileMap>();
        tk2dTileMap tileMapFloors = tilemapObject.transform.Find("TileMapFloors").GetComponent<tk2dTileMap>();
        tk2dTileMap tileMapFloors2 = tilemapObject.transform.Find("TileMapFloors2").GetComponent<tk2dTileMap>();
        tk2dTileMap tileMapFloors3 = tilemapObject.transform.Find("TileMapFloors3").GetComponent<tk2dTileMap>();
        tk2dTileMap tileMapFloors4 = tilemapObject.transform.Find("TileMapFloors4").GetComponent<tk2dTileMap>();
        tk2dTileMap tileMapLiquid = tilemapObject.transform.Find("TileMapLiquid").GetComponent<tk2dTileMap>();
        tk2dTileMap tileMapShadows = tilemapObject.transform.Find("TileMapShadows").GetComponent<tk2dTileMap>();
        // Each layer keeps its x and y and gets a fixed world z: shadows -0.4, walls and wall tops
        // -0.2, liquid -0.007, Floors4 -0.005, Floors3 -0.003, Floors -0.002 and Floors2 -0.001.
        // These are applied before the tilemap object itself is moved below.
        tileMapWalls.transform.position = new Vector3(tileMapWalls.transform.position.x, tileMapWalls.transform.position.y, -0.2f);
        tileMapWallTops.transform.position = new Vector3(tileMapWallTops.transform.position.x, tileMapWallTops.transform.position.y, -0.2f);
        tileMapFloors.transform.position = new Vector3(tileMapFloors.transform.position.x, tileMapFloors.transform.position.y, -0.002f);
        tileMapFloors2.transform.position = new Vector3(tileMapFloors2.transform.position.x, tileMapFloors2.transform.position.y, -0.001f);
        tileMapFloors3.transform.position = new Vector3(tileMapFloors3.transform.position.x, tileMapFloors3.transform.position.y, -0.003f);
        tileMapFloors4.transform.position = new Vector3(tileMapFloors4.transform.position.x, tileMapFloors4.transform.position.y, -0.005f);
        tileMapLiquid.transform.position = new Vector3(tileMapLiquid.transform.position.x, tileMapLiquid.transform.position.y, -0.007f);
        tileMapShadows.transform.position = new Vector3(tileMapShadows.transform.position.x, tileMapShadows.transform.position.y, -0.4f);

        // myNewPos is the chunk centre in world units: cell index times chunkSize, plus
        // halfTileSize, plus halfChunkSize. Long chunks add another halfChunkSize along their axis
        // and huge chunks along both. Writing C, T and H for the three sizes, stream x 3 gives 3C
        // + T + H for a normal chunk and 3C + T + 2H for a horizontal long one.
        Vector3 myNewPos = new Vector2(gc.loadLevel.chunkSize * xPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize, gc.loadLevel.chunkSize * yPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize);
        if (chunkShape == 5)
        {
            if (chunkRotate == 0)
            {
                myNewPos = new Vector2(myNewPos.x, myNewPos.y + gc.loadLevel.halfChunkSize);
            }
            else
            {
                myNewPos = new Vector2(myNewPos.x + gc.loadLevel.halfChunkSize, myNewPos.y);
            }
        }
        else if (chunkShape == 6)
        {
            myNewPos = new Vector2(myNewPos.x + gc.loadLevel.halfChunkSize, myNewPos.y + gc.loadLevel.halfChunkSize);
        }
        // The tilemap's z is its centre y divided by 1000 (y * 100 / 100000), so chunks further up
        // get a larger z; a centre at y 51.2 gives z 0.0512. Its x and y are the centre minus
        // halfChunkSize minus 0.32 on each axis.
        float customSorting = myNewPos.y * 100 / 100000;
        tilemapObject.transform.position = new Vector3(myNewPos.x - gc.loadLevel.halfChunkSize - 0.32f, myNewPos.y - gc.loadLevel.halfChunkSize - 0.32f, customSorting);
        GameObject chunkObject = null;
        // Chunk objects come from their own pool, instantiated from gc.readChunks.chunkPrefab at
        // this component's position and rotation when the pool is exhausted; a reused one keeps
        // its old transform until it is placed further down.
        if (chunkObjectIterator >= chunkObjectCount)
        {
            chunkObject = (GameObject) Instantiate(gc.readChunks.chunkPrefab, transform.position, transform.rotation);
            chunkObjectList.Add(chunkObject);
            chunkObjectCount++;
        }
        chunkObjectList[chunkObjectIterator].SetActive(true);
        chunkObject = chunkObjectList[chunkObjectIterator];
        chunkObjectIterator++;
        Chunk myPlayfieldChunkReal = chunkObject.GetComponent<Chunk>();
        // The Chunk component takes the layout's shape, description, function type and spawner
        // list; runtime spawners are copied from that list further down, so the list itself acts
        // as the template.
        chunksLoaded.Add(myPlayfieldChunkReal);
        chunkObject.name = chunkDataBasic.chunkName;
        myPlayfieldChunkReal.shape = chunkDataBasic.shape;
        myPlayfieldChunkReal.description = chunkDataBasic.description;
        myPlayfieldChunkReal.functionType = chunkDataBasic.functionType;
        myPlayfieldChunkReal.spawnerList = chunkDataBasic.spawnerList;
        // worldChunkPos is the anchor cell's world index, after any shift for a long or huge
        // chunk.
        myPlayfieldChunkReal.worldChunkPos = new Vector2(worldChunkPosX, worldChunkPosY);
        // Text label for the size: shape 6 is "Huge", 5 is "Long", and every other value "Normal".
        if (myPlayfieldChunkReal.shape == 6)
        {
            myPlayfieldChunkReal.chunkSize = "Huge";
        }
        else if (myPlayfieldChunkReal.shape == 5)
        {
            myPlayfieldChunkReal.chunkSize = "Long";
        }
        else
        {
            myPlayfieldChunkReal.chunkSize = "Normal";
        }
        // This record describes the chunk's own tilemap. For long and huge chunks it holds the one
        // large tilemap, while the per-cell normal records made further down carry the neighbour
        // links and the final rebuilds.
        StreamingTilemaps myStreamingTilemaps = new StreamingTilemaps();
        myStreamingTilemaps.chunk = myPlayfieldChunkReal;
        myStreamingTilemaps.chunkID = loadChunkID;
        myStreamingTilemaps.chunkShape = chunkShape;
        myStreamingTilemaps.chunkDirX = chunkDirX;
        myStreamingTilemaps.chunkDirY = chunkDirY;
        myStreamingTilemaps.chunkRotate = chunkRotate;
        myStreamingTilemaps.pos = new Vector2(xPos, yPos);
        myStreamingTilemaps.worldChunkPos = new Vector2(worldChunkPosX, worldChunkPosY);
        myStreamingTilemaps.tilemapStreamingObjects.Add(tilemapObject);
        // Only normal chunks are linked here; long and huge chunks link their per-cell records
        // later. Each loaded record one cell away is linked both ways, so the new record gets,
        // say, tilemapsNE and the neighbour gets tilemapsSW. Example: new pos (3, 3) and an
        // existing (4, 4) form an NE/SW pair, (4, 3) forms E/W, and a record two cells away
        // matches no branch.
        if (chunkShape != 5 && chunkShape != 6)
        {
            for (int i2 = 0; i2 < tilemaps.Count; i2++)
            {
                StreamingTilemaps tilemaps2 = tilemaps[i2];
                if (tilemaps2.pos.x == myStreamingTilemaps.pos.x + 1 && tilemaps2.pos.y == myStreamingTilemaps.pos.y + 1)
                {
                    myStreamingTilemaps.tilemapsNE = tilemaps2;
                    myStreamingTilemaps.hasTilemapsNE = true;
                    tilemaps2.tilemapsSW = myStreamingTilemaps;
                    tilemaps2.hasTilemapsSW = true;
                }
                else if (tilemaps2.pos.x == myStreamingTilemaps.pos.x - 1 && tilemaps2.pos.y == myStreamingTilemaps.pos.y + 1)
                {
                    myStreamingTilemaps.tilemapsNW = tilemaps2;
                    myStreamingTilemaps.hasTilemapsNW = true;
                    tilemaps2.tilemapsSE = myStreamingTilemaps;
                    tilemaps2.hasTilemapsSE = true;
                }
                else if (tilemaps2.pos.x == myStreamingTilemaps.pos.x + 1 && tilemaps2.pos.y == myStreamingTilemaps.pos.y - 1)
                {
                    myStreamingTilemaps.tilemapsSE = tilemaps2;
                    myStreamingTilemaps.hasTilemapsSE = true;
                    tilemaps2.tilemapsNW = myStreamingTilemaps;
                    tilemaps2.hasTilemapsNW = true;
                }
                else if (tilemaps2.pos.x == myStreamingTilemaps.pos.x - 1 && tilemaps2.pos.y == myStreamingTilemaps.pos.y - 1)
                {
                    myStreamingTilemaps.tilemapsSW = tilemaps2;
                    myStreamingTilemaps.hasTilemapsSW = true;
                    tilemaps2.tilemapsNE = myStreamingTilemaps;
                    tilemaps2.hasTilemapsNE = true;
                }
                else if (tilemaps2.pos.x == myStreamingTilemaps.pos.x + 1 && tilemaps2.pos.y == myStreamingTilemaps.pos.y)
                {
                    myStreamingTilemaps.tilemapsE = tilemaps2;
                    myStreamingTilemaps.hasTilemapsE = true;
                    tilemaps2.tilemapsW = myStreamingTilemaps;
                    tilemaps2.hasTilemapsW = true;
                }
                else if (tilemaps2.pos.x == myStreamingTilemaps.pos.x - 1 && tilemaps2.pos.y == myStreamingTilemaps.pos.y)
                {
                    myStreamingTilemaps.tilemapsW = tilemaps2;
                    myStreamingTilemaps.hasTilemapsW = true;
                    tilemaps2.tilemapsE = myStreamingTilemaps;
                    tilemaps2.hasTilemapsE = true;
                }
                else if (tilemaps2.pos.y == myStreamingTilemaps.pos.y + 1 && tilemaps2.pos.x == myStreamingTilemaps.pos.x)
                {
                    myStreamingTilemaps.tilemapsN = tilemaps2;
                    myStreamingTilemaps.hasTilemapsN = true;
                    tilemaps2.tilemapsS = myStreamingTilemaps;
                    tilemaps2.hasTilemapsS = true;
                }
                else if (tilemaps2.pos.y == myStreamingTilemaps.pos.y - 1 && tilemaps2.pos.x == myStreamingTilemaps.pos.x)
                {
                    myStreamingTilemaps.tilemapsS = tilemaps2;
                    myStreamingTilemaps.hasTilemapsS = true;
                    tilemaps2.tilemapsN = myStreamingTilemaps;
                    tilemaps2.hasTilemapsN = true;
                }
            }
        }
        
        myStreamingTilemaps.tilemapWalls = tileMapWalls;
        myStreamingTilemaps.tilemapWallTops = tileMapWallTops;
        myStreamingTilemaps.tilemapFloors = tileMapFloors;
        myStreamingTilemaps.tilemapFloors2 = tileMapFloors2;
        myStreamingTilemaps.tilemapFloors3 = tileMapFloors3;
        myStreamingTilemaps.tilemapFloors4 = tileMapFloors4;
        myStreamingTilemaps.tilemapLiquid = tileMapLiquid;
        myStreamingTilemaps.tilemapShadows = tileMapShadows;
        // Records go into the list for their kind. Only tilemaps, which holds normal chunks and
        // the per-cell records of larger ones, is searched for neighbours, so a large record never
        // becomes anyone's neighbour.
        if (chunkShape == 6)
        {
            tilemapsLarge.Add(myStreamingTilemaps);
        }
        else if (chunkShape == 5 && chunkRotate == 0)
        {
            tilemapsLong0.Add(myStreamingTilemaps);
        }
        else if (chunkShape == 5 && chunkRotate == 1)
        {
            tilemapsLong1.Add(myStreamingTilemaps);
        }
        else
        {
            tilemaps.Add(myStreamingTilemaps);
        }
		// curStreamingTilemaps is the shared current record; the seam passes further down move it
		// to neighbours and back, and it is pointed at the right cell again after them.
		curStreamingTilemaps = myStreamingTilemaps;
        bool addedNewArray = false;
        List<StreamingTilemaps> extraStreamingTilemapsCollection = new List<StreamingTilemaps>();
        // Declared outside the block because the tilemap rebuild at the very end also loops over
        // it; it is set to 1, 2 or 4 once the spawners have been sorted.
        int numChunks;
        {
            StreamingTileArray streamingTileArray;
            // Tile arrays use the same pool scheme. addedNewArray records that the array was just
            // created, because a fresh one has no TileData yet and must be built instead of reset.
            if (usePools)
            {
                if (streamingTileArrayPoolIterator >= streamingTileArrayPoolCount)
                {
                    streamingTileArray = new StreamingTileArray();
                    tileArrayPool.Add(streamingTileArray);
                    streamingTileArrayPoolCount++;
                    addedNewArray = true;
                }
                streamingTileArray = tileArrayPool[streamingTileArrayPoolIterator];
                streamingTileArrayPoolIterator++;
            }
            else
            {
                streamingTileArray = new StreamingTileArray();
            }
            // Normal chunks keep one tile array per stream pos in tileArrays: an entry with the
            // same pos is replaced in place, otherwise the array is appended. Long and huge chunks
            // do this per cell later, so this array is not put in tileArrays for them.
            if (chunkShape != 5 && chunkShape != 6)
            {
                bool replacedTileArray = false;
                for (int i2 = 0; i2 < tileArrays.Count; i2++)
                {
                    if (tileArrays[i2].pos.x == xPos && tileArrays[i2].pos.y == yPos)
                    {
                        tileArrays[i2] = streamingTileArray;
                        replacedTileArray = true;
                        break;
                    }
                }
                if (replacedTileArray == false)
                {
                    tileArrays.Add(streamingTileArray);
                }
            }
            // A reused array keeps its TileData objects: each one is reverted through
            // gc.tileInfo.RevertTileData and stamped with this chunk's ID. Only chunkSizeX by
            // chunkSizeY entries are visited, using the sizes from SetChunkSizes above.
            if (usePools && addedNewArray == false)
            {
                for (int x = 0; x < chunkSizeX; x++)
                {
                    for (int y = 0; y < chunkSizeY; y++)
                    {
                        gc.tileInfo.RevertTileData(streamingTileArray.tileArray[x, y]);
                        streamingTileArray.tileArray[x, y].chunkID = loadChunkID;
                    }
                }
            }
            else
            {
                // New or unpooled arrays get a fresh chunkSizeX by chunkSizeY grid of TileData,
                // each tagged with the chunk ID.
                streamingTileArray.tileArray = new TileData[chunkSizeX, chunkSizeY];
                for (int x = 0; x < chunkSizeX; x++)
                {
                    for (int y = 0; y < chunkSizeY; y++)
                    {
                        streamingTileArray.tileArray[x, y] = new TileData();
                        streamingTileArray.tileArray[x, y].chunkID = loadChunkID;
                    }
                }
            }
            streamingTileArray.chunk = myPlayfieldChunkReal;
            streamingTileArray.chunkID = loadChunkID;
            streamingTileArray.chunkShape = chunkShape;
            streamingTileArray.chunkDirX = chunkDirX;
            streamingTileArray.chunkDirY = chunkDirY;
            streamingTileArray.chunkRotate = chunkRotate;
            streamingTileArray.pos = new Vector2(xPos, yPos);
            streamingTileArray.worldChunkPos = new Vector2(worldChunkPosX, worldChunkPosY);
            // The same eight-direction, two-way linking as for tilemap records, applied to tile
            // arrays in tileArrays, so the neighbour links on arrays mirror those on records. Only
            // normal chunks are linked here.
            if (chunkShape != 5 && chunkShape != 6)
            {
                for (int i2 = 0; i2 < tileArrays.Count; i2++)
                {
                    StreamingTileArray tileArray2 = tileArrays[i2];
                    if (tileArray2.pos.x == streamingTileArray.pos.x + 1 && tileArray2.pos.y == streamingTileArray.pos.y + 1)
                    {
                        streamingTileArray.tileArrayNE = tileArray2;
                        streamingTileArray.hasTileArrayNE = true;
                        tileArray2.tileArraySW = streamingTileArray;
                        tileArray2.hasTileArraySW = true;
                    }
                    else if (tileArray2.pos.x == streamingTileArray.pos.x - 1 && tileArray2.pos.y == streamingTileArray.pos.y + 1)
                    {
                        streamingTileArray.tileArrayNW = tileArray2;
                        streamingTileArray.hasTileArrayNW = true;
                        tileArray2.tileArraySE = streamingTileArray;
                        tileArray2.hasTileArraySE = true;
                    }
                    else if (tileArray2.pos.x == streamingTileArray.pos.x + 1 && tileArray2.pos.y == streamingTileArray.pos.y - 1)
                    {
                        streamingTileArray.tileArraySE = tileArray2;
                        streamingTileArray.hasTileArraySE = true;
                        tileArray2.tileArrayNW = streamingTileArray;
                        tileArray2.hasTileArrayNW = true;
                    }
                    else if (tileArray2.pos.x == streamingTileArray.pos.x - 1 && tileArray2.pos.y == streamingTileArray.pos.y - 1)
                    {
                        streamingTileArray.tileArraySW = tileArray2;
                        streamingTileArray.hasTileArraySW = true;
                        tileArray2.tileArrayNE = streamingTileArray;
                        tileArray2.hasTileArrayNE = true;
                    }
                    else if (tileArray2.pos.x == streamingTileArray.pos.x + 1 && tileArray2.pos.y == streamingTileArray.pos.y)
                    {
                        streamingTileArray.tileArrayE = tileArray2;
                        streamingTileArray.hasTileArrayE = true;
                        tileArray2.tileArrayW = streamingTileArray;
                        tileArray2.hasTileArrayW = true;
                    }
                    else if (tileArray2.pos.x == streamingTileArray.pos.x - 1 && tileArray2.pos.y == streamingTileArray.pos.y)
                    {
                        streamingTileArray.tileArrayW = tileArray2;
                        streamingTileArray.hasTileArrayW = true;
                        tileArray2.tileArrayE = streamingTileArray;
                        tileArray2.hasTileArrayE = true;
                    }
                    else if (tileArray2.pos.y == streamingTileArray.pos.y + 1 && tileArray2.pos.x == streamingTileArray.pos.x)
                    {
                        streamingTileArray.tileArrayN = tileArray2;
                        streamingTileArray.hasTileArrayN = true;
                        tileArray2.tileArrayS = streamingTileArray;
                        tileArray2.hasTileArrayS = true;
                    }
                    else if (tileArray2.pos.y == streamingTileArray.pos.y - 1 && tileArray2.pos.x == streamingTileArray.pos.x)
                    {
                        streamingTileArray.tileArrayS = tileArray2;
                        streamingTileArray.hasTileArrayS = true;
                        tileArray2.tileArrayN = streamingTileArray;
                        tileArray2.hasTileArrayN = true;
                    }
                }
            }
            // Record and array point at each other; the seam passes further down step from a tile
            // array to its record and from a record to its neighbours' arrays this way.
            myStreamingTilemaps.streamingTileArray = streamingTileArray;
            streamingTileArray.streamingTileMaps = myStreamingTilemaps;
			// gc.tileInfo.tileArray is the array the tile routines work on; it is pointed at this
			// chunk's array now and re-pointed at each cell or neighbour before the tile steps
			// below.
			gc.tileInfo.tileArray = streamingTileArray.tileArray;
            // The chunk object is centred on myNewPos, placed under gc.chunksNest and scaled to
            // 0.01; rotation and mirroring are applied only after the leashes are placed.
            chunkObject.transform.position = myNewPos;
            chunkObject.transform.SetParent(gc.chunksNest.transform);
            chunkObject.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            // Enumerating a Transform yields its direct children; each child with a Scenario
            // component is switched on.
            foreach (Transform item in chunkObject.transform)
            {
                if (item.GetComponent<Scenario>())
                {
                    item.gameObject.SetActive(true);
                }
            }
            // Leashes are pooled objects parented to the chunk object. A long chunk gets three: at
            // the centre and half a chunk above and below it. A new leash is instantiated already
            // placed and parented, while a reused one (newLeashLeash1 true) is moved and
            // reparented by hand. Each chunkLeashNTr keeps the world position read now, before the
            // rotation and mirroring further down are applied to the chunk object.
            if (chunkShape == 5)
            {
                bool newLeashLeash1 = false;
                Vector2 newLeashPos2 = (Vector2)myNewPos;
                if (leashIterator >= leashCount)
                {
                    myPlayfieldChunkReal.chunkLeash1 = Instantiate(gc.chunkLeashPrefab, newLeashPos2, Quaternion.identity, chunkObject.transform);
                    leashList.Add(myPlayfieldChunkReal.chunkLeash1);
                    leashCount++;
                }
                else
                {
                    newLeashLeash1 = true;
                }
                myPlayfieldChunkReal.chunkLeash1 = leashList[leashIterator];
                if (newLeashLeash1)
                {
                    myPlayfieldChunkReal.chunkLeash1.transform.position = newLeashPos2;
                    myPlayfieldChunkReal.chunkLeash1.transform.SetParent(chunkObject.transform);
                }
                myPlayfieldChunkReal.chunkLeash1Tr = myPlayfieldChunkReal.chunkLeash1.transform.position;
                myPlayfieldChunkReal.chunkLeash1.SetActive(true);
                leashIterator++;
                // The flag is cleared and leashIterator advanced, so the next leash takes the next
                // pool slot.
                newLeashLeash1 = false;
                newLeashPos2 = new Vector2(myNewPos.x, myNewPos.y + gc.loadLevel.halfChunkSize);
                if (leashIterator >= leashCount)
                {
                    myPlayfieldChunkReal.chunkLeash2 = Instantiate(gc.chunkLeashPrefab, newLeashPos2, Quaternion.identity, chunkObject.transform);
                    leashList.Add(myPlayfieldChunkReal.chunkLeash2);
                    leashCount++;
                }
                else
                {
                    newLeashLeash1 = true;
                }
                myPlayfieldChunkReal.chunkLeash2 = leashList[leashIterator];
                if (newLeashLeash1)
                {
                    myPlayfieldChunkReal.chunkLeash2.transform.position = newLeashPos2;
                    myPlayfieldChunkReal.chunkLeash2.transform.SetParent(chunkObject.transform);
                }
                myPlayfieldChunkReal.chunkLeash2Tr = myPlayfieldChunkReal.chunkLeash2.transform.position;
                myPlayfieldChunkReal.chunkLeash2.SetActive(true);
                leashIterator++;
                newLeashLeash1 = false;
                newLeashPos2 = new Vector2(myNewPos.x, myNewPos.y - gc.loadLevel.halfChunkSize);
                if (leashIterator >= leashCount)
                {
                    myPlayfieldChunkReal.chunkLeash3 = Instantiate(gc.chunkLeashPrefab, newLeashPos2, Quaternion.identity, chunkObject.transform);
                    leashList.Add(myPlayfieldChunkReal.chunkLeash3);
                    leashCount++;
                }
                else
                {
                    newLeashLeash1 = true;
                }
                myPlayfieldChunkReal.chunkLeash3 = leashList[leashIterator];
                if (newLeashLeash1)
                {
                    myPlayfieldChunkReal.chunkLeash3.transform.position = newLeashPos2;
                    myPlayfieldChunkReal.chunkLeash3.transform.SetParent(chunkObject.transform);
                }
                myPlayfieldChunkReal.chunkLeash3Tr = myPlayfieldChunkReal.chunkLeash3.transform.position;
                myPlayfieldChunkReal.chunkLeash3.SetActive(true);
                leashIterator++;
            }
            else if (chunkShape == 6)
            {
                // A huge chunk gets four leashes, one per quarter, offset from the centre by (+H,
                // +H), (+H, -H), (-H, +H) and (-H, -H) with H being halfChunkSize.
                bool newLeashLeash1 = false;
                Vector2 newLeashPos2 = (Vector2)myNewPos;
                newLeashPos2 = new Vector2(myNewPos.x + gc.loadLevel.halfChunkSize, myNewPos.y + gc.loadLevel.halfChunkSize);
                if (leashIterator >= leashCount)
                {
                    myPlayfieldChunkReal.chunkLeash1 = Instantiate(gc.chunkLeashPrefab, newLeashPos2, Quaternion.identity, chunkObject.transform);
                    leashList.Add(myPlayfieldChunkReal.chunkLeash1);
                    leashCount++;
                }
                else
                {
                    newLeashLeash1 = true;
                }
                myPlayfieldChunkReal.chunkLeash1 = leashList[leashIterator];
                if (newLeashLeash1)
                {
                    myPlayfieldChunkReal.chunkLeash1.transform.position = newLeashPos2;
                    myPlayfieldChunkReal.chunkLeash1.transform.SetParent(chunkObject.transform);
                }
                myPlayfieldChunkReal.chunkLeash1Tr = myPlayfieldChunkReal.chunkLeash1.transform.position;
                myPlayfieldChunkReal.chunkLeash1.SetActive(true);
                leashIterator++;
                newLeashLeash1 = false;
                newLeashPos2 = new Vector2(myNewPos.x + gc.loadLevel.halfChunkSize, myNewPos.y - gc.loadLevel.halfChunkSize);
                if (leashIterator >= leashCount)
                {
                    myPlayfieldChunkReal.chunkLeash2 = Instantiate(gc.chunkLeashPrefab, newLeashPos2, Quaternion.identity, chunkObject.transform);
                    leashList.Add(myPlayfieldChunkReal.chunkLeash2);
                    leashCount++;
                }
                else
                {
                    newLeashLeash1 = true;
                }
                myPlayfieldChunkReal.chunkLeash2 = leashList[leashIterator];
                if (newLeashLeash1)
                {
                    myPlayfieldChunkReal.chunkLeash2.transform.position = newLeashPos2;
                    myPlayfieldChunkReal.chunkLeash2.transform.SetParent(chunkObject.transform);
                }
                myPlayfieldChunkReal.chunkLeash2Tr = myPlayfieldChunkReal.chunkLeash2.transform.position;
                myPlayfieldChunkReal.chunkLeash2.SetActive(true);
                leashIterator++;
                newLeashLeash1 = false;
                newLeashPos2 = new Vector2(myNewPos.x - gc.loadLevel.halfChunkSize, myNewPos.y + gc.loadLevel.halfChunkSize);
                if (leashIterator >= leashCount)
                {
                    myPlayfieldChunkReal.chunkLeash3 = Instantiate(gc.chunkLeashPrefab, newLeashPos2, Quaternion.identity, chunkObject.transform);
                    leashList.Add(myPlayfieldChunkReal.chunkLeash3);
                    leashCount++;
                }
                else
                {
                    newLeashLeash1 = true;
                }
                myPlayfieldChunkReal.chunkLeash3 = leashList[leashIterator];
                if (newLeashLeash1)
                {
                    myPlayfieldChunkReal.chunkLeash3.transform.position = newLeashPos2;
                    myPlayfieldChunkReal.chunkLeash3.transform.SetParent(chunkObject.transform);
                }
                myPlayfieldChunkReal.chunkLeash3Tr = myPlayfieldChunkReal.chunkLeash3.transform.position;
                myPlayfieldChunkReal.chunkLeash3.SetActive(true);
                leashIterator++;
                newLeashLeash1 = false;
                newLeashPos2 = new Vector2(myNewPos.x - gc.loadLevel.halfChunkSize, myNewPos.y - gc.loadLevel.halfChunkSize);
                if (leashIterator >= leashCount)
                {
                    myPlayfieldChunkReal.chunkLeash4 = Instantiate(gc.chunkLeashPrefab, newLeashPos2, Quaternion.identity, chunkObject.transform);
                    leashList.Add(myPlayfieldChunkReal.chunkLeash4);
                    leashCount++;
                }
                else
                {
                    newLeashLeash1 = true;
                }
                myPlayfieldChunkReal.chunkLeash4 = leashList[leashIterator];
                if (newLeashLeash1)
                {
                    myPlayfieldChunkReal.chunkLeash4.transform.position = newLeashPos2;
                    myPlayfieldChunkReal.chunkLeash4.transform.SetParent(chunkObject.transform);
                }
                myPlayfieldChunkReal.chunkLeash4Tr = myPlayfieldChunkReal.chunkLeash4.transform.position;
                myPlayfieldChunkReal.chunkLeash4.SetActive(true);
                leashIterator++;
            }
            else
            {
                // A normal chunk gets one leash at its centre.
                bool newLeashLeash1 = false;
                if (leashIterator >= leashCount)
                {
                    myPlayfieldChunkReal.chunkLeash1 = Instantiate(gc.chunkLeashPrefab, myNewPos, Quaternion.identity, chunkObject.transform);
                    leashList.Add(myPlayfieldChunkReal.chunkLeash1);
                    leashCount++;
                }
                else
                {
                    newLeashLeash1 = true;
                }
                myPlayfieldChunkReal.chunkLeash1 = leashList[leashIterator];
                if (newLeashLeash1)
                {
                    myPlayfieldChunkReal.chunkLeash1.transform.position = myNewPos;
                    myPlayfieldChunkReal.chunkLeash1.transform.SetParent(chunkObject.transform);
                }
                myPlayfieldChunkReal.chunkLeash1Tr = myPlayfieldChunkReal.chunkLeash1.transform.position;
                myPlayfieldChunkReal.chunkLeash1.SetActive(true);
                leashIterator++;
            }
            // Edges are the centre plus or minus 5.12 per covered cell along each axis: a normal
            // chunk centred at (20, 30) gets N 35.12, S 24.88, E 25.12 and W 14.88. A long chunk
            // doubles the distance along its length (y for rotate 0, x for rotate 1) and a huge
            // chunk doubles both.
            myPlayfieldChunkReal.chunkPos = chunkObject.transform.position;
            myPlayfieldChunkReal.chunkRotate = chunkRotate;
            myPlayfieldChunkReal.chunkEdgeN = myPlayfieldChunkReal.chunkPos.y;
            myPlayfieldChunkReal.chunkEdgeS = myPlayfieldChunkReal.chunkPos.y;
            myPlayfieldChunkReal.chunkEdgeE = myPlayfieldChunkReal.chunkPos.x;
            myPlayfieldChunkReal.chunkEdgeW = myPlayfieldChunkReal.chunkPos.x;
            if (myPlayfieldChunkReal.shape < 5)
            {
                myPlayfieldChunkReal.chunkEdgeN += 5.12f;
                myPlayfieldChunkReal.chunkEdgeS -= 5.12f;
                myPlayfieldChunkReal.chunkEdgeE += 5.12f;
                myPlayfieldChunkReal.chunkEdgeW -= 5.12f;
            }
            else if (myPlayfieldChunkReal.shape == 5 && myPlayfieldChunkReal.chunkRotate == 0)
            {
                myPlayfieldChunkReal.chunkEdgeN += 5.12f * 2;
                myPlayfieldChunkReal.chunkEdgeS -= 5.12f * 2;
                myPlayfieldChunkReal.chunkEdgeE += 5.12f;
                myPlayfieldChunkReal.chunkEdgeW -= 5.12f;
            }
            else if (myPlayfieldChunkReal.shape == 5 && myPlayfieldChunkReal.chunkRotate == 1)
            {
                myPlayfieldChunkReal.chunkEdgeN += 5.12f;
                myPlayfieldChunkReal.chunkEdgeS -= 5.12f;
                myPlayfieldChunkReal.chunkEdgeE += 5.12f * 2;
                myPlayfieldChunkReal.chunkEdgeW -= 5.12f * 2;
            }
            else if (myPlayfieldChunkReal.shape == 6)
            {
                myPlayfieldChunkReal.chunkEdgeN += 5.12f * 2;
                myPlayfieldChunkReal.chunkEdgeS -= 5.12f * 2;
                myPlayfieldChunkReal.chunkEdgeE += 5.12f * 2;
                myPlayfieldChunkReal.chunkEdgeW -= 5.12f * 2;
            }
            myPlayfieldChunkReal.chunkID = loadChunkID;
            myPlayfieldChunkReal.shape = chunkShape;
            // Directions are stored as text: 0 becomes "Normal" and any other value "Reverse".
            if (chunkDirX == 0)
            {
                myPlayfieldChunkReal.chunkDirX = "Normal";
            }
            else
            {
                myPlayfieldChunkReal.chunkDirX = "Reverse";
            }
            if (chunkDirY == 0)
            {
                myPlayfieldChunkReal.chunkDirY = "Normal";
            }
            else
            {
                myPlayfieldChunkReal.chunkDirY = "Reverse";
            }
            // chunkX and chunkY hold the stream cell after the anchor shift.
            myPlayfieldChunkReal.chunkX = xPos;
            myPlayfieldChunkReal.chunkY = yPos;
            myPlayfieldChunkReal.chunkPos = chunkObject.transform.position;
            // Rotation 1 turns the chunk object 90 degrees about z; the leashes, being its
            // children, turn with it.
            if (chunkRotate == 1)
            {
                chunkObject.transform.rotation = Quaternion.Euler(0, 0, 90);
                myPlayfieldChunkReal.chunkRotate = chunkRotate;
            }
            else
            {
                chunkObject.transform.rotation = Quaternion.identity;
                myPlayfieldChunkReal.chunkRotate = chunkRotate;
            }
            // A direction of 1 mirrors the chunk by negating that axis of the 0.01 scale. x is set
            // first and the y branch keeps whatever x now holds, so both flips can apply at once.
            if (chunkDirX == 1)
            {
                chunkObject.transform.localScale = new Vector3(-0.01f, 0.01f, 1);
                myPlayfieldChunkReal.chunkDirX = "Reverse";
            }
            else
            {
                chunkObject.transform.localScale = new Vector3(0.01f, 0.01f, 1);
                myPlayfieldChunkReal.chunkDirX = "Normal";
            }
            if (chunkDirY == 1)
            {
                chunkObject.transform.localScale = new Vector3(chunkObject.transform.localScale.x, -0.01f, 1);
                myPlayfieldChunkReal.chunkDirY = "Reverse";
            }
            else
            {
                chunkObject.transform.localScale = new Vector3(chunkObject.transform.localScale.x, 0.01f, 1);
                myPlayfieldChunkReal.chunkDirY = "Normal";
            }
            // These collections hold the per-cell parts of a long or huge chunk in cell order;
            // index i here lines up with worldDataAgentsList[i], specificBarsList[i] and the
            // wanderer lists further down.
            List<GameObject> extraTilemapObjectCollection = new List<GameObject>();
            List<Vector2> extraChunkPosCollection = new List<Vector2>();
            List<StreamingTileArray> extraStreamingTileArraysCollection = new List<StreamingTileArray>();
            // Long and huge chunks also get one normal-sized tilemap and tile array per covered
            // cell: two for shape 5 and four for shape 6. Cell order is (x, y) then (x, y+1) for a
            // vertical long chunk, (x, y) then (x+1, y) for a horizontal one, and (x, y), (x+1,
            // y), (x, y+1), (x+1, y+1) for a huge one.
            if (chunkShape == 5 || chunkShape == 6)
            {
                int extraChunks = 0;
                if (chunkShape == 5)
                {
                    extraChunks = 2;
                }
                else
                {
                    extraChunks = 4;
                }
                for (int i2 = 0; i2 < extraChunks; i2++)
                {
                    GameObject tilemapObject2 = null;
                    // Per-cell tilemaps come from the normal tilemap pool, the same one
                    // single-cell chunks draw from.
                    if (tilemapNormalIterator >= tilemapNormalCount)
                    {
                        tilemapObject2 = (GameObject) Instantiate(tilemapsStreamingPrefab).gameObject;
                        tilemapNormalList.Add(tilemapObject2);
                        tilemapNormalCount++;
                    }
                    tilemapNormalList[tilemapNormalIterator].SetActive(true);
                    tilemapObject2 = tilemapNormalList[tilemapNormalIterator];
                    tilemapNormalIterator++;
                    StreamingTilemaps myStreamingTilemaps2 = new StreamingTilemaps();
                    extraTilemapObjectCollection.Add(tilemapObject2);
                    extraStreamingTilemapsCollection.Add(myStreamingTilemaps2);
                    myStreamingTilemaps2.chunk = myPlayfieldChunkReal;
                    myStreamingTilemaps2.chunkID = loadChunkID;
                    myStreamingTilemaps2.chunkShape = chunkShape;
                    myStreamingTilemaps2.chunkDirX = chunkDirX;
                    myStreamingTilemaps2.chunkDirY = chunkDirY;
                    myStreamingTilemaps2.chunkRotate = chunkRotate;
                    Vector3 myNewPos2 = Vector3.zero;
                    if (chunkShape == 5)
                    {
                        if (chunkRotate == 0)
                        {
                            if (i2 == 0)
                            {
                                myNewPos2 = new Vector2(gc.loadLevel.chunkSize * xPos + gc.loadLevel.halfTileSize, gc.loadLevel.chunkSize * yPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize);
                                extraChunkPosCollection.Add(myNewPos2);
                                myStreamingTilemaps2.pos = new Vector2(xPos, yPos);
                                myStreamingTilemaps2.worldChunkPos = new Vector2(worldChunkPosX, worldChunkPosY);
                            }
                            else if (i2 == 1)
                            {
                                myNewPos2 = new Vector2(gc.loadLevel.chunkSize * xPos + gc.loadLevel.halfTileSize, gc.loadLevel.chunkSize * yPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize + gc.loadLevel.chunkSize);
                                extraChunkPosCollection.Add(myNewPos2);
                                myStreamingTilemaps2.pos = new Vector2(xPos, yPos + 1);
                                myStreamingTilemaps2.worldChunkPos = new Vector2(worldChunkPosX, worldChunkPosY + 1);
                            }
                            float customSorting2 = myNewPos2.y * 100 / 100000;
                            // Each per-cell tilemap ends with its corner at cell index times
                            // chunkSize plus halfTileSize minus 0.32 on both axes: the
                            // halfChunkSize added to myNewPos2 along an axis is subtracted again.
                            // So the i2 = 1 cell of a vertical pair lands at (C*x + T - 0.32,
                            // C*(y+1) + T - 0.32). Its z follows the same y / 1000 rule as the
                            // main tilemap, taken from myNewPos2.
                            tilemapObject2.transform.position = new Vector3(myNewPos2.x - 0.32f, myNewPos2.y - gc.loadLevel.halfChunkSize - 0.32f, customSorting2);
                        }
                        else if (chunkRotate == 1)
                        {
                            if (i2 == 0)
                            {
                                myNewPos2 = new Vector2(gc.loadLevel.chunkSize * xPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize, gc.loadLevel.chunkSize * yPos + gc.loadLevel.halfTileSize);
                                extraChunkPosCollection.Add(myNewPos2);
                                myStreamingTilemaps2.pos = new Vector2(xPos, yPos);
                                myStreamingTilemaps2.worldChunkPos = new Vector2(worldChunkPosX, worldChunkPosY);
                            }
                            else if (i2 == 1)
                            {
                                myNewPos2 = new Vector2(gc.loadLevel.chunkSize * xPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize + gc.loadLevel.chunkSize, gc.loadLevel.chunkSize * yPos + gc.loadLevel.halfTileSize);
                                extraChunkPosCollection.Add(myNewPos2);
                                myStreamingTilemaps2.pos = new Vector2(xPos + 1, yPos);
                                myStreamingTilemaps2.worldChunkPos = new Vector2(worldChunkPosX + 1, worldChunkPosY);
                            }
                            float customSorting2 = myNewPos2.y * 100 / 100000;
                            tilemapObject2.transform.position = new Vector3(myNewPos2.x - gc.loadLevel.halfChunkSize - 0.32f, myNewPos2.y - 0.32f, customSorting2);
                        }
                    }
                    else if (chunkShape == 6)
                    {
                        if (i2 == 0)
                        {
                            myNewPos2 = new Vector2(gc.loadLevel.chunkSize * xPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize, gc.loadLevel.chunkSize * yPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize);
                            extraChunkPosCollection.Add(myNewPos2);
                            myStreamingTilemaps2.pos = new Vector2(xPos, yPos);
                            myStreamingTilemaps2.worldChunkPos = new Vector2(worldChunkPosX, worldChunkPosY);
                        }
                        else if (i2 == 1)
                        {
                            myNewPos2 = new Vector2(gc.loadLevel.chunkSize * xPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize + gc.loadLevel.chunkSize, gc.loadLevel.chunkSize * yPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize);
                            extraChunkPosCollection.Add(myNewPos2);
                            myStreamingTilemaps2.pos = new Vector2(xPos + 1, yPos);
                            myStreamingTilemaps2.worldChunkPos = new Vector2(worldChunkPosX + 1, worldChunkPosY);
                        }
                        else if (i2 == 2)
                        {
                            myNewPos2 = new Vector2(gc.loadLevel.chunkSize * xPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize, gc.loadLevel.chunkSize * yPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize + gc.loadLevel.chunkSize);
                            extraChunkPosCollection.Add(myNewPos2);
                            myStreamingTilemaps2.pos = new Vector2(xPos, yPos + 1);
                            myStreamingTilemaps2.worldChunkPos = new Vector2(worldChunkPosX, worldChunkPosY + 1);
                        }
                        else if (i2 == 3)
                        {
                            myNewPos2 = new Vector2(gc.loadLevel.chunkSize * xPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize + gc.loadLevel.chunkSize, gc.loadLevel.chunkSize * yPos + gc.loadLevel.halfTileSize + gc.loadLevel.halfChunkSize + gc.loadLevel.chunkSize);
                            extraChunkPosCollection.Add(myNewPos2);
                            myStreamingTilemaps2.pos = new Vector2(xPos + 1, yPos + 1);
                            myStreamingTilemaps2.worldChunkPos = new Vector2(worldChunkPosX + 1, worldChunkPosY + 1);
                        }
                        float customSorting2 = myNewPos2.y * 100 / 100000;
                        tilemapObject2.transform.position = new Vector3(myNewPos2.x - gc.loadLevel.halfChunkSize - 0.32f, myNewPos2.y - gc.loadLevel.halfChunkSize - 0.32f, customSorting2);
                    }
                    // Per-cell records are linked against tilemaps exactly as normal chunks are.
                    // Because each is appended to tilemaps once set up, the second cell of a pair
                    // finds the first, and the four cells of a huge chunk link to one another as
                    // well as to loaded neighbours.
                    for (int i3 = 0; i3 < tilemaps.Count; i3++)
                    {
                        StreamingTilemaps tilemaps2 = tilemaps[i3];
                        if (tilemaps2.pos.x == myStreamingTilemaps2.pos.x + 1 && tilemaps2.pos.y == myStreamingTilemaps2.pos.y + 1)
                        {
                            myStreamingTilemaps2.tilemapsNE = tilemaps2;
                            myStreamingTilemaps2.hasTilemapsNE = true;
                            tilemaps2.tilemapsSW = myStreamingTilemaps2;
                            tilemaps2.hasTilemapsSW = true;
                        }
                        else if (tilemaps2.pos.x == myStreamingTilemaps2.pos.x - 1 && tilemaps2.pos.y == myStreamingTilemaps2.pos.y + 1)
                        {
                            myStreamingTilemaps2.tilemapsNW = tilemaps2;
                            myStreamingTilemaps2.hasTilemapsNW = true;
                            tilemaps2.tilemapsSE = myStreamingTilemaps2;
                            tilemaps2.hasTilemapsSE = true;
                        }
                        else if (tilemaps2.pos.x == myStreamingTilemaps2.pos.x + 1 && tilemaps2.pos.y == myStreamingTilemaps2.pos.y - 1)
                        {
                            myStreamingTilemaps2.tilemapsSE = tilemaps2;
                            myStreamingTilemaps2.hasTilemapsSE = true;
                            tilemaps2.tilemapsNW = myStreamingTilemaps2;
                            tilemaps2.hasTilemapsNW = true;
                        }
                        else if (tilemaps2.pos.x == myStreamingTilemaps2.pos.x - 1 && tilemaps2.pos.y == myStreamingTilemaps2.pos.y - 1)
                        {
                            myStreamingTilemaps2.tilemapsSW = tilemaps2;
                            myStreamingTilemaps2.hasTilemapsSW = true;
                            tilemaps2.tilemapsNE = myStreamingTilemaps2;
                            tilemaps2.hasTilemapsNE = true;
                        }
                        else if (tilemaps2.pos.x == myStreamingTilemaps2.pos.x + 1 && tilemaps2.pos.y == myStreamingTilemaps2.pos.y)
                        {
                            myStreamingTilemaps2.tilemapsE = tilemaps2;
                            myStreamingTilemaps2.hasTilemapsE = true;
                            tilemaps2.tilemapsW = myStreamingTilemaps2;
                            tilemaps2.hasTilemapsW = true;
                        }
                        else if (tilemaps2.pos.x == myStreamingTilemaps2.pos.x - 1 && tilemaps2.pos.y == myStreamingTilemaps2.pos.y)
                        {
                            myStreamingTilemaps2.tilemapsW = tilemaps2;
                            myStreamingTilemaps2.hasTilemapsW = true;
                            tilemaps2.tilemapsE = myStreamingTilemaps2;
                            tilemaps2.hasTilemapsE = true;
                        }
                        else if (tilemaps2.pos.y == myStreamingTilemaps2.pos.y + 1 && tilemaps2.pos.x == myStreamingTilemaps2.pos.x)
                        {
                            myStreamingTilemaps2.tilemapsN = tilemaps2;
                            myStreamingTilemaps2.hasTilemapsN = true;
                            tilemaps2.tilemapsS = myStreamingTilemaps2;
                            tilemaps2.hasTilemapsS = true;
                        }
                        else if (tilemaps2.pos.y == myStreamingTilemaps2.pos.y - 1 && tilemaps2.pos.x == myStreamingTilemaps2.pos.x)
                        {
                            myStreamingTilemaps2.tilemapsS = tilemaps2;
                            myStreamingTilemaps2.hasTilemapsS = true;
                            tilemaps2.tilemapsN = myStreamingTilemaps2;
                            tilemaps2.hasTilemapsN = true;
                        }
                    }
                    // Same layer lookup and fixed z values as for the main tilemap above, applied
                    // to this cell's tilemap object.
                    myStreamingTilemaps2.tilemapWalls = tilemapObject2.transform.Find("TileMapWalls").GetComponent<tk2dTileMap>();
                    myStreamingTilemaps2.tilemapWallTops = tilemapObject2.transform.Find("TileMapWallTops").GetComponent<tk2dTileMap>();
                    myStreamingTilemaps2.tilemapFloors = tilemapObject2.transform.Find("TileMapFloors").GetComponent<tk2dTileMap>();
                    myStreamingTilemaps2.tilemapFloors2 = tilemapObject2.transform.Find("TileMapFloors2").GetComponent<tk2dTileMap>();
                    myStreamingTilemaps2.tilemapFloors3 = tilemapObject2.transform.Find("TileMapFloors3").GetComponent<tk2dTileMap>();
                    myStreamingTilemaps2.tilemapFloors4 = tilemapObject2.transform.Find("TileMapFloors4").GetComponent<tk2dTileMap>();
                    myStreamingTilemaps2.tilemapLiquid = tilemapObject2.transform.Find("TileMapLiquid").GetComponent<tk2dTileMap>();
                    myStreamingTilemaps2.tilemapShadows = tilemapObject2.transform.Find("TileMapShadows").GetComponent<tk2dTileMap>();
                    myStreamingTilemaps2.tilemapWalls.transform.position = new Vector3(myStreamingTilemaps2.tilemapWalls.transform.position.x, myStreamingTilemaps2.tilemapWalls.transform.position.y, -0.2f);
                    myStreamingTilemaps2.tilemapWallTops.transform.position = new Vector3(myStreamingTilemaps2.tilemapWallTops.transform.position.x, myStreamingTilemaps2.tilemapWallTops.transform.position.y, -0.2f);
                    myStreamingTilemaps2.tilemapFloors.transform.position = new Vector3(myStreamingTilemaps2.tilemapFloors.transform.position.x, myStreamingTilemaps2.tilemapFloors.transform.position.y, -0.002f);
                    myStreamingTilemaps2.tilemapFloors2.transform.position = new Vector3(myStreamingTilemaps2.tilemapFloors2.transform.position.x, myStreamingTilemaps2.tilemapFloors2.transform.position.y, -0.001f);
                    myStreamingTilemaps2.tilemapFloors3.transform.position = new Vector3(myStreamingTilemaps2.tilemapFloors3.transform.position.x, myStreamingTilemaps2.tilemapFloors3.transform.position.y, -0.003f);
                    myStreamingTilemaps2.tilemapFloors4.transform.position = new Vector3(myStreamingTilemaps2.tilemapFloors4.transform.position.x, myStreamingTilemaps2.tilemapFloors4.transform.position.y, -0.005f);
                    myStreamingTilemaps2.tilemapLiquid.transform.position = new Vector3(myStreamingTilemaps2.tilemapLiquid.transform.position.x, myStreamingTilemaps2.tilemapLiquid.transform.position.y, -0.007f);
                    myStreamingTilemaps2.tilemapShadows.transform.position = new Vector3(myStreamingTilemaps2.tilemapShadows.transform.position.x, myStreamingTilemaps2.tilemapShadows.transform.position.y, -0.4f);
                    // The cell's tilemap object is kept on its record, and the record joins
                    // tilemaps so chunks loaded later can link to it.
                    myStreamingTilemaps2.tilemapStreamingObjects.Add(tilemapObject2);
                    tilemaps.Add(myStreamingTilemaps2);
                    {
                        // Per-cell tile array, with the same pool and reset rules as the main one;
                        // addedNewArray2 plays the part of addedNewArray.
                        StreamingTileArray newStreamingTileArray;
                        bool addedNewArray2 = false;
                        if (usePools)
                        {
                            if (streamingTileArrayPoolIterator >= streamingTileArrayPoolCount)
                            {
                                newStreamingTileArray = new StreamingTileArray();
                                tileArrayPool.Add(newStreamingTileArray);
                                streamingTileArrayPoolCount++;
                                addedNewArray2 = true;
                            }
                            newStreamingTileArray = tileArrayPool[streamingTileArrayPoolIterator];
                            streamingTileArrayPoolIterator++;
                        }
                        else
                        {
                            newStreamingTileArray = new StreamingTileArray();
                        }
                        extraStreamingTileArraysCollection.Add(newStreamingTileArray);
                        if (usePools && addedNewArray2 == false)
                        {
                            for (int x = 0; x < chunkSizeX; x++)
                            {
                                for (int y = 0; y < chunkSizeY; y++)
                                {
                                    gc.tileInfo.RevertTileData(newStreamingTileArray.tileArray[x, y]);
                                    newStreamingTileArray.tileArray[x, y].chunkID = loadChunkID;
                                }
                            }
                        }
                        else
                        {
                            newStreamingTileArray.tileArray = new TileData[chunkSizeX, chunkSizeY];
                            for (int x = 0; x < chunkSizeX; x++)
                            {
                                for (int y = 0; y < chunkSizeY; y++)
                                {
                                    newStreamingTileArray.tileArray[x, y] = new TileData();
                                    newStreamingTileArray.tileArray[x, y].chunkID = loadChunkID;
                                }
                            }
                        }
                        newStreamingTileArray.chunk = myPlayfieldChunkReal;
                        newStreamingTileArray.chunkID = loadChunkID;
                        newStreamingTileArray.chunkShape = chunkShape;
                        newStreamingTileArray.chunkDirX = chunkDirX;
                        newStreamingTileArray.chunkDirY = chunkDirY;
                        newStreamingTileArray.chunkRotate = chunkRotate;
                        // As for normal chunks there is one tile array per pos: the lookup uses
                        // the cell's pos from its tilemap record, and pos is copied onto the array
                        // only after that lookup.
                        bool replacedTileArray = false;
                        for (int i3 = 0; i3 < tileArrays.Count; i3++)
                        {
                            if (tileArrays[i3].pos.x == myStreamingTilemaps2.pos.x && tileArrays[i3].pos.y == myStreamingTilemaps2.pos.y)
                            {
                                tileArrays[i3] = newStreamingTileArray;
                                replacedTileArray = true;
                                break;
                            }
                        }
                        if (replacedTileArray == false)
                        {
                            tileArrays.Add(newStreamingTileArray);
                        }
                        newStreamingTileArray.pos = myStreamingTilemaps2.pos;
                        newStreamingTileArray.worldChunkPos = myStreamingTilemaps2.worldChunkPos;
                        // Then the eight-direction, two-way links, so each cell's array sees the
                        // arrays of its sibling cells and of any loaded neighbour.
                        for (int i3 = 0; i3 < tileArrays.Count; i3++)
                        {
                            StreamingTileArray tileArray3 = tileArrays[i3];
                            if (tileArray3.pos.x == newStreamingTileArray.pos.x + 1 && tileArray3.pos.y == newStreamingTileArray.pos.y + 1)
                            {
                                newStreamingTileArray.tileArrayNE = tileArray3;
                                newStreamingTileArray.hasTileArrayNE = true;
                                tileArray3.tileArraySW = newStreamingTileArray;
                                tileArray3.hasTileArraySW = true;
                            }
                            else if (tileArray3.pos.x == newStreamingTileArray.pos.x - 1 && tileArray3.pos.y == newStreamingTileArray.pos.y + 1)
                            {
                                newStreamingTileArray.tileArrayNW = tileArray3;
                                newStreamingTileArray.hasTileArrayNW = true;
                                tileArray3.tileArraySE = newStreamingTileArray;
                                tileArray3.hasTileArraySE = true;
                            }
                            else if (tileArray3.pos.x == newStreamingTileArray.pos.x + 1 && tileArray3.pos.y == newStreamingTileArray.pos.y - 1)
                            {
                                newStreamingTileArray.tileArraySE = tileArray3;
                                newStreamingTileArray.hasTileArraySE = true;
                                tileArray3.tileArrayNW = newStreamingTileArray;
                                tileArray3.hasTileArrayNW = true;
                            }
                            else if (tileArray3.pos.x == newStreamingTileArray.pos.x - 1 && tileArray3.pos.y == newStreamingTileArray.pos.y - 1)
                            {
                                newStreamingTileArray.tileArraySW = tileArray3;
                                newStreamingTileArray.hasTileArraySW = true;
                                tileArray3.tileArrayNE = newStreamingTileArray;
                                tileArray3.hasTileArrayNE = true;
                            }
                            else if (tileArray3.pos.x == newStreamingTileArray.pos.x + 1 && tileArray3.pos.y == newStreamingTileArray.pos.y)
                            {
                                newStreamingTileArray.tileArrayE = tileArray3;
                                newStreamingTileArray.hasTileArrayE = true;
                                tileArray3.tileArrayW = newStreamingTileArray;
                                tileArray3.hasTileArrayW = true;
                            }
                            else if (tileArray3.pos.x == newStreamingTileArray.pos.x - 1 && tileArray3.pos.y == newStreamingTileArray.pos.y)
                            {
                                newStreamingTileArray.tileArrayW = tileArray3;
                                newStreamingTileArray.hasTileArrayW = true;
                                tileArray3.tileArrayE = newStreamingTileArray;
                                tileArray3.hasTileArrayE = true;
                            }
                            else if (tileArray3.pos.y == newStreamingTileArray.pos.y + 1 && tileArray3.pos.x == newStreamingTileArray.pos.x)
                            {
                                newStreamingTileArray.tileArrayN = tileArray3;
                                newStreamingTileArray.hasTileArrayN = true;
                                tileArray3.tileArrayS = newStreamingTileArray;
                                tileArray3.hasTileArrayS = true;
                            }
                            else if (tileArray3.pos.y == newStreamingTileArray.pos.y - 1 && tileArray3.pos.x == newStreamingTileArray.pos.x)
                            {
                                newStreamingTileArray.tileArrayS = tileArray3;
                                newStreamingTileArray.hasTileArrayS = true;
                                tileArray3.tileArrayN = newStreamingTileArray;
                                tileArray3.hasTileArrayN = true;
                            }
                        }
                        // Record and array reference each other, as for the main chunk, which the
                        // seam passes below rely on.
                        myStreamingTilemaps2.streamingTileArray = newStreamingTileArray;
                        newStreamingTileArray.streamingTileMaps = myStreamingTilemaps2;
                    }
                }
            }
            // Runtime spawners are copies of the layout's template spawners made through
            // gc.readChunks.CopySpawnerData, so the template objects are not the ones run. Each
            // takes the next number from gc.spawnerCount as its ID (post-increment, so a counter
            // at 40 gives ID 40 and leaves 41) and records this chunk's ID as startingChunk.
            for (int i2 = 0; i2 < myPlayfieldChunkReal.spawnerList.Count; i2++)
            {
                SpawnerBasic newSpawnerBasic = new SpawnerBasic();
                gc.readChunks.CopySpawnerData(myPlayfieldChunkReal.spawnerList[i2], newSpawnerBasic);
                newSpawnerBasic.spawnerID = gc.spawnerCount++;
                gc.spawnerBasicList.Add(newSpawnerBasic);
                spawnersBasic.Add(newSpawnerBasic);
                newSpawnerBasic.startingChunk = loadChunkID;
            }
            List<SpawnerBasic> wallList = new List<SpawnerBasic>();
            List<SpawnerBasic> floorList = new List<SpawnerBasic>();
            List<SpawnerBasic> otherSpawnerList = new List<SpawnerBasic>();
            List<SpawnerBasic> lightList = new List<SpawnerBasic>();
            // Spawners are sorted by type. "Wall", "Floor" and "Light" go to their own lists on
            // every player. Any other type goes to otherSpawnerList on the server, while a client
            // keeps only "Object" spawners whose gc.objectVars.objectVarDic entry has simpleObject
            // set and leaves the rest out.
            for (int i2 = 0; i2 < spawnersBasic.Count; i2++)
            {
                SpawnerBasic basicSpawner = spawnersBasic[i2];
                if (basicSpawner.spawnerType == "Wall")
                {
                    wallList.Add(basicSpawner);
                }
                else if (basicSpawner.spawnerType == "Floor")
                {
                    floorList.Add(basicSpawner);
                }
                else if (basicSpawner.spawnerType == "Light")
                {
                    lightList.Add(basicSpawner);
                }
                else if (gc.serverPlayer)
                {
                    if (basicSpawner.spawnerType != "Wall" && basicSpawner.spawnerType != "Floor" && basicSpawner.spawnerType != "Light")
                    {
                        otherSpawnerList.Add(basicSpawner);
                    }
                }
                else
                {
                    if (basicSpawner.spawnerType == "Object" && gc.objectVars.objectVarDic.ContainsKey(basicSpawner.spawnerName) && gc.objectVars.objectVarDic[basicSpawner.spawnerName].simpleObject)
                    {
                        otherSpawnerList.Add(basicSpawner);
                    }
                }
            }
            // The sorted lists are exposed through fields; they are the same list objects, so the
            // shuffles below show through those fields too.
            spawnerListWalls = wallList;
            spawnerListFloors = floorList;
            spawnerListLights = lightList;
            // Seeded Fisher-Yates shuffle: slot i2 swaps with a random index from i2 up to Count -
            // 1, since Random.Range's int upper bound is exclusive. With three walls the first
            // pick is among indexes 0, 1 and 2, and the fixed seed gives the same order on every
            // load of this cell.
            UnityEngine.Random.InitState(randomSeedNum);
            for (int i2 = 0; i2 < wallList.Count; i2++)
            {
                SpawnerBasic temp = wallList[i2];
                int randomIndex = UnityEngine.Random.Range(i2, wallList.Count);
                wallList[i2] = wallList[randomIndex];
                wallList[randomIndex] = temp;
            }
            // Each wall spawner runs with the RNG reseeded to randomSeedNum + i, so its result
            // depends only on its place in the shuffled order and not on how many draws earlier
            // spawners made. Only this phase is guarded: an exception from DetermineSpawnType
            // abandons the load with the same reset as the earlier exit.
            for (int i = 0; i < wallList.Count; i++)
            {
                SpawnerBasic basicSpawner = wallList[i];
                UnityEngine.Random.InitState(randomSeedNum + i);
                try
                {
                    gc.basicSpawn.DetermineSpawnType(basicSpawner, myPlayfieldChunkReal);
                }
                catch
                {
                    Debug.LogError("Break SpawnChunk 2: " + loadingChunk);
                    loadingChunk = new Vector2(-99999, -99999);
                    curLoadingChunkID = -999999;
                    if (loadChunkQueue.Count > 0)
                    {
                        loadChunkQueue.RemoveAt(0);
                    }
                    yield break;
                }
                // Removing each spawner from spawnersBasic once it has run keeps that list down to
                // the ones still pending.
                spawnersBasic.Remove(basicSpawner);
                // The budget check after each spawner may yield; the clock restarts after the
                // yield so the next frame starts with a full budget.
                if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                {
                    yield return null;
                    chunkStartTime = Time.realtimeSinceStartup;
                }
            }
            // Floors get the same seeded shuffle and per-spawner reseed as walls and run only
            // after every wall; unlike walls they have no exception guard.
            UnityEngine.Random.InitState(randomSeedNum);
            for (int i2 = 0; i2 < floorList.Count; i2++)
            {
                SpawnerBasic temp = floorList[i2];
                int randomIndex = UnityEngine.Random.Range(i2, floorList.Count);
                floorList[i2] = floorList[randomIndex];
                floorList[randomIndex] = temp;
            }
            for (int i = 0; i < floorList.Count; i++)
            {
                SpawnerBasic basicSpawner = floorList[i];
                UnityEngine.Random.InitState(randomSeedNum + i);
                gc.basicSpawn.DetermineSpawnType(basicSpawner, myPlayfieldChunkReal);
                spawnersBasic.Remove(basicSpawner);
                if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                {
                    yield return null;
                    chunkStartTime = Time.realtimeSinceStartup;
                }
            }
            // streamingTileArray is reassigned to each cell's array in the loops below; this keeps
            // the main array for building wall objects of a single-cell chunk.
            StreamingTileArray originalStreamingTileArray = streamingTileArray;
            // Count of per-cell parts: 1 for a normal chunk, 2 for long, 4 for huge.
            numChunks = 1;
            if (chunkShape == 5)
            {
                numChunks = 2;
            }
            else if (chunkShape == 6)
            {
                numChunks = 4;
            }
            UnityEngine.Random.InitState(randomSeedNum);
            for (int i2 = 0; i2 < otherSpawnerList.Count; i2++)
            {
                SpawnerBasic temp = otherSpawnerList[i2];
                int randomIndex = UnityEngine.Random.Range(i2, otherSpawnerList.Count);
                otherSpawnerList[i2] = otherSpawnerList[randomIndex];
                otherSpawnerList[randomIndex] = temp;
            }
            // Each other-spawner's position is transformed like the chunk object: x negated when
            // chunkDirX is 1, then y negated when chunkDirY is 1, then a quarter turn from (x, y)
            // to (-y, x) when chunkRotate is 1. Example: (100, 50) with dirX 1 and rotate 1
            // becomes (-100, 50) and then (-50, -100). Spawners with skipRotations keep their raw
            // position. The list is cleared first so its indexes match spawnerListOther.
            spawnerListOther = otherSpawnerList;
            spawnerListOtherPositions.Clear();
            for (int i2 = 0; i2 < spawnerListOther.Count; i2++)
            {
                spawnerListOtherPositions.Add(new Vector2(spawnerListOther[i2].myPosX, spawnerListOther[i2].myPosY));
                if (chunkDirX == 1 && spawnerListOther[i2].skipRotations == false)
                {
                    spawnerListOtherPositions[i2] = new Vector2(-spawnerListOtherPositions[i2].x, spawnerListOtherPositions[i2].y);
                }
                if (chunkDirY == 1 && spawnerListOther[i2].skipRotations == false)
                {
                    spawnerListOtherPositions[i2] = new Vector2(spawnerListOtherPositions[i2].x, -spawnerListOtherPositions[i2].y);
                }
                if (chunkRotate == 1 && spawnerListOther[i2].skipRotations == false)
                {
                    spawnerListOtherPositions[i2] = new Vector2(-spawnerListOtherPositions[i2].y, spawnerListOtherPositions[i2].x);
                }
            }
            // Base for streamingChunkObjectID from the anchor's world indexes: their decimal text
            // joined and multiplied by 1000, so (2, 5) gives 25000. If either index is negative, x
            // is made negative and y positive first, so (-3, 4) gives -34 and then -34000; (0, 0)
            // gives 100. Each other spawner and each fresh wanderer increments the field before
            // use, so IDs follow the seeded spawn order (25001, 25002, ...) and repeat on every
            // load of the cell.
            int streamingStart0 = worldChunkPosX;
            int streamingStart1 = worldChunkPosY;
            if (streamingStart0 < 0 || streamingStart1 < 0)
            {
                streamingStart0 = -Mathf.Abs(streamingStart0);
                streamingStart1 = Mathf.Abs(streamingStart1);
                streamingChunkObjectID = int.Parse(streamingStart0.ToString() + streamingStart1.ToString()) * 1000;
            }
            else if (streamingStart0 == 0 && streamingStart1 == 0)
            {
                streamingChunkObjectID = 100;
            }
            else
            {
                streamingChunkObjectID = int.Parse(streamingStart0.ToString() + streamingStart1.ToString()) * 1000;
            }
            // Saved agent data is fetched per cell before spawning, with a null result kept so
            // indexes stay aligned with cells. Wanderer entries whose saved name is the empty
            // string add their position, an offset from the chunk object's position, to
            // noSpawnPositions and their ID to existingIDList; both block fresh agents further
            // down.
            List<WorldDataAgent> worldDataAgentsList = new List<WorldDataAgent>();
            List<Vector2> noSpawnPositions = new List<Vector2>();
            List<int> existingIDList = new List<int>();
            for (int i = 0; i < numChunks; i++)
            {
                if (chunkShape == 5 || chunkShape == 6)
                {
                    // A normal chunk keeps its single array; long and huge chunks read each cell's
                    // saved data in turn.
                    streamingTileArray = extraStreamingTileArraysCollection[i];
                }
                worldDataAgentsList.Add(gc.saveLoadStreaming.GetChunkWorldDataAgent((int)streamingTileArray.worldChunkPos.x, (int)streamingTileArray.worldChunkPos.y));
                if (worldDataAgentsList[i] != null)
                {
                    WorldDataAgent test = worldDataAgentsList[i];
                    for (int i2 = 0; i2 < test.xList.Count; i2++)
                    {
                        if (test.wandererList[i2])
                        {
                            Vector2 agentPos = new Vector2(myPlayfieldChunkReal.transform.position.x + test.xList[i2], myPlayfieldChunkReal.transform.position.y + test.yList[i2]);
                            if (test.agentNameList[i2] == "")
                            {
                                noSpawnPositions.Add(agentPos);
                                existingIDList.Add(test.streamingChunkObjectIDList[i2]);
                            }
                        }
                    }
                }
            }
            Agent questTargetAgent = null;
            ObjectReal questTargetObject = null;
            Item questTargetItem = null;

            // Each other spawner claims the next streamingChunkObjectID, then live entities with
            // that ID are checked. A real one that still exists keeps its place: it is rebound to
            // this chunk and the spawner is skipped. One marked fakeStreaming is replaced: the
            // spawner runs, quests pointing at the fake move to the new entity with that ID, and
            // the fake is removed. spawningStreamingObjectReal is true while each spawner is
            // handled.
            for (int i = 0; i < otherSpawnerList.Count; i++)
            {
                SpawnerBasic basicSpawner = otherSpawnerList[i];
                UnityEngine.Random.InitState(randomSeedNum + i);
                spawningStreamingObjectReal = true;
                streamingChunkObjectID++;
                bool streamingChunkContinue = true;
                bool destroyingOldAgent = false;
                bool destroyingOldObject = false;
                bool destroyingOldItem = false;
                if (basicSpawner.spawnerType == "Agent")
                {
                    //Check existing agents
                    for (int i2 = 0; i2 < gc.agentList.Count; i2++)
                    {
                        Agent foundExistingAgent = gc.agentList[i2];
                        if (foundExistingAgent.streamingChunkObjectID == streamingChunkObjectID)
                        {
                            if (foundExistingAgent.fakeStreaming)
                            {
                                questTargetAgent = foundExistingAgent;
                                destroyingOldAgent = true;
                                Debug.LogError("DESTROY OLD AGENT");
                                break;
                            }
                            else
                            {
                                // A still-existing real agent is reattached: its chunk fields
                                // point at this chunk, and its interests and patrol state are
                                // cleared and rebuilt through SetupInterests.
                                streamingChunkContinue = false;
                                foundExistingAgent.fakeNotActiveStreaming = false;
                                foundExistingAgent.startingChunk = basicSpawner.startingChunk;
                                foundExistingAgent.curChunk = basicSpawner.startingChunk;
                                foundExistingAgent.startingChunkReal = myPlayfieldChunkReal;
                                foundExistingAgent.startingSector = myPlayfieldChunkReal.sector;
                                foundExistingAgent.interests.Clear();
                                foundExistingAgent.interest = null;
                                foundExistingAgent.patrolPointInterests.Clear();
                                foundExistingAgent.patrolNum = 0;
                                foundExistingAgent.curPatrolPoint = 0;
                                foundExistingAgent.patrolPointInterest = null;
                                foundExistingAgent.relationships.SetupInterests();
                                break;
                            }
                        }
                    }
                    // An agent ID recorded for an empty-named saved wanderer also skips the
                    // spawner, even when no live agent holds it.
                    for (int i2 = 0; i2 < existingIDList.Count; i2++)
                    {
                        if (existingIDList[i2] == streamingChunkObjectID)
                        {
                            streamingChunkContinue = false;
                            break;
                        }
                    }
                }
                else if (basicSpawner.spawnerType == "Object")
                {
                    //Check existing objects
                    for (int i2 = 0; i2 < gc.objectRealListWithDestroyed.Count; i2++)
                    {
                        // Objects are searched in gc.objectRealListWithDestroyed, so an ID held by
                        // a destroyed object also stops its spawner.
                        ObjectReal foundExistingObject = gc.objectRealListWithDestroyed[i2];
                        if (foundExistingObject.streamingChunkObjectID == streamingChunkObjectID)
                        {
                            if (foundExistingObject.fakeStreaming)
                            {
                                questTargetObject = foundExistingObject;
                                destroyingOldObject = true;
                                Debug.LogError("DESTROY OLD OBJECT");
                                break;
                            }
                            else
                            {
                                streamingChunkContinue = false;
                                foundExistingObject.startingChunk = basicSpawner.startingChunk;
                                foundExistingObject.startingChunkReal = myPlayfieldChunkReal;
                                foundExistingObject.startingSector = myPlayfieldChunkReal.sector;
                                break;
                            }
                        }
                    }
                }
                else if (basicSpawner.spawnerType == "Item")
                {
                    //Check existing items
                    for (int i2 = 0; i2 < gc.itemList.Count; i2++)
                    {
                        // Items follow the same keep-or-replace rule against gc.itemList.
                        Item foundExistingItem = gc.itemList[i2];
                        if (foundExistingItem.streamingChunkObjectID == streamingChunkObjectID)
                        {
                            if (foundExistingItem.fakeStreaming)
                            {
                                questTargetItem = foundExistingItem;
                                destroyingOldItem = true;
                                Debug.LogError("DESTROY OLD ITEM");
                                break;
                            }
                            else
                            {
                                streamingChunkContinue = false;
                                foundExistingItem.startingChunk = basicSpawner.startingChunk;
                                foundExistingItem.startingChunkReal = myPlayfieldChunkReal;
                                foundExistingItem.startingSector = myPlayfieldChunkReal.sector;
                                break;
                            }
                        }
                    }
                }
                if (streamingChunkContinue)
                {
                    // The spawner runs first so the replacement exists. Every quest in
                    // gc.quests.mainQuestList is then offered a swap from the fake to each
                    // non-fake entity with the same ID through QuestObjectStreamingSwap. The
                    // fake's quest marker is cleared before removal, which in multiplayer goes
                    // through gc.poolsScene.RemoveObjectLateGeneral and otherwise through
                    // DestroyMe, or RemoveMe for objects.
                    gc.basicSpawn.DetermineSpawnType(basicSpawner, myPlayfieldChunkReal);
                    if (destroyingOldAgent && questTargetAgent != null)
                    {
                        for (int i2 = 0; i2 < gc.agentList.Count; i2++)
                        {
                            Agent tAgent = gc.agentList[i2];
                            if (tAgent.streamingChunkObjectID == streamingChunkObjectID && tAgent.fakeStreaming == false)
                            {
                                for (int i3 = 0; i3 < gc.quests.mainQuestList.Count; i3++)
                                {
                                    Quest tQuest = gc.quests.mainQuestList[i3];
                                    QuestObjectStreamingSwap(tQuest, questTargetAgent, tAgent);
                                }
                            }
                        }
                        questTargetAgent.questObjectMarker = null;
                        if (gc.multiplayerMode)
                        {
                            gc.poolsScene.RemoveObjectLateGeneral(questTargetAgent);
                        }
                        else
                        {
                            questTargetAgent.DestroyMe();
                        }
                    }
                    if (destroyingOldObject && questTargetObject != null)
                    {
                        for (int i2 = 0; i2 < gc.objectRealListWithDestroyed.Count; i2++)
                        {
                            ObjectReal tObject = gc.objectRealListWithDestroyed[i2];
                            if (tObject.streamingChunkObjectID == streamingChunkObjectID && tObject.fakeStreaming == false)
                            {
                                for (int i3 = 0; i3 < gc.quests.mainQuestList.Count; i3++)
                                {
                                    Quest tQuest = gc.quests.mainQuestList[i3];
                                    QuestObjectStreamingSwap(tQuest, questTargetObject, tObject);
                                }
                            }
                        }
                        questTargetObject.questObjectMarker = null;
                        if (gc.multiplayerMode)
                        {
                            gc.poolsScene.RemoveObjectLateGeneral(questTargetObject);
                        }
                        else
                        {
                            questTargetObject.RemoveMe();
                        }
                    }
                    if (destroyingOldItem && questTargetItem != null)
                    {
                        for (int i2 = 0; i2 < gc.itemList.Count; i2++)
                        {
                            Item tObject = gc.itemList[i2];
                            if (tObject.streamingChunkObjectID == streamingChunkObjectID && tObject.fakeStreaming == false)
                            {
                                for (int i3 = 0; i3 < gc.quests.mainQuestList.Count; i3++)
                                {
                                    Quest tQuest = gc.quests.mainQuestList[i3];
                                    QuestObjectStreamingSwap(tQuest, questTargetItem, tObject);
                                }
                            }
                        }
                        questTargetItem.questObjectMarker = null;
                        if (gc.multiplayerMode)
                        {
                            gc.poolsScene.RemoveObjectLateGeneral(questTargetItem);
                        }
                        else
                        {
                            questTargetItem.DestroyMe();
                        }
                    }
                    // The replacement targets are cleared after each spawned entry.
                    questTargetAgent = null;
                    questTargetObject = null;
                    questTargetItem = null;
                }
                spawningStreamingObjectReal = false;
                spawnersBasic.Remove(basicSpawner);
                if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                {
                    yield return null;
                    chunkStartTime = Time.realtimeSinceStartup;
                }
            }
            // One frame passes, then the graph updates collected in
            // gc.poolsScene.streamingChunkObjectRealList are applied with one more yield when the
            // index reaches half the count: with 10 entries it yields before index 5, with one
            // entry before index 0. Only enabled GraphUpdateScene components (Pathfinding
            // namespace) are applied, and the list is cleared afterwards.
            yield return null;
            for (int dsi = 0; dsi < gc.poolsScene.streamingChunkObjectRealList.Count; dsi++)
            {
                if (dsi == gc.poolsScene.streamingChunkObjectRealList.Count / 2)
                {
                    yield return null;
                }
                if (gc.poolsScene.streamingChunkObjectRealList[dsi].graphUpdateScene != null && gc.poolsScene.streamingChunkObjectRealList[dsi].graphUpdateScene.enabled)
                {
                    gc.poolsScene.streamingChunkObjectRealList[dsi].graphUpdateScene.Apply();
                }
            }
            gc.poolsScene.streamingChunkObjectRealList.Clear();
            // Stays true through wall and floor setup, the seam passes and the bars pass, and goes
            // false once the per-cell bar lists are emptied.
            settingUpTiles = true;
            
            // Per-cell restore pass. For long and huge chunks the current tile array, the current
            // record and gc.tileInfo.tileArray all switch to cell i first. Saved items, walls and
            // floors for the cell's world index are applied, then walls and floors are set up and
            // the seams with loaded neighbours redrawn.
            for (int i = 0; i < numChunks; i++)
            {
                if (chunkShape == 5 || chunkShape == 6)
                {
                    streamingTileArray = extraStreamingTileArraysCollection[i];
                    curStreamingTilemaps = extraStreamingTilemapsCollection[i];
                    gc.tileInfo.tileArray = streamingTileArray.tileArray;
                }
                WorldDataItem m_worldDataItem = gc.saveLoadStreaming.GetChunkWorldDataItem((int)streamingTileArray.worldChunkPos.x, (int)streamingTileArray.worldChunkPos.y);
                if (m_worldDataItem != null)
                {
                    // A saved item whose streamingChunkObjectID matches a live item only rebinds
                    // that item to this chunk. Otherwise a new item is built from the saved name
                    // and count, spawned at the saved offset from the chunk object's position, and
                    // given the saved ID so the same match can happen on a later load.
                    for (int i2 = 0; i2 < m_worldDataItem.xList.Count; i2++)
                    {
                        bool foundItem = false;
                        for (int i3 = 0; i3 < gc.itemList.Count; i3++)
                        {
                            Item item = gc.itemList[i3];
                            if (item.streamingChunkObjectID == m_worldDataItem.streamingChunkObjectIDList[i2])
                            {
                                foundItem = true;
                                item.startingChunk = myPlayfieldChunkReal.chunkID;
                                item.startingChunkReal = myPlayfieldChunkReal;
                                item.startingSector = myPlayfieldChunkReal.sector;
                                break;
                            }
                        }
                        if (!foundItem)
                        {
                            InvItem addInvItem = new InvItem();
                            addInvItem.invItemName = m_worldDataItem.itemNameList[i2];
                            addInvItem.invItemCount = m_worldDataItem.itemCountList[i2];
                            addInvItem.SetupDetails(false);
                            Vector2 itemPos = new Vector2(myPlayfieldChunkReal.transform.position.x + m_worldDataItem.xList[i2], myPlayfieldChunkReal.transform.position.y + m_worldDataItem.yList[i2]);
                            Item itemReal = gc.spawnerMain.SpawnItem(itemPos, addInvItem, false, null, false);
                            itemReal.streamingChunkObjectID = m_worldDataItem.streamingChunkObjectIDList[i2];
                        }
                    }
                }
                WorldDataWall newWorldDataWall = gc.saveLoadStreaming.GetChunkWorldDataWall((int)streamingTileArray.worldChunkPos.x, (int)streamingTileArray.worldChunkPos.y);
                if (newWorldDataWall != null)
                {
                    // Saved walls that are neither destroyed nor None overwrite the tile's
                    // wallMaterial. For Normal walls the wall tilemap gets tile 0 on layer 0 at
                    // that position and both wall offsets are zeroed; other materials only change
                    // the TileData here.
                    for (int i2 = 0; i2 < newWorldDataWall.xList.Count; i2++)
                    {
                        if (!newWorldDataWall.destroyedList[i2] && newWorldDataWall.wallTypeList[i2] != wallMaterialType.None)
                        {
                            TileData m_tileData = streamingTileArray.tileArray[newWorldDataWall.xList[i2], newWorldDataWall.yList[i2]];
                            m_tileData.wallMaterial = newWorldDataWall.wallTypeList[i2];
                            wallMaterialType wallMaterial2 = m_tileData.wallMaterial;
                            if (wallMaterial2 == wallMaterialType.Normal)
                            {
                                curStreamingTilemaps.tilemapWalls.SetTile(newWorldDataWall.xList[i2], newWorldDataWall.yList[i2], 0, 0);
                                m_tileData.wallMaterialOffset = 0;
                                m_tileData.wallMaterialOffsetTop = 0;
                            }
                        }
                    }
                }
                WorldDataFloor newWorldDataFloor = gc.saveLoadStreaming.GetChunkWorldDataFloor((int)streamingTileArray.worldChunkPos.x, (int)streamingTileArray.worldChunkPos.y);
                if (newWorldDataFloor != null)
                {
                    // Saved floors follow the same rule; a Normal floor puts tile 1 on layer 0 of
                    // the floor tilemap and sets floorMaterialOffset to 110.
                    for (int i2 = 0; i2 < newWorldDataFloor.xList.Count; i2++)
                    {
                        if (!newWorldDataFloor.destroyedList[i2] && newWorldDataFloor.floorTypeList[i2] != floorMaterialType.None)
                        {
                            TileData tileData = streamingTileArray.tileArray[newWorldDataFloor.xList[i2], newWorldDataFloor.yList[i2]];
                            tileData.floorMaterial = newWorldDataFloor.floorTypeList[i2];
                            floorMaterialType floorMaterial = tileData.floorMaterial;
                            if (floorMaterial == floorMaterialType.Normal)
                            {
                                curStreamingTilemaps.tilemapFloors.SetTile(newWorldDataFloor.xList[i2], newWorldDataFloor.yList[i2], 0, 1);
                                tileData.floorMaterialOffset = 110;
                            }
                        }
                    }
                }
                // Server only: saved objects flagged in playerAddedList and not destroyed are
                // spawned again at their offset from the chunk object's position, marked
                // streamingModified and added to objectsInChunkList.
                if (gc.serverPlayer)
                {
                    WorldDataObject newWorldDataObject = gc.saveLoadStreaming.GetChunkWorldDataObject((int)streamingTileArray.worldChunkPos.x, (int)streamingTileArray.worldChunkPos.y);
                    if (newWorldDataObject != null)
                    {
                        for (int i2 = 0; i2 < newWorldDataObject.xList.Count; i2++)
                        {
                            if (newWorldDataObject.playerAddedList[i2] && !newWorldDataObject.destroyedList[i2])
                            {
                                Vector2 objectPos = new Vector2(myPlayfieldChunkReal.transform.position.x + newWorldDataObject.xList[i2], myPlayfieldChunkReal.transform.position.y + newWorldDataObject.yList[i2]);
                                TileData tileData = gc.tileInfo.GetTileData(objectPos);
                                string objectName = newWorldDataObject.objectNameList[i2];
                                GameObject objPrefab2 = gr.objectPrefabDic[objectName];
                                ObjectReal objReal = gc.spawnerMain.spawnObjectReal(objectPos, objectName, newWorldDataObject, i2);
                                objReal.streamingModified = true;
                                objectsInChunkList.Add(objReal);
                                Debug.LogError("SPAWN: " + objReal);
                            }
                        }
                    }
                }
                // Wall and floor setup runs with the RNG reseeded to the cell seed, after
                // lastStreamingTileArray is pointed at this cell's array.
                UnityEngine.Random.InitState(randomSeedNum);
                gc.tileInfo.lastStreamingTileArray = streamingTileArray;
                gc.tileInfo.SetupWallTiles(true, streamingTileArray);
                gc.tileInfo.SetupFloorTiles(true, streamingTileArray);

                // Whatever positions curBarsList and curBarbedWireList hold at this point move
                // into the per-cell lists at index i, which therefore need at least numChunks
                // entries; the shared lists are emptied before the next cell.
                for (int i2 = 0; i2 < curBarsList.Count; i2++)
                {
                    specificBarsList[i].Add(curBarsList[i2]);
                }
                for (int i2 = 0; i2 < curBarbedWireList.Count; i2++)
                {
                    specificBarbedWireList[i].Add(curBarbedWireList[i2]);
                }
                curBarsList.Clear();
                curBarbedWireList.Clear();

                // Seam passes, one per neighbour direction. Each points curStreamingTilemaps,
                // gc.tileInfo.tileArray and lastStreamingTileArray at the neighbour, calls
                // SetChunkSizesStandard, re-runs SetupWallTile on the neighbour's tiles touching
                // this cell, and edits its shadow tiles along the shared edge. For the west
                // neighbour that is its last column: chunkSizeX - 1 for walls and
                // chunkSizeXextended - 1 for shadows, set to -1 on every row. Each pass starts
                // again from this cell's record.
                if (curStreamingTilemaps.tilemapsW != null)
                {
                    curStreamingTilemaps = curStreamingTilemaps.tilemapsW;
                    gc.tileInfo.tileArray = streamingTileArray.tileArrayW.tileArray;
                    gc.tileInfo.lastStreamingTileArray = curStreamingTilemaps.streamingTileArray;
                    SetChunkSizesStandard();
                    for (int y = 0; y < chunkSizeYextended; y++)
                    {
                        curStreamingTilemaps.tilemapShadows.SetTile(chunkSizeXextended - 1, y, 0, -1);
                    }
                    for (int y = 0; y < chunkSizeY; y++)
                    {
                        if (curStreamingTilemaps.streamingTileArray.tileArray[chunkSizeX - 1, y].wallMaterial != wallMaterialType.None)
                        {
                            gc.tileInfo.SetupWallTile(chunkSizeX - 1, y, true);
                        }
                    }
                    for (int y = 0; y < chunkSizeYextended; y++)
                    {
                        if (streamingTileArray.streamingTileMaps.tilemapShadows.GetTile(1, y, 0) != -1)
                        {
                            curStreamingTilemaps.tilemapShadows.SetTile(chunkSizeXextended - 1, y, 0, -1);
                        }
                    }
                }
                curStreamingTilemaps = streamingTileArray.streamingTileMaps;
                // East neighbour: its column 0 walls are set up again, and its shadow column 1 is
                // set to -1 on each row where this cell's last extended shadow column holds a
                // tile.
                if (curStreamingTilemaps.tilemapsE != null)
                {
                    curStreamingTilemaps = curStreamingTilemaps.tilemapsE;
                    gc.tileInfo.tileArray = streamingTileArray.tileArrayE.tileArray;
                    gc.tileInfo.lastStreamingTileArray = curStreamingTilemaps.streamingTileArray;
                    SetChunkSizesStandard();
                    for (int y = 0; y < chunkSizeY; y++)
                    {
                        if (curStreamingTilemaps.streamingTileArray.tileArray[0, y].wallMaterial != wallMaterialType.None)
                        {
                            gc.tileInfo.SetupWallTile(0, y, true);
                        }
                    }
                    for (int y = 0; y < chunkSizeYextended; y++)
                    {
                        if (streamingTileArray.streamingTileMaps.tilemapShadows.GetTile(chunkSizeXextended - 1, y, 0) != -1)
                        {
                            curStreamingTilemaps.tilemapShadows.SetTile(1, y, 0, -1);
                        }
                    }
                }
                curStreamingTilemaps = streamingTileArray.streamingTileMaps;
                // South neighbour: its top extended shadow row is set to -1 across its width, and
                // walls on its top tile row (chunkSizeY - 1) are set up again.
                if (curStreamingTilemaps.tilemapsS != null)
                {
                    curStreamingTilemaps = curStreamingTilemaps.tilemapsS;
                    gc.tileInfo.tileArray = streamingTileArray.tileArrayS.tileArray;
                    gc.tileInfo.lastStreamingTileArray = curStreamingTilemaps.streamingTileArray;
                    SetChunkSizesStandard();
                    for (int x = 0; x < chunkSizeXextended; x++)
                    {
                        curStreamingTilemaps.tilemapShadows.SetTile(x, chunkSizeYextended - 1, 0, -1);
                    }
                    for (int x = 0; x < chunkSizeX; x++)
                    {
                        if (curStreamingTilemaps.streamingTileArray.tileArray[x, chunkSizeY - 1].wallMaterial != wallMaterialType.None)
                        {
                            gc.tileInfo.SetupWallTile(x, chunkSizeY - 1, true);
                        }
                    }
                    for (int x = 0; x < chunkSizeXextended; x++)
                    {
                        if (streamingTileArray.streamingTileMaps.tilemapShadows.GetTile(x, 1, 0) != -1)
                        {
                            curStreamingTilemaps.tilemapShadows.SetTile(x, chunkSizeYextended - 1, 0, -1);
                        }
                    }
                }
                curStreamingTilemaps = streamingTileArray.streamingTileMaps;
                // North neighbour: walls on its bottom row are set up again; first, a wall with a
                // collider has its LightObstacle child moved to local (0, 0.56), and that child
                // must exist or the lookup throws. Its shadow row 1 is set to -1 where this cell's
                // top extended shadow row holds a tile.
                if (curStreamingTilemaps.tilemapsN != null)
                {
                    curStreamingTilemaps = curStreamingTilemaps.tilemapsN;
                    gc.tileInfo.tileArray = streamingTileArray.tileArrayN.tileArray;
                    gc.tileInfo.lastStreamingTileArray = curStreamingTilemaps.streamingTileArray;
                    SetChunkSizesStandard();
                    for (int x = 0; x < chunkSizeX; x++)
                    {
                        if (curStreamingTilemaps.streamingTileArray.tileArray[x, 0].wallMaterial != wallMaterialType.None)
                        {
                            if (curStreamingTilemaps.streamingTileArray.tileArray[x, 0].wallCollider != null)
                            {
                                curStreamingTilemaps.streamingTileArray.tileArray[x, 0].wallCollider.transform.Find("LightObstacle").transform.localPosition = new Vector2(0, 0.56f);
                            }
                            gc.tileInfo.SetupWallTile(x, 0, true);
                        }
                    }
                    for (int x = 0; x < chunkSizeXextended; x++)
                    {
                        if (streamingTileArray.streamingTileMaps.tilemapShadows.GetTile(x, chunkSizeYextended - 1, 0) != -1)
                        {
                            curStreamingTilemaps.tilemapShadows.SetTile(x, 1, 0, -1);
                        }
                    }
                }
                curStreamingTilemaps = streamingTileArray.streamingTileMaps;
                // Diagonal neighbours touch at one tile: the south-west one's tile (chunkSizeX -
                // 1, chunkSizeY - 1) gets the same LightObstacle shift and wall setup, and its
                // shadow tile at that extended corner index is set to -1 when this cell's shadow
                // tilemap holds a tile at the same index. SE, NW and NE below do the same for the
                // corner tile facing this cell.
                if (curStreamingTilemaps.tilemapsSW != null)
                {
                    curStreamingTilemaps = curStreamingTilemaps.tilemapsSW;
                    gc.tileInfo.tileArray = streamingTileArray.tileArraySW.tileArray;
                    gc.tileInfo.lastStreamingTileArray = curStreamingTilemaps.streamingTileArray;
                    SetChunkSizesStandard();
                    if (curStreamingTilemaps.streamingTileArray.tileArray[chunkSizeX - 1, chunkSizeY - 1].wallMaterial != wallMaterialType.None)
                    {
                        if (curStreamingTilemaps.streamingTileArray.tileArray[chunkSizeX - 1, chunkSizeY - 1].wallCollider != null)
                        {
                            curStreamingTilemaps.streamingTileArray.tileArray[chunkSizeX - 1, chunkSizeY - 1].wallCollider.transform.Find("LightObstacle").transform.localPosition = new Vector2(0, 0.56f);
                        }
                        gc.tileInfo.SetupWallTile(chunkSizeX - 1, chunkSizeY - 1, true);
                    }
                    if (streamingTileArray.streamingTileMaps.tilemapShadows.GetTile(chunkSizeXextended - 1, chunkSizeYextended - 1, 0) != -1)
                    {
                        curStreamingTilemaps.tilemapShadows.SetTile(chunkSizeXextended - 1, chunkSizeYextended - 1, 0, -1);
                    }
                }
                curStreamingTilemaps = streamingTileArray.streamingTileMaps;
                if (curStreamingTilemaps.tilemapsSE != null)
                {
                    curStreamingTilemaps = curStreamingTilemaps.tilemapsSE;
                    gc.tileInfo.tileArray = streamingTileArray.tileArraySE.tileArray;
                    gc.tileInfo.lastStreamingTileArray = curStreamingTilemaps.streamingTileArray;
                    SetChunkSizesStandard();
                    if (curStreamingTilemaps.streamingTileArray.tileArray[0, chunkSizeY - 1].wallMaterial != wallMaterialType.None)
                    {
                        if (curStreamingTilemaps.streamingTileArray.tileArray[0, chunkSizeY - 1].wallCollider != null)
                        {
                            curStreamingTilemaps.streamingTileArray.tileArray[0, chunkSizeY - 1].wallCollider.transform.Find("LightObstacle").transform.localPosition = new Vector2(0, 0.56f);
                        }
                        gc.tileInfo.SetupWallTile(0, chunkSizeY - 1, true);
                    }
                    if (streamingTileArray.streamingTileMaps.tilemapShadows.GetTile(0, chunkSizeYextended - 1, 0) != -1)
                    {
                        curStreamingTilemaps.tilemapShadows.SetTile(0, chunkSizeYextended - 1, 0, -1);
                    }
                }
                curStreamingTilemaps = streamingTileArray.streamingTileMaps;
                if (curStreamingTilemaps.tilemapsNW != null)
                {
                    curStreamingTilemaps = curStreamingTilemaps.tilemapsNW;
                    gc.tileInfo.tileArray = streamingTileArray.tileArrayNW.tileArray;
                    gc.tileInfo.lastStreamingTileArray = curStreamingTilemaps.streamingTileArray;
                    SetChunkSizesStandard();
                    if (curStreamingTilemaps.streamingTileArray.tileArray[chunkSizeX - 1, 0].wallMaterial != wallMaterialType.None)
                    {
                        if (curStreamingTilemaps.streamingTileArray.tileArray[chunkSizeX - 1, 0].wallCollider != null)
                        {
                            curStreamingTilemaps.streamingTileArray.tileArray[chunkSizeX - 1, 0].wallCollider.transform.Find("LightObstacle").transform.localPosition = new Vector2(0, 0.56f);
                        }
                        gc.tileInfo.SetupWallTile(chunkSizeX - 1, 0, true);
                    }
                    if (streamingTileArray.streamingTileMaps.tilemapShadows.GetTile(chunkSizeXextended - 1, 0, 0) != -1)
                    {
                        curStreamingTilemaps.tilemapShadows.SetTile(chunkSizeXextended - 1, 0, 0, -1);
                    }
                }
                curStreamingTilemaps = streamingTileArray.streamingTileMaps;
                if (curStreamingTilemaps.tilemapsNE != null)
                {
                    curStreamingTilemaps = curStreamingTilemaps.tilemapsNE;
                    gc.tileInfo.tileArray = streamingTileArray.tileArrayNE.tileArray;
                    gc.tileInfo.lastStreamingTileArray = curStreamingTilemaps.streamingTileArray;
                    SetChunkSizesStandard();
                    if (curStreamingTilemaps.streamingTileArray.tileArray[0, 0].wallMaterial != wallMaterialType.None)
                    {
                        if (curStreamingTilemaps.streamingTileArray.tileArray[0, 0].wallCollider != null)
                        {
                            curStreamingTilemaps.streamingTileArray.tileArray[0, 0].wallCollider.transform.Find("LightObstacle").transform.localPosition = new Vector2(0, 0.56f);
                        }
                        gc.tileInfo.SetupWallTile(0, 0, true);
                    }
                    if (streamingTileArray.streamingTileMaps.tilemapShadows.GetTile(0, 0, 0) != -1)
                    {
                        curStreamingTilemaps.tilemapShadows.SetTile(0, 0, 0, -1);
                    }
                }
            }
            // After the loop, the current record and gc.tileInfo.tileArray point at the last cell
            // processed, which is the only one for a normal chunk.
            curStreamingTilemaps = streamingTileArray.streamingTileMaps;
            gc.tileInfo.tileArray = streamingTileArray.tileArray;

            // Bars and barbed wire listed for each cell are built as wall objects through
            // SetupWallAsObject, each with the RNG reseeded to randomSeedNum plus its index. The
            // spawn point is the tile's world position from GetTilePosition plus 0.32 on both
            // axes, so a tile at (6.4, 12.8) spawns at (6.72, 13.12). Each cell's lists are
            // emptied after use.
            for (int i = 0; i < numChunks; i++)
            {
                if (chunkShape == 5 || chunkShape == 6)
                {
                    streamingTileArray = extraStreamingTileArraysCollection[i];
                    curStreamingTilemaps = extraStreamingTilemapsCollection[i];
                    gc.tileInfo.tileArray = streamingTileArray.tileArray;
                }
                for (int i3 = 0; i3 < specificBarsList[i].Count; i3++)
                {
                    UnityEngine.Random.InitState(randomSeedNum + i3);
                    int x = (int)specificBarsList[i][i3].x;
                    int y = (int)specificBarsList[i][i3].y;
                    Vector2 tileWorldPos = curStreamingTilemaps.tilemapWalls.GetTilePosition(x, y);
                    Vector2 spawnPos = new Vector2(tileWorldPos.x + 0.32f, tileWorldPos.y + 0.32f);
                    SetupWallAsObject("Bars", x, y, myPlayfieldChunkReal, spawnPos, streamingTileArray);
                    if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                    {
                        yield return null;
                        chunkStartTime = Time.realtimeSinceStartup;
                    }
                }
                specificBarsList[i].Clear();
                for (int i3 = 0; i3 < specificBarbedWireList[i].Count; i3++)
                {
                    UnityEngine.Random.InitState(randomSeedNum + i3);
                    int x = (int)specificBarbedWireList[i][i3].x;
                    int y = (int)specificBarbedWireList[i][i3].y;
                    Vector2 tileWorldPos = curStreamingTilemaps.tilemapWalls.GetTilePosition(x, y);
                    Vector2 spawnPos = new Vector2(tileWorldPos.x + 0.32f, tileWorldPos.y + 0.32f);
                    SetupWallAsObject("BarbedWire", x, y, myPlayfieldChunkReal, spawnPos, streamingTileArray);
                    if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                    {
                        yield return null;
                        chunkStartTime = Time.realtimeSinceStartup;
                    }
                }
                specificBarbedWireList[i].Clear();
            }
            // The shared bar lists are emptied once every cell is done, and tile setup is then
            // marked finished.
            barsList.Clear();
            barbedWireList.Clear();
            settingUpTiles = false;
            
            // Wall objects are built for every tile of every cell through BuildWallObject, with
            // gc.tileInfo pointed at that cell's array and wall tilemap and SetChunkSizesStandard
            // called before each tile. A normal chunk uses the array kept in
            // originalStreamingTileArray; long and huge chunks use each per-cell array in turn.
            if (numChunks == 1)
            {
                for (int x = 0; x < gc.tileInfo.tileArray.GetLength(0); x++)
                {
                    for (int y = 0; y < gc.tileInfo.tileArray.GetLength(1); y++)
                    {
                        gc.tileInfo.tileArray = originalStreamingTileArray.tileArray;
                        gc.tileInfo.tilemapWalls = curStreamingTilemaps.tilemapWalls;
                        SetChunkSizesStandard();
                        TileData tileData = gc.tileInfo.tileArray[x, y];
                        gc.tileInfo.BuildWallObject(tileData, streamingTileArray, true);
                        if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                        {
                            yield return null;
                            chunkStartTime = Time.realtimeSinceStartup;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < numChunks; i++)
                {
                    for (int x = 0; x < gc.tileInfo.tileArray.GetLength(0); x++)
                    {
                        for (int y = 0; y < gc.tileInfo.tileArray.GetLength(1); y++)
                        {
                            curStreamingTilemaps = extraStreamingTilemapsCollection[i];
                            gc.tileInfo.tileArray = extraStreamingTileArraysCollection[i].tileArray;
                            gc.tileInfo.tilemapWalls = curStreamingTilemaps.tilemapWalls;
                            SetChunkSizesStandard();
                            TileData tileData = gc.tileInfo.tileArray[x, y];
                            gc.tileInfo.BuildWallObject(tileData, extraStreamingTileArraysCollection[i], true);
                            if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                            {
                                yield return null;
                                chunkStartTime = Time.realtimeSinceStartup;
                            }
                        }
                    }
                }
            }
            // Graph updates for the walls collected in gc.poolsScene.streamingChunkWallList are
            // applied with one extra yield at the halfway index. Each entry must carry a
            // GraphUpdateScene, since the GetComponent result is used directly. The list is then
            // cleared.
            for (int ssgi = 0; ssgi < gc.poolsScene.streamingChunkWallList.Count; ssgi++)
            {
                if (ssgi == gc.poolsScene.streamingChunkWallList.Count / 2)
                {
                    yield return null;
                }
                gc.poolsScene.streamingChunkWallList[ssgi].GetComponent<GraphUpdateScene>().Apply();
            }
            gc.poolsScene.streamingChunkWallList.Clear();
            
            // Lights run last among the spawners, after every wall object exists, with the same
            // seeded shuffle and per-spawner reseed.
            UnityEngine.Random.InitState(randomSeedNum);
            for (int i2 = 0; i2 < lightList.Count; i2++)
            {
                SpawnerBasic temp = lightList[i2];
                int randomIndex = UnityEngine.Random.Range(i2, lightList.Count);
                lightList[i2] = lightList[randomIndex];
                lightList[randomIndex] = temp;
            }
            for (int i = 0; i < lightList.Count; i++)
            {
                SpawnerBasic basicSpawner = lightList[i];
                UnityEngine.Random.InitState(randomSeedNum + i);
                gc.basicSpawn.DetermineSpawnType(basicSpawner, myPlayfieldChunkReal);
                spawnersBasic.Remove(basicSpawner);
                if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                {
                    yield return null;
                    chunkStartTime = Time.realtimeSinceStartup;
                }
            }
            
            // On the server, private property and prisons are determined for this chunk ID once
            // its tiles and spawners are in place.
            if (gc.serverPlayer)
            {
                gc.tileInfo.DeterminePrivateProperty(loadChunkID);
                gc.tileInfo.DeterminePrisons(loadChunkID);
            }
            yield return null;
            
            // Scattered props. spawningScatteredObjects stays true until after the wanderer step,
            // and sizeMod scales the counts with the number of cells: 1, 2 or 4.
            spawningScatteredObjects = true;
            UnityEngine.Random.InitState(randomSeedNum);
            List<ObjectReal> scatteredObjects = new List<ObjectReal>();
            int sizeMod = 1;
            if (chunkShape == 5)
            {
                sizeMod = 2;
            }
            else if (chunkShape == 6)
            {
                sizeMod = 4;
            }

            List<int> spawnedInChunks;
            if (gc.serverPlayer)
            {
                // Server only: between 2 * sizeMod and 4 * sizeMod - 1 barrel placements are
                // attempted, since Range's int upper bound is exclusive: 2 or 3 for a normal
                // chunk, 8 to 15 for a huge one. Vector2.zero stands for no spot throughout, and
                // each attempt ends by reseeding with randomSeedNum + i.
                int maxSpawns = UnityEngine.Random.Range(2 * sizeMod, 4 * sizeMod);
                spawnedInChunks = new List<int>();
                for (int i = 0; i < maxSpawns; i++)
                {
                    Vector2 findLocation = Vector2.zero;
                    // The search is given the chunk centre, shape and rotation rather than a
                    // single cell.
                    findLocation = gc.tileInfo.FindRandLocationWithinChunk(myNewPos, chunkShape, chunkRotate, 2f);
                    if (findLocation != Vector2.zero)
                    {
                        TileData tileData = gc.tileInfo.GetTileData(findLocation);
                        int sameChunkNum = 0;
                        for (int i2 = 0; i2 < spawnedInChunks.Count; i2++)
                        {
                            if (spawnedInChunks[i2] == tileData.chunkID)
                            {
                                sameChunkNum++;
                            }
                        }
                        // A tile chunk ID that already has three barrels rejects the spot, so each
                        // ID gets at most three.
                        if (sameChunkNum >= 3)
                        {
                            findLocation = Vector2.zero;
                        }
                    }
                    if (findLocation != Vector2.zero)
                    {
                        // Any one of water, ice or a bridge nearby discards the spot.
                        if (gc.tileInfo.WaterNearby(findLocation))
                        {
                            findLocation = Vector2.zero;
                        }
                        if (gc.tileInfo.IceNearby(findLocation))
                        {
                            findLocation = Vector2.zero;
                        }
                        if (gc.tileInfo.BridgeNearby(findLocation))
                        {
                            findLocation = Vector2.zero;
                        }
                    }
                    if (findLocation != Vector2.zero)
                    {
                        // Each barrel's tile chunk ID is recorded for the cap, and the barrel
                        // joins scatteredObjects for the graph update below and objectsInChunkList
                        // for the loaded flag at the end.
                        ObjectReal newObject = gc.spawnerMain.spawnObjectReal(findLocation, null, "FlamingBarrel");
                        TileData tileData = gc.tileInfo.GetTileData(findLocation);
                        spawnedInChunks.Add(tileData.chunkID);
                        scatteredObjects.Add(newObject);
                        objectsInChunkList.Add(newObject);
                    }
                    if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                    {
                        yield return null;
                        chunkStartTime = Time.realtimeSinceStartup;
                    }
                    UnityEngine.Random.InitState(randomSeedNum + i);
                }
            }
            
            //garbage cans
            int numGarbageCans = 1;
            int randomCount = 0;
            if (numGarbageCans != 0)
            {
                // Trash cans: between sizeMod and 3 * sizeMod - 1 attempts, so 1 or 2 for a normal
                // chunk and 4 to 11 for a huge one, each starting from a spot found near a wall.
                int maxSpawns = UnityEngine.Random.Range(sizeMod, 3 * sizeMod);
                spawnedInChunks = new List<int>();
                for (int i = 0; i < maxSpawns; i++)
                {
                    Vector2 findLocation = Vector2.zero;
                    findLocation = gc.tileInfo.FindRandLocationNearWallWithinChunk(myNewPos, chunkShape, chunkRotate, 0.64f);
                    if (findLocation != Vector2.zero)
                    {
                        TileData tileData = gc.tileInfo.GetTileData(findLocation);
                        // The spot is dropped when all four tiles 0.64 away have owner 0, so at
                        // least one orthogonal neighbour must have a nonzero owner.
                        if (gc.tileInfo.GetTileData(new Vector2(findLocation.x, findLocation.y + 0.64f)).owner == 0 && gc.tileInfo.GetTileData(new Vector2(findLocation.x + 0.64f, findLocation.y)).owner == 0 
                        && gc.tileInfo.GetTileData(new Vector2(findLocation.x, findLocation.y - 0.64f)).owner == 0 && gc.tileInfo.GetTileData(new Vector2(findLocation.x - 0.64f, findLocation.y)).owner == 0)
                        {
                            findLocation = Vector2.zero;
                        }
                        // It is also dropped unless at least one of those four neighbours overlaps
                        // a wall.
                        if (gc.tileInfo.IsOverlapping(new Vector2(findLocation.x, findLocation.y + 0.64f), "Wall") == false
                        && gc.tileInfo.IsOverlapping(new Vector2(findLocation.x, findLocation.y - 0.64f), "Wall") == false
                        && gc.tileInfo.IsOverlapping(new Vector2(findLocation.x + 0.64f, findLocation.y), "Wall") == false
                        && gc.tileInfo.IsOverlapping(new Vector2(findLocation.x - 0.64f, findLocation.y), "Wall") == false)
                        {
                            findLocation = Vector2.zero;
                        }
                        // Further rejections: another object sprite within 0.64, a tile chunk ID
                        // that already has a can, or DestroyIfBetweenWalls returning true.
                        if (gc.tileInfo.IsOverlapping(findLocation, "ObjectRealSprite", 0.64f))
                        {
                            findLocation = Vector2.zero;
                        }
                        if (spawnedInChunks.Contains(tileData.chunkID))
                        {
                            findLocation = Vector2.zero;
                        }
                        if (gc.tileInfo.DestroyIfBetweenWalls(findLocation))
                        {
                            findLocation = Vector2.zero;
                        }
                    }
                    if (findLocation != Vector2.zero)
                    {
                        // An accepted spot is moved by ShiftTowardWalls before the can spawns, and
                        // the chunk ID of the shifted tile is recorded. The reseed uses
                        // randomSeedNum + i + ++randomCount; the pre-increment makes the first can
                        // use seed + 0 + 1 and the second, at i 1, seed + 1 + 2.
                        findLocation = ShiftTowardWalls("TrashCan", findLocation);
                        ObjectReal newObject = gc.spawnerMain.spawnObjectReal(findLocation, null, "TrashCan");
                        TileData tileData = gc.tileInfo.GetTileData(findLocation);
                        spawnedInChunks.Add(tileData.chunkID);
                        scatteredObjects.Add(newObject);
                        objectsInChunkList.Add(newObject);
                        bool isGarbaged = false;
                        UnityEngine.Random.InitState(randomSeedNum + i + ++randomCount);
                        if (i < maxSpawns - 1 && gc.percentChance(25) && isGarbaged)
                        {
                            string direction = "";
                            Vector2 secondPos = Vector2.zero;
                            Vector2 secondPos2 = Vector2.zero;
                            if (gc.tileInfo.GetTileData(new Vector2(findLocation.x, findLocation.y + 0.64f)).wallMaterial != wallMaterialType.None)
                            {
                                secondPos = new Vector2(findLocation.x + 1.28f, findLocation.y);
                                secondPos2 = new Vector2(findLocation.x - 1.28f, findLocation.y);
                                direction = "N";
                            }
                            else if (gc.tileInfo.GetTileData(new Vector2(findLocation.x, findLocation.y - 0.64f)).wallMaterial != wallMaterialType.None)
                            {
                                secondPos = new Vector2(findLocation.x + 1.28f, findLocation.y);
                                secondPos2 = new Vector2(findLocation.x - 1.28f, findLocation.y);
                                direction = "S";
                            }
                            else if (gc.tileInfo.GetTileData(new Vector2(findLocation.x + 0.64f, findLocation.y)).wallMaterial != wallMaterialType.None)
                            {
                                secondPos = new Vector2(findLocation.x, findLocation.y + 1.28f);
                                secondPos2 = new Vector2(findLocation.x, findLocation.y - 1.28f);
                                direction = "E";
                            }
                            else if (gc.tileInfo.GetTileData(new Vector2(findLocation.x - 0.64f, findLocation.y)).wallMaterial != wallMaterialType.None)
                            {
                                secondPos = new Vector2(findLocation.x, findLocation.y + 1.28f);
                                secondPos2 = new Vector2(findLocation.x, findLocation.y - 1.28f);
                                direction = "W";
                            }
                            TileData tileData2 = gc.tileInfo.GetTileData(secondPos);
                            bool foundSecondSpot = true;
                            if ((gc.tileInfo.GetTileData(new Vector2(secondPos.x, secondPos.y + 0.64f)).wallMaterial == wallMaterialType.None && direction == "N")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x, secondPos.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "N")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x + 0.64f, secondPos.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "N")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x - 0.64f, secondPos.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "N")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x + 0.64f, secondPos.y)).wallMaterial == wallMaterialType.None && direction == "E")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x - 0.64f, secondPos.y)).wallMaterial != wallMaterialType.None && direction == "E")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x - 0.64f, secondPos.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "E")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x - 0.64f, secondPos.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "E")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x, secondPos.y - 0.64f)).wallMaterial == wallMaterialType.None && direction == "S")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x, secondPos.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "S")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x + 0.64f, secondPos.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "S")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x - 0.64f, secondPos.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "S")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x - 0.64f, secondPos.y)).wallMaterial == wallMaterialType.None && direction == "W")
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x + 0.64f, secondPos.y)).wallMaterial != wallMaterialType.None && direction == "W") 
                            || (gc.tileInfo.GetTileData(new Vector2(secondPos.x + 0.64f, secondPos.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "W")
                            || ((gc.tileInfo.GetTileData(new Vector2(secondPos.x + 0.64f, secondPos.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "W")))
                            {
                                foundSecondSpot = false;
                            }
                            if (gc.tileInfo.IsOverlapping(secondPos, "Anything"))
                            {
                                foundSecondSpot = false;
                            }
                            if (gc.tileInfo.IsOverlapping(secondPos, "ObjectRealSprite", 0.64f))
                            {
                                foundSecondSpot = false;
                            }
                            if (foundSecondSpot && secondPos != Vector2.zero)
                            {
                                ObjectReal newObject2 = gc.spawnerMain.spawnObjectReal(secondPos, null, "TrashCan");
                                scatteredObjects.Add(newObject);
                                objectsInChunkList.Add(newObject2);
                                newObject2.ShiftTowardWalls();
                                i++;
                            }
                            else
                            {
                                tileData2 = gc.tileInfo.GetTileData(secondPos2);
                                foundSecondSpot = true;
                                if ((gc.tileInfo.GetTileData(new Vector2(secondPos2.x, secondPos2.y + 0.64f)).wallMaterial == wallMaterialType.None && direction == "N")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x, secondPos2.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "N")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x + 0.64f, secondPos2.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "N")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x - 0.64f, secondPos2.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "N")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x + 0.64f, secondPos2.y)).wallMaterial == wallMaterialType.None && direction == "E")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x - 0.64f, secondPos2.y)).wallMaterial != wallMaterialType.None && direction == "E")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x - 0.64f, secondPos2.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "E")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x - 0.64f, secondPos2.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "E")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x, secondPos2.y - 0.64f)).wallMaterial == wallMaterialType.None && direction == "S")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x, secondPos2.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "S")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x + 0.64f, secondPos2.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "S")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x - 0.64f, secondPos2.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "S")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x - 0.64f, secondPos2.y)).wallMaterial == wallMaterialType.None && direction == "W")
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x + 0.64f, secondPos2.y)).wallMaterial != wallMaterialType.None && direction == "W") 
                                || (gc.tileInfo.GetTileData(new Vector2(secondPos2.x + 0.64f, secondPos2.y + 0.64f)).wallMaterial != wallMaterialType.None && direction == "W")
                                || ((gc.tileInfo.GetTileData(new Vector2(secondPos2.x + 0.64f, secondPos2.y - 0.64f)).wallMaterial != wallMaterialType.None && direction == "W")))
                                {
                                    foundSecondSpot = false;
                                }
                                if (gc.tileInfo.IsOverlapping(secondPos2, "Anything"))
                                {
                                    foundSecondSpot = false;
                                }
                                if (gc.tileInfo.IsOverlapping(secondPos2, "ObjectRealSprite", 0.64f))
                                {
                                    foundSecondSpot = false;
                                }
                                if (foundSecondSpot && secondPos2 != Vector2.zero)
                                {
                                    ObjectReal newObject2 = gc.spawnerMain.spawnObjectReal(secondPos2, null, "TrashCan");
                                    scatteredObjects.Add(newObject);
                                    objectsInChunkList.Add(newObject2);
                                    newObject2.ShiftTowardWalls();
                                    i++;
                                }
                            }
                        }
                    }
                    if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                    {
                        yield return null;
                        chunkStartTime = Time.realtimeSinceStartup;
                    }
                    UnityEngine.Random.InitState(randomSeedNum + i);
                }
            }
            
            // Graph updates for the scattered props, with the same halfway yield as above; only
            // enabled GraphUpdateScene components are applied.
            for (int i = 0; i < scatteredObjects.Count; i++)
            {
                if (i == scatteredObjects.Count / 2)
                {
                    yield return null;
                }
                if (scatteredObjects[i].graphUpdateScene != null && scatteredObjects[i].graphUpdateScene.enabled)
                {
                    scatteredObjects[i].graphUpdateScene.Apply();
                }
            }

            // Server wanderers. For each cell, saved wanderer entries with a non-empty name are
            // spawned at their offset from the chunk object's position. The index of each restored
            // entry is recorded per cell, with spawnedInChunks reused for cell 0, in ascending
            // order for the removal pass below.
            UnityEngine.Random.InitState(randomSeedNum);
            if (gc.serverPlayer)
            {
                spawnedInChunks = new List<int>();
                List<int> removeWanderers2 = new List<int>();
                List<int> removeWanderers3 = new List<int>();
                List<int> removeWanderers4 = new List<int>();
                for (int i = 0; i < numChunks; i++)
                {
                    if (chunkShape == 5 || chunkShape == 6)
                    {
                        streamingTileArray = extraStreamingTileArraysCollection[i];
                    }
                    if (worldDataAgentsList[i] != null)
                    {
                        WorldDataAgent test = worldDataAgentsList[i];
                        for (int i2 = 0; i2 < test.xList.Count; i2++)
                        {
                            if (test.wandererList[i2])
                            {
                                Vector2 agentPos = new Vector2(myPlayfieldChunkReal.transform.position.x + test.xList[i2], myPlayfieldChunkReal.transform.position.y + test.yList[i2]);
                                if (test.agentNameList[i2] != "")
                                {
                                    TileData tileData = gc.tileInfo.GetTileData(agentPos);
                                    string agentName = test.agentNameList[i2];
                                    // SpawnAgent receives the saved record and index; each
                                    // restored agent is then set idle, marked streamingModified
                                    // and tied to this chunk as its wander start.
                                    Agent agentScript = gc.spawnerMain.SpawnAgent(agentPos, agentName, test, i2);
                                    agentScript.SetDefaultGoal("Idle");
                                    agentScript.streamingModified = true;
                                    agentScript.startingChunkWander = loadChunkID;
                                    agentScript.startingChunkWanderReal = myPlayfieldChunkReal;
                                    agentsInChunkList.Add(agentScript);
                                    
                                    if (i == 0)
                                    {
                                        spawnedInChunks.Add(i2);
                                    }
                                    else if (i == 1)
                                    {
                                        removeWanderers2.Add(i2);
                                    }
                                    else if (i == 2)
                                    {
                                        removeWanderers3.Add(i2);
                                    }
                                    else if (i == 3)
                                    {
                                        removeWanderers4.Add(i2);
                                    }
                                    Debug.Log("SPAWN: " + agentScript + " - " + agentPos + " - " + myPlayfieldChunkReal.transform.position + " - " + test.xList[i2] + "," + test.yList[i2] + " - " + agentScript.streamingChunkObjectID);
                                }
                            }
                        }
                    }
                }
                
                // Fresh wanderers are added only on the first load of this world chunk: between
                // sizeMod and 2 * sizeMod - 1 of them, so always 1 for a normal chunk, 2 or 3 for
                // long and 4 to 7 for huge.
                if (curWorldChunk.spawnedOnce == false)
                {
                    int maxSpawns = UnityEngine.Random.Range(sizeMod, 2 * sizeMod);
                    for (int i = 0; i < maxSpawns; i++)
                    {
                        Vector2 findLocation = Vector2.zero;
                        int tries = 0;
                        do
                        {
                            // Up to three tries for a spot; a zero result after the third leaves
                            // this wanderer out.
                            findLocation = gc.tileInfo.FindRandLocationWithinChunk(myNewPos, chunkShape, chunkRotate, 0.64f);
                            tries++;
                        }
                        while (findLocation == Vector2.zero && tries < 3);
                        if (findLocation != Vector2.zero)
                        {
                            // The ID advances whenever a spot was found, even if the wanderer is
                            // then skipped because a live agent holds that ID or the spot matches
                            // a recorded no-spawn position.
                            streamingChunkObjectID++;
                            bool foundOtherWanderer = false;
                            for (int i2 = 0; i2 < gc.agentList.Count; i2++)
                            {
                                if (gc.agentList[i2].streamingChunkObjectID == streamingChunkObjectID)
                                {
                                    foundOtherWanderer = true;
                                    break;
                                }
                            }
                            if (!foundOtherWanderer)
                            {
                                for (int i2 = 0; i2 < noSpawnPositions.Count; i2++)
                                {
                                    // Unity's Vector2 == allows a tiny tolerance, so a spot within
                                    // rounding distance of a recorded position also counts as
                                    // taken.
                                    if (findLocation == noSpawnPositions[i2])
                                    {
                                        foundOtherWanderer = true;
                                        break;
                                    }
                                }
                            }
                            if (!foundOtherWanderer)
                            {
                                // A fresh "Hobo" gets its ID passed in directly, a random facing
                                // from Random.Range(0, 360), which yields whole degrees 0 to 359,
                                // an idle goal and this chunk as its wander start.
                                Agent agentScript = gc.spawnerMain.SpawnAgent(findLocation, null, "Hobo", 0, streamingChunkObjectID);
                                agentScript.movement.RotateToAngleTransform(UnityEngine.Random.Range(0, 360));
                                agentScript.startingChunkWander = loadChunkID;
                                agentScript.startingChunkWanderReal = myPlayfieldChunkReal;
                                agentScript.SetDefaultGoal("Idle");
                                agentsInChunkList.Add(agentScript);
                                Debug.Log("SPAWNWANDERER: " + agentScript + " - " + myPlayfieldChunkReal.transform.position);
                            }
                        }
                        if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                        {
                            yield return null;
                            chunkStartTime = Time.realtimeSinceStartup;
                        }
                        UnityEngine.Random.InitState(randomSeedNum + i);
                    }
                }
                
                //Remove wanderers
                for (int i = 0; i < numChunks; i++)
                {
                    // Restored wanderers are removed from their cell's saved agent data through
                    // gc.saveLoadStreaming.RemoveAgent. After each call every stored index is
                    // lowered by one, so with indexes 2 and 5 the second call receives 4, which
                    // lines up with the original entry 5 when each call takes one earlier entry
                    // out.
                    if (chunkShape == 5 || chunkShape == 6)
                    {
                        streamingTileArray = extraStreamingTileArraysCollection[i];
                    }
                    List<int> tempList = new List<int>();
                    if (i == 0)
                    {
                        tempList = spawnedInChunks;
                    }
                    else if (i == 1)
                    {
                        tempList = removeWanderers2;
                    }
                    else if (i == 2)
                    {
                        tempList = removeWanderers3;
                    }
                    else if (i == 3)
                    {
                        tempList = removeWanderers4;
                    }
                    for (int i2 = 0; i2 < tempList.Count; i2++)
                    {
                        gc.saveLoadStreaming.RemoveAgent(worldDataAgentsList[i], tempList[i2]);
                        for (int i3 = 0; i3 < tempList.Count; i3++)
                        {
                            tempList[i3]--;
                        }
                    }
                }
            }
        }
        // Cleared once the scatter and wanderer steps are done, before a frame passes.
        spawningScatteredObjects = false;
        yield return null;
        
        //Set Containers
        List<ObjectReal> objectRealList = gc.objectRealList;
        // Container and light pass over gc.objectRealList for objects whose startingChunk is this
        // chunk: any objectInvDatabase fills its chest, and objects with a lightReal get their
        // brightness set inside a try that only logs on failure.
        for (int i = 0; i < objectRealList.Count; i++)
        {
            ObjectReal objectRealScript = objectRealList[i];
            if (objectRealScript.startingChunk == loadChunkID)
            {
                if (objectRealScript.objectInvDatabase != null)
                {
                    objectRealScript.objectInvDatabase.FillChest();
                }
                try {
                    if (objectRealScript.lightReal != null)
                    {
                        objectRealScript.SetLightBrightness();
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't find object and set light brightness");
                }
                if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                {
                    yield return null;
                    chunkStartTime = Time.realtimeSinceStartup;
                }
                UnityEngine.Random.InitState(randomSeedNum + i);
            }
        }
        // Server only: unlocked prison doors, objects named "Door" with prisonObject above 0, are
        // freed through FreeFromPrison; the cast requires each such object to be a Door.
        if (gc.serverPlayer)
        {
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                ObjectReal objectScript = gc.objectRealList[i];
                if (objectScript.startingChunk == loadChunkID)
                {
                    if (objectScript.objectName == "Door" && objectScript.prisonObject > 0)
                    {
                        Door door = (Door) objectScript;
                        if (door.locked == false)
                        {
                            door.FreeFromPrison("Door");
                        }
                    }
                }
            }
            // An important object stays important only if some agent in gc.agentList has an
            // ownerID equal to the object's owner and the same startingChunk. Survivors join
            // gc.importantObjectList and their chunk's importantObjects, as do important
            // non-player, non-object agents of this chunk in the next loop.
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                ObjectReal objReal = gc.objectRealList[i];
                if (objReal.startingChunk == loadChunkID)
                {
                    if (objReal.important)
                    {
                        bool foundSomeoneCounts = false;
                        for (int i2 = 0; i2 < gc.agentList.Count; i2++)
                        {
                            Agent tAgent = gc.agentList[i2];
                            if (tAgent.ownerID == objReal.owner && tAgent.startingChunk == objReal.startingChunk)
                            {
                                foundSomeoneCounts = true;
                            }
                        }
                        if (!foundSomeoneCounts)
                        {
                            objReal.important = false;
                        }
                    }
                    if (objReal.important)
                    {
                        gc.importantObjectList.Add(objReal);
                        objReal.startingChunkReal.importantObjects.Add(objReal);
                    }
                }
            }
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent tAgent = gc.agentList[i];
                if (tAgent.startingChunk == loadChunkID && tAgent.isPlayer == 0 && !tAgent.objectAgent && tAgent.important)
                {
                    gc.importantObjectList.Add(tAgent);
                    tAgent.startingChunkReal.importantObjects.Add(tAgent);
                }
            }
            // Treasure chests are filled after the important-object pass through
            // FillChestAfterQuestAssigned; failures are only logged.
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                ObjectReal objectRealScript = gc.objectRealList[i];
                if (objectRealScript.startingChunk == loadChunkID)
                {
                    try {
                        if (objectRealScript.chestType == "Treasure")
                        {
                            objectRealScript.FillChestAfterQuestAssigned();
                        }
                    }
                    catch
                    {
                        Debug.LogError("Couldn't find object and fill chest");
                    }
                }
            }
            // Prisoner culling. Candidates are non-player, non-object agents of this chunk with
            // prisoner above 0, ownerID 0 and a startingChunkReal. A candidate tied to a quest
            // through rescueForQuest or killForQuest stays, and the agents of its chunk with the
            // same prisoner value and a positive ownerID are marked for removal instead.
            List<Agent> removeList = new List<Agent>();
            List<Agent> agentList = gc.agentList;
            for (int i = 0; i < agentList.Count; i++)
            {
                try {
                    Agent agentTemp = gc.agentList[i];
                    if (agentTemp.startingChunk == loadChunkID && agentTemp.isPlayer == 0 && !agentTemp.objectAgent
                    && agentTemp.prisoner > 0 && agentTemp.ownerID == 0 && agentTemp.startingChunkReal != null)
                    {
                        if (agentTemp.rescueForQuest != null || agentTemp.killForQuest != null)
                        {
                            for (int i2 = 0; i2 < gc.agentList.Count; i2++)
                            {
                                Agent agentTemp2 = gc.agentList[i2];
                                if (agentTemp2.startingChunk == agentTemp.startingChunk && agentTemp2.prisoner == agentTemp.prisoner
                                && agentTemp2.ownerID > 0 && agentTemp != agentTemp2 && !removeList.Contains(agentTemp2))
                                {
                                    removeList.Add(agentTemp2);
                                }
                            }
                        }
                        else if (agentTemp.startingChunkRealDescription != "Prison" && agentTemp.startingChunkRealDescription != "Lab"
                        && agentTemp.startingChunkRealDescription != "PoliceStation" && agentTemp.startingChunkRealDescription != "Farm"
                        && agentTemp.startingChunkRealDescription != "Zoo" && agentTemp.startingChunkRealDescription != "DeportationCenter"
                        && agentTemp.startingChunkReal.userCreated == false)
                        {
                            // Outside the listed chunk descriptions and outside user-created
                            // chunks the prisoner itself is marked. The exception is a "Gorilla"
                            // while any of the first five gc.sessionData.bigQuest slots is
                            // "Gorilla": if it has full quest involvement, each owned agent
                            // sharing its prisoner value that lacks it is marked, otherwise the
                            // gorilla is.
                            bool shouldRemove = true;
                            for (int i3 = 0; i3 < 5; i3++)
                            {
                                if (gc.sessionData.bigQuest[i3] == "Gorilla" && agentTemp.agentName == "Gorilla")
                                {
                                    shouldRemove = false;
                                    for (int i2 = 0; i2 < gc.agentList.Count; i2++)
                                    {
                                        Agent agentTemp2 = gc.agentList[i2];
                                        if (agentTemp2.startingChunk == agentTemp.startingChunk && agentTemp2.prisoner == agentTemp.prisoner
                                        && agentTemp2.ownerID > 0 && agentTemp != agentTemp2)
                                        {
                                            if (agentTemp.QuestInvolvementFull())
                                            {
                                                if (!agentTemp2.QuestInvolvementFull() && !removeList.Contains(agentTemp2))
                                                {
                                                    removeList.Add(agentTemp2);
                                                }
                                            }
                                            else if (!removeList.Contains(agentTemp))
                                            {
                                                removeList.Add(agentTemp);
                                            }
                                        }
                                    }
                                }
                            }
                            if (shouldRemove && !removeList.Contains(agentTemp))
                            {
                                removeList.Add(agentTemp);
                            }
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Failed to remove prison agents at start of game");
                }
                if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                {
                    yield return null;
                    chunkStartTime = Time.realtimeSinceStartup;
                }
                UnityEngine.Random.InitState(randomSeedNum + i);
            }
            // Marked agents are destroyed only after the scan: each pass takes the first entry,
            // removes it from removeList and calls DestroyMe, until the list is empty. An empty
            // list ends the loop at once.
            try {
                do
                {
                    for (int i = 0; i < removeList.Count; i++)
                    {
                        Agent removeAgent = removeList[i];
                        removeList.Remove(removeAgent);
                        removeAgent.DestroyMe();
                        break;
                    }
                }
                while (removeList.Count > 0);
            }
            catch
            {
                Debug.LogError("Failed to destroy all prison agents");
            }
            
            // Setup agents
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                // Setup for non-player, non-object agents of this chunk: JustSpawned runs as a
                // coroutine on the agent, interests and relationship lists are built, an
                // InteractionHelper child is switched off when found, and original relationships
                // are set both ways with every other agent in gc.agentList, so each such agent
                // costs a full pass over all agents.
                Agent agentTemp = gc.agentList[i];
                if (agentTemp.startingChunk == loadChunkID && agentTemp.isPlayer == 0 && !agentTemp.objectAgent)
                {
                    agentTemp.StartCoroutine(agentTemp.JustSpawned());
                    agentTemp.relationships.SetupInterests();
                    if (agentTemp.tr.Find("InteractionHelper"))
                    {
                        agentTemp.transform.Find("InteractionHelper").gameObject.SetActive(false);
                    }
                    agentTemp.relationships.SetupRelationshipList();
                    agentTemp.relationships.SetupRelationshipList2();
                    for (int i2 = 0; i2 < gc.agentList.Count; i2++)
                    {
                        Agent agentTemp2 = gc.agentList[i2];
                        if (agentTemp != agentTemp2)
                        {
                            agentTemp.relationships.SetupRelationshipOriginal(agentTemp2);
                            agentTemp2.relationships.SetupRelationshipOriginal(agentTemp);
                        }
                    }
                    if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                    {
                        yield return null;
                        chunkStartTime = Time.realtimeSinceStartup;
                    }
                    UnityEngine.Random.InitState(randomSeedNum + i);
                }
            }
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent agentTemp = gc.agentList[i];
                // Owned agents of the same chunk start hostile to each of its prisoners they are
                // not Aligned with: the relation is set to "Hateful" and hate to 5.
                if (agentTemp.startingChunk == loadChunkID && agentTemp.isPlayer == 0 && !agentTemp.objectAgent && agentTemp.prisoner > 0)
                {
                    for (int i2 = 0; i2 < gc.agentList.Count; i2++)
                    {
                        Agent agentTemp2 = gc.agentList[i2];
                        if (agentTemp != agentTemp2 && agentTemp2.ownerID > 0 && agentTemp2.startingChunk == agentTemp.startingChunk 
                        && agentTemp2.relationships.GetRel(agentTemp) != "Aligned")
                        {
                            agentTemp2.relationships.SetRelInitial(agentTemp, "Hateful");
                            agentTemp2.relationships.SetRelHate(agentTemp, 5);
                        }
                    }
                }
                UnityEngine.Random.InitState(randomSeedNum + i);
            }
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                try {
                    Agent agentTemp = gc.agentList[i];
                    // Brains start for agents of this chunk whose brain has not started yet;
                    // StartBrain runs as a coroutine on this component with
                    // gc.loadLevel.totalAISpeedOffset.
                    if (agentTemp.startingChunk == loadChunkID && !agentTemp.brainUpdate.startedBrain)
                    {
                        StartCoroutine(agentTemp.brainUpdate.StartBrain(gc.loadLevel.totalAISpeedOffset));
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't start brain");
                }
                if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                {
                    yield return null;
                    chunkStartTime = Time.realtimeSinceStartup;
                }
                UnityEngine.Random.InitState(randomSeedNum + i);
            }
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                try {
                    Agent agentTemp = gc.agentList[i];
                    // && binds tighter than ||, so each ID test is paired with its own nonzero
                    // check: agents whose starting chunk or wander starting chunk is this nonzero
                    // ID get FillPlacedAgent.
                    if (agentTemp.startingChunk == loadChunkID && agentTemp.startingChunk != 0 || agentTemp.startingChunkWander == loadChunkID && agentTemp.startingChunkWander != 0)
                    {
                        // Prisoners get no items, but they still get a weapon and armour.
                        agentTemp.inventory.FillPlacedAgent();
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't do ChooseWeapon etc. for agent " + gc.agentList[i]);
                }
                if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                {
                    yield return null;
                    chunkStartTime = Time.realtimeSinceStartup;
                }
                UnityEngine.Random.InitState(randomSeedNum + i);
            }
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                try {
                    Agent agentTemp = gc.agentList[i];
                    // Guilt flags on oma: rescue targets must be innocent, kill targets guilty,
                    // and a "Slave" kill target makes every agent of its chunk guilty. Otherwise,
                    // when the chunk has a finalQuest with a non-empty questType, an agent becomes
                    // guilty if it is not a "Slave" and shares that quest's nonzero ownerID, if
                    // its ownerID is positive, or if its ownerID is 99 in the quest's chosen
                    // chunk.
                    if (agentTemp.startingChunk == loadChunkID && agentTemp.isPlayer == 0 && !agentTemp.objectAgent)
                    {
                        if (agentTemp.rescueForQuest != null)
                        {
                            agentTemp.oma.mustBeInnocent = true;
                        }
                        else if (agentTemp.killForQuest != null)
                        {
                            agentTemp.oma.mustBeGuilty = true;
                            if (agentTemp.agentName == "Slave")
                            {
                                for (int i2 = 0; i2 < gc.agentList.Count; i2++)
                                {
                                    if (gc.agentList[i2].startingChunk == agentTemp.startingChunk && agentTemp.startingChunk != 0)
                                    {
                                        gc.agentList[i2].oma.mustBeGuilty = true;
                                    }
                                }
                            }
                        }
                        else if (agentTemp.startingChunkReal != null && agentTemp.isPlayer == 0)
                        {
                            if (agentTemp.startingChunkReal.finalQuest != null && agentTemp.rescueForQuest == null && agentTemp.startingChunkReal.finalQuest.questType != "")
                            {
                                if ((agentTemp.agentName != "Slave" && agentTemp.startingChunkReal.finalQuest.ownerID == agentTemp.ownerID && agentTemp.startingChunkReal.finalQuest.ownerID != 0) ||
                                (agentTemp.ownerID > 0 || agentTemp.startingChunkReal.finalQuest.chosenChunkID == agentTemp.startingChunk && agentTemp.ownerID == 99))
                                {
                                    agentTemp.oma.mustBeGuilty = true;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Couldn't do guilty thing");
                }
                if (Time.realtimeSinceStartup - chunkStartTime > maxChunkTime)
                {
                    yield return null;
                    chunkStartTime = Time.realtimeSinceStartup;
                }
                UnityEngine.Random.InitState(randomSeedNum + i);
            }
        }
        // Finishing: after a frame, buildList becomes a new empty list, the world chunk is marked
        // spawnedOnce so later loads skip fresh wanderers, curWorldChunk is cleared and the Chunk
        // is flagged streamingLoaded.
        yield return null;
        buildList = new List<StreamingTilemaps>();
        curWorldChunk.spawnedOnce = true;
        curWorldChunk = null;
        myPlayfieldChunkReal.streamingLoaded = true;
        yield return null;
        // RebuildTilemaps runs once per cell record: the main record for a normal chunk, the
        // per-cell records for long and huge ones. streamingLoaded2 is set only after every
        // rebuild.
        for (int u = 0; u < numChunks; u++)
        {
            if (chunkShape == 5 || chunkShape == 6)
            {
                myStreamingTilemaps = extraStreamingTilemapsCollection[u];
            }
            RebuildTilemaps(myStreamingTilemaps);
        }
        myPlayfieldChunkReal.streamingLoaded2 = true;
        // Agents and objects gathered during this load are flagged streamingChunkLoaded, and the
        // shared lists are emptied for the next chunk.
        for (int i = 0; i < agentsInChunkList.Count; i++)
        {
            agentsInChunkList[i].streamingChunkLoaded = true;
        }
        agentsInChunkList.Clear();
        for (int i = 0; i < objectsInChunkList.Count; i++)
        {
            objectsInChunkList[i].streamingChunkLoaded = true;
        }
        objectsInChunkList.Clear();
        // If removeAfterLoad names the cell being loaded, the chunk is removed a frame after it
        // finishes. loadingChunk is copied first because it is reset to the sentinel before
        // RemoveChunk runs.
        bool removeNow = false;
        Vector2 loadingChunkTemp = new Vector2(loadingChunk.x, loadingChunk.y);
        if (removeAfterLoad == loadingChunk)
        {
            removeNow = true;
        }
        loadingChunk = new Vector2(-99999, -99999);
        curLoadingChunkID = -999999;
        // The finished chunk leaves the front of loadChunkQueue, as on the failure exits.
        if (loadChunkQueue.Count > 0)
        {
            loadChunkQueue.RemoveAt(0);
        }
        // A multiplayer server announces the chunk's ID and anchor world index through
        // CallRpcStreamingLoadedChunk on gc.playerAgent.objectMult.
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            gc.playerAgent.objectMult.CallRpcStreamingLoadedChunk(myPlayfieldChunkReal.chunkID, myPlayfieldChunkReal.worldChunkPos);
        }
        if (removeNow)
        {
            yield return null;
            Debug.LogError("REMOVE JUST-LOADED CHUNK: " + loadingChunkTemp.x + "," + loadingChunkTemp.y);
            RemoveChunk((int)loadingChunkTemp.x, (int)loadingChunkTemp.y);
        }
        // The minimap refreshes last, also when the just-loaded chunk was removed again.
        gc.minimap.UpdateMiniMap();
    }
}
