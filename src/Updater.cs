/*
 * Runs the game's per-frame logic from one MonoBehaviour. It covers agents, ObjectReals, items,
 * sounds, dangers, noises, fires, gases, bullets and the interface, and reads every list from the
 * GameController singleton cached in Awake. FixedUpdate handles agent physics-step work. Update
 * runs agents, objects, items, effects and then the interface. LateUpdate runs the interface
 * first, then agents, objects, items, bullets and gases. Each phase is skipped during a level
 * transition, and Update is also skipped while an offline game is starting. Most per-entity calls
 * sit in try/catch blocks that log the entity and continue, so one failing entity does not stop
 * the rest of the loop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Updater : MonoBehaviour
{
    /// <summary>
    /// Read from the static GameController.gameController in Awake, so that static must already be
    /// assigned when this component awakes; otherwise every phase throws when it reads the first
    /// flag.
    /// </summary>
    private GameController gc;
    private int timeToStartUpdating;
    private bool strrt;
    /// <summary>
    /// Flipped between 0 and 1 by each UpdateAgents call; camera-visibility work runs only when it
    /// is 1, so every second Update.
    /// </summary>
    private int onCameraFrame;

    private void Awake()
    {
        gc = GameController.gameController;
    }

    //called by host and client
    public void FixedUpdate()
    {
        // Skipping here means agent physics steps stop entirely while gc.levelTransitioning is
        // set.
        if (gc.levelTransitioning)
            return;
        FixedUpdateAgents();
    }

    /// <summary>
    /// Walks gc.agentFixedUpdateList, which is a separate list from gc.agentList, and skips object
    /// agents. The three calls share one try, so if AgentFixedUpdate throws, that agent's combat
    /// and pathfinding steps are skipped for this physics step as well.
    /// </summary>
    public void FixedUpdateAgents()
    {
        List<Agent> myAgentList = gc.agentFixedUpdateList;
        for (int i = 0; i < myAgentList.Count; i++)
        {
            Agent myAgent = myAgentList[i];
            if (!myAgent.objectAgent)
            {
                try
                {
                    myAgent.AgentFixedUpdate();
                    myAgent.combat.FixedUpdateCombat();
                    myAgent.pathfindingAI.FixedUpdatePathfindingAI();
                }
                catch { Debug.LogError("Error in FixedUpdate Agents: " + myAgent); }
            }
        }
    }

    private void Update()
    {
        // Unlike FixedUpdate and LateUpdate, this also waits on gc.offlineGameStarting.
        if (gc.levelTransitioning || gc.offlineGameStarting)
            return;
        // Interface updates come last, so GUI code sees agent, item and effect state already
        // advanced for this frame.
        UpdateAgents();
        UpdateObjectReals();
        UpdateItems();
        UpdateOther();
        UpdateInterface();
    }

    
    /// <summary>
    /// Shows only the light obstacles near the camera: those inside a 30 by 24 box centred on it,
    /// 15 units each side horizontally and 12 vertically. With the camera at (100, 50), an obstacle
    /// at (114, 61) is activated and one at (116, 50) is deactivated.
    /// </summary>
    public void UpdateLightObstacles()
    {
        float cX = gc.cameraScript.tr.position.x;
        float cY = gc.cameraScript.tr.position.y;
        for (int i = 0; i < gc.lightObstacles.Count; i++)
        {
            GameObject lightObstacleGO = gc.lightObstacles[i];
            // gc.lightObstaclePositions is read with the same index as gc.lightObstacles, so the
            // two lists must stay parallel and equally long.
            Vector2 pos = gc.lightObstaclePositions[i];
            if (pos.x > cX - 15 && pos.x < cX + 15 && pos.y > cY - 12 && pos.y < cY + 12)
            {
                // SetActive is called only when the state actually changes.
                if (!lightObstacleGO.activeSelf)
                    gc.lightObstacles[i].SetActive(true);
            }
            else if (lightObstacleGO.activeSelf)
                gc.lightObstacles[i].SetActive(false);
        }
    }

    /// <summary>
    /// Per-frame agent pass. It refreshes camera visibility every other frame and enables or
    /// disables animators when visibility changes. It then runs status effects, agent logic, AI,
    /// health bars, animation and multiplayer sync, depending on brain state and load state. Object
    /// agents are skipped entirely.
    /// </summary>
    public void UpdateAgents()
    {
        List<Agent> myAgentList = gc.agentList;
        if (onCameraFrame == 0)
            onCameraFrame = 1;
        else
            onCameraFrame = 0;

        for (int i = 0; i < myAgentList.Count; i++)
        {
            Agent myAgent = myAgentList[i];
            if (!myAgent.objectAgent)
            {
                // The outer catch covers calls that have no own try here, such as
                // UpdateRelationships, pathfinding, UpdateGoalDetails and
                // UpdateNetworkVisibilityPlayer. When one of them throws, the remaining steps for
                // that agent are skipped this frame.
                try
                {
                    if (onCameraFrame == 1)
                    {
                        try
                        {
                            myAgent.AgentOnCamera();
                        }
                        catch
                        {
                            // If the visibility check throws, the agent is treated as on camera,
                            // so it keeps animating instead of freezing.
                            myAgent.onCamera = true;
                        }
                        // wasOnCamera holds the previous state, so animators are switched only on
                        // the frame visibility changes and not on every check.
                        if (myAgent.onCamera && !myAgent.wasOnCamera)
                        {
                            myAgent.wasOnCamera = true;
                            //we renabled the renders in a anim event, so that if causes problems.
                            //we can add a check here
                            myAgent.agentHitboxScript.headAnim.enabled = true;
                            myAgent.agentHitboxScript.armsAnim.enabled = true;
                            myAgent.agentHitboxScript.legsAnim.enabled = true;
                            // Marks the hitbox for refresh, so UpdateAnim runs below this frame
                            // even though onCamera alone would also allow it.
                            myAgent.agentHitboxScript.MustRefresh();
                            // onCameraOnce gates OnCameraFirstTime so it fires only on the agent's
                            // first appearance.
                            if (!myAgent.onCameraOnce)
                                myAgent.OnCameraFirstTime();
                        }
                        else if (!myAgent.onCamera && myAgent.wasOnCamera)
                        {
                            myAgent.wasOnCamera = false;
                            myAgent.agentHitboxScript.headAnim.enabled = false;
                            myAgent.agentHitboxScript.armsAnim.enabled = false;
                            myAgent.agentHitboxScript.legsAnim.enabled = false;
                            // Clearing these flags lets the renderer toggle below run again the
                            // next time the agent comes on camera.
                            myAgent.reenabledRendererHead = false;
                            myAgent.reenabledRendererArm1 = false;
                            myAgent.reenabledRendererArm2 = false;
                            myAgent.reenabledRendererLeg1 = false;
                            myAgent.reenabledRendererLeg2 = false;
                        }
                        //This fixes error where rarely sprite renderers are not set
                        if (myAgent.onCamera && myAgent.agentHitboxScript.agentSpriteRendererList.Count > 0)
                        {
                            // Each body part's renderer is turned off and on once per on-camera
                            // episode, only after it reports isVisible. The matching flag then
                            // stops it repeating on every check.
                            if (!myAgent.reenabledRendererHead && myAgent.agentHitboxScript.agentSpriteRendererList[4].isVisible)
                            {
                                myAgent.agentHitboxScript.agentSpriteRendererList[4].enabled = false;
                                myAgent.agentHitboxScript.agentSpriteRendererList[4].enabled = true;
                                myAgent.reenabledRendererHead = true;
                            }
                            if (!myAgent.reenabledRendererArm1 && myAgent.agentHitboxScript.agentSpriteRendererList[6].isVisible)
                            {
                                myAgent.agentHitboxScript.agentSpriteRendererList[6].enabled = false;
                                myAgent.agentHitboxScript.agentSpriteRendererList[6].enabled = true;
                                myAgent.reenabledRendererArm1 = true;
                            }
                            if (!myAgent.reenabledRendererArm2 && myAgent.agentHitboxScript.agentSpriteRendererList[7].isVisible)
                            {
                                myAgent.agentHitboxScript.agentSpriteRendererList[7].enabled = false;
                                myAgent.agentHitboxScript.agentSpriteRendererList[7].enabled = true;
                                myAgent.reenabledRendererArm2 = true;
                            }
                            if (!myAgent.reenabledRendererLeg1 && myAgent.agentHitboxScript.agentSpriteRendererList[10].isVisible)
                            {
                                myAgent.agentHitboxScript.agentSpriteRendererList[10].enabled = false;
                                myAgent.agentHitboxScript.agentSpriteRendererList[10].enabled = true;
                                myAgent.reenabledRendererLeg1 = true;
                            }
                            if (!myAgent.reenabledRendererLeg2 && myAgent.agentHitboxScript.agentSpriteRendererList[11].isVisible)
                            {
                                myAgent.agentHitboxScript.agentSpriteRendererList[11].enabled = false;
                                myAgent.agentHitboxScript.agentSpriteRendererList[11].enabled = true;
                                myAgent.reenabledRendererLeg2 = true;
                            }
                        }
                    }
                    // Status effects update every frame for every non-object agent, whatever its
                    // brain, death or server state.
                    try { myAgent.statusEffects.StatusEffectsUpdate(); }
                    catch{ Debug.LogError("Error in StatusEffectsUpdate: " + myAgent); }
                    // AgentUpdate runs for agents with an active brain, for dead agents, and for
                    // every agent when gc.serverPlayer is false.
                    if (myAgent.brain.active || myAgent.dead || !gc.serverPlayer)
                    {
                        try { myAgent.AgentUpdate(); }
                        catch{ Debug.LogError("Error in AgentUpdate: " + myAgent); }
                        // Melee hitboxes update only once loading is complete and the agent's oma
                        // no longer reports notReadyToEnterLevel.
                        if (gc.loadComplete && !myAgent.oma.notReadyToEnterLevel)
                        {//game is not loaded, then melee is not loaded!
                            try { myAgent.melee.meleeHitbox.MeleeHitboxUpdate(); }
                            catch { Debug.LogError("Error in MeleeHitboxUpdate: " + myAgent); }
                        }
                    }
                    // AI work (relationships, gun, pathfinding, combat, goals) runs only while the
                    // agent's brain is active.
                    if (myAgent.brain.active)
                    {
                        myAgent.relationships.UpdateRelationships();
                        if (gc.loadComplete && !myAgent.oma.notReadyToEnterLevel)
                        {
                            try { myAgent.gun.GunUpdate(); }
                            catch { Debug.LogError("Error in GunUpdate: " + myAgent); }
                        }
                        if (!myAgent.objectAgent)
                        {
                            myAgent.pathfindingAI.UpdatePathfindingAI();
                        }
                        try { myAgent.combat.UpdateCombat(); }
                        catch { Debug.LogError("Error in UpdateCombat: " + myAgent); }
                        myAgent.goalDetails.UpdateGoalDetails();
                    }
                    if (myAgent.agentHealthBarIsActive)
                    {
                        try { myAgent.agentHealthBar.UpdateAgentHealthBar(); }
                        catch{ Debug.LogError("Error in UpdateAgentHealthBar: " + myAgent); }
                    }
                    // Animation updates when the agent is on camera or its hitbox requested a
                    // refresh, so a pending refresh still applies off camera.
                    if (myAgent.onCamera || myAgent.agentHitboxScript.mustRefresh)
                    {
                        if (!myAgent.objectAgent)
                        {
                            try { myAgent.agentHitboxScript.UpdateAnim(); }
                            catch { Debug.LogError("Error in UpdateAnim: " + myAgent); }
                        }
                    }
                    if (myAgent.hasDanger == true)
                    {
                        DangerChecks(myAgent);
                    }

                    // Multiplayer sync runs every frame for each agent, independent of the
                    // visibility toggle.
                    if (gc.multiplayerMode) {
                        try { myAgent.objectMult.UpdateObjectMult(); }
                        catch { Debug.LogError("Error in UpdateObjectMult: " + myAgent); }
                        try { myAgent.objectMultPlayfield.UpdateObjectMultPlayfield(); }
                        catch { Debug.LogError("Error in UpdateObjectMultPlayfield: " + myAgent); }
                        if (myAgent.updateNetworkVisibilityPlayer) {
                            myAgent.objectMultAgent.UpdateNetworkVisibilityPlayer();
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Error in Update Agents: " + myAgent);
                }
            }
        }
    }

    /// <summary>
    /// Keeps dangerWasEnabled equal to brain.active, writing it only when the two differ. For
    /// example, false with an active brain becomes true, and true with an inactive brain becomes
    /// false.
    /// </summary>
    public void DangerChecks(Agent myAgent)
    {
        if (myAgent.dangerWasEnabled == false)
        {
            if (myAgent.brain.active == true)
            {
                myAgent.dangerWasEnabled = true;
            }
        }
        else if (myAgent.dangerWasEnabled == true)
        {
            if ((myAgent.brain.active == false))
            {
                myAgent.dangerWasEnabled = false;
            }
        }
    }

    /// <summary>
    /// First calls ObjectUpdate on gc.objectRealListUpdate. In multiplayer it then syncs the
    /// playfield state of every entry in gc.objectRealList not flagged notRealObject, each in its
    /// own try.
    /// </summary>
    public void UpdateObjectReals()
    {
        List<ObjectReal> myObjectsList = gc.objectRealListUpdate;
        for (int i = 0; i < myObjectsList.Count; i++)
        {
            ObjectReal myObject = myObjectsList[i];
            try { myObject.ObjectUpdate(); }
            catch { Debug.LogError("Error in Update ObjectReals (1): " + myObject); }
        }
        if (gc.multiplayerMode)
        {
            List<ObjectReal> myObjectsList2 = gc.objectRealList;
            for (int i = 0; i < myObjectsList2.Count; i++)
            {
                ObjectReal myObject = myObjectsList2[i];
                try
                {
                    if (!myObject.notRealObject)
                    {
                        myObject.objectMultPlayfield.UpdateObjectMultPlayfield();
                    }
                }
                catch { Debug.LogError("Error in Update ObjectReals (2): " + myObject); }
            }
        }
    }

    public void UpdateItems()
    {
        // Items are not updated at all until loading is complete.
        if (!gc.loadComplete)
            return;
        List<Item> myItems = gc.itemList;
        for (int i = 0; i < myItems.Count; i++)
        {
            Item myItem = myItems[i];
            try
            {
                try { myItem.ItemOnCamera(); }
                catch { myItem.onCamera = true; }
                // UpdateItem and the multiplayer sync share the outer try, so a throw in
                // UpdateItem also skips that item's sync this frame.
                myItem.UpdateItem();
                if (gc.multiplayerMode) {
                    myItem.objectMultPlayfield.UpdateObjectMultPlayfield();
                }
            } catch { Debug.LogError("Error in Update Items: " + myItem); }
        }
        // Wreckage items have no on-camera fallback, and their errors are swallowed without a log.
        List<Item> wreckageItems = gc.wreckageList;
        for (int i = 0; i < wreckageItems.Count; i++)
        {
            Item myItem = wreckageItems[i];
            try {
                myItem.ItemOnCamera();
                myItem.UpdateItem();
            } catch { }
        }
    }

    /// <summary>
    /// Updates sound helpers, dangers, noises, fires and gases in that fixed order. Each entity has
    /// its own try, so one failure skips only that entity.
    /// </summary>
    public void UpdateOther()
    {
        List<SoundHelper> mySoundHelpers = gc.soundHelperList;
        for (int i = 0; i < mySoundHelpers.Count; i++)
        {
            SoundHelper mySoundHelper = mySoundHelpers[i];
            try { mySoundHelper.UpdateSoundHelper(); }
            catch { Debug.LogError("Error in Update Sound Helpers: " + mySoundHelper); }
        }
        List<Danger> myDangers = gc.dangerList;
        for (int i = 0; i < myDangers.Count; i++)
        {
            Danger myDanger = myDangers[i];
            try { myDanger.UpdateDanger(); }
            catch { Debug.LogError("Error in Update Dangers: " + myDanger); }
        }
        List<Noise> myNoise = gc.noiseList;
        for (int i = 0; i < myNoise.Count; i++)
        {
            Noise myN = myNoise[i];
            try { myN.UpdateNoise(); }
            catch { Debug.LogError("Error in Update Noises: " + myN); }
        }
        List<Fire> myFire = gc.firesList;
        for (int i = 0; i < myFire.Count; i++)
        {
            try { myFire[i].UpdateFire(); }
            catch { Debug.LogError("Error in Update Fires: " + myFire[i]); }
        }
        List<Gas> myGases = gc.gasesList;
        for (int i = 0; i < myGases.Count; i++)
        {
            try { myGases[i].UpdateGas(); }
            catch
            {
                Debug.LogError("Error in Update Gases: " + myGases[i]);
            }
        }
    }

    /// <summary>
    /// Runs per-frame GUI updates for local players, then weapon select images, stats, the FPS
    /// counter, cinematics and the timer. None of these calls are wrapped, so an exception here
    /// leaves Update and skips the remaining interface calls for the frame.
    /// </summary>
    public void UpdateInterface()
    {
        List<Agent> playerAgents = gc.playerAgentList;
        for (int i = 0; i < playerAgents.Count; i++)
        {
            Agent myAgent = playerAgents[i];
            if (myAgent.localPlayer)
            {
                myAgent.worldSpaceGUI.WorldSpaceGUIUpdate();
                myAgent.mainGUI.MainGUIUpdate();
                myAgent.interactionHelper.UpdateInteractionHelper();
                myAgent.healthBar.UpdateHealthBar();
                myAgent.skillBar.UpdateSkillBar();
            }
        }
        List<WeaponSelectImage> myWeaponSelectImages = gc.weaponSelectImageList;
        for (int i = 0; i < myWeaponSelectImages.Count; i++)
        {
            myWeaponSelectImages[i].UpdateWeaponSelectImage();
        }
        // Global interface updates run after the per-player GUI has been updated.
        gc.stats.UpdateStats();
        gc.fpsCounter.UpdateFPSCounter();
        gc.cinematics.CinematicsUpdate();
        gc.timer.UpdateTimer();
    }

    // LateUpdate is called once per frame, but late
    //careful with moving animations via position, it's animators are based on camera frame rate instead of comuter frame rate
    private void LateUpdate()
    {
        // Only level transitions stop this phase, so late updates keep running while
        // gc.offlineGameStarting is set.
        if (gc.levelTransitioning)
        {
            return;
        }
        // The interface runs first and is not wrapped in a try. An exception in it stops the
        // agent, object, item and other late passes for this frame.
        LateUpdateInterface();
        LateUpdateAgents();
        LateUpdateObjectReals();
        LateUpdateItems();
        LateUpdateOther();
    }

    /// <summary>
    /// Unlike UpdateAgents, object agents also get end-of-tick damage, teleporter handling and
    /// AgentLateUpdate here. Only melee, gun, combat, sprite, health bar and streaming work is
    /// limited to non-object agents.
    /// </summary>
    public void LateUpdateAgents()
    {
        List<Agent> myAgentList = gc.agentList;
        for (int i = 0; i < myAgentList.Count; i++)
        {
            Agent myAgent = myAgentList[i];
            try
            {
                // Damage gathered during the frame is applied here at its end, once per agent.
                if (myAgent.tickEndDamage > 0)
                    myAgent.TickEndDamage();
                if (myAgent.useQuickEscapeTeleporter)
                {
                    myAgent.statusEffects.UseQuickEscapeTeleporter(true);
                    // The flag is cleared only after the call returns. If UseQuickEscapeTeleporter
                    // throws, the flag stays set and the teleport is retried next frame.
                    myAgent.useQuickEscapeTeleporter = false;
                }
                // This condition is wider than the one for AgentUpdate: frozen, mind-controlled
                // and refresh-pending agents also get their late update.
                if (myAgent.brain.active || myAgent.dead || myAgent.frozen || myAgent.oma.mindControlled || myAgent.agentHitboxScript.mustRefresh || !gc.serverPlayer)
                {
                    myAgent.AgentLateUpdate();
                }
                if (!myAgent.objectAgent)
                {
                    // In multiplayer, melee and gun late updates run for every agent, not only the
                    // ones on camera.
                    if (myAgent.onCamera || gc.multiplayerMode)
                    {//game is not loaded, then melee is not loaded!
                        if (gc.loadComplete && !myAgent.oma.notReadyToEnterLevel)
                        {
                            myAgent.melee.MeleeLateUpdate();
                            myAgent.gun.GunLateUpdate();
                        }
                    }
                    // combat.LateUpdateCombat and LateUpdateObjectSprite run only while the agent
                    // is on camera.
                    if (myAgent.onCamera)
                    {
                        myAgent.combat.LateUpdateCombat();
                        myAgent.objectSprite.LateUpdateObjectSprite();
                    }
                    // The health bar's late update runs whenever its bar is flagged active,
                    // whether or not the agent is on camera.
                    if (myAgent.agentHealthBarIsActive)
                    {
                        myAgent.agentHealthBar.LateUpdateAgentHealthBar();
                    }
                    //for wander map agent updates
                    if (gc.streamingWorld && myAgent.isPlayer == 0)
                        myAgent.StreamingWanderUpdate();
                }
            }
            catch { Debug.LogError("Error in LateUpdate Agents: " + myAgent); }
        }
    }

    /// <summary>
    /// Runs three passes in order. ObjectLateUpdate runs on gc.objectRealListLateUpdate. Then each
    /// entry in gc.objectRealListActive gets a visibility refresh, end-of-tick damage and a sprite
    /// update. Last come the extra sprites.
    /// </summary>
    public void LateUpdateObjectReals()
    {
        List<ObjectReal> myObjectsListL = gc.objectRealListLateUpdate;
        for (int i = 0; i < myObjectsListL.Count; i++)
        {
            ObjectReal myObject = myObjectsListL[i]; 
            try { myObject.ObjectLateUpdate(); }
            catch { Debug.LogError("Error in LateUpdate ObjectReals (1): " + myObject); }
        }
        List<ObjectReal> myObjectsList = gc.objectRealListActive;
        for (int i = 0; i < myObjectsList.Count; i++)
        {
            ObjectReal myObject = myObjectsList[i];
            try
            {
                try { myObject.ObjectRealOnCamera(); }
                catch { myObject.onCamera = true; }

                // Shotgun hits also trigger TickEndDamage, even when tickEndDamage is 0.
                if (myObject.tickEndDamage > 0 || myObject.shotgunHitsThisTick)
                    myObject.TickEndDamage();
                // && binds tighter than ||, so this reads (real object and on camera) or
                // destroying. A destroying object updates its sprite even off camera.
                if (!myObject.notRealObject && myObject.onCamera || myObject.destroying)
                {
                    myObject.objectSprite.LateUpdateObjectSprite();
                }
            }
            catch { Debug.LogError("Error in LateUpdate ObjectReals (2):  " + myObject); }
        }
        //special sprite updates for objectReal
        List<ObjectSprite> extraSprites = gc.extraObjectSprites;
        // Each extra sprite follows its owning ObjectReal's onCamera. For objects in
        // gc.objectRealListActive, the loop above has just refreshed that value.
        for (int i = 0; i < extraSprites.Count; i++)
        {
            ObjectSprite mySprite = extraSprites[i];
            try
            {
                if (mySprite.objectReal.onCamera)
                {
                    mySprite.LateUpdateObjectSprite();
                }
            }
            catch { Debug.LogError("Error in LateUpdate ObjectReals (3): " + mySprite); }
        }
    }

    /// <summary>
    /// Regular items run their late update, movement and on-camera sprite update under one try.
    /// Wreckage items run each step under its own try, and record any failure instead of logging
    /// it.
    /// </summary>
    public void LateUpdateItems()
    {
        List<Item> myItemsL = gc.itemList;
        for (int i = 0; i < myItemsL.Count; i++)
        {
            Item myItem = myItemsL[i];
            try
            {
                myItem.ItemLateUpdate();
                myItem.movement.LateUpdateMovement();
                if (myItem.onCamera)
                {
                    myItem.objectSprite.LateUpdateObjectSprite();
                }
            }
            catch { Debug.LogError("Error in LateUpdate Items: " + myItem); }
        }
        bool error = false;
        List<Item> wreckageItems = gc.wreckageList;
        for (int i = 0; i < wreckageItems.Count; i++)
        {
            Item myItem = wreckageItems[i];
            try { myItem.ItemLateUpdate(); }
            catch { error = true; }
            try { myItem.movement.LateUpdateMovement(); }
            catch { error = true; }
            try {
                // Wreckage sprites update only when gc.serverPlayer is set and the item is on
                // camera.
                if (myItem.onCamera && gc.serverPlayer)
                {
                    myItem.objectSprite.LateUpdateObjectSprite();
                }
            } catch { error = true; }
        }
        // After any wreckage failure, the first null entry is removed from gc.wreckageList. The
        // break limits this to one removal per frame and avoids shifting the loop index. For
        // example, [a, null, b, null] becomes [a, b, null], and the remaining null can be removed
        // on a later frame that also errors.
        if (error)
        {
            try
            {
                for (int i = 0; i < wreckageItems.Count; i++)
                {
                    if (wreckageItems[i] == null)
                    {
                        wreckageItems.Remove(wreckageItems[i]);
                        break;
                    }
                }

            }
            catch { }
        }
    }

    /// <summary>
    /// Bullets and gases get their late updates, each entity under its own try.
    /// </summary>
    public void LateUpdateOther()
    {
        List<Bullet> myBullets = gc.bulletList;
        for (int i = 0; i < myBullets.Count; i++)
        {
            Bullet myBullet = myBullets[i];
            try { myBullet.LateUpdateBullet(); }
            catch { Debug.LogError("Error in LateUpdate Bullets: " + myBullet); }
        }
        List<Gas> myGases = gc.gasesList;
        for (int i = 0; i < myGases.Count; i++)
        {
            try { myGases[i].LateUpdateGas(); }
            catch
            {
                Debug.LogError("Error in LateUpdate Gases: " + myGases[i]);
            }
        }
    }

    /// <summary>
    /// Audio and the mouse cursor come first, then each local player's world-space and main GUI.
    /// Buff display, equipped slots and money slots follow only after loading is complete, and the
    /// weapon select images come last. Only the weapon select image calls are guarded by a try.
    /// </summary>
    public void LateUpdateInterface()
    {
        gc.audioHandler.AudioHandlerLateUpdate();
        gc.mouseCursorSet.LateUpdatMouseCursorSet();
        List<Agent> playerAgents = gc.playerAgentList;
        for (int i = 0; i < playerAgents.Count; i++)
        {
            Agent myAgent = playerAgents[i];
            if (myAgent.localPlayer)
            {
                myAgent.worldSpaceGUI.WorldSpaceGUILateUpdate();
                myAgent.mainGUI.MainGUILateUpdate();
                if (gc.loadComplete)
                {
                    myAgent.inventory.buffDisplay.LateUpdateBuffDisplay();
                    myAgent.inventory.buffDisplay.weaponSlot.LateUpdateEquippedItemSlot();
                    myAgent.inventory.buffDisplay.moneySlot.LateUpdateMoneySlot();
                    // The personal scrolling menu's money slot updates only while that menu is
                    // open and its slot GameObject is active.
                    if (myAgent.mainGUI.openedScrollingMenuPersonal && myAgent.mainGUI.scrollingMenuPersonalScript.moneySlot.go.activeSelf)
                        myAgent.mainGUI.scrollingMenuPersonalScript.moneySlot.LateUpdateMoneySlot();
                    // The count check guards the indices, so only the first two armor slots are
                    // updated and any beyond two are ignored.
                    int myArmorsListCount = myAgent.inventory.buffDisplay.myArmors.Count;
                    if (myArmorsListCount >= 1)
                    {
                        myAgent.inventory.buffDisplay.myArmors[0].LateUpdateEquippedItemSlot();
                    }
                    if (myArmorsListCount >= 2)
                    {
                        myAgent.inventory.buffDisplay.myArmors[1].LateUpdateEquippedItemSlot();
                    }
                    if (myAgent.inventory.buffDisplay.hasSpecialAbility)
                    {
                        myAgent.inventory.buffDisplay.specialAbilitySlot.LateUpdateEquippedItemSlot();
                    }
                }
            }
        }
        List<WeaponSelectImage> myWeaponSelectImages = gc.weaponSelectImageList;
        for (int i = 0; i < myWeaponSelectImages.Count; i++)
        {
            try
            {
                // Images whose worldSpaceGUIP object is inactive are skipped, and each image has
                // its own try.
                if (myWeaponSelectImages[i].worldSpaceGUIP.activeSelf)
                {
                    myWeaponSelectImages[i].LateUpdateWeaponSelectImage();
                }
            }
            catch { Debug.LogError("Error in LateUpdate WeaponSelectImage: " + myWeaponSelectImages[i]); }
        }
    }
}
