/*
 * Registers each agent with the shared game controller and caches its components and child objects
 * in Awake, then runs a deferred setup that adapts it to single-player, co-op or networked play.
 * The name decides the path: ordinary agents get a fresh agentID and go into the agent lists,
 * backup agents are keyed by the ID they already hold, and the dummy becomes gc.dummyAgent. Start
 * skips pool pre-creation and calls StartReal. On a client, an unnamed non-local agent waits in
 * StartReal2 for its name before StartReal3 runs, and didStartReal keeps StartReal3 from running
 * twice. StartReal3 sets up relationships, collision, identifiers, UI bars, network reporting and
 * the AI brain, and SpawnSyncvarsFailSafe applies late-arriving spawn flags two frames later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.UI;


public partial class Agent : PlayfieldObject
{
    /// <summary>
    /// agentID takes gc.agentCount before the increment, so two ordinary agents awakened in a row
    /// get consecutive IDs, for example 5 then 6. Most fields cached here persist across pooling,
    /// because RecycleAwake repeats only the registration and the visual resets.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Any name other than "DummyAgent" that lacks "BackupAgent" counts as an ordinary agent. A
        // backup agent is not given a new ID and is not added to agentList. The dummy is added to
        // no collection.
        if (name != "DummyAgent" && !name.Contains("BackupAgent"))
        {
            agentID = gc.agentCount++;

            gc.agentList.Add(this);
            gc.agentListWithBackups.Add(this);

        }
        else if (name != "DummyAgent")
        {
            // The backup is keyed by whatever agentID it already carries, since this branch does
            // not assign one.
            gc.agentDicWithBackups.Add(agentID, this);
            gc.agentListWithBackups.Add(this);
        }
        else
        {
            gc.dummyAgent = this;
            isDummy = true;
        }

        // objectAgent comes from the GameObject name and is only ever set to true here. It decides
        // whether the child-hierarchy lookups below run at all.
        if (name.Contains("ObjectAgent"))
        {
            objectAgent = true;
        }

        isAgent = true;

        relationships = GetComponent<Relationships>();
        LOSRange = 13.44f;
        LOSCone = 96f;
        hearingRange = 100f;

        statusEffects = GetComponent<StatusEffects>();
        relationships = GetComponent<Relationships>();
        inventory = GetComponent<InvDatabase>();
        agentInvDatabase = GetComponent<InvDatabase>();
        movement = GetComponent<Movement>();
        skillPoints = GetComponent<SkillPoints>();

        // agentCollider is the CircleCollider2D. myCollider2D is whatever Collider2D GetComponent
        // returns first, which need not be the same component.
        agentCollider = GetComponent<CircleCollider2D>();
        myCollider2D = GetComponent<Collider2D>();
        agentInteractions = new AgentInteractions();
        networkVisibility2 = GetComponent<NetworkVisibility2>();

        agentSecurityBeams = GetComponent<AgentSecurityBeams>();

        interactable = true;
        functional = true;
        wasOnCamera = true;

        // These lookups depend on the prefab's fixed layout: child 0 is the sprite container whose
        // first child holds the AgentHitbox, child 1 holds the InteractionHelper and child 2 holds
        // the item collider. If the children are reordered or the named objects are renamed, Find
        // returns null and the following member access throws, so Awake stops partway.
        if (!objectAgent)
        {
            // agentHitboxScript and agentSpriteTransform both resolve to child 0 of child 0.
            // Hitbox colliders, the light and WholeBody are therefore found under the sprite
            // transform.
            agentHitboxScript = tr.GetChild(0).transform.GetChild(0).GetComponent<AgentHitbox>();
            agentHitboxGo = tr.GetChild(0).transform.GetChild(0).gameObject;


            // Separate normal and dead collider objects each carry their own BoxCollider2D and
            // Rigidbody2D, and both are cached so either can be toggled later.
            agentColliderNormalGo = agentHitboxScript.transform.Find("AgentHitboxColliders").transform.Find("AgentColliderNormal").gameObject;
            agentColliderDeadGo = agentHitboxScript.transform.Find("AgentHitboxColliders").transform.Find("AgentColliderDead").gameObject;
            agentColliderNormal = agentColliderNormalGo.GetComponent<BoxCollider2D>();
            agentColliderDead = agentColliderDeadGo.GetComponent<BoxCollider2D>();
            agentColliderNormalRb = agentColliderNormalGo.GetComponent<Rigidbody2D>();
            agentColliderDeadRb = agentColliderDeadGo.GetComponent<Rigidbody2D>();
            dangerDetector = tr.Find("DangerDetector").GetComponent<CircleCollider2D>();
            wallDestroyDetectorCollider = tr.Find("WallDestroyDetector").GetComponent<CircleCollider2D>();
            agentSpriteContainer = tr.GetChild(0);
            wallDestroyDetector = GetComponentInChildren<WallDestroyDetector>();


            agentMouseBoxTr = tr.Find("MouseBox").transform;
            agentMouseBoxNormal = agentMouseBoxTr.Find("MouseBoxNormal").GetComponent<AgentMouseBox>();
            agentMouseBoxDead = agentMouseBoxTr.Find("MouseBoxDead").GetComponent<AgentMouseBox>();


            interactionHelper = tr.GetChild(1).GetComponent<InteractionHelper>();

            agentItemCollider = tr.GetChild(2).GetComponent<BoxCollider2D>();
            agentItemColliderRb = agentItemCollider.GetComponent<Rigidbody2D>();
            agentItemColliderTr = tr.GetChild(2).transform;


            depthMask = tr.GetChild(0).Find("DepthMask").gameObject;
            agentHelperTr = tr.Find("AgentHelper").transform;

            // The light sprite is flagged as this agent's light. WholeBody gets its gc and agent
            // references here, so it must not use them before this Awake has run.
            rogueLight = agentHitboxScript.transform.Find("RogueLight").GetComponent<Light2D.LightSprite>();
            rogueLight.rogueLight = true;
            wholeBody = agentHitboxGo.transform.Find("WholeBody").GetComponent<WholeBody>();
            wholeBody.gc = gc;
            wholeBody.agent = this;


            // playerIdentifier is looked up under sprTr, so sprTr must already hold a transform by
            // this point.
            playerIdentifier = sprTr.Find("PlayerIdentifier").gameObject;
            playerIdentifierTr = playerIdentifier.transform;
            agentSpriteTransform = tr.GetChild(0).transform.GetChild(0).transform;
            agentHeadTransform = agentSpriteTransform.transform.GetChild(0).transform;
            agentHeadTransformWB = agentSpriteTransform.Find("WholeBody").Find("WholeBodyContainer").GetChild(0).transform;
            agentSpriteAnimator = agentSpriteTransform.GetComponent<Animator>();
            // The same coroutine is started again in RecycleAwake, so a reused agent repeats it.
            StartCoroutine(TurnOffAnimatorLate());
            agentMouseBoxNormalRb = agentMouseBoxNormal.GetComponent<Rigidbody2D>();
            agentMouseBoxDeadRb = agentMouseBoxNormal.GetComponent<Rigidbody2D>();
            simpleSmoothModifier = GetComponent<SimpleSmoothModifier>();
        }

        // These two assignments mark the object as an agent and point playfieldObjectAgent back at
        // this instance.
        playfieldObjectType = "Agent";
        playfieldObjectAgent = this;

        // lightingTypeMedNon and hasLight overlap. "Med" sets both, "Full" sets only hasLight,
        // "None" sets only lightingTypeMedNon, and any other value sets neither. Neither flag is
        // cleared here.
        if (gc.lightingType == "Med" || gc.lightingType == "None")
        {
            lightingTypeMedNon = true;
        }



        brain = GetComponent<Brain>();
        brainUpdate = GetComponent<BrainUpdate>();
        combat = GetComponent<Combat>();
        goalDetails = GetComponent<GoalDetails>();
        pathfindingAI = GetComponent<PathfindingAI>();
        gun = GetComponentInChildren<Gun>();
        melee = GetComponentInChildren<Melee>();
        rigidBody2D = GetComponent<Rigidbody2D>();
        pathSeeker = GetComponent<Seeker>();

        rotationThreshold = 1;
        lerpRateRot = 15;

        if (gc.lightingType == "Full" || gc.lightingType == "Med")
        {
            hasLight = true;
        }
    }

    /// <summary>
    /// Registers the agent again when it is reused from the pool, following the same name branches
    /// as Awake, so a reused ordinary agent gets a new agentID and is appended to the lists again.
    /// Components cached in Awake are not looked up again; only visible state is reset.
    /// </summary>
    public void RecycleAwake()
    {
        base.RecycleAwake();
        if (name != "DummyAgent" && !name.Contains("BackupAgent"))
        {
            agentID = gc.agentCount++;

            gc.agentList.Add(this);
            gc.agentListWithBackups.Add(this);

        }
        else if (name != "DummyAgent")
        {
            gc.agentDicWithBackups.Add(agentID, this);
            gc.agentListWithBackups.Add(this);
        }
        else
        {
            gc.dummyAgent = this;
            isDummy = true;
        }

        if (name.Contains("ObjectAgent"))
        {
            objectAgent = true;
        }


        wasOnCamera = true;


        if (!objectAgent)
        {
            // If the agent was left invisible to rogue vision, the flag is cleared, the sprite
            // colour is marked dirty and the renderer is set to "Off".
            agentHitboxScript.shadowGO.SetActive(true);
            if (rogueVisionInvisible == true)
            {
                rogueVisionInvisible = false;
                objectSprite.agentColorDirty = true;
                objectSprite.SetRenderer("Off");
            }
            melee.meleeColliders.go.SetActive(false);
            // hasLight is only switched on here, never off. A "None" setting leaves whatever value
            // the previous use left behind.
            if (gc.lightingType == "Full" || gc.lightingType == "Med")
            {
                hasLight = true;
            }

            StartCoroutine(TurnOffAnimatorLate());
        }
        // Any exception from the tile lookup is swallowed, so curTileData keeps its previous
        // value.
        try
        {
            curTileData = gc.tileInfo.GetTileData(tr.position);
        }
        catch { }
    }
    /// <summary>
    /// Unity calls Start only once per component. An instance created while filling the pool clears
    /// initializingForPool and returns, so StartReal never runs from Start for that instance.
    /// </summary>
    private void Start()
    {
        if (initializingForPool)
        {
            initializingForPool = false;
            return;
        }

        testingNewWallDestroy = true;
        testingNewClientLerps = false;

        // Living, non-object agents start with the whole-body sprite hidden.
        if (!objectAgent && !dead)
        {
            wholeBody.gameObject.SetActive(false);
        }

        // localAuthority feeds only the log message below.
        NetworkIdentity tempNetIdentity = GetComponent<NetworkIdentity>();
        bool localAuthority = false;
        if (tempNetIdentity != null && tempNetIdentity.isLocalPlayer)
        {
            localAuthority = true;
        }
        // The diagnostic is logged only for an agent without a name, and not while the streaming
        // controller is setting up pools.
        if (agentName == "" || agentName == null)
        {
            if (!gc.streamingWorldController.settingUpPools)
            {
                UnityEngine.Debug.Log("Start PlayerAgent: " + this + " - " + gc.serverPlayer + " - " + startedLocalPlayer + " - " + UID + " - " + playerColor + " - " + isPlayer + " - " + localAuthority);
            }
        }

        StartReal();
    }

    /// <summary>
    /// Runs forever, logging every frame while isPlayer is nonzero and playerColor is not 1. Once
    /// localAuthority becomes true it stays true for the rest of the loop.
    /// </summary>
    IEnumerator Testt()
    {
        NetworkIdentity tempNetIdentity = GetComponent<NetworkIdentity>();
        bool localAuthority = false;
        while (true)
        {
            if (isPlayer != 0 && playerColor != 1)
            {
                if (tempNetIdentity != null && tempNetIdentity.isLocalPlayer)
                {
                    localAuthority = true;
                }
                UnityEngine.Debug.Log("ARR: " + this + " - " + isPlayer + " - " + playerColor + " - " + UID + " - " + objectMult.localPlayerAuthority + " - " + localAuthority);

            }
            yield return null;
        }

    }

    /// <summary>
    /// LoadClient3 is called first. The loop then waits while the client is still restoring and its
    /// data is not loaded, and it ends as soon as either condition changes, after which StartReal
    /// runs.
    /// </summary>
    IEnumerator StartRealWait()
    {
        Debug.LogError("STARTREALWAIT " + this + " - " + UID + " - " + playerColor);
        gc.saveGame.LoadClient3();
        while (gc.clientRestoringCharacter && !gc.loadedClientData)
        {
            yield return null;
        }
        Debug.LogError("STARTREALFINISHED " + this + " - " + UID + " - " + playerColor);
        StartReal();
    }

    /// <summary>
    /// dirtyObject is set on every call. Only a client (not the server) deferring an unnamed,
    /// non-local agent takes the early return. The coroutine runs on gc, and Unity stops coroutines
    /// with their owner's GameObject, so the wait is not tied to this agent's own active state.
    /// </summary>
    public void StartReal()
    {
        dirtyObject = true;
        if (!gc.serverPlayer)
        {
            if (agentName == "" || agentName == null)
            {
                if (!localPlayer)
                {
                    gc.StartCoroutine(StartReal2());
                    return;
                }
            }
        }
        StartReal3();
    }

    /// <summary>
    /// The sprite container stays hidden while the agent has no name, so a nameless agent is not
    /// drawn. StartReal3 turns the container back on.
    /// </summary>
    IEnumerator StartReal2()
    {
        agentSpriteContainer.gameObject.SetActive(false);
        // Polls once per frame until agentName is non-empty or the agent becomes the local player.
        while ((agentName == "" || agentName == null) && !localPlayer)
        {
            yield return null;
        }
        // If StartReal3 has already run for this agent by some other path, didStartReal prevents a
        // second setup.
        if (!didStartReal)
        {
            StartReal3();
        }
    }

    public void StartReal3()
    {
        if (agentSpriteContainer != null)
        {
            if (!agentSpriteContainer.gameObject.activeSelf)
            {
                agentSpriteContainer.gameObject.SetActive(true);
            }
        }
        // originalLocation and curPosition are both taken from the spawn position before anything
        // else moves the agent.
        originalLocation = tr.position;
        curPosition = tr.position;
        // currentlySettingUpStats stays true until near the end of this method, where it is reset.
        currentlySettingUpStats = true;


        if (gc.multiplayerMode)
        {
            objectNetID = GetComponent<NetworkIdentity>().netId;
            if (oma.hostPlayer)
            {
                gc.hostPlayer = this;
            }
            // Only the host's own local player starts the level-finish wait and the death wait. A
            // failure inside the try is logged as error 1 and setup continues.
            if (gc.serverPlayer && gc.multiplayerMode && localPlayer)
            {
                try
                {
                    StartCoroutine(objectMult.WaitForEveryoneToFinishLevel());
                    objectMult.WaitForEveryoneToDie();
                }
                catch
                {
                    Debug.LogError("Agent Initialization Error 1");
                }
            }

            // The Contains check keeps a player agent from being listed twice when setup runs
            // again.
            if (!gc.serverPlayer)
            {
                if (playerColor != 0 && !gc.playerAgentList.Contains(this))
                {
                    gc.playerAgentList.Add(this);
                }
                // A synced player ID containing "Playerr" marks the agent as a player. isPlayer is
                // derived from playerColor, so playerColor 1 gives isPlayer 3, and the GameObject
                // is renamed to the ID.
                if (playerUniqueID.Contains("Playerr") && isPlayer == 0)
                {
                    isPlayer = (playerColor + 2);
                    name = playerUniqueID;
                }

                // Each relationship step has its own try, so one failure logs its own code and the
                // later steps still run.
                if (name != "DummyAgent")
                {
                    try
                    {
                        relationships.SetupRelationshipList();
                    }
                    catch
                    {
                        Debug.LogError("Agent Initialization Error 2a " + this);
                    }
                    try
                    {
                        relationships.SetupRelationshipList2();
                    }
                    catch
                    {
                        Debug.LogError("Agent Initialization Error 2b " + this);
                    }

                    try
                    {
                        // Every other agent is paired in both directions: this agent learns its
                        // relationship to each one, and each one learns its relationship to this
                        // agent. The outer catch covers failures in the loop itself.
                        for (int i = 0; i < gc.agentList.Count; i++)
                        {
                            Agent tempAgent = gc.agentList[i];
                            if (this != tempAgent)
                            {

                                try
                                {
                                    relationships.SetupRelationshipOriginal(tempAgent);
                                }
                                catch
                                {
                                    Debug.LogError("Agent Initialization Error 2d " + this + " - " + tempAgent);
                                }
                                try
                                {
                                    tempAgent.relationships.SetupRelationshipOriginal(this);
                                }
                                catch
                                {
                                    Debug.LogError("Agent Initialization Error 2e " + this + " - " + tempAgent);
                                }

                            }
                        }
                    }
                    catch
                    {
                        Debug.LogError("Agent Initialization Error 2c " + this);
                    }
                }

                // The oma flags read here are the ones known right now. The same four values are
                // passed to SpawnSyncvarsFailSafe below, which acts only on flags that turn true
                // after this point.
                if (oma.notReadyToEnterLevel)
                {
                    try
                    {
                        SetInvisible(true);
                        statusEffects.Disappear(true);
                    }
                    catch
                    {
                        Debug.LogError("Agent Initialization Error 3");
                    }
                }

                // A dead body that is not teleporting and did not fall in a hole lets bullets
                // through.
                if (dead && !teleporting && !FellInHole())
                {
                    bulletsCanPass = true;
                }

                if (oma.hidden)
                {
                    agentHitboxScript.shadow.GetComponent<MeshRenderer>().enabled = false;
                }

                // Spawn particles and sound play only for agents with playerColor 0.
                if (oma.effectsOnSpawn)
                {
                    if (playerColor == 0)
                    {
                        this.SpawnParticleEffect("Spawn", tr.position);
                        gc.audioHandler.Play(this, "Spawn");
                    }
                }

                StartCoroutine(SpawnSyncvarsFailSafe(oma.hostPlayer, oma.notReadyToEnterLevel, oma.hidden, oma.effectsOnSpawn));

                // Dead agents on a client have both weapons hidden.
                if (dead)
                {
                    gun.HideGun();
                    melee.HideMelee();
                }
            }

            // A dead, disappeared agent runs the client-side disappear coroutine. In a streaming
            // world it also leaves gibs, unless the current chunk has spawnedOnce set. A null
            // current chunk still spawns them.
            if (disappeared)
            {
                if (dead)
                {
                    try
                    {
                        StartCoroutine(statusEffects.DisappearOnClient());
                    }
                    catch
                    {
                        Debug.LogError("Agent Initialization Error 4");
                    }
                    if (gc.streamingWorld)
                    {
                        bool spawnGibs = true;
                        if (gc.streamingWorldController.curWorldChunk != null)
                        {
                            if (gc.streamingWorldController.curWorldChunk.spawnedOnce)
                            {
                                spawnGibs = false;
                            }
                        }
                        if (spawnGibs)
                        {
                            gc.spawnerMain.SpawnWreckagePileGibs(tr.position, false);
                        }
                    }
                }
            }
        }

        // For non-player agents the net ID is read again, and local player authority is cleared if
        // set, so the owning client does not hold authority over an NPC.
        if (gc.multiplayerMode && isPlayer == 0)
        {
            try
            {
                objectNetID = GetComponent<NetworkIdentity>().netId;
                if (GetComponent<NetworkIdentity>().localPlayerAuthority)
                {
                    GetComponent<NetworkIdentity>().localPlayerAuthority = false;
                    Debug.Log("Set LocalPlayerAuthority False: " + this + " - " + playerColor);
                }
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 5");
            }
        }

        // The circle collider is turned off for agents this machine does not control. On the host
        // that means remote players (non-local, isPlayer nonzero); on a client it means every
        // non-local agent, NPCs included. The host keeps it for NPCs and its own player.
        if (gc.multiplayerMode)
        {
            try
            {
                if ((gc.serverPlayer && !localPlayer && isPlayer != 0) || (!gc.serverPlayer && !localPlayer))
                {
                    agentCollider.enabled = false;
                }
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 6");
            }
        }

        // Only objects still carrying a default clone name, or an empty name, get an identity.
        // Their player number is playerAgentList.Count + 2, so two listed players give 4.
        if (gc.multiplayerMode)
        {
            if (name == "Agent(Clone)" || name == "AgentPlayer(Clone)" || name == "")
            {
                try
                {
                    objectMultAgent.SetIdentity();
                    gc.AddMultPlayerDetails(this.gameObject, (gc.playerAgentList.Count + 2));
                }
                catch
                {
                    Debug.LogError("Agent Initialization Error 7");
                }
            }
        }

        // Dialogue is loaded once per session by the first agent with a nonzero agentID. The flag
        // is set only after LoadDialogue returns, so if it throws, the next agent tries again.
        if (!gc.sessionDataBig.loadedDialogue && agentID != 0)
        {
            try
            {
                LoadDialogue();
                gc.sessionDataBig.loadedDialogue = true;
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 8");
            }
        }
        try
        {
            description = gc.nameDB.GetName(agentName, "Description");
        }
        catch
        {
            Debug.LogError("Agent Initialization Error 9");
        }
        // Sprite choice for the player identifier. In co-op or four-player mode it is picked by
        // isPlayer, with 5 sharing the fourth sprite. Online play defers to
        // WaitToSetPlayerIdentifier. Single player shows the first sprite when
        // showPlayerIdentifier is set. Otherwise a Neutral identifierRel hides the identifier, and
        // any other relation leaves it as it is.
        if (!objectAgent)
        {
            try
            {
                tk2dSprite identifierSprite = playerIdentifier.GetComponent<tk2dSprite>();
                if (isPlayer > 0)
                {
                    if (gc.coopMode || gc.fourPlayerMode)
                    {
                        if (isPlayer == 1)
                        {
                            identifierSprite.SetSprite(identifierSprite.GetSpriteIdByName("PlayerIdentifier1"));
                        }
                        else if (isPlayer == 2)
                        {
                            identifierSprite.SetSprite(identifierSprite.GetSpriteIdByName("PlayerIdentifier2"));
                        }
                        else if (isPlayer == 3)
                        {
                            identifierSprite.SetSprite(identifierSprite.GetSpriteIdByName("PlayerIdentifier3"));
                        }
                        else if (isPlayer == 4)
                        {
                            identifierSprite.SetSprite(identifierSprite.GetSpriteIdByName("PlayerIdentifier4"));
                        }
                        else if (isPlayer == 5)
                        {
                            identifierSprite.SetSprite(identifierSprite.GetSpriteIdByName("PlayerIdentifier4"));
                        }
                    }
                    else if (gc.multiplayerMode)
                    {
                        StartCoroutine(WaitToSetPlayerIdentifier());
                    }
                    else if (gc.sessionDataBig.showPlayerIdentifier)
                    {
                        identifierSprite.SetSprite(identifierSprite.GetSpriteIdByName("PlayerIdentifier1"));
                    }
                    else if (identifierRel == relStatus.Neutral)
                    {
                        playerIdentifier.SetActive(false);
                    }
                }
                else if (identifierRel == relStatus.Neutral)
                {
                    playerIdentifier.SetActive(false);
                }
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 10");
            }
            try
            {
                StartCoroutine(GetJustHitByAgentWhenPossible());
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 11");
            }
        }
        // Only players get the big-quest status coroutine.
        if (isPlayer != 0)
        {
            StartCoroutine(SetBigQuestStatus());
        }

        // Interest, danger and quest references are wiped unless the agent came through fake
        // streaming, where they are kept.
        if (!fakeStreaming && !cameFromFakeStreaming)
        {
            interest = null;
            patrolPointInterest = null;
            danger = null;
            curQuest = null;
            questGiverQuest = null;
            questEnderQuest = null;
            killForQuest = null;
            rescueForQuest = null;
            hasQuestGiverQuest = false;
            hasQuestEnderQuest = false;
        }
        // This test reads agentName, while objectAgent came from the GameObject name, so the two
        // can differ. A non-object agent named "ObjectAgent" or "Hologram" becomes kinematic and
        // loses its hitboxes and item collider. "ObjectAgent" also loses its melee hitbox. Both
        // let bullets and melee pass.
        if (agentName == "ObjectAgent" || agentName == "Hologram")
        {
            if (!objectAgent)
            {
                GetComponent<Rigidbody2D>().isKinematic = true;
                EnableHitboxes(false);
                agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = false;

                if (agentName == "ObjectAgent")
                {
                    melee.meleeHitbox.GetComponent<BoxCollider2D>().enabled = false;

                }
            }
            bulletsCanPass = true;
            meleeCanPass = true;
        }
        // Stats are set up only once, and never for object agents.
        if (!setupStats && !objectAgent)
        {
            SetupAgentStats("");
        }

        // NPCs and non-local players get a pooled health bar. A local player instead gets an
        // operating bar and an on-screen indicator, both newly instantiated.
        if (isPlayer == 0 || !localPlayer)
        {
            GameObject newAgentHealthBar = gc.spawnerMain.agentHealthBarPrefab.Spawn(tr.position);
            AgentHealthBar newHealthBarScript = newAgentHealthBar.GetComponent<AgentHealthBar>();
            newHealthBarScript.agent = this;
            newHealthBarScript.playfieldObject = this;
            newHealthBarScript.SetupStuff();
            agentHealthBar = newHealthBarScript;
        }
        else
        {

            //OperatingBar
            GameObject newOperatingBar = Instantiate(gc.spawnerMain.operatingBarPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f));
            OperatingBar newOperatingBarScript = newOperatingBar.GetComponent<OperatingBar>();
            // In single player the bar goes under the shared nest. Co-op players 1 and 2 use their
            // own GUI nests and layers 1 and 2. Players 3 and 4 are parented only in four-player
            // mode; otherwise the bar stays at the scene root.
            if (gc.coopMode == false && !gc.fourPlayerMode)
            {
                newOperatingBar.transform.SetParent(gc.operatingBarNest.transform);
            }
            else
            {
                if (isPlayer == 1)
                {
                    newOperatingBar.transform.SetParent(gc.worldSpaceGUIP1Tr.transform.Find("Scaler").transform.Find("OperatingBarNest"));
                    newOperatingBar.layer = 1;//we use layer 1 and 2 for agents on P1 and P2 side.
                }
                else if (isPlayer == 2)
                {
                    newOperatingBar.transform.SetParent(gc.worldSpaceGUIP2Tr.transform.Find("Scaler").transform.Find("OperatingBarNest"));
                    newOperatingBar.layer = 2;
                }
                else if (gc.fourPlayerMode)
                {
                    if (isPlayer == 3)
                    {
                        newOperatingBar.transform.SetParent(gc.worldSpaceGUIP3Tr.transform.Find("Scaler").transform.Find("OperatingBarNest"));
                        newOperatingBar.layer = 2;
                    }
                    else if (isPlayer == 4)
                    {
                        newOperatingBar.transform.SetParent(gc.worldSpaceGUIP4Tr.transform.Find("Scaler").transform.Find("OperatingBarNest"));
                        newOperatingBar.layer = 2;
                    }
                }
            }

            newOperatingBarScript.agent = this;
            newOperatingBarScript.playfieldObject = this;
            operatingBar = newOperatingBarScript;

            //PlayerIndicator
            GameObject newPlayerIndicator = Instantiate(gc.spawnerMain.playerIndicatorPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), gc.playerIndicatorNest.transform);
            PlayerIndicator newPlayerIndicatorScript = newPlayerIndicator.GetComponent<PlayerIndicator>();
            newPlayerIndicatorScript.agent = this;
            newPlayerIndicatorScript.playfieldObject = this;



            playerIndicator = newPlayerIndicatorScript;

            // Online, the colour follows playerColor 1 to 4 and the label is the player's ID; any
            // other playerColor keeps the prefab defaults. Offline, it follows isPlayer and shows
            // a localized name, with any value other than 2, 3 or 4 getting the cyan "Player1"
            // entry. Both branches pair cyan with image 8, green with 10, magenta with 9 and
            // yellow with 7.
            if (gc.multiplayerMode)
            {
                if (playerColor == 1)
                {
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().color = Color.cyan;
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().text = playerUniqueID;
                    newPlayerIndicator.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[8];
                }
                else if (playerColor == 2)
                {
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().color = Color.green;
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().text = playerUniqueID;
                    newPlayerIndicator.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[10];
                }
                else if (playerColor == 3)
                {
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().color = Color.magenta;
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().text = playerUniqueID;
                    newPlayerIndicator.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[9];
                }
                else if (playerColor == 4)
                {
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().color = Color.yellow;
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().text = playerUniqueID;
                    newPlayerIndicator.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[7];
                }
            }
            else
            {
                if (isPlayer == 2)
                {
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().color = Color.green;
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Player2", "Interface");
                    newPlayerIndicator.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[10];
                }
                else if (isPlayer == 3)
                {
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().color = Color.magenta;
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Player3", "Interface");
                    newPlayerIndicator.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[9];
                }
                else if (isPlayer == 4)
                {
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().color = Color.yellow;
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Player4", "Interface");
                    newPlayerIndicator.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[7];
                }
                else
                {
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().color = Color.cyan;
                    newPlayerIndicator.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Player1", "Interface");
                    newPlayerIndicator.transform.Find("Image").GetComponent<Image>().sprite = gr.minimapImages[8];
                }
            }
        }
        // The local player reports its rotation every 0.1 s after a 0.01 s delay, and a client
        // also reports walking. The first StartReal3 for this agent announces "JoinedGame"; later
        // ones, for example on a new level, announce "JoinedLevel". The host also reports rotation
        // for agents it does not control locally.
        if (gc.multiplayerMode)
        {
            if (objectMultAgent.isLocalPlayer)
            {
                objectMult.InvokeRepeating("ProvideRotationToServer", 0.01f, 0.1f);
                if (!gc.serverPlayer)
                {
                    objectMult.InvokeRepeating("ProvideWalkingToServer", 0.01f, 0.1f);
                }
                Debug.Log("UNIQUEID: " + playerUniqueID + " - " + playerUniqueIDLocal + " - " + playerColor);
                if (sentJoinedGame == false)
                {
                    objectMult.SendChatAnnouncement("JoinedGame", playerUniqueIDLocal, "");
                    sentJoinedGame = true;
                }
                else
                {
                    objectMult.SendChatAnnouncement("JoinedLevel", playerUniqueIDLocal, "");
                }
            }

            else if (gc.serverPlayer)
            {
                objectMult.InvokeRepeating("ProvideRotationToServer", 0.01f, 0.1f);
            }
        }
        gc.spawnerMain.SetLighting(this);
        // The brain is started for remote players on the host and for every agent on a client.
        // startedBrain is read again after SetBrainActive(true), so StartBrain is started only if
        // it is still false at that point.
        if (gc.multiplayerMode && !brainUpdate.startedBrain)
        {
            if (((gc.serverPlayer && !localPlayer && isPlayer != 0) || (!gc.serverPlayer)))
            {
                SetBrainActive(true);
                if (!brainUpdate.startedBrain)
                {
                    StartCoroutine(brainUpdate.StartBrain(gc.loadLevel.totalAISpeedOffset));
                }
            }
        }
        // Runs only for an online NPC (playerColor 0, not local, not dummy, not a backup) that has
        // a health bar and is not transforming or possessing. A client first copies currentHealth
        // into health, then refreshes the bar. The object is renamed to agentName plus the net ID,
        // for example "Cop (12)", so the default-name check above no longer matches this object.
        if (!transforming)
        {
            if (!possessing)
            {
                if (!wasPossessing)
                {
                    if (!localPlayer && agentHealthBar != null && playerColor == 0 && !isDummy && !name.Contains("Backup"))
                    {
                        if (gc.multiplayerMode)
                        {
                            cantShowHealthBar = 1;
                            if (!gc.serverPlayer)
                            {
                                health = currentHealth;
                            }
                            agentHealthBar.ChangeHealth();
                            name = agentName + " (" + objectNetID + ")";
                        }
                    }
                }
            }
        }

        // A knocked-out agent that is neither arrested nor disappeared gets dizzy stars. Only
        // otherwise does a sleeping agent get the sleep indicator.
        if (KnockedOut() && !arrested && !disappeared)
        {
            gc.spawnerMain.SpawnStateIndicator(this, "DizzyStars");
        }
        else if (sleeping)
        {
            gc.spawnerMain.SpawnStateIndicator(this, "Sleep");
        }

        // Only CopBot keeps the security beams active. Other non-object agents have them disabled,
        // and object agents are left untouched.
        if (agentName == "CopBot")
        {
            agentSecurityBeams.enabled = true;
            tr.Find("AgentSecurityBeams").gameObject.SetActive(true);
            agentSecurityBeams.SetupParticleStuff();
        }
        else if (!objectAgent)
        {

            agentSecurityBeams.enabled = false;
            tr.Find("AgentSecurityBeams").gameObject.SetActive(false);
        }
        if (!objectAgent)
        {

            objectSprite.agentColorDirty = true;
        }
        // On a client, visual setup waits for loading to finish, and NPCs (playerColor 0) lose
        // their interaction helper.
        if (!gc.serverPlayer)
        {

            StartCoroutine(DoVisualStuffWhenLoaded());
        }
        if (!gc.serverPlayer)
        {
            if (playerColor == 0)
            {
                if (!objectAgent)
                {
                    interactionHelper.gameObject.SetActive(false);
                }
            }
        }
        // didStartReal is the flag StartReal2 checks before calling StartReal3.
        currentlySettingUpStats = false;
        didStartReal = true;

        if (gc.multiplayerMode)
        {
            if (playerColor != 0)
            {
                Debug.Log("DIDSTARTREAL: " + this + " - " + playerUniqueID + " - " + playerUniqueIDLocal + " - " + playerColor + " - " + isPlayer + " - " + UID);
            }
        }
    }

    /// <summary>
    /// After two frames, each spawn flag that was false in the snapshot but is now true gets the
    /// same action StartReal3 would have applied. Flags already true at snapshot time were handled
    /// then and are not repeated. A flag turning from true to false is ignored.
    /// </summary>
    IEnumerator SpawnSyncvarsFailSafe(bool myHostPlayer, bool myNotReadyToEnterLevel, bool myHidden, bool myEffectsOnSpawn)
    {
        yield return null;
        yield return null;
        if (!myHostPlayer && oma.hostPlayer)
        {
            gc.hostPlayer = this;
        }

        if (!myNotReadyToEnterLevel && oma.notReadyToEnterLevel)
        {
            try
            {
                SetInvisible(true);
                statusEffects.Disappear(true);
            }
            catch
            {
                Debug.LogError("Agent Initialization Error 3");
            }
        }

        if (!myHidden && oma.hidden)
        {
            agentHitboxScript.shadow.GetComponent<MeshRenderer>().enabled = false;
        }

        if (!myEffectsOnSpawn && oma.effectsOnSpawn)
        {
            if (playerColor == 0)
            {
                this.SpawnParticleEffect("Spawn", tr.position);
                gc.audioHandler.Play(this, "Spawn");
            }
        }
    }
    /// <summary>
    /// Starts RecycleStart2 as a coroutine on this agent and returns at once, without waiting for
    /// it to finish.
    /// </summary>
    public void RecycleStart()
    {
        StartCoroutine(RecycleStart2());
    }
}
