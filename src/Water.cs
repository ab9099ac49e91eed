/*
 * Tracks what has been poured into a body of water and floods that effect across its connected
 * tiles. Items or status effects go through SpreadPoisonStart. On the server, it records the
 * effect with a timed or permanent countdown, recolours lake tiles through the recursive
 * SpreadPoison flood fill, and logs each tile's new colour class in the shared tileInfo lists
 * before handing the change to the player's objectMult.ChangeLakeColor. On other peers it forwards
 * the action instead. A countdown's expiry can trigger a clean pass that reverses the tile shifts.
 * Every instance registers in gc.watersList, and the first entry's poisonedWholeLevel flag is read
 * by all of them.
 */
using UnityEngine;
using Pathfinding;
using System.Collections;
using System.Collections.Generic;

public class Water : PlayfieldObject
{
    /// <summary>
    /// Names from drugs and temp items that are in the water now; EffectCountdown keeps each name
    /// once, moving it to the end when it is re-added.
    /// </summary>
    public List<string> effectContents = new List<string>();
    /// <summary>
    /// Syringe and cocktail contents in the water, kept one copy per name in the same way as
    /// effectContents.
    /// </summary>
    public List<string> syringeContents = new List<string>();
    /// <summary>
    /// Grid coordinates reached by SpreadPoison. This code only adds to it, so later passes and the
    /// clean loop walk every tile ever reached.
    /// </summary>
    public List<Vector2> waterTiles = new List<Vector2>();

    public TileInfo tileInfo;
    public PlayfieldObject playfieldObject;

    public int agentsInHole;
    public BoxCollider2D noWalkZone;
    public bool holeJustOpened;

    public int lakeNTile;
    public int lakeSTile;
    public int lakeETile;
    public int lakeWTile;
    public Agent causerAgent;
    public WaterPump waterPump;
    public Chunk factory;
    public bool poisonedWholeLevel;
    /// <summary>
    /// Running countdown per effect, keyed by "S:" for syringes or "E:" for Effect and PermEffect,
    /// so re-adding an effect restarts its timer instead of running a second one.
    /// </summary>
    private Dictionary<string, Coroutine> effectCountdowns = new Dictionary<string, Coroutine>();
    protected override void Awake()
    {
        base.Awake();

        // Registration order matters: gc.watersList[0] holds the poisonedWholeLevel flag that
        // every water consults.
        gc.watersList.Add(this);
    }

    void Start()
    {
        originalLocation = tr.position;
        curPosition = tr.position;
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();

        objectName = "Water";
    }

    public void EffectCountdown(string effectName, string effectType)
    {
        // Example: a syringe of Foo and a drug Foo get the keys "S:Foo" and "E:Foo" and time
        // separately, while Effect and PermEffect of the same name share one key.
        string key = (effectType == "Syringe" ? "S:" : "E:") + effectName;
        Coroutine running;
        // Stopping the old coroutine keeps its pending 60-second removal from taking the re-added
        // effect out early.
        if (effectCountdowns.TryGetValue(key, out running) && running != null)
            StopCoroutine(running);

        effectCountdowns[key] = StartCoroutine(EffectCountdown2(effectName, effectType));
    }

    IEnumerator EffectCountdown2(string effectName, string effectType)
    {
        // Remove-then-add leaves exactly one copy of the name, at the end of the list.
        if (effectType == "Effect")
        {
            if (effectContents.Contains(effectName))
                effectContents.Remove(effectName);

            effectContents.Add(effectName);
        }
        else if (effectType == "PermEffect")
        {
            if (effectContents.Contains(effectName))
                effectContents.Remove(effectName);

            effectContents.Add(effectName);
        }
        else if (effectType == "Syringe")
        {
            if (syringeContents.Contains(effectName))
                syringeContents.Remove(effectName);

            syringeContents.Add(effectName);
        }

        // PermEffect entries stay until a clean; Effect and Syringe entries are removed after 60
        // seconds of scaled time.
        if (effectType != "PermEffect")
        {
            yield return new WaitForSeconds(60f);

            if (effectType == "Effect")
                effectContents.Remove(effectName);
            else if (effectType == "Syringe")
                syringeContents.Remove(effectName);
            // Cleans the water when nothing remains, or when one entry remains and the first
            // water's level-wide flag is set; && binds tighter than ||.
            if (syringeContents.Count == 0 && effectContents.Count == 0 || syringeContents.Count + effectContents.Count == 1 && gc.watersList[0].poisonedWholeLevel)
                SpreadPoisonStart(null, true);

            // The danger object, when present, is destroyed whenever a timed countdown ends,
            // whether or not a clean ran.
            if (danger != null)
            {
                danger.DestroyLate();
            }
        }
    }

