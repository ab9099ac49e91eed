/*
 * Chooses and writes wall-top, wall-border and floor tiles, and adjusts wall collider heights. It
 * works either on a single fixed tile array or, in a streaming world, on chunked tile arrays. In
 * streaming mode most methods pick their tile array and tilemap by the same priority:
 * curStreamingTileArray, then lastStreamingTileArray2, then lastStreamingTileArray, and otherwise
 * the streaming controller's curStreamingTilemaps. They then shift tilemap coordinates to (x + 1,
 * y - 1) before passing them through CorrectTile2. Several methods call GetEdgeMaps and afterwards
 * read the shared fields curNoArray, curMyTileArray and curMyStreamingTileArray, so that call has
 * to come first, and a set curNoArray makes them stop. Wall-top and border tiles are written as a
 * fixed base index plus the wallMaterialOffsetTop of the tile one row below, with each border kind
 * on its own tilemap layer; most errors are caught and sent to Debug.LogError rather than thrown.
 */
using UnityEngine;

public partial class TileInfo : MonoBehaviour
{
    /// <summary>
    /// Writes a wall-top tile to layer 0 and records tileNum on the matching TileData as
    /// wallTileBeforeOffsetTop, the value isWallFront later reads. The tile written is tileNum plus
    /// the wallMaterialOffsetTop of this.tileArray[x, y - 1]; for example, tileNum 3 over a
    /// below-tile offset of 100 writes tile 103. When dynamicWallTops is set, the tilemap write is
    /// skipped but the TileData is still updated. Any exception in the body is caught and logged
    /// with both the given and the local coordinates.
    /// </summary>
    public void setWallTop(int x, int y, int tileNum)
    {
        // tileX/tileY address the tilemap and localX/localY index a chunk's array; outside
        // streaming mode all four stay equal to the inputs.
        int tileX = x;
        int tileY = y;
        int localX = x;
        int localY = y;
        // If no lookup below succeeds, tileData stays null, and the write through it later throws
        // into the outer catch, which logs the failure.
        TileData tileData = null;
        // Only the GetEdgeMaps path replaces this with a chunk array; whichever array is held at
        // the end is stored in curTileArrayUnreachable.
        TileData[,] myTileArray = this.tileArray;
        // Set before the try block, so the flag stays true even when the method returns early or
        // fails.
        this.justSetWallTop = true;
        tk2dTileMap tilemap = this.tilemapWallTops;
        try
        {
            // The chunk-aware path runs only after loading completes; before that, the fixed
            // tilemapWallTops and this.tileArray are used with unshifted coordinates.
            if (this.gc.streamingWorld && this.gc.loadComplete)
            {
                // Fallback order for the target tilemap: the current chunk array, then
                // lastStreamingTileArray2, then lastStreamingTileArray, and otherwise the
                // controller's current tilemaps.
                tk2dTileMap streamingTilemap = this.gc.streamingWorldController.curStreamingTilemaps.tilemapWallTops;
                if (this.curStreamingTileArray != null)
                {
                    streamingTilemap = this.curStreamingTileArray.streamingTileMaps.tilemapWallTops;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingTilemap = this.lastStreamingTileArray2.streamingTileMaps.tilemapWallTops;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingTilemap = this.lastStreamingTileArray.streamingTileMaps.tilemapWallTops;
                        }
                    }
                }
                tilemap = streamingTilemap;
                // Tilemap coordinates are shifted by +1 in x and -1 in y before CorrectTile2; for
                // x = 5, y = 10, the values 6 and 9 are passed to CorrectTile2.
                tileX++;
                tileY--;
                tileX = this.CorrectTile2(tileX);
                tileY = this.CorrectTile2(tileY);
                localX = x;
                localY = y;
                // Array indices come from the unshifted x and y through CorrectTile, not
                // CorrectTile2, so they can differ from tileX/tileY.
                localX = this.CorrectTile(localX);
                localY = this.CorrectTile(localY);
                // A first guess taken from the fixed array, with any index error ignored. When
                // fewerWallTopStreamChecks is set, this guess is the TileData that gets written.
                try
                {
                    tileData = this.tileArray[x, y];
                }
                catch
                {
                }
                // With fewerWallTopStreamChecks set, the GetEdgeMaps lookup is skipped, and
                // myTileArray and tileData keep their values from the fixed array.
                if (!this.fewerWallTopStreamChecks)
                {
                    // Uses the same priority chain as above, but chooses the array and its
                    // tilemaps together so that GetEdgeMaps receives a matching pair.
                    StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
                    StreamingTileArray streamingTileArray = streamingTilemaps.streamingTileArray;
                    if (this.curStreamingTileArray != null)
                    {
                        streamingTileArray = this.curStreamingTileArray;
                        streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray2 != null)
                        {
                            streamingTileArray = this.lastStreamingTileArray2;
                            streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                        }
                        else
                        {
                            if (this.lastStreamingTileArray != null)
                            {
                                streamingTileArray = this.lastStreamingTileArray;
                                streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                            }
                        }
                    }
                    // Given the same (x + 1, y - 1) shift as the tilemap coordinates. The next
                    // lines read curNoArray and curMyTileArray, so this call has to come first.
                    this.GetEdgeMaps(x + 1, y - 1, streamingTilemaps, streamingTileArray);
                    // When no array is available, the method returns without writing any tile or
                    // TileData; justSetWallTop is already true.
                    if (this.curNoArray)
                    {
                        return;
                    }
                    myTileArray = this.curMyTileArray;
                    try
                    {
                        // An index error here returns silently through the inner catch, so nothing
                        // is logged for it.
                        tileData = myTileArray[localX, localY];
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            else
            {
                // In this branch tileX and tileY still equal x and y, so this reads the fixed
                // array at the given tile.
                tileData = this.tileArray[tileX, tileY];
            }
            if (!this.dynamicWallTops)
            {
                // The offset is read from this.tileArray even in streaming mode. At y = 0 the
                // index y - 1 is out of range, and the exception reaches the outer catch and is
                // logged.
                tilemap.SetTile(tileX, tileY, 0, tileNum + this.tileArray[x, y - 1].wallMaterialOffsetTop);
            }
            // Stores the raw tileNum, without the material offset added for the tilemap.
            tileData.wallTileBeforeOffsetTop = tileNum;
            // Reached only when every step above succeeded.
            this.curTileArrayUnreachable = myTileArray;
        }
        catch
        {
            // Logs the local coordinates too; outside streaming mode they equal x and y.
            Debug.LogError(string.Concat(new object[]
            {
                "Streaming ERR setWallTop: ",
                x,
                ", ",
                y,
                " - ",
                localX,
                ", ",
                localY,
                " - ",
                tileNum
            }));
        }
    }

