/*
 * Turns a wall spawner placed in a chunk into wall tiles. spawn walks the renderer's bounds one
 * 0.64-unit tile at a time, maps each tile centre to tilemap indices, and writes a wall tile plus
 * material data in tileInfo for the requested wall kind. On hole levels, border spawners can
 * instead turn tiles into floor holes. After the loop, CreateHole builds Hole objects whose
 * colliders are trimmed according to the chunkN to chunkSW flags. Whether or not it places
 * anything, spawn ends by starting WaitToDestroy, so the spawner object lives on until the level
 * loader reaches its later setup stage.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpawnerWall : Spawner
{
    protected override void Awake()
    {
        base.Awake();
        this.spawnerType = "Wall";
    }

    /// <summary>
    /// Polls once per frame until the level loader sets startedSetupMore, then destroys the
    /// spawner's GameObject. Tiles and tileData it wrote stay in the tilemaps and tileInfo.
    /// </summary>
    private IEnumerator WaitToDestroy()
    {
        while (!this.gc.loadLevel.startedSetupMore)
        {
            yield return null;
        }
        UnityEngine.Object.Destroy(base.gameObject);
        yield break;
    }

    /// <summary>
    /// wallName picks the tile set and material. An empty string clears the wall tiles under the
    /// spawner, and a name no case matches falls out of the switch and clears them too.
    /// </summary>
    public override void spawn(string wallName)
    {
        bool flag = true;
        // With extraVar at 1 the wall is placed only half the time. When it is skipped no tile
        // changes, but the object is still scheduled for destruction at the end.
        if (this.extraVar == 1 && this.gc.percentChance(50))
        {
            flag = false;
        }
        if (flag)
        {
            Renderer component = base.transform.gameObject.GetComponent<Renderer>();
            float x = component.bounds.min.x;
            float x2 = component.bounds.max.x;
            float y = component.bounds.min.y;
            float y2 = component.bounds.max.y;
            int num3;
            int num4;
            int num5 = 0;
            int num6 = 0;
            float num7 = x2 - x;
            float num8 = y2 - y;
            // Tile counts per axis are rounded rather than truncated, so float noise in the bounds
            // can't lose a column. A width of 1.919 gives 3 columns, numbered 0 to 2 by num5, and
            // the last column is num9 - 1.
            int num9 = Mathf.RoundToInt(num7 / 0.64f);
            int num10 = Mathf.RoundToInt(num8 / 0.64f);
            bool flag2 = true;
            // Visits tile centres column by column. x and y start half a tile (0.32) inside the
            // lower-left corner and step one tile (0.64) until they pass the max edge, so a
            // 1.92-wide wall visits x+0.32, x+0.96 and x+1.60. num6 counts rows within a column
            // and is reset after each column; num5 counts columns.
            for (float num11 = x + 0.32f; num11 < x2; num11 += 0.64f)
            {
                for (float num12 = y + 0.32f; num12 < y2; num6++, num12 += 0.64f)
                {
                    // flag3 marks a tile on the wall's outer ring that stays a wall on hole
                    // levels. Only the Border case reads it.
                    bool flag3 = false;
                    // When startingChunk is 0, only the sides and corners whose chunk flag is set
                    // are marked. With only chunkE set, just the last column (num5 == num9 - 1) is
                    // marked; with only chunkNE set, just the top-right tile is.
                    if (this.gc.holeLevel && this.startingChunk == 0)
                    {
                        if (num5 == num9 - 1 && this.chunkE)
                        {
                            flag3 = true;
                        }
                        if (num5 == 0 && this.chunkW)
                        {
                            flag3 = true;
                        }
                        if (num6 == num10 - 1 && this.chunkN)
                        {
                            flag3 = true;
                        }
                        if (num6 == 0 && this.chunkS)
                        {
                            flag3 = true;
                        }
                        if (num5 == num9 - 1 && num6 == num10 - 1 && this.chunkNE)
                        {
                            flag3 = true;
                        }
                        if (num5 == 0 && num6 == num10 - 1 && this.chunkNW)
                        {
                            flag3 = true;
                        }
                        if (num5 == num9 - 1 && num6 == 0 && this.chunkSE)
                        {
                            flag3 = true;
                        }
                        if (num5 == 0 && num6 == 0 && this.chunkSW)
                        {
                            flag3 = true;
                        }
                    }
                    else if (this.gc.holeLevel)
                    {
                        // With startingChunk non-zero, every tile on all four edges is marked,
                        // whatever the chunk flags say.
                        if (num5 == num9 - 1)
                        {
                            flag3 = true;
                        }
                        if (num5 == 0)
                        {
                            flag3 = true;
                        }
                        if (num6 == num10 - 1)
                        {
                            flag3 = true;
                        }
                        if (num6 == 0)
                        {
                            flag3 = true;
                        }
                    }
                    // Rounding to two decimals gives GetTileAtPosition clean centres. Because it
                    // writes back into the loop variables, it also stops float error from building
                    // up over repeated 0.64 steps.
                    num11 = Mathf.Round(num11 * 100f) / 100f;
                    num12 = Mathf.Round(num12 * 100f) / 100f;
                    this.tilemapWalls.GetTileAtPosition(new Vector2(num11, num12), out num3, out num4);
                    // Indices above 159 are rejected. The spawner logs its parent Chunk, marks
                    // itself spawned, schedules its destruction and returns at once; tiles written
                    // in earlier iterations are left as they are.
                    if (num3 > 159 || num4 > 159)
                    {
                        Debug.LogError(this + " (Wall) out of bounds in " + base.transform.parent.GetComponent<Chunk>());
                        this.spawned = true;
                        base.StartCoroutine(this.WaitToDestroy());
                        return;
                    }
                    int defaultValue = 0;
                    int defaultValue2 = 0;
                    // tileData is this tile's record in tileInfo. The cases below keep its
                    // material fields in step with the visual tile written to the tilemap.
                    TileData tileData = this.tileInfo.tileArray[num3, num4];
                    // Every case ends in continue, which moves the inner loop on to the next row.
                    // So the clearing SetTile after the switch runs only for names that no case
                    // matches.
                    switch (wallName)
                    {
                        case "":
                            this.tilemapWalls.SetTile(num3, num4, 0, 0);
                            continue;
                        case "Normal":
                            // Face and top offsets differ per levelTheme 0 to 5; any other theme
                            // leaves both at 0. The same per-theme pattern repeats for Border,
                            // Wood and Steel.
                            switch (this.gc.levelTheme)
                            {
                                case 0:
                                    defaultValue = 0;
                                    defaultValue2 = 0;
                                    break;
                                case 1:
                                    defaultValue = 116;
                                    defaultValue2 = 259;
                                    break;
                                case 2:
                                    defaultValue = 148;
                                    defaultValue2 = 329;
                                    break;
                                case 3:
                                    defaultValue = 156;
                                    defaultValue2 = 399;
                                    break;
                                case 4:
                                    defaultValue = 164;
                                    defaultValue2 = 469;
                                    break;
                                case 5:
                                    defaultValue = 292;
                                    defaultValue2 = 1603;
                                    break;
                            }
                            this.tilemapWalls.SetTile(num3, num4, 0, defaultValue);
                            tileData.wallMaterialOffset = defaultValue;
                            tileData.wallMaterialOffsetTop = defaultValue2;
                            tileData.wallMaterial = wallMaterialType.Normal;
                            continue;
                        case "Border":
                            switch (this.gc.levelTheme)
                            {
                                case 0:
                                    defaultValue = 72;
                                    defaultValue2 = 140;
                                    break;
                                case 1:
                                    defaultValue = 244;
                                    defaultValue2 = 1015;
                                    break;
                                case 2:
                                    defaultValue = 220;
                                    defaultValue2 = 1085;
                                    break;
                                case 3:
                                    defaultValue = 228;
                                    defaultValue2 = 1155;
                                    break;
                                case 4:
                                    defaultValue = 236;
                                    defaultValue2 = 1225;
                                    break;
                                case 5:
                                    defaultValue = 300;
                                    defaultValue2 = 1673;
                                    break;
                            }
                            // On a hole level with flag2 set, a Border tile becomes a hole only
                            // when startingChunk is 0 and flag3 didn't mark it. It then gets floor
                            // tile 1, hole floor material and offset 192 instead of a wall. With
                            // flag2 cleared, every Border tile on a hole level becomes a hole.
                            if (this.gc.holeLevel && (!flag2 || (!flag3 && this.startingChunk == 0)))
                            {
                                int num14 = 192;
                                tileData.hole = true;
                                this.tilemapFloors.SetTile(num3, num4, 0, 1);
                                tileData.floorMaterialOffset = num14;
                                tileData.floorMaterial = floorMaterialType.Hole;
                            }
                            else
                            {
                                this.tilemapWalls.SetTile(num3, num4, 0, defaultValue);
                                tileData.wallMaterialOffset = defaultValue;
                                tileData.wallMaterialOffsetTop = defaultValue2;
                                // wallFrontVariation is set only for border tiles that end up as
                                // walls.
                                tileData.wallFrontVariation = true;
                                // Kept edge tiles of a startingChunk 0 border on a hole level also
                                // get tile 1 on tilemapFloors2.
                                if (this.startingChunk == 0 && this.gc.holeLevel)
                                {
                                    this.tilemapFloors2.SetTile(num3, num4, 0, 1);
                                }
                            }
                            // The wall material is recorded as Border for every tile here,
                            // including those turned into holes.
                            tileData.wallMaterial = wallMaterialType.Border;
                            continue;
                        case "Wood":
                            switch (this.gc.levelTheme)
                            {
                                case 0:
                                    defaultValue = 36;
                                    defaultValue2 = 70;
                                    break;
                                case 1:
                                    defaultValue = 130;
                                    defaultValue2 = 539;
                                    break;
                                case 2:
                                    defaultValue = 172;
                                    defaultValue2 = 609;
                                    break;
                                case 3:
                                    defaultValue = 180;
                                    defaultValue2 = 679;
                                    break;
                                case 4:
                                    defaultValue = 188;
                                    defaultValue2 = 749;
                                    break;
                                case 5:
                                    defaultValue = 276;
                                    defaultValue2 = 1484;
                                    break;
                            }
                            this.tilemapWalls.SetTile(num3, num4, 0, defaultValue);
                            tileData.wallMaterialOffset = defaultValue;
                            tileData.wallMaterialOffsetTop = defaultValue2;
                            tileData.wallMaterial = wallMaterialType.Wood;
                            continue;
                        case "Steel":
                            switch (this.gc.levelTheme)
                            {
                                case 0:
                                    defaultValue = 108;
                                    defaultValue2 = 210;
                                    break;
                                case 1:
                                    defaultValue = 138;
                                    defaultValue2 = 819;
                                    break;
                                case 2:
                                    defaultValue = 196;
                                    defaultValue2 = 868;
                                    break;
                                case 3:
                                    defaultValue = 204;
                                    defaultValue2 = 917;
                                    break;
                                case 4:
                                    defaultValue = 212;
                                    defaultValue2 = 966;
                                    break;
                                case 5:
                                    defaultValue = 284;
                                    defaultValue2 = 1554;
                                    break;
                            }
                            this.tilemapWalls.SetTile(num3, num4, 0, defaultValue);
                            tileData.wallMaterialOffset = defaultValue;
                            tileData.wallMaterialOffsetTop = defaultValue2;
                            tileData.wallMaterial = wallMaterialType.Steel;
                            continue;
                        // Cave and Hedge use fixed offsets whatever the theme, and reuse the Steel
                        // and Wood materials respectively.
                        case "Cave":
                            this.tilemapWalls.SetTile(num3, num4, 0, 252);
                            tileData.wallMaterialOffset = 252;
                            tileData.wallMaterialOffsetTop = 1295;
                            tileData.wallMaterial = wallMaterialType.Steel;
                            continue;
                        case "Hedge":
                            this.tilemapWalls.SetTile(num3, num4, 0, 260);
                            tileData.wallMaterialOffset = 260;
                            tileData.wallMaterialOffsetTop = 1365;
                            tileData.wallMaterial = wallMaterialType.Wood;
                            continue;
                        case "Glass":
                            this.tilemapWalls.SetTile(num3, num4, 0, 268);
                            tileData.wallMaterialOffset = 268;
                            tileData.wallMaterialOffsetTop = 1435;
                            tileData.wallMaterial = wallMaterialType.Glass;
                            // The level is flagged as having glass as soon as any glass tile is
                            // written, and the flag stays set.
                            this.gc.levelHasGlassWall = true;
                            continue;
                        case "Bars":
                            // Bars and barbed wire never write a wall tile. Only the server player
                            // stores their material and owner (ownedByID) in tileData; other
                            // clients skip these tiles entirely.
                            if (!this.gc.serverPlayer)
                            {
                                continue;
                            }
                            tileData.wallMaterialOffset = 0;
                            tileData.wallMaterialOffsetTop = 0;
                            tileData.wallMaterial = wallMaterialType.Bars;
                            tileData.barsOwner = this.ownedByID;
                            continue;
                        case "BarbedWire":
                            if (!this.gc.serverPlayer)
                            {
                                continue;
                            }
                            tileData.wallMaterialOffset = 0;
                            tileData.wallMaterialOffsetTop = 0;
                            tileData.wallMaterial = wallMaterialType.BarbedWire;
                            tileData.barsOwner = this.ownedByID;
                            continue;
                    }
                    // Reached only for unrecognised wall names, which leave the tile empty.
                    this.tilemapWalls.SetTile(num3, num4, 0, 0);
                }
                num5++;
                num6 = 0;
            }
            // spawned is set once every covered tile has been processed.
            this.spawned = true;
            // Border spawners on hole levels also get a Hole object over the wall's area. The
            // check reads the inherited type field, not wallName.
            if (this.type == "Border" && this.gc.holeLevel)
            {
                BoxCollider2D boxCollider2D = null;
                // The hole is created under the same conditions that turned tiles into holes in
                // the loop: startingChunk 0, or flag2 cleared.
                if (this.startingChunk == 0 || !flag2)
                {
                    boxCollider2D = this.CreateHole().GetComponent<BoxCollider2D>();
                }
                if (this.gc.holeLevel && flag2)
                {
                    // Each set cardinal flag trims one tile off that side of the collider. For
                    // chunkE the width shrinks by 0.64 and the centre moves 0.32 west, so the west
                    // edge stays put and the east edge pulls in by one tile. That leaves the
                    // column flag3 kept as wall outside the hole.
                    if (this.chunkE)
                    {
                        boxCollider2D.size = new Vector2(boxCollider2D.size.x - 0.64f, boxCollider2D.size.y);
                        boxCollider2D.transform.position = new Vector2(boxCollider2D.transform.position.x - 0.32f, boxCollider2D.transform.position.y);
                    }
                    if (this.chunkW)
                    {
                        boxCollider2D.size = new Vector2(boxCollider2D.size.x - 0.64f, boxCollider2D.size.y);
                        boxCollider2D.transform.position = new Vector2(boxCollider2D.transform.position.x + 0.32f, boxCollider2D.transform.position.y);
                    }
                    if (this.chunkN)
                    {
                        boxCollider2D.size = new Vector2(boxCollider2D.size.x, boxCollider2D.size.y - 0.64f);
                        boxCollider2D.transform.position = new Vector2(boxCollider2D.transform.position.x, boxCollider2D.transform.position.y - 0.32f);
                    }
                    if (this.chunkS)
                    {
                        boxCollider2D.size = new Vector2(boxCollider2D.size.x, boxCollider2D.size.y - 0.64f);
                        boxCollider2D.transform.position = new Vector2(boxCollider2D.transform.position.x, boxCollider2D.transform.position.y + 0.32f);
                    }
                    // With no cardinal flag set, a corner is kept out of the hole with two
                    // colliders. For chunkNE the main collider loses its top row (height down
                    // 0.64, moved down 0.32). A second Hole, one tile narrower and 0.32 further
                    // west, gets the main collider's new height plus 0.64 and is moved back up
                    // 0.32, so it spans the full height. Together they cover everything except the
                    // north-east tile.
                    if (!this.chunkE && !this.chunkW && !this.chunkN && !this.chunkS)
                    {
                        if (this.chunkNE)
                        {
                            boxCollider2D.size = new Vector2(boxCollider2D.size.x, boxCollider2D.size.y - 0.64f);
                            boxCollider2D.transform.position = new Vector2(boxCollider2D.transform.position.x, boxCollider2D.transform.position.y - 0.32f);
                            Hole component1 = this.CreateHole().GetComponent<Hole>();
                            component1.GetComponent<BoxCollider2D>().size = new Vector2(boxCollider2D.size.x - 0.64f, boxCollider2D.size.y + 0.64f);
                            component1.GetComponent<BoxCollider2D>().transform.position = new Vector2(boxCollider2D.transform.position.x - 0.32f, boxCollider2D.transform.position.y + 0.32f);
                        }
                        // Each further diagonal flag shrinks the main collider again and adds one
                        // more Hole, mirrored for its own corner.
                        if (this.chunkNW)
                        {
                            boxCollider2D.size = new Vector2(boxCollider2D.size.x, boxCollider2D.size.y - 0.64f);
                            boxCollider2D.transform.position = new Vector2(boxCollider2D.transform.position.x, boxCollider2D.transform.position.y - 0.32f);
                            Hole component2 = this.CreateHole().GetComponent<Hole>();
                            component2.GetComponent<BoxCollider2D>().size = new Vector2(boxCollider2D.size.x - 0.64f, boxCollider2D.size.y + 0.64f);
                            component2.GetComponent<BoxCollider2D>().transform.position = new Vector2(boxCollider2D.transform.position.x + 0.32f, boxCollider2D.transform.position.y + 0.32f);
                        }
                        if (this.chunkSE)
                        {
                            boxCollider2D.size = new Vector2(boxCollider2D.size.x, boxCollider2D.size.y - 0.64f);
                            boxCollider2D.transform.position = new Vector2(boxCollider2D.transform.position.x, boxCollider2D.transform.position.y + 0.32f);
                            Hole component3 = this.CreateHole().GetComponent<Hole>();
                            component3.GetComponent<BoxCollider2D>().size = new Vector2(boxCollider2D.size.x - 0.64f, boxCollider2D.size.y + 0.64f);
                            component3.GetComponent<BoxCollider2D>().transform.position = new Vector2(boxCollider2D.transform.position.x - 0.32f, boxCollider2D.transform.position.y - 0.32f);
                        }
                        if (this.chunkSW)
                        {
                            boxCollider2D.size = new Vector2(boxCollider2D.size.x, boxCollider2D.size.y - 0.64f);
                            boxCollider2D.transform.position = new Vector2(boxCollider2D.transform.position.x, boxCollider2D.transform.position.y + 0.32f);
                            Hole component4 = this.CreateHole().GetComponent<Hole>();
                            component4.GetComponent<BoxCollider2D>().size = new Vector2(boxCollider2D.size.x - 0.64f, boxCollider2D.size.y + 0.64f);
                            component4.GetComponent<BoxCollider2D>().transform.position = new Vector2(boxCollider2D.transform.position.x + 0.32f, boxCollider2D.transform.position.y - 0.32f);
                        }
                    }
                }
            }
        }
        base.StartCoroutine(this.WaitToDestroy());
    }

    /// <summary>
    /// Creates a Hole prefab at the spawner's x and y at depth -0.7, sizes its collider from the
    /// spawner's scale (one scale unit per 0.64 tile), and returns the Hole so spawn can trim it.
    /// </summary>
    public Hole CreateHole()
    {
        Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, -0.7f);
        GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.gc.spawnerMain.holePrefab, position, Quaternion.Euler(0f, 0f, 0f));
        Hole component = gameObject.GetComponent<Hole>();
        BoxCollider2D component2 = gameObject.GetComponent<BoxCollider2D>();
        // A positive z component of the rotation quaternion is treated as a turned spawner, so its
        // x and y scales are swapped to get the hole's width and height.
        if (base.transform.rotation.z > 0f)
        {
            component2.size = new Vector2(base.transform.localScale.y * 0.64f - 0.64f, base.transform.localScale.x * 0.64f - 0.48f);
        }
        else
        {
            // Width loses one tile (0.32 per side) and height loses 0.48. A scale of 5 by 3 gives
            // a collider of 2.56 by 1.44.
            component2.size = new Vector2(base.transform.localScale.x * 0.64f - 0.64f, base.transform.localScale.y * 0.64f - 0.48f);
        }
        // Raising the hole by 0.24 keeps its top edge where the full-height box would end, so the
        // whole 0.48 height cut comes off the bottom.
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.24f, gameObject.transform.position.z);
        // The HoleNoWalkZone child collider is made one tile (0.64) larger than the hole collider
        // in both width and height.
        gameObject.transform.Find("HoleNoWalkZone").GetComponent<BoxCollider2D>().size = new Vector2(gameObject.GetComponent<BoxCollider2D>().size.x + 0.64f, gameObject.GetComponent<BoxCollider2D>().size.y + 0.64f);
        // Hands the hole to spawnerMain.SpawnDanger with the "Hole" and "HoleSize" keys, then
        // parents it under holesNest.
        this.gc.spawnerMain.SpawnDanger(component, "Hole", "HoleSize");
        component.transform.SetParent(this.gc.holesNest.transform);
        return component;
    }

    /// <summary>
    /// Cardinal flags. On hole levels they choose which outer rows or columns of a startingChunk 0
    /// border stay walls, and they trim that same side off the Hole collider.
    /// </summary>
    public bool chunkN;

    public bool chunkS;

    public bool chunkE;

    public bool chunkW;

    /// <summary>
    /// Diagonal flags keep a single corner tile as wall. They reshape the Hole collider only when
    /// no cardinal flag is set.
    /// </summary>
    public bool chunkNE;

    public bool chunkNW;

    public bool chunkSE;

    public bool chunkSW;
}
