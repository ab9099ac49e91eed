/*
 * Splits a 160 by 160 tile grid into lockdown zones by laying up to four horizontal and up to four
 * vertical lines of lockdown walls. It also holds two load-waiting coroutines and a test for
 * whether a position sits between walls. PlaceLockdownWalls shuffles fixed candidate rows and
 * columns and picks lines free of ordinary walls and floors. It writes LockdownWall into
 * tileArray, spawns a wall object per tile, then numbers each rectangle between the placed lines
 * into lockdownZones. Each placed line starts SetLockdownWallsLate, and SpawnMineCart spawns a
 * cart or train on a row once loading is complete. DestroyIfBetweenWalls maps a world position to
 * a tile, resolving neighbours across streaming chunks when gc.streamingWorld is set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public partial class TileInfo : MonoBehaviour
{
    /// <summary>
    /// Runs in a fixed order: the row pass, then the column pass, then zone numbering over the
    /// whole grid. Candidates are tried in an order shuffled with UnityEngine.Random, so the layout
    /// differs between calls. Results go into tileArray (wallMaterial, lockdownWall,
    /// dangerousToWalk, lockdownZone), into spawned LockdownWall objects and into lockdownZones.
    /// </summary>
    public void PlaceLockdownWalls()
    {
        // Candidate rows are adjacent pairs either side of each multiple of 16 from 16 to 144 (15
        // and 16, 31 and 32, up to 143 and 144), 18 values in all. None is 0 or 159, so a chosen
        // line always has a row above and below inside the array.
        List<int> rowCandidates = new List<int>();
        rowCandidates.Add(79);
        rowCandidates.Add(80);
        rowCandidates.Add(63);
        rowCandidates.Add(64);
        rowCandidates.Add(95);
        rowCandidates.Add(96);
        rowCandidates.Add(47);
        rowCandidates.Add(48);
        rowCandidates.Add(111);
        rowCandidates.Add(112);
        rowCandidates.Add(31);
        rowCandidates.Add(32);
        rowCandidates.Add(127);
        rowCandidates.Add(128);
        rowCandidates.Add(15);
        rowCandidates.Add(16);
        rowCandidates.Add(143);
        rowCandidates.Add(144);
        // Same 18 values as the rows, kept in a separate list so rows and columns are shuffled and
        // used up independently.
        List<int> columnCandidates = new List<int>();
        columnCandidates.Add(79);
        columnCandidates.Add(80);
        columnCandidates.Add(63);
        columnCandidates.Add(64);
        columnCandidates.Add(95);
        columnCandidates.Add(96);
        columnCandidates.Add(47);
        columnCandidates.Add(48);
        columnCandidates.Add(111);
        columnCandidates.Add(112);
        columnCandidates.Add(31);
        columnCandidates.Add(32);
        columnCandidates.Add(127);
        columnCandidates.Add(128);
        columnCandidates.Add(15);
        columnCandidates.Add(16);
        columnCandidates.Add(143);
        columnCandidates.Add(144);
        // These collect the coordinates that bound the zones. Seeding them with 0 and 159 makes
        // the grid edges the outer bounds, so zone numbering still works if no wall line is
        // placed.
        List<int> rowLines = new List<int>();
        List<int> columnLines = new List<int>();
        rowLines.Add(0);
        rowLines.Add(159);
        columnLines.Add(0);
        columnLines.Add(159);
        // Fisher–Yates shuffle: Random.Range with int arguments excludes its upper bound, so
        // swapIndex falls in i..Count-1 and each slot swaps with itself or a later entry, giving
        // every ordering an equal chance.
        for (int i = 0; i < rowCandidates.Count; i++)
        {
            int temp = rowCandidates[i];
            int swapIndex = UnityEngine.Random.Range(i, rowCandidates.Count);
            rowCandidates[i] = rowCandidates[swapIndex];
            rowCandidates[swapIndex] = temp;
        }
        // Same shuffle for columns, drawn after the rows from the same UnityEngine.Random
        // sequence.
        for (int j = 0; j < columnCandidates.Count; j++)
        {
            int temp2 = columnCandidates[j];
            int swapIndex2 = UnityEngine.Random.Range(j, columnCandidates.Count);
            columnCandidates[j] = columnCandidates[swapIndex2];
            columnCandidates[swapIndex2] = temp2;
        }
        // Four attempts at a horizontal line; an attempt that finds no valid row still counts, so
        // fewer than four rows may be placed.
        int lineCount = 4;
        int rowWallsPlaced = 0;
        for (int k = 0; k < lineCount; k++)
        {
            int chosenRow = 0;
            bool valid = true;
            // Takes the first shuffled row that passes the full-width scan. valid keeps the
            // verdict of the last row examined, so after the loop it is false unless a row was
            // chosen.
            foreach (int row in rowCandidates)
            {
                valid = true;
                int borderCount = 0;
                // A row fails if any tile holds a wall other than None, Border or LockdownWall, or
                // if any tile except the two end tiles has a floor; Border tiles are only counted.
                for (int x = 0; x < 160; x++)
                {
                    TileData tile = this.tileArray[x, row];
                    if (tile.wallMaterial != wallMaterialType.None && tile.wallMaterial != wallMaterialType.Border && tile.wallMaterial != wallMaterialType.LockdownWall)
                    {
                        valid = false;
                        break;
                    }
                    if (tile.wallMaterial == wallMaterialType.Border)
                    {
                        borderCount++;
                    }
                    if (tile.floorMaterial != floorMaterialType.None && x > 0 && x < 159)
                    {
                        valid = false;
                        break;
                    }
                }
                // A row with Border on 158 or more of its 160 tiles is treated as running along
                // the border and rejected.
                if (borderCount >= 158)
                {
                    valid = false;
                }
                if (valid)
                {
                    chosenRow = row;
                    break;
                }
            }
            // chosenRow stays 0 when the candidate list is empty. In that case valid is still true
            // because the foreach never ran, so this check is what stops row 0 from being walled.
            if (chosenRow == 0 || chosenRow == 159)
            {
                valid = false;
            }
            if (valid)
            {
                rowWallsPlaced++;
                // Removes the chosen row and the rows 1, 15, 16 and 17 away, which takes out its
                // partner and both neighbouring pairs. Example: choosing 80 removes 79, 63, 64, 95
                // and 96 (81, 65 and 97 are not listed), leaving 48 and 111 as the nearest, so the
                // next row is at least 31 rows away.
                rowCandidates.Remove(chosenRow);
                rowCandidates.Remove(chosenRow + 1);
                rowCandidates.Remove(chosenRow - 1);
                rowCandidates.Remove(chosenRow + 15);
                rowCandidates.Remove(chosenRow + 16);
                rowCandidates.Remove(chosenRow + 17);
                rowCandidates.Remove(chosenRow - 15);
                rowCandidates.Remove(chosenRow - 16);
                rowCandidates.Remove(chosenRow - 17);
                int placedCount = 0;
                // Walls go only on x 16..143, and chosenRow+1 and chosenRow-1 are read for each
                // tile; the 15..144 candidate range keeps those rows within 0..159.
                for (int x = 16; x < 144; x++)
                {
                    TileData tile = this.tileArray[x, chosenRow];
                    TileData tileAbove = this.tileArray[x, chosenRow + 1];
                    TileData tileBelow = this.tileArray[x, chosenRow - 1];
                    // A tile is walled only if it and both vertical neighbours are not Border and
                    // hold no wall, Bars or BarbedWire, and the tile has no floor in
                    // floorMaterial, floorMaterial3 or floorMaterial4 and no tracks. Tiles failing
                    // any test leave a gap in the line.
                    if (tile.wallMaterial != wallMaterialType.Border && tileAbove.wallMaterial != wallMaterialType.Border && tileBelow.wallMaterial != wallMaterialType.Border)
                    {
                        if (tile.wallMaterial == wallMaterialType.None || tile.wallMaterial == wallMaterialType.Bars || tile.wallMaterial == wallMaterialType.BarbedWire)
                        {
                            if (tileAbove.wallMaterial == wallMaterialType.None || tileAbove.wallMaterial == wallMaterialType.Bars || tileAbove.wallMaterial == wallMaterialType.BarbedWire)
                            {
                                if (tileBelow.wallMaterial == wallMaterialType.None || tileBelow.wallMaterial == wallMaterialType.Bars || tileBelow.wallMaterial == wallMaterialType.BarbedWire)
                                {
                                    if (tile.floorMaterial == floorMaterialType.None && tile.floorMaterial3 == floorMaterialType.None && tile.floorMaterial4 == floorMaterialType.None && !tile.tracks)
                                    {
                                        // All three rows of the strip are flagged dangerousToWalk,
                                        // though only the centre tile becomes a wall.
                                        this.tileArray[x, chosenRow].dangerousToWalk = true;
                                        this.tileArray[x, chosenRow + 1].dangerousToWalk = true;
                                        this.tileArray[x, chosenRow - 1].dangerousToWalk = true;
                                        int.Parse(this.gc.rnd.RandomSelect("FloorTilesWealthy", "RandomFloorsWalls"));
                                        // The cell's wall graphic is cleared from tilemapWalls
                                        // layer 0 and both wall offsets reset before the tile is
                                        // marked LockdownWall.
                                        this.tilemapWalls.ClearTile(x, chosenRow, 0);
                                        this.tileArray[x, chosenRow].wallMaterialOffset = 0;
                                        this.tileArray[x, chosenRow].wallMaterialOffsetTop = 0;
                                        this.tileArray[x, chosenRow].wallMaterial = wallMaterialType.LockdownWall;
                                        this.tileArray[x, chosenRow].lockdownWall = true;
                                        // Tile (x, y) maps to world position (x*0.64, y*0.64);
                                        // every wall object on a horizontal line gets direction
                                        // "N".
                                        this.gc.spawnerMain.spawnObjectReal(new Vector3(x * 0.64f, chosenRow * 0.64f), null, "LockdownWall").direction = "N";
                                        placedCount++;
                                    }
                                }
                            }
                        }
                    }
                }
                // If every tile in the chosen row failed the placement test, k-- repeats this
                // attempt. The row was already removed from the candidates, so retries draw from a
                // shrinking list and the loop ends once a row gets walls or none passes the scan.
                if (placedCount == 0)
                {
                    k--;
                }
                else
                {
                    // Only rows that received at least one wall become zone bounds and start the
                    // coroutine, with true as its second argument.
                    base.StartCoroutine(this.SetLockdownWallsLate(chosenRow, true));
                    rowLines.Add(chosenRow);
                }
            }
        }
        // The column pass mirrors the row pass with x and y swapped: it checks the tiles east and
        // west of the column, gives walls direction "E", and passes false to SetLockdownWallsLate.
        lineCount = 4;
        for (int k = 0; k < lineCount; k++)
        {
            int chosenColumn = 0;
            bool validColumn = true;
            foreach (int column in columnCandidates)
            {
                validColumn = true;
                int columnBorderCount = 0;
                for (int y = 0; y < 160; y++)
                {
                    TileData tile = this.tileArray[column, y];
                    if (tile.wallMaterial != wallMaterialType.None && tile.wallMaterial != wallMaterialType.Border && tile.wallMaterial != wallMaterialType.LockdownWall)
                    {
                        validColumn = false;
                        break;
                    }
                    if (tile.wallMaterial == wallMaterialType.Border)
                    {
                        columnBorderCount++;
                    }
                    if (tile.floorMaterial != floorMaterialType.None && y > 0 && y < 159)
                    {
                        validColumn = false;
                        break;
                    }
                }
                if (columnBorderCount >= 158)
                {
                    validColumn = false;
                }
                if (validColumn)
                {
                    chosenColumn = column;
                    break;
                }
            }
            // Same empty-list guard as for rows, keeping column 0 from being walled.
            if (chosenColumn == 0 || chosenColumn == 159)
            {
                validColumn = false;
            }
            if (validColumn)
            {
                // Same removal of the partner and neighbouring pairs, so chosen columns also stay
                // at least 31 apart.
                columnCandidates.Remove(chosenColumn);
                columnCandidates.Remove(chosenColumn + 1);
                columnCandidates.Remove(chosenColumn - 1);
                columnCandidates.Remove(chosenColumn + 15);
                columnCandidates.Remove(chosenColumn + 16);
                columnCandidates.Remove(chosenColumn + 17);
                columnCandidates.Remove(chosenColumn - 15);
                columnCandidates.Remove(chosenColumn - 16);
                columnCandidates.Remove(chosenColumn - 17);
                int columnPlacedCount = 0;
                // Walls span y 16..143, with chosenColumn+1 and chosenColumn-1 read as the east
                // and west neighbours of each tile.
                for (int y = 16; y < 144; y++)
                {
                    TileData tile = this.tileArray[chosenColumn, y];
                    TileData tileEast = this.tileArray[chosenColumn + 1, y];
                    TileData tileWest = this.tileArray[chosenColumn - 1, y];
                    if (tile.wallMaterial != wallMaterialType.Border && tileEast.wallMaterial != wallMaterialType.Border && tileWest.wallMaterial != wallMaterialType.Border)
                    {
                        if (tile.wallMaterial == wallMaterialType.None || tile.wallMaterial == wallMaterialType.Bars || tile.wallMaterial == wallMaterialType.BarbedWire)
                        {
                            if (tileEast.wallMaterial == wallMaterialType.None || tileEast.wallMaterial == wallMaterialType.Bars || tileEast.wallMaterial == wallMaterialType.BarbedWire)
                            {
                                if (tileWest.wallMaterial == wallMaterialType.None || tileWest.wallMaterial == wallMaterialType.Bars || tileWest.wallMaterial == wallMaterialType.BarbedWire)
                                {
                                    if (tile.floorMaterial == floorMaterialType.None && tile.floorMaterial3 == floorMaterialType.None && tile.floorMaterial4 == floorMaterialType.None && !tile.tracks)
                                    {
                                        this.tileArray[chosenColumn, y].dangerousToWalk = true;
                                        this.tileArray[chosenColumn + 1, y].dangerousToWalk = true;
                                        this.tileArray[chosenColumn - 1, y].dangerousToWalk = true;
                                        int.Parse(this.gc.rnd.RandomSelect("FloorTilesWealthy", "RandomFloorsWalls"));
                                        this.tilemapWalls.ClearTile(chosenColumn, y, 0);
                                        this.tileArray[chosenColumn, y].wallMaterialOffset = 0;
                                        this.tileArray[chosenColumn, y].wallMaterialOffsetTop = 0;
                                        this.tileArray[chosenColumn, y].wallMaterial = wallMaterialType.LockdownWall;
                                        this.tileArray[chosenColumn, y].lockdownWall = true;
                                        // Walls on vertical lines use the same 0.64 world scale
                                        // and face "E".
                                        this.gc.spawnerMain.spawnObjectReal(new Vector3(chosenColumn * 0.64f, y * 0.64f), null, "LockdownWall").direction = "E";
                                        columnPlacedCount++;
                                    }
                                }
                            }
                        }
                    }
                }
                // Same retry rule as for rows: a column that received no walls does not use up an
                // attempt.
                if (columnPlacedCount == 0)
                {
                    k--;
                }
                else
                {
                    base.StartCoroutine(this.SetLockdownWallsLate(chosenColumn, false));
                    columnLines.Add(chosenColumn);
                }
            }
        }
        // Lines were added in shuffled order; sorting lets each adjacent pair (r, r+1) bound one
        // band.
        rowLines.Sort();
        columnLines.Sort();
        // Zone ids number the band grid row by row from 1: zone = r*(columnLines.Count-1) + c + 1.
        // With rowLines [0, 80, 159] and columnLines [0, 48, 159], y 1..80 gives zone 1 for x
        // 1..48 and zone 2 for x 49..159, and y 81..159 gives zones 3 and 4.
        for (int x = 0; x < 160; x++)
        {
            for (int y = 0; y < 160; y++)
            {
                int zone = 0;
                for (int r = 0; r < rowLines.Count - 1; r++)
                {
                    for (int c = 0; c < columnLines.Count - 1; c++)
                    {
                        zone++;
                        // Bounds are exclusive below and inclusive above, so a wall line belongs
                        // to the zone below or west of it. Tiles with x or y equal to 0 match no
                        // cell and keep their previous lockdownZone.
                        if (y > rowLines[r] && y <= rowLines[r + 1] && x > columnLines[c] && x <= columnLines[c + 1])
                        {
                            this.tileArray[x, y].lockdownZone = zone;
                            // Each zone id is added once, and only if at least one tile falls
                            // inside it.
                            if (!this.lockdownZones.Contains(zone))
                            {
                                this.lockdownZones.Add(zone);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that yields once per frame until gc.loadCompleteEarly is true, then ends; it
    /// changes nothing else.
    /// </summary>
    private IEnumerator SetLockdownWallsLate(int lineNum, bool vertical)
    {
        while (!this.gc.loadCompleteEarly)
        {
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Coroutine that waits frame by frame for gc.loadComplete, then spawns one vehicle on tile row
    /// verticalNum and registers it with SpawnDanger.
    /// </summary>
    private IEnumerator SpawnMineCart(int verticalNum)
    {
        while (!this.gc.loadComplete)
        {
            yield return null;
        }
        // gc.Choose picks "E" or "W"; the empty array adds no further options. The choice sets
        // both the spawn x and the direction string passed to spawnObjectReal.
        string text = this.gc.Choose<string>("E", "W", Array.Empty<string>());
        Vector3 vector = Vector3.zero;
        if (text == "E")
        {
            // The Vector2 converts implicitly to a Vector3 with z 0; y is the row index times the
            // 0.64 tile scale used elsewhere in this file.
            vector = new Vector2(-12.16f, (float)verticalNum * 0.64f);
        }
        else if (text == "W")
        {
            vector = new Vector2(114.56f, (float)verticalNum * 0.64f);
        }
        bool flag = false;
        bool flag2 = false;
        // The two tests cover every integer, so exactly one flag is set: themes up to 2 give a
        // mine cart, and 3 and above give a train.
        if (this.gc.levelTheme <= 2)
        {
            flag = true;
        }
        else if (this.gc.levelTheme >= 3)
        {
            flag2 = true;
        }
        // Under the MixedUpLevels challenge the theme is ignored and gc.percentChance(50) decides,
        // again leaving exactly one flag set.
        if (this.gc.challenges.Contains("MixedUpLevels"))
        {
            flag = false;
            flag2 = false;
            if (this.gc.percentChance(50))
            {
                flag = true;
            }
            else
            {
                flag2 = true;
            }
        }
        if (flag)
        {
            // The result of spawnObjectReal is cast to MineCart or Train, so an object of another
            // type under that name makes the cast throw.
            MineCart mineCart = (MineCart)this.gc.spawnerMain.spawnObjectReal(vector, null, "MineCart", text);
            this.gc.spawnerMain.SpawnDanger(mineCart, "Tracks", "TrackSize");
        }
        else if (flag2)
        {
            Train train = (Train)this.gc.spawnerMain.spawnObjectReal(vector, null, "Train", text);
            this.gc.spawnerMain.SpawnDanger(train, "Tracks", "TrackSize");
        }
        yield break;
    }

    /// <summary>
    /// Returns true when the tile at pos lies on the level edge, or has a wall on one side and
    /// another wall on the opposite side or one of its two diagonals. Returns false otherwise, or
    /// if any lookup throws.
    /// </summary>
    public bool DestroyIfBetweenWalls(Vector2 pos)
    {
        // Adding half a tile (0.32) before dividing by 0.64 rounds to the nearest tile for
        // non-negative positions: x = 1.0 gives 1.32 / 0.64 = 2.06, so tile 2.
        int tileX = (int)((pos.x + 0.32f) / 0.64f);
        int tileY = (int)((pos.y + 0.32f) / 0.64f);
        // The int cast truncates toward zero, so in a streaming world negative coordinates are
        // moved down one: x = -0.5 gives -0.18 / 0.64 = -0.28, cast to 0, then -1.
        if (this.gc.streamingWorld)
        {
            if (pos.x < 0f)
            {
                tileX--;
            }
            if (pos.y < 0f)
            {
                tileY--;
            }
        }
        // Neighbour indices and arrays default to the whole-level tileArray; the streaming branch
        // replaces them.
        int eastX = tileX + 1;
        int westX = tileX - 1;
        int northY = tileY + 1;
        int southY = tileY - 1;
        int northEastX = tileX + 1;
        int northWestX = tileX - 1;
        int southEastX = tileX + 1;
        int southWestX = tileX - 1;
        int northEastY = tileY + 1;
        int northWestY = tileY + 1;
        int southEastY = tileY - 1;
        int southWestY = tileY - 1;
        TileData[,] tilesEast = this.tileArray;
        TileData[,] tilesWest = this.tileArray;
        TileData[,] tilesNorth = this.tileArray;
        TileData[,] tilesSouth = this.tileArray;
        TileData[,] tilesNorthEast = this.tileArray;
        TileData[,] tilesNorthWest = this.tileArray;
        TileData[,] tilesSouthEast = this.tileArray;
        TileData[,] tilesSouthWest = this.tileArray;
        if (this.gc.streamingWorld)
        {
            // Chooses the StreamingTileArray that supplies neighbouring chunks:
            // curStreamingTileArray if set, else lastStreamingTileArray2, else
            // lastStreamingTileArray, else the controller's current one. curStreamingTileArray is
            // cleared after GetTileArray, so a later call sees it only if it is set again.
            StreamingTileArray streamingTileArray = this.gc.streamingWorldController.curStreamingTilemaps.streamingTileArray;
            if (this.curStreamingTileArray != null)
            {
                streamingTileArray = this.curStreamingTileArray;
            }
            else if (this.lastStreamingTileArray2 != null)
            {
                streamingTileArray = this.lastStreamingTileArray2;
            }
            else if (this.lastStreamingTileArray != null)
            {
                streamingTileArray = this.lastStreamingTileArray;
            }
            TileData[,] localTiles = this.GetTileArray(tileX, tileY);
            this.curStreamingTileArray = null;
            // After CorrectTile, the code treats 16 and -1 as one step past either side of the
            // local chunk. The branches below swap in the neighbouring chunk's array and wrap the
            // index to 0 or 15.
            tileX = this.CorrectTile(tileX);
            tileY = this.CorrectTile(tileY);
            eastX = tileX + 1;
            westX = tileX - 1;
            northY = tileY + 1;
            southY = tileY - 1;
            northEastX = tileX + 1;
            northWestX = tileX - 1;
            southEastX = tileX + 1;
            southWestX = tileX - 1;
            northEastY = tileY + 1;
            northWestY = tileY + 1;
            southEastY = tileY - 1;
            southWestY = tileY - 1;
            tilesEast = localTiles;
            tilesWest = localTiles;
            tilesNorth = localTiles;
            tilesSouth = localTiles;
            tilesNorthEast = localTiles;
            tilesNorthWest = localTiles;
            tilesSouthEast = localTiles;
            tilesSouthWest = localTiles;
            if (eastX == 16 && northY == 16)
            {
                northEastX = 0;
                northEastY = 0;
                if (streamingTileArray.hasTileArrayNE)
                {
                    tilesNorthEast = streamingTileArray.tileArrayNE.tileArray;
                }
            }
            else if (westX == -1 && northY == 16)
            {
                northWestX = 15;
                northWestY = 0;
                if (streamingTileArray.hasTileArrayNW)
                {
                    tilesNorthWest = streamingTileArray.tileArrayNW.tileArray;
                }
            }
            else if (eastX == 16 && northY == -1)
            {
                southEastX = 0;
                southEastY = 15;
                if (streamingTileArray.hasTileArraySE)
                {
                    tilesSouthEast = streamingTileArray.tileArraySE.tileArray;
                }
            }
            else if (westX == -1 && northY == -1)
            {
                northWestX = 15;
                northWestY = 15;
                if (streamingTileArray.hasTileArraySW)
                {
                    tilesSouthWest = streamingTileArray.tileArraySW.tileArray;
                }
            }
            else
            {
                // Away from corners, east/west and north/south crossings are handled
                // independently. When the neighbouring chunk is missing, the array stays local and
                // the index stays at 16 or -1.
                if (eastX == 16)
                {
                    eastX = 0;
                    if (streamingTileArray.hasTileArrayE)
                    {
                        tilesEast = streamingTileArray.tileArrayE.tileArray;
                    }
                }
                else if (westX == -1)
                {
                    westX = 15;
                    if (streamingTileArray.hasTileArrayW)
                    {
                        tilesWest = streamingTileArray.tileArrayW.tileArray;
                    }
                }
                if (northY == 16)
                {
                    northY = 0;
                    if (streamingTileArray.hasTileArrayN)
                    {
                        tilesNorth = streamingTileArray.tileArrayN.tileArray;
                    }
                }
                else if (southY == -1)
                {
                    southY = 15;
                    if (streamingTileArray.hasTileArrayS)
                    {
                        tilesSouth = streamingTileArray.tileArrayS.tileArray;
                    }
                }
            }
        }
        // A tile on the first or last line of the level on either axis (0 or levelSizeAxis*16)
        // counts as walled in.
        if (tileX == 0 || tileX == this.gc.loadLevel.levelSizeAxis * 16 || tileY == 0 || tileY == this.gc.loadLevel.levelSizeAxis * 16)
        {
            return true;
        }
        // Any exception in the lookups, such as an index outside an array, is swallowed and the
        // method falls through to false.
        try
        {
            // Example: walls at west and north-east return true, while walls only at west and
            // north (a corner) return false, since no test finds a wall opposite either of them.
            if (tilesWest[westX, tileY].wallMaterial != wallMaterialType.None)
            {
                if (tilesEast[eastX, tileY].wallMaterial != wallMaterialType.None || tilesNorthEast[northEastX, northEastY].wallMaterial != wallMaterialType.None || tilesSouthEast[southEastX, southEastY].wallMaterial != wallMaterialType.None)
                {
                    return true;
                }
            }
            if (tilesEast[eastX, tileY].wallMaterial != wallMaterialType.None)
            {
                if (tilesWest[westX, tileY].wallMaterial != wallMaterialType.None || tilesNorthWest[northWestX, northWestY].wallMaterial != wallMaterialType.None || tilesSouthWest[southWestX, southWestY].wallMaterial != wallMaterialType.None)
                {
                    return true;
                }
            }
            // Same pattern on the vertical axis: a north wall needs a wall at south, south-east or
            // south-west.
            if (tilesNorth[tileX, northY].wallMaterial != wallMaterialType.None)
            {
                if (tilesSouth[tileX, southY].wallMaterial != wallMaterialType.None || tilesSouthEast[southEastX, southEastY].wallMaterial != wallMaterialType.None || tilesSouthWest[southWestX, southWestY].wallMaterial != wallMaterialType.None)
                {
                    return true;
                }
            }
            if (tilesSouth[tileX, southY].wallMaterial != wallMaterialType.None)
            {
                if (tilesNorth[tileX, northY].wallMaterial != wallMaterialType.None || tilesNorthEast[northEastX, northEastY].wallMaterial != wallMaterialType.None || tilesNorthWest[northWestX, northWestY].wallMaterial != wallMaterialType.None)
                {
                    return true;
                }
            }
            if (tilesSouth[tileX, southY].wallMaterial != wallMaterialType.None && tilesNorth[tileX, northY].wallMaterial != wallMaterialType.None)
            {
                return true;
            }
        }
        catch
        {
        }
        return false;
    }

    public List<PrisonBroken> prisonsBroken = new List<PrisonBroken>();

    public List<Vector2> destroyedWalls = new List<Vector2>();

    public List<Vector2> lakeTiles = new List<Vector2>();

    public List<Vector2> lakeLightLocations = new List<Vector2>();

    public List<Vector2> changedLakeColorTiles = new List<Vector2>();

    public List<byte> changedLakeColor = new List<byte>();

    public List<Vector2> oilTiles = new List<Vector2>();

    public List<Vector2> waterTiles = new List<Vector2>();

    public List<Vector2> oozeTiles = new List<Vector2>();

    public List<Vector2> doorPositions = new List<Vector2>();

    public List<Vector2> windowPositionsNS = new List<Vector2>();

    public List<Vector2> windowPositionsEW = new List<Vector2>();

    public List<string> simpleObjects = new List<string>();

    public List<Vector2> simpleObjectPositions = new List<Vector2>();

    public List<TileData> conveyorBeltList = new List<TileData>();

    public List<OozeEdge> oozeEdges = new List<OozeEdge>();

    public List<Vector2> bushShakingPositions = new List<Vector2>();

    private bool dynamicWallTops = true;

    public List<Vector2> wallSizes = new List<Vector2>();

    public List<StreamingTilemaps> endOfFrameSetupFloorTilemaps = new List<StreamingTilemaps>();

    public List<TileData> endOfFrameSetupTiles = new List<TileData>();

    public List<StreamingTileArray> endOfFrameSetupTileArrays = new List<StreamingTileArray>();

    public List<Vector2> minimapUpdates = new List<Vector2>();

    public List<Vector2> minimapOozeUpdates = new List<Vector2>();

    /// <summary>
    /// Zone ids written by PlaceLockdownWalls, each at most once, in the order its x-then-y scan
    /// first reaches them.
    /// </summary>
    public List<int> lockdownZones = new List<int>();
}
