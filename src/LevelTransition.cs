/*
 * Tears down the current level's objects and shared state so the next level can be built on a
 * clean GameController. ChangeLevel runs in one call: it flags the transition, clears per-player
 * text queues and counters, then destroys or recycles walls, dangers, fires, agents, objects,
 * items, effects and markers, usually through the GameController lists first and then through a
 * scene-wide FindObjectsOfType sweep. After that it empties quest, spawner, level-loading, tile,
 * clock, audio, GUI, cinematic and randomness state, resets the first pathfinding graph, and
 * either returns to the main menu or creates the next player agent. DestroyStuffLate is started
 * partway through and finishes particle and fire cleanup on the following frames. DestroyAgentLate
 * holds one agent back until level generation has progressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;

/// <summary>
/// Lives on a scene object and has no fields of its own beyond the cached controller. All the state
/// it resets belongs to GameController and the components reachable from it.
/// </summary>
public class LevelTransition : MonoBehaviour
{
	/// <summary>
	/// Cached from the static GameController.gameController in Start. Every method here
	/// dereferences it, so ChangeLevel must not be called before Start has run.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Unity calls Start once before the first Update. Callers of ChangeLevel depend on this having
	/// happened, because gc is assigned nowhere else.
	/// </summary>
	private void Start()
	{
		gc = GameController.gameController;
	}

    // CHANGE LEVEL
    public void ChangeLevel()
    {
        Debug.Log("ChangeLevel");
        // MULTIPLAYER ONLY
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            // The server sends the transition RPC before any local cleanup. The clients are told
            // to change level while the host's own teardown is still running in this same call.
            gc.playerAgent.objectMult.CallRpcLevelTransition();
        }

        // Held true for the whole synchronous body and set back to false only at the very end.
        // Anything called from inside ChangeLevel that reads it therefore sees the transition in
        // progress.
        gc.levelTransitioning = true;
        // Blocks gameplay input before any object is destroyed, so player input cannot act on
        // objects that are part-way through cleanup.
        gc.playerControl.SetCantPressGameplayButtons("All", 1, 0);
        // CLEAR DYNAMIC TEXT
        try
        {
            // The whole per-player text block shares one try. If player 2 or 3 throws, for
            // example, the lines after it in the block are skipped, but ChangeLevel carries on.
            gc.playerAgent.skillBar.DynamicTextQueue.Clear();
            gc.playerAgent.skillBar.ColorQueue.Clear();
            gc.playerAgent.skillBar.skillBarDynamicText.text = "";
            // 2 PLAYER
            if (gc.coopMode || gc.fourPlayerMode)
            {
                // Player 2's skill bar is cleared in both coop and four-player mode. Players 3 and
                // 4 are cleared only in four-player mode.
                gc.playerAgent2.skillBar.DynamicTextQueue.Clear();
                gc.playerAgent2.skillBar.ColorQueue.Clear();
                gc.playerAgent2.skillBar.skillBarDynamicText.text = "";
            }
            // 4 PLAYER
            if (gc.fourPlayerMode)
            {
                gc.playerAgent3.skillBar.DynamicTextQueue.Clear();
                gc.playerAgent4.skillBar.DynamicTextQueue.Clear();
                gc.playerAgent3.skillBar.skillBarDynamicText.text = "";
                gc.playerAgent3.skillBar.ColorQueue.Clear();
                gc.playerAgent4.skillBar.ColorQueue.Clear();
                gc.playerAgent4.skillBar.skillBarDynamicText.text = "";
            }
        }
        catch { }
        // MAKE SURE ELEMENT INDEXES START AT FRESH STATE
        gc.mainGUICount = 0;
        // The GUI and object index counters restart at 0 for the new level. The playfield object
        // and agent counters instead restart at 16 (set just below).
        gc.worldSpaceGUICount = 0;
        gc.nonClickableGUICount = 0;
        // Unlike the counters around it, this one and agentCount start at 16 rather than 0.
        gc.playfieldObjectCount = 16;
        gc.agentCount = 16;
        gc.bulletCount = 0;
        gc.itemCount = 0;
        gc.noiseCount = 0;
        gc.invItemCount = 0;
        gc.objectRealCount = 0;
        gc.chestCount = 0;
        gc.spawnerCount = 0;
        gc.floorPenaltiesCount = 0;
        gc.lightRealCount = 0;

        // RESET POOLS if Using Pools
        if (gc.loadPoolsScene == true)
        {
            // With pools in use, walls are handed back through ResetPool instead of being
            // destroyed. In that case wallsList is not cleared here.
            gc.poolsScene.ResetPool();
        }
        // ELSE CLEAR ALL WALLS
        else
        {
            // Without pools, every wall GameObject is destroyed. The list is then emptied so it
            // holds no references to destroyed objects.
            for (int i = 0; i < gc.wallsList.Count; i++)
            {
                Destroy(gc.wallsList[i].gameObject);
            }
            gc.wallsList.Clear();
        }

        // CLEAR DANGERS
        while (gc.dangerList.Count > 0)
        {
            // The loop always takes the head of dangerList, and only the catch removes that head
            // here. On success, the entry has to leave dangerList inside DestroyMe for the loop to
            // move on to the next danger.
            Danger myDanger = gc.dangerList[0];
            try
            {
                myDanger.DestroyMe(false);
            }
            catch
            {
                gc.dangerList.Remove(myDanger);
            }
            // Removing from the no-collider list is a no-op when the danger was never in it,
            // because List.Remove returns false for absent items.
            gc.dangerListNoCollider.Remove(myDanger);
        }
        // BACKUP - IN CASE OF ERRORS SOMEHOW, ACTIVE DANGERS
        Danger[] allDangers = Object.FindObjectsOfType(typeof(Danger)) as Danger[];
        // The sweep searches the whole scene, so it also reaches dangers that were never listed in
        // dangerList. Any hit is logged as an error before being destroyed.
        if (allDangers.Length > 0)
        {
            Debug.LogError("Extra Dangers: " + allDangers.Length);
            for (int i = 0; i < allDangers.Length; i++)
            {
                if (allDangers[i].gameObject.activeSelf)
                {
                    allDangers[i].DestroyMe(false);
                }
            }
        }
        // Both danger lists are emptied unconditionally after the sweep, including any entries the
        // DestroyMe calls may have left behind.
        gc.dangerListNoCollider.Clear();
        gc.dangerList.Clear();

        // CLEAR FIRES
        while (gc.firesList.Count > 0)
        {
            // Unlike dangers, each fire is removed explicitly after DestroyMe, whether or not it
            // throws. This means the loop always advances, and List.Remove is harmless if
            // DestroyMe already removed it.
            Fire myFire = gc.firesList[0];
            try
            {
                myFire.DestroyMe();
            }
            catch { }
            gc.firesList.Remove(myFire);
        }
        // BACKUP - IN CASE OF ERRORS SOMEHOW, ACTIVE FIRES
        Fire[] allFires = Object.FindObjectsOfType(typeof(Fire)) as Fire[];
        if (allFires.Length > 0)
        {
            Debug.LogError("Extra Fires: " + allFires.Length);
            for (int i = 0; i < allFires.Length; i++)
            {
                if (allFires[i].gameObject.activeSelf)
                {
                    try
                    {
                        // The first sweep goes through the fire's own DestroyMe. The second sweep
                        // below skips it and destroys the GameObject directly.
                        allFires[i].DestroyMe();
                    }
                    catch { }
                }
            }
        }
        // EVEN MORE BACKUP - IN CASE OF ERRORS SOMEHOW, ACTIVE FIRES
        allFires = Object.FindObjectsOfType(typeof(Fire)) as Fire[];
        if (allFires.Length > 0)
        {
            Debug.LogError("Extra Fires 2: " + allFires.Length);
            for (int i = 0; i < allFires.Length; i++)
            {
                if (allFires[i].gameObject.activeSelf)
                {
                    // Before a stray fire is destroyed, its UID, owner, burning-target and source
                    // references are logged together on one line.
                    Debug.LogError(allFires[i] + " - " + allFires[i].UID + " - " + allFires[i].objectReal +
                                                       " - " + allFires[i].agent + " - " + allFires[i].burningObject +
                                                       " - " + allFires[i].burningObjectAgent +
                                                       " - " + allFires[i].burningObjectItem +
                                                       " - " + allFires[i].burningObjectWall +
                                                       " - " + allFires[i].burningObjectObjectReal +
                                                       " -  - " + allFires[i].sourceObject);
                    // Unity's Destroy only takes effect at the end of the frame. The fires are
                    // therefore still present for the rest of this call, and DestroyStuffLate
                    // searches for them again a frame later.
                    Destroy(allFires[i].gameObject);
                }
            }
        }

        // REMOVE AGENT PARTICLES
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            try
            {
                // Security beam particles are removed while the agents still exist. The agent
                // destruction loop that follows can then no longer reach them.
                if (gc.agentList[i].agentSecurityBeams != null)
                {
                    gc.agentList[i].agentSecurityBeams.RemoveParticles(false, false);
                }
            }
            catch
            {
                Debug.LogError("Error Removing agentSecurityBeams Particles: " + gc.agentList[i]);
            }
        }

        // CLEAN UP AGENTS - TALKTEXTS FIRST - BECAUSE THEY ARE ON THEIR OWN CANVAS
        for (int i = 0; i < gc.agentListWithBackups.Count; i++)
        {
            try
            {
                // Each part of an agent's cleanup has its own try. A failure on the talk text, for
                // example, still lets the state indicator, health bar and GameObject be handled.
                if (gc.agentListWithBackups[i].talkText != null)
                {
                    // Talk texts are handled before the agent itself because they sit on their own
                    // canvas, not under the agent. Destroying the agent alone would leave them
                    // behind.
                    gc.agentListWithBackups[i].talkText.DestroyMe();
                }
            }
            catch
            {
                Debug.LogError("Error Destroying Agent TalkText: " + gc.agentListWithBackups[i]);
            }
            // STATE INDICATORS
            try
            {
                if (gc.agentListWithBackups[i].stateIndicator != null)
                {
                    gc.agentListWithBackups[i].stateIndicator.StateIndicatorOff();
                }
            }
            catch
            {
                Debug.LogError("Error Destroying Agent StateIndicator: " + gc.agentListWithBackups[i]);
            }
            // AGENT HEALTH BAR
            try
            {
                if (gc.agentListWithBackups[i].agentHealthBar != null)
                {
                    gc.agentListWithBackups[i].agentHealthBar.DestroyMe();
                }
            }
            catch
            {
                Debug.LogError("Error Destroying AgentHealthBar: " + gc.agentListWithBackups[i]);
            }
            // AGENT
            try
            {
                // The agent GameObject is destroyed only outside multiplayer, and only when pools
                // are off or the agent is a player (isPlayer != 0). Otherwise it is left for the
                // pool reset that follows.
                if (!gc.agentPools || gc.agentListWithBackups[i].isPlayer != 0)
                {
                    // JUST DESTROY THEM IF NOT MULTIPLAYER
                    if (!gc.multiplayerMode)
                    {
                        Destroy(gc.agentListWithBackups[i].gameObject);
                    }
                }
            }
            catch
            {
                Debug.LogError("Error Destroying Agent: " + gc.agentListWithBackups[i]);
            }
        }
        // REGARDLESS OF AGENT POOL STATUS, NEED TO CHECK PLAYERS BY NAME 
        // BECAUSE BY THE TIME WE DO TRANSITION, THE PLAYER LOCATION WILL BE OUTSIDE OF POOL LIST
        if (gc.multiplayerMode)
        {
            // In multiplayer, agents were not destroyed above, so player agents are found by their
            // name containing "Playerr" and handed to ResetAgent one by one.
            Agent[] allAgents = Object.FindObjectsOfType(typeof(Agent)) as Agent[];
            for (int i = 0; i < allAgents.Length; i++)
            {
                try
                {
                    if (allAgents[i].name.Contains("Playerr"))
                    {
                        gc.poolsScene.ResetAgent(allAgents[i]);
                    }
                }
                catch
                {
                    Debug.LogError("Error Resetting " + allAgents[i]);
                }
            }
        }
        // NOW RESET POOL IF USING
        try
        {
            if (gc.agentPools)
            {
                // IF MULTIPLAYER, NEED TO RESET LOCALLY PROPERLY
                if (gc.multiplayerMode)
                {
                    // PARTIAL... JUST CAME FROM BASE -- PLAYER LIST WON'T BE READY
                    if (gc.justCameFromHomeBase)
                    {
                        // A multiplayer arrival from the home base gets the local reset instead of
                        // the full one. justCameFromHomeBase is only cleared at the very end of
                        // ChangeLevel, so it is still valid here.
                        gc.poolsScene.ResetLocalPoolAgent();
                    }
                    else if (gc.serverPlayer)
                    {
                        gc.poolsScene.ResetPoolAgent();
                    }
                    else
                    {
                        gc.poolsScene.ResetPoolAgent();
                    }
                }
                // NON MULTIPLAYER
                else
                {
                    gc.poolsScene.ResetPoolAgent();
                }
            }
        }
        catch
        {
            Debug.LogError("Error in ResetPoolAgent");
        }

        // NOW CLEAR AGENT LISTS
        gc.agentList.Clear();
        gc.agentListWithBackups.Clear();
        gc.agentDic.Clear();
        gc.agentDicWithBackups.Clear();
        gc.deadAgentList.Clear();
        gc.lastSawAgentList.Clear();
        gc.activeBrainAgentList.Clear();
        gc.activeBrainAgentListIDs.Clear();
        gc.agentFixedUpdateList.Clear();
        gc.butlerBotList.Clear();
        if (gc.agentPools == false)
        {
            // backupAgent0 is kept when agent pools are on and emptied when they are off.
            gc.backupAgent0.Clear();
        }
        // CLEAR DUMMY
        if (gc.dummyAgent != null && gc.agentPools == false)
        {
            // The dummy agent is destroyed only when agent pools are off. With pools on, it stays.
            Destroy(gc.dummyAgent.gameObject);
        }

        // BACKUP - ACTIVE AGENTS IN CASE OF MISSES
        Agent[] allAgents2 = Object.FindObjectsOfType(typeof(Agent)) as Agent[];
        if (allAgents2.Length > 0)
        {
            for (int i = 0; i < allAgents2.Length; i++)
            {
                // Players, agents with a non-zero playerColor, and the dummy are all spared. Any
                // other active agent left in the scene is treated as missed by the list-based
                // cleanup.
                if (allAgents2[i].gameObject.activeSelf == true && allAgents2[i].isPlayer == 0 &&
                    allAgents2[i].playerColor == 0 && !allAgents2[i].isDummy)
                {
                    Debug.LogError("Removing Extra Agent 1: " + allAgents2[i]);
                    try
                    {
                        // This first pass goes through Agent.DestroyMe inside a try. The second
                        // pass below uses Destroy on the GameObject for whatever is still found.
                        allAgents2[i].DestroyMe();
                    }
                    catch { }
                }
            }
        }

        // BACKUP - ACTIVE AGENTS IN CASE OF MISSES
        Agent[] allAgents3 = Object.FindObjectsOfType(typeof(Agent)) as Agent[];
        if (allAgents3.Length > 0)
        {
            for (int i = 0; i < allAgents3.Length; i++)
            {
                if (allAgents3[i].gameObject.activeSelf == true && allAgents3[i].isPlayer == 0 &&
                    allAgents3[i].playerColor == 0 && !allAgents3[i].isDummy)
                {
                    Debug.LogError("Removing Extra Agent 2: " + allAgents3[i]);
                    Destroy(allAgents3[i].gameObject);
                }
            }
        }
        // BACKUP - ACTIVE AGENTHEALTHBARS
        AgentHealthBar[] allAgentHealthBar = Object.FindObjectsOfType(typeof(AgentHealthBar)) as AgentHealthBar[];
        if (allAgentHealthBar.Length > 0)
        {
            // This first health-bar sweep logs with Debug.Log. The second sweep below logs with
            // Debug.LogError.
            Debug.Log("Extra AgentHealthBars: " + allAgentHealthBar.Length);
            for (int i = 0; i < allAgentHealthBar.Length; i++)
            {
                if (allAgentHealthBar[i].gameObject.activeSelf)
                {
                    Debug.Log("Removing Extra AgentHealthBar: " + allAgentHealthBar[i].agent);
                    try
                    {
                        allAgentHealthBar[i].DestroyMe();
                    }
                    catch { }
                }
            }
        }
        // BACKUP - ACTIVE AGENTHEALTHBARS # 2
        allAgentHealthBar = Object.FindObjectsOfType(typeof(AgentHealthBar)) as AgentHealthBar[];
        if (allAgentHealthBar.Length > 0)
        {
            Debug.LogError("Extra AgentHealthBars 2: " + allAgentHealthBar.Length);
            for (int i = 0; i < allAgentHealthBar.Length; i++)
            {
                if (allAgentHealthBar[i].gameObject.activeSelf)
                {
                    Debug.LogError("Removing Extra AgentHealthBar: " + allAgentHealthBar[i].agent);
                    Destroy(allAgentHealthBar[i].gameObject);
                }
            }
        }

        // ObjectReals
        // DESTROY ANYTHING ON THE VOLUME CLOUD SO AS TO UNCLOUD current areas
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            try
            {
                // Only objects whose objectName is exactly "SecurityCam" are asked to drop their
                // particles. They are looked up through the SecurityCam component on the same
                // GameObject.
                if (gc.objectRealList[i].objectName == "SecurityCam")
                    gc.objectRealList[i].GetComponent<SecurityCam>().RemoveAllParticles();
            }
            catch
            {
                Debug.LogError("Error Removing SecurityCam Particles : " + gc.objectRealList[i]);
            }
            try
            {
                if (gc.objectRealList[i].lightTemp != null)
                {
                    // A temporary light attached to an object is recycled here, before the object
                    // itself is destroyed in the next loop.
                    gc.objectRealList[i].lightTemp.RecycleMe();
                }
            }
            catch
            {
                Debug.LogError("Error Removing LightTemp on: " + gc.objectRealList[i]);
            }
        }

        // CLEAN UP ObjectReals - TALKTEXTS FIRST - BECAUSE THEY ARE ON THEIR OWN CANVAS
        ObjectReal thisObjectReal;
        for (int i = 0; i < gc.objectRealListWithDestroyed.Count; i++)
        {
            try
            {
                // This loop walks objectRealListWithDestroyed rather than objectRealList, so it
                // covers the wider list of objects.
                thisObjectReal = gc.objectRealListWithDestroyed[i];
                // TALK TEXT
                try
                {
                    if (thisObjectReal.talkText != null)
                    {
                        thisObjectReal.talkText.DestroyMe();
                    }
                }
                catch
                {
                    Debug.LogError("Error Destroying ObjectReal TalkText: " + thisObjectReal);
                }
                // STATE INDICATORS
                try
                {
                    if (thisObjectReal.stateIndicator != null)
                    {
                        thisObjectReal.stateIndicator.StateIndicatorOff();
                    }
                }
                catch
                {
                    Debug.LogError("Error Destroying ObjectReal StateIndicator: " + thisObjectReal);
                }

                // OBJECT REAL
                try
                {
                    // The object is destroyed when pools are off or it is flagged
                    // mustDestroyNotRecycle; otherwise it is left for the pool reset. Worked
                    // cases: with pools on and the flag off, nothing happens; with pools off and
                    // dontRecycleOrDestroy true, the object is kept unless mustDestroyNotRecycle
                    // is also set.
                    if (!gc.objectPools || thisObjectReal.mustDestroyNotRecycle)
                    {
                        // CHECK IF RECENTLY DESTROYED
                        if (thisObjectReal)
                        {
                            // DONT DESTROY OBJECTS IF THEY ARE SUPPOSED TO STAY ACTIVE AND ON THEIR OWN
                            if (thisObjectReal.dontRecycleOrDestroy == false || thisObjectReal.mustDestroyNotRecycle)
                            {
                                Destroy(gc.objectRealListWithDestroyed[i].gameObject);
                            }
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Error Destroying ObjectReal: " + thisObjectReal);
                }
            }
            catch { }
        }

        // CLEAR OBJECTREALS POOLS
        if (gc.objectPools && (gc.serverPlayer || gc.justCameFromHomeBase))
        {
            // The full object pool reset runs on the server, and also on a client that has just
            // come from the home base.
            gc.poolsScene.ResetPoolObjectReal();
        }
        // CLEAR OBJECTREALS POOLS - CLIENT ONLY
        else if (gc.objectPools && !gc.serverPlayer)
        {
            // This branch can only be reached by a client that did not come from the home base.
            // Every server case was already taken by the branch above.
            gc.poolsScene.ResetPoolObjectRealClient();
        }

        // CLEAR OBJECTREAL LISTS
        gc.objectRealListWithDestroyed.Clear();
        gc.objectRealList.Clear();
        gc.objectRealListActive.Clear();
        gc.objectRealListAnimatedSprite.Clear();
        gc.objectRealListAnimator.Clear();
        gc.objectRealListLateUpdate.Clear();
        gc.objectRealListTemp.Clear();
        gc.objectRealListUpdate.Clear();
        gc.chestList.Clear();
        gc.chestDic.Clear();
        gc.windowList.Clear();
        gc.lockdownWallList.Clear();
        // BACKUP - ObjectReals IN CASE OF MISSES
        ObjectReal[] allObjectRealsObjectReal = Object.FindObjectsOfType(typeof(ObjectReal)) as ObjectReal[];
        // Any ObjectReal still found after the pool resets that is not flagged
        // mustDestroyNotRecycle is destroyed and logged. Flagged ones were already queued for
        // destruction in the loop above.
        if (allObjectRealsObjectReal.Length > 0)
        {
            for (int i = 0; i < allObjectRealsObjectReal.Length; i++)
            {
                if (!allObjectRealsObjectReal[i].mustDestroyNotRecycle)
                {
                    Debug.LogError("Removing Extra ObjectReal: " + allObjectRealsObjectReal[i]);
                    Destroy(allObjectRealsObjectReal[i].gameObject);
                }
            }
        }

        // CLEAR ITEMS
        while (gc.itemList.Count > 0)
        {
            Item myItem = gc.itemList[0];
            try
            {
                // The item's UID entry is removed from playfieldObjectDic first, in its own try,
                // so a failure in DestroyMe does not leave the dictionary entry behind.
                gc.playfieldObjectDic.Remove(myItem.UID);
            }
            catch { }
            try
            {
                myItem.DestroyMe();
            }
            catch { }
            // An item may also sit in moneyList or weaponList. Removing it from all three lists is
            // harmless where it is absent.
            gc.itemList.Remove(myItem);
            gc.moneyList.Remove(myItem);
            gc.weaponList.Remove(myItem);
        }
        gc.itemDic.Clear();

        // CLEAR WRECKAGE
        while (gc.wreckageList.Count > 0)
        {
            Item myItem = gc.wreckageList[0];
            try
            {
                myItem.DestroyMe();
            }
            catch { }
            gc.wreckageList.Remove(myItem);
        }
        for (int i = 0; i < gc.wreckageList2.Count; i++)
        {
            // Only the first 400 entries go back to the pool, with their sprite tint reset to
            // white. For example, with 450 entries, indexes 0 to 399 are recycled and indexes 400
            // to 449 are destroyed.
            if (i < 400)
            {
                try
                {
                    gc.wreckageList2[i].GetComponent<tk2dSprite>().color = Color.white;
                    gc.wreckageList2[i].gameObject.Recycle();
                }
                catch { }
            }
            else
            {
                try
                {
                    Destroy(gc.wreckageList2[i].gameObject);
                }
                catch { }
            }
        }
        gc.wreckageList2.Clear();

        // CLEAR FACTORY ITEMS
        while (gc.factoryItemList.Count > 0)
        {
            FactoryItem myFactoryItem = gc.factoryItemList[0];
            try
            {
                // Factory items are cleaned up through the Item component on the same GameObject,
                // for both the dictionary removal and DestroyMe.
                gc.playfieldObjectDic.Remove(myFactoryItem.gameObject.GetComponent<Item>().UID);
            }
            catch { }
            try
            {
                myFactoryItem.gameObject.GetComponent<Item>().DestroyMe();
            }
            catch { }
            gc.factoryItemList.Remove(myFactoryItem);
        }

        // CLEAR FLOOR DECALS
        for (int i = 0; i < gc.floorDecalsList.Count; i++)
        {
            try
            {
                // Floor decals are stored as objects destroyed directly. After the loop, the list
                // is cleared along with extraObjectSprites.
                Destroy(gc.floorDecalsList[i]);
            }
            catch { }
        }
        gc.floorDecalsList.Clear();
        gc.extraObjectSprites.Clear();

        // CLEAN UP CONVEYOR BELTS
        while (gc.conveyorBeltList.Count > 0)
        {
            ConveyorBelt myConveyorBelt = gc.conveyorBeltList[0];
            try
            {
                myConveyorBelt.DestroyMe();
            }
            catch { }
            gc.conveyorBeltList.Remove(myConveyorBelt);
        }

        // CLEAN UP EXPLOSIONS
        while (gc.explosionList.Count > 0)
        {
            Explosion myExplosion = gc.explosionList[0];
            try
            {
                myExplosion.DestroyMe();
            }
            catch { }
            gc.explosionList.Remove(myExplosion);
        }

        // DELETE STUFF
        StartCoroutine(DestroyStuffLate());

        // CLEAN UP BULLETS
        while (gc.bulletList.Count > 0)
        {
            Bullet myBullet = gc.bulletList[0];
            try
            {
                // Bullets, gases, bombs, waters and noises all follow the same head-of-list
                // pattern. Each entry is removed explicitly after DestroyMe, so the loop advances
                // even when DestroyMe throws.
                myBullet.DestroyMe();
            }
            catch { }
            gc.bulletList.Remove(myBullet);
        }
        gc.bulletDic.Clear();

        // DESTROY GAS
        while (gc.gasesList.Count > 0)
        {
            Gas gas = gc.gasesList[0];
            try
            {
                gas.DestroyMe();
            }
            catch { }
            gc.gasesList.Remove(gas);
        }

        // DESTROY BOMBS
        while (gc.bombsFallingList.Count > 0)
        {
            BombFalling bombFalling = gc.bombsFallingList[0];
            try
            {
                bombFalling.DestroyMe();
            }
            catch { }
            gc.bombsFallingList.Remove(bombFalling);
        }

        // DESTROY WATERS
        while (gc.watersList.Count > 0)
        {
            Water water = gc.watersList[0];
            try
            {
                water.DestroyMe();
            }
            catch { }
            gc.watersList.Remove(water);
        }

        // CLEAN UP NOISE
        while (gc.noiseList.Count > 0)
        {
            Noise myNoise = gc.noiseList[0];
            try
            {
                myNoise.DestroyMe();
            }
            catch { }
            gc.noiseList.Remove(myNoise);
        }
        gc.noiseDic.Clear();

        // CLEANUP OBJECT INFOS
        for (int i = 0; i < gc.objectInfoList.Count; i++)
        {
            try
            {
                // Pass one recycles the active object infos. Pass two, below, walks
                // objectInfoListAll and prepares each info for destruction.
                gc.objectInfoList[i].Recycle<ObjectInfo>();
            }
            catch
            {
                Debug.LogError("CATCHED");
            }
        }
        for (int i = 0; i < gc.objectInfoListAll.Count; i++)
        {
            try
            {
                ObjectInfo tempObjectInfo = gc.objectInfoListAll[i];
                if (tempObjectInfo != null)
                {
                    // Each info is hidden and marked inactive before SetupForDestroy, then taken
                    // out of objectInfoList as well.
                    tempObjectInfo.canvas.enabled = false;
                    tempObjectInfo.isActive = false;
                    tempObjectInfo.fakeActive = false;
                    tempObjectInfo.SetupForDestroy();
                    gc.objectInfoList.Remove(tempObjectInfo);
                }
            }
            catch
            {
                Debug.LogError("Error Removing ObjectInfo");
            }
        }

        // CLEAN UP LIGHTS
        for (int i = 0; i < gc.lightRealsList.Count; i++)
        {
            try
            {
                // Lights named "LightRealAgent" are left alone, lights named "RogueLight" are only
                // deactivated, and every other light is destroyed. The list is then emptied in all
                // three cases.
                if (gc.lightRealsList[i].name != "LightRealAgent" &&
                    gc.lightRealsList[i].name != "RogueLight")
                {
                    Destroy(gc.lightRealsList[i].gameObject);
                }
                else if (gc.lightRealsList[i].name == "RogueLight")
                {
                    gc.lightRealsList[i].gameObject.SetActive(false);
                }
            }
            catch { }
        }
        gc.lightRealsList.Clear();

        // AMBIENT LIGHTS
        for (int i = 0; i < gc.lightRealsAmbientList.Count; i++)
        {
            try
            {
                Destroy(gc.lightRealsAmbientList[i].gameObject);
            }
            catch { }
        }
        gc.lightRealsAmbientList.Clear();

        // CLEAN DOOR TO DOOR SOUNDS
        for (int i = 0; i < gc.soundHelperList.Count; i++)
        {
            try
            {
                // Door-to-door sound helpers are recycled through their go object. Their list is
                // not cleared here.
                gc.soundHelperList[i].go.Recycle();
            }
            catch { }
        }

        // CLEAN UP MESSAGES
        for (int i = gc.statusTextList.Count - 1; i >= 0; i--)
        {
            // Walking from the end keeps the remaining indexes valid even if DestroyMe takes
            // entries out of statusTextList.
            StatusText myStatusText = gc.statusTextList[i];
            try
            {
                myStatusText.DestroyMe();
            }
            catch { }
        }

        // QUEST MARKERS
        for (int i = 0; i < gc.questMarkerList.Count; i++)
        {
            try
            {
                Destroy(gc.questMarkerList[i].gameObject);
            }
            catch { }
        }
        gc.questMarkerList.Clear();
        // SMALL QUEST MARKERS
        for (int i = 0; i < gc.questMarkerSmallList.Count; i++)
        {
            try
            {
                Destroy(gc.questMarkerSmallList[i].gameObject);
            }
            catch { }
        }
        gc.questMarkerSmallList.Clear();

        // CLEAN UP PATROL POINTS
        foreach (PatrolPoint myPatrolPoint in gc.patrolPointList)
        {
            try
            {
                Destroy(myPatrolPoint.gameObject);
            }
            catch { }
        }
        gc.patrolPointList.Clear();

        // HOLES
        foreach (var hole in gc.holeList)
        {
            try
            {
                Destroy(hole.gameObject);
            }
            catch { }
        }
        gc.holeList.Clear();

		// LEVEL CHUNKS
		for (int i = 0; i < gc.loadLevel.levelChunks.Count; i++)
		{
			try
			{
				// Level chunk objects are destroyed and their list cleared before the map chunk
				// grid is rebuilt further down.
				Destroy(gc.loadLevel.levelChunks[i].gameObject);
			}
			catch { }
		}
		gc.loadLevel.levelChunks.Clear();

		// FLOOR PENALTIES
		foreach (GameObject myFloorPenalties in gc.floorPenaltiesList)
        {
            try
            {
                Destroy(myFloorPenalties);
            }
            catch { }
        }
        gc.floorPenaltiesList.Clear();

        // OWNER PROPERTIES
        foreach (GameObject myOwnerProperty in gc.ownerPropertyList)
        {
            try
            {
                Destroy(myOwnerProperty);
            }
            catch { }
        }
        gc.ownerPropertyList.Clear();
        // REMOVE ANY PARTICLE EFFECTS
        foreach (Transform trans in gc.particleEffectsNest.transform)
        {
            try
            {
                Destroy(trans.gameObject);
            }
            catch { }
        }

        // PLAYFIELD OBJECT DIC
        foreach (KeyValuePair<int, PlayfieldObject> playfieldObjectD in gc.playfieldObjectDic)
        {
            // NEED TO CLEANUP ANY ITEMS
            PlayfieldObject myPlayfieldObject = playfieldObjectD.Value;
            if (myPlayfieldObject != null)
            {
                if (!myPlayfieldObject.dontDestroyOnLevelEnd)
                {
                    // Only entries that are not flagged dontDestroyOnLevelEnd, whose type string
                    // is "Agent", and only when agent pools are off, get a Destroy call here.
                    // Every other entry is dropped when the dictionary is cleared below.
                    if (myPlayfieldObject.playfieldObjectType == "Agent")
                    {
                        if (!gc.agentPools)
                        {
                            // Destroy is called with the PlayfieldObject component itself, not its
                            // GameObject.
                            Destroy(myPlayfieldObject);
                        }
                    }
                }
            }
        }
        gc.playfieldObjectDic.Clear();

        // PLAYER INDICATORS
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            try
            {
                // Player indicators and operating bars are destroyed while playerAgentList is
                // still filled. The list is cleared much later, at the reset of player references.
                if (gc.playerAgentList[i].playerIndicator != null)
                {
                    Destroy(gc.playerAgentList[i].playerIndicator.gameObject);
                }
            }
            catch
            {
                Debug.LogError("Error Destroying PlayerIndicator for: " + gc.playerAgentList[i]);
            }
            // OPERATING BARS
            try
            {
                if (gc.playerAgentList[i].operatingBar != null)
                {
                    Destroy(gc.playerAgentList[i].operatingBar.gameObject);
                }
            }
            catch
            {
                Debug.LogError("Error Destroying OperatingBar for: " + gc.playerAgentList[i]);
            }
        }

        // CLEANUP QUEST STUFF
        gc.quests.mainQuestList.Clear();
        gc.quests.unchangingQuestList.Clear();
        gc.quests.questItemsGiven.Clear();
        gc.quests.questRetrieveItemsGiven.Clear();
        gc.quests.levelQuestTypes.Clear();
        gc.quests.triedBigQuestChunks.Clear();
        gc.quests.settingUpQuests = false;
        gc.quests.questTriesMain = 0;
        gc.quests.numQuests = 0;
        gc.quests.floorComplete = false;
        gc.quests.secretWerewolfAssigned = false;
        gc.quests.guardTargetAssigned = false;
        gc.quests.numGuardSequence = 0;
        gc.quests.createdAssassinTargets = false;
        gc.quests.guardTargetCheck = false;
        // The quest try and total counters are both set back to 4, while numQuests and the other
        // per-level quest counters go back to 0.
        gc.quests.questTriesTotal = 4;
        gc.quests.totalQuests = 4;
        gc.quests.oneQuest = "";
        gc.quests.bigQuestObjectList.Clear();
        gc.quests.determinedIfCanHaveBigQuests = false;
        gc.quests.canHaveBigQuestsAllPlayers = false;

        // CLEANUP QUEST SHEET SCRIPT ASSIGNMENTS
        try
        {
            // Quest sheet slots have their quest reference removed, so no slot still points at a
            // quest from the level that is ending.
            for (int i = 0; i < gc.mainGUI.questSheetScript.questSlot.Length; i++)
            {
                gc.mainGUI.questSheetScript.questSlot[i].myQuest = null;
            }
        }
        catch { }

        // LEVEL FEELINGS
        gc.levelFeelingsScript.startFeeling = false;
        gc.levelFeelingsScript.awoken = false;
        try
        {
            gc.levelFeelingsScript.floorCover.color = Vector4.zero;
        }
        catch { }
        // The level-feelings script has both its coroutines and its pending Invoke calls stopped,
        // so no delayed feeling effect from this level fires in the next one.
        gc.levelFeelingsScript.StopAllCoroutines();
        gc.levelFeelingsScript.CancelInvoke();
        gc.levelFeelingsScript.giantBombsExploded = false;

        // CLEANUP SPAWNER STUFF
        gc.spawnerDic.Clear();
        gc.spawnerBasicList.Clear();
        gc.loadLevel.spawners.Clear();
        gc.loadLevel.spawnersBasic.Clear();

        // CLEANUP LOADING STUFF
        gc.loadLevel.hasSetLevelTheme = false;
        gc.loadLevel.levelSizeModifier = 0;
        // The pixel size is recomputed from the current axis. For example, a levelSizeAxis of 10
        // gives 10 * 16 * 0.64 = 102.4.
        gc.loadLevel.levelSizePixels = gc.loadLevel.levelSizeAxis * 16 * 0.64f;
        gc.loadLevel.levelSize = 0;
        gc.loadLevel.mapSizeDetermined = false;
        gc.loadLevel.curMapChunk = 0;
        gc.loadLevel.mapChunksAdded = 0;
        gc.loadLevel.chunkDx = 0;
        gc.loadLevel.chunkDy = 0;
        gc.loadLevel.chunksInLevel.Clear();
        gc.loadLevel.usedChunksThisLevel.Clear();
        gc.loadLevel.usedChunksThisLevelBasic.Clear();
        gc.loadLevel.usedChunksBeforeLevelLoad.Clear();
        gc.loadLevel.doorsMakeHard.Clear();
        // A new levelSizeAxis by levelSizeAxis grid is allocated and every cell is filled with a
        // fresh MapChunk. Code that indexes mapChunkArray never meets a null cell after this
        // point.
        gc.loadLevel.mapChunkArray = new MapChunk[gc.loadLevel.levelSizeAxis, gc.loadLevel.levelSizeAxis];
        for (int i = 0; i < gc.loadLevel.levelSizeAxis; i++)
        {
            for (int t = 0; t < gc.loadLevel.levelSizeAxis; t++)
            {
                gc.loadLevel.mapChunkArray[i, t] = new MapChunk();
            }
        }
        gc.loadLevel.staticChunk = null;
        gc.loadLevel.levelNorth = 5;
        gc.loadLevel.levelSouth = 5;
        gc.loadLevel.levelEast = 5;
        gc.loadLevel.levelWest = 5;
        gc.loadLevel.totalAISpeedOffset = 0;
        gc.loadLevel.curAIOffsetGroup = 0;
        // Six AI offset groups, indexes 0 to 5, are cleared. Each clear is wrapped in try, so a
        // missing or null group does not stop the others.
        for (int i = 0; i < 6; i++)
        {
            try
            {
                gc.loadLevel.AIOffsetGroups[i].Clear();
            }
            catch { }
        }
        if (!gc.serverPlayer)
        {
            // Only clients set this flag, and it is set on every transition they go through.
            gc.loadLevel.passedFirstLevelClient = true;
        }
        gc.loadLevel.spawnFromPreviousLevel = false;
        gc.loadLevel.creatingMultPlayerAgent = false;
        gc.loadLevel.recentlyStartedLevel = false;
        gc.loadLevel.readyForSetupMore2 = false;
        gc.loadLevel.startedLoadStuff2 = false;
        gc.loadLevel.startedSetupMore = false;
        gc.loadLevel.startedSetupMore3 = false;
        gc.loadLevel.startedSetupMore4 = false;
        gc.loadLevel.setupInitialWalls = false;
        gc.loadLevel.placedDeportationCenter = false;
        gc.loadLevel.placedConfiscationCenter = false;
        gc.loadLevel.placedMayorOffice = false;
        gc.loadLevel.placedMayorHouse = false;
        gc.loadLevel.placedPodiumPark = false;
        gc.loadLevel.oneOfEachList.Clear();
        gc.loadLevel.settingNewLightingRenderer = false;
        gc.loadLevel.squareMap = false;
        gc.loadLevel.hasLakes = false;
        gc.loadLevel.hasLockdownWalls = false;
        gc.loadLevel.hasFlameGrates = false;
        gc.loadLevel.hasTracks = false;
        gc.loadLevel.quickGame = false;
        gc.loadLevel.continueGame = false;
        gc.loadLevel.switchingLevel = false;
        gc.loadLevel.switchLevelMessage = "";
        gc.loadLevel.restartingGame = false;
        gc.loadLevel.didComeFromElevator = false;
        gc.loadLevel.replaceCopWithGangbanger = false;
        gc.loadLevel.allChunksFilled = false;
        gc.loadLevel.setSecretWerewolf = false;
        gc.loadLevel.setArsonist = false;
        gc.loadLevel.shapeshifterSpawned = false;
        gc.loadLevel.levelContainsMayor = false;
        gc.loadLevel.setLevelContainsMayor = false;
        gc.loadLevel.waitingForCompletedRebuildChangedObjectsOverTime = false;
        gc.loadLevel.mustInvalidateSave = false;
        gc.loadLevel.mustDepleteContinue = false;
        gc.loadLevel.dontUseOnlyChunkPackChunks = false;
        try
        {
            // Stopping a coroutine that loadLevel started requires calling StopCoroutine on
            // loadLevel itself, which is why loadLevel is the receiver here. The try covers the
            // case where no coroutine was stored.
            gc.loadLevel.StopCoroutine(gc.loadLevel.AIOffsetGroupsCoroutine);
        }
        catch { }

        // CLEANUP TILE INFO
        gc.tileInfo.tileArray = new TileData[gc.loadLevel.levelSizeAxis * 16, gc.loadLevel.levelSizeAxis * 16];
        if (gc.streamingWorld)
        {
            // In a streaming world, the wall tilemap reference is pointed back at the original
            // tilemap before the clearing loop, so the loop clears that tilemap.
            gc.tileInfo.tilemapWalls = gc.tileInfo.tilemapWallsOriginal;
        }
        // Every cell of the grid is written with -1 on wall layer 0, wall-top layers 0 to 9, the
        // four floor maps, and the liquid, shadow, outside and overlay maps.
        for (int i = 0; i < (gc.loadLevel.levelSizeAxis * 16); i++)
        {
            for (int t = 0; t < (gc.loadLevel.levelSizeAxis * 16); t++)
            {
                gc.tileInfo.tileArray[i, t] = new TileData();
                // CLEAR THE TILEMAP 
                gc.tileInfo.tilemapWalls.SetTile(i, t, 0, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 0, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 1, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 2, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 3, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 4, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 5, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 6, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 7, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 8, -1);
                gc.tileInfo.tilemapWallTops.SetTile(i, t, 9, -1);
                // FLOORS
                gc.tileInfo.tilemapFloors.SetTile(i, t, 0, -1);
                gc.tileInfo.tilemapFloors2.SetTile(i, t, 0, -1);
                gc.tileInfo.tilemapFloors3.SetTile(i, t, 0, -1);
                gc.tileInfo.tilemapFloors4.SetTile(i, t, 0, -1);

                // LIQUID
                gc.tileInfo.tilemapLiquid.SetTile(i, t, 0, -1);
                // SHADOWS
                gc.tileInfo.tilemapShadows.SetTile(i, t, 0, -1);
                // OUTSIDES
                gc.tileInfo.tilemapOutsideE.SetTile(i, t, 0, -1);
                gc.tileInfo.tilemapOutsideW.SetTile(i, t, 0, -1);

                // OVERLAYS
                gc.tileInfo.tilemapOverlays.SetTile(i, t, 0, -1);
            }
        }
        // The multiplayer fail-safe coroutines are stopped here, together with the tile state
        // reset.
        gc.multFailSafes.StopAllCoroutines();
        gc.tileInfo.wallsDirtied = false;
        gc.tileInfo.numWallsDirtied = 0;
        gc.tileInfo.prisonsBroken.Clear();
        gc.tileInfo.destroyedWalls.Clear();
        gc.tileInfo.lakeTiles.Clear();
        gc.tileInfo.lakeLightLocations.Clear();
        gc.tileInfo.changedLakeColor.Clear();
        gc.tileInfo.changedLakeColorTiles.Clear();
        gc.tileInfo.oilTiles.Clear();
        gc.tileInfo.waterTiles.Clear();
        gc.tileInfo.oozeTiles.Clear();
        gc.tileInfo.oozeEdges.Clear();
        gc.tileInfo.doorPositions.Clear();
        gc.tileInfo.windowPositionsEW.Clear();
        gc.tileInfo.windowPositionsNS.Clear();
        gc.tileInfo.simpleObjects.Clear();
        gc.tileInfo.simpleObjectPositions.Clear();
        gc.tileInfo.doorLightObstacles.Clear();
        gc.tileInfo.conveyorBeltList.Clear();
        gc.tileInfo.minimapUpdates.Clear();
        gc.tileInfo.lightsOffList.Clear();
        gc.tileInfo.lockdownZones.Clear();
        gc.tileInfo.conveyorBeltPosition = 0;
        gc.tileInfo.justSetWallTop = false;
        gc.tileInfo.endOfFrameBuild = false;
        gc.tileInfo.endOfFrameSetupTiles.Clear();
        gc.tileInfo.justSettingUpWindow = false;
        gc.tileInfo.cantRegen = false;
        gc.tileInfo.lakeN = 0;
        gc.tileInfo.lakeS = 0;
        gc.tileInfo.lakeE = 0;
        gc.tileInfo.lakeW = 0;
        gc.tileInfo.lakeNTile = 0;
        gc.tileInfo.lakeSTile = 0;
        gc.tileInfo.lakeETile = 0;
        gc.tileInfo.lakeWTile = 0;
        gc.tileInfo.oozeMinimapCount = 0;
        gc.tileInfo.origX = 0;
        gc.tileInfo.origY = 0;

        // CLEAN UP CLOCK
        gc.clock.clockText.text = "";
        gc.clock.timeLeft = 0f;
        gc.clock.prevMinutes = "";
        gc.clock.prevSeconds = "";
        gc.clock.flashing = false;
        gc.clock.reachedZero = false;
        gc.clock.countingDown = false;
        gc.clock.startFindServerAgent = false;
        gc.clock.clockFlashing = false;
        // The clock is reactivated and its text and flags are blanked. Its coroutines are then
        // stopped, so the next level starts it with no countdown running.
        gc.clock.gameObject.SetActive(true);
        gc.clock.StopAllCoroutines();

        // CLEAN UP LEVEL COMPLETE
        gc.timer.timeTakenLevel = 0f;
        gc.timer.reachedTimeLimit = false;

        // CLEAN UP AUDIO STUFF
        if (gc.audioHandler.musicFadeCoroutine != null)
        {
            // The music player is stopped only when a fade was in progress. Without a fade, the
            // current music is left playing.
            gc.audioHandler.StopCoroutine(gc.audioHandler.musicFadeCoroutine);
            gc.musicPlayer.Stop();
        }
        if (gc.audioHandler.musicFadeInCoroutine != null)
        {
            gc.audioHandler.StopCoroutine(gc.audioHandler.musicFadeInCoroutine);
            gc.musicPlayer.Stop();
        }
        gc.audioHandler.fadeOutMusic = 0;
        gc.audioHandler.fadeInMusic = 0;
        gc.audioHandler.soundsPlaying.Clear();
        gc.audioHandler.soundsPlayingRecently.Clear();
        gc.audioHandler.preventPlaying.Clear();

        // STOP ANY QUEST COROUTINES
        for (int i = 0; i < gc.quests.questCoroutineList.Count; i++)
        {
            try
            {
                // StopCoroutine is called on this component. Each call is wrapped in try, and the
                // list is cleared afterwards.
                StopCoroutine(gc.quests.questCoroutineList[i]);
            }
            catch { }
        }
        gc.quests.questCoroutineList.Clear();

        // HIDE MAINGUI AGAIN
        if (gc.awakenedObjects)
        {
            gc.mainGUI.HideEverything();
            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.mainGUI2.HideEverything();
            }
            if (gc.fourPlayerMode)
            {
                gc.mainGUI3.HideEverything();
                gc.mainGUI4.HideEverything();
            }
            gc.worldSpaceGUI.HideEverything();

            gc.mainGUI.HideStatsScreen();
            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.mainGUI2.HideStatsScreen();
            }
            if (gc.fourPlayerMode)
            {
                gc.mainGUI3.HideStatsScreen();
                gc.mainGUI4.HideStatsScreen();
            }
            gc.mainGUI.overInterface = false;
            gc.worldSpaceGUI.overInterface = false;
            gc.worldSpaceGUI.didSetStartingInfoRevert = false;
            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.mainGUI2.overInterface = false;
                gc.worldSpaceGUI2.overInterface = false;
                gc.worldSpaceGUI2.didSetStartingInfoRevert = false;
            }
            if (gc.fourPlayerMode)
            {
                gc.mainGUI3.overInterface = false;
                gc.mainGUI4.overInterface = false;
                gc.worldSpaceGUI3.overInterface = false;
                gc.worldSpaceGUI4.overInterface = false;
                gc.worldSpaceGUI3.didSetStartingInfoRevert = false;
                gc.worldSpaceGUI4.didSetStartingInfoRevert = false;
            }

            // REMOVE ITEM INSTRUCTIONS
            if (gc.mainGUI.invInterface != null)
            {
                // The overSlot flag is reset on every inventory slot of each active player's GUI,
                // so no hover state carries over into the next level.
                foreach (InvSlot invSlot in gc.mainGUI.invInterface.Slots)
                {
                    invSlot.overSlot = false;
                }
            }
            if (gc.coopMode || gc.fourPlayerMode)
            {
                if (gc.mainGUI2.invInterface != null)
                {
                    foreach (InvSlot invSlot in gc.mainGUI2.invInterface.Slots)
                    {
                        invSlot.overSlot = false;
                    }
                }
            }
            if (gc.fourPlayerMode)
            {
                if (gc.mainGUI3.invInterface != null)
                {
                    foreach (InvSlot invSlot in gc.mainGUI3.invInterface.Slots)
                    {
                        invSlot.overSlot = false;
                    }
                }
                if (gc.mainGUI4.invInterface != null)
                {
                    foreach (InvSlot invSlot in gc.mainGUI4.invInterface.Slots)
                    {
                        invSlot.overSlot = false;
                    }
                }
            }

            // REMOVE ARMOR BUFFS
            try
            {
                // The armor, head-armor and special-ability buff displays are each removed in
                // their own try. A missing display for one of them does not skip the other two.
                gc.playerAgent.inventory.buffDisplay.RemoveArmor("Armor");
            }
            catch { }
            try
            {
                gc.playerAgent.inventory.buffDisplay.RemoveArmor("ArmorHead");
            }
            catch { }
            try
            {
                gc.playerAgent.inventory.buffDisplay.RemoveSpecialAbility();
            }
            catch { }
            if (gc.coopMode || gc.fourPlayerMode)
            {
                try
                {
                    gc.playerAgent2.inventory.buffDisplay.RemoveArmor("Armor");
                }
                catch { }
                try
                {
                    gc.playerAgent2.inventory.buffDisplay.RemoveArmor("ArmorHead");
                }
                catch { }
                try
                {
                    gc.playerAgent2.inventory.buffDisplay.RemoveSpecialAbility();
                }
                catch { }
            }
            if (gc.fourPlayerMode)
            {
                try
                {
                    gc.playerAgent3.inventory.buffDisplay.RemoveArmor("Armor");
                }
                catch { }
                try
                {
                    gc.playerAgent3.inventory.buffDisplay.RemoveArmor("ArmorHead");
                }
                catch { }
                try
                {
                    gc.playerAgent3.inventory.buffDisplay.RemoveSpecialAbility();
                }
                catch { }
                try
                {
                    gc.playerAgent4.inventory.buffDisplay.RemoveArmor("Armor");
                }
                catch { }
                try
                {
                    gc.playerAgent4.inventory.buffDisplay.RemoveArmor("ArmorHead");
                }
                catch { }
                try
                {
                    gc.playerAgent4.inventory.buffDisplay.RemoveSpecialAbility();
                }
                catch { }
            }

            // MINIMAP
            gc.minimap.startingChunk.gameObject.SetActive(false);
            gc.minimapBig.startingChunk.gameObject.SetActive(false);
            gc.minimap.endingChunk.gameObject.SetActive(false);
            gc.minimapBig.endingChunk.gameObject.SetActive(false);
            // The start and end chunk markers are hidden and the player markers shown, with
            // markers 2 to 4 shown only in the matching coop or four-player mode.
            gc.minimap.playerMarker.gameObject.SetActive(true);
            gc.minimapBig.playerMarker.gameObject.SetActive(true);
            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.minimap.playerMarker2.gameObject.SetActive(true);
                gc.minimapBig.playerMarker2.gameObject.SetActive(true);
            }
            if (gc.fourPlayerMode)
            {
                gc.minimap.playerMarker3.gameObject.SetActive(true);
                gc.minimapBig.playerMarker3.gameObject.SetActive(true);
                gc.minimap.playerMarker4.gameObject.SetActive(true);
                gc.minimapBig.playerMarker4.gameObject.SetActive(true);
            }
            gc.startingPoint = null;
            gc.exitPoint = null;
            gc.minimap.StopAllCoroutines();
            gc.minimapBig.StopAllCoroutines();

            // REMOVE INFO BOX
            gc.mainGUI.questNotification.messageOnScreen = false;
            gc.mainGUI.questNotification.showedFloorComplete = false;
            gc.mainGUI.questNotification.deathAnimationComplete = false;
            gc.mainGUI.questNotification.deathSequenceBegan = false;
            gc.mainGUI.questNotification.gameIsOver = false;
            gc.mainGUI.questNotification.continues = 0;
            gc.mainGUI.questNotification.showedLevelStart = false;
            gc.mainGUI.questNotification.showingLevelFeeling = false;
            gc.mainGUI.questNotification.canStopAnim = false;
            gc.mainGUI.questNotification.showingWinMessage = false;
            gc.mainGUI.questNotification.showingBigQuestCompleteMessage = false;
            gc.mainGUI.questNotification.showedBigQuestCompleteMessage = false;
            gc.mainGUI.questNotification.showingSoon = false;
            gc.mainGUI.questNotification.AnimationCompleted();
            gc.mainGUI.questNotification.StopAllCoroutines();
            // GameObject.Find only returns active objects. An active
            // "QuestNotificationInFrontHolder" must exist at this point, or .transform on the null
            // result throws and ChangeLevel stops here.
            gc.mainGUI.questNotification.transform.SetParent(GameObject.Find("QuestNotificationInFrontHolder").transform);
            gc.mainGUI.questNotification.setContinues = -99;

            // FIX FADER
            gc.mainGUI.fader2.GetComponent<Animator>().enabled = false;
            gc.mainGUI.fader2.GetComponent<CanvasGroup>().alpha = 0;
            gc.mainGUI.fader2.GetComponent<Image>().color = new Color32(0, 0, 0, 255);

            // CLEANUP STATS SCREEN
            gc.mainGUI.statsScreenScript.RevertValues();
            // CLEANUP LOADOUTS SCREEN
            gc.mainGUI.scrollingMenuScript.hasSetupLoadouts = false;
            gc.mainGUI.scrollingMenuScript.twitchCountdownOn = false;
            gc.mainGUI.scrollingMenuScript.twitchCountdownWasOn = false;
            // 2 PLAYER
            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.mainGUI2.statsScreenScript.RevertValues();
                // CLEANUP LOADOUTS SCREEN
                gc.mainGUI2.scrollingMenuScript.hasSetupLoadouts = false;
                gc.mainGUI2.scrollingMenuScript.twitchCountdownOn = false;
                gc.mainGUI2.scrollingMenuScript.twitchCountdownWasOn = false;
            }
            // 3 and 4 PLAYER
            if (gc.fourPlayerMode)
            {
                gc.mainGUI3.statsScreenScript.RevertValues();
                gc.mainGUI4.statsScreenScript.RevertValues();
                // CLEANUP LOADOUTS SCREEN
                gc.mainGUI.scrollingMenuPersonalScript.hasSetupLoadouts = false;
                gc.mainGUI2.scrollingMenuPersonalScript.hasSetupLoadouts = false;
                gc.mainGUI3.scrollingMenuPersonalScript.hasSetupLoadouts = false;
                gc.mainGUI4.scrollingMenuPersonalScript.hasSetupLoadouts = false;
                gc.mainGUI.scrollingMenuPersonalScript.twitchCountdownOn = false;
                gc.mainGUI2.scrollingMenuPersonalScript.twitchCountdownOn = false;
                gc.mainGUI3.scrollingMenuPersonalScript.twitchCountdownOn = false;
                gc.mainGUI4.scrollingMenuPersonalScript.twitchCountdownOn = false;
                gc.mainGUI.scrollingMenuPersonalScript.twitchCountdownWasOn = false;
                gc.mainGUI2.scrollingMenuPersonalScript.twitchCountdownWasOn = false;
                gc.mainGUI3.scrollingMenuPersonalScript.twitchCountdownWasOn = false;
                gc.mainGUI4.scrollingMenuPersonalScript.twitchCountdownWasOn = false;
            }

            // HIDE STARTING INFO
            if (gc.worldSpaceGUI.startingInfo != null)
            {
                // Both starting info objects are hidden together, but only the first one is
                // checked for null.
                gc.worldSpaceGUI.startingInfo.gameObject.SetActive(false);
                gc.worldSpaceGUI.startingInfo2.gameObject.SetActive(false);
            }
            // CLEAN UP DEMO
            gc.menuGUI.endedGame = false;
            gc.menuGUI.demoOver = false;
            gc.menuGUI.firstStartup = false;
            gc.menuGUI.startingGame = false;
            gc.menuGUI.canResumeSavedGame = false;
            gc.menuGUI.canResumeSavedMultGame = false;
            gc.menuGUI.onFirstUserSelect = false;
        }
        // IF CINEMATIC - CLEANUP
        if (gc.cinematic == true)
        {
            // The dialogue box is hidden and the interface is shown again before EndCinematic
            // runs.
            gc.mainGUI.HideDialogueBox();
            gc.cinematics.ShowInterface();
            gc.cinematics.EndCinematic();
            // A press a notification took (and marked) during the cinematic was never released while the
            // input was off: without this it would eat the next level's first press.
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                // Only local players have the flag reset, through each player's own mainGUI
                // inventory interface.
                if (gc.playerAgentList[i].localPlayer)
                {
                    gc.playerAgentList[i].mainGUI.invInterface.justPressedInteract = false;
                }
            }
        }
        // STOP TUTORIAL COROUTINES TO AVOID LOCATION ERRORS
        if (gc.tutorial.enabled == true)
        {
            // Tutorial coroutines are stopped here, before playerAgent is set to null further
            // down. The cursor check just below still reads gc.playerAgent.
            gc.tutorial.StopAllCoroutines();
            gc.SetVersionText();
            try
            {
                gc.mainGUI.HideDialogueBox();
            }
            catch { }
            // MAKE SURE CURSOR IS HIDDEN
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                // The cursor is made visible when the first player uses a keyboard, and hideCursor
                // is cleared in every case.
                gc.SetCursorVisible(true);
            }
            gc.hideCursor = false;
        }
        // STOP ENDING COROUTINES TO AVOID LOCATION ERRORS
        if (gc.ending.enabled)
        {
            gc.ending.StopAllCoroutines();
            try
            {
                gc.mainGUI.HideDialogueBox();
            }
            catch { }
        }

        // FIX CINEMATICS
        gc.cinematics.cinematicPart = 0;
        gc.cinematics.cinematicPlayer = null;
        gc.cinematics.currentCinematic = "";
        gc.cinematics.canSkip = false;
        // MAKE SURE NOT IN CINEMATICS
        gc.ending.enabled = false;
        gc.ending.endingState = 0;
        gc.tutorial.enabled = false;
        gc.ending.badEnding = false;

        // REVERT ALL STATIC CHUNK STUFF
        if (gc.streamingWorld == true)
        {
            // The streaming world controller reverts its variables only when a streaming world is
            // in use.
            gc.streamingWorldController.RevertAllVars();
        }

        // STOP SPAWNING WORLD
        gc.spawnerMain.StopAllCoroutines();

        // RESET RANDOMNESS STUFF
        gc.rnd.loadedRandomness = false;
        gc.rnd.loadedRandomnessEarly = false;
        gc.rnd.setupRandomness = false;
        // The random list tables are replaced with new dictionaries instead of being cleared, so
        // any reference to the old tables elsewhere keeps its old contents.
        gc.rnd.randomListTable = new Dictionary<string, RandomList>();
        gc.rnd.randomListTableStatic = new Dictionary<string, RandomList>();
        gc.rnd.dontAddToStatic = false;

        //////////////////
        // RESET STUFF
        if (gc.menuGUI.titleScreen)
        {
            gc.cameraScript.ChangeLayersBack();
            gc.cameraScript.ChangeInterfaceSizes();
        }
        gc.noCameraSwitch = false;
        gc.secondaryTimeScale = -1f;
        // The player references are cleared only after every per-player cleanup above has used
        // them. Code that runs later in this method must not read them.
        gc.playerAgent = null;
        gc.playerAgent2 = null;
        gc.playerAgent3 = null;
        gc.playerAgent4 = null;
        gc.playerAgentList.Clear();

        // CLEAR PATHFINDING GRAPH STUFF FOR PERMANENT INFO
        AstarPath.active.graphs[0].GetNodes(delegate (GraphNode node) {
            node.Tag = 0;
            node.Penalty = 0;
            node.Walkable = true;
            return true;
        });

        //////////////////
        // LEVEL LOADS
        ///////////////////
        gc.StopAllCoroutines();
        // A forced collection and an unused-asset unload follow the list clears, so the objects
        // those lists referenced can be freed. The unload is started but not waited for.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        Debug.Log("------- LEVEL TRANSITION -------");
        gc.loadComplete = false;
        gc.loadCompleteEarly = false;
        gc.loadCompleteReally = false;
        gc.gameEventsStarted = false;
        gc.levelEnded = false;
        gc.finishedLevel = false;
        gc.finishedLevelPlayer = null;
        gc.finishedCustomCampaign = false;
        gc.timeSinceLoad = 0;
        gc.clientLevelChange = false;
        // In debug mode, a non-empty originalLevelFeeling is restored. In every other case, the
        // level feeling is cleared to an empty string.
        if (gc.debugMode && gc.originalLevelFeeling != "" && gc.originalLevelFeeling != null)
        {
            gc.levelFeeling = gc.originalLevelFeeling;
        }
        else
        {
            gc.levelFeeling = "";
        }
        // 3D SOUND CLEANUPS
        gc.waitingForHostToSelect = false;
        gc.justFinishedTutorial = false;
        gc.tutorialSeeDoctor = false;
        gc.clientControlling = false;
        gc.hideCursor = false;
        gc.levelHasGlassWall = false;
        gc.lockdown = false;
        gc.policeLockdown = false;
        gc.wanderersNeedRepath = false;
        gc.justEndedLockdown = false;
		gc.stopThreeDSounds = false;
        gc.didWaitForRealStart = false;

        // REVERT LAYERS
        if (gc.cameraContainer.activeSelf)
            gc.cameraScript.ChangeLayers(false);
        if (gc.cameraContainerS1.activeSelf)
            gc.cameraScriptS1.ChangeLayers(false);
        if (gc.cameraContainerS2.activeSelf)
            gc.cameraScriptS2.ChangeLayers(false);
        if (gc.cameraContainerS3.activeSelf)
            gc.cameraScriptS3.ChangeLayers(false);
        if (gc.cameraContainerS4.activeSelf)
            gc.cameraScriptS4.ChangeLayers(false);

        // RESET UI AND CAMERAS IF GOING BACK TO MAIN SCENE
        if (gc.menuGUI.titleScreen)
        {
            // At the title screen, the game returns to the main menu. Otherwise the next level is
            // started: the player agent is created, WaitForRealStart begins on this component, and
            // in multiplayer the network manager starts the new level, with the server adding the
            // players.
            gc.ReturnToMainMenu();
        }
        else
        {
            // RESET PROTIP DEFAULTS
            gc.proTip.loadAmount = 1;
            // The load amount is set to 1 and then raised once through IncreaseLoadAmount.
            gc.proTip.IncreaseLoadAmount();
            // CREATE AGENT - FOR SOME REASON NEED TO DO THIS HERE AS WELL, SOMETHING TO DO WITH THE PLAYER OBJECT
            gc.CreateMainPlayerAgent();
            StartCoroutine(gc.WaitForRealStart());
            if (gc.multiplayerMode)
            {
                gc.networkManagerB.StartNewLevel();
                if (gc.serverPlayer)
                {
                    gc.networkManagerB.AddPlayersNewLevel();
                }
            }
        }
        // These three flags are updated last. justCameFromHomeBase had to stay set through the
        // pool resets above, and levelJustTransitioned is turned back off by DestroyStuffLate one
        // frame later.
        gc.justCameFromHomeBase = false;
        gc.levelTransitioning = false;
        gc.levelJustTransitioned = true;
    }

    /// <summary>
    /// This coroutine is started by ChangeLevel and runs across two frame boundaries. The first
    /// yield lets the Destroy calls queued by ChangeLevel take effect; the second gives this
    /// coroutine's own particle Destroy calls a frame before the last fire sweep.
    /// </summary>
    IEnumerator DestroyStuffLate()
    {
        yield return null;
        // The flag set at the end of ChangeLevel is cleared here, so it stays true for exactly one
        // frame after the transition.
        gc.levelJustTransitioned = false;
        // CLEAN UP ParticleEffects
        for (int i = 0; i < gc.particleEffectsList.Count; i++)
        {
            try
            {
                Debug.LogError("Destroying Particle 0: " + gc.particleEffectsList[i]);
                Destroy(gc.particleEffectsList[i].gameObject);
            }
            catch { }
        }
        gc.particleEffectsList.Clear();
        // BACKUP - IN CASE OF ERRORS SOMEHOW, ACTIVE ParticleEffects
        ParticleEffect[] allParticleEffects = Object.FindObjectsOfType(typeof(ParticleEffect)) as ParticleEffect[];
        if (allParticleEffects.Length > 0)
        {
            Debug.LogError("Extra Particles: " + allParticleEffects.Length);
            for (int i = 0; i < allParticleEffects.Length; i++)
            {
                if (allParticleEffects[i].gameObject.activeSelf)
                {
                    Debug.LogError("Destroying Particle 1: " + allParticleEffects[i]);
                    try
                    {
                        // The first particle sweep recycles active particle effects. The second
                        // sweep destroys anything still found, without checking activeSelf.
                        allParticleEffects[i].gameObject.Recycle();
                    }
                    catch { }
                }
            }
        }
        // EVEN MORE BACKUP - IN CASE OF ERRORS SOMEHOW, ACTIVE ParticleEffects
        allParticleEffects = Object.FindObjectsOfType(typeof(ParticleEffect)) as ParticleEffect[];
        if (allParticleEffects.Length > 0)
        {
            Debug.LogError("Extra Particles 2: " + allParticleEffects.Length);
            for (int i = 0; i < allParticleEffects.Length; i++)
            {
                Debug.LogError("Destroying Particle 2: " + allParticleEffects[i]);
                try
                {
                    Destroy(allParticleEffects[i].gameObject);
                }
                catch { }
            }
        }
        // REMOVE ANY PARTICLE EFFECTS
        foreach (Transform trans in gc.particleEffectsNest.transform)
        {
            // This is a second pass over the nest's children, one frame after ChangeLevel queued
            // its own pass over them.
            Debug.LogError("Destroying Particle 2: " + trans);
            try
            {
                Destroy(trans.gameObject);
            }
            catch { }
        }

        // Yields once more, so the Destroy calls made above take effect before the final fire
        // sweep.
        yield return null;

        // BACKUP - IN CASE OF ERRORS SOMEHOW, ACTIVE FIRES
        Fire[] allFires = Object.FindObjectsOfType(typeof(Fire)) as Fire[];
        if (allFires.Length > 0)
        {
            // This is the third fire check overall, after the two made in ChangeLevel. Any fire
            // found here is logged with its references and its GameObject is destroyed.
            Debug.LogError("Extra Fires 3: " + allFires.Length);
            for (int i = 0; i < allFires.Length; i++)
            {
                if (allFires[i].gameObject.activeSelf)
                {
                    Debug.LogError(allFires[i] + " - " + allFires[i].UID + " - " + allFires[i].objectReal +
                                                       " - " + allFires[i].agent + " - " + allFires[i].burningObject +
                                                       " - " + allFires[i].burningObjectAgent +
                                                       " - " + allFires[i].burningObjectItem +
                                                       " - " + allFires[i].burningObjectWall +
                                                       " - " + allFires[i].burningObjectObjectReal +
                                                       " -  - " + allFires[i].sourceObject);
                    Destroy(allFires[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Holds one agent alive until level generation has progressed far enough, then destroys its
    /// GameObject.
    /// </summary>
    IEnumerator DestroyAgentLate(Agent myAgent)
    {
        yield return null;

        // MAKE SURE LEVEL GEN IS OVER
        int myCycles = 0;
        // A server waits for loadLevel.startedSetupMore and a client waits for gameEventsStarted,
        // yielding one frame per check. ChangeLevel resets both flags to false, so after a
        // transition the wait lasts until the new level reaches that point.
        while ((gc.serverPlayer && !gc.loadLevel.startedSetupMore) || (!gc.serverPlayer && !gc.gameEventsStarted))
        {
            myCycles++;
            yield return null;
        }
        // The number of frames waited is logged as an error on every call, including when the
        // count is 0.
        Debug.LogError("CYCLES: " + myCycles);
        // DESTROY JUST THIS AGENT
        if (myAgent != null)
        {
            Destroy(myAgent.gameObject);
        }
    }
}