    public void SpreadPoisonWait(string statusEffect)
    {
        StartCoroutine(SpreadPoisonWait2(statusEffect));
    }

    /// <summary>
    /// Polls once per frame until gc.loadCompleteEarly is set, then spreads the effect.
    /// </summary>
    IEnumerator SpreadPoisonWait2(string statusEffect)
    {
        while (!gc.loadCompleteEarly)
        {
            yield return null;
        }

        SpreadPoisonStart(statusEffect);
    }

    /// <summary>
    /// Applies a status effect as a permanent water effect. A plain pass with no item first links
    /// all reachable water tiles to this water; then a temporary "Temp" consumable routes through
    /// the PermEffect branch.
    /// </summary>
    public void SpreadPoisonStart(string statusEffect)
    {
        InvItem newItem = new InvItem();
        newItem.itemType = "Consumable";
        newItem.invItemName = "Temp";
        newItem.Categories.Add("Temp");
        newItem.statusEffect = statusEffect;

        SpreadPoisonStart(null, false);
        SpreadPoisonStart(newItem, false);
    }

    public void SpreadPoisonStart(InvItem item, bool doClean)
    {
        SpreadPoisonStart(item, doClean, null);
    }

    public void SpreadPoisonStart(InvItem item, bool doClean, Agent myCauserAgent)
    {
        // Only the server changes contents and tiles; other peers forward the action in the else
        // branch.
        if (gc.serverPlayer)
        {
            string effectType = "";

            // Clean pass: flood with "Clean" to shift tinted tiles back and rebuild. Then drop
            // this water's tiles from the recorded colour lists and clear their effect markers,
            // including the "Clean" markers the flood just added, so later passes can revisit
            // those tiles.
            if (doClean)
            {
                causerAgent = null;
                {
                    TileData tileData = gc.tileInfo.GetTileData(tr.position);
                    SpreadPoison(tileData.posX, tileData.posY, true, "Clean");
                }

                gc.tileInfo.tilemapFloors4.Build();
                gc.playerAgent.objectMult.ChangeLakeColor(this, "Clean");

                for (int i = 0; i < waterTiles.Count; i++)
                {
                    for (int i2 = 0; i2 < gc.tileInfo.changedLakeColorTiles.Count; i2++)
                    {
                        if (waterTiles[i] == gc.tileInfo.changedLakeColorTiles[i2])
                            gc.tileInfo.changedLakeColor.RemoveAt(i2);
                    }

                    gc.tileInfo.changedLakeColorTiles.Remove(waterTiles[i]);
                    gc.tileInfo.tileArray[(int)waterTiles[i].x, (int)waterTiles[i].y].poisonWaterType.Clear();
                }

                return;
            }

            // No item: an unmarked flood (empty effectType) that links tiles to this water without
            // recolouring them, recording who caused it.
            if (item == null)
            {
                causerAgent = myCauserAgent;

                TileData tileData = gc.tileInfo.GetTileData(tr.position);
                SpreadPoison(tileData.posX, tileData.posY, true, effectType);
                return;
            }

            // The effect name comes from the item: the first content of a syringe or cocktail,
            // otherwise its statusEffect. Other items leave effectType empty and flood as the
            // no-item case does, but still rebuild and record colours.
            if (item.invItemName.Contains("Syringe") || item.invItemName == "Cocktail")
            {
                effectType = item.contents[0];

                EffectCountdown(item.contents[0], "Syringe");
            }
            else if (item.itemType == "Consumable" && item.Categories.Contains("Drugs"))
            {
                effectType = item.statusEffect;

                EffectCountdown(item.statusEffect, "Effect");
            }
            else if (item.itemType == "Consumable" && item.Categories.Contains("Temp"))
            {
                // Temp consumables, as built by SpreadPoisonStart(string), are counted as
                // PermEffect and never expire.
                effectType = item.statusEffect;

                EffectCountdown(item.statusEffect, "PermEffect");
            }

            causerAgent = myCauserAgent;

            {
                TileData tileData = gc.tileInfo.GetTileData(tr.position);
                SpreadPoison(tileData.posX, tileData.posY, true, effectType);
            }

            gc.tileInfo.tilemapFloors4.Build();

            // Effect markers are cleared once the flood ends. They only stop a single flood from
            // revisiting a tile, so the same effect can spread again later.
            for (int i = 0; i < waterTiles.Count; i++)
            {
                gc.tileInfo.tileArray[(int)waterTiles[i].x, (int)waterTiles[i].y].poisonWaterType.Clear();
            }

            for (int i = 0; i < waterTiles.Count; i++)
            {
                // These id ranges are the ones SpreadPoison shifts between; an id outside every
                // range keeps tileType 0.
                int currentTile = gc.tileInfo.tilemapFloors4.GetTile((int)waterTiles[i].x, (int)waterTiles[i].y, 0);
                byte tileType = 0;//0: default tile, 1: puddle tile, 2: cracked tile

                if (currentTile >= 688 && currentTile <= 711 || currentTile >= 1024 && currentTile <= 1043)
                    tileType = 0;
                else if (currentTile >= 776 && currentTile <= 799 || currentTile >= 1284 && currentTile <= 1303)
                    tileType = 1;
                else if (currentTile >= 800 && currentTile <= 823)
                    tileType = 2;

                bool foundTile = false;
                // changedLakeColorTiles and changedLakeColor are parallel lists, where index i2 in
                // one matches i2 in the other. A known tile has its type overwritten, and a new
                // tile is appended to both lists.
                for (int i2 = 0; i2 < gc.tileInfo.changedLakeColorTiles.Count; i2++)
                {
                    if (gc.tileInfo.changedLakeColorTiles[i2].x == waterTiles[i].x && gc.tileInfo.changedLakeColorTiles[i2].y == waterTiles[i].y)
                    {
                        gc.tileInfo.changedLakeColor[i2] = tileType;
                        foundTile = true;
                        break;
                    }
                }

                if (!foundTile)
                {
                    gc.tileInfo.changedLakeColorTiles.Add(new Vector2(waterTiles[i].x, waterTiles[i].y));
                    gc.tileInfo.changedLakeColor.Add(tileType);
                }
            }

            gc.playerAgent.objectMult.ChangeLakeColor(this, effectType);
        }
        else
        {
            string effectType = "";

            print("SPREADPOISON");

            if (item == null)
            {
                TileData tileData = gc.tileInfo.GetTileData(tr.position);
                SpreadPoison(tileData.posX, tileData.posY, true, effectType);
            }
            else if (item.invItemName.Contains("Syringe") || item.invItemName == "Cocktail")
            {
                // Sends the item name and its first content through objectMult with this object's
                // net id.
                interactingAgent.objectMult.ObjectAction(objectNetID, item.invItemName, item.contents[0]);
            }
            else if (item.itemType == "Consumable" && item.Categories.Contains("Drugs"))
            {
                interactingAgent.objectMult.ObjectAction(objectNetID, item.invItemName);
            }

            gc.tileInfo.tilemapFloors4.Build();
        }
    }

