/*
 * Picks destination points for agents that are searching, wandering, patrolling as police or
 * fleeing, and prepares the tile and agent data these choices read. Each finder draws up to 50
 * random candidate tiles, rejects unfit ones by looking up their TileData (holes, water,
 * conveyors, dangerous floor, solid objects, ownership, prisons, lockdown zones, walls and
 * overlaps), and returns the first fit tile or the best one found. If every candidate fails, a
 * finder falls back to the agent's own position, a random location or a looser search.
 * DetermineSwimInfo marks water edges and binds swimming agents to a body of water, and
 * FindWanderLocation later reads both. A counter and coroutine keep a walls-dirtied flag set while
 * any timed request is still pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public partial class TileInfo : MonoBehaviour {

    /// <summary>
    /// Looks for a point ahead of the searcher along the angle at which it last saw the fugitive,
    /// between 5.4 and 10 units from the searcher's current position. It returns the first
    /// candidate that passes every check, and the searcher's transform position if all 50 tries
    /// fail.
    /// </summary>
    public Vector2 FindSearchLocation(Agent searcher, Agent fugitive) {
        // On HarmAtIntervals levels, a non-ghost searcher ignores the fugitive and gets a wander
        // point instead. That wander search sets indoorsOnly for the same level condition.
        if (gc.levelFeeling == "HarmAtIntervals" && searcher.ghost == false) {
            return FindWanderLocation(searcher, false);
        }
        searcher.SetFinalDestObject(null);

        Relationship relationship = searcher.relationships.GetRelationship(fugitive);
        float angle = relationship.lastSawAngle;
        Vector2 position = (Vector2)relationship.lastSawPosition;

        // These bounds are divided by 1.4 at most twice, each time the searcher has no line of
        // sight to a candidate. Trace: 5.4 to 10 becomes about 3.86 to 7.14, then about 2.76 to
        // 5.10.
        float minDistance = 5.4f;
        float maxDistance = 10f;

        int adjustCounter = 0;

        for (int i = 0; i < 50; i++) {
            float randLength = UnityEngine.Random.Range(minDistance, maxDistance);

            // The helper transform is shared scratch space, and Translate moves it relative to
            // where it already is. Its position has to be reset to the searcher every try, or the
            // offsets would pile up across iterations.
            searcher.agentHelperTr.position = searcher.curPosition;

            // A z rotation of angle − 90 turns local up into (cos angle, sin angle). For example,
            // angle 0 points along +x and angle 90 along +y, so the candidate lies on the
            // last-seen heading.
            searcher.agentHelperTr.eulerAngles = new Vector3(0, 0, angle - 90);

            searcher.agentHelperTr.Translate(Vector2.up * randLength, Space.Self);

            Vector2 destinationPos = (Vector2)searcher.agentHelperTr.position;

            Vector2 tilePos = new Vector2(destinationPos.x, destinationPos.y);

            bool badDest = false;

            // The first chain rejects floor the searcher cannot or should not stand on. The second
            // chain runs only if this one passed, so each candidate hits at most one rejection in
            // each chain.
            TileData usedTileData = GetTileData(tilePos);
            if (usedTileData.hole) {
                badDest = true;
            }
            else if (usedTileData.water) {
                badDest = true;
            }
            else if (usedTileData.conveyorBelt) {
                badDest = true;
            }
            else if (usedTileData.dangerousToWalk) {
                // A dangerous tile is allowed only when it is spilled ooze and the searcher has
                // preventStatusEffects set. Every other dangerous tile is rejected.
                if (usedTileData.spillOoze == false || searcher.preventStatusEffects == false) {
                    badDest = true;
                }                    
            }
            // Ownership, prison, lockdown, wall, overlap and visibility rules are tried in order.
            // The first one that matches decides, so the order of the cases matters where
            // conditions overlap.
            if (badDest == false) {
                if (usedTileData.solidObject) {
                    badDest = true;
                }
                else if (usedTileData.owner == 88 && searcher.ownerID == 0) {
                    badDest = true;
                }
                else if (usedTileData.owner == 88 && searcher.ownerID != 0 && usedTileData.chunkID != searcher.startingChunk) {
                    badDest = true;
                }
                else if (usedTileData.owner > 0 && usedTileData.owner != 88 && usedTileData.owner != searcher.ownerID) {
                    badDest = true;
                }
                else if (usedTileData.owner > 0 && usedTileData.owner != 88 && usedTileData.owner == searcher.ownerID && usedTileData.chunkID != searcher.startingChunk) {
                    badDest = true;
                }
                else if (usedTileData.owner != 0 && usedTileData.owner != 88 && searcher.haunted) {
                    badDest = true;
                }
                else if (DifferentLockdownZones(usedTileData, searcher.curTileData)) {
                    badDest = true;
                }
                else if (usedTileData.prison > 0 && usedTileData.prison != searcher.prisoner) {
                    badDest = true;
                }
                else if (usedTileData.prison > 0 && usedTileData.prison == searcher.prisoner && usedTileData.chunkID != searcher.startingChunk) {
                    badDest = true;
                }
                else if (WallExist(usedTileData)) {
                    badDest = true;
                }
                else if (IsOverlapping(tilePos, "Anything")) {
                    badDest = true;
                }
                else if (searcher.movement.HasLOSPositionNormal(tilePos) == false) {
                    if (adjustCounter < 2) {
                        minDistance /= 1.4f;
                        maxDistance /= 1.4f;
                        adjustCounter++;
                        badDest = true;
                    }
                    else {
                        // The fallback point is the fugitive's last-seen position, not the rotated
                        // candidate. After two shrinks, any later line-of-sight failure sends the
                        // searcher straight there.
                        tilePos = position;
                    }
                }
            }

            if (badDest == false) {
                return tilePos;
            }
        }
        // All 50 candidates were rejected, so the searcher keeps its current position.
        return (Vector2)searcher.tr.position;
    }

    /// <summary>
    /// Each overload forwards to the five-argument version. Missing flags default to false and
    /// customPosition defaults to Vector2.zero, which that version reads as "no custom position".
    /// </summary>
    public Vector2 FindWanderLocation(Agent searcher, bool wanderInOwnedProperty) {
        return FindWanderLocation(searcher, false, false, wanderInOwnedProperty, Vector2.zero);
    }

    public Vector2 FindWanderLocation(Agent searcher, bool wanderInOwnedProperty, Vector2 customPosition) {
        return FindWanderLocation(searcher, false, false, wanderInOwnedProperty, customPosition);
    }

    public Vector2 FindWanderLocation(Agent searcher, bool mustStayIndoors, bool mustBeOutdoors, bool wanderInOwnedProperty) {
        return FindWanderLocation(searcher, mustStayIndoors, mustBeOutdoors, wanderInOwnedProperty, Vector2.zero);
    }

    public Vector2 FindWanderLocation(Agent searcher, bool mustStayIndoors, bool wanderInOwnedProperty) {
        return FindWanderLocation(searcher, mustStayIndoors, false, wanderInOwnedProperty, Vector2.zero);
    }

    public Vector2 FindWanderLocation(Agent searcher, bool mustStayIndoors, bool wanderInOwnedProperty, Vector2 customPosition) {
        return FindWanderLocation(searcher, mustStayIndoors, false, wanderInOwnedProperty, customPosition);
    }

    /// <summary>
    /// Samples up to 50 snapped tiles in a square around a centre point, and the square widens as
    /// tries fail. It returns the first tile that passes every rule, and the searcher's transform
    /// position otherwise.
    /// </summary>
    public Vector2 FindWanderLocation(Agent searcher, bool mustStayIndoors, bool mustBeOutdoors, bool wanderInOwnedProperty, Vector2 customPosition) {
        searcher.SetFinalDestObject(null);

        bool searching = false;
        bool skating = false;
        bool swimming = false;
        // The searcher counts as searching only when the first subgoal of its first goal is named
        // "Search". This turns on the minor-danger rejection further down.
        if (searcher.brain.Goals[0].SubGoals.Count > 0 && searcher.brain.Goals[0].SubGoals[0].goalName == "Search")
        {
            searching = true;
        }
         

        // Skating and swimming come from the most recent goal code and exclude each other. Skating
        // limits candidates to ice, and swimming limits them to inner tiles of the searcher's own
        // body of water.
        if (searcher.mostRecentGoalCode == goalType.IceSkate)
        {
            skating = true;
        } else if (searcher.mostRecentGoalCode == goalType.Swim) {
            swimming = true;
        }

        bool indoorsOnly = false;
        // The HarmAtIntervals rule here matches the one in FindSearchLocation, so non-ghosts on
        // those levels wander only indoors.
        if ((gc.levelFeeling == "HarmAtIntervals" && searcher.ghost == false) || mustStayIndoors) {
            indoorsOnly = true;
        }

        // The starting position is the default centre, and a nonzero customPosition replaces it. A
        // custom point of exactly (0,0) cannot be chosen. A searcher whose startingChunk is 0
        // always scans around its current position, whatever was passed.
        Vector2 scanPos = searcher.startingPosition;
        
        if (customPosition != Vector2.zero) {
            scanPos = customPosition;
        }

        if (searcher.startingChunk == 0)
        {
            scanPos = searcher.tr.position;
        }
        
        // The half-width grows with failed tries. Tries 0–10 use 5.4, 11–20 use 6.4, 21–30 use
        // 7.4, 31–40 use 8.4 and 41–49 use 9.4.
        for (int i = 0; i < 50; i++) {
            int increaseRange = 0;
            if (i > 10) {
                increaseRange = 1;
            }
            if (i > 20) {
                increaseRange = 2;
            }
            if (i > 30)
            {
                increaseRange = 3;
            }
            if (i > 40)
            {
                increaseRange = 4;
            }

            // The bounds are clamped to keep one two-tile margin (1.28) inside the level. Example:
            // with scanPos.x = 20 on try 25, x is drawn from 12.6 to 27.4.
            float xMin = Mathf.Clamp(scanPos.x - 5.4f - increaseRange, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
            float xMax = Mathf.Clamp(scanPos.x + 5.4f + increaseRange, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);

            float yMin = Mathf.Clamp(scanPos.y - 5.4f - increaseRange, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
            float yMax = Mathf.Clamp(scanPos.y + 5.4f + increaseRange, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);

            // Each coordinate is truncated down to a multiple of the 0.64 tile size. For example,
            // 13.0 / 0.64 = 20.31 gives 20 × 0.64 = 12.8. A snapped value can therefore fall up to
            // one tile below the drawn minimum.
            Vector2 tilePos = new Vector2((int)(UnityEngine.Random.Range(xMin, xMax) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(yMin, yMax) / 0.64f) * 0.64f);

            bool badDest = false;

            TileData usedTileData = GetTileData(tilePos);
            if (usedTileData.hole) {
                badDest = true;
            }
            else if (swimming == false && usedTileData.water) {
                badDest = true;
            }
            else if (usedTileData.conveyorBelt) {
                badDest = true;
            }
            else if (usedTileData.dangerousToWalk) {
                if (usedTileData.spillOoze == false || searcher.preventStatusEffects == false) {
                    badDest = true;
                }                    
            }
            if (badDest == false) {
                if (usedTileData.solidObject) {
                    badDest = true;
                }
                else if (skating && usedTileData.ice == false) {
                    badDest = true;
                }
                else if (swimming && usedTileData.water == false) {
                    badDest = true;
                }
                else if (swimming && usedTileData.water && (usedTileData.waterEdge || usedTileData.waterRealID != searcher.swimWaterID)) {
                    badDest = true;
                }
                else if (usedTileData.owner == 88 && searcher.ownerID == 0) {
                    badDest = true;
                }
                else if (usedTileData.owner == 88 && searcher.ownerID != 0 && usedTileData.chunkID != searcher.startingChunk) {
                    badDest = true;
                }
                else if (usedTileData.owner > 0 && usedTileData.owner != 88 && usedTileData.owner != searcher.ownerID && wanderInOwnedProperty == false) {
                    badDest = true;
                }
                else if (usedTileData.chunkID != searcher.startingChunk && wanderInOwnedProperty == true) {
                    badDest = true;
                }
                else if (usedTileData.owner > 0 && usedTileData.owner != 88 && usedTileData.owner == searcher.ownerID && usedTileData.chunkID != searcher.startingChunk) {
                    badDest = true;
                }
                else if (usedTileData.owner != 0 && usedTileData.owner != 88 && searcher.haunted) {
                    badDest = true;
                }
                else if (DifferentLockdownZones(usedTileData, searcher.curTileData)) {
                    badDest = true;
                }
                else if (usedTileData.prison > 0 && usedTileData.prison != searcher.prisoner) {
                    badDest = true;
                }
                else if (usedTileData.prison > 0 && usedTileData.prison == searcher.prisoner && usedTileData.chunkID != searcher.startingChunk) {
                    badDest = true;
                }
                else if (WallExist(usedTileData)) {
                    badDest = true;
                }
                else if (IsOverlapping(tilePos, "Anything") && swimming == false) {
                    badDest = true;
                } else if (searching && IsOverlapping(tilePos, "Danger") != null) {
                    GameObject dangerObject = IsOverlapping(tilePos, "Danger");
                    if (dangerObject != null && dangerObject.GetComponent<Danger>().dangerType == "Minor") {
                        badDest = true;
                    }
                }
            }

            // A walking searcher that has not retreated indoors rejects any tile it can currently
            // see all around itself, so accepted wander points lie out of its view.
            if (badDest == false && skating == false && swimming == false && searcher.retreatedIndoors == false) {
                if (searcher.movement.HasLOSPosition360(tilePos)) {
                    badDest = true;
                }
            }

            // The indoor and outdoor rules are applied last and outside the else-if chain. They
            // can still reject a tile that passed everything above.
            if (indoorsOnly && IsIndoors(tilePos) == false) {
                badDest = true;
            }

            if (mustBeOutdoors && IsIndoors(tilePos)) {
                badDest = true;
            }

            if (badDest == false) {
                return tilePos;
            }
        }
        // After 50 rejections the searcher stays where it is.
        return (Vector2)searcher.tr.position;
    }

    /// <summary>
    /// Wander finder for police-style agents. It uses a fixed 5.4 box around the starting position,
    /// bans every owned or prison tile, and either hides the point from view or keeps it at least 4
    /// units away.
    /// </summary>
    public Vector2 FindWanderLocationCop(Agent searcher, bool canBeInView) {
        searcher.SetFinalDestObject(null);

        for (int i = 0; i < 50; i++) {
            // The box is recomputed on each try but never changes, because it does not grow the
            // way it does in FindWanderLocation.
            float xMin = Mathf.Clamp(searcher.startingPosition.x - 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
            float xMax = Mathf.Clamp(searcher.startingPosition.x + 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);

            float yMin = Mathf.Clamp(searcher.startingPosition.y - 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
            float yMax = Mathf.Clamp(searcher.startingPosition.y + 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);

            Vector2 tilePos = new Vector2((int)(UnityEngine.Random.Range(xMin, xMax) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(yMin, yMax) / 0.64f) * 0.64f);

            bool badDest = false;

            TileData usedTileData = GetTileData(tilePos);
            // Landing on ooze without preventStatusEffects asks the searcher to retreat indoors.
            // If the searcher is then marked retreatedIndoors, the search stops and returns its
            // current position.
            if (usedTileData.spillOoze && searcher.preventStatusEffects == false) {
                searcher.RetreatIndoors();
                if (searcher.retreatedIndoors) {
                    return searcher.curPosition;
                }
            }
            else if (usedTileData.hole) {
                badDest = true;
            }
            else if (usedTileData.water) {
                badDest = true;
            }
            else if (usedTileData.conveyorBelt) {
                badDest = true;
            }
            else {
                if (usedTileData.dangerousToWalk) {
                    if (usedTileData.spillOoze == false || searcher.preventStatusEffects == false) {
                        badDest = true;
                    }                    
                }
                if (badDest == false) {
                    if (usedTileData.solidObject) {
                        badDest = true;
                    }
                    else if (usedTileData.owner > 0) {
                        badDest = true;
                    }
                    else if (usedTileData.prison > 0) {
                        badDest = true;
                    }
                    else if (DifferentLockdownZones(usedTileData, searcher.curTileData)) {
                        badDest = true;
                    }
                    else if (IsOverlapping(tilePos, "Anything")) {
                        badDest = true;
                    }
                    else if (WallExist(usedTileData)) {
                        badDest = true;
                    }
                    else if (canBeInView == false) {
                        if (searcher.movement.HasLOSPosition360(tilePos)) {
                            badDest = true;
                        }
                    } else if (canBeInView && Vector2.Distance(searcher.curPosition, tilePos) < 4f) {
                        badDest = true;
                    }
                }
            }

            if (badDest == false) {
                return tilePos;
            }
        }
        // If the hidden search fails, it is run once more allowing visible points. That second
        // call has canBeInView true, so recursion goes no deeper, and it returns curPosition if it
        // also fails.
        if (canBeInView == false) {
            return FindWanderLocationCop(searcher, true);
        }
        return searcher.curPosition;
    }

    /// <summary>
    /// Tries all 50 candidates without stopping early. Without runFar it keeps the accepted
    /// candidate nearest the searcher; with runFar it keeps the farthest one, at least 30 units
    /// away. It falls back to FindRandLocation when nothing was kept and currentEnd is still zero.
    /// </summary>
    public Vector2 FindFleeDangerLocation(Agent searcher, Danger dangerSource, bool runFar) {
        searcher.SetFinalDestObject(null);

        // Without runFar, the first candidate is compared against distance to the origin. With
        // runFar, it is compared against distance 0 from the searcher, so the first accepted
        // candidate always replaces it.
        Vector2 currentEnd = Vector2.zero;
        if (runFar) {
            currentEnd = searcher.curPosition;
        }

        bool hasDangerSource = false;
        Vector2 dangerSourcePos = Vector2.zero;
        float dangerSourceRad = 0f;
        if (dangerSource != null) {
            hasDangerSource = true;
            dangerSourcePos = dangerSource.tr.position;
            // Half the danger radius is used only for "ReallyMinor" dangers. Any other type uses
            // 10, and a Spooked size code overrides both with 30.
            dangerSourceRad = dangerSource.dangerRadius / 2;
            if (dangerSource.dangerType != "ReallyMinor") {
                dangerSourceRad = 10f;
            }
            if (dangerSource.dangerSizeCode == dangerSizeType.Spooked) {
                dangerSourceRad = 30f;
            }
        }

        //Additional adjustment for streaming maps
        float extraXmin = 0f;
        float extraXmax = 0f;
        float extraYmin = 0f;
        float extraYmax = 0f;
        // On streaming maps candidates come from a 120-unit square centred on the starting
        // position, not the whole level. For example, a start at x = 100 gives x bounds 40 to 160.
        if (gc.streamingWorld)
        {
            float extraMeters = 60f;
            extraXmin = searcher.startingPosition.x - extraMeters;
            extraXmax = searcher.startingPosition.x + extraMeters;
            extraYmin = searcher.startingPosition.y - extraMeters;
            extraYmax = searcher.startingPosition.y + extraMeters;

        }

        for (int i = 0; i < 50; i++) {
            Vector2 tilePos = Vector2.zero;

            bool badDest = false;

            // With a danger source and no runFar, candidates come from GetFleeLocation relative to
            // the danger, with its flag false for the first 20 tries and true afterwards.
            // Otherwise a random snapped tile is drawn from the whole level or the streaming
            // square.
            if (hasDangerSource) {
                if (runFar == false) {
                    if (i < 20) {
                        tilePos = GetFleeLocation(searcher, dangerSourcePos, false);
                    }
                    else {
                        tilePos = GetFleeLocation(searcher, dangerSourcePos, true);
                    }
                } else {
                    if (gc.streamingWorld)
                    {
                        tilePos = StreamingBoundariesTest(extraXmin, extraXmax, extraYmin, extraYmax);
                        if (tilePos == Vector2.zero)
                        {
                            badDest = true;
                        }
                    } else
                    {
                        tilePos = new Vector2((int)(UnityEngine.Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f);
                    }
                }

            } else
            {
                if (gc.streamingWorld)
                {
                    if (gc.streamingWorld)
                    {
                        tilePos = StreamingBoundariesTest(extraXmin, extraXmax, extraYmin, extraYmax);
                        if (tilePos == Vector2.zero)
                        {
                            badDest = true;
                        }
                    }
                } else
                {
                    tilePos = new Vector2((int)(UnityEngine.Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f) / 0.64f) * 0.64f);
                }
            }

            // StreamingBoundariesTest returning Vector2.zero counts as a failed draw, so the
            // origin can never be chosen on a streaming map.
            if (gc.streamingWorld == true && tilePos == Vector2.zero)
            {
                badDest = true;
            }

            // The tile is looked up even for a failed draw, but its data is read only when badDest
            // is still false.
            TileData usedTileData = GetTileData(tilePos);

            if (badDest == false)
            {
                if (usedTileData.hole)
                {
                    badDest = true;
                }
                else if (usedTileData.water)
                {
                    badDest = true;
                }
                else if (usedTileData.conveyorBelt)
                {
                    badDest = true;
                }
                else if (usedTileData.dangerousToWalk)
                {
                    if (usedTileData.spillOoze == false || searcher.preventStatusEffects == false)
                    {
                        badDest = true;
                    }
                }

                if (badDest == false)
                {
                    if (usedTileData.solidObject)
                    {
                        badDest = true;
                    }
                    else if (usedTileData.owner == 88 && searcher.ownerID == 0)
                    {
                        badDest = true;
                    }
                    else if (usedTileData.owner == 88 && searcher.ownerID != 0 && usedTileData.chunkID != searcher.startingChunk)
                    {
                        badDest = true;
                    }
                    else if (usedTileData.owner > 0 && usedTileData.owner != 88 && usedTileData.owner != searcher.ownerID)
                    {
                        badDest = true;
                    }
                    else if (usedTileData.owner > 0 && usedTileData.owner != 88 && usedTileData.owner == searcher.ownerID && usedTileData.chunkID != searcher.startingChunk)
                    {
                        badDest = true;
                    }
                    else if (usedTileData.owner != 0 && usedTileData.owner != 88 && searcher.haunted)
                    {
                        badDest = true;
                    }
                    else if (DifferentLockdownZones(usedTileData, searcher.curTileData))
                    {
                        badDest = true;
                    }
                    else if (usedTileData.prison > 0 && usedTileData.prison != searcher.prisoner)
                    {
                        badDest = true;
                    }
                    else if (usedTileData.prison > 0 && usedTileData.prison == searcher.prisoner && usedTileData.chunkID != searcher.startingChunk)
                    {
                        badDest = true;
                    }
                    else if (WallExist(usedTileData))
                    {
                        badDest = true;
                    }
                    else if (IsOverlapping(tilePos, "Anything"))
                    {
                        badDest = true;
                    }
                    else if (runFar && Vector2.Distance(searcher.curPosition, tilePos) < 30f)
                    {
                        badDest = true;
                    }
                }
            }

            if (badDest == false) {
                bool acceptLocation = true;
                // When the danger does not use a box, the candidate must lie outside
                // dangerSourceRad from the danger's position. A box danger skips this distance
                // test.
                if (hasDangerSource && dangerSource.usingBox == false) {
                    if (Vector2.Distance(tilePos, dangerSourcePos) > dangerSourceRad) {
                        acceptLocation = true;
                    }
                    else {
                        acceptLocation = false;
                    }
                }
                if (acceptLocation) {
                    // Example without runFar: searcher at (10,10), currentEnd (0,0), so the bar is
                    // 14.14. A candidate 5 away replaces it, and the bar becomes 5. A candidate
                    // farther than the current bar goes to the else branch, which changes nothing
                    // unless runFar is set.
                    if (Vector2.Distance(searcher.curPosition, tilePos) < Vector2.Distance(searcher.curPosition, currentEnd)) {
                        //Run away and closer
                        if (runFar == false) {
                            currentEnd = tilePos;
                        }                      
                    }
                    else {
                        //Run away and far
                        if (runFar) {
                            currentEnd = tilePos;
                        }                     
                    }
                }
            }          
        }
        // Without runFar, zero means no candidate was kept. With runFar, currentEnd started at
        // curPosition, so that position is returned instead unless the searcher stands at the
        // origin.
        if (currentEnd == Vector2.zero) {
            return FindRandLocation(searcher);
        }
        return currentEnd;
    }

    /// <summary>
    /// Returns the first candidate from GetFleeLocation that passes the usual tile rules, lies at
    /// least 6 units from the pursuer, and is no closer to the pursuer than the searcher is now.
    /// Otherwise it returns FindRandLocation.
    /// </summary>
    public Vector2 FindFleeAgentLocation(Agent searcher, PlayfieldObject pursuer) {
        searcher.SetFinalDestObject(null);

        for (int i = 0; i < 50; i++) {
            Vector2 tilePos = Vector2.zero;
            // The first 20 tries call GetFleeLocation with false and the remaining 30 with true.
            if (i < 20) {
                tilePos = GetFleeLocation(searcher, pursuer.curPosition, false);
            }
            else {
                tilePos = GetFleeLocation(searcher, pursuer.curPosition, true);
            }

            bool badDest = false;

            TileData usedTileData = GetTileData(tilePos);
            if (usedTileData.hole) {
                badDest = true;
            }
            else if (usedTileData.water) {
                badDest = true;
            }
            else if (usedTileData.conveyorBelt) {
                badDest = true;
            }
            else if (usedTileData.dangerousToWalk) {
                if (usedTileData.spillOoze == false || searcher.preventStatusEffects == false) {
                    badDest = true;
                }                    
            }

            if (badDest == false) {
                if (usedTileData.solidObject) {
                    badDest = true;
                }
                else if (usedTileData.owner == 88 && searcher.ownerID == 0) {
                    badDest = true;
                }
                else if (usedTileData.owner == 88 && searcher.ownerID != 0 && usedTileData.chunkID != searcher.startingChunk) {
                    badDest = true;
                }
                else if (usedTileData.owner > 0 && usedTileData.owner != 88 && usedTileData.owner != searcher.ownerID) {
                    badDest = true;
                }
                else if (usedTileData.owner > 0 && usedTileData.owner != 88 && usedTileData.owner == searcher.ownerID && usedTileData.chunkID != searcher.startingChunk) {
                    badDest = true;
                }
                else if (usedTileData.owner != 0 && usedTileData.owner != 88 && searcher.haunted) {
                    badDest = true;
                }
                else if (DifferentLockdownZones(usedTileData, searcher.curTileData)) {
                    badDest = true;
                }
                else if (usedTileData.prison > 0 && usedTileData.prison != searcher.prisoner) {
                    badDest = true;
                }
                else if (usedTileData.prison > 0 && usedTileData.prison == searcher.prisoner && usedTileData.chunkID != searcher.startingChunk) {
                    badDest = true;
                }
                else if (WallExist(usedTileData)) {
                    badDest = true;
                }
                else if (IsOverlapping(tilePos, "Anything")) {
                    badDest = true;
                }
                else {
                    // Example: with the pursuer 8 units from the searcher, a candidate 5 from the
                    // pursuer fails the 6-unit minimum, one 7 away fails for being closer than the
                    // searcher, and one 9 away is accepted.
                    float distanceFromPursuer = Vector2.Distance(pursuer.curPosition, tilePos);
                    if (distanceFromPursuer < 6) {
                        badDest = true;
                    }
                    else if (distanceFromPursuer < Vector2.Distance(pursuer.curPosition, searcher.curPosition)) {
                        badDest = true;
                    }
                }
            }

            if (badDest == false) {
                return tilePos;
            }
        }
        // All 50 flee candidates failed, so a random location is used instead.
        return FindRandLocation(searcher);
    }

    /// <summary>
    /// Looks for an indoor spot in the searcher's lockdown zone within a chunk it may shelter in.
    /// Each try draws up to 100 snapped tiles, and the result is Vector2.zero when none qualifies.
    /// </summary>
    public Vector2 FindSafeIndoorChunk(Agent searcher, int thisTry) {
        for (int i = 0; i < 100; i++) {
            float xMin, xMax, yMin;
            float yMax = 0f;
            
            // thisTry 0 with a real starting chunk searches ±4 around that chunk. thisTry 1
            // searches ±20 around the starting position. Any other value, including 0 without a
            // starting chunk, searches the whole level inside the 1.28 margin.
            if (thisTry == 0 && searcher.hasStartingChunkReal) {
                xMin = Mathf.Clamp(searcher.startingChunkReal.transform.position.x - 4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
                xMax = Mathf.Clamp(searcher.startingChunkReal.transform.position.x + 4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
                yMin = Mathf.Clamp(searcher.startingChunkReal.transform.position.y - 4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
                yMax = Mathf.Clamp(searcher.startingChunkReal.transform.position.y + 4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
            }
            else if (thisTry == 1) {
                xMin = Mathf.Clamp(searcher.startingPosition.x - 20f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
                xMax = Mathf.Clamp(searcher.startingPosition.x + 20f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
                yMin = Mathf.Clamp(searcher.startingPosition.y - 20f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
                yMax = Mathf.Clamp(searcher.startingPosition.y + 20f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
            }
            else {
                xMin = 1.28f;
                xMax = gc.loadLevel.levelSizePixels - 1.28f;
                yMin = 1.28f;
                yMax = gc.loadLevel.levelSizePixels - 1.28f;
            }

            Vector2 tilePos = new Vector2((int)(UnityEngine.Random.Range(xMin, xMax) / 0.64f) * 0.64f, (int)(UnityEngine.Random.Range(yMin, yMax) / 0.64f) * 0.64f);

            bool viable = false;

            TileData usedTileData = GetTileData(tilePos);

            Agent homeOwner = null;

            // Only indoor tiles, tested with IsIndoors(tilePos, false), in the same lockdown zone
            // as the searcher are considered. Anything else falls straight through to the next
            // draw.
            if (IsIndoors(tilePos, false) && DifferentLockdownZones(usedTileData, searcher.curTileData) == false) {
                int numAgents = 0;
                for (int k = 0; k < gc.agentList.Count; k++) {
                    Agent agnt = gc.agentList[k];
                    // Looks for a living owner whose startingChunk matches the tile's chunk. An
                    // owner with modProtectsProperty 0, or any owner once thisTry is 3 or more,
                    // makes the chunk viable. A protecting owner needs an Aligned, Loyal or
                    // Friendly relation to the searcher; any other relation is counted in
                    // numAgents.
                    if (agnt.startingChunk == usedTileData.chunkID && agnt.ownerID != 0 && agnt.dead == false) {
                        if (agnt.oma.modProtectsProperty == 0 || thisTry >= 3)
                        {
                            viable = true;
                            homeOwner = agnt;
                            break;
                        } else
                        {
                            relStatus status = agnt.relationships.GetRelCode(searcher);
                            if (status == relStatus.Aligned || status == relStatus.Loyal || status == relStatus.Friendly)
                            {
                                viable = true;
                                homeOwner = agnt;
                                break;                                
                            } else
                            {
                                numAgents++;
                            }
                        }
                        
                    }
                }

                // This test runs before the viable check. When no protecting non-friendly owner
                // was counted, including when a viable owner broke the loop first, the matching
                // chunk's position is returned. homeOwner's start is reached only if such an owner
                // was counted first or no chunk has that ID.
                if (numAgents == 0) {
                    for (int j = 0; j < gc.loadLevel.levelChunks.Count; j++) {
                        Chunk chunk = gc.loadLevel.levelChunks[j];
                        if (chunk.chunkID == usedTileData.chunkID) {
                            return chunk.transform.position;
                        }
                    }
                }
            }

            if (viable) {
                return homeOwner.startingPosition;
            }
        }
        // Every draw failed for this thisTry value.
        return Vector2.zero;
    }

    /// <summary>
    /// Uses a default hold time of 0.1 seconds.
    /// </summary>
    public void DirtyWalls() {
        DirtyWalls(0.1f);
    }

    /// <summary>
    /// Each call sets the flag and adds one pending timer. Overlapping calls keep the flag up until
    /// the last timer ends. Example: 0.1 s calls at t = 0 and t = 0.05 raise the count to 2, which
    /// drops to 1 at 0.1 and to 0 at 0.15, when the flag clears.
    /// </summary>
    public void DirtyWalls(float timeLength) {
        wallsDirtied = true;
        numWallsDirtied++;
        StartCoroutine(DirtyWalls2(timeLength));
    }

    /// <summary>
    /// WaitForSeconds follows scaled game time. Only the timer that brings the count to zero clears
    /// wallsDirtied.
    /// </summary>
    public IEnumerator DirtyWalls2(float timeLength) {
        yield return new WaitForSeconds(timeLength);
        numWallsDirtied--;
        if (numWallsDirtied == 0) {
            wallsDirtied = false;
        }
    }

    /// <summary>
    /// Marks water tiles that touch non-water on any of their four sides as waterEdge. It then
    /// gives each agent whose default goal is Swim a body of water and its UID. This needs to run
    /// before the swim rules in FindWanderLocation, which compare waterRealID with swimWaterID.
    /// </summary>
    public void DetermineSwimInfo() {

        // Normal levels scan indices 1 to 158, so i − 1 and i + 1 stay within the range read.
        // Streaming worlds scan 0 to 15, and the i > 0 and j > 0 guards skip the lower neighbours
        // on row and column 0.
        int start1 = 1;
        int maxTile = 159;
        if (gc.streamingWorld)
        {
            start1 = 0;
            maxTile = 16;            
        }

        for (int i = start1; i < maxTile; i++)
        {
            for (int j = start1; j<maxTile; j++)
            {
                if (tileArray[i,j].water)
                {
                    // waterEdge is only ever set to true here and never cleared, so calling this
                    // again keeps earlier marks.
                    if (tileArray[i + 1, j].water == false || (i > 0 && tileArray[i - 1, j].water == false) || tileArray[i, j + 1].water == false || (j > 0 && tileArray[i, j - 1].water == false))
                    {
                       tileArray[i, j].waterEdge = true;
                    }
                }
            }
        }


        for (int i=0; i<gc.agentList.Count; i++)
        {
            Agent thisAgent = gc.agentList[i];
            // The water under the agent's own tile is preferred. Otherwise the nearest entry of
            // watersList by straight-line distance between transforms is used.
            if (thisAgent.defaultGoalCode == goalType.Swim)
            {
                Water nearestWater = gc.tileInfo.GetTileData(thisAgent.tr.position).waterReal;
                if (nearestWater != null)
                {
                    thisAgent.swimWater = nearestWater;
                    thisAgent.swimWaterID = nearestWater.UID;
                } else
                {
                    //Failed to find water, find the nearest totally
                    Water nearestWater2 = null;
                    // The 9999 starting distance means any water farther away than that is never
                    // chosen.
                    float nearestDist2 = 9999f;

                    for (int j=0; j<gc.watersList.Count; j++)
                    {
                        Water thisWater = gc.watersList[j];
                        float theseDistance = Vector2.Distance(thisAgent.tr.position, thisWater.tr.position);

                        if (theseDistance < nearestDist2) {
                            nearestWater2 = thisWater;
                            nearestDist2 = theseDistance;
                        }
                    }

                    if (nearestWater2 != null)
                    {
                        thisAgent.swimWater = nearestWater2;
                        thisAgent.swimWaterID = nearestWater2.UID;
                    } else
                    {
                        // No water was found at all, and swimWater is left unchanged for this
                        // agent.
                        Debug.LogError(thisAgent + " - NO WATER");
                    }                    
                }
            }
        }
    }

    /// <summary>
    /// True when any of the eight tiles one tile step (0.64) around the position is water, on level
    /// themes 2 and up. The centre tile itself is not checked, and other themes always return
    /// false.
    /// </summary>
    public bool WaterNearby(Vector3 myPos) {
        if (gc.levelTheme >= 2) { 
            TileInfo myTI = gc.tileInfo;
            if (myTI.GetTileData(new Vector2(myPos.x, myPos.y + 0.64f)).water || 
                myTI.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y + 0.64f)).water || 
                myTI.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y + 0.64f)).water || 
                myTI.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y)).water ||
                myTI.GetTileData(new Vector2(myPos.x, myPos.y - 0.64f)).water ||
                myTI.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y - 0.64f)).water ||
                myTI.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y - 0.64f)).water ||
                myTI.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y)).water
            ) {
                return true;
            }
        }
            return false;
    }

    /// <summary>
    /// Same as WaterNearby but at a distance of two tiles (1.28). It samples only the eight points
    /// on that ring, so water in the tiles between the centre and the ring is not seen.
    /// </summary>
    public bool WaterNearby2(Vector3 myPos) {
        if (gc.levelTheme >= 2) {
            TileInfo myTI = gc.tileInfo;
            if (myTI.GetTileData(new Vector2(myPos.x, myPos.y + 1.28f)).water ||
                myTI.GetTileData(new Vector2(myPos.x + 1.28f, myPos.y + 1.28f)).water ||
                myTI.GetTileData(new Vector2(myPos.x - 1.28f, myPos.y + 1.28f)).water ||
                myTI.GetTileData(new Vector2(myPos.x + 1.28f, myPos.y)).water ||
                myTI.GetTileData(new Vector2(myPos.x, myPos.y - 1.28f)).water ||
                myTI.GetTileData(new Vector2(myPos.x - 1.28f, myPos.y - 1.28f)).water ||
                myTI.GetTileData(new Vector2(myPos.x + 1.28f, myPos.y - 1.28f)).water ||
                myTI.GetTileData(new Vector2(myPos.x - 1.28f, myPos.y)).water
            ) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks the same eight one-tile neighbours as WaterNearby, but tests the ice flag, and also
    /// only for level themes 2 and up.
    /// </summary>
    public bool IceNearby(Vector3 myPos) {
        if (gc.levelTheme >= 2) {
            TileInfo myTI = gc.tileInfo;
            if (myTI.GetTileData(new Vector2(myPos.x, myPos.y + 0.64f)).ice ||
                myTI.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y + 0.64f)).ice ||
                myTI.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y + 0.64f)).ice ||
                myTI.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y)).ice ||
                myTI.GetTileData(new Vector2(myPos.x, myPos.y - 0.64f)).ice ||
                myTI.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y - 0.64f)).ice ||
                myTI.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y - 0.64f)).ice ||
                myTI.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y)).ice
            ) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks the eight one-tile neighbours for bridge tiles, but only when levelTheme is exactly
    /// 3. It returns false on every other theme.
    /// </summary>
    public bool BridgeNearby(Vector3 myPos) {
        if (gc.levelTheme == 3) {
            TileInfo myTI = gc.tileInfo;
            if (myTI.GetTileData(new Vector2(myPos.x, myPos.y + 0.64f)).bridge ||
                myTI.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y + 0.64f)).bridge ||
                myTI.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y + 0.64f)).bridge ||
                myTI.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y)).bridge ||
                myTI.GetTileData(new Vector2(myPos.x, myPos.y - 0.64f)).bridge ||
                myTI.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y - 0.64f)).bridge ||
                myTI.GetTileData(new Vector2(myPos.x + 0.64f, myPos.y - 0.64f)).bridge ||
                myTI.GetTileData(new Vector2(myPos.x - 0.64f, myPos.y)).bridge
            ) {
                return true;
            }
        }
        return false;
    }
}