    /// <summary>
    /// Uses the same tilemap selection and coordinate shift as setWallTop, but takes the material
    /// offset from this.tileArray[x, y] (the same row) instead of the row below. It records no
    /// wallTileBeforeOffsetTop, does not call GetEdgeMaps and catches nothing, so an index error
    /// reaches the caller. Example: tileNum 5 with an offset of 40 on (x, y) writes tile 45 to
    /// layer 0.
    /// </summary>
    public void setWallTopSameY(int x, int y, int tileNum)
    {
        int tileX = x;
        int tileY = y;
        // Set even when dynamicWallTops suppresses the tile write below.
        this.justSetWallTop = true;
        tk2dTileMap tilemap = this.tilemapWallTops;
        if (this.gc.streamingWorld && this.gc.loadComplete)
        {
            // Same fallback chain as setWallTop: the current chunk, then lastStreamingTileArray2,
            // then lastStreamingTileArray.
            tilemap = this.gc.streamingWorldController.curStreamingTilemaps.tilemapWallTops;
            if (this.curStreamingTileArray != null)
            {
                tilemap = this.curStreamingTileArray.streamingTileMaps.tilemapWallTops;
            }
            else
            {
                if (this.lastStreamingTileArray2 != null)
                {
                    tilemap = this.lastStreamingTileArray2.streamingTileMaps.tilemapWallTops;
                }
                else
                {
                    if (this.lastStreamingTileArray != null)
                    {
                        tilemap = this.lastStreamingTileArray.streamingTileMaps.tilemapWallTops;
                    }
                }
            }
            // Same (x + 1, y - 1) shift as setWallTop, applied only in streaming mode.
            tileX++;
            tileY--;
            tileX = this.CorrectTile2(tileX);
            tileY = this.CorrectTile2(tileY);
        }
        // With dynamicWallTops set, this method has no effect beyond setting justSetWallTop.
        if (!this.dynamicWallTops)
        {
            tilemap.SetTile(tileX, tileY, 0, tileNum + this.tileArray[x, y].wallMaterialOffsetTop);
        }
    }