    /// <summary>
    /// Recursive eight-way flood fill from (posX, posY). A tile joins when its id is in a matching
    /// range and it lacks this pass's marker. The first call continues even if the starting tile
    /// does not match, so the flood proceeds from the water's own tile. Each joined tile is
    /// recorded in waterTiles and its eight neighbours are visited.
    /// </summary>
    public void SpreadPoison(int posX, int posY, bool firstSpread, string effectType)
    {
        bool shouldSpread = false;

        // Any exception at a tile is logged and ends spreading from that tile only; the caller's
        // remaining neighbour calls still run.
        try
        {
            int currentTile = gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0);

            if (effectType == "Clean")
            {
                // Worked shifts: ids 1284–1303 drop by 260 to 1024–1043. Ids 776–799 drop by 88 to
                // 688–711, or, when the first water's poisonedWholeLevel is set, rise by 24 to
                // 800–823.
                if ((currentTile >= 776 && currentTile <= 799 || currentTile >= 1284 && currentTile <= 1303) && !(gc.tileInfo.tileArray[posX, posY].poisonWaterType.Contains(effectType)))
                {
                    gc.tileInfo.tileArray[posX, posY].poisonWaterType.Add(effectType);

                    if (currentTile >= 1284 && currentTile <= 1303)
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) - 260);
                    else if (!gc.watersList[0].poisonedWholeLevel)
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) - 88);
                    else
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) + 24);

                    shouldSpread = true;
                }
                else if (currentTile >= 800 && currentTile <= 823 && !(gc.tileInfo.tileArray[posX, posY].poisonWaterType.Contains(effectType)))
                {
                    // Ids 800–823 drop by 24 to 776–799.
                    gc.tileInfo.tileArray[posX, posY].poisonWaterType.Add(effectType);

                    gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) - 24);

                    shouldSpread = true;
                }
                else if (firstSpread)
                {
                    shouldSpread = true;
                }
            }
            else if (effectType == "")
            {
                // Unmarked pass: matching tiles keep their id but are flagged poisonWaterFake and
                // linked to this water by reference and UID. The flag itself stops revisits and is
                // not cleared in this code.
                if ((currentTile >= 688 && currentTile <= 711 || currentTile >= 1024 && currentTile <= 1043) && !gc.tileInfo.tileArray[posX, posY].poisonWaterFake)
                {
                    gc.tileInfo.tileArray[posX, posY].poisonWaterFake = true;

                    gc.tileInfo.tileArray[posX, posY].waterReal = this;
                    gc.tileInfo.tileArray[posX, posY].waterRealID = UID;

                    shouldSpread = true;
                }
                else if (firstSpread)
                {
                    shouldSpread = true;
                }
            }
            else
            {
                // Ids 1024–1043 rise by 260 to 1284–1303, and ids 688–711 rise by 88 to 776–799:
                // the reverse of the clean shifts.
                if ((currentTile >= 688 && currentTile <= 711 || currentTile >= 1024 && currentTile <= 1043) && !gc.tileInfo.tileArray[posX, posY].poisonWaterType.Contains(effectType))
                {
                    gc.tileInfo.tileArray[posX, posY].poisonWaterType.Add(effectType);

                    if (currentTile >= 1024 && currentTile <= 1043)
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) + 260);
                    else
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) + 88);
                    
                    gc.tileInfo.tileArray[posX, posY].waterReal = this;
                    gc.tileInfo.tileArray[posX, posY].waterRealID = UID;

                    shouldSpread = true;
                }
                else if (currentTile >= 800 && currentTile <= 823 && !gc.tileInfo.tileArray[posX, posY].poisonWaterType.Contains(effectType))
                {
                    // Ids 800–823 drop by 24 to 776–799, the same range the 688–711 tiles reach.
                    gc.tileInfo.tileArray[posX, posY].poisonWaterType.Add(effectType);

                    gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) - 24);
                    gc.tileInfo.tileArray[posX, posY].waterReal = this;
                    gc.tileInfo.tileArray[posX, posY].waterRealID = UID;

                    shouldSpread = true;
                }
                else if (firstSpread)
                {
                    shouldSpread = true;
                }
            }

            if (shouldSpread)
            {
                Vector2 curLocation = new Vector2(posX, posY);

                // Contains keeps each coordinate once even when several passes reach it.
                if (!waterTiles.Contains(curLocation))
                    waterTiles.Add(curLocation);

                // Diagonals are included, so tiles that touch only at corners join the same flood.
                SpreadPoison(posX, posY + 1, false, effectType);
                SpreadPoison(posX + 1, posY + 1, false, effectType);
                SpreadPoison(posX + 1, posY, false, effectType);
                SpreadPoison(posX + 1, posY - 1, false, effectType);
                SpreadPoison(posX, posY - 1, false, effectType);
                SpreadPoison(posX - 1, posY - 1, false, effectType);
                SpreadPoison(posX - 1, posY, false, effectType);
                SpreadPoison(posX - 1, posY + 1, false, effectType);
            }
        }
        catch
        {
            Debug.LogError("Error spreading poison to " + posX + ", " + posY);
        }

    }
}
