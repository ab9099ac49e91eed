public partial class TileInfo : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Flood-fills a lake outward from pos over the eight neighbouring tiles, one 0.64 step apart,
    /// recursing with expandLevel raised by one. With expandLimit 3 the seed runs at level 0, its
    /// neighbours at level 1 and theirs at level 2, and level-2 calls stop after placing, so the
    /// lake fits in a 5x5 block around the seed. Tiles already flagged water, ice or organic by
    /// CreateLakeTile end their branch, so placed tiles are not expanded again.
    /// </summary>
    public void CreateLake(UnityEngine.Vector2 pos, int expandLevel, int expandLimit, string lakeType)
    {
        // An expandLimit of zero or less places nothing.
        if (expandLevel >= expandLimit)
        {
            return;
        }
        // These three checks apply only past the seed: at level 0 a tile that is already lake is
        // allowed, so calling on an existing lake still spreads from it. CreateLakeTile rejects
        // organic tiles, so the seed tile itself is then left as it is.
        if ((lakeType == "Water" && GetTileData(pos).water) && expandLevel != 0)
        {
            return;
        }
        if ((lakeType == "Ice" && GetTileData(pos).ice) && expandLevel != 0)
        {
            return;
        }
        if (GetTileData(pos).organic && expandLevel != 0)
        {
            return;
        }
        TileData tileData = GetTileData(pos);
        // Intact walls end the branch; a destroyed wall counts as open ground.
        if ((tileData.wallMaterial != wallMaterialType.None) && !tileData.destroyedWall)
        {
            return;
        }
        // Scans the 5x5 block from posX-2 to posX+2 and posY-2 to posY+2; any wall, or any floor
        // other than Water, Ice or None, within two tiles ends the branch. CreateLakeTile repeats
        // the same scan before placing.
        int num = -2;
        while (num < 3)
        {
            int num2 = -2;
            while (num2 < 3)
            {
                if ((tileArray[tileData.posX + num, tileData.posY + num2].wallMaterial != wallMaterialType.None) || ((tileArray[tileData.posX + num, tileData.posY + num2].floorMaterial != floorMaterialType.Water) && (tileArray[tileData.posX + num, tileData.posY + num2].floorMaterial != floorMaterialType.Ice) && (tileArray[tileData.posX + num, tileData.posY + num2].floorMaterial != floorMaterialType.None)))
                {
                    return;
                }
                num2++;
            }
            num++;
        }
        // The result is ignored: if CreateLakeTile refuses this tile, for example for a hole,
        // tracks or an overlapping object, the neighbours are still tried.
        CreateLakeTile(new UnityEngine.Vector2(pos.x, pos.y), lakeType);
        // Raised before the recursive calls so each neighbour runs one level deeper; the check
        // below skips eight calls that would all return at the first guard.
        expandLevel++;
        if (expandLevel >= expandLimit)
        {
            return;
        }
        // Neighbours go east, north, west, south, then northeast, northwest, southwest, southeast;
        // each call runs its whole subtree before the next starts, so earlier directions claim
        // shared tiles first.
        CreateLake(new UnityEngine.Vector2(pos.x + 0.64f, pos.y), expandLevel, expandLimit, lakeType);
        CreateLake(new UnityEngine.Vector2(pos.x, pos.y + 0.64f), expandLevel, expandLimit, lakeType);
        CreateLake(new UnityEngine.Vector2(pos.x - 0.64f, pos.y), expandLevel, expandLimit, lakeType);
        CreateLake(new UnityEngine.Vector2(pos.x, pos.y - 0.64f), expandLevel, expandLimit, lakeType);
        CreateLake(new UnityEngine.Vector2(pos.x + 0.64f, pos.y + 0.64f), expandLevel, expandLimit, lakeType);
        CreateLake(new UnityEngine.Vector2(pos.x - 0.64f, pos.y + 0.64f), expandLevel, expandLimit, lakeType);
        CreateLake(new UnityEngine.Vector2(pos.x - 0.64f, pos.y - 0.64f), expandLevel, expandLimit, lakeType);
        CreateLake(new UnityEngine.Vector2(pos.x + 0.64f, pos.y - 0.64f), expandLevel, expandLimit, lakeType);
    }

    /// <summary>
    /// Turns one tile into water or ice and returns true, or returns false and leaves the tile
    /// untouched when any check fails. Beyond CreateLake's checks it also refuses holes, conveyor
    /// belts, tracks, lockdown walls and tiles under an object sprite.
    /// </summary>
    public bool CreateLakeTile(UnityEngine.Vector2 pos, string lakeType)
    {
        TileData tileData = GetTileData(pos);
        if ((((tileData.hole || tileData.conveyorBelt) || tileData.tracks) || tileData.lockdownWall) || ((tileData.wallMaterial != wallMaterialType.None) && !tileData.destroyedWall))
        {
            return false;
        }
        int num = -2;
        while (num < 3)
        {
            int num2 = -2;
            while (num2 < 3)
            {
                if ((tileArray[tileData.posX + num, tileData.posY + num2].wallMaterial != wallMaterialType.None) || ((tileArray[tileData.posX + num, tileData.posY + num2].floorMaterial != floorMaterialType.Water) && (tileArray[tileData.posX + num, tileData.posY + num2].floorMaterial != floorMaterialType.Ice) && (tileArray[tileData.posX + num, tileData.posY + num2].floorMaterial != floorMaterialType.None)))
                {
                    return false;
                }
                num2++;
            }
            num++;
        }
        // Any "ObjectRealSprite" found at pos blocks the tile, whatever the object is.
        if (IsOverlapping(pos, "ObjectRealSprite") != null)
        {
            return false;
        }
        if ((lakeType == "Water") && tileData.water)
        {
            return false;
        }
        if ((lakeType == "Ice") && tileData.ice)
        {
            return false;
        }
        // Tiles already organic are refused for either type, so a water lake and an ice lake never
        // overwrite each other's tiles.
        if (tileData.organic)
        {
            return false;
        }
        // A lakeType other than "Water" or "Ice" sets neither flag nor floor offset, but still
        // goes on to mark the tile organic and lake below.
        if (lakeType == "Water")
        {
            tileData.water = true;
            tileArray[tileData.posX, tileData.posY].floorMaterialOffset4 = 688;
        }
        if (lakeType == "Ice")
        {
            tileData.ice = true;
            tileArray[tileData.posX, tileData.posY].floorMaterialOffset4 = 712;
        }
        // organic is the flag CreateLake reads to stop revisiting, and lake is what CreateBush
        // checks around a candidate bush.
        tileData.organic = true;
        tileData.lake = true;
        this.tilemapFloors4.SetTile(tileData.posX, tileData.posY, 0, 1);
        // Grows the lake's bounding box: lakeE, lakeW, lakeN and lakeS keep world coordinates and
        // the matching Tile fields keep tile indices. A side moves only when strictly passed, so a
        // tile level with the current edge leaves it unchanged.
        if (pos.x > this.lakeE)
        {
            this.lakeE = pos.x;
            this.lakeETile = tileData.posX;
        }
        if (pos.x < this.lakeW)
        {
            this.lakeW = pos.x;
            this.lakeWTile = tileData.posX;
        }
        if (pos.y > this.lakeN)
        {
            this.lakeN = pos.y;
            this.lakeNTile = tileData.posY;
        }
        if (pos.y < this.lakeS)
        {
            this.lakeS = pos.y;
            this.lakeSTile = tileData.posY;
        }
        return true;
    }

    /// <summary>
    /// Grows a bush patch in eight directions like CreateLake, but with a depth limit redrawn on
    /// every call. InitState reseeds Unity's shared random state from position and level, so the
    /// same call always draws the same limit, and later random draws elsewhere continue from this
    /// seed. For pos (1.28, 0.64) at level 0 the seed is 12 + 6 + 0 = 18.
    /// </summary>
    public void CreateBushCluster(UnityEngine.Vector2 pos, int expandLevel)
    {
        UnityEngine.Random.InitState((int)(pos.x * 10f) + (int)(pos.y * 10f) + expandLevel);
        // Range with int bounds excludes the maximum, so num is 1 or 2. Level 2 goes on only when
        // its own draw gives 2, and level 3 always stops, so bushes reach at most two tiles from
        // the seed.
        int num = UnityEngine.Random.Range(1, 3);
        if (expandLevel > num)
        {
            return;
        }
        TileData tileData = GetTileData(pos);
        // An existing bush stops later levels but not the seed, so a cluster can be grown from a
        // tile that already has one.
        if ((IsOverlappingObject(pos, "ObjectReal", "Bush") != null) || tileData.bush)
        {
            if (expandLevel != 0)
            {
                return;
            }
        }
        if ((tileData.wallMaterial != wallMaterialType.None) && !tileData.destroyedWall)
        {
            return;
        }
        // CreateBush may refuse the tile, yet the neighbours are still tried; the level limit
        // alone then bounds that branch.
        CreateBush(new UnityEngine.Vector2(pos.x, pos.y));
        CreateBushCluster(new UnityEngine.Vector2(pos.x + 0.64f, pos.y), expandLevel + 1);
        CreateBushCluster(new UnityEngine.Vector2(pos.x, pos.y + 0.64f), expandLevel + 1);
        CreateBushCluster(new UnityEngine.Vector2(pos.x - 0.64f, pos.y), expandLevel + 1);
        CreateBushCluster(new UnityEngine.Vector2(pos.x, pos.y - 0.64f), expandLevel + 1);
        CreateBushCluster(new UnityEngine.Vector2(pos.x + 0.64f, pos.y + 0.64f), expandLevel + 1);
        CreateBushCluster(new UnityEngine.Vector2(pos.x - 0.64f, pos.y + 0.64f), expandLevel + 1);
        CreateBushCluster(new UnityEngine.Vector2(pos.x - 0.64f, pos.y - 0.64f), expandLevel + 1);
        CreateBushCluster(new UnityEngine.Vector2(pos.x + 0.64f, pos.y - 0.64f), expandLevel + 1);
    }

    /// <summary>
    /// Spawns one bush at pos and returns true, or false when the tile is a hole, water, ice,
    /// conveyor belt, intact wall, indoors, already a bush or under an object sprite. It also
    /// refuses when any of eight probes around pos finds a lake; these probes use offsets of 1
    /// unit, not the 0.64 tile step used elsewhere in this class.
    /// </summary>
    public bool CreateBush(UnityEngine.Vector2 pos)
    {
        TileData tileData = GetTileData(pos);
        if (((((tileData.hole || tileData.water) || tileData.ice) || tileData.conveyorBelt) || ((tileData.wallMaterial != wallMaterialType.None) && !tileData.destroyedWall)) || (((((((GetTileData(new UnityEngine.Vector2(pos.x, pos.y + 1f)).lake || GetTileData(new UnityEngine.Vector2(pos.x + 1f, pos.y + 1f)).lake) || GetTileData(new UnityEngine.Vector2(pos.x + 1f, pos.y)).lake) || GetTileData(new UnityEngine.Vector2(pos.x + 1f, pos.y - 1f)).lake) || GetTileData(new UnityEngine.Vector2(pos.x, pos.y - 1f)).lake) || GetTileData(new UnityEngine.Vector2(pos.x - 1f, pos.y - 1f)).lake) || GetTileData(new UnityEngine.Vector2(pos.x - 1f, pos.y)).lake) || GetTileData(new UnityEngine.Vector2(pos.x - 1f, pos.y + 1f)).lake) || IsIndoors(pos))
        {
            return false;
        }
        if ((IsOverlapping(pos, "ObjectRealSprite") != null) || tileData.bush)
        {
            return false;
        }
        // The bush flag is set after spawning, so a later call on the same tile returns false at
        // the check above.
        this.gc.spawnerMain.spawnObjectReal(pos, null, "Bush");
        tileData.bush = true;
        return true;
    }

    /// <summary>
    /// Server only: walks randomly through tiles already holding the liquid and spills it on the
    /// first tile that lacks it, giving up without spilling once past level 4. With "Water" on a
    /// wet tile, a draw of 2 moves west; if that tile has no oil or ooze the walk recurses there at
    /// level 1, and if it has no water yet, water is spilled there.
    /// </summary>
    public void ExpandLiquid(UnityEngine.Vector2 pos, string liquidType, int expandLevel)
    {
        if ((expandLevel > 4) || !this.gc.serverPlayer)
        {
            return;
        }
        // If pos itself lacks the liquid, it is spilled here and the walk ends. Types other than
        // "Water" and "Oil" skip both checks and step straight to a neighbour.
        if ((liquidType == "Water") && !GetTileData(pos).spillWater)
        {
            SpillLiquid(new UnityEngine.Vector2(pos.x, pos.y), liquidType, true);
            return;
        }
        if ((liquidType == "Oil") && !GetTileData(pos).spillOil)
        {
            SpillLiquid(new UnityEngine.Vector2(pos.x, pos.y), liquidType, true);
            return;
        }
        // Range(0, 4) with int bounds gives 0 to 3; these pick east, north, west and south in the
        // chain below.
        int num = UnityEngine.Random.Range(0, 4);
        UnityEngine.Vector2 zero = UnityEngine.Vector2.zero;
        if (num == 0)
        {
            zero = new UnityEngine.Vector2(pos.x + 0.64f, pos.y);
        }
        else
        {
            if (num == 4)
            {
                zero = new UnityEngine.Vector2(pos.x + 0.64f, pos.y + 0.64f);
            }
            else
            {
                if (num == 1)
                {
                    zero = new UnityEngine.Vector2(pos.x, pos.y + 0.64f);
                }
                else
                {
                    if (num == 5)
                    {
                        zero = new UnityEngine.Vector2(pos.x - 0.64f, pos.y + 0.64f);
                    }
                    else
                    {
                        if (num == 2)
                        {
                            zero = new UnityEngine.Vector2(pos.x - 0.64f, pos.y);
                        }
                        else
                        {
                            if (num == 6)
                            {
                                zero = new UnityEngine.Vector2(pos.x - 0.64f, pos.y - 0.64f);
                            }
                            else
                            {
                                if (num == 3)
                                {
                                    zero = new UnityEngine.Vector2(pos.x, pos.y - 0.64f);
                                }
                                else
                                {
                                    if (num == 7)
                                    {
                                        zero = new UnityEngine.Vector2(pos.x + 0.64f, pos.y - 0.64f);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Water keeps walking only over tiles free of oil and ooze, and oil only over tiles free
        // of ooze; otherwise SpillLiquid is tried on the blocking tile, where the existing oil or
        // ooze makes it refuse.
        TileData tileData = GetTileData(zero);
        if (((liquidType == "Water") && !tileData.spillOil) && !tileData.spillOoze)
        {
            ExpandLiquid(zero, liquidType, expandLevel + 1);
            return;
        }
        if ((liquidType == "Oil") && !tileData.spillOoze)
        {
            ExpandLiquid(zero, liquidType, expandLevel + 1);
            return;
        }
        SpillLiquid(zero, liquidType, true);
    }

    /// <summary>
    /// Spreads a spill over a patch: spills at pos, then recurses into all eight neighbours one
    /// level deeper. The radius is redrawn per call from Range(2, 4), which gives 2 or 3, so a
    /// level-3 call continues only on a draw of 3 and level 4 always stops. Runs only on the
    /// server.
    /// </summary>
    public void SpillLiquidLarge(UnityEngine.Vector2 pos, string liquidType, bool sendToClients, int expandLevel, bool canSpillIndoors)
    {
        int num = UnityEngine.Random.Range(2, 4);
        if ((expandLevel > num) || !this.gc.serverPlayer)
        {
            return;
        }
        // Past the seed, a tile already holding the same liquid ends the branch, which stops the
        // eight-way recursion from re-covering the patch.
        if (((liquidType == "Water") && GetTileData(pos).spillWater) && expandLevel != 0)
        {
            return;
        }
        if (((liquidType == "Oil") && GetTileData(pos).spillOil) && expandLevel != 0)
        {
            return;
        }
        TileData tileData = GetTileData(pos);
        // Intact walls stop the spread, and indoor tiles do too unless canSpillIndoors is set.
        if ((((tileData.wallMaterial != wallMaterialType.None) && !tileData.destroyedWall) || (IsIndoors(pos) && !canSpillIndoors)))
        {
            return;
        }
        // SpillLiquid's result is ignored, so a tile it refuses, such as lake water or a closed
        // door, still passes the spill on to its neighbours.
        SpillLiquid(new UnityEngine.Vector2(pos.x, pos.y), liquidType, sendToClients);
        SpillLiquidLarge(new UnityEngine.Vector2(pos.x + 0.64f, pos.y), liquidType, sendToClients, expandLevel + 1, canSpillIndoors);
        SpillLiquidLarge(new UnityEngine.Vector2(pos.x, pos.y + 0.64f), liquidType, sendToClients, expandLevel + 1, canSpillIndoors);
        SpillLiquidLarge(new UnityEngine.Vector2(pos.x - 0.64f, pos.y), liquidType, sendToClients, expandLevel + 1, canSpillIndoors);
        SpillLiquidLarge(new UnityEngine.Vector2(pos.x, pos.y - 0.64f), liquidType, sendToClients, expandLevel + 1, canSpillIndoors);
        SpillLiquidLarge(new UnityEngine.Vector2(pos.x + 0.64f, pos.y + 0.64f), liquidType, sendToClients, expandLevel + 1, canSpillIndoors);
        SpillLiquidLarge(new UnityEngine.Vector2(pos.x - 0.64f, pos.y + 0.64f), liquidType, sendToClients, expandLevel + 1, canSpillIndoors);
        SpillLiquidLarge(new UnityEngine.Vector2(pos.x - 0.64f, pos.y - 0.64f), liquidType, sendToClients, expandLevel + 1, canSpillIndoors);
        SpillLiquidLarge(new UnityEngine.Vector2(pos.x + 0.64f, pos.y - 0.64f), liquidType, sendToClients, expandLevel + 1, canSpillIndoors);
    }

    /// <summary>
    /// Marks one tile with a water or oil spill, records it in waterTiles or oilTiles, tells
    /// clients when asked, redraws the tile and its four orthogonal neighbours and returns true.
    /// Any exception, such as from an overlapping sprite whose parent lacks an ObjectReal
    /// component, is logged and reported as false.
    /// </summary>
    public bool SpillLiquid(UnityEngine.Vector2 pos, string liquidType, bool sendToClients)
    {
        try
        {
            TileData tileData = GetTileData(pos);
            // Lake water, holes, conveyor belts and intact walls refuse spills; ice tiles are not
            // refused here.
            if (((tileData.hole || tileData.water) || tileData.conveyorBelt) || ((tileData.wallMaterial != wallMaterialType.None) && !tileData.destroyedWall))
            {
                return false;
            }
            // A closed, undestroyed door or a window not yet hit blocks the spill; other objects
            // do not.
            UnityEngine.GameObject gameObject = IsOverlapping(pos, "ObjectRealSprite");
            if (gameObject != null)
            {
                if (gameObject.transform.parent.GetComponent<ObjectReal>().objectName == "Door")
                {
                    Door component = gameObject.transform.parent.GetComponent<Door>();
                    if (!component.open && !component.destroyed)
                    {
                        return false;
                    }
                }
                else
                {
                    if ((gameObject.transform.parent.GetComponent<ObjectReal>().objectName == "Window") && !gameObject.transform.parent.GetComponent<Window>().hitWindowOnce)
                    {
                        return false;
                    }
                }
            }
            if (liquidType == "Water")
            {
                // Water never lands on a tile with any spill, while oil below displaces water and
                // takes its place.
                if (((tileData.spillWater || tileData.spillOil) || tileData.spillOoze))
                {
                    return false;
                }
                tileData.spillWater = true;
                // The lists store tile indices as floats, so removals elsewhere build the same
                // Vector2 from posX and posY to match an entry.
                this.waterTiles.Add(new UnityEngine.Vector2((float)tileData.posX, (float)tileData.posY));
                // The RPC goes out only in multiplayer and only when sendToClients is set.
                if (this.gc.multiplayerMode && sendToClients)
                {
                    this.gc.playerAgent.objectMult.CallRpcSpillLiquid(pos, liquidType);
                }
            }
            else
            {
                // Any liquidType other than "Water" or "Oil" changes no flags but still reaches
                // the redraw and returns true.
                if (liquidType == "Oil")
                {
                    if (tileData.spillOil || tileData.spillOoze)
                    {
                        return false;
                    }
                    if (tileData.spillWater)
                    {
                        tileData.spillWater = false;
                        this.waterTiles.Remove(new UnityEngine.Vector2((float)tileData.posX, (float)tileData.posY));
                    }
                    tileData.spillOil = true;
                    this.oilTiles.Add(new UnityEngine.Vector2((float)tileData.posX, (float)tileData.posY));
                    if (this.gc.multiplayerMode && sendToClients)
                    {
                        this.gc.playerAgent.objectMult.CallRpcSpillLiquid(pos, liquidType);
                    }
                }
            }
            // Each neighbour's edge shape depends on this tile, so all five are redrawn; Build
            // runs once afterwards so the tilemap is rebuilt a single time for the whole change.
            this.UpdateLiquid(pos, liquidType);
            this.UpdateLiquid(new UnityEngine.Vector3(pos.x, pos.y + 0.64f, 0f), liquidType);
            this.UpdateLiquid(new UnityEngine.Vector3(pos.x, pos.y - 0.64f, 0f), liquidType);
            this.UpdateLiquid(new UnityEngine.Vector3(pos.x + 0.64f, pos.y, 0f), liquidType);
            this.UpdateLiquid(new UnityEngine.Vector3(pos.x - 0.64f, pos.y, 0f), liquidType);
            this.tilemapLiquid.Build();
            return true;
        }
        catch
        {
            // Logs position, type and the client flag, then reports failure.
            UnityEngine.Debug.LogError(((("SpillLiquid Error: " + pos) + " - " + liquidType) + " - ") + sendToClients.ToString());
            return false;
        }
    }

    /// <summary>
    /// Removes a water or oil spill from one tile and redraws its neighbourhood. Removing oil also
    /// clears groundFire, so FireSpreadOil can light the tile again after a later spill. Other
    /// liquidType values change no flags but still clear the tile's graphic.
    /// </summary>
    public void CleanUpLiquid(UnityEngine.Vector2 pos, string liquidType)
    {
        TileData tileData = GetTileData(pos);
        if (liquidType == "Water")
        {
            tileData.spillWater = false;
            this.waterTiles.Remove(new UnityEngine.Vector2((float)tileData.posX, (float)tileData.posY));
        }
        else
        {
            if (liquidType == "Oil")
            {
                tileData.spillOil = false;
                tileData.groundFire = false;
                this.oilTiles.Remove(new UnityEngine.Vector2((float)tileData.posX, (float)tileData.posY));
            }
        }
        // "None" clears this tile's liquid cell. Each orthogonal neighbour is then redrawn with
        // the spill it holds, water checked first, so its edge no longer joins this tile.
        this.UpdateLiquid(pos, "None");
        UnityEngine.Vector3 pos2 = new UnityEngine.Vector3(pos.x, pos.y + 0.64f, 0f);
        if (this.GetTileData(pos2).spillWater)
        {
            this.UpdateLiquid(pos2, "Water");
        }
        else
        {
            if (this.GetTileData(pos2).spillOil)
            {
                this.UpdateLiquid(pos2, "Oil");
            }
        }
        UnityEngine.Vector3 pos3 = new UnityEngine.Vector3(pos.x, pos.y - 0.64f, 0f);
        if (this.GetTileData(pos3).spillWater)
        {
            this.UpdateLiquid(pos3, "Water");
        }
        else
        {
            if (this.GetTileData(pos3).spillOil)
            {
                this.UpdateLiquid(pos3, "Oil");
            }
        }
        UnityEngine.Vector3 pos4 = new UnityEngine.Vector3(pos.x + 0.64f, pos.y, 0f);
        if (this.GetTileData(pos4).spillWater)
        {
            this.UpdateLiquid(pos4, "Water");
        }
        else
        {
            if (this.GetTileData(pos4).spillOil)
            {
                this.UpdateLiquid(pos4, "Oil");
            }
        }
        UnityEngine.Vector3 pos5 = new UnityEngine.Vector3(pos.x - 0.64f, pos.y);
        if (this.GetTileData(pos5).spillWater)
        {
            this.UpdateLiquid(pos5, "Water");
        }
        else
        {
            if (this.GetTileData(pos5).spillOil)
            {
                this.UpdateLiquid(pos5, "Oil");
            }
        }
        // One Build after all five redraws.
        this.tilemapLiquid.Build();
    }

    /// <summary>
    /// Redraws one cell of tilemapLiquid as a base index plus a four-bit neighbour mask: north adds
    /// 1, west 2, south 4, east 8, giving 16 variants per liquid. A water tile whose north and east
    /// neighbours also hold water gets 576 + 1 + 8 = 585.
    /// </summary>
    public void UpdateLiquid(UnityEngine.Vector2 pos, string liquidType)
    {
        TileData tileData = GetTileData(pos);
        TileData tileData2 = GetTileData(new UnityEngine.Vector3(pos.x, pos.y + 0.64f, 0f));
        TileData tileData3 = GetTileData(new UnityEngine.Vector3(pos.x, pos.y - 0.64f, 0f));
        TileData tileData4 = GetTileData(new UnityEngine.Vector3(pos.x + 0.64f, pos.y, 0f));
        TileData tileData5 = GetTileData(new UnityEngine.Vector3(pos.x - 0.64f, pos.y, 0f));
        // "None" clears the cell; since the oil block at the end needs "Oil", "Water" or "Ooze",
        // nothing is drawn back afterwards.
        if (liquidType == "None")
        {
            tilemapLiquid.ClearTile(tileData.posX, tileData.posY, 0);
        }
        else
        {
            // Ooze is drawn only when "Ooze" is asked for; a redraw for water or oil leaves an
            // ooze cell as it is.
            if (((liquidType == "Ooze") && tileData.spillOoze))
            {
                int num = 1304;
                if (tileData2.spillOoze)
                {
                    num++;
                }
                if (tileData5.spillOoze)
                {
                    num += 2;
                }
                if (tileData3.spillOoze)
                {
                    num += 4;
                }
                if (tileData4.spillOoze)
                {
                    num += 8;
                }
                tilemapLiquid.SetTile(tileData.posX, tileData.posY, 0, num);
            }
            else
            {
                // The cell shows water whenever the tile holds water, whichever of the three types
                // triggered the redraw, so a neighbour redrawn for an oil spill still keeps
                // correct water edges.
                if ((((liquidType == "Water") && tileData.spillWater) || ((liquidType == "Oil") && tileData.spillWater)) || ((liquidType == "Ooze") && tileData.spillWater))
                {
                    int num = 576;
                    if (tileData2.spillWater)
                    {
                        num++;
                    }
                    if (tileData5.spillWater)
                    {
                        num += 2;
                    }
                    if (tileData3.spillWater)
                    {
                        num += 4;
                    }
                    if (tileData4.spillWater)
                    {
                        num += 8;
                    }
                    tilemapLiquid.SetTile(tileData.posX, tileData.posY, 0, num);
                }
            }
        }
        // Runs after the branches above and overwrites the same cell when the tile holds oil; its
        // mask counts only oily neighbours, so oil and water edges never join.
        if ((((liquidType == "Oil") && tileData.spillOil) || ((liquidType == "Water") && tileData.spillOil)) || ((liquidType == "Ooze") && tileData.spillOil))
        {
            int num = 592;
            if (tileData2.spillOil)
            {
                num++;
            }
            if (tileData5.spillOil)
            {
                num += 2;
            }
            if (tileData3.spillOil)
            {
                num += 4;
            }
            if (tileData4.spillOil)
            {
                num += 8;
            }
            tilemapLiquid.SetTile(tileData.posX, tileData.posY, 0, num);
        }
    }

    /// <summary>
    /// Lights an oil tile once and returns true; tiles without oil, or already burning, return
    /// false. groundFire is set before spawning so the tile is not lit twice, and stays set until
    /// CleanUpLiquid removes the oil. The fire is placed at posX and posY times 0.64.
    /// </summary>
    public bool FireSpreadOil(TileData tileData, PlayfieldObject sourceObject)
    {
        if (tileData.spillOil && !tileData.groundFire)
        {
            tileData.groundFire = true;
            gc.spawnerMain.SpawnFire(sourceObject, new UnityEngine.Vector3(tileData.posX * 0.64f, tileData.posY * 0.64f, 0f), true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Advances the ooze front one step. One random edge plus every edge whose timer has reached
    /// its limit try SpillOoze on their four orthogonal neighbours; each newly oozed tile becomes a
    /// new edge, and the edges processed are dropped. Agents wandering toward a tile now under ooze
    /// are told to repath, and the liquid tilemap is rebuilt once.
    /// </summary>
    public void ExpandOoze()
    {
        System.Collections.Generic.List<UnityEngine.Vector2> list = new System.Collections.Generic.List<UnityEngine.Vector2>();
        System.Collections.Generic.List<UnityEngine.Vector2> list2 = new System.Collections.Generic.List<UnityEngine.Vector2>();
        System.Collections.Generic.List<UnityEngine.Vector2> list3 = new System.Collections.Generic.List<UnityEngine.Vector2>();
        // With no edges nothing happens: no timers advance and no Build runs.
        if (this.oozeEdges.Count == 0)
        {
            return;
        }
        // The random pick may also time out below and be listed twice; its second pass adds
        // nothing, since SpillOoze refuses tiles already under ooze.
        UnityEngine.Vector2 item = this.oozeEdges[UnityEngine.Random.Range(0, this.oozeEdges.Count)].oozeEdgePosition;
        list.Add(item);
        // Every edge's timer advances on every call, so an edge never picked at random still
        // expands once its timer reaches its limit.
        for (int i = 0; i < this.oozeEdges.Count; i++)
        {
            this.oozeEdges[i].oozeEdgeTime++;
            if (this.oozeEdges[i].oozeEdgeTime >= this.oozeEdges[i].oozeEdgeTimeLimit)
            {
                list.Add(this.oozeEdges[i].oozeEdgePosition);
            }
        }
        for (int j = 0; j < list.Count; j++)
        {
            UnityEngine.Vector2 vector = list[j];
            UnityEngine.Vector2 vector2 = new UnityEngine.Vector2(vector.x + 0.64f, vector.y);
            if (this.SpillOoze(vector2))
            {
                list2.Add(vector2);
            }
            vector2 = new UnityEngine.Vector2(vector.x - 0.64f, vector.y);
            if (this.SpillOoze(vector2))
            {
                list2.Add(vector2);
            }
            vector2 = new UnityEngine.Vector2(vector.x, vector.y + 0.64f);
            if (this.SpillOoze(vector2))
            {
                list2.Add(vector2);
            }
            vector2 = new UnityEngine.Vector2(vector.x, vector.y - 0.64f);
            if (this.SpillOoze(vector2))
            {
                list2.Add(vector2);
            }
            list3.Add(vector);
        }
        for (int k = 0; k < list2.Count; k++)
        {
            OozeEdge oozeEdge = new OozeEdge();
            oozeEdge.oozeEdgePosition = list2[k];
            oozeEdge.oozeEdgeTime = 0;
            // Range(8, 15) with int bounds gives 8 to 14 calls before a new edge expands on its
            // own.
            oozeEdge.oozeEdgeTimeLimit = UnityEngine.Random.Range(8, 15);
            this.oozeEdges.Add(oozeEdge);
        }
        // For each processed position only the first matching edge is removed.
        for (int l = 0; l < list3.Count; l++)
        {
            for (int m = 0; m < this.oozeEdges.Count; m++)
            {
                if (list3[l] == this.oozeEdges[m].oozeEdgePosition)
                {
                    this.oozeEdges.Remove(this.oozeEdges[m]);
                    break;
                }
            }
        }
        // Only living agents whose latest goal is WanderFar and whose wanderFarDest is now under
        // ooze are flagged.
        for (int n = 0; n < this.gc.agentList.Count; n++)
        {
            Agent agent = this.gc.agentList[n];
            if ((agent.mostRecentGoalCode == goalType.WanderFar) && !agent.dead && GetTileData(agent.wanderFarDest).spillOoze)
            {
                this.DoWandererRepathSpecific(agent);
            }
        }
        this.tilemapLiquid.Build();
    }

    /// <summary>
    /// Puts ooze on one tile and returns true, or false when refused. Unlike SpillLiquid, it passes
    /// intact walls that are lockdown walls, bars or barbed wire. A tile already under ooze is
    /// refused, which keeps ExpandOoze from spreading back over itself. Ooze replaces any water or
    /// oil spill on the tile.
    /// </summary>
    public bool SpillOoze(UnityEngine.Vector2 pos)
    {
        TileData tileData = GetTileData(pos);
        if (((tileData.hole || tileData.water) || tileData.conveyorBelt) || (((((tileData.wallMaterial != wallMaterialType.None) && !tileData.destroyedWall) && !tileData.lockdownWall) && (tileData.wallMaterial != wallMaterialType.Bars)) && (tileData.wallMaterial != wallMaterialType.BarbedWire)))
        {
            return false;
        }
        // Doors and windows block here the same way as in SpillLiquid.
        UnityEngine.GameObject gameObject = IsOverlapping(pos, "ObjectRealSprite");
        if (gameObject != null)
        {
            if (gameObject.transform.parent.GetComponent<ObjectReal>().objectName == "Door")
            {
                Door component = gameObject.transform.parent.GetComponent<Door>();
                if (!component.open && !component.destroyed)
                {
                    return false;
                }
            }
            else
            {
                if ((gameObject.transform.parent.GetComponent<ObjectReal>().objectName == "Window") && !gameObject.transform.parent.GetComponent<Window>().hitWindowOnce)
                {
                    return false;
                }
            }
        }
        if (tileData.spillOoze)
        {
            return false;
        }
        // All three floor layers must be None, ClearFloor, CityParkFloor or DirtFloor; any other
        // floor on any layer refuses the ooze.
        if ((((((tileData.floorMaterial != floorMaterialType.None) && (tileData.floorMaterial != floorMaterialType.ClearFloor)) && (tileData.floorMaterial != floorMaterialType.CityParkFloor)) && (tileData.floorMaterial != floorMaterialType.DirtFloor)) || (((tileData.floorMaterial3 != floorMaterialType.None) && (tileData.floorMaterial3 != floorMaterialType.ClearFloor)) && (tileData.floorMaterial3 != floorMaterialType.CityParkFloor) && (tileData.floorMaterial3 != floorMaterialType.DirtFloor))) || (((tileData.floorMaterial4 != floorMaterialType.None) && (tileData.floorMaterial4 != floorMaterialType.ClearFloor)) && (tileData.floorMaterial4 != floorMaterialType.CityParkFloor) && (tileData.floorMaterial4 != floorMaterialType.DirtFloor)))
        {
            return false;
        }
        if (tileData.spillWater)
        {
            tileData.spillWater = false;
            this.waterTiles.Remove(new UnityEngine.Vector2((float)tileData.posX, (float)tileData.posY));
        }
        if (tileData.spillOil)
        {
            tileData.spillOil = false;
            this.oilTiles.Remove(new UnityEngine.Vector2((float)tileData.posX, (float)tileData.posY));
        }
        tileData.spillOoze = true;
        tileData.dangerousToWalk = true;
        this.oozeTiles.Add(new UnityEngine.Vector2((float)tileData.posX, (float)tileData.posY));
        // Only a server in multiplayer sends the RPC.
        if (this.gc.multiplayerMode && this.gc.serverPlayer)
        {
            this.gc.playerAgent.objectMult.CallRpcSpillOoze(pos);
        }
        // The tile and its four neighbours are redrawn so their edge masks include the new ooze.
        this.UpdateLiquid(pos, "Ooze");
        this.UpdateLiquid(new UnityEngine.Vector3(pos.x, pos.y + 0.64f, 0f), "Ooze");
        this.UpdateLiquid(new UnityEngine.Vector3(pos.x, pos.y - 0.64f, 0f), "Ooze");
        this.UpdateLiquid(new UnityEngine.Vector3(pos.x + 0.64f, pos.y, 0f), "Ooze");
        this.UpdateLiquid(new UnityEngine.Vector3(pos.x - 0.64f, pos.y, 0f), "Ooze");
        // On the server, inactive agents standing on this tile are set to activate at their next
        // brain update.
        if (this.gc.serverPlayer)
        {
            int index = 0;
            while (index < this.gc.agentList.Count)
            {
                Agent agent = this.gc.agentList[index];
                if ((!agent.brain.active && (agent.curTileData.posX == tileData.posX)) && (agent.curTileData.posY == tileData.posY))
                {
                    agent.brainUpdate.activeNextUpdate = true;
                }
                index++;
            }
        }
        // Only clients build here; on the server the caller builds, as ExpandOoze does once after
        // its whole batch.
        if (!this.gc.serverPlayer)
        {
            this.tilemapLiquid.Build();
        }
        // Minimap updates are batched: positions collect until 20 spills have happened, then all
        // are drawn and the texture applied once. The 20th spill flushes all 20 and resets the
        // count, so up to 19 can wait unseen on the minimap.
        this.minimapOozeUpdates.Add(new UnityEngine.Vector2((float)tileData.posX, (float)tileData.posY));
        this.oozeMinimapCount++;
        if (this.oozeMinimapCount >= 20)
        {
            for (int i = 0; i < this.minimapOozeUpdates.Count; i++)
            {
                this.gc.minimap.UpdateMiniMapTileOozeLight((int)this.minimapOozeUpdates[i].x, (int)this.minimapOozeUpdates[i].y);
            }
            this.gc.minimap.ApplyMinimapTexture();
            this.minimapOozeUpdates.Clear();
            this.oozeMinimapCount = 0;
        }
        return true;
    }

    /// <summary>
    /// Raises gc.wanderersNeedRepath for 0.4 seconds through a coroutine on this component, then
    /// lowers it.
    /// </summary>
    public void DoWandererRepath()
    {
        base.StartCoroutine(this.DoWandererRepath2());
    }

    private System.Collections.IEnumerator DoWandererRepath2()
    {
        this.gc.wanderersNeedRepath = true;
        yield return new UnityEngine.WaitForSeconds(0.4f);
        this.gc.wanderersNeedRepath = false;
        yield break;
    }

    /// <summary>
    /// Sets the agent's flag and leaves it set; unlike DoWandererRepath it starts no coroutine to
    /// lower it again.
    /// </summary>
    public void DoWandererRepathSpecific(Agent myAgent)
    {
        myAgent.wanderRepath = true;
    }

    /// <summary>
    /// Holds the agent's flag up for 0.4 seconds, then clears it.
    /// </summary>
    private System.Collections.IEnumerator DoWandererRepathSpecific2(Agent myAgent)
    {
        myAgent.wanderRepath = true;
        yield return new UnityEngine.WaitForSeconds(0.4f);
        myAgent.wanderRepath = false;
        yield break;
    }

    /// <summary>
    /// Lays horizontal rail tracks: two random rows on a normal level, or the count and rows chosen
    /// by a custom level's features. Candidate rows come in adjacent pairs, and after a row is used
    /// it and both its neighbours leave the list, so tracks never sit on adjacent rows.
    /// </summary>
    public void PlaceTracks()
    {
        System.Collections.Generic.List<int> candidateRows = new System.Collections.Generic.List<int>();
        candidateRows.Add(79);
        candidateRows.Add(80);
        candidateRows.Add(63);
        candidateRows.Add(64);
        candidateRows.Add(95);
        candidateRows.Add(96);
        candidateRows.Add(47);
        candidateRows.Add(48);
        candidateRows.Add(111);
        candidateRows.Add(112);
        candidateRows.Add(31);
        candidateRows.Add(32);
        candidateRows.Add(127);
        candidateRows.Add(128);
        candidateRows.Add(15);
        candidateRows.Add(16);
        candidateRows.Add(143);
        candidateRows.Add(144);
        // Fisher-Yates shuffle: Range(i, Count) excludes Count, so each slot swaps with itself or
        // a later slot.
        for (int i = 0; i < candidateRows.Count; i++)
        {
            int heldRow = candidateRows[i];
            int index = UnityEngine.Random.Range(i, candidateRows.Count);
            candidateRows[i] = candidateRows[index];
            candidateRows[index] = heldRow;
        }
        int trackCount = 2;
        int forcedTrackCount = 0;
        bool pickRandomRows = true;
        System.Collections.Generic.List<int> forcedRows = new System.Collections.Generic.List<int>();
        // Custom levels get no tracks unless they list "Tracks", which restores two random rows;
        // other features containing "Tracks" add passes below.
        if (this.gc.customLevel)
        {
            trackCount = 0;
            pickRandomRows = false;
            if (this.gc.loadLevel.customLevel.levelFeatures.Contains("Tracks"))
            {
                trackCount = 2;
                pickRandomRows = true;
            }
            for (int j = 0; j < this.gc.loadLevel.customLevel.levelFeatures.Count; j++)
            {
                // Any feature containing "Tracks" other than plain "Tracks" adds one track, up to
                // 9. Only "Tracks1" to "Tracks9" also force a row, at 16 times the digit. Any
                // other such name still raises trackCount and forcedTrackCount.
                if (this.gc.loadLevel.customLevel.levelFeatures[j].Contains("Tracks") && (this.gc.loadLevel.customLevel.levelFeatures[j] != "Tracks"))
                {
                    string feature = this.gc.loadLevel.customLevel.levelFeatures[j];
                    if (feature != null)
                    {
                        int forcedRowIndex = feature == "Tracks1" ? 0 : feature == "Tracks2" ? 1 : feature == "Tracks3" ? 2 : feature == "Tracks4" ? 3 : feature == "Tracks5" ? 4 : feature == "Tracks6" ? 5 : feature == "Tracks7" ? 6 : feature == "Tracks8" ? 7 : feature == "Tracks9" ? 8 : -1;
                        switch (forcedRowIndex)
                        {
                            case 0:
                                forcedRows.Add(16);
                                break;
                            case 1:
                                forcedRows.Add(32);
                                break;
                            case 2:
                                forcedRows.Add(48);
                                break;
                            case 3:
                                forcedRows.Add(64);
                                break;
                            case 4:
                                forcedRows.Add(80);
                                break;
                            case 5:
                                forcedRows.Add(96);
                                break;
                            case 6:
                                forcedRows.Add(112);
                                break;
                            case 7:
                                forcedRows.Add(128);
                                break;
                            case 8:
                                forcedRows.Add(144);
                                break;
                        }
                    }
                    trackCount++;
                    if (trackCount > 9)
                    {
                        trackCount = 9;
                    }
                    forcedTrackCount++;
                }
            }
        }
        // A pass that finds no row places nothing, so fewer tracks than trackCount can appear.
        for (int j = 0; j < trackCount; j++)
        {
            int chosenRow = 0;
            bool rowFound = false;
            foreach (int verticalNum in candidateRows)
            {
                // The first forcedTrackCount passes place the rows forced by "TracksN" features.
                // Within each pass, the forced row that comes first in the shuffled order wins. Only
                // when pickRandomRows is set do the later passes pick free rows at random.
                if ((j > (forcedTrackCount - 1)) && pickRandomRows)
                {
                    rowFound = true;
                    int borderCount = 0;
                    // A random row is rejected if any of columns 0 to 159 has a wall other than
                    // Border, or if 158 or more of them are Border.
                    for (int i = 0; i < 160; i++)
                    {
                        TileData tile = this.tileArray[i, verticalNum];
                        if ((tile.wallMaterial != wallMaterialType.None) && (tile.wallMaterial != wallMaterialType.Border))
                        {
                            rowFound = false;
                            break;
                        }
                        if (tile.wallMaterial == wallMaterialType.Border)
                        {
                            borderCount++;
                        }
                    }
                    if (borderCount >= (160 - 2))
                    {
                        rowFound = false;
                    }
                    if (!rowFound)
                    {
                        continue;
                    }
                    chosenRow = verticalNum;
                    break;
                }
                else
                {
                    if (forcedRows.Contains(verticalNum))
                    {
                        rowFound = true;
                        chosenRow = verticalNum;
                        break;
                    }
                }
            }
            // Picking 64 removes 64 and 63 from the list; 65 is not in it, so that removal does
            // nothing.
            if (rowFound)
            {
                candidateRows.Remove(chosenRow);
                candidateRows.Remove(chosenRow + 1);
                candidateRows.Remove(chosenRow - 1);
                // Only the server spawns the mine cart; every peer marks the track tiles.
                if (this.gc.serverPlayer)
                {
                    base.StartCoroutine(this.SpawnMineCart(chosenRow));
                }
                // The floor layer is painted later by SetTracksLate, once loading reaches
                // gc.loadCompleteEarly.
                base.StartCoroutine(this.SetTracksLate(chosenRow));
                for (int i = 0; i < 160; i++)
                {
                    int.Parse(this.gc.rnd.RandomSelect("FloorTilesIndustrial", "RandomFloorsWalls"));
                    // Each column of the row loses its wall and becomes track; the rows above and
                    // below are only flagged as dangerous to walk.
                    this.tilemapWalls.ClearTile(i, chosenRow, 0);
                    this.tileArray[i, chosenRow].wallMaterialOffset = 0;
                    this.tileArray[i, chosenRow].wallMaterialOffsetTop = 0;
                    this.tileArray[i, chosenRow].wallMaterial = wallMaterialType.None;
                    this.tileArray[i, chosenRow].dangerousToWalk = true;
                    this.tileArray[i, chosenRow + 1].dangerousToWalk = true;
                    this.tileArray[i, chosenRow - 1].dangerousToWalk = true;
                    this.tileArray[i, chosenRow].tracks = true;
                    this.tilemapOutsideE.SetTile(i, chosenRow, 0, 669);
                    this.tilemapOutsideW.SetTile(i, chosenRow, 0, 669);
                }
            }
        }
    }

    /// <summary>
    /// Waits frame by frame until gc.loadCompleteEarly is set, then paints tile 669 across columns
    /// 0 to 159 of the row on tilemapFloors3 and rebuilds that layer once.
    /// </summary>
    private System.Collections.IEnumerator SetTracksLate(int verticalNum)
    {
        while (!this.gc.loadCompleteEarly)
        {
            yield return null;
        }
        for (int i = 0; i < 160; i++)
        {
            this.tilemapFloors3.SetTile(i, verticalNum, 0, 669);
        }
        this.tilemapFloors3.Build();
        yield break;
    }
}
