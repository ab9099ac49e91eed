/*
 * Runs a wall-mounted tube that only survives in level themes 1 and 2. On the server it spits a
 * factory item every three seconds, with a force scaled by how far away the nearest conveyor belt
 * is. When made functional, SetupDanger measures the space in front of the tube and spawns a
 * FireSpewer danger sized to the gap. It also resizes a child pathing helper and tags the
 * pathfinding graph. A Trap call turns the tube into a sliding object that ObjectUpdate moves back
 * and forth between limits. Those limits come from SetupDanger, and the state value is kept in
 * save data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// Derives from ObjectReal and overrides its lifecycle, save, damage and functional hooks. The
/// limits, blockers and cached danger position declared below are filled in by SetupDanger and read
/// every frame by ObjectUpdate.
/// </summary>
public class Tube : ObjectReal
{
      /// <summary>
      /// Sets the tube's fixed properties. Both Awake and RecycleAwake call it, so a reused
      /// instance starts from the same values as a new one.
      /// </summary>
      public void SetVars()
      {
      shiftTowardWalls = true;
      faceAwayFromWalls = true;
      fourDirection = true;
      shiftAmountEW = 0.2f;
      shiftAmountN = 0.36f;
      interactable = false;
            hazardType = "NoFlee";
            fireProof = true;
            // DamagedObject compares each hit against this value, so only a single hit of 200 or
            // more destroys the tube there.
            damageThreshold = 200;
            damageAccumulates = false;
            noInterest = true;
            attachedToWall = true;
            cantMakeFollowersAttack = true;
            // Each instance draws its own two durations between 1 and 3 seconds. The current wait
            // starts at the state 0 duration, and StartSpewing swaps in the state 1 duration.
            state0Time = Random.Range(1f, 3f);
      state1Time = Random.Range(1f, 3f);
      timeToNextstate = state0Time;
      agentsCanMove = true;
            // These are the default slide bounds: east and north start far out, and west and south
            // start at 0. SetupDanger overwrites one of them only when its scan in that direction
            // finds a wall or object within 100 tiles.
            eastLimit = 99999;
            northLimit = 99999;
            westLimit = 0;
            southLimit = 0;
            // The body collider starts disabled. BecomeMovingObject later makes it a trigger, and
            // FindColliderSize gives it a size for the slide direction.
            objectCollider.enabled = false;
            bulletsCanPass = true;
            hasUpdate = true;
            powerBoxShutDown = true;
        }

      /// <summary>
      /// Returns the tube to its pre-setup values for reuse. State goes back to 0, the timers,
      /// slide direction and belt distance are cleared, and the danger and blocker references are
      /// dropped.
      /// </summary>
      public override void RevertAllVars()
    {
            base.RevertAllVars();
            // State lives in ora.objectInt1, so this write also resets the value that
            // CheckSaveWorldData and SaveWorldData read.
            if(state != 0)
      {
                state = 0;
      }
            timeSinceLastBullet = 0;
            timeSinceLastFlamethrowerFire = 0;
            timeSinceLastPathChange = 0;
            movementDirection = "";
            movingDanger = null;
            movingDangerPos = Vector3.zero;
            originalPosition = Vector3.zero;
            myBlocker = null;
            myBlockerMoving1 = null;
            myBlockerMoving2 = null;
            conveyorBeltDist = 0;

            // Stopping coroutines ends any pending StartedFire or UpdateDanger coroutine this tube
            // started. CancelInvoke stops the repeating SpitItem call set up in Start.
            StopAllCoroutines();
            CancelInvoke();

            // In a streaming world Awake deactivated the pathing helper, so the helper is only
            // reverted otherwise.
            if(!gc.streamingWorld)
      {
            pathingHelper.RevertAllVars();
      }
    }

      /// <summary>
      /// A streaming edit or a state other than 0 means the tube differs from its spawned form, so
      /// it goes through UpdateTileObject. An untouched tube falls back to the base handling.
      /// </summary>
      public override void CheckSaveWorldData()
      {
        if (streamingModified == true || state != 0)
        {
            gc.saveLoadStreaming.UpdateTileObject(this);
        }
        else
        {
            base.CheckSaveWorldData();
        }
    }

      /// <summary>
      /// Writes state into intList at this object's slot after the base data. LoadWorldData reads
      /// the same slot, so both must keep using elementPosition as the index.
      /// </summary>
      public override void SaveWorldData(WorldDataObject worldData, int elementPosition)
      {
        base.SaveWorldData(worldData, elementPosition);
        worldData.intList[elementPosition] = state;
    }

      public override void LoadWorldData(WorldDataObject worldData, int elementPosition)
      {
        // Restores state after the base load, reading the slot that SaveWorldData wrote.
        base.LoadWorldData(worldData, elementPosition);
        state = worldData.intList[elementPosition];
    }

      /// <summary>
      /// The value is backed by ora.objectInt1 rather than a field of this class. 0 is the idle
      /// value, and StartSpewing sets 1 on the server.
      /// </summary>
      public int state
      {
            get { return ora.objectInt1; }
            set { ora.objectInt1 = value; }
      }

      /// <summary>
      /// Slide bounds in world units. East and west are x values used by tubes facing N or S, and
      /// north and south are y values used by tubes facing E or W.
      /// </summary>
      float northLimit;
      float southLimit;
      float eastLimit;
      float westLimit;

    /// <summary>
    /// Holds the wait for the current state, taken from state0Time in SetVars or from state1Time in
    /// StartSpewing.
    /// </summary>
    public float timeToNextstate;
    public float timeSinceLastBullet;
    /// <summary>
    /// Seconds since StartedFire last ran. ObjectUpdate adds frame time until the value reaches 5,
    /// and StartedFire checks it to decide whether to fade the fire sound.
    /// </summary>
    public float timeSinceLastFlamethrowerFire;
    public float timeSinceLastPathChange;
      /// <summary>
      /// Set to N, S, E or W by BecomeMovingObject, always at right angles to direction, and
      /// flipped by MyCollision. It stays empty for a fixed tube.
      /// </summary>
      string movementDirection;
      public float state0Time;
      public float state1Time;

    public bool agentsCanMove;

    /// <summary>
    /// The spawned danger and the position captured for it by SetupDanger on a sliding tube.
    /// ObjectUpdate puts the danger and the pathing helper back at this position each frame.
    /// </summary>
    Danger movingDanger;
    /// <summary>
    /// The tube position recorded in Start. SetupDanger's scans start from here rather than from
    /// the current position, so they measure from where the tube was placed.
    /// </summary>
    Vector3 originalPosition;
    Vector3 movingDangerPos;
    /// <summary>
    /// myBlocker is the first blocker found ahead of the nozzle. The two moving blockers are the
    /// walls or objects bounding the slide on either side.
    /// </summary>
    GameObject myBlocker;
    GameObject myBlockerMoving1;
    GameObject myBlockerMoving2;
    /// <summary>
    /// Distance in tiles to the nearest conveyor belt as set by FindConveyorBelt. SpitItem
    /// multiplies it into the knock-back strength.
    /// </summary>
    float conveyorBeltDist;

    /// <summary>
    /// Looks up the child named PathingHelper once. In a streaming world that child is switched
    /// off, and the graph updates elsewhere in this class skip it under the same flag.
    /// </summary>
    protected override void Awake()
    {
      base.Awake();
      SetVars();
      pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
      if (gc.streamingWorld == true)
      {
            pathingHelper.gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Reapplies SetVars when the object is reused. The helper is only recycled when it is active,
    /// mirroring the check in Awake.
    /// </summary>
    public override void RecycleAwake()
    {
      base.RecycleAwake();
      SetVars();
      if (gc.streamingWorld == false)
      {
            pathingHelper.RecycleAwake();
      }
    }

    protected override void Start()
    {
        base.Start();

        // Only level themes 1 and 2 keep tubes. In any other theme the object sets its name and
        // removes itself before any other setup runs.
        if (gc.levelTheme != 1 && gc.levelTheme != 2)
        {
            objectName = "Tube";
            RemoveMe();
            return;
        }

        // Captured before any scan so that SetupDanger measures from the placed position.
        originalPosition = tr.position;

      // Rotates the whole object around z so its local axes follow the facing: N is 0, W is 90, S
      // is 180 and E is 270 degrees. ObjectUpdate depends on this, because Translate moves in
      // local space.
      float rotation = 0;
      if (direction == "N")
      {
            rotation = 0;
            // N and S tubes also nudge the sprite: an N tube lowers the sprite's z by 0.16, and an
            // S tube moves it 0.16 down in y.
            objectSprite.tr.position = new Vector3(objectSprite.tr.position.x, objectSprite.tr.position.y, objectSprite.tr.position.z - 0.16f);
      }
      else if (direction == "S")
      {
            rotation = 180;
            objectSprite.tr.position = new Vector3(objectSprite.tr.position.x, objectSprite.tr.position.y - 0.16f, objectSprite.tr.position.z);
      }
      else if(direction == "E")
      {
            rotation = 270;
      }
      else if(direction == "W")
      {
            rotation = 90;
      }
      tr.rotation = Quaternion.Euler(0, 0, rotation);
      spr.transform.rotation = Quaternion.Euler(0, 0, 0);/// So the sprite is the correct way.

      // Must run after the position is final, because it probes tiles relative to tr.position.
      FindConveyorBelt();

      // Only the server spits items. SpitItem repeats every 3 seconds and does its own functional,
      // load and item-count checks.
      if(gc.serverPlayer == true)
      {
            InvokeRepeating("SpitItem", -0.1f, 3);
      }
    }

    /// <summary>
    /// Probes up to three tiles (0.64 units each) ahead of the tube for a conveyor belt and stores
    /// the distance of the first hit in tiles; 4 means none was found. E and W tubes add 0.5
    /// afterwards. For example, an east tube with a belt two tiles away gets 2.5, and one with no
    /// belt nearby gets 4.5.
    /// </summary>
    public void FindConveyorBelt()
    {
        // Default kept when none of the three tiles checked holds a belt.
        conveyorBeltDist = 4;
        if (direction == "N")
        {
            if(gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y + 0.64f)).conveyorBelt == true)
            {
                conveyorBeltDist = 1f;
            }
            else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y + 0.64f * 2)).conveyorBelt == true)
            {
                conveyorBeltDist = 2f;
            }
            else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y + 0.64f * 3)).conveyorBelt == true)
            {
                conveyorBeltDist = 3f;
            }
        }
        else if (direction == "S")
        {
            if (gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y - 0.64f)).conveyorBelt == true)
            {
                conveyorBeltDist = 1f;
            }
            else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y - 0.64f * 2)).conveyorBelt == true)
            {
                conveyorBeltDist = 2f;
            }
            else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y - 0.64f * 3)).conveyorBelt == true)
            {
                conveyorBeltDist = 3f;
            }
        }
        else if (direction == "E")
        {
            if (gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y)).conveyorBelt == true)
            {
                conveyorBeltDist = 1f;
            }
            else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f * 2, tr.position.y)).conveyorBelt == true)
            {
                conveyorBeltDist = 2f;
            }
            else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f * 3, tr.position.y)).conveyorBelt == true)
            {
                conveyorBeltDist = 3f;
            }
            // Horizontal tubes get half a tile extra, whether or not a belt was found.
            conveyorBeltDist += 0.5f;
        }
        else if (direction == "W")
        {
            if (gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y)).conveyorBelt == true)
            {
                conveyorBeltDist = 1f;
            }
            else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f * 2, tr.position.y)).conveyorBelt == true)
            {
                conveyorBeltDist = 2f;
            }
            else if (gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f * 3, tr.position.y)).conveyorBelt == true)
            {
                conveyorBeltDist = 3f;
            }
            conveyorBeltDist += 0.5f;
        }
    }

      /// <summary>
      /// Measures the space in front of the tube and, if a blocker is there, spawns a FireSpewer
      /// danger sized to that gap. It also resizes the pathing helper and tags the graph. The slide
      /// limits are computed only if movingObject is already true when this runs, since
      /// BecomeMovingObject does not call it. It is reached through SwitchOn, which logs any
      /// exception.
      /// </summary>
      public void SetupDanger()
      {
            bool foundBlocker = false;
            int counter = 0;
            // Walks one tile at a time from originalPosition along the facing, for up to 100
            // tiles, until IsOverlappingBlocker returns an object. If nothing is found, myBlocker
            // ends null. N probes sit 0.08 units further up.
            while (foundBlocker == false && counter < 100)
            {
                  counter += 1;
                  Vector2 raycastPoint = Vector2.zero;
                  if (direction == "E")
                  {
                        raycastPoint = new Vector2(originalPosition.x + (counter * 0.64f), originalPosition.y);
                  }
                  else if (direction == "W")
                  {
                        raycastPoint = new Vector2(originalPosition.x - (counter * 0.64f), originalPosition.y);
                  }
                  else if (direction == "N")
                  {
                        raycastPoint = new Vector2(originalPosition.x, originalPosition.y + (counter * 0.64f) + 0.08f);
                  }
                  else if (direction == "S")
                  {
                        raycastPoint = new Vector2(originalPosition.x, originalPosition.y - (counter * 0.64f));
                  }
                  myBlocker = gc.tileInfo.IsOverlappingBlocker(raycastPoint);
                  if (myBlocker != null)
                  {
                        foundBlocker = true;
                  }
            }
            if(counter > 6)
            {
                  counter = 6;
            }

            // For a sliding tube, finds the slide bounds across the facing axis, restarting
            // counter from 0.
            if(movingObject == true)
            {
                  foundBlocker = false;
                  counter = 0;
                  // N and S tubes slide along x, so they scan east and then west along their own
                  // row.
                  if (direction == "N" || direction == "S")
                  {
                        while (foundBlocker == false && counter < 100)
                        {/// East bounds
                              counter += 1;
                              Vector2 raycastPoint = Vector2.zero;
                              raycastPoint = new Vector2(originalPosition.x + (counter * 0.64f), originalPosition.y);
                              // A wall, or else a real object, in the same row ends the scan. The
                              // limit is then one tile short of it because of the -0.64
                              // adjustment.
                              myBlockerMoving1 = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                              if (myBlockerMoving1 == null)
                              {
                                    myBlockerMoving1 = gc.tileInfo.IsOverlapping(raycastPoint, "ObjectRealSprite");
                              }
                              float positionAdjust = -0.64f;
                              // With nothing in the row, the scan checks the tile behind the tube:
                              // south of an N tube, north of an S tube. If the backing wall has
                              // stopped at this column, the limit becomes the previous column's
                              // backing wall with no adjustment. For example, if the backing wall
                              // runs three tiles east, there is no wall behind at counter 4, so
                              // eastLimit becomes the x of the wall at counter 3.
                              if(myBlockerMoving1 == null)
                              {
                                    if(direction == "N")
                                    {
                                          raycastPoint = new Vector2(originalPosition.x + (counter * 0.64f), originalPosition.y - 0.64f);
                                    }
                                    else if(direction == "S")
                                    {
                                          raycastPoint = new Vector2(originalPosition.x + (counter * 0.64f), originalPosition.y + 0.64f);
                                    }
                                    // The GameObject result converts to bool, which is true when a
                                    // wall is found there.
                                    bool checkWall = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                                    if (checkWall == false)
                                    {
                                          if (direction == "N")
                                          {
                                                raycastPoint = new Vector2(originalPosition.x + ((counter - 1) * 0.64f), originalPosition.y - 0.64f);
                                          }
                                          else if (direction == "S")
                                          {
                                                raycastPoint = new Vector2(originalPosition.x + ((counter - 1) * 0.64f), originalPosition.y + 0.64f);
                                          }

                                          myBlockerMoving1 = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                                          positionAdjust = 0;
                                    }
                              }


                              if (myBlockerMoving1 != null)
                              {
                                    foundBlocker = true;
                                    eastLimit = myBlockerMoving1.transform.position.x + positionAdjust;
                              }
                        }


                        // Same scan westward. Here the adjustment is +0.64, so a blocker in the
                        // row leaves the west limit one tile inside it.
                        foundBlocker = false;
                        counter = 0;

                        while (foundBlocker == false && counter < 100)
                        {/// West bounds
                              counter += 1;
                              Vector2 raycastPoint = Vector2.zero;
                              raycastPoint = new Vector2(originalPosition.x - (counter * 0.64f), originalPosition.y);
                              myBlockerMoving2 = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                              if (myBlockerMoving2 == null)
                              {
                                    myBlockerMoving2 = gc.tileInfo.IsOverlapping(raycastPoint, "ObjectRealSprite");
                              }
                              float positionAdjust = 0.64f;
                              if (myBlockerMoving2 == null)
                              {
                                    if (direction == "N")
                                    {
                                          raycastPoint = new Vector2(originalPosition.x - (counter * 0.64f), originalPosition.y - 0.64f);
                                    }
                                    else if (direction == "S")
                                    {
                                          raycastPoint = new Vector2(originalPosition.x - (counter * 0.64f), originalPosition.y + 0.64f);
                                    }
                                    bool checkWall = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                                    if(checkWall == false)
                                    {
                                          if (direction == "N")
                                          {
                                                raycastPoint = new Vector2(originalPosition.x - ((counter - 1) * 0.64f), originalPosition.y - 0.64f);
                                          }
                                          else if (direction == "S")
                                          {
                                                raycastPoint = new Vector2(originalPosition.x - ((counter - 1) * 0.64f), originalPosition.y + 0.64f);
                                          }

                                          myBlockerMoving2 = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                                          positionAdjust = 0;
                                    }
                              }
                              if (myBlockerMoving2 != null)
                              {
                                    foundBlocker = true;
                                    westLimit = myBlockerMoving2.transform.position.x + positionAdjust;
                              }
                        }
                  }
                  else
                  {
                        // E and W tubes slide along y, so they scan north and then south along
                        // their column. The backing wall is checked one tile west of an E tube and
                        // one tile east of a W tube.
                        while (foundBlocker == false && counter < 100)
                        {
                              counter += 1;
                              Vector2 raycastPoint = Vector2.zero;
                              raycastPoint = new Vector2(originalPosition.x, originalPosition.y + (counter * 0.64f));
                              myBlockerMoving1 = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                              if (myBlockerMoving1 == null)
                              {
                                    myBlockerMoving1 = gc.tileInfo.IsOverlapping(raycastPoint, "ObjectRealSprite");
                              }
                              float positionAdjust = -0.64f;
                              if(myBlockerMoving1 == null)
                              {
                                    if (direction == "E")
                                    {
                                          raycastPoint = new Vector2(originalPosition.x - 0.64f, originalPosition.y + (counter * 0.64f));
                                    }
                                    else if (direction == "W")
                                    {
                                          raycastPoint = new Vector2(originalPosition.x + 0.64f, originalPosition.y + (counter * 0.64f));
                                    }
                                    bool checkWall = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                                    if (checkWall == false)
                                    {
                                          if (direction == "E")
                                          {
                                                raycastPoint = new Vector2(originalPosition.x - 0.64f, originalPosition.y + ((counter - 1) * 0.64f));
                                          }
                                          else if (direction == "W")
                                          {
                                                raycastPoint = new Vector2(originalPosition.x + 0.64f, originalPosition.y + ((counter - 1) * 0.64f));
                                          }
                                          myBlockerMoving1 = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                                          positionAdjust = 0;
                                    }
                              }

                              if (myBlockerMoving1 != null)
                              {
                                    foundBlocker = true;
                                    northLimit = myBlockerMoving1.transform.position.y  + positionAdjust;
                              }
                        }


                        foundBlocker = false;
                        counter = 0;

                        while (foundBlocker == false && counter < 100)
                        {
                              counter += 1;
                              Vector2 raycastPoint = Vector2.zero;
                              raycastPoint = new Vector2(originalPosition.x, originalPosition.y - (counter * 0.64f));
                              myBlockerMoving2 = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                              if (myBlockerMoving2 == null)
                              {
                                    myBlockerMoving2 = gc.tileInfo.IsOverlapping(raycastPoint, "ObjectRealSprite");
                              }
                              /// Check if parts with wall on side.
                              float positionAdjust = 0.64f;
                              if (myBlockerMoving2 == null)
                              {
                                    if (direction == "E")
                                    {
                                          raycastPoint = new Vector2(originalPosition.x - 0.64f, originalPosition.y - (counter * 0.64f));
                                    }
                                    else if (direction == "W")
                                    {
                                          raycastPoint = new Vector2(originalPosition.x + 0.64f, originalPosition.y - (counter * 0.64f));
                                    }
                                    bool checkWall = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                                    if (checkWall == false)
                                    {
                                          if (direction == "E")
                                          {
                                                raycastPoint = new Vector2(originalPosition.x - 0.64f, originalPosition.y - ((counter - 1) * 0.64f));
                                          }
                                          else if (direction == "W")
                                          {
                                                raycastPoint = new Vector2(originalPosition.x + 0.64f, originalPosition.y - ((counter - 1) * 0.64f));
                                          }
                                          myBlockerMoving2 = gc.tileInfo.IsOverlapping(raycastPoint, "Wall");
                                          positionAdjust = 0;
                                    }
                              }
                              if (myBlockerMoving2 != null)
                              {
                                    foundBlocker = true;
                                    southLimit = myBlockerMoving2.transform.position.y  + positionAdjust;
                              }
                        }
                  }
            }

            if (myBlocker == null)/// If there is no blocker in front, it is assumed to stretch forever.
            {
                // With no blocker ahead, no danger is spawned. Outside a streaming world the
                // helper collider is set to 1 by 5 units and centred 2.5 units ahead of the tube
                // in its facing.
                if(gc.streamingWorld == false)
                {
                      float pathingLength = 5;
                      pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1, pathingLength);
                      if(direction == "S")
                            pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x, tr.position.y - (pathingLength) / 2);
                      else if(direction == "N")
                            pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x, tr.position.y + (pathingLength) / 2);
                      else if(direction == "E")
                            pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x + (pathingLength / 2), tr.position.y);
                      else if(direction == "W")
                            pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x - (pathingLength / 2), tr.position.y);
                      // Applies tag 3 through the helper's GraphUpdateScene, using the box just
                      // placed.
                      pathingHelper.GetComponent<GraphUpdateScene>().setTag = 3;
                      pathingHelper.GetComponent<GraphUpdateScene>().Apply();
                }
            }
            else
            {
                  // A blocker exists, so the danger is spawned through dangerHelper. The helper
                  // collider is 1 unit wide, spans the tube-to-blocker distance and is centred on
                  // their midpoint.
                  Danger myDanger = gc.spawnerMain.SpawnDanger(dangerHelper, "FireSpewer", "Varied");
                  if(gc.streamingWorld == false)
                  {
                        pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1, Vector2.Distance(tr.position, myBlocker.transform.position));
                        pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x)/2, (tr.position.y + myBlocker.transform.position.y)/2);
                  }
                  // Each facing keeps the danger box's tube-side edge on the tube and trims the
                  // far end: by 0.32 for N, E and W, and by 0.64 for S. The box is 3 units wide
                  // across the facing. For example, an N tube with a blocker 1.92 units above
                  // gives a 3 by 1.6 box centred 0.8 above the tube (0.96 minus 0.16).
                  if (direction == "N")
                  {
                        myDanger.GetComponent<BoxCollider2D>().size = new Vector2(3, Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f);
                        myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2,
                              (tr.position.y + myBlocker.transform.position.y) / 2 - (0.32f / 2));
                  }
                  else if (direction == "S")
                  {
                        myDanger.GetComponent<BoxCollider2D>().size = new Vector2(3, Vector2.Distance(tr.position, myBlocker.transform.position) - (0.64f));
                        myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2,
                              (tr.position.y + myBlocker.transform.position.y) / 2 + (0.32f));
                  }
                  else if (direction == "E")
                  {
                        myDanger.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f, 3);
                        myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2 - (0.32f / 2),
                              (tr.position.y + myBlocker.transform.position.y) / 2);
                  }
                  else if (direction == "W")
                  {
                        myDanger.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f, 3);
                        myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x) / 2 + (0.32f / 2),
                              (tr.position.y + myBlocker.transform.position.y) / 2);
                  }

                  // A sliding tube stretches the danger over its whole slide range. N and S tubes
                  // span westLimit to eastLimit and gain a tile of depth. E and W tubes span
                  // southLimit to northLimit and shift 0.64 along x. For example, limits of 2 and
                  // 8 give a width of 6 centred at x 5.
                  if(movingObject == true)
                  {
                        if (direction == "N" || direction == "S")
                        {
                              myDanger.GetComponent<BoxCollider2D>().size = new Vector2(eastLimit - westLimit, myDanger.GetComponent<BoxCollider2D>().size.y + 0.64f);
                              myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2((eastLimit + westLimit) / 2, myDanger.GetComponent<BoxCollider2D>().transform.position.y);
                        }
                        else
                        {
                              myDanger.GetComponent<BoxCollider2D>().size = new Vector2(myDanger.GetComponent<BoxCollider2D>().size.x, northLimit - southLimit);
                              myDanger.GetComponent<BoxCollider2D>().transform.position = new Vector2(myDanger.GetComponent<BoxCollider2D>().transform.position.x + 0.64f, (northLimit + southLimit) / 2);
                        }
                        // Cached so that ObjectUpdate can hold the danger and the pathing helper
                        // in place while the tube slides.
                        movingDanger = myDanger;
                        movingDangerPos = myDanger.transform.position;

                        if(gc.streamingWorld == false)
                        {
                              /// Setup the pathing helper.
                              pathingHelper.GetComponent<BoxCollider2D>().size = movingDanger.GetComponent<BoxCollider2D>().size;
                              pathingHelper.GetComponent<BoxCollider2D>().transform.position = movingDanger.GetComponent<BoxCollider2D>().transform.position;
                        }
                  }
                  
                  // This offset is replaced with zero by FindColliderSize once BecomeMovingObject
                  // runs.
                  objectCollider.offset = new Vector2(0f, -0.06f);

                  // A fixed tube's danger does not move, so its penalties and tags are written
                  // once here. A sliding tube skips this block.
                  if (movingObject == false)
                  {
                        UpdateDanger();
                        myDanger.noFlee = true;
                        myDanger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;/// We remove the penalty on the unreal pathfinding graph so we can check around people when mapping for other pathfinders.
                        myDanger.GetComponent<GraphUpdateScene>().Apply();
                        gc.tileInfo.RefreshPenalties(dangerHelper.danger.tr.position);
                        myDanger.GetComponent<GraphUpdateScene>().setTag = 0;/// Then we generate the actual in game pathfinding graph.
                        myDanger.GetComponent<GraphUpdateScene>().Apply();
                        // Records the danger's current position on the danger itself.
                        myDanger.curPosition = myDanger.tr.position;
                  }
                  // The helper tag is 3 for a sliding tube's sweep area and 7 for a fixed tube's
                  // gap in front.
                  if (gc.streamingWorld == false)
                  {
                        if (movingObject == true)
                        {
                              pathingHelper.GetComponent<GraphUpdateScene>().setTag = 3;
                        }
                        else
                        {
                              pathingHelper.GetComponent<GraphUpdateScene>().setTag = 7;
                        }
                        pathingHelper.GetComponent<GraphUpdateScene>().Apply();
                  }
            }
      }

      /// <summary>
      /// Called when an agent sets off the trap. It starts spewing and, if the tube is not already
      /// moving, turns it into a sliding object.
      /// </summary>
      public override void Trap(Agent myAgent)
      {
          base.Trap(myAgent);
          StartSpewing();
          if(movingObject == false)
          {
              BecomeMovingObject();
          }
    }

      /// <summary>
      /// Defers entirely to ObjectReal; SetVars leaves interactable false.
      /// </summary>
      public override void Interact(Agent agent)
      {
            base.Interact(agent);
      }

      /// <summary>
      /// Switches the tube into sliding mode: not static, a trigger collider on layer 23, and a
      /// movement direction at right angles to the facing (N to E, S to W, E to N, W to S). An
      /// unknown facing leaves movementDirection unchanged. The slide limits are not recomputed
      /// here.
      /// </summary>
      public void BecomeMovingObject()
      {
        movingObject = true;
            interactable = false;
            go.isStatic = false;
            objectCollider.isTrigger = true;
            go.layer = 23;
      noBrokenSprite = true;
      switch (direction)
        {
            case "N":
                movementDirection = "E";
                break;
            case "S":
                movementDirection = "W";
                break;
            case "E":
                movementDirection = "N";
                break;
            case "W":
                movementDirection = "S";
                break;
            default:
                break;
        }
            FindColliderSize();
    }

      /// <summary>
      /// Sets rePath on the pathfinding AI of each agent whose pathing value is 1; other agents are
      /// left alone.
      /// </summary>
      public void ChangePathing()
      {
            for(int i = 0; i < gc.agentList.Count; i++)
            {
                  if(gc.agentList[i].pathing == 1)
                  {
                        gc.agentList[i].pathfindingAI.rePath = true;
                  }
            }
      }

      /// <summary>
      /// Both collision hooks only defer to the base; reversal happens through MyCollision.
      /// </summary>
      public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
      {
            base.ObjectCollide(collidingObject, isTrigger);
    }

      public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
      {
            base.ObjectCollideWall(collidingObject, isTrigger);
      }

    /// <summary>
    /// Reverses the slide when called with null, as the limit checks in ObjectUpdate do, or with an
    /// ObjectReal that is neither notRealObject nor on the floor. Any other object is ignored.
    /// After a reversal the collider is resized for the new direction.
    /// </summary>
    public void MyCollision(PlayfieldObject collidingObject)
    {  
                  bool changeDirection = false;
                  if (collidingObject == null)
                  {
                        changeDirection = true;
                  }
                  else if (collidingObject.CompareTag("ObjectReal") == true)
                  {
                        ObjectReal collidingObjectReal = (ObjectReal)collidingObject;
                        // Floor objects and objects marked notRealObject do not turn the tube
                        // back.
                        if(collidingObjectReal.notRealObject == false && collidingObjectReal.OnFloor == false)
                        {
                              changeDirection = true;
                        }
                  }

                  if (changeDirection == true)
                  {
                        if (movementDirection == "N")
                        {
                              movementDirection = "S";
                        }
                        else if (movementDirection == "S")
                        {
                              movementDirection = "N";
                        }
                        else if (movementDirection == "E")
                        {
                              movementDirection = "W";
                        }
                        else if (movementDirection == "W")
                        {
                              movementDirection = "E";
                        }
                        FindColliderSize();
                  }
    }

    /// <summary>
    /// Sizes the trigger for the current movementDirection with zero offset: N gets 0.32 by 0.28, S
    /// gets 0.32 by 0.64, and E, W or an empty direction gets 0.64 by 0.24.
    /// </summary>
    public void FindColliderSize()
    {
        if (movementDirection == "N")
        {
            objectCollider.size = new Vector2(0.32f, 0.28f);
                  objectCollider.offset = new Vector2(0f, 0f);
        }
        else if (movementDirection == "S")
        {
            objectCollider.size = new Vector2(0.32f, 0.64f);
                  objectCollider.offset = new Vector2(0f, 0f);
            }
        else
        {
            objectCollider.size = new Vector2(0.64f, 0.24f);
                  objectCollider.offset = new Vector2(0f, 0f);
            }
    }

      /// <summary>
      /// Only a single hit of at least damageThreshold, which SetVars sets to 200, destroys the
      /// tube here. Smaller hits go only to the base handling.
      /// </summary>
      public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
      {
            base.DamagedObject(damagerObject, damageAmount);

            if (damageAmount >= damageThreshold)
            {
                  DestroyMe(damagerObject);
            }
      }

      /// <summary>
      /// The destroying flag makes repeat calls do nothing. The fire sound fades, the helper's
      /// graph tag is reset to 0 outside a streaming world, and CancelInvoke stops SpitItem before
      /// the base destroy runs.
      /// </summary>
      public override void DestroyMe(PlayfieldObject damagerObject)
      {
            if(destroying == false)
            {
                  gc.audioHandler.Fade(this, "FireSpewerFire");
                  if (gc.streamingWorld == false)
                  {
                        pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
                        pathingHelper.GetComponent<GraphUpdateScene>().Apply();
                  }
                  
                  CancelInvoke();
                  base.DestroyMe(damagerObject);
            }
      }

      /// <summary>
      /// Gives the dangerHelper's danger a penalty of 100000, then runs SpawnerMain's after-load
      /// update on it as a coroutine owned by this tube. StopAllCoroutines in RevertAllVars
      /// therefore also ends that update.
      /// </summary>
      void UpdateDanger()
      {
            dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
            StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(dangerHelper.danger));
      }

      /// <summary>
      /// Keeps the fire sound going only while fire keeps arriving. Each call zeroes the timer, and
      /// 0.15 s later the sound fades only if the timer has passed 0.1 s. For example, a second
      /// call at 0.1 s resets the timer, so the first call's check sees about 0.05 s and leaves the
      /// sound playing.
      /// </summary>
      public IEnumerator StartedFire(Bullet myBullet)
      {
            timeSinceLastFlamethrowerFire = 0;
            yield return new WaitForSeconds(0.15f);
            if(timeSinceLastFlamethrowerFire > 0.1f)
            {
                  gc.audioHandler.Fade(this, "FireSpewerFire");
            }
      }

      /// <summary>
      /// Returns true for an agent that respects dangers when the agent is on one side of the
      /// tube's line and its helper point is on the other, with the agent more than 0.96 units from
      /// the line. For an N tube at x 5, an agent at 3.8 with its helper at 5.3 gives true (5 minus
      /// 3.8 is 1.2). An agent at 4.5 gives false.
      /// </summary>
      public bool MustStop(Agent myAgent)
      {
            if(myAgent.dontStopForDanger == false && myAgent.ghost == false)
            {
                  // Places the agent's helper transform for this facing before its position is
                  // compared.
                  SetMustStopAgentHelperPos(myAgent, direction);
                  // N and S tubes are crossed along x; E and W tubes are crossed along y.
                  if(direction == "N" || direction == "S")
                  {
                        if (myAgent.agentHelperTr.position.x > tr.position.x && myAgent.tr.position.x < tr.position.x && tr.position.x - myAgent.tr.position.x > .96f)
                        {
                              return true;
                        }
                        else if (myAgent.agentHelperTr.position.x < tr.position.x && myAgent.tr.position.x > tr.position.x && myAgent.tr.position.x - tr.position.x > .96f)
                        {
                              return true;
                        }
                  }
                  else
                  {
                        if (myAgent.agentHelperTr.position.y > tr.position.y && myAgent.tr.position.y < tr.position.y && tr.position.y - myAgent.tr.position.y > .96f)
                        {
                              return true;
                        }
                        else if (myAgent.agentHelperTr.position.y < tr.position.y && myAgent.tr.position.y > tr.position.y && myAgent.tr.position.y - tr.position.y > .96f)
                        {
                              return true;
                        }
                  }
            }
            return false;
      }

      /// <summary>
      /// Switches the wait to state1Time and clears the bullet and path timers wherever it is
      /// called. Only the server writes state 1, which is the value CheckSaveWorldData and
      /// SaveWorldData see.
      /// </summary>
      public void StartSpewing()
      {
        timeToNextstate = state1Time;
            timeSinceLastBullet = 0;
            timeSinceLastPathChange = 0;
      if (gc.serverPlayer == true)
      {
            state = 1;
      }
    }

    /// <summary>
    /// Flips between the two paths below, based on the current functional flag.
    /// </summary>
    public void ToggleFunctional()
    {
        if (functional == true)
        {
            MakeNonFunctional(null);
        }
        else
        {
            MakeFunctional();
        }
    }

    /// <summary>
    /// SwitchOn, and with it SetupDanger, runs only if functional is still false after the base
    /// call, so a repeated call does nothing more.
    /// </summary>
    public override void MakeFunctional()
    {
        base.MakeFunctional();
        if (functional == false)
        {
            functional = true;
            SwitchOn();
        }
    }

    /// <summary>
    /// SwitchOff runs only if functional is still true after the base call.
    /// </summary>
    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        if (functional == true)
        {
            functional = false;
            SwitchOff();
        }
    }

    /// <summary>
    /// Turning off only fades the fire sound; the danger and graph tags from SetupDanger stay as
    /// they are.
    /// </summary>
    public void SwitchOff()
    {
        gc.audioHandler.Fade(this, "FireSpewerFire");
    }

    /// <summary>
    /// Wraps SetupDanger so that any exception is logged with this object instead of propagating
    /// out of MakeFunctional.
    /// </summary>
    public void SwitchOn()
    {
        try
        {
            SetupDanger();
        }
        catch
        {
            Debug.LogError("Couldn't set up danger: " + this);
        }
    }

    /// <summary>
    /// Runs every 3 seconds on the server and needs the tube functional, the level loaded and the
    /// object active. It caps this tube's items in gc.itemList at 10. Each item spawns 0.16 units
    /// ahead and is knocked by KnockBackBullet with strength 60 times conveyorBeltDist. For
    /// example, a belt one tile ahead gives 60, and an E tube with no belt nearby gives 270.
    /// </summary>
    public void SpitItem()
    {
        if (functional == true && gc.loadComplete == true && activeObject == true)
        {
            int tubeSpitCounter = 0;
            // Counts every item still in the list whose cameFromTube is this tube; only those
            // count toward the cap of 10.
            for (int i = 0; i < gc.itemList.Count; i++)
            {
                if (gc.itemList[i].cameFromTube == this)
                {
                    tubeSpitCounter += 1;
                }
            }
            if (tubeSpitCounter < 10)
            {
                InvItem spawn = new InvItem();
                spawn.invItemName = "FactoryObject";
                spawn.SetupDetails(false);
                Vector3 position = Vector3.zero;
                if (direction == "N")
                {
                    position = new Vector3(tr.position.x, tr.position.y + 0.16f, 0);
                }
                else if (direction == "S")
                {
                    position = new Vector3(tr.position.x, tr.position.y - 0.16f, 0);
                }
                else if (direction == "E")
                {
                    position = new Vector3(tr.position.x + 0.16f, tr.position.y, 0);
                }
                else if (direction == "W")
                {
                    position = new Vector3(tr.position.x - 0.16f, tr.position.y, 0);
                }
                Item item = gc.spawnerMain.SpawnItem(position, spawn);
                item.movement.KnockBackBullet(go, (60f * conveyorBeltDist), false, this);
                // Marking the item with this tube is what the count above matches on.
                item.cameFromTube = this;
                gc.audioHandler.Play(this, "SpitMeat");
            }
        }
    }

    /// <summary>
    /// Per-frame work, skipped once the tube is destroyed, destroying or not functional. It
    /// advances the fire timer and, for a sliding tube after the level has loaded, moves the tube
    /// and bounces it at its limits.
    /// </summary>
    public override void ObjectUpdate()
    {
        if (destroyed == false && destroying == false && functional == true)
        {
            // Stops adding once the timer reaches 5 s, well past the 0.1 s that StartedFire
            // checks.
            if (timeSinceLastFlamethrowerFire < 5f)
            {
                timeSinceLastFlamethrowerFire += Time.deltaTime;
            }

            if (movingObject == true && gc.loadComplete == true)
            {
                Vector2 movement = new Vector2(0f, 0f);
                
                    // Translate works in the tube's rotated local frame, so the sign of local
                    // right depends on the facing. For a W tube (90) local right is world up, so N
                    // movement adds right; for an E tube (270) it is world down, so N movement
                    // subtracts it. N tubes (0) move east with +right, and S tubes (180) with
                    // -right.
                    if (movementDirection == "N")
                    {
                        if (direction == "W")
                        {
                            movement += Vector2.right;
                        // Passing the limit calls MyCollision(null), which reverses
                        // movementDirection; the move below still applies in this frame.
                        if (tr.position.y > northLimit)
                        {
                            MyCollision(null);
                        }
                    }
                        else
                        {
                            movement -= Vector2.right;
                        if (tr.position.y > northLimit)
                        {
                            MyCollision(null);
                        }
                    }
                    }
                    else if (movementDirection == "S")
                    {
                        if (direction == "W")
                        {
                            movement -= Vector2.right;
                        if (tr.position.y < southLimit)
                        {
                            MyCollision(null);
                        }
                    }
                        else
                        {
                            movement += Vector2.right;
                        if (tr.position.y < southLimit)
                        {
                            MyCollision(null);
                        }
                    }
                    }
                    else if (movementDirection == "E")
                    {
                        if (direction == "N")
                        {
                            movement += Vector2.right;
                        if (tr.position.x > eastLimit)
                        {
                            MyCollision(null);
                        }
                    }
                        else
                        {
                            movement -= Vector2.right;
                        if (tr.position.x > eastLimit)
                        {
                            MyCollision(null);
                        }
                    }
                    }
                    else if (movementDirection == "W")
                    {
                        if (direction == "N")
                        {
                            movement -= Vector2.right;
                        if (tr.position.x < westLimit)
                        {
                            MyCollision(null);
                        }
                    }
                        else
                        {
                            movement += Vector2.right;
                        if (tr.position.x < westLimit)
                        {
                            MyCollision(null);
                        }
                    }
                    }
                
                    // Moves 3 units per second along the chosen local axis.
                    tr.Translate(movement * Time.deltaTime * 3);
                    // z works out to -2 plus y divided by 1000; for example, y 10 gives -1.99.
                    tr.position = new Vector3(tr.position.x, tr.position.y, -2 + tr.position.y * 100 / 100000);/// Render Tube over objects when in world only.
                    // Puts the danger and the pathing helper back at the position cached in
                    // SetupDanger every frame, so they stay put while the tube slides. The
                    // danger's curPosition is updated to match.
                    if (movingDanger != null)
                    {
                        movingDanger.tr.position = movingDangerPos;
                        movingDanger.curPosition = movingDanger.tr.position;
                        pathingHelper.tr.position = movingDangerPos;
                    }
            }
        }
    }
}
