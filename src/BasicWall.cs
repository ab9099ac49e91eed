/*
 * Fills a rectangular area with wall tiles on a tk2d tile map, one 0.64-unit tile at a time, and
 * records each tile's wall material and tile offsets in the shared TileData grid. GetInfo must run
 * before Spawn, because Spawn relies on the GameController, TileInfo and tile maps that GetInfo
 * caches. Spawn walks the rectangle column by column. In a streaming world it switches to the
 * chunk's own tile map and array, and it skips tiles saved as destroyed. On hole levels, Border
 * tiles can become hole floor tiles, and CreateHole then builds hole objects whose colliders are
 * trimmed along the sides flagged on the spawner. OneOfEachTracker is a small serializable record
 * of chunk, scene, object name and starting chunk.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity component that turns one SpawnerBasic's rectangle into wall tiles, plus hole objects on
/// hole levels.
/// </summary>
public class BasicWall : MonoBehaviour
{
    /// <summary>
    /// Stays null until GetInfo runs, and Spawn and CreateHole read it without a check.
    /// </summary>
    private GameController gc;
    /// <summary>
    /// Filled by GetInfo from the GameController's scriptObject.
    /// </summary>
    public RandomSelection rnd;

    /// <summary>
    /// Assigned only through the inspector.
    /// </summary>
    public GameObject chunkPrefab;
    /// <summary>
    /// Fetched from scriptObject in GetInfo.
    /// </summary>
    public LoadLevel loadLevel;

    //Scripts
    public TileInfo tileInfo;

    //TileMaps
    public tk2dTileMap tilemapWalls;
    /// <summary>
    /// Floor maps are copied from TileInfo in GetInfo. Spawn writes hole tiles to tilemapFloors and
    /// tilemapFloors2.
    /// </summary>
    public tk2dTileMap tilemapFloors;
    public tk2dTileMap tilemapFloors2;
    public tk2dTileMap tilemapFloors3;
    public tk2dTileMap tilemapFloors4;

    /// <summary>
    /// Caches the singleton GameController and the components on its scriptObject, then copies
    /// TileInfo's tile map references. It must run before Spawn or CreateHole, both of which use
    /// gc.
    /// </summary>
    public void GetInfo() 
    {
        // GameController.gameController is reached through the class name, so every BasicWall
        // shares the same controller.
        gc = GameController.gameController;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();  
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();

        //Get Scripts
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();

        //Get Tilemaps
        tilemapWalls = tileInfo.tilemapWalls;
        // These hold the references TileInfo has at the time of the call. Later changes to
        // TileInfo's fields are not picked up until GetInfo runs again.
        tilemapFloors = tileInfo.tilemapFloors;
        tilemapFloors2 = tileInfo.tilemapFloors2;
        tilemapFloors3 = tileInfo.tilemapFloors3;
        tilemapFloors4 = tileInfo.tilemapFloors4;

    }
    /// <summary>
    /// myPos is the area's centre in world units and myScale its size in tiles. Each tile written
    /// goes to the tile map and to the matching TileData entry. Example: myPos (3.2, 1.92) and
    /// myScale (3, 2) give x edges 2.24 and 4.16 and y edges 1.28 and 2.56. The tile centres
    /// visited are then x = 2.56, 3.2, 3.84 and y = 1.6, 2.24, six tiles in all.
    /// </summary>
    public void Spawn(SpawnerBasic spawner, string wallName, Vector2 myPos, Vector2 myScale, Chunk startingChunkReal) 
    {
        bool zoneOk = true;
        // When extraVar is 1 the whole area is dropped half the time. In that case spawner.spawned
        // is never set, because it is only set inside the zoneOk branch.
        if (spawner.extraVar == 1) 
        {
            if (gc.percentChance(50)) 
            {
                zoneOk = false;
            }
        }

        if (zoneOk) 
        {
            //Set up the boxes 
            float b0 = myPos.x - (myScale.x / 2) * 0.64f;
            // b0 to b3 are the left, right, bottom and top edges in world units. Half the scale
            // times 0.64 is half the width in world units.
            float b1 = myPos.x + (myScale.x / 2) * 0.64f;
            float b2 = myPos.y - (myScale.y / 2) * 0.64f;
            float b3 = myPos.y + (myScale.y / 2) * 0.64f;

            int b, p;

            int saveX = 0, saveY = 0;
            // changeX and changeY are the full width and height in world units.
            float changeX = b1 - b0;
            float changeY = b3 - b2;
            
            // Rounding turns the float width back into a whole tile count, so lengthX - 1 is the
            // index of the last column for the edge tests. Example: changeX 1.92 / 0.64 gives 3.
            int lengthX = Mathf.RoundToInt(changeX / 0.64f);
            int lengthY = Mathf.RoundToInt(changeY / 0.64f);

            // Set to true here and not changed anywhere in Spawn, so the later tests on it take
            // their true branch.
            bool isItOuterWall = true;

            // Starting half a tile (0.32) inside the edge puts i and n on tile centres. The strict
            // less-than stops before the right or top edge.
            for(float i = b0 + 0.32f; i < b1; i += 0.64f) 
            {
                for(float n = b2 + 0.32f; n < b3; n += 0.64f) 
                {

                    //Figure out if hole should spawn
                    bool holeSpawner = false;
                    // Works out whether this tile is on an edge that should stay a solid border on
                    // a hole level. The result is only read by the Border case and the hole
                    // collider code.
                    if (gc.holeLevel) 
                    {
                        if (gc.holeLevel && spawner.startingChunk == 0) 
                        {
                            // On the starting chunk, an edge tile counts only when the chunk flag
                            // for that side (E, W, N, S) is set. The four corner tiles also count
                            // when the matching diagonal flag is set.
                            if (saveX == lengthX - 1 && spawner.chunkE)
                                holeSpawner = true;
                            if (saveX == 0 && spawner.chunkW)
                                holeSpawner = true;
                            if (saveY == lengthY - 1 && spawner.chunkN)
                                holeSpawner = true;
                            if (saveY == 0 && spawner.chunkS)
                                holeSpawner = true;

                            if (saveX == lengthX - 1 && saveY == lengthY - 1 && spawner.chunkNE) 
                            {
                                holeSpawner = true;
                            }
                            if (saveX == 0 && saveY == lengthY - 1 && spawner.chunkNW) 
                            {
                                holeSpawner = true;
                            }
                            if (saveX == lengthX - 1 && saveY == 0 && spawner.chunkSE) 
                            {
                                holeSpawner = true;
                            }
                            if (saveX == 0 && saveY == 0 && spawner.chunkSW) 
                            {
                                holeSpawner = true;
                            }


                        }
                        else 
                        {

                            // Away from the starting chunk, every tile in the first or last column
                            // or row counts, whatever the flags say.
                            if (saveX == lengthX - 1)
                                holeSpawner = true;
                            if (saveX == 0)
                                holeSpawner = true;
                            if (saveY == lengthY - 1)
                                holeSpawner = true;
                            if (saveY == 0)
                                holeSpawner = true;

                        }
                    }

                    //Round i and n
                    i = (Mathf.Round(i * 100.0f) / 100.0f);
                    // Rounding to two decimals clears the float drift from adding 0.64 over and
                    // over. Because it writes back into the loop variables, the next step starts
                    // from the rounded value. Example: 2.5600002 becomes 2.56.
                    n = (Mathf.Round(n * 100.0f) / 100.0f);


                    // The shared level array is the default. In a streaming world it is swapped
                    // for the chunk's own array below.
                    TileData[,] myTileArray = gc.tileInfo.tileArray;
                    bool normalSpawn = true;
                    if (gc.streamingWorld) 
                    {

                        //Get the real x and y pos
                        float tempFindX = i - 0.64f; 
                        // Stepping back one tile here matches the one-step decrement of the tile
                        // map indices (b--, p--) used in streaming mode.
                        float tempFindY = n - 0.64f;


                        //find out if anything needs to be destroyed
                        int chunkPosX = (int)((tempFindX + 0.32f) / 0.64f);
                        // Example: tempFindX 1.92 gives (1.92 + 0.32) / 0.64 = 3.5, which
                        // truncates to 3.
                        int chunkPosY = (int)((tempFindY + 0.32f) / 0.64f);
                        // The int cast truncates toward zero, so a negative position is moved down one tile.
                        if (tempFindX < 0) chunkPosX--;
                        if (tempFindY < 0) chunkPosY--;

                        // GetTileArray reports its result only through curStreamingTileArray. The
                        // value has to be read on the next line, before it is cleared.
                        gc.tileInfo.GetTileArray(chunkPosX, chunkPosY);
                        StreamingTileArray tempStreamArray = gc.tileInfo.curStreamingTileArray;

                        //Override tempstuff
                        tilemapWalls = tempStreamArray.streamingTileMaps.tilemapWalls;
                        myTileArray = tempStreamArray.tileArray;

                        // Cleared right after use so no later caller reads this chunk's array by
                        // mistake.
                        gc.tileInfo.curStreamingTileArray = null;
                        // -99 means no saved object entry exists for this tile.
                        int objEle = -99;
                        WorldDataWall tempdataWall = null;
                        //Find obj ele
                        TileData curTileData = gc.tileInfo.GetTileData(new Vector2(tempFindX, tempFindY));
                        // Looks up the chunk's saved wall data by its world chunk coordinates. A
                        // null result means nothing was saved, and the wall spawns normally.
                        tempdataWall = gc.saveLoadStreaming.GetChunkWorldDataWall((int)tempStreamArray.worldChunkPos.x, (int)tempStreamArray.worldChunkPos.y);
                        if (tempdataWall != null) 
                        {
                            objEle = gc.saveLoadStreaming.GetObjectElementInWorldDataWall(tempdataWall, curTileData.posX, curTileData.posY);

                            //Check to see if wall exists before spawning
                            if (objEle != -99) 
                            {
                                // A tile saved as destroyed gets no wall tile. Only its original
                                // material is reset to Normal, and the rest of this iteration
                                // skips the wall switch.
                                if (tempdataWall.destroyedList[objEle] == true) 
                                {
                                    //destroyed exists so dont spawn
                                    normalSpawn = false;

                                    tilemapWalls.GetTileAtPosition(new Vector2(i, n), out b, out p);
                                    // In streaming mode the tile map position is one tile off from
                                    // the array index, so both indices step down by one.
                                    b--;
                                    p--;
                                    myTileArray[b, p].wallMaterialOriginal = wallMaterialType.Normal;

                                    //Spawn debris
                                    if (gc.streamingWorldController.curWorldChunk.spawnedOnce == false) 
                                    {
                                        gc.spawnerMain.SpawnWreckagePileWall(new Vector3(i - 0.64f, n - 0.64f, 0), wallName, false);
                                    }
                                }
                            }
                        }
                    }

                    if (normalSpawn) 
                    {
                        // GetTileAtPosition turns the world position into tile map column b and
                        // row p. Both are out parameters, so they are overwritten on every tile.
                        tilemapWalls.GetTileAtPosition(new Vector2(i, n), out b, out p);
                        if (gc.streamingWorld) 
                        {
                            b--;
                            p--;
                        }
                        // Any index above 159 stops the whole spawn. The spawner is marked spawned
                        // and the rest of the rectangle is left unwritten, including any hole
                        // colliders.
                        if (b > 159 || p > 159) 
                        {
                            Debug.LogError(this + " (Wall) out of bounds in " + startingChunkReal);
                            spawner.spawned = true;
                            return;
                        }
                        int wallOffset = 0;
                        int wallOffsetBonus = 0;

                        TileData tempTileData = myTileArray[b, p];

                        // wallName selects the tile index and TileData values. Most materials take
                        // a base offset (tile index) and a top offset that depend on
                        // gc.levelTheme. A theme outside 0 to 5 leaves both offsets at 0.
                        switch (wallName) 
                        {
                            // An empty name, like any name not listed, writes tile 0 and leaves
                            // the TileData material alone. That material is still copied into
                            // wallMaterialOriginal after the switch.
                            case "":
                                tilemapWalls.SetTile(b, p, 0, 0);
                                break;
                            case "Normal":

                                switch (gc.levelTheme) 
                                {
                                    case 0:
                                        wallOffset = 0;
                                        wallOffsetBonus = 0;
                                        break;
                                    case 1:
                                        wallOffset = 116;
                                        wallOffsetBonus = 259;
                                        break;
                                    case 2:
                                        wallOffset = 148;
                                        wallOffsetBonus = 329;
                                        break;
                                    case 3:
                                        wallOffset = 156;
                                        wallOffsetBonus = 399;
                                        break;
                                    case 4:
                                        wallOffset = 164;
                                        wallOffsetBonus = 469;
                                        break;
                                    case 5:
                                        wallOffset = 292;
                                        wallOffsetBonus = 1603;
                                        break;
                                }
                                // Layer 0 of the wall map gets the theme's base offset. The top
                                // offset is only stored in TileData.
                                tilemapWalls.SetTile(b, p, 0, wallOffset);

                                tempTileData.wallMaterialOffset = wallOffset;
                                tempTileData.wallMaterialOffsetTop = wallOffsetBonus;
                                tempTileData.wallMaterial = wallMaterialType.Normal;
                                break;
                            case "Border":

                                switch (gc.levelTheme) 
                                {
                                    case 0:
                                        wallOffset = 72;
                                        wallOffsetBonus = 140;
                                        break;
                                    case 1:
                                        wallOffset = 244;
                                        wallOffsetBonus = 1015;
                                        break;
                                    case 2:
                                        wallOffset = 220;
                                        wallOffsetBonus = 1085;
                                        break;
                                    case 3:
                                        wallOffset = 228;
                                        wallOffsetBonus = 1155;
                                        break;
                                    case 4:
                                        wallOffset = 236;
                                        wallOffsetBonus = 1225;
                                        break;
                                    case 5:
                                        wallOffset = 300;
                                        wallOffsetBonus = 1673;
                                        break;
                                }

                                // On hole levels a Border tile becomes a hole floor instead of a
                                // wall when the starting-chunk test passes, that is, when the tile
                                // is not a flagged edge.
                                if (gc.holeLevel) 
                                {
                                    if ( isItOuterWall == false || (holeSpawner == false && spawner.startingChunk == 0))
                                    {
                                        int floorOffset = 192;

                                        // The break after this block skips writing the wall tile,
                                        // so the cell keeps Border as its material but shows only
                                        // the hole floor tile 1.
                                        tempTileData.hole = true;
                                        tilemapFloors.SetTile(b, p, 0, 1);//Change floor to a hole
                                        tempTileData.floorMaterialOffset = floorOffset;
                                        tempTileData.floorMaterial = floorMaterialType.Hole;

                                        tempTileData.wallMaterial = wallMaterialType.Border;
                                        break;
                                    }
                                }

                                tilemapWalls.SetTile(b, p, 0, wallOffset);

                                tempTileData.wallMaterialOffset = wallOffset;
                                tempTileData.wallMaterialOffsetTop = wallOffsetBonus;
                                // Only Border sets wallFrontVariation.
                                tempTileData.wallFrontVariation = true;

                                //Fix holes on the starting chunk, the border wall doesnt fully cover
                                if (spawner.startingChunk == 0 && gc.holeLevel) { 
                                    // tilemapFloors2 also gets tile 1 under border walls on the
                                    // starting chunk of a hole level. The existing note says why.
                                    tilemapFloors2.SetTile(b, p, 0, 1);
                                }

                                tempTileData.wallMaterial = wallMaterialType.Border;

                                break;
                            case "Wood":

                                switch (gc.levelTheme) 
                                {
                                    case 0:
                                        wallOffset = 36;
                                        wallOffsetBonus = 70;
                                        break;
                                    case 1:
                                        wallOffset = 130;
                                        wallOffsetBonus = 539;
                                        break;
                                    case 2:
                                        wallOffset = 172;
                                        wallOffsetBonus = 609;
                                        break;
                                    case 3:
                                        wallOffset = 180;
                                        wallOffsetBonus = 679;
                                        break;
                                    case 4:
                                        wallOffset = 188;
                                        wallOffsetBonus = 749;
                                        break;
                                    case 5:
                                        wallOffset = 276;
                                        wallOffsetBonus = 1484;
                                        break;
                                }
                                tilemapWalls.SetTile(b, p, 0, wallOffset);

                                tempTileData.wallMaterialOffset = wallOffset;
                                tempTileData.wallMaterialOffsetTop = wallOffsetBonus;
                                tempTileData.wallMaterial = wallMaterialType.Wood;
                                break;
                            case "Steel":

                                switch (gc.levelTheme) 
                                {
                                    case 0:
                                        wallOffset = 108;
                                        wallOffsetBonus = 210;
                                        break;
                                    case 1:
                                        wallOffset = 138;
                                        wallOffsetBonus = 819;
                                        break;
                                    case 2:
                                        wallOffset = 196;
                                        wallOffsetBonus = 868;
                                        break;
                                    case 3:
                                        wallOffset = 204;
                                        wallOffsetBonus = 917;
                                        break;
                                    case 4:
                                        wallOffset = 212;
                                        wallOffsetBonus = 966;
                                        break;
                                    case 5:
                                        wallOffset = 284;
                                        wallOffsetBonus = 1554;
                                        break;
                                }
                                tilemapWalls.SetTile(b, p, 0, wallOffset);

                                tempTileData.wallMaterialOffset = wallOffset;
                                tempTileData.wallMaterialOffsetTop = wallOffsetBonus;
                                tempTileData.wallMaterial = wallMaterialType.Steel;
                                break;
                            case "Cave":
                                // Cave, Hedge and Glass use fixed offsets whatever the theme. Cave
                                // records Steel and Hedge records Wood as their material.
                                tilemapWalls.SetTile(b, p, 0, 252);
                                tempTileData.wallMaterialOffset = 252;
                                tempTileData.wallMaterialOffsetTop = 1295;
                                tempTileData.wallMaterial = wallMaterialType.Steel;

                                break;
                            case "Hedge":
                                tilemapWalls.SetTile(b, p, 0, 260);
                                tempTileData.wallMaterialOffset = 260;
                                tempTileData.wallMaterialOffsetTop = 1365;
                                tempTileData.wallMaterial = wallMaterialType.Wood;

                                break;
                            case "Glass":
                                tilemapWalls.SetTile(b, p, 0, 268);
                                tempTileData.wallMaterialOffset = 268;
                                tempTileData.wallMaterialOffsetTop = 1435;
                                tempTileData.wallMaterial = wallMaterialType.Glass;
                                // Marks the level as having a glass wall, for code elsewhere that
                                // reads this flag.
                                gc.levelHasGlassWall = true;
                                break;
                            case "Bars":

                                // Bars write no tile. The TileData entry is only filled in for the
                                // server player or in a streaming world, and otherwise stays as it
                                // was.
                                if (gc.serverPlayer == false && gc.streamingWorld == false)
                                    break;

                                tempTileData.wallMaterialOffset = 0;
                                tempTileData.wallMaterialOffsetTop = 0;
                                tempTileData.wallMaterial = wallMaterialType.Bars;
                                // The bar's owner is the spawner's ownedByID.
                                tempTileData.barsOwner = spawner.ownedByID;
                                break;
                            case "BarbedWire":

                                if (gc.serverPlayer == false && gc.streamingWorld == false)
                                    break;

                                // Barbed wire follows the same path as Bars, with BarbedWire as
                                // the material.
                                tempTileData.wallMaterialOffset = 0;
                                tempTileData.wallMaterialOffsetTop = 0;
                                tempTileData.wallMaterial = wallMaterialType.BarbedWire;
                                tempTileData.barsOwner = spawner.ownedByID;
                                break;
                            default:
                                tilemapWalls.SetTile(b, p, 0, 0);
                                break;
                        }

                        // This runs for every case that reaches it, including the hole branch, so
                        // wallMaterialOriginal always matches what this spawn wrote.
                        tempTileData.wallMaterialOriginal = tempTileData.wallMaterial;
                    }

                    // saveY counts rows within the current column for the edge tests. It is reset
                    // below when the column ends.
                    saveY++;
                }

                // saveX moves to the next column and saveY goes back to 0, so saveX and saveY
                // always match the tile's place in the rectangle.
                saveX++;
                saveY = 0;
            }

            // Set once every tile is processed and before the hole colliders are built.
            spawner.spawned = true;

            //Activate edges of hole
            if (spawner.type == "Border" && gc.holeLevel) //Hole
            {
                // The test uses spawner.type, not the wallName argument. Holes are built only when
                // the spawner's type is Border.
                BoxCollider2D holeBox = null;
                if (spawner.startingChunk == 0 || isItOuterWall == false) 
                {
                    // A hole object is made only for the starting chunk. Otherwise holeBox stays
                    // null.
                    holeBox = CreateHole(spawner, myPos, myScale).GetComponent<BoxCollider2D>();
                }

                if (gc.holeLevel && isItOuterWall == true)
                {
                    if (spawner.chunkE) 
                    {
                        // Each flagged side shrinks the collider by one tile and moves its centre
                        // half a tile away from that side, which leaves the solid border row out.
                        // Example: a width of 2.56 with chunkE becomes 1.92, and the centre moves
                        // 0.32 left.
                        holeBox.size = new Vector2(holeBox.size.x - 0.64f, holeBox.size.y);
                        holeBox.transform.position = new Vector2(holeBox.transform.position.x - 0.32f, holeBox.transform.position.y);
                    }
                    if (spawner.chunkW) 
                    {
                        holeBox.size = new Vector2(holeBox.size.x - 0.64f, holeBox.size.y);
                        holeBox.transform.position = new Vector2(holeBox.transform.position.x + 0.32f, holeBox.transform.position.y);
                    }
                    if (spawner.chunkN)
                    {
                        holeBox.size = new Vector2(holeBox.size.x, holeBox.size.y - 0.64f);
                        holeBox.transform.position = new Vector2(holeBox.transform.position.x, holeBox.transform.position.y - 0.32f);
                    }
                    if (spawner.chunkS)
                    {
                        holeBox.size = new Vector2(holeBox.size.x, holeBox.size.y - 0.64f);
                        holeBox.transform.position = new Vector2(holeBox.transform.position.x, holeBox.transform.position.y + 0.32f);
                    }
                    // Diagonal flags are read only when no side flag is set. Each one shrinks the
                    // main box by a tile vertically and adds a second hole one tile narrower and
                    // one tile taller than the shrunken box, set half a tile away horizontally.
                    // Together the two boxes leave out the flagged corner tile. When several
                    // diagonal flags are set, the main box shrinks once for each.
                    if (spawner.chunkE == false && spawner.chunkW == false && spawner.chunkN == false && spawner.chunkS == false) 
                    {
                        if (spawner.chunkNE) 
                        {
                            holeBox.size = new Vector2(holeBox.size.x, holeBox.size.y - 0.64f);
                            holeBox.transform.position = new Vector2(holeBox.transform.position.x, holeBox.transform.position.y - 0.32f);

                            // CreateHole places the new hole at myPos, and the lines below then
                            // resize and move it relative to the main box.
                            var tempHole = CreateHole(spawner, myPos, myScale);
                            tempHole.GetComponent<BoxCollider2D>().size = new Vector2(holeBox.size.x - 0.64f, holeBox.size.y + 0.64f);
                            // After the main box moves down 0.32 for NE, this box moves back up
                            // 0.32 and 0.32 to the left, so it covers the full height minus the
                            // east column.
                            tempHole.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeBox.transform.position.x - 0.32f, holeBox.transform.position.y + 0.32f);
                        }
                        if (spawner.chunkNW) 
                        {
                            holeBox.size = new Vector2(holeBox.size.x, holeBox.size.y - 0.64f);
                            holeBox.transform.position = new Vector2(holeBox.transform.position.x, holeBox.transform.position.y - 0.32f);

                            var tempHole = CreateHole(spawner, myPos, myScale);
                            tempHole.GetComponent<BoxCollider2D>().size = new Vector2(holeBox.size.x - 0.64f, holeBox.size.y + 0.64f);
                            tempHole.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeBox.transform.position.x + 0.32f, holeBox.transform.position.y + 0.32f);
                        }
                        if (spawner.chunkSE) 
                        {
                            holeBox.size = new Vector2(holeBox.size.x, holeBox.size.y - 0.64f);
                            holeBox.transform.position = new Vector2(holeBox.transform.position.x, holeBox.transform.position.y + 0.32f);

                            var tempHole = CreateHole(spawner, myPos, myScale);
                            tempHole.GetComponent<BoxCollider2D>().size = new Vector2(holeBox.size.x - 0.64f, holeBox.size.y + 0.64f);
                            tempHole.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeBox.transform.position.x - 0.32f, holeBox.transform.position.y - 0.32f);
                        }
                        if (spawner.chunkSW) 
                        {
                            holeBox.size = new Vector2(holeBox.size.x, holeBox.size.y - 0.64f);
                            holeBox.transform.position = new Vector2(holeBox.transform.position.x, holeBox.transform.position.y + 0.32f);

                            var tempHole = CreateHole(spawner, myPos, myScale);
                            tempHole.GetComponent<BoxCollider2D>().size = new Vector2(holeBox.size.x - 0.64f, holeBox.size.y + 0.64f);
                            tempHole.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeBox.transform.position.x + 0.32f, holeBox.transform.position.y - 0.32f);
                        }
                    }
                }

            }
        }
    }
    /// <summary>
    /// Creates one hole object centred on myPos at depth -0.7 and sizes its collider from myScale.
    /// The collider is one tile smaller in x and 0.48 smaller in y. It then raises the hole 0.24
    /// and sizes the HoleNoWalkZone child one tile larger in each axis than the collider. Finally
    /// it registers the hole as a danger and parents it under holesNest. Example: scale (4, 3)
    /// gives a collider of (1.92, 1.44) and a zone of (2.56, 2.08). Spawn may resize the collider
    /// after this returns, but the zone keeps the size set here.
    /// </summary>
    public Hole CreateHole(SpawnerBasic spawner, Vector2 myPos, Vector2 myScale) 
    {
        Hole hole;

        //Hole
        Vector3 holeTransform = new Vector3(myPos.x, myPos.y, -.7f);

        var holeInstance = Instantiate(gc.spawnerMain.holePrefab, holeTransform, Quaternion.Euler(0f, 0f, 0f));
        hole = holeInstance.GetComponent<Hole>();
        BoxCollider2D holeBox = holeInstance.GetComponent<BoxCollider2D>();

        // transform.rotation.z is the quaternion's z component, not an angle. Any positive value
        // swaps the x and y scale used for the size.
        if (transform.rotation.z > 0) 
        {
            holeBox.size = new Vector2(myScale.y * 0.64f - 0.64f, myScale.x * 0.64f - 0.48f);
        }
        else 
        {
            holeBox.size = new Vector2(myScale.x * 0.64f - 0.64f, myScale.y * 0.64f - 0.48f);
        }
        //Position
        holeInstance.transform.position = new Vector3(holeInstance.transform.position.x, holeInstance.transform.position.y + 0.24f, holeInstance.transform.position.z);
        // Find returns null if the prefab has no child named HoleNoWalkZone, and GetComponent
        // would then throw.
        var holeNWZ = holeInstance.transform.Find("HoleNoWalkZone").GetComponent<BoxCollider2D>();
        holeNWZ.size = new Vector2(holeInstance.GetComponent<BoxCollider2D>().size.x + 0.64f, holeInstance.GetComponent<BoxCollider2D>().size.y + 0.64f);

        gc.spawnerMain.SpawnDanger(hole, "Hole", "HoleSize");
        // Parenting under holesNest groups every hole made here under one object.
        hole.transform.SetParent(gc.holesNest.transform);

        return hole;
    }
}
/// <summary>
/// Plain data with public fields. Serializable lets Unity save it inside other components and show
/// it in the inspector.
/// </summary>
[System.Serializable]
public class OneOfEachTracker 
{
    public int chunkOOE;
    public string sceneOOE;
    public string ObjectName;
    public int startingChunk;
}
