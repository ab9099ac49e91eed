/*
 * Paints a rectangular floor area from a spawner into the level's tile data and floor tilemaps,
 * then creates whatever single object that area needs. GetInfo caches the GameController and tile
 * components and must run before Spawn, which reads gc at once. Spawn walks the rectangle one
 * 0.64-unit tile at a time, maps each point to tile indices, picks a material offset and type from
 * the floor name, sets flags on the shared TileData, and paints one of three floor tilemaps chosen
 * by spawner.floorLayer. After the loop it creates a hole, water, conveyor belt or ownership
 * collider covering the whole area. SetExtraFloorParams records owner, prison and material on one
 * tile.
 */
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using UnityEngine.Networking;

public class BasicFloor : MonoBehaviour
{
    /// <summary>
    /// Set only by GetInfo; Spawn dereferences it on its first line, so GetInfo has to run first.
    /// </summary>
    GameController gc;
    public RandomSelection rnd;
    public GameObject chunkPrefab;
    public LoadLevel loadLevel;
    public TileInfo tileInfo;
    public tk2dTileMap tilemapWalls;
    /// <summary>
    /// Default floor tilemaps copied from TileInfo. In a streaming world Spawn overwrites these
    /// fields for each tile with the current streaming chunk's maps, so afterwards they hold the
    /// maps of the last chunk used.
    /// </summary>
    public tk2dTileMap tilemapFloors;
    public tk2dTileMap tilemapFloors2;
    public tk2dTileMap tilemapFloors3;
    public tk2dTileMap tilemapFloors4;

    /// <summary>
    /// Caches the controller and the components on its script object; the tilemaps taken here are
    /// the non-streaming defaults.
    /// </summary>
    public void GetInfo()
    {
        gc = GameController.gameController;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        tilemapWalls = tileInfo.tilemapWalls;
        tilemapFloors = tileInfo.tilemapFloors;
        tilemapFloors2 = tileInfo.tilemapFloors2;
        tilemapFloors3 = tileInfo.tilemapFloors3;
        tilemapFloors4 = tileInfo.tilemapFloors4;
    }

