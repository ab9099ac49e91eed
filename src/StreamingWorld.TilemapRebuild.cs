/*
 * Streams world chunks in and out around a position and rebuilds the wall and floor tilemaps of a
 * chunk and its neighbours. RebuildTilemaps scans a chunk's spawners to choose which tilemap
 * layers to activate and build. It then rebuilds matching layers for up to eight linked neighbours
 * and adds each one to the shared buildList so it is handled once. SetupChunksAroundPosition
 * converts a world position into chunk coordinates, updates the camera and the agent's path graph,
 * and calls LoadChunk over a square grid around that chunk. RemoveChunksAroundPosition uses the
 * same conversion and grid to call RemoveChunk, and UpdateGraphs centres a path-graph update on
 * one chunk.
 */
using UnityEngine;
using Rewired;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class StreamingWorld : MonoBehaviour
{
    // Runtime ChunkPoolAllocation
    public void RebuildTilemaps(StreamingTilemaps myStreamingTilemaps)
    {
        // Each flag marks one tilemap layer that needs building. They start false, so a chunk with
        // no matching spawners builds nothing. The same locals are reset and reused for every
        // neighbour further down.
        bool hasWall = false;
        bool hasFloor = false;
        bool hasFloor2 = false;
        bool hasFloor3 = false;
        bool hasFloor4 = false;

        // For the centre chunk only spawnerList decides which layers are built; its floorList is
        // not read here, while the neighbour blocks below read both lists.
        for (int i = 0; i < myStreamingTilemaps.chunk.spawnerList.Count; i++)
        {
            SpawnerBasic mySpawner = myStreamingTilemaps.chunk.spawnerList[i];

            // Spawner types are matched by exact, case-sensitive string comparison. A spawner of
            // any other type leaves every flag unchanged.
            if (mySpawner.spawnerType == "Wall")
            {
                hasWall = true;
            }
            else if(mySpawner.spawnerType == "Floor")
            {
                // Floor layers map to tilemaps as follows: layer 0 sets hasFloor (tilemapFloors),
                // layer 1 sets hasFloor3 (tilemapFloors3) and layer 2 sets hasFloor4
                // (tilemapFloors4). Any other layer value sets no flag.
                int myFloorLayer = mySpawner.floorLayer;

                if (myFloorLayer == 0)
                {
                    hasFloor = true;
                }
                else if (myFloorLayer == 1)
                {
                    hasFloor3 = true;
                }
                else if (myFloorLayer == 2)
                {
                    hasFloor4 = true;
                }
            }
        }

        // One wall spawner is enough to switch on walls, wall tops and shadows together. Their
        // render objects are activated before the Build calls. Layers whose flag is false are
        // neither activated nor deactivated, so they keep their current state.
        if (hasWall)
        {
            myStreamingTilemaps.tilemapWalls.renderData.gameObject.SetActive(true);
            myStreamingTilemaps.tilemapWallTops.renderData.gameObject.SetActive(true);
            myStreamingTilemaps.tilemapShadows.renderData.gameObject.SetActive(true);
            myStreamingTilemaps.tilemapWalls.Build();
            myStreamingTilemaps.tilemapWallTops.Build();
            myStreamingTilemaps.tilemapShadows.Build();
        }

        // Each floor layer is activated and built on its own. For example, a chunk whose only
        // floor spawners use layer 2 activates and builds just tilemapFloors4.
        if (hasFloor)
        {
            myStreamingTilemaps.tilemapFloors.renderData.gameObject.SetActive(true);
            myStreamingTilemaps.tilemapFloors.Build();
        }

        if (hasFloor2)
        {
            myStreamingTilemaps.tilemapFloors2.renderData.gameObject.SetActive(true);
            myStreamingTilemaps.tilemapFloors2.Build();
        }

        if (hasFloor3)
        {
            myStreamingTilemaps.tilemapFloors3.renderData.gameObject.SetActive(true);
            myStreamingTilemaps.tilemapFloors3.Build();
        }

        if (hasFloor4)
        {
            myStreamingTilemaps.tilemapFloors4.renderData.gameObject.SetActive(true);
            myStreamingTilemaps.tilemapFloors4.Build();
        }

        // Build Neighboring Tilemaps
        if (myStreamingTilemaps.hasTilemapsW && myStreamingTilemaps.tilemapsW.chunkID != myStreamingTilemaps.chunkID && !buildList.Contains(myStreamingTilemaps.tilemapsW))
        {
            // The neighbour is entered only if three things hold: its link flag is set, its
            // chunkID differs from this chunk's, and buildList does not already contain it. It is
            // added to the shared buildList before its existence is checked. A later call for
            // another chunk then skips it while it is still listed, even if it turns out to be
            // missing.
            buildList.Add(myStreamingTilemaps.tilemapsW);

            // Make sure neighbors exist, they could have been deleted!!!
            if (myStreamingTilemaps.tilemapsW.tilemapWalls != null)
            {
                // The flags still hold the centre chunk's result at this point. Clearing them
                // stops a neighbour from rebuilding layers that only the centre needed.
                hasWall = false;
                hasFloor = false;
                hasFloor2 = false;
                hasFloor3 = false;
                hasFloor4 = false;

                // For a neighbour, spawners are scanned first and its floorList second. Together
                // they decide which of its layers get rebuilt.
                for (int i = 0; i < myStreamingTilemaps.tilemapsW.chunk.spawnerList.Count; i++)
                {
                    SpawnerBasic mySpawner = myStreamingTilemaps.tilemapsW.chunk.spawnerList[i];

                    if (mySpawner.spawnerType == "Wall")
                    {
                        hasWall = true;
                    }
                    else if (mySpawner.spawnerType == "Floor")
                    {
                        int myFloorLayer = mySpawner.floorLayer;

                        if (myFloorLayer == 0)
                        {
                            hasFloor = true;
                        }
                        else if (myFloorLayer == 1)
                        {
                            hasFloor3 = true;
                        }
                        else if (myFloorLayer == 2)
                        {
                            hasFloor4 = true;
                        }
                    }
                }

                // Neighbour layers are rebuilt but not activated here; their render objects keep
                // whatever active state they already had.
                if (hasWall)
                {
                    myStreamingTilemaps.tilemapsW.tilemapWalls.Build();
                    myStreamingTilemaps.tilemapsW.tilemapWallTops.Build();
                    myStreamingTilemaps.tilemapsW.tilemapShadows.Build();
                }

                // floorList entries use the same 0, 1, 2 mapping as floor spawners, so a neighbour
                // whose floors come only from floorList still gets them rebuilt. Walls are already
                // built by this point, so this loop can only add floor layers.
                for (int i = 0; i < myStreamingTilemaps.tilemapsW.chunk.floorList.Count; i++)
                {
                    int myFloorLayer = myStreamingTilemaps.tilemapsW.chunk.floorList[i].floorLayer;
                    
                    if (myFloorLayer == 0)
                    {
                        hasFloor = true;
                    }
                    else if (myFloorLayer == 1)
                    {
                        hasFloor3 = true;
                    }
                    else if (myFloorLayer == 2)
                    {
                        hasFloor4 = true;
                    }
                }

                // Example: a neighbour with a layer 1 floor spawner and a layer 0 floorList entry
                // builds tilemapFloors and tilemapFloors3, but not tilemapFloors4.
                if (hasFloor)
                {
                    myStreamingTilemaps.tilemapsW.tilemapFloors.Build();
                }

                if (hasFloor2)
                {
                    myStreamingTilemaps.tilemapsW.tilemapFloors2.Build();
                }

                if (hasFloor3)
                {
                    myStreamingTilemaps.tilemapsW.tilemapFloors3.Build();
                }

                if (hasFloor4)
                {
                    myStreamingTilemaps.tilemapsW.tilemapFloors4.Build();
                }
            }
            else
            {
                // A null wall tilemap is taken to mean the neighbour is gone. Clearing the link
                // flag makes later calls skip the west side without dereferencing it again. The
                // neighbour stays in buildList.
                myStreamingTilemaps.hasTilemapsW = false;
            }
        }

        // The east neighbour goes through the same three-part filter as the west one. If the west
        // and east links point to the same tilemap set, the buildList check stops it from being
        // rebuilt twice in one call.
        if (myStreamingTilemaps.hasTilemapsE && myStreamingTilemaps.tilemapsE.chunkID != myStreamingTilemaps.chunkID && !buildList.Contains(myStreamingTilemaps.tilemapsE))
        {
            buildList.Add(myStreamingTilemaps.tilemapsE);

            // Make sure neighbors exist, they could have been deleted!!!
            if (myStreamingTilemaps.tilemapsE.tilemapWalls != null)
            {
                // Reset the flags again so the east neighbour's result does not inherit the west
                // neighbour's or the centre's.
                hasWall = false;
                hasFloor = false;
                hasFloor2 = false;
                hasFloor3 = false;
                hasFloor4 = false;

                for (int i = 0; i < myStreamingTilemaps.tilemapsE.chunk.spawnerList.Count; i++)
                {
                    SpawnerBasic mySpawner = myStreamingTilemaps.tilemapsE.chunk.spawnerList[i];

                    if (mySpawner.spawnerType == "Wall")
                    {
                        hasWall = true;
                    }
                    else if (mySpawner.spawnerType == "Floor")
                    {
                        int myFloorLayer = mySpawner.floorLayer;

                        if (myFloorLayer == 0)
                        {
                            hasFloor = true;
                        }
                        else if (myFloorLayer == 1)
                        {
                            hasFloor3 = true;
                        }
                        else if (myFloorLayer == 2)
                        {
                            hasFloor4 = true;
                        }
                    }
                }

                if (hasWall)
                {
                    // Walls, wall tops and shadows are rebuilt as a group whenever any east
                    // spawner has type "Wall".
                    myStreamingTilemaps.tilemapsE.tilemapWalls.Build();
                    myStreamingTilemaps.tilemapsE.tilemapWallTops.Build();
                    myStreamingTilemaps.tilemapsE.tilemapShadows.Build();
                }

                // The east neighbour's floorList can only add floor layers on top of those its
                // spawners already found.
                for (int i = 0; i < myStreamingTilemaps.tilemapsE.chunk.floorList.Count; i++)
                {
                    int myFloorLayer = myStreamingTilemaps.tilemapsE.chunk.floorList[i].floorLayer;
                    
                    if (myFloorLayer == 0)
                    {
                        hasFloor = true;
                    }
                    else if (myFloorLayer == 1)
                    {
                        hasFloor3 = true;
                    }
                    else if (myFloorLayer == 2)
                    {
                        hasFloor4 = true;
                    }
                }

                if (hasFloor)
                {
                    myStreamingTilemaps.tilemapsE.tilemapFloors.Build();
                }

                if (hasFloor2)
                {
                    myStreamingTilemaps.tilemapsE.tilemapFloors2.Build();
                }

                if (hasFloor3)
                {
                    myStreamingTilemaps.tilemapsE.tilemapFloors3.Build();
                }

                if (hasFloor4)
                {
                    myStreamingTilemaps.tilemapsE.tilemapFloors4.Build();
                }
            }
            else
            {
                // Mark the east link as gone so later calls stop checking it.
                myStreamingTilemaps.hasTilemapsE = false;
            }
        }

        // Neighbours are processed in the order west, east, north, south, north-east, north-west,
        // south-east, south-west. That order is the order in which they are appended to buildList.
        if (myStreamingTilemaps.hasTilemapsN && myStreamingTilemaps.tilemapsN.chunkID != myStreamingTilemaps.chunkID && !buildList.Contains(myStreamingTilemaps.tilemapsN))
        {
            buildList.Add(myStreamingTilemaps.tilemapsN);

            // Make sure neighbors exist, they could have been deleted!!!
            if (myStreamingTilemaps.tilemapsN.tilemapWalls != null)
            {
                // Clear the flags left over from the east neighbour.
                hasWall = false;
                hasFloor = false;
                hasFloor2 = false;
                hasFloor3 = false;
                hasFloor4 = false;

                for (int i = 0; i < myStreamingTilemaps.tilemapsN.chunk.spawnerList.Count; i++)
                {
                    SpawnerBasic mySpawner = myStreamingTilemaps.tilemapsN.chunk.spawnerList[i];

                    if (mySpawner.spawnerType == "Wall")
                    {
                        hasWall = true;
                    }
                    else if (mySpawner.spawnerType == "Floor")
                    {
                        int myFloorLayer = mySpawner.floorLayer;

                        if (myFloorLayer == 0)
                        {
                            hasFloor = true;
                        }
                        else if (myFloorLayer == 1)
                        {
                            hasFloor3 = true;
                        }
                        else if (myFloorLayer == 2)
                        {
                            hasFloor4 = true;
                        }
                    }
                }

                // A chunk whose only wall spawners are on the north side rebuilds just the north
                // neighbour's wall layers here, not the centre's.
                if (hasWall)
                {
                    myStreamingTilemaps.tilemapsN.tilemapWalls.Build();
                    myStreamingTilemaps.tilemapsN.tilemapWallTops.Build();
                    myStreamingTilemaps.tilemapsN.tilemapShadows.Build();
                }

                // Floor layers from the north neighbour's floorList are merged with those from its
                // spawners before any floor Build call.
                for (int i = 0; i < myStreamingTilemaps.tilemapsN.chunk.floorList.Count; i++)
                {
                    int myFloorLayer = myStreamingTilemaps.tilemapsN.chunk.floorList[i].floorLayer;
                    
                    if (myFloorLayer == 0)
                    {
                        hasFloor = true;
                    }
                    else if (myFloorLayer == 1)
                    {
                        hasFloor3 = true;
                    }
                    else if (myFloorLayer == 2)
                    {
                        hasFloor4 = true;
                    }
                }

                if (hasFloor)
                {
                    myStreamingTilemaps.tilemapsN.tilemapFloors.Build();
                }

                if (hasFloor2)
                {
                    myStreamingTilemaps.tilemapsN.tilemapFloors2.Build();
                }

                if (hasFloor3)
                {
                    myStreamingTilemaps.tilemapsN.tilemapFloors3.Build();
                }

                if (hasFloor4)
                {
                    myStreamingTilemaps.tilemapsN.tilemapFloors4.Build();
                }
            }
            else
            {
                // The north link is dropped once its wall tilemap is found to be null.
                myStreamingTilemaps.hasTilemapsN = false;
            }
        }

        // The south neighbour uses the same filter. A neighbour already listed by an earlier call,
        // or one that shares this chunk's ID, is skipped entirely, including the null check below.
        if (myStreamingTilemaps.hasTilemapsS && myStreamingTilemaps.tilemapsS.chunkID != myStreamingTilemaps.chunkID && !buildList.Contains(myStreamingTilemaps.tilemapsS))
        {
            buildList.Add(myStreamingTilemaps.tilemapsS);

            // Make sure neighbors exist, they could have been deleted!!!
            if (myStreamingTilemaps.tilemapsS.tilemapWalls != null)
            {
                // Reset the flags so only the south neighbour's own spawners and floors count.
                hasWall = false;
                hasFloor = false;
                hasFloor2 = false;
                hasFloor3 = false;
                hasFloor4 = false;

                for (int i = 0; i < myStreamingTilemaps.tilemapsS.chunk.spawnerList.Count; i++)
                {
                    SpawnerBasic mySpawner = myStreamingTilemaps.tilemapsS.chunk.spawnerList[i];

                    if (mySpawner.spawnerType == "Wall")
                    {
                        hasWall = true;
                    }
                    else if (mySpawner.spawnerType == "Floor")
                    {
                        int myFloorLayer = mySpawner.floorLayer;

                        if (myFloorLayer == 0)
                        {
                            hasFloor = true;
                        }
                        else if (myFloorLayer == 1)
                        {
                            hasFloor3 = true;
                        }
                        else if (myFloorLayer == 2)
                        {
                            hasFloor4 = true;
                        }
                    }
                }

                if (hasWall)
                {
                    myStreamingTilemaps.tilemapsS.tilemapWalls.Build();
                    myStreamingTilemaps.tilemapsS.tilemapWallTops.Build();
                    myStreamingTilemaps.tilemapsS.tilemapShadows.Build();
                }

                // The south floorList is read only after the wall Build calls, so it cannot
                // trigger a wall rebuild.
                for (int i = 0; i < myStreamingTilemaps.tilemapsS.chunk.floorList.Count; i++)
                {
                    int myFloorLayer = myStreamingTilemaps.tilemapsS.chunk.floorList[i].floorLayer;
                    
                    if (myFloorLayer == 0)
                    {
                        hasFloor = true;
                    }
                    else if (myFloorLayer == 1)
                    {
                        hasFloor3 = true;
                    }
                    else if (myFloorLayer == 2)
                    {
                        hasFloor4 = true;
                    }
                }

                if (hasFloor)
                {
                    myStreamingTilemaps.tilemapsS.tilemapFloors.Build();
                }

                if (hasFloor2)
                {
                    myStreamingTilemaps.tilemapsS.tilemapFloors2.Build();
                }

                if (hasFloor3)
                {
                    myStreamingTilemaps.tilemapsS.tilemapFloors3.Build();
                }

                if (hasFloor4)
                {
                    myStreamingTilemaps.tilemapsS.tilemapFloors4.Build();
                }
            }
            else
            {
                // Clearing hasTilemapsS on a missing neighbour means a later call cannot add that
                // neighbour to buildList again through this link.
                myStreamingTilemaps.hasTilemapsS = false;
            }
        }

        // Diagonal neighbours are handled exactly like the cardinal ones. This block covers the
        // north-east link.
        if (myStreamingTilemaps.hasTilemapsNE && myStreamingTilemaps.tilemapsNE.chunkID != myStreamingTilemaps.chunkID && !buildList.Contains(myStreamingTilemaps.tilemapsNE))
        {
            buildList.Add(myStreamingTilemaps.tilemapsNE);

            // Make sure neighbors exist, they could have been deleted!!!
            if (myStreamingTilemaps.tilemapsNE.tilemapWalls != null)
            {
                // Clear the flags left over from the south neighbour.
                hasWall = false;
                hasFloor = false;
                hasFloor2 = false;
                hasFloor3 = false;
                hasFloor4 = false;

                for (int i = 0; i < myStreamingTilemaps.tilemapsNE.chunk.spawnerList.Count; i++)
                {
                    SpawnerBasic mySpawner = myStreamingTilemaps.tilemapsNE.chunk.spawnerList[i];

                    if (mySpawner.spawnerType == "Wall")
                    {
                        hasWall = true;
                    }
                    else if (mySpawner.spawnerType == "Floor")
                    {
                        int myFloorLayer = mySpawner.floorLayer;

                        if (myFloorLayer == 0)
                        {
                            hasFloor = true;
                        }
                        else if (myFloorLayer == 1)
                        {
                            hasFloor3 = true;
                        }
                        else if (myFloorLayer == 2)
                        {
                            hasFloor4 = true;
                        }
                    }
                }

                if (hasWall)
                {
                    myStreamingTilemaps.tilemapsNE.tilemapWalls.Build();
                    myStreamingTilemaps.tilemapsNE.tilemapWallTops.Build();
                    myStreamingTilemaps.tilemapsNE.tilemapShadows.Build();
                }

                // Merge the north-east floorList layers with those already found from its
                // spawners.
                for (int i = 0; i < myStreamingTilemaps.tilemapsNE.chunk.floorList.Count; i++)
                {
                    int myFloorLayer = myStreamingTilemaps.tilemapsNE.chunk.floorList[i].floorLayer;
                    
                    if (myFloorLayer == 0)
                    {
                        hasFloor = true;
                    }
                    else if (myFloorLayer == 1)
                    {
                        hasFloor3 = true;
                    }
                    else if (myFloorLayer == 2)
                    {
                        hasFloor4 = true;
                    }
                }

                if (hasFloor)
                {
                    myStreamingTilemaps.tilemapsNE.tilemapFloors.Build();
                }

                if (hasFloor2)
                {
                    myStreamingTilemaps.tilemapsNE.tilemapFloors2.Build();
                }

                if (hasFloor3)
                {
                    myStreamingTilemaps.tilemapsNE.tilemapFloors3.Build();
                }

                if (hasFloor4)
                {
                    myStreamingTilemaps.tilemapsNE.tilemapFloors4.Build();
                }
            }
            else
            {
                // Drop the north-east link when its wall tilemap is null.
                myStreamingTilemaps.hasTilemapsNE = false;
            }
        }

        // The north-west link passes through the same chunkID and buildList filter.
        if (myStreamingTilemaps.hasTilemapsNW && myStreamingTilemaps.tilemapsNW.chunkID != myStreamingTilemaps.chunkID && !buildList.Contains(myStreamingTilemaps.tilemapsNW))
        {
            buildList.Add(myStreamingTilemaps.tilemapsNW);

            // Make sure neighbors exist, they could have been deleted!!!
            if (myStreamingTilemaps.tilemapsNW.tilemapWalls != null)
            {
                // Reset the flags for the north-west neighbour.
                hasWall = false;
                hasFloor = false;
                hasFloor2 = false;
                hasFloor3 = false;
                hasFloor4 = false;

                for (int i = 0; i < myStreamingTilemaps.tilemapsNW.chunk.spawnerList.Count; i++)
                {
                    SpawnerBasic mySpawner = myStreamingTilemaps.tilemapsNW.chunk.spawnerList[i];

                    if (mySpawner.spawnerType == "Wall")
                    {
                        hasWall = true;
                    }
                    else if (mySpawner.spawnerType == "Floor")
                    {
                        int myFloorLayer = mySpawner.floorLayer;

                        if (myFloorLayer == 0)
                        {
                            hasFloor = true;
                        }
                        else if (myFloorLayer == 1)
                        {
                            hasFloor3 = true;
                        }
                        else if (myFloorLayer == 2)
                        {
                            hasFloor4 = true;
                        }
                    }
                }

                if (hasWall)
                {
                    myStreamingTilemaps.tilemapsNW.tilemapWalls.Build();
                    myStreamingTilemaps.tilemapsNW.tilemapWallTops.Build();
                    myStreamingTilemaps.tilemapsNW.tilemapShadows.Build();
                }

                // Merge the north-west floorList layers before the floor builds.
                for (int i = 0; i < myStreamingTilemaps.tilemapsNW.chunk.floorList.Count; i++)
                {
                    int myFloorLayer = myStreamingTilemaps.tilemapsNW.chunk.floorList[i].floorLayer;
                    
                    if (myFloorLayer == 0)
                    {
                        hasFloor = true;
                    }
                    else if (myFloorLayer == 1)
                    {
                        hasFloor3 = true;
                    }
                    else if (myFloorLayer == 2)
                    {
                        hasFloor4 = true;
                    }
                }

                if (hasFloor)
                {
                    myStreamingTilemaps.tilemapsNW.tilemapFloors.Build();
                }

                if (hasFloor2)
                {
                    myStreamingTilemaps.tilemapsNW.tilemapFloors2.Build();
                }

                if (hasFloor3)
                {
                    myStreamingTilemaps.tilemapsNW.tilemapFloors3.Build();
                }

                if (hasFloor4)
                {
                    myStreamingTilemaps.tilemapsNW.tilemapFloors4.Build();
                }
            }
            else
            {
                // Drop the north-west link when its wall tilemap is null.
                myStreamingTilemaps.hasTilemapsNW = false;
            }
        }

        // The south-east link passes through the same filter.
        if (myStreamingTilemaps.hasTilemapsSE && myStreamingTilemaps.tilemapsSE.chunkID != myStreamingTilemaps.chunkID && !buildList.Contains(myStreamingTilemaps.tilemapsSE))
        {
            buildList.Add(myStreamingTilemaps.tilemapsSE);

            // Make sure neighbors exist, they could have been deleted!!!
            if (myStreamingTilemaps.tilemapsSE.tilemapWalls != null)
            {
                // Reset the flags for the south-east neighbour.
                hasWall = false;
                hasFloor = false;
                hasFloor2 = false;
                hasFloor3 = false;
                hasFloor4 = false;

                for (int i = 0; i < myStreamingTilemaps.tilemapsSE.chunk.spawnerList.Count; i++)
                {
                    SpawnerBasic mySpawner = myStreamingTilemaps.tilemapsSE.chunk.spawnerList[i];

                    if (mySpawner.spawnerType == "Wall")
                    {
                        hasWall = true;
                    }
                    else if (mySpawner.spawnerType == "Floor")
                    {
                        int myFloorLayer = mySpawner.floorLayer;

                        if (myFloorLayer == 0)
                        {
                            hasFloor = true;
                        }
                        else if (myFloorLayer == 1)
                        {
                            hasFloor3 = true;
                        }
                        else if (myFloorLayer == 2)
                        {
                            hasFloor4 = true;
                        }
                    }
                }

                if (hasWall)
                {
                    myStreamingTilemaps.tilemapsSE.tilemapWalls.Build();
                    myStreamingTilemaps.tilemapsSE.tilemapWallTops.Build();
                    myStreamingTilemaps.tilemapsSE.tilemapShadows.Build();
                }

                // Merge the south-east floorList layers before the floor builds.
                for (int i = 0; i < myStreamingTilemaps.tilemapsSE.chunk.floorList.Count; i++)
                {
                    int myFloorLayer = myStreamingTilemaps.tilemapsSE.chunk.floorList[i].floorLayer;
                    
                    if (myFloorLayer == 0)
                    {
                        hasFloor = true;
                    }
                    else if (myFloorLayer == 1)
                    {
                        hasFloor3 = true;
                    }
                    else if (myFloorLayer == 2)
                    {
                        hasFloor4 = true;
                    }
                }

                if (hasFloor)
                {
                    myStreamingTilemaps.tilemapsSE.tilemapFloors.Build();
                }

                if (hasFloor2)
                {
                    myStreamingTilemaps.tilemapsSE.tilemapFloors2.Build();
                }

                if (hasFloor3)
                {
                    myStreamingTilemaps.tilemapsSE.tilemapFloors3.Build();
                }

                if (hasFloor4)
                {
                    myStreamingTilemaps.tilemapsSE.tilemapFloors4.Build();
                }
            }
            else
            {
                // Drop the south-east link when its wall tilemap is null.
                myStreamingTilemaps.hasTilemapsSE = false;
            }
        }

        // The south-west link is the last of the eight. After it, buildList holds every neighbour
        // that passed the filter during this call.
        if (myStreamingTilemaps.hasTilemapsSW && myStreamingTilemaps.tilemapsSW.chunkID != myStreamingTilemaps.chunkID && !buildList.Contains(myStreamingTilemaps.tilemapsSW))
        {
            buildList.Add(myStreamingTilemaps.tilemapsSW);

            // Make sure neighbors exist, they could have been deleted!!!
            if (myStreamingTilemaps.tilemapsSW.tilemapWalls != null)
            {
                // Reset the flags for the south-west neighbour.
                hasWall = false;
                hasFloor = false;
                hasFloor2 = false;
                hasFloor3 = false;
                hasFloor4 = false;

                for (int i = 0; i < myStreamingTilemaps.tilemapsSW.chunk.spawnerList.Count; i++)
                {
                    SpawnerBasic mySpawner = myStreamingTilemaps.tilemapsSW.chunk.spawnerList[i];

                    if (mySpawner.spawnerType == "Wall")
                    {
                        hasWall = true;
                    }
                    else if (mySpawner.spawnerType == "Floor")
                    {
                        int myFloorLayer = mySpawner.floorLayer;

                        if (myFloorLayer == 0)
                        {
                            hasFloor = true;
                        }
                        else if (myFloorLayer == 1)
                        {
                            hasFloor3 = true;
                        }
                        else if (myFloorLayer == 2)
                        {
                            hasFloor4 = true;
                        }
                    }
                }

                if (hasWall)
                {
                    myStreamingTilemaps.tilemapsSW.tilemapWalls.Build();
                    myStreamingTilemaps.tilemapsSW.tilemapWallTops.Build();
                    myStreamingTilemaps.tilemapsSW.tilemapShadows.Build();
                }

                // Merge the south-west floorList layers before the floor builds.
                for (int i = 0; i < myStreamingTilemaps.tilemapsSW.chunk.floorList.Count; i++)
                {
                    int myFloorLayer = myStreamingTilemaps.tilemapsSW.chunk.floorList[i].floorLayer;
                    
                    if (myFloorLayer == 0)
                    {
                        hasFloor = true;
                    }
                    else if (myFloorLayer == 1)
                    {
                        hasFloor3 = true;
                    }
                    else if (myFloorLayer == 2)
                    {
                        hasFloor4 = true;
                    }
                }

                if (hasFloor)
                {
                    myStreamingTilemaps.tilemapsSW.tilemapFloors.Build();
                }

                if (hasFloor2)
                {
                    myStreamingTilemaps.tilemapsSW.tilemapFloors2.Build();
                }

                if (hasFloor3)
                {
                    myStreamingTilemaps.tilemapsSW.tilemapFloors3.Build();
                }

                if (hasFloor4)
                {
                    myStreamingTilemaps.tilemapsSW.tilemapFloors4.Build();
                }
            }
            else
            {
                // Drop the south-west link when its wall tilemap is null.
                myStreamingTilemaps.hasTilemapsSW = false;
            }
        }
    }

    // Runtime ChunkPoolAllocation
    public void UpdateGraphs(int posX, int posY, Agent myAgent)
    {
        Vector3 graphPos;

        // graphPos is the centre of chunk (posX, posY): each coordinate times chunkSize, plus
        // halfChunkSize. For example, with chunkSize 10 and halfChunkSize 5, chunk (2, -1) gives
        // (25, -5). The Vector2 is widened to a Vector3 with z set to 0.
        graphPos = new Vector2((gc.loadLevel.chunkSize * posX + gc.loadLevel.halfChunkSize), (gc.loadLevel.chunkSize * posY + gc.loadLevel.halfChunkSize));

        // On the multiplayer server, every agent passed in gets its graph updated, indexed by
        // playerColor minus one. Anywhere else, only local players are handled, indexed by
        // isPlayer minus one. Any other agent gets no graph update.
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            // Update this player's graph on the server
            gc.pathStreaming.UpdateGraph(myAgent.playerColor - 1, graphPos);
        }
        else
        {
            if (myAgent.localPlayer)
            {
                // Update myAgent's specific graph instead of all graphs
                gc.pathStreaming.UpdateGraph(myAgent.isPlayer - 1, graphPos);
            }
        }
    }

    // Runtime ChunkPoolAllocation
    public void SetupChunksAroundPosition(Agent myAgent, Vector2 newPos, bool doQuickLoad)
    {
        // Logs the real time at the start of setup, which can be compared against later log lines.
        print("SetupChunksAroundPosition: " + Time.realtimeSinceStartup);
        // setupInitialChunks is only ever set to true here; this method never clears it.
        setupInitialChunks = true;

        // settingUpChunksAroundPosition stays true while the LoadChunk calls below run and is set
        // back to false after the last one.
        settingUpChunksAroundPosition = true;

        // quickLoadChunks is set only when requested. This method never clears it, so passing
        // false leaves any earlier value in place.
        if (doQuickLoad)
        {
            quickLoadChunks = true;
        }

        // The position is converted to chunk coordinates by adding 0.01, dividing by 10.24 and
        // truncating. Example: x = 25.0 gives 25.01 / 10.24 ≈ 2.44, so chunk 2. The 0.01 nudge
        // lifts a value just below a boundary: x = 10.235 gives 10.245 / 10.24 ≈ 1.0005, so chunk
        // 1 rather than 0.
        int posX = (int)((newPos.x + 0.01f) / 10.24f);
        int posY = (int)((newPos.y + 0.01f) / 10.24f);

        // The int cast truncates toward zero, so negative positions need one step down. Example: x
        // = -5 gives -4.99 / 10.24 ≈ -0.49, which casts to 0, and the decrement makes it -1. Any x
        // below zero, even -0.005 (which casts to 0), ends up one lower.
        if (newPos.x < 0)
        {
            posX--;
        }

        if (newPos.y < 0)
        {
            posY--;
        }

        // With a null agent the camera and path graph are left untouched, but the chunks are still
        // loaded.
        if (myAgent != null)
        {
            ChangeCameraZPos(myAgent);
            UpdateGraphs(posX, posY, myAgent);
        }

        // The chunk coordinates are converted back to world positions through GetWorldChunkPos and
        // stored as the current player chunk position.
        playerCurWorldPos = new Vector2(GetWorldChunkPos(posX), GetWorldChunkPos(posY));

        // In smallTest mode only the centre chunk is loaded.
        if (smallTest)
        {
            LoadChunk(posX, posY);
        }
        else
        {
            //main cardinals
            LoadChunk(posX, posY);
            // The grid is loaded column by column: the centre column first, then columns +1, -1,
            // +2 and -2. Each column covers rows -2 to +2, which is 25 chunks in total. With
            // expandChunkArea, each column also gets rows ±3.
            LoadChunk(posX, posY + 1);
            LoadChunk(posX, posY - 1);
            LoadChunk(posX, posY + 2);
            LoadChunk(posX, posY - 2);

            if (expandChunkArea)
            {
                LoadChunk(posX, posY + 3);
                LoadChunk(posX, posY - 3);
            }

            LoadChunk(posX + 1, posY);
            LoadChunk(posX + 1, posY + 1);
            LoadChunk(posX + 1, posY - 1);
            LoadChunk(posX + 1, posY + 2);
            LoadChunk(posX + 1, posY - 2);

            if (expandChunkArea)
            {
                LoadChunk(posX + 1, posY + 3);
                LoadChunk(posX + 1, posY - 3);
            }

            LoadChunk(posX - 1, posY);
            LoadChunk(posX - 1, posY + 1);
            LoadChunk(posX - 1, posY - 1);
            LoadChunk(posX - 1, posY + 2);
            LoadChunk(posX - 1, posY - 2);

            if (expandChunkArea)
            {
                LoadChunk(posX - 1, posY + 3);
                LoadChunk(posX - 1, posY - 3);
            }

            LoadChunk(posX + 2, posY);
            LoadChunk(posX + 2, posY + 1);
            LoadChunk(posX + 2, posY - 1);
            LoadChunk(posX + 2, posY + 2);
            LoadChunk(posX + 2, posY - 2);

            if (expandChunkArea)
            {
                LoadChunk(posX + 2, posY + 3);
                LoadChunk(posX + 2, posY - 3);
            }

            LoadChunk(posX - 2, posY);
            LoadChunk(posX - 2, posY + 1);
            LoadChunk(posX - 2, posY - 1);
            LoadChunk(posX - 2, posY + 2);
            LoadChunk(posX - 2, posY - 2);

            if (expandChunkArea)
            {
                LoadChunk(posX - 2, posY + 3);
                LoadChunk(posX - 2, posY - 3);
            }

            // Only the expanded area adds columns ±3, each with all seven rows from -3 to +3. That
            // brings the total to 49 chunks.
            if (expandChunkArea)
            {
                LoadChunk(posX + 3, posY);
                LoadChunk(posX + 3, posY + 1);
                LoadChunk(posX + 3, posY - 1);
                LoadChunk(posX + 3, posY + 2);
                LoadChunk(posX + 3, posY - 2);
                LoadChunk(posX + 3, posY + 3);
                LoadChunk(posX + 3, posY - 3);

                LoadChunk(posX - 3, posY);
                LoadChunk(posX - 3, posY + 1);
                LoadChunk(posX - 3, posY - 1);
                LoadChunk(posX - 3, posY + 2);
                LoadChunk(posX - 3, posY - 2);
                LoadChunk(posX - 3, posY + 3);
                LoadChunk(posX - 3, posY - 3);
            }
        }

        // The flag is cleared only after every LoadChunk call in the grid has returned.
        settingUpChunksAroundPosition = false;
    }

    // Runtime ChunkPoolAllocation
    public void RemoveChunksAroundPosition(Vector2 pos)
    {
        // This is the same rounding as in SetupChunksAroundPosition, so a position passed to both
        // resolves to the same centre chunk.
        int posX = (int)((pos.x + 0.01f) / 10.24f);
        int posY = (int)((pos.y + 0.01f) / 10.24f);

        // Step negative coordinates down, as on load. For example, y = -3 becomes row -1 rather
        // than 0.
        if (pos.x < 0)
        {
            posX--;
        }

        if (pos.y < 0)
        {
            posY--;
        }

        // In smallTest mode, four chunks in the centre row are removed, at column offsets ±1 and
        // ±2. The centre chunk, the only one smallTest loads, is not in this list.
        if (smallTest)
        {
            RemoveChunk(posX + 1, posY);
            RemoveChunk(posX + 2, posY);
            RemoveChunk(posX - 1, posY);
            RemoveChunk(posX - 2, posY);
        }
        else
        {
            //main cardinals
            RemoveChunk(posX, posY);
            // The removal order and offsets match the load grid: 25 chunks including the centre,
            // or 49 with expandChunkArea. A position that was loaded can therefore be cleared by
            // passing the same position here.
            RemoveChunk(posX, posY + 1);
            RemoveChunk(posX, posY - 1);
            RemoveChunk(posX, posY + 2);
            RemoveChunk(posX, posY - 2);

            if (expandChunkArea)
            {
                RemoveChunk(posX, posY + 3);
                RemoveChunk(posX, posY - 3);
            }

            RemoveChunk(posX + 1, posY);
            RemoveChunk(posX + 1, posY + 1);
            RemoveChunk(posX + 1, posY - 1);
            RemoveChunk(posX + 1, posY + 2);
            RemoveChunk(posX + 1, posY - 2);

            if (expandChunkArea)
            {
                RemoveChunk(posX + 1, posY + 3);
                RemoveChunk(posX + 1, posY - 3);
            }

            RemoveChunk(posX - 1, posY);
            RemoveChunk(posX - 1, posY + 1);
            RemoveChunk(posX - 1, posY - 1);
            RemoveChunk(posX - 1, posY + 2);
            RemoveChunk(posX - 1, posY - 2);

            if (expandChunkArea)
            {
                RemoveChunk(posX - 1, posY + 3);
                RemoveChunk(posX - 1, posY - 3);
            }

            RemoveChunk(posX + 2, posY);
            RemoveChunk(posX + 2, posY + 1);
            RemoveChunk(posX + 2, posY - 1);
            RemoveChunk(posX + 2, posY + 2);
            RemoveChunk(posX + 2, posY - 2);

            if (expandChunkArea)
            {
                RemoveChunk(posX + 2, posY + 3);
                RemoveChunk(posX + 2, posY - 3);
            }

            RemoveChunk(posX - 2, posY);
            RemoveChunk(posX - 2, posY + 1);
            RemoveChunk(posX - 2, posY - 1);
            RemoveChunk(posX - 2, posY + 2);
            RemoveChunk(posX - 2, posY - 2);

            if (expandChunkArea)
            {
                RemoveChunk(posX - 2, posY + 3);
                RemoveChunk(posX - 2, posY - 3);
            }

            // The outer columns ±3 are removed only when expandChunkArea is set, matching how they
            // are loaded.
            if (expandChunkArea)
            {
                RemoveChunk(posX + 3, posY);
                RemoveChunk(posX + 3, posY + 1);
                RemoveChunk(posX + 3, posY - 1);
                RemoveChunk(posX + 3, posY + 2);
                RemoveChunk(posX + 3, posY - 2);
                RemoveChunk(posX + 3, posY + 3);
                RemoveChunk(posX + 3, posY - 3);

                RemoveChunk(posX - 3, posY);
                RemoveChunk(posX - 3, posY + 1);
                RemoveChunk(posX - 3, posY - 1);
                RemoveChunk(posX - 3, posY + 2);
                RemoveChunk(posX - 3, posY - 2);
                RemoveChunk(posX - 3, posY + 3);
                RemoveChunk(posX - 3, posY - 3);
            }
        }
    }
}
