/*
 * Creates danger zones around playfield objects and spawns the lights attached to them.
 * SpawnDanger maps a type string and a size string to a pooled Danger: it picks a prefab and
 * collider shape, sizes the collider, links the danger to its object, and sets timers or
 * pathfinding penalties. If the object already has a danger, the existing one is kept or updated
 * in place. Pathfinding graph updates are held back by UpdateDangerAfterLoad until
 * gc.loadComplete, and pathing helper tiles are applied in batches. SpawnLightReal reuses pooled
 * lights in a streaming world and hands LightObject details to SetLightRealDetails. SpawnLightTemp
 * attaches short-lived lights unless lighting is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Pathfinding;
using UnityEngine.Networking.Types;
using System.Linq;
using Light2D;

public partial class SpawnerMain : MonoBehaviour
{
    /// <summary>
    /// Returns a new Danger only when the object has no danger or a replacement was chosen; every
    /// other path returns null, sometimes after changing the existing danger in place. dangerType
    /// sets the status code, z depth, collider tracking and timers. dangerSize sets the prefab
    /// shape and the area. dangerTarget is stored only by Targeted dangers and by Spooked or
    /// AnnoyedAgent merges.
    /// </summary>
    public Danger SpawnDanger(PlayfieldObject playfieldObject, string dangerType, string dangerSize, Agent dangerTarget)
    {
        // replaceDanger is set only when a Spooked or AnnoyedAgent request meets an existing
        // danger of a different size. Any other request on an object that already has a danger
        // goes to the final else branch.
        bool replaceDanger = false;

        if (playfieldObject.hasDanger)
        {
            if (dangerSize == "Spooked")
            {
                // A request of the same size merges into the existing danger instead of spawning a
                // new one. Example: the object is already Spooked toward agent A and a Spooked
                // request for agent B arrives; the targets become [A, B] and the method returns
                // null.
                if (playfieldObject.danger.dangerSize == "Spooked" && !playfieldObject.danger.dangerTargets.Contains(dangerTarget))
                {
                    playfieldObject.danger.dangerTargets.Add(dangerTarget);
                }
                else if (playfieldObject.danger.dangerSize != "Spooked")
                {
                    replaceDanger = true;
                }
            }
            if (dangerSize == "AnnoyedAgent")
            {
                if (playfieldObject.danger.dangerSize == "AnnoyedAgent" && !playfieldObject.danger.dangerTargets.Contains(dangerTarget))
                {
                    playfieldObject.danger.dangerTargets.Add(dangerTarget);
                }
                else if (playfieldObject.danger.dangerSize != "AnnoyedAgent")
                {
                    replaceDanger = true;
                }
            }
            // A MajorMinor danger cancels any replacement chosen above. If reading the stored
            // danger throws, hasDanger is cleared so the code below spawns a fresh danger.
            try
            {
                if (playfieldObject.danger.dangerTypeCode == dangerStatus.MajorMinor)
                {
                    replaceDanger = false;
                }
            }
            catch
            {
                playfieldObject.hasDanger = false;
            }
            
        }

        // These flags control the collider. updateDangerCollider adds the danger to
        // gc.dangerListNoCollider. boxCollider and circleCollider pick the prefab.
        // ignoreMissingCollider and majorBombs are set only for a TimeBomb item, which keeps its
        // circle collider enabled and gets a radius.
        bool updateDangerCollider = false;
        bool boxCollider = false;
        bool circleCollider = false;
        bool ignoreMissingCollider = false;
        bool majorBombs = false;

        if (!playfieldObject.hasDanger || replaceDanger)
        {
            Vector3 dangerAdjustedPosition;
            
            dangerStatus newStatusCode = dangerStatus.None;
            dangerSizeType newSizeCode = dangerSizeType.None;
            
            // The z depth by type: 0.1 for ReallyMinor, Minor and MajorMinor; 0.02 for Major, Gas,
            // the two music types and Fire; 0.06 for the rest. Stop and unmatched types keep 0.
            float dangerAdjustedPositionZValue = 0;

            switch (dangerType)
            {
                case "Stop":
                    newStatusCode = dangerStatus.Stop;
                    break;
                case "ReallyMinor":
                    newStatusCode = dangerStatus.ReallyMinor;
                    dangerAdjustedPositionZValue = 0.1f;
                    updateDangerCollider = true;
                    break;
                case "Minor":
                    newStatusCode = dangerStatus.Minor;
                    dangerAdjustedPositionZValue = 0.1f;
                    updateDangerCollider = true;
                    break;
                case "MajorMinor":
                    newStatusCode = dangerStatus.MajorMinor;
                    dangerAdjustedPositionZValue = 0.1f;
                    updateDangerCollider = true;
                    break;
                // Major always uses the circle prefab. A TimeBomb item is tracked and its collider
                // stays enabled. A BombFalling object is tracked with its collider disabled. Any
                // other Major is not tracked, so its collider is enabled and given a radius below.
                case "Major":
                    newStatusCode = dangerStatus.Major;
                    dangerAdjustedPositionZValue = 0.02f;
                    circleCollider = true;
                    if (playfieldObject.isItem)
                    {
                        if (playfieldObject.playfieldObjectItem.itemName == "TimeBomb")
                        {
                            updateDangerCollider = true;
                            majorBombs = true;
                            ignoreMissingCollider = true;
                        }
                    }
                    else if (playfieldObject.objectName == "BombFalling")
                    {
                        updateDangerCollider = true;
                    }
                    break;
                case "Gas":
                    newStatusCode = dangerStatus.Gas;
                    dangerAdjustedPositionZValue = 0.02f;
                    updateDangerCollider = true;
                    break;
                case "BadMusic1":
                    newStatusCode = dangerStatus.BadMusic1;
                    dangerAdjustedPositionZValue = 0.02f;
                    updateDangerCollider = true;
                    break;
                case "BadMusic2":
                    newStatusCode = dangerStatus.BadMusic2;
                    dangerAdjustedPositionZValue = 0.02f;
                    updateDangerCollider = true;
                    break;
                case "Fire":
                    newStatusCode = dangerStatus.Fire;
                    dangerAdjustedPositionZValue = 0.02f;
                    updateDangerCollider = true;
                    break;
                case "Prison":
                    newStatusCode = dangerStatus.Prison;
                    dangerAdjustedPositionZValue = 0.06f;
                    updateDangerCollider = true;
                    break;
                case "Haunting":
                    newStatusCode = dangerStatus.Haunting;
                    dangerAdjustedPositionZValue = 0.06f;
                    updateDangerCollider = true;
                    break;
                case "Targeted":
                    newStatusCode = dangerStatus.Targeted;
                    dangerAdjustedPositionZValue = 0.06f;
                    updateDangerCollider = true;
                    break;
                // Hole, ConveyorBelt, Tracks, FireSpewer and SawBlade leave updateDangerCollider
                // false, so they stay out of gc.dangerListNoCollider. Their collider is enabled
                // only if the size chose the box or circle prefab.
                case "Hole":
                    newStatusCode = dangerStatus.Hole;
                    dangerAdjustedPositionZValue = 0.06f;
                    break;
                case "Water":
                    newStatusCode = dangerStatus.Water;
                    dangerAdjustedPositionZValue = 0.06f;
                    updateDangerCollider = true;
                    break;
                case "ConveyorBelt":
                    newStatusCode = dangerStatus.ConveyorBelt;
                    dangerAdjustedPositionZValue = 0.06f;
                    break;
                case "Tracks":
                    newStatusCode = dangerStatus.Tracks;
                    dangerAdjustedPositionZValue = 0.06f;
                    break;
                case "FireSpewer":
                    newStatusCode = dangerStatus.FireSpewer;
                    dangerAdjustedPositionZValue = 0.06f;
                    break;
                case "SawBlade":
                    newStatusCode = dangerStatus.SawBlade;
                    dangerAdjustedPositionZValue = 0.06f;
                    break;
            }

            // An unmatched size string, TrackSize included, leaves newSizeCode at None. The raw
            // string is still stored on the danger and drives the sizing switch below.
            switch (dangerSize)
            {
                case "None":
                    newSizeCode = dangerSizeType.None;
                    break;
                case "Normal":
                    newSizeCode = dangerSizeType.Normal;
                    break;
                case "Medium":
                    newSizeCode = dangerSizeType.Medium;
                    break;
                case "Large":
                    newSizeCode = dangerSizeType.Large;
                    break;
                case "Huge":
                    newSizeCode = dangerSizeType.Huge;
                    break;
                case "Spooked":
                    newSizeCode = dangerSizeType.Spooked;
                    break;
                case "AnnoyedAgent":
                    newSizeCode = dangerSizeType.AnnoyedAgent;
                    break;
                case "ChunkSize":
                    newSizeCode = dangerSizeType.ChunkSize;
                    break;
                case "ChunkSizePlus":
                    newSizeCode = dangerSizeType.ChunkSizePlus;
                    break;
                case "HoleSize":
                    newSizeCode = dangerSizeType.HoleSize;
                    break;
                case "ConveyorBeltSize":
                    newSizeCode = dangerSizeType.ConveyorBeltSize;
                    break;
                case "Varied":
                    newSizeCode = dangerSizeType.Varied;
                    break;
            }

            // x and y come from the object, but z is the fixed depth chosen by type, not the
            // object's own z.
            dangerAdjustedPosition = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y, dangerAdjustedPositionZValue);
            Danger dangerAdd = dangerPrefab;

            // These sizes use the box prefab, TrackSize included even though it has no size code.
            // Otherwise the circle prefab is used only for Major, and the plain dangerPrefab for
            // everything else.
            if (dangerSize == "AnnoyedAgent" || dangerSize == "ChunkSize" || dangerSize == "ChunkSizePlus" || dangerSize == "HoleSize" || dangerSize == "ConveyorBeltSize" || dangerSize == "TrackSize" || dangerSize == "Varied")
            {
                dangerAdd = dangerBoxColliderPrefab;
                boxCollider = true;
            }
            else if (circleCollider)
            {
                dangerAdd = dangerCircleColliderPrefab;
            }

            Danger danger = ObjectPoolExtensions.Spawn(dangerAdd, dangerAdjustedPosition);

            // Prison dangers go under the scene object named "Dangers", looked up by name on each
            // call, so they do not move with the object. All other dangers become children of the
            // object's transform.
            if (dangerType == "Prison")
            {
                danger.tr.SetParent(GameObject.Find("Dangers").transform);
            }
            else
            {
                danger.tr.SetParent(playfieldObject.tr);
            }


            // The collider-shape flags are set before DoEnable. The object link, type and size
            // fields are assigned only after DoEnable has run.
            danger.usingBox = boxCollider;
            danger.usingCircle = circleCollider;
            danger.DoEnable();
            danger.playfieldObject = playfieldObject;
            danger.dangerType = dangerType;
            danger.dangerTypeCode = newStatusCode;
            danger.dangerSize = dangerSize;
            danger.dangerSizeCode = newSizeCode;
            danger.startingChunk = playfieldObject.startingChunk;


            // The new danger is stored on the object unless the stored one is Spooked,
            // AnnoyedAgent or MajorMinor. Example: a Spooked object gets an AnnoyedAgent request;
            // replaceDanger is true, so a box danger is spawned and returned, but
            // playfieldObject.danger still points at the Spooked one.
            if (playfieldObject.danger != null)
            {
                if (playfieldObject.danger.dangerSize != "Spooked" && playfieldObject.danger.dangerSize != "AnnoyedAgent" && playfieldObject.danger.dangerType != "MajorMinor")
                {
                    playfieldObject.danger = danger;
                    playfieldObject.hasDanger = true;
                }
            }
            else
            {
                playfieldObject.danger = danger;
                playfieldObject.hasDanger = true;
            }

            // agent first comes from FindSourceAgent and is replaced by the object itself when the
            // object is tagged Agent. A NoFlee hazard marks the danger noFlee unless the type is
            // Haunting.
            danger.agent = FindSourceAgent(playfieldObject);
            if (playfieldObject.hazardType == "NoFlee")
            {
                if (dangerType != "Haunting")
                {
                    danger.noFlee = true;
                }
            }
            

            // The tag decides which typed reference is filled, and each cast relies on the tag
            // matching the object's class.
            if (playfieldObject.CompareTag("Agent"))
            {
                danger.agent = (Agent)playfieldObject;
            }
            else if (playfieldObject.CompareTag("ObjectReal"))
            {
                danger.objectReal = (ObjectReal)playfieldObject;
            }
            else if (playfieldObject.CompareTag("Item"))
            {
                danger.item = (Item)playfieldObject;
            }

            // Collider cases. Tracked box or circle dangers have their collider disabled, except a
            // TimeBomb, whose collider is enabled. Tracked plain-prefab dangers keep their
            // collider untouched. Untracked box or circle dangers are enabled. Every tracked
            // danger is added to the list, which has no duplicate check here.
            if (updateDangerCollider)
            {
                if ((boxCollider || circleCollider) && !ignoreMissingCollider)
                {
                    danger.GetComponent<Collider2D>().enabled = false;
                }
                else if (ignoreMissingCollider) 
                {
                    danger.GetComponent<Collider2D>().enabled = true;
                }

                gc.dangerListNoCollider.Add(danger);
            }
            else if (boxCollider || circleCollider)
            {
                danger.GetComponent<Collider2D>().enabled = true;
            }

            // dangerRadius is always set for the circle sizes. The collider radius is written only
            // for untracked dangers or a TimeBomb. Example: a Large BombFalling gets dangerRadius
            // 1.6, but its collider radius is left as it was.
            switch (dangerSize)
            {
                case "Normal":
                    danger.dangerRadius = .76f;

                    if (!updateDangerCollider || majorBombs)
                    {
                        danger.GetComponent<CircleCollider2D>().radius = danger.dangerRadius;
                    }

                    break;
                case "Medium":
                    danger.dangerRadius = 1.0f;

                    if (!updateDangerCollider || majorBombs)
                    {
                        danger.GetComponent<CircleCollider2D>().radius = danger.dangerRadius;
                    }

                    break;
                case "Large":
                    danger.dangerRadius = 1.6f;

                    if (!updateDangerCollider || majorBombs)
                    {
                        danger.GetComponent<CircleCollider2D>().radius = danger.dangerRadius;
                    }

                    break;
                case "Huge":
                    danger.dangerRadius = 6f;

                    if (!updateDangerCollider || majorBombs)
                    {
                        danger.GetComponent<CircleCollider2D>().radius = danger.dangerRadius;
                    }

                    break;
                case "Spooked":
                    danger.dangerRadius = 10.24f;

                    if (!updateDangerCollider || majorBombs)
                    {
                        danger.GetComponent<CircleCollider2D>().radius = danger.dangerRadius;
                    }

                    break;
                case "AnnoyedAgent": //starting chunk, shape 0-4 10x10, shape 5/no turn 10x20, shape 5/turn 20x10, shape 6 20x20
                    // A chunk matching none of these shapes or rotations keeps the prefab's box
                    // size, and the half extents below are taken from that size.
                    if (playfieldObject.startingChunkReal.shape < 5)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(10.24f, 10.24f);
                    }
                    else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 0)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(10.24f, 20.48f);
                    }
                    else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 1)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(20.48f, 10.24f);
                    }
                    else if (playfieldObject.startingChunkReal.shape == 6)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(20.48f, 20.48f);
                    }

                    // Sets the position to be the chunk's position so the new size doesn't affect where the danger area is on the map
                    danger.tr.position = playfieldObject.startingChunkReal.transform.position;
                    // The half extents come from the final box size. For shape 5 with chunkRotate
                    // 0 the box is 10.24 by 20.48, giving 5.12 and 10.24.
                    danger.dangerHalfWidth = danger.GetComponent<BoxCollider2D>().size.x / 2.0f;
                    danger.dangerHalfHeight = danger.GetComponent<BoxCollider2D>().size.y / 2.0f;

                    break;

                case "ChunkSize":
                    if (playfieldObject.startingChunkReal.shape < 5)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(10.24f, 10.24f);
                    }
                    else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 0)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(10.24f, 20.48f);
                    }
                    else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 1)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(20.48f, 10.24f);
                    }
                    else if (playfieldObject.startingChunkReal.shape == 6)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(20.48f, 20.48f);
                    }

                    danger.dangerHalfWidth = danger.GetComponent<BoxCollider2D>().size.x / 2.0f;
                    danger.dangerHalfHeight = danger.GetComponent<BoxCollider2D>().size.y / 2.0f;

                    // Every agent whose startingChunk equals the object's has
                    // brainUpdate.activeNextUpdate set, after the box has been sized.
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        if (gc.agentList[i].startingChunk == playfieldObject.startingChunk)
                        {
                            gc.agentList[i].brainUpdate.activeNextUpdate = true;
                        }
                    }

                    break;
                case "ChunkSizePlus": // for chunks that add its borders in as well

                    // Each box here is 10 larger per axis than the ChunkSize box: 10.24 becomes
                    // 20.24, and 20.48 becomes 30.48.
                    if (playfieldObject.startingChunkReal.shape < 5)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(20.24f, 20.24f);
                    }
                    else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 0)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(20.24f, 30.48f);
                    }
                    else if (playfieldObject.startingChunkReal.shape == 5 && playfieldObject.startingChunkReal.chunkRotate == 1)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(30.48f, 20.24f);
                    }
                    else if (playfieldObject.startingChunkReal.shape == 6)
                    {
                        danger.GetComponent<BoxCollider2D>().size = new Vector2(30.48f, 30.48f);
                    }

                    danger.dangerHalfWidth = danger.GetComponent<BoxCollider2D>().size.x / 2.0f;
                    danger.dangerHalfHeight = danger.GetComponent<BoxCollider2D>().size.y / 2.0f;

                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        if (gc.agentList[i].startingChunk == playfieldObject.startingChunk)
                        {
                            gc.agentList[i].brainUpdate.activeNextUpdate = true;
                        }
                    }
                    break;

                case "HoleSize":
                    // The box is the object's own box plus 1.28 on each axis. Example: a 2.56 by
                    // 2.56 hole gives 3.84 by 3.84, with half extents of 1.92.
                    danger.GetComponent<BoxCollider2D>().size = new Vector2(playfieldObject.GetComponent<BoxCollider2D>().size.x + 1.28f,
                        playfieldObject.GetComponent<BoxCollider2D>().size.y + 1.28f);

                    danger.dangerHalfWidth = danger.GetComponent<BoxCollider2D>().size.x / 2.0f;
                    danger.dangerHalfHeight = danger.GetComponent<BoxCollider2D>().size.y / 2.0f;
                    break;

                case "ConveyorBeltSize":
                    // The cast requires the object to be a ConveyorBelt. The danger copies the
                    // size and position of its noWalkZone.
                    ConveyorBelt dangerConvyerBelt = (ConveyorBelt)playfieldObject;

                    danger.GetComponent<BoxCollider2D>().size = new Vector2(dangerConvyerBelt.noWalkZone.size.x, dangerConvyerBelt.noWalkZone.size.y);
                    danger.transform.position = dangerConvyerBelt.noWalkZone.transform.position;

                    danger.dangerHalfWidth = danger.GetComponent<BoxCollider2D>().size.x / 2.0f;
                    danger.dangerHalfHeight = danger.GetComponent<BoxCollider2D>().size.y / 2.0f;
                    break;

                case "TrackSize":
                    // The strip spans the level's full width at the object's y. Example: a
                    // levelSizePixels of 100 centres the strip at x = 50, covering 0 to 100, with
                    // height 1.28.
                    danger.GetComponent<BoxCollider2D>().size = new Vector2(gc.loadLevel.levelSizePixels, 1.28f);

                    danger.tr.position = new Vector2((gc.loadLevel.levelSizePixels / 2.0f), playfieldObject.tr.position.y);

                    danger.dangerHalfWidth = danger.GetComponent<BoxCollider2D>().size.x / 2.0f;
                    danger.dangerHalfHeight = danger.GetComponent<BoxCollider2D>().size.y / 2.0f;
                    break;

                case "Varied":
                    // The box takes the object's local scale. Example: a scale of (3, 1) gives a 3
                    // by 1 box with half extents of 1.5 and 0.5.
                    danger.GetComponent<BoxCollider2D>().size = new Vector2(playfieldObject.tr.localScale.x, playfieldObject.tr.localScale.y);
                    danger.dangerHalfWidth = danger.GetComponent<BoxCollider2D>().size.x / 2.0f;
                    danger.dangerHalfHeight = danger.GetComponent<BoxCollider2D>().size.y / 2.0f;
                    break;
            }
            // curPosition is recorded after the AnnoyedAgent, ConveyorBeltSize and TrackSize cases
            // may have moved the danger.
            danger.curPosition = danger.tr.position;

            switch (dangerType)
            {
                case "ReallyMinor":
                    danger.timer = 3f;
                    break;
                case "Minor":
                    danger.timer = 7f;
                    break;
                // A Major danger with no item gets dangerHate 5 and a deferred graph update. A
                // TimeBomb item gets dangerHate 0. Any other item keeps 5 with no graph update.
                case "Major":
                    danger.dangerHate = 5;
                    if (danger.item == null)
                    {
                        StartCoroutine(UpdateDangerAfterLoad(danger));
                    }
                    else
                    {
                        if (danger.item.itemName == "TimeBomb")
                        {
                            danger.dangerHate = 0;
                        }
                    }
                    break;
                case "Gas":
                    danger.dangerHate = 5;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "BadMusic1":
                    danger.dangerHate = 5;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "BadMusic2":
                    danger.dangerHate = 5;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "Fire":
                    danger.dangerHate = 5;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "Prison":
                    danger.timer = 15f;

                    // Prison requires an ObjectReal source and copies its prisonObject.
                    ObjectReal prisonStartObjectReal = (ObjectReal)playfieldObject;
                    danger.prison = prisonStartObjectReal.prisonObject;
                    break;
                case "Haunting":
                    danger.timer = 10;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "Targeted":
                    danger.timer = 15;
                    // Targeted timers: 15 by default, 10 for AnnoyedAgent, and 2 for Spooked,
                    // raised to 60 when the object's playfieldObjectAgent is a ghost.
                    if (dangerSize == "Spooked")
                    {
                        int spookedTime = 2;
                        if (playfieldObject.playfieldObjectAgent != null)
                        {
                            if (playfieldObject.playfieldObjectAgent.ghost)
                            {
                                spookedTime = 60;
                            }
                        }
                        danger.timer = spookedTime;
                    }
                    else if (dangerSize == "AnnoyedAgent")
                    {
                        danger.timer = 10;
                    }
                    danger.dangerTargets.Add(dangerTarget);
                    break;
                case "Hole":
                    // Penalty deltas: 100000 for Hole, Water and ConveyorBelt; 2000 for Tracks; 0
                    // for FireSpewer and SawBlade. Each is applied to the graph only after loading
                    // ends.
                    danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "Water":
                    danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "ConveyorBelt":
                    danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "FireSpewer":
                    danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "SawBlade":
                    danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
                case "Tracks":
                    danger.GetComponent<GraphUpdateScene>().penaltyDelta = 2000;
                    StartCoroutine(UpdateDangerAfterLoad(danger));
                    break;
            }

            // The error is logged only while the level is still loading, and only if the spawn
            // returned null.
            if (!gc.loadComplete)
            {
                if (danger == null)
                {
                    Debug.LogError("Returning Null Danger 1: " + playfieldObject + " - " + playfieldObject.hasDanger + " - " + playfieldObject.danger);
                }
            }
            return danger;
        }
        else
        {
            // The existing danger is kept. It is changed in place only when it is not Spooked,
            // AnnoyedAgent or MajorMinor and the request is Minor or ReallyMinor. All other
            // requests are dropped.
            if ((playfieldObject.danger.dangerSizeCode != dangerSizeType.Spooked) && (playfieldObject.danger.dangerSizeCode != dangerSizeType.AnnoyedAgent) && (playfieldObject.danger.dangerTypeCode != dangerStatus.MajorMinor))  //prevent spooked dangers from being replaced
            {
                if (dangerType == "Minor" || dangerType == "ReallyMinor")
                {
                    // Minor resets the timer to 7 even if more time was left. ReallyMinor only
                    // raises it to 3. Example: a timer of 1.2 becomes 3, and a timer of 5 stays 5.
                    if (dangerType == "Minor")
                    {
                        playfieldObject.danger.timer = 7f;
                    }
                    else if (dangerType == "ReallyMinor" && playfieldObject.danger.timer < 3f)
                    {
                        playfieldObject.danger.timer = 3f;
                    }

                    // The only size change made here is growing to Huge, with radius 6 on the
                    // circle collider if one exists.
                    if (dangerSize != playfieldObject.danger.dangerSize)
                    {
                        if (dangerSize == "Huge")
                        {
                            playfieldObject.danger.dangerRadius = 6f;

                            CircleCollider2D releventCollider = playfieldObject.danger.GetComponent<CircleCollider2D>();
                            if (releventCollider != null)
                            {
                                releventCollider.radius = 6f;
                            }

                            playfieldObject.danger.dangerSize = "Huge";
                            playfieldObject.danger.dangerSizeCode = dangerSizeType.Huge;

                        }
                    }

                    // The type can only change to Minor, so a ReallyMinor request never replaces a
                    // stronger type.
                    if (dangerType != playfieldObject.danger.dangerType)
                    {
                        if (dangerType == "Minor")
                        {
                            playfieldObject.danger.dangerType = "Minor";
                            playfieldObject.danger.dangerTypeCode = dangerStatus.Minor;
                        }
                    }

                    // The updated danger has its collider disabled and joins
                    // gc.dangerListNoCollider. The Contains check keeps it from being added twice.
                    Collider2D releventCollider2D = playfieldObject.danger.GetComponent<Collider2D>();
                    if (releventCollider2D != null)
                    {
                        releventCollider2D.enabled = false;
                    }

                    if (!gc.dangerListNoCollider.Contains(playfieldObject.danger))
                    {
                        gc.dangerListNoCollider.Add(playfieldObject.danger);
                    }
                }
                // During loading this logs an error even though the existing danger may just have
                // been updated.
                if (!gc.loadComplete)
                {
                    Debug.LogError("Returning Null Danger 2: " + playfieldObject + " - " + playfieldObject.hasDanger + " - " + playfieldObject.danger);
                }
                return null;
            }
            else
            {
                if (!gc.loadComplete)
                {
                    Debug.LogError("Returning Null Danger 3: " + playfieldObject + " - " + playfieldObject.hasDanger + " - " + playfieldObject.danger);
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Waits until gc.loadComplete, then one more frame, then applies the danger's GraphUpdateScene
    /// if it has one. A danger destroyed in the meantime compares equal to null under Unity's
    /// equality, so it is skipped.
    /// </summary>
    public IEnumerator UpdateDangerAfterLoad(Danger danger)
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }

        yield return null;
        if (danger != null)
        {
            GraphUpdateScene dangerGraphUpdateScene = danger.GetComponent<GraphUpdateScene>();
            if (dangerGraphUpdateScene != null)
            {
                dangerGraphUpdateScene.Apply();
            }
        }
    }

    /// <summary>
    /// Helper tiles are instantiated under gc.dangersNest and applied in batches. Example: tiles 1
    /// to 49 are only listed; the 50th applies all 50 and empties the list. The tiles stay in the
    /// scene after the list is cleared.
    /// </summary>
    public void SpawnPathingHelperTile(Vector3 spawnPosition)
    {
        GameObject newPathingHelper = Instantiate(pathingHelperTilePrefab, spawnPosition, Quaternion.Euler(0, 0, 0), gc.dangersNest.transform);
        pathingHelpers.Add(newPathingHelper);

        if (pathingHelpers.Count >= 50)
        {
            for (int i = 0; i < pathingHelpers.Count; i++)
            {
                pathingHelpers[i].GetComponent<GraphUpdateScene>().Apply();
            }

            pathingHelpers.Clear();
        }
    }

    public LightReal SpawnLightReal(Vector3 lightPos, PlayfieldObject playfieldObject, int lightRange)
    {

        // Every light is placed at z = -0.5, whatever the z of lightPos.
        Vector3 lightPosZ = new Vector3(lightPos.x, lightPos.y, -0.5f);
        GameObject lightRealInstance = lightRealPrefab;
        bool specialLight = false;
        if (playfieldObject != null && playfieldObject.objectName == "LightObject")
        {
            lightRealInstance = lightReal2Prefab;
            specialLight = true;
        }

        GameObject lightRealAdd = null;
        // In a streaming world the iterator marks the next pooled light, and count tracks the pool
        // size. Example: with iterator 3 and count 3, a new light is instantiated, count becomes
        // 4, entry 3 is activated and moved, and the iterator becomes 4. LightObject sources use
        // the separate second pool.
        if (gc.streamingWorld)
        {
            if (specialLight == false)
            {
                if (gc.streamingWorldController.lightRealIterator >= gc.streamingWorldController.lightRealCount)
                {
                    lightRealAdd = Instantiate(lightRealInstance, lightPosZ, Quaternion.Euler(0, 0, 0));
                    gc.streamingWorldController.lightRealList.Add(lightRealAdd);
                    gc.streamingWorldController.lightRealCount++;
                }
                gc.streamingWorldController.lightRealList[gc.streamingWorldController.lightRealIterator].SetActive(true);
                lightRealAdd = gc.streamingWorldController.lightRealList[gc.streamingWorldController.lightRealIterator];
                if (lightRealAdd.transform.position != lightPosZ)
                {
                    lightRealAdd.transform.position = lightPosZ;
                }

                gc.streamingWorldController.lightRealIterator++;
            }
            else
            {
                if (gc.streamingWorldController.lightReal2Iterator >= gc.streamingWorldController.lightReal2Count)
                {
                    lightRealAdd = Instantiate(lightRealInstance, lightPosZ, Quaternion.Euler(0, 0, 0));
                    gc.streamingWorldController.lightReal2List.Add(lightRealAdd);
                    gc.streamingWorldController.lightReal2Count++;
                }
                gc.streamingWorldController.lightReal2List[gc.streamingWorldController.lightReal2Iterator].SetActive(true);
                lightRealAdd = gc.streamingWorldController.lightReal2List[gc.streamingWorldController.lightReal2Iterator];
                if (lightRealAdd.transform.position != lightPosZ)
                {
                    lightRealAdd.transform.position = lightPosZ;
                }

                gc.streamingWorldController.lightReal2Iterator++;
            }
        }
        else
        {
            // Outside a streaming world a new light is instantiated on every call.
            lightRealAdd = Instantiate(lightRealInstance, lightPosZ, Quaternion.Euler(0, 0, 0));
        }

        // The prefab must carry a LightReal component; the parenting and setup below use it.
        LightReal lightReal = lightRealAdd.GetComponent<LightReal>();

        if (playfieldObject != null)
        {
            if (playfieldObject.playfieldObjectType == "Agent")
            {
                // An agent's light goes under the AgentSprite child of the agent's first child.
                // Other objects parent it directly.
                lightReal.tr.SetParent((playfieldObject.tr.GetChild(0)).transform.Find("AgentSprite").transform);
            }
            else
            {
                lightReal.tr.SetParent(playfieldObject.tr);
            }

            playfieldObject.lightReal = lightReal;
            lightReal.startingChunk = playfieldObject.startingChunk;

            if (playfieldObject.objectName == "LightObject")
            {
                LightObject lightObject = (LightObject)playfieldObject;

                // Only LightObject sources go through SetLightRealDetails. They pass the
                // LightObject's own gameObject, so that object is the one renamed.
                SetLightRealDetails(lightReal, lightObject.gameObject, lightObject.startingChunk, lightObject.startingChunkReal, lightObject.lightSize, lightObject.lightSizeMedX, lightObject.lightSizeMedY, lightObject.lightColor);
            }

            // A nonzero lightAlpha sets the light to white with that alpha. A zero leaves the
            // prefab colour unchanged.
            if (playfieldObject.lightAlpha != 0)
            {
                lightReal.fancyLight.Color = new Color32(255, 255, 255, playfieldObject.lightAlpha);
            }
        }

        lightReal.lightRange = lightRange;

        // StartLight is called here only in a streaming world.
        if (gc.streamingWorld)
        {
            lightReal.StartLight();
        }
        return lightReal;
    }

    /// <summary>
    /// Returns null when gc.lightingType is "None". Otherwise it spawns a pooled temporary light at
    /// z = -0.5, parents it, and runs SetupLight last.
    /// </summary>
    public LightTemp SpawnLightTemp(Vector3 lightPos, PlayfieldObject playfieldObject, string lightType)
    {
        if (gc.lightingType != "None")
        {
            Vector3 fixedLightPos = new Vector3(lightPos.x, lightPos.y, -0.5f);
            LightTemp lightTempAdd = null;

            // Any type containing "Bullet" matches, along with the five exact names, and these use
            // the second prefab.
            if (lightType == "Explosion" || lightType.Contains("Bullet") || lightType == "GunFlash" || lightType == "Lamp" || lightType == "Fire" || lightType == "PowerSap")
            {
                lightTempAdd = lightTemp2Prefab.Spawn(fixedLightPos);
            }
            else
            {
                lightTempAdd = lightTempPrefab.Spawn(fixedLightPos);
            }
            // FakeSetActive runs right after spawning, before the type and parent are assigned.
            lightTempAdd.FakeSetActive();

            lightTempAdd.lightType = lightType;

            if (playfieldObject != null)
            {
                if (lightType == "Item")
                {
                    // Item lights go under ItemImage/RealImage, so the object must have that child
                    // path.
                    lightTempAdd.tr.SetParent((playfieldObject.tr.Find("ItemImage")).transform.Find("RealImage").transform);
                }
                else
                {
                    lightTempAdd.tr.SetParent(playfieldObject.tr);
                }

                playfieldObject.lightTemp = lightTempAdd;
            }
            else
            {
                // Lights with no owning object are grouped under lightTransform.
                lightTempAdd.tr.parent = lightTransform;
            }

            lightTempAdd.SetupLight();

            return lightTempAdd;
        }
        return null;
    }

    /// <summary>
    /// Names the given GameObject, records chunk and position data, and registers the light in
    /// gc.lightRealsAmbientList. Size and colour are set only under Full or Med lighting.
    /// </summary>
    public void SetLightRealDetails(LightReal lightReal, GameObject lightRealInstance, int startingChunk, Chunk myChunk, int lightSize, int lightSizeMedX, int lightSizeMedY, string lightRealName)
    {
        // Example: a lightRealName of "FarmLight" with lightRealID 12 gives the name "FarmLight
        // (12)".
        lightRealInstance.name = lightRealName + " (" + lightReal.lightRealID + ")";
        lightReal.startingChunk = startingChunk;
        lightReal.startingChunkReal = myChunk;
        // The light is added to the ambient list on every call, whatever the lighting type.
        gc.lightRealsAmbientList.Add(lightReal);
        lightReal.curPosition = lightReal.gameObject.transform.position;
        lightReal.curPosX = lightReal.curPosition.x;
        lightReal.curPosY = lightReal.curPosition.y;

        if (gc.lightingType == "Full" || gc.lightingType == "Med")
        {
            LightSprite lightSprite = lightReal.GetComponentInChildren<LightSprite>();

            // A size of 0 is stored as 2, so an unset size still gets a light area.
            if (lightSize == 0)
            {
                lightSize = 2;
            }
            lightReal.lightSize = lightSize;
            lightReal.lightSizeMedX = lightSizeMedX;
            lightReal.lightSizeMedY = lightSizeMedY;
            

            Color newColor = GetLightColor(lightRealName);

            lightReal.lightReal2Color = newColor;

            // FarmLight swaps the fancy light's sprite for pointLightSpecial. Its colour still
            // comes from GetLightColor.
            if (lightRealName == "FarmLight")
            {
                lightReal.fancyLight.Sprite = lightReal.pointLightSpecial;
            }
        }
    }
}