    /// <summary>
    /// Draws or clears the north border on layer 1, and only when dynamicWallTops is set. The index
    /// is a base chosen by border type (All 0, M 1, ME 2, MW 3, E 4, W 5, EW 6) plus the
    /// wallMaterialOffsetTop of the array tile at (x, y - 1). For example, ME over an offset of 100
    /// gives 102. Border types missing from the switch leave the layer unchanged.
    /// </summary>
    public void setWallBorderN(int x, int y, borderType myType)
    {
        if (this.dynamicWallTops)
        {
            int tileX = x;
            int tileY = y;
            tk2dTileMap tilemap = this.tilemapWallTops;
            TileData[,] myTileArray = this.tileArray;
            // In streaming mode the tilemap and the tile array both come from one
            // StreamingTilemaps. The array is still indexed with the unshifted x and y - 1, while
            // the tilemap gets the shifted coordinates.
            if (this.gc.streamingWorld && this.gc.loadComplete)
            {
                StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
                if (this.curStreamingTileArray != null)
                {
                    streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                tilemap = streamingTilemaps.tilemapWallTops;
                myTileArray = streamingTilemaps.streamingTileArray.tileArray;
                // Same (x + 1, y - 1) shift and CorrectTile2 mapping as the wall-top methods.
                tileX++;
                tileY--;
                tileX = this.CorrectTile2(tileX);
                tileY = this.CorrectTile2(tileY);
            }
            try
            {
                // Each border kind owns its own layer so they can stack on one cell: N 1, S 2, E
                // 3, W 4, SideE 5, SideW 6, OverN 7, OverS 8. setWallTop uses layer 0.
                int layer = 1;
                switch (myType)
                {
                case borderType.None:
                    // Clearing writes -1, and only when the cell is not already -1, which avoids a
                    // redundant SetTile.
                    if (tilemap.GetTile(tileX, tileY, layer) != -1)
                    {
                        tilemap.SetTile(tileX, tileY, layer, -1);
                    }
                    break;
                case borderType.All:
                    // All has base 0, so the tile index is the material offset alone.
                    tilemap.SetTile(tileX, tileY, layer, myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.M:
                    tilemap.SetTile(tileX, tileY, layer, 1 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.ME:
                    tilemap.SetTile(tileX, tileY, layer, 2 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.MW:
                    tilemap.SetTile(tileX, tileY, layer, 3 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.E:
                    tilemap.SetTile(tileX, tileY, layer, 4 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.W:
                    tilemap.SetTile(tileX, tileY, layer, 5 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.EW:
                    tilemap.SetTile(tileX, tileY, layer, 6 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                }
            }
            catch
            {
                // Any exception, such as y = 0 making y - 1 out of range, is logged here and not
                // rethrown.
                Debug.LogError(string.Concat(new object[]
                {
                    "setWallBorderN Fail ",
                    x,
                    ", ",
                    y,
                    " - ",
                    myType
                }));
            }
        }
    }
    
    /// <summary>
    /// Same steps as setWallBorderN, but on layer 2 with bases 7 to 13 in the same order (All, M,
    /// ME, MW, E, W, EW). For example, All over offset 0 gives 7, and EW over offset 50 gives 63.
    /// </summary>
    public void setWallBorderS(int x, int y, borderType myType)
    {
        if (this.dynamicWallTops)
        {
            int tileX = x;
            int tileY = y;
            tk2dTileMap tilemap = this.tilemapWallTops;
            TileData[,] myTileArray = this.tileArray;
            // Streaming selection and shift match setWallBorderN, so the tilemap cell and the
            // array tile are chosen the same way.
            if (this.gc.streamingWorld && this.gc.loadComplete)
            {
                StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
                if (this.curStreamingTileArray != null)
                {
                    streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                tilemap = streamingTilemaps.tilemapWallTops;
                myTileArray = streamingTilemaps.streamingTileArray.tileArray;
                tileX++;
                tileY--;
                tileX = this.CorrectTile2(tileX);
                tileY = this.CorrectTile2(tileY);
            }
            try
            {
                // Layer 2 keeps south borders apart from the north borders on layer 1.
                int layer = 2;
                switch (myType)
                {
                case borderType.None:
                    if (tilemap.GetTile(tileX, tileY, layer) != -1)
                    {
                        tilemap.SetTile(tileX, tileY, layer, -1);
                    }
                    break;
                case borderType.All:
                    // Each south index is the matching north index plus 7.
                    tilemap.SetTile(tileX, tileY, layer, 7 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.M:
                    tilemap.SetTile(tileX, tileY, layer, 8 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.ME:
                    tilemap.SetTile(tileX, tileY, layer, 9 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.MW:
                    tilemap.SetTile(tileX, tileY, layer, 10 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.E:
                    tilemap.SetTile(tileX, tileY, layer, 11 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.W:
                    tilemap.SetTile(tileX, tileY, layer, 12 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.EW:
                    tilemap.SetTile(tileX, tileY, layer, 13 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                }
            }
            catch
            {
                // Failures are logged, not thrown, so a bad coordinate only produces this message.
                Debug.LogError(string.Concat(new object[]
                {
                    "setWallBorderS Fail ",
                    x,
                    ", ",
                    y,
                    " - ",
                    myType
                }));
            }
        }
    }
    
    /// <summary>
    /// Draws or clears the east border on layer 3, only when dynamicWallTops is set. Only None,
    /// MAll (14), MN (15) and MS (16) are handled; other border types change nothing. For example,
    /// MN over an offset of 100 gives 115.
    /// </summary>
    public void setWallBorderE(int x, int y, borderType myType)
    {
        if (this.dynamicWallTops)
        {
            int tileX = x;
            int tileY = y;
            tk2dTileMap tilemap = this.tilemapWallTops;
            TileData[,] myTileArray = this.tileArray;
            if (this.gc.streamingWorld && this.gc.loadComplete)
            {
                StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
                if (this.curStreamingTileArray != null)
                {
                    streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                tilemap = streamingTilemaps.tilemapWallTops;
                myTileArray = streamingTilemaps.streamingTileArray.tileArray;
                tileX++;
                tileY--;
                tileX = this.CorrectTile2(tileX);
                tileY = this.CorrectTile2(tileY);
            }
            try
            {
                // Layer 3 holds east borders only.
                int layer = 3;
                switch (myType)
                {
                // Same clear-if-set rule as the other border layers, with -1 as the empty value.
                case borderType.None:
                    if (tilemap.GetTile(tileX, tileY, layer) != -1)
                    {
                        tilemap.SetTile(tileX, tileY, layer, -1);
                    }
                    break;
                case borderType.MS:
                    // MS has the highest base in this group (16), above MN (15) and MAll (14).
                    tilemap.SetTile(tileX, tileY, layer, 16 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.MN:
                    tilemap.SetTile(tileX, tileY, layer, 15 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.MAll:
                    tilemap.SetTile(tileX, tileY, layer, 14 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                }
            }
            catch
            {
                // Failures are logged, not thrown.
                Debug.LogError(string.Concat(new object[]
                {
                    "setWallBorderE Fail ",
                    x,
                    ", ",
                    y,
                    " - ",
                    myType
                }));
            }
        }
    }

    /// <summary>
    /// Draws or clears the west border on layer 4, only when dynamicWallTops is set. It handles
    /// None, MAll (21), MN (22) and MS (23); for example, MS over an offset of 20 gives 43. Other
    /// border types leave the layer unchanged.
    /// </summary>
    public void setWallBorderW(int x, int y, borderType myType)
    {
        if (this.dynamicWallTops)
        {
            int tileX = x;
            int tileY = y;
            tk2dTileMap tilemap = this.tilemapWallTops;
            TileData[,] myTileArray = this.tileArray;
            if (this.gc.streamingWorld && this.gc.loadComplete)
            {
                StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
                if (this.curStreamingTileArray != null)
                {
                    streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                tilemap = streamingTilemaps.tilemapWallTops;
                myTileArray = streamingTilemaps.streamingTileArray.tileArray;
                tileX++;
                tileY--;
                tileX = this.CorrectTile2(tileX);
                tileY = this.CorrectTile2(tileY);
            }
            try
            {
                // Layer 4 holds west borders only.
                int layer = 4;
                switch (myType)
                {
                // Clears the cell only when it currently holds a tile.
                case borderType.None:
                    if (tilemap.GetTile(tileX, tileY, layer) != -1)
                    {
                        tilemap.SetTile(tileX, tileY, layer, -1);
                    }
                    break;
                case borderType.MS:
                    // Each west index is the matching east index plus 7.
                    tilemap.SetTile(tileX, tileY, layer, 23 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.MN:
                    tilemap.SetTile(tileX, tileY, layer, 22 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.MAll:
                    tilemap.SetTile(tileX, tileY, layer, 21 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                }
            }
            catch
            {
                // Failures are logged, not thrown.
                Debug.LogError(string.Concat(new object[]
                {
                    "setWallBorderW Fail ",
                    x,
                    ", ",
                    y,
                    " - ",
                    myType
                }));
            }
        }
    }

    /// <summary>
    /// Draws or clears a side piece on layer 5, only when dynamicWallTops is set. It reacts only to
    /// None and S; S writes 29 plus the below-tile offset, so offset 100 gives 129.
    /// </summary>
    public void setWallBorderSideE(int x, int y, borderType myType)
    {
        if (this.dynamicWallTops)
        {
            int tileX = x;
            int tileY = y;
            tk2dTileMap tilemap = this.tilemapWallTops;
            TileData[,] myTileArray = this.tileArray;
            if (this.gc.streamingWorld && this.gc.loadComplete)
            {
                StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
                if (this.curStreamingTileArray != null)
                {
                    streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                tilemap = streamingTilemaps.tilemapWallTops;
                myTileArray = streamingTilemaps.streamingTileArray.tileArray;
                tileX++;
                tileY--;
                tileX = this.CorrectTile2(tileX);
                tileY = this.CorrectTile2(tileY);
            }
            try
            {
                // Layer 5 holds this side piece only.
                int layer = 5;
                switch (myType)
                {
                // The -1 check skips the write when the cell is already empty.
                case borderType.None:
                    if (tilemap.GetTile(tileX, tileY, layer) != -1)
                    {
                        tilemap.SetTile(tileX, tileY, layer, -1);
                    }
                    break;
                case borderType.S:
                    tilemap.SetTile(tileX, tileY, layer, 29 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                }
            }
            catch
            {
                // Failures are logged, not thrown.
                Debug.LogError(string.Concat(new object[]
                {
                    "setWallBorderSideE Fail ",
                    x,
                    ", ",
                    y,
                    " - ",
                    myType
                }));
            }
        }
    }

    /// <summary>
    /// The mirror of setWallBorderSideE on layer 6: only None and S are handled, and S writes 28
    /// plus the below-tile offset, so offset 100 gives 128.
    /// </summary>
    public void setWallBorderSideW(int x, int y, borderType myType)
    {
        if (this.dynamicWallTops)
        {
            int tileX = x;
            int tileY = y;
            tk2dTileMap tilemap = this.tilemapWallTops;
            TileData[,] myTileArray = this.tileArray;
            if (this.gc.streamingWorld && this.gc.loadComplete)
            {
                StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
                if (this.curStreamingTileArray != null)
                {
                    streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                tilemap = streamingTilemaps.tilemapWallTops;
                myTileArray = streamingTilemaps.streamingTileArray.tileArray;
                tileX++;
                tileY--;
                tileX = this.CorrectTile2(tileX);
                tileY = this.CorrectTile2(tileY);
            }
            try
            {
                // Layer 6 holds this side piece only.
                int layer = 6;
                switch (myType)
                {
                // Clears the cell only when it holds a tile.
                case borderType.None:
                    if (tilemap.GetTile(tileX, tileY, layer) != -1)
                    {
                        tilemap.SetTile(tileX, tileY, layer, -1);
                    }
                    break;
                case borderType.S:
                    tilemap.SetTile(tileX, tileY, layer, 28 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                }
            }
            catch
            {
                // Failures are logged, not thrown.
                Debug.LogError(string.Concat(new object[]
                {
                    "setWallBorderSideW Fail ",
                    x,
                    ", ",
                    y,
                    " - ",
                    myType
                }));
            }
        }
    }

    /// <summary>
    /// Draws or clears an over-wall piece on layer 7, only when dynamicWallTops is set. It handles
    /// None, All (35), M (36), E (37) and W (38); ME, MW and EW have no case here and leave the
    /// layer unchanged. For example, E over an offset of 0 gives 37.
    /// </summary>
    public void setWallOverN(int x, int y, borderType myType)
    {
        if (this.dynamicWallTops)
        {
            int tileX = x;
            int tileY = y;
            tk2dTileMap tilemap = this.tilemapWallTops;
            TileData[,] myTileArray = this.tileArray;
            if (this.gc.streamingWorld && this.gc.loadComplete)
            {
                StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
                if (this.curStreamingTileArray != null)
                {
                    streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                tilemap = streamingTilemaps.tilemapWallTops;
                myTileArray = streamingTilemaps.streamingTileArray.tileArray;
                tileX++;
                tileY--;
                tileX = this.CorrectTile2(tileX);
                tileY = this.CorrectTile2(tileY);
            }
            try
            {
                // Layer 7 holds these over-wall pieces only.
                int layer = 7;
                switch (myType)
                {
                // Clears the cell only when it holds a tile.
                case borderType.None:
                    if (tilemap.GetTile(tileX, tileY, layer) != -1)
                    {
                        tilemap.SetTile(tileX, tileY, layer, -1);
                    }
                    break;
                case borderType.All:
                    tilemap.SetTile(tileX, tileY, layer, 35 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.M:
                    tilemap.SetTile(tileX, tileY, layer, 36 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.E:
                    tilemap.SetTile(tileX, tileY, layer, 37 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.W:
                    tilemap.SetTile(tileX, tileY, layer, 38 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                }
            }
            catch
            {
                // Failures are logged, not thrown.
                Debug.LogError(string.Concat(new object[]
                {
                    "setWallOverN Fail ",
                    x,
                    ", ",
                    y,
                    " - ",
                    myType
                }));
            }
        }
    }

    /// <summary>
    /// Same as setWallOverN, but on layer 8 with All 42, M 43, E 44 and W 45. For example, W over
    /// an offset of 10 gives 55.
    /// </summary>
    public void setWallOverS(int x, int y, borderType myType)
    {
        if (this.dynamicWallTops)
        {
            int tileX = x;
            int tileY = y;
            tk2dTileMap tilemap = this.tilemapWallTops;
            TileData[,] myTileArray = this.tileArray;
            if (this.gc.streamingWorld && this.gc.loadComplete)
            {
                StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
                if (this.curStreamingTileArray != null)
                {
                    streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                tilemap = streamingTilemaps.tilemapWallTops;
                myTileArray = streamingTilemaps.streamingTileArray.tileArray;
                tileX++;
                tileY--;
                tileX = this.CorrectTile2(tileX);
                tileY = this.CorrectTile2(tileY);
            }
            try
            {
                // Layer 8 holds these over-wall pieces only.
                int layer = 8;
                switch (myType)
                {
                // Clears the cell only when it holds a tile.
                case borderType.None:
                    if (tilemap.GetTile(tileX, tileY, layer) != -1)
                    {
                        tilemap.SetTile(tileX, tileY, layer, -1);
                    }
                    break;
                case borderType.All:
                    tilemap.SetTile(tileX, tileY, layer, 42 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.M:
                    tilemap.SetTile(tileX, tileY, layer, 43 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.E:
                    tilemap.SetTile(tileX, tileY, layer, 44 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                case borderType.W:
                    tilemap.SetTile(tileX, tileY, layer, 45 + myTileArray[x, y - 1].wallMaterialOffsetTop);
                    break;
                }
            }
            catch
            {
                // The logged prefix matches setWallBorderS's message, so look in both methods when
                // tracing this text.
                Debug.LogError(string.Concat(new object[]
                {
                    "setWallBorderS Fail ",
                    x,
                    ", ",
                    y,
                    " - ",
                    myType
                }));
            }
        }
    }

    /// <summary>
    /// Picks a floor variant for one tile on the given layer and hands it to setFloor. Organic
    /// tiles on layer 4 use a four-bit neighbour mask. All other tiles go through a cascade on
    /// FloorExist same-type checks of the eight neighbours, in this order: fully surrounded, outer
    /// corners, inner corners, edges. As long as FloorExist answers consistently, exactly one
    /// branch calls setFloor, because every case without all eight neighbours has an orthogonal gap
    /// (an edge or outer corner) or, with all four orthogonals present, a missing diagonal (an
    /// inner corner).
    /// </summary>
    public void SetupFloorTile(int x, int y, int layerNum)
    {
        int tileX = x;
        int tileY = y;
        TileData[,] myTileArray = this.tileArray;
        // Unlike most methods here, this needs only lastStreamingTileArray, not loadComplete.
        if (this.gc.streamingWorld && this.lastStreamingTileArray != null)
        {
            myTileArray = this.lastStreamingTileArray.tileArray;
            tileX = this.CorrectTile(x);
            tileY = this.CorrectTile(y);
            // Receives the unconverted x and y, while the indices into the array use the
            // CorrectTile values.
            this.GetEdgeMaps(x, y, this.lastStreamingTileArray.streamingTileMaps, this.lastStreamingTileArray);
            // Returns before myTileArrayOrig or lastStreamingTileArray2 are touched.
            if (this.curNoArray)
            {
                return;
            }
            myTileArray = this.curMyTileArray;
            this.myTileArrayOrig = this.curMyTileArray;
            // While this is set and curStreamingTileArray is null, the selection chains in this
            // file's methods pick this chunk. Both exits of the method clear it again.
            this.lastStreamingTileArray2 = this.curMyStreamingTileArray;
        }
        // The organic mask applies only on layer 4; organic tiles on other layers go through the
        // cascade below.
        if (myTileArray[tileX, tileY].organic && layerNum == 4)
        {
            // Bit values: y + 1 gives 1, x - 1 gives 2, y - 1 gives 4, x + 1 gives 8. Organic
            // neighbours at y + 1 and x + 1 give 9, all four give 15, and none give 0.
            int organicTile = 0;
            // Neighbours are indexed directly with no bounds check or catch, so a tile on the
            // array edge throws out of this method.
            if (myTileArray[tileX, tileY + 1].organic)
            {
                organicTile++;
            }
            if (myTileArray[tileX - 1, tileY].organic)
            {
                organicTile += 2;
            }
            if (myTileArray[tileX, tileY - 1].organic)
            {
                organicTile += 4;
            }
            if (myTileArray[tileX + 1, tileY].organic)
            {
                organicTile += 8;
            }
            this.setFloor(tileX, tileY, organicTile, layerNum);
            // Cleared before the early return, matching the clear at the end.
            this.lastStreamingTileArray2 = null;
            return;
        }
        // Stored on the instance before any FloorExist call below.
        this.origX = tileX;
        this.origY = tileY;
        // All eight neighbours of the same type gives variant 1.
        if (this.FloorExist(tileX + 1, tileY + 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX + 1, tileY, tileExistType.SameType, layerNum) && this.FloorExist(tileX + 1, tileY - 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY - 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX - 1, tileY - 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX - 1, tileY, tileExistType.SameType, layerNum) && this.FloorExist(tileX - 1, tileY + 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY + 1, tileExistType.SameType, layerNum))
        {
            this.setFloor(tileX, tileY, 1, layerNum);
        }
        else
        {
            // Outer corner: x + 1/y + 1, x + 1 and y + 1 all absent gives 10. A tile missing those
            // three, even with other gaps, gets 10 and not an edge variant, because corner checks
            // come first.
            if (!this.FloorExist(tileX + 1, tileY + 1, tileExistType.SameType, layerNum) && !this.FloorExist(tileX + 1, tileY, tileExistType.SameType, layerNum) && !this.FloorExist(tileX, tileY + 1, tileExistType.SameType, layerNum))
            {
                this.setFloor(tileX, tileY, 10, layerNum);
            }
            else
            {
                // Outer corner on the x - 1 / y + 1 side gives 11.
                if (!this.FloorExist(tileX - 1, tileY, tileExistType.SameType, layerNum) && !this.FloorExist(tileX - 1, tileY + 1, tileExistType.SameType, layerNum) && !this.FloorExist(tileX, tileY + 1, tileExistType.SameType, layerNum))
                {
                    this.setFloor(tileX, tileY, 11, layerNum);
                }
                else
                {
                    // Outer corner on the x + 1 / y - 1 side gives 12.
                    if (!this.FloorExist(tileX + 1, tileY, tileExistType.SameType, layerNum) && !this.FloorExist(tileX + 1, tileY - 1, tileExistType.SameType, layerNum) && !this.FloorExist(tileX, tileY - 1, tileExistType.SameType, layerNum))
                    {
                        this.setFloor(tileX, tileY, 12, layerNum);
                    }
                    else
                    {
                        // Outer corner on the x - 1 / y - 1 side gives 13.
                        if (!this.FloorExist(tileX, tileY - 1, tileExistType.SameType, layerNum) && !this.FloorExist(tileX - 1, tileY - 1, tileExistType.SameType, layerNum) && !this.FloorExist(tileX - 1, tileY, tileExistType.SameType, layerNum))
                        {
                            this.setFloor(tileX, tileY, 13, layerNum);
                        }
                        else
                        {
                            // Inner corners need all four orthogonal neighbours present; here only
                            // diagonal x + 1/y + 1 is missing, which gives 6.
                            if (!this.FloorExist(tileX + 1, tileY + 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY - 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX - 1, tileY, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY + 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX + 1, tileY, tileExistType.SameType, layerNum))
                            {
                                this.setFloor(tileX, tileY, 6, layerNum);
                            }
                            else
                            {
                                // Missing diagonal x - 1/y + 1 with all orthogonals present gives
                                // 7.
                                if (!this.FloorExist(tileX - 1, tileY + 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY - 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX - 1, tileY, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY + 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX + 1, tileY, tileExistType.SameType, layerNum))
                                {
                                    this.setFloor(tileX, tileY, 7, layerNum);
                                }
                                else
                                {
                                    // Missing diagonal x + 1/y - 1 with all orthogonals present
                                    // gives 8.
                                    if (!this.FloorExist(tileX + 1, tileY - 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY - 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX - 1, tileY, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY + 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX + 1, tileY, tileExistType.SameType, layerNum))
                                    {
                                        this.setFloor(tileX, tileY, 8, layerNum);
                                    }
                                    else
                                    {
                                        // Missing diagonal x - 1/y - 1 with all orthogonals
                                        // present gives 9.
                                        if (!this.FloorExist(tileX - 1, tileY - 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY - 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX - 1, tileY, tileExistType.SameType, layerNum) && this.FloorExist(tileX, tileY + 1, tileExistType.SameType, layerNum) && this.FloorExist(tileX + 1, tileY, tileExistType.SameType, layerNum))
                                        {
                                            this.setFloor(tileX, tileY, 9, layerNum);
                                        }
                                        else
                                        {
                                            // Edges come last. The y + 1 side missing gives 2; for
                                            // example, the whole y + 1 row absent while x ± 1 are
                                            // present ends here, since each corner test needs a
                                            // side neighbour missing too.
                                            if (!this.FloorExist(tileX, tileY + 1, tileExistType.SameType, layerNum))
                                            {
                                                this.setFloor(tileX, tileY, 2, layerNum);
                                            }
                                            else
                                            {
                                                // The y - 1 side missing gives 3.
                                                if (!this.FloorExist(tileX, tileY - 1, tileExistType.SameType, layerNum))
                                                {
                                                    this.setFloor(tileX, tileY, 3, layerNum);
                                                }
                                                else
                                                {
                                                    // The x + 1 side missing gives 4.
                                                    if (!this.FloorExist(tileX + 1, tileY, tileExistType.SameType, layerNum))
                                                    {
                                                        this.setFloor(tileX, tileY, 4, layerNum);
                                                    }
                                                    else
                                                    {
                                                        // The x - 1 side missing gives 5.
                                                        if (!this.FloorExist(tileX - 1, tileY, tileExistType.SameType, layerNum))
                                                        {
                                                            this.setFloor(tileX, tileY, 5, layerNum);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Clears the chunk set at the start so later calls fall back through the chain normally.
        this.lastStreamingTileArray2 = null;
    }
    
    /// <summary>
    /// Compares the raw wall-top tile that setWallTop recorded on (x, y + 1) with the
    /// wallMaterialOffset of (x, y). With r as the stored value minus that offset, the result is
    /// true for r in 0–19, for 36, 37 and 40–43, and for 45–61; it is false for negative r, for
    /// 20–35, 38, 39 and 44, and for values above 61. For example, with offset 0, a stored 41 gives
    /// true and a stored 44 gives false. It reads this.tileArray directly, with no streaming lookup
    /// or bounds handling.
    /// </summary>
    public bool isWallFront(int x, int y)
    {
        int wallMaterialOffset = this.tileArray[x, y].wallMaterialOffset;
        int wallTileBeforeOffsetTop = this.tileArray[x, y + 1].wallTileBeforeOffsetTop;
        return wallTileBeforeOffsetTop >= wallMaterialOffset && (wallTileBeforeOffsetTop <= 19 + wallMaterialOffset || wallTileBeforeOffsetTop == 36 + wallMaterialOffset || wallTileBeforeOffsetTop == 37 + wallMaterialOffset || wallTileBeforeOffsetTop == 40 + wallMaterialOffset || wallTileBeforeOffsetTop == 41 + wallMaterialOffset || wallTileBeforeOffsetTop == 42 + wallMaterialOffset || wallTileBeforeOffsetTop == 43 + wallMaterialOffset || (wallTileBeforeOffsetTop >= 45 + wallMaterialOffset && wallTileBeforeOffsetTop <= 61 + wallMaterialOffset));
    }
    
    /// <summary>
    /// Resizes the wall collider data of the tile one row below (x, y - 1), based on whether walls
    /// also sit two and three rows below. In streaming mode it also pushes the new size to the
    /// collider through poolsScene.ChangeWallSize.
    /// </summary>
    public void SetWallNearFrontY(int x, int y)
    {
        TileData tileData = null;
        TileData[,] myTileArray = this.tileArray;
        // Requires only streamingWorld, not loadComplete, unlike SetWallNearFrontY2.
        if (this.gc.streamingWorld)
        {
            StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
            StreamingTileArray streamingTileArray = streamingTilemaps.streamingTileArray;
            if (this.curStreamingTileArray != null)
            {
                streamingTileArray = this.curStreamingTileArray;
                streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
            }
            else
            {
                if (this.lastStreamingTileArray2 != null)
                {
                    streamingTileArray = this.lastStreamingTileArray2;
                    streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray != null)
                    {
                        streamingTileArray = this.lastStreamingTileArray;
                        streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                    }
                }
            }
            // Looks up the chunk for (x, y - 1); curMyTileArray and curNoArray are read right
            // after.
            this.GetEdgeMaps(x, y - 1, streamingTilemaps, streamingTileArray);
            myTileArray = this.curMyTileArray;
            if (this.curNoArray)
            {
                return;
            }
            // Row -1 maps to row 15 of the array GetEdgeMaps returned. The same pattern maps -2 to
            // 14 and -3 to 13 below.
            if (y - 1 == -1)
            {
                tileData = this.curMyTileArray[x, 15];
            }
            else
            {
                tileData = this.curMyTileArray[x, y - 1];
            }
        }
        else
        {
            // Clamping means y = 0 reads row 0 itself instead of throwing.
            tileData = myTileArray[x, Mathf.Clamp(y - 1, 0, 999)];
        }
        // Raised only for the WallExist checks in this method and lowered at the end. The early
        // return above happens before it is set.
        this.fewerWallExistStreamChecks = true;
        // Only walls with a non-zero width are resized.
        if (this.WallExist(tileData) && tileData.wallSize.x != 0f)
        {
            Vector2 wallSize = tileData.wallSize;
            Vector2 wallOffset = tileData.wallOffset;
            // Reused first for the tile at y - 2 and then for the tile at y - 3.
            TileData lowerTile = null;
            TileData[,] lowerTileArray = this.tileArray;
            if (this.gc.streamingWorld)
            {
                StreamingTilemaps tilemapsTwoBelow = this.gc.streamingWorldController.curStreamingTilemaps;
                StreamingTileArray streamingArrayTwoBelow = tilemapsTwoBelow.streamingTileArray;
                if (this.curStreamingTileArray != null)
                {
                    streamingArrayTwoBelow = this.curStreamingTileArray;
                    tilemapsTwoBelow = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingArrayTwoBelow = this.lastStreamingTileArray2;
                        tilemapsTwoBelow = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingArrayTwoBelow = this.lastStreamingTileArray;
                            tilemapsTwoBelow = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                // A second GetEdgeMaps call, which replaces curMyTileArray and curNoArray with the
                // values for y - 2.
                this.GetEdgeMaps(x, y - 2, tilemapsTwoBelow, streamingArrayTwoBelow);
                // Keeps the y - 2 array for the door check further down.
                lowerTileArray = this.curMyTileArray;
                if (!this.curNoArray)
                {
                    if (y - 2 == -1)
                    {
                        lowerTile = this.curMyTileArray[x, 15];
                    }
                    else
                    {
                        if (y - 2 == -2)
                        {
                            lowerTile = this.curMyTileArray[x, 14];
                        }
                        else
                        {
                            lowerTile = this.curMyTileArray[x, y - 2];
                        }
                    }
                }
            }
            else
            {
                lowerTile = lowerTileArray[x, Mathf.Clamp(y - 2, 0, 999)];
            }
            bool wallTwoBelow = false;
            // The curNoArray test short-circuits, so when no array was found, lowerTile is never
            // checked and wallTwoBelow stays false.
            if (!this.curNoArray && this.WallExist(lowerTile) && lowerTile.wallSize.x != 0f)
            {
                wallTwoBelow = true;
            }
            if (this.gc.streamingWorld)
            {
                StreamingTilemaps tilemapsThreeBelow = this.gc.streamingWorldController.curStreamingTilemaps;
                StreamingTileArray streamingArrayThreeBelow = tilemapsThreeBelow.streamingTileArray;
                if (this.curStreamingTileArray != null)
                {
                    streamingArrayThreeBelow = this.curStreamingTileArray;
                    tilemapsThreeBelow = this.curStreamingTileArray.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray2 != null)
                    {
                        streamingArrayThreeBelow = this.lastStreamingTileArray2;
                        tilemapsThreeBelow = this.lastStreamingTileArray2.streamingTileMaps;
                    }
                    else
                    {
                        if (this.lastStreamingTileArray != null)
                        {
                            streamingArrayThreeBelow = this.lastStreamingTileArray;
                            tilemapsThreeBelow = this.lastStreamingTileArray.streamingTileMaps;
                        }
                    }
                }
                // A third lookup, for y - 3. If no array is found, lowerTile keeps its y - 2
                // value, but the check below excludes it.
                this.GetEdgeMaps(x, y - 3, tilemapsThreeBelow, streamingArrayThreeBelow);
                if (!this.curNoArray)
                {
                    if (y - 3 == -1)
                    {
                        lowerTile = this.curMyTileArray[x, 15];
                    }
                    else
                    {
                        if (y - 3 == -2)
                        {
                            lowerTile = this.curMyTileArray[x, 14];
                        }
                        else
                        {
                            if (y - 3 == -3)
                            {
                                lowerTile = this.curMyTileArray[x, 13];
                            }
                            else
                            {
                                lowerTile = this.curMyTileArray[x, y - 3];
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside streaming mode, both lower reads clamp at row 0.
                lowerTile = lowerTileArray[x, Mathf.Clamp(y - 3, 0, 999)];
            }
            bool wallThreeBelow = false;
            if (!this.curNoArray && this.WallExist(lowerTile) && lowerTile.wallSize.x != 0f)
            {
                wallThreeBelow = true;
            }
            // Only when y > 3, so y - 2 and y - 3 are at least 1 and no wrap or clamp applies. For
            // example, y = 4 tests rows 2 and 1. The y - 2 row is read from lowerTileArray and the
            // y - 3 row from this.tileArray.
            if (y > 3)
            {
                if (lowerTileArray[x, Mathf.Clamp(y - 2, 0, 999)].wallMaterial == wallMaterialType.Door)
                {
                    wallTwoBelow = false;
                }
                if (this.tileArray[x, Mathf.Clamp(y - 3, 0, 999)].wallMaterial == wallMaterialType.Door)
                {
                    wallThreeBelow = false;
                }
            }
            // The four branches cover every combination, so the result depends only on
            // wallTwoBelow: height 0.88 with y-offset 0.1 when it is true, and height 0.72 with
            // y-offset 0.24 otherwise. The x components are kept.
            if (wallThreeBelow && wallTwoBelow)
            {
                wallSize = new Vector2(wallSize.x, 0.88f);
                wallOffset = new Vector2(wallOffset.x, 0.1f);
            }
            else
            {
                if (!wallThreeBelow && wallTwoBelow)
                {
                    wallSize = new Vector2(wallSize.x, 0.88f);
                    wallOffset = new Vector2(wallOffset.x, 0.1f);
                }
                else
                {
                    if (wallThreeBelow && !wallTwoBelow)
                    {
                        wallSize = new Vector2(wallSize.x, 0.72f);
                        wallOffset = new Vector2(wallOffset.x, 0.24f);
                    }
                    else
                    {
                        if (!wallThreeBelow && !wallTwoBelow)
                        {
                            wallSize = new Vector2(wallSize.x, 0.72f);
                            wallOffset = new Vector2(wallOffset.x, 0.24f);
                        }
                        else
                        {
                            if (wallSize.y == 0.44f)
                            {
                                wallSize = new Vector2(wallSize.x, wallSize.y + 0.2f);
                                wallOffset = new Vector2(wallOffset.x, 0.2f);
                            }
                        }
                    }
                }
            }
            // Writes the new values back to the tile at y - 1, the same one whose wall passed the
            // check above.
            tileData.wallSize = wallSize;
            tileData.wallOffset = wallOffset;
            if (this.gc.streamingWorld)
            {
                try
                {
                    // ChangeWallSize is called only when the size differs from the collider's
                    // current size. Any exception is swallowed, so the TileData still changes even
                    // when the collider update fails.
                    if (tileData.wallSize != tileData.wallCollider.size)
                    {
                        this.gc.poolsScene.ChangeWallSize(tileData.wallCollider, wallSize, wallOffset);
                    }
                }
                catch
                {
                }
            }
        }
        // Reset here so later WallExist calls outside this method run with the flag lowered.
        this.fewerWallExistStreamChecks = false;
    }

    /// <summary>
    /// Grows the wall at (x, y) when the wall directly above (y + 1) has a non-zero width and a
    /// height of exactly 0.48 or 0.32. It sets its own height to 0.8 and y-offset to 0.18, keeping
    /// the x components. Unlike SetWallNearFrontY, it updates only the TileData and not the
    /// collider.
    /// </summary>
    public void SetWallNearFrontY2(int x, int y)
    {
        TileData tileData = null;
        TileData[,] myTileArray = this.tileArray;
        if (this.gc.streamingWorld && this.gc.loadComplete)
        {
            StreamingTilemaps streamingTilemaps = this.gc.streamingWorldController.curStreamingTilemaps;
            StreamingTileArray streamingTileArray = streamingTilemaps.streamingTileArray;
            if (this.curStreamingTileArray != null)
            {
                streamingTileArray = this.curStreamingTileArray;
                streamingTilemaps = this.curStreamingTileArray.streamingTileMaps;
            }
            else
            {
                if (this.lastStreamingTileArray2 != null)
                {
                    streamingTileArray = this.lastStreamingTileArray2;
                    streamingTilemaps = this.lastStreamingTileArray2.streamingTileMaps;
                }
                else
                {
                    if (this.lastStreamingTileArray != null)
                    {
                        streamingTileArray = this.lastStreamingTileArray;
                        streamingTilemaps = this.lastStreamingTileArray.streamingTileMaps;
                    }
                }
            }
            // Looks up the chunk for the row above; when no array is found, nothing is read or
            // changed.
            this.GetEdgeMaps(x, y + 1, streamingTilemaps, streamingTileArray);
            if (this.curNoArray)
            {
                return;
            }
            // The own tile comes from the chosen chunk's array, not from curMyTileArray, and is
            // indexed with the unconverted x and y.
            myTileArray = streamingTileArray.tileArray;
            // Row 16 wraps to row 0 of the array GetEdgeMaps returned, the counterpart of the -1
            // to 15 mapping in SetWallNearFrontY.
            if (y + 1 == 16)
            {
                tileData = this.curMyTileArray[x, 0];
            }
            else
            {
                tileData = this.curMyTileArray[x, y + 1];
            }
        }
        else
        {
            // Outside streaming mode the row above is clamped to the range 0–160.
            tileData = this.tileArray[x, Mathf.Clamp(y + 1, 0, 160)];
        }
        TileData ownTile = myTileArray[x, y];
        if (this.WallExist(tileData) && tileData.wallSize.x != 0f)
        {
            Vector2 wallSize = tileData.wallSize;
            Vector2 wallOffset = tileData.wallOffset;
            Vector2 ownWallSize = ownTile.wallSize;
            Vector2 ownWallOffset = ownTile.wallOffset;
            // Exact float comparison, so only sizes stored as these exact float values match. For
            // example, an above-wall of (0.64, 0.48) changes the own wall to (its width, 0.8) with
            // offset (its x, 0.18), while a height of 0.5 leaves it unchanged.
            if (wallSize.y == 0.48f || wallSize.y == 0.32f)
            {
                ownWallSize = new Vector2(ownWallSize.x, 0.8f);
                ownWallOffset = new Vector2(ownWallOffset.x, 0.18f);
            }
            // Written back even when nothing changed above.
            ownTile.wallSize = ownWallSize;
            ownTile.wallOffset = ownWallOffset;
        }
    }

    /// <summary>
    /// Converts an object's world position to a tile and resolves that tile's chunk. It then passes
    /// the tile one row below, in chunk-local coordinates, to the integer overload together with
    /// curMyStreamingTileArray.
    /// </summary>
    public void DetermineDoorLightObstacle(ObjectReal myObjectReal)
    {
        // Tiles are 0.64 units wide, and adding 0.32 before dividing picks the tile whose centre
        // is nearest. For example, x = 1.0 gives 1.32 / 0.64 ≈ 2.06, which becomes 2.
        int tileX = (int)((myObjectReal.tr.position.x + 0.32f) / 0.64f);
        int tileY = (int)((myObjectReal.tr.position.y + 0.32f) / 0.64f);
        // The int cast truncates toward zero, so negative positions are moved down one tile. For
        // example, x = -0.5 gives -0.18 / 0.64 ≈ -0.28, which truncates to 0 and then becomes -1.
        if (myObjectReal.tr.position.x < 0f)
        {
            tileX--;
        }
        if (myObjectReal.tr.position.y < 0f)
        {
            tileY--;
        }
        // Called before curStreamingTileArray is read on the lines below. There is no null check,
        // so a null chunk makes the GetEdgeMaps line throw to the caller.
        this.GetTileArray(tileX, tileY);
        int localX = this.CorrectTile(tileX);
        int localY = this.CorrectTile(tileY);
        // Gets local coordinates here, whereas SetupFloorTile passes world coordinates to
        // GetEdgeMaps.
        this.GetEdgeMaps(localX, localY, this.curStreamingTileArray.streamingTileMaps, this.curStreamingTileArray);
        StreamingTileArray streamingTileArray = this.curMyStreamingTileArray;
        // localY - 1 is passed as is, so at a chunk's bottom row the overload receives -1.
        this.DetermineDoorLightObstacle(localX, localY - 1, streamingTileArray);
    }
}
