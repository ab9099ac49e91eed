/*
 * Tears down a streamed map chunk and helps place objects against nearby walls. ShiftTowardWalls
 * probes the four tiles 0.64 units away and nudges a position by per-object amounts wherever a
 * wall is found. DestroyChunk is a coroutine that unloads one chunk across several frames. It
 * releases the chunk's objects, items, lights, tilemaps, tile arrays, world-grid cells, leashes
 * and chunk object into their pools. It publishes the chunk being destroyed through
 * destroyingChunk and destroyingChunkReal until it finishes, then pops the head of
 * destroyChunkQueue and destroyChunkQueueTempPos.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class StreamingWorld : MonoBehaviour
{
	/// <summary>
	/// Returns myObjectLocation adjusted for walls on up to four sides, using the shift amounts
	/// stored for objectName in gc.objectVars.objectVarDic. The checks run in the order north,
	/// south, west, east, and each probe uses the position left by the earlier ones. For example,
	/// with a wall only to the north and the default 0.24, a point at y = 1.0 is probed at y = 1.64
	/// and becomes y = 1.24; the south probe then looks at y = 0.60.
	/// </summary>
	public Vector2 ShiftTowardWalls(string objectName, Vector2 myObjectLocation)
	{
        // The objectName lookup has no try around it, so an unknown name throws here before any
        // probing is done.
        ObjectVar objectVar = gc.objectVars.objectVarDic[objectName];
        // A shift amount of exactly zero is treated as unset and replaced with a default. An
        // object therefore cannot use a zero shift on any side.
        if (objectVar.shiftAmountN == 0f)
        {
            objectVar.shiftAmountN = 0.24f;
        }
        if (objectVar.shiftAmountS == 0f)
        {
            // The default south amount is negative and is subtracted below. With a wall to the
            // south, y = 1.0 therefore becomes 1.0 - (-0.16) = 1.16.
            objectVar.shiftAmountS = -0.16f;
        }
        if (objectVar.shiftAmountEW == 0f)
        {
            objectVar.shiftAmountEW = 0.12f;
        }
        // Any exception from the tile lookup is swallowed, and that side is simply left unshifted.
        try
        {
            // A wallMaterial other than 0 counts as a wall.
            if (gc.tileInfo.GetTileData(new Vector2(myObjectLocation.x, myObjectLocation.y + 0.64f)).wallMaterial != 0)
            {
                myObjectLocation = new Vector3(myObjectLocation.x, myObjectLocation.y + objectVar.shiftAmountN);
            }
        }
        catch { }
        try
        {
            if (gc.tileInfo.GetTileData(new Vector2(myObjectLocation.x, myObjectLocation.y - 0.64f)).wallMaterial != 0)
            {
                myObjectLocation = new Vector3(myObjectLocation.x, myObjectLocation.y - objectVar.shiftAmountS);
            }
        }
        catch { }
        try
        {
            // The west and east probes share shiftAmountEW. West subtracts it from x and east adds
            // it, so a positive amount moves toward whichever side has the wall.
            if (gc.tileInfo.GetTileData(new Vector2(myObjectLocation.x - 0.64f, myObjectLocation.y)).wallMaterial != 0)
            {
                myObjectLocation = new Vector3(myObjectLocation.x - objectVar.shiftAmountEW, myObjectLocation.y);
            }
        }
        catch { }
        try
        {
            if (gc.tileInfo.GetTileData(new Vector2(myObjectLocation.x + 0.64f, myObjectLocation.y)).wallMaterial != 0)
            {
                myObjectLocation = new Vector3(myObjectLocation.x + objectVar.shiftAmountEW, myObjectLocation.y);
            }
        }
        catch { }
        return myObjectLocation;

	}
    
    /// <summary>
    /// Coroutine that unloads myChunk over several frames. origX and origY are used only to fill
    /// destroyingChunk. Several steps read the StreamingTilemaps entry whose chunk is myChunk, so
    /// the chunk must still be listed in tilemaps when this starts.
    /// </summary>
    public IEnumerator DestroyChunk(Chunk myChunk, int origX, int origY)
    {
        Debug.Log("DC: " + myChunk.chunkX + ", " + myChunk.chunkY + " - " + myChunk.chunkID + " - " + myChunk.shape + " - " + Time.timeSinceLevelLoad);
        // These two fields stay set while the teardown is spread across frames. The final step
        // resets them to the (-99999, -99999) sentinel and null.
        destroyingChunk = new Vector2(origX, origY);
        destroyingChunkReal = myChunk;
        TileData[,] tileArray = null;
        tk2dTileMap wallsMap = null;
        tk2dTileMap wallTopsMap = null;
        tk2dTileMap floorsMap = null;
        tk2dTileMap floors2Map = null;
        tk2dTileMap floors3Map = null;
        tk2dTileMap floors4Map = null;
        tk2dTileMap liquidMap = null;
        tk2dTileMap shadowsMap = null;
        // Objects that started in this chunk get their SecurityCam particles removed and their
        // temporary light recycled. Each step has its own try, so a failure is logged and the loop
        // goes on to the next object.
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            if (gc.objectRealList[i].startingChunk == myChunk.chunkID)
            {
                try
                {
                    if (gc.objectRealList[i].objectName == "SecurityCam")
                    {
                        gc.objectRealList[i].GetComponent<SecurityCam>().RemoveAllParticles();
                    }
                }
                catch
                {
                    Debug.LogError("Error Removing SecurityCam Particles : " + gc.objectRealList[i]);
                }
                try
                {
                    if (gc.objectRealList[i].lightTemp != null)
                    {
                        gc.objectRealList[i].lightTemp.RecycleMe();
                    }
                }
                catch
                {
                    Debug.LogError("Error Removing LightTemp on: " + gc.objectRealList[i]);
                }
            }
        }
        // Agents, objects and items are only handled on the server player. The wall pool reset
        // below runs for everyone. Each pool reset is followed by a yield, so the work is split
        // over separate frames.
        if (gc.serverPlayer)
        {
            gc.poolsScene.ResetPoolAgentChunk(myChunk.chunkID);
            yield return null;
        }
        gc.poolsScene.ResetPoolChunk(myChunk.wallsListReal);
        yield return null;
        if (gc.serverPlayer)
        {
            gc.poolsScene.ResetPoolObjectRealChunk(myChunk.chunkID);
            yield return null;
            // Items are matched by the chunkID of the tile under their current position, not by
            // where they started. They are gathered first and removed afterwards, because removing
            // from gc.itemList inside the scan would shift the indices being iterated.
            List<Item> chunkItems = new List<Item>();
            for (int j = 0; j < gc.itemList.Count; j++)
            {
                Item item = gc.itemList[j];
                if (gc.tileInfo.GetTileData(item.tr.position).chunkID == myChunk.chunkID)
                {
                    chunkItems.Add(item);
                }
            }
            for (int k = 0; k < chunkItems.Count; k++)
            {
                Item chunkItem = chunkItems[k];
                // Every matched item is flagged as out of view. Quest items and items marked
                // destroyAtLevelEnd are then left in all lists.
                chunkItem.streamingOutOfView = true;
                if (!chunkItem.invItem.questItem && !chunkItem.invItem.destroyAtLevelEnd)
                {
                    // Removal from playfieldObjectDic and DestroyMe are each guarded, so a failure
                    // in either still lets the item be dropped from the four collections below.
                    try
                    {
                        gc.playfieldObjectDic.Remove(chunkItem.UID);
                    }
                    catch { }
                    try
                    {
                        chunkItem.DestroyMe();
                    }
                    catch { }
                    gc.itemList.Remove(chunkItem);
                    gc.moneyList.Remove(chunkItem);
                    gc.weaponList.Remove(chunkItem);
                    gc.itemDic.Remove(chunkItem.itemID);
                }
            }
        }
        // Chunk lights are gathered here and removed from the global lists only after both scans.
        // This keeps the indices l and m valid while the loops run.
        List<LightReal> chunkLights = new List<LightReal>();
        List<LightReal> chunkAmbientLights = new List<LightReal>();
        for (int l = 0; l < gc.lightRealsList.Count; l++)
        {
            try
            {
                // Every light from this chunk goes into chunkLights, even one kept active because
                // of StreamingDontDisappear. Such a light is still dropped from gc.lightRealsList
                // below. An exception anywhere in this body skips the light entirely, so it stays
                // in the global list.
                if (gc.lightRealsList[l].startingChunk == myChunk.chunkID)
                {
                    chunkLights.Add(gc.lightRealsList[l]);
                    if (gc.lightRealsList[l].gameObject.activeSelf)
                    {
                        bool recycleLight = true;
                        PlayfieldObject parentObject = gc.lightRealsList[l].tr.parent.GetComponent<PlayfieldObject>();
                        // A light whose parent PlayfieldObject reports
                        // StreamingDontDisappear(false) as true stays active and parented.
                        if (parentObject != null && parentObject.StreamingDontDisappear(false))
                        {
                            recycleLight = false;
                        }
                        if (recycleLight)
                        {
                            // Lights come from two pools. A plain LightReal is also detached from
                            // its owner and reparented under gc.lightsNest. An isLightReal2 light
                            // keeps its parent.
                            if (!gc.lightRealsList[l].isLightReal2)
                            {
                                // Returning a pooled object always follows this pattern in this
                                // method: move the object to the tail of its pool list and
                                // decrement the matching iterator by one.
                                lightRealIterator--;
                                gc.lightRealsList[l].RevertAllVars();
                                gc.lightRealsList[l].tr.parent.GetComponent<PlayfieldObject>().lightReal = null;
                                gc.lightRealsList[l].tr.SetParent(gc.lightsNest.transform);
                                lightRealList.Remove(gc.lightRealsList[l].gameObject);
                                lightRealList.Insert(lightRealList.Count, gc.lightRealsList[l].gameObject);
                            }
                            else
                            {
                                lightReal2Iterator--;
                                gc.lightRealsList[l].RevertAllVars();
                                lightReal2List.Remove(gc.lightRealsList[l].gameObject);
                                lightReal2List.Insert(lightReal2List.Count, gc.lightRealsList[l].gameObject);
                            }
                            gc.lightRealsList[l].gameObject.SetActive(false);
                        }
                    }
                }
            }
            catch { }
        }
        // Ambient lights are recycled with no StreamingDontDisappear check. They are added to
        // chunkAmbientLights before the try, so one that throws is still removed from
        // gc.lightRealsAmbientList.
        for (int m = 0; m < gc.lightRealsAmbientList.Count; m++)
        {
            if (gc.lightRealsAmbientList[m].startingChunk == myChunk.chunkID)
            {
                chunkAmbientLights.Add(gc.lightRealsAmbientList[m]);
                try
                {
                    if (gc.lightRealsAmbientList[m].gameObject.activeSelf)
                    {
                        if (!gc.lightRealsAmbientList[m].isLightReal2)
                        {
                            lightRealIterator--;
                            gc.lightRealsAmbientList[m].RevertAllVars();
                            gc.lightRealsAmbientList[m].tr.parent.GetComponent<PlayfieldObject>().lightReal = null;
                            gc.lightRealsAmbientList[m].tr.SetParent(gc.lightsNest.transform);
                            lightRealList.Remove(gc.lightRealsAmbientList[m].gameObject);
                            lightRealList.Insert(lightRealList.Count, gc.lightRealsAmbientList[m].gameObject);
                        }
                        else
                        {
                            lightReal2Iterator--;
                            gc.lightRealsAmbientList[m].RevertAllVars();
                            lightReal2List.Remove(gc.lightRealsAmbientList[m].gameObject);
                            lightReal2List.Insert(lightReal2List.Count, gc.lightRealsAmbientList[m].gameObject);
                        }
                        gc.lightRealsAmbientList[m].gameObject.SetActive(false);
                    }
                }
                catch { }
            }
        }
        for (int n = 0; n < chunkLights.Count; n++)
        {
            gc.lightRealsList.Remove(chunkLights[n]);
        }
        for (int ambientIndex = 0; ambientIndex < chunkAmbientLights.Count; ambientIndex++)
        {
            gc.lightRealsAmbientList.Remove(chunkAmbientLights[ambientIndex]);
        }
        // Both loaded flags are cleared and the chunk leaves chunksLoaded before its tilemaps are
        // dismantled.
        myChunk.streamingLoaded = false;
        myChunk.streamingLoaded2 = false;
        chunksLoaded.Remove(myChunk);
        StreamingTilemaps streamingTilemaps = null;
        // Takes the first tilemap set whose chunk is myChunk. Its chunkID, world position, shape
        // and rotation drive the remaining steps.
        for (int tilemapIndex = 0; tilemapIndex < tilemaps.Count; tilemapIndex++)
        {
            if (tilemaps[tilemapIndex].chunk == myChunk)
            {
                streamingTilemaps = tilemaps[tilemapIndex];
                break;
            }
        }
        // In multiplayer, the server tells clients which chunk was destroyed by passing its ID and
        // world position.
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            gc.playerAgent.objectMult.CallRpcStreamingDestroyedChunk(myChunk.chunkID, myChunk.worldChunkPos);
        }
        // A chunk can own entries in four tilemap collections. Each collection is filtered by
        // chunkID into its own list before anything is removed.
        List<StreamingTilemaps> normalTilemaps = new List<StreamingTilemaps>();
        List<StreamingTilemaps> largeTilemaps = new List<StreamingTilemaps>();
        List<StreamingTilemaps> long0Tilemaps = new List<StreamingTilemaps>();
        List<StreamingTilemaps> long1Tilemaps = new List<StreamingTilemaps>();
        for (int normalIndex = 0; normalIndex < tilemaps.Count; normalIndex++)
        {
            if (tilemaps[normalIndex].chunkID == streamingTilemaps.chunkID)
            {
                normalTilemaps.Add(tilemaps[normalIndex]);
            }
        }
        for (int largeIndex = 0; largeIndex < tilemapsLarge.Count; largeIndex++)
        {
            if (tilemapsLarge[largeIndex].chunkID == streamingTilemaps.chunkID)
            {
                largeTilemaps.Add(tilemapsLarge[largeIndex]);
            }
        }
        for (int long0Index = 0; long0Index < tilemapsLong0.Count; long0Index++)
        {
            if (tilemapsLong0[long0Index].chunkID == streamingTilemaps.chunkID)
            {
                long0Tilemaps.Add(tilemapsLong0[long0Index]);
            }
        }
        for (int long1Index = 0; long1Index < tilemapsLong1.Count; long1Index++)
        {
            if (tilemapsLong1[long1Index].chunkID == streamingTilemaps.chunkID)
            {
                long1Tilemaps.Add(tilemapsLong1[long1Index]);
            }
        }
        // First pass for each removed normal tilemap set: every set still in tilemaps drops its
        // link in any of the eight directions that points at it, and the matching has-flag is
        // cleared. The scan includes the sets being removed, because they are only taken out of
        // tilemaps at the end of this iteration.
        for (int removed = 0; removed < normalTilemaps.Count; removed++)
        {
            for (int other = 0; other < tilemaps.Count; other++)
            {
                if (tilemaps[other].tilemapsE == normalTilemaps[removed])
                {
                    tilemaps[other].tilemapsE = null;
                    tilemaps[other].hasTilemapsE = false;
                }
                if (tilemaps[other].tilemapsW == normalTilemaps[removed])
                {
                    tilemaps[other].tilemapsW = null;
                    tilemaps[other].hasTilemapsW = false;
                }
                if (tilemaps[other].tilemapsN == normalTilemaps[removed])
                {
                    tilemaps[other].tilemapsN = null;
                    tilemaps[other].hasTilemapsN = false;
                }
                if (tilemaps[other].tilemapsS == normalTilemaps[removed])
                {
                    tilemaps[other].tilemapsS = null;
                    tilemaps[other].hasTilemapsS = false;
                }
                if (tilemaps[other].tilemapsNE == normalTilemaps[removed])
                {
                    tilemaps[other].tilemapsNE = null;
                    tilemaps[other].hasTilemapsNE = false;
                }
                if (tilemaps[other].tilemapsSE == normalTilemaps[removed])
                {
                    tilemaps[other].tilemapsSE = null;
                    tilemaps[other].hasTilemapsSE = false;
                }
                if (tilemaps[other].tilemapsNW == normalTilemaps[removed])
                {
                    tilemaps[other].tilemapsNW = null;
                    tilemaps[other].hasTilemapsNW = false;
                }
                if (tilemaps[other].tilemapsSW == normalTilemaps[removed])
                {
                    tilemaps[other].tilemapsSW = null;
                    tilemaps[other].hasTilemapsSW = false;
                }
            }
            // Each streaming object hides the render data of its eight named child tile maps and
            // goes back to the normal tilemap pool. Find assumes every child name exists.
            for (int objIndex = 0; objIndex < normalTilemaps[removed].tilemapStreamingObjects.Count; objIndex++)
            {
                GameObject tilemapObject = normalTilemaps[removed].tilemapStreamingObjects[objIndex];
                tilemapObject.transform.Find("TileMapWalls").GetComponent<tk2dTileMap>().renderData.SetActive(false);
                tilemapObject.transform.Find("TileMapWallTops").GetComponent<tk2dTileMap>().renderData.SetActive(false);
                tilemapObject.transform.Find("TileMapFloors").GetComponent<tk2dTileMap>().renderData.SetActive(false);
                tilemapObject.transform.Find("TileMapFloors2").GetComponent<tk2dTileMap>().renderData.SetActive(false);
                tilemapObject.transform.Find("TileMapFloors3").GetComponent<tk2dTileMap>().renderData.SetActive(false);
                tilemapObject.transform.Find("TileMapFloors4").GetComponent<tk2dTileMap>().renderData.SetActive(false);
                tilemapObject.transform.Find("TileMapLiquid").GetComponent<tk2dTileMap>().renderData.SetActive(false);
                tilemapObject.transform.Find("TileMapShadows").GetComponent<tk2dTileMap>().renderData.SetActive(false);
                tilemapNormalList.Remove(tilemapObject);
                tilemapNormalList.Insert(tilemapNormalList.Count, tilemapObject);
                tilemapObject.SetActive(false);
                tilemapNormalIterator--;
            }
            tilemaps.Remove(normalTilemaps[removed]);
            // Removed normal sets are kept in removedTilemaps. Their tk2dTileMap references are
            // still used by the clearing loop further down.
            removedTilemaps.Add(normalTilemaps[removed]);
        }
        // Large and long tilemap sets have no neighbour links or render data to hide here. They
        // only return their objects to the matching pool.
        for (int largeRemoved = 0; largeRemoved < largeTilemaps.Count; largeRemoved++)
        {
            for (int objIndex = 0; objIndex < largeTilemaps[largeRemoved].tilemapStreamingObjects.Count; objIndex++)
            {
                GameObject largeObject = largeTilemaps[largeRemoved].tilemapStreamingObjects[objIndex];
                tilemapLargeList.Remove(largeObject);
                tilemapLargeList.Insert(tilemapLargeList.Count, largeObject);
                largeObject.SetActive(false);
                tilemapLargeIterator--;
            }
            tilemapsLarge.Remove(largeTilemaps[largeRemoved]);
        }
        for (int long0Removed = 0; long0Removed < long0Tilemaps.Count; long0Removed++)
        {
            for (int objIndex = 0; objIndex < long0Tilemaps[long0Removed].tilemapStreamingObjects.Count; objIndex++)
            {
                GameObject long0Object = long0Tilemaps[long0Removed].tilemapStreamingObjects[objIndex];
                tilemapLong0List.Remove(long0Object);
                tilemapLong0List.Insert(tilemapLong0List.Count, long0Object);
                long0Object.SetActive(false);
                tilemapLong0Iterator--;
            }
            tilemapsLong0.Remove(long0Tilemaps[long0Removed]);
        }
        for (int long1Removed = 0; long1Removed < long1Tilemaps.Count; long1Removed++)
        {
            for (int objIndex = 0; objIndex < long1Tilemaps[long1Removed].tilemapStreamingObjects.Count; objIndex++)
            {
                GameObject long1Object = long1Tilemaps[long1Removed].tilemapStreamingObjects[objIndex];
                tilemapLong1List.Remove(long1Object);
                tilemapLong1List.Insert(tilemapLong1List.Count, long1Object);
                long1Object.SetActive(false);
                tilemapLong1Iterator--;
            }
            tilemapsLong1.Remove(long1Tilemaps[long1Removed]);
        }
        // Tile arrays for the chunk are reset with RevertAllVars and returned to tileArrayPool.
        // The same gather-then-remove pattern is used so tileArrays is not changed while it is
        // scanned.
        List<StreamingTileArray> chunkTileArrays = new List<StreamingTileArray>();
        for (int arrayIndex = 0; arrayIndex < tileArrays.Count; arrayIndex++)
        {
            if (tileArrays[arrayIndex].chunkID == streamingTilemaps.chunkID)
            {
                chunkTileArrays.Add(tileArrays[arrayIndex]);
            }
        }
        for (int arrayIndex = 0; arrayIndex < chunkTileArrays.Count; arrayIndex++)
        {
            chunkTileArrays[arrayIndex].RevertAllVars();
            tileArrayPool.Remove(chunkTileArrays[arrayIndex]);
            tileArrayPool.Insert(tileArrayPool.Count, chunkTileArrays[arrayIndex]);
            streamingTileArrayPoolIterator--;
            tileArrays.Remove(chunkTileArrays[arrayIndex]);
        }
        // Converts the chunk coordinates into indices for the worldChunks grid and stores that
        // cell in curWorldChunk. Its chunkCorner says which cell of a multi-cell chunk this one
        // is.
        int worldX = GetWorldChunkPos(myChunk.chunkX);
        int worldY = GetWorldChunkPos(myChunk.chunkY);
        curWorldChunk = worldChunks[worldX, worldY];
        // Frees the chunk's own grid position. Shapes 5 and 6 cover more than one cell, so their
        // other cells are freed as well.
        worldChunkPositions.Remove(streamingTilemaps.worldChunkPos);
        // Shape 5 covers two cells. With chunkRotate 0 the second cell is on the y axis; otherwise
        // it is on the x axis. chunkCorner 0 or 1 picks the direction, and other corner values
        // remove nothing more.
        if (streamingTilemaps.chunkShape == 5)
        {
            if (streamingTilemaps.chunkRotate == 0)
            {
                if (curWorldChunk.chunkCorner == 0)
                {
                    worldChunkPositions.Remove(new Vector2(worldX, worldY + 1));
                }
                else if (curWorldChunk.chunkCorner == 1)
                {
                    worldChunkPositions.Remove(new Vector2(worldX, worldY - 1));
                }
            }
            else if (curWorldChunk.chunkCorner == 0)
            {
                worldChunkPositions.Remove(new Vector2(worldX + 1, worldY));
            }
            else if (curWorldChunk.chunkCorner == 1)
            {
                worldChunkPositions.Remove(new Vector2(worldX - 1, worldY));
            }
        }
        else if (streamingTilemaps.chunkShape == 6)
        {
            if (curWorldChunk.chunkCorner == 0)
            {
                worldChunkPositions.Remove(new Vector2(worldX + 1, worldY));
                worldChunkPositions.Remove(new Vector2(worldX, worldY + 1));
                worldChunkPositions.Remove(new Vector2(worldX + 1, worldY + 1));
            }
            else if (curWorldChunk.chunkCorner == 1)
            {
                worldChunkPositions.Remove(new Vector2(worldX - 1, worldY));
                worldChunkPositions.Remove(new Vector2(worldX - 1, worldY + 1));
                worldChunkPositions.Remove(new Vector2(worldX, worldY + 1));
            }
            else if (curWorldChunk.chunkCorner == 2)
            {
                worldChunkPositions.Remove(new Vector2(worldX, worldY - 1));
                worldChunkPositions.Remove(new Vector2(worldX + 1, worldY - 1));
                worldChunkPositions.Remove(new Vector2(worldX + 1, worldY));
            }
            else if (curWorldChunk.chunkCorner == 3)
            {
                worldChunkPositions.Remove(new Vector2(worldX - 1, worldY - 1));
                worldChunkPositions.Remove(new Vector2(worldX, worldY - 1));
                worldChunkPositions.Remove(new Vector2(worldX - 1, worldY));
            }
        }
        // Empties each removed normal set: tile data is reverted and every layer is set to -1. A
        // cell is only written when it is not already -1.
        for (int clearIndex = 0; clearIndex < normalTilemaps.Count; clearIndex++)
        {
            tileArray = normalTilemaps[clearIndex].streamingTileArray.tileArray;
            wallsMap = normalTilemaps[clearIndex].tilemapWalls;
            wallTopsMap = normalTilemaps[clearIndex].tilemapWallTops;
            floorsMap = normalTilemaps[clearIndex].tilemapFloors;
            floors2Map = normalTilemaps[clearIndex].tilemapFloors2;
            floors3Map = normalTilemaps[clearIndex].tilemapFloors3;
            floors4Map = normalTilemaps[clearIndex].tilemapFloors4;
            liquidMap = normalTilemaps[clearIndex].tilemapLiquid;
            shadowsMap = normalTilemaps[clearIndex].tilemapShadows;
            // The tile data and the walls, floor and liquid layers cover 16x16 cells, matching the
            // indexing of tileArray.
            for (int x = 0; x < 16; x++)
            {
                for (int y = 0; y < 16; y++)
                {
                    gc.tileInfo.RevertTileData(tileArray[x, y]);
                    if (wallsMap.GetTile(x, y, 0) != -1)
                    {
                        wallsMap.SetTile(x, y, 0, -1);
                    }
                    if (floorsMap.GetTile(x, y, 0) != -1)
                    {
                        floorsMap.SetTile(x, y, 0, -1);
                    }
                    if (floors2Map.GetTile(x, y, 0) != -1)
                    {
                        floors2Map.SetTile(x, y, 0, -1);
                    }
                    if (floors3Map.GetTile(x, y, 0) != -1)
                    {
                        floors3Map.SetTile(x, y, 0, -1);
                    }
                    if (floors4Map.GetTile(x, y, 0) != -1)
                    {
                        floors4Map.SetTile(x, y, 0, -1);
                    }
                    if (liquidMap.GetTile(x, y, 0) != -1)
                    {
                        liquidMap.SetTile(x, y, 0, -1);
                    }
                }
            }
            // Wall tops and shadows cover an 18x18 area. Wall tops use layers 0 to 9, so each of
            // those layers is cleared in every cell.
            for (int x = 0; x < 18; x++)
            {
                for (int y = 0; y < 18; y++)
                {
                    if (wallTopsMap.GetTile(x, y, 0) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 0, -1);
                    }
                    if (wallTopsMap.GetTile(x, y, 1) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 1, -1);
                    }
                    if (wallTopsMap.GetTile(x, y, 2) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 2, -1);
                    }
                    if (wallTopsMap.GetTile(x, y, 3) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 3, -1);
                    }
                    if (wallTopsMap.GetTile(x, y, 4) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 4, -1);
                    }
                    if (wallTopsMap.GetTile(x, y, 5) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 5, -1);
                    }
                    if (wallTopsMap.GetTile(x, y, 6) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 6, -1);
                    }
                    if (wallTopsMap.GetTile(x, y, 7) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 7, -1);
                    }
                    if (wallTopsMap.GetTile(x, y, 8) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 8, -1);
                    }
                    if (wallTopsMap.GetTile(x, y, 9) != -1)
                    {
                        wallTopsMap.SetTile(x, y, 9, -1);
                    }
                    if (shadowsMap.GetTile(x, y, 0) != -1)
                    {
                        shadowsMap.SetTile(x, y, 0, -1);
                    }
                }
            }
        }
        // Up to four leash objects go back to leashList with the same move-to-tail-and-decrement
        // pattern. Each slot is then nulled so it cannot be returned twice.
        if (myChunk.chunkLeash1 != null)
        {
            leashList.Remove(myChunk.chunkLeash1);
            leashList.Insert(leashList.Count, myChunk.chunkLeash1);
            myChunk.chunkLeash1.SetActive(false);
            leashIterator--;
            myChunk.chunkLeash1 = null;
        }
        if (myChunk.chunkLeash2 != null)
        {
            leashList.Remove(myChunk.chunkLeash2);
            leashList.Insert(leashList.Count, myChunk.chunkLeash2);
            myChunk.chunkLeash2.SetActive(false);
            leashIterator--;
            myChunk.chunkLeash2 = null;
        }
        if (myChunk.chunkLeash3 != null)
        {
            leashList.Remove(myChunk.chunkLeash3);
            leashList.Insert(leashList.Count, myChunk.chunkLeash3);
            myChunk.chunkLeash3.SetActive(false);
            leashIterator--;
            myChunk.chunkLeash3 = null;
        }
        if (myChunk.chunkLeash4 != null)
        {
            leashList.Remove(myChunk.chunkLeash4);
            leashList.Insert(leashList.Count, myChunk.chunkLeash4);
            myChunk.chunkLeash4.SetActive(false);
            leashIterator--;
            myChunk.chunkLeash4 = null;
        }
        // The chunk's own GameObject is pooled and deactivated last. After this, myChunk should be
        // treated as free for reuse.
        chunkObjectList.Remove(myChunk.gameObject);
        chunkObjectList.Insert(chunkObjectList.Count, myChunk.gameObject);
        myChunk.gameObject.SetActive(false);
        chunkObjectIterator--;
        // buildList is replaced with a new empty list rather than cleared in place.
        buildList = new List<StreamingTilemaps>();
        // One more frame passes before the destroying markers are reset.
        yield return null;
        destroyingChunk = new Vector2(-99999f, -99999f);
        destroyingChunkReal = null;
        // Pops the head entry of both queues. This coroutine must therefore be run for the first
        // queued chunk, and the two queues must stay the same length and in the same order.
        destroyChunkQueue.RemoveAt(0);
        destroyChunkQueueTempPos.RemoveAt(0);
        yield break;
    }
}
