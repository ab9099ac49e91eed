/*
 * Runs an agent's per-frame physics, late-update and streaming bookkeeping. AgentFixedUpdate
 * switches the agent into a wall-breaking collision mode while it moves fast or charges, then
 * hands control to dizzy or player movement, or pushes a charging NPC on the server.
 * AgentLateUpdate refreshes cached tile data for the agent's position and uses it to keep driven
 * agents off water, apply liquid contents as status effects, switch ice physics, pull agents stuck
 * inside walls back out and damage electronic agents in water. It then places and sorts the
 * sprite, shows the NPC relation marker and, on the server, mirrors opponent, employer and
 * following links to network ids. StreamingWanderUpdate reads curTileData and curPosition every
 * sixth call to park or recycle agents whose chunk is no longer loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

public partial class Agent : PlayfieldObject
{
    public void AgentFixedUpdate()
    {
        // The death flag is read from oma._dead on the server and from the local dead field on
        // clients; underWater is chosen the same way further down.
        bool flag = oma._dead;
        if (!gc.serverPlayer)
        {
            flag = dead;
        }
        // Runs for agents with an active brain, and for dead ones only during their first second
        // (deadTime < 1), so the wall-destroy logic keeps working briefly after death.
        if ((brain.active || ((flag) && deadTime < 1f)))
        {
            //WALL DESTROY**********************
            if (!ghost)
            {
                // Wall-destroy checks apply only while bouncy or charging forward; the else branch
                // reverts a leftover layer-10 state once neither holds.
                if (bouncy || chargingForward)
                {
                    curWallDestroyVelocity = rb.velocity;
                    float curmaginitude = curWallDestroyVelocity.magnitude;
                    // The detector raycasts when the current speed or any of the three stored
                    // magnitudes exceeds 17 minus breakSpeedModifier. For example, with a modifier
                    // of 5 the threshold is 12, so a speed of 13 raycasts even though it is below
                    // the fixed 17 used for full wall-break mode. Because earlier magnitudes
                    // count, raycasting continues for frames after the speed drops.
                    if (curmaginitude > 17f - wallDestroyDetector.breakSpeedModifier ||
						wallDestroyDetector.previousMagnitude > 17f - wallDestroyDetector.breakSpeedModifier ||
						wallDestroyDetector.previousPreviousMagnitude > 17f - wallDestroyDetector.breakSpeedModifier || 
						wallDestroyDetector.revertingMagnitude > 17f - wallDestroyDetector.breakSpeedModifier)
                    {
                        wallDestroyDetector.RaycastCollisions();
                    }
                    // Shifts the position history one step, taking the agent's own
                    // previousPosition field rather than the detector's, and then storing the
                    // current transform position.
                    wallDestroyDetector.previousPreviousPosition = previousPosition;
                    wallDestroyDetector.previousPosition = tr.position;
                    // Full wall-break mode needs the raw speed above 17, with no modifier, or an
                    // active charge. It is never entered during a special lunge.
                    if ((curmaginitude > 17f || chargingForward) && !melee.specialLunge)
                    {
                        // With wallsStop set, the else branch reverts to layer 20 and disables the
                        // detector instead of enabling it.
                        if (!wallDestroyDetector.wallsStop)
                        {
                            if (!testingNewWallDestroy)
                            {
                                // With testingNewWallDestroy set, the agent keeps its current
                                // layer while the detector colliders are still enabled.
                                go.layer = 10;
                            }
                            wallDestroyDetectorCollider.enabled = true;
                            wallDestroyDetector.rb.simulated = true;
                            wallDestroyDetector.mySmallerDetectorCollider.enabled = true;

                            // Forces the agent's own collider on for a non-local agent that was
                            // recently knocked back. On the server this applies only to player
                            // agents; on a client it applies to any non-local agent.
                            if ((gc.serverPlayer && !localPlayer && isPlayer != 0 && recentlyKnockedBack > 0f) || (!gc.serverPlayer && !localPlayer && recentlyKnockedBack > 0f))
                            {
                                agentCollider.enabled = true; 
                            }
                            // Continuous collision detection is set while in wall-break mode so
                            // fast movement is checked between physics steps.
                            rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
                        }
                        else
                        {
                            go.layer = 20;
                            wallDestroyDetector.DisableIfPossible();
                            StartCoroutine(wallDestroyDetector.RevertWallDestroyDetector(false));
                        }
                    }
                    else if (wallDestroyDetector.wallsStop || go.layer == 10 || wallDestroyDetectorCollider.enabled)
                    {
                        wallDestroyDetector.wallsStop = false;
                        go.layer = 20;
                        wallDestroyDetector.DisableIfPossible();
                        StartCoroutine(wallDestroyDetector.RevertWallDestroyDetector(false));
                    }
                }
                else if (go.layer == 10)
                {
                    go.layer = 20;
                    wallDestroyDetector.DisableIfPossible();
                    StartCoroutine(wallDestroyDetector.RevertWallDestroyDetector(false));
                }
            }
            //**************WALL DESTROY
            if (dizzy && !flag && !fakeDead && !frozen && !hasGettingArrestedByAgent && !hasGettingBitByAgent)
            {
                if (gc.serverPlayer || clientOutOfControl)
                {
                    movement.DizzyMovement();
                    return;
                }
            }
            // A living local player moves from input and returns here, so the NPC charge push
            // below never applies to it.
            if (isPlayer > 0 && !flag && !fakeDead && localPlayer)
            {
                movement.PlayerMovement();
                return;
            }
            // Server-side NPC charge pushes with force 54 along the stored chargeDirection, then
            // replaces chargeDirection with the current facing, so each push uses the facing from
            // the previous step. Facing is Vector3.up rotated by z minus 90 degrees; for example,
            // z = 90 gives Vector3.up itself.
            if (isPlayer == 0 && gc.serverPlayer && chargingForward)
            {
                Vector3 vector_two = Quaternion.AngleAxis(tr.eulerAngles.z - 90f, Vector3.forward) * Vector3.up;
                Vector2 chargingFacingDirection_two = vector_two.normalized;
                rb.AddForce(chargeDirection * 54f);
                chargeDirection = chargingFacingDirection_two;
            }
        }
    }

    /// <summary>
    /// Forwards collisions with Wall, ObjectReal and ObjectRealSprite colliders to the wall-destroy
    /// detector, with the same arguments for each. This happens only while the detector body
    /// simulates or the agent is mind-controlled, and not while the agent is on layer 10.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (wallDestroyDetector.rb.simulated || oma.mindControlled)
        {
            if (go.layer != 10)
            {
                if (other.collider.CompareTag("Wall"))
                {
                    wallDestroyDetector.collided(other.collider, false, true);
                }
                else if (other.collider.CompareTag("ObjectReal") || other.collider.CompareTag("ObjectRealSprite"))
                {
                    wallDestroyDetector.collided(other.collider, false, true);
                }
            }
        }
    }

    public void AgentLateUpdate()
    {
        // The position is cached once, and later steps that move the transform also write
        // curPosLateUpdate, so every step after them sees the new position.
        curPosLateUpdate = tr.position;
        // overWall is cleared every frame and set true again only by the in-wall check further
        // down.
        overWall = false;
        bool onDeadPlayer = oma._dead;
        if (!gc.serverPlayer)
        {
            onDeadPlayer = dead;
        }
        if (brain.active || onDeadPlayer)
        {
            // Tile data is looked up again only when the position has changed since the last
            // lookup and the agent is either not throttled (slowAIWait 0) or agentActive.
            // Otherwise curTileData from an earlier frame stays in use.
            if (brainUpdate.slowAIWait == 0 || agentActive)
            {
                if (curPosLateUpdate != previousPosTileDataCheck)
                {
                    previousPosTileDataCheck = curPosLateUpdate;
                    curTileData = gc.tileInfo.GetTileDataAndNearWater(this, curPosLateUpdate);
                    curChunk = curTileData.chunkID;
                    curOwnerTile = curTileData.owner;
                }
            }
        }
        // Object agents skip everything below, including water, wall, sprite and network handling.
        if (objectAgent)
        {
            return;
        }
        // On-screen agents get their arms and legs snapped back to zero local offset and identity
        // rotation. Each value is compared first, so the transform is written only when it has
        // drifted.
        if (onCamera)
        {
            if (agentHitboxScript.armsTr.localPosition != Vector3.zero)
            {
                agentHitboxScript.armsTr.localPosition = Vector3.zero;
            }
            if (agentHitboxScript.armsTr.transform.localRotation != Quaternion.identity)
            {
                agentHitboxScript.armsTr.transform.localRotation = Quaternion.identity;
            }
            if (agentHitboxScript.legsTr.localPosition != Vector3.zero)
            {
                agentHitboxScript.legsTr.transform.localPosition = Vector3.zero;
            }
            if (agentHitboxScript.legsTr.transform.localRotation != Quaternion.identity)
            {
                agentHitboxScript.legsTr.transform.localRotation = Quaternion.identity;
            }
        }
        bool underWater = oma._underWater;
        if (!gc.serverPlayer)
        {
            underWater = this.underWater;
        }
        // Brightness is recomputed only when lightBrightnessTiming is 0. Off console the counter
        // goes 0 to 1, then 2 resets it to 0, so it runs every second frame; on console it counts
        // up to 4 before resetting, so it runs every fourth frame.
        if (hasLight && onCamera && !objectAgent)
        {
            if (lightBrightnessTiming == 0)
            {
                SetLightBrightness(onDeadPlayer);
            }
            lightBrightnessTiming++;
            if ((lightBrightnessTiming > 1 && !gc.consoleVersion) || lightBrightnessTiming > 3)
            {
                lightBrightnessTiming = 0;
            }
        }
        // brainActiveCondition gates the water-blocking code below. It is turned off for player
        // ghosts and for agents neither near water nor underwater. In multiplayer it is also off
        // for agents this machine doesn't drive and for agents whose brain is inactive.
        bool brainActiveCondition = true;
        if (ghost && isPlayer != 0)
        {
            brainActiveCondition = false;
        }
        if (!nearWater && !underWater)
        {
            brainActiveCondition = false;
        }
        // mindController marks mind-controlled agents this machine drives: any such agent on the
        // server, but on a client only one whose controller is the local player.
        bool mindController = false;
        if (oma.mindControlled)
        {
            if (gc.serverPlayer)
            {
                mindController = true;
            }
            else if ((!gc.serverPlayer) && mindControlAgent != null && mindControlAgent.localPlayer)
            {
                mindController = true;
            }
        }
        if (gc.multiplayerMode)//This prevents bot players from going over holes
        {
            if (gc.serverPlayer && isPlayer != 0 && !localPlayer && !combat.clientBattle)
            {
                brainActiveCondition = false;
            }
            if ((!gc.serverPlayer && !localPlayer && !combat.clientBattle) && !mindController)
            {
                brainActiveCondition = false;
            }
            if (!brain.active)
            {
                brainActiveCondition = false;
            }
        }
        // Dead agents, and on clients non-local agents that aren't jumping, in a client battle or
        // locally mind-controlled, just follow their tile. Entering water calls EnterWater
        // (passing false while teleporting) and SetOverHole(true); leaving water calls ExitWater
        // and SetOverHole(false). Player ghosts skip the hitbox calls but still change the
        // over-hole state. This branch takes precedence, so these agents never reach the blocking
        // code.
        if (onDeadPlayer || (!gc.serverPlayer && !localPlayer && !jumped && !combat.clientBattle && !mindController))
        {
            if (curTileData.water && !underWater)
            {
                if (!ghost || isPlayer == 0)
                {
                    if (teleporting)
                    {
                        agentHitboxScript.EnterWater(false);
                    }
                    else
                    {
                        agentHitboxScript.EnterWater();
                    }
                }
                SetOverHole(true);
            }
            else if (!curTileData.water && underWater)
            {
                if (!ghost || isPlayer == 0)
                {
                    agentHitboxScript.ExitWater();
                }
                SetOverHole(false);
            }
        }
        else if (brainActiveCondition)//******AGENT GOING OVER HOLE--BLOCK WALKING
        {
            TileData curTileDataTwo = gc.tileInfo.GetTileData(new Vector3(curPosLateUpdate.x, curPosLateUpdate.y - 0.32f, 0f));
            TileData curTileDataThree = gc.tileInfo.GetTileData(new Vector3(curPosLateUpdate.x - 0.32f, curPosLateUpdate.y, 0f));
            TileData curTileDataFour = gc.tileInfo.GetTileData(new Vector3(curPosLateUpdate.x + 0.32f, curPosLateUpdate.y, 0f));

            // Already underwater: the lower sample is re-read at 0.48, and the first side found to
            // be dry decides the response. Dry below moves the agent up, a dry current tile moves
            // it down, dry on the left moves it right and dry on the right moves it left. Each
            // move is 0.32 if the agent just landed; otherwise Jump() is called.
            if (underWater && !jumped && !Tripped())
            {
                curTileDataTwo = gc.tileInfo.GetTileData(new Vector3(curPosLateUpdate.x, curPosLateUpdate.y - 0.48f, 0f));
                if (!curTileDataTwo.water)
                {
                    if (justLanded)
                    {
                        // tr.position is written together with curPosLateUpdate so the rest of
                        // this frame uses the nudged spot. The two-argument Vector3 sets z to 0.
                        curPosLateUpdate = new Vector3(curPosLateUpdate.x, curPosLateUpdate.y + 0.32f);
                        tr.position = curPosLateUpdate;
                    }
                    else
                    {
                        Jump();
                    }
                }
                else if (!curTileData.water)
                {
                    if (justLanded)
                    {
                        curPosLateUpdate = new Vector3(curPosLateUpdate.x, curPosLateUpdate.y - 0.32f);
                        tr.position = curPosLateUpdate;
                    }
                    else
                    {
                        Jump();
                    }
                }
                else if (!curTileDataThree.water)
                {
                    if (justLanded)
                    {
                        curPosLateUpdate = new Vector3(curPosLateUpdate.x + 0.32f, curPosLateUpdate.y);
                        tr.position = curPosLateUpdate;
                    }
                    else
                    {
                        Jump();
                    }
                }
                else if (!curTileDataFour.water)
                {
                    if (justLanded)
                    {
                        curPosLateUpdate = new Vector3(curPosLateUpdate.x - 0.32f, curPosLateUpdate.y);
                        tr.position = curPosLateUpdate;
                    }
                    else
                    {
                        Jump();
                    }
                }
            }
            else if (!jumped && !Tripped())
            {
                if (curTileDataTwo.water)
                {
                    if (justLanded)
                    {
                        curPosLateUpdate = new Vector3(curPosLateUpdate.x, curPosLateUpdate.y + 0.32f);
                        tr.position = curPosLateUpdate;
                    }
                    else
                    {
                        Jump();
                    }
                }
                else if (curTileData.water)
                {
                    if (justLanded)
                    {
                        curPosLateUpdate = new Vector3(curPosLateUpdate.x, curPosLateUpdate.y - 0.32f);
                        tr.position = curPosLateUpdate;
                    }
                    else
                    {
                        Jump();
                    }
                }
                else if (curTileDataThree.water)
                {
                    if (justLanded)
                    {
                        curPosLateUpdate = new Vector3(curPosLateUpdate.x + 0.32f, curPosLateUpdate.y);
                        tr.position = curPosLateUpdate;
                    }
                    else
                    {
                        Jump();
                    }
                }
                else if (curTileDataFour.water)
                {
                    if (justLanded)
                    {
                        curPosLateUpdate = new Vector3(curPosLateUpdate.x - 0.32f, curPosLateUpdate.y);
                        tr.position = curPosLateUpdate;
                    }
                    else
                    {
                        Jump();
                    }
                }
            }
        }//***********AGENT GOING OVER HOLE--BLOCK WALKING
        // A living, non-ghost, non-hologram agent with an active brain standing in real liquid
        // gains each syringe name and effect name in that liquid as a status effect. A content is
        // skipped if the agent already has that effect or preventStatusEffects is set.
        if (underWater && !onDeadPlayer && !ghost && !objectAgent && !hologram && brain.active)
        {
            bool gettingSyringe = false; //***********REAL WATER/EFFECT
            if (curTileData.waterReal != null)
            {
                // Any syringe or effect content sets gettingSyringe, which the WaterCannon refill
                // check after these loops reads.
                foreach (string syringeContentNew in curTileData.waterReal.syringeContents)
                {
                    gettingSyringe = true;
                    bool hasWaterEffect = false;
                    foreach (StatusEffect statusEffect in statusEffects.StatusEffectList)
                    {
                        if (statusEffect.statusEffectName == syringeContentNew)
                        {
                            hasWaterEffect = true;
                        }
                    }
                    if (preventStatusEffects)
                    {
                        hasWaterEffect = true;
                    }
                    if (!hasWaterEffect)
                    {
                        bool addEffect = true;
                        // Under BlockDebuffs, an antidote-type syringe content is still added
                        // while it is missing from gc.syringesIdentified, and skipped once it has
                        // been identified.
                        if (statusEffects.hasStatusEffect("BlockDebuffs") && statusEffects.IsAntidoteEffect(syringeContentNew))
                        {
                            if (!gc.syringesIdentified.Contains(syringeContentNew))
                            {
                                addEffect = true;
                            }
                            else
                            {
                                addEffect = false;
                            }
                        }
                        if (addEffect)
                        {
                            statusEffects.AddStatusEffectSpecial(syringeContentNew, null, curTileData.waterReal.causerAgent, false);
                        }
                        // After an add attempt, every syringe content of the liquid is identified,
                        // not only the current one.
                        if (curTileData.waterReal != null)
                        {
                            for (int j = 0; j < curTileData.waterReal.syringeContents.Count; j++)
                            {
                                statusEffects.IdentifySyringe(curTileData.waterReal.syringeContents[j]);
                            }
                        }
                    }
                    // Players carrying a WaterPistol also fill it with the first syringe content.
                    // The local player fills it directly when the pistol is not flagged isWeapon.
                    // Other player agents send CallRpcFillWaterPistol instead, at most once per
                    // second through fillWaterPistolClientTime unless they just landed. For
                    // example, at a deltaTime of 0.02 the timer of 1 lasts 50 frames.
                    if (isPlayer != 0)
                    {
                        InvItem waterPistol = inventory.FindItem("WaterPistol");
                        if (waterPistol != null)
                        {
                            if (localPlayer)
                            {
                                if (!waterPistol.isWeapon && curTileData.waterReal != null)
                                {
                                    waterPistol.itemFunctions.AddToWaterPistol(waterPistol, this, curTileData.waterReal.syringeContents[0], true, true);
                                }
                            }
                            else if ((fillWaterPistolClientTime <= 0f) || justLanded)
                            {
                                objectMult.CallRpcFillWaterPistol(curTileData.waterReal.syringeContents[0]);
                                fillWaterPistolClientTime = 1f;
                            }
                            else
                            {
                                fillWaterPistolClientTime -= Time.deltaTime;
                            }
                        }
                    }
                }
                // Effect contents follow the syringe pattern with three differences: they are also
                // skipped while recentlyAddedStatusEffect is set, BlockDebuffs blocks
                // antidote-type effects outright, and no identification step runs.
                foreach (string str4 in curTileData.waterReal.effectContents)
                {
                    gettingSyringe = true;
                    bool flag10 = false;
                    foreach (StatusEffect effect in statusEffects.StatusEffectList)
                    {
                        if (effect.statusEffectName == str4)
                        {
                            flag10 = true;
                        }
                    }
                    if (preventStatusEffects)
                    {
                        flag10 = true;
                    }
                    if (recentlyAddedStatusEffect)
                    {
                        flag10 = true;
                    }
                    if (!flag10)
                    {
                        if (!(statusEffects.hasStatusEffect("BlockDebuffs") && statusEffects.IsAntidoteEffect(str4)))
                        {
                            // On the server, for a non-local player agent with a playerColor, the
                            // effect is sent through an RPC and the RecentlyAddedStatusEffect
                            // coroutine is started, instead of being added directly.
                            if (gc.multiplayer && (gc.serverPlayer && playerColor != 0 && !localPlayer))
                            {
                                objectMult.CallRpcAddStatusEffectSpecial(str4, objectNetID, true, NetworkInstanceId.Invalid, false);
                                StartCoroutine(RecentlyAddedStatusEffect());
                            }
                            else
                            {
                                statusEffects.AddStatusEffectSpecial(str4, null, curTileData.waterReal.causerAgent, false);
                            }
                        }
                    }
                    if (isPlayer != 0)
                    {
                        InvItem waterPistol = inventory.FindItem("WaterPistol");
                        if (waterPistol != null)
                        {
                            if (localPlayer)
                            {
                                if (!waterPistol.isWeapon && curTileData.waterReal != null)
                                {
                                    waterPistol.itemFunctions.AddToWaterPistol(waterPistol, this, curTileData.waterReal.effectContents[0], true, true);
                                }
                            }
                            else if ((fillWaterPistolClientTime <= 0f) || justLanded)
                            {
                                objectMult.CallRpcFillWaterPistol(curTileData.waterReal.effectContents[0]);
                                fillWaterPistolClientTime = 1f;
                            }
                            else
                            {
                                fillWaterPistolClientTime -= Time.deltaTime;
                            }
                        }
                    }
                }
            }
            // With the WaterCannon ability, standing in water with no contents restores the
            // equipped special ability's count to its initCount.
            if (statusEffects.hasSpecialAbility("WaterCannon"))
            {
                if (!gettingSyringe && inventory.equippedSpecialAbility != null)
                {
                    inventory.equippedSpecialAbility.invItemCount = inventory.equippedSpecialAbility.initCount;
                }
            }
        }//***********REAL WATER/EFFECT
        // All tile-driven state below depends on curTileData, which is null-checked once here.
        if (curTileData != null)
        {
            // Any water tile marks the agent as over a hole, regardless of which branch ran above.
            if (curTileData.water)
            {
                SetOverHole(true);
            }
            // overDanger is recalculated every frame: true on dangerousToWalk, hole, conveyorBelt,
            // incinerator or futureHole tiles, false otherwise.
            if (curTileData.dangerousToWalk || curTileData.hole || curTileData.conveyorBelt || curTileData.incinerator || curTileData.futureHole)
            {
                overDanger = true;
            }
            else
            {
                overDanger = false;
            }

            // onIce tracks the physics mode already applied, so SetPhysics runs only on
            // transitions. Ghosts and teleporting agents don't switch to ice, and a ghost already
            // on ice is switched back to Normal.
            if (curTileData.ice && (!onIce && !ghost && !teleporting))
            {
                onIce = true;
                movement.SetPhysics("Ice");
            }
            else if ((!curTileData.ice || ghost) && onIce)
            {
                onIce = false;
                movement.SetPhysics("Normal");
            }
            // justLanded lasts for a single late update. It is cleared here after the
            // water-blocking and liquid-pistol code has read it.
            justLanded = false;
            // The stuck-in-wall check runs only where this machine simulates the agent. It is
            // skipped for players in debug mode, needs the server or the local player, and on the
            // server excludes non-local players. It also needs colliders enabled, or the tile to
            // be a lockdown wall.
            if (!gc.debugMode || isPlayer == 0)
            {
                if (gc.serverPlayer || localPlayer)
                {
                    if (!gc.serverPlayer || isPlayer == 0 || localPlayer)
                    {
                        if (brainUpdate.collidersEnabled || curTileData.wallMaterial == wallMaterialType.LockdownWall)
                        {
                            // Only intact walls of the listed materials count. No wall, a
                            // destroyed wall or another material resets timeInWall to 0.
                            if (curTileData.wallMaterial != wallMaterialType.None && !curTileData.destroyedWall)
                            {
                                if (curTileData.wallMaterial == wallMaterialType.Normal || curTileData.wallMaterial == wallMaterialType.Border ||
                                    curTileData.wallMaterial == wallMaterialType.Wood || curTileData.wallMaterial == wallMaterialType.Steel ||
                                    curTileData.wallMaterial == wallMaterialType.Glass || curTileData.wallMaterial == wallMaterialType.LockdownWall)
                                {
                                    bool skipCollisionCheck = false;
                                    // A wall tile outside row 0 is ignored when the tile 0.64
                                    // below it has a destroyed window.
                                    if (curTileData.posY != 0 && gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y - 0.64f)).destroyedWindow)
                                    {
                                        skipCollisionCheck = true;
                                    }
                                    if (!skipCollisionCheck)
                                    {
                                        overWall = true;
                                        // timeInWall counts frames spent in a wall. It does not
                                        // count for ghosts, and on lockdown walls it counts only
                                        // while lockdownWallJustWentUp. These skipped cases leave
                                        // the counter unchanged rather than resetting it.
                                        if (!ghost && (curTileData.wallMaterial != wallMaterialType.LockdownWall || curTileData.lockdownWallJustWentUp))
                                        {
                                            timeInWall++;
                                            if (Time.timeScale != 0f)
                                            {
                                                // The limit is 5 frames, or 60 on a Border wall,
                                                // divided by timeScale. For example, at timeScale
                                                // 0.5 a normal wall needs 10 frames. A zero
                                                // timeScale is excluded before the division, and a
                                                // zero mostRecentLandPosLight2 means there is no
                                                // recorded position to return to.
                                                int tally = 5;
                                                if (curTileData.wallMaterial == wallMaterialType.Border)
                                                {
                                                    tally = 60;
                                                }
                                                if (timeInWall >= tally * (1f / (Time.timeScale)) && mostRecentLandPosLight2 != Vector3.zero)
                                                {
                                                    try
                                                    {
                                                        // The eight surrounding tiles, one tile (0.64) away,
                                                        // are checked. Only when all are intact walls is the
                                                        // agent moved back to mostRecentLandPosLight2. The
                                                        // empty catch discards any exception from these
                                                        // lookups and leaves the position unchanged.
                                                        TileData check_one = gc.tileInfo.GetTileData(new Vector3(tr.position.x + 0.64f, tr.position.y + 0.64f, tr.position.z));
                                                        TileData check_two = gc.tileInfo.GetTileData(new Vector3(tr.position.x + 0.64f, tr.position.y - 0.64f, tr.position.z));
                                                        TileData check_three = gc.tileInfo.GetTileData(new Vector3(tr.position.x + 0.64f, tr.position.y, tr.position.z));
                                                        TileData check_four = gc.tileInfo.GetTileData(new Vector3(tr.position.x, tr.position.y + 0.64f, tr.position.z));
                                                        TileData check_five = gc.tileInfo.GetTileData(new Vector3(tr.position.x, tr.position.y - 0.64f, tr.position.z));
                                                        TileData check_six = gc.tileInfo.GetTileData(new Vector3(tr.position.x - 0.64f, tr.position.y + 0.64f, tr.position.z));
                                                        TileData check_seven = gc.tileInfo.GetTileData(new Vector3(tr.position.x - 0.64f, tr.position.y - 0.64f, tr.position.z));
                                                        TileData check_eight = gc.tileInfo.GetTileData(new Vector3(tr.position.x - 0.64f, tr.position.y, tr.position.z));
                                                        if (check_one.wallMaterial != wallMaterialType.None && !check_one.destroyedWall && check_two.wallMaterial != wallMaterialType.None &&
                                                            !check_two.destroyedWall && check_three.wallMaterial != wallMaterialType.None && !check_three.destroyedWall && check_four.wallMaterial != wallMaterialType.None &&
                                                            !check_four.destroyedWall && check_five.wallMaterial != wallMaterialType.None && !check_five.destroyedWall && check_six.wallMaterial != wallMaterialType.None &&
                                                            !check_six.destroyedWall && check_seven.wallMaterial != wallMaterialType.None && !check_seven.destroyedWall && check_eight.wallMaterial != wallMaterialType.None &&
                                                            !check_eight.destroyedWall)
                                                        { //***** WALL RESPOITIONING INSIDE WALL
                                                            tr.position = mostRecentLandPosLight2;
                                                            curPosLateUpdate = mostRecentLandPosLight2;
                                                        }//***** WALL RESPOITIONING INSIDE WALL
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    timeInWall = 0;
                                }
                            }
                            else
                            {
                                timeInWall = 0;
                            }
                        }
                    }
                }
            }
            // Cop bots, killer robots and electronic agents take water damage, applied by
            // whichever machine drives them (the local player, or the server for NPCs). This
            // happens only while they are alive, not a ghost, not jumping and not disappeared.
            if (copBot || killerRobot || electronic)
            {
                if (localPlayer || (gc.serverPlayer && isPlayer == 0))
                {
                    if (!dead && !ghost && !jumped && !disappeared)
                    {
                        // timeInWater adds up deltaTime, and each time it passes one second the
                        // agent loses 2 health (1 under the LowHealth challenge), so the loss is
                        // about 2 per second. Attacker fields are cleared and the death method is
                        // set first, so a death here is credited to water and nature.
                        if (underWater)
                        {
                            timeInWater += Time.deltaTime;
                            if (Time.timeScale != 0f && timeInWater > 1f)
                            {
                                lastHitByAgent = null;
                                justHitByAgent2 = null;
                                if (!dead)
                                {
                                    deathMethod = "Water";
                                    deathKiller = "Nature";
                                }
                                if (gc.challenges.Contains("LowHealth"))
                                {
                                    statusEffects.ChangeHealth(-1f);
                                }
                                else
                                {
                                    statusEffects.ChangeHealth(-2f);
                                }

                                gc.audioHandler.Play(this, "WithdrawalDamage");
                                timeInWater = 0f;
                            }
                        }
                        else if (curTileData.spillWater)
                        {
                            timeInWater += Time.deltaTime;
                            if (Time.timeScale != 0f && timeInWater > 1f)
                            {
                                lastHitByAgent = null;
                                justHitByAgent2 = null;
                                if (!dead)
                                {
                                    deathMethod = "Water";
                                    deathKiller = "Nature";
                                }

                                if (gc.challenges.Contains("LowHealth"))
                                {
                                    statusEffects.ChangeHealth(-1f);
                                }
                                else
                                {
                                    statusEffects.ChangeHealth(-1f);
                                }

                                gc.audioHandler.Play(this, "WithdrawalDamage");
                                timeInWater = 0f;
                            }
                        }
                    }
                }
            }
        }
        // Sprite container, sprite, item collider, mouse box (off console) and the player's
        // interaction helper are forced to identity rotation. This happens on camera, during a
        // Battle goal, or before loading is fully complete, and only when the container's rotation
        // has changed.
        if (!objectAgent)
        {
            if (onCamera || mostRecentGoalCode == goalType.Battle || !gc.loadCompleteReally)
            {
                if (agentSpriteContainer.rotation != Quaternion.identity)
                {
                    agentSpriteContainer.rotation = Quaternion.identity;
                    agentSpriteTransform.rotation = Quaternion.identity;
                    agentItemColliderTr.rotation = Quaternion.identity;
                    if (!gc.consoleVersion)
                    {
                        agentMouseBoxTr.rotation = Quaternion.identity;
                    }
                    if (isPlayer > 0)
                    {
                        interactionHelper.tr.rotation = Quaternion.identity;
                    }
                }
            }
        }
        // previousPositionTick stores this frame's final position, including any nudge or in-wall
        // reposition above.
        previousPositionTick = curPosLateUpdate;
        if (!objectAgent && onCamera)
        {
            try
            {
                float randomVibrationX = 0f;
                float randomVibrationY = 0f;
                // Adds a random jitter of up to 0.04 on each axis while charging a special lunge,
                // being bitten, about to combust or electrocuted. There is no jitter when dead,
                // zombified, frozen, being arrested or paused.
                if ((objectMult.chargingSpecialLunge || objectMult.gettingBitByAgent != null || aboutToCombust || electrocuted) && !onDeadPlayer && !zombified && !frozen && !hasGettingArrestedByAgent && Time.timeScale != 0f)
                {
                    randomVibrationX = UnityEngine.Random.Range(-0.04f, 0.04f);
                    randomVibrationY = UnityEngine.Random.Range(-0.04f, 0.04f);
                }
                // The sprite is raised 0.08 plus localScale.x/3 − 0.33333, which is about 0 at
                // scale 1 and about 0.333 at scale 2. Its z is −2 + (y − 0.08)/1000, so depth
                // follows screen height; for example, y = 10.08 gives z = −1.99.
                Vector3 sortingPosition = new Vector3(curPosLateUpdate.x + randomVibrationX, curPosLateUpdate.y + 0.08f + randomVibrationY + (agentSpriteTransform.localScale.x / 3f - 0.33333f), -2f + (curPosLateUpdate.y - 0.08f) * 100f / 100000f);
                agentSpriteContainer.position = sortingPosition;
                if (!gc.consoleVersion)
                {
                    // The mouse box sits 0.02 nearer in z than the sprite. Agents scaled above 1
                    // get the same height offset and scale; others get no offset and scale one. An
                    // exception anywhere in this block is discarded and positioning is skipped for
                    // that frame.
                    if (agentSpriteTransform.localScale.x > 1.0f)
                    {
                        agentMouseBoxTr.position = new Vector3(curPosLateUpdate.x + randomVibrationX, curPosLateUpdate.y + 0.08f + randomVibrationY + (agentSpriteTransform.localScale.x / 3f - 0.33333f), agentSpriteContainer.position.z - 0.02f);
                        agentMouseBoxTr.localScale = agentSpriteTransform.localScale;
                    }
                    else
                    {
                        agentMouseBoxTr.position = new Vector3(curPosLateUpdate.x + randomVibrationX, curPosLateUpdate.y + 0.08f + randomVibrationY, agentSpriteContainer.position.z - 0.02f);
                        agentMouseBoxTr.localScale = Vector3.one;
                    }
                }
            }
            catch
            {
            }
            // NPCs show a marker for their relation to a player, by default gc.playerAgent.
            if (isPlayer == 0 && !gc.sessionDataBig.noShowNPCIdentifier)
            {
                Agent closestPlayer = gc.playerAgent;
                // In coop or four-player mode the nearest player is found. A change to a different
                // nearest player is accepted only after previousIdentifierTime (2 seconds) counts
                // down, so the marker doesn't flip quickly. Meanwhile the relation is read against
                // gc.playerAgent. An empty player list leaves dist at the 9999 sentinel, so
                // gc.playerAgent is used.
                if (gc.coopMode || gc.fourPlayerMode)
                {
                    float dist = 9999f;
                    Agent closestAgent = null;
                    for (int i = 0; i < gc.playerAgentList.Count; i++)
                    {
                        Agent agent = gc.playerAgentList[i];
                        float dist2 = Vector2.Distance(curPosition, agent.curPosition);
                        if (dist2 < dist)
                        {
                            closestAgent = agent;
                            dist = dist2;
                        }
                    }
                    if (dist != 9999f)
                    {//Identifier swaps a lot with multiple players
                        if (closestAgent.agentID != previousIdentifierAgentID)
                        {
                            if (previousIdentifierTime > 0f)
                            {
                                previousIdentifierTime -= Time.deltaTime;
                            }
                            else
                            {
                                closestPlayer = closestAgent;
                                previousIdentifierAgentID = closestAgent.agentID;
                                previousIdentifierTime = 2f;
                            }
                        }
                        else
                        {
                            closestPlayer = closestAgent;
                            previousIdentifierAgentID = closestAgent.agentID;
                            previousIdentifierTime = 2f;
                        }
                    }
                }
                relStatus relAsset = relationships.GetRelCode(closestPlayer);
                // Hostile gets the hostile sprite, while Aligned, Loyal and Submissive share the
                // aligned one. identifierRel caches the shown state, so the sprite is set only on
                // a change. The marker is hidden when dead, fallen in a hole, disappeared,
                // invisible or during a cinematic.
                if ((relAsset == relStatus.Hostile || relAsset == relStatus.Aligned || relAsset == relStatus.Loyal || relAsset == relStatus.Submissive) && !dead && !FellInHole() && !disappeared && !gc.cinematic && !invisible && !rogueVisionInvisible)
                {
                    if (relAsset == relStatus.Hostile)
                    {
                        if (identifierRel != relStatus.Hostile)
                        {
                            identifierRel = relStatus.Hostile;
                            playerIdentifier.SetActive(true);
                            tk2dSprite component = playerIdentifier.GetComponent<tk2dSprite>();
                            component.SetSprite(component.GetSpriteIdByName("PlayerIdentifierHostile"));
                        }
                    }
                    else if (relAsset == relStatus.Aligned || relAsset == relStatus.Loyal || relAsset == relStatus.Submissive)
                    {
                        if (identifierRel != relStatus.Aligned)
                        {
                            identifierRel = relStatus.Aligned;
                            playerIdentifier.SetActive(true);
                            tk2dSprite component2 = playerIdentifier.GetComponent<tk2dSprite>();
                            component2.SetSprite(component2.GetSpriteIdByName("PlayerIdentifierAligned"));
                        }
                    }
                }
                else if (identifierRel != relStatus.Neutral)
                {
                    identifierRel = relStatus.Neutral;
                    playerIdentifier.SetActive(false);
                }
            }
        }
        // Image angle is updated for on-camera agents, or for any agent in multiplayer, once
        // loading is complete. The agent must be alive and have an active brain, except on
        // clients.
        if (!objectAgent && (onCamera || gc.multiplayerMode) && gc.loadComplete && !onDeadPlayer && (brain.active || !gc.serverPlayer))
        {
            SetImageAngle();
        }
        // The server mirrors each NPC's opponent, employer and following into network ids on oma,
        // using Invalid for null. The previous* fields hold the last value sent, so an id is
        // written only when its link changes.
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer && isPlayer == 0)
            {
                if (opponent != previousOpponent)
                {
                    SetPreviousOpponent(opponent);
                    if (opponent == null)
                    {
                        oma.NetworkopponentID = NetworkInstanceId.Invalid;
                    }
                    else
                    {
                        oma.NetworkopponentID = opponent.objectNetID;
                    }
                }
                if (employer != previousEmployer)
                {
                    previousEmployer = employer;
                    if (employer == null)
                    {
                        oma.NetworkemployerID = NetworkInstanceId.Invalid;
                    }
                    else
                    {
                        oma.NetworkemployerID = employer.objectNetID;
                    }
                }
                if (following != previousFollowing)
                {
                    previousFollowing = following;
                    if (following == null)
                    {
                        oma.NetworkfollowingID = NetworkInstanceId.Invalid;
                        return;
                    }
                    else
                    {
                        oma.NetworkfollowingID = following.objectNetID;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every sixth call, and never while teleporting, checks whether the chunk under curPosition is
    /// among the loaded tilemaps.
    /// </summary>
    public void StreamingWanderUpdate()
    {
        streamingWanderTimer++;
        if (streamingWanderTimer >= 6 && !teleporting)
        {
            streamingWanderTimer = 0;
            bool foundChunk = false;
            // A null curTileData leaves foundChunk false, so the agent is handled as outside any
            // loaded chunk.
            if (curTileData != null)
            {
                // The chunk position is truncated to integers before being compared with each
                // tilemap's worldChunkPos.
                Vector2 posInt = gc.saveLoadStreaming.GetChunkWorldDataPos(curPosition);
                int intX = (int)posInt.x;
                int intY = (int)posInt.y;
                for (int i = 0; i < gc.streamingWorldController.tilemaps.Count; i++)
                {
                    Vector2 curPos = gc.streamingWorldController.tilemaps[i].worldChunkPos;
                    if (curPos == new Vector2(intX, intY))
                    {
                        foundChunk = true;
                        break;
                    }
                }
            }
            // Acts only for agents whose chunk had been loaded and that aren't already parked by
            // fakeNotActiveStreaming.
            if (!foundChunk && streamingChunkLoaded && !fakeNotActiveStreaming)
            {
                // For wandering agents, an employed agent is teleported next to its employer with
                // a spawn effect and sound, unless both jobCode and jobBigCode are GoHere.
                if ((startingChunkWander != 0 || defaultGoalCode == goalType.WanderFar))
                {
                    if (employer != null && (jobCode != jobType.GoHere || jobBigCode != jobType.GoHere))
                    {
                        tr.position = gc.tileInfo.FindLocationNearLocation(employer.tr.position, employer, 0.32f, 0.96f, true, false);
                        SpawnParticleEffect("Spawn", tr.position);
                        gc.audioHandler.Play(this, "SpawnOnClients");
                        return;
                    }
                    // From here on the agent counts as a wanderer, since startingChunkWander is no
                    // longer 0.
                    if (startingChunkWander == 0)
                    {
                        startingChunkWander = 1;
                    }
                    // An agent whose recorded chunk is the one being destroyed is left alone for
                    // this tick. Otherwise its real position and its tile position on the 32-unit
                    // grid are recorded as its origin.
                    if (startingChunkWanderReal != null && startingChunkWanderReal == gc.streamingWorldController.destroyingChunkReal)
                    {//if agent loaded, don't turn off
                        return;
                    }
                    originalPosReal = tr.position;
                    TileData curTileData32 = gc.tileInfo.GetTileData32(tr.position);
                    originalSpawnerPos = new Vector2(curTileData32.posX, curTileData32.posY);
                }
                else if (startingChunkReal == gc.streamingWorldController.destroyingChunkReal)
                {
                    return;//if agent loaded, don't turn off
                }
                // When StreamingDontDisappear(false) is true, the agent is parked instead of
                // removed. The flag set here stops later checks, a living agent is stopped and its
                // path cleared, non-wanderers return to startingPosition, and world data is saved.
                if (StreamingDontDisappear(false))
                {
                    fakeNotActiveStreaming = true;
                    if (!dead)
                    {
                        rb.velocity = Vector2.zero;
                        movement.StopChargingForward();
                        pathing = 0;
                        movement.PathStop();
                        if (startingChunkWander == 0)
                        {
                            tr.position = startingPosition;
                        }
                    }
                    CheckSaveWorldData();
                    return;
                }

                // Otherwise the agent is logged, saved and recycled. Collision is turned back on
                // and the pool resets it, then it is moved to the end of agentList and agentListGo
                // before ResetAgentRemoveFromLists runs.
                Debug.LogError("Agent went out of bounds: " + this + " - " + tr.position + " - " + startingChunkWander + " - " + startingChunkWanderReal + " - " + gc.streamingWorldController.destroyingChunkReal + " - " + (startingChunkWanderReal == gc.streamingWorldController.destroyingChunkReal));
                CheckSaveWorldData();

                brainUpdate.TurnOnCollision();
                gc.poolsScene.ResetAgent(this);
                gc.poolsScene.agentList.Remove(this);
                gc.poolsScene.agentList.Insert(gc.poolsScene.agentList.Count, this);
                gc.poolsScene.agentListGo.Remove(go);
                gc.poolsScene.agentListGo.Insert(gc.poolsScene.agentListGo.Count, go);
                gc.poolsScene.ResetAgentRemoveFromLists(this);
            }
        }
    }
}
