/*
 * Runs a wall-mounted screen that can span several tiles. It picks an end or middle sprite from
 * neighbouring screens and flickers between two frames. StartLate waits for loading, then sets the
 * sprite pair (probing neighbours on the server, reading the starting sprite name on clients) and
 * lets one screen claim isFirstAnimator and the ambient sound. A static countdown is shared by all
 * screens: AnimationSequence lets only one screen per frame lower it, and ObjectLateUpdate clears
 * that flag for the next frame, so every functional screen switches frame together. Breaking a
 * screen stops its sound and sends seated agents in its chunk wandering.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovieScreen : ObjectReal
{
    /// <summary>
    /// Set by SetVars and cleared by RevertAllVars; ObjectUpdate runs the flicker only while this
    /// is true.
    /// </summary>
    public bool doAnimate;

    /// <summary>
    /// Sprite ID shown on frame 1, while animateSpriteID2 is shown on frame 0. Both stay at 0 until
    /// a sprite is chosen.
    /// </summary>
    public int animateSpriteID;

    public int animateSpriteID2;

    /// <summary>
    /// True for the screen that claimed the role in StartLate and started the ambient sound.
    /// </summary>
    public bool isFirstAnimator;

    /// <summary>
    /// Shared by all screens and reset to 0.1 seconds at each frame switch.
    /// </summary>
    public static float movieScreenAnimationCountdown;

    /// <summary>
    /// Set by the first screen to count down in a frame and cleared in ObjectLateUpdate, so the
    /// countdown drops once per frame however many screens update.
    /// </summary>
    public static bool movieScreenAnimationCountedDown;

    private int animationFrame;

    public void SetVars()
    {
        this.shiftTowardWalls = true;
        this.faceAwayFromWalls = true;
        this.shiftAmountEW = 0.4f;
        this.shiftAmountN = 0.68f;
        this.shiftAmountS = 0.12f;
        this.interactable = false;
        this.noLight = true;
        this.damageAccumulates = false;
        this.fireProof = true;
        this.noInterest = true;
        this.attachedToWall = true;
        this.cantMakeFollowersAttack = true;
        this.mouseable = false;
        this.bulletsCanPass = true;
        this.meleeCanPass = true;
        this.noWreckage = true;
        this.objectCollider.enabled = false;
        this.noInterest = true;
        // Any single hit of 30 or more destroys the screen, because damage does not accumulate.
        this.damageThreshold = 30;
        this.hasUpdate = true;
        this.hasLateUpdate = true;
        this.animates = true;
        this.doAnimate = true;
        this.isMovieScreen = true;
        this.powerBoxShutDown = true;
        this.ambientAudio = "MovieScreen";
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Cleared here and turned back on by SetVars when the object is reused.
        this.doAnimate = false;
        this.animateSpriteID = 0;
        this.animateSpriteID2 = 0;
        this.isFirstAnimator = false;
    }

    protected override void Awake()
    {
        base.Awake();
        this.SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.SetVars();
    }

    protected override void Start()
    {
        base.Start();
        base.StartCoroutine(this.StartLate());
    }

    private IEnumerator StartLate()
    {
        if (gc.streamingWorld)
        {
            while (!gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
            {
                yield return null;
            }
        }
        else
        {
            // Non-streaming levels wait for the startedSetupMore flag, so the neighbour probe runs
            // only after that setup stage has begun.
            while (!gc.loadLevel.startedSetupMore)
            {
                yield return null;
            }
        }
        // Only the server probes neighbours; clients derive the sprite IDs from
        // startingObjectSprite.
        if (gc.serverPlayer)
        {
            this.SetMovieScreenSprite();
        }
        else
        {
            this.SetMovieScreenSpriteClient();
        }
        // If no screen in objectRealList already has isFirstAnimator, this one takes it and starts
        // the ambient audio. Screens that reach this check later find the claim taken.
        bool flag = true;
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            if (gc.objectRealList[i].isMovieScreen && gc.objectRealList[i] && ((MovieScreen)gc.objectRealList[i]).isFirstAnimator)
            {
                flag = false;
                break;
            }
        }
        if (flag)
        {
            this.isFirstAnimator = true;
            base.StartCoroutine(this.WaitToStartAmbientAudio());
        }
        yield break;
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // The functional check makes the body run once; later calls do nothing here.
        if (this.functional)
        {
            this.functional = false;
            gc.audioHandler.StopSoundsOnDeath(this);
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent agent = gc.agentList[i];
                // Agents from the same starting chunk whose default goal is Sit get WanderFar
                // instead.
                if (agent.startingChunk == this.startingChunk && agent.defaultGoalCode == goalType.Sit)
                {
                    agent.SetDefaultGoal("WanderFar");
                }
            }
        }
    }

    /// <summary>
    /// Waits for the chunk, or for the later startedSetupMore4 stage, and then probes neighbours
    /// through SetMovieScreenSprite.
    /// </summary>
    private IEnumerator SetMovieScreenDelay()
    {
        if (gc.streamingWorld)
        {
            while (!gc.streamingWorldController.StreamingLoaded(this.startingChunk, this.startingChunkReal))
            {
                yield return null;
            }
        }
        else
        {
            while (!gc.loadLevel.startedSetupMore4)
            {
                yield return null;
            }
        }
        this.SetMovieScreenSprite();
        yield break;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= (float)this.damageThreshold)
        {
            this.DestroyMe(damagerObject);
        }
    }

    /// <summary>
    /// Looks one tile (0.64) to each side for another MovieScreen sprite. The checks run in order:
    /// east and west neighbours give the middle EW sprite, north and south neighbours give the
    /// middle NS sprite, and then a lone east, west, north or south neighbour gives the matching
    /// end. Example: with only a screen at x + 0.64, this is the west end, MovieScreenEWEndW. With
    /// no neighbour, the sprite and IDs stay as they were.
    /// </summary>
    public void SetMovieScreenSprite()
    {
        if (gc.tileInfo.IsOverlappingObjectSprite(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectRealSprite", "MovieScreen") && gc.tileInfo.IsOverlappingObjectSprite(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectRealSprite", "MovieScreen"))
        {
            // A tile with east, west and north neighbours takes this branch, because EW is tested
            // first.
            this.SetObjectSprite("MovieScreenEW");
            if (!gc.streamingWorld)
            {
                this.objectCollider.offset = new Vector2(0f, 0.02f);
                // Horizontal pieces use a thin 0.64 by 0.12 collider; the vertical pieces below
                // are 0.36 wide.
                this.objectCollider.size = new Vector2(0.64f, 0.12f);
            }
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenEW");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenEW2");
        }
        else if (gc.tileInfo.IsOverlappingObjectSprite(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectRealSprite", "MovieScreen") && gc.tileInfo.IsOverlappingObjectSprite(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectRealSprite", "MovieScreen"))
        {
            this.SetObjectSprite("MovieScreenNS");
            if (!gc.streamingWorld)
            {
                this.objectCollider.offset = new Vector2(0f, 0f);
                this.objectCollider.size = new Vector2(0.36f, 0.64f);
            }
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenNS");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenNS2");
        }
        else if (gc.tileInfo.IsOverlappingObjectSprite(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectRealSprite", "MovieScreen"))
        {
            this.SetObjectSprite("MovieScreenEWEndW");
            if (!gc.streamingWorld)
            {
                this.objectCollider.offset = new Vector2(0f, 0.02f);
                this.objectCollider.size = new Vector2(0.64f, 0.12f);
            }
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenEWEndW");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenEWEndW2");
        }
        else if (gc.tileInfo.IsOverlappingObjectSprite(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectRealSprite", "MovieScreen"))
        {
            this.SetObjectSprite("MovieScreenEWEndE");
            if (!gc.streamingWorld)
            {
                this.objectCollider.offset = new Vector2(0f, 0.02f);
                this.objectCollider.size = new Vector2(0.64f, 0.12f);
            }
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenEWEndE");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenEWEndE2");
        }
        else if (gc.tileInfo.IsOverlappingObjectSprite(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectRealSprite", "MovieScreen"))
        {
            this.SetObjectSprite("MovieScreenNSEndS");
            if (!gc.streamingWorld)
            {
                this.objectCollider.offset = new Vector2(0f, 0.12f);
                this.objectCollider.size = new Vector2(0.36f, 0.32f);
            }
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenNSEndS");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenNSEndS2");
        }
        else if (gc.tileInfo.IsOverlappingObjectSprite(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectRealSprite", "MovieScreen"))
        {
            this.SetObjectSprite("MovieScreenNSEndN");
            if (!gc.streamingWorld)
            {
                this.objectCollider.offset = new Vector2(0f, -0.1f);
                this.objectCollider.size = new Vector2(0.36f, 0.36f);
            }
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenNSEndN");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenNSEndN2");
        }
        // On non-streaming levels the chosen collider becomes the starting one.
        if (!gc.streamingWorld)
        {
            this.startingBoxColliderOffset = this.objectCollider.offset;
            this.startingBoxColliderSize = this.objectCollider.size;
        }
    }

    /// <summary>
    /// Maps startingObjectSprite to the same frame pairs the server would pick. Any other name
    /// leaves the IDs untouched.
    /// </summary>
    public void SetMovieScreenSpriteClient()
    {
        if (this.startingObjectSprite == "MovieScreenEW")
        {
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenEW");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenEW2");
        }
        else if (this.startingObjectSprite == "MovieScreenNS")
        {
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenNS");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenNS2");
        }
        else if (this.startingObjectSprite == "MovieScreenEWEndW")
        {
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenEWEndW");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenEWEndW2");
        }
        else if (this.startingObjectSprite == "MovieScreenEWEndE")
        {
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenEWEndE");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenEWEndE2");
        }
        else if (this.startingObjectSprite == "MovieScreenNSEndS")
        {
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenNSEndS");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenNSEndS2");
        }
        else if (this.startingObjectSprite == "MovieScreenNSEndN")
        {
            this.animateSpriteID = this.spr.GetSpriteIdByName("MovieScreenNSEndN");
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("MovieScreenNSEndN2");
        }
    }

    /// <summary>
    /// Empty override, so the base DestroyMe3 steps do not run for screens.
    /// </summary>
    public override void DestroyMe3()
    {
    }

    /// <summary>
    /// Counts down only for a screen that is active, on camera, in its original place, has spawned
    /// its shadow and is not being destroyed, and only for the first such screen in each frame. At
    /// 60 frames per second, the 0.1 second countdown lasts about six frames before every screen
    /// switches.
    /// </summary>
    public void AnimationSequence()
    {
        if (!this.destroying && this.activeObject && !this.notInOriginalLocation && this.spawnedShadow && this.onCamera && !MovieScreen.movieScreenAnimationCountedDown)
        {
            MovieScreen.movieScreenAnimationCountdown -= Time.deltaTime;
            MovieScreen.movieScreenAnimationCountedDown = true;
            if (MovieScreen.movieScreenAnimationCountdown <= 0f)
            {
                // A non-functional caller always selects frame 0.
                if (this.animationFrame == 0 && this.functional)
                {
                    this.animationFrame = 1;
                }
                else
                {
                    this.animationFrame = 0;
                }
                MovieScreen.movieScreenAnimationCountdown = 0.1f;
                List<ObjectReal> list = gc.objectRealList;
                for (int i = 0; i < list.Count; i++)
                {
                    ObjectReal objectReal = list[i];
                    // Broken screens are skipped and keep whichever sprite they last showed.
                    if (objectReal.isMovieScreen && objectReal.functional)
                    {
                        MovieScreen movieScreen = (MovieScreen)objectReal;
                        // Every functional screen shows animateSpriteID on frame 1 and
                        // animateSpriteID2 on frame 0, all at once.
                        if (this.animationFrame == 1)
                        {
                            objectReal.ChangeSpriteByID(movieScreen.animateSpriteID);
                        }
                        else
                        {
                            objectReal.ChangeSpriteByID(movieScreen.animateSpriteID2);
                        }
                    }
                }
            }
        }
    }

    public override void ObjectUpdate()
    {
        if (this.doAnimate)
        {
            this.AnimationSequence();
        }
    }

    public override void ObjectLateUpdate()
    {
        base.ObjectLateUpdate();
        // Cleared after all updates, so one screen can count down again on the next frame.
        MovieScreen.movieScreenAnimationCountedDown = false;
    }
}
