/*
 * Places one level object at a spawner's position. Spawn first decides whether this peer may
 * create the object at all. It then picks the walls tilemap and any saved world data, swaps some
 * names by level theme and chunk, and enforces the prefab's maxCount. In streaming worlds it works
 * out a facing and a wall shift first, so it can choose a direction-specific prefab and a depth
 * through AdjustZ, which also sets the sortingLayerNameFloors flag read later in the same call.
 * The instance is then pooled or instantiated, registered, and either removed again on a "No"
 * decision or configured with owner, chunk data, facing, colliders, wall-tile flags and network
 * registration.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Pathfinding;
using Rewired;
using System;

/// <summary>
/// Keeps references cached by GetInfo plus the sortingLayerNameFloors flag. The flag is a field
/// rather than a local so that AdjustZ, called during prefab selection, can pass a result to the
/// renderer step near the end of the same Spawn call.
/// </summary>
public class BasicObject : MonoBehaviour
{
    /// <summary>
    /// Filled by GetInfo. Spawn dereferences gc, gr, rnd and tileInfo without checks, so GetInfo
    /// has to run on this instance before the first Spawn.
    /// </summary>
    GameController gc;
    GameResources gr;
    /// <summary>
    /// Source of the weighted "Yes"/"No" pick for objects with spawnChanceSpecial.
    /// </summary>
    public RandomSelection rnd;
    public GameObject chunkPrefab;
    public LoadLevel loadLevel;
    public TileInfo tileInfo;

    /// <summary>
    /// Walls tilemap used for the destroyIfBetweenWalls tile lookup and handed to Door and Window
    /// SpawnActions. Spawn reassigns it on every call, to the streaming tilemaps or to tileInfo's
    /// own map, so the value set in GetInfo is only a starting value.
    /// </summary>
    public tk2dTileMap tilemapWalls;

    /// <summary>
    /// Set to true only by AdjustZ, for floor objects that are not on the shadow layer. Spawn
    /// clears it at the start of each streaming spawn and reads it when choosing the renderer's
    /// sorting layer.
    /// </summary>
    bool sortingLayerNameFloors;

    /// <summary>
    /// Caches the game controller, its resources, and the RandomSelection, LoadLevel and TileInfo
    /// components found on the controller's script object, then takes TileInfo's walls tilemap as
    /// the initial tilemapWalls.
    /// </summary>
    public void GetInfo()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        tilemapWalls = tileInfo.tilemapWalls;
    }

    /// <summary>
    /// Creates the object named objectRealName for one spawner, or refuses it. The name must be a
    /// key in gr.objectPrefabDic, and in streaming worlds also in objectVars.objectVarDic, because
    /// both dictionaries are read with the indexer, which throws on a missing key.
    /// startingChunkReal is read without null checks by the theme swaps, the facing code and the
    /// "Yes" path, so it has to be set whenever those run.
    /// </summary>
    public void Spawn(SpawnerBasic spawner, string objectRealName, Vector2 myPos, Vector2 myScale, Chunk startingChunkReal)
    {
        // In a streaming world, objects flagged simpleObject in objectVars may be created on any
        // peer. Otherwise only the server, or a client that is controlling, creates objects; other
        // peers just mark the spawner as spawned and return.
        bool spawnInMultiplayer = false;
        if (gc.streamingWorld)
        {
            if (gc.objectVars.objectVarDic[objectRealName].simpleObject == true)
            {
                spawnInMultiplayer = true;
            }
        }
        if (!gc.serverPlayer && !gc.clientControlling && !spawnInMultiplayer)
        {
            spawner.spawned = true;
            return;
        }

        // Nothing is ever placed on a tile that has tracks. The spawner is still marked as
        // spawned, so the request counts as handled.
        if (gc.tileInfo.GetTileData(myPos).tracks == true)
        {
            spawner.spawned = true;
            return;
        }

        // Defaults for non-streaming worlds. -99 means "no saved element" and is checked before
        // LoadWorldData is called.
        Vector2 originalSpawnerPos = Vector2.zero;
        int worldObjectElement = -99;
        WorldDataObject worldDataObject = null;

        if (gc.streamingWorld)
        {
            // Streaming positions are moved one tile (.64) down and left before indexing. Index =
            // (pos + half tile) / tile size, truncated. Example: myPos (3.20, 1.92) becomes (2.56,
            // 1.28), so tileArrayX = (int)(2.88 / .64) = 4 and tileArrayY = (int)(1.60 / .64) = 2.
            myPos = new Vector2(myPos.x - .64f, myPos.y - .64f);
            int tileArrayX = (int)((myPos.x + .32f) / .64f);
            int tileArrayY = (int)((myPos.y + .32f) / .64f);

            // GetTileArray leaves its result in the shared curStreamingTileArray, which is null
            // when no array covers the index. Failed lookups retry at (x-1, y), then (x, y-1),
            // then (x-1, y-1). If all four attempts fail, the error is logged and Spawn returns
            // without marking the spawner as spawned.
            gc.tileInfo.GetTileArray(tileArrayX, tileArrayY);
            if (gc.tileInfo.curStreamingTileArray == null)
            {
                tileArrayX -= 1;
                gc.tileInfo.GetTileArray(tileArrayX, tileArrayY);
                if (gc.tileInfo.curStreamingTileArray == null)
                {
                    tileArrayX += 1;
                    tileArrayY -= 1;
                    gc.tileInfo.GetTileArray(tileArrayX, tileArrayY);
                    if (gc.tileInfo.curStreamingTileArray == null)
                    {
                        //try once more
                        tileArrayX -= 1;
                        gc.tileInfo.GetTileArray(tileArrayX, tileArrayY);
                        if (gc.tileInfo.curStreamingTileArray == null)
                        {
                            Debug.LogError("Error spawning BasicObject: " + objectRealName + " - " + tileArrayX + "," + tileArrayY);
                            return;
                        }
                    }
                }
            }

            // The found array is copied to a local and the shared field is set back to null, so
            // the shared field does not keep this array after the lookup.
            StreamingTileArray curStreamingTileArray = gc.tileInfo.curStreamingTileArray;
            tilemapWalls = curStreamingTileArray.streamingTileMaps.tilemapWalls;
            gc.tileInfo.curStreamingTileArray = null;


            // The 32-variant tile record gives posX/posY. These are stored on the object as
            // originalSpawnerPos and are also the key for finding this object in the chunk's saved
            // WorldDataObject.
            TileData tileData = gc.tileInfo.GetTileData32(myPos);

            originalSpawnerPos = new Vector2(tileData.posX, tileData.posY);

            // Saved state is looked up by the world chunk position of the streaming array. When no
            // WorldDataObject exists for that chunk, worldObjectElement stays -99 and no saved
            // state is loaded later.
            worldDataObject = gc.saveLoadStreaming.GetChunkWorldDataObject((int)curStreamingTileArray.worldChunkPos.x, (int)curStreamingTileArray.worldChunkPos.y);
            if (worldDataObject != null)
            {
                worldObjectElement = gc.saveLoadStreaming.GetObjectElementInWorldDataObject(worldDataObject, tileData.posX, tileData.posY);
            }

            // The walls tilemap actually used afterwards is the controller's current streaming
            // tilemaps. It replaces the one read from the tile array a few lines above.
            tilemapWalls = gc.streamingWorldController.curStreamingTilemaps.tilemapWalls;

            // Reset on each streaming spawn. AdjustZ may set it to true during prefab selection,
            // and the sorting-layer step near the end reads it.
            sortingLayerNameFloors = false;
        }
        else
        {
            tilemapWalls = gc.tileInfo.tilemapWalls;
        }

        // Position before any wall shift or SetInitialPos offset. In streaming worlds it already
        // includes the one-tile down-left move. It is stored on the object and passed to
        // SetInitialPos.
        Vector2 originalPosReal = new Vector2(myPos.x, myPos.y);
        Chunk myStartingChunkReal = startingChunkReal;

        // Theme 1: a Generator in a Hideout or Factory chunk becomes Generator2, but only while
        // objectRealList contains no object named Generator2. Once one exists, further Generators
        // keep their name.
        if (gc.levelTheme == 1)
        {
            if (objectRealName == "Generator")
            {
                bool generateNew = true;
                if (myStartingChunkReal.description == "Hideout" || myStartingChunkReal.description == "Factory")
                {
                    foreach (ObjectReal add in gc.objectRealList)
                    {
                        if (add.objectName == "Generator2")
                        {
                            generateNew = false;
                        }
                    }
                    if (generateNew)
                    {
                        objectRealName = "Generator2";
                    }
                }
            }
        }

        // In theme 2, SwitchBasic in Hideout or Factory chunks becomes SlimeBarrel; in theme 3 it
        // becomes ExplodingBarrel. wasSwitch records the swap on the created object. Other themes
        // and chunks keep SwitchBasic.
        bool wasSwitch = false;
        if (objectRealName == "SwitchBasic")
        {
            if (gc.levelTheme == 2)
            {
                if (myStartingChunkReal.description == "Hideout" || myStartingChunkReal.description == "Factory")
                {
                    objectRealName = "SlimeBarrel";
                    wasSwitch = true;
                }
            }
            else if (gc.levelTheme == 3)
            {
                if (myStartingChunkReal.description == "Hideout" || myStartingChunkReal.description == "Factory")
                {
                    objectRealName = "ExplodingBarrel";
                    wasSwitch = true;
                }
            }
        }

        // Counts existing objects with the possibly swapped name. The object is created only while
        // this count is below the prefab's maxCount. Example: maxCount 3 with three already
        // present means nothing is created and only spawner.spawned is set. The same count feeds
        // the Generator cap further down.
        int myMaxCount = 0;
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            if (gc.objectRealList[i].objectName == objectRealName)
            {
                myMaxCount += 1;
            }
        }

        // Base prefab for the name. In streaming worlds it is later replaced by the
        // direction-specific prefab chosen by poolsScene.
        GameObject objectGameObject = gr.objectPrefabDic[objectRealName];
        string prefabName = objectRealName;

        if (myMaxCount < objectGameObject.gameObject.GetComponent<ObjectReal>().maxCount)
        {
            // Fixed depth for non-streaming worlds. Streaming worlds overwrite it through AdjustZ
            // once the final position is known.
            float adjustedZ = -.7f;
            if (gc.streamingWorld)
            {
                // Per-object placement settings from objectVars. The three shift amounts treat
                // zero as "unset" and fall back to .24 north, -.16 south and .12 east/west, so an
                // exact zero shift cannot be configured.
                bool shiftTowardWalls = gc.objectVars.objectVarDic[objectRealName].shiftTowardWalls;
                bool shiftTowardWallsExclusive = gc.objectVars.objectVarDic[objectRealName].shiftTowardWallsExclusive;
                bool faceAwayFromWalls = gc.objectVars.objectVarDic[objectRealName].faceAwayFromWalls;
                float shiftAmountN = gc.objectVars.objectVarDic[objectRealName].shiftAmountN;
                float shiftAmountS = gc.objectVars.objectVarDic[objectRealName].shiftAmountS;
                float shiftAmountEW = gc.objectVars.objectVarDic[objectRealName].shiftAmountEW;

                if (shiftAmountN == 0)
                {
                    shiftAmountN = .24f;
                }
                if (shiftAmountS == 0)
                {
                    shiftAmountS = -.16f;
                }

                if (shiftAmountEW == 0)
                {
                    shiftAmountEW = .12f;
                }

                bool faceAwayFromWallsFlipEW = gc.objectVars.objectVarDic[objectRealName].faceAwayFromWalls;

                string curSpriteDirection = "N";

                // A facing is inferred only when the spawner gives no direction. Doors and Windows
                // in chunks that are not user-created are excluded and keep the empty direction.
                // With faceAwayFromWalls, neighbours are tested in the order north, south, west,
                // east, and the object faces away from the first wall found; a wall above gives S.
                // Every inferred or empty direction sets skipRotations. These writes go to the
                // spawner itself, so the later facing pass on the "Yes" path sees the chosen
                // direction.
                if (spawner.direction == "" && !(
                    (objectRealName == "Door" || objectRealName == "Window") && !myStartingChunkReal.userCreated))
                {
                    if (spawner.direction == "" && faceAwayFromWalls == true)
                    {
                        spawner.skipRotations = true;
                        if (gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y + .64f)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "S";
                        }
                        else if (gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - .64f)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "N";
                        }
                        else if (gc.tileInfo.GetTileData(new Vector2(myPos.x - .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "E";
                        }
                        else if (gc.tileInfo.GetTileData(new Vector2(myPos.x + .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "W";
                        }
                    }
                    else if (spawner.direction == "" && faceAwayFromWallsFlipEW == true)
                    {
                        spawner.skipRotations = true;
                        if (tileInfo.GetTileData(new Vector2(myPos.x - .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "E";
                        }
                        else if (tileInfo.GetTileData(new Vector2(myPos.x + .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "W";
                        }
                        else if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            spawner.direction = "E";
                        }
                        else
                        {
                            spawner.direction = "W";
                        }

                    }
                    else if (spawner.direction == "")
                    {
                        spawner.skipRotations = true;
                    }
                }

                // Any empty or unknown direction falls back to S.
                switch (spawner.direction)
                {
                    case "N":
                        curSpriteDirection = "N";
                        break;
                    case "S":
                        curSpriteDirection = "S";
                        break;
                    case "E":
                        curSpriteDirection = "E";
                        break;
                    case "W":
                        curSpriteDirection = "W";
                        break;
                    default:
                        curSpriteDirection = "S";
                        break;
                }

                // Chunk transforms run in a fixed order: X reverse swaps E and W, Y reverse swaps
                // N and S, then rotation maps N to W, S to E, E to N and W to S. All of them are
                // skipped when skipRotations is set. Example: spawner direction E in a chunk with
                // chunkDirX Reverse and chunkRotate 1 becomes W, then S.
                if (myStartingChunkReal.chunkDirX == "Reverse" && !spawner.skipRotations)
                {
                    switch (curSpriteDirection)
                    {
                        case "N":
                            curSpriteDirection = "N";
                            break;
                        case "S":
                            curSpriteDirection = "S";
                            break;
                        case "E":
                            curSpriteDirection = "W";
                            break;
                        case "W":
                            curSpriteDirection = "E";
                            break;
                    }
                }
                if (myStartingChunkReal.chunkDirY == "Reverse" && !spawner.skipRotations)
                {
                    switch (curSpriteDirection)
                    {
                        case "N":
                            curSpriteDirection = "S";
                            break;
                        case "S":
                            curSpriteDirection = "N";
                            break;
                        case "E":
                            curSpriteDirection = "E";
                            break;
                        case "W":
                            curSpriteDirection = "W";
                            break;
                    }
                }
                if (myStartingChunkReal.chunkRotate == 1 && !spawner.skipRotations)
                {
                    switch (curSpriteDirection)
                    {
                        case "N":
                            curSpriteDirection = "W";
                            break;
                        case "S":
                            curSpriteDirection = "E";
                            break;
                        case "E":
                            curSpriteDirection = "N";
                            break;
                        case "W":
                            curSpriteDirection = "S";
                            break;
                    }
                }

                // Each side that has a wall can shift the object, provided the sprite faces the
                // opposite way or no direction was given. A wall above adds shiftAmountN to y, a
                // wall below subtracts shiftAmountS, a wall to the west subtracts shiftAmountEW
                // from x, and a wall to the east adds it. Each test reads the already shifted
                // myPos. A failed tile lookup only skips that one side. With the default
                // shiftAmountS of -.16, a wall below raises y by .16.
                if (shiftTowardWalls == true)
                {
                    try
                    {
                        try
                        {
                            if (gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y + .64f)).wallMaterialOriginal != wallMaterialType.None)
                            {
                                if (curSpriteDirection == "" || curSpriteDirection == "S" || spawner.direction == "")
                                {
                                    myPos = new Vector3(myPos.x, myPos.y + shiftAmountN, 0);
                                }
                            }
                        }
                        catch { }
                        try
                        {
                            if (gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - .64f)).wallMaterialOriginal != wallMaterialType.None)
                            {
                                if (curSpriteDirection == "" || curSpriteDirection == "N" || spawner.direction == "")
                                {
                                    myPos = new Vector3(myPos.x, myPos.y - shiftAmountS, 0);
                                }
                            }
                        }
                        catch { }
                        try
                        {
                            if (gc.tileInfo.GetTileData(new Vector2(myPos.x - .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                            {
                                if (curSpriteDirection == "" || curSpriteDirection == "E" || spawner.direction == "")
                                {
                                    myPos = new Vector3(myPos.x - shiftAmountEW, myPos.y, 0);
                                }

                            }
                        }
                        catch { }
                        try
                        {
                            if (gc.tileInfo.GetTileData(new Vector2(myPos.x + .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                            {
                                if (curSpriteDirection == "" || curSpriteDirection == "W" || spawner.direction == "")
                                {
                                    myPos = new Vector3(myPos.x + shiftAmountEW, myPos.y, 0);
                                }

                            }
                        }
                        catch { }
                    }
                    catch
                    {
                        Debug.LogError("ShiftTowardWalls Error: " + this);
                    }
                }
                else if (shiftTowardWallsExclusive == true)
                {
                    try
                    {
                        int myTileArrayX;
                        int myTileArrayY;
                        StreamingTilemaps streamingTilemaps = null;

                        if (gc.streamingWorld)
                        {
                            myTileArrayX = (int)((myPos.x + .32f) / .64f);
                            myTileArrayY = (int)((myPos.y + .32f) / .64f);
                            gc.tileInfo.GetTileArray(myTileArrayX, myTileArrayY);
                            streamingTilemaps = gc.tileInfo.curStreamingTileArray.streamingTileMaps;
                            gc.tileInfo.tilemapWalls = streamingTilemaps.tilemapWalls;
                        }

                        gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(myPos.x, myPos.y), out myTileArrayX, out myTileArrayY);
                        if (gc.streamingWorld)
                        {
                            gc.tileInfo.tilemapWalls = streamingTilemaps.tilemapWalls;
                            gc.tileInfo.tileArray = streamingTilemaps.streamingTileArray.tileArray;
                            myTileArrayX = gc.tileInfo.CorrectTile(myTileArrayX);
                            myTileArrayY = gc.tileInfo.CorrectTile(myTileArrayY);
                        }
                        if (gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y + .64f)).wallMaterialOriginal != wallMaterialType.None
                            && (curSpriteDirection == "N" || curSpriteDirection == "S"))
                        {
                            myPos = new Vector3(myPos.x, myPos.y + shiftAmountN, 0);
                        }
                        else if (gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - .64f)).wallMaterialOriginal != wallMaterialType.None
                            && (curSpriteDirection == "N" || curSpriteDirection == "S"))
                        {
                            myPos = new Vector3(myPos.x, myPos.y - shiftAmountS, 0);
                        }
                        else if (gc.tileInfo.GetTileData(new Vector2(myPos.x - .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None
                            && (curSpriteDirection == "E" || curSpriteDirection == "W"))
                        {
                            myPos = new Vector3(myPos.x - shiftAmountEW, myPos.y, 0);
                        }
                        else if (gc.tileInfo.GetTileData(new Vector2(myPos.x + .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None
                            && (curSpriteDirection == "E" || curSpriteDirection == "W"))
                        {
                            myPos = new Vector3(myPos.x + shiftAmountEW, myPos.y, 0);
                        }
                    }
                    catch
                    {
                        Debug.LogError("ShiftTowardWallsExclusive Error: " + this);
                    }
                }
                // Doors and Windows cut their tile out of the wall. For N/S facings the tiles to
                // the east and west are marked isNearDoor 2 and 1. An E/W Window marks the tile to
                // its east with isNearWindowS. The wall tile at myPos is then emptied in the
                // streaming walls tilemap (tile -1), and its TileData wall materials are reset to
                // None. This assumes a streaming tile array covers myPos.
                if (objectRealName == "Door" || objectRealName == "Window")
                {
                    if (curSpriteDirection == "N" || curSpriteDirection == "S")
                    {
                        gc.tileInfo.GetTileData(new Vector2(myPos.x + .64f, myPos.y)).isNearDoor = 2;
                        gc.tileInfo.GetTileData(new Vector2(myPos.x - .64f, myPos.y)).isNearDoor = 1;
                    }

                    if (objectRealName == "Window")
                    {
                        if (curSpriteDirection == "E" || curSpriteDirection == "W")
                        {
                            gc.tileInfo.GetTileData(new Vector2(myPos.x + .64f, myPos.y)).isNearWindowS = 1;
                        }

                    }

                    int myTileArrayX;
                    int myTileArrayY;
                    StreamingTilemaps streamingTilemaps = null;

                    myTileArrayX = (int)((myPos.x + .32f) / .64f);
                    myTileArrayY = (int)((myPos.y + .32f) / .64f);
                    gc.tileInfo.GetTileArray(myTileArrayX, myTileArrayY);
                    streamingTilemaps = gc.tileInfo.curStreamingTileArray.streamingTileMaps;
                    gc.tileInfo.tilemapWalls = streamingTilemaps.tilemapWalls;
                    myTileArrayX = gc.tileInfo.CorrectTile(myTileArrayX);
                    myTileArrayY = gc.tileInfo.CorrectTile(myTileArrayY);

                    streamingTilemaps.tilemapWalls.SetTile(myTileArrayX, myTileArrayY, 0, -1);
                    TileData tileData = gc.tileInfo.GetTileData(myPos);
                    tileData.wallMaterialOffset = 0;
                    tileData.wallMaterialOffsetTop = 0;
                    tileData.wallMaterial = wallMaterialType.None;
                    tileData.wallMaterialOriginal = wallMaterialType.None;
                }

                // Reversed chunk axes become 1/0 offsets for SetInitialPos. Its returned offset is
                // added to the wall-shifted myPos, not to originalPosReal.
                int startingChunkRealCoordinateAdjustX = 0;
                int startingChunkRealCoordinateAdjustY = 0;
                if (myStartingChunkReal.chunkDirX == "Reverse")
                {
                    startingChunkRealCoordinateAdjustX = 1;
                }
                if (myStartingChunkReal.chunkDirY == "Reverse")
                {
                    startingChunkRealCoordinateAdjustY = 1;
                }

                Vector2 myPosAdjusted = gc.objectVars.SetInitialPos(originalPosReal, new Vector2(spawner.myPosX, spawner.myPosY), objectRealName, curSpriteDirection, startingChunkRealCoordinateAdjustX, startingChunkRealCoordinateAdjustY, myStartingChunkReal.chunkRotate);
                myPos = new Vector2(myPos.x + myPosAdjusted.x, myPos.y + myPosAdjusted.y);

                // poolsScene picks the final prefab name from the object name, position, facing,
                // extraVar and saved data. The depth then comes from AdjustZ using the object's
                // onFloor, onShadowLayer and beneathPlayer settings.
                prefabName = gc.poolsScene.GetObjectPrefabName(objectRealName, myPos, curSpriteDirection, spawner.extraVar, worldDataObject, worldObjectElement);
                objectGameObject = gr.objectPrefabDic[prefabName];
                adjustedZ = AdjustZ(myPos, gc.objectVars.objectVarDic[objectRealName].onFloor, gc.objectVars.objectVarDic[objectRealName].onShadowLayer, gc.objectVars.objectVarDic[objectRealName].beneathPlayer);
            }

            // In non-streaming worlds this is the raw spawn position with z -.7.
            Vector3 myLocation = new Vector3(myPos.x, myPos.y, adjustedZ);

            GameObject curObjectGameObject = null;
            // With pooling, poolsScene supplies the instance; otherwise a new one is instantiated
            // with no rotation. Either way the object exists before the spawn decision is made,
            // which is why a "No" decision must unregister and remove it below.
            if (gc.objectPools)
            {
                curObjectGameObject = gc.poolsScene.SpawnObjectReal(prefabName, objectGameObject, myLocation);
            }
            else
            {
                curObjectGameObject = Instantiate(objectGameObject, myLocation, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            }

            ObjectReal myObjectReal1 = curObjectGameObject.GetComponent<ObjectReal>();
            // The GameObject name gets a UID suffix. objectName keeps the logical name, which in
            // streaming worlds can differ from prefabName.
            curObjectGameObject.name = prefabName + " (" + myObjectReal1.UID + ")";
            myObjectReal1.objectName = objectRealName;
            myObjectReal1.scenarioChoice = spawner.scenarioChoice;
            myObjectReal1.wasSwitch = wasSwitch;

            myObjectReal1.originalSpawnerPos = originalSpawnerPos;
            myObjectReal1.originalPosReal = originalPosReal;
            myObjectReal1.prefabName = prefabName;
            // Streaming objects are tagged with the controller's current chunk object ID and added
            // to its per-chunk list. This happens before the spawn decision and is not undone by
            // the "No" branch below.
            if (gc.streamingWorld)
            {
                myObjectReal1.streamingChunkObjectID = gc.streamingWorldController.streamingChunkObjectID;
                gc.streamingWorldController.objectsInChunkList.Add(myObjectReal1);
            }

            if (gc.streamingWorldController.spawningStreamingObjectReal)
            {
                myObjectReal1.spawningStreamingObjectReal = true;
            }

            // Saved world state is applied only when a matching element was found; -99 means none.
            if (worldObjectElement != -99)
            {
                myObjectReal1.LoadWorldData(worldDataObject, worldObjectElement);
            }

            // The decision is a string that later steps overwrite in order, so the last applicable
            // step wins: dontSpawn gives "No", spawnChanceSpecial replaces the value with a random
            // pick, the Generator cap forces "No", a Sign in a user-created chunk forces "Yes",
            // and a between-walls hit forces "No". A value other than "Yes" or "No" runs neither
            // branch below, and the object stays as created.
            string mySpawnDecision = "Yes";
            if (myObjectReal1.dontSpawn) { mySpawnDecision = "No"; }

            // The selection key is objectName + "SpawnChance" + difficulty number; for example, an
            // object named X at difficulty 2 uses "XSpawnChance2", with "Others" passed as the
            // second argument.
            if (myObjectReal1.spawnChanceSpecial) //Select Spawn Variable
            {
                int myScenarioChoiceNum = gc.FindScenarioDifficulty(myObjectReal1);

                mySpawnDecision = rnd.RandomSelect(myObjectReal1.objectName + "SpawnChance" + myScenarioChoiceNum, "Others");
            }

            // Generators are capped at four existing objects of the same name. With myMaxCount 4,
            // a new Generator is refused even if the prefab's maxCount would allow more.
            if (objectRealName == "Generator" || objectRealName == "Generator2")
            {
                if (myMaxCount >= 4)
                {
                    mySpawnDecision = "No";
                }
            }

            // Signs in user-created chunks are always kept, overriding dontSpawn, the random pick
            // and anything earlier. The between-walls check below can still refuse them.
            if (objectRealName == "Sign" && startingChunkReal != null)
            {
                if (startingChunkReal.userCreated)
                {
                    mySpawnDecision = "Yes";
                }
            }

            // Applies only in chunks that are not user-created. The tile index comes from the
            // instance's actual transform position in tilemapWalls. An index above 157 on either
            // axis is logged, and the spawner is marked as spawned. The object is then removed
            // through its own DestroyMe rather than the "No" branch, and Spawn returns.
            if (myObjectReal1.destroyIfBetweenWalls)
            {
                if (startingChunkReal.userCreated == false)
                {
                    int myTileArrayX = 0;
                    int myTileArrayY = 0;
                    tilemapWalls.GetTileAtPosition(new Vector2(myObjectReal1.transform.position.x, myObjectReal1.transform.position.y), out myTileArrayX, out myTileArrayY);

                    if (myTileArrayX > 157 || myTileArrayY > 157)
                    {
                        Debug.LogError(myObjectReal1 + " out of bounds in " + myStartingChunkReal);
                        spawner.spawned = true;
                        myObjectReal1.DestroyMe();
                        return;
                    }

                    if (gc.tileInfo.DestroyIfBetweenWalls(myObjectReal1.transform.position))
                    {
                        mySpawnDecision = "No";
                    }
                }
            }

            // Undoes the creation. The object is removed from the playfield dictionary, every
            // object list and the quest lists, and its graphUpdateScene is applied. The instance
            // is then deactivated if pooled, or destroyed if not.
            if (mySpawnDecision == "No")
            {
                gc.playfieldObjectDic.Remove(myObjectReal1.UID);

                gc.objectRealList.Remove(myObjectReal1);
                gc.objectRealListActive.Remove(myObjectReal1);
                gc.objectRealListAnimator.Remove(myObjectReal1);
                gc.objectRealListAnimatedSprite.Remove(myObjectReal1);
                gc.objectRealListUpdate.Remove(myObjectReal1);
                gc.objectRealListWithDestroyed.Remove(myObjectReal1);
                gc.quests.RemoveObjectFromQuestLists(myObjectReal1);
                gc.quests.bigQuestObjectList.Remove(myObjectReal1);
                myObjectReal1.graphUpdateScene.Apply();
                if (gc.objectPools)
                {
                    curObjectGameObject.SetActive(false);
                }
                else
                {
                    Destroy(curObjectGameObject);
                }
            }
            else if (mySpawnDecision == "Yes")
            {
                // ownerID is used only when it is nonzero and ownedByID is 0; otherwise ownedByID
                // wins, even when it is 0. Examples: ownerID 5 with ownedByID 0 gives 5, and
                // ownerID 5 with ownedByID 3 gives 3. levelShape 2 then overrides both with owner
                // 1.
                if (spawner.ownerID != 0 && spawner.ownedByID == 0)
                {
                    myObjectReal1.owner = spawner.ownerID;
                }
                else
                {
                    myObjectReal1.owner = spawner.ownedByID;
                }
                if (gc.levelShape == 2)
                {
                    myObjectReal1.owner = 1;
                }
                // Copies the chunk context onto the object. The description, sector and
                // functionType reads need startingChunkReal to be set, while hasStartingChunkReal
                // is only set when it is.
                myObjectReal1.startingChunk = spawner.startingChunk;
                myObjectReal1.startingChunkReal = startingChunkReal;
                if (startingChunkReal != null)
                {
                    myObjectReal1.hasStartingChunkReal = true;
                }
                myObjectReal1.startingChunkRealDescription = startingChunkReal.description;
                myObjectReal1.startingSector = startingChunkReal.sector;
                myObjectReal1.chunkFunctionType = startingChunkReal.functionType;
                // In streaming worlds this is the shifted and offset position; otherwise it is the
                // raw spawn position.
                myObjectReal1.startingPosition = myPos;
                myObjectReal1.transform.SetParent(gc.objectRealsNest.transform);
                myObjectReal1.extraVar = spawner.extraVar;
                // An exception in these copies is swallowed, leaving the remaining string fields
                // at their previous values.
                try
                {
                    myObjectReal1.extraVarString = spawner.extraVarString;
                    myObjectReal1.extraVarString2 = spawner.extraVarString2;
                    myObjectReal1.extraVarString3 = spawner.extraVarString3;
                    myObjectReal1.extraVarString4 = spawner.extraVarString4;
                }
                catch
                {
                }
                myObjectReal1.important = spawner.important;

                // Objects that cannot move are marked static.
                if (myObjectReal1.movingObject == false)
                {
                    myObjectReal1.gameObject.isStatic = true;
                }

                // Non-streaming objects compute their own full depth. Streaming objects already
                // got a depth from this class's AdjustZ and only run the light variant.
                if (gc.streamingWorld == false)
                {
                    myObjectReal1.AdjustZ();
                }
                else
                {
                    myObjectReal1.AdjustZLight();
                }

                // A second facing pass on the created object. It uses ObjectReal's own
                // faceAwayFromWalls flags instead of objectVars and runs in every world type. In
                // streaming worlds it only infers a facing when the first pass left
                // spawner.direction empty. A Door or Window without a direction in a chunk that is
                // not user-created is only logged. In the FlipEW branch, a W result mirrors the
                // sprite through spr.scale when streaming, or through transform.localScale
                // otherwise.
                string curSpriteDirection = "N";

                #region Flip Me
                if (spawner.direction == "")
                {
                    if ((myObjectReal1.objectName == "Door" || myObjectReal1.objectName == "Window") && startingChunkReal.userCreated == false)
                    {
                        Debug.LogError("Direction Missing for " + myObjectReal1 + " in " + startingChunkReal);
                    }
                    else if (spawner.direction == "" && myObjectReal1.faceAwayFromWalls == true)
                    {
                        spawner.skipRotations = true;
                        if (gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y + .64f)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "S";
                        }
                        else if (gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - .64f)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "N";
                        }
                        else if (gc.tileInfo.GetTileData(new Vector2(myPos.x - .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "E";
                        }
                        else if (gc.tileInfo.GetTileData(new Vector2(myPos.x + .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "W";
                        }
                    }
                    else if (spawner.direction == "" && myObjectReal1.faceAwayFromWallsFlipEW == true)
                    {
                        spawner.skipRotations = true;
                        if (tileInfo.GetTileData(new Vector2(myPos.x - .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "E";
                        }
                        else if (tileInfo.GetTileData(new Vector2(myPos.x + .64f, myPos.y)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            spawner.direction = "W";
                            if (gc.streamingWorld)
                            {
                                myObjectReal1.spr.scale = new Vector3(-myObjectReal1.spr.scale.x, myObjectReal1.spr.scale.y, myObjectReal1.spr.scale.z);
                            }
                            else
                            {
                                myObjectReal1.transform.localScale = new Vector3(-myObjectReal1.transform.localScale.x, myObjectReal1.transform.localScale.y, myObjectReal1.transform.localScale.z);
                            }
                        }
                        else if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            spawner.direction = "E";
                        }
                        else
                        {
                            spawner.direction = "W";
                            if (gc.streamingWorld)
                            {
                                myObjectReal1.spr.scale = new Vector3(-myObjectReal1.spr.scale.x, myObjectReal1.spr.scale.y, myObjectReal1.spr.scale.z);
                            }
                            else
                            {
                                myObjectReal1.transform.localScale = new Vector3(-myObjectReal1.transform.localScale.x, myObjectReal1.transform.localScale.y, myObjectReal1.transform.localScale.z);
                            }
                        }

                    }
                    else if (spawner.direction == "")
                    {
                        spawner.skipRotations = true;
                    }
                }
                #endregion
                // Repeats the direction-to-sprite mapping and the chunk transforms from the
                // streaming pass, now for every world type. The object's final curSpriteDirection
                // comes from here.
                switch (spawner.direction)
                {
                    case "N":
                        curSpriteDirection = "N";
                        break;
                    case "S":
                        curSpriteDirection = "S";
                        break;
                    case "E":
                        curSpriteDirection = "E";
                        break;
                    case "W":
                        curSpriteDirection = "W";
                        break;
                    default:
                        curSpriteDirection = "S";
                        break;
                }

                if (startingChunkReal.chunkDirX == "Reverse" && !spawner.skipRotations)
                {
                    switch (curSpriteDirection)
                    {
                        case "N":
                            curSpriteDirection = "N";
                            break;
                        case "S":
                            curSpriteDirection = "S";
                            break;
                        case "E":
                            curSpriteDirection = "W";
                            break;
                        case "W":
                            curSpriteDirection = "E";
                            break;
                    }
                }
                if (startingChunkReal.chunkDirY == "Reverse" && !spawner.skipRotations)
                {
                    switch (curSpriteDirection)
                    {
                        case "N":
                            curSpriteDirection = "S";
                            break;
                        case "S":
                            curSpriteDirection = "N";
                            break;
                        case "E":
                            curSpriteDirection = "E";
                            break;
                        case "W":
                            curSpriteDirection = "W";
                            break;
                    }
                }
                if (startingChunkReal.chunkRotate == 1 && !spawner.skipRotations)
                {
                    switch (curSpriteDirection)
                    {
                        case "N":
                            curSpriteDirection = "W";
                            break;
                        case "S":
                            curSpriteDirection = "E";
                            break;
                        case "E":
                            curSpriteDirection = "N";
                            break;
                        case "W":
                            curSpriteDirection = "S";
                            break;
                    }
                }
                // Mirroring for W applies only to directions given by the spawner that went
                // through the chunk transforms, and only to two-direction objects not attached to
                // a wall. Four-direction objects swap sprites further down instead. Example:
                // spawner direction E with chunkDirX Reverse becomes W and is mirrored.
                if (spawner.direction != "" && spawner.skipRotations == false && myObjectReal1.fourDirection == false && myObjectReal1.attachedToWall == false)
                {
                    if (curSpriteDirection == "W")
                    {
                        if (gc.streamingWorld)
                        {
                            myObjectReal1.spr.scale = new Vector3(-myObjectReal1.spr.scale.x, myObjectReal1.spr.scale.y, myObjectReal1.spr.scale.z);
                        }
                        else
                        {
                            myObjectReal1.transform.localScale = new Vector3(-myObjectReal1.transform.localScale.x, myObjectReal1.transform.localScale.y, myObjectReal1.transform.localScale.z);
                        }
                    }
                }

                // The root collider is preferred. Otherwise the collider of the child named
                // ObjectColliderChild is used. If neither exists, the value stays null and the
                // null checks below skip it.
                BoxCollider2D myBoxCollider2D = myObjectReal1.GetComponent<BoxCollider2D>();
                try
                {
                    if (myBoxCollider2D == null)
                    {
                        myBoxCollider2D = myObjectReal1.transform.Find("ObjectColliderChild").GetComponent<BoxCollider2D>();
                    }
                }
                catch { }

                // Non-streaming only. colliderSize picks the sizes of the root collider and the
                // first child's collider, and InPrefab keeps the prefab's values. Huge also sets z
                // = -2 + (y + .4) / 1000; for example, y 1.6 gives -1.998. It also puts the child
                // slightly in front. Any exception, such as a missing child, silently abandons the
                // rest of the sizing.
                try
                {
                    if (gc.streamingWorld == false)
                    {
                        BoxCollider2D childBoxCollider2D = myObjectReal1.transform.GetChild(0).GetComponent<BoxCollider2D>();
                        switch (myObjectReal1.colliderSize)
                        {
                            case "Wide":

                                if (myBoxCollider2D != null)
                                {
                                    myBoxCollider2D.size = new Vector2(.64f, .24f);
                                    myBoxCollider2D.offset = new Vector2(0, .04f);
                                }

                                childBoxCollider2D.size = new Vector2(.56f, .64f);
                                childBoxCollider2D.offset = new Vector2(0, 0f);
                                break;
                            case "Long":

                                if (myBoxCollider2D != null)
                                {
                                    myBoxCollider2D.size = new Vector2(.4f, .28f);
                                    myBoxCollider2D.offset = new Vector2(0, -.18f);
                                }
                                childBoxCollider2D.size = new Vector2(.56f, 1);
                                childBoxCollider2D.offset = new Vector2(0, -.08f);
                                break;
                            case "Huge":

                                if (myBoxCollider2D != null)
                                {
                                    myBoxCollider2D.size = new Vector2(1.04f, .68f);
                                    myBoxCollider2D.offset = new Vector2(0, .02f);
                                }
                                childBoxCollider2D.size = new Vector2(1.12f, 1.12f);
                                childBoxCollider2D.offset = new Vector2(0, 0f);

                                Vector3 myZ = new Vector3(myObjectReal1.transform.position.x, myObjectReal1.transform.position.y, -2 + (((myObjectReal1.transform.position.y + .4f) * 100) / 100000));
                                myObjectReal1.transform.position = myZ;
                                myObjectReal1.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -.000001f);
                                break;
                            case "InPrefab":
                                break;
                            default:
                                if (myBoxCollider2D != null)
                                {
                                    myBoxCollider2D.size = new Vector2(.4f, .28f);
                                    myBoxCollider2D.offset = new Vector2(0, .06f);
                                }
                                childBoxCollider2D.size = new Vector2(.56f, .56f);
                                childBoxCollider2D.offset = new Vector2(0, 0f);
                                break;
                        }
                    }
                }
                catch { }

                #region Adjust AttachedToWall and nearAttachedObject tiles
                // Marks isNearAttachedObject on the object's own tile and on the two tiles on the
                // side opposite its facing. For W these are the tiles at +.64 and +1.28 on x, and
                // for N the tiles at -.64 and -1.28 on y.
                if (myObjectReal1.attachedToWall == true)
                {
                    gc.tileInfo.GetTileData(myObjectReal1.tr.position);

                    gc.tileInfo.GetTileData(myObjectReal1.tr.position).isNearAttachedObject = true;
                    if (curSpriteDirection == "W")
                    {
                        gc.tileInfo.GetTileData(new Vector2(myObjectReal1.tr.position.x + .64f, myObjectReal1.tr.position.y)).isNearAttachedObject = true;
                        gc.tileInfo.GetTileData(new Vector2(myObjectReal1.tr.position.x + 1.28f, myObjectReal1.tr.position.y)).isNearAttachedObject = true;
                    }
                    else if (curSpriteDirection == "E")
                    {
                        gc.tileInfo.GetTileData(new Vector2(myObjectReal1.tr.position.x - .64f, myObjectReal1.tr.position.y)).isNearAttachedObject = true;
                        gc.tileInfo.GetTileData(new Vector2(myObjectReal1.tr.position.x - 1.28f, myObjectReal1.tr.position.y)).isNearAttachedObject = true;
                    }
                    else if (curSpriteDirection == "S")
                    {
                        gc.tileInfo.GetTileData(new Vector2(myObjectReal1.tr.position.x, myObjectReal1.tr.position.y + .64f)).isNearAttachedObject = true;
                        gc.tileInfo.GetTileData(new Vector2(myObjectReal1.tr.position.x, myObjectReal1.tr.position.y + 1.28f)).isNearAttachedObject = true;
                    }
                    else if (curSpriteDirection == "N")
                    {
                        gc.tileInfo.GetTileData(new Vector2(myObjectReal1.tr.position.x, myObjectReal1.tr.position.y - .64f)).isNearAttachedObject = true;
                        gc.tileInfo.GetTileData(new Vector2(myObjectReal1.tr.position.x, myObjectReal1.tr.position.y - 1.28f)).isNearAttachedObject = true;
                    }
                }
                #endregion

                // Objects with their own wall-shift setting run it on themselves. Other objects,
                // except doors, windows, their helpers, Counter and Bars, get shiftAmountS -.16
                // and move up by .16 when a wall lies below myPos; for example, y 1.92 becomes
                // 2.08. The wall test uses myPos, but the move applies to the current transform
                // position.
                if (myObjectReal1.shiftTowardWalls == true)
                {
                    myObjectReal1.ShiftTowardWalls();
                }
                else if (myObjectReal1.shiftTowardWallsExclusive == true)
                {
                    myObjectReal1.ShiftTowardWallsExclusive(curSpriteDirection);
                }
                else if (myObjectReal1.objectName != "Door" && myObjectReal1.objectName != "Window" && myObjectReal1.objectName != "DoorHelper" && myObjectReal1.objectName != "DoorHelper2" && myObjectReal1.objectName != "WindowHelper" && myObjectReal1.objectName != "Counter" && myObjectReal1.objectName != "Bars")
                {
                    myObjectReal1.shiftAmountS = -.16f;
                    try
                    {
                        if (tileInfo.GetTileData(new Vector2(myPos.x, myPos.y - .64f)).wallMaterialOriginal != wallMaterialType.None)
                        {
                            myObjectReal1.transform.position = new Vector3(myObjectReal1.transform.position.x, myObjectReal1.transform.position.y - myObjectReal1.shiftAmountS, myObjectReal1.transform.position.z);
                        }
                    }
                    catch { }
                }

                #region FourDirection images
                // Four-direction objects swap sprites instead of mirroring: objectName + "E", "W"
                // or "N", and the bare objectName for S. startingObjectSprite records that choice.
                // Outside streaming, E and W facings narrow the root collider to .32 x .28 and the
                // child collider to .4 x .56. Each value is assigned only when it differs.
                if (myObjectReal1.fourDirection == true)
                {
                    BoxCollider2D childBoxCollider2D = myObjectReal1.transform.GetChild(0).GetComponent<BoxCollider2D>();
                    if (curSpriteDirection == "E")
                    {
                        myObjectReal1.ChangeSprite(myObjectReal1.objectName + "E");
                        myObjectReal1.startingObjectSprite = myObjectReal1.objectName + "E";
                        if (!gc.streamingWorld)
                        {
                            if (myBoxCollider2D != null)
                            {
                                if (myBoxCollider2D.size != new Vector2(.32f, .28f))
                                {
                                    myBoxCollider2D.size = new Vector2(.32f, .28f);
                                }
                                if (myBoxCollider2D.offset != new Vector2(-0f, .06f))
                                {
                                    myBoxCollider2D.offset = new Vector2(-0f, .06f);
                                }
                            }

                            if (childBoxCollider2D.size != new Vector2(.4f, .56f))
                            {
                                childBoxCollider2D.size = new Vector2(.4f, .56f);
                            }
                            if (childBoxCollider2D.offset != new Vector2(0f, 0f))
                            {
                                childBoxCollider2D.offset = new Vector2(0f, 0f);
                            }
                        }
                    }
                    else if (curSpriteDirection == "W")
                    {
                        myObjectReal1.ChangeSprite(myObjectReal1.objectName + "W");
                        myObjectReal1.startingObjectSprite = myObjectReal1.objectName + "W";
                        if (!gc.streamingWorld)
                        {
                            if (myBoxCollider2D != null)
                            {
                                if (myBoxCollider2D.size != new Vector2(.32f, .28f))
                                {
                                    myBoxCollider2D.size = new Vector2(.32f, .28f);
                                }
                                if (myBoxCollider2D.offset != new Vector2(0f, .06f))
                                {
                                    myBoxCollider2D.offset = new Vector2(0f, .06f);
                                }
                            }

                            if (childBoxCollider2D.size != new Vector2(.4f, .56f))
                            {
                                childBoxCollider2D.size = new Vector2(.4f, .56f);
                            }
                            if (childBoxCollider2D.offset != new Vector2(0f, 0f))
                            {
                                childBoxCollider2D.offset = new Vector2(0f, 0f);
                            }
                        }
                    }
                    else if (curSpriteDirection == "N")
                    {
                        myObjectReal1.ChangeSprite(myObjectReal1.objectName + "N");
                        myObjectReal1.startingObjectSprite = myObjectReal1.objectName + "N";
                    }
                    else if (curSpriteDirection == "S")
                    {
                        myObjectReal1.ChangeSprite(myObjectReal1.objectName);
                        myObjectReal1.startingObjectSprite = myObjectReal1.objectName;
                    }
                }
                #endregion

                // Helper targets for Doors and Windows. The first helper sits one tile along the
                // facing. The second is offset .26 for N, 0 for S and .14 for E or W. Both copy
                // the object's z and stay at zero for any other direction. They are passed with
                // owner, chunk, facing, extraVar, collider and tilemapWalls to SpawnActions.
                Vector3 doorHelperTargetPos = Vector3.zero;
                Vector3 doorHelper2TargetPos = Vector3.zero;

                if (myObjectReal1.objectName == "Door" || myObjectReal1.objectName == "Window")
                {
                    switch (curSpriteDirection)
                    {
                        case "N":
                            doorHelperTargetPos = new Vector3(myPos.x, myPos.y + .64f, myObjectReal1.transform.position.z);
                            doorHelper2TargetPos = new Vector3(myPos.x, myPos.y + .26f, myObjectReal1.transform.position.z);
                            break;
                        case "S":
                            doorHelperTargetPos = new Vector3(myPos.x, myPos.y - .64f, myObjectReal1.transform.position.z);
                            doorHelper2TargetPos = new Vector3(myPos.x, myPos.y + .0f, myObjectReal1.transform.position.z);
                            break;
                        case "E":
                            doorHelperTargetPos = new Vector3(myPos.x + .64f, myPos.y, myObjectReal1.transform.position.z);
                            doorHelper2TargetPos = new Vector3(myPos.x + .14f, myPos.y, myObjectReal1.transform.position.z);
                            break;
                        case "W":
                            doorHelperTargetPos = new Vector3(myPos.x - .64f, myPos.y, myObjectReal1.transform.position.z);
                            doorHelper2TargetPos = new Vector3(myPos.x - .14f, myPos.y, myObjectReal1.transform.position.z);
                            break;
                    }
                }
                // Stored before SpawnActions runs, so the door and window setup sees the final
                // facing on the object.
                myObjectReal1.direction = curSpriteDirection;

                if (myObjectReal1.objectName == "Door")
                {
                    ((Door)myObjectReal1).SpawnActions(doorHelperTargetPos, doorHelper2TargetPos, spawner.ownedByID, spawner.startingChunk, curSpriteDirection, spawner.extraVar, myBoxCollider2D, tilemapWalls);
                }
                else if (myObjectReal1.objectName == "Window")
                {
                    ((Window)myObjectReal1).SpawnActions(doorHelperTargetPos, doorHelper2TargetPos, spawner.ownedByID, spawner.startingChunk, curSpriteDirection, spawner.extraVar, myBoxCollider2D, tilemapWalls);
                }

                #region Configure floors to avoid drawing sprite under floor)
                // In streaming worlds the renderer moves to the "Floors" sorting layer when
                // AdjustZ chose the fixed floor depth earlier in this call. Outside streaming, any
                // object other than a door or window whose sprite height, times 100 and truncated,
                // equals 79 moves up .08, and its collider offset moves down .08. For example, a
                // height of .795 gives 79. The collider must be non-null in that case.
                if (myObjectReal1.spr != null)
                {

                    if (gc.streamingWorld)
                    {
                        if (sortingLayerNameFloors)
                        {
                            myObjectReal1.spr.GetComponent<Renderer>().sortingLayerName = "Floors";
                        }
                    }
                    else
                    {
                        if (myObjectReal1.objectName != "Door" && myObjectReal1.objectName != "Window")
                        {
                            if ((int)(myObjectReal1.spr.GetBounds().size.y * 100) == 79)
                            {
                                myObjectReal1.tr.position = new Vector3(myObjectReal1.tr.position.x, myObjectReal1.tr.position.y + .08f, myObjectReal1.tr.position.z);
                                myBoxCollider2D.offset = new Vector2(myBoxCollider2D.offset.x, myBoxCollider2D.offset.y - .08f);
                            }
                        }
                    }
                }
                #endregion
                // Objects that block view go to layer 8.
                if (myObjectReal1.blocksView)
                {
                    myObjectReal1.gameObject.layer = 8;
                }

                // In multiplayer, the starting collider and child sprite values are recorded on
                // the object first. The server then network-spawns objects that are not simple,
                // except in HomeBase levels, and pooled instances use their NetworkIdentity
                // assetId. The next branch is skipped only for a non-server peer with a simple
                // object in a streaming world. Any other case that reaches it flags the object
                // removeClientVersion and queues it in objectRealListTemp when clientControlling
                // is false.
                if (gc.multiplayerMode == true)
                {
                    if (myBoxCollider2D != null)
                    {
                        myObjectReal1.startingBoxColliderSize = myBoxCollider2D.size;
                        myObjectReal1.startingBoxColliderOffset = myBoxCollider2D.offset;
                    }

                    if (myObjectReal1.transform.childCount > 0)
                    {
                        myObjectReal1.startingObjectSpritePosition = myObjectReal1.transform.GetChild(0).transform.localPosition;

                        if (myObjectReal1.transform.GetChild(0).GetComponent<BoxCollider2D>() != null)
                        {
                            myObjectReal1.startingSpriteBoxColliderSize = myObjectReal1.transform.GetChild(0).GetComponent<BoxCollider2D>().size;
                            myObjectReal1.startingSpriteBoxColliderOffset = myObjectReal1.transform.GetChild(0).GetComponent<BoxCollider2D>().offset;
                        }
                    }

                    if (gc.serverPlayer && !myObjectReal1.simpleObject)
                    {
                        if (gc.levelType != "HomeBase")
                        {
                            if (gc.objectPools)
                            {
                                NetworkServer.Spawn(curObjectGameObject, curObjectGameObject.GetComponent<NetworkIdentity>().assetId);
                            }
                            else
                            {
                                NetworkServer.Spawn(curObjectGameObject);
                            }
                        }
                    }
                    else if (gc.serverPlayer || !myObjectReal1.simpleObject || !gc.streamingWorld)
                    {
                        if (gc.clientControlling == false)
                        {
                            myObjectReal1.removeClientVersion = true;
                            gc.objectRealListTemp.Add(myObjectReal1);
                        }
                    }
                }
            }
        }
        // Reached by every path that does not return early, including maxCount refusals and "No"
        // decisions.
        spawner.spawned = true;
    }

    /// <summary>
    /// Depth grows with y as -2 + y / 1000. beneathPlayer first adds 1.28 to y. A floor object that
    /// is not on the shadow layer gets a fixed -.3 and sets sortingLayerNameFloors to true. A floor
    /// object on the shadow layer uses the plain formula. Example: y 3.2 gives -1.9968, or -1.99552
    /// when beneathPlayer is set. The flag is never cleared here.
    /// </summary>
    public float AdjustZ(Vector2 myPos, bool onFloor, bool onShadowLayer, bool beneathPlayer)
    {
        float z = 0;
        try
        {
            if (beneathPlayer)
            {
                z = -2 + (((myPos.y + 1.28f) * 100) / 100000);
            }
            else if (!onFloor)
            {
                z = -2 + (((myPos.y) * 100) / 100000);
            }
            else if (!onShadowLayer)
            {
                sortingLayerNameFloors = true;
                z = -.3f;
            }
            else
            {
                z = -2 + (((myPos.y) * 100) / 100000);
            }
        }
        catch
        {
        }
        return z;
    }
}
