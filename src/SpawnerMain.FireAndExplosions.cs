/*
 * Creates pooled explosion, fire, gas, falling-bomb and item objects on the playfield, fills in
 * their owner, chunk and network fields, and places the pathfinding and danger markers that make
 * AI agents react to them. Every family has short overloads that pass default values to one full
 * method that does the work. Fire and gas are built only on the server or when the caller forces a
 * local spawn; other clients send a request through the player's objectMult instead. Fires are
 * checked against existing fires and fireproof targets before spawning, then get an AI danger
 * chosen by what is burning, at most one chunk-wide danger per chunk, and a server network spawn.
 * ChangeOilFirePathing applies queued oil-fire graph updates in one batch after a one-second wait.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Rewired;

public partial class SpawnerMain : MonoBehaviour
{
    //SPAWN METHODS -----------------------------------------------------
    //SPAWNS AN EXPLOSION PREFAB, SETUP FOR THE SPECIFIED EXPLOSION TYPE
    public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType)
    {
        // Each short overload forwards to the nine-argument version with explosionNetID -1, the
        // flags false and no owner or real source, filling only what the caller gives.
        return SpawnExplosion(sourceObject, explosionPos, explosionType, false, -1, false, false, null, null);
    }
    public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool immediateHit)
    {
        return SpawnExplosion(sourceObject, explosionPos, explosionType, immediateHit, -1, false, false, null, null);
    }
    public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool immediateHit, bool hitMultPlayer)
    {
        return SpawnExplosion(sourceObject, explosionPos, explosionType, immediateHit, -1, hitMultPlayer, false, null, null);
    }
    public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool immediateHit, int explosionNetID, bool hitMultPlayer)
    {
        return SpawnExplosion(sourceObject, explosionPos, explosionType, immediateHit, explosionNetID, hitMultPlayer, false, null, null);
    }
    public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool immediateHit, int explosionNetID, bool hitMultPlayer, bool mustSpawnOnClients)
    {
        return SpawnExplosion(sourceObject, explosionPos, explosionType, immediateHit, explosionNetID, hitMultPlayer, mustSpawnOnClients, null, null);
    }
    public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool immediateHit, int explosionNetID, bool hitMultPlayer, bool mustSpawnOnClients, Agent explosionOwner)
    {
        return SpawnExplosion(sourceObject, explosionPos, explosionType, immediateHit, explosionNetID, hitMultPlayer, mustSpawnOnClients, explosionOwner, null);
    }
    public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool immediateHit, int explosionNetID, bool hitMultPlayer, bool mustSpawnOnClients, Agent explosionOwner, PlayfieldObject realSource)
    {
        // Depth is forced to -0.8 whatever the caller passes, so (3, 4, 0) spawns at (3, 4, -0.8);
        // the fire, gas and bomb spawners below use the same depth.
        Vector3 spawnPos = new Vector3(explosionPos.x, explosionPos.y, -0.8f);
        //Spawn explosion object
        Explosion spawnedObject = explosionPrefab.Spawn(spawnPos);
        // "Hack" is not kept as a type: it becomes a Normal explosion with noAngerOnHit set, and
        // every later step sees "Normal".
        if(explosionType == "Hack")
        {
            explosionType = "Normal";
            spawnedObject.noAngerOnHit = true;
        }

        // The pooled object is enabled first and only then filled, so the fields below are written
        // onto the active instance.
        spawnedObject.DoEnable();
        //Setup explosion values
        spawnedObject.explosionType = explosionType;
        spawnedObject.immediateHit = immediateHit;
        spawnedObject.tr.parent = explosionTransform;
        // An explicit owner forces mustSpawnOnClients to true even if the caller passed false;
        // without one the owning agent comes from FindSourceAgent on the source object.
        if (explosionOwner != null)
        {
            spawnedObject.agent = explosionOwner;
            mustSpawnOnClients = true;
        }
        else
        {
            spawnedObject.agent = FindSourceAgent(sourceObject);
        }
        spawnedObject.sourceObject = sourceObject;
        // realSource is only filled when the spawned explosion has none, so a value already on the
        // object is kept over the argument.
        if(spawnedObject.realSource == null && realSource != null)
        {
            spawnedObject.realSource = realSource;
        }
        //Multiplayer
        spawnedObject.explosionNetID = explosionNetID;
        spawnedObject.mustSpawnOnClients = mustSpawnOnClients;
        // This only ever sets mustHitOnServer to true; passing false leaves the field at whatever
        // value the object already carries.
        if (hitMultPlayer)
        {
            spawnedObject.mustHitOnServer = true;
        }

        Debug.Log("SpawnExplosion " + explosionNetID);

        gc.alienFX.ExplosionHit(null);

        // Shake strength 0.5 and 40 are centred on the explosion; this and the effect call above
        // run before SetupExplosion, which comes last so it sees every field set here.
        gc.ScreenShake(0.5f, 40f, spawnedObject.tr.position, null);
        //Run setup in the explosion script
        spawnedObject.SetupExplosion();
        return spawnedObject;
    }
    //--------------------------------------------------------------------------------
    //Spawns a fire prefab, Burning object can be random tile or object
    public Fire SpawnFire(PlayfieldObject sourceObject, GameObject burningObject)
    {
        // Burning-object overload: firePos is zero because the position is taken from the object,
        // and noObject is false, so a noise is made later.
        return SpawnFire(sourceObject, burningObject, Vector3.zero, false, false, -1, false, false);
    }
    public Fire SpawnFire(PlayfieldObject sourceObject, Vector3 firePos)
    {
        // Position-only overloads pass noObject true, which suppresses the noise at the end of the
        // full method.
        return SpawnFire(sourceObject, null, firePos, true, false, -1, false, false);
    }
    public Fire SpawnFire(PlayfieldObject sourceObject, Vector3 firePos, bool oilFire)
    {
        return SpawnFire(sourceObject, null, firePos, true, false, -1, oilFire, false);
    }
    public Fire SpawnFire(PlayfieldObject sourceObject, Vector3 firePos, bool oilFire, bool neverGoOut)
    {
        return SpawnFire(sourceObject, null, firePos, true, false, -1, oilFire, neverGoOut);
    }
    /// <summary>
    /// Lets the caller pass both a target object and a position and choose noObject; oilFire and
    /// neverGoOut stay false.
    /// </summary>
    public Fire SpawnFire(PlayfieldObject sourceObject, GameObject burningObject, Vector3 firePos, bool noObject)
    {
        return SpawnFire(sourceObject, burningObject, firePos, noObject, false, -1, false, false);
    }
    public Fire SpawnFire(PlayfieldObject sourceObject, GameObject burningObject, Vector3 firePos, bool noObject, bool spawnOnClients)
    {
        return SpawnFire(sourceObject, burningObject, firePos, noObject, spawnOnClients, -1, false, false);
    }
    public Fire SpawnFire(PlayfieldObject sourceObject, GameObject burningObject, Vector3 firePos, bool noObject, bool spawnOnClients, int fireNetID, bool oilFire, bool neverGoOut)
    {
        // Only the server, or a caller that forces spawnOnClients, builds the fire; other peers
        // take the request branch at the bottom.
        if (gc.serverPlayer || spawnOnClients)
        {
            // No fire while a level is changing or before level setup has reached
            // startedSetupMore; the caller gets null.
            if (gc.levelTransitioning || !gc.loadLevel.startedSetupMore)
            {
                return null;
            }
            // canStart reads inverted: true means a reason was found not to spawn, and a fire is
            // made only while it stays false.
            bool canStart = false;
            //Check fires for same tile
            int wallOwner = -1;
            int wallStartingChunk = -1;
            // Unity's Vector3 == is an approximate comparison, so a fire already at the burning
            // object's position, or at firePos when there is no object, blocks a second one.
            for (int i = 0; i < gc.firesList.Count; i++)
            {
                Fire curFire = gc.firesList[i];
                if (burningObject != null)
                {
                    if (curFire.tr.position == burningObject.transform.position)
                    {
                        canStart = true;
                    }
                }
                else
                {
                    if (curFire.tr.position == firePos)
                    {
                        canStart = true;
                    }
                }
            }
            // A fire already bound to the same burning object also blocks; the inner null check
            // keeps position-only fires, whose burningObject is null, from blocking each other
            // here.
            foreach (Fire fire  in gc.firesList)
            {
                if(fire.burningObject == burningObject)
                {
                    if (burningObject != null)
                    {
                        canStart = true;
                    }
                }
            }
            //Check if wall is flammable
            if (burningObject != null)
            {
                // Walls burn only if their tile's wallMaterial is Wood; owner and chunk are read
                // either way but are only used if a fire is spawned.
                if (burningObject.CompareTag("Wall"))
                {
                    TileData myTileData = gc.tileInfo.GetTileData(burningObject.transform.position);
                    if(myTileData.wallMaterial != wallMaterialType.Wood)
                    {
                        canStart = true;
                    }
                    wallOwner = myTileData.owner;
                    wallStartingChunk = myTileData.chunkID;
                }
                else if (burningObject.CompareTag("ObjectReal"))
                {
                    ObjectReal objectReal = burningObject.GetComponent<ObjectReal>();
                    if (objectReal.fireProof)
                    {
                        canStart = true;
                    }

                    // Objects that handle fire themselves get StartFireInObject and no Fire
                    // prefab; this runs even when fireProof is also set.
                    if (objectReal.canStartFireInObject)
                    {
                        canStart = true;
                        objectReal.StartFireInObject();
                    }
                }
            }
            //If not, spawn a new one
            if (!canStart)
            {
                Vector3 spawnPos = Vector3.zero;
                Fire spawnedFire = null;
                //Select Position
                if (burningObject == null)
                {
                    //RANDOM TILE ON PLAYFIELD
                    spawnPos = new Vector3(firePos.x, firePos.y, -0.8f);
                }
                else
                {
                    //OBJECT THAT WE SPAWN ON
                    spawnPos = new Vector3(burningObject.transform.position.x, burningObject.transform.position.y, -0.8f);
                }
                //Spawn Fire
                spawnedFire = firePrefab.Spawn(spawnPos);
                spawnedFire.DoEnable();
                //Fire Information
                spawnedFire.agent = FindSourceAgent(sourceObject);
                // hasAgent later decides whether the fire starts DoOwnChecks.
                if (spawnedFire.agent != null)
                {
                    spawnedFire.hasAgent = true;
                }
                spawnedFire.fireNetID = fireNetID;
                spawnedFire.wallOwner = wallOwner;
                spawnedFire.wallStartingChunk = wallStartingChunk;
                spawnedFire.burningObject = burningObject;
                // Only Agent and Item targets become the fire's parent, so the fire moves with
                // them; ObjectReal and Wall fires stay where they spawned.
                if (spawnedFire.burningObject != null)
                {
                    spawnedFire.hasBurningObject = true;
                    spawnedFire.DetermineBurningObjectType();
                    if(burningObject.CompareTag("Agent") || burningObject.CompareTag("Item"))
                    {
                        spawnedFire.tr.SetParent(burningObject.transform);
                    }
                }
                spawnedFire.sourceObject = sourceObject;
                bool objectFire = false;
                bool itemFire = false;
                if(burningObject != null)
                {
                    // Links the target back to its fire and marks it burnt; the multiplayer onFire
                    // flags are written only when the object has an objectMultObject.
                    if (burningObject.CompareTag("ObjectReal") || burningObject.CompareTag("Item") || burningObject.CompareTag("Agent"))
                    {
                        if (burningObject.CompareTag("Item"))
                        {
                            spawnedFire.itemFire = true;
                            // Item fires move to layer 21, the same layer given to the pathing
                            // helper further down.
                            spawnedFire.go.layer = 21;
                        }
                        PlayfieldObject thisObjectReal = burningObject.transform.GetComponent<PlayfieldObject>();
                        thisObjectReal.fire = spawnedFire;
                        if(thisObjectReal.objectMultObject != null)
                        {
                            thisObjectReal.ora.onFire = true;
                            if(thisObjectReal.playfieldObjectReal.objectAgent != null)
                            {
                                thisObjectReal.playfieldObjectReal.objectAgent.onFireServer = true;
                            }
                        }
                        thisObjectReal.burnt = true;
                        if (burningObject.CompareTag("Agent"))
                        {
                            burningObject.GetComponent<Agent>().objectSprite.agentColorDirty = true;
                        }

                        // The target's objectNetID is stored so the burning object can be
                        // identified across the network.
                        spawnedFire.burningObjectID = burningObject.transform.GetComponent<PlayfieldObject>().objectNetID;
                    }
                }
                
                if(burningObject != null)
                {
                    if(burningObject.CompareTag("ObjectReal"))
                    {
                        // objectFire keeps object fires out of the fake object agent block below,
                        // because the ObjectReal supplies its own objectAgent.
                        objectFire = true;
                        spawnedFire.objectReal = burningObject.GetComponent<ObjectReal>();
                        spawnedFire.objectReal.fireAgent = spawnedFire.agent;
                        // A missing object agent is spawned; an existing one has every agent's
                        // relationship to it reset to Neutral with hate 0.
                        if (spawnedFire.objectReal.objectAgent == null)
                        {
                            spawnedFire.objectReal.SpawnObjectAgent();
                        }
                        else
                        {
                            for (int a = 0; a < gc.agentList.Count; a++)
                            {
                                gc.agentList[a].relationships.SetRel(spawnedFire.objectReal.objectAgent, "Neutral");
                                gc.agentList[a].relationships.SetRelHate(spawnedFire.objectReal.objectAgent, 0);
                            }
                        }
                        //Notify firefighters about this object agent
                        for (int j = 0; j < gc.agentList.Count; j++)
                        {
                            // Agents with the firefighter flag who hold a FireExtinguisher with a
                            // nonzero count, or else whose equipped special ability has a nonzero
                            // count, turn Hateful at level 5 toward the burning object's agent and
                            // get a brain update next tick; firefighters with neither are left
                            // unchanged.
                            if (gc.agentList[j].firefighter == true)
                            {
                                //Check for a fire extinguisher
                                InvItem fireExt = gc.agentList[j].inventory.FindItem("FireExtinguisher");
                                bool noFireExt = true;
                                if (fireExt != null)
                                {
                                    if (fireExt.invItemCount != 0)
                                    {
                                        noFireExt = false;
                                        gc.agentList[j].brainUpdate.activeNextUpdate = true;
                                        gc.agentList[j].relationships.SetRel(spawnedFire.objectReal.objectAgent, "Hateful");
                                        gc.agentList[j].relationships.SetRelHate(spawnedFire.objectReal.objectAgent, 5);
                                    }
                                }
                                if (noFireExt == true)
                                {
                                    //Otherwise check the special ability
                                    InvItem specAbil = gc.agentList[j].inventory.equippedSpecialAbility;
                                    if (specAbil != null)
                                    {
                                        if (specAbil.invItemCount != 0)
                                        {
                                            gc.agentList[j].brainUpdate.activeNextUpdate = true;
                                            gc.agentList[j].relationships.SetRel(spawnedFire.objectReal.objectAgent, "Hateful");
                                            gc.agentList[j].relationships.SetRelHate(spawnedFire.objectReal.objectAgent, 5);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (burningObject.CompareTag("Agent"))
                    {
                        // Agent fires sit 0.1 lower than the agent.
                        spawnedFire.tr.position = new Vector3(spawnedFire.tr.position.x, spawnedFire.tr.position.y - 0.1f, spawnedFire.tr.position.z);
                        burningObject.GetComponent<Agent>().objectSprite.burnt = true;
                        // The colour is flagged dirty at once above and again one frame later
                        // through SetAgentColorDirtyLate.
                        StartCoroutine(SetAgentColorDirtyLate(burningObject.GetComponent<Agent>()));
                    }
                    else if(burningObject.CompareTag("Item"))
                    {
                        itemFire = true;
                    }
                    else if(burningObject.CompareTag("Wall"))
                    {
                        spawnedFire.burningObjectWallGo = burningObject;
                    }
                }
                // Position fires, wall fires and agent fires get their own object agent here;
                // ObjectReal and Item fires, and fires marked neverGoOut, do not.
                if(!objectFire && !itemFire && !neverGoOut)
                {
                    bool startImmediately = true;
                    // An oil fire's object agent is created with startImmediately false; all other
                    // fires here start theirs at once.
                    if(oilFire == true)
                    {
                        startImmediately = false;
                    }
					//Spawn fake object agent
                    spawnedFire.SpawnObjectAgent(startImmediately);
                    for (int j = 0; j < gc.agentList.Count; j++)
                    {
                        // Here firefighters are matched by agentName "Firefighter" rather than by
                        // the firefighter flag used for object fires, with the same
                        // extinguisher-then-ability test.
                        if (gc.agentList[j].agentName == "Firefighter")
                        {
                            //Check for a fire extinguisher
                            bool noFireExt = true;
                            InvItem fireExt = gc.agentList[j].inventory.FindItem("FireExtinguisher");
                            if (fireExt != null)
                            {
                                if (fireExt.invItemCount != 0)
                                {
                                    noFireExt = false;
                                    gc.agentList[j].brainUpdate.activeNextUpdate = true;
                                    gc.agentList[j].relationships.SetRel(spawnedFire.objectAgent, "Hateful");
                                    gc.agentList[j].relationships.SetRelHate(spawnedFire.objectAgent, 5);
                                }
                            }
                            if (noFireExt == true)
                            {
                                //Otherwise check the special ability
                                InvItem specAbil = gc.agentList[j].inventory.equippedSpecialAbility;
                                if (specAbil != null)
                                {
                                    if (specAbil.invItemCount != 0)
                                    {
                                        gc.agentList[j].brainUpdate.activeNextUpdate = true;
                                        gc.agentList[j].relationships.SetRel(spawnedFire.objectAgent, "Hateful");
                                        gc.agentList[j].relationships.SetRelHate(spawnedFire.objectAgent, 5);
                                    }
                                }
                            }
                        }
                    }
                }
                
                //Setup Particle and Light Systems according to Source Object Information
                if(sourceObject != null)
                {
                    // Particles start from the source object's position when there is one, so a
                    // fire lit from elsewhere gets its particles placed there; otherwise from
                    // firePos.
                    spawnedFire.fireParticlesPosition = sourceObject.tr.position;
                }
                else
                {
                    spawnedFire.fireParticlesPosition = firePos;
                }
                spawnedFire.SetParticlesAndLight();
                spawnedFire.noObject = noObject;
                if (sourceObject != null)
                {
                    spawnedFire.ownCheckWallHelper = sourceObject.tr;
                }

                //Set Chunk Start Information
                TileData tileData = null;
                // The chunk comes from the burning object's tile, or from the fire's own tile for
                // a position fire.
                if (burningObject != null)
                {
                    tileData = gc.tileInfo.GetTileData(burningObject.transform.position);
                }
                else
                {
                    tileData = gc.tileInfo.GetTileData(spawnedFire.tr.position);
                }
                spawnedFire.startingChunk = tileData.chunkID;
                if (spawnedFire.startingChunkReal == null)
                {
                    // The loop has no break, so if several level chunks shared the ID the last one
                    // would win.
                    foreach (Chunk chunk in gc.loadLevel.levelChunks)
                    {
                        if (chunk.chunkID == tileData.chunkID)
                        {
                            spawnedFire.startingChunkReal = chunk;
                            spawnedFire.startingChunk = chunk.chunkID;
                            spawnedFire.hasStartingChunkReal = true;
                        }
                    }
                }
                // Without a matching chunk the fire falls back to the level's staticChunk;
                // hasStartingChunkReal is set true here but may be cleared further down.
                if (spawnedFire.startingChunkReal == null)
                {
                    spawnedFire.startingChunkReal = gc.loadLevel.staticChunk;
                }
                spawnedFire.hasStartingChunkReal = true;

                if (oilFire)
                {
                    spawnedFire.oilFireTime = 2;
                }

                if (neverGoOut)
                {
                    spawnedFire.neverGoOut = true;
                }

                //Danger Spawning
                Danger myNewDanger = null;
                bool needNewDangerChunk = false;
                bool createDoorBlockages = false;
                // Danger choice: position fires with a source become oil blockers, flee-free Major
                // dangers or, from a FlameGrate, non-spreading fires; sourceless position fires
                // get a blocker; agent fires a Major danger; item fires nothing; every other
                // target chunk blockages.
                if (burningObject == null)
                {
                    //IF RANDOM TILE FIRE
                    if(sourceObject != null)
                    {
                        //FIRE SPRINGING OUT OF RANDOM TILE
                        if(oilFire == true)
                        {
                            //Turn on danger blocker
                            spawnedFire.pathingHelper.gameObject.SetActive(true);
                            // The helper's GraphUpdateScene tags the covered graph nodes with tag
                            // 1 and Apply pushes it to the graph; agents with pathing 1 are then
                            // told to repath around it.
                            spawnedFire.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 1;
                            spawnedFire.pathingHelper.go.layer = 21;
                            spawnedFire.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
                            //Re path agents
                            for (int j = 0; j < gc.agentList.Count; j++)
                            {
                                if(gc.agentList[j].pathing == 1)
                                {
                                    gc.agentList[j].pathfindingAI.rePath = true;
                                }
                            }
                            // An indoor oil fire also triggers the chunk blockage step below.
                            if(gc.tileInfo.IsIndoors(spawnedFire.tr.position))
                            {
                                createDoorBlockages = true;
                            }
                        }
                        //IF NORMAL FIRE SPAWNS FROM GENERIC OBJECT, NOT FROM OBJECT WITH BURNING OBJECT SPAWN SELF
                        else if(sourceObject.objectName != "FlameGrate")
                        {
                            // Each SpawnDanger call sits in try/catch, so a failure is logged and
                            // the fire is still returned, just without that danger.
                            try
                            {
                                myNewDanger = SpawnDanger(spawnedFire, "Major", "Normal");
                                // noFlee keeps this Major danger from sending agents fleeing.
                                myNewDanger.noFlee = true;
                            }
                            catch
                            {
                                Debug.LogError("Fire SpawnDanger Error 1: " + spawnedFire);
                            }
                        }
                        else if (sourceObject.objectName == "FlameGrate")
                        {
                            // A FlameGrate's fire gets no danger and never spreads.
                            spawnedFire.canSpread = false;
                        }
                    }
                    else
                    {
                        // A fire with neither source nor burning object gets the pathing blocker
                        // only.
                        try
                        {
                            //Turn on danger blocker
                            spawnedFire.pathingHelper.gameObject.SetActive(true);
                            spawnedFire.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 1;
                            spawnedFire.pathingHelper.go.layer = 21;
                            spawnedFire.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
                            //Re path agents
                            for (int j = 0; j < gc.agentList.Count; j++)
                            {
                                if (gc.agentList[j].pathing == 1)
                                {
                                    gc.agentList[j].pathfindingAI.rePath = true;
                                }
                            }
                        }
                        catch
                        {
                            Debug.LogError("Fire SpawnDanger Error 2: " + spawnedFire);
                        }
                    }
                }
                else if(burningObject.CompareTag("Agent"))
                {
                    try
                    {
                        // A burning agent gets a Major danger without noFlee, unlike the sourced
                        // tile fire above.
                        myNewDanger = SpawnDanger(spawnedFire, "Major", "Normal");
                    }
                    catch
                    {
                        Debug.LogError("Fire SpawnDanger Error 3: " + spawnedFire);
                    }
                }
                else if(burningObject.CompareTag("Item"))
                {
                    //Do nothing
                }
                else
                {
                    // ObjectReal, Wall and any other tag fall through to chunk blockages.
                    createDoorBlockages = true;
                }
                //CHUNK DANGER
                if (createDoorBlockages == true)
                {
                    // Only one ChunkSize fire danger per chunk: a matching Fire danger with this
                    // fire's startingChunk cancels the new one.
                    needNewDangerChunk = true;
                    for (int i = 0; i < gc.dangerList.Count; i++)
                    {
                        if (gc.dangerList[i].dangerType == "Fire" && gc.dangerList[i].dangerSize == "ChunkSize" && gc.dangerList[i].startingChunk == spawnedFire.startingChunk)
                        {
                            needNewDangerChunk = false;
                            break;
                        }
                    }
                    if(spawnedFire.startingChunkReal != null)
                    {
                        // Factory and Hideout chunks never get the chunk-wide danger; they receive
                        // a Major Normal danger instead.
                        if (spawnedFire.startingChunkReal.description == "Factory" || spawnedFire.startingChunkReal.description == "Hideout")
                        {
                            needNewDangerChunk = false;
                            try
                            {
                                myNewDanger = SpawnDanger(spawnedFire, "Major", "Normal");
                            }
                            catch
                            {
                                Debug.LogError("Fire SpawnDanger Error 4: " + spawnedFire);
                            }
                        }
                    }
                    else
                    {
                        spawnedFire.hasStartingChunkReal = false;
                    }
                    // getOut is set on every fire that reaches this step; agents whose
                    // startingChunk matches get fireChunkTime 10000, which is skipped for chunk 0.
                    spawnedFire.getOut = true;
                    if (spawnedFire.startingChunk != 0)
                    {
                        for (int j = 0; j < gc.agentList.Count; j++)
                        {
                            if (gc.agentList[j].startingChunk == spawnedFire.startingChunk)
                            {
                                gc.agentList[j].fireChunkTime = 10000;
                            }
                        }
                    }
                }
                // The chunk danger is moved to the chunk's own transform, its curPosition synced
                // to that, and stored as the fire's danger.
                if(needNewDangerChunk == true && spawnedFire.startingChunkReal != null)
                {
                    try
                    {
                        myNewDanger = SpawnDanger(spawnedFire, "Fire", "ChunkSize");
                        myNewDanger.tr.position = spawnedFire.startingChunkReal.transform.position;
                        myNewDanger.curPosition = myNewDanger.tr.position;
                        spawnedFire.danger = myNewDanger;
                    }
                    catch
                    {
                        Debug.LogError("Fire SpawnDanger Error 5: " + spawnedFire);
                    }
                }
                else
                {
                    // Every fire that gets no chunk danger ends with hasStartingChunkReal false,
                    // even though startingChunkReal is still assigned.
                    spawnedFire.hasStartingChunkReal = false;
                }

                if (!noObject)
                {
                    // Fires placed by position were given noObject true, so they skip this noise.
                    SpawnNoise(spawnPos, 1f, null, null, spawnedFire.agent);
                }
                //SET PARENT AND START FIRE CHECK IF STARTING OBJECT MOVES
                if (!spawnedFire.itemFire && spawnedFire.burningObject != null && spawnedFire.hasAgent)
                {
                    // Only an agent-sourced fire on a non-item object runs DoOwnChecks, per the
                    // comment above, watching whether its target moves.
                    spawnedFire.StartCoroutine(spawnedFire.DoOwnChecks());
                }
                else
                {
                    if (oilFire == true)
                    {
                        gc.tileInfo.IsIndoors(spawnedFire.tr.position);
                    }
                }
                // Rotation is zeroed now and again one frame later by SetFireAngleLate.
                StartCoroutine(SetFireAngleLate(spawnedFire));

                if (gc.multiplayerMode)
                {
                    if (gc.serverPlayer)
                    {
                        // Only the server registers the fire with the network, using the prefab's
                        // assetId.
                        NetworkServer.Spawn(spawnedFire.gameObject, spawnedFire.GetComponent<NetworkIdentity>().assetId);
                    }
                }

                return spawnedFire;
            }
            
        }
        else
        {
            //Ask the server to spawn the fire for the local player
            Agent sourceAgent = FindSourceAgent(sourceObject);
            // A client forwards the request only when the source resolves to its own local player;
            // all other cases return null without a fire.
            if (sourceAgent != null && sourceAgent.localPlayer)
            {
                gc.playerAgent.objectMult.SpawnFire(null, sourceAgent, firePos, burningObject, noObject, oilFire, neverGoOut);
            }
        }
        // Reached both when a fire was blocked on the server and after a client request, so null
        // does not tell the caller which case happened.
        return null;
    }
    public IEnumerator ChangeOilFirePathing()
    {
        // changingOilFirePathing stays true for the whole one-second wait and is cleared only
        // after the queue is processed.
        changingOilFirePathing = true;
        yield return new WaitForSeconds(1f);
        // Fires queued during the wait are also applied, since the list is read after the delay.
        for(int j = 0; j < oilFiresPathApply.Count; j++)
        {
            Fire curFire = oilFiresPathApply[j];
            // Destroyed Unity objects compare equal to null, so fires removed in the meantime are
            // skipped.
            if (curFire != null)
            {
                curFire.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
            }
        }
        //Re path agents
        for (int j = 0; j < gc.activeBrainAgentList.Count; j++)
        {
            if (gc.activeBrainAgentList[j].pathing == 1)
            {
                gc.activeBrainAgentList[j].pathfindingAI.rePath = true;
            }
        }
        Debug.LogError("CHANGE OIL FIRE PATHING");
        // The queue is cleared only after every entry has been applied.
        oilFiresPathApply.Clear();
        changingOilFirePathing = false;
    }

    IEnumerator SetFireAngleLate(Fire fire)
    {
        // Rotation is reset immediately and once more after a frame.
        fire.tr.eulerAngles = Vector3.zero;
        yield return null;
        fire.tr.eulerAngles = Vector3.zero;
    }
    IEnumerator SetAgentColorDirtyLate(Agent myAgent)
    {
        yield return null;
        myAgent.objectSprite.agentColorDirty = true;
    }
    //----------------------------------------------------------------------
    //Spawns a gas prefab
    public Gas SpawnGas(PlayfieldObject sourceObject, Vector3 gasPos, List<string> contents, Agent myAgent)
    {
        // Forwards with spawnOnClients false, so on a client this only sends a request.
        return SpawnGas(sourceObject, gasPos, contents, myAgent, false);
    }
    public Gas SpawnGas(PlayfieldObject sourceObject, Vector3 gasPos, List<string> contents, Agent myAgent, bool spawnOnClients)
    {
        // Same gate as SpawnFire: server, or a forced local spawn.
        if(gc.serverPlayer || spawnOnClients)
        {
            Vector3 spawnPos = new Vector3(gasPos.x, gasPos.y, -0.8f);
            //Spawn Gas
            Gas spawnedObject = gasPrefab.Spawn(spawnPos);
            spawnedObject.DoEnable();
            spawnedObject.tr.parent = gasTransform;
            spawnedObject.agent = myAgent;
            // Contents are copied entry by entry, and contents[0] becomes the effect, so an empty
            // list throws here.
            foreach(string cont in contents)
            {
                spawnedObject.contents.Add(cont);
            }
            spawnedObject.gasEffect = contents[0];
            // sourceObject is dereferenced here and cast to ObjectReal below, so it must be a
            // non-null ObjectReal.
            spawnedObject.gasParticlesPosition = sourceObject.tr.position;
            spawnedObject.SetParticles();
            spawnedObject.sourceObject = (ObjectReal)sourceObject;

            spawnedObject.startingChunk = sourceObject.startingChunk;
            spawnedObject.startingChunkReal = sourceObject.startingChunkReal;
            // Gas inherits its source's chunk, falling back to staticChunk.
            if (spawnedObject.startingChunkReal == null)
            {
                spawnedObject.startingChunkReal = gc.loadLevel.staticChunk;
            }
                
            spawnedObject.hasStartingChunkReal = spawnedObject.startingChunkReal != null;

            
            //Danger
            //CHUNK DANGER
            bool needNewDanger = true;
            // Any existing Gas danger in the source's chunk, of any size, stops a second one.
            for (int i = 0; i < gc.dangerList.Count; i++)
            {
                if (gc.dangerList[i].dangerType == "Gas" && gc.dangerList[i].startingChunk == sourceObject.startingChunk)
                {
                    needNewDanger = false;
                }
            }
            if(needNewDanger == true)
			{
                Danger myNewDanger = SpawnDanger(spawnedObject, "Gas", "ChunkSize");
                try
                {
                    // Placement reads the source's own startingChunkReal, not the fallback, so a
                    // source without a chunk throws here and the danger is destroyed in the catch.
                    myNewDanger.tr.position = sourceObject.startingChunkReal.transform.position;
                    myNewDanger.curPosition = myNewDanger.tr.position;
                }
                catch
				{
                    Debug.LogError("Gas SourceObject Error: " + sourceObject + " - " + sourceObject.startingChunkReal + " - " + myNewDanger);
                    try
                    {
                        // DestroyMe(false) is tried first, then a plain Destroy of the GameObject;
                        // a failure of the second is swallowed.
                        myNewDanger.DestroyMe(false);
                    }
					catch
					{
                        Debug.LogError("Error destroying myDanger");
                        try
                        {
                            Destroy(myNewDanger.gameObject);
                        }
						catch
						{

						}
                    }
                }

                // For a GasVent source, null is returned when SpawnDanger produced no danger; the
                // gas spawned above is not returned.
                if(sourceObject != null && sourceObject.objectName == "GasVent" && myNewDanger == null)
                {
                    return null;
                }
			}
            //Noise
            SpawnNoise(spawnPos, 1f, null, null, spawnedObject.agent);
            // A GasVent's contents are cleared once its gas is out.
            if (sourceObject.objectName == "GasVent")
            {
                GasVent gasVent = (GasVent)sourceObject;
                gasVent.contents.Clear();
            }
            if (gc.multiplayerMode)
            {
                if (gc.serverPlayer)
                {
                    NetworkServer.Spawn(spawnedObject.gameObject, spawnedObject.GetComponent<NetworkIdentity>().assetId);
                }
            }
            return spawnedObject;
        }
        else
        {
            //Ask the server to spawn the gas for the local player
            if (myAgent != null && myAgent.localPlayer)
            {
                gc.playerAgent.objectMult.SpawnGas(null, sourceObject, gasPos, contents, myAgent);
            }
        }
        return null;
    }
    //----------------------------------------------------------------------
    //Spawns a falling bomb with a huge danger around it
    public BombFalling SpawnBombFalling(Vector3 bombPos, string bombType)
    {
        Vector3 spawnPos = new Vector3(bombPos.x, bombPos.y, -0.8f);
        BombFalling spawnedObject = bombFallingPrefab.Spawn(spawnPos);
        spawnedObject.DoEnable();
        spawnedObject.tr.parent = bombsFallingTransform;
        spawnedObject.curPosition = spawnPos;
        spawnedObject.objectName = "BombFalling";
        //Danger
        Danger myNewDanger = SpawnDanger(spawnedObject, "Major", "Huge");
        // The bomb's danger field is set to null, so the bomb does not hold this danger; it is
        // parented under dangersNest with a 5-second timer instead.
        spawnedObject.danger = null;
        myNewDanger.tr.position = spawnedObject.tr.position;
        myNewDanger.curPosition = myNewDanger.tr.position;
        myNewDanger.tr.parent = gc.dangersNest.transform;
        myNewDanger.timer = 5f;
        if (gc.serverPlayer && gc.multiplayerMode)
        {
            // The server relays the original bombPos to clients; the method itself has no
            // server-only gate.
            gc.playerAgent.objectMult.RpcSpawnBombFalling(bombPos);
        }
        return spawnedObject;
    }
    //----------------------------------------------------------------------
    //Spawns a Item prefab, with the defined name
    public Item SpawnItem(Vector3 itemPos, string itemName)
    {
        // The name-only overload builds a one-count InvItem and runs ItemSetup before spawning it
        // with no owner and streaming save on.
        InvItem newItem = new InvItem();
        newItem.invItemName = itemName;
        newItem.invItemCount = 1;
        newItem.ItemSetup(false);
        return SpawnItem(itemPos, newItem, false, null, true);
    }
    public Item SpawnItem(Vector3 itemPos, InvItem item)
    {
        return SpawnItem(itemPos, item, false, null, true);
    }
    public Item SpawnItem(Vector3 itemPos, InvItem item, bool actionsAfterDrop)
    {
        return SpawnItem(itemPos, item, actionsAfterDrop, null, true);
    }
    public Item SpawnItem(Vector3 itemPos, InvItem item, bool actionsAfterDrop, Agent owner)
    {
        return SpawnItem(itemPos, item, actionsAfterDrop, owner, true);
    }
    public Item SpawnItem(Vector3 itemPos, InvItem item, bool actionsAfterDrop, Agent owner, bool streamingSave)
    {
        // Items spawn at depth 0, not at the -0.8 used for effects.
        Vector3 spawnPos = new Vector3(itemPos.x, itemPos.y, 0);
        //Spawn Item
        Item spawnedObject = null;
        // FactoryObject uses its own prefab; every other name uses itemPrefab.
        if(item.invItemName == "FactoryObject")
        {
             spawnedObject = factoryObjectPrefab.Spawn(spawnPos);
        }
        else
        {
            spawnedObject = itemPrefab.Spawn(spawnPos);
        }
        spawnedObject.DoEnable();
        // The sprite is found two children down, so both prefabs must keep that hierarchy.
        tk2dSprite spriteTk2d = spawnedObject.tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
        spawnedObject.tr.parent = itemTransform;
        // The GameObject name joins item name and UID, such as "Wreckage (42)".
        spawnedObject.name = item.invItemName + " (" + spawnedObject.UID + ")";
        spawnedObject.invItem = item;
        spawnedObject.itemName = item.invItemName;
        spawnedObject.itemCount = item.invItemCount;
        spawnedObject.objectName = item.invItemName;
        spawnedObject.owner = owner;
        // Only the first content entry is copied, and only when there is one.
        if (item.contents.Count > 0)
        {
            spawnedObject.firstContents = item.contents[0];
        }
        if(gc.scaledDown)
        {
            // Scaled-down games shrink the item to 0.66 in x and y.
            spawnedObject.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
        }
        if(gc.streamingWorld)
        {
            spawnedObject.streamingChunkObjectID = gc.streamingWorldController.GetStreamingChunkObjectIDScattered();
        }
        //SPAWNING SPRITE
        //Spawn Sprite
        SpawnItemSprite(item, spriteTk2d, spawnedObject);
        spawnedObject.spriteName = spawnedObject.invItem.spriteName;
        spriteTk2d.transform.localPosition = Vector3.zero;

        //Check if over water, play floating animation
        if (gc.tileInfo.GetTileData(spawnedObject.tr.position).water == true)
        {
            spawnedObject.animator.enabled = true;
            // Items on water play ItemFloat from a random start point between 0 and 1, so several
            // floating items do not move in step.
            spawnedObject.animator.Play("ItemFloat", 0, UnityEngine.Random.Range(0f, 1f));
        }
        else
        {
            spawnedObject.animator.Play("ItemStop", -1, 0f);
        }
        item.slotNum = -1;
        // Wreckage and Giblet are flagged as wreckage (Giblet also as giblet); every other name is
        // a real item, and FactoryObject is also a factory item.
        if(item.invItemName != "Wreckage" && item.invItemName != "Giblet")
        {
            spawnedObject.isRealItem = true;
            if(item.invItemName == "FactoryObject")
            {
                spawnedObject.isFactoryItem = true;
            }

        }else
        {
            spawnedObject.isWreckage = true;
            if (item.invItemName == "Giblet")
            {
                spawnedObject.isGiblet = true;
            }

        }
        CircleCollider2D trigger = spawnedObject.GetComponent<CircleCollider2D>();
        CircleCollider2D safeTrigger = spawnedObject.spriteTr.GetComponent<CircleCollider2D>();

        //Big items keep their prefab colliders, all others get the small Pick-up and Non-Pick-up colliders
        switch (spawnedObject.invItem.colliderSize)
        {
            // Big items keep their prefab collider sizes.
            case "Big":
                break;
            default:
                //Pickup Collider
                trigger.radius = 0.16f;
                trigger.offset = new Vector2(0, 0);
                //NonPickup Collider
                safeTrigger.radius = 0.32f;
                safeTrigger.offset = new Vector2(0, 0);
                break;
        }
        //Actions
        if(actionsAfterDrop == true)
        {
            spawnedObject.ActionsAfterDrop();
        }
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                NetworkServer.Spawn(spawnedObject.gameObject, spawnedObject.GetComponent<NetworkIdentity>().assetId);
                // After the network spawn the server refreshes its objectMultAgent.
                gc.playerAgent.objectMultAgent.RefreshAll();
            }
            
        }
        // FakeStart runs after drop actions and network registration.
        spawnedObject.FakeStart();

        // Only items that can be picked up get a streaming save position, and UpdateTileItem runs
        // only when streamingSave is true.
        if(gc.streamingWorld && spawnedObject.cantPickUp == false)
        {
            spawnedObject.streamingSavePos = spawnPos;
            if (streamingSave == true)
            {
                gc.saveLoadStreaming.UpdateTileItem(spawnedObject, false);
            }
        }


        return spawnedObject;
    }
    public Item SpillItem(Vector3 itemPos, InvItem item)
    {
        // Both SpillItem overloads pass true as the last argument; the first also passes no target
        // object.
        return SpillItem(itemPos, item, null, true);
    }
    public Item SpillItem(Vector3 itemPos, InvItem item, PlayfieldObject spillTowardObject)
    {
        return SpillItem(itemPos, item, spillTowardObject, true);
    }
}
