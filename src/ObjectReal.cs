/*
 * Manages placed world objects as a PlayfieldObject subclass. It handles their registration in the
 * shared lists on gc, their persistent state, their collisions, damage and destruction, and their
 * save and load in the streaming world. Awake registers the object, takes an ID and snapshots its
 * collider, layer and tag baselines. Start then joins the per-frame lists picked by its flags,
 * sets lighting, shader, shadow and tile flags, and on clients applies the state held on ora.
 * RevertAllVars, RecycleAwake and RecycleStart run in that order to reuse a pooled instance.
 * Physics callbacks, ObjectAction strings and button presses all end in virtual hooks that
 * subclasses override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Pathfinding;
/// <summary>
/// Base for interactive world objects. Subclasses fill the empty virtual hooks (ObjectCollide,
/// DamagedObject, DestroyMe3, Trap, ObjectUpdate and others). This class keeps registration, damage
/// bookkeeping, destruction, shadows, trap and switch linking, and streaming persistence.
/// </summary>
public class ObjectReal : PlayfieldObject
{
    //base
    public int objectRealID = 0;
    /// <summary>
    /// Key into gc.chestDic, given out in Start only when the object carries an InvDatabase. It
    /// stays 0 for objects without one, so 0 alone does not show that an object is a chest.
    /// </summary>
    public int chestID = 0;
    public bool streamingModified = false;//was the object moved by the player and then leave the loaded chunks
    public bool streamingChunkLoaded = false;//did moved objects get loaded back in?
    //direction
    public string direction
    {
        // Nothing is kept in this class: each read converts the int in ora.direction to a string
        // and each write converts back. The string form and ora.direction therefore cannot
        // disagree, but every access pays for a conversion.
        get
        {
            return ora.convertIntToDirection(ora.direction);
        }
        set
        {
            ora.direction = ora.convertDirectionToInt(value);
        }
    }
    /// <summary>
    /// Used by RemoveMe in the streaming world as the key into gc.poolsScene.objectRealPoolDic,
    /// which picks the pool this object is reset into.
    /// </summary>
    public string prefabName;
    /// <summary>
    /// This field and the hitbox, layer and tag baselines below are captured once in Awake from the
    /// prefab state. RevertAllVars copies them back, so a reused object gets its prefab geometry
    /// again even after DestroyMe2 or a client's Start changed it.
    /// </summary>
    public Vector2 originalBoxColliderSize;
    public Vector2 originalBoxColliderOffset;
    public bool originalBoxColliderActive;
    public Vector2 originalSpriteBoxColliderSize;
    public Vector2 originalSpriteBoxColliderOffset;
    public bool originalSpriteBoxColliderActive;
    public Vector3 originalObjectSpritePosition;
    public int originalLayer;
    public string originalTag;
    public int originalSpriteLayer;
    public string originalSpriteTag;
    //spawning
    public bool fireDoesntDestroy = false;
    /// <summary>
    /// Plain spawn option; RevertAllVars clears it along with the other spawning flags except
    /// hasHitbox.
    /// </summary>
    public bool fireDoesntDamage = false;
    /// <summary>
    /// When true, Start skips gc.spawnerMain.SetLighting entirely for this object.
    /// </summary>
    public bool removeClientVersion = false;
    /// <summary>
    /// Read in the client branches of Damage. When true, the client does not call DestroyMe on its
    /// own prediction, even once its tally reaches damageThreshold.
    /// </summary>
    public bool dontDestroyImmediateOnClient = false;
    /// <summary>
    /// Lets a client run DamagedObject locally right after sending its damage command, so the hook
    /// is not left to the server alone.
    /// </summary>
    public bool damageImmediateOnClient = false;
    public bool canStartFireInObject = false;
    /// <summary>
    /// Set in Awake when a BoxCollider2D sits on the first child. RevertAllVars leaves it as it is,
    /// matching objectHitbox, which also survives a reset.
    /// </summary>
    public bool hasHitbox = false;
    public bool setInitialActiveness = false;
    //update
    public bool needsObjectCollideStay = false;
    /// <summary>
    /// hasUpdate and hasLateUpdate are read only in Start to add the object to
    /// gc.objectRealListUpdate or gc.objectRealListLateUpdate. Setting them after Start has no
    /// effect until the next Start, and RemoveMe takes the object out of both lists.
    /// </summary>
    public bool hasUpdate = false;
    public bool hasLateUpdate = false;
    //state
    public bool beingAttacked;
    public bool destroyingDisappear;
    public bool needsParticleStoppingPoint;
    public Vector3 particleStoppingPoint;
    public bool destroyedSimpleObject;
    public bool objectWall;
    public bool noDestroyEffects;
    /// <summary>
    /// Only when true does CollisionEnter pass wall contacts to ObjectCollideWall and other-object
    /// sprite contacts to ObjectCollide.
    /// </summary>
    public bool movingObject;
    public bool objectBeingThrown;
    public bool electronic;
    public bool canChargeRobot;
    public bool canExplosiveStimulate;
    public bool usable;
    public bool plantable;
    public bool destroyableForQuest;
    /// <summary>
    /// Changes several paths. Start spawns no shadow for floor objects and, on the server, removes
    /// one placed on a hole, conveyor belt or water tile. The collision methods ignore agents that
    /// jumped or have DontTriggerFloorHazards. AdjustZ puts the object on the Floors sorting layer.
    /// </summary>
    public bool OnFloor;
    public bool OnFloorCanCommandWalk;
    public bool noInterest;
    public bool noWreckage;
    public bool noShadow;
    public bool faceAwayFromWalls;
    public bool faceAwayFromWallsFlipEW;
    public bool shiftTowardWalls;
    public bool shiftTowardWallsExclusive;
    /// <summary>
    /// Used by SpawnShadow: when true and direction is not S, the direction letter goes into the
    /// custom shadow sprite name.
    /// </summary>
    public bool fourDirection;
    public bool destroyIfBetweenWalls;
    public bool needsHitBox;
    /// <summary>
    /// Start adds the object to gc.objectRealListAnimatedSprite. SpawnShadow then builds the custom
    /// shadow name from objectName instead of the current sprite name.
    /// </summary>
    public bool animates;
    public bool startedFlashing;
    public string chestType;
    public bool lookedInChest;
    public bool noBrokenSprite;
    public bool noDestroySound;
    public bool noDamageSound;
    public bool noDamageNoise;
    public string specialDestroySound;
    public string specialDamageSound;
    public string specialDestroySoundAddition;
    public bool allowedToSteal;
    public bool attachedToWall;
    public bool pickUppable;
    /// <summary>
    /// Saved as disappearedList by SaveWorldData and restored by LoadWorldData. Any true value also
    /// makes CheckSaveWorldData record the object.
    /// </summary>
    public bool notInOriginalLocation;
    public Agent tossedBy;
    public bool customShadow;
    public bool customShadowLate;
    public bool tookTreasure;
    /// <summary>
    /// One of the conditions that makes CheckSaveWorldData push this object to
    /// gc.saveLoadStreaming.
    /// </summary>
    public bool modifiedChestStreaming;
    /// <summary>
    /// Set at the end of SpawnShadow even when no shadow was made, for example when noShadow is on
    /// or the object was destroyed.
    /// </summary>
    public bool spawnedShadow;
    public bool activeObjectRogueVision;
    public bool aimAtObject;
    public bool attractAutoAim;
    public bool dontAttractMelee;
    public bool objectSpriteNotActive;
    /// <summary>
    /// When true, all six physics callbacks in this class drop their events. CollisionEnter,
    /// CollisionStay and CollisionExit then run only if some other code calls them directly.
    /// </summary>
    public bool usingObjectColliderChild;
    public bool alwaysVisibleRogueVision;
    public bool dangerousAttackable;
    public bool damageOnTouch;
    public bool chargeSpecialDestroy;
    public bool tempCanOwnCheck;
    public bool simulatedRb;
    public bool isMovieScreen;
    public bool powerBoxShutDown;
    public bool onShadowLayer;
    public bool onPrisonEdge;
    public bool breakForAthleteQuest;
    public bool noMetallicSound;
    public bool noOwnCheck;
    public bool failedUseObject;
    public bool wasSwitch;
    public bool hackExploding;
    /// <summary>
    /// Set at the top of Start and cleared by RevertAllVars. RecycleStart2 checks it so Start runs
    /// once per life, while DoStart ignores it.
    /// </summary>
    public bool didStart;
    public bool isDoor;
    public bool isWindow;
    public bool vendingMachine;
    public int fireDamage;
    /// <summary>
    /// Latched true at the start of DestroyMe2 and not cleared there, so both DestroyMe overloads
    /// do nothing after the first call. SaveWorldData stores this flag, not destroyed, as the
    /// destroyed state. SetObjectSprite, Say, SpawnShadow and TrapOperate also check it.
    /// </summary>
    public bool destroying;
    /// <summary>
    /// True for exactly one frame while the JustDamaged coroutine is suspended.
    /// </summary>
    public bool justDamaged;
    public bool collidersDontDisappear;
    public bool collidersDontDisappearActiveObject;
    public Agent usedQuestObject;
    public Quest destroyForQuest;
    public Quest useForQuest;
    public bool noStrikesIfDestroyed;
    public bool noStrikesIfHit;
    /// <summary>
    /// Stops a client from predicting destruction in Damage. The server path still hands the damage
    /// to DamagedObject as usual.
    /// </summary>
    public bool cantBeDestroyed;
    public bool strikeOnHit;
    /// <summary>
    /// One-shot marker: Start adds the object to gc.poolsScene.streamingChunkObjectRealList and
    /// then clears it.
    /// </summary>
    public bool spawningStreamingObjectReal;
    public int chestMoneyTier;
    /// <summary>
    /// Persisted by SaveWorldData and LoadWorldData. Any true value makes CheckSaveWorldData record
    /// the object.
    /// </summary>
    public bool playerAdded;
    /// <summary>
    /// Copied onto each item that DestroyMe2 spills, as that item's containerExplosion.
    /// </summary>
    public Explosion damagerExplosion;
    public ParticleEffect attachedParticleEffect;
    /// <summary>
    /// Not assigned in this class, but it decides credit. Clients send damage commands only when it
    /// is the local player or an NPC mind-controlled by gc.playerAgent. DestroyMe2 uses it for
    /// quest tallies and the Destruction2 stat.
    /// </summary>
    public Agent lastHitByAgent;
    /// <summary>
    /// Found in Start and disabled there. PlayAnim enables it for each played state and StopAnim,
    /// also called by DestroyMe2, disables it again.
    /// </summary>
    public Animator animator;
    public bool hasAnimator;
    public tk2dSpriteAnimator tk2dAnimator;
    public tk2dSprite objectShadow;
    public tk2dSprite objectShadowCustom;
    /// <summary>
    /// Agent linked to this object. The server sets it in SpawnObjectAgent or
    /// SpawnObjectAgentAtStart, while a client resolves it from objectAgentID in Start.
    /// </summary>
    public Agent objectAgent;
    public bool hasObjectAgent;
    public PlayfieldObject dangerHelper;
    public PlayfieldObject pathingHelper;
    /// <summary>
    /// ObjectRealOnCamera returns false whenever this is false. RevertAllVars and RecycleAwake both
    /// clear it.
    /// </summary>
    public bool activeObject;
    public ParticleSystem myParticleSystem;
    public tk2dSprite attachmentImage;
    public Light2D.LightSprite lightSprite;
    public string itemObjectStatusEffect;
    public Agent agentHiding;
    public Agent fireAgent;
    /// <summary>
    /// Tile under tr.position, fetched in Awake and again in RecycleAwake. Start marks it solid and
    /// SetTileOwner2 writes the owner into it, so these writes land on the tile where it was
    /// fetched, not where the object later moves.
    /// </summary>
    public TileData curTileData;
    public Material objectShadowMaterial;
    public Material objectShadowCustomMaterial;
    public string objectType;
    public string colliderSize;
    /// <summary>
    /// Display name read from gc.nameDB in Start. In the streaming world it survives RevertAllVars,
    /// and Start keeps an already filled name.
    /// </summary>
    public string objectRealRealName;
    /// <summary>
    /// Same name split over two lines; see ChangeObjectRealName. Start sets it to null.
    /// </summary>
    public string objectRealRealName2;
    public int mult_ID;
    /// <summary>
    /// The BoxCollider2D on the root object, read in Awake.
    /// </summary>
    public BoxCollider2D objectCollider;
    /// <summary>
    /// BoxCollider2D on the first child, or null when there is no child or no collider on it.
    /// </summary>
    public BoxCollider2D objectHitbox;
    /// <summary>
    /// Collider on the optional child named ExtraCollider. RevertAllVars disables it and
    /// AddExtraColliderWallS enables it after a south shift.
    /// </summary>
    public BoxCollider2D extraCollider;
    /// <summary>
    /// Renderer that RevertAllVars re-enables. Awake takes it from the hitbox object or from the
    /// hitbox's first child.
    /// </summary>
    public MeshRenderer objectMeshRenderer;
    //Date
    public Vector2 startingBoxColliderSize
    {
        // These persistent properties all forward to ora. The vector, NetworkInstanceId,
        // damageTotal and startingObjectSprite setters write through ora's Network-prefixed
        // members, while the plain bool and int properties assign ora's fields directly.
        get
        {
            return ora.startingBoxColliderSize;
        }
        set
        {
            ora.NetworkstartingBoxColliderSize = value;
        }
    }
    public Vector2 startingBoxColliderOffset
    {
        get
        {
            return ora.startingBoxColliderOffset;
        }
        set
        {
            ora.NetworkstartingBoxColliderOffset = value;
        }
    }
    public Vector2 startingSpriteBoxColliderSize
    {
        get
        {
            return ora.startingSpriteBoxColliderSize;
        }
        set
        {
            ora.NetworkstartingSpriteBoxColliderSize = value;
        }
    }
    public Vector2 startingSpriteBoxColliderOffset
    {
        get
        {
            return ora.startingSpriteBoxColliderOffset;
        }
        set
        {
            ora.NetworkstartingSpriteBoxColliderOffset = value;
        }
    }
    /// <summary>
    /// ora keeps only a Vector2, so z is dropped on write and reads back as 0. Start gives its own
    /// z of -0.000001 when it applies this position to the sprite on clients.
    /// </summary>
    public Vector3 startingObjectSpritePosition
    {
        get
        {
            return (Vector3)ora.startingObjectSpritePosition;
        }
        set
        {
            ora.NetworkstartingObjectSpritePosition = (Vector2)value;
        }
    }
    /// <summary>
    /// Final destroyed state held on ora, separate from the local destroying latch. LoadWorldData
    /// sets both, and Start uses this one to choose the client wreckage and extras paths.
    /// </summary>
    public bool destroyed
    {
        get
        {
            return ora.destroyed;
        }
        set
        {
            ora.destroyed = value;
        }
    }
    public bool cantMakeFollowersAttack
    {
        get
        {
            return ora.cantMakeFollowersAttack;
        }
        set
        {
            ora.cantMakeFollowersAttack = value;
        }
    }
    public int damageThreshold
    {
        get
        {
            return ora.damageThreshold;
        }
        set
        {
            ora.damageThreshold = value;
        }
    }
    /// <summary>
    /// Running damage total used when damageAccumulates is true. Only the server adds to it in
    /// Damage, and SaveWorldData truncates it to an int.
    /// </summary>
    public float damageTotal
    {
        get
        {
            return ora.damageTotal;
        }
        set
        {
            ora.NetworkdamageTotal = value;
        }
    }
    /// <summary>
    /// Clients resolve this id with ClientScene.FindLocalObject in Start. NetworkInstanceId.Invalid
    /// means no linked agent and is the reset value.
    /// </summary>
    public NetworkInstanceId objectAgentID
    {
        get
        {
            return ora.objectAgentID;
        }
        set
        {
            ora.NetworkobjectAgentID = value;
        }
    }
    /// <summary>
    /// Defaults to true: Awake sets it and RevertAllVars restores it. It chooses between per-hit
    /// and cumulative handling in Damage.
    /// </summary>
    public bool damageAccumulates
    {
        get
        {
            return ora.damageAccumulates;
        }
        set
        {
            ora.damageAccumulates = value;
        }
    }
    public bool fireProof
    {
        get
        {
            return ora.fireProof;
        }
        set
        {
            ora.fireProof = value;
        }
    }
    public string startingObjectSprite
    {
        get
        {
            return ora.startingObjectSprite;
        }
        set
        {
            ora.NetworkstartingObjectSprite = value;
        }
    }
    /// <summary>
    /// Default is NetworkInstanceId.Invalid, which RevertAllVars restores.
    /// </summary>
    public NetworkInstanceId trapSwitch
    {
        get
        {
            return ora.trapSwitch;
        }
        set
        {
            ora.NetworktrapSwitch = value;
        }
    }
    public int prisonObject
    {
        get
        {
            return ora.prisonObject;
        }
        set
        {
            ora.prisonObject = value;
        }
    }
    public bool noLight
    {
        get
        {
            return ora.noLight;
        }
        set
        {
            ora.noLight = value;
        }
    }
    /// <summary>
    /// Written to curTileData by SetTileOwner2. It is also handed to spilled items whose InvItem
    /// allows a starting owner.
    /// </summary>
    public int owner
    {
        get
        {
            return ora.owner;
        }
        set
        {
            ora.owner = value;
        }
    }
    public bool usedObject
    {
        get
        {
            return ora.usedObject;
        }
        set
        {
            ora.usedObject = value;
        }
    }
    public bool questChest
    {
        get
        {
            return ora.questChest;
        }
        set
        {
            ora.questChest = value;
        }
    }
    /// <summary>
    /// Set by ShiftTowardWalls when it moves the object for a wall to the south.
    /// AddExtraColliderWallS enables extraCollider only while it is true.
    /// </summary>
    public bool shiftedS
    {
        get
        {
            return ora.shiftedS;
        }
        set
        {
            ora.shiftedS = value;
        }
    }
    /// <summary>
    /// Returns a pooled object to its defaults before reuse. Each ora-backed property is written
    /// only when it differs from its default, so an already-default value is not reassigned; the
    /// plain fields are reset unconditionally. Defaults are not all zero: damageAccumulates and
    /// canSpill become true, the shift amounts 99, maxCount 999999 and noiseHitVol 1.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        objectRealID = 0;
        chestID = 0;
        streamingModified = false;
        streamingChunkLoaded = false;
        if (direction != "")
        {
            // The empty string is passed through ora.convertDirectionToInt like any other
            // direction value.
            direction = "";
        }
        if (startingBoxColliderSize != Vector2.zero)
        {
            startingBoxColliderSize = Vector2.zero;
        }
        if (startingBoxColliderOffset != Vector2.zero)
        {
            startingBoxColliderOffset = Vector2.zero;
        }
        if (startingSpriteBoxColliderSize != Vector2.zero)
        {
            startingSpriteBoxColliderSize = Vector2.zero;
        }
        if (startingSpriteBoxColliderOffset != Vector2.zero)
        {
            startingSpriteBoxColliderOffset = Vector2.zero;
        }
        if (startingObjectSpritePosition != Vector3.zero)
        {
            startingObjectSpritePosition = Vector3.zero;
        }
        if (destroyed)
        {
            destroyed = false;
        }
        if (cantMakeFollowersAttack == true)
        {
            cantMakeFollowersAttack = false;
        }
        if (damageThreshold != 0)
        {
            damageThreshold = 0;
        }
        if (damageTotal != 0)
        {
            damageTotal = 0;
        }
        if (objectAgentID != NetworkInstanceId.Invalid)
        {
            // The "no agent" value is NetworkInstanceId.Invalid, not a zero id, so the check
            // compares against Invalid.
            objectAgentID = NetworkInstanceId.Invalid;
        }
        if (damageAccumulates != true)
        {
            // True is the default here, matching the value Awake sets.
            damageAccumulates = true;
        }
        if (fireProof == true)
        {
            fireProof = false;
        }
        if (startingObjectSprite != "")
        {
            startingObjectSprite = "";
        }
        if (trapSwitch != NetworkInstanceId.Invalid)
        {
            trapSwitch = NetworkInstanceId.Invalid;
        }
        if (prisonObject != 0)
        {
            prisonObject = 0;
        }
        if (noLight == true)
        {
            noLight = false;
        }
        if (owner != 0)
        {
            owner = 0;
        }
        if (usedObject == true)
        {
            usedObject = false;
        }
        if (questChest == true)
        {
            questChest = false;
        }
        if (shiftedS == true)
        {
            shiftedS = false;
        }
        fireDoesntDestroy = false;
        fireDoesntDamage = false;
        removeClientVersion = false;
        dontDestroyImmediateOnClient = false;
        damageImmediateOnClient = false;
        canStartFireInObject = false;
        setInitialActiveness = false;
        needsObjectCollideStay = false;
        hasUpdate = false;
        hasLateUpdate = false;
        beingAttacked = false;
        destroyingDisappear = false;
        needsParticleStoppingPoint = false;
        particleStoppingPoint = Vector3.zero;
        destroyedSimpleObject = false;
        objectWall = false;
        noDestroyEffects = false;
        movingObject = false;
        objectBeingThrown = false;
        electronic = false;
        canChargeRobot = false;
        canExplosiveStimulate = false;
        canSpill = true;
        usable = false;
        plantable = false;
        destroyableForQuest = false;
        OnFloor = false;
        OnFloorCanCommandWalk = false;
        noInterest = false;
        noWreckage = false;
        noShadow = false;
        faceAwayFromWalls = false;
        faceAwayFromWallsFlipEW = false;
        shiftTowardWalls = false;
        shiftTowardWallsExclusive = false;
        fourDirection = false;
        // 99 marks "not set". ShiftTowardWalls and ShiftTowardWallsExclusive swap it for 0.24,
        // -0.16 and 0.12 on first use, so a subclass that wants its own offsets must set them
        // before shifting.
        shiftAmountN = 99;
        shiftAmountS = 99;
        shiftAmountEW = 99;
        destroyIfBetweenWalls = false;
        needsHitBox = false;
        animates = false;
        maxCount = 999999;
        startedFlashing = false;
        chestType = "";
        lookedInChest = false;
        noBrokenSprite = false;
        noDestroySound = false;
        noDamageSound = false;
        noDamageNoise = false;
        specialDestroySound = "";
        specialDamageSound = "";
        specialDestroySoundAddition = "";
        allowedToSteal = false;
        attachedToWall = false;
        pickUppable = false;
        notInOriginalLocation = false;
        tossedBy = null;
        customShadow = false;
        customShadowLate = false;
        tookTreasure = false;
        modifiedChestStreaming = false;
        spawnedShadow = false;
        activeObjectRogueVision = false;
        aimAtObject = false;
        attractAutoAim = false;
        dontAttractMelee = false;
        objectSpriteNotActive = false;
        usingObjectColliderChild = false;
        alwaysVisibleRogueVision = false;
        dangerousAttackable = false;
        damageOnTouch = false;
        chargeSpecialDestroy = false;
        tempCanOwnCheck = false;
        simulatedRb = false;
        isMovieScreen = false;
        noiseHitVol = 1;
        powerBoxShutDown = false;
        onShadowLayer = false;
        onPrisonEdge = false;
        breakForAthleteQuest = false;
        noMetallicSound = false;
        noOwnCheck = false;
        failedUseObject = false;
        wasSwitch = false;
        hackExploding = false;
        // Cleared so that RecycleStart2 runs Start again for the next life.
        didStart = false;
        fireDamage = 0;
        destroying = false;
        justDamaged = false;
        collidersDontDisappear = false;
        collidersDontDisappearActiveObject = false;
        usedQuestObject = null;
        destroyForQuest = null;
        useForQuest = null;
        noStrikesIfDestroyed = false;
        noStrikesIfHit = false;
        cantBeDestroyed = false;
        strikeOnHit = false;
        spawningStreamingObjectReal = false;
        chestMoneyTier = 0;
        playerAdded = false;
        damagerExplosion = null;
        attachedParticleEffect = null;
        lastHitByAgent = null;
        animator = null;
        hasAnimator = false;
        tk2dAnimator = null;
        objectAgent = null;
        hasObjectAgent = false;
        activeObject = false;
        myParticleSystem = null;
        itemObjectStatusEffect = "";
        agentHiding = null;
        fireAgent = null;
        curTileData = null;
        objectType = "";
        colliderSize = "";
        // In the streaming world the display name survives the reset. Start then keeps it because
        // it looks up a new name only when objectRealRealName is empty.
        if (gc.streamingWorld == false)
        {
            objectRealRealName = "";
        }
        objectRealRealName2 = "";
        extraSprites.Clear();
        mult_ID = 0;
        // Restores the layer and tag captured in Awake, which undoes the layer 1 that DestroyMe2
        // assigns.
        go.layer = originalLayer;
        tag = originalTag;
        // Collider sizes, offsets and enabled states go back to the Awake snapshot. Each block is
        // skipped when that collider was never found.
        if (objectCollider != null)
        {
            objectCollider.size = originalBoxColliderSize;
            objectCollider.offset = originalBoxColliderOffset;
            objectCollider.enabled = originalBoxColliderActive;
        }
        if (objectHitbox != null)
        {
            objectHitbox.size = originalSpriteBoxColliderSize;
            objectHitbox.offset = originalSpriteBoxColliderOffset;
            objectHitbox.enabled = originalSpriteBoxColliderActive;
            objectHitbox.gameObject.layer = originalSpriteLayer;
            objectHitbox.tag = originalSpriteTag;
        }
        if (extraCollider != null)
        {
            // extraCollider always ends disabled. AddExtraColliderWallS turns it back on when the
            // object is shifted south again.
            extraCollider.enabled = false;
            extraCollider.gameObject.layer = originalLayer;
        }
        if (objectMeshRenderer != null)
        {
            objectMeshRenderer.enabled = true;
        }
        // The attached ObjectMultObject, found in Awake, is reset together with this object.
        if (objectMultObject != null)
        {
            objectMultObject.RevertAllVars();
        }
        // Clears the collision window and the trap lists from the previous life. FindTraps must
        // run again to rebuild potentialTraps and potentialTrapTypes.
        AgentCollisions.Clear();
        potentialTraps.Clear();
        potentialTrapTypes.Clear();
        if (tr.localScale != Vector3.one)
        {
            tr.localScale = Vector3.one;
        }
        if (spr != null)
        {
            // spr.scale is reset only in the streaming world; the transform scale above is reset
            // in every mode.
            if (gc.streamingWorld && spr.scale != Vector3.one)
            {
                spr.scale = Vector3.one;
            }
        }
        if (rb != null)
        {
            // Re-enables physics simulation on rb if it exists.
            rb.simulated = true;
        }
    }
    /// <summary>
    /// Runs once per instance. It takes the next ID and registers in gc.objectRealList and
    /// gc.objectRealListWithDestroyed, skipping that while
    /// gc.loadLevel.settingUpInitialStreamingObjects is true. It then finds the colliders and
    /// snapshots their baselines for RevertAllVars. isObjectReal, damageAccumulates, interactable
    /// and functional start true.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // IDs count up from gc.objectRealCount. For example, the third object created reads 2 and
        // leaves the counter at 3.
        objectRealID = gc.objectRealCount;
        gc.objectRealCount++;
        if (gc.loadLevel.settingUpInitialStreamingObjects == false)
        {
            gc.objectRealList.Add(this);
            gc.objectRealListWithDestroyed.Add(this);
        }
        isObjectReal = true;
        damageAccumulates = true;
        interactable = true;
        functional = true;
        objectCollider = GetComponent<BoxCollider2D>();
        // ExtraCollider is an optional child found by name, and a missing child leaves
        // extraCollider null.
        Transform myTransform = tr.Find("ExtraCollider");
        if (myTransform != null)
        {
            extraCollider = myTransform.GetComponent<BoxCollider2D>();
        }
        try
        {
            // GetChild(0) throws when the object has no children. The empty catch then leaves
            // objectHitbox null, and the later hitbox uses in this class check for null.
            objectHitbox = transform.GetChild(0).GetComponent<BoxCollider2D>();
        }
        catch
        {
        }
        originalLayer = go.layer;
        originalTag = tag;
        if (objectCollider != null)
        {
            originalBoxColliderSize = objectCollider.size;
            originalBoxColliderOffset = objectCollider.offset;
            originalBoxColliderActive = objectCollider.enabled;
        }
        if (objectHitbox != null)
        {
            hasHitbox = true;
            try
            {
                // Takes the MeshRenderer from the hitbox object when it carries a tk2dSprite,
                // otherwise from the hitbox's own first child. If that child is missing, the catch
                // keeps the renderer already read from the hitbox, which may be null.
                objectMeshRenderer = objectHitbox.GetComponent<MeshRenderer>();
                if (objectHitbox.GetComponent<tk2dSprite>() == null)
                {
                    objectMeshRenderer = objectHitbox.transform.GetChild(0).GetComponent<MeshRenderer>();
                }
            }
            catch
            {

            }
            originalSpriteBoxColliderSize = objectHitbox.size;
            originalSpriteBoxColliderOffset = objectHitbox.offset;
            originalSpriteBoxColliderActive = objectHitbox.enabled;
            originalSpriteLayer = objectHitbox.gameObject.layer;
            originalSpriteTag = objectHitbox.tag;
        }
        objectMultObject = base.GetComponent<ObjectMultObject>();
        playfieldObjectReal = this;
        // The tile is read from the position at Awake time. Anything that moves the object before
        // Start still writes Start's tile flags to this tile.
        curTileData = gc.tileInfo.GetTileData(tr.position);
    }
    /// <summary>
    /// Reuse counterpart of Awake. It always registers in both lists, takes a fresh ID and re-reads
    /// the tile for the new position, but does not re-capture collider baselines, so the Awake
    /// snapshot stays in force. It also cascades RecycleAwake to the sprite and the inventory.
    /// </summary>
    public override void RecycleAwake()
    {
        base.RecycleAwake();
        objectRealID = gc.objectRealCount;
        gc.objectRealCount++;
        gc.objectRealList.Add(this);
        gc.objectRealListWithDestroyed.Add(this);
        curTileData = gc.tileInfo.GetTileData(tr.position);
        activeObject = false;
        destroyed = false;
        setInitialActiveness = false;
        if (objectSprite != null)
        {
            objectSprite.RecycleAwake();
        }
        if (objectInvDatabase != null)
        {
            objectInvDatabase.RecycleAwake();
            objectInvDatabase.RecycleStart();
        }
    }
    public void RecycleStart()
    {
        // An inactive object schedules nothing, so it will not run Start through this path.
        if (go.activeSelf == true)
        {
            StartCoroutine(RecycleStart2());
        }
    }
    /// <summary>
    /// Waits one frame, then runs Start only if it has not run since the last RevertAllVars, and
    /// restarts the sprite with it.
    /// </summary>
    IEnumerator RecycleStart2()
    {
        yield return null;
        if (didStart == false)
        {
            Start();
            if (objectSprite != null)
            {
                objectSprite.RecycleStart();
            }
        }
    }
    /// <summary>
    /// Runs Start directly; unlike RecycleStart2 it does not check didStart.
    /// </summary>
    public void DoStart()
    {
        Start();
    }
    /// <summary>
    /// Second setup stage, once per life. It joins the per-frame lists chosen by hasUpdate,
    /// animates, hasLateUpdate and the presence of an Animator, and registers chests. It resolves
    /// display names and lighting, and schedules the shader refresh and the shadow. On a client it
    /// also applies the state recorded on ora: collider sizes, sprite, linked agent and destroyed
    /// state. Flags that choose list membership must be set before this runs.
    /// </summary>
    protected virtual void Start()
    {
        didStart = true;
        originalLocation = tr.position;
        curPosition = tr.position;
        // objectNetID is filled only in multiplayer and only when a NetworkIdentity is present,
        // and otherwise keeps whatever value it had.
        if (gc.multiplayerMode == true && GetComponent<NetworkIdentity>() != null)
        {
            objectNetID = GetComponent<NetworkIdentity>().netId;
        }
        playfieldObjectType = "ObjectReal";
        mainGUI = gc.mainGUI;
        worldSpaceGUI = gc.worldSpaceGUI;
        if (hasUpdate == true)
        {
            gc.objectRealListUpdate.Add(this);
        }
        if (animates == true)
        {
            gc.objectRealListAnimatedSprite.Add(this);
        }
        if (hasLateUpdate == true)
        {
            gc.objectRealListLateUpdate.Add(this);
        }
        // Animators start disabled. PlayAnim enables one per played state and StopAnim disables it
        // again.
        animator = GetComponent<Animator>();
        if (animator != null)
        {
            hasAnimator = true;
            animator.enabled = false;
            gc.objectRealListAnimator.Add(this);
        }
        if (objectSprite != null)
        {
            tk2dAnimator = objectSprite.GetComponent<tk2dSpriteAnimator>();
        }
        objectInvDatabase = gameObject.GetComponent<InvDatabase>();
        // Each chest takes the next chestCount as its key. The first chest gets ID 0 and leaves
        // chestCount at 1, and is added to both gc.chestDic and gc.chestList.
        if (objectInvDatabase != null)
        {
            chestID = gc.chestCount;
            gc.chestCount++;
            gc.chestDic.Add(chestID, this);
            gc.chestList.Add(this);
        }
        // Outside streaming the name is always looked up again. In streaming an existing name,
        // kept by RevertAllVars, is left alone.
        if (gc.streamingWorld == false || objectRealRealName == "")
        {
            objectRealRealName = gc.nameDB.GetName(objectName, "Object");
            description = gc.nameDB.GetName(objectName, "Description");
        }
        // Clears the second display name and both quest links. Anything that sets them has to do
        // so after Start has run.
        objectRealRealName2 = null;
        destroyForQuest = null;
        useForQuest = null;
        if (removeClientVersion == false)
        {
            // Lighting is skipped only for a streaming-world client that sees the object already
            // destroyed.
            if (gc.streamingWorld == false || gc.serverPlayer == true || destroyed == false)
            {
                gc.spawnerMain.SetLighting(this);
            }
        }
        // Both coroutines start only for live, active objects, because Unity cannot start a
        // coroutine on an inactive GameObject.
        if (spr != null)
        {
            if (destroyed == false)
            {
                if (go.activeSelf == true)
                {
                    StartCoroutine(RefreshShaderAtStart());
                }
            }
        }
        if (spr != null)
        {
            if (OnFloor == false)
            {
                if (destroyed == false)
                {
                    if (go.activeSelf == true)
                    {
                        StartCoroutine(SpawnShadow());
                    }
                }
            }
        }
        // Every started object marks its tile solid. notRealObject then swaps that for the
        // notRealObject flag below.
        curTileData.solidObject = true;
        if (OnFloor == true && gc.serverPlayer == true)
        {
            // A floor object on a hole, conveyor belt or water tile is removed by the server right
            // after it starts.
            if (curTileData.hole == true || curTileData.conveyorBelt == true || curTileData.water == true)
            {
                RemoveMe();
            }
        }
        if (notRealObject == true)
        {
            curTileData.solidObject = false;
            curTileData.notRealObject = true;
        }
        if (simpleObject == true)
        {
            // Simple objects are recorded by name and position in two parallel lists on
            // gc.tileInfo, on the server only.
            if (gc.serverPlayer == true)
            {
                gc.tileInfo.simpleObjects.Add(objectName);
                gc.tileInfo.simpleObjectPositions.Add(originalLocation);
            }
        }
        // The one-shot marker is consumed here, so a second Start would not add the object to the
        // list again.
        if (spawningStreamingObjectReal == true)
        {
            gc.poolsScene.streamingChunkObjectRealList.Add(this);
            spawningStreamingObjectReal = false;
        }
        // Client branch: it applies state that exists on ora rather than computing it locally.
        if (gc.serverPlayer == false)
        {
            if (objectCollider != null)
            {
                // A zero size counts as not set and keeps the prefab size, but offsets are applied
                // even when zero. For example, a stored offset of (0,0) still moves a collider
                // whose prefab offset was nonzero.
                if (startingBoxColliderSize != Vector2.zero)
                {
                    objectCollider.size = startingBoxColliderSize;
                }
                objectCollider.offset = startingBoxColliderOffset;
            }
            if (objectHitbox != null)
            {
                if (startingSpriteBoxColliderSize != Vector2.zero)
                {
                    objectHitbox.size = startingSpriteBoxColliderSize;
                }
                objectHitbox.offset = startingSpriteBoxColliderOffset;
            }
            if (objectSprite != null)
            {
                // Uses the same tiny negative z that AdjustZ gives the first child.
                objectSprite.transform.localPosition = new Vector3(startingObjectSpritePosition.x, startingObjectSpritePosition.y, -0.000001f);
            }
            // A client that starts an already-destroyed object removes its extras a frame or more
            // later through DestroyObjectExtrasLate.
            if (destroyed == true)
            {
                StartCoroutine(DestroyObjectExtrasLate());
            }
            if (startingObjectSprite != "" && startingObjectSprite != null)
            {
                if (destroyed == false)
                {
                    if (simpleObject == false)
                    {
                        SetObjectSprite(startingObjectSprite);
                    }
                }
            }
            if (objectAgentID != NetworkInstanceId.Invalid)
            {
                // Links the agent the server spawned for this object. Its collision is turned off
                // one frame later in SpawnObjectAgent2.
                GameObject myObject = ClientScene.FindLocalObject(objectAgentID);
                if (myObject != null)
                {
                    objectAgent = myObject.GetComponent<Agent>();
                    hasObjectAgent = true;
                    StartCoroutine(SpawnObjectAgent2(objectAgent));
                    objectAgent.assignedObjectReal = this;
                }
            }
            if (gc.challenges.Contains("RogueVision") == true)
            {
                // Under the RogueVision challenge, objects out of the player's 360-degree sight,
                // or destroyed, start with both lights off. Doors, windows and shelves are exempt.
                // The coroutines wait until the lights exist.
                if (gc.playerAgent.movement.HasLOSObject360(this) == false || destroyed == true)
                {
                    if (objectName != "Door" && objectName != "Window" && objectName != "Shelf")
                    {
                        StartCoroutine(TurnOffLightReal());
                        StartCoroutine(TurnOffLightTemp());
                    }
                }
            }
            // The pathfinding graph is updated right away only when loading already finished
            // early, or in HomeBase once pool setup is over.
            if (gc.loadCompleteEarly == true || (gc.levelType == "HomeBase" && gc.streamingWorldController.settingUpPools == false))
            {
                if (graphUpdateScene != null)
                {
                    if (graphUpdateScene.enabled == true)
                    {
                        graphUpdateScene.Apply();
                    }
                }
            }
            if (gc.streamingWorld == true && destroyed == true)
            {
                bool spawnWreckage = true;
                // Wreckage for a destroyed streaming object is spawned only the first time its
                // chunk spawns, so reloading the chunk does not stack piles.
                if (gc.streamingWorldController.curWorldChunk != null && gc.streamingWorldController.curWorldChunk.spawnedOnce == true)
                {
                    spawnWreckage = false;
                }
                if (spawnWreckage == true)
                {
                    gc.spawnerMain.SpawnWreckagePileObject(tr.position, objectName, false);
                }
            }
        }
        else if (gc.streamingWorld == true && destroyed == true)
        {
            StartCoroutine(DestroyObjectExtrasLate());
        }
        curPosition = tr.position;
        SpawnNewMapMarker();
    }
    IEnumerator TurnOffLightReal()
    {
        // Polls once per frame until lightReal exists, then turns it off.
        while (lightReal == null)
        {
            yield return null;
        }
        lightReal.gameObject.SetActive(false);
    }
    IEnumerator TurnOffLightTemp()
    {
        // Expects a child named LightFancy with a MeshRenderer under lightTemp.
        while (lightTemp == null)
        {
            yield return null;
        }
        lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = false;
    }
    /// <summary>
    /// Delays DestroyObjectExtras by at least one frame. In the streaming world it also waits until
    /// scattered objects have finished spawning.
    /// </summary>
    public IEnumerator DestroyObjectExtrasLate()
    {
        yield return null;
        if (gc.streamingWorld == true)
        {
            while (gc.streamingWorldController.spawningScatteredObjects == true)
            {
                yield return null;
            }
        }
        DestroyObjectExtras();
    }
    //Trigger and Collision Capabilities
    void OnCollisionEnter2D(Collision2D other)//AgentCollision
    {
        // Physics collisions pass isTrigger false, so subclass hooks can tell them from trigger
        // contacts.
        if (usingObjectColliderChild == false)
        {
            CollisionEnter(other.collider, false);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger contacts are ignored while a danger object is set; solid collisions are not.
        if (danger == null)
        {
            if (usingObjectColliderChild == false)
            {
                CollisionEnter(other, true);
            }
        }
    }
    /// <summary>
    /// Routes a contact by tag. Agents go to ObjectCollide behind the multiplayer ownership filter
    /// and a 0.05 s repeat window, and items go to it on the server only. For movingObject, walls
    /// go to ObjectCollideWall and other object sprites to ObjectCollide.
    /// </summary>
    public void CollisionEnter(Collider2D collider2D, bool isTrigger)
    {
        if (collider2D.CompareTag("Agent"))//enter test for agent
        {
            Agent agent = collider2D.GetComponent<Agent>();
            // In multiplayer each machine handles only agents it controls. A mind-controlled agent
            // counts only if its controller is local. Otherwise the server skips remote players
            // but handles NPCs, and a client handles only its local player.
            if (gc.multiplayerMode == true)
            {
                if (agent.oma.mindControlled == true)
                {
                    if (agent.mindControlAgent != null)
                    {
                        if (agent.mindControlAgent.localPlayer == false)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    if (gc.serverPlayer == true)
                    {
                        if (agent.isPlayer != 0 && agent.localPlayer == false)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (agent.localPlayer == false)
                        {
                            return;
                        }
                    }
                }
            }
            // An agent already in AgentCollisions is ignored, so one agent triggers ObjectCollide
            // at most once per 0.05 s even when both the collision and the trigger fire.
            if (AgentCollisions.Contains(agent) == false)
            {
                if (OnFloor == false)
                {
                    ObjectCollide(agent, isTrigger);
                    AgentCollisions.Add(agent);
                    StartCoroutine(AgentCollisionTimer(agent));
                }
                else
                {
                    // Floor objects ignore agents that have jumped or carry
                    // DontTriggerFloorHazards.
                    if ((agent.statusEffects.hasTrait("DontTriggerFloorHazards")) == false && agent.jumped == false)
                    {
                        ObjectCollide(agent, isTrigger);
                        AgentCollisions.Add(agent);
                        StartCoroutine(AgentCollisionTimer(agent));
                    }
                }
            }
        }
        else if (collider2D.CompareTag("ItemImage"))
        {
            // Item contacts are handled by the server alone, or in single player.
            if (gc.multiplayerMode == true && gc.serverPlayer == false)
            {
                return;
            }
            // The ItemImage collider sits on a child of the Item.
            Item item = collider2D.transform.parent.GetComponent<Item>();
            ObjectCollide(item, isTrigger);
        }
        else if (movingObject == true)
        {
            if (collider2D.CompareTag("Wall"))
            {
                ObjectCollideWall(collider2D.gameObject, isTrigger);
            }
            else if (collider2D.CompareTag("ObjectRealSprite"))
            {
                ObjectReal otherObject = null;
                // An ExtraSprite collider is one level deeper, so its ObjectReal is the
                // grandparent rather than the parent.
                if (collider2D.name.Contains("ExtraSprite"))
                {
                    otherObject = collider2D.transform.parent.transform.parent.GetComponent<ObjectReal>();
                }
                else
                {
                    otherObject = collider2D.transform.parent.GetComponent<ObjectReal>();
                }
                if (gc.multiplayerMode == true && gc.serverPlayer == false)
                {
                    return;
                }
                // Skips contacts between this object and its own sprite collider.
                if (otherObject != this)
                {
                    ObjectCollide(otherObject, isTrigger);
                }
            }
        }
    }
    /// <summary>
    /// Ends the repeat window: the agent can trigger ObjectCollide again 0.05 s after its last
    /// accepted contact.
    /// </summary>
    IEnumerator AgentCollisionTimer(Agent myAgent)
    {
        yield return new WaitForSeconds(0.05f);
        AgentCollisions.Remove(myAgent);
    }
    void OnCollisionStay2D(Collision2D other)//AgentCollision
    {
        // Stay and Exit callbacks do nothing unless needsObjectCollideStay is set.
        if (needsObjectCollideStay == true)
        {
            if (usingObjectColliderChild == false)
            {
                CollisionStay(other.collider, false);
            }
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (needsObjectCollideStay == true)
        {
            if (danger == null)
            {
                if (usingObjectColliderChild == false)
                {
                    CollisionStay(other, true);
                }
            }
        }
    }
    /// <summary>
    /// Only agents are handled, with the floor-hazard filter but without the multiplayer filter or
    /// repeat window that CollisionEnter applies.
    /// </summary>
    public void CollisionStay(Collider2D collider2D, bool isTrigger)
    {
        if (collider2D.CompareTag("Agent"))
        {
            Agent agent = collider2D.GetComponent<Agent>();
            if (OnFloor == false)
            {
                ObjectCollideStay(agent, isTrigger);
            }
            else
            {
                if ((agent.statusEffects.hasTrait("DontTriggerFloorHazards")) == false && agent.jumped == false)
                {
                    ObjectCollideStay(agent, isTrigger);
                }
            }
        }
    }
    void OnCollisionExit2D(Collision2D other)//AgentCollision
    {
        if (needsObjectCollideStay == true)
        {
            if (usingObjectColliderChild == false)
            {
                CollisionExit(other.collider, false);
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (needsObjectCollideStay == true)
        {
            if (danger == null)
            {
                if (usingObjectColliderChild == false)
                {
                    CollisionExit(other, true);
                }
            }
        }
    }
    /// <summary>
    /// Mirrors CollisionStay: agents only, with the same floor-hazard filter.
    /// </summary>
    public void CollisionExit(Collider2D collider2D, bool isTrigger)
    {
        if (collider2D.CompareTag("Agent"))
        {
            Agent agent = collider2D.GetComponent<Agent>();
            if (OnFloor == false)
            {
                ObjectExit(agent, isTrigger);
            }
            else
            {
                if ((agent.statusEffects.hasTrait("DontTriggerFloorHazards")) == false && agent.jumped == false)
                {
                    ObjectExit(agent, isTrigger);
                }
            }
        }
    }
    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        // By default no item can be used on an ObjectReal; subclasses override this.
        return false;
    }
	/// <summary>
	/// Empty hook. It receives agents, items and other ObjectReals from CollisionEnter.
	/// </summary>
	public virtual void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
	}
	public virtual void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
	}
	public virtual void ObjectExit(PlayfieldObject collidingObject, bool isTrigger)
	{
	}
    /// <summary>
    /// Empty hook. It receives wall GameObjects, but only for movingObject.
    /// </summary>
    public virtual void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
    {
    }
    /// <summary>
    /// Empty hook that TrapOperate calls on each chosen trap.
    /// </summary>
    public virtual void Trap(Agent myAgent)
    {
    }
    /// <summary>
    /// Runs the base handling first, then maps the action string to a method. Every branch except
    /// CollectPart also sets noMoreObjectActions.
    /// </summary>
    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        if (myAction == "MakeNonFunctional")
        {
            MakeNonFunctional(null);
            noMoreObjectActions = true;
        }
        else if (myAction == "MakeFunctional")
        {
            MakeFunctional();
            noMoreObjectActions = true;
        }
        else if (myAction == "LaptopHack")
        {
            LaptopHack(causerAgent);
            noMoreObjectActions = true;
        }
        else if (myAction == "HackingToolHack")
        {
            HackingToolHack(causerAgent);
            noMoreObjectActions = true;
        }
        else if (myAction == "HackExplode")
        {
            HackExplode(causerAgent);
            noMoreObjectActions = true;
        }
        else if (myAction == "CollectPart")
        {
            CollectPart();
        }
    }
    public void LaptopHack(Agent agent)
    {
        // Only the server applies effects; a client forwards the same action by objectNetID
        // instead.
        if (agent.gc.serverPlayer == true)
        {
            if (agent.oma.superSpecialAbility == false)
            {
				// The whole effect is skipped for agents with superSpecialAbility or
				// HackingMakesNoSound, and in oneTimeVersion.
				if (agent.statusEffects.hasTrait("HackingMakesNoSound") == false)
				{
					if (agent.gc.oneTimeVersion == false)
					{
						if (agent.statusEffects.hasTrait("OperateSecretly") == false)
						{
							StartCoroutine(HackOwnCheck());
						}
						// Half of hacks on average are noisy. They spawn a noise, sound, particle,
						// state indicator and an ownership check.
						if (agent.gc.percentChance(50))
						{
							gc.spawnerMain.SpawnNoise(tr.position, 1, agent, "Normal", agent);
							gc.audioHandler.Play(this, "Hack");
							SpawnParticleEffect("Hack", tr.position);
							gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
							gc.OwnCheck(agent, go, "Normal");
						}
					}
				}
            }
        }
        else
        {
            agent.objectMult.ObjectAction(objectNetID, "LaptopHack");
        }
    }
    public void HackingToolHack(Agent agent)
    {
        // Unlike LaptopHack there is no noise roll, only the ownership check, and it is skipped
        // for OperateSecretly.
        if (agent.gc.serverPlayer == true)
        {
            if (agent.statusEffects.hasTrait("OperateSecretly") == false)
            {
                StartCoroutine(HackOwnCheck());
            }
        }
        else
        {
            agent.objectMult.ObjectAction(objectNetID, "HackingToolHack");
        }
    }
    public virtual void CollectPart()
    {
        // The sound plays on every machine. The server disables the object and shows the pickup
        // text, while a client clears functional locally and forwards CollectPart.
        gc.audioHandler.Play(interactingAgent, "SelectItem");
        if (gc.serverPlayer == true)
        {
            MakeNonFunctional(interactingAgent);
            gc.spawnerMain.SpawnStatusText(interactingAgent, "ItemPickup", "ShipPart", "Interface");
        }
        else
        {
            functional = false;
            interactingAgent.objectMult.ObjectAction(objectNetID, "CollectPart");
        }
    }
    public virtual bool CollectedPart()
    {
        // Always false here; subclasses report a collected part so that CanCollectAlienPart stops
        // offering it.
        return false;
    }
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        // Remembers the interacting agent's InvDatabase for use by later interaction code.
        playerInvDatabase = agent.GetComponent<InvDatabase>();
    }
    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        playerInvDatabase = agent.GetComponent<InvDatabase>();
    }
    public override void Damage(PlayfieldObject damagerObject)
    {
        // Treated as a local hit (fromClient false).
        Damage(damagerObject, false);
    }
    /// <summary>
    /// FindDamage returns 9999 to mean no damage applies, and then nothing further runs. With
    /// damageAccumulates false each hit is judged alone against damageThreshold. Otherwise the
    /// server adds to damageTotal and passes the running total to DamagedObject. With fromClient
    /// true, neither path reports or predicts again; only the simple-object mirroring and the flash
    /// run.
    /// </summary>
    public override void Damage(PlayfieldObject damagerObject, bool fromClient)
    {
        base.Damage(damagerObject, fromClient);
        int damageAmount = FindDamage(damagerObject, false, fromClient);
        if (damageAmount != 9999)
        {
            // Simple objects are mirrored by position: the server calls the Rpc variant and a
            // client calls the Cmd variant.
            if (simpleObject == true && gc.multiplayerMode == true)
            {
                if (gc.serverPlayer == true)
                {
                    gc.playerAgent.objectMult.CallRpcDamageSimpleObject((Vector2)tr.position, damageAmount);
                }
                else
                {
                    gc.playerAgent.objectMult.CallCmdDamageSimpleObject((Vector2)tr.position, damageAmount);
                }
            }
            if (damageAccumulates == false && fromClient == false)
            {
                if (gc.serverPlayer == true)
                {
                    // Non-accumulating: the server hands DamagedObject the single hit, not a
                    // total.
                    DamagedObject(damagerObject, damageAmount);
                }
                // A client acts only when the last hitter is its local player or an NPC
                // mind-controlled by gc.playerAgent. The NPC case uses the NPC-specific command.
                if (gc.serverPlayer == false && lastHitByAgent != null)
                {
                    if (lastHitByAgent.localPlayer == true || lastHitByAgent.mindControlAgent == gc.playerAgent)
                    {
                        if (lastHitByAgent.localPlayer == true)
                        {
                            lastHitByAgent.objectMult.CallCmdDamageObject(objectNetID, damageAmount);
                        }
                        else
                        {
                            gc.playerAgent.objectMult.CallCmdDamageObjectNPC(lastHitByAgent.objectNetID, objectNetID, damageAmount);
                        }
                        if (damageImmediateOnClient == true)
                        {
                            DamagedObject(damagerObject, damageAmount);
                        }
                        // Client prediction for non-accumulating objects: a single hit of at least
                        // damageThreshold destroys locally. For example, a threshold of 20 and a
                        // hit of 25.
                        if (damageAmount >= damageThreshold && dontDestroyImmediateOnClient == false && cantBeDestroyed == false)
                        {
                            DestroyMe();
                        }
                    }
                }
            }
            else
            {
                if (damageAmount > 0)
                {
                    // Ghost Blaster hits get their own flash. Other positive hits flash only on
                    // accumulating objects, which every object reaching this branch is unless
                    // fromClient is true.
                    if (damagerObject.bulletType == bulletStatus.GhostBlaster)
                    {
                        objectSprite.Flash("GhostBlaster");
                    }
                    else
                    {
                        if (damageAccumulates == true)
                        {
                            objectSprite.Flash();
                        }
                    }
                }
                if (fromClient == false)
                {
                    if (gc.serverPlayer == true)
                    {
                        // Server accumulation example: with damageThreshold 30, hits of 12 and 20
                        // give damageTotal 12 then 32, and DamagedObject receives 32 on the second
                        // hit.
                        damageTotal += damageAmount;
                        DamagedObject(damagerObject, damageTotal);
                    }
                    if (gc.serverPlayer == false && lastHitByAgent != null)
                    {
                        if (lastHitByAgent.localPlayer == true || lastHitByAgent.mindControlAgent == gc.playerAgent)
                        {
                            // The client also tracks this tick's damage in damageThisTick.
                            damageThisTick += damageAmount;
                            if (lastHitByAgent.localPlayer == true)
                            {
                                lastHitByAgent.objectMult.CallCmdDamageObject(objectNetID, damageAmount);
                            }
                            else
                            {
                                gc.playerAgent.objectMult.CallCmdDamageObjectNPC(lastHitByAgent.objectNetID, objectNetID, damageAmount);
                            }
                            if (damageImmediateOnClient == true)
                            {
                                DamagedObject(damagerObject, damageAmount);
                            }
                            // The client adds the new hit to the damageTotal it reads from ora,
                            // without updating that total itself. For example, a total of 20,
                            // threshold 30 and a hit of 15 gives 35, which is at least 30, so the
                            // client destroys at once.
                            if (damageAmount + damageTotal >= damageThreshold && dontDestroyImmediateOnClient == false && cantBeDestroyed == false)
                            {
                                DestroyMe(damagerObject);
                            }
                        }
                    }
                }
            }
        }
    }
    public IEnumerator JustDamaged()
    {
        // Keeps justDamaged true for exactly one frame.
        justDamaged = true;
        yield return null;
        justDamaged = false;
    }
    /// <summary>
    /// Empty hook. It receives the single hit on the non-accumulating path and the running total on
    /// the accumulating server path.
    /// </summary>
    public virtual void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
    }
    public override void DestroyMe()
    {
        // The destroying latch makes repeated calls do nothing.
        if (destroying == false)
        {
            DestroyMe(null);
        }
    }
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        // Starts the destruction sequence once; after DestroyMe2 sets destroying, further calls
        // are ignored.
        if (destroying == false)
        {
            StartCoroutine(DestroyMe2(damagerObject));
        }
    }
    /// <summary>
    /// Applies Damage rather than forcing destruction. It adds a server-side noise at noiseHitVol
    /// and, when a causer is known, an ownership check and screen shake.
    /// </summary>
    public void DestroyMeGeneric(PlayfieldObject damagerObject, Agent causerAgent)
    {
        Damage(damagerObject);
        if (gc.serverPlayer == true)
        {
            gc.spawnerMain.SpawnNoise(FindDamageNoisePos(tr.position), noiseHitVol, null, "Normal", causerAgent);
        }
        if (causerAgent != null)
        {
            gc.OwnCheck(causerAgent, go, "Normal");
            gc.ScreenShake(0.2f, 80, tr.position, causerAgent);
        }
    }
    /// <summary>
    /// Destruction sequence. It stops animation and flashes, frees the pathfinding area, tallies
    /// the quest and plays the sound, then waits 0.05 s. Afterwards it spills inventory, spawns
    /// wreckage, credits stats, stops particles, calls the DestroyMe3 hook and finally
    /// base.DestroyMe.
    /// </summary>
    public IEnumerator DestroyMe2(PlayfieldObject damagerObject)
    {
        destroying = true;
        if (animator != null)
        {
            StopAnim();
        }
        objectSprite.Flash();
        // Moves the object to layer 1; RevertAllVars restores originalLayer.
        go.layer = 1;
        // Chooses the pathfinding tag for the freed area. Windows get 8, as do locked or no-entry
        // doors that face outside. Every other case gets 0.
        if (objectName == "Door")
        {
            Door door = (Door)this;
            if (door.wasLocked == true || door.doorType == "DoorNoEntry")
            {
                if (door.outsideDoor == true)
                {
                    graphUpdateScene.setTag = 8;
                }
                else
                {
                    graphUpdateScene.setTag = 0;
                }
            }
            else
            {
                graphUpdateScene.setTag = 0;
            }
        }
        else if (objectName == "Window")
        {
            graphUpdateScene.modifyTag = true;
            graphUpdateScene.setTag = 8;
        }
        else
        {
            graphUpdateScene.setTag = 0;
        }
        //turn objects off which lie on walls
        if (graphUpdateScene.GetBounds().size != Vector3.zero)//so the scanner doesn't get upset
        {
            graphUpdateScene.Apply();
        }
        if (extraCollider != null)
        {
            // The extra collider carries its own GraphUpdateScene, which is applied
            // unconditionally.
            GraphUpdateScene extraGraph = extraCollider.GetComponent<GraphUpdateScene>();
            extraGraph.gameObject.layer = 1;
            extraGraph.Apply();
        }
        if (destroyForQuest != null)
        {
            if (gc.serverPlayer == true && lastHitByAgent != null && lastHitByAgent.isPlayer > 0)
            {
                // Player numbers start at 1, so player 2 adds to playerTally[1]. Any indexing
                // error is swallowed by the catch.
                try
                {
                    destroyForQuest.playerTally[lastHitByAgent.isPlayer - 1]++;
                }
                catch
                {
                }
            }
        }
        // A special sound replaces the default ObjectDestroy sound, and neither plays for a
        // disappearing object. The addition sound plays in either case.
        if (specialDestroySound != "" && specialDestroySound != null)
        {
            if (destroyingDisappear == false)
            {
                gc.audioHandler.Play(this, specialDestroySound);
            }
        }
        else
        {
            if (noDestroySound == false)
            {
                if (destroyingDisappear == false)
                {
                    gc.audioHandler.Play(this, "ObjectDestroy");
                }
            }
        }
        if (specialDestroySoundAddition != "" && specialDestroySoundAddition != null)
        {
            gc.audioHandler.Play(this, specialDestroySoundAddition);
        }
        // Everything below runs 0.05 s later, on a later frame than the sound and flash.
        yield return new WaitForSeconds(0.05f);
        if (objectInvDatabase != null)
        {
            if (canSpill == true)
            {
                // On the server, each named item marked doSpill is dropped at the object's
                // position with the object's chunk, sector and source. Afterwards the whole
                // inventory is destroyed, including items that did not spill.
                if (gc.serverPlayer == true)
                {
                    Item item;
                    foreach (InvItem otherItem in objectInvDatabase.InvItemList)
                    {
                        if (otherItem.invItemName != null)
                        {
                            if (otherItem.doSpill == true)
                            {
                                item = gc.spawnerMain.SpillItem(transform.position, otherItem);
                                Debug.Log("Spill: " + this + " - " + item);
                                item.SetCantPickUp(false);
                                item.containerExplosion = damagerExplosion;
                                item.startingChunk = startingChunk;
                                item.startingSector = startingSector;
                                if (otherItem.canHaveStartingOwner == true)
                                {
                                    item.startingOwner = owner;
                                }
                                item.source = this;
                            }
                        }
                    }
                    objectInvDatabase.DestroyAllItems();
                }
            }
        }
        if (noWreckage == false)
        {
            if (notRealObject == false)
            {
                if (destroyingDisappear == false)
                {
                    // Five pieces are spawned from one reused InvItem, named base plus Wreckage1
                    // to Wreckage5. For example, a hard, automatic or panic-room door uses
                    // DoorHardWreckage1 to DoorHardWreckage5.
                    InvItem tempItem = new InvItem();
                    tempItem.invItemName = "Wreckage";
                    tempItem.SetupDetails(false);
                    string objectWreckageName;
                    if (objectName == "Door")
                    {
                        Door door = (Door)this;
                        if (door.doorType == "Hard" || door.doorType == "Automatic" || door.doorType == "PanicRoom")
                        {
                            objectWreckageName = "DoorHard";
                        }
                        else if (door.doorType == "DoorNoEntry")
                        {
                            objectWreckageName = "DoorNoEntry";
                        }
                        else
                        {
                            objectWreckageName = "Door";
                        }
                    }
                    else if (objectName == "SwitchBasic")
                    {
                        if (((SwitchBasic)this).countdownSwitch == true)
                        {
                            objectWreckageName = "SwitchBasic2";
                        }
                        else
                        {
                            objectWreckageName = "SwitchBasic";
                        }
                    }
                    else if (objectName == "Turret")
                    {
                        if (((Turret)this).superTurret == true)
                        {
                            objectWreckageName = "Turret2";
                        }
                        else
                        {
                            objectWreckageName = "Turret";
                        }
                    }
                    else
                    {
                        objectWreckageName = objectName;
                    }
                    tempItem.LoadItemSprite(objectWreckageName + "Wreckage1");
                    gc.spawnerMain.SpawnWreckage(tr.position, tempItem, this, damagerObject, false);
                    tempItem.LoadItemSprite(objectWreckageName + "Wreckage2");
                    gc.spawnerMain.SpawnWreckage(tr.position, tempItem, this, damagerObject, false);
                    tempItem.LoadItemSprite(objectWreckageName + "Wreckage3");
                    gc.spawnerMain.SpawnWreckage(tr.position, tempItem, this, damagerObject, false);
                    tempItem.LoadItemSprite(objectWreckageName + "Wreckage4");
                    gc.spawnerMain.SpawnWreckage(tr.position, tempItem, this, damagerObject, false);
                    tempItem.LoadItemSprite(objectWreckageName + "Wreckage5");
                    gc.spawnerMain.SpawnWreckage(tr.position, tempItem, this, damagerObject, false);
                    gc.spawnerMain.SpawnParticleEffect("ObjectDestroyedSmoke", tr.position);
                }
            }
        }
        //stats
        bool alreadyGoodAppend = false;
        // The last hitting player gets the Destruction2 stat. The local player is credited
        // directly and a remote player through an Rpc, on the server only.
        if (notRealObject == false)
        {
            if (lastHitByAgent != null)
            {
                if (lastHitByAgent.isPlayer > 0)
                {
                    if (gc.serverPlayer == true)
                    {
                        alreadyGoodAppend = true;
                        if (lastHitByAgent.localPlayer == true)
                        {
                            gc.stats.AddToStat(lastHitByAgent, "Destruction2", 1);
                        }
                        else
                        {
                            lastHitByAgent.objectMult.CallRpcAddToStatInt("Destruction2", 1);
                        }
                    }
                }
            }
        }
        // The fire starter is credited only when no hitting player was credited.
        if (alreadyGoodAppend == false)
        {
            if (notRealObject == false)
            {
                if (fireAgent != null)
                {
                    if (fireAgent.isPlayer > 0)
                    {
                        if (gc.serverPlayer == true)
                        {
                            if (fireAgent.localPlayer == true)
                            {
                                gc.stats.AddToStat(fireAgent, "Destruction2", 1);
                            }
                            else
                            {
                                fireAgent.objectMult.CallRpcAddToStatInt("Destruction2", 1);
                            }
                        }
                    }
                }
            }
        }
        if (attachedParticleEffect != null)
        {
            // Stops emission of the attached particle effect rather than destroying it.
            ParticleSystem.EmissionModule emission = attachedParticleEffect.GetComponent<ParticleSystem>().emission;
            emission.enabled = false;
            if (destroying == false && destroyed == false)
            {
                ora.hasParticleEffect = false;
            }
        }
        try
        {
            // Any exception from StopInteraction is swallowed so the sequence continues.
            StopInteraction();
        }
        catch
        {
        }
        try
        {
            // DestroyMe3 is skipped for disappearing objects. An exception from it is logged and
            // does not stop base.DestroyMe.
            if (destroyingDisappear == false)
            { 
                DestroyMe3();
            }
        }
        catch
        {
            Debug.LogError("Error in DestroyMe3: " + this);
        }
        base.DestroyMe();
    }
    /// <summary>
    /// Empty hook for subclass-specific destruction work.
    /// </summary>
    public virtual void DestroyMe3()
    {
    }
    /// <summary>
    /// Starts one coroutine per object in gc.objectRealList, this object included. Each one checks
    /// its object a frame later.
    /// </summary>
    public void SwitchLinkOperate(string type, string state, Agent myAgent)
    {
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            ObjectReal otherObject = gc.objectRealList[i];
            StartCoroutine(SwitchLinkOperate2(type, state, myAgent, otherObject));
        }
    }
    IEnumerator SwitchLinkOperate2(string type, string state, Agent myAgent, ObjectReal otherObject)
    {
        yield return null;
        // Links by the same starting chunk, or by the same sector when that sector is nonzero.
        // Sector 0 never links by sector.
        if (otherObject.startingChunk == startingChunk || (otherObject.startingSector == startingSector && startingSector != 0))
        {
            if (otherObject.objectName == "Door")
            {
                // A null type operates every kind below except the CrushersOperate branch, which
                // needs that exact type. A null state toggles, while "On" and "Off" force a state.
                if (type == "Doors" || type == null)
                {
                    Door door = (Door)otherObject;
                    // Only doors that were locked respond.
                    if (door.wasLocked == true)
                    {
                        if (state == null)
                        {
                            door.ToggleLock();
                        }
                        else if (state == "On")
                        {
                            door.Lock();
                            door.CloseDoor(myAgent, true);
                        }
                        else if (state == "Off")
                        {
                            // Off disarms a door whose placedDetonatorInitial is 1 and unlocks any
                            // other, then opens it either way.
                            if (door.placedDetonatorInitial == 1)
                            {
                                door.Disarm();
                            }
                            else
                            {
                                door.Unlock();
                            }
                            door.OpenDoor(myAgent, true);
                        }
                    }
                }
            }
            if (otherObject.objectName == "SwitchFloor")
            {
                if (type == "SwitchFloors" || type == null)
                {
                    ((SwitchFloor)otherObject).SwitchOn(myAgent);
                }
            }
            if (otherObject.objectName == "GasVent")
            {
                if (type == "GasVents" || type == null)
                {
                    ((GasVent)otherObject).Operate(myAgent);
                }
            }
            if (otherObject.objectName == "TrapDoor")
            {
                if (type == "TrapDoors" || type == null)
                {
                    TrapDoor trapDoor = (TrapDoor)otherObject;
                    // The trap door action is sent through myAgent's objectMult and the door is
                    // also opened locally.
                    myAgent.objectMult.ObjectAction(trapDoor.objectNetID, "OpenTrapDoor");
                    trapDoor.OpenTrapDoor(false, false, true);
                }
            }
            if (otherObject.objectName == "Crusher")
            {
                if (type == "CrushersOperate")
                {
                    Crusher crusher = (Crusher)otherObject;
                    myAgent.objectMult.ObjectAction(crusher.objectNetID, "Crush");
                    // This crush passes this switch's interactingAgent, not myAgent.
                    crusher.Crush(interactingAgent);
                }
            }
            if (otherObject.objectName == "LaserEmitter")
            {
                if (type == "LaserEmitters" || type == null)
                {
                    LaserEmitter laserEmitter = (LaserEmitter)otherObject;
                    // A paired emitter runs only when its partner exists and is not destroyed. The
                    // check looks at otherLaserEmitter or originalLaserEmitter depending on
                    // isOtherEmitter.
                    bool operateEmitter = true;
                    if (laserEmitter.isOtherEmitter == false)
                    {
                        if (laserEmitter.otherLaserEmitter != null)
                        {
                            if (laserEmitter.otherLaserEmitter.destroyed == true)
                            {
                                operateEmitter = false;
                            }
                        }
                        else
                        {
                            operateEmitter = false;
                        }
                    }
                    else
                    {
                        if (laserEmitter.originalLaserEmitter != null)
                        {
                            if (laserEmitter.originalLaserEmitter.destroyed == true)
                            {
                                operateEmitter = false;
                            }
                        }
                        else
                        {
                            operateEmitter = false;
                        }
                    }
                    if (operateEmitter == true)
                    {
                        if (state == null)
                        {
                            laserEmitter.ToggleLaser();
                        }
                        else if (state == "On")
                        {
                            laserEmitter.LaserOn();
                        }
                        else if (state == "Off")
                        {
                            laserEmitter.LaserOff();
                        }
                    }
                }
            }
            if (otherObject.objectName == "FireSpewer")
            {
                if (type == "FireSpewers" || type == null)
                {
                    FireSpewer fireSpewer = (FireSpewer)otherObject;
                    if (state == null)
                    {
                        fireSpewer.ToggleFunctional();
                    }
                    else if (state == "On")
                    {
                        fireSpewer.MakeFunctional();
                    }
                    else if (state == "Off")
                    {
                        fireSpewer.MakeNonFunctional(null);
                    }
                }
            }
            if (otherObject.objectName == "SecurityCam")
            {
                if (type == "SecurityCams" || type == null)
                {
                    SecurityCam securityCam = (SecurityCam)otherObject;
                    if (state == null)
                    {
                        securityCam.ToggleFunctional();
                    }
                    else if (state == "On")
                    {
                        securityCam.MakeFunctional();
                    }
                    else if (state == "Off")
                    {
                        securityCam.MakeNonFunctional(null);
                    }
                }
            }
            if (otherObject.objectName == "Turret")
            {
                if (type == "Turrets" || type == null)
                {
                    Turret turret = (Turret)otherObject;
                    if (state == null)
                    {
                        turret.ToggleFunctional();
                    }
                    else if (state == "On")
                    {
                        turret.MakeFunctional();
                    }
                    else if (state == "Off")
                    {
                        turret.MakeNonFunctional(null);
                    }
                }
            }
            if (otherObject.objectName == "SawBlade")
            {
                if (type == "SawBlades" || type == null)
                {
                    SawBlade sawBlade = (SawBlade)otherObject;
                    if (state == null)
                    {
                        sawBlade.ToggleFunctional();
                    }
                    else if (state == "On")
                    {
                        sawBlade.MakeFunctional();
                    }
                    else if (state == "Off")
                    {
                        sawBlade.MakeNonFunctional(null);
                    }
                }
            }
            if (otherObject.objectName == "Crusher")
            {
                if (type == "Crushers" || type == null)
                {
                    Crusher crusher = (Crusher)otherObject;
                    if (state == null)
                    {
                        crusher.ToggleFunctional();
                    }
                    else if (state == "On")
                    {
                        crusher.MakeFunctional();
                    }
                    else if (state == "Off")
                    {
                        crusher.MakeNonFunctional(null);
                    }
                }
            }
            if (otherObject.objectName == "FlameGrate")
            {
                if (type == "FlameGrates" || type == null)
                {
                    FlameGrate flameGrate = (FlameGrate)otherObject;
                    if (state == null)
                    {
                        flameGrate.ToggleFunctional();
                    }
                    else if (state == "On")
                    {
                        flameGrate.MakeFunctional();
                    }
                    else if (state == "Off")
                    {
                        flameGrate.MakeNonFunctional(null);
                    }
                }
            }
            if (otherObject.objectName == "Safe")
            {
                if (type == "Safes" || type == null)
                {
                    Safe safe = (Safe)otherObject;
                    // Safes ignore state and are always unlocked.
                    safe.UnlockSafe();
                }
            }
        }
    }
    public virtual void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        // Refreshes the player agent's use-with-items check for this object. A client also
        // forwards MakeNonFunctional to the server.
        gc.playerAgent.SetCheckUseWithItemsAgain(this);
        if (gc.serverPlayer == false)
        {
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "MakeNonFunctional");
        }
    }
    public virtual void MakeFunctional()
    {
        // Base version only forwards the action from a client; subclasses do the real work.
        if (gc.serverPlayer == false)
        {
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "MakeFunctional");
        }
    }
    public void PlayAnim(string animType, Agent causerAgent)
    {
        // Plays the named state from normalized time 0. Layer -1 lets the Animator pick the first
        // state with that name.
        animator.enabled = true;
        animator.Play(animType, -1, 0f);
        if (gc.multiplayerMode == true)
        {
            // The server substitutes gc.playerAgent for a null causer. A client forwards only
            // causers it controls, so remote causers are not sent again.
            if (gc.serverPlayer == true)
            {
                if (causerAgent == null)
                {
                    causerAgent = gc.playerAgent;
                }
            }
            if (gc.serverPlayer == false && causerAgent.localPlayer == false)
            {
                return;
            }
            causerAgent.objectMult.PlayObjectAnim(this, animType);
        }
    }
    public void StopAnim()
    {
        animator.enabled = false;
    }
    public void SetObjectSprite(string newSprite)
    {
        // Ignored once destroyed or destroying, or without spr. The name is stored in
        // startingObjectSprite so clients re-apply it in Start.
        if (destroyed == false && destroying == false && spr != null)
        {
            spr.SetSprite(newSprite);
            startingObjectSprite = newSprite;
            objectSprite.RefreshRenderer();
            // Before the early load completes, the shader is left to RefreshShaderAtStart.
            if (gc.loadCompleteEarly == true)
            {
                RefreshShader();
            }
            if (gc.multiplayerMode == true)
            {
                if (gc.serverPlayer == true)
                {
                    objectMultObject.SetObjectSprite(newSprite);
                }
            }
        }
    }
    IEnumerator RefreshShaderAtStart()
    {
        // Waits one frame, then until gc.loadComplete, then one more frame before refreshing.
        yield return null;
        while (gc.loadComplete == false)
        {
            yield return null;
        }
        yield return null;
        RefreshShader();
    }
    public void RefreshShader()
    {
        if (gc.loadComplete == true)
        {
            // Only outside the streaming world. The lit shader is used for Full or Med lighting
            // and the normal shader otherwise.
            if (gc.streamingWorld == false)
            {
                objectSprite.meshRenderer.material = gc.spawnerMain.objectRealsMaterial;
                if (gc.lightingType == "Full" || gc.lightingType == "Med")
                {
                    // Setting the shader on sharedMaterial changes it for every renderer that
                    // shares gc.spawnerMain.objectRealsMaterial.
                    objectSprite.objectRenderer.sharedMaterial = gc.spawnerMain.objectRealsMaterial;
                    objectSprite.objectRenderer.sharedMaterial.shader = gc.litShader;
                    objectSprite.meshRenderer.material.shader = gc.litShader;
                }
                else
                {
                    objectSprite.objectRenderer.sharedMaterial = gc.spawnerMain.objectRealsMaterial;
                    objectSprite.objectRenderer.sharedMaterial.shader = gc.normalShader;
                    objectSprite.meshRenderer.material.shader = gc.normalShader;
                }
            }
        }
    }
    public void ChangeSprite(string newSprite)
    {
        spr.SetSprite(newSprite);
        // The renderer and shader are refreshed only when any of the four highlight slots is not
        // "Off".
        if (objectSprite.curHighlight[0] != "Off" || objectSprite.curHighlight[1] != "Off" || objectSprite.curHighlight[2] != "Off" || objectSprite.curHighlight[3] != "Off")
        {
            objectSprite.RefreshRenderer();
            RefreshShader();
        }
    }
    public void ChangeSpriteByID(int newSpriteID)
    {
        spr.SetSprite(newSpriteID);
        if (objectSprite.curHighlight[0] != "Off" || objectSprite.curHighlight[1] != "Off" || objectSprite.curHighlight[2] != "Off" || objectSprite.curHighlight[3] != "Off")
        {
            objectSprite.RefreshRenderer();
            RefreshShader();
        }
    }
    public void SpawnParticleEffect(string effectType, Vector3 particlePosition)
    {
        // Keeps the newest effect as attachedParticleEffect, replacing the earlier reference. The
        // server also mirrors the effect.
        attachedParticleEffect = gc.spawnerMain.SpawnParticleEffect(effectType, particlePosition, 0).GetComponent<ParticleEffect>();
        if (gc.multiplayerMode == true)
        {
            if (gc.serverPlayer == true)
            {
                objectMultPlayfield.SpawnParticleEffect(effectType, particlePosition, 0, false, this);
            }
        }
    }
    public void PlayObjectSpriteEffect(string effectType)
    {
        // Only FlashingRepeatedly has a local effect; in multiplayer the server mirrors any effect
        // type.
        if (effectType == "FlashingRepeatedly")
        {
            startedFlashing = true;
            objectSprite.flashingRepeatedly = true;
        }
        if (gc.multiplayerMode == true)
        {
            if (gc.serverPlayer == true)
            {
                objectMultObject.PlayObjectSpriteEffect(effectType);
            }
        }
    }
    public void AddAttachmentImage(string spriteName, Vector3 pos)
    {
        // Expects a child named AttachmentImage and re-fetches it on each call.
        attachmentImage = tr.Find("AttachmentImage").GetComponent<tk2dSprite>();
        attachmentImage.gameObject.SetActive(true);
        attachmentImage.SetSprite(attachmentImage.GetSpriteIdByName(spriteName));
        attachmentImage.transform.localPosition = pos;
        if (gc.serverPlayer == true)
        {
            objectMultObject.AddAttachmentImage(spriteName, pos);
        }
    }
    public void RemoveAttachmentImage()
    {
        attachmentImage.gameObject.SetActive(false);
        if (gc.serverPlayer == true)
        {
            objectMultObject.RemoveAttachmentImage();
        }
    }
    public void ChangeObjectRealName(string realName1)
    {
        ChangeObjectRealName(realName1, "");
    }
    public void ChangeObjectRealName(string realName1, string realName2)
    {
        // With one name both fields match. With two, "Big" and "Box" give "Big Box" and
        // "Big\nBox".
        if (realName2 == "")
        {
            objectRealRealName = realName1;
            objectRealRealName2 = realName1;
        }
        else
        {
            objectRealRealName = realName1 + " " + realName2;
            objectRealRealName2 = realName1 + "\n" + realName2;
        }
    }
    /// <summary>
    /// Waits until the chunk is loaded, or the level is loaded. It then gathers every DartTrap,
    /// Crusher, TrapDoor, Turret, FireSpewer, FlameGrate and GasVent in the same chunk or nonzero
    /// sector whose extraVar equals this object's, keeping the two lists index-aligned.
    /// LaserEmitters then finish their setup.
    /// </summary>
    public IEnumerator FindTraps()
    {
        if (gc.streamingWorld == true)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            while (gc.loadComplete == false)
            {
                yield return null;
            }
        }
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            ObjectReal otherObject = gc.objectRealList[i];
            if (startingChunk == otherObject.startingChunk || (otherObject.startingSector == startingSector && startingSector != 0))
            {
                if (otherObject.objectName == "DartTrap" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add(otherObject.objectName);
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "Crusher" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add(otherObject.objectName);
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "TrapDoor" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add(otherObject.objectName);
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "Turret" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add(otherObject.objectName);
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "FireSpewer" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add(otherObject.objectName);
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "FlameGrate" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add(otherObject.objectName);
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "GasVent" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add(otherObject.objectName);
                    potentialTraps.Add(otherObject);
                }
            }
        }
        if (objectName == "LaserEmitter")
        {
            LaserEmitter laserEmitter = (LaserEmitter)this;
            laserEmitter.SetupAfterLoadComplete();
        }
    }
    public void TrapOperate(Agent myAgent)
    {
        if (potentialTraps.Count > 0)
        {
            // Picks a random entry, so a type with more traps is more likely, and then fires every
            // live trap of that type. For example, with DartTrap, DartTrap and Turret, darts have
            // a 2/3 chance and then both fire.
            string chosenObject = potentialTrapTypes[UnityEngine.Random.Range(0, potentialTraps.Count)];
            for (int i = 0; i < potentialTraps.Count; i++)
            {
                if (potentialTraps[i].objectName == chosenObject)
                {
                    if (potentialTraps[i].destroyed == false && potentialTraps[i].destroying == false)
                    {
                        potentialTraps[i].Trap(myAgent);
                    }
                }
            }
        }
    }
    public bool isBroken()
    {
        // A broken object makes the agent say ObjectBroken and ends the interaction.
        if (functional == false)
        {
            interactingAgent.SayDialogue("ObjectBroken");
            StopInteraction();
            return true;
        }
        return false;
    }
    public bool isBrokenShowButtons()
    {
        // A broken object may still offer CollectPart as its only button when CanCollectAlienPart
        // allows it.
        if (functional == false)
        {
            interactingAgent.SayDialogue("ObjectBroken");
            if (CanCollectAlienPart() == true)
            {
                buttons.Clear();
                buttonPrices.Clear();
                buttons.Add("CollectPart");
                buttonPrices.Add(0);
                ShowObjectButtons();
            }
            else
            {
                StopInteraction();
            }
            return true;
        }
        return false;
    }
    public void ShiftTowardWalls()
    {
        ShiftTowardWalls("");
    }
    /// <summary>
    /// Outside streaming, it moves the object toward each neighbouring wall tile 0.64 away. myDir
    /// "" lets all four checks apply, while a letter allows one. Each probe reads tr.position after
    /// any earlier shift in the same call, and every failure is swallowed.
    /// </summary>
    public void ShiftTowardWalls(string myDir)
    {
        if (gc.streamingWorld == true)
        {
            return;
        }
        try
        {
            if (shiftAmountN == 99)
            {
                shiftAmountN = 0.24f;
            }
            if (shiftAmountS == 99)
            {
                shiftAmountS = -0.16f;
            }
            if (shiftAmountEW == 99)
            {
                shiftAmountEW = 0.12f;
            }
            try
            {
                // A wall above moves the object up by shiftAmountN; the default 0.24 takes y from
                // 3.2 to 3.44.
                if (((int)gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y + 0.64f)).wallMaterial) != (int)wallMaterialType.None)
                {
                    if ((myDir == "" || myDir == "S"))
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y + shiftAmountN, transform.position.z);
                    }
                }
            }
            catch
            {
            }
            try
            {
                // A wall below subtracts shiftAmountS from y and records shiftedS for
                // AddExtraColliderWallS.
                if (((int)gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y - 0.64f)).wallMaterial) != (int)wallMaterialType.None)
                {
                    if ((myDir == "" || myDir == "N"))
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y - shiftAmountS, transform.position.z);
                        shiftedS = true;
                    }
                }
            }
            catch
            {
            }
            try
            {
                // A wall to the west moves x by -shiftAmountEW, and a wall to the east moves it by
                // +shiftAmountEW.
                if (((int)gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y)).wallMaterial) != (int)wallMaterialType.None)
                {
                    if ((myDir == "" || myDir == "E"))
                    {
                        transform.position = new Vector3(transform.position.x - shiftAmountEW, transform.position.y, transform.position.z);
                    }
                }
            }
            catch
            {
            }
            try
            {
                if (((int)gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y)).wallMaterial) != (int)wallMaterialType.None)
                {
                    if ((myDir == "" || myDir == "W"))
                    {
                        transform.position = new Vector3(transform.position.x + shiftAmountEW, transform.position.y, transform.position.z);
                    }
                }
            }
            catch
            {
            }
            // Re-derives z from the new y.
            AdjustZ();
        }
        catch
        {
            Debug.LogError("ShiftTowardWalls Error: " + this);
        }
    }
    /// <summary>
    /// Moves at most once. N or S considers only the north then south wall, and E or W only the
    /// west then east wall. Unlike ShiftTowardWalls it does not set shiftedS.
    /// </summary>
    public void ShiftTowardWallsExclusive(string tempDir)
    {
        if (gc.streamingWorld == true)
        {
            return;
        }
        try
        {
            if (shiftAmountN == 99)
            {
                shiftAmountN = 0.24f;
            }
            if (shiftAmountS == 99)
            {
                shiftAmountS = -0.16f;
            }
            if (shiftAmountEW == 99)
            {
                shiftAmountEW = 0.12f;
            }
            int realWallX;
            int realWallY;
            StreamingTilemaps streamingTilemaps = null;
            if (gc.streamingWorld == true)
            {
                realWallX = (int)((tr.position.x + 0.32f) / 0.64f);
                realWallY = (int)((tr.position.y + 0.32f) / 0.64f);
                gc.tileInfo.GetTileArray(realWallX, realWallY);
                streamingTilemaps = gc.tileInfo.curStreamingTileArray.streamingTileMaps;
                gc.tileInfo.tilemapWalls = streamingTilemaps.tilemapWalls;
            }
            gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out realWallX, out realWallY);
            if (gc.streamingWorld == true)
            {
                gc.tileInfo.tilemapWalls = streamingTilemaps.tilemapWalls;
                gc.tileInfo.tileArray = streamingTilemaps.streamingTileArray.tileArray;
                realWallX = gc.tileInfo.CorrectTile(realWallX);
                realWallY = gc.tileInfo.CorrectTile(realWallY);
            }
            if (((int)gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y + 0.64f)).wallMaterial) != (int)wallMaterialType.None && (tempDir == "N" || tempDir == "S"))
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + shiftAmountN, transform.position.z);
            }
            else if (((int)gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y - 0.64f)).wallMaterial) != (int)wallMaterialType.None && (tempDir == "N" || tempDir == "S"))
            {
                transform.position = new Vector3(transform.position.x, transform.position.y - shiftAmountS, transform.position.z);
            }
            else if (((int)gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y)).wallMaterial) != (int)wallMaterialType.None && (tempDir == "E" || tempDir == "W"))
            {
                transform.position = new Vector3(transform.position.x - shiftAmountEW, transform.position.y, transform.position.z);
            }
            else if (((int)gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y)).wallMaterial) != (int)wallMaterialType.None && (tempDir == "E" || tempDir == "W"))
            {
                transform.position = new Vector3(transform.position.x + shiftAmountEW, transform.position.y, transform.position.z);
            }
            AdjustZ();
        }
        catch
        {
            Debug.LogError("ShiftTowardWallsExclusive Error: " + this);
        }
    }
    public void AddExtraColliderWallS()
    {
        if (shiftedS == true)
        {
            if (extraCollider != null)
            {
                extraCollider.enabled = true;
            }
        }
    }
    /// <summary>
    /// Sorts by height: z = -2 + y/1000, so y 5 gives -1.995 and lower objects get a lower z. The
    /// first child gets local z -0.000001. Floor objects off the shadow layer use the Floors
    /// sorting layer and a fixed z of -0.3.
    /// </summary>
    public void AdjustZ()
    {
        try
        {
            Vector3 tempPos;
            if (OnFloor == false)
            {
                tempPos = new Vector3(transform.position.x, transform.position.y, -2f + (transform.position.y * 100f) / (100000f));
                transform.position = tempPos;
                tempPos = new Vector3(0f, 0f, -0.000001f);
                transform.GetChild(0).transform.localPosition = tempPos;
            }
            else
            {
                if (onShadowLayer == false)
                {
                    spr.GetComponent<Renderer>().sortingLayerName = "Floors";
                    tempPos = new Vector3(transform.position.x, transform.position.y, -0.3f);
                }
                else
                {
                    tempPos = new Vector3(transform.position.x, transform.position.y, -2f + (transform.position.y * 100f) / (100000f));
                }
                transform.position = tempPos;
                tempPos = new Vector3(0f, 0f, -0.000001f);
                transform.GetChild(0).transform.localPosition = tempPos;
            }
        }
        catch
        {
        }
    }
    public void AdjustZLight()
    {
        try
        {
            // Keeps the first child's x and y, forces z to -0.000001, and writes only when the
            // value differs.
            Vector3 lightPos = transform.GetChild(0).transform.localPosition;
            Vector3 newLightPos = new Vector3(lightPos.x, lightPos.y, -0.000001f);
            if (transform.GetChild(0).transform.localPosition != newLightPos)
            {
                transform.GetChild(0).transform.localPosition = newLightPos;
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Builds the drop shadow and optional custom shadow one frame after being started. Clients and
    /// late custom shadows also wait for loading. Streaming reuses shadows and materials from
    /// indexed pools on gc.streamingWorldController, growing a pool when its iterator reaches its
    /// count.
    /// </summary>
    public IEnumerator SpawnShadow()
    {
        yield return null;
        if (gc.serverPlayer == false || customShadowLate == true)
        {
            if (gc.streamingWorld == true)
            {
                while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false || gc.loadComplete == false)
                {
                    yield return null;
                }
            }
            else
            {
                while (gc.loadComplete == false)
                {
                    yield return null;
                }
            }
            yield return null;
        }
        if (destroyed == false && destroying == false)
        {
            if (noShadow == false)
            {
                if (objectShadow == null)
                {
                    if (gc.streamingWorld == true)
                    {
                        // When every pooled shadow is in use, a new one is instantiated and
                        // appended. For example, iterator 4 with count 4 creates index 4 and both
                        // move on.
                        if (gc.streamingWorldController.shadowIterator >= gc.streamingWorldController.shadowCount)
                        {
                            objectShadow = Instantiate(gc.spawnerMain.objectShadowPrefab, tr.position, Quaternion.Euler(0, 0, 0), spr.transform);
                            gc.streamingWorldController.shadowList.Add(objectShadow);
                            gc.streamingWorldController.shadowCount++;
                        }
                        gc.streamingWorldController.shadowList[gc.streamingWorldController.shadowIterator].gameObject.SetActive(true);
                        objectShadow = gc.streamingWorldController.shadowList[gc.streamingWorldController.shadowIterator];
                        if (objectShadow.transform.position != tr.position)//has to happen after setActive
                        {
                            objectShadow.transform.position = tr.position;
                        }
                        if (objectShadow.transform.parent != spr.transform)
                        {
                            objectShadow.transform.parent = spr.transform;
                        }
                        gc.streamingWorldController.shadowIterator++;
                        // Pooled shadows are tinted black at alpha 48 of 255, and the custom
                        // shadow below uses 96.
                        objectShadow.color = new Color32(0, 0, 0, 48);
                    }
                    else
                    {
                        objectShadow = Instantiate(gc.spawnerMain.objectShadowPrefab, tr.position, Quaternion.Euler(0, 0, 0), spr.transform);
                    }
                }
                else
                {
                    objectShadow.transform.SetParent(spr.transform);
                }
                objectShadow.transform.localPosition = new Vector3(0.04f, 0.04f, 0f);
                if (tr.localScale.x < 0)
                {
                    objectShadow.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                Material tempMaterial = null;
                if (gc.streamingWorld == true)
                {
                    if (gc.streamingWorldController.shadowMaterialIterator >= gc.streamingWorldController.shadowMaterialCount)
                    {
                        tempMaterial = Instantiate(gc.spawnerMain.normalObjectShaderMaterial);
                        gc.streamingWorldController.shadowMaterialList.Add(tempMaterial);
                        gc.streamingWorldController.shadowMaterialCount++;
                    }
                    tempMaterial = gc.streamingWorldController.shadowMaterialList[gc.streamingWorldController.shadowMaterialIterator];
                    gc.streamingWorldController.shadowMaterialIterator++;
                }
                else
                {
                    tempMaterial = Instantiate(gc.spawnerMain.normalObjectShaderMaterial);
                }
                tempMaterial.shader = gc.litShader;
                objectShadow.GetComponent<Renderer>().sharedMaterial = tempMaterial;
                objectShadowMaterial = tempMaterial;
                // Clients and streaming first set the Clear sprite, then the object's current
                // sprite name.
                if (gc.serverPlayer == false || gc.streamingWorld == true)//server setup with streaming moves
                {
                    objectShadow.SetSprite(spr.GetSpriteIdByName("Clear"));
                }
                objectShadow.SetSprite(spr.GetSpriteIdByName(spr.CurrentSprite.name));
            }
            if (customShadow == true)
            {
                if (objectShadowCustom == null)
                {
                    if (gc.streamingWorld == true)
                    {
                        if (gc.streamingWorldController.shadowIterator >= gc.streamingWorldController.shadowCount)
                        {
                            objectShadowCustom = Instantiate(gc.spawnerMain.objectShadowPrefab, tr.position, Quaternion.Euler(0, 0, 0), spr.transform);
                            gc.streamingWorldController.shadowList.Add(objectShadowCustom);
                            gc.streamingWorldController.shadowCount++;
                        }
                        gc.streamingWorldController.shadowList[gc.streamingWorldController.shadowIterator].gameObject.SetActive(true);
                        objectShadowCustom = gc.streamingWorldController.shadowList[gc.streamingWorldController.shadowIterator];
                        if (objectShadowCustom.transform.position != tr.position)//has to happen after setActive
                        {
                            objectShadowCustom.transform.position = tr.position;
                        }
                        if (objectShadowCustom.transform.parent != spr.transform)
                        {
                            objectShadowCustom.transform.parent = spr.transform;
                        }
                        gc.streamingWorldController.shadowIterator++;
                    }
                    else
                    {
                        objectShadowCustom = Instantiate(gc.spawnerMain.objectShadowPrefab, tr.position, Quaternion.Euler(0, 0, 0), spr.transform);
                    }
                }
                else
                {
                    objectShadowCustom.transform.SetParent(spr.transform);
                }
                objectShadowCustom.transform.localPosition = new Vector3(0f, -0.08f, 0f);
                objectShadowCustom.color = new Color32(0, 0, 0, 96);
                Material tempMaterial = null;
                if (gc.streamingWorld == true)
                {
                    if (gc.streamingWorldController.shadowMaterialIterator >= gc.streamingWorldController.shadowMaterialCount)
                    {
                        tempMaterial = Instantiate(gc.spawnerMain.normalObjectShaderMaterial);
                        gc.streamingWorldController.shadowMaterialList.Add(tempMaterial);
                        gc.streamingWorldController.shadowMaterialCount++;
                    }
                    tempMaterial = gc.streamingWorldController.shadowMaterialList[gc.streamingWorldController.shadowMaterialIterator];
                    gc.streamingWorldController.shadowMaterialIterator++;
                }
                else
                {
                    tempMaterial = Instantiate(gc.spawnerMain.normalObjectShaderMaterial);
                }
                tempMaterial.shader = gc.litShader;
                objectShadowCustom.GetComponent<Renderer>().sharedMaterial = tempMaterial;
                objectShadowCustomMaterial = tempMaterial;
                if (gc.serverPlayer == false || gc.streamingWorld == true)//host goes later
                {
                    objectShadowCustom.SetSprite(spr.GetSpriteIdByName("Clear"));
                }
                if (objectName == "Door")
                {
                    objectShadowCustom.SetSprite(spr.GetSpriteIdByName("DoorShadow"));
                }
                else if (animates == true)
                {
                    string dir = "";
                    // For a four-direction object facing E, objectName X gives "XEShadow", while
                    // facing S gives "XShadow".
                    if (direction != "S" && fourDirection == true)
                    {
                        dir = direction;
                    }
                    objectShadowCustom.SetSprite(spr.GetSpriteIdByName(objectName + dir + "Shadow"));
                }
                else
                {
                    objectShadowCustom.SetSprite(spr.GetSpriteIdByName(spr.CurrentSprite.name + "Shadow"));
                }
                if (tr.localScale.x < 0)
                {
                    objectShadowCustom.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
            else
            {
                // Without customShadow, an existing custom shadow is kept but set to Clear.
                if (objectShadowCustom != null)
                {
                    objectShadowCustom.SetSprite(spr.GetSpriteIdByName("Clear"));
                }
            }
        }
        spawnedShadow = true;
    }
    /// <summary>
    /// Removes the first interest on each agent that points at this object; the break stops that
    /// agent's scan after one removal.
    /// </summary>
    public void RemoveAgentInterests()
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent otherAgent = gc.agentList[i];
            foreach (Interest interest in otherAgent.interests)
            {
                if (interest.playfieldObject == this)
                {
                    otherAgent.interests.Remove(interest);
                    break;
                }
            }
        }
    }
    //quest
    public void FillChestAfterQuestAssigned()
    {
        // Refills this chest when its starting chunk is a quest target (except Retrieve,
        // RetrieveDontKill or FindBombs quests) or holds a quest giver or ender. It may refill
        // once per matching quest.
        foreach (Quest quest in gc.quests.mainQuestList)
        {
            if ((quest.chunkTarget == startingChunk && (quest.questType != "Retrieve" && quest.questType != "RetrieveDontKill" && quest.questType != "FindBombs")) || quest.chunkQuestGiver == startingChunk || quest.chunkQuestEnder == startingChunk)
            {
                try
                {
                    Debug.Log("FillChestAfterQuestAssigned: " + this + " - " + objectInvDatabase.InvItemList[0].invItemName);
                }
                catch
                {
                }
                objectInvDatabase.ClearInventory(false);
                objectInvDatabase.FillChest(true);
                try
                {
                    Debug.Log("FillChestAfterQuestAssigned2: " + this + " - " + objectInvDatabase.InvItemList[0].invItemName);
                }
                catch
                {
                }
            }
        }
    }
    public void RemoveMe()
    {
        // Takes the object out of every shared list and the quest lists and updates the
        // pathfinding graph. It is then reset into its pool in streaming, deactivated in single
        // player with pools, and destroyed otherwise.
        RemoveAgentInterests();
        gc.playfieldObjectDic.Remove(UID);
        gc.objectRealList.Remove(this);
        gc.objectRealListActive.Remove(this);
        gc.objectRealListAnimator.Remove(this);
        gc.objectRealListAnimatedSprite.Remove(this);
        gc.objectRealListUpdate.Remove(this);
        gc.objectRealListLateUpdate.Remove(this);
        gc.objectRealListWithDestroyed.Remove(this);
        gc.quests.RemoveObjectFromQuestLists(this);
        gc.quests.bigQuestObjectList.Remove(this);
        //turn objects off which lie on walls
        if (graphUpdateScene.GetBounds().center != Vector3.zero)//so the scanner doesn't get upset
        {
            graphUpdateScene.Apply();
        }
        if (gc.objectPools == true)
        {
            if (gc.streamingWorld == true)
            {
                ObjectRealPool tempPool = gc.poolsScene.objectRealPoolDic[prefabName];
                gc.poolsScene.ResetObjectReal(this, tempPool);
                gc.poolsScene.ResetObjectRealStreamingExtras(this, tempPool);
            }
            else
            {
                if (gc.multiplayerMode == false)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void RemoveMeLight()
    {
        // Lighter removal. It keeps the LateUpdate and WithDestroyed lists and bigQuestObjectList
        // entries, clears extras, and leaves the object alive with the Clear sprite and its
        // highlight off.
        RemoveAgentInterests();
        gc.playfieldObjectDic.Remove(UID);
        gc.objectRealList.Remove(this);
        gc.objectRealListActive.Remove(this);
        gc.objectRealListAnimator.Remove(this);
        gc.objectRealListAnimatedSprite.Remove(this);
        gc.objectRealListUpdate.Remove(this);
        gc.quests.RemoveObjectFromQuestLists(this);
        //turn objects off which lie on walls
        if (graphUpdateScene.GetBounds().size != Vector3.zero)//so the scanner doesn't get upset
        {
            graphUpdateScene.Apply();
        }
        DestroyObjectExtras();
        spr.SetSprite("Clear");
        try
        {
            objectSprite.sprH.gameObject.SetActive(false);
        }
        catch
        {
        }
    }
    /// <summary>
    /// Outside streaming the do-while waits at least one frame even if loading is already complete.
    /// </summary>
    protected IEnumerator RemoveAtStartOfLevel()
    {
        if (gc.streamingWorld == true)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            do
            {
                yield return null;
            }
            while (gc.loadComplete == false);
        }
        RemoveMe();
    }
    /// <summary>
    /// Once loaded, this removes the object when its chunk has a qualifying quest, after first
    /// taking SafeCombination items from agents in that chunk.
    /// </summary>
    protected IEnumerator RemoveIfChunkHasQuest()
    {
        if (gc.streamingWorld == true)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            do
            {
                yield return null;
            }
            while (gc.loadComplete == false);
        }
        foreach (Quest quest in gc.quests.mainQuestList)
        {
            if ((quest.chunkTarget == startingChunk && (quest.questType != "Retrieve" && quest.questType != "RetrieveDontKill" && quest.questType != "FindBombs")) || quest.chunkQuestGiver == startingChunk || quest.chunkQuestEnder == startingChunk)
            {
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent tempAgent = gc.agentList[i];
                    if (tempAgent.startingChunk == startingChunk && tempAgent.inventory.HasItem("SafeCombination") == true)
                    {
                        InvItem myItem = tempAgent.inventory.FindItem("SafeCombination");
                        tempAgent.inventory.DestroyItem(myItem);
                    }
                }
                RemoveMe();
            }
        }
    }
    /// <summary>
    /// On the server, removes a use-object that no quest linked to useForQuest by the time loading
    /// finished.
    /// </summary>
    protected IEnumerator RemoveUseObjectIfNoQuest()
    {
        if (gc.streamingWorld == true)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            do
            {
                yield return null;
            }
            while (gc.loadComplete == false);
        }
        if (useForQuest == null)
        {
            if (gc.serverPlayer == true)
            {
                RemoveMe();
            }
        }
    }
    /// <summary>
    /// On the server, removes a destroy-object that no quest linked to destroyForQuest.
    /// </summary>
    protected IEnumerator RemoveDestroyObjectIfNoQuest()
    {
        if (gc.streamingWorld == true)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            do
            {
                yield return null;
            }
            while (gc.loadComplete == false);
        }
        if (destroyForQuest == null)
        {
            if (gc.serverPlayer == true)
            {
				RemoveMe();
            }
        }
    }
    /// <summary>
    /// Probes 0.88 to each side at three heights and 0.64 above and below at three x offsets. If
    /// another ObjectReal sits there and that side's neighbour tile is outdoors, the object is
    /// removed, unless it is indoors in a user-created chunk.
    /// </summary>
    protected IEnumerator RemoveIfNextToObject()
    {
        if (gc.streamingWorld == true)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            do
            {
                yield return null;
            }
            while (gc.loadComplete == false);
        }
        bool removeObject = false;
        if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.88f, tr.position.y), "ObjectReal", "Any") || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.88f, tr.position.y + 0.32f), "ObjectReal", "Any")
            || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.88f, tr.position.y - 0.32f), "ObjectReal", "Any"))
        {
            if (gc.tileInfo.IsIndoors(new Vector3(tr.position.x + 0.64f, tr.position.y, 0)) == false)
            {
                removeObject = true;
            }
        }
        if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.88f, tr.position.y), "ObjectReal", "Any") || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.88f, tr.position.y + 0.32f), "ObjectReal", "Any")
            || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.88f, tr.position.y - 0.32f), "ObjectReal", "Any"))
        {
            if (gc.tileInfo.IsIndoors(new Vector3(tr.position.x - 0.64f, tr.position.y, 0)) == false)
            {
                removeObject = true;
            }
        }
        if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Any") || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.32f, tr.position.y + 0.64f), "ObjectReal", "Any")
            || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.32f, tr.position.y + 0.64f), "ObjectReal", "Any"))
        {
            if (gc.tileInfo.IsIndoors(new Vector3(tr.position.x, tr.position.y + 0.88f, 0)) == false)
            {
                removeObject = true;
            }
        }
        if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Any") || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.32f, tr.position.y - 0.64f), "ObjectReal", "Any")
            || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.32f, tr.position.y - 0.64f), "ObjectReal", "Any"))
        {
            if (gc.tileInfo.IsIndoors(new Vector3(tr.position.x, tr.position.y - 0.88f, 0)) == false)
            {
                removeObject = true;
            }
        }
        if (startingChunkReal != null)
        {
            if (gc.tileInfo.IsIndoors(tr.position) == true && startingChunkReal.userCreated == true)
            {
                removeObject = false;
            }
        }
        if (removeObject == true)
        {
            RemoveMe();
        }
    }
    public override bool StreamingDontDisappear(bool secondPass)
    {
        // Quest objects stay when their chunk unloads; the base result is ignored.
        base.StreamingDontDisappear(secondPass);
        if (isQuestObject == true)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Once loaded, the server spawns the linked agent at the object's position.
    /// </summary>
    public IEnumerator SpawnObjectAgentAtStart()
    {
        if (gc.streamingWorld == true)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            while (gc.loadComplete == false)
            {
                yield return null;
            }
        }
        if (gc.serverPlayer == true)
        {
            objectAgent = gc.spawnerMain.SpawnAgent(tr.position, this, "ObjectAgent", this);
            hasObjectAgent = true;
        }
    }
    public Agent SpawnObjectAgent()
    {
        // Only the server spawns; on a client this returns the current objectAgent, possibly null.
        if (gc.serverPlayer == true)
        {
            Vector3 spawnPosition = tr.position;
            if (objectName == "Door")
            {
                spawnPosition = FindDoorObjectAgentPos();
            }
            objectAgent = gc.spawnerMain.SpawnAgent(spawnPosition, this, "ObjectAgent", this);
            hasObjectAgent = true;
        }
        return objectAgent;
    }
    IEnumerator SpawnObjectAgent2(Agent objectAgent)
    {
        // Turns off the linked agent's collision one frame after linking.
        yield return null;
        objectAgent.brainUpdate.TurnOffCollision();
    }
    public Vector3 FindDoorObjectAgentPos()
    {
        // Offsets the door agent by facing: N moves down 0.16, S up 0.4, E left 0.24 and W right
        // 0.24. Any other value uses the door's position.
        Vector3 spawnPosition = tr.position;
        if (direction == "N")
        {
            spawnPosition = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
        }
        else if (direction == "S")
        {
            spawnPosition = new Vector3(tr.position.x, tr.position.y + 0.4f, tr.position.z);
        }
        else if (direction == "E")
        {
            spawnPosition = new Vector3(tr.position.x - 0.24f, tr.position.y, tr.position.z);
        }
        else if (direction == "W")
        {
            spawnPosition = new Vector3(tr.position.x + 0.24f, tr.position.y, tr.position.z);
        }
        return spawnPosition;
    }
    public void RemoveObjectAgent()
    {
        if (objectAgent != null)
        {
            // Marks the agent dead before destroying it, then clears both the link and
            // hasObjectAgent.
            objectAgent.dead = true;
            objectAgent.DestroyMe();
            objectAgent = null;
            hasObjectAgent = false;
        }
    }
    public void UseObjectForQuest(Agent myAgent)
    {
        usedQuestObject = myAgent;
        usedObject = true;
        // The tally index is player number minus 1; NPC users are recorded in usedQuestObject but
        // not tallied.
        if (usedQuestObject.isPlayer > 0 && useForQuest != null)
        {
            useForQuest.playerTally[usedQuestObject.isPlayer - 1]++;
        }
    }
    public bool QuestInvolvementFull()
    {
        // True when the object is tied to a use quest, a destroy quest or a quest chest.
        if (useForQuest != null || destroyForQuest != null || questChest == true)
        {
            return true;
        }
        return false;
    }

    public IEnumerator HackOwnCheck()//only for laptop and hacking tool
    {
        // Runs the Operating ownership check at once, then waits 0.4 s.
        if (interactingAgent != null)
        {
            gc.OwnCheck(interactingAgent, go, "Operating", 0);
        }
        yield return new WaitForSeconds(0.4f);
    }
    public void TreasureBonus(Agent myAgent)
    {
    }
    public virtual void StartFireInObject()
    {
    }
    public virtual void StopFireInObject(Agent myAgent)
    {
    }
    public virtual void StopFireParticles()
    {
        // Stops emission and clears ora.hasParticleEffect; it does nothing without an attached
        // effect.
        if (attachedParticleEffect != null)
        {
            ParticleSystem.EmissionModule emission = attachedParticleEffect.GetComponent<ParticleSystem>().emission;
            emission.enabled = false;
            ora.hasParticleEffect = false;
        }
    }
    public void SetTileOwner()
    {
        StartCoroutine(SetTileOwner2());
    }
    /// <summary>
    /// Waits for loading, then copies owner onto the tile fetched at Awake or RecycleAwake.
    /// </summary>
    IEnumerator SetTileOwner2()
    {
        if (gc.streamingWorld == true)
        {
            while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
            {
                yield return null;
            }
        }
        else
        {
            while (gc.loadComplete == false)
            {
                yield return null;
            }
        }
        curTileData.owner = owner;
    }
    public virtual void TossObjectPickUp()
    {
    }
    /// <summary>
    /// Places the agent's helper 3 units to the side. For N or S doors it moves along x, toward the
    /// path point 5 waypoints ahead, or the current waypoint when that index is out of range.
    /// Without a path, a facing angle between 90 and 270 sends it left. E or W doors use y the same
    /// way.
    /// </summary>
    public void SetMustStopAgentHelperPos(Agent myAgent, string myDir)
    {
        if (myDir == "N" || myDir == "S")
        {
            if (myAgent.pathfindingAI.path != null)
            {
                Vector3 myPosition = myAgent.tr.position;
                Vector3 targetPosition = Vector3.zero;
                try
                {
                    targetPosition = myAgent.pathfindingAI.path.vectorPath[myAgent.pathfindingAI.currentWaypoint + 5];
                }
                catch
                {
                    targetPosition = myAgent.pathfindingAI.path.vectorPath[myAgent.pathfindingAI.currentWaypoint];
                }
                if (targetPosition.x > myPosition.x)
                {
                    myAgent.agentHelperTr.position = new Vector3(myPosition.x + 3, myPosition.y);
                }
                else
                {
                    myAgent.agentHelperTr.position = new Vector3(myPosition.x - 3, myPosition.y);
                }
            }
            else
            {
                Vector3 myPosition = myAgent.tr.position;
                float angleZ = myAgent.tr.eulerAngles.z;
                if (angleZ > 90f && angleZ < 270f)
                {
                    myAgent.agentHelperTr.position = new Vector3(myPosition.x - 3, myPosition.y);
                }
                else
                {
                    myAgent.agentHelperTr.position = new Vector3(myPosition.x + 3, myPosition.y);
                }
            }
        }
        else
        {
            if (myAgent.pathfindingAI.path != null)
            {
                Vector3 myPosition = myAgent.tr.position;
                Vector3 targetPosition = Vector3.zero;
                try
                {
                    targetPosition = myAgent.pathfindingAI.path.vectorPath[myAgent.pathfindingAI.currentWaypoint + 5];
                }
                catch
                {
                    targetPosition = myAgent.pathfindingAI.path.vectorPath[myAgent.pathfindingAI.currentWaypoint];
                }
                if (targetPosition.y > myPosition.y)
                {
                    myAgent.agentHelperTr.position = new Vector3(myPosition.x, myPosition.y + 3);
                }
                else
                {
                    myAgent.agentHelperTr.position = new Vector3(myPosition.x, myPosition.y - 3);
                }
            }
            else
            {
                Vector3 myPosition = myAgent.tr.position;
                float angleZ = myAgent.tr.eulerAngles.z;
                if (angleZ > 0 && angleZ < 180f)
                {
                    myAgent.agentHelperTr.position = new Vector3(myPosition.x, myPosition.y + 3);
                }
                else
                {
                    myAgent.agentHelperTr.position = new Vector3(myPosition.x, myPosition.y - 3);
                }
            }
        }
    }
    public void SetSDangerousToWalk(bool surrounding)
    {
        // Marks the object's tile, and with surrounding also all eight neighbours 0.64 away, as
        // dangerous to walk.
        gc.tileInfo.GetTileData(tr.position).dangerousToWalk = true;
        if (surrounding == true)
        {
            gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y + 0.64f)).dangerousToWalk = true;
            gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y - 0.64f)).dangerousToWalk = true;
            gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y)).dangerousToWalk = true;
            gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y + 0.64f)).dangerousToWalk = true;
            gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y - 0.64f)).dangerousToWalk = true;
            gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y)).dangerousToWalk = true;
            gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y + 0.64f)).dangerousToWalk = true;
            gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y - 0.64f)).dangerousToWalk = true;
        }
    }
    /// <summary>
    /// True when a remote player caused the damage: an agent directly, an item through its owner or
    /// else hitCauser, or an explosion through its agent.
    /// </summary>
    public bool FindMustSpawnExplosionOnClients(PlayfieldObject damagerObject)
    {
        if (damagerObject != null)
        {
            if (damagerObject.playfieldObjectType == "Agent")
            {
                Agent damagerAgent = (Agent)damagerObject;
                if (damagerAgent.isPlayer > 0 && damagerAgent.localPlayer == false)
                {
                    return true;
                }
            }
            else if (damagerObject.playfieldObjectType == "Item")
            {
                Item damagerItem = (Item)damagerObject;
                Agent causerAgent = damagerItem.owner;
                if (causerAgent == null)
                {
                    causerAgent = damagerItem.hitCauser;
                }
                if (causerAgent != null && causerAgent.isPlayer > 0 && causerAgent.localPlayer == false)
                {
                    return true;
                }
            }
            else if (damagerObject.playfieldObjectType == "Explosion")
            {
                Explosion damagerExplosion = (Explosion)damagerObject;
                Agent causerAgent = damagerExplosion.agent;
                if (causerAgent != null && causerAgent.isPlayer > 0 && causerAgent.localPlayer == false)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Empty hook for NPC use of the object.
    /// </summary>
    public virtual void NPCUseObject(Agent interactingNPC, PlayfieldObject extraObject)
    {
    }
    /// <summary>
    /// When false, DestroyMe2 keeps the inventory instead of spilling and clearing it.
    /// </summary>
    public bool canSpill = true;
    /// <summary>
    /// 99 means not set; see ShiftTowardWalls.
    /// </summary>
    public float shiftAmountN = 99;
    public float shiftAmountS = 99;
    public float shiftAmountEW = 99;
    public int maxCount = 999999;//max that can be in a structure, outdoors, etc.  
    /// <summary>
    /// Noise volume that DestroyMeGeneric spawns on the server.
    /// </summary>
    public int noiseHitVol = 1;
    /// <summary>
    /// Cleared by RevertAllVars.
    /// </summary>
    public List<ObjectSprite> extraSprites = new List<ObjectSprite>();
    /// <summary>
    /// Agents inside their 0.05 s repeat window; see CollisionEnter and AgentCollisionTimer.
    /// </summary>
    private List<Agent> AgentCollisions = new List<Agent>();
    /// <summary>
    /// This list and potentialTrapTypes grow together in FindTraps, so entry i of each describes
    /// the same trap.
    /// </summary>
    public List<ObjectReal> potentialTraps = new List<ObjectReal>();
    public List<string> potentialTrapTypes = new List<string>();
    /// <summary>
    /// Updates onCamera and returns it. Inactive or not-real objects are never on camera. The else
    /// branch tests each player camera's viewport with a 10% margin. The first branch tests a box
    /// 13 by 8 units each way around gc.playerAgent's camera, and, when split screen is on, around
    /// the other players' cameras too.
    /// </summary>
    public bool ObjectRealOnCamera()
    {
        if (activeObject == false || notRealObject == true)
        {
            onCamera = false;
            return false;
        }
        if ((gc.coopMode == false && gc.fourPlayerMode == false) || gc.splitScreen == true)
        {
            float cameraX = 13;
            float cameraY = 8;
            Vector2 cameraPosition = gc.playerAgent.agentCamera.curPosition;
            // Strict box test: with the camera at (0,0), an object at (12,7) is on camera and one
            // at (13,0) is not.
            if (cameraPosition.x > curPosition.x - cameraX && cameraPosition.x < curPosition.x + cameraX && cameraPosition.y > curPosition.y - cameraY && cameraPosition.y < curPosition.y + cameraY)
            {
                onCamera = true;
                return true;
            }
            if (gc.coopMode == true || gc.fourPlayerMode == true)
            {
                cameraPosition = gc.playerAgent2.agentCamera.curPosition;
                if (cameraPosition.x > curPosition.x - cameraX && cameraPosition.x < curPosition.x + cameraX && cameraPosition.y > curPosition.y - cameraY && cameraPosition.y < curPosition.y + cameraY)
                {
                    onCamera = true;
                    return true;
                }
                if (gc.fourPlayerMode == true)
                {
                    cameraPosition = gc.playerAgent3.agentCamera.curPosition;
                    if (cameraPosition.x > curPosition.x - cameraX && cameraPosition.x < curPosition.x + cameraX && cameraPosition.y > curPosition.y - cameraY && cameraPosition.y < curPosition.y + cameraY)
                    {
                        onCamera = true;
                        return true;
                    }
                    if (gc.sessionDataBig.threePlayer == false)
                    {
                        cameraPosition = gc.playerAgent4.agentCamera.curPosition;
                        if (cameraPosition.x > curPosition.x - cameraX && cameraPosition.x < curPosition.x + cameraX && cameraPosition.y > curPosition.y - cameraY && cameraPosition.y < curPosition.y + cameraY)
                        {
                            onCamera = true;
                            return true;
                        }
                    }
                }
            }
        }
        else
        {
            Vector3 realPositionInWorldSpace = curPosition;
            Vector3 pos = gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(realPositionInWorldSpace);
            // The viewport bounds of -0.1 and 1.1 accept objects just off screen, for example x =
            // 1.05.
            if (pos.x > -0.1f && pos.x < 1.1f && pos.y > -0.1f && pos.y < 1.1f)
            {
                onCamera = true;
                return true;
            }
            if (gc.coopMode == true || gc.fourPlayerMode == true)
            {
                pos = gc.playerAgent2.agentCamera.originalCamera.WorldToViewportPoint(realPositionInWorldSpace);
                if (pos.x > -0.1f && pos.x < 1.1f && pos.y > -0.1f && pos.y < 1.1f)
                {
                    onCamera = true;
                    return true;
                }
                if (gc.fourPlayerMode == true)
                {
                    pos = gc.playerAgent3.agentCamera.originalCamera.WorldToViewportPoint(realPositionInWorldSpace);
                    if (pos.x > -0.1f && pos.x < 1.1f && pos.y > -0.1f && pos.y < 1.1f)
                    {
                        onCamera = true;
                        return true;
                    }
                    if (gc.sessionDataBig.threePlayer == false)
                    {
                        pos = gc.playerAgent4.agentCamera.originalCamera.WorldToViewportPoint(realPositionInWorldSpace);
                        if (pos.x > -0.1f && pos.x < 1.1f && pos.y > -0.1f && pos.y < 1.1f)
                        {
                            onCamera = true;
                            return true;
                        }
                    }
                }
            }
        }
        onCamera = false;
        return false;
    }
    public void ChangePathing()
    {
        // Asks every active brain agent whose pathing is 1 to recompute its path.
        List<Agent> tempList = gc.activeBrainAgentList;
        for (int i = 0; i < gc.activeBrainAgentList.Count; i++)
        {
            Agent otherAgent = tempList[i];
            if (otherAgent.pathing == 1)//pathfinding
            {
                otherAgent.pathfindingAI.rePath = true;
            }
        }
    }
    public void Say(string myMessage)
    {
        // Silent once destroying or destroyed. The server also sends the dialogue key to clients.
        if (destroying == false && destroyed == false)
        {
            gc.spawnerMain.SpawnTalkText(this, gc.nameDB.GetName(myMessage, "Dialogue"), false);
            if (gc.multiplayerMode == true && gc.serverPlayer == true)
            {
                objectMultObject.CallRpcSayDialogueObject(myMessage, false);
            }
        }
    }

    public virtual void SetObjectNameDisplay(Agent myAgent)
    {
        // Shows objectRealRealName, not the two-line name.
        myAgent.worldSpaceGUI.objectNameDisplayText.text = objectRealRealName;
    }
    public virtual void SimulateRb(bool isSimulated, bool changeStatus)
    {

    }
    //button stuff
    public void HackExplode(Agent causerAgent)
    {
        // On the server, a door explodes through its detonator and generators or mines are
        // destroyed. Any other object spawns a single Hack explosion, guarded by spawnedExplosion
        // and with its sprite forced active. A client forwards HackExplode instead.
        if (gc.serverPlayer == true)
        {
            if (objectName == "Door")
            {
                Door door = (Door)this;
                door.doorDetonatorAgent = causerAgent;
                door.DoorDetonatorExplode();
            }
            else if (objectName == "Generator" || objectName == "Generator2" || objectName == "Mine")
            {
                DestroyMe(causerAgent);
            }
            else
            {
                if (spawnedExplosion == false)
                {
                    spawnedExplosion = true;
                    if (objectSprite.go.activeSelf == false)
                    {
                        objectSprite.go.SetActive(true);
                    }
                    hackExploding = true;
                    bool isEveryone = false;
                    if (causerAgent != null)
                    {
                        // isEveryone is set when a remote player caused the explosion.
                        if (causerAgent.isPlayer > 0 && causerAgent.localPlayer == false)
                        {
                            isEveryone = true;
                        }
                    }
                    Explosion explosion = gc.spawnerMain.SpawnExplosion(causerAgent, tr.position, "Hack", false, -1, false, isEveryone);
                    explosion.realSource = this;
                }
            }
        }
        else
        {
            causerAgent.objectMult.ObjectAction(objectNetID, "HackExplode");
        }
    }
    public override void PressedButton(string buttonText)
    {
        // A price of 0 is used when none is given.
        PressedButton(buttonText, 0);
    }
    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        if (buttonText == "HackExplode")
        {
            HackExplode(interactingAgent);
        }
        else if (buttonText == "CollectPart")
        {
            // Starts a 5 s Collecting bar, which FinishedOperating turns into CollectPart. Noise
            // is made only for functional objects and agents without OperateSecretly.
            StartCoroutine(Operating(interactingAgent, null, 5f, true, "Collecting"));
            if (interactingAgent.statusEffects.hasTrait("OperateSecretly") == false)
            {
                if (functional == true)
                {
                    gc.spawnerMain.SpawnNoise(tr.position, 1, interactingAgent, "Normal", interactingAgent);
                    gc.audioHandler.Play(this, "Hack");
                    SpawnParticleEffect("Hack", tr.position);
                    gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
                    gc.OwnCheck(interactingAgent, go, "Normal");
                }
            }
        }
    }
    public void HackObject(Agent agent)
    {
        // Hackers using their super ability, or agents with HackImmediate, skip the 2 s Hacking
        // bar.
        if ((agent.agentName == "Hacker" && agent.oma.superSpecialAbility == true) || agent.statusEffects.hasTrait("HackImmediate"))
        {
            ShowObjectButtons();
        }
        else
        {
            StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
        }
    }
    public void ShowCollectAlienPartButton()
    {
        // Adds CollectPart at price 0 to the existing buttons.
        if (CanCollectAlienPart() == true)
        {
            buttons.Add("CollectPart");
            buttonPrices.Add(0);
        }
    }
    public bool CanCollectAlienPart()
    {
        // Requires the Alien big quest, fewer than 3 parts, a near interaction, no mayor in the
        // level, and no part already collected from this object.
        if (interactingAgent.bigQuest == "Alien")
        {
            if (interactingAgent.oma.bigQuestObjectCount < 3)
            {
                if (interactingAgent.interactionHelper.interactingFar == false)
                {
                    if (gc.loadLevel.LevelContainsMayor() == false)
                    {
                        if (CollectedPart() == false)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    public override void DetermineButtons()
    {
        // Adds nothing beyond the base buttons.
        base.DetermineButtons();
    }
    public override void FinishedOperating()
    {
        base.FinishedOperating();
        // Far interactions are ignored; a finished Collecting bar collects the part and ends the
        // interaction.
        if (interactingAgent.interactionHelper.interactingFar == false)
        {
            string curOperatingBarType = operatingBarType;
            if (curOperatingBarType == "Collecting")
            {
                CollectPart();
                StopInteraction();
            }
        }
    }
    //save world data
    public virtual void CheckSaveWorldData()
    {
        // Records the object only when it differs from a freshly loaded one: moved, damaged,
        // destroyed, player-added, displaced, broken, a quest object, or a changed chest.
        if (streamingModified == true || damageTotal != 0 || destroying == true || playerAdded == true || notInOriginalLocation == true || functional == false || isQuestObject == true || modifiedChestStreaming == true)
        {
            gc.saveLoadStreaming.UpdateTileObject(this);
        }
    }
    public virtual void SaveWorldData(WorldDataObject worldData, int elementPosition)
    {
        // Writes one column of the parallel arrays at elementPosition. damageTotal is truncated,
        // so 12.7 is saved as 12.
        worldData.objectNameList[elementPosition] = objectName;
        worldData.destroyedList[elementPosition] = destroying;
        worldData.disappearedList[elementPosition] = notInOriginalLocation;
        worldData.functionalList[elementPosition] = functional;
        worldData.playerAddedList[elementPosition] = playerAdded;
        worldData.damageTotalList[elementPosition] = (int)damageTotal;
        if (objectInvDatabase != null)
        {
            // Saves exactly the first three inventory slots, so a chest must have at least three
            // entries.
            for (int i = 0; i < 3; i++)
            {
                string itemName = objectInvDatabase.InvItemList[i].invItemName;
                int itemCount = objectInvDatabase.InvItemList[i].invItemCount;
                worldData.invItemList[i][elementPosition] = itemName;
                worldData.invItemCountList[i][elementPosition] = itemCount;
            }
        }
    }
    public virtual void LoadWorldData(WorldDataObject worldData, int elementPosition)
    {
        // Loading always marks the object modified, so CheckSaveWorldData will keep saving it.
        streamingModified = true;
        notInOriginalLocation = worldData.disappearedList[elementPosition];
        if (worldData.destroyedList[elementPosition] == true)
        {
            destroyed = true;
            destroying = true;
            bool spawnWreckage = true;
            // Wreckage is spawned only the first time the current chunk spawns.
            if (gc.streamingWorldController.curWorldChunk != null && gc.streamingWorldController.curWorldChunk.spawnedOnce == true)
            {
                spawnWreckage = false;
            }
            if (spawnWreckage == true)
            {
                gc.spawnerMain.SpawnWreckagePileObject(tr.position, objectName, false);
            }
        }
        functional = worldData.functionalList[elementPosition];
        playerAdded = worldData.playerAddedList[elementPosition];
        damageTotal = worldData.damageTotalList[elementPosition];
        // Looks up the inventory again, because Start may not have run yet when loading.
        objectInvDatabase = gameObject.GetComponent<InvDatabase>();
        if (objectInvDatabase != null)
        {
            List<string> itemNameList = new List<string>();
            List<int> itemCountList = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                itemNameList.Add(worldData.invItemList[i][elementPosition]);
                itemCountList.Add(worldData.invItemCountList[i][elementPosition]);
            }
            StartCoroutine(LoadWorldData2(itemNameList, itemCountList));
        }
    }
    IEnumerator LoadWorldData2(List<string> itemNameList, List<int> itemCountList)
    {
        // Waits until the inventory exists, then replaces its contents with the saved non-empty
        // slots.
        while (objectInvDatabase.createdInventory == false)
        {
            yield return null;
        }
        objectInvDatabase.ClearInventory(true);
        bool somethingInChest = false;
        for (int i = 0; i < 3; i++)
        {
            string itemName = itemNameList[i];
            int itemCount = itemCountList[i];
            if (itemName != "" && itemName != null)
            {
                objectInvDatabase.AddItem(itemName, itemCount);
                somethingInChest = true;
            }
        }
        objectInvDatabase.filledChestStreaming = true;
        // An empty chest becomes non-interactable once its lightReal exists.
        if (somethingInChest == false)
        {
            while (lightReal == null)
            {
                yield return null;
            }
            MakeChestNonInteractable();
        }
    }
    public void SetLightBrightness()
    {
    }
    /// <summary>
    /// Empty per-frame hook for objects that set hasUpdate.
    /// </summary>
    public virtual void ObjectUpdate()
    {
    }
    /// <summary>
    /// Empty late-frame hook for objects that set hasLateUpdate.
    /// </summary>
    public virtual void ObjectLateUpdate()
    {
    }
}