    /// <summary>
    /// Covers myScale tiles centred on myPos. floorName may be rewritten before the loop, and the
    /// rewritten name is what both the per-tile switch and the branches after the loop see.
    /// </summary>
    public void Spawn(SpawnerBasic spawner, string floorName, Vector2 myPos, Vector2 myScale, Chunk startingChunkReal)
    {
        // Under level theme 2 a flame pit becomes a hole, so it takes the Hole path below,
        // including that path's theme gate and the SpawnHoleLate call.
        if (gc.levelTheme == 2)
        {
            if (floorName == "FlamePit")
            {
                floorName = "Hole";
            }
        }

        // Scale is counted in tiles and each tile is 0.64 units wide, so these are the rectangle's
        // edges in world units. Example: myPos.x 1.28 and myScale.x 3 give startX 0.32 and endX
        // 2.24.
        float startX = myPos.x - (myScale.x / 2 * 0.64f);
        float endX = myPos.x + (myScale.x / 2 * 0.64f);
        float startY = myPos.y - (myScale.y / 2 * 0.64f);
        float endY = myPos.y + (myScale.y / 2 * 0.64f);
        int tilemapX = 0;
        int tilemapY = 0;
        // conveyorData and imageData are filled together, one entry per conveyor tile, so index i
        // in each list refers to the same tile.
        List<TileData> conveyorData = new List<TileData>();
        List<GameObject> imageData = new List<GameObject>();
        // Water tiles are remembered together with the array they came from, because in a
        // streaming world neighbouring tiles can sit in different streaming arrays. The water
        // object is only created after the loop and then linked back to each of these tiles.
        List<Vector2> waterPositions = new List<Vector2>();
        List<TileData[,]> waterArrays = new List<TileData[,]>();

        if (floorName == "Water")
        {
            // Decided once, before any tile is touched, so the whole area becomes either water or
            // ice.
            if (gc.loadLevel.WaterToIce())
            {
                floorName = "Ice";
            }
        }

        // Iterates tile centres, starting half a tile in from each edge. With startX 0.32 and endX
        // 2.24, x takes 0.64, 1.28 and 1.92, giving the 3 columns of myScale.x.
        for (float x = startX + 0.32f; x < endX; x = x + 0.64f)
        {
            for (float y = startY + 0.32f; y < endY; y = y + 0.64f)
            {
                int floorMatOffset = 0;
                // Rounding to hundredths on every pass keeps the repeated 0.64 additions from
                // drifting, which could otherwise add or lose a column at the end of the range or
                // put a point on the wrong tile.
                x = Mathf.Round(x * 100) / 100;
                y = Mathf.Round(y * 100) / 100;
                // The shared level tile array is the default; in a streaming world it is replaced
                // just below.
                TileData[,] myTileArray = gc.tileInfo.tileArray;
                floorMaterialType floorMatType = floorMaterialType.None;

                // In a streaming world each tile may belong to a different streaming chunk, so the
                // tile array and tilemaps are looked up again for every tile.
                if (gc.streamingWorld)
                {
                    // The lookup point is shifted one tile down and left, matching the one-tile
                    // shift applied to tilemapX and tilemapY further down.
                    float checkStartX = x - 0.64f;
                    float checkStartY = y - 0.64f;
                    int checkTileMapX = (int)((checkStartX + 0.32f) / 0.64f);
                    int checkTileMapY = (int)((checkStartY + 0.32f) / 0.64f);
                    // The int cast truncates toward zero, so a negative position is moved down one tile.
                    if (checkStartX < 0) checkTileMapX--;
                    if (checkStartY < 0) checkTileMapY--;

                    // GetTileArray leaves its result in curStreamingTileArray; it is read straight
                    // away and then set back to null.
                    gc.tileInfo.GetTileArray(checkTileMapX, checkTileMapY);
                    StreamingTileArray stream = gc.tileInfo.curStreamingTileArray;
                    tilemapFloors = stream.streamingTileMaps.tilemapFloors;
                    tilemapFloors2 = stream.streamingTileMaps.tilemapFloors2;
                    tilemapFloors3 = stream.streamingTileMaps.tilemapFloors3;
                    tilemapFloors4 = stream.streamingTileMaps.tilemapFloors4;
                    myTileArray = stream.tileArray;
                    gc.tileInfo.curStreamingTileArray = null;
                }

                // Converts the world point to tile indices on the active floor tilemap; every
                // later write for this tile uses these indices.
                tilemapFloors.GetTileAtPosition(new Vector2(x, y), out tilemapX, out tilemapY);
                if (gc.streamingWorld)
                {
                    // Indices are moved down by one in a streaming world, the same one-tile offset
                    // used for the lookup point above.
                    tilemapX -= 1;
                    tilemapY -= 1;
                }

                // An index above 159 stops the whole spawn: tiles painted in earlier passes stay
                // as they are and nothing after the loop runs.
                if (tilemapX > 159 || tilemapY > 159)
                {
                    Debug.LogError(this + " (Floor) out of bounds in " + startingChunkReal);
                    spawner.spawned = true;
                    return;
                }

                // Each case sets this tile's material offset and type, plus any tile flags. Cases
                // that set spawner.floorLayer choose which tilemap gets painted below; the others
                // keep whatever layer the spawner already had. A name with no case leaves offset 0
                // and type None.
                switch (floorName)
                {
                    case "":
                        floorMatOffset = 0;
                        floorMatType = floorMaterialType.None;
                        break;

                    case "Normal":
                        // The offset depends on level theme: themes 3 and 5 give 924, theme 4
                        // gives 1184, any other theme gives 110.
                        if (gc.levelTheme == 3 || gc.levelTheme == 5) floorMatOffset = 924;
                        else if (gc.levelTheme == 4) floorMatOffset = 1184;
                        else floorMatOffset = 110;
                        floorMatType = floorMaterialType.Normal;
                        break;
                    case "MetalFloor":
                        floorMatOffset = 86;
                        floorMatType = floorMaterialType.MetalFloor;
                        break;
                    case "GreyTile":
                        floorMatOffset = 13;
                        floorMatType = floorMaterialType.GreyTile;
                        break;
                    case "PurpleRug":
                        floorMatOffset = 556;
                        floorMatType = floorMaterialType.PurpleRug;
                        break;
                    case "BlueRug":
                        floorMatOffset = 252;
                        floorMatType = floorMaterialType.BlueRug;
                        break;
                    case "DarkBlueRug":
                        floorMatOffset = 272;
                        floorMatType = floorMaterialType.DarkBlueRug;
                        break;
                    case "GreenRug":
                        floorMatOffset = 212;
                        floorMatType = floorMaterialType.GreenRug;
                        break;
                    case "RedRug":
                        floorMatOffset = 232;
                        floorMatType = floorMaterialType.RedRug;
                        break;
                    case "BathroomTile":
                        floorMatOffset = 46;
                        floorMatType = floorMaterialType.BathroomTile;
                        break;
                    case "Checkerboard":
                        floorMatOffset = 66;
                        floorMatType = floorMaterialType.Checkerboard;
                        break;
                    case "Checkerboard2":
                        floorMatOffset = 1356;
                        floorMatType = floorMaterialType.Checkerboard2;
                        break;
                    case "OfficeFloor":
                        floorMatOffset = 456;
                        floorMatType = floorMaterialType.OfficeFloor;
                        break;
                    case "CasinoFloor":
                        floorMatOffset = 152;
                        floorMatType = floorMaterialType.CasinoFloor;
                        break;
                    case "HideoutFloor":
                        floorMatOffset = 172;
                        if (gc.levelTheme == 1) floorMatOffset = 476;
                        floorMatType = floorMaterialType.HideoutFloor;
                        break;
                    case "BankFloor":
                        if (gc.levelTheme == 5) floorMatOffset = 1356;
                        else floorMatOffset = 172;
                        floorMatType = floorMaterialType.BankFloor;
                        break;
                    case "HospitalFloor":
                        floorMatOffset = 436;
                        floorMatType = floorMaterialType.HospitalFloor;
                        break;
                    case "ArmoryFloor":
                        floorMatOffset = 172;
                        floorMatType = floorMaterialType.ArmoryFloor;
                        break;
                    case "PoliceStationFloor":
                        floorMatOffset = 172;
                        floorMatType = floorMaterialType.PoliceStationFloor;
                        break;
                    case "FactoryFloor":
                        floorMatOffset = 476;
                        floorMatType = floorMaterialType.FactoryFloor;
                        break;
                    case "DrugDenFloor":
                        floorMatOffset = 496;
                        floorMatType = floorMaterialType.DrugDenFloor;
                        break;
                    case "PrisonFloor":
                        floorMatOffset = 536;
                        floorMatType = floorMaterialType.PrisonFloor;
                        break;
                    case "CaveFloor":
                        floorMatOffset = 736;
                        floorMatType = floorMaterialType.CaveFloor;
                        break;
                    case "DirtFloor":
                        floorMatOffset = 756;
                        floorMatType = floorMaterialType.DirtFloor;
                        break;
                    case "Bathhouse":
                        floorMatOffset = 824;
                        floorMatType = floorMaterialType.Bathhouse;
                        break;
                    case "DanceFloor":
                        floorMatOffset = 844;
                        floorMatType = floorMaterialType.DanceFloor;
                        break;
                    case "Gym":
                        floorMatOffset = 864;
                        floorMatType = floorMaterialType.Gym;
                        break;
                    case "Mall":
                        floorMatOffset = 884;
                        floorMatType = floorMaterialType.Mall;
                        break;
                    case "Posh":
                        floorMatOffset = 904;
                        floorMatType = floorMaterialType.Posh;
                        break;
                    case "WoodClean":
                        floorMatOffset = 924;
                        floorMatType = floorMaterialType.WoodClean;
                        break;
                    case "WoodSlats":
                        floorMatOffset = 944;
                        floorMatType = floorMaterialType.WoodSlats;
                        break;
                    case "Bridge":
                        // Bridge only flags the tile. It paints no tilemap and skips
                        // SetExtraFloorParams, so the tile keeps its existing floor and owner.
                        floorMatType = floorMaterialType.Bridge;
                        myTileArray[tilemapX, tilemapY].bridge = true;
                        break;
                    case "IceRink":
                        floorMatOffset = 984;
                        myTileArray[tilemapX, tilemapY].ice = true;
                        floorMatType = floorMaterialType.IceRink;
                        break;
                    case "Pool":
                        // Pool tiles are recorded so they can be linked to the water object after
                        // the loop.
                        floorMatOffset = 1024;
                        myTileArray[tilemapX, tilemapY].water = true;
                        spawner.floorLayer = 2;
                        floorMatType = floorMaterialType.Pool;
                        waterPositions.Add(new Vector2(tilemapX, tilemapY));
                        waterArrays.Add(myTileArray);
                        break;
                    case "Canal":
                        // With canalHoles the canal is built as a hole: the tile is flagged and
                        // painted here, and after the loop SpawnHoleLate runs instead of
                        // SpawnWater. thisTile2 refers to the same object as the array entry,
                        // since TileData has to be a reference type for the conveyor loop below to
                        // assign through a list element.
                        if (!gc.canalHoles)
                        {
                            floorMatOffset = 1004;
                            myTileArray[tilemapX, tilemapY].water = true;
                            spawner.floorLayer = 0;
                            floorMatType = floorMaterialType.Canal;
                        }
                        else
                        {
                            floorMatOffset = 1144;
                            TileData thisTile2 = myTileArray[tilemapX, tilemapY];
                            thisTile2.hole = true;
                            tilemapFloors.SetTile(tilemapX, tilemapY, 0, 1);
                            thisTile2.floorMaterialOffset = floorMatOffset;
                            thisTile2.floorMaterial = floorMaterialType.Hole;
                            spawner.floorLayer = 0;
                        }
                        break;
                    case "CityParkFloor":
                        if (gc.levelTheme == 3) floorMatOffset = 1416;
                        else if (gc.levelTheme == 5) floorMatOffset = 1396; //Too similar to HideoutFloor otherwise
                        else floorMatOffset = 1044;

                        floorMatType = floorMaterialType.CityParkFloor;
                        break;
                    case "CleanTiles":
                        floorMatOffset = 1064;
                        floorMatType = floorMaterialType.CleanTiles;
                        break;
                    case "DirtyTiles":
                        floorMatOffset = 1084;
                        floorMatType = floorMaterialType.DirtyTiles;
                        break;
                    case "DanceFloorRaised":
                        floorMatOffset = 1124;
                        floorMatType = floorMaterialType.DanceFloorRaised;
                        break;
                    case "CleanTilesRaised":
                        floorMatOffset = 1104;
                        floorMatType = floorMaterialType.CleanTilesRaised;
                        break;
                    case "SmallTiles":
                        floorMatOffset = 1164;
                        floorMatType = floorMaterialType.SmallTiles;
                        break;
                    case "ElectronicPlates":
                        floorMatOffset = 1184;
                        floorMatType = floorMaterialType.ElectronicPlates;
                        break;
                    case "SolidPlates":
                        floorMatOffset = 1204;
                        floorMatType = floorMaterialType.SolidPlates;
                        break;
                    case "Facility":
                        floorMatOffset = 1224;
                        floorMatType = floorMaterialType.Facility;
                        break;
                    case "MetalPlates":
                        floorMatOffset = 1244;
                        floorMatType = floorMaterialType.MetalPlates;
                        break;
                    case "Muted":
                        floorMatOffset = 1264;
                        floorMatType = floorMaterialType.Muted;
                        break;
                    case "Hole":
                        // Holes are allowed outright under themes 1, 2, 4 and 5; under any other
                        // theme only in user-created chunks whose description is not Hideout.
                        // Otherwise the return leaves Spawn entirely, and since this is decided on
                        // the first tile, no tile gets painted.
                        if (gc.levelTheme != 1 && gc.levelTheme != 2 && gc.levelTheme != 4 && gc.levelTheme != 5)
                        {
                            if (startingChunkReal.userCreated && startingChunkReal.description != "Hideout")
                            {
                            }
                            else
                            {
                                return;
                            }
                        }
                        floorMatOffset = 192;
                        myTileArray[tilemapX, tilemapY].hole = true;
                        spawner.floorLayer = 2;
                        floorMatType = floorMaterialType.Hole;
                        break;
                    case "FlamePit":
                        // Same gate as Hole, except that only theme 1 is allowed outright.
                        if (gc.levelTheme != 1)
                        {
                            if (startingChunkReal.userCreated && startingChunkReal.description != "Hideout")
                            {
                            }
                            else
                            {
                                return;
                            }
                        }
                        // Only the server player creates the FlameGrate object, placed at the tile
                        // index times 0.64; every peer still flags the tile as dangerous.
                        if (gc.serverPlayer)
                        {
                            ObjectReal thisItem = gc.spawnerMain.spawnObjectReal(new Vector2(tilemapX * 0.64f, tilemapY * 0.64f), null, "FlameGrate");
                            thisItem.extraVar = 1;
                            thisItem.startingChunkReal = startingChunkReal;

                            if (startingChunkReal != null)
                            {
                                thisItem.hasStartingChunkReal = true;
                            }
                        }

                        // Layer -1 matches none of the painting branches below, so a flame pit
                        // paints no tilemap and does not pass through SetExtraFloorParams.
                        spawner.floorLayer = -1;
                        myTileArray[tilemapX, tilemapY].dangerousToWalk = true;
                        floorMatType = floorMaterialType.FlamePit;
                        break;
                    case "ConveyorBelt":
                        // Conveyors are allowed outright under themes 1 and 2, under theme 3 in a
                        // chunk described as Mall, and otherwise only in user-created chunks not
                        // described as Hideout.
                        if (gc.levelTheme != 1 && gc.levelTheme != 2)
                        {
                            if (gc.levelTheme == 3 && startingChunkReal.description == "Mall")
                            {
                            }
                            else
                            {
                                if (startingChunkReal.userCreated && startingChunkReal.description != "Hideout")
                                {
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        floorMatOffset = 628;
                        myTileArray[tilemapX, tilemapY].conveyorBelt = true;
                        conveyorData.Add(myTileArray[tilemapX, tilemapY]);
                        // One image object is instantiated per tile. After the loop each one is
                        // parented to the belt and its tile is given the belt's direction.
                        imageData.Add(Instantiate(gc.spawnerMain.conveyorBeltImagePrefab, new Vector2(tilemapX * 0.64f, tilemapY * 0.64f), Quaternion.Euler(0, 0, 0)));
                        spawner.floorLayer = 2;
                        floorMatType = floorMaterialType.ConveyorBelt;
                        break;
                    case "Water":
                        floorMatOffset = 688;
                        myTileArray[tilemapX, tilemapY].water = true;
                        // Water tiles are also marked organic, as Ice tiles are.
                        myTileArray[tilemapX, tilemapY].organic = true;
                        spawner.floorLayer = 2;
                        floorMatType = floorMaterialType.Water;
                        waterPositions.Add(new Vector2(tilemapX, tilemapY));
                        waterArrays.Add(myTileArray);
                        break;
                    case "Ice":
                        floorMatOffset = 712;
                        myTileArray[tilemapX, tilemapY].ice = true;
                        myTileArray[tilemapX, tilemapY].organic = true;
                        spawner.floorLayer = 2;
                        floorMatType = floorMaterialType.Ice;
                        break;
                    case "ArenaFloor":
                        // ArenaFloor reuses the Ice offset but sets only the arenaFloor flag, then
                        // is handled together with ClearFloor below.
                        floorMatOffset = 712;
                        myTileArray[tilemapX, tilemapY].arenaFloor = true;
                        break;
                    case "BrickIndoor":
                        floorMatOffset = 1376;
                        floorMatType = floorMaterialType.BrickIndoor;
                        break;
                    case "ClearFloor":
                        floorMatType = floorMaterialType.ClearFloor;
                        break;
                    case "ClearFloor2": //A clear floor that won't override other ownership (like public properties).
                        floorMatType = floorMaterialType.ClearFloor;
                        break;
                }

                // ClearFloor and ArenaFloor record ownership and material through
                // SetExtraFloorParams without painting a tilemap, and claim owner 88 unless the
                // spawner already holds 55. ClearFloor2 does the same but keeps the spawner's own
                // owner.
                if (floorName == "ClearFloor" || floorName == "ArenaFloor")
                {
                    if (spawner.ownedByID != 55)
                    {
                        spawner.ownedByID = 88;
                    }

                    SetExtraFloorParams(spawner, tilemapX, tilemapY, floorMatType, myTileArray);
                }
                else if (floorName == "ClearFloor2")
                {
                    SetExtraFloorParams(spawner, tilemapX, tilemapY, floorMatType, myTileArray);
                }
                else if (floorName == "Bridge")
                {

                }
                else
                {
                    // Only layer 0 goes through SetExtraFloorParams and so sets owner and the base
                    // floorMaterial. Layers 1 and 2 write their own offset and material fields and
                    // set prison only when none is set yet, leaving owner untouched.
                    if (spawner.floorLayer == 0)
                    {
                        tilemapFloors.SetTile(tilemapX, tilemapY, 0, 1);
                        myTileArray[tilemapX, tilemapY].floorMaterialOffset = floorMatOffset;
                        SetExtraFloorParams(spawner, tilemapX, tilemapY, floorMatType, myTileArray);
                    }
                    else if (spawner.floorLayer == 1)
                    {
                        tilemapFloors3.SetTile(tilemapX, tilemapY, 0, 1);
                        myTileArray[tilemapX, tilemapY].floorMaterialOffset3 = floorMatOffset;
                        myTileArray[tilemapX, tilemapY].floorMaterial3 = floorMatType;

                        if (myTileArray[tilemapX, tilemapY].prison == 0)
                        {
                            myTileArray[tilemapX, tilemapY].prison = spawner.prison;
                        }
                    }
                    else if (spawner.floorLayer == 2)
                    {
                        tilemapFloors4.SetTile(tilemapX, tilemapY, 0, 1);
                        myTileArray[tilemapX, tilemapY].floorMaterialOffset4 = floorMatOffset;
                        myTileArray[tilemapX, tilemapY].floorMaterial4 = floorMatType;

                        if (myTileArray[tilemapX, tilemapY].prison == 0)
                        {
                            myTileArray[tilemapX, tilemapY].prison = spawner.prison;
                        }
                    }
                }
            }
        }

        // The spawner is marked spawned before the area-wide objects below are created.
        spawner.spawned = true;

        // The area-wide object is made once from the centre and scale, not per tile. Holes,
        // including canals under canalHoles, are created later through a coroutine on spawnerMain.
        if (floorName == "Hole" || (floorName == "Canal" && gc.canalHoles == true))
        {
            gc.spawnerMain.StartCoroutine(gc.spawnerMain.SpawnHoleLate(null, myPos, myScale, Quaternion.Euler(0, 0, 0), true, false));
        }
        else if (floorName == "Water" || floorName == "Canal" || floorName == "Pool")
        {
            Chunk thisChunk = startingChunkReal;
            // One Water object covers the whole area; its reference and UID are then written into
            // every tile recorded during the loop, using the array each tile came from.
            Water thisWater2 = gc.spawnerMain.SpawnWater(null, myPos, myScale, transform.rotation, true, thisChunk);

            //Track our water script 
            for (int i = 0; i < waterPositions.Count; i++)
            {
                waterArrays[i][(int)waterPositions[i].x, (int)waterPositions[i].y].waterReal = thisWater2;
                waterArrays[i][(int)waterPositions[i].x, (int)waterPositions[i].y].waterRealID = thisWater2.UID;
            }
        }
        else if (floorName != "Ice" && floorName != "Bridge" && floorName != "CityParkFloor")
        {
            if (floorName == "ConveyorBelt")
            {
                Chunk thisChunk = startingChunkReal;
                // The belt direction starts from the spawner's direction, with any value other
                // than N, S, E or W turned into S, and is then adjusted for how the chunk was
                // placed.
                string thisDir = "N";

                switch (spawner.direction)
                {
                    case "N":
                        thisDir = "N";
                        break;
                    case "S":
                        thisDir = "S";
                        break;
                    case "E":
                        thisDir = "E";
                        break;
                    case "W":
                        thisDir = "W";
                        break;
                    default:
                        thisDir = "S";
                        break;
                }

                // Chunk mirroring and rotation are applied in order: an X mirror swaps E and W, a
                // Y mirror swaps N and S, then rotate 1 turns N to W, W to S, S to E and E to N.
                // Example: E with an X mirror becomes W, and with rotate 1 as well it ends as S.
                // skipRotations turns all three off.
                if (thisChunk.chunkDirX == "Reverse" && !spawner.skipRotations)
                {
                    switch (thisDir)
                    {
                        case "N":
                            thisDir = "N";
                            break;
                        case "S":
                            thisDir = "S";
                            break;
                        case "E":
                            thisDir = "W";
                            break;
                        case "W":
                            thisDir = "E";
                            break;
                    }
                }

                if (thisChunk.chunkDirY == "Reverse" && !spawner.skipRotations)
                {
                    switch (thisDir)
                    {
                        case "N":
                            thisDir = "S";
                            break;
                        case "S":
                            thisDir = "N";
                            break;
                        case "E":
                            thisDir = "E";
                            break;
                        case "W":
                            thisDir = "W";
                            break;
                    }
                }

                if (thisChunk.chunkRotate == 1 && !spawner.skipRotations)
                {
                    switch (thisDir)
                    {
                        case "N":
                            thisDir = "W";
                            break;
                        case "S":
                            thisDir = "E";
                            break;
                        case "E":
                            thisDir = "N";
                            break;
                        case "W":
                            thisDir = "S";
                            break;
                    }
                }

                // One belt object spans the whole area; each belt tile gets the final direction,
                // and its image is parented to the belt and added to the belt's imageList.
                GameObject thisBelt = gc.spawnerMain.SpawnConveyorBelt(null, myPos, myScale, transform.rotation, thisDir, true, thisChunk).gameObject;
                ConveyorBelt thisBeltScript = thisBelt.GetComponent<ConveyorBelt>();

                for (int i = 0; i < conveyorData.Count; i++)
                {
                    conveyorData[i].direction = thisDir;
                    imageData[i].transform.SetParent(thisBelt.transform);
                    thisBeltScript.imageList.Add(imageData[i]);
                }
            }
            else
            {
                // Owner fallback: the spawner's ownerID when no ownedByID is set, else 1.
                // SetExtraFloorParams uses the same fallback and also writes it back into the
                // spawner.
                if (spawner.ownerID != 0 && spawner.ownedByID == 0)
                {
                    spawner.ownedByID = spawner.ownerID;
                }
                else if (spawner.ownedByID == 0)
                {
                    spawner.ownedByID = 1;
                }

                if (spawner.ownedByID != 0)
                {
                    // Outside a streaming world a collider the size of the area is created, kept
                    // in gc.ownerPropertyList and parented under floorPenaltiesNest.
                    if (!gc.streamingWorld)
                    {
                        Vector3 propertyPos = new Vector3(myPos.x, myPos.y, -0.7f);
                        GameObject newOwnerProperty = null;

                        newOwnerProperty = Instantiate(gc.spawnerMain.ownerPropertyColliderPrefab, propertyPos, Quaternion.Euler(0, 0, 0));

                        BoxCollider2D thisCollider = newOwnerProperty.GetComponent<BoxCollider2D>();

                        // When the transform's rotation quaternion has a positive z component,
                        // width and height are swapped so that a turned area gets a turned
                        // collider.
                        if (transform.rotation.z > 0)
                        {
                            thisCollider.size = new Vector2(myScale.y * 0.64f, myScale.x * 0.64f);
                        }
                        else
                        {
                            thisCollider.size = new Vector2(myScale.x * 0.64f, myScale.y * 0.64f);
                        }

                        newOwnerProperty.transform.SetParent(gc.floorPenaltiesNest.transform);
                        gc.ownerPropertyList.Add(newOwnerProperty);
                    }
                }
            }

        }
    }

    //Sets extra floor parameters, including prison index and owner of tile
    public void SetExtraFloorParams(SpawnerBasic spawner, int xPosition, int yPosition, floorMaterialType floorType, TileData[,] myTileArray)
    {
        // TileData is a reference type, so every write to thisTile lands on the shared tile in
        // myTileArray.
        TileData thisTile = myTileArray[xPosition, yPosition];

        //Clear owned screen boundary tiles from lock & load room template
        if (thisTile.owner == 88 && spawner.ownedByID != 88)
        {
            // With the owner reset to 0, the check just below no longer sees this tile as owned,
            // and the current spawner takes it over.
            thisTile.owner = 0;
        }

        //Allow lock & load room template to spawn over other owned tiles
        if (thisTile.owner != 0 && spawner.ownedByID == 88)
        {

        }
        else
        {
            // Example: a tile owned by 88 and a spawner with ownedByID 0 and ownerID 5. The owner
            // is cleared, the spawner's ownedByID becomes 5, and the tile gets owner 5. Because
            // the spawner itself is updated, later tiles of the same spawn skip the fallback.
            if (spawner.ownerID != 0 && spawner.ownedByID == 0)
            {
                spawner.ownedByID = spawner.ownerID;
            }
            else if (spawner.ownedByID == 0)
            {
                spawner.ownedByID = 1;
            }

            thisTile.owner = spawner.ownedByID;

            // Prison is set only when the tile has none, so the first spawner that gives a tile a
            // prison keeps it.
            if (thisTile.prison == 0)
            {
                thisTile.prison = spawner.prison;
            }

            // When an 88 spawner meets an already owned tile, none of owner, prison or material is
            // written.
            thisTile.floorMaterial = floorType;
        }
    }
}
