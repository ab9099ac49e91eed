using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Video;
using UnityEngine.Networking;
using Rewired;
using Pathfinding;
using UnityEngine.SceneManagement;
/// <summary>
/// Networking for this component uses channel 3 with a 0.1 second send interval.
/// </summary>
[NetworkSettings(channel = 3, sendInterval = 0.1f)]    // for dirty objects that just move
public class PlayfieldObject : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Set in Awake from gc.UIDCount, which is then incremented, so each instance gets a number
    /// higher than every earlier one. It is the key this object uses in gc.playfieldObjectDic, and
    /// every removal path (DestroyMe, DestroyBullet, DestroyNoise, OnDestroy, RemoveObjectRealLate)
    /// removes it by this key.
    /// </summary>
    public int UID;
    public int curChunk;
    public int curOwnerTile;
    /// <summary>
    /// When set, DestroyKeyItem reads its description directly. When null, it falls back to
    /// searching gc.loadLevel.levelChunks for the chunk whose chunkID equals startingChunk.
    /// </summary>
    public Chunk startingChunkReal;
    public bool hasStartingChunkReal;
    public string chunkFunctionType;
    public string scenarioChoice;
    public int streamingChunkObjectID;
    /// <summary>
    /// Network id passed to the Cmd and Rpc calls that name this object (InteractFar,
    /// StopInteraction, MakeChestNonInteractable and others). RevertAllVars sets it to
    /// NetworkInstanceId.Invalid so a pooled object never carries an old id.
    /// </summary>
    public NetworkInstanceId objectNetID;

    /// <summary>
    /// Guard for RemoveObjectRealLate: it is set when the coroutine starts and cleared after its
    /// one second wait, so a second start in that window does nothing.
    /// </summary>
    bool removingObjectRealLate = false;
    /// <summary>
    /// Fallback store for objectName. The hole and generic branches of the property use it when
    /// reading or writing their sync component throws, for example when that component is absent.
    /// </summary>
    public string objectName2;

    /// <summary>
    /// Set true at the start of Awake; nothing else in this class clears it.
    /// </summary>
    public bool didAwake;
    public bool dirtyObject;

    /// <summary>
    /// Only FakeSetActive and FakeSetInactive toggle it, and RevertAllVars clears it.
    /// </summary>
    public bool fakeActive;
    public bool immediateInteractions;
    /// <summary>
    /// When true, StopInteraction skips turning the interacting agent to face this object.
    /// </summary>
    public bool justInteractedImmediate;

    /// <summary>
    /// Network components are looked up on this GameObject in Awake; each can be null when the
    /// prefab lacks it.
    /// </summary>
    public NetworkVisibility networkVisibility;
    public NetworkIdentity networkIdentity;
    public ObjectMult objectMult;
    public ObjectMultExtra objectMultExtra;
    public ObjectMultExtraVars objectMultExtraVars;
    public ObjectMultUnreliable objectMultUnreliable;
    public ObjectMultReliableFragmented objectMultReliableFragmented;
    public ObjectMultObject objectMultObject;
    public ObjectMultItem objectMultItem;
    public ObjectMultPlayfield objectMultPlayfield;
    public ObjectMultAgent objectMultAgent;
    /// <summary>
    /// Per-kind sync components that the forwarding properties dispatch to. They are fetched in
    /// Awake with GetComponent, and the first kind flag that is true picks one: agent, object, item
    /// or wreckage, fire, gas, hole, and otherwise generic. Only the hole and generic objectName
    /// paths catch a missing component; every other property throws when its component is absent.
    /// </summary>
    public ObjectMultObject ora;
    public ObjectMultAgent oma;
    public ObjectMultItem oia;
    public ObjectMultFire ofa;
    public ObjectMultGas osa;
    public ObjectMultHole oha;
    public ObjectMultGeneric oga;

    /// <summary>
    /// objectInvDatabase is what ShowChest opens and what HideChest tests for emptiness;
    /// specialInvDatabase is created by SetupSpecialInvDatabase and opened by ShowNPCChest.
    /// </summary>
    public InvDatabase playerInvDatabase;
    public InvDatabase objectInvDatabase;
    public InvDatabase agentInvDatabase;
    /// <summary>
    /// Instantiated at most once per object by SetupSpecialInvDatabase, as a child of tr placed at
    /// tr's position.
    /// </summary>
    public InvDatabase specialInvDatabase;
    public GameObject specialInvDatabasePrefab;
    public MainGUI mainGUI;
    public WorldSpaceGUI worldSpaceGUI;
    public PlayfieldObjectInteractions playfieldObjectInteractions;
    // Button Helper Vars - these are all temporary and get reset
    public List<string> buttons = new List<string>();
    /// <summary>
    /// buttons, buttonsExtra and buttonPrices are always cleared together (DetermineButtons and
    /// RevertAllVars) and handed together to worldSpaceGUI.ShowObjectButtons. Subclass overrides of
    /// DetermineButtons refill them after the base clear.
    /// </summary>
    public List<string> buttonsExtra = new List<string>();
    public List<int> buttonPrices = new List<int>();
    public int buttonsBeforePush;

    // Pathinfg Variables
    public GraphUpdateScene graphUpdateScene;

    // Visual Variables
    public Shader defaultShader;
    /// <summary>
    /// Set to white in Awake.
    /// </summary>
    public Color defaultColor;
    public NetworkTransform networkTransform;
    public NetworkTransformMod networkTransformMod;

    // Particle Effect
    public ParticleEffect particleEffect;
    /// <summary>
    /// Both particle flags are only reset in RevertAllVars here.
    /// </summary>
    public bool particleEffectGetsDeattached;
    public bool particleEffectAttached;

    /// <summary>
    /// While false, TickEndAftermath skips its screen shake and TickEndDamage skips its blood
    /// particles. StopTickEndShakes clears it for three frames after each aftermath, so hits
    /// landing in those frames do not shake again.
    /// </summary>
    private bool tickEndShakes = true;

    public bool dontDestroyOnLevelEnd;     // For things like the Briefcase
    /// <summary>
    /// Reset with cameFromFakeStreaming in RevertAllVars; both are otherwise only stored here.
    /// </summary>
    public bool fakeStreaming;
    public bool cameFromFakeStreaming;

    // Scripts and Containers
    public GameController gc;
    public GameResources gr;
    public Transform tr;
    public Rigidbody2D rb;
    /// <summary>
    /// go, tr and rb are cached in Awake as this GameObject, its Transform and its Rigidbody2D, so
    /// later code avoids repeated lookups.
    /// </summary>
    public GameObject go;
    /// <summary>
    /// Awake takes spr, sprTr and objectSprite from the first child. Objects tagged Agent take them
    /// from that child's first child instead, and ObjectReal-tagged objects use the nested sprite
    /// only when the first child had none.
    /// </summary>
    public tk2dSprite spr;
    public Transform sprTr;
    public ObjectSprite objectSprite;
    public Danger danger;
    public AudioSource audioSource;
    /// <summary>
    /// Cleared to null by RevertAllVars with the other per-use references.
    /// </summary>
    public GameObject soundHelper;
    public Fire fire;
    public Fire destroyedByFire;
    public LightReal lightReal;
    public LightReal lightRealSpecial;
    public LightTemp lightTemp;
    public QuestMarker questObjectMarker;
    public QuestMarker nonQuestObjectMarker;
    public QuestMarker homeBaseMarker;
    public Agent counterAgent;
    /// <summary>
    /// FindDamage reads this on a damaged agent: when it was knocked by an agent and is bouncy,
    /// blame for a hazard or object-agent fire hit passes to lastHitByAgent.
    /// </summary>
    public PlayfieldObject knockedByObject;
    public Agent commander;                 // for paired drones, this is the one that other drones follow
    public Vector3 originalLocation;        // where the object was before it was moved (ex. JailDoor extender)
    public string description;
    public string playfieldObjectType;      // speeds things up instead of comparing tags
    public Agent interactingAgent;
    public TalkText talkText;
    /// <summary>
    /// Arrays of four entries, recreated in both Awake and RevertAllVars so a reused object starts
    /// with empty slots.
    /// </summary>
    public ObjectInfo[] objectInfo;
    public bool showingObjectInfo;
    public StateIndicator stateIndicator;

    /// <summary>
    /// Four entries, recreated with objectInfo in Awake and RevertAllVars.
    /// </summary>
    public bool[] visibleToMultPlayer;

    // Status
    public bool mouseable = true;
    public bool simpleObject;
    public bool tempNoInteractions;
    public bool tempNoMeleeHits;
    public bool notRealObject;
    public bool bulletsCanPass;
    public bool meleeCanPass;
    public bool blocksView;
    public string hazardType;
    /// <summary>
    /// FindDamage reads tickEndObject.bulletType to decide whether a later pellet still belongs to
    /// the shotgun volley being queued.
    /// </summary>
    public bulletStatus bulletType;
    public float observeDistance;
    public Vector3 observeLocation;
    public bool important;
    public bool chestReal;
    public float aimAtAngle;                // for bullets that can be aimed at an angle
    public float aimAtDistance;            // for bullets that can be aimed with additional distance required
    public bool spawnChanceSpecial;
    public bool dontSpawn;
    public bool burnt;
    public bool makeObjectsHaveColliders;
    public bool hasInteracted;
    public bool rogueVisionInvisible;
    public bool rogueVisionUseFar;
    public bool rogueVisionSeen;
    public bool lowInteractionPriority;
    public string ambientAudio;
    public bool specialCaseAmbient;
    public Vector2 curPosition;
    public Vector2 originalSpawnerPos;
    public Vector2 originalPosReal;
    public bool hasDanger;
    public bool dangerWasEnabled;
    public bool hasTalkText;
    public bool hackingToolUsed;
    public bool hiredHackerHacking;
    public bool justStoppedOperating;
    public bool spawnedExplosion;
    public bool spawnedBigQuestMarkerRecently;
    /// <summary>
    /// An int rather than a bool; RevertAllVars resets it to 0.
    /// </summary>
    public int hasStatusText;
    public bool nonLethal;
    public bool buttonsHaveTooltips;
    /// <summary>
    /// byte range 0 to 255, reset to 0 on revert.
    /// </summary>
    public byte lightAlpha;
    public int extraVar;
    public string extraVarString;
    public string extraVarString2;
    public string extraVarString3;
    public string extraVarString4;
    public int questTrigger;
    public GameObject audioObject;

    // How much damage to take and what for
    public int damagedAmount;

    /// <summary>
    /// Shotgun pellet damage queued by FindDamage for this tick. TickEndDamage applies it in one go
    /// and resets it to 0.
    /// </summary>
    public int tickEndDamage;
    /// <summary>
    /// Records whether the queued damage came from a client report; while true, TickEndAftermath
    /// applies no knockback.
    /// </summary>
    public bool tickEndDamageFromClient;
    /// <summary>
    /// Added to damageTotal when TickEndDamage checks the destroy threshold for accumulating
    /// objects, then reset to 0 at the end of every TickEndDamage call.
    /// </summary>
    public int damageThisTick;
    /// <summary>
    /// The damager of the queued shotgun hit. TickEndDamage passes it to ChangeHealth or
    /// DamagedObject and nulls it once applied.
    /// </summary>
    public PlayfieldObject tickEndObject;
    public Bullet tickEndBullet;
    public Quaternion tickEndRotation;
    /// <summary>
    /// When true, TickEndDamage runs its object-only threshold branch, which casts this to
    /// ObjectReal, then clears the flag.
    /// </summary>
    public bool shotgunHitsThisTick;
    /// <summary>
    /// Only reset here, to 0 on revert.
    /// </summary>
    public float recentlyKnockedBack;
    public bool importantToClient;
    public bool onCamera;
    public bool wasOnCamera;
    public bool tempRun;

    public bool hasOptionalQuest;
    public bool noAngerOnHit;

    public List<string> potentialQuestTypes = new List<string>();

    // Script
    public Agent playfieldObjectAgent;
    /// <summary>
    /// Typed references to this object's own subclass script. DestroyMe and OnDestroy use them to
    /// reach subclass lists and IDs, so each one is only meaningful when its matching kind flag is
    /// set.
    /// </summary>
    public ObjectReal playfieldObjectReal;
    public Item playfieldObjectItem;
    public Bullet playfieldObjectBullet;
    public Melee playfieldObjectMelee;
    public Noise playfieldObjectNoise;
    public Explosion playfieldObjectExplosion;
    public Fire playfieldObjectFire;
    public Gas playfieldObjectGas;
    /// <summary>
    /// Kind flags that drive every type dispatch in this class. The forwarding properties test them
    /// in a fixed order (agent, object, item or wreckage, fire, gas, hole), so if more than one is
    /// set, the earliest in that order wins.
    /// </summary>
    public bool isAgent;
    public bool isItem;
    public bool isWreckage;
    public bool isObjectReal;
    public bool isBullet;
    public bool isMelee;
    public bool isNoise;
    public bool isExplosion;
    public bool isFire;
    public bool isGas;
    public bool isHole;
    /// <summary>
    /// When either flag is set on an ObjectReal, OnDestroy leaves the object pool bookkeeping
    /// untouched.
    /// </summary>
    public bool dontRecycleOrDestroy;
    public bool mustDestroyNotRecycle;
    public bool hasObjectAgentFire;
    public bool hasWallFire;
    /// <summary>
    /// Only reset to null here alongside hasObjectAgentFire.
    /// </summary>
    public Fire objectAgentFire;
    public bool isQuestObject;
    public bool isBigQuestObject;
    public string bigQuestType;
    public bool noBigQuestMarker;
    public bool showBigQuestMarker;
    public bool bigQuestMarkerAlwaysSeen;
    public bool bigQuestMarkerMustBeDiscovered;
    /// <summary>
    /// Raised for half a second by ServerSaysStopOperating. The Operating loop ends as cancelled
    /// when it sees it, and Operating clears it again on exit.
    /// </summary>
    public bool serverSaysStopOperating;
    /// <summary>
    /// SetupSpecialInvDatabase sets this and, once loading is complete, reads it to avoid creating
    /// a second database on the server.
    /// </summary>
    public bool hasSpecialInvDatabase;
    public bool dontPlayMultAudio;

    /// <summary>
    /// HideChest and HideNPCChest use it to close the whole inventory through mainGUI.HideInventory
    /// instead of only the chest panel.
    /// </summary>
    public bool exitingRange;     // object is still active but not interactable with

    #endregion Variables

    #region NetVariables
    #endregion NetVariables

    #region OtherVariables

    /// <summary>
    /// Protected so subclasses can read it; here it is only reset by RevertAllVars.
    /// </summary>
    protected bool noMoreObjectActions;

    #endregion OtherVariables

    #region Operating

    /// <summary>
    /// The Operating coroutine records who is operating, with what item and which bar label, when
    /// it starts.
    /// </summary>
    public Agent operatingAgent;
    public InvItem operatingItem;
    public string operatingBarType;
    /// <summary>
    /// Counts loop steps inside Operating. A cancel sets it to 50 before the teardown sets it back
    /// to 0.
    /// </summary>
    int firstTicks;
    /// <summary>
    /// Seconds elapsed in the current Operating run. StopInteraction reads it so a local player
    /// cannot end an operation during its first 0.8 seconds.
    /// </summary>
    float timeOperating;
    /// <summary>
    /// Raised for exactly one frame by FinishedOperating2.
    /// </summary>
    public bool justFinishedOperating;
    /// <summary>
    /// Raised for one frame by TempNoOperating2; an Operating call that starts during that frame
    /// returns without doing anything.
    /// </summary>
    public bool tempNoOperating;
    /// <summary>
    /// Raised for one frame by MustStopOperating2. Operating checks the flag on the interacting
    /// agent, not on the operated object.
    /// </summary>
    public bool mustStopOperating;

    #endregion Operating

    #region Timer

    /// <summary>
    /// -1 is the idle value restored by RevertAllVars.
    /// </summary>
    public float timer = -1f;
    /// <summary>
    /// -1 means no countdown is running. TimeCountdown shows and decrements the value each call and
    /// fires countdownReachedZero when it passes from 0 to -1.
    /// </summary>
    public int timeCountdownClock;

    #endregion Timer

    #region Quest

    /// <summary>
    /// Divides sight ranges. A check is in view when the distance is at most LOSRange /
    /// hardToSeeFromDistance, so with LOSRange 10 a value of 2 halves the range to 5, and the
    /// default 1 leaves it unchanged.
    /// </summary>
    public float hardToSeeFromDistance = 1f;

    #endregion Quest

    #region VariableDictionaries

    /// <summary>
    /// Name stored on the kind's sync component. The setter writes through the NetworkobjectName
    /// property rather than the plain field, so the change goes through that component's setter.
    /// </summary>
    public string objectName
    {
        get
        {
            if (isAgent)
            {
                return oma.objectName;
            }
            else if (isObjectReal)
            {
                return ora.objectName;
            }
            else if (isItem || isWreckage)
            {
                return oia.objectName;
            }
            else if (isFire)
            {
                return ofa.objectName;
            }
            else if (isGas)
            {
                return osa.objectName;
            }
            else
            {
                if (isHole)
                {
                    // A hole without a working ObjectMultHole reports the fixed name "Hole"
                    // instead of throwing.
                    try
                    {
                        return oha.objectName;
                    }
                    catch
                    {
                        return "Hole";
                    }
                }
                else
                {
                    // Objects matching no kind flag use the generic component; if reading it
                    // throws, objectName2 is returned instead.
                    try
                    {
                        return oga.objectName;
                    }
                    catch
                    {
                        return objectName2;
                    }
                }
            }
        }
        // Same dispatch order as the getter. Only the hole and generic branches fall back to
        // objectName2 when the component write throws.
        set
        {
            if (isAgent)
            {
                oma.NetworkobjectName = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.NetworkobjectName = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.NetworkobjectName = value;
                return;
            }
            else if (isFire)
            {
                ofa.NetworkobjectName = value;
                return;
            }
            else if (isGas)
            {
                osa.NetworkobjectName = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    // On failure the name is kept locally in objectName2, which the getter's
                    // generic fallback can return later.
                    try
                    {
                        oha.NetworkobjectName = value;
                        return;
                    }
                    catch
                    {
                        objectName2 = value;
                        return;
                    }
                }
                else
                {
                    try
                    {
                        oga.NetworkobjectName = value;
                        return;
                    }
                    catch
                    {
                        objectName2 = value;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Quest index forwarded to the kind's sync component. Unlike objectName, there is no
    /// try/catch, so a missing component for the chosen kind throws, and the setter writes the
    /// field directly rather than a Network-prefixed property.
    /// </summary>
    public int questNum
    {
        get
        {
            if (isAgent)
            {
                return oma.questNum;
            }
            else if (isObjectReal)
            {
                return ora.questNum;
            }
            else if (isItem || isWreckage)
            {
                return oia.questNum;
            }
            else if (isFire)
            {
                return ofa.questNum;
            }
            else if (isGas)
            {
                return osa.questNum;
            }
            else
            {
                if (isHole)
                {
                    return oha.questNum;
                }
                else
                {
                    return oga.questNum;
                }
            }
        }
        set
        {
            if (isAgent)
            {
                oma.questNum = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.questNum = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.questNum = value;
                return;
            }
            else if (isFire)
            {
                ofa.questNum = value;
                return;
            }
            else if (isGas)
            {
                osa.questNum = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.questNum = value;
                    return;
                }
                else
                {
                    oga.questNum = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Forwarded flag with no local copy. RecycleAwake and RevertAllVars set it true, and an
    /// exception escapes if the kind's component is missing.
    /// </summary>
    public bool functional
    {
        get
        {
            if (isAgent)
            {
                return oma.functional;
            }
            else if (isObjectReal)
            {
                return ora.functional;
            }
            else if (isItem || isWreckage)
            {
                return oia.functional;
            }
            else if (isFire)
            {
                return ofa.functional;
            }
            else if (isGas)
            {
                return osa.functional;
            }
            else
            {
                if (isHole)
                {
                    return oha.functional;
                }
                else
                {
                    return oga.functional;
                }
            }
        }
        set
        {
            if (isAgent)
            {
                oma.functional = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.functional = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.functional = value;
                return;
            }
            else if (isFire)
            {
                ofa.functional = value;
                return;
            }
            else if (isGas)
            {
                osa.functional = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.functional = value;
                    return;
                }
                else
                {
                    oga.functional = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Forwarded the same way as functional; RevertAllVars resets it to false.
    /// </summary>
    public bool hackable
    {
        get
        {
            if (isAgent)
            {
                return oma.hackable;
            }
            else if (isObjectReal)
            {
                return ora.hackable;
            }
            else if (isItem || isWreckage)
            {
                return oia.hackable;
            }
            else if (isFire)
            {
                return ofa.hackable;
            }
            else if (isGas)
            {
                return osa.hackable;
            }
            else
            {
                if (isHole)
                {
                    return oha.hackable;
                }
                else
                {
                    return oga.hackable;
                }
            }
        }
        set
        {
            if (isAgent)
            {
                oma.hackable = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.hackable = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.hackable = value;
                return;
            }
            else if (isFire)
            {
                ofa.hackable = value;
                return;
            }
            else if (isGas)
            {
                osa.hackable = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.hackable = value;
                    return;
                }
                else
                {
                    oga.hackable = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Forwarded flag; RevertAllVars resets it to true so pooled objects start interactable.
    /// </summary>
    public bool interactable
    {
        get
        {
            if (isAgent)
            {
                return oma.interactable;
            }
            else if (isObjectReal)
            {
                return ora.interactable;
            }
            else if (isItem || isWreckage)
            {
                return oia.interactable;
            }
            else if (isFire)
            {
                return ofa.interactable;
            }
            else if (isGas)
            {
                return osa.interactable;
            }
            else
            {
                if (isHole)
                {
                    return oha.interactable;
                }
                else
                {
                    return oga.interactable;
                }
            }
        }
        set
        {
            if (isAgent)
            {
                oma.interactable = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.interactable = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.interactable = value;
                return;
            }
            else if (isFire)
            {
                ofa.interactable = value;
                return;
            }
            else if (isGas)
            {
                osa.interactable = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.interactable = value;
                    return;
                }
                else
                {
                    oga.interactable = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Interact and InteractFar set this true and StopInteraction sets it false. DestroyAgentExtras
    /// also clears it on any object whose interacting agent was a destroyed player.
    /// </summary>
    public bool someoneInteracting
    {
        get
        {
            if (isAgent)
            {
                return oma.someoneInteracting;
            }
            else if (isObjectReal)
            {
                return ora.someoneInteracting;
            }
            else if (isItem || isWreckage)
            {
                return oia.someoneInteracting;
            }
            else if (isFire)
            {
                return ofa.someoneInteracting;
            }
            else if (isGas)
            {
                return osa.someoneInteracting;
            }
            else
            {
                if (isHole)
                {
                    return oha.someoneInteracting;
                }
                else
                {
                    return oga.someoneInteracting;
                }
            }
        }
        set
        {
            if (isAgent)
            {
                oma.someoneInteracting = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.someoneInteracting = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.someoneInteracting = value;
                return;
            }
            else if (isFire)
            {
                ofa.someoneInteracting = value;
                return;
            }
            else if (isGas)
            {
                osa.someoneInteracting = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.someoneInteracting = value;
                    return;
                }
                else
                {
                    oga.someoneInteracting = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// MakeChestNonInteractable sets this true once a looted chest is empty.
    /// </summary>
    public bool noHighlighting
    {
        get
        {
            if (isAgent)
            {
                return oma.noHighlighting;
            }
            else if (isObjectReal)
            {
                return ora.noHighlighting;
            }
            else if (isItem || isWreckage)
            {
                return oia.noHighlighting;
            }
            else if (isFire)
            {
                return ofa.noHighlighting;
            }
            else if (isGas)
            {
                return osa.noHighlighting;
            }
            else
            {
                if (isHole)
                {
                    return oha.noHighlighting;
                }
                else
                {
                    return oga.noHighlighting;
                }
            }
        }
        set
        {
            if (isAgent)
            {
                oma.noHighlighting = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.noHighlighting = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.noHighlighting = value;
                return;
            }
            else if (isFire)
            {
                ofa.noHighlighting = value;
                return;
            }
            else if (isGas)
            {
                osa.noHighlighting = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.noHighlighting = value;
                    return;
                }
                else
                {
                    oga.noHighlighting = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Chunk id the object was spawned in. DestroyKeyItem matches it against a key item's chunks
    /// list to find the key that belongs to this object.
    /// </summary>
    public int startingChunk
    {
        get
        {
            if (isAgent)
            {
                return oma.startingChunk;
            }
            else if (isObjectReal)
            {
                return ora.startingChunk;
            }
            else if (isItem || isWreckage)
            {
                return oia.startingChunk;
            }
            else if (isFire)
            {
                return ofa.startingChunk;
            }
            else if (isGas)
            {
                return osa.startingChunk;
            }
            else
            {
                if (isHole)
                {
                    return oha.startingChunk;
                }
                else
                {
                    return oga.startingChunk;
                }
            }
        }
        set
        {
            if (isAgent)
            {
                oma.startingChunk = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.startingChunk = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.startingChunk = value;
                return;
            }
            else if (isFire)
            {
                ofa.startingChunk = value;
                return;
            }
            else if (isGas)
            {
                osa.startingChunk = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.startingChunk = value;
                    return;
                }
                else
                {
                    oga.startingChunk = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Sector counterpart of startingChunk. DestroyKeyItem only treats a sector match as valid when
    /// this value is non-zero.
    /// </summary>
    public int startingSector
    {
        get
        {
            if (isAgent)
            {
                return oma.startingSector;
            }
            else if (isObjectReal)
            {
                return ora.startingSector;
            }
            else if (isItem || isWreckage)
            {
                return oia.startingSector;
            }
            else if (isFire)
            {
                return ofa.startingSector;
            }
            else if (isGas)
            {
                return osa.startingSector;
            }
            else
            {
                if (isHole)
                {
                    return oha.startingSector;
                }
                else
                {
                    return oga.startingSector;
                }
            }
        }
        set
        {
            if (isAgent)
            {
                oma.startingSector = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.startingSector = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.startingSector = value;
                return;
            }
            else if (isFire)
            {
                ofa.startingSector = value;
                return;
            }
            else if (isGas)
            {
                osa.startingSector = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.startingSector = value;
                    return;
                }
                else
                {
                    oga.startingSector = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Damage this object deals as a hazard. FindDamage reads the ObjectReal subclass's
    /// hazardDamage when an ObjectReal is the damager.
    /// </summary>
    public int hazardDamage
    {
        get
        {
            if (isAgent)
            {
                return oma.hazardDamage;
            }
            else if (isObjectReal)
            {
                return ora.hazardDamage;
            }
            else if (isItem || isWreckage)
            {
                return oia.hazardDamage;
            }
            else if (isFire)
            {
                return ofa.hazardDamage;
            }
            else if (isGas)
            {
                return osa.hazardDamage;
            }
            else
            {
                if (isHole)
                {
                    return oha.hazardDamage;
                }
                else
                {
                    return oga.hazardDamage;
                }
            }
        }
        set
        {
            if (isAgent)
            {
                oma.hazardDamage = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.hazardDamage = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.hazardDamage = value;
                return;
            }
            else if (isFire)
            {
                ofa.hazardDamage = value;
                return;
            }
            else if (isGas)
            {
                osa.hazardDamage = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.hazardDamage = value;
                    return;
                }
                else
                {
                    oga.hazardDamage = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Description of the starting chunk. determineMoneyCost compares it on the selling agent, for
    /// example to price a Clerk in a "MovieTheater" chunk at 2.5 times.
    /// </summary>
    public string startingChunkRealDescription
    {
        get
        {
            if (isAgent)
            {
                return oma.startingChunkRealDescription;
            }
            else if (isObjectReal)
            {
                return ora.startingChunkRealDescription;
            }
            else if (isItem || isWreckage)
            {
                return oia.startingChunkRealDescription;
            }
            else if (isFire)
            {
                return ofa.startingChunkRealDescription;
            }
            else if (isGas)
            {
                return osa.startingChunkRealDescription;
            }
            else
            {
                if (isHole)
                {
                    return oha.startingChunkRealDescription;
                }
                else
                {
                    return oga.startingChunkRealDescription;
                }
            }
        }
        // The setter goes through the NetworkstartingChunkRealDescription property of the matching
        // component.
        set
        {
            if (isAgent)
            {
                oma.NetworkstartingChunkRealDescription = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.NetworkstartingChunkRealDescription = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.NetworkstartingChunkRealDescription = value;
                return;
            }
            else if (isFire)
            {
                ofa.NetworkstartingChunkRealDescription = value;
                return;
            }
            else if (isGas)
            {
                osa.NetworkstartingChunkRealDescription = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.NetworkstartingChunkRealDescription = value;
                    return;
                }
                else
                {
                    oga.NetworkstartingChunkRealDescription = value;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Spawn position; reset to Vector2.zero on revert.
    /// </summary>
    public Vector2 startingPosition
    {
        get
        {
            if (isAgent)
            {
                return oma.startingPosition;
            }
            else if (isObjectReal)
            {
                return ora.startingPosition;
            }
            else if (isItem || isWreckage)
            {
                return oia.startingPosition;
            }
            else if (isFire)
            {
                return ofa.startingPosition;
            }
            else if (isGas)
            {
                return osa.startingPosition;
            }
            else
            {
                if (isHole)
                {
                    return oha.startingPosition;
                }
                else
                {
                    return oga.startingPosition;
                }
            }
        }
        // Writes through NetworkstartingPosition, like the other Network-prefixed setters.
        set
        {
            if (isAgent)
            {
                oma.NetworkstartingPosition = value;
                return;
            }
            else if (isObjectReal)
            {
                ora.NetworkstartingPosition = value;
                return;
            }
            else if (isItem || isWreckage)
            {
                oia.NetworkstartingPosition = value;
                return;
            }
            else if (isFire)
            {
                ofa.NetworkstartingPosition = value;
                return;
            }
            else if (isGas)
            {
                osa.NetworkstartingPosition = value;
                return;
            }
            else
            {
                if (isHole)
                {
                    oha.NetworkstartingPosition = value;
                    return;
                }
                else
                {
                    oga.NetworkstartingPosition = value;
                    return;
                }
            }
        }
    }

    #endregion VariableDictionaries

    #region Awake/Start

    /// <summary>
    /// Puts a pooled object back to its freshly spawned state before reuse. Forwarded properties
    /// are written only when they differ from their defaults, so an unchanged value never passes
    /// through the sync component's setter. Subclasses override this and can call it for the shared
    /// fields.
    /// </summary>
    public virtual void RevertAllVars()
    {
        curChunk = 0;
        curOwnerTile = 0;
        startingChunkReal = null;
        hasStartingChunkReal = false;
        chunkFunctionType = "";
        scenarioChoice = "";
        streamingChunkObjectID = 0;
        // Looked up here if missing so the objectMultPlayfield.RevertAllVars call at the end can
        // reach it.
        if (objectMultPlayfield == null)
        {
            objectMultPlayfield = GetComponent<ObjectMultPlayfield>();
        }
        objectNetID = NetworkInstanceId.Invalid;
        // The objectName property can throw when the kind's component is missing; the empty catch
        // lets the reset continue.
        try
        {
            if (objectName != "")
            {
                objectName = "";
            }
        }
        catch { }
        // These forwarded writes are outside the try, so a missing sync component for the object's
        // kind throws from here.
        if (functional != true)
        {
            functional = true;
        }
        if (hackable != false)
        {
            hackable = false;
        }
        if (interactable != true)
        {
            interactable = true;
        }
        if (startingChunk != 0)
        {
            startingChunk = 0;
        }
        if (startingChunkRealDescription != "")
        {
            startingChunkRealDescription = "";
        }
        if (startingSector != 0)
        {
            startingSector = 0;
        }
        if (startingPosition != Vector2.zero)
        {
            startingPosition = Vector2.zero;
        }
        if (hazardDamage != 0)
        {
            hazardDamage = 0;
        }
        if (someoneInteracting != false)
        {
            someoneInteracting = false;
        }
        if (noHighlighting != false)
        {
            noHighlighting = false;
        }
        fakeActive = false;
        immediateInteractions = false;
        justInteractedImmediate = false;
        playerInvDatabase = null;
        // Empties the button lists in place rather than replacing them, keeping any references
        // held elsewhere valid.
        buttons.Clear();
        buttonsExtra.Clear();
        buttonPrices.Clear();
        buttonsBeforePush = 0;
        defaultShader = null;
        particleEffect = null;
        particleEffectGetsDeattached = false;
        particleEffectAttached = false;
        dontDestroyOnLevelEnd = false;
        fakeStreaming = false;
        cameFromFakeStreaming = false;
        danger = null;
        audioSource = null;
        soundHelper = null;
        fire = null;
        destroyedByFire = null;
        lightRealSpecial = null;
        lightTemp = null;
        questObjectMarker = null;
        nonQuestObjectMarker = null;
        homeBaseMarker = null;
        counterAgent = null;
        knockedByObject = null;
        commander = null;
        originalLocation = Vector3.zero;
        description = "";
        interactingAgent = null;
        talkText = null;
        // Fresh arrays replace old ones, dropping any entries left from the object's previous
        // life.
        objectInfo = new ObjectInfo[4];
        showingObjectInfo = false;
        stateIndicator = null;
        visibleToMultPlayer = new bool[4];
        mouseable = true;
        simpleObject = false;
        tempNoInteractions = false;
        tempNoMeleeHits = false;
        bulletsCanPass = false;
        meleeCanPass = false;
        blocksView = false;
        hazardType = "";
        bulletType = bulletStatus.None;
        observeDistance = 0f;
        observeLocation = Vector3.zero;
        timer = -1f;
        important = false;
        chestReal = false;
        aimAtAngle = 0f;
        aimAtDistance = 0f;
        spawnChanceSpecial = false;
        dontSpawn = false;
        burnt = false;
        hardToSeeFromDistance = 1f;
        makeObjectsHaveColliders = false;
        hasInteracted = false;
        rogueVisionInvisible = false;
        rogueVisionUseFar = false;
        rogueVisionSeen = false;
        lowInteractionPriority = false;
        specialCaseAmbient = false;
        curPosition = Vector2.zero;
        originalSpawnerPos = Vector2.zero;
        originalPosReal = Vector2.zero;
        hasDanger = false;
        dangerWasEnabled = false;
        hasTalkText = false;
        hackingToolUsed = false;
        hiredHackerHacking = false;
        justStoppedOperating = false;
        spawnedExplosion = false;
        spawnedBigQuestMarkerRecently = false;
        hasStatusText = 0;
        nonLethal = false;
        buttonsHaveTooltips = false;
        lightAlpha = 0;
        extraVar = 0;
        extraVarString = "";
        extraVarString2 = "";
        extraVarString3 = "";
        extraVarString4 = "";
        questTrigger = 0;
        audioObject = null;
        damagedAmount = 0;
        tickEndDamage = 0;
        tickEndDamageFromClient = false;
        damageThisTick = 0;
        tickEndObject = null;
        tickEndBullet = null;
        tickEndRotation = Quaternion.identity;
        shotgunHitsThisTick = false;
        recentlyKnockedBack = 0f;
        onCamera = false;
        wasOnCamera = false;
        tempRun = false;
        hasOptionalQuest = false;
        noAngerOnHit = false;
        potentialQuestTypes.Clear();
        noMoreObjectActions = false;
        removingObjectRealLate = false;
        operatingAgent = null;
        operatingItem = null;
        operatingBarType = "";
        firstTicks = 0;
        justFinishedOperating = false;
        // -1 is the value TimeCountdown treats as no countdown running.
        timeCountdownClock = -1;
        tickEndShakes = false;
        hasObjectAgentFire = false;
        hasWallFire = false;
        objectAgentFire = null;
        isQuestObject = false;
        isBigQuestObject = false;
        noBigQuestMarker = false;
        showBigQuestMarker = false;
        bigQuestMarkerAlwaysSeen = false;
        bigQuestMarkerMustBeDiscovered = false;
        hasSpecialInvDatabase = false;
        bigQuestType = "";
        serverSaysStopOperating = false;
        dontPlayMultAudio = false;
        // Resets the playfield sync component's own state too, when one exists on this object.
        if (objectMultPlayfield != null)
        {
            objectMultPlayfield.RevertAllVars();
        }
        exitingRange = false;
    }

    /// <summary>
    /// Runs once when the component is created. It caches gc, gr and the network, sync and sprite
    /// components, allocates the UID, and registers the object for lookup. Subclasses override it
    /// and rely on these fields being set.
    /// </summary>
    protected virtual void Awake()
    {
        didAwake = true;
        // gc is the static GameController.gameController instance; everything below needs it to
        // exist before any PlayfieldObject wakes.
        gc = GameController.gameController;
        gr = gc.gameResources;
        // Multiplayer
        objectMult = GetComponent<ObjectMult>();
        objectMultExtra = GetComponent<ObjectMultExtra>();
        objectMultExtraVars = GetComponent<ObjectMultExtraVars>();
        objectMultUnreliable = GetComponent<ObjectMultUnreliable>();
        objectMultReliableFragmented = GetComponent<ObjectMultReliableFragmented>();
        objectMultPlayfield = GetComponent<ObjectMultPlayfield>();
        objectMultAgent = GetComponent<ObjectMultAgent>();
        networkTransform = GetComponent<NetworkTransform>();
        networkTransformMod = GetComponent<NetworkTransformMod>();
        networkVisibility = GetComponent<NetworkVisibility>();
        networkIdentity = GetComponent<NetworkIdentity>();
        // The short-named sync references are the ones the forwarding properties use; a missing
        // component leaves the field null.
        oma = GetComponent<ObjectMultAgent>();
        ora = GetComponent<ObjectMultObject>();
        oia = GetComponent<ObjectMultItem>();
        ofa = GetComponent<ObjectMultFire>();
        osa = GetComponent<ObjectMultGas>();
        oha = GetComponent<ObjectMultHole>();
        oga = GetComponent<ObjectMultGeneric>();
        // Single-player games turn the network transform components off so they do not drive the
        // transform.
        if (!gc.multiplayerMode)
        {
            if (networkTransform != null)
            {
                networkTransform.enabled = false;
            }
            if (networkTransformMod != null)
            {
                networkTransformMod.enabled = false;
            }
        }
        // Every object starts as important to clients; this field is not reset by RevertAllVars.
        importantToClient = true;
        // Keeps a GUI reference assigned before Awake, otherwise takes the controller's.
        if (mainGUI == null)
        {
            mainGUI = gc.mainGUI;
        }
        if (worldSpaceGUI == null)
        {
            worldSpaceGUI = gc.worldSpaceGUI;
        }
        // Post-increment hands out increasing UIDs; if UIDCount is 10, this object gets 10 and the
        // next gets 11.
        UID = gc.UIDCount;
        gc.UIDCount++;
        // Objects named "DummyAgent", or whose name contains "BackupAgent", get a UID but are
        // never put in the lookup dictionary.
        if (base.name != "DummyAgent" && !base.name.Contains("BackupAgent"))
        {
            // While the initial streaming objects are being set up, registration is skipped here.
            if (!gc.loadLevel.settingUpInitialStreamingObjects)
            {
                gc.playfieldObjectDic.Add(UID, this);
            }
        }
        // Cached so later code can use go and tr instead of repeated property lookups.
        go = base.gameObject;
        tr = base.transform;
        rb = GetComponent<Rigidbody2D>();
        // Same four-slot arrays that RevertAllVars recreates.
        objectInfo = new ObjectInfo[4];
        visibleToMultPlayer = new bool[4];
        // On a client, a new object appearing after load marks the local player's glow as needing
        // a refresh.
        if (!gc.serverPlayer)
        {
            if (gc.loadComplete)
            {
                gc.playerAgent.glowDirty = true;
            }
        }
        // Each object gets its own helper, which TargetObject delegates to.
        playfieldObjectInteractions = new PlayfieldObjectInteractions();
        defaultColor = Color.white;
        // GetChild(0) throws on an object without children; the empty catch leaves the sprite
        // fields null in that case.
        try
        {
            sprTr = tr.GetChild(0).transform;
            spr = tr.GetChild(0).GetComponent<tk2dSprite>();
            objectSprite = tr.GetChild(0).GetComponent<ObjectSprite>();
        }
        catch { }
        // Agents keep their sprite one level deeper. For them the nested child replaces whatever
        // the block above found; for ObjectReal the nested sprite is used only when none was
        // found.
        try
        {
            if (gameObject.CompareTag("ObjectReal"))
            {
                if (base.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>() != null)
                {
                    if (spr == null)
                    {
                        spr = base.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
                    }
                }
            }
            if (gameObject.CompareTag("Agent"))
            {
                sprTr = tr.GetChild(0).transform.GetChild(0).transform;
                spr = tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
                objectSprite = tr.GetChild(0).transform.GetChild(0).GetComponent<ObjectSprite>();
            }
        }
        catch { }
        // GraphUpdateScene from the pathfinding library, which can be absent; the result may be
        // null.
        try
        {
            graphUpdateScene = GetComponent<GraphUpdateScene>();
        }
        catch { }
    }

    /// <summary>
    /// Lighter re-initialisation for an object taken back from a pool, where Awake does not run
    /// again: it marks the object functional and, on a client after load, asks the local player to
    /// refresh its glow.
    /// </summary>
    public virtual void RecycleAwake()
    {
        functional = true;
        if (!gc.serverPlayer)
        {
            if (gc.loadComplete)
            {
                gc.playerAgent.glowDirty = true;
            }
        }
    }

    #endregion Start

    #region Interactions

    public virtual void Interact(Agent agent)
    {
        // Set variables
        interactingAgent = agent;
        // hasInteracted is later read by HideChest: an empty chest only becomes non-interactable
        // after someone has actually interacted with it.
        hasInteracted = true;
        someoneInteracting = true;
        // The base version only clears the three button lists; overrides add this object's buttons
        // after that.
        DetermineButtons();
        // Refreshes the player's use-with-item markings for real objects.
        if (playfieldObjectReal != null)
        {
            gc.playerAgent.SetCheckUseWithItemsAgain(playfieldObjectReal);
        }
        // The interaction helper's collider is enlarged while interacting: 1.7 for a client
        // interacting with an agent, 1.3 otherwise. StopInteraction sets it back to 0.98.
        if (gc.serverPlayer == false && playfieldObjectType == "Agent")
        {
            agent.interactionHelper.boxCollider2D.size = new Vector2(1.7f, 1.7f);
        }
        else
        {
            agent.interactionHelper.boxCollider2D.size = new Vector2(1.3f, 1.3f);
        }
        // Resets the helper's limbo timer at the start of each interaction.
        agent.interactionHelper.interactingLimbo = 0f;
        // Only a client that is controlling marks the interaction as client-side.
        if (!gc.serverPlayer)
        {
            if (gc.clientControlling)
            {
                agent.interactionHelper.clientInteracting = true;
            }
        }
        // A local player on roller skates has their velocity zeroed, except when picking up an
        // item.
        if (agent.localPlayer)
        {
            if (agent.statusEffects.hasTrait("RollerSkates") || agent.statusEffects.hasTrait("RollerSkates2"))
            {
                if (isItem == false)
                {    // remove inertia for skaters on the server (which is better to see than on the client)
                    agent.rb.velocity = Vector2.zero;
                }
            }
        }
        // On the server, an agent target on ice or skates is also stopped so it does not slide
        // away mid-interaction.
        if (playfieldObjectAgent != null)
        {
            if (gc.serverPlayer)
            {
                if (playfieldObjectAgent.movement.curPhysicsType == "Ice" || playfieldObjectAgent.statusEffects.hasTrait("RollerSkates")
                || playfieldObjectAgent.statusEffects.hasTrait("RollerSkates2"))
                {
                    playfieldObjectAgent.rb.velocity = Vector2.zero;
                }
            }
        }
    }

    // For interactions that don't use target selection and go right away
    // The target is the player
    public virtual void InteractFar(Agent agent)
    {
        // Interaction started without target selection, with the interacting agent as target. It
        // sets the same state as Interact, but also flags interactingFar and shows the object's
        // display name.
        interactingAgent = agent;
        // A multiplayer client tells the server about the far interaction through CmdInteractFar
        // before updating local state.
        if (gc.multiplayerMode && gc.serverPlayer == false)
        {
            agent.interactionHelper.clientInteracting = true;
            Debug.Log("CmdInteractFar");
            agent.objectMult.CallCmdInteractFar(objectNetID);
        }
        // StopInteraction later reads interactingFar to set wasInteractingFar on the agent instead
        // of turning the agent to face the object.
        someoneInteracting = true;
        agent.interactionHelper.interactingFar = true;
        DetermineButtons();
        if (playfieldObjectReal != null)
        {
            gc.playerAgent.SetCheckUseWithItemsAgain(playfieldObjectReal);
        }
        // Set interaction helper, set text
        agent.interactionHelper.interactionObject = objectSprite.go;
        // The name shown comes from the subclass: objectRealRealName for real objects,
        // agentRealName for agents; other kinds leave the text as it was.
        agent.worldSpaceGUI.ShowObjectNameDisplay();
        if (playfieldObjectType == "ObjectReal")
        {
            agent.worldSpaceGUI.objectNameDisplayText.text = GetComponent<ObjectReal>().objectRealRealName;
        }
        else if (playfieldObjectType == "Agent")
        {
            agent.worldSpaceGUI.objectNameDisplayText.text = GetComponent<Agent>().agentRealName;
        }
        // Resets the limbo timer, as Interact does.
        agent.interactionHelper.interactingLimbo = 0f;
    }

    // can happen at same time as other interactions, also has priority
    public virtual void InteractImmediate(Agent agent)
    {
    }

    #endregion Interactions

    #region Damage

    /// <summary>
    /// Shortcut for a local, non-client damage call.
    /// </summary>
    public virtual void Damage(PlayfieldObject damagerObject)
    {
        Damage(damagerObject, false);
    }

    /// <summary>
    /// The base does nothing; subclasses override it to apply damage, typically using FindDamage.
    /// </summary>
    public virtual void Damage(PlayfieldObject damagerObject, bool fromClient)
    {
    }

    /// <summary>
    /// Normal damage: not generic, not a test, not from a client.
    /// </summary>
    public int FindDamage(PlayfieldObject damagerObject)
    {
        return FindDamage(damagerObject, false, false, false);
    }

    /// <summary>
    /// Passes testOnly true, which skips the writes guarded by testOnly below: death cause fields,
    /// armor and weapon wear, crit and slow rolls, relationship updates and the attack cooldown.
    /// </summary>
    public int FindDamageTestOnly(PlayfieldObject damagerObject)
    {
        return FindDamage(damagerObject, false, true, false);
    }

    /// <summary>
    /// generic true makes the calculation ignore the target's own kind, so agent-only and
    /// object-only modifiers are skipped.
    /// </summary>
    public int FindDamage(PlayfieldObject damagerObject, bool generic)
    {
        return FindDamage(damagerObject, generic, false, false);
    }

    public int FindDamage(PlayfieldObject damagerObject, bool generic, bool fromClient)
    {
        return FindDamage(damagerObject, generic, false, fromClient);
    }

    /// <summary>
    /// Marks the hit as reported by a client; a shotgun pellet with this flag is returned directly
    /// instead of being queued.
    /// </summary>
    public int FindDamageFromClient(PlayfieldObject damagerObject)
    {
        return FindDamage(damagerObject, false, false, true);
    }

    /// <summary>
    /// Returns the integer damage damagerObject deals to this object. The damager's kind gives a
    /// base amount, owner and damage type; attacker traits and target resistances then scale it; it
    /// is capped at 200 and turned into an int between 1 and 1000, except for forced 0 or 1.
    /// Non-test calls also record death causes, wear armor and weapons, and update anger and
    /// enforcer alerts. A shotgun pellet that is not from a client queues its damage and returns
    /// 9999.
    /// </summary>
    public int FindDamage(PlayfieldObject damagerObject, bool generic, bool testOnly, bool fromClient)
    {
        // Check owner
        Agent myAgent = null;
        // These locals shadow the isAgent and isObjectReal fields. They are set only when generic
        // is false, so in a generic call the target is treated as neither.
        ObjectReal myObjectReal = null;
        bool isAgent = false;
        bool isAgentDamaging = false;
        bool isObjectReal = false;
        // Cleared when the victim cannot see the responsible agent: no 360-degree line of sight,
        // or farther than LOSRange / hardToSeeFromDistance. When false, the hit adds no anger,
        // does not call SetJustHitByAgent and sets no attack cooldown.
        bool losCheck = true;
        if (this.isAgent && !generic)
        {
            myAgent = (Agent)this;
            isAgent = true;
        }
        else if (this.isObjectReal && !generic)
        {
            myObjectReal = (ObjectReal)this;
            isObjectReal = true;
        }
        Agent ownerAgent = null;
        float endDamage = 0f;
        string damageType = "";
        // Set only for the first shotgun pellet of a volley; it makes the end of the method queue
        // the damage instead of returning it.
        bool isShotgunBullet = false;
        Item tempItem = null;
        // Despite the name, this forces the final result to 0; the CantAttack punch branch and the
        // fireproof branch both set it.
        bool gotWeakerPunchesTrait = false;
        // Forces the final result to exactly 1 (AttacksOneDamage).
        bool gotOneDamageTrait = false;
        // GhostBlaster bullets set this, which skips the bullet resistance traits.
        bool becomeHidden = false;

        // Check damager object to see if it has an owner and how much damage
        if (damagerObject.isAgent)
        {
            // Body contact: the damager is an agent. Giant deals 30, ElectroTouch 15 times a water
            // multiplier, a charge 10 or 20 against agents and 30 otherwise, a tripped agent
            // hitting itself 5, and any other contact 30.
            ownerAgent = damagerObject.GetComponent<Agent>();
            isAgentDamaging = true;
            if (ownerAgent.statusEffects.hasStatusEffect("Giant"))
            {
                endDamage = 30f;
            }
            else if (ownerAgent.statusEffects.hasStatusEffect("ElectroTouch"))
            {
                endDamage = 15f;
                if (isAgent)
                {
                    float electricBoost = 1f;
                    // A victim under water takes three times the ElectroTouch damage and one
                    // standing on spilled water one and a half times, so 15 becomes 45 or 22.5.
                    if (myAgent.underWater || gc.tileInfo.GetTileData(myAgent.tr.position).spillWater == true)
                    {
                        if (myAgent.underWater)
                        {
                            electricBoost = 3f;
                        }
                        else
                        {
                            electricBoost = 1.5f;
                        }
                        // The unlock is granted only when the attacker is a local
                        // player-controlled agent.
                        if (ownerAgent.localPlayer && ownerAgent.isPlayer != 0)
                        {
                            gc.unlocks.DoUnlockEarly("ElectrocuteInWater", "Extra");
                        }
                    }
                    else if (myAgent.underWater)
                    {
                        electricBoost = 3f;
                        if (ownerAgent.localPlayer && ownerAgent.isPlayer != 0)
                        {
                            gc.unlocks.DoUnlockEarly("ElectrocuteInWater", "Extra");
                        }
                    }
                    endDamage *= electricBoost;
                    // Death cause is written only while the victim is alive and only in real
                    // calls, so the fatal hit's cause is what sticks.
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethod = "ElectroTouch";
                            myAgent.deathKiller = ownerAgent.agentName;
                        }
                    }
                }
            }
            else if (ownerAgent.chargingForward)
            {
                // A superSpecialAbility or ChargeMorePowerful trait doubles charge damage from 10
                // to 20.
                if (isAgent)
                {
                    if (!ownerAgent.oma.superSpecialAbility && !ownerAgent.statusEffects.hasTrait("ChargeMorePowerful"))
                    {
                        endDamage = 10f;
                    }
                    else
                    {
                        endDamage = 20f;
                    }
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethod = "Charge";
                            myAgent.deathKiller = ownerAgent.agentName;
                        }
                    }
                }
                else
                {
                    endDamage = 30f;
                }
            }
            else if (ownerAgent == myAgent && myAgent.Tripped())
            {
                // The only branch where owner and victim are the same agent: a tripped agent takes
                // 5.
                endDamage = 5f;
            }
            else
            {
                endDamage = 30f;
            }
            // A shrunk victim touched by a normal-sized agent takes 200, the same as the cap
            // applied at the end, so it always takes the maximum.
            if (isAgent)
            {
                if (myAgent.shrunk && !ownerAgent.shrunk)
                {
                    endDamage = 200f;
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethod = "Stomping";
                            myAgent.deathKiller = ownerAgent.agentName;
                        }
                    }
                }
            }
            // TouchDamage matches none of the per-type trait blocks below, so only the victim and
            // attacker modifiers apply.
            damageType = "TouchDamage";
        }
        else if (damagerObject.isBullet)
        {
            // Bullet hits: base damage is the bullet's damage, and fire and fireball bullets count
            // as Fire so fire resistances apply instead of bullet ones.
            Bullet tempBullet = damagerObject.GetComponent<Bullet>();
            ownerAgent = tempBullet.agent;
            if (tempBullet.agent != null)
            {
                isAgentDamaging = true;
                if (isAgent)
                {
                    // A fire bullet from an object-agent that hits a bouncy agent knocked by
                    // another agent is credited to whoever last hit the victim.
                    if (tempBullet.agent.objectAgent)
                    {
                        if (tempBullet.bulletType == bulletStatus.Fire)
                        {
                            if (myAgent.knockedByObject != null)
                            {
                                if (myAgent.bouncy)
                                {
                                    if (myAgent.knockedByObject.playfieldObjectType == "Agent")
                                    {
                                        if (myAgent.lastHitByAgent != null)
                                        {
                                            ownerAgent = myAgent.lastHitByAgent;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Base damage is the bullet's own damage value before any accuracy or size scaling.
            endDamage = tempBullet.damage;
            damageType = "Bullet";
            // Fire and Fireball bullets switch the type to Fire, so the bullet resistance block is
            // skipped.
            if (tempBullet.bulletType == bulletStatus.Fire || tempBullet.bulletType == bulletStatus.Fireball)
            {
                damageType = "Fire";
            }
            if (tempBullet.bulletType == bulletStatus.Shotgun)
            {
                // A later pellet is marked too when the queued tick-end object is itself a shotgun
                // bullet; any other queued object stops further marking.
                if (tickEndObject == null || tickEndObject.bulletType == bulletStatus.Shotgun)
                {
                    // Optimized, so only the first spread is calculated (should be order based on script execution)
                    isShotgunBullet = true;
                }
            }
            // GhostBlaster hits only skip the bullet resistances; they do not change the amount
            // otherwise.
            if (tempBullet.bulletType == bulletStatus.GhostBlaster)
            {
                becomeHidden = true;
            }
            // Agent Reduce Accuracy if Inaccurate
            if (isAgent)
            {
                // Bullets from real agents (not object-agents) are scaled by the shooter's
                // accuracy and sprite size before death cause is recorded.
                if (isAgentDamaging)
                {
                    if (!ownerAgent.objectAgent)
                    {
                        // Accuracy combines the shooter's stat modifier and the bullet's own extra
                        // accuracy.
                        float addedAccuracy = ownerAgent.accuracyStatMod;
                        addedAccuracy += tempBullet.moreAccuracy;
                        // Multiplier is 0.6 plus accuracy / 5: accuracy 0 gives 0.6, 2 gives 1.0
                        // and 3 gives 1.2, so a 10-damage bullet with accuracy 2 stays at 10.
                        endDamage *= 0.6f + ((float) addedAccuracy / (float) 5);
                        // The shooter's sprite x-scale multiplies damage: scale 2 doubles it and 1
                        // leaves it alone.
                        float tempGiant = ownerAgent.agentSpriteTransform.localScale.x;
                        // A scale strictly between 0.65 and 0.67 is exempt from the size
                        // multiplier.
                        if (tempGiant <= 0.65f || tempGiant >= 0.67f)
                        {
                            endDamage *= tempGiant;
                        }
                        if (!myAgent.dead)
                        {
                            if (!testOnly)
                            {
                                myAgent.deathMethodItem = tempBullet.cameFromWeapon;
                                myAgent.deathMethodObject = tempBullet.cameFromWeapon;
                                myAgent.deathMethod = tempBullet.cameFromWeapon;
                                if (!ownerAgent.objectAgent)
                                {
                                    myAgent.deathKiller = ownerAgent.agentName;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Bullets from object-agents record the weapon but credit "Nature" as the
                        // killer.
                        if (!myAgent.dead)
                        {
                            if (!testOnly)
                            {
                                myAgent.deathMethodItem = tempBullet.cameFromWeapon;
                                myAgent.deathMethodObject = tempBullet.cameFromWeapon;
                                myAgent.deathMethod = tempBullet.cameFromWeapon;
                                myAgent.deathKiller = "Nature";
                            }
                        }
                    }
                }
                else
                {
                    // Ownerless bullets: water bullets record their weapon as cause, others record
                    // the damager's objectName, and both credit "Nature".
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            if (tempBullet.bulletType == bulletStatus.Water || tempBullet.bulletType == bulletStatus.Water2)
                            {
                                myAgent.deathMethodItem = tempBullet.cameFromWeapon;
                                myAgent.deathMethodObject = tempBullet.cameFromWeapon;
                                myAgent.deathMethod = tempBullet.cameFromWeapon;
                                myAgent.deathKiller = "Nature";
                            }
                            else
                            {
                                myAgent.deathMethodItem = tempBullet.cameFromWeapon;
                                myAgent.deathMethodObject = damagerObject.objectName;
                                myAgent.deathMethod = damagerObject.objectName;
                                myAgent.deathKiller = "Nature";
                            }
                        }
                    }
                }
            }
        }
        else if (damagerObject.isMelee)
        {
            // Melee hits: damage comes from the weapon item, raised by strength and by the
            // attacker's sprite size.
            Melee tempMelee = (Melee)damagerObject.playfieldObjectMelee;
            ownerAgent = tempMelee.agent;
            isAgentDamaging = true;
            // damageItem is the item whose meleeDamage and name are used; it is the fist when the
            // hitbox item is not a WeaponMelee.
            InvItem damageItem = null;
            if (tempMelee.invItem.weaponCode != weaponType.WeaponMelee)
            {      // hacky hack hack - this is for the brass knuckles or other melee weapons that get placed into MeleeObject hitbox
                damageItem = ownerAgent.inventory.fist;
            }
            else
            {
                damageItem = tempMelee.invItem;
            }
            // Base is the item's meleeDamage.
            endDamage = damageItem.meleeDamage;
            // Strength adds a third of its stat modifier per point: strengthStatMod 3 doubles
            // damage, so a 10-damage weapon hits for 20.
            endDamage *= 1f + (ownerAgent.strengthStatMod / 3f);
            // Then multiplied by the attacker's sprite x-scale, with no exemption range, unlike
            // the bullet path.
            float tempGiant = ownerAgent.agentSpriteTransform.localScale.x;
            endDamage *= tempGiant;
            damageType = "Melee";
            // A melee always has an owning agent here, because isAgentDamaging was set above.
            if (isAgentDamaging)
            {
                if (isAgent)
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethodItem = damageItem.invItemName;
                            myAgent.deathMethodObject = damageItem.invItemName;
                            myAgent.deathMethod = damageItem.invItemName;
                            myAgent.deathKiller = ownerAgent.agentName;
                        }
                    }
                }
            }
            else
            {
                if (isAgent)
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethodItem = damageItem.invItemName;
                            myAgent.deathMethodObject = damageItem.invItemName;
                            myAgent.deathMethod = damageItem.invItemName;
                            myAgent.deathKiller = "Nature";
                        }
                    }
                }
            }
        }
        else if (damagerObject.isExplosion)
        {
            // Explosion hits: damage is the explosion's own value, and an explosion from a thrown
            // item or from a Fireworks bullet can lose line-of-sight credit.
            Explosion tempExplosion = (Explosion)damagerObject.playfieldObjectExplosion;
            ownerAgent = tempExplosion.agent;
            if (tempExplosion.agent != null)
            {
                isAgentDamaging = true;
                if (isAgent)
                {
                    // Explosions from items are only blamed when the victim can see the owner
                    // within range.
                    if (tempExplosion.realSource != null)
                    {
                        if (tempExplosion.realSource.isItem == true)
                        {
                            if (myAgent.movement.HasLOSAgent360(tempExplosion.agent) == false || Vector2.Distance(myAgent.curPosition, tempExplosion.agent.curPosition) > tempExplosion.agent.LOSRange / myAgent.hardToSeeFromDistance)
                            {
                                losCheck = false;
                            }
                        }
                    }
                    // The same sight test applies to explosions spawned by a Fireworks bullet.
                    if (tempExplosion.sourceObject != null)
                    {
                        if (tempExplosion.sourceObject.isBullet == true)
                        {
                            if (tempExplosion.sourceObject.playfieldObjectBullet.cameFromWeapon == "Fireworks")
                            {
                                if (myAgent.movement.HasLOSAgent360(tempExplosion.agent) == false || Vector2.Distance(myAgent.curPosition, tempExplosion.agent.curPosition) > tempExplosion.agent.LOSRange / myAgent.hardToSeeFromDistance)
                                {
                                    losCheck = false;
                                }
                            }
                        }
                    }
                }
            }
            endDamage = tempExplosion.damage;
            damageType = "Explosion";
            if (isAgentDamaging)
            {
                if (isAgent)
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethod = "Explosion";
                            // An explosion caused by the victim or by an object-agent is recorded
                            // as self-inflicted.
                            if (ownerAgent != myAgent && !ownerAgent.objectAgent)
                            {
                                myAgent.deathKiller = ownerAgent.agentName;
                            }
                            else
                            {
                                myAgent.deathKiller = "Self";
                            }
                        }
                    }
                }
            }
            else
            {
                if (isAgent)
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethod = "Explosion";
                            myAgent.deathKiller = "Nature";
                        }
                    }
                }
            }
        }
        else if (damagerObject.isFire)
        {
            // Fire hits: damage is the fire's value; an owned fire is only blamed when the victim
            // can see its owner within range.
            Fire tempFire = (Fire)damagerObject.playfieldObjectFire;
            ownerAgent = tempFire.agent;
            if (tempFire.agent != null)
            {
                isAgentDamaging = true;
                if (isAgent)
                {
                    if (myAgent.movement.HasLOSAgent360(tempFire.agent) == false || Vector2.Distance(myAgent.curPosition, tempFire.agent.curPosition) > tempFire.agent.LOSRange / myAgent.hardToSeeFromDistance)
                    {
                        losCheck = false;
                    }
                }
            }
            endDamage = tempFire.damage;
            damageType = "Fire";
            if (isAgent)
            {
                if (isAgentDamaging)
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethod = "Fire";
                            // Fire from an object-agent leaves the killer field unchanged.
                            if (!ownerAgent.objectAgent)
                            {
                                myAgent.deathKiller = ownerAgent.agentName;
                            }
                        }
                    }
                }
                else
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethod = "Fire";
                            myAgent.deathKiller = "Nature";
                        }
                    }
                }
            }
        }
        else if (damagerObject.isObjectReal)
        {
            // Touching a real object: damage is its hazardDamage and the type is Hazard, which no
            // trait block below adjusts.
            ObjectReal tempReal = (ObjectReal)damagerObject.playfieldObjectReal;
            endDamage = tempReal.hazardDamage;
            damageType = "Hazard";
            if (isAgent)
            {
                // A bouncy agent knocked by another agent into the hazard credits that agent, as
                // in the bullet branch.
                if (myAgent.knockedByObject != null)
                {
                    if (myAgent.bouncy)
                    {
                        if (myAgent.knockedByObject.playfieldObjectType == "Agent")
                        {
                            if (myAgent.lastHitByAgent != null)
                            {
                                ownerAgent = myAgent.lastHitByAgent;
                                isAgentDamaging = true;
                            }
                        }
                    }
                }
            }
            if (isAgentDamaging)
            {
                if (isAgent)
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethodItem = tempReal.objectName;
                            myAgent.deathMethodObject = tempReal.objectName;
                            myAgent.deathMethod = tempReal.objectName;
                            if (!ownerAgent.objectAgent)
                            {
                                myAgent.deathKiller = ownerAgent.agentName;
                            }
                        }
                    }
                }
            }
            else
            {
                if (isAgent)
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethodItem = tempReal.objectName;
                            myAgent.deathMethodObject = tempReal.objectName;
                            myAgent.deathMethod = tempReal.objectName;
                            myAgent.deathKiller = "Nature";
                        }
                    }
                }
                else if (isObjectReal)
                {
                    // An ownerless hazard hitting another real object always deals 30.
                    endDamage = 30;
                }
            }
        }
        else if (damagerObject.isItem)
        {
            // Item hits fall into three cases: otherDamage mode, touch damage against agents, and
            // thrown items.
            tempItem = (Item)damagerObject.playfieldObjectItem;
            // In otherDamage mode, hitCauser is credited first, then the item's owner, and the
            // owner route is subject to the sight test.
            if (tempItem.invItem.otherDamage > 0 && tempItem.otherDamageMode == true)
            {
                if (tempItem.hitCauser != null)
                {
                    ownerAgent = tempItem.hitCauser;
                    isAgentDamaging = true;
                }
                else if (tempItem.owner != null)
                {
                    ownerAgent = tempItem.owner;
                    isAgentDamaging = true;
                    if (isAgent)
                    {
                        if (myAgent.movement.HasLOSAgent360(tempItem.owner) == false || Vector2.Distance(myAgent.curPosition, tempItem.owner.curPosition) > tempItem.owner.LOSRange / myAgent.hardToSeeFromDistance)
                        {
                            losCheck = false;
                        }
                    }
                }
                // otherDamage mode always uses otherDamage as the base, whoever is credited.
                endDamage = tempItem.invItem.otherDamage;
            }
            else if (tempItem.invItem.touchDamage > 0 && playfieldObjectType == "Agent")
            {    // tested on Agents to avoid a weird bug where items get passed in as the owner (Clones, MechEmpty and others)
                if (tempItem.hitCauser != null)
                {
                    ownerAgent = tempItem.hitCauser;
                    isAgentDamaging = true;
                }
                else if (tempItem.owner != null)
                {
                    ownerAgent = tempItem.owner;
                    isAgentDamaging = true;
                    if (isAgent)
                    {
                        if (myAgent.movement.HasLOSAgent360(tempItem.owner) == false || Vector2.Distance(myAgent.curPosition, tempItem.owner.curPosition) > tempItem.owner.LOSRange / myAgent.hardToSeeFromDistance)
                        {
                            losCheck = false;
                        }
                    }
                }
                // Touch damage wins when positive; the otherDamage fallback only applies if it is
                // not.
                if (tempItem.invItem.touchDamage > 0)
                {
                    endDamage = tempItem.invItem.touchDamage;
                }
                else if (tempItem.invItem.otherDamage > 0)
                {
                    endDamage = tempItem.invItem.otherDamage;
                }
                // Only a thrown item makes touch damage count as a Throw, which enables the
                // thrower trait block below.
                if (tempItem.thrower != null)
                {
                    damageType = "Throw";
                }
            }
            else
            {
                // Thrown items: the thrower is credited only when the item has non-zero
                // throwDamage.
                if (tempItem.thrower != null && tempItem.invItem.throwDamage != 0)
                {
                    ownerAgent = tempItem.thrower;
                    isAgentDamaging = true;
                }
                // Base is throwDamage; 0 leads to a forced 0 result at the end rather than the
                // usual minimum of 1.
                endDamage = tempItem.invItem.throwDamage;
                if (isAgentDamaging == true)
                {
                    // A TossItem is doubled for a thrower with superSpecialAbility or GoodThrower.
                    if (tempItem.invItem.invItemName == "TossItem")
                    {
                        if (ownerAgent.oma.superSpecialAbility || ownerAgent.statusEffects.hasTrait("GoodThrower"))
                        {
                            endDamage *= 2f;
                        }
                    }
                }
                damageType = "Throw";
            }
            // KillerThrower still credits the thrower even when no other case did, for example
            // with zero throwDamage.
            if (isAgentDamaging == false)
            {
                if (tempItem.thrower != null)
                {
                    if (tempItem.thrower.statusEffects.hasTrait("KillerThrower"))
                    {
                        ownerAgent = tempItem.thrower;
                        isAgentDamaging = true;
                        damageType = "Throw";
                    }
                }
            }
            if (isAgentDamaging)
            {
                if (isAgent)
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethodItem = tempItem.invItem.invItemName;
                            myAgent.deathMethodObject = tempItem.invItem.invItemName;
                            myAgent.deathMethod = tempItem.invItem.invItemName;
                            if (!ownerAgent.objectAgent)
                            {
                                myAgent.deathKiller = ownerAgent.agentName;
                            }
                        }
                    }
                }
            }
            else
            {
                if (isAgent)
                {
                    if (!myAgent.dead)
                    {
                        if (!testOnly)
                        {
                            myAgent.deathMethodItem = tempItem.invItem.invItemName;
                            myAgent.deathMethodObject = tempItem.invItem.invItemName;
                            myAgent.deathMethod = tempItem.invItem.invItemName;
                            myAgent.deathKiller = "Nature";
                        }
                    }
                }
            }
        }
        // Check if owner is player or not (don't agro, but can take damage and own players
        bool ownerIsPlayer = false;
        // False when both sides are players and pvp is off. It blocks the armor depletion, weapon
        // wear and attacker bonuses below.
        bool themRevive = true;
        // ownerIsPlayer is true only for a non-local player attacker, meaning a player agent
        // controlled on another machine.
        if (isAgentDamaging)
        {
            if (ownerAgent.isPlayer != 0)
            {
                if (ownerAgent.localPlayer == false)
                {
                    ownerIsPlayer = true;
                }
            }
            if (isAgent)
            {
                if (myAgent.isPlayer != 0 && ownerAgent.isPlayer != 0)
                {
                    if (gc.pvp == false)
                    {
                        themRevive = false;
                    }
                }
            }
        }
        // Trait and misc stuff
        if (damageType == "Melee")
        {
            // Melee traits multiply in turn: Strength 1.5, StrengthSmall 1.25, Weak 0.5,
            // Withdrawal 0.75. With both Strength and Weak, 20 becomes 15.
            if (ownerAgent.statusEffects.hasTrait("Strength"))
            {   // Strength
                endDamage *= 1.5f;
            }
            if (ownerAgent.statusEffects.hasTrait("StrengthSmall"))
            {   // Strength Small
                endDamage *= 1.25f;
            }
            if (ownerAgent.statusEffects.hasTrait("Weak"))
            {
                endDamage *= 0.5f;
            }
            if (ownerAgent.statusEffects.hasTrait("Withdrawal"))
            {
                endDamage *= 0.75f;
            }
            // A special lunge doubles damage, or multiplies it by 1.3 for WerewolfB.
            if (ownerAgent.melee.specialLunge)
            {
                if (ownerAgent.agentName == "WerewolfB")
                {
                    endDamage *= 1.3f;
                }
                else
                {
                    endDamage *= 2f;
                }
            }

            // Fist traits apply when the attacker's equipped weapon is the fist or a
            // WeaponProjectile item: StrongFists2 1.8, otherwise StrongFists 1.4.
            if (ownerAgent.inventory.equippedWeapon.invItemName == "Fist" || ownerAgent.inventory.equippedWeapon.itemType == "WeaponProjectile")
            {
                if (ownerAgent.statusEffects.hasTrait("StrongFists2"))
                {
                    endDamage *= 1.8f;
                }
                else if (ownerAgent.statusEffects.hasTrait("StrongFists"))
                {
                    endDamage *= 1.4f;
                }

                // CantAttack zeroes damage to agents and AttacksOneDamage sets it to 1; the flags
                // then fix the final result at 0 or 1.
                if (ownerAgent.statusEffects.hasTrait("CantAttack"))
                {
                    if (this.isAgent)
                    {
                        endDamage = 0f;
                        gotWeakerPunchesTrait = true;
                    }
                }
                else if (ownerAgent.statusEffects.hasTrait("AttacksOneDamage"))
                {
                    if (this.isAgent)
                    {
                        endDamage = 1f;
                        gotOneDamageTrait = true;
                    }
                }
            }

            // The attacker's armor of depletion type MeleeAttack wears by half the damage, clamped
            // from 0 to 12, so a 30-damage punch wears 12. This is skipped for remote players, in
            // non-pvp player fights, on dead, mech or butler targets, and in test calls.
            if (ownerIsPlayer == false && themRevive == true)
            {
                if (ownerAgent.inventory.equippedArmor != null && !testOnly 
                && ownerAgent.inventory.equippedArmor.armorDepletionType == "MeleeAttack" && isAgent == true && myAgent.dead == false && myAgent.mechEmpty == false && myAgent.butlerBot == false)
                {
                    ownerAgent.inventory.DepleteArmor("Normal", Mathf.Clamp((int)(endDamage / 2f), 0, 12));
                }
                if (ownerAgent.inventory.equippedArmorHead != null && !testOnly 
                && ownerAgent.inventory.equippedArmorHead.armorDepletionType == "MeleeAttack" && isAgent == true && myAgent.dead == false && myAgent.mechEmpty == false && myAgent.butlerBot == false)
                {
                    ownerAgent.inventory.DepleteArmor("Head", Mathf.Clamp((int)(endDamage / 2f), 0, 12));
                }
            }

            if (isAgent)
            {
                // Dividing by the attacker's scale removes the size bonus before the weapon's
                // durability is reduced. For example, 40 damage from a scale-2 attacker wears 20,
                // clamped to at most 15.
                float giantness = endDamage / ownerAgent.agentSpriteTransform.localScale.x;
                if (myAgent.dead == false && testOnly == false && ownerIsPlayer == false && themRevive == true && myAgent.butlerBot == false && myAgent.mechEmpty == false)
                {
                    ownerAgent.inventory.DepleteMelee(Mathf.Clamp((int)giantness, 0, 15), damagerObject.playfieldObjectMelee.invItem);
                }

                bool sleepKilled = false;
                // Against a sleeping victim, SleepKiller or Backstabber sets damage to 200, the
                // cap, and marks the sleep kill.
                if (ownerAgent.statusEffects.hasTrait("SleepKiller") || ownerAgent.statusEffects.hasTrait("Backstabber"))
                {
                    if (myAgent.sleeping == true)
                    {
                        endDamage = 200f;
                        myAgent.agentHitboxScript.wholeBodyMode = 0;
                        ownerAgent.melee.successfullySleepKilled = true;
                        if (ownerAgent.statusEffects.hasTrait("Backstabber"))
                        {
                            myAgent.statusEffects.CreateBuffText("Backstab", myAgent.objectNetID);
                        }
                        sleepKilled = true;
                    }
                }
                if (!sleepKilled)
                {
                    // A backstab needs the attacker's mustDoBackstab flag, or the Backstabber
                    // trait against a victim that is not in battle or fleeing (or is frozen),
                    // cannot see the attacker behind it, is awake, alive and not already at 200.
                    if ((ownerAgent.melee.mustDoBackstab == true && endDamage != 200f && myAgent.dead == false)
                    || ownerAgent.statusEffects.hasTrait("Backstabber") && (myAgent.mostRecentGoalCode != goalType.Battle && myAgent.mostRecentGoalCode != goalType.Flee || myAgent.frozen) && myAgent.movement.HasLOSObjectBehind(ownerAgent) == false && myAgent.sleeping == false && endDamage != 200f && myAgent.dead == false)
                    {
                        // A helper is moved 0.64 behind the victim; the backstab only counts if
                        // that point does not overlap a wall.
                        myAgent.agentHelperTr.localPosition = new Vector3(-0.64f, 0f, 0f);
                        if (!gc.tileInfo.IsOverlapping(myAgent.agentHelperTr.position, "Wall"))
                        {
                            myAgent.agentHelperTr.localPosition = Vector3.zero;
                            myAgent.statusEffects.CreateBuffText("Backstab", myAgent.objectNetID);
                            // Limited invisibility, or invisibility with the InvisibleLimitedItem
                            // ability, makes it ten times; otherwise a backstab doubles damage.
                            if (ownerAgent.statusEffects.hasStatusEffect("InvisibleLimited") || (ownerAgent.statusEffects.hasStatusEffect("Invisible") && ownerAgent.statusEffects.hasSpecialAbility("InvisibleLimitedItem")))
                            {
                                endDamage *= 10f;
                                ownerAgent.melee.successfullyBackstabbed = true;
                                gc.OwnCheck(ownerAgent, myAgent.go, "Normal", 0);
                            }
                            else
                            {
                                endDamage *= 2f;
                            }
                        }
                    }
                    else if (ownerAgent.statusEffects.hasStatusEffect("InvisibleLimited"))
                    {
                        // A camouflaged attacker whose hit was no backstab loses limited
                        // invisibility. Exemptions: the attacker is a remote player, the target is
                        // already dead, superSpecialAbility, or FailedAttacksDontEndCamouflage.
                        bool backstabbedDeadPerson = false;
                        if (isAgent == true && myAgent.dead == true)
                        {
                            backstabbedDeadPerson = true;
                        }
                        if (ownerIsPlayer == false && backstabbedDeadPerson == false && ownerAgent.oma.superSpecialAbility == false && ownerAgent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage") == false)
                        {
                            ownerAgent.statusEffects.RemoveInvisibleLimited();
                        }
                    }
                }
            }
        }
        else if (damageType == "Bullet")
        {
            if (isAgent)
            {
                // Bullet resistances on the victim divide in turn, for example 30 / 1.5 = 20 for
                // ResistBullets.
                if (becomeHidden == false)
                {
                    if (myAgent.statusEffects.hasTrait("ResistBullets"))
                    {   // Resist Bullets
                        endDamage /= 1.5f;
                    }
                    if (myAgent.statusEffects.hasTrait("ResistBulletsSmall"))
                    {   // Resist Bullets Minor
                        endDamage /= 1.2f;
                    }
                    // ResistBulletsTrait2 halves damage and replaces ResistBulletsTrait's 1.5
                    // divisor instead of stacking with it.
                    if (myAgent.statusEffects.hasTrait("ResistBulletsTrait2"))
                    {   // Resist Bullets
                        endDamage /= 2f;
                    }
                    else
                    {
                        if (myAgent.statusEffects.hasTrait("ResistBulletsTrait"))
                        {   // Resist Bullets
                            endDamage /= 1.5f;
                        }
                    }
                }
            }
        }
        else if (damageType == "Fire")
        {
            if (isAgent)
            {
                // ResistFire divides by 1.5 and stacks with FireproofSkin's separate 1.5.
                if (myAgent.statusEffects.hasTrait("ResistFire"))
                {   // Resist Fire
                    endDamage /= 1.5f;
                }
                // A Firefighter with superSpecialAbility, or FireproofSkin2, takes no fire damage;
                // the zero flag keeps the final result from being raised to 1.
                if (myAgent.oma.superSpecialAbility && myAgent.agentName == "Firefighter" || myAgent.statusEffects.hasTrait("FireproofSkin2"))
                {   // Firefighter
                    endDamage = 0f;
                    gotWeakerPunchesTrait = true;
                }
                else if (myAgent.statusEffects.hasTrait("FireproofSkin"))
                {   // Fireproof Skin
                    endDamage /= 1.5f;
                }
            }
        }
        else if (damageType == "Throw")
        {
            if (isAgentDamaging)
            {
                // GoodThrower doubles every throw credited to an agent.
                if (ownerAgent.statusEffects.hasTrait("GoodThrower"))
                {  // Good Thrower
                    endDamage *= 2f;
                }
                if (isAgent)
                {   // Killer Thrower
                    if (ownerAgent.statusEffects.hasTrait("KillerThrower"))
                    {
                        // KillerThrower overrides damage only when the credited thrower is the
                        // real thrower. Another victim takes 100 at health 100 or more and 200
                        // below that; the thrower hitting itself takes 20.
                        if (tempItem.throwerReal == tempItem.thrower)
                        {
                            if (myAgent != tempItem.thrower)
                            {
                                if (myAgent.health >= 100f)
                                {
                                    endDamage = 100f;
                                }
                                else
                                {
                                    endDamage = 200f;
                                }
                            }
                            else
                            {
                                endDamage = 20f;
                            }
                        }
                    }
                }
            }
        }
        // Spooking and followers
        if (isAgentDamaging && isAgent && testOnly == false)
        {
            // A BloodyMess attacker marks the victim for that effect.
            if (ownerAgent.statusEffects.hasTrait("BloodyMess"))
            {
                myAgent.bloodyMessed = true;
            }
            // Hits from an invisible attacker that is not hidden, or from a ghost, spook the
            // victim and make the attacker's followers take sides.
            if ((ownerAgent.invisible && !ownerAgent.oma.hidden) || ownerAgent.ghost)
            {
                ownerAgent.gc.spawnerMain.SpawnDanger((PlayfieldObject)ownerAgent, "Targeted", "Spooked", myAgent);
                // Followers of a non-allied attacker become hostile to the victim at strength 5,
                // unless they are aligned with or loyal to the victim. A follower aligned with the
                // victim and loyal to the attacker turns on the attacker and is let go instead.
                relStatus ownerRelCode = ownerAgent.relationships.GetRelCode(myAgent);
                if (ownerRelCode != relStatus.Aligned && ownerRelCode != relStatus.Loyal)
                {
                    List<Agent> agentList = gc.agentList;
                    for (int i = 0; i < agentList.Count; i++)
                    {
                        Agent follower = agentList[i];
                        if (follower.employer == ownerAgent)
                        {
                            relStatus followerRelCode = follower.relationships.GetRelCode(myAgent);
                            if (followerRelCode != relStatus.Aligned && followerRelCode != relStatus.Loyal)
                            {
                                follower.relationships.SetRelHate(myAgent, 5);
                            }
                            else if (followerRelCode == relStatus.Aligned && follower.relationships.GetRelCode(ownerAgent) == relStatus.Loyal)
                            {
                                follower.relationships.SetRelHate(ownerAgent, 5);
                                ownerAgent.agentInteractions.LetGo(follower, ownerAgent);
                            }
                        }
                    }
                }
            }
        }
        // Damage modifiers of the damaged agent
        if (isAgent)
        {
            // Victim resistances divide in turn: NumbToPain 3, ResistDamageSmall 1.25, Med 1.5,
            // Large 2, Giant 3. Shrunk multiplies by 3, Diminutive 1.5 and frozen 2, so 30 on a
            // frozen NumbToPain agent is 30 / 3 * 2 = 20.
            if (myAgent.statusEffects.hasTrait("NumbToPain"))
            {
                endDamage /= 3f;
            }
            if (myAgent.statusEffects.hasTrait("ResistDamageSmall"))
            {
                endDamage /= 1.25f;
            }
            if (myAgent.statusEffects.hasTrait("ResistDamageMed"))
            {
                endDamage /= 1.5f;
            }
            if (myAgent.statusEffects.hasTrait("ResistDamageLarge"))
            {
                endDamage /= 2f;
            }
            if (myAgent.statusEffects.hasTrait("Giant"))
            {
                endDamage /= 3f;
            }
            if (myAgent.statusEffects.hasTrait("Shrunk"))
            {
                endDamage *= 3f;
            }
            if (myAgent.statusEffects.hasTrait("Diminutive"))
            {
                endDamage *= 1.5f;
            }
            if (myAgent.frozen)
            {
                endDamage *= 2f;
            }
            // A ProtectiveShell user charging its special lunge takes an eighth of the damage, and
            // so do agents employed by such a user.
            if (myAgent.statusEffects.hasSpecialAbility("ProtectiveShell") && myAgent.objectMult.chargingSpecialLunge)
            {
                endDamage /= 8f;
            }
            if (myAgent.hasEmployer && myAgent.employer.statusEffects.hasSpecialAbility("ProtectiveShell") && myAgent.employer.objectMult.chargingSpecialLunge)
            {
                endDamage /= 8f;
            }
            // An agent mind-controlled by an alien with superSpecialAbility, or by someone with
            // MindControlledResistDamage, divides damage by 1.5.
            if (myAgent.oma.mindControlled && myAgent.mindControlAgent != null)
            {
                if (myAgent.mindControlAgent.statusEffects.hasTrait("MindControlledResistDamage") || (myAgent.mindControlAgent.oma.superSpecialAbility && myAgent.mindControlAgent.agentName == "Alien"))
                {
                    endDamage /= 1.5f;
                }
            }
            // Damage modifiers of the attacker
            if (isAgentDamaging && themRevive && !ownerAgent.dead)
            {
                // Attacker bonuses need a credited, living attacker and no non-pvp player fight.
                // Self-hits are excluded from the low-health bonus and from the crit and slow
                // rolls.
                if (ownerAgent.statusEffects.hasTrait("MoreDamageWhenHealthLow") && ownerAgent.agentID != myAgent.agentID)
                {
                    // MoreDamageWhenHealthLow starts at a quarter of max health (an int, so
                    // healthMax 100 gives 25). The bonus grows from 0 at the threshold toward 1.5
                    // times the damage as health falls.
                    int lowHealth = (int)(ownerAgent.healthMax / 4f);
                    if (ownerAgent.health <= lowHealth)
                    {
                        float healthBonus = ownerAgent.health / lowHealth;
                        healthBonus = (1f - healthBonus) * endDamage * 1.5f;
                        endDamage += healthBonus;
                    }
                }
                else if (ownerAgent.statusEffects.hasTrait("MoreDamageWhenHealthLow2") && ownerAgent.agentID != myAgent.agentID)
                {
                    // MoreDamageWhenHealthLow2 uses half of max health as the threshold, with the
                    // same formula.
                    int lowHealth = (int)(ownerAgent.healthMax / 2f);
                    if (ownerAgent.health <= lowHealth)
                    {
                        float healthBonus = ownerAgent.health / lowHealth;
                        healthBonus = (1f - healthBonus) * endDamage * 1.5f;
                        endDamage += healthBonus;
                    }
                }
                if (!testOnly && ownerAgent.agentID != myAgent.agentID)
                {
                    // The crit chance is first adjusted by the attacker's luck through
                    // DetermineLuck.
                    int critChance = ownerAgent.critChance;
                    critChance = ownerAgent.DetermineLuck(critChance, "CritChance", true);
                    // Random.Range(0, 100) returns 0 to 99, and a crit needs a roll at most
                    // critChance - 1. So critChance 10 crits on 0 to 9, a 10 percent chance, and 0
                    // never crits.
                    if (Random.Range(0, 100) <= critChance - 1)
                    {
                        // In the Tutorial level, explosions never crit.
                        if (gc.levelType != "Tutorial" || damageType != "Explosion")
                        {
                            endDamage *= 2f;
                            myAgent.critted = true;
                        }
                    }
                    // The slow chance starts at 20 percent with ChanceToSlowEnemies2 and 8 with
                    // ChanceToSlowEnemies, before luck.
                    if (ownerAgent.statusEffects.hasTrait("ChanceToSlowEnemies2"))
                    {
                        int slowChance = ownerAgent.DetermineLuck(20, "ChanceToSlowEnemies", true);
                        if (gc.percentChance(slowChance))
                        {
                            myAgent.statusEffects.AddStatusEffect("Slow");
                        }
                    }
                    else if (ownerAgent.statusEffects.hasTrait("ChanceToSlowEnemies"))
                    {
                        int slowChance = ownerAgent.DetermineLuck(8, "ChanceToSlowEnemies", true);
                        if (gc.percentChance(slowChance))
                        {
                            myAgent.statusEffects.AddStatusEffect("Slow");
                        }
                    }
                }
                // Each follower of the attacker within 10.24 of the victim adds baseDamage times
                // (multiplier - 1). With base 10 and multiplier 1.2, three followers give 16. The
                // count stops at 3 unless the NoLimits challenge is on.
                if (ownerAgent.statusEffects.hasTrait("MoreFollowersCauseMoreDamage") || ownerAgent.statusEffects.hasTrait("MoreFollowersCauseMoreDamage2"))
                {
                    float followerMultiplier = 1.2f;
                    if (ownerAgent.statusEffects.hasTrait("MoreFollowersCauseMoreDamage2"))
                    {
                        followerMultiplier = 1.4f;
                    }
                    float baseDamage = endDamage;
                    int followerCount = 0;
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        Agent follower = gc.agentList[i];
                        if (follower.hasEmployer && follower.employer == ownerAgent && Vector2.Distance(follower.tr.position, myAgent.tr.position) < 10.24f)
                        {
                            endDamage += baseDamage * followerMultiplier - baseDamage;
                            followerCount++;
                            if (followerCount >= 3 && !gc.challenges.Contains("NoLimits"))
                            {
                                break;
                            }
                        }
                    }
                }
                // An attacker mind-controlled by someone with MindControlledDamageMore, or by an
                // alien with superSpecialAbility, deals 1.5 times.
                if (ownerAgent.oma.mindControlled && ownerAgent.mindControlAgent != null)
                {
                    if (ownerAgent.mindControlAgent.statusEffects.hasTrait("MindControlledDamageMore") || (ownerAgent.mindControlAgent.oma.superSpecialAbility && ownerAgent.mindControlAgent.agentName == "Alien"))
                    {
                        endDamage *= 1.5f;
                    }
                }
            }
            // Armor depletion
            int armorCount = 0;
            // First counts how many equipped armor pieces react to this damage type, so the wear
            // below can be split between them.
            if (myAgent.inventory.equippedArmor != null && !testOnly && themRevive)
            {
                InvItem armor = myAgent.inventory.equippedArmor;
                if (armor.armorDepletionType == "Everything")
                {
                    armorCount++;
                }
                else if (armor.armorDepletionType == "Bullet" && damageType == "Bullet")
                {
                    armorCount++;
                }
                else if (armor.armorDepletionType == "Fire" && damageType == "Fire")
                {
                    armorCount++;
                }
                else if (armor.armorDepletionType == "FireAndEverything")
                {
                    armorCount++;
                }
            }
            if (myAgent.inventory.equippedArmorHead != null && !testOnly && themRevive)
            {
                InvItem armorHead = myAgent.inventory.equippedArmorHead;
                if (armorHead.armorDepletionType == "Everything")
                {
                    armorCount++;
                }
                else if (armorHead.armorDepletionType == "Bullet" && damageType == "Bullet")
                {
                    armorCount++;
                }
                else if (armorHead.armorDepletionType == "Fire" && damageType == "Fire")
                {
                    armorCount++;
                }
                else if (armorHead.armorDepletionType == "FireAndEverything")
                {
                    armorCount++;
                }
            }
            // Each reacting piece wears by twice the damage clamped to 12, divided by the count.
            // Damage 5 gives 10 for a single piece, or 5 each for two.
            if (myAgent.inventory.equippedArmor != null && !testOnly && themRevive)
            {
                InvItem armor = myAgent.inventory.equippedArmor;
                if (armor.armorDepletionType == "Everything")
                {
                    myAgent.inventory.DepleteArmor("Normal", Mathf.Clamp((int)(endDamage * 2f), 0, 12) / armorCount);
                }
                else if (armor.armorDepletionType == "Bullet" && damageType == "Bullet")
                {
                    myAgent.inventory.DepleteArmor("Normal", Mathf.Clamp((int)(endDamage * 2f), 0, 12) / armorCount);
                }
                else if (armor.armorDepletionType == "Fire" && damageType == "Fire")
                {
                    myAgent.inventory.DepleteArmor("Normal", Mathf.Clamp((int)(endDamage * 2f), 0, 12) / armorCount);
                }
                else if (armor.armorDepletionType == "FireAndEverything")
                {
                    myAgent.inventory.DepleteArmor("Normal", Mathf.Clamp((int)(endDamage * 2f), 0, 12) / armorCount);
                }
            }
            if (myAgent.inventory.equippedArmorHead != null && !testOnly && themRevive)
            {
                InvItem armorHead = myAgent.inventory.equippedArmorHead;
                if (armorHead.armorDepletionType == "Everything")
                {
                    myAgent.inventory.DepleteArmor("Head", Mathf.Clamp((int)(endDamage * 2f), 0, 12) / armorCount);
                }
                else if (armorHead.armorDepletionType == "Bullet" && damageType == "Bullet")
                {
                    myAgent.inventory.DepleteArmor("Head", Mathf.Clamp((int)(endDamage * 2f), 0, 12) / armorCount);
                }
                else if (armorHead.armorDepletionType == "Fire" && damageType == "Fire")
                {
                    myAgent.inventory.DepleteArmor("Head", Mathf.Clamp((int)(endDamage * 2f), 0, 12) / armorCount);
                }
                else if (armorHead.armorDepletionType == "FireAndEverything")
                {
                    myAgent.inventory.DepleteArmor("Head", Mathf.Clamp((int)(endDamage * 2f), 0, 12) / armorCount);
                }
            }
            // Each follower of the victim within 10.24 divides damage by 1.2, or 1.4 with the
            // upgraded trait, up to three unless NoLimits. Three at 1.2 turn 30 into about 17.4.
            if (myAgent.statusEffects.hasTrait("MoreFollowersLessDamageToPlayer") || myAgent.statusEffects.hasTrait("MoreFollowersLessDamageToPlayer2"))
            {
                int followerCount = 0;
                float followerDivider = 1.2f;
                if (myAgent.statusEffects.hasTrait("MoreFollowersLessDamageToPlayer2"))
                {
                    followerDivider = 1.4f;
                }
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent follower = gc.agentList[i];
                    if (follower.hasEmployer && follower.employer == myAgent && Vector2.Distance(follower.tr.position, myAgent.tr.position) < 10.24f)
                    {
                        endDamage /= followerDivider;
                        followerCount++;
                        if (followerCount >= 3 && !gc.challenges.Contains("NoLimits"))
                        {
                            break;
                        }
                    }
                }
            }
            // A real hit with line of sight gives the victim a 2 second attackCooldown.
            if (!testOnly && losCheck)
            {
                myAgent.attackCooldown = 2f;
            }
        }
        if (isObjectReal)
        {
            if (isAgentDamaging)
            {
                // Wall-breaking melee traits set Bars and BarbedWire damage to 99.
                // MeleeDestroysWalls2 covers both; MeleeDestroysWalls only covers BarbedWire.
                if (objectName == "Bars" || objectName == "BarbedWire")
                {
                    if (ownerAgent.statusEffects.hasTrait("MeleeDestroysWalls2"))
                    {
                        endDamage = 99f;
                    }
                    else if (ownerAgent.statusEffects.hasTrait("MeleeDestroysWalls") && objectName == "BarbedWire")
                    {
                        endDamage = 99f;
                    }
                }
            }
        }
        // Floating damage is capped at 200 before the int conversion.
        if (endDamage > 200f)
        {
            endDamage = 200f;
        }
        // Truncated and clamped to 1 through 1000, so 0.4 becomes 1 and 19.9 becomes 19.
        int endDamageToInt = Mathf.Clamp((int)endDamage, 1, 1000);
        // A thrown item whose damage came out as exactly 0, or the zero flag, gives 0; the
        // one-damage flag gives exactly 1.
        if ((damagerObject.isItem && damageType == "Throw" && endDamage == 0f) || gotWeakerPunchesTrait)
        {
            endDamageToInt = 0;
        }
        else if (gotOneDamageTrait)
        {
            endDamageToInt = 1;
        }
        // Anger, blame and enforcer alerts for real hits by an agent on an agent.
        if (isAgentDamaging && isAgent && testOnly == false)
        {
            // Anger is only added when the hit does not kill, meaning the damage is below the
            // victim's current health.
            if (endDamageToInt < myAgent.health)
            {
                // Without a stored relationship the code assumes Neutral and that the victim never
                // saw the attacker become hidden.
                Relationship rel = myAgent.relationships.GetRelationship(ownerAgent);
                relStatus relCode = relStatus.Neutral;
                bool sawBecomeHidden = false;
                if (rel != null)
                {
                    relCode = rel.relTypeCode;
                    sawBecomeHidden = rel.sawBecomeHidden;
                }
                // The victim gets angry only if the attacker is visible, or was seen going hidden,
                // and the sight test passed.
                if ((ownerAgent.invisible == false || sawBecomeHidden == true) && losCheck == true)
                {
                    // Remote player attackers cause anger only through items, explosions, or when
                    // they have CantAttack; NPCs and local players always do.
                    if (ownerAgent.isPlayer <= 0 || ownerAgent.localPlayer || damagerObject.isItem || damagerObject.isExplosion || ownerAgent.statusEffects.hasTrait("CantAttack"))
                    {
                        // An explosion flagged noAngerOnHit adds no hate.
                        if (!damagerObject.isExplosion || !damagerObject.noAngerOnHit)
                        {
                            if (myAgent.mechEmpty == false)
                            {
                                myAgent.justHitByAgent3 = true;
                                // Hate added equals the damage clamped to between 5 and 200, so a
                                // 1-damage hit still adds 5. justHitByAgent3 is raised only around
                                // this call.
                                myAgent.relationships.AddRelHate(ownerAgent, Mathf.Clamp(endDamageToInt, 5, 200));
                                myAgent.justHitByAgent3 = false;
                            }
                        }
                    }
                    // Runs after the hate is added, passing the relationship code from before the
                    // hit.
                    myAgent.relationships.PotentialAlignmentCheck(relCode);
                }
            }
            // Without line of sight only the lastHit fields are set, not SetJustHitByAgent.
            if (losCheck == true)
            {
                myAgent.SetJustHitByAgent(ownerAgent);
            }
            myAgent.justHitByAgent2 = ownerAgent;
            myAgent.lastHitByAgent = ownerAgent;
            // Enforcer alerts are skipped when either side is a killer robot. Explosions alert
            // within 10.8 of the blast; other hits within 7.4 of the agents.
            if (!ownerAgent.killerRobot && !myAgent.killerRobot)
            {
                relStatus relStatusToCurTarget = ownerAgent.relationships.GetRelCode(myAgent);
                // After the attacker is reported, a victim hostile to an attacker with a non-zero
                // ownerID is reported in turn.
                if (damagerObject.isExplosion)
                {
                    Explosion curExplosion = (Explosion)damagerObject;
                    if (curExplosion.explosionType == "Huge" || curExplosion.explosionType == "Ridiculous")
                    {
                        // extra range check to find out if enforcers can feel the explosion, and if the agent is hostile or not within this range
                        gc.EnforcerAlertAttack(ownerAgent, myAgent, 10.8f, curExplosion.tr.position);
                        //then do enforcer check for the owner if the agent is hostile
                        if (ownerAgent.ownerID != 0)
                        {
                            if (relStatusToCurTarget == relStatus.Hostile)
                            {
                                gc.EnforcerAlertAttack(myAgent, ownerAgent, 10.8f, curExplosion.tr.position);
                            }
                        }
                    }
                    else
                    {
                        gc.EnforcerAlertAttack(ownerAgent, myAgent, 10.8f, curExplosion.tr.position);
                        if (ownerAgent.ownerID != 0)
                        {
                            if (relStatusToCurTarget == relStatus.Hostile)
                            {
                                gc.EnforcerAlertAttack(myAgent, ownerAgent, 10.8f, curExplosion.tr.position);
                            }
                        }
                    }
                }
                else
                {
                    gc.EnforcerAlertAttack(ownerAgent, myAgent, 7.4f);
                    //then do enforcer check for the owner if the agent is hostile
                    if (ownerAgent.ownerID != 0)
                    {
                        if (relStatusToCurTarget == relStatus.Hostile)
                        {
                            gc.EnforcerAlertAttack(myAgent, ownerAgent, 7.4f);
                        }
                    }
                }
            }
            // Stored on the victim for its own damage handling.
            myAgent.damagedAmount = endDamageToInt;
            // Hitting an agent named Slave starts a check of its owners against the attacker.
            if (myAgent.agentName == "Slave")
            {
                StartCoroutine(myAgent.agentInteractions.OwnCheckSlaveOwners(myAgent, ownerAgent));
            }
            // Hitting an unemployed, non-zombie NPC without noEnforcerAlert marks the attacker as
            // having attacked.
            if (myAgent.isPlayer == 0)
            {
                if (myAgent.hasEmployer == false)
                {
                    if (myAgent.zombified == false)
                    {
                        if (myAgent.noEnforcerAlert == false)
                        {
                            ownerAgent.oma.hasAttacked = true;
                        }
                    }
                }
            }
        }
        // Real objects record their last hitter and damage. Objects tied to a quest run the
        // ownership check against the hitter.
        if (isObjectReal)
        {
            if (isAgentDamaging)
            {
                if (testOnly == false)
                {
                    myObjectReal.lastHitByAgent = ownerAgent;
                    myObjectReal.damagedAmount = endDamageToInt;
                    if (myObjectReal.useForQuest != null || myObjectReal.destroyForQuest != null)
                    {
                        gc.OwnCheck(ownerAgent, myObjectReal.gameObject, "Normal", 0);
                    }
                }
                // A non-object-agent attacker larger than scale 1 destroys objects at 99.
                // damagedAmount was stored before this override, so it keeps the unscaled value.
                if (ownerAgent.objectAgent == false)
                {
                    if (ownerAgent.agentSpriteTransform.localScale.x > 1f)
                    {
                        endDamageToInt = 99;
                    }
                }
            }
            else
            {
                if (testOnly == false)
                {
                    myObjectReal.lastHitByAgent = null;
                    myObjectReal.damagedAmount = endDamageToInt;
                }
            }
        }
        // A queued shotgun pellet adds to tickEndDamage and records its damager, rotation and
        // bullet for TickEndDamage, instead of being applied now.
        if ((isShotgunBullet && !isObjectReal) && fromClient == false)
        {
            tickEndDamage += endDamageToInt;
            tickEndObject = damagerObject;
            tickEndRotation = damagerObject.tr.rotation;
            if (fromClient)
            {     // record that has been fromClient so no send goes off on the client
                tickEndDamageFromClient = true;
            }
            else
            {
                tickEndDamageFromClient = false;
            }
            if (tickEndObject.isBullet)
            {
                tickEndBullet = (Bullet)tickEndObject;
            }
            // 9999 marks the pellet as queued; the real amount is applied later by TickEndDamage.
            return 9999;
        }
        else
        {
            return endDamageToInt;
        }
    }

    #endregion Damage

    #region Buttons

    /// <summary>
    /// Base step that every override runs first, so stale buttons from a previous interaction never
    /// remain.
    /// </summary>
    public virtual void DetermineButtons()
    {
        buttons.Clear();
        buttonsExtra.Clear();
        buttonPrices.Clear();
    }

    /// <summary>
    /// Asks the interacting agent's world GUI to redraw this object's buttons; it needs
    /// interactingAgent to be set.
    /// </summary>
    public void RefreshButtons()
    {
        interactingAgent.worldSpaceGUI.RefreshObjectButtons(this);
    }

    public virtual void PressedButton(string buttonText)
    {
        PressedButton(buttonText, 0);
    }

    /// <summary>
    /// Base handling only flags a local player's inventory interface that interact was just
    /// pressed. Keyboard users count only while the interact key is actually held, so a mouse click
    /// does not set the flag.
    /// </summary>
    public virtual void PressedButton(string buttonText, int buttonPrice)
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.controllerType != "Keyboard" || (interactingAgent.controllerType == "Keyboard" && gc.playerControl.keyCheck(buttonType.Interact, interactingAgent) == true))
            {
                if (interactingAgent.localPlayer == true)
                {
                    interactingAgent.mainGUI.invInterface.justPressedInteract = true;
                }
            }
        }
    }

    /// <summary>
    /// Hover hook; the base does nothing.
    /// </summary>
    public virtual void EnteredButton(string buttonText)
    {
    }

    #endregion Buttons

    #region UseItemOnObject

    /// <summary>
    /// The base accepts no item; overrides return true when they consume the use.
    /// </summary>
    public virtual bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        return false;
    }

    /// <summary>
    /// The base reports that no item applies to this object.
    /// </summary>
    public virtual bool playerHasUsableItem(InvItem myItem)
    {
        return false;
    }

    #endregion UseItemOnObject

    #region Chest

    /// <summary>
    /// Opens objectInvDatabase for the interacting agent, which must be set.
    /// </summary>
    public void ShowChest()
    {
        interactingAgent.worldSpaceGUI.ShowChest(go, objectInvDatabase, interactingAgent);
    }

    /// <summary>
    /// Closes the chest view for a local player. An already-interacted chest whose database is
    /// empty is then made non-interactable.
    /// </summary>
    public void HideChest()
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.localPlayer == true)
            {
                if (interactingAgent.worldSpaceGUI.openedChest == true)
                { 
                    // When leaving interaction range the whole inventory is closed rather than
                    // just the chest panel.
                    if (exitingRange)
                    {
                        interactingAgent.mainGUI.HideInventory();
                    }
                    else
                    {
                        interactingAgent.worldSpaceGUI.HideChest(interactingAgent);
                    }
                }
            }
            // Only chestReal objects are turned off when emptied; other containers stay usable.
            if (objectInvDatabase != null)
            {
                if (chestReal)
                {
                    if (objectInvDatabase.isEmpty())
                    {
                        if (hasInteracted)
                        {
                            MakeChestNonInteractable();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns an emptied chest into a dead object: no light, no highlight, a name with the localized
    /// "Empty" appended (the second variant on two lines), and its map marker removed. This method
    /// requires an ObjectReal component on the object.
    /// </summary>
    public void MakeChestNonInteractable()
    {
        ObjectReal myObjectReal = GetComponent<ObjectReal>();
        myObjectReal.noLight = true;
        noHighlighting = true;
        // The name is built from the name database entries for objectName and "Empty", so it
        // follows the current language.
        myObjectReal.objectRealRealName = gc.nameDB.GetName(objectName, "Object") + " " + gc.nameDB.GetName("Empty", "Object");
        myObjectReal.objectRealRealName2 = gc.nameDB.GetName(objectName, "Object") + "\n" + gc.nameDB.GetName("Empty", "Object");
        // After the light is switched off, the spawner recalculates lighting for this object.
        if (lightReal != null)
        {
            lightReal.gameObject.SetActive(false);
            gc.spawnerMain.SetLighting(this);
        }
        // The marker stays for a big quest object whose athlete quest breaks it.
        if (nonQuestObjectMarker != null)
        {
            if (!(isBigQuestObject && myObjectReal.breakForAthleteQuest))
            {
                if (gc.streamingWorld)
                {
                    nonQuestObjectMarker.DestroyStreaming(false);
                }
                else
                {
                    Destroy(nonQuestObjectMarker);
                }
            }
        }
        // Only the server broadcasts the change, and only in multiplayer.
        if (gc.serverPlayer)
        {
            if (gc.multiplayerMode == true)
            {
                gc.playerAgent.objectMult.CallRpcMakeChestNonInteractable(objectNetID);
            }
        }
    }

    #endregion Chest

    #region NPCChest

    /// <summary>
    /// Opens the special database created by SetupSpecialInvDatabase.
    /// </summary>
    public void ShowNPCChest()
    {
        ShowNPCChest(specialInvDatabase, true);
    }

    public void ShowNPCChest(InvDatabase myDatabase, bool isSpecialDatabase)
    {
        interactingAgent.worldSpaceGUI.ShowNPCChest(go, myDatabase, interactingAgent, isSpecialDatabase);
        // The object's buttons are hidden so they do not overlap the chest panel.
        HideObjectButtons();
    }

    /// <summary>
    /// Mirrors HideChest for NPC chests, without the empty-chest handling.
    /// </summary>
    public void HideNPCChest()
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.localPlayer == true)
            {
                if (interactingAgent.worldSpaceGUI.openedNPCChest == true)
                {
                    if (exitingRange)
                    {
                        interactingAgent.mainGUI.HideInventory();
                    }
                    else
                    {
                        interactingAgent.worldSpaceGUI.HideNPCChest(interactingAgent);
                    }
                }
            }
        }
    }

    #endregion NPCChest

    #region UseOn

    /// <summary>
    /// Shows the inventory filtered for useOnType and hides the object's buttons.
    /// </summary>
    public void ShowUseOn(string useOnType)
    {
        interactingAgent.mainGUI.ShowUseOnInventory(go, interactingAgent, useOnType);
        HideObjectButtons();
    }

    /// <summary>
    /// Unlike the other Hide methods, this checks whether use-on is open before checking for a
    /// local player.
    /// </summary>
    public void HideUseOn()
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.worldSpaceGUI.openedUseOn == true)
            {
                if (interactingAgent.localPlayer == true)
                {
                    interactingAgent.mainGUI.HideInventory();
                }
            }
        }
    }

    #endregion UseOn

    #region ObjectButtons

    public void ShowObjectButtons()
    {
        interactingAgent.worldSpaceGUI.ShowObjectButtons(go, buttons, buttonsExtra, buttonPrices);
    }

    /// <summary>
    /// Hides the buttons only when they are open for a local player.
    /// </summary>
    public void HideObjectButtons()
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.localPlayer == true)
            {
                if (interactingAgent.worldSpaceGUI.openedObjectButtons == true)
                {
                    interactingAgent.worldSpaceGUI.HideObjectButtons();
                }
            }
        }
    }

    #endregion ObjectButtons

    #region Item in Hand

    /// <summary>
    /// Also records this object as the world GUI's interaction object.
    /// </summary>
    public void ShowBigImage(string textName, string imageName, string special)
    {
        interactingAgent.mainGUI.ShowBigImage(textName, imageName, special, this);
        interactingAgent.worldSpaceGUI.intObject = go;
    }

    /// <summary>
    /// Mirrors the other Hide helpers.
    /// </summary>
    public void HideBigImage()
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.localPlayer == true)
            {
                if (interactingAgent.mainGUI.openedBigImage == true)
                {
                    interactingAgent.mainGUI.HideBigImage();
                }
            }
        }
    }

    #endregion BigImage

    #region ScrollingMenu

    /// <summary>
    /// Opens the scrolling menu of the given type with this object as its source and hides the
    /// world buttons.
    /// </summary>
    public void ShowScrollingMenu(string type)
    {
        interactingAgent.mainGUI.ShowScrollingMenu(type, this, interactingAgent);
        if (interactingAgent != null)
        {
            interactingAgent.worldSpaceGUI.HideObjectButtons();
        }
    }

    /// <summary>
    /// Mirrors the other Hide helpers.
    /// </summary>
    public void HideScrollingMenu()
    {
        if (interactingAgent != null)
        {
            if (interactingAgent.localPlayer == true)
            {
                if (interactingAgent.mainGUI.openedScrollingMenu == true)
                {
                    interactingAgent.mainGUI.HideScrollingMenu();
                }
            }
        }
    }

    #endregion ScrollingMenu

    #region Target

    /// <summary>
    /// All targeting logic lives in the PlayfieldObjectInteractions helper created in Awake.
    /// </summary>
    public bool TargetObject(PlayfieldObject otherObject, string combineType)
    {
        return playfieldObjectInteractions.TargetObject(this, interactingAgent, otherObject, combineType);
    }

    #endregion Target

    #region SpecialInvDatabase

    /// <summary>
    /// Creates the special inventory database, at most once. Player agents and NPCs carried over
    /// from a previous level never get one.
    /// </summary>
    public void SetupSpecialInvDatabase()
    {
        bool spawnInvDatabase = true;
        if (isAgent)
        {
            Agent myAgent = GetComponent<Agent>();
            // After load completes, an agent on the server that already has one is skipped.
            if (myAgent.isPlayer > 0 || myAgent.npcFromPreviousLevel > 0)
            {
                spawnInvDatabase = false;
            }
            else if (gc.loadComplete)
            {
                if (gc.serverPlayer || myAgent.isPlayer != 0)
                {
                    if (hasSpecialInvDatabase)
                    {
                        spawnInvDatabase = false;
                    }
                }
            }
        }
        // Other kinds always pass this point. Only a null reference triggers instantiation, so a
        // repeated call does not duplicate it.
        if (spawnInvDatabase == true)
        {
            hasSpecialInvDatabase = true;
            // The prefab comes from gc.spawnerMain, not from this object's
            // specialInvDatabasePrefab field.
            if (specialInvDatabase == null)
            {
                GameObject newInvDatabase = Instantiate(gc.spawnerMain.specialInvDatabasePrefab, tr);
                newInvDatabase.transform.position = tr.position;
                specialInvDatabase = newInvDatabase.GetComponent<InvDatabase>();
            }
        }
    }

    #endregion SpecialInvDatabase

    #region DestroyKeyItem

    public void DestroyKeyItem(string myItemType)
    {
        DestroyKeyItem(myItemType, true);
    }

    /// <summary>
    /// Uses up one key of myItemType belonging to this object. The match is on startingChunk, or on
    /// startingSector when that is non-zero, and the Tutorial level accepts any key of that type.
    /// Keys lying in the world are searched first, then agents' inventories; the first match is
    /// consumed and the search stops.
    /// </summary>
    public void DestroyKeyItem(string myItemType, bool sendToOthers)
    {
        // Multiplayer peers are told first; calls with sendToOthers false only act locally.
        if (gc.multiplayerMode && sendToOthers)
        {
            gc.playerAgent.objectMultPlayfield.DestroyKeyItem(this, myItemType);
        }
        bool didDestroyItemCode = false;
        for (int i = 0; i < gc.itemList.Count; i++)
        {
            if (gc.itemList[i].itemName == myItemType)
            {
                // A sector of 0 never counts as a match.
                if (gc.levelType == "Tutorial" || gc.itemList[i].invItem.chunks.Contains(startingChunk) || 
                ((gc.itemList[i].invItem.sectors.Contains(startingSector)) && startingSector != 0))
                {
                    Item itemScript = gc.itemList[i];
                    // This object's chunk, sector and chunk description are removed from the key,
                    // so it no longer opens this object.
                    itemScript.invItem.chunks.Remove(startingChunk);
                    itemScript.invItem.sectors.Remove(startingSector);
                    // The description comes from startingChunkReal, or from the level chunk with
                    // the same id; it stays empty when neither is found.
                    string contentsString = "";
                    if (startingChunkReal != null)
                    {
                        contentsString = startingChunkReal.description;
                    }
                    else
                    {
                        for (int j = 0; j < gc.loadLevel.levelChunks.Count; j++)
                        {
                            if (gc.loadLevel.levelChunks[j].chunkID == startingChunk)
                            {
                                contentsString = gc.loadLevel.levelChunks[j].description;
                                break;
                            }
                        }
                    }
                    itemScript.invItem.contents.Remove(contentsString);
                    gc.mainGUI.invInterface.DirtySlots();
                    // A world key's stack is reduced by one; at 0 it is marked destroyed for real
                    // and removed.
                    itemScript.invItem.invItemCount--;
                    if (itemScript.invItem.invItemCount == 0)
                    {
                        itemScript.destroyedForReal = true;
                        itemScript.DestroyMe();
                    }
                    didDestroyItemCode = true;
                    if (gc.levelType == "Tutorial")
                    {
                        gc.tutorial.UseKeyOnDoor();
                    }
                    break;
                }
            }
        }
        // Only reached when no world item matched; agents are searched in gc.agentList order.
        if (didDestroyItemCode == false)
        {
            // Search for agent items
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                InvItem newInvItem2 = gc.agentList[i].inventory.FindItem(myItemType);
                if (newInvItem2 != null)
                {
                    // Same chunk and sector rules as for world keys, except that the Tutorial
                    // shortcut is not applied here.
                    if (newInvItem2.chunks.Contains(startingChunk) || ((newInvItem2.sectors.Contains(startingSector)) && startingSector != 0))
                    {
                        newInvItem2.chunks.Remove(startingChunk);
                        newInvItem2.sectors.Remove(startingSector);
                        string contentsString = "";
                        if (startingChunkReal != null)
                        {
                            contentsString = startingChunkReal.description;
                        }
                        else
                        {
                            for (int j = 0; j < gc.loadLevel.levelChunks.Count; j++)
                            {
                                if (gc.loadLevel.levelChunks[j].chunkID == startingChunk)
                                {
                                    contentsString = gc.loadLevel.levelChunks[j].description;
                                    break;
                                }
                            }
                        }
                        newInvItem2.contents.Remove(contentsString);
                        // The owning database subtracts one, and the method returns right after.
                        newInvItem2.database.SubtractFromItemCount(newInvItem2, 1);
                        didDestroyItemCode = true;
                        return;
                    }
                }
            }
        }
    }

    #endregion DestroyKeyItem

    #region DestroyHelmetRemote

    public void DestroySlaveHelmetRemote(int helmetItemCode)
    {
        DestroySlaveHelmetRemote(helmetItemCode, true);
    }

    /// <summary>
    /// Removes the remote tied to the given helmet code, first from items in the world and then
    /// from an agent's inventory.
    /// </summary>
    public void DestroySlaveHelmetRemote(int helmetItemCode, bool sendToOthers)
    {
        if (gc.multiplayerMode && sendToOthers)
        {
            gc.playerAgent.objectMultPlayfield.DestroySlaveHelmetRemote(this, helmetItemCode);
        }
        bool didDestroyItem = false;
        for (int i = 0; i < gc.itemList.Count; i++)
        {
            if (gc.itemList[i].itemName == "SlaveHelmetRemote")
            {
                if (gc.itemList[i].invItem.tiedToItemCode == helmetItemCode)
                {
                    gc.itemList[i].DestroyMe();
                    didDestroyItem = true;
                    break;
                }
            }
        }
        if (didDestroyItem == false)
        {
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                InvItem myRemote = gc.agentList[i].inventory.FindItem("SlaveHelmetRemote");
                if (myRemote != null)
                {
                    if (myRemote.tiedToItemCode == helmetItemCode)
                    {
                        // An agent with the Enslave ability keeps its remote unless it is
                        // possessing.
                        if (gc.agentList[i].statusEffects.hasSpecialAbility("Enslave") == false || gc.agentList[i].possessing)
                        {
                            myRemote.database.SubtractFromItemCount(myRemote, 1);
                            didDestroyItem = true;
                            return;
                        }
                    }
                }
            }
        }
    }

    #endregion DestroyHelmetRemote

    #region DamageNoise

    /// <summary>
    /// Gives the point where noise from damage to this object is spawned. Prison windows, doors and
    /// walls shift 0.16 toward the side given by their direction. Other prison objects, prisoner
    /// agents and prison items return (5000, 5000, 5000), and everything else returns originalPos
    /// unchanged.
    /// </summary>
    public Vector3 FindDamageNoisePos(Vector3 originalPos)
    {
        Vector3 damageNoisePos = originalPos;
        if (playfieldObjectType == "ObjectReal")
        {
            ObjectReal objectRealScript = (ObjectReal)this;
            if (objectRealScript.prisonObject != 0)
            {
                if (objectRealScript.objectName == "Window" || objectRealScript.objectName == "Door" || objectRealScript.objectWall)
                {
                    // Direction S moves the point up, N down, E left and W right, each by 0.16.
                    if (objectRealScript.direction == "S")
                    {
                        damageNoisePos = new Vector3(objectRealScript.tr.position.x, objectRealScript.tr.position.y + 0.16f, objectRealScript.tr.position.z);
                    }
                    else if (objectRealScript.direction == "N")
                    {
                        damageNoisePos = new Vector3(objectRealScript.tr.position.x, objectRealScript.tr.position.y - 0.16f, objectRealScript.tr.position.z);
                    }
                    else if (objectRealScript.direction == "E")
                    {
                        damageNoisePos = new Vector3(objectRealScript.tr.position.x - 0.16f, objectRealScript.tr.position.y, objectRealScript.tr.position.z);
                    }
                    else if (objectRealScript.direction == "W")
                    {
                        damageNoisePos = new Vector3(objectRealScript.tr.position.x + 0.16f, objectRealScript.tr.position.y, objectRealScript.tr.position.z);
                    }
                }
                else
                {
                    damageNoisePos = new Vector3(5000f, 5000f, 5000f);
                }
            }
        }
        else if (playfieldObjectType == "Agent")
        {
            Agent agentScript = (Agent)this;
            if (agentScript.prisoner > 0)
            {
                damageNoisePos = new Vector3(5000f, 5000f, 5000f);
            }
        }
        else if (playfieldObjectType == "Item")
        {
            Item agentItem = (Item)this;
            if (agentItem.prisonObject > 0)
            {
                damageNoisePos = new Vector3(5000f, 5000f, 5000f);
            }
        }
        return damageNoisePos;
    }

    #endregion DamageNoise

    #region ObjectAction

    /// <summary>
    /// Generic action hook; the base does nothing.
    /// </summary>
    public virtual void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
    }

    #endregion ObjectAction

    #region DestroyLightReal

    /// <summary>
    /// Switches the light off locally; a multiplayer server also sends the change for real objects.
    /// </summary>
    public void DestroyLightReal()
    {
        if (lightReal != null)
        {
            lightReal.gameObject.SetActive(false);
        }
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                if (playfieldObjectType == "ObjectReal")
                {
                    objectMultObject.CallRpcDestroyLightReal();
                }
            }
        }
    }

    #endregion destroyLightReal

    #region Destroy

    /// <summary>
    /// Hides a destroyed real object and removes it from the controller's lists. It first lets a
    /// running flash on screen finish for up to ten frames, then marks the object destroyed after
    /// one more second.
    /// </summary>
    IEnumerator RemoveObjectRealLate()
    {
        if (removingObjectRealLate == false)
        {
            ObjectReal myObjectReal = (ObjectReal)this;
            removingObjectRealLate = true;
            // Added to the animated-sprite list here and removed again a few lines below, once the
            // flash wait is over.
            gc.objectRealListAnimatedSprite.Add(myObjectReal);
            int extraTime = 0;
            if (objectName == "Generator" || objectName == "Generator2")
            {
                Debug.Log(objectName + " RemoveObjectLate 1");
            }
            objectSprite.flashingRepeatedly = false;
            if (myObjectReal.animator != null)
            {
                myObjectReal.animator.enabled = false;
            }
            // Waits only while a flash is still running and the object is on camera, and never
            // more than ten frames.
            while (objectSprite.flashTime > 0f && onCamera && extraTime < 10)
            {
                extraTime++;
                yield return null;
            }
            if (objectName == "Generator" || objectName == "Generator2")
            {
                Debug.Log(objectName + " RemoveObjectLate2 - " + myObjectReal.destroyed);
            }
            // The flash is cut off and the renderer turned off before the list removals.
            objectSprite.flashTime = 0f;
            objectSprite.mustRefreshColor = true;
            objectSprite.SetRenderer("Off");
            objectSprite.RefreshRenderer();
            myObjectReal.onCamera = false;
            // Every list that may hold this object is cleared, so no later update touches it.
            gc.playfieldObjectDic.Remove(myObjectReal.UID);
            gc.objectRealList.Remove(myObjectReal);
            gc.objectRealListActive.Remove(myObjectReal);
            gc.objectRealListAnimator.Remove(myObjectReal);
            gc.objectRealListAnimatedSprite.Remove(myObjectReal);
            gc.objectRealListUpdate.Remove(myObjectReal);
            gc.quests.RemoveObjectFromQuestLists(myObjectReal);
            // remove extra sprites from the huge list
            if (playfieldObjectReal.extraSprites.Count > 0)
            {
                for (int j = 0; j < playfieldObjectReal.extraSprites.Count; j++)
                {
                    if (playfieldObjectReal.extraSprites[j] != playfieldObjectReal.objectSprite)
                    {
                        gc.extraObjectSprites.Remove(playfieldObjectReal.extraSprites[j]);
                    }
                }
            }
            // The guard stays up for one second after removal, and destroyed is only set after
            // that.
            yield return new WaitForSeconds(1f);
            removingObjectRealLate = false;
            if (objectName == "Generator" || objectName == "Generator2")
            {
                Debug.Log(objectName + " RemoveObjectLate3 - " + myObjectReal.destroyed);
            }
            myObjectReal.destroyed = true;
        }
    }

    // This is for removing the object from the client in a ceremonial way, so it doesn't just abruptly disappear
    public virtual void DestroyMe(PlayfieldObject damagerObject)
    {
    }

    /// <summary>
    /// Removes this object from the game. Noise is recycled at once; other kinds first leave danger
    /// zones, players' interaction triggers, the controller's lookups and the cursor text. They are
    /// then recycled (bullets, items, wreckage, explosions, fire, gas), broken down in place (real
    /// objects), pooled or destroyed (agents), or destroyed.
    /// </summary>
    public virtual void DestroyMe()
    {
        // Plain noise objects take the short path in DestroyNoise.
        if (this.isBullet == false && this.isNoise == true)
        {
            DestroyNoise();
        }
        else
        {
            if (isNoise == false && isBullet == false)
            {
                // A danger of type Prison is kept.
                if (danger != null)
                {
                    if (danger.dangerType != "Prison")
                    {
                        danger.DestroyLate();
                    }
                }
                // Each player's interaction helper forgets this object and its children, so they
                // stop being interaction candidates.
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    Agent playerAgent = gc.playerAgentList[i];
                    try
                    {
                        if (playerAgent.isPlayer != 0)
                        {
                            if (playerAgent.interactionHelper != null)
                            {
                                if (playerAgent.interactionHelper.TriggerList.Contains(base.gameObject))
                                {
                                    playerAgent.interactionHelper.TriggerList.Remove(base.gameObject);
                                }
                                foreach (Transform childTr in tr)
                                {
                                    if (playerAgent.interactionHelper.TriggerList.Contains(childTr.gameObject))
                                    {
                                        playerAgent.interactionHelper.TriggerList.Remove(childTr.gameObject);
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                    // Remove from agent relationships
                    try
                    {
                        // For an agent, the entry in its own relationship list that points to
                        // itself is removed.
                        if (isAgent)
                        {
                            Agent cloneAgent = playfieldObjectAgent;
                            for (int j = 0; j < cloneAgent.relationships.RelList.Count; j++)
                            {
                                Relationship rel = cloneAgent.relationships.RelList[j];
                                try
                                {
                                    if (rel.agent.agentID == cloneAgent.agentID)
                                    {
                                        cloneAgent.relationships.RelList.Remove(rel);
                                        break;
                                    }
                                }
                                catch
                                {
                                    Debug.LogError("Error removing relationship: " + this + " - " + rel);
                                }
                            }
                        }
                    }
                    catch
                    {
                        Debug.LogError("Error removing relationship: " + this);
                    }
                }
            }
            // The UID lookup entry goes first, for every kind.
            try
            {
                gc.playfieldObjectDic.Remove(UID);
            }
            catch
            {
                Debug.LogError("Error Removing PlayfieldObjectDic UID");
            }
            if (isObjectReal == true)
            {
                // A real object drops agent interests in it, then starts its delayed removal.
                playfieldObjectReal.RemoveAgentInterests();
                StartCoroutine(RemoveObjectRealLate());
                try
                {
                    // An object already showing the "Clear" sprite leaves the list that includes
                    // destroyed objects, unless it is a quest chest, destroyable for a quest, or
                    // important to clients.
                    if (spr.CurrentSprite.name == "Clear")
                    {
                        ObjectReal myObjectRealC = (ObjectReal)this;
                        if (playfieldObjectReal.questChest == false && playfieldObjectReal.destroyableForQuest == false && playfieldObjectReal.importantToClient == false)
                        {
                            gc.objectRealListWithDestroyed.Remove(myObjectRealC);
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Error removing from objectRealListWithDestroyed: " + this);
                }
            }
            else if (isAgent == true)
            {
                // Agents unregister through the shared agent cleanup.
                DestroyAgentExtras();
            }
            else if (isItem == true)
            {
                // Items leave the id dictionary and the item, money and weapon lists.
                gc.playfieldObjectDic.Remove(UID);
                gc.itemDic.Remove(playfieldObjectItem.itemID);
                gc.itemList.Remove(playfieldObjectItem);
                gc.moneyList.Remove(playfieldObjectItem);
                gc.weaponList.Remove(playfieldObjectItem);
            }
            else if (isWreckage == true)
            {
                gc.wreckageList.Remove(playfieldObjectItem);
            }
            else if (isBullet == true)
            {
                gc.bulletDic.Remove(((Bullet)playfieldObjectBullet).bulletID);
                gc.bulletList.Remove(playfieldObjectBullet);
            }
            else if (isNoise == true)
            {
                gc.noiseDic.Remove(((Noise)playfieldObjectNoise).noiseID);
                gc.noiseList.Remove(playfieldObjectNoise);
            }
            else if (isExplosion == true)
            {
                gc.explosionList.Remove(playfieldObjectExplosion);
            }
            // Items cleanup - true for both
            if (isAgent == true || isObjectReal == true)
            {
                // Both agents and real objects try to leave the chest registry; failures are
                // ignored.
                try
                {
                    gc.chestDic.Remove(playfieldObjectReal.chestID);
                    gc.chestList.Remove(playfieldObjectReal);
                }
                catch
                {
                }
            }
            // The cursor text is only touched when the GUI, its inventory interface and the text
            // object all exist.
            bool canAccessMainGUI = true;
            if (mainGUI != null)
            {
                if (mainGUI.invInterface != null)
                {
                    if (mainGUI.invInterface.cursorTextString == null)
                    {
                        canAccessMainGUI = false;
                    }
                }
                else
                {
                    canAccessMainGUI = false;
                }
            }
            else
            {
                canAccessMainGUI = false;
            }
            try
            {
                if (canAccessMainGUI == true)
                {
                    // Clears the cursor text when it shows this object's name or contains its
                    // display name.
                    if (mainGUI.invInterface.cursorTextString.text == objectName)
                    {
                        mainGUI.invInterface.cursorTextString.text = "";
                        mainGUI.invInterface.HideCursorText();
                    }
                    else if (isObjectReal == true)
                    {
                        if (mainGUI.invInterface.cursorTextString.text.Contains(playfieldObjectReal.objectRealRealName))
                        {
                            mainGUI.invInterface.cursorTextString.text = "";
                            mainGUI.invInterface.HideCursorText();
                        }
                    }
                    else if (isAgent == true)
                    {
                        if (mainGUI.invInterface.cursorTextString.text.Contains(playfieldObjectAgent.agentRealName))
                        {
                            mainGUI.invInterface.cursorTextString.text = "";
                            mainGUI.invInterface.HideCursorText();
                        }
                    }
                    else if (isItem == true)
                    {
                        if (mainGUI.invInterface.cursorTextString.text.Contains(playfieldObjectItem.invItem.invItemRealName))
                        {
                            mainGUI.invInterface.cursorTextString.text = "";
                            mainGUI.invInterface.HideCursorText();
                        }
                    }
                }
            }
            catch
            {
                Debug.LogError("Destroy Item CanDoInterfaceStuff Error: " + this);
            }
            // Any running countdown is stopped.
            timeCountdownClock = -1;
            // Destroy
            if (isNoise == true)
            {
                ObjectPoolExtensions.Recycle(go);
            }
            else if (isBullet == true)
            {
                // The bullet's body is put to sleep before returning to the pool.
                rb.Sleep();

                ObjectPoolExtensions.Recycle(go);
            }
            else if (isItem == true || isWreckage == true || isExplosion == true || isFire == true || isGas == true)
            {
                // Pooled children (temporary lights and particle effects) are recycled separately;
                // a missing child throws and is ignored.
                try
                {
                    ObjectPoolExtensions.Recycle(tr.Find("LightTemp(Clone)").gameObject);
                }
                catch {
                }
                try
                {
                    ObjectPoolExtensions.Recycle(tr.Find("LightTemp2(Clone)").gameObject);
                }
                catch
                {
                }
                try
                {
                    // Fire and gas keep their particle child.
                    if (isFire == false && isGas == false)
                    {
                        ObjectPoolExtensions.Recycle(tr.GetComponentInChildren<ParticleEffect>().gameObject);
                    }
                }
                catch { }
                // A pooled item has its highlight, shader and use-with markings reset for all four
                // slots, so its next use starts clean.
                if (isItem == true)
                {
                    objectSprite.SetHighlight("Off");
                    objectSprite.flashingRepeatedly = false;
                    objectSprite.dangerous = false;
                    objectSprite.useWithItem[0] = false;
                    objectSprite.useWithItem2[0] = false;
                    objectSprite.useWithItemB[0] = false;
                    objectSprite.useWithItem[1] = false;
                    objectSprite.useWithItem2[1] = false;
                    objectSprite.useWithItemB[1] = false;
                    objectSprite.useWithItem[2] = false;
                    objectSprite.useWithItem2[2] = false;
                    objectSprite.useWithItemB[2] = false;
                    objectSprite.useWithItem[3] = false;
                    objectSprite.useWithItem2[3] = false;
                    objectSprite.useWithItemB[3] = false;
                    objectSprite.curShader[0] = "Off";
                    objectSprite.curHighlight[0] = "Off";
                    objectSprite.curShader[1] = "Off";
                    objectSprite.curHighlight[1] = "Off";
                    objectSprite.curShader[2] = "Off";
                    objectSprite.curHighlight[2] = "Off";
                    objectSprite.curShader[3] = "Off";
                    objectSprite.curHighlight[3] = "Off";
                    objectSprite.RefreshRenderer();
                    gc.audioHandler.StopSoundsOnDeath(this);
                    // Only the server sends item destruction to clients.
                    if (gc.serverPlayer)
                    {
                        if (gc.multiplayerMode == true)
                        {
                            objectMultPlayfield.CallRpcDestroy(false);
                        }
                    }
                }
                // Items, wreckage and explosions sleep their bodies before recycling; fire and gas
                // do not.
                if (isItem == true || isWreckage == true || isExplosion == true)
                {
                    rb.Sleep();
                }
                ObjectPoolExtensions.Recycle(go);
            }
            else if (isObjectReal == true)
            {
                // Real objects stay in the scene as broken or cleared objects instead of being
                // removed.
                DestroyObjectExtras();
                if (gc.multiplayerMode == true)
                {
                    if (gc.serverPlayer == true)
                    {
                        ObjectReal myObjectReal = (ObjectReal)this;
                        if (objectMultPlayfield != null)
                        {
                            // A thrown object is removed on clients at its current position;
                            // others are removed in place.
                            if (myObjectReal.objectBeingThrown == true)
                            {
                                objectMultPlayfield.CallRpcDestroyAtPosition(tr.position, myObjectReal.destroyingDisappear);
                            }
                            else
                            {
                                objectMultPlayfield.CallRpcDestroy(myObjectReal.destroyingDisappear);
                            }
                        }
                        // A marker not controlled by the server is removed on clients explicitly.
                        if (myObjectReal.nonQuestObjectMarker != null)
                        {
                            if (myObjectReal.nonQuestObjectMarker.controlledByServer == false)
                            {
                                gc.playerAgent.objectMult.CallRpcDestroyQuestMarker(objectNetID);
                            }
                        }
                    }
                }
            }
            else if (isAgent == true)
            {
                // Record Key Items for Quests
                Agent tempAgent = (Agent)this;
                // A dead agent's quest items fail every main quest that targets that item name.
                for (int i = 0; i < tempAgent.inventory.InvItemList.Count; i++)
                {
                    InvItem tempInvItem = tempAgent.inventory.InvItemList[i];
                    if (tempInvItem.questItem == true)
                    {
                        for (int j = 0; j < gc.quests.mainQuestList.Count; j++)
                        {
                            Quest tempQuest = gc.quests.mainQuestList[j];
                            if (tempInvItem.invItemName == tempQuest.questTargetName1)
                            {
                                gc.quests.SetQuestProgress(tempQuest, "Failed", "FailLostItem");
                                gc.quests.StartFailedCoroutine(tempQuest);
                            }
                        }
                    }
                }
                // With agent pools the agent is returned to the pool instead of being destroyed.
                if (gc.agentPools == true)
                {
                    gc.poolsScene.RemoveAgent(tempAgent, true);
                }
                else
                {
                    Destroy(go);
                }
            }
            else
            {
                // Remaining kinds, such as melee, are destroyed outright.
                Destroy(go);
            }
        }
    }

    /// <summary>
    /// Recycles a bullet with its temporary light and particles, after removing it from the UID and
    /// bullet lookups.
    /// </summary>
    public void DestroyBullet()
    {
        Bullet tempBullet = playfieldObjectBullet;
        gc.playfieldObjectDic.Remove(UID);
        gc.bulletDic.Remove(tempBullet.bulletID);
        gc.bulletList.Remove(tempBullet);
        try
        {
            ObjectPoolExtensions.Recycle(lightTemp.go);
        }
        catch { }
        try
        {
            ObjectPoolExtensions.Recycle(tempBullet.particles.gameObject);
        }
        catch { }
        ObjectPoolExtensions.Recycle(go);
    }

    /// <summary>
    /// Recycles a noise after removing it from the UID and noise lookups.
    /// </summary>
    public void DestroyNoise()
    {
        Noise tempNoise = playfieldObjectNoise;
        gc.playfieldObjectDic.Remove(UID);
        gc.noiseDic.Remove(tempNoise.noiseID);
        gc.noiseList.Remove(tempNoise);
        ObjectPoolExtensions.Recycle(go);
    }

    /// <summary>
    /// Unity callback when the GameObject is really destroyed. It removes anything DestroyMe did
    /// not, including pool bookkeeping, player disconnection and chat notices; during a game
    /// restart it does nothing.
    /// </summary>
    private void OnDestroy()
    {
        if (gc.loadLevel.restartingGame == true)
        {
        }
        else
        {
            // Real objects leave their pool, every object list, quest lists and sprite lists.
            if (isObjectReal == true)
            {
                ObjectReal tempObjectReal = playfieldObjectReal;
                if (tempObjectReal != null)
                {
                    if (gc.objectPools)
                    {
                        // Pool counters are decremented only while above 0, so they never go
                        // negative.
                        if (!tempObjectReal.dontRecycleOrDestroy && !tempObjectReal.mustDestroyNotRecycle)
                        {
                            try
                            {
                                ObjectRealPool myObjectRealPool = gc.poolsScene.objectRealPoolDic[tempObjectReal.objectName];
                                if (myObjectRealPool.objectRealList.Contains(tempObjectReal))
                                {
                                    myObjectRealPool.objectGoList.Remove(base.gameObject);
                                    myObjectRealPool.objectRealList.Remove(tempObjectReal);
                                    if (myObjectRealPool.objectCount > 0)
                                    {
                                        myObjectRealPool.objectCount--;
                                    }
                                    if (myObjectRealPool.objectIterator > 0)
                                    {
                                        myObjectRealPool.objectIterator--;
                                    }
                                }
                            }
                            catch
                            { }
                        }
                    }
                    // Main list
                    gc.playfieldObjectDic.Remove(tempObjectReal.UID);
                    gc.objectRealList.Remove(tempObjectReal);
                    gc.objectRealListActive.Remove(tempObjectReal);
                    gc.objectRealListAnimator.Remove(tempObjectReal);
                    gc.objectRealListAnimatedSprite.Remove(tempObjectReal);
                    gc.objectRealListUpdate.Remove(tempObjectReal);
                    gc.quests.RemoveObjectFromQuestLists(tempObjectReal);
                    gc.quests.bigQuestObjectList.Remove(tempObjectReal);
                    // remove extra sprites from the huge list
                    if (playfieldObjectReal.extraSprites.Count > 0)
                    {
                        for (int j = 0; j < playfieldObjectReal.extraSprites.Count; j++)
                        {
                            if (playfieldObjectReal.extraSprites[j] != playfieldObjectReal.objectSprite)
                            {
                                gc.extraObjectSprites.Remove(playfieldObjectReal.extraSprites[j]);
                            }
                        }
                    }
                    // Same "Clear" sprite rule as in DestroyMe.
                    if (spr != null)
                    {
                        if (spr.CurrentSprite.name == "Clear")
                        {
                            if (tempObjectReal.questChest == false && tempObjectReal.destroyableForQuest == false && tempObjectReal.importantToClient == false)
                            {
                                gc.objectRealListWithDestroyed.Remove(tempObjectReal);
                            }
                        }
                    }
                    // Object sounds are stopped only when the object was not already destroyed or
                    // destroying.
                    if (tempObjectReal.destroyed == false && tempObjectReal.destroying == false)
                    {
                        gc.audioHandler.StopObjectSounds(this);
                    }
                    // On clients a quest marker child is moved under the shared marker nest, so it
                    // is not destroyed together with this object.
                    QuestMarker myQuestMarker = tr.GetComponentInChildren<QuestMarker>();
                    if (myQuestMarker != null)
                    {
                        if (gc.serverPlayer == false)
                        {
                            try
                            {
                                myQuestMarker.transform.SetParent(gc.questMarkerNest.transform);
                            }
                            catch { }
                        }
                    }
                    // Particle emission is stopped rather than the effect destroyed.
                    if (tempObjectReal.attachedParticleEffect != null)
                    {
                        var particlesEmission = tempObjectReal.attachedParticleEffect.GetComponent<ParticleSystem>().emission;
                        particlesEmission.enabled = false;
                    }
                }
                else
                {
                    Debug.LogError("Error while removing objectReal, objectReal is null");
                }
            }
            else if (isAgent == true)
            {
                Agent tempAgent = playfieldObjectAgent;
                // Agents leave the agent pool's lists, with the same non-negative counter rule.
                if (gc.agentPools && gc.poolsScene != null && gc.poolsScene.agentList != null && gc.poolsScene.agentList.Contains(tempAgent))
                {
                    gc.poolsScene.agentListGo.Remove(base.gameObject);
                    gc.poolsScene.agentList.Remove(tempAgent);
                    if (gc.poolsScene.agentCount > 0)
                    {
                        gc.poolsScene.agentCount--;
                    }
                    if (gc.poolsScene.agentIterator > 0)
                    {
                        gc.poolsScene.agentIterator--;
                    }
                }
                if (gc.multiplayerMode == true)
                {
                    // Runs for player agents, and on clients for every agent.
                    if (tempAgent.isPlayer != 0 || gc.serverPlayer == false)
                    {
                        if (tempAgent != null)
                        {
                            if (gc.serverPlayer && tempAgent.isPlayer != 0)
                            {
                                tempAgent.statusEffects.StopInteractionsDead();
                            }
                            // The server announces a departing remote player once, picking a
                            // kicked, banned or left-game message. Level switches and restarts
                            // send nothing.
                            if (gc.serverPlayer == true && tempAgent.localPlayer == false && tempAgent.playerUniqueID != "" && tempAgent.playerUniqueID != null && gc.loadLevel.switchingLevel == false && gc.loadLevel.restartingGame == false)
                            {
                                if (tempAgent.clientBeingKicked == true)
                                {
                                    gc.playerAgent.objectMult.SendChatAnnouncement("KickedPlayer2", tempAgent.playerUniqueID, tempAgent.playerColor.ToString());
                                }
                                else if (tempAgent.clientBeingBanned == true)
                                {
                                    gc.playerAgent.objectMult.SendChatAnnouncement("BannedPlayer2", tempAgent.playerUniqueID, tempAgent.playerColor.ToString());
                                }
                                else
                                {
                                    try
                                    {
                                        // "LeftGame" is only sent for verified players, and not
                                        // around level transitions.
                                        if (gc.networkManagerB.verifiedList[tempAgent.playerColor - 1] || tempAgent.verifiedAgent)
                                        {
                                            if (!gc.levelTransitioning && !gc.levelJustTransitioned)
                                            {
                                                gc.playerAgent.objectMult.SendChatAnnouncement("LeftGame", tempAgent.playerUniqueID, tempAgent.playerColor.ToString());
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }

                            // A departing Bodyguard player's bodyguards are destroyed too.
                            if (tempAgent.isPlayer != 0 && tempAgent.statusEffects.hasTrait("Bodyguard") && gc.serverPlayer)
                            {
                                for (int i = 0; i < gc.agentList.Count; i++)
                                {
                                    Agent myAgent = gc.agentList[i];
                                    if (myAgent.oma.bodyGuarded)
                                    {
                                        if (myAgent.employer == tempAgent)
                                        {
                                            myAgent.DestroyMe();
                                        }
                                    }
                                }
                            }
                            // An agent biting a departing player is released, made dizzy if alive,
                            // and allowed to press gameplay buttons again.
                            if (tempAgent.isPlayer != 0 && tempAgent.hasBitingAgent)
                            {
                                Agent biter = tempAgent.bitingAgent;
                                if (biter.isPlayer > 0)
                                {
                                    if (biter.localPlayer)
                                    {
                                        gc.playerControl.SetCantPressGameplayButtons("Bite", 0, biter.isPlayer - 1);
                                    }
                                    else
                                    {
                                        biter.objectMult.CallRpcCantPressGameplayButtons(false, "Bite");
                                    }
                                }
                                if (!biter.dead)
                                {
                                    biter.statusEffects.AddStatusEffect("Dizzy");
                                }
                                biter.SetGettingBitByAgent(null);
                            }
                            if (tempAgent.isPlayer != 0 && tempAgent.hasArrestingAgent)
                            {
                                tempAgent.arrestingAgent.SetGettingArrestedByAgent(null);
                            }
                            // The player leaves the player list and the end-of-level countdown
                            // pause list.
                            if (tempAgent.isPlayer != 0)
                            {
                                gc.playerAgentList.Remove(tempAgent);
                                try
                                {
                                    gc.playerAgent.objectMult.pauseEndLevelCountdowns.Remove(tempAgent);
                                }
                                catch { }
                            }
                            try
                            {
                                // Player markers on both minimaps are deactivated for players
                                // other than player 1 on this machine.
                                if (tempAgent.isPlayer != 1 && !tempAgent.localPlayer)
                                {
                                    gc.minimap.SetPlayerMarkerInactive(tempAgent.playerColor);
                                    gc.minimapBig.SetPlayerMarkerInactive(tempAgent.playerColor);
                                }
                            }
                            catch
                            {
                                Debug.LogError("Agent OnDestroy minimap error: " + tempAgent + " - " + gc.minimap + " - " + gc.minimapBig);
                            }
                            // Shared agent cleanup, then every other agent forgets its
                            // relationship to this one.
                            DestroyAgentExtras();
                            // Remove from agent relationships
                            try
                            {
                                for (int i = 0; i < gc.agentList.Count; i++)
                                {
                                    if (gc.agentList[i] != tempAgent)
                                    {
                                        if (gc.agentList[i] != null)
                                        {
                                            Agent cloneAgent = gc.agentList[i];
                                            for (int j = 0; j < cloneAgent.relationships.RelList.Count; j++)
                                            {
                                                Relationship rel = cloneAgent.relationships.RelList[j];
                                                if (rel.agent == tempAgent)
                                                {
                                                    cloneAgent.relationships.RelList.Remove(rel);
                                                    cloneAgent.relationships.hateList.Remove(tempAgent);
                                                    cloneAgent.relationships.alignedList.Remove(tempAgent);
                                                    cloneAgent.relationships.loyalList.Remove(tempAgent);
                                                    cloneAgent.relationships.alignedLoyalList.Remove(tempAgent);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                Debug.LogError("Agent OnDestroy relationship error: " + tempAgent);
                            }
                            // Clients remove the agent from every agent list here, because they
                            // reach OnDestroy without the server's cleanup.
                            if (gc.serverPlayer == false)
                            {
                                try
                                {
                                    gc.playfieldObjectDic.Remove(tempAgent.UID);
                                    gc.agentDic.Remove(tempAgent.agentID);
                                    gc.agentList.Remove(tempAgent);
                                    gc.activeBrainAgentList.Remove(tempAgent);
                                    gc.activeBrainAgentListIDs.Remove(tempAgent.agentID);
                                    gc.agentFixedUpdateList.Remove(tempAgent);
                                    gc.lastSawAgentList.Remove(tempAgent);
                                    gc.deadAgentList.Remove(tempAgent);
                                    try
                                    {
                                        gc.loadLevel.AIOffsetGroups[tempAgent.myAIOffsetGroup].Remove(tempAgent);
                                    }
                                    catch { }
                                    gc.audioHandler.StopObjectSounds(this);
                                    QuestMarker myQuestMarker = tr.GetComponentInChildren<QuestMarker>();
                                    if (myQuestMarker != null)
                                    {
                                        try
                                        {
                                            myQuestMarker.transform.SetParent(gc.questMarkerNest.transform);
                                        }
                                        catch { }
                                    }
                                }
                                catch
                                {
                                    Debug.LogError("Agent OnDestroy removal error: " + tempAgent);
                                }
                            }
                        }
                        else
                        {
                            Debug.LogError("Error while removing agent, agent is null");
                        }
                    }
                }
                // A server losing a remote player's agent disconnects that player's connection
                // slot.
                if (gc.multiplayerMode && tempAgent.isPlayer != 0 && gc.serverPlayer && tempAgent.localPlayer == false)
                {
                    Debug.Log("Destroy Player: " + this + " - " + tempAgent.isPlayer);
                    tempAgent.clientQuitting = true;
                    for (int i = 0; i < gc.networkManagerB.agentListSolid.Count; i++)
                    {
                        if (gc.networkManagerB.agentListSolid[i] == tempAgent)
                        {
                            Debug.Log("Destroy Player DisconnectReal: " + i);
                            gc.networkManagerB.DisconnectReal(i);
                            break;
                        }
                    }
                }
                // Non-player agents leave all lists on every peer.
                if (tempAgent.isPlayer == 0)
                {
                    gc.playfieldObjectDic.Remove(tempAgent.UID);
                    gc.agentDic.Remove(tempAgent.agentID);
                    gc.agentList.Remove(tempAgent);
                    gc.activeBrainAgentList.Remove(tempAgent);
                    gc.activeBrainAgentListIDs.Remove(tempAgent.agentID);
                    gc.agentFixedUpdateList.Remove(tempAgent);
                    gc.lastSawAgentList.Remove(tempAgent);
                    gc.deadAgentList.Remove(tempAgent);
                    gc.quests.RemoveAgentFromQuestLists(tempAgent);
                    gc.quests.bigQuestObjectList.Remove(tempAgent);
                }
            }
            else
            {
                // Items stop audio and leave their lists; wreckage leaves the wreckage list.
                if (isItem == true)
                {
                    Item tempItem = playfieldObjectItem;
                    if (tempItem != null)
                    {
                        tempItem.StopItemAudio();
                        if (tempItem.stateIndicator != null)
                        {
                            tempItem.stateIndicator.StateIndicatorOff();
                        }
                        gc.playfieldObjectDic.Remove(UID);
                        try
                        {
                            gc.itemDic.Remove(tempItem.itemID);
                        }
                        catch
                        {
                            Debug.LogError("Error removing itemID: " + tempItem);
                        }
                        gc.itemList.Remove(tempItem);
                        gc.moneyList.Remove(tempItem);
                        gc.weaponList.Remove(tempItem);
                    }
                    else
                    {
                        Debug.LogError("Error while removing item, item is null");
                    }
                }
                else if (isWreckage == true)
                {
                    if (playfieldObjectItem != null)
                    {
                        gc.wreckageList.Remove(playfieldObjectItem);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Delayed destruction: waits 60 times the current frame time, about a second at 60 frames per
    /// second, then recycles short-lived kinds and destroys the rest.
    /// </summary>
    IEnumerator Destroying()
    {
        yield return new WaitForSeconds(Time.deltaTime * 60f);
        if (isBullet == true || isExplosion == true || isFire == true || isGas == true || isNoise == true)
        {
            ObjectPoolExtensions.Recycle(go);
        }
        else
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// Unregisters an agent from every controller list and cleans up what it owns: its fire,
    /// danger, markers, text, health bar, status texts, lights, interactions, opponents, dropped
    /// quest keys and destroy coroutine.
    /// </summary>
    public void DestroyAgentExtras()
    {
        Agent thisCloneAgent = playfieldObjectAgent;
        // The agent's melee object is registered under its own UID, so it is removed too.
        if (thisCloneAgent.melee != null)
        {
            gc.playfieldObjectDic.Remove(thisCloneAgent.melee.UID);
        }
        gc.agentDic.Remove(thisCloneAgent.agentID);
        gc.agentDicWithBackups.Remove(thisCloneAgent.agentID);
        gc.agentList.Remove(thisCloneAgent);
        gc.agentListWithBackups.Remove(thisCloneAgent);
        gc.activeBrainAgentList.Remove(thisCloneAgent);
        gc.activeBrainAgentListIDs.Remove(thisCloneAgent.agentID);
        gc.agentFixedUpdateList.Remove(thisCloneAgent);
        gc.deadAgentList.Remove(thisCloneAgent);
        gc.lastSawAgentList.Remove(thisCloneAgent);
        gc.quests.RemoveAgentFromQuestLists(thisCloneAgent);
        gc.quests.bigQuestObjectList.Remove(thisCloneAgent);
        // The agent's fire is marked as outliving the agent and ended at once.
        if (fire != null)
        {
            if (!fire.destroying)
            {
                fire.agentDestroyed = true;
                fire.timeLeft = 0f;
                fire.DestroyMe();
            }
        } 
        // Agents under this agent's mind control are released.
        thisCloneAgent.relationships.StopAgentsUnderMindControl();
        try
        {
            gc.loadLevel.AIOffsetGroups[thisCloneAgent.myAIOffsetGroup].Remove(thisCloneAgent);
        }
        catch { }
        try
        {
            if (danger != null)
            {
                danger.DestroyLate();
            }
        }
        catch
        {
            Debug.LogError("Destroy Danger Error: " + thisCloneAgent);
        }
        // Only dead agents remove their quest and map markers here.
        if (thisCloneAgent.dead)
        {
            if (thisCloneAgent.questObjectMarker != null)
            {
                try
                {
                    thisCloneAgent.questObjectMarker.StartCoroutine(thisCloneAgent.questObjectMarker.DestroyLate());
                }
                catch { }
            }
            if (thisCloneAgent.nonQuestObjectMarker != null)
            {
                if (gc.streamingWorld)
                {
                    thisCloneAgent.nonQuestObjectMarker.DestroyStreaming(false);
                }
                else
                {
                    Destroy(thisCloneAgent.nonQuestObjectMarker);
                }
            }
        }
        if (thisCloneAgent.talkText != null)
        {
            thisCloneAgent.talkText.DestroyMe();
        }
        if (thisCloneAgent.stateIndicator != null)
        {
            thisCloneAgent.stateIndicator.StateIndicatorOff();
        }
        if (thisCloneAgent.agentHealthBar != null)
        {
            thisCloneAgent.agentHealthBar.DestroyMe();
        }
        // Status texts and object info panels attached to this agent are destroyed.
        for (int i = 0; i < gc.statusTextList.Count; i++)
        {
            if (gc.statusTextList[i].playfieldObject == this)
            {
                gc.statusTextList[i].DestroyMe();
            }
        }
        for (int i = 0; i < gc.objectInfoList.Count; i++)
        {
            if (gc.objectInfoList[i].playfieldObject == this)
            {
                gc.objectInfoList[i].DestroyMe();
            }
        }
        if (lightReal != null)
        {
            lightReal.gameObject.SetActive(false);
        }
        if (thisCloneAgent.extraLight != null)
        {
            Destroy(thisCloneAgent.extraLight);
        }
        // Remove references from agents
        if (thisCloneAgent.isPlayer != 0)
        {
            // A departing player frees any real object or agent it was interacting with.
            for (int j = 0; j < gc.objectRealList.Count; j++)
            {
                if (gc.objectRealList[j].interactingAgent == thisCloneAgent)
                {
                    gc.objectRealList[j].interactingAgent = null;
                    gc.objectRealList[j].someoneInteracting = false;
                }
            }
            for (int j = 0; j < gc.agentList.Count; j++)
            {
                if (gc.agentList[j].interactingAgent == thisCloneAgent)
                {
                    gc.agentList[j].interactingAgent = null;
                    gc.agentList[j].someoneInteracting = false;
                }
            }
        }
        // Agents targeting this one as opponent drop it, except during level transitions.
        if (gc.levelTransitioning == false)
        {
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent myAgent = gc.agentList[i];
                if (myAgent.hasOpponent)
                {
                    if (myAgent.opponent.agentID == thisCloneAgent.agentID)
                    {
                        myAgent.SetOpponent(null);
                    }
                }
            }
        }
        // Self Destructing Items
        if (gc.serverPlayer && !thisCloneAgent.possessingAndDestroying)
        {
            // On the server after load, quest items, keys, key cards and safe combinations are
            // dropped, so they stay in the level. Agents that are possessing and destroying are
            // skipped.
            if (gc.loadComplete && gc.levelTransitioning == false)
            {
                for (int i = 0; i < thisCloneAgent.inventory.InvItemList.Count; i++)
                {
                    InvItem tempInvItem = thisCloneAgent.inventory.InvItemList[i];
                    // The loop reads InvItemList by index while DropItem runs.
                    if (tempInvItem.questItem == true || tempInvItem.invItemName == "Key" || tempInvItem.invItemName == "KeyCard" || tempInvItem.invItemName == "SafeCombination")
                    {
                        thisCloneAgent.inventory.DropItem(tempInvItem);
                    }
                }
            }
            // A hoisted object is placed at the agent's position, then destroyed.
            if (thisCloneAgent.hoistingObject != null)
            {
                thisCloneAgent.hoistingObject.tr.position = tr.position;
                thisCloneAgent.hoistingObject.DestroyMe(null);
            }
        }
        // The protected agent is told it no longer has a protector.
        if (thisCloneAgent.hasProtector)
        {
            thisCloneAgent.protectingAgent.hasProtector = false;
        }
        // Remove Destroy Running Coroutine
        if (thisCloneAgent.statusEffects.destroySoonCoroutine != null)
        {
            // A pending destroy-soon coroutine is stopped, so it cannot act on this agent later.
            thisCloneAgent.statusEffects.StopCoroutine(thisCloneAgent.statusEffects.destroySoonCoroutine);
            thisCloneAgent.statusEffects.destroySoonCoroutine = null;
        }
    }

    /// <summary>
    /// Breaks a real object in place: it shows a Broken sprite or a clear one, turns off light,
    /// colliders and highlighting, clears pathing and shadows, recycles pooled children, and starts
    /// RemoveObjectRealLate. On multiplayer it also drops simple objects from the shared lists.
    /// destroyed is set at the end.
    /// </summary>
    public void DestroyObjectExtras()
    {
        ObjectReal tempObjectReal = GetComponent<ObjectReal>();
        if (objectName == "Generator" || objectName == "Generator2")
        {
            Debug.Log(objectName + " DestroyObjectExtras1 - " + tempObjectReal.destroyed);
        }
        try
        {
            // A broken sprite is used when objectName + "Broken" has a non-zero sprite id.
            // Windows, objects with noBrokenSprite, objects on water or conveyor tiles, and
            // objects that disappear get "Clear" instead.
            if (spr.GetSpriteIdByName(objectName + "Broken") != 0 && objectName != "Window" && tempObjectReal.noBrokenSprite == false
                && gc.tileInfo.GetTileData(tempObjectReal.tr.position).water == false && gc.tileInfo.GetTileData(tempObjectReal.tr.position).conveyorBelt == false && tempObjectReal.destroyingDisappear == false)
            {
                spr.SetSprite(objectName + "Broken");
            }
            else
            {
                spr.SetSprite("Clear");
            }
        }
        catch
        {
            // A failed sprite lookup also falls back to "Clear".
            spr.SetSprite("Clear");
        }
        try
        {
            ObjectPoolExtensions.Recycle(tr.Find("LightTemp(Clone)").gameObject);
        }
        catch {
        }
        try
        {
            ObjectPoolExtensions.Recycle(tr.Find("LightTemp2(Clone)").gameObject);
        }
        catch
        {
        }
        try
        {
            ObjectPoolExtensions.Recycle(tr.GetComponentInChildren<ParticleEffect>().gameObject);
        }
        catch {
        }
        if (tempObjectReal.attachedParticleEffect != null)
        {
            try
            {
                var particlesEmission = tempObjectReal.attachedParticleEffect.GetComponent<ParticleSystem>().emission;
                particlesEmission.enabled = false;
            }
            catch { }
        }
        // noLight stops the object from taking part in lighting before the light objects are
        // switched off.
        tempObjectReal.noLight = true;
        if (lightReal != null)
        {
            lightReal.gameObject.SetActive(false);
        }
        if (lightTemp != null)
        {
            try
            {
                lightTemp.RecycleMe();
            }
            catch
            {
            }
        }
        if (lightRealSpecial != null)
        {
            lightRealSpecial.gameObject.SetActive(false);
        }
        if (tempObjectReal.lightSprite != null)
        {
            tempObjectReal.lightSprite.gameObject.SetActive(false);
        }
        if (tempObjectReal.talkText != null)
        {
            tempObjectReal.talkText.DestroyMe();
        }
        try
        {
            gc.spawnerMain.SetLighting(this);
            tempObjectReal.objectSprite.SetHighlight("Off");
            objectSprite.flashingRepeatedly = false;
            // The tile stops counting as solid, and walls are marked dirty so they are rebuilt.
            tempObjectReal.curTileData.solidObject = false;
            gc.tileInfo.DirtyWalls();
            objectSprite.dangerous = false;
        }
        catch
        {
            Debug.LogError("Error Destroying Object 1: " + this);
        }
        // Use-with markings, shaders and highlights of all four slots are reset.
        try
        {
            objectSprite.useWithItem[0] = false;
            objectSprite.useWithItem2[0] = false;
            objectSprite.useWithItemB[0] = false;
            objectSprite.useWithItem[1] = false;
            objectSprite.useWithItem2[1] = false;
            objectSprite.useWithItemB[1] = false;
            objectSprite.useWithItem[2] = false;
            objectSprite.useWithItem2[2] = false;
            objectSprite.useWithItemB[2] = false;
            objectSprite.useWithItem[3] = false;
            objectSprite.useWithItem2[3] = false;
            objectSprite.useWithItemB[3] = false;
            objectSprite.curShader[0] = "Off";
            objectSprite.curHighlight[0] = "Off";
            objectSprite.curShader[1] = "Off";
            objectSprite.curHighlight[1] = "Off";
            objectSprite.curShader[2] = "Off";
            objectSprite.curHighlight[2] = "Off";
            objectSprite.curShader[3] = "Off";
            objectSprite.curHighlight[3] = "Off";
        }
        catch { }
        try
        {
            objectSprite.RefreshRenderer();
            // Starts the delayed removal that RemoveObjectRealLate performs.
            StartCoroutine(RemoveObjectRealLate());
            if (spr.CurrentSprite.name == "Clear")
            {
                if (tempObjectReal.questChest == false && tempObjectReal.destroyableForQuest == false && tempObjectReal.importantToClient == false)
                {
                    gc.objectRealListWithDestroyed.Remove(tempObjectReal);
                }
            }
            // All colliders are disabled, including the moving-item collider and mouse box, so the
            // wreck cannot be hit or clicked.
            if (tempObjectReal.objectCollider != null)
            {
                tempObjectReal.objectCollider.enabled = false;
            }
            if (tempObjectReal.extraCollider != null)
            {
                tempObjectReal.extraCollider.enabled = false;
            }
            if (tempObjectReal.tr.Find("MovingObjectItemCollider") != null)
            {
                tempObjectReal.tr.Find("MovingObjectItemCollider").gameObject.SetActive(false);
            }
            try
            {
                if (objectSprite.hasObjectMouseBox)
                {
                    objectSprite.objectMouseBox.gameObject.SetActive(false);
                }
            }
            catch
            {
                Debug.LogError("Error finding MouseBox for object: " + this);
            }
            // Doors and windows hide their mesh; other objects disable their hitbox.
            if (tempObjectReal.isDoor || tempObjectReal.isWindow)
            {
                tempObjectReal.objectMeshRenderer.enabled = false;
            }
            else
            {
                tempObjectReal.objectHitbox.enabled = false;
            }
            if (tempObjectReal.dangerHelper != null)
            {
                if (tempObjectReal.dangerHelper.danger != null)
                {
                    tempObjectReal.dangerHelper.danger.DestroyLate();
                }
            }
            // An object destroyed by fire, or already burnt, turns burnt-coloured unless
            // fireProof.
            if (destroyedByFire != null || burnt == true)
            {
                if (tempObjectReal.fireProof == false)
                {
                    spr.color = gc.burntColor;
                    burnt = true;
                }
            }
        }
        catch
        {
            Debug.LogError("Error Destroying Object 2: " + this);
        }
        try
        {
            if (stateIndicator != null)
            {
                stateIndicator.StateIndicatorOff();
            }
            try
            {
                // Any object-agent attached to the real object is removed.
                tempObjectReal.RemoveObjectAgent();
            }
            catch
            {
                Debug.LogError("Error Removing ObjectAgent: " + tempObjectReal + " - " + tempObjectReal.objectAgent);
            }
            if (questObjectMarker != null)
            {
                try
                {
                    questObjectMarker.StartCoroutine(questObjectMarker.DestroyLate());
                }
                catch { }
            }
            if (nonQuestObjectMarker != null)
            {
                if (gc.streamingWorld)
                {
                    nonQuestObjectMarker.DestroyStreaming(false);
                }
                else
                {
                    Destroy(nonQuestObjectMarker);
                }
            }
            if (homeBaseMarker != null)
            {
                if (gc.streamingWorld)
                {
                    homeBaseMarker.DestroyStreaming(false);
                }
                else
                {
                    Destroy(homeBaseMarker);
                }
            }
            // Sounds tied to the object's death are stopped.
            gc.audioHandler.StopSoundsOnDeath(this);
            if (tempObjectReal.animator != null)
            {
                tempObjectReal.animator.enabled = false;
            }
        }
        catch
        {
            Debug.LogError("Error Destroying Object 3");
        }
        try
        {
            if (fire != null)
            {
                if (!fire.destroying)
                {
                    fire.timeLeft = 0f;
                    fire.DestroyMe();
                }
            }
            // In a streaming world, shadows go back to the end of the controller's shadow list and
            // the iterator is decremented; otherwise they are destroyed.
            if (tempObjectReal.objectShadow != null)
            {
                if (gc.streamingWorld)
                {
                    gc.streamingWorldController.shadowIterator--;
                    gc.streamingWorldController.shadowList.Remove(tempObjectReal.objectShadow);
                    gc.streamingWorldController.shadowList.Insert(gc.streamingWorldController.shadowList.Count, tempObjectReal.objectShadow);
                    tempObjectReal.objectShadow.gameObject.SetActive(false);
                    tempObjectReal.objectShadow = null;
                    if (tempObjectReal.objectShadowMaterial != null)
                    {
                        gc.streamingWorldController.shadowMaterialIterator--;
                        gc.streamingWorldController.shadowMaterialList.Remove(tempObjectReal.objectShadowMaterial);
                        gc.streamingWorldController.shadowMaterialList.Insert(gc.streamingWorldController.shadowMaterialList.Count, tempObjectReal.objectShadowMaterial);
                        tempObjectReal.objectShadowMaterial = null;
                    }
                }
                else
                {
                    Destroy(tempObjectReal.objectShadow.gameObject);
                }
            }
            if (tempObjectReal.objectShadowCustom != null)
            {
                if (gc.streamingWorld)
                {
                    gc.streamingWorldController.shadowIterator--;
                    gc.streamingWorldController.shadowList.Remove(tempObjectReal.objectShadowCustom);
                    gc.streamingWorldController.shadowList.Insert(gc.streamingWorldController.shadowList.Count, tempObjectReal.objectShadowCustom);
                    tempObjectReal.objectShadowCustom.gameObject.SetActive(false);
                    tempObjectReal.objectShadowCustom = null;
                    if (tempObjectReal.objectShadowCustomMaterial != null)
                    {
                        gc.streamingWorldController.shadowMaterialIterator--;
                        gc.streamingWorldController.shadowMaterialList.Remove(tempObjectReal.objectShadowCustomMaterial);
                        gc.streamingWorldController.shadowMaterialList.Insert(gc.streamingWorldController.shadowMaterialList.Count, tempObjectReal.objectShadowCustomMaterial);
                        tempObjectReal.objectShadowCustomMaterial = null;
                    }
                }
                else
                {
                    Destroy(tempObjectReal.objectShadowCustom.gameObject);
                }
            }
            // Update Path
            if (tempObjectReal.pathingHelper != null)
            {
                // The pathing area is set to tag 0 and reapplied, so paths can go through where
                // the object stood.
                tempObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
                tempObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            }
            else if (tr.Find("PathingHelper") != null)
            {
                // A PathingHelper child found by name is cached before use.
                tempObjectReal.pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
                tempObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
                tempObjectReal.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            }
        }
        catch
        {
            Debug.LogError("Error Destroying Object 4");
        }
        try
        {
            if (tempObjectReal.extraSprites.Count > 0)
            {
                for (int j = 0; j < tempObjectReal.extraSprites.Count; j++)
                {
                    // Extra sprites other than the main one are cleared and reset like the main
                    // sprite.
                    if (tempObjectReal.extraSprites[j] != tempObjectReal.objectSprite)
                    {
                        tempObjectReal.extraSprites[j].spr.SetSprite("Clear");
                        tempObjectReal.extraSprites[j].SetHighlight("Off");
                        tempObjectReal.extraSprites[j].flashingRepeatedly = false;
                        tempObjectReal.extraSprites[j].dangerous = false;
                        tempObjectReal.extraSprites[j].useWithItem[0] = false;
                        tempObjectReal.extraSprites[j].useWithItem2[0] = false;
                        tempObjectReal.extraSprites[j].useWithItemB[0] = false;
                        tempObjectReal.extraSprites[j].useWithItem[1] = false;
                        tempObjectReal.extraSprites[j].useWithItem2[1] = false;
                        tempObjectReal.extraSprites[j].useWithItemB[1] = false;
                        tempObjectReal.extraSprites[j].useWithItem[2] = false;
                        tempObjectReal.extraSprites[j].useWithItem2[2] = false;
                        tempObjectReal.extraSprites[j].useWithItemB[2] = false;
                        tempObjectReal.extraSprites[j].useWithItem[3] = false;
                        tempObjectReal.extraSprites[j].useWithItem2[3] = false;
                        tempObjectReal.extraSprites[j].useWithItemB[3] = false;
                        tempObjectReal.extraSprites[j].curShader[0] = "Off";
                        tempObjectReal.extraSprites[j].curHighlight[0] = "Off";
                        tempObjectReal.extraSprites[j].curShader[1] = "Off";
                        tempObjectReal.extraSprites[j].curHighlight[1] = "Off";
                        tempObjectReal.extraSprites[j].curShader[2] = "Off";
                        tempObjectReal.extraSprites[j].curHighlight[2] = "Off";
                        tempObjectReal.extraSprites[j].curShader[3] = "Off";
                        tempObjectReal.extraSprites[j].curHighlight[3] = "Off";
                        tempObjectReal.extraSprites[j].RefreshRenderer();
                    }
                }
            }
        }
        catch { }
        if (objectName == "Generator" || objectName == "Generator2")
        {
            Debug.Log(objectName + " DestroyObjectExtras2 - " + tempObjectReal.destroyed);
        }
        // Marked destroyed here, earlier than RemoveObjectRealLate's own setting.
        tempObjectReal.destroyed = true;
        // The broken object is treated as static from now on.
        go.isStatic = true;

        // A simple object is removed from the tile lists by matching its originalLocation, and its
        // destruction is sent to peers in multiplayer.
        if (tempObjectReal.simpleObject == true && tempObjectReal.destroyedSimpleObject == false)
        {
            if (gc.multiplayerMode)
            {
                int removePos = -1;
                for (int i = 0; i < gc.tileInfo.simpleObjectPositions.Count; i++)
                {
                    if (gc.tileInfo.simpleObjectPositions[i] == new Vector2(originalLocation.x, originalLocation.y))
                    {
                        removePos = i;
                        break;
                    }
                }
                if (removePos != -1)
                {
                    gc.tileInfo.simpleObjects.Remove(gc.tileInfo.simpleObjects[removePos]);
                    gc.tileInfo.simpleObjectPositions.Remove(gc.tileInfo.simpleObjectPositions[removePos]);
                }
                gc.playerAgent.objectMult.DestroyObjectSimple(tempObjectReal);
            }
        }
    }

    #endregion Destroy

    #region Money

    public float MoneyCostDurabilityAmmo(InvItem myItem, int moneyAmt, float moneyAmtFloat, string transactionType)
    {
        // Durability and Ammo costs
        if (objectName != "AmmoDispenser" || objectName == "PawnShopMachine" || transactionType == "PortableSellOMatic")
        {
            // Projectile weapons without recharge are priced by their fill: 100 at 5/10 ammo gives
            // 50. The floor is 10% of the base, and each contents entry adds 30, so two mods make
            // it 110.
            if (myItem.itemType == "WeaponProjectile" && myItem.rechargeAmount == 0 && myItem.rechargeAmountInverse == 0)
            {
                moneyAmtFloat *= ((float)(myItem.invItemCount) / (float)(myItem.maxAmmo));
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
                moneyAmtFloat += (myItem.contents.Count * 30);
            }
            else if (myItem.itemType == "WeaponMelee")
            {
                // Melee weapons are priced by durability over initCount. Agent, art-of-the-deal
                // and loadout sales cap durability at initCount, so an overfilled weapon does not
                // cost more than new.
                int myAmmo = myItem.invItemCount;
                if (myAmmo > myItem.initCount)
                {
                    if (transactionType == "AgentItemSale" || transactionType == "ArtOfTheDealSale" || transactionType == "LoadoutMachine")
                    {
                        myAmmo = myItem.initCount;
                    }
                }
                moneyAmtFloat *= (((float)myAmmo / (float)(myItem.initCount)));
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
                moneyAmtFloat += (myItem.contents.Count * 30);
            }
            else if (myItem.isArmor == true)
            {
                // Armor is priced by durability, with a floor of 10%. Contents beyond the first
                // add 30 each, at most 100.
                moneyAmtFloat *= ((float)(myItem.invItemCount) / (float)(myItem.initCount));
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
                moneyAmtFloat += Mathf.Clamp((myItem.contents.Count - 1) * 30, 0, 100);
            }
            else if (myItem.isArmorHead == true)
            {
                moneyAmtFloat *= ((float)(myItem.invItemCount) / (float)(myItem.initCount));
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
                moneyAmtFloat += Mathf.Clamp((myItem.contents.Count - 1) * 30, 0, 100);
            }
            else if (myItem.hasCharges == true)
            {
                // Items with charges cost the base times the number of charges left, at least 10%
                // of the base.
                moneyAmtFloat = myItem.invItemCount * moneyAmt;
                if (moneyAmtFloat <= moneyAmt * 0.1f)
                {
                    moneyAmtFloat = moneyAmt * 0.1f;
                }
            }
        }
        return moneyAmtFloat;
    }
    
    /// <summary>
    /// Pricing without an item or transaction type.
    /// </summary>
    public int determineMoneyCost(int moneyAmt)
    {
        return determineMoneyCost(moneyAmt, "");
    }

    /// <summary>
    /// Fixed-price transactions whose amount comes from the switch below.
    /// </summary>
    public int determineMoneyCost(string transactionType)
    {
        return determineMoneyCost(0, transactionType);
    }

    /// <summary>
    /// Item price: durability and ammo adjustments come first, then stack counts for loadout thrown
    /// items and ATM stacks, then the Shopkeeper big-quest discount. The truncated result goes
    /// through the transaction pricing.
    /// </summary>
    public int determineMoneyCost(InvItem myItem, int moneyAmt, string transactionType)
    {
        float moneyAmtFloat = (float)moneyAmt;
        moneyAmtFloat = MoneyCostDurabilityAmmo(myItem, moneyAmt, moneyAmtFloat, transactionType);
        // Loadout machine thrown weapons are priced per unit, times the count.
        if (myItem.itemType == "WeaponThrown" && transactionType == "LoadoutMachine")
        {
            moneyAmtFloat *= ((float)(myItem.invItemCount));
        }
        // Ammo Count
        if (myItem.isArmor == false && myItem.isArmorHead == false && myItem.hasCharges == false)
        {
            // At an ATM, non-weapon stacks and thrown weapons are priced by count, except the
            // WaterPistol.
            if (myItem.isWeapon == false || myItem.itemType == "WeaponThrown")
            {
                if (transactionType == "ATMMachine")
                {
                    if (myItem.invItemName != "WaterPistol")
                    {
                        moneyAmtFloat *= ((float)myItem.invItemCount);
                    }
                }
            }
        }
        if (interactingAgent != null)
        {
            if (transactionType == "ArtOfTheDealSale")
            {
                // A Shopkeeper buying their big-quest target item through art of the deal pays
                // half.
                if (interactingAgent.bigQuest == "Shopkeeper" && interactingAgent.oma.bigQuestTarget1 == myItem.invItemName)
                {
                    moneyAmtFloat *= 0.5f;
                }
            }
        }
        return determineMoneyCost((int)moneyAmtFloat, transactionType);
    }

    /// <summary>
    /// Applies transaction rules to a base amount: trait discounts, fixed or level-based prices,
    /// level scaling, the selling agent's relationship discount and challenge modifiers. The result
    /// is truncated to an int.
    /// </summary>
    public int determineMoneyCost(int moneyAmt, string transactionType)
    {
        PlayfieldObject myObject = this;    // intentional object name duplicatation, because you need the InvDatabase's baseobject
        float tempMoney = (float)moneyAmt;
        // Used by bribe and quest prices that grow with scenario difficulty.
        int difficulty = gc.FindScenarioDifficulty(this);
        // The level is the endless-mode level clamped to 1 through 15, so the scaling formulas
        // stop growing after level 15.
        int modifiedCurLevel = Mathf.Clamp(gc.sessionDataBig.curLevelEndless, 1, 15);
        // Each switch case turns these flags on or off. An unknown transaction type keeps the
        // amount unchanged and leaves every scaling flag off.
        bool applyJobCost = false;
        bool applyScalingCost = false;
        bool applyScalingCostSpecial = false;
        bool applyScalingCostRare = false;
        // Cleared only for investment-style and home payments; they skip the relationship
        // discount.
        bool applyToAgentsNotBuying = true;
        // Cleared for the same payments, so the HighCost and QuickGame challenges do not change
        // them.
        bool applyToPlayersOnly = true;
        switch (transactionType)
        {
            case "AgentItemSale":
                // A voucher makes the item free before any discount.
                if (interactingAgent.usingVoucher)
                {
                    tempMoney = 0f;
                }
                // Only the first matching trait in this chain applies: GoodTrader turns 100 into
                // 65 (40 with superSpecialAbility), GoodTrader2 into 30, BadTrader into 125.
                if (interactingAgent.statusEffects.hasTrait("HonorAmongThieves2") && playfieldObjectAgent.agentName == "Thief")
                {
                    tempMoney *= 0.30f;
                }
                else if (interactingAgent.statusEffects.hasTrait("GoodTrader2"))
                {
                    tempMoney *= 0.30f;
                }
                else if (interactingAgent.statusEffects.hasTrait("HonorAmongThieves") && playfieldObjectAgent.agentName == "Thief")
                {
                    tempMoney *= 0.65f;
                }
                else if (interactingAgent.statusEffects.hasTrait("GoodTrader"))
                {
                    if (interactingAgent.oma.superSpecialAbility)
                    {
                        tempMoney *= 0.4f;
                    }
                    else
                    {
                        tempMoney *= 0.65f;
                    }
                }
                else if (interactingAgent.statusEffects.hasTrait("BadTrader"))
                {
                    tempMoney *= 1.25f;
                }
                // Clerks in a chunk described as MovieTheater charge 2.5 times.
                if (playfieldObjectAgent.agentName == "Clerk")
                {
                    if (playfieldObjectAgent.startingChunkRealDescription == "MovieTheater")
                    {
                        tempMoney *= 2.5f;
                    }
                }
                applyScalingCost = true;
                break;
            case "ArtOfTheDealSale":
                // Art-of-the-deal purchases start at double the price, then follow the same rules
                // as AgentItemSale.
                tempMoney *= 2f;
                if (interactingAgent.usingVoucher)
                {
                    tempMoney = 0f;
                }
                if (interactingAgent.statusEffects.hasTrait("HonorAmongThieves2") && playfieldObjectAgent.agentName == "Thief")
                {
                    tempMoney *= 0.30f;
                }
                else if (interactingAgent.statusEffects.hasTrait("GoodTrader2"))
                {
                    tempMoney *= 0.30f;
                }
                else if (interactingAgent.statusEffects.hasTrait("HonorAmongThieves") && playfieldObjectAgent.agentName == "Thief")
                {
                    tempMoney *= 0.65f;
                }
                else if (interactingAgent.statusEffects.hasTrait("GoodTrader"))
                {
                    if (interactingAgent.oma.superSpecialAbility)
                    {
                        tempMoney *= 0.4f;
                    }
                    else
                    {
                        tempMoney *= 0.65f;
                    }
                }
                else if (interactingAgent.statusEffects.hasTrait("BadTrader"))
                {
                    tempMoney *= 1.25f;
                }
                if (playfieldObjectAgent.agentName == "Clerk")
                {
                    if (playfieldObjectAgent.startingChunkRealDescription == "MovieTheater")
                    {
                        tempMoney *= 2.5f;
                    }
                }
                applyScalingCost = true;
                break;
            // Bomb makers charge five times, or eight times with LowerCostRemoteBombs or a
            // Demolitionist with superSpecialAbility. No level scaling.
            case "BombMaker":
                if (playfieldObjectAgent != null)
                {
                    if (playfieldObjectAgent.statusEffects.hasTrait("LowerCostRemoteBombs") || (playfieldObjectAgent.oma.superSpecialAbility && playfieldObjectAgent.agentName == "Demolitionist"))
                    {
                        tempMoney *= 8f;
                    }
                    else
                    {
                        tempMoney *= 5f;
                    }
                }
                else
                {
                    tempMoney *= 5f;
                }
                break;
            // A round costs ten times the base before trader traits and scaling.
            case "BuyRound":
                tempMoney *= 10f;
                if (interactingAgent.statusEffects.hasTrait("GoodTrader2"))
                {
                    tempMoney *= 0.30f;
                }
                else if (interactingAgent.statusEffects.hasTrait("GoodTrader"))
                {
                    if (interactingAgent.oma.superSpecialAbility)
                    {
                        tempMoney *= 0.4f;
                    }
                    else
                    {
                        tempMoney *= 0.65f;
                    }
                }
                else if (interactingAgent.statusEffects.hasTrait("BadTrader"))
                {
                    tempMoney *= 1.25f;
                }
                applyScalingCost = true;
                break;
            case "LoadoutMachine":
                // A Soldier with superSpecialAbility gets loadouts for free.
                if (interactingAgent.agentName == "Soldier" && interactingAgent.oma.superSpecialAbility == true)
                {
                    tempMoney = 0f;
                }
                tempMoney *= 0.75f;
                applyScalingCost = true;
                break;
            case "ATMMachine":
                applyScalingCost = true;
                break;
            case "CloneMachineItem":
                tempMoney *= 1.25f;
                applyScalingCost = true;
                break;
            case "AmmoDispenser":
                // This case casts this to AmmoDispenser, so it only works on that object. Hacked
                // dispensers charge 0.5625, otherwise 0.75.
                if (((AmmoDispenser)myObject).hacked == 1)
                {
                    tempMoney *= 0.5625f;
                }
                else
                {
                    tempMoney *= 0.75f;
                }
                // A Soldier or Doctor with superSpecialAbility pays nothing.
                if (interactingAgent.agentName == "Soldier" || interactingAgent.agentName == "Doctor")
                {
                    if (interactingAgent.oma.superSpecialAbility == true)
                    {
                        tempMoney = 0f;
                    }
                }
                applyScalingCost = true;
                break;
            // Capsule prices ignore the base: 35 when hacked, 50 otherwise, scaled by the special
            // rate.
            case "CapsuleMachine":
                if (((CapsuleMachine)myObject).hacked)
                {
                    tempMoney = 35f;
                }
                else
                {
                    tempMoney = 50f;
                }
                applyScalingCostSpecial = true;
                break;
            // Special Agents
            case "CloneMachineAgent":
                // Level-based hires start at 30 and add 2 per level, so level 4 costs 36.
                tempMoney = 30 + ((modifiedCurLevel - 1) * 2);
                break;
            case "HoboAssist":
                // Assist jobs start at 20 plus 2 per level, and job-cost traits apply.
                tempMoney = 20 + ((modifiedCurLevel - 1) * 2);
                applyJobCost = true;
                break;
            case "ThiefAssist":
                tempMoney = 20 + ((modifiedCurLevel - 1) * 2);
                applyJobCost = true;
                break;
            case "HackerAssist":
                tempMoney = 20 + ((modifiedCurLevel - 1) * 2);
                applyJobCost = true;
                break;
            case "GangbangerHire":
                tempMoney = 30 + ((modifiedCurLevel - 1) * 2);
                applyJobCost = true;
                break;
            case "SoldierHire":
                tempMoney = 30 + ((modifiedCurLevel - 1) * 2);
                applyJobCost = true;
                break;
            // Agent Only
            case "SlavePurchase":
                // The same level-based price, with no job traits.
                tempMoney = 30 + ((modifiedCurLevel - 1) * 2);
                break;
            case "QuestSlavePurchase":
                // 20 plus 30 per difficulty point.
                tempMoney = 20 + (difficulty * 30);
                break;
            // Interactions
            case "Bribe":
                // Difficulty-based bribes add 15 per point.
                tempMoney = 10 + (difficulty * 15);
                break;
            case "BribeItem":
                applyScalingCost = true;
                break;
            case "BribeQuest":
                tempMoney = 40 + (difficulty * 15);
                break;
            case "BribeCops":
                // 40 plus 5 per level.
                tempMoney = 40 + (modifiedCurLevel * 5);
                break;
            // being arrested (your fault)
            case "PayCops1":
                // Paying police costs 10 plus 25 per level, so level 3 costs 85.
                tempMoney = 10 + (modifiedCurLevel * 25);
                break;
            case "PayCops2":
                tempMoney = 10 + (modifiedCurLevel * 25);
                break;
            // Interactions
            case "BribeDeportation":
                // Deportation bribes and mugging cost 50 plus 5 per level.
                tempMoney = 50 + (modifiedCurLevel * 5);
                break;
            case "BribeDeportationItem":
                applyScalingCost = true;
                break;
            case "Mug":
                tempMoney = 50 + (modifiedCurLevel * 5);
                break;
            case "ElectionBribe":
                tempMoney = 500f;
                break;
            case "MugItem":
                applyScalingCost = true;
                break;
            case "Heal":
                // Healing is cheaper under the DoctorsMoreImportant challenge: 30 plus 3 per level
                // instead of 55 plus 4.
                if (gc.challenges.Contains("DoctorsMoreImportant"))
                {
                    tempMoney = 30 + (modifiedCurLevel * 3);
                }
                else
                {
                    tempMoney = 55 + (modifiedCurLevel * 4);
                }
                break;
            // Agent
            case "Revive":
                // Fixed 60, scaled by the special rate.
                tempMoney = 60f;
                applyScalingCostSpecial = true;
                break;
            // Agent
            case "IdentifySyringe":
                tempMoney = 20f;
                applyScalingCostSpecial = true;
                break;
            // Lounge Singer - Agent
            case "PlayBadMusic":
                tempMoney = 70f;
                break;
            // Jukebox - Agent
            case "PlayMayorEvidence":
                tempMoney = 70f;
                break;
            // Nightclub Statue
            case "BecomeUpperCruster":
                tempMoney = 600f;
                break;
            // Stock Exchange - Investing
            case "Investment":
                // Stock amounts come from gc.FindStockMoney with the tier value.
                tempMoney = gc.FindStockMoney(50);
                applyToAgentsNotBuying = false;
                applyToPlayersOnly = false;
                break;
            // Stock Exchange - Investing
            case "Investment2":
                tempMoney = gc.FindStockMoney(100);
                applyToAgentsNotBuying = false;
                applyToPlayersOnly = false;
                break;
            // Stock Exchange - Investing
            case "Investment3":
                tempMoney = gc.FindStockMoney(200);
                applyToAgentsNotBuying = false;
                applyToPlayersOnly = false;
                break;
            // Key and Keycard from Handlers
            case "BuyKey":
                tempMoney = 40f;
                applyScalingCost = true;
                break;
            case "BuySafeCombination":
                tempMoney = 40f;
                applyScalingCost = true;
                break;
            case "BuyKeyAndSafeCombination":
                tempMoney = 40f;
                applyScalingCost = true;
                break;
            case "FundResearch":
                tempMoney = 50f;
                applyScalingCost = true;
                break;
            case "PutMoneyTowardHome":
                // Home payments are fixed at 50 with no scaling.
                tempMoney = 50f;
                applyToAgentsNotBuying = false;
                applyScalingCost = false;
                applyToPlayersOnly = false;
                break;
            // For Quest
            case "BribeMayorBadge":
                tempMoney = 300f;
                applyScalingCost = false;
                break;
            // For Quest
            case "BribeMayorElevator":
                tempMoney = 300f;
                applyScalingCost = false;
                break;
        }
        // Standard scaling adds 7.5% per level above 1: level 5 gives 1.3 times, level 15 gives
        // 2.05.
        if (applyScalingCost)
        {
            float multiplyAmt = 1f + ((modifiedCurLevel - 1) * 0.075f);
            tempMoney *= multiplyAmt;
        }
        // Special scaling adds 5% per level, up to 1.7 at level 15.
        if (applyScalingCostSpecial)
        {
            float multiplyAmt = 1f + ((modifiedCurLevel - 1) * 0.05f);
            tempMoney *= multiplyAmt;
        }
        // Rare scaling adds 3% per level.
        if (applyScalingCostRare)
        {
            float multiplyAmt = 1f + ((modifiedCurLevel - 1) * 0.03f);
            tempMoney *= multiplyAmt;
        }
        // Agent sellers apply a Shopkeeper discount, job traits and relationship discounts.
        if (playfieldObjectType == "Agent")
        {
            if (interactingAgent != null)
            {
                // A Shopkeeper with superSpecialAbility pays 60% for everything except item sales.
                if (interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Shopkeeper" && transactionType != "AgentItemSale" && transactionType != "ArtOfTheDealSale")
                {
                    tempMoney *= 0.6f;
                }
                if (applyJobCost == true)
                {
                    // LowCostJobs is checked before LowCostJobs2, so an agent with both pays 65%,
                    // not 30%.
                    if (interactingAgent.statusEffects.hasTrait("LowCostJobs"))
                    {
                        tempMoney *= 0.65f;
                    }
                    else if (interactingAgent.statusEffects.hasTrait("LowCostJobs2"))
                    {
                        tempMoney *= 0.30f;
                    }
                }
                // This cast assumes an agent is doing the selling, which holds on this branch.
                Agent playfieldObjectMyAgent = (Agent)this;
                // Non-player agents give relationship discounts: Friendly 90%, Loyal 80%, Aligned
                // 70%, Submissive 60%.
                if (playfieldObjectMyAgent.isPlayer == 0 && applyToAgentsNotBuying)
                {
                    string relCode = playfieldObjectMyAgent.relationships.GetRel(interactingAgent);
                    if (relCode == "Friendly")
                    {
                        tempMoney *= 0.9f;
                    }
                    else if (relCode == "Loyal")
                    {
                        tempMoney *= 0.8f;
                    }
                    else if (relCode == "Aligned")
                    {
                        tempMoney *= 0.7f;
                    }
                    else if (relCode == "Submissive")
                    {
                        tempMoney *= 0.6f;
                    }
                }
            }
        }
        // HighCost adds 40% and QuickGame takes off 20%; with both, 100 becomes 112.
        if (gc.challenges.Contains("HighCost"))
        {
            if (applyToPlayersOnly)
            {
                tempMoney *= 1.4f;
            }
        }
        if (gc.challenges.Contains("QuickGame"))
        {
            if (applyToPlayersOnly)
            {
                tempMoney *= 0.80f;
            }
        }
        // The decimal part is dropped, so 64.9 becomes 64.
        moneyAmt = (int)tempMoney;
        return moneyAmt;
    }

    /// <summary>
    /// Selling without a transaction type falls to the agent buyer branch when this is an agent.
    /// </summary>
    public int determineMoneyCostSelling(InvItem myItem, int moneyAmt)
    {
        return determineMoneyCostSelling(myItem, moneyAmt, "");
    }

    /// <summary>
    /// Price offered when the player sells myItem. Durability and ammo come first, then a divisor
    /// per buyer type and trader traits, then 10% scaling per level above 1 up to level 15.
    /// </summary>
    public int determineMoneyCostSelling(InvItem myItem, int moneyAmt, string transactionType)
    {
        float moneyAmtFloat = (float)moneyAmt;
        bool applyScalingCost = false;
        // Selling uses curLevel rather than curLevelEndless.
        int modifiedCurLevel = Mathf.Clamp(gc.sessionDataBig.curLevel, 1, 15);
        moneyAmtFloat = MoneyCostDurabilityAmmo(myItem, moneyAmt, moneyAmtFloat, transactionType);
        // The portable sell-o-matic reads the bigQuest of playfieldObjectAgent, so it expects that
        // reference to be set.
        if (transactionType == "PortableSellOMatic")
        {
            bool doublePrice = false;
            // Shopkeeper Boss Quest Target Doubler
            if (playfieldObjectAgent.bigQuest == "Shopkeeper" && playfieldObjectAgent.oma.bigQuestTarget1 == myItem.invItemName)
            {
                // The Shopkeeper's big-quest target sells for 2.5 times, then is divided by 3
                // rather than by 4.
                moneyAmtFloat *= 2.5f;
                doublePrice = true;
            }
            // Other weapons get a quarter and everything else a third.
            if ((myItem.itemType == "WeaponProjectile" || myItem.itemType == "WeaponMelee") && !doublePrice)
            {
                moneyAmtFloat /= 4f;
            }
            else
            {
                moneyAmtFloat /= 3f;
            }
            applyScalingCost = true;
        }
        else if (transactionType == "PawnShopMachine")
        {
            // Pawn shops give a quarter for weapons and 1/2.5 otherwise: 100 for a non-weapon
            // gives 40, and at level 3 that becomes 48.
            if (myItem.itemType == "WeaponProjectile" || myItem.itemType == "WeaponMelee")
            {
                moneyAmtFloat /= 4f;
            }
            else
            {
                moneyAmtFloat /= 2.5f;
            }
            applyScalingCost = true;
        }
        else if (transactionType == "ATMMachine")
        {
            // ATMs halve the price and multiply non-weapon stacks and thrown weapons by their
            // count, except the WaterPistol.
            moneyAmtFloat /= 2f;
            applyScalingCost = true;
            // Ammo Count
            if (myItem.isArmor == false && myItem.isArmorHead == false && myItem.hasCharges == false)
            {
                if (myItem.isWeapon == false || myItem.itemType == "WeaponThrown")
                {
                    if (myItem.invItemName != "WaterPistol")
                    {
                        moneyAmtFloat *= ((float)myItem.invItemCount);
                    }
                }
            }
        }
        else if (playfieldObjectType == "Agent")
        {
            // Agent buyers pay 1.3 times for GoodTrader (1.6 with superSpecialAbility) and 0.75
            // for BadTrader.
            if (interactingAgent.statusEffects.hasTrait("GoodTrader"))
            {
                if (interactingAgent.oma.superSpecialAbility)
                {
                    moneyAmtFloat *= 1.6f;
                }
                else
                {
                    moneyAmtFloat *= 1.3f;
                }
            }
            else if (interactingAgent.statusEffects.hasTrait("BadTrader"))
            {
                moneyAmtFloat *= 0.75f;
            }
            applyScalingCost = true;
        }
        if (applyScalingCost)
        {
            // Selling scales at 10% per level: 1.2 at level 3, up to 2.4 at level 15.
            float multiplyAmt = 1 + ((modifiedCurLevel - 1) * 0.1f);
            moneyAmtFloat *= multiplyAmt;
        }
        moneyAmt = (int)moneyAmtFloat;
        return moneyAmt;
    }

    #endregion Money

    #region Luck

    /// <summary>
    /// Adjusts a percentage chance for a player agent by FeelingLucky or FeelingUnlucky and a
    /// FourLeafClover, then clamps it to 0 through 100. Non-player agents and unknown luck types
    /// return originalLuck unchanged, truncated.
    /// </summary>
    public int DetermineLuck(int originalLuck, string luckType, bool cancelStatusEffects)
    {
        float newLuck = (float)originalLuck;
        if (playfieldObjectAgent != null)
        {
            if (playfieldObjectAgent.isPlayer != 0)
            {
                // For each luck type: lucky and unlucky scale with the status effect's remaining
                // curTime per 60, luckyBad and unluckyBad are flat, and itemBonus comes from the
                // clover.
                float lucky = 0;
                float unlucky = 0;
                float luckyBad = 0;
                float unluckyBad = 0;
                float itemBonus = 0;
                switch (luckType)
                {
                    case "CritChance":
                        lucky = 20;
                        unlucky = 2;
                        luckyBad = 7;
                        unluckyBad = 2;
                        itemBonus = 3;
                        break;
                    case "ChanceToKnockWeapons":
                        lucky = 20;
                        unlucky = 7;
                        luckyBad = 15;
                        unluckyBad = 7;
                        itemBonus = 5;
                        break;
                    case "ChanceToSlowEnemies":
                        lucky = 12;
                        unlucky = 4;
                        luckyBad = 8;
                        unluckyBad = 4;
                        itemBonus = 4;
                        break;
                    case "ChanceAttacksDoZeroDamage":
                        lucky = 15;
                        unlucky = 4;
                        luckyBad = 10;
                        unluckyBad = 4;
                        itemBonus = 4;
                        break;
                    case "AttacksDamageAttacker":
                        lucky = 30;
                        unlucky = 10;
                        luckyBad = 20;
                        unluckyBad = 10;
                        itemBonus = 10;
                        break;
                    case "GunAim":
                        lucky = 25;
                        unlucky = 25;
                        luckyBad = 25;
                        unluckyBad = 15;
                        itemBonus = 5;
                        break;
                    case "DoorDetonator":
                        lucky = 40;
                        unlucky = 20;
                        luckyBad = 10;
                        unluckyBad = 10;
                        itemBonus = 10;
                        break;
                    case "Hack":
                        lucky = 40;
                        unlucky = 20;
                        luckyBad = 10;
                        unluckyBad = 10;
                        itemBonus = 10;
                        break;
                    // Negative values make feeling lucky lower this chance and feeling unlucky
                    // raise it.
                    case "DestroyGravestone":
                        lucky = -10;
                        unlucky = -10;
                        luckyBad = -10;
                        unluckyBad = -10;
                        itemBonus = -5;
                        break;
                    case "SecurityCam":
                        lucky = 40;
                        unlucky = 20;
                        luckyBad = 10;
                        unluckyBad = 10;
                        itemBonus = 10;
                        break;
                    case "SlotMachine":
                        lucky = 16;
                        unlucky = 16;
                        luckyBad = 11;
                        unluckyBad = 11;
                        itemBonus = 8;
                        break;
                    case "TurnTables":
                        lucky = 40;
                        unlucky = 20;
                        luckyBad = 10;
                        unluckyBad = 10;
                        itemBonus = 10;
                        break;
                    // Jokester Special Items
                    case "FindThreat":
                        lucky = 40;
                        unlucky = 20;
                        luckyBad = 20;
                        unluckyBad = 10;
                        itemBonus = 8;
                        break;
                    case "FindAskPercentage":
                        lucky = 40;
                        unlucky = 20;
                        luckyBad = 20;
                        unluckyBad = 10;
                        itemBonus = 8;
                        break;
                    case "FindAskMayorHatPercentage":
                        lucky = 20;
                        unlucky = 20;
                        luckyBad = 10;
                        unluckyBad = 10;
                        itemBonus = 8;
                        break;
                    case "Joke":
                        lucky = 40;
                        unlucky = 20;
                        luckyBad = 20;
                        unluckyBad = 10;
                        itemBonus = 10;
                        break;
                    case "FreeShopItem":
                        lucky = 50;
                        unlucky = 15;
                        luckyBad = 20;
                        unluckyBad = 10;
                        itemBonus = 10;
                        break;
                    case "FreeShopItem2":
                        lucky = 25;
                        unlucky = 30;
                        luckyBad = 25;
                        unluckyBad = 20;
                        itemBonus = 10;
                        break;
                    // Thief
                    case "ThiefToolsMayNotSubtract":
                        lucky = 40;
                        unlucky = 25;
                        luckyBad = 20;
                        unluckyBad = 15;
                        itemBonus = 10;
                        break;
                }
                // Feeling lucky adds lucky times curTime / 60 plus luckyBad. For CritChance 10
                // with curTime 30 that gives 10 + 10 + 7 = 27.
                if (playfieldObjectAgent.feelingLucky)
                {
                    StatusEffect lucky2 = null;
                    for (int i = 0; i < playfieldObjectAgent.statusEffects.StatusEffectList.Count; i++)
                    {
                        if (playfieldObjectAgent.statusEffects.StatusEffectList[i].statusEffectName == "FeelingLucky")
                        {
                            lucky2 = playfieldObjectAgent.statusEffects.StatusEffectList[i];
                            break;
                        }
                    }
                    if (lucky2.curTime != 0)
                    {
                        newLuck += (float)((lucky * lucky2.curTime / 60f));
                    }
                    // The flat part is added even when curTime is 0.
                    newLuck += luckyBad;
                }
                else if (playfieldObjectAgent.feelingUnlucky)
                {
                    StatusEffect unlucky2 = null;
                    for (int i = 0; i < playfieldObjectAgent.statusEffects.StatusEffectList.Count; i++)
                    {
                        if (playfieldObjectAgent.statusEffects.StatusEffectList[i].statusEffectName == "FeelingUnlucky")
                        {
                            unlucky2 = playfieldObjectAgent.statusEffects.StatusEffectList[i];
                            break;
                        }
                    }
                    if (unlucky2.curTime != 0)
                    {
                        // Feeling unlucky subtracts the mirrored amounts.
                        newLuck -= ((unlucky * (float)unlucky2.curTime / 60f));
                    }
                    newLuck -= unluckyBad;
                }
                // A clover adds itemBonus: CritChance 27 becomes 30.
                if (playfieldObjectAgent.inventory.HasItem("FourLeafClover"))
                {
                    newLuck += itemBonus;
                }
                // The result is clamped to a valid percentage, so 110 becomes 100 and -5 becomes
                // 0.
                if (newLuck > 100f)
                {
                    newLuck = 100f;
                }
                else if (newLuck < 0f)
                {
                    newLuck = 0f;
                }
            }
        }
        return (int)newLuck;
    }

    #endregion Luck

    #region Operating

    /// <summary>
    /// Coroutine behind operating bars (hacking, arresting, grilling, enslaving and others). It
    /// counts down the adjusted time every physics step, ownership-checks nearby agents every 0.1
    /// seconds, and ends through FinishedOperating when the time runs out. Leaving range, a state
    /// change, a cancel key or a menu stops it early, and the UI and sound are cleaned up either
    /// way.
    /// </summary>
    public IEnumerator Operating(Agent myAgent, InvItem item, float timeToUnlock, bool makeNoise, string barType)
    {
        if (tempNoOperating == false)
        {
            bool stoppedOperating = false;
            bool doOwnCheck = true;
            // The agent's operating speed adjusts the time first; both the countdown and the bar
            // use this adjusted value.
            float originalTimeToUnlock = myAgent.FindOperatingTime(this, timeToUnlock);
            timeToUnlock = originalTimeToUnlock;
            float timeToOwnCheck = 0f;
            operatingItem = item;
            operatingAgent = myAgent;
            operatingBarType = barType;
            myAgent.worldSpaceGUI.intObject = go;
            ObjectReal myObjectReal = null;
            if (playfieldObjectType == "ObjectReal")
            {
                myObjectReal = (ObjectReal)this;
            }
            // LegalEnslavement, or a Slavemaster with superSpecialAbility, makes enslaving legal,
            // which changes how bystanders react.
            bool legallyEnslaving = false;
            if (myAgent.statusEffects.hasTrait("LegalEnslavement") || (myAgent.agentName == "Slavemaster" && myAgent.oma.superSpecialAbility))
            {
                legallyEnslaving = true;
            }
            // The sound depends on the bar type, and the matching stop calls below end all three
            // sounds.
            if (barType == "Arresting")
            {
                gc.audioHandler.Play(myAgent, "OperatingArrest");
            }
            else if (barType == "Grilling")
            {
                gc.audioHandler.Play(myAgent, "GrillOperate");
            }
            else
            {
                gc.audioHandler.Play(myAgent, "Operating");
            }
            // Grilling and OperateSecretly skip ownership checks. Hacking skips them for a Hacker
            // with superSpecialAbility or a killer robot target.
            if (barType == "Grilling" || myAgent.statusEffects.hasTrait("OperateSecretly"))
            {
                doOwnCheck = false;
            }
            else if (barType == "Hacking")
            {
                if ((myAgent.agentName == "Hacker" && myAgent.oma.superSpecialAbility))
                {
                    doOwnCheck = false;
                }
                else if (isAgent)
                {
                    if (playfieldObjectAgent.killerRobot)
                    {
                        doOwnCheck = false;
                    }
                }
            }
            myAgent.isOperating = true;
            // A client tells the server the operation started and marks its interaction as
            // client-side.
            if (gc.serverPlayer == false)
            {
                myAgent.objectMult.CallCmdStartOperating();
                myAgent.interactionHelper.clientInteracting = true;
            }
            // Skaters and targets on ice are stopped, as in Interact.
            if (myAgent.localPlayer == true)
            {
                if (myAgent.statusEffects.hasTrait("RollerSkates") || myAgent.statusEffects.hasTrait("RollerSkates2"))
                {
                    if (isItem == false)
                    {    // remove inertia for skaters on the server (which is better to see than on the client)
                        myAgent.rb.velocity = Vector2.zero;
                    }
                }
            }
            if (playfieldObjectAgent != null)
            {
                if (gc.serverPlayer)
                {
                    if (playfieldObjectAgent.movement.curPhysicsType == "Ice" || playfieldObjectAgent.statusEffects.hasTrait("RollerSkates")
                    || playfieldObjectAgent.statusEffects.hasTrait("RollerSkates2"))
                    {
                        playfieldObjectAgent.rb.velocity = Vector2.zero;
                    }
                }
            }
            // The operating bar is shown with the bar type's localized label, while inventory,
            // use-on and object buttons are hidden.
            myAgent.operatingBar.go.GetComponent<Canvas>().enabled = true;
            myAgent.mainGUI.openedOperatingBar = true;
            myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.ShowInterfaceAnim("OperatingBar"));
            myAgent.operatingBar.myText.text = gc.nameDB.GetName(barType, "Interface");
            myAgent.mainGUI.HideInventory();
            myAgent.worldSpaceGUI.HideUseOn(myAgent);
            myAgent.worldSpaceGUI.HideObjectButtons();
            // A visible gun is hidden while operating.
            if (myAgent.gun.visibleGun != null)
            {
                myAgent.gun.HideGun();
            }
            if (isAgent)
            {         // For some reason Agents alone need this, because they move, every other object on screen doesn't
                objectSprite.SetHighlight("Off", myAgent);
            }
            // Walls are marked dirty as the operation starts.
            gc.tileInfo.DirtyWalls();
            firstTicks = 0;
            timeOperating = 0f;
            // One loop step per fixed update. The bar keeps going until a stop condition is seen
            // or the time reaches 0.
            do
            {
                yield return new WaitForFixedUpdate();
                try
                {
                    // The server, and real objects, test range with the trigger list. Clients
                    // operating on agents use a 2-unit distance instead.
                    if (gc.serverPlayer || isObjectReal)
                    {
                        if (!myAgent.interactionHelper.TriggerList.Contains(objectSprite.go) && !myAgent.interactionHelper.interactingFar)
                        {
                            stoppedOperating = true;
                        }
                    }
                    else
                    {           // it's hard to know if an object is exiting the trigger range for Agents on the client, because they still see Agents occasionally at longer distances, so do a distance check
                        if (Vector2.Distance(myAgent.curPosition, curPosition) > 2f && !myAgent.interactionHelper.interactingFar)
                        {
                            stoppedOperating = true;
                        }
                    }
                    // A far interaction stops beyond 15 units.
                    if (myAgent.interactionHelper.interactingFar)
                    {
                        if (Vector2.Distance(myAgent.curPosition, curPosition) > 15f)
                        {
                            stoppedOperating = true;
                        }
                    }
                    // Renderer
                    if (objectSprite.meshRenderer.enabled == false && playfieldObjectType != "Agent")
                    {
                        stoppedOperating = true;
                    }
                    // States
                    if (myAgent.dead == true || myAgent.teleporting == true || myAgent.fellInHole == true || myAgent.dizzy == true || myAgent.Tripped() == true || myAgent.electrocuted == true)
                    {
                        stoppedOperating = true;
                    }
                    // Arrest
                    if (myAgent.hasGettingArrestedByAgent || myAgent.hasGettingBitByAgent)
                    {
                        stoppedOperating = true;
                    }
                    // Interacting agent
                    if (interactingAgent == null)
                    {
                        stoppedOperating = true;
                    }
                    else
                    {
                        // The agent's own must-stop flag, or a different agent taking over the
                        // interaction, cancels.
                        if (interactingAgent.mustStopOperating == true)
                        {
                            stoppedOperating = true;
                        }
                        if (interactingAgent != myAgent)
                        {
                            stoppedOperating = true;
                        }
                    }
                    // A flashing or destroyed real object, or a dead agent target, cancels.
                    if (myObjectReal != null)
                    {
                        if (myObjectReal.startedFlashing || myObjectReal.destroyed)
                        {
                            stoppedOperating = true;
                        }
                    }
                    if (playfieldObjectAgent != null)
                    {
                        if (playfieldObjectAgent.dead)
                        {
                            stoppedOperating = true;
                        }
                    }
                    if (serverSaysStopOperating)
                    {
                        stoppedOperating = true;
                    }
                    // timeOperating counts elapsed time against the adjusted total.
                    timeToUnlock -= Time.deltaTime;
                    timeOperating = originalTimeToUnlock - timeToUnlock;
                    // The first check runs on the first step, because timeToOwnCheck starts at 0;
                    // after that it runs every 0.1 seconds.
                    if (doOwnCheck)
                    {
                        timeToOwnCheck -= Time.deltaTime;
                        if (timeToOwnCheck <= 0f)
                        {
                            // Each check makes a 0.5 noise unless the operator is a prisoner.
                            if (makeNoise && myAgent.prisoner == 0)
                            {
                                gc.spawnerMain.SpawnNoise(tr.position, 0.5f, null, null, myAgent);
                            }
                            // Operating on a Slave checks its owners, on the server directly and
                            // through a command on a client.
                            if (objectName == "Slave")
                            {
                                Agent ownerAgent = (Agent)this;
                                if (gc.serverPlayer)
                                {
                                    StartCoroutine(ownerAgent.agentInteractions.OwnCheckSlaveOwners(ownerAgent, ownerAgent.operatingAgent));
                                }
                                else
                                {
                                    myAgent.objectMult.CallCmdOwnCheckSlaveOwners(ownerAgent.objectNetID);
                                }
                            }
                            else if (barType == "Enslaving")
                            {
                                if (!myAgent.oma.superSpecialAbility)
                                {
                                    Agent enslavedAgent = (Agent)this;
                                    EnslaveAnnoy(myAgent, enslavedAgent, legallyEnslaving);
                                }
                            }
                            else
                            {
                                // Other operations check ownership unless the operator is under a
                                // box.
                                if (myAgent.underBox == false)
                                {
                                    gc.OwnCheck(myAgent, go, "Operating", 0);
                                }
                            }
                            timeToOwnCheck = 0.1f;
                        }
                    }
                    // The bar shrinks with the remaining fraction: with 3 seconds total and 1.2
                    // left, it is at 0.4 width.
                    float tempTime = timeToUnlock / originalTimeToUnlock;
                    myAgent.operatingBar.dTr.localScale = new Vector3(tempTime, myAgent.operatingBar.dTr.localScale.y, myAgent.operatingBar.dTr.localScale.z);
                    // Cancel, special ability and attack keys only stop the bar after 0.8 seconds.
                    if (timeOperating > 0.8f)
                    {
                        if (gc.playerControl.keyCheck(buttonType.Cancel, myAgent) || gc.playerControl.keyCheck(buttonType.SpecialAbility, myAgent) || gc.playerControl.keyCheck(buttonType.Attack, myAgent))
                        {
                            stoppedOperating = true;
                        }
                    }
                    // Check Menus               
                    if (myAgent.mainGUI.showingInterface || myAgent.mainGUI.invInterface.draggedItem.activeSelf)
                    {
                        stoppedOperating = true;
                    }
                    // firstTicks counts steps.
                    firstTicks++;
                }
                catch
                {
                    // Any exception inside a step ends the operation as cancelled.
                    Debug.LogError("Operating Bar Error");
                    stoppedOperating = true;
                }
            } while (!stoppedOperating && timeToUnlock > 0f);
            // erase operating bar
            try
            {
                // Success plays the electronics sound for hacking, counts an item use in the end
                // stats, and calls FinishedOperating.
                if (!stoppedOperating)
                {
                    if (operatingBarType == "Hacking")
                    {
                        gc.audioHandler.Play(myAgent, "OperatingElectronicsSuccess");
                    }
                    gc.sessionData.endStats[myAgent.isPlayer].itemsUsed++;
                    FinishedOperating();
                }
                else
                {
                    // A cancel sets justStoppedOperating first, so the StopInteraction calls below
                    // are not blocked by the 0.8 second guard.
                    justStoppedOperating = true;
                    firstTicks = 50;
                    StopInteraction();
                    myAgent.StopInteraction();
                    gc.spawnerMain.SpawnStatusText(myAgent, "Canceled", "Canceled", "Interface");
                    // Cancelling an arrest or enslavement also cancels it on the target agent.
                    if (operatingBarType == "Arresting")
                    {
                        Agent ownerAgent = (Agent)this;
                        ownerAgent.agentInteractions.CancelArrest(ownerAgent);
                    }
                    else if (operatingBarType == "Enslaving")
                    {
                        Agent ownerAgent = (Agent)this;
                        ownerAgent.agentInteractions.CancelEnslave(ownerAgent);
                    }
                }
                // Every operating sound is stopped on clients, whichever one was playing.
                gc.audioHandler.StopOnClients(myAgent, "Operating");
                gc.audioHandler.StopOnClients(myAgent, "OperatingArrest");
                gc.audioHandler.StopOnClients(myAgent, "GrillOperate");
                myAgent.isOperating = false;
                // A client tells the server the operation stopped.
                if (!gc.serverPlayer)
                {
                    myAgent.objectMult.CallCmdStopOperating();
                }
                myAgent.mainGUI.openedOperatingBar = false;
                myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.HideInterfaceAnim("OperatingBar"));
                firstTicks = 0;
            }
            catch
            {
                // If the teardown itself fails, it is repeated, with StopInteraction and the
                // cancel text run first.
                try
                {
                    justStoppedOperating = true;
                    Debug.LogError("Operating Bar Error 2");
                    firstTicks = 50;
                    StopInteraction();
                    myAgent.StopInteraction();
                    gc.spawnerMain.SpawnStatusText(myAgent, "Canceled", "Canceled", "Interface");
                    if (operatingBarType == "Arresting")
                    {
                        Agent ownerAgent = (Agent)this;
                        ownerAgent.agentInteractions.CancelArrest(ownerAgent);
                    }
                    else if (operatingBarType == "Enslaving")
                    {
                        Agent ownerAgent = (Agent)this;
                        ownerAgent.agentInteractions.CancelEnslave(ownerAgent);
                    }
                    gc.audioHandler.StopOnClients(myAgent, "Operating");
                    gc.audioHandler.StopOnClients(myAgent, "OperatingArrest");
                    gc.audioHandler.StopOnClients(myAgent, "GrillOperate");
                    myAgent.isOperating = false;
                    if (!gc.serverPlayer)
                    {
                        myAgent.objectMult.CallCmdStopOperating();
                    }
                    myAgent.mainGUI.openedOperatingBar = false;
                    myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.HideInterfaceAnim("OperatingBar"));
                    firstTicks = 0;
                }
                catch
                {
                    justStoppedOperating = true;
                    Debug.LogError("Error in Operating Bar 3");
                    gc.audioHandler.StopOnClients(myAgent, "Operating");
                    gc.audioHandler.StopOnClients(myAgent, "OperatingArrest");
                    gc.audioHandler.StopOnClients(myAgent, "GrillOperate");
                    myAgent.isOperating = false;
                    if (!gc.serverPlayer)
                    {
                        myAgent.objectMult.CallCmdStopOperating();
                    }
                    myAgent.mainGUI.openedOperatingBar = false;
                    myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.HideInterfaceAnim("OperatingBar"));
                    firstTicks = 0;
                    StopInteraction();
                    // The last fallback gives the operator the target agent as interactingAgent
                    // when it had none, so its own StopInteraction has something to stop.
                    if (myAgent.interactingAgent == null)
                    {
                        myAgent.interactingAgent = playfieldObjectAgent;
                    }
                    myAgent.StopInteraction();
                }
                
            }
            // Both flags are cleared however the operation ended.
            serverSaysStopOperating = false;
            justStoppedOperating = false;
        }
    }

    /// <summary>
    /// Overrides apply the operation's result; the base only raises the one-frame flag.
    /// </summary>
    public virtual void FinishedOperating()
    {
        StartCoroutine(FinishedOperating2());
    }

    /// <summary>
    /// justFinishedOperating is true for exactly one frame.
    /// </summary>
    IEnumerator FinishedOperating2()
    {
        justFinishedOperating = true;
        yield return null;
        justFinishedOperating = false;
    }

    /// <summary>
    /// Blocks Operating from starting during the next frame.
    /// </summary>
    public void TempNoOperating()
    {
        StartCoroutine(TempNoOperating2());
    }

    IEnumerator TempNoOperating2()
    {
        tempNoOperating = true;
        yield return null;
        tempNoOperating = false;
    }

    /// <summary>
    /// Raises mustStopOperating for one frame.
    /// </summary>
    public void MustStopOperating()
    {
        StartCoroutine(MustStopOperating2());
    }

    IEnumerator MustStopOperating2()
    {
        mustStopOperating = true;
        yield return null;
        mustStopOperating = false;
    }

    /// <summary>
    /// Raises the stop flag for 0.5 seconds, long enough for a running Operating loop to see it.
    /// </summary>
    public IEnumerator ServerSaysStopOperating()
    {
        serverSaysStopOperating = true;
        yield return new WaitForSeconds(0.5f);
        serverSaysStopOperating = false;
    }

    #endregion Operating

    #region StreamingDontDisappear

    /// <summary>
    /// The base never asks to stay visible when streaming.
    /// </summary>
    public virtual bool StreamingDontDisappear(bool secondPass)
    {
        return false;
    }

    #endregion StreamingDontDisappear

    #region Enslaving

    /// <summary>
    /// Handles the noticing of an enslavement attempt. It runs only on the server: a local client
    /// forwards it and returns.
    /// </summary>
    public void EnslaveAnnoy(Agent myAgent, Agent enslavingAgent, bool legallyEnslaving)
    {
        if (!gc.serverPlayer && myAgent.localPlayer == true)
        {   // Do all management in server alone
            myAgent.objectMult.CallCmdEnslaveAnnoy(enslavingAgent.objectNetID, legallyEnslaving);
            return;
        }
        // An illegal enslavement alerts enforcers within 7.4.
        if (legallyEnslaving == false)
        {
            gc.EnforcerAlertAttack(myAgent, enslavingAgent, 7.4f);
        }
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent tempAgent = gc.agentList[i];
            // Bystanders are those within LOSRange / hardToSeeFromDistance of the enslaver.
            if (Vector2.Distance(tempAgent.tr.position, myAgent.tr.position) < (tempAgent.LOSRange / myAgent.hardToSeeFromDistance))
            {
                if (tempAgent != myAgent && tempAgent != enslavingAgent)
                {
                    // Slavemasters and agents with the Enslave ability ignore it.
                    if (tempAgent.agentName != "Slavemaster" && tempAgent.statusEffects.hasSpecialAbility("Enslave") == false)
                    {
                        if (legallyEnslaving == true && tempAgent.enforcer == true)
                        {   // do nothing because they know it's legal
                        }
                        else
                        {
                            // Only ordinary neutral humans who can see the enslaver react;
                            // enforcers, inhuman agents, zombies and ghosts are excluded.
                            if (tempAgent.enforcer == false && tempAgent.inhuman == false && tempAgent.zombified == false 
                            && tempAgent.ghost == false && tempAgent.relationships.GetRel(myAgent) == "Neutral" 
                            && tempAgent.relationships.GetRelationship(myAgent).hasLOS == true)
                            {
                                // Reacting bystanders set 2 strikes against the enslaver.
                                tempAgent.relationships.SetStrikes(myAgent, 2);
                            }
                        }
                    }
                }
            }
        }
    }

    #endregion Enslaving

    #region TimeCountDown

    /// <summary>
    /// One tick of a countdown shown above the object, meant to be called repeatedly. CancelInvoke
    /// ends all of this component's invokes, and the countdown ends when the clock passes 0.
    /// Starting at 3, four calls show 3, 2 and 1, and the fourth fires countdownReachedZero.
    /// </summary>
    public void TimeCountdown()
    {
        // The text is taken before the decrement, so it shows the current value.
        string timeCountdownText = "" + timeCountdownClock;
        bool doText = true;
        // A door's first detonator tick shows no number and clears the flag.
        if (objectName == "Door")
        {
            Door thisDoor = (Door)playfieldObjectReal;
            if (thisDoor.placedDetonatorInitial == 1)
            {
                doText = false;
                thisDoor.placedDetonatorInitial = 0;
            }
        }
        // Nothing happens during cinematics, so the countdown pauses.
        if (gc.cinematic == false)
        {
            // A clock already at -1 just stops the invokes.
            if (timeCountdownClock == -1)
            {
                CancelInvoke();
            }
            else
            {
                // The value 0 is never shown.
                if (timeCountdownClock != 0 && doText == true)
                {
                    gc.spawnerMain.SpawnStatusText(this, "Countdown", timeCountdownText);
                }
                timeCountdownClock--;
                if (timeCountdownClock == -1)
                {
                    CancelInvoke();
                    countdownReachedZero();
                }
            }
        }
    }

    #endregion TimeCountDown

    #region AmbientAudio

    /// <summary>
    /// Starts the ambient sound once loading has really finished, a further 0.1 seconds have
    /// passed, and a streaming world has faded in. It is skipped once an ending has started.
    /// </summary>
    public IEnumerator WaitToStartAmbientAudio()
    {
        while (gc.loadCompleteReally == false)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        if (gc.streamingWorld)
        {
            while (gc.mainGUI.faderReal.fadedOutStreaming)
            {
                yield return null;
            }
        }
        if (gc.ending.endingState == 0)
        {
            gc.audioHandler.Play(this, ambientAudio);
        }
    }

    /// <summary>
    /// Hook for when TimeCountdown finishes; the base does nothing.
    /// </summary>
    public virtual void countdownReachedZero()
    {
    }

    #endregion AmbientAudio

    #region Money

    /// <summary>
    /// Payment that counts toward stats.
    /// </summary>
    public bool moneySuccess(int moneyAmt)
    {
        return moneySuccess(moneyAmt, true);
    }

    /// <summary>
    /// Charges the interacting agent and returns whether it paid. A moneyAmt of 6789 takes one
    /// Banana instead of cash and 6666 takes one HiringVoucher; any other amount takes money and
    /// fails with a "NeedCash" line when funds are short.
    /// </summary>
    public bool moneySuccess(int moneyAmt, bool countTowardStats)
    {
        if (moneyAmt == 6789)
        {
            if (interactingAgent.inventory.HasItem("Banana"))
            {
                InvItem moneyItem = null;
                for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
                {
                    if (interactingAgent.inventory.InvItemList[i].invItemName == "Banana")
                    {
                        moneyItem = interactingAgent.inventory.InvItemList[i];
                        break;
                    }
                }
                // Having a Banana entry with a count below 1 still fails.
                if (moneyItem.invItemCount < 1)
                {
                    interactingAgent.SayDialogue("NeedBananas");
                    return false;
                }
                else
                {
                    interactingAgent.inventory.SubtractFromItemCount(moneyItem, 1);
                    return true;
                }
            }
            else
            {
                interactingAgent.SayDialogue("NeedBananas");
                return false;
            }
        }
        if (moneyAmt == 6666)
        {
            if (interactingAgent.inventory.HasItem("HiringVoucher"))
            {
                InvItem moneyItem = null;
                for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
                {
                    if (interactingAgent.inventory.InvItemList[i].invItemName == "HiringVoucher")
                    {
                        moneyItem = interactingAgent.inventory.InvItemList[i];
                        break;
                    }
                }
                // Vouchers are used without any count check.
                interactingAgent.inventory.SubtractFromItemCount(moneyItem, 1);
                return true;
            }
            else
            {
                return false;
            }
        }
        // With too little money the agent says so and a can't-do sound plays; no money is taken.
        if (interactingAgent.inventory.money.invItemCount < moneyAmt)
        {
            interactingAgent.SayDialogue("NeedCash");
            gc.audioHandler.Play(interactingAgent, "CantDo");
            return false;
        }
        else
        {
            // The sound depends on the object: a well, an ATM, or a normal purchase.
            if (objectName == "Well")
            {
                gc.audioHandler.Play(mainGUI.agent, "ThrowMoneyInWell");
            }
            else if (objectName == "ATMMachine")
            {
                gc.audioHandler.Play(mainGUI.agent, "ATMDeposit");
            }
            else
            {
                gc.audioHandler.Play(mainGUI.agent, "BuyItem");
            }
            interactingAgent.inventory.SubtractFromItemCount(interactingAgent.inventory.money, moneyAmt);
            // Players add the amount to their end stats, and the Shopkeeper unlock progress grows
            // by the amount.
            if (countTowardStats)
            {
                if (interactingAgent.isPlayer > 0)
                {
                    gc.sessionData.endStats[interactingAgent.isPlayer].moneySpent += moneyAmt;
                }
                gc.unlocks.DoUnlockProgress("Shopkeeper", "Agent", moneyAmt);
            }
            return true;
        }
    }

    #endregion Money

    #region Beacon Maps

    /// <summary>
    /// Places a minimap marker for an active object. Robots, shopkeepers, bartenders, drug dealers
    /// and empty mechs get a normal marker, and every active object is then checked for a big quest
    /// marker.
    /// </summary>
    public void SpawnNewMapMarker()
    {
        if (gameObject.activeSelf)
        {
            if (objectName == "Robot" || objectName == "Shopkeeper" || objectName == "Bartender" || objectName == "DrugDealer" || objectName == "MechEmpty")
            {
                MinimapDisplay();
            }
            StartCoroutine(SpawnBigQuestMapMarker(false));
        }
    }

    /// <summary>
    /// Waits for load and, on a client, for the big quest target, then gives a big quest object a
    /// big quest marker. An existing ordinary marker is replaced; an existing big marker is kept.
    /// </summary>
    public IEnumerator SpawnBigQuestMapMarker(bool fromClient)
    {
        while (gc.loadComplete == false)
        {
            yield return null;
        }
        if (gc.serverPlayer == false)
        {
            while (gc.playerAgent.oma.bigQuestTarget1 == "")
            {
                yield return null;
            }
        }
        if (go.activeSelf)
        {
            if (gc.quests.CheckIfBigQuestObject(this))
            {
                if (noBigQuestMarker == false)
                {
                    if (fromClient == false)
                    {
                        bool moveNonQuestQuestMarker = true;
                        // An ordinary marker is removed first.
                        if (nonQuestObjectMarker != null)
                        {
                            if (nonQuestObjectMarker.isBigQuestMarker == false)
                            {
                                if (gc.streamingWorld)
                                {
                                    nonQuestObjectMarker.DestroyStreaming(false);
                                }
                                else
                                {
                                    Destroy(nonQuestObjectMarker.gameObject);
                                }
                            }
                            else
                            {
                                moveNonQuestQuestMarker = false;
                            }
                        }
                        // The flag raised for one frame lets other code see that a big marker was
                        // just made.
                        if (moveNonQuestQuestMarker)
                        {
                            MinimapDisplay(true);
                            StartCoroutine(SpawnedBigQuestMarkerRecently());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// spawnedBigQuestMarkerRecently is true for one frame.
    /// </summary>
    IEnumerator SpawnedBigQuestMarkerRecently()
    {
        spawnedBigQuestMarkerRecently = true;
        yield return null;
        spawnedBigQuestMarkerRecently = false;
    }

    #endregion Beacon Maps

    #region RogueVision

    /// <summary>
    /// Without the RogueVision challenge everything is visible. With it, only objects some local
    /// player can see with 360-degree line of sight are visible.
    /// </summary>
    public bool RogueVisionCheck()
    {
        if (gc.sessionDataBig.challenges.Contains("RogueVision"))
        {
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                if (gc.playerAgentList[i].localPlayer)
                {
                    if (gc.playerAgentList[i].movement.HasLOSObject360(this))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    #endregion RogueVision

    #region MapMarker

    public void MinimapDisplay()
    {
        MinimapDisplay(false);
    }

    /// <summary>
    /// Creates a minimap marker for a real object or an agent; other kinds get none.
    /// </summary>
    public void MinimapDisplay(bool isBigQuest)
    {
        // Only one per average minimap object
        if (gc.multiplayerMode)
        {
            // A multiplayer client skips an ordinary marker when one already exists for this
            // network id, so markers are not duplicated.
            if (gc.serverPlayer == false)
            {
                if (!isBigQuest)
                {
                    for (int i = 0; i < gc.questMarkerList.Count; i++)
                    {
                        if (gc.questMarkerList[i].myObjectIDSaved == objectNetID)
                        {
                            return;
                        }
                    }
                }
            }
        }
        if (playfieldObjectType == "ObjectReal")
        {
            gc.quests.CreateQuestMarker(this, null, "NonQuestObject");
        }
        else if (playfieldObjectType == "Agent")
        {
            gc.quests.CreateQuestMarker(this, null, "NonQuestAgent");
        }
    }

    #endregion MapMarker

    #region StopInteraction

    public void StopInteraction()
    {
        StopInteraction(false);
    }

    /// <summary>
    /// Ends the current interaction: it hides every menu tied to this object on each split-screen
    /// GUI, resets the agent's interaction helper, turns the agent to face the object, and tells
    /// the server when this is a client. dontSend suppresses that message.
    /// </summary>
    public void StopInteraction(bool dontSend)
    {
        if (interactingAgent != null)
        {    
            // Prevent operation stoppage on the top operate - the op2's might still be yielding
            if (interactingAgent.isOperating)
            {
                if (interactingAgent.localPlayer)
                {
                    // A local player who is operating cannot be stopped during the first 0.8
                    // seconds, unless a cancel already set justStoppedOperating.
                    if (justStoppedOperating == false && timeOperating <= 0.8f)
                    {
                        return;
                    }
                }
            }
        }
        HideChest();
        HideNPCChest();
        HideUseOn();
        HideObjectButtons();
        // Big images and quest sheets that belong to this object are closed on the first GUI, and
        // on the others in co-op and four-player modes.
        if (gc.mainGUI.bigImageScript.otherObject != null)
        {
            if (mainGUI.bigImageScript.otherObject == this)
            {
                gc.mainGUI.bigImageScript.otherObject = null;
                gc.mainGUI.HideBigImage();
            }
        }
        if (gc.mainGUI.questSheetScript.otherAgent != null)
        {
            if (gc.mainGUI.questSheetScript.otherAgent == this)
            {
                gc.mainGUI.questSheetScript.otherAgent = null;
                gc.mainGUI.HideQuestSheet();
            }
        }
        if (gc.coopMode || gc.fourPlayerMode)
        {
            if (gc.mainGUI2.questSheetScript.otherAgent != null)
            {
                if (gc.mainGUI2.questSheetScript.otherAgent == this)
                {
                    gc.mainGUI2.questSheetScript.otherAgent = null;
                    gc.mainGUI2.HideQuestSheet();
                }
            }
            if (gc.mainGUI2.bigImageScript.otherObject != null)
            {
                if (gc.mainGUI2.bigImageScript.otherObject == this)
                {
                    gc.mainGUI2.bigImageScript.otherObject = null;
                    gc.mainGUI2.HideBigImage();
                }
            }
            if (gc.fourPlayerMode)
            {
                if (gc.mainGUI3.questSheetScript.otherAgent != null)
                {
                    if (gc.mainGUI3.questSheetScript.otherAgent == this)
                    {
                        gc.mainGUI3.questSheetScript.otherAgent = null;
                        gc.mainGUI3.HideQuestSheet();
                    }
                }
                if (gc.mainGUI3.bigImageScript.otherObject != null)
                {
                    if (gc.mainGUI3.bigImageScript.otherObject == this)
                    {
                        gc.mainGUI3.bigImageScript.otherObject = null;
                        gc.mainGUI3.HideBigImage();
                    }
                }
                if (gc.mainGUI4.questSheetScript.otherAgent != null)
                {
                    if (gc.mainGUI4.questSheetScript.otherAgent == this)
                    {
                        gc.mainGUI4.questSheetScript.otherAgent = null;
                        gc.mainGUI4.HideQuestSheet();
                    }
                }
                if (gc.mainGUI4.bigImageScript.otherObject != null)
                {
                    if (gc.mainGUI4.bigImageScript.otherObject == this)
                    {
                        gc.mainGUI4.bigImageScript.otherObject = null;
                        gc.mainGUI4.HideBigImage();
                    }
                }
            }
        }
        // Clears the interaction and hacking flags.
        someoneInteracting = false;
        hackingToolUsed = false;
        hiredHackerHacking = false;
        if (interactingAgent != null)
        {
            interactingAgent.personalObjectButtonsType = "";
            // The helper refresh coroutine is started only when the helper is active.
            if (interactingAgent.interactionHelper.isActiveAndEnabled == true)
            {
                interactingAgent.StartCoroutine(interactingAgent.interactionHelper.RefreshMe());
            }
            // Server
            if (gc.serverPlayer == false && gc.levelType != "HomeBase" && dontSend == false)
            {
                // A client outside the home base tells the server; simple objects are named by
                // position because they are sent without a network id.
                Debug.Log("CmdStopInteract " + this);
                if (simpleObject == true)
                {
                    interactingAgent.objectMult.CallCmdStopInteractSimpleObject(tr.position);
                }
                else
                {
                    interactingAgent.objectMult.CallCmdStopInteract(objectNetID);
                }
            }
            // Client
            if (interactingAgent.localPlayer == true)
            {
                // pressedInteractTime has one slot per local player, indexed by isPlayer - 1.
                gc.playerControl.pressedInteractTime[interactingAgent.isPlayer - 1] = 0f;
            }
            // Every interaction reference on the helper is cleared.
            interactingAgent.interactionHelper.interactionObject = null;
            interactingAgent.interactionHelper.interactionAgent = null;
            interactingAgent.interactionHelper.interactionObjectReal = null;
            interactingAgent.interactionHelper.interactionItem = null;
            interactingAgent.interactionHelper.clientInteracting = false;
            interactingAgent.interactingUsingItem = null;
            if (interactingAgent.localPlayer == true)
            {
                interactingAgent.worldSpaceGUI.HideObjectNameDisplay();
                if (gc.levelType != "HomeBase")
                {
                    if (interactingAgent.mainGUI.openedScrollingMenu == true)
                    {
                        interactingAgent.mainGUI.HideScrollingMenu();
                    }
                    else if (interactingAgent.mainGUI.openedScrollingMenuPersonal == true)
                    {
                        interactingAgent.mainGUI.HideScrollingMenuPersonal();
                    }
                }
            }
            // The helper collider goes back to the normal 0.98 size after being enlarged in
            // Interact.
            interactingAgent.interactionHelper.boxCollider2D.size = new Vector2(0.98f, 0.98f);
            // Far interactions are noted on the agent; near ones turn the agent to face the object
            // instead.
            if (interactingAgent.interactionHelper.interactingFar)
            {
                if (interactingAgent.interactionHelper.interactingCounter == false)
                {
                    interactingAgent.wasInteractingFar = true;
                }
                else
                {
                    interactingAgent.wasInteractingFar = true;
                    interactingAgent.wasInteractingCounter = true;
                }
            }
            else
            {
                if (justInteractedImmediate == false)
                {
                    // The melee container is rotated toward the object, and the agent's body angle
                    // and eight-way direction are taken from it.
                    interactingAgent.melee.meleeContainerMovement.RotateToObjectTr(go);
                    float dir = interactingAgent.melee.tr.eulerAngles.z;
                    interactingAgent.tr.eulerAngles = new Vector3(interactingAgent.tr.eulerAngles.x, interactingAgent.tr.eulerAngles.y, dir);
                    interactingAgent.playerDir = interactingAgent.movement.FindAngle8Dir(dir);
                }
            }
            interactingAgent.interactionHelper.interactingFar = false;
            interactingAgent.interactionHelper.interactingCounter = false;
            // interactingAgent is cleared last; everything above still needs it.
            interactingAgent = null;
        }
        // The player's use-with-item markings are refreshed so this object's highlight is up to
        // date.
        if (playfieldObjectReal != null)
        {
            gc.playerAgent.SetCheckUseWithItemsAgain(playfieldObjectReal);
        }
        objectSprite.RefreshRenderer();
    }

    /// <summary>
    /// Waits 0.1 seconds, then refreshes an agent's hitbox and sprite; it casts this to Agent.
    /// </summary>
    private IEnumerator StopInteraction2()
    {
        yield return new WaitForSeconds(0.1f);
        Agent myAgent = (Agent)this;
        myAgent.agentHitboxScript.MustRefresh();
        myAgent.objectSprite.RefreshRenderer();
    }

    #endregion StopInteraction

    #region TickEndDamage

    /// <summary>
    /// Turns shakes off for three frames, then back on.
    /// </summary>
    IEnumerator StopTickEndShakes()
    {
        tickEndShakes = false;
        yield return null;
        yield return null;
        yield return null;
        tickEndShakes = true;
    }

    /// <summary>
    /// Camera and knockback response to a shotgun volley hitting an agent. The focus is the shooter
    /// when a player, otherwise the victim when a player.
    /// </summary>
    public void TickEndAftermath(Agent myAgent, int myDamage, Agent bulletAgent, Bullet myBullet, Quaternion myTickEndRotation)
    {
        // A surviving victim shakes the screen on 10 or more damage, or on any hit to a local
        // player.
        if (myAgent.justDied == false)
        {
            Agent focusAgent = null;
            if (bulletAgent.isPlayer > 0)
            {
                focusAgent = bulletAgent;
            }
            else if (myAgent.isPlayer > 0)
            {
                focusAgent = myAgent;
            }
            if (myAgent != null)
            {
                if (tickEndShakes == true)
                {
                    if (myDamage >= 10)
                    {
                        gc.ScreenShake(0.2f, 80f, myAgent.tr.position, focusAgent);
                        gc.FreezeFrames(1);
                    }
                    else
                    {
                        if (myAgent.isPlayer > 0)
                        {
                            if (myAgent.localPlayer)
                            {
                                gc.ScreenShake(0.2f, 80f, myAgent.tr.position, focusAgent);
                                gc.FreezeFrames(1);
                            }
                        }
                    }
                }
            }
            // Knockback force is ten times the damage (12 gives 120). It is skipped for
            // client-reported hits and for KnockbackLess2.
            if (tickEndDamageFromClient == false)
            {
                if (myAgent.statusEffects.hasTrait("KnockbackLess2") == false)
                {
                    myAgent.movement.KnockBackBullet(myTickEndRotation, myDamage * 10f, false, myBullet);
                }
            }
        }
        else
        {
            // A victim that just died gets a stronger shake and freeze, has its velocity cleared,
            // and is knocked back at twenty times the damage.
            if (myAgent.isPlayer > 0 || bulletAgent.isPlayer > 0)
            {
                if (myAgent.localPlayer || bulletAgent.localPlayer)
                {
                    gc.ScreenShake(0.25f, 160f, myAgent.tr.position, bulletAgent);
                    gc.FreezeFrames(2);
                }
                myAgent.rb.velocity = Vector2.zero;
                myAgent.rb.angularVelocity = 0f;
                if (tickEndDamageFromClient == false)
                {
                    if (myAgent.statusEffects.hasTrait("KnockbackLess2") == false)
                    {
                        myAgent.movement.KnockBackBullet(myTickEndRotation, myDamage * 20f, false, myBullet);
                    }
                }
            }
        }
        // Shakes are blocked for the next three frames.
        StartCoroutine(StopTickEndShakes());
    }

    /// <summary>
    /// Applies the damage queued by FindDamage for this tick. Agents lose health in one
    /// ChangeHealth call, get blood effects sized to the damage and get the aftermath. Real objects
    /// take damage and are destroyed at their threshold.
    /// </summary>
    public void TickEndDamage()
    {
        if (tickEndDamage > 0)
        {   // for shotgun bullets, to give them an advantage at close-range (because all the bullets go off on the first frame)
            if (playfieldObjectType == "Agent")
            {
                Agent myAgent = (Agent)this;
                // The whole volley is subtracted in one call with the recorded damager.
                myAgent.statusEffects.ChangeHealth(-tickEndDamage, tickEndObject);
                if (tickEndBullet.agent != null)
                {
                    // On a client, a hit by the local player's bullet, or by one from an agent
                    // they mind-control, on someone else is reported to the server.
                    if (gc.serverPlayer == false)
                    {
                        if (tickEndBullet.agent.localPlayer || tickEndBullet.agent.mindControlAgent == gc.playerAgent)
                        {
                            if (myAgent.localPlayer == false && tickEndBullet.dirHelper != null)
                            {
                                // The victim's network transform is paused so the local knockback
                                // is not overwritten.
                                tickEndBullet.agent.objectMultPlayfield.TempDisableNetworkTransform(myAgent);
                                tickEndBullet.dirHelper.localPosition = Vector3.zero;
                                // The helper is moved 10 units ahead to get a world point along
                                // the bullet's direction, then put back; that point is sent as the
                                // bullet origin.
                                tickEndBullet.dirHelper.localPosition = new Vector3(0f, 10f, 0f);
                                Vector3 bulletOrigin = tickEndBullet.dirHelper.position;
                                tickEndBullet.dirHelper.localPosition = Vector3.zero;
                                // Knockback power follows the same 10 and 20 times rules as
                                // TickEndAftermath, and is 0 with KnockbackLess2.
                                int knockBackPower = 0;
                                if (myAgent.statusEffects.hasTrait("KnockbackLess2"))
                                {
                                    knockBackPower = 0;
                                }
                                else if (myAgent.justDied == false)
                                {
                                    knockBackPower = tickEndDamage * 10;
                                }
                                else
                                {
                                    knockBackPower = tickEndDamage * 20;
                                }
                                // Own bullets are reported through the player's command; a
                                // mind-controlled agent's bullets go through the NPC variant with
                                // the shooter's id.
                                if (tickEndBullet.agent.localPlayer)
                                {
                                    tickEndBullet.agent.objectMult.CallCmdBulletHitAgentTickEnd(myAgent.objectNetID, tickEndBullet.bulletNetID,
                                    tickEndDamage, bulletOrigin,
                                    knockBackPower, myAgent.tr.position);
                                }
                                else
                                {
                                    gc.playerAgent.objectMult.CallCmdBulletHitAgentTickEndNPC(tickEndBullet.agent.objectNetID, myAgent.objectNetID, tickEndBullet.bulletNetID,
                                    tickEndDamage, bulletOrigin,
                                    knockBackPower, myAgent.tr.position);
                                }
                            }
                        }
                    }
                }
                // Blood size follows the agent's own tickEndDamage: small below 10, medium below
                // 15, large otherwise; inhuman agents and mechs bleed yellow.
                if (tickEndShakes == true && tickEndBullet.tr != null)
                {
                    if (myAgent.tickEndDamage < 10)
                    {
                        if (myAgent.inhuman || myAgent.mechFilled || myAgent.mechEmpty)
                        {
                            gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                        }
                        else
                        {
                            gc.spawnerMain.SpawnParticleEffect("BloodHit", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                        }
                    }
                    else if (myAgent.tickEndDamage < 15)
                    {
                        if (myAgent.inhuman || myAgent.mechFilled || myAgent.mechEmpty)
                        {
                            gc.spawnerMain.SpawnParticleEffect("BloodHitYellowMed", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                        }
                        else
                        {
                            gc.spawnerMain.SpawnParticleEffect("BloodHitMed", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                        }
                    }
                    else if (myAgent.inhuman || myAgent.mechFilled || myAgent.mechEmpty)
                    {
                        gc.spawnerMain.SpawnParticleEffect("BloodHitYellowLarge", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                    }
                    else
                    {
                        gc.spawnerMain.SpawnParticleEffect("BloodHitLarge", myAgent.tr.position, tickEndBullet.tr.eulerAngles.z);
                    }
                }
                // Runs the aftermath and then clears the queue.
                TickEndAftermath(myAgent, tickEndDamage, tickEndBullet.agent, tickEndBullet, tickEndRotation);
                tickEndDamage = 0;
                tickEndObject = null;
            }
            else if (playfieldObjectType == "ObjectReal")
            {
                ObjectReal objectScript = (ObjectReal)this;
                // Non-accumulating objects take the tick damage on its own; accumulating ones
                // flash and add it to damageTotal. Both are destroyed at damageThreshold unless
                // dontDestroyImmediateOnClient.
                if (objectScript.damageAccumulates == false)
                {

                    objectScript.DamagedObject(tickEndObject, this.tickEndDamage);
                    if (objectScript.damageTotal >= objectScript.damageThreshold && objectScript.dontDestroyImmediateOnClient == false)
                    {
                        DestroyMe();
                    }
                }
                else
                {
                    objectSprite.Flash();
                    objectScript.damageTotal += tickEndDamage;
                    objectScript.DamagedObject(tickEndObject, objectScript.damageTotal);
                    if (objectScript.damageTotal >= objectScript.damageThreshold && objectScript.dontDestroyImmediateOnClient == false)
                    {
                        DestroyMe();
                    }
                }
                // Bullet damage to an object also triggers an ownership check for the shooter.
                if (tickEndObject.isBullet == true)
                {
                    gc.OwnCheck(tickEndObject.GetComponent<Bullet>().agent, objectScript.gameObject, "Normal", 1);
                }
                tickEndDamage = 0;
                tickEndObject = null;
            }
        }
        // This branch casts this to ObjectReal. It checks for destruction using damageTotal, plus
        // damageThisTick for accumulating objects, with a shake before destroying.
        if (shotgunHitsThisTick == true)
        {
            gc.OwnCheck(tickEndBullet.agent, go, "Normal", 1);
            shotgunHitsThisTick = false;
            ObjectReal thisObjectReal = (ObjectReal)this;
            if (thisObjectReal.damageAccumulates == false)
            {
                if (thisObjectReal.damageImmediateOnClient)
                {
                    thisObjectReal.DamagedObject(tickEndObject, thisObjectReal.damageTotal);
                }
                if (thisObjectReal.damageTotal >= thisObjectReal.damageThreshold && thisObjectReal.dontDestroyImmediateOnClient == false)
                {    // by doing this before, they get knocked up into the air but not very far
                    gc.ScreenShake(0.2f, 80f, tickEndBullet.agent.tr.position, tickEndBullet.agent);
                    gc.FreezeFrames(1);
                    DestroyMe();
                }
            }
            else
            {
                if (thisObjectReal.damageImmediateOnClient)
                {
                    thisObjectReal.DamagedObject(tickEndObject, thisObjectReal.damageTotal);
                }
                if (damageThisTick + thisObjectReal.damageTotal >= thisObjectReal.damageThreshold && thisObjectReal.dontDestroyImmediateOnClient == false)
                {    // by doing this before, they get knocked up into the air but not very far
                    gc.ScreenShake(0.2f, 80f, tickEndBullet.agent.tr.position, tickEndBullet.agent);
                    gc.FreezeFrames(1);
                    DestroyMe();
                }
            }
        }
        // Reset every call, whether or not damage was queued.
        damageThisTick = 0;
    }

    #endregion TickEndDamage

    /// <summary>
    /// Marks the object as active without changing the GameObject's real active state.
    /// </summary>
    public virtual void FakeSetActive()
    {
        fakeActive = true;
    }

    /// <summary>
    /// Clears the flag set by FakeSetActive.
    /// </summary>
    public virtual void FakeSetInactive()
    {
        fakeActive = false;
    }
}
