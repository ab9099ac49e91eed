/*
 * Drives a wall-mounted fire trap that alternates between an idle phase (state 0) and a spewing
 * phase (state 1), spawning fire bullets in its facing direction and keeping an invisible danger
 * box and a pathing box lined up with the flame's reach. After the level or chunk finishes
 * loading, StartLate seeds random phase lengths, rotates the object to its facing and calls
 * StartSetupDanger. That method scans tiles to find where the flame stops and, for a moving spewer
 * on the server, how far it may slide along its track; SetupDanger then sizes both boxes from
 * those results. ObjectUpdate runs the phase timer every frame, holds or releases nearby
 * non-player agents through the danger's collider list, and slides a moving spewer between limit1
 * and limit2, turning it round through MyCollision. Phase, track bounds and sync positions live in
 * ora fields, and many branches run only when gc.serverPlayer is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireSpewer : ObjectReal
{
    /// <summary>
    /// Current phase, stored in ora.objectInt1: 0 is the idle countdown and 1 is the spewing phase
    /// in ObjectUpdate. Unlike the properties below, the setter writes the plain field rather than
    /// a Network-prefixed member; StartSpewing and ObjectUpdate assign it only when gc.serverPlayer
    /// is set.
    /// </summary>
    public int state
    {
        get
        {
            return ora.objectInt1;
        }
        set
        {
            ora.objectInt1 = value;
        }
    }
    /// <summary>
    /// Seconds left in the current phase; ObjectUpdate counts it down and reloads it from
    /// state0Time or state1Time when the phase changes.
    /// </summary>
    public float timeToNextstate;

    /// <summary>
    /// Backed by ora.vector2_1; reads come from the plain field and writes go through
    /// Networkvector2_1.
    /// </summary>
    public Vector3 particleStoppingPointFireSpewer
    {
        get
        {
            return ora.vector2_1;
        }
        set
        {
            ora.Networkvector2_1 = value;
        }
    }

    /// <summary>
    /// Position the server records in MyCollision when a moving spewer turns to head N or E; a
    /// client snaps to it when the StartMoving object action arrives. Backed by ora.vector2_2.
    /// </summary>
    public Vector3 firstTrackPosition
    {
        get
        {
            return ora.vector2_2;
        }
        set
        {
            ora.Networkvector2_2 = value;
        }
    }

    /// <summary>
    /// Upper bound of a moving spewer's track: an x coordinate when it faces N or S, a y coordinate
    /// when it faces E or W. 99999 is the reset value until the server's scan in StartSetupDanger
    /// finds a wall.
    /// </summary>
    public float limit1
    {
        get
        {
            return ora.objectFloat1;
        }
        set
        {
            ora.NetworkobjectFloat1 = value;
        }
    }
    /// <summary>
    /// Lower bound of the track on the same axis as limit1, reset to 0. SetupDanger uses limit1 -
    /// limit2 as the danger box's length along the track and their average as its centre.
    /// </summary>
    public float limit2
    {
        get
        {
            return ora.objectFloat2;
        }
        set
        {
            ora.NetworkobjectFloat2 = value;
        }
    }

    /// <summary>
    /// Countdown to the next fire bullet during state 1; reloaded to 0.05 after each spawn, so
    /// about twenty bullets per second.
    /// </summary>
    public float timeSinceLastBullet;
    /// <summary>
    /// Seconds since the last bullet: StartedFire zeroes it and ObjectUpdate grows it up to about
    /// 5; StartedFire fades the fire sound when it finds this above 0.1.
    /// </summary>
    public float timeSinceLastFlamethrowerFire;
    /// <summary>
    /// Countdown during state 1 to the next sweep that holds agents standing in the flame; reloaded
    /// to 0.2.
    /// </summary>
    public float timeSinceLastPathChange;
    /// <summary>
    /// Track heading of a moving spewer, one of N, S, E or W; set by BecomeMovingObject and
    /// reversed by MyCollision.
    /// </summary>
    string movementDirection;
    /// <summary>
    /// Sets the fixed flags and default tuning for this object; called from both Awake and
    /// RecycleAwake so a recycled instance starts with the same values. The 2 second phase lengths
    /// set here are replaced by random ones in StartLate.
    /// </summary>
    public void SetVars()
    {
        //Sprite shifting variables
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.2f;
        //--Main Variables
        interactable = false; //Does the agent interact with it when on it?
        hazardType = "NoFlee"; //Put the type of damage that the danger will possess here
        fireProof = true;
        noInterest = true;
        attachedToWall = true;
        state0Time = 2f;
        state1Time = 2f;
        timeToNextstate = state0Time;
        // A single hit must deal at least this much damage; DamagedObject compares each hit on its
        // own and does not add hits together.
        damageThreshold = 15;
        agentsCanMove = true;
        if (gc.levelType == "Tutorial")
        {
            spawnChanceSpecial = false;
        }
        else
        {
            spawnChanceSpecial = true;
        }

        hasUpdate = true;
        needsParticleStoppingPoint = true;
    }

    /// <summary>
    /// Lengths in seconds of the idle and spewing phases; StartLate sets each from Random.Range(1f,
    /// 3f).
    /// </summary>
    public float state0Time;
    public float state1Time;
    /// <summary>
    /// Set true once a static spewer has released the agents caught in its danger early in state 0,
    /// and set back to false during state 1, so the release happens once per cycle.
    /// </summary>
    public bool agentsCanMove;
    /// <summary>
    /// Returns the instance to its pre-placement state for reuse. Values held in ora are written
    /// only when they differ from their reset value; limit1 goes back to 99999 and limit2 to 0, the
    /// same defaults Start gives them. Coroutines are stopped so a pending StartLate or StartedFire
    /// cannot act on the reset object.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        if (state != 0)
        {
            state = 0;
        }
        timeSinceLastBullet = 0;
        timeSinceLastFlamethrowerFire = 0;
        timeSinceLastPathChange = 0;
        movementDirection = "";
        movingDanger = null;
        if (particleStoppingPointFireSpewer != Vector3.zero)
        {
            particleStoppingPointFireSpewer = Vector3.zero;
        }
        movingDangerPos = Vector3.zero;
        myBlockerPos = Vector2.zero;
        originalPosition = Vector3.zero;
        if (firstTrackPosition != Vector3.zero)
        {
            firstTrackPosition = Vector3.zero;
        }
        if (limit1 != 99999f)
        {
            limit1 = 99999f;
        }
        if (limit2 != 0)
        {
            limit2 = 0;
        }
        myBlocker = null;
        myBlockerMoving1 = null;
        myBlockerMoving2 = null;
        clientCanStartMoving = false;
        foundWall = false;
        stepCount = 0;
        StopAllCoroutines();
        dangerHelper.RevertAllVars();
        // In a streaming world the pathing helper was deactivated in Awake, so it is left alone
        // here and in RecycleAwake.
        if(gc.streamingWorld)
        {
            //nothing
        }
        else
        {
            pathingHelper.RevertAllVars();
        }
        // Turns the sprite's body back on, since SimulateRb switches it off when the spewer is
        // destroyed or inactive.
        objectSprite.rb.simulated = true;
    }

    /// <summary>
    /// The danger a moving spewer stretches over its whole track, and the fixed position
    /// SetupDanger gave it; ObjectUpdate puts it back there every frame.
    /// </summary>
    Danger movingDanger;
    /// <summary>
    /// Where the spewer stood once loading finished; every tile scan in StartSetupDanger measures
    /// outward from it.
    /// </summary>
    Vector3 originalPosition;
    Vector3 movingDangerPos;
    /// <summary>
    /// End of the flame: the blocker StartSetupDanger hit, or its last probe point. Vector2.zero
    /// sends SetupDanger into its fallback branch.
    /// </summary>
    Vector2 myBlockerPos;
    GameObject myBlocker;
    /// <summary>
    /// Blockers found at either end of a moving spewer's track, used only to derive limit1 and
    /// limit2.
    /// </summary>
    GameObject myBlockerMoving1;
    GameObject myBlockerMoving2;
    /// <summary>
    /// Gates ObjectUpdate on clients, where gc.serverPlayer is false. StartLate sets it after
    /// loading, and ObjectAction sets it when StartMoving arrives while it is still false.
    /// </summary>
    public bool clientCanStartMoving;
    /// <summary>
    /// Runs SetVars, then finds the DangerHelper and PathingHelper children, which later carry the
    /// danger and the pathing box; both lookups need those children to exist under tr.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        SetVars();
        dangerHelper = tr.Find("DangerHelper").GetComponent<PlayfieldObject>();
        pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
        // In a streaming world the pathing box is switched off, and every later branch skips
        // pathingHelper.
        if (gc.streamingWorld)
        {
            pathingHelper.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reuses a pooled instance: resets flags through SetVars and lets the helpers run their own
    /// recycle setup.
    /// </summary>
    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
        dangerHelper.RecycleAwake();
        if (gc.streamingWorld)
        {
            //nothing
        }
        else
        {
            pathingHelper.RecycleAwake();
        }
    }

    protected override void Start()
    {
        base.Start();
        // Only the server seeds the track limits; the rest of setup waits in the StartLate
        // coroutine until loading is done.
        if (gc.serverPlayer)
        {
            limit1 = 99999f;
            limit2 = 0f;
        }
        StartCoroutine(StartLate());
    }

    /// <summary>
    /// Waits one frame at a time until the level, or in a streaming world this object's starting
    /// chunk, is ready, then captures the rest position, picks phase lengths, orients the object
    /// and starts the danger setup.
    /// </summary>
    IEnumerator StartLate()
    {
        if(gc.streamingWorld)
        {
            while(!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
            {
                yield return null;
            }
        }
        else
        {
            while (!gc.loadLevel.startedSetupMore)
            {
                yield return null;
            }
        }

        // Setting clientCanStartMoving here lets ObjectUpdate run on a client once loading is
        // done.
        originalPosition = tr.position;
        clientCanStartMoving = true;
        // Seeding from the level seed, the endless level counter and this object's ID gives each
        // spewer its own phase lengths, repeated whenever the same level loads with the same
        // inputs; it also resets Unity's shared random state for any later caller.
        if (gc.streamingWorld)
        {
            UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + streamingChunkObjectID);
        }
        else
        {
            UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
        }
        //Randomizes the time of these 2 states
        state0Time = UnityEngine.Random.Range(1f, 3f);
        // Both lengths fall between 1 and 3 seconds, so a spewer that draws 1.5 and 2.7 idles 1.5
        // s and then fires for 2.7 s each cycle.
        state1Time = UnityEngine.Random.Range(1f, 3f);
        timeToNextstate = state0Time;
        //Rotates fire spewer appropriately
        float rotateAmount = 0;
        // Angles are about z: N 0, W 90, S 180, E 270, so the object's local up points in the
        // facing direction. The danger helper is turned to 90 degrees for E and W only.
        if (direction == "N")
        {
            rotateAmount = 0;
        }
        else if (direction == "S")
        {
            rotateAmount = 180;
        }
        else if (direction == "E")
        {
            rotateAmount = 270;
            dangerHelper.tr.rotation = Quaternion.Euler(0, 0, 90);
        }
        else if (direction == "W")
        {
            rotateAmount = 90;
            dangerHelper.tr.rotation = Quaternion.Euler(0, 0, 90);
        }
        tr.rotation = Quaternion.Euler(0, 0, rotateAmount);
        // Putting the sprite's world rotation back to zero keeps the sprite upright while its
        // parent is rotated.
        spr.transform.rotation = Quaternion.Euler(0, 0, 0);
        //Danger Area Logic
        StartSetupDanger();
    }

    bool foundWall;
    int stepCount;
    /// <summary>
    /// Finds how far the flame reaches and marks those tiles dangerous, then, for a moving spewer
    /// on the server, scans for the track ends, and finally starts the object agent spawn and, on
    /// the server, builds the danger box. It reads originalPosition, so it must run after StartLate
    /// sets it.
    /// </summary>
    public void StartSetupDanger()
    {
        Vector2 beforeMyBlockerPos = Vector2.zero;
        stepCount = 0;
        foundWall = false;
        // Steps one 0.64 tile at a time in the facing direction, at most 7 steps, stopping at the
        // first blocker, with 0.08 added beyond each step. Facing E with originalPosition.x = 0,
        // step 1 checks x = 0.72 and step 7 checks x = 4.56.
        while (!foundWall && stepCount < 7)
        {
            stepCount += 1;
            Vector2 checkPos = Vector2.zero;
            if (direction == "E")
            {
                checkPos = new Vector2(originalPosition.x + (stepCount * 0.64f) + 0.08f, originalPosition.y);
            }
            else if (direction == "W")
            {
                checkPos = new Vector2(originalPosition.x - (stepCount * 0.64f) - 0.08f, originalPosition.y);
            }
            else if (direction == "N")
            {
                checkPos = new Vector2(originalPosition.x, originalPosition.y + (stepCount * 0.64f) + 0.08f);
            }
            else if (direction == "S")
            {
                checkPos = new Vector2(originalPosition.x, originalPosition.y - (stepCount * 0.64f) - 0.08f);
            }
            myBlocker = gc.tileInfo.IsOverlappingBlocker(checkPos);
            TileData myTile = gc.tileInfo.GetTileData(checkPos);
            // Each probed tile and its two neighbours across the flame are flagged
            // dangerousToWalk, a strip three tiles wide, including the tile where a blocker is
            // found.
            myTile.dangerousToWalk = true;
            if (direction == "E" || direction == "W")
            {
                gc.tileInfo.GetTileData(new Vector2(checkPos.x, checkPos.y + 0.64f)).dangerousToWalk = true;
                gc.tileInfo.GetTileData(new Vector2(checkPos.x, checkPos.y - 0.64f)).dangerousToWalk = true;
            }
            else
            {
                gc.tileInfo.GetTileData(new Vector2(checkPos.x + 0.64f, checkPos.y)).dangerousToWalk = true;
                gc.tileInfo.GetTileData(new Vector2(checkPos.x - 0.64f, checkPos.y)).dangerousToWalk = true;
            }
            if (myBlocker != null)
            {
                foundWall = true;
                // myBlockerPos takes the blocker's own position, not the probe point.
                myBlockerPos = myBlocker.transform.position;
            }
            // This holds the most recent probe point, so after seven misses it is the seventh
            // probe.
            beforeMyBlockerPos = checkPos;
        }

        //Make sure the stepCount isn't over 6. If we reach 6, just assume it's that far.
        if (stepCount > 6)
        {
            // stepCount reaches 7 only when the seventh probe ran, hit or miss; in both cases the
            // end point becomes that probe's position.
            stepCount = 6;
            myBlockerPos = beforeMyBlockerPos;
        }

        //if this is a moving fire spewer
        if(movingObject && gc.serverPlayer)
        {
            // Track scan, server only: from originalPosition it walks up to 100 tiles each way
            // along the axis across the flame, looking for a Wall or an ObjectRealSprite, to set
            // limit1 on the positive side and limit2 on the negative side.
            foundWall = false;
            stepCount = 0;
            if(direction == "N" || direction == "S")
            {
                while(!foundWall && stepCount < 100)
                {
                    stepCount += 1;
                    Vector2 checkPos = Vector2.zero;
                    checkPos = new Vector2(originalPosition.x + (stepCount * 0.64f), originalPosition.y);
                    myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                    if (myBlockerMoving1 == null)
                        myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkPos, "ObjectRealSprite");

                    // A blocker found directly on the track leaves limit1 one tile short of it: a
                    // wall at x = 1.92 gives limit1 = 1.28.
                    float amountToMoveX = -0.64f;
                    //In case this wall wasn't there because it's a diagonal corner one
                    if (myBlockerMoving1 == null)
                    {
                        // No blocker on the track, so the same column one row behind the spewer is
                        // probed (y - 0.64 facing N, y + 0.64 facing S). A wall there means the
                        // track goes on; if that spot is empty, the previous column's back-row
                        // wall becomes the blocker and the limit is its x with no offset, and if
                        // that is empty too the loop keeps stepping.
                        if (direction == "N")
                        {
                            checkPos = new Vector2(originalPosition.x + (stepCount * 0.64f), originalPosition.y - 0.64f);
                        }
                        else if (direction == "S")
                        {
                            checkPos = new Vector2(originalPosition.x + (stepCount * 0.64f), originalPosition.y + 0.64f);
                        }

                        // Comparing the returned object to false uses Unity's object-to-bool
                        // conversion, so this is true when no Wall is found.
                        if(gc.tileInfo.IsOverlapping(checkPos, "Wall") == false)
                        {
                            if (direction == "N")
                            {
                                checkPos = new Vector2(originalPosition.x + ((stepCount - 1) * 0.64f), originalPosition.y - 0.64f);
                            }
                            else if (direction == "S")
                            {
                                checkPos = new Vector2(originalPosition.x + ((stepCount - 1) * 0.64f), originalPosition.y + 0.64f);
                            }

                            myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                            amountToMoveX = 0f;
                        }
                    }

                    if (myBlockerMoving1 != null)
                    {
                        foundWall = true;
                        limit1 = myBlockerMoving1.transform.position.x + amountToMoveX;
                    }
                }

                // The same scan toward negative x sets limit2 with the offset reversed: a wall at
                // x = -1.92 gives limit2 = -1.28.
                foundWall = false;
                stepCount = 0;
                while (!foundWall && stepCount < 100)
                {
                    stepCount += 1;
                    Vector2 checkPos = Vector2.zero;
                    checkPos = new Vector2(originalPosition.x - (stepCount * 0.64f), originalPosition.y);
                    myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                    if (myBlockerMoving2 == null)
                        myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkPos, "ObjectRealSprite");

                    float amountToMoveX = 0.64f;
                    //In case this wall wasn't there because it's a diagonal corner one
                    if (myBlockerMoving2 == null)
                    {
                        if (direction == "N")
                        {
                            checkPos = new Vector2(originalPosition.x - (stepCount * 0.64f), originalPosition.y - 0.64f);
                        }
                        else if (direction == "S")
                        {
                            checkPos = new Vector2(originalPosition.x - (stepCount * 0.64f), originalPosition.y + 0.64f);
                        }

                        if (gc.tileInfo.IsOverlapping(checkPos, "Wall") == false)
                        {
                            if (direction == "N")
                            {
                                checkPos = new Vector2(originalPosition.x - ((stepCount - 1) * 0.64f), originalPosition.y - 0.64f);
                            }
                            else if (direction == "S")
                            {
                                checkPos = new Vector2(originalPosition.x - ((stepCount - 1) * 0.64f), originalPosition.y + 0.64f);
                            }

                            myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                            amountToMoveX = 0f;
                        }
                    }
                    if (myBlockerMoving2 != null)
                    {
                        foundWall = true;
                        limit2 = myBlockerMoving2.transform.position.x + amountToMoveX;
                    }
                }
            }
            else
            {
                // Facing E or W the track is vertical: the same two scans run along +y for limit1
                // and along -y for limit2, and the back row is x - 0.64 facing E and x + 0.64
                // facing W.
                while (!foundWall && stepCount < 100)
                {
                    stepCount += 1;
                    Vector2 checkPos = Vector2.zero;
                    checkPos = new Vector2(originalPosition.x, originalPosition.y + (stepCount * 0.64f));
                    myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                    if (myBlockerMoving1 == null)
                        myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkPos, "ObjectRealSprite");

                    float amountToMoveY = -0.64f;
                    //In case this wall wasn't there because it's a diagonal corner one
                    if (myBlockerMoving1 == null)
                    {
                        if (direction == "E")
                        {
                            checkPos = new Vector2(originalPosition.x - 0.64f, originalPosition.y + (stepCount * 0.64f));
                        }
                        else if (direction == "W")
                        {
                            checkPos = new Vector2(originalPosition.x + 0.64f, originalPosition.y + (stepCount * 0.64f));
                        }

                        if (gc.tileInfo.IsOverlapping(checkPos, "Wall") == false)
                        {
                            if (direction == "E")
                            {
                                checkPos = new Vector2(originalPosition.x - 0.64f, originalPosition.y + ((stepCount - 1) * 0.64f));
                            }
                            else if (direction == "W")
                            {
                                checkPos = new Vector2(originalPosition.x + 0.64f, originalPosition.y + ((stepCount - 1) * 0.64f));
                            }

                            myBlockerMoving1 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                            amountToMoveY = 0f;
                        }
                    }

                    if (myBlockerMoving1 != null)
                    {
                        foundWall = true;
                        limit1 = myBlockerMoving1.transform.position.y + amountToMoveY;
                    }
                }

                foundWall = false;
                stepCount = 0;
                while (!foundWall && stepCount < 100)
                {
                    stepCount += 1;
                    Vector2 checkPos = Vector2.zero;
                    checkPos = new Vector2(originalPosition.x, originalPosition.y - (stepCount * 0.64f));
                    myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                    if (myBlockerMoving2 == null)
                        myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkPos, "ObjectRealSprite");

                    float amountToMoveY = 0.64f;
                    //In case this wall wasn't there because it's a diagonal corner one
                    if (myBlockerMoving2 == null)
                    {
                        if (direction == "E")
                        {
                            checkPos = new Vector2(originalPosition.x - 0.64f, originalPosition.y - (stepCount * 0.64f));
                        }
                        else if (direction == "W")
                        {
                            checkPos = new Vector2(originalPosition.x + 0.64f, originalPosition.y - (stepCount * 0.64f));
                        }

                        if (gc.tileInfo.IsOverlapping(checkPos, "Wall") == false)
                        {
                            if (direction == "E")
                            {
                                checkPos = new Vector2(originalPosition.x - 0.64f, originalPosition.y - ((stepCount - 1) * 0.64f));
                            }
                            else if (direction == "W")
                            {
                                checkPos = new Vector2(originalPosition.x + 0.64f, originalPosition.y - ((stepCount - 1) * 0.64f));
                            }

                            myBlockerMoving2 = gc.tileInfo.IsOverlapping(checkPos, "Wall");
                            amountToMoveY = 0f;
                        }
                    }
                    if (myBlockerMoving2 != null)
                    {
                        foundWall = true;
                        limit2 = myBlockerMoving2.transform.position.y + amountToMoveY;
                    }
                }
            }

        }


        // Starts on every peer; the danger box itself is built only on the server, and a failure
        // there is logged instead of stopping the rest of setup.
        StartCoroutine(SpawnObjectAgentAtStart());
        if(gc.serverPlayer)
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
    }

    public void SetupDanger()
    {
        // Fallback when no end point is recorded: outside a streaming world the pathing box
        // becomes 1 by 5 units and is moved out in the facing direction, and no danger is spawned.
        if(myBlockerPos == Vector2.zero)
        {
            float returnDistance = 5f;
            if (gc.streamingWorld)
            {
                //nothing
            }
            else
            {
                pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1f, returnDistance);
                if (direction == "S")
                {
                    pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x, tr.position.y - (returnDistance / 2f));
                }
                else if (direction == "N")
                {
                    pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x, tr.position.y + (returnDistance / 2f));
                }
                else if (direction == "E")
                {
                    pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x + (returnDistance / 2f), tr.position.y);
                }
                else if (direction == "W")
                {
                    pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2(tr.position.x - returnDistance, tr.position.y);
                }
            }
        }
        else
        {
            // Reuses the helper's existing danger if it has one, otherwise spawns a FireSpewer
            // danger at the helper.
            Danger danger = null;
            if (dangerHelper.danger != null)
                danger = dangerHelper.danger;
            else
                danger = gc.spawnerMain.SpawnDanger(dangerHelper, "FireSpewer", "Varied");
            // Flame length from the spewer to the end point, e.g. 3.2 when the end point is five
            // 0.64 tiles away.
            float dangerDistance = Vector2.Distance(tr.position, myBlockerPos);
            BoxCollider2D dangerCol = danger.GetComponent<BoxCollider2D>();

            //Pathing Helper
            if (gc.streamingWorld)
            {
                //nothing
            }
            else
            {
                BoxCollider2D pathingCol = pathingHelper.GetComponent<BoxCollider2D>();
                // The pathing box runs the full length between spewer and end point, centred at
                // their midpoint, and is rewritten only when its length has changed. Its length
                // sits on the local y axis, which the parent's rotation turns toward the facing
                // direction.
                if (pathingCol.size.y != dangerDistance) //Lets us know if anything like this has changed.
                {
                    pathingCol.size = new Vector2(1f, dangerDistance);
                    pathingCol.transform.position = new Vector2((tr.position.x + myBlockerPos.x) / 2f, (tr.position.y + myBlockerPos.y) / 2f);
                }
            }

            //Shorten it appropriately to accommodate the fire spewer
            //Up
            if (direction == "N")
            {
                // Each case shortens the danger box at the far end and moves its centre so the
                // near edge stays at the spewer. Facing N with the spewer at y = 0 and the end at
                // y = 3.2: length 2.88, centre 1.44, spanning y 0 to 2.88. Facing S trims 0.64
                // with a +0.32 shift, giving the same near-edge result.
                float newDistance = dangerDistance - 0.32f;
                if (newDistance != dangerCol.size.y)
                {
                    dangerCol.size = new Vector2(3f, newDistance);
                    dangerCol.transform.position = new Vector2((tr.position.x + myBlockerPos.x) / 2f, ((tr.position.y + myBlockerPos.y) / 2f) - 0.16f);
                }
            }
            //Down
            else if (direction == "S")
            {
                float newDistance = dangerDistance - 0.64f;
                if (newDistance != dangerCol.size.y)
                {
                    dangerCol.size = new Vector2(3f, newDistance);
                    dangerCol.transform.position = new Vector2((tr.position.x + myBlockerPos.x) / 2f, ((tr.position.y + myBlockerPos.y) / 2f) + 0.32f);
                }
            }
            //Right
            else if (direction == "E")
            {
                float newDistance = dangerDistance - 0.32f;
                if (newDistance != dangerCol.size.x)
                {
                    dangerCol.size = new Vector2(newDistance, 3f);
                    dangerCol.transform.position = new Vector2(((tr.position.x + myBlockerPos.x) / 2f) - 0.16f, (tr.position.y + myBlockerPos.y) / 2f);
                }
            }
            //Left
            else if (direction == "W")
            {
                float newDistance = dangerDistance - 0.32f;
                if (newDistance != dangerCol.size.y)
                {
                    dangerCol.size = new Vector2(newDistance, 3f);
                    dangerCol.transform.position = new Vector2(((tr.position.x + myBlockerPos.x) / 2f) + 0.16f, (tr.position.y + myBlockerPos.y) / 2f);
                }
            }

            //If this is a moving object
            if (movingObject)
            {
                // A moving spewer's danger covers its whole track: across the track it spans
                // limit1 - limit2, so limits 1.28 and -1.28 give 2.56 centred at 0. For N and S it
                // also grows 0.64 along the flame; for E and W its x is shifted by 0.64.
                if (direction == "N" || direction == "S")
                {
                    danger.GetComponent<BoxCollider2D>().size = new Vector2(limit1 - limit2, danger.GetComponent<BoxCollider2D>().size.y + 0.64f);
                    danger.GetComponent<BoxCollider2D>().transform.position = new Vector2((limit1 + limit2) / 2f, danger.GetComponent<BoxCollider2D>().transform.position.y);
                }
                else
                {
                    danger.GetComponent<BoxCollider2D>().size = new Vector2(danger.GetComponent<BoxCollider2D>().size.x, limit1 - limit2);
                    danger.GetComponent<BoxCollider2D>().transform.position = new Vector2(danger.GetComponent<BoxCollider2D>().transform.position.x + 0.64f, (limit1 + limit2) / 2f);
                }
                // Remembers the danger and its position so ObjectUpdate can hold it there while
                // the spewer slides; the pathing box copies the same size and place.
                movingDanger = danger;
                movingDangerPos = danger.transform.position;
                if (gc.streamingWorld)
                {
                    //nothing
                }
                else
                {
                    pathingHelper.GetComponent<BoxCollider2D>().size = movingDanger.GetComponent<BoxCollider2D>().size;
                    pathingHelper.GetComponent<BoxCollider2D>().transform.position = movingDanger.GetComponent<BoxCollider2D>().transform.position;
                }
            }

            // Shifts this object's own collider down slightly; FindColliderSize puts the offset
            // back to zero once the spewer moves.
            objectCollider.offset = new Vector2(0, -0.06f);
            danger.curPosition = danger.tr.position;

            // Only a static danger is refreshed through the spawner's post-load coroutine and
            // marked noFlee.
            if (!movingObject)
            {
                UpdateDanger();
                danger.noFlee = true;
            }
        }
    }

    /// <summary>
    /// Triggering the trap starts the spewing phase at once and, for a static spewer, switches it
    /// into the moving mode set up by BecomeMovingObject.
    /// </summary>
    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);
        //If the fire spewer is either static or moving, turn it on
        StartSpewing();
        //If this is a static fire spewer, turn it into a moving fire spewer here
        if(!movingObject)
        {
            BecomeMovingObject();
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    /// <summary>
    /// Client side of the StartMoving message that MyCollision sends: the first time it arrives
    /// while clientCanStartMoving is false, the spewer jumps to firstTrackPosition and ObjectUpdate
    /// starts running. noMoreObjectActions is cleared after every call, so any block it gives lasts
    /// for one call only.
    /// </summary>
    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        if(noMoreObjectActions == false && myAction == "StartMoving" && !clientCanStartMoving)
        {
            clientCanStartMoving = true;
            tr.position = firstTrackPosition;
        }
        noMoreObjectActions = false;
    }

    /// <summary>
    /// Converts to a moving object: no longer static, its collider becomes a trigger and it moves
    /// to layer 23. A spewer facing N heads E, S heads W, E heads N and W heads S; then the
    /// collider is sized for that heading and physics is switched on.
    /// </summary>
    public void BecomeMovingObject()
    {
        movingObject = true;
        interactable = false;
        go.isStatic = false;
        objectCollider.isTrigger = true;
        go.layer = 23;//MovingObject
        noBrokenSprite = true;
        //Getting assigned a movement direction
        if (direction == "N")
        {
            movementDirection = "E";
        }
        else if (direction == "S")
        {
            movementDirection = "W";
        }
        else if (direction == "E")
        {
            movementDirection = "N";
        }
        else if (direction == "W")
        {
            movementDirection = "S";
        }
        FindColliderSize();
        SimulateRb(true, true);
    }

    /// <summary>
    /// Sets rePath on every agent in gc.agentList whose pathing value is 1.
    /// </summary>
    public void ChangePathing()
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            if (gc.agentList[i].pathing == 1)
            {
                gc.agentList[i].pathfindingAI.rePath = true;
            }
        }
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
    }

    public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
    {
        base.ObjectCollideWall(collidingObject, isTrigger);
    }

    /// <summary>
    /// Reverses a moving spewer's heading. A null argument means ObjectUpdate found a track limit
    /// crossed; a real object that is not on the floor also reverses it; agents never do.
    /// </summary>
    public void MyCollision(PlayfieldObject collidingObject)
    {
        bool switchDirection = false;
        //For tracked object collision
        if (collidingObject == null)
        {
            switchDirection = true;
        }
        else if (collidingObject.CompareTag("ObjectReal"))
        {
            ObjectReal realObject = (ObjectReal)collidingObject;
            if(realObject.notRealObject == false && realObject.OnFloor == false)
            {
                switchDirection = true;
            }
        }
        else if (collidingObject.CompareTag("Agent"))
        {
            Agent agent = (Agent)collidingObject;
            bool objectAgent = agent.objectAgent;
            //I'll just not allow them to interact here for now.
        }

        if(switchDirection)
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
            // In multiplayer the server sends a sync point only when the new heading is N or E,
            // the leg that runs from limit2 toward limit1, so once per round trip; clients that
            // have not started moving snap to it.
            if(gc.serverPlayer && gc.multiplayerMode)
            {
                if(movementDirection == "N" || movementDirection == "E")
                {
                    firstTrackPosition = tr.position;
                    gc.playerAgent.objectMult.ObjectAction(objectNetID, "StartMoving");
                }
            }
        }
    }

    /// <summary>
    /// Resizes this object's collider for the current heading: 0.32 by 0.28 heading N, 0.32 by 0.64
    /// heading S, and 0.64 by 0.24 for E, W or an empty heading, each with zero offset.
    /// </summary>
    public void FindColliderSize()
    {
        //For vertical fire spewers
        if (movementDirection == "N")
        {
            objectCollider.size = new Vector2(0.32f, 0.28f);
            objectCollider.offset = new Vector2(0, 0);
        }
        else if (movementDirection == "S")
        {
            objectCollider.size = new Vector2(0.32f, 0.64f);
            objectCollider.offset = new Vector2(0, 0);
        }
        //For horizonal fire spewers
        else
        {
            objectCollider.size = new Vector2(0.64f, 0.24f);
            objectCollider.offset = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// Only a single hit of at least damageThreshold (15) destroys it: a hit of 14 leaves it
    /// standing, a hit of 15 destroys it.
    /// </summary>
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
            DestroyMe(damagerObject);
    }

    /// <summary>
    /// Runs once, guarded by destroying: stops the fire sound, frees any agents the danger was
    /// holding by clearing their forced stop and forced run, then lets the base destroy the object
    /// and turns physics off.
    /// </summary>
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        if (destroying == false)
        {
            gc.audioHandler.Fade(this, "FireSpewerFire");
            if (dangerHelper.danger != null)
            {
                List<GameObject> dynamicColliders = dangerHelper.danger.colliderList;
                for (int i = 0; i < dynamicColliders.Count; i++)
                {
                    GameObject go = dynamicColliders[i];
                    if (go != null)
                    {
                        if (go.CompareTag("AgentSprite"))
                        {
                            Agent myAgent = go.GetComponent<ObjectSprite>().agent;
                            myAgent.SetTempDontMove(false);
                            myAgent.SetTempRun(false);
                        }
                    }
                }
            }
            base.DestroyMe(damagerObject);
            SimulateRb(false, true);
        }
    }

    /// <summary>
    /// Hands the helper's danger to the spawner's UpdateDangerAfterLoad coroutine, run on this
    /// object.
    /// </summary>
    void UpdateDanger()
    {
        StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(dangerHelper.danger));
    }

    /// <summary>
    /// Keeps the fire sound going only while bullets keep coming. Each new bullet zeroes the timer
    /// before the wait, since a coroutine runs up to its first yield when started; with bullets
    /// every 0.05 s a checking coroutine sees at most about 0.05, so only the one from the last
    /// bullet finds more than 0.1 and fades the sound.
    /// </summary>
    public IEnumerator StartedFire(Bullet myBullet)
    {
        timeSinceLastFlamethrowerFire = 0;
        yield return new WaitForSeconds(0.15f);
        if (timeSinceLastFlamethrowerFire > 0.1f)
        {
            gc.audioHandler.Fade(this, "FireSpewerFire");
        }
    }

    /// <summary>
    /// Decides whether an agent standing in the danger must be held still. Only non-player or
    /// out-of-control agents that stop for danger and are not ghosts qualify. After
    /// SetMustStopAgentHelperPos places the agent's helper, the agent must be on one side of the
    /// flame line at curPosition with its helper on the other side, and more than 0.96 from the
    /// line.
    /// </summary>
    public bool MustStop(Agent myAgent)
    {
        if(myAgent.isPlayer == 0 || myAgent.outOfControl)
        {
            if (myAgent.dontStopForDanger == false && myAgent.ghost == false)
            {
                SetMustStopAgentHelperPos(myAgent, direction);
                Vector3 agentHelperPos = myAgent.agentHelperTr.position;
                Vector3 agentPos = myAgent.tr.position;
                if(direction == "N" || direction == "S")
                {
                    // Facing N or S the flame runs along x = curPosition.x: with the line at 5, an
                    // agent at 3.9 whose helper is at 5.5 is 1.1 away and must stop, while an
                    // agent at 4.5 is only 0.5 away and is not held.
                    if(agentHelperPos.x > curPosition.x && agentPos.x < curPosition.x)
                    {
                        if (curPosition.x - agentPos.x > 0.96f)
                        {
                            return true;
                        }
                    }
                    else if(agentHelperPos.x < curPosition.x && agentPos.x > curPosition.x)
                    {
                        if (agentPos.x - curPosition.x > 0.96f)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (agentHelperPos.y > curPosition.y && agentPos.y < curPosition.y)
                    {
                        if (curPosition.y - agentPos.y > 0.96f)
                        {
                            return true;
                        }
                    }
                    else if (agentHelperPos.y < curPosition.y && agentPos.y > curPosition.y)
                    {
                        if (agentPos.y - curPosition.y > 0.96f)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Enters state 1 with both bullet and sweep countdowns at zero, so the first bullet and the
    /// first sweep happen on the next ObjectUpdate. Clients restart the timer but leave state
    /// itself to the server.
    /// </summary>
    public void StartSpewing()
    {
        timeToNextstate = state1Time;
        timeSinceLastBullet = 0f;
        timeSinceLastPathChange = 0f;
        if(gc.serverPlayer)
        {
            state = 1;
        }
    }

    /// <summary>
    /// Flips functional through MakeFunctional or MakeNonFunctional.
    /// </summary>
    public void ToggleFunctional()
    {
        if(functional)
        {
            MakeNonFunctional(null);
        }
        else
        {
            MakeFunctional();
        }
    }

    public override void MakeFunctional()
    {
        base.MakeFunctional();
        // SwitchOn runs only if functional is still false after the base call, so it happens on a
        // real change.
        if(functional == false)
        {
            functional = true;
            SwitchOn();
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        if(functional)
        {
            functional = false;
            SwitchOff();
        }
    }

    /// <summary>
    /// Silences the fire and, on the server, releases every agent the danger holds before
    /// destroying the danger.
    /// </summary>
    public void SwitchOff()
    {
        gc.audioHandler.Fade(this, "FireSpewerFire");
        if(gc.serverPlayer)
        {
            if(dangerHelper.danger != null)
            {
                List<GameObject> dynamicColliders = dangerHelper.danger.colliderList;
                for (int i = 0; i < dynamicColliders.Count; i++)
                {
                    GameObject go = dynamicColliders[i];
                    if (go != null)
                    {
                        if (go.CompareTag("AgentSprite"))
                        {
                            Agent myAgent = go.GetComponent<ObjectSprite>().agent;
                            myAgent.SetTempDontMove(false);
                            myAgent.SetTempRun(false);
                        }
                    }
                }
                dangerHelper.danger.DestroyMe(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the danger through SetupDanger, logging instead of throwing on failure.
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

    public override void SimulateRb(bool isSimulated, bool changeStatus)
    {
        // changeStatus records the requested value in simulatedRb, which ObjectUpdate checks for
        // moving spewers. Whatever is requested, both bodies stay off and asleep while the object
        // is inactive, destroying or destroyed, and are switched on otherwise.
        if(changeStatus)
        {
            simulatedRb = isSimulated;
        }
        if(activeObject == false || destroying == true || destroyed == true)
        {
            rb.simulated = false;
            objectSprite.rb.simulated = false;
            rb.Sleep();
            objectSprite.rb.Sleep();
        }
        else
        {
            rb.simulated = true;
            objectSprite.rb.simulated = true;
        }
    }

    /// <summary>
    /// Per-frame driver. Runs on the server, or on a client once clientCanStartMoving is set, and
    /// only while the spewer is functional and not being destroyed. Phase 0 counts down only while
    /// activeObject, phase 1 fires and sweeps, and a moving spewer is then slid along its track.
    /// </summary>
    public override void ObjectUpdate()
    {
        if(gc.serverPlayer || clientCanStartMoving)
        {
            //If this object can go off and it is functional
            if (destroyed == false && destroying == false && functional)
            {
                //If we are currently on the first state
                if (state == 0)
                {
                    if (activeObject)
                        timeToNextstate -= Time.deltaTime;
                    //Don't let agents move at the very start
                    if (gc.serverPlayer && timeToNextstate <= state0Time - 0.2f && agentsCanMove == false && movingObject == false)
                    {
                        // Static spewer on the server: once 0.2 s of the idle phase has passed
                        // (with state0Time 2 the timer has reached 1.8), agents inside the danger
                        // are freed and told to run; agentsCanMove stops this repeating until
                        // state 1 clears it.
                        List<GameObject> dynamicColliders = dangerHelper.danger.colliderList;
                        for (int i = 0; i < dynamicColliders.Count; i++)
                        {
                            GameObject colliderObject = dynamicColliders[i];
                            if (colliderObject != null)
                            {
                                if (colliderObject.CompareTag("AgentSprite"))
                                {
                                    Agent myAgent = colliderObject.GetComponent<ObjectSprite>().agent;
                                    myAgent.SetTempDontMove(false);
                                    myAgent.SetTempRun(true);
                                }
                            }
                        }
                        agentsCanMove = true;
                    }
                    //Start checking for agents and putting into dontFollow if they are standing near it
                    if (timeToNextstate < 0.5f && gc.serverPlayer && movingObject == false)
                    {
                        // In the last 0.5 s before firing, agents in the danger re-path, and those
                        // MustStop picks are held in place.
                        List<GameObject> dynamicColliders = dangerHelper.danger.colliderList;
                        for (int i = 0; i < dynamicColliders.Count; i++)
                        {
                            GameObject colliderObject = dynamicColliders[i];
                            if (colliderObject != null)
                            {
                                if (colliderObject.CompareTag("AgentSprite"))
                                {
                                    Agent myAgent = colliderObject.GetComponent<ObjectSprite>().agent;
                                    myAgent.pathfindingAI.rePath = true;
                                    if (MustStop(myAgent))
                                    {
                                        myAgent.SetTempDontMove(true);
                                    }
                                }
                            }
                        }
                    }
                    if (timeToNextstate <= 0)
                        StartSpewing();
                }
                //If we are currently on the second state
                else if (state == 1)
                {
                    // The spewing timer counts down every frame, even when activeObject is false,
                    // unlike the idle timer.
                    timeToNextstate -= Time.deltaTime;
                    timeSinceLastBullet -= Time.deltaTime;
                    timeSinceLastPathChange -= Time.deltaTime;
                    //This makes sure the bullets aren't spawning every frame (very fast agentlisely) and it adds in a slight delay between the fire spewing and its actual end position. VERY important
                    if(timeSinceLastBullet <= 0)
                    {
                        // Spawns one fire bullet at the spewer, turned to the same angle StartLate
                        // gives the object, and restarts the sound; StartedFire decides when to
                        // fade it.
                        timeSinceLastBullet = 0.05f;
                        Bullet myBullet = gc.spawnerMain.SpawnBullet(tr.position, bulletStatus.Fire, this);
                        float rotateAmount = 0;
                        //Rotates flamethrower appropriately
                        if (direction == "N")
                        {
                            rotateAmount = 0;
                        }
                        else if (direction == "S")
                        {
                            rotateAmount = 180;
                        }
                        else if (direction == "E")
                        {
                            rotateAmount = 270;
                        }
                        else if (direction == "W")
                        {
                            rotateAmount = 90;
                        }
                        myBullet.tr.rotation = Quaternion.Euler(0, 0, rotateAmount);
                        gc.audioHandler.Play(this, "FireSpewerFire");
                        StartCoroutine(StartedFire(myBullet));
                    }

                    if (gc.serverPlayer)
                    {
                        if (timeSinceLastPathChange <= 0)
                        {
                            //Start checking for agents and putting into dontFollow if they are standing near it
                            timeSinceLastPathChange = 0.2f;
                            //If this has been destroyed clear out all dontFollow, but don't let this happen every frame
                            if(dangerHelper != null)
                            {
                                // Every 0.2 s the server holds agents in the flame that MustStop
                                // picks and clears agentsCanMove, so the next idle phase releases
                                // them again.
                                List<GameObject> dynamicColliders = dangerHelper.danger.colliderList;
                                for (int i = 0; i < dynamicColliders.Count; i++)
                                {
                                    GameObject colliderObject = dynamicColliders[i];
                                    if (colliderObject != null)
                                    {
                                        if (colliderObject.CompareTag("AgentSprite"))
                                        {
                                            Agent myAgent = colliderObject.GetComponent<ObjectSprite>().agent;
                                            if (MustStop(myAgent))
                                            {
                                                myAgent.SetTempDontMove(true);
                                            }
                                        }
                                    }
                                }
                            }
                            agentsCanMove = false;
                        }

                        //There's a slight delay between the first gameobject being destroyed and actually turning off in order to ensure no glitches
                        if (timeToNextstate <= 0)
                        {
                            // End of spewing: back to idle with the full state0Time. Only the
                            // server makes this change.
                            timeToNextstate = state0Time;
                            if(gc.serverPlayer)
                                state = 0;
                        }
                    }
                }

                //Makes every flamethrower not quick fire after a while. This prevents an exploit
                if(timeSinceLastFlamethrowerFire < 5)
                    timeSinceLastFlamethrowerFire += Time.deltaTime;

                // The timeSinceLastFlamethrowerFire increment above stops near 5 so it cannot grow
                // without bound. Moving spewers slide only after gc.loadComplete, turning physics
                // back on if it was off.
                if(movingObject && gc.loadComplete)
                {
                    if(!simulatedRb)
                    {
                        SimulateRb(true, true);
                    }
                    Vector2 myMove = new Vector2(0, 0);
                    //HORRIBLY UGLY CODE START
                    switch (movementDirection)
                    {
                        // Translate runs in Space.Self, so local right depends on rotation: facing
                        // N it is world +x, S world -x, W world +y, E world -y. Each case picks
                        // the sign that moves the spewer along movementDirection in world space,
                        // and calls MyCollision(null) once it has passed limit1 heading N or E, or
                        // limit2 heading S or W.
                        case "N":
                            if (direction == "W")
                            {
                                myMove += Vector2.right;
                                if (tr.position.y > limit1)
                                {
                                    MyCollision(null);
                                }
                            }
                            else
                            {
                                myMove -= Vector2.right;
                                if (tr.position.y > limit1)
                                {
                                    MyCollision(null);
                                }
                            }
                            break;
                        case "S":
                            if (direction == "W")
                            {
                                myMove -= Vector2.right;
                                if (tr.position.y < limit2)
                                {
                                    MyCollision(null);
                                }
                            }
                            else
                            {
                                myMove += Vector2.right;
                                if (tr.position.y < limit2)
                                {
                                    MyCollision(null);
                                }
                            }
                            break;
                        case "E":
                            if (direction == "N") //to the left of the playfield
                            {
                                myMove += Vector2.right;
                                if (tr.position.x > limit1)
                                {
                                    MyCollision(null);
                                }
                            }
                            else // to the right of the playfield
                            {
                                myMove -= Vector2.right;
                                if (tr.position.x > limit1)
                                {
                                    MyCollision(null);
                                }
                            }
                            break;
                        case "W":
                            if (direction == "N")
                            {
                                myMove -= Vector2.right;
                                if (tr.position.x < limit2)
                                {
                                    MyCollision(null);
                                }
                            }
                            else
                            {
                                myMove += Vector2.right;
                                if (tr.position.x < limit2)
                                {
                                    MyCollision(null);
                                }
                            }
                            break;
                    }
                    //HORRIBLY UGLY CODE END
                    tr.Translate(myMove * Time.deltaTime * 3f * 1, Space.Self);
                    // Moves 3 units per second, then sets z to -2 plus y/1000, so z follows y: y =
                    // 5 gives z = -1.995.
                    tr.position = new Vector3(tr.position.x, tr.position.y, -2f + tr.position.y * 100 / 100000f);
                    // The danger and the pathing box are put back at their recorded spot every
                    // frame, keeping both fixed over the whole track while the spewer slides.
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
}
