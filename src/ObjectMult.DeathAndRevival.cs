/*
 * Keeps deaths, knockouts, ghost respawns, revivals, gibbing, disappearing, boxing and teleports
 * in step across networked copies of an agent. Most actions use one routing pattern. A public
 * method does nothing outside multiplayerMode. On the host it calls the matching Rpc directly. On
 * a client it sends a Command, and that Command runs on the server and usually calls the same Rpc.
 * Each Rpc handler then filters by gc.serverPlayer and agent.localPlayer, so the machine that
 * started the action does not apply it a second time. When a client acts on an agent it does not
 * own, it sends the Command through gc.playerAgent's ObjectMult and passes the target's
 * NetworkInstanceId, because a client can only issue Commands from its own player object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{

    [ClientRpc]
    public void RpcRemoveShakedownPerson(NetworkInstanceId myAgentID, int shakedownAmount)
    {
        // Only a remote client whose local player owns this ObjectMult acts on this call; the host
        // and every other client ignore it.
        if (!gc.serverPlayer && agent.localPlayer)
        {
            // ClientScene resolves the network id to this client's copy of the object; if that
            // object is not spawned here, the call does nothing.
            GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
            if (gameObject != null)
            {
                Agent component = gameObject.GetComponent<Agent>();
                RemoveShakedownPerson(component, shakedownAmount);
            }
        }
    }

    /// <summary>
    /// Nothing here changes the agent on the calling machine. Remote copies pick up the box state
    /// through RpcEnterBox, which skips the copy controlled by the local player.
    /// </summary>
    public void EnterBox()
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcEnterBox();
            }
            else
            {
                CallCmdEnterBox();
            }
        }
    }

    [Command]
    public void CmdEnterBox()
    {
        // Runs on the server and only relays the call, so every client receives the Rpc.
        CallRpcEnterBox();
    }

    [ClientRpc]
    public void RpcEnterBox()
    {
        // The owning player is skipped because its own machine already entered the box before
        // reaching this point.
        if (!agent.localPlayer)
        {
            agent.statusEffects.EnterBox();
        }
    }

    /// <summary>
    /// Mirrors EnterBox: the host broadcasts directly, and a client relays through CmdExitBox.
    /// </summary>
    public void ExitBox()
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcExitBox();
            }
            else
            {
                CallCmdExitBox();
            }
        }
    }

    [Command]
    public void CmdExitBox()
    {
        CallRpcExitBox();
    }

    [ClientRpc]
    public void RpcExitBox()
    {
        if (!agent.localPlayer)
        {
            // Same local-player filter as RpcEnterBox.
            agent.statusEffects.ExitBox(false);
        }
    }

    public void Teleport(Vector3 pos, Vector3 oldPos, bool bringOthers, bool enteringBuilding)
    {
        // The host broadcasts only in a streaming world; otherwise it sends nothing. Unlike
        // EnterBox, a client sends the Command only for an agent it controls as its local player.
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                if (gc.streamingWorld)
                {
                    CallRpcTeleport(pos, oldPos, bringOthers, enteringBuilding);
                }
            }
            else if (agent.localPlayer)
            {
                Debug.Log("CmdTeleport");
                CallCmdTeleport(pos, oldPos, bringOthers, enteringBuilding);
            }
        }
    }

    [ClientRpc]
    public void RpcTeleport(Vector3 pos, Vector3 oldPos, bool bringOthers, bool enteringBuilding)
    {
        // The host and the owning client are skipped. On other clients, enteringBuilding is true
        // only while the chunk work below runs and is reset to false at the end. This handler only
        // rebuilds streamed chunks: it builds the teleport map, drops the chunks around oldPos,
        // then sets up chunks around pos. That work is skipped when filledMapChunksTest is already
        // set.
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            Debug.LogError("RpcTeleport " + enteringBuilding);
            agent.enteringBuilding = enteringBuilding;
            if (enteringBuilding && !gc.streamingGen.filledMapChunksTest)
            {
                gc.streamingGen.CreateTestTeleportMap();
                gc.streamingWorldController.RemoveChunksAroundPosition(oldPos);
                gc.streamingWorldController.SetupChunksAroundPosition(null, pos, false);
            }
            
            agent.enteringBuilding = false;
        }
    }
        

    [Command]
    public void CmdTeleport(Vector3 pos, Vector3 oldPos, bool bringOthers, bool enteringBuilding)
    {
        Debug.Log("CmdTeleport " + enteringBuilding);
        // Runs on the server, which performs the actual move. enteringBuilding and
        // tempTeleportOldPos are both set before agent.Teleport runs, so they describe this
        // teleport while it is in progress. enteringBuilding is cleared right after the call.
        agent.enteringBuilding = enteringBuilding;
        tempTeleportOldPos = oldPos;
        agent.Teleport(pos, bringOthers, false);
        agent.enteringBuilding = false;
    }

    public void TeleportEffects(Vector3 pos)
    {
        // Same routing as Teleport, except the host always broadcasts, whether or not the world is
        // streaming.
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                Debug.Log("RpcTeleportEffects " + pos);
                CallRpcTeleportEffects(pos);
            }
            else if (agent.localPlayer)
            {
                Debug.Log("CmdTeleportEffects " + pos);
                CallCmdTeleportEffects(pos);
            }
        }
    }

    [Command]
    public void CmdTeleportEffects(Vector3 pos)
    {
        Debug.Log("CmdTeleportEffects " + pos);
        // The server plays the effects on its own copy but does not rebroadcast them. Other
        // clients see them only when the host itself calls TeleportEffects.
        agent.TeleportEffects(pos);
    }

    [ClientRpc]
    public void RpcTeleportEffects(Vector3 pos)
    {
        // Skips the host, which already played the effects, and the owner, who started them.
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            Debug.Log("RpcTeleportEffects " + pos);
            agent.TeleportEffects(pos);
        }
    }

    public void TeleportReturnEffects(Vector3 pos)
    {
        // Same routing as TeleportEffects, for the effects shown when a teleport returns.
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                Debug.Log("RpcTeleportReturnEffects " + pos);
                CallRpcTeleportReturnEffects(pos);
            }
            else if (agent.localPlayer)
            {
                Debug.Log("CmdTeleportReturnEffects " + pos);
                CallCmdTeleportReturnEffects(pos);
            }
        }
    }

    [Command]
    public void CmdTeleportReturnEffects(Vector3 pos)
    {
        Debug.Log("RpcTeleportReturnEffects " + pos);
        // As in CmdTeleportEffects, the server plays the effects locally and does not forward them
        // to other clients.
        agent.TeleportReturnEffects(pos);
    }

    [ClientRpc]
    public void RpcTeleportReturnEffects(Vector3 pos)
    {
        // Skips the host and the owning client for the same reason as RpcTeleportEffects.
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            Debug.Log("RpcTeleportReturnEffects " + pos);
            agent.TeleportReturnEffects(pos);
        }
    }

    [ClientRpc]
    public void RpcTeleportToLocation(Vector3 pos)
    {
        // The filter is reversed here. Only the remote client that owns this agent runs the move,
        // because that client controls its own position.
        if (!gc.serverPlayer && agent.localPlayer)
        {
            Debug.Log("RpcTeleportToLocation " + pos);

            agent.gc.audioHandler.Play(agent, "Spawn");
            // The first effect uses the position from before the move and the second uses the new
            // one, so both ends of the jump show a spawn effect.
            agent.SpawnParticleEffect("Spawn", agent.tr.position);
            // Only x and y come from pos; z is kept. For example, pos (10, 5, 0) with the agent at
            // z = -1 moves it to (10, 5, -1). Velocity is zeroed afterwards so the agent does not
            // keep drifting from its old momentum.
            agent.Teleport(new Vector3(pos.x, pos.y, agent.tr.position.z), false, true);
            agent.rb.velocity = Vector2.zero;
            agent.SpawnParticleEffect("Spawn", agent.tr.position, false);
        }
    }

    public void Gib(int gibType)
    {
        // The host broadcasts without applying the gib in this method. A client's Command both
        // applies it on the server and rebroadcasts it.
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcGib(gibType);
            }
            else
            {
                CallCmdGib(gibType);
            }
        }
    }

    [Command]
    public void CmdGib(int gibType)
    {
        // gibType 0 is a normal gib, 1 an ice gib and 2 a ghost gib. Any other value applies
        // nothing here but is still broadcast, and clients ignore it in the same way.
        if (gibType == 0)
        {
            agent.statusEffects.NormalGib();
        }
        else if (gibType == 1)
        {
            agent.statusEffects.IceGib();
        }
        else if (gibType == 2)
        {
            agent.statusEffects.GhostGib();
        }
        CallRpcGib(gibType);
    }

    [ClientRpc]
    public void RpcGib(int gibType)
    {
        // The host and the owning client are skipped, so each copy runs the gib once.
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            if (gibType == 0)
            {
                agent.statusEffects.NormalGib();
            }
            else if (gibType == 1)
            {
                agent.statusEffects.IceGib();
            }
            else if (gibType == 2)
            {
                agent.statusEffects.GhostGib();
            }
        }
    }

    public void Disappear()
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcDisappear();
            }
            else
            {
                CallCmdDisappear();
            }
        }
    }

    /// <summary>
    /// On the host this sends the same RpcDisappear as Disappear. Only the client path goes through
    /// a Command that also marks the level as finished.
    /// </summary>
    public void DisappearEndOfLevel()
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcDisappear();
            }
            else
            {
                CallCmdDisappearEndOfLevel();
            }
        }
    }

    [Command]
    public void CmdDisappearEndOfLevel()
    {
        // These flags are set on the server's copy before Disappear runs. Clients receive only
        // RpcDisappear, so this call does not send the flags to them.
        agent.finishedLevel = true;
        agent.finishedLevelImmediate = true;
        agent.fakeDead = true;
        agent.statusEffects.Disappear();
        CallRpcDisappear();
    }

    [Command]
    public void CmdDisappear()
    {
        agent.statusEffects.Disappear();
        CallRpcDisappear();
    }

    [Command]
    public void CmdDisappearNoDead()
    {
        // Calls Disappear(true) and sends the matching Rpc, so remote copies use the same variant
        // as the server.
        agent.statusEffects.Disappear(true);
        CallRpcDisappearNoDead();
    }

    [ClientRpc]
    public void RpcDisappear()
    {
        // Skips the host and the owner, which already ran Disappear.
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            agent.statusEffects.Disappear();
        }
    }

    [ClientRpc]
    public void RpcDisappearNoDead()
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            agent.statusEffects.Disappear(true);
        }
    }

    [ClientRpc]
    public void RpcDisappearWarZoneSpecial()
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            // The same filter applies, with the (false, true) variant of Disappear.
            agent.statusEffects.Disappear(false, true);
        }
    }

    // Finds the nearest empty mech and makes it disappear
    public void MechDisappear()
    {
        // Only the server searches for a mech. A client forwards the request to CmdMechDisappear,
        // which reruns this method on the server.
        if (gc.serverPlayer)
        {
            Agent closestDeadMechAgent = null;
            // The search starts at 9999, so a mech 9999 or more units away is never picked. The
            // comparison is strict, so on a tie the first mech in agentList wins. For example,
            // empty mechs at distances 5 and 3 give the one at 3.
            float num = 9999f;
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                // This local variable hides the field, which is why the distance line reaches the
                // caller through this.agent.
                Agent agent = gc.agentList[i];
                if (agent.mechEmpty)
                {
                    float num2 = Vector2.Distance(agent.tr.position, this.agent.tr.position);
                    if (num2 < num)
                    {
                        closestDeadMechAgent = agent;
                        num = num2;
                    }
                }
            }
            if (closestDeadMechAgent != null)
            {
                closestDeadMechAgent.SpawnParticleEffect("Spawn", closestDeadMechAgent.tr.position);
                // The collider is turned off before Disappear so nothing collides with the mech
                // while it vanishes. Because this runs on the server, objectMult.Disappear
                // broadcasts through RpcDisappear.
                closestDeadMechAgent.GetComponent<CircleCollider2D>().enabled = false;
                closestDeadMechAgent.statusEffects.Disappear();
                closestDeadMechAgent.objectMult.Disappear();
                closestDeadMechAgent.fakeDead = true;
            }
        }
        else
        {
            CallCmdMechDisappear();
        }
    }

    [Command]
    public void CmdMechDisappear()
    {
        // This runs on the server, where gc.serverPlayer is true, so the call takes the search
        // branch instead of sending another Command.
        MechDisappear();
    }

    public void SetupDeath(bool knockedOut, bool arrested, bool resurrect)
    {
        // The default overload plays death sounds, because noSFX is false.
        SetupDeath(knockedOut, arrested, resurrect, false);
    }

    public void SetupDeath(bool knockedOut, bool arrested, bool resurrect, bool noSFX)
    {
        Debug.Log("SetupDeath: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + knockedOut + " - " + arrested + " - " + resurrect + " - " + noSFX);
        if (gc.multiplayerMode)
        {
            // flag marks a non-host client reporting an NPC's real death (not a knockout) when the
            // last hitter was this client's own player or an agent mind-controlled by that player.
            // This lets the client that landed the killing hit tell the server about it.
            bool flag = false;
            if (!gc.serverPlayer && agent.justHitByAgent2 != null && agent.isPlayer == 0 && !knockedOut)
            {
                if (agent.justHitByAgent2 != null && 
                    (agent.justHitByAgent2.localPlayer || agent.justHitByAgent2.mindControlAgent == gc.playerAgent))
                {
                    flag = true;
                }
            }
            if (gc.serverPlayer)
            {
                // The host broadcasts deaths of NPCs and of its own player. It does not broadcast
                // here for another client's player, because that client reports its own death.
                if (agent.isPlayer == 0 || agent.localPlayer)
                {
                    CallRpcSetupDeath(knockedOut, arrested, resurrect, noSFX);
                }
            }
            else if (!gc.serverPlayer && agent.localPlayer || flag)
            {
                if (agent.localPlayer)
                {
                    // The client's own player death goes through CmdSetupDeath, which takes no
                    // noSFX argument, so the broadcast always plays sounds.
                    CallCmdSetupDeath(knockedOut, arrested, resurrect);
                }
                else
                {
                    Debug.Log("CmdSetupDeathNPC");
                    // An NPC is reported through the local player's ObjectMult, with the NPC's net
                    // id, because the client cannot send Commands from the NPC's object.
                    gc.playerAgent.objectMult.CallCmdSetupDeathNPC(agent.objectNetID, knockedOut, arrested, resurrect);
                }
            }
        }
    }

    [Command]
    public void CmdSetupDeath(bool knockedOut, bool arrested, bool resurrect)
    {
        Debug.Log("CmdSetupDeath: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + knockedOut + " - " + arrested + " - " + resurrect);
        // Relays with noSFX fixed to false.
        CallRpcSetupDeath(knockedOut, arrested, resurrect, false);
    }

    [Command]
    public void CmdSetupDeathNPC(NetworkInstanceId myAgentID, bool knockedOut, bool arrested, bool resurrect)
    {
        GameObject gameObject = NetworkServer.FindLocalObject(myAgentID);
        if (gameObject != null)
        {
            Agent component = gameObject.GetComponent<Agent>();
            Debug.Log("CmdSetupDeathNPC: " + component + " - " + component.localPlayer + " - " + gc.serverPlayer + " - " + component.isPlayer 
                + " - " + knockedOut + " - " + arrested + " - " + resurrect + " - " + component.dead + " - " + component.health);
            // The server kills the NPC through ChangeHealth instead of broadcasting a death. This
            // lets its normal death path run. An NPC that is already dead, or at 0 health or
            // below, is left alone, so repeated reports from several clients do nothing. For
            // example, health 35 becomes ChangeHealth(-35).
            if (!component.dead && component.health > 0f)
            {
                Debug.LogError("CmdSetupDeathNPC Real");
                component.statusEffects.ChangeHealth(-component.health);
            }
        }
    }

    // Actually does the death here, client-side
    [ClientRpc]
    public void RpcSetupDeath(bool knockedOut, bool arrested, bool resurrect, bool noSFX)
    {
        Debug.Log("RpcSetupDeath: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer 
            + " - " + agent.killedOnClient + " - " + knockedOut + " - " + arrested + " - " + resurrect + " - " + noSFX);
        // The owning client is skipped. The host skips NPCs, whose death it has already handled
        // itself, but it still applies remote players' deaths.
        if (!agent.localPlayer)
        {
            if (!gc.serverPlayer || agent.isPlayer != 0)
            {
                // If this client already killed the agent locally, the whole effect block is
                // skipped. The flag is reset after the block, so the next death is handled
                // normally.
                if (!agent.killedOnClient)
                {
                    if (knockedOut)
                    {
                        // The knockout sound is skipped while the ChloroformAgent sound plays or
                        // when the agent was arrested. Dizzy stars appear only when the agent was
                        // not arrested.
                        if (!gc.audioHandler.soundsPlaying.Contains("ChloroformAgent") && !arrested)
                        {
                            gc.audioHandler.Play(agent, "AgentKnockOut");
                        }
                        if (!arrested)
                        {
                            gc.spawnerMain.SpawnStateIndicator(agent, "DizzyStars");
                        }
                    }
                    else
                    {
                        if (!noSFX)
                        {
                            gc.audioHandler.Play(agent, "AgentDie");
                        }
                        // Player agents get the PlayerDeath sound in addition to AgentDie.
                        // PlayerDeath still plays when noSFX is set.
                        if (agent.isPlayer != 0)
                        {
                            gc.audioHandler.Play(agent, "PlayerDeath");
                        }
                    }

                    if (resurrect)
                    {
                        // This handler only ever sets resurrect to true; it never clears it.
                        agent.resurrect = true;
                    }
                    if (agent.lightReal != null)
                    {
                        agent.lightReal.tr.localPosition = new Vector3(0f, -0.2f, 0f);
                    }
                    // Clears any speech bubble. The justDied flags are set before JustDiedChange
                    // starts, and that coroutine works from them.
                    agent.Say("", true);
                    agent.dead = true;
                    agent.justDied = true;
                    agent.justDied2 = true;
                    StartCoroutine(agent.statusEffects.JustDiedChange());
                    gc.audioHandler.StopSoundsOnDeath(agent);
                    StartCoroutine(agent.statusEffects.EndJustHitByAgent());
                    agent.bulletsCanPass = true;
                    // Resets the inner gun container's offset before the gun is hidden.
                    agent.gun.gunContainerTr.transform.Find("GunContainer2").transform.localPosition = Vector3.zero;
                    agent.gun.HideGun();
                    if (agent.gun.thrownItemTarget != null)
                    {
                        agent.gun.thrownItemTarget.SetActive(false);
                    }
                    agent.melee.meleeHitbox.SetDisabled();
                    agent.agentItemColliderTr.gameObject.SetActive(false);
                    agent.UnTrip();
                    agent.UnJump();
                    agent.statusEffects.FreeSlavesOnDeath();
                    // Only the host destroys the agent's danger.
                    if (gc.serverPlayer && agent.danger != null)
                    {
                        agent.danger.DestroyLate();
                    }
                    if (!resurrect)
                    {
                        // Explosion-on-death checks are skipped when the agent is going to be
                        // resurrected.
                        agent.statusEffects.ExplodeAfterDeathChecks();
                    }
                    if (gc.serverPlayer)
                    {
                        // Only the host clears fights that other agents had challenged this agent
                        // to, and sets their feelings toward it back to neutral.
                        for (int i = 0; i < gc.agentList.Count; i++)
                        {
                            if (gc.agentList[i].challengedToFightAgent == agent)
                            {
                                gc.agentList[i].challengedToFight = 0;
                                gc.agentList[i].challengedToFightAgentID = 0;
                                gc.agentList[i].challengedToFightAgent = null;
                                gc.agentList[i].SetFollowing(null);
                                gc.agentList[i].relationships.SetRelHate(agent, 0);
                                gc.agentList[i].relationships.SetRel(agent, "Neutral");
                            }
                        }
                    }
                }
            }
        }
        // Runs on every machine, including ones that skipped the block above, so a stale
        // killedOnClient cannot suppress a later death.
        agent.killedOnClient = false;
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            Agent item = gc.playerAgentList[i];
            if (item.localPlayer && item.interactionHelper.isActiveAndEnabled)
            {
                // Local players' interaction helpers are refreshed so their options reflect the
                // death.
                item.interactionHelper.StartCoroutine(item.interactionHelper.RefreshMe());
            }
        }
    }

    public void RespawnAsGhost()
    {
        Debug.Log("RespawnAsGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        // Routing matches SetupDeath: the host broadcasts for NPCs and its own player, and a
        // client sends only for its own player.
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                if (agent.isPlayer == 0 || agent.localPlayer)
                {
                    CallRpcRespawnAsGhost();
                }
            }
            else if (!gc.serverPlayer && agent.localPlayer)
            {
                CallCmdRespawnAsGhost();
            }
        }
    }

    [Command]
    public void CmdDieAfterKnockout()
    {
        Debug.Log("CmdDieAfterKnockout: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " +
            agent.KnockedOut());
        // The server clears every knockout flag on its copy, puts the normal animation indicator
        // back, and resets the whole-body sprite mode to 0 with the eyes visible. Nothing is
        // broadcast from here.
        agent.KnockedOut();
        agent.knockedOut = false;
        agent.knockedOutLocal = false;
        agent.sleepKnockedOut = false;
        gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
        agent.agentHitboxScript.eyesWBGO.SetActive(true);
        agent.agentHitboxScript.wholeBodyMode = 0;
        agent.agentHitboxScript.SetWBSprites();
    }

    [Command]
    public void CmdRespawnAsGhost()
    {
        Debug.Log("CmdRespawnAsGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        CallRpcRespawnAsGhost();
    }

    [ClientRpc]
    public void RpcRespawnAsGhost()
    {
        Debug.Log("RpcRespawnAsGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        // The owner is skipped, and the host skips NPCs, the same filter as RpcSetupDeath.
        if (!agent.localPlayer)
        {
            if (gc.serverPlayer && agent.isPlayer == 0)
            {
                return;
            }
            // The agent is turned into a ghost that is no longer dead, has health 0, and lets
            // bullets and melee pass. All status effects are cleared before Ghost is added, so
            // Ghost is the only effect left.
            agent.dead = false;
            agent.bodyVanished = false;
            agent.bulletsCanPass = true;
            agent.meleeCanPass = true;
            agent.knockedOut = false;
            agent.knockedOutLocal = false;
            agent.gibbed = false;
            agent.gun.enabled = true;
            agent.melee.enabled = true;
            agent.SetOverHole(false);
            agent.fellInHole = false;
            agent.fellInHoleWhileDead = false;
            agent.agentHitboxScript.dontHitItems = true;
            agent.burnt = false;
            agent.ghost = true;
            agent.objectSprite.flashingRepeatedly = false;
            agent.statusEffects.RemoveAllStatusEffects(false);
            agent.statusEffects.AddStatusEffect("Ghost", false);
            agent.objectSprite.agentColorDirty = true;
            agent.health = 0f;
            agent.interactingAgent = null;
            agent.agentHitboxScript.ExitWater(false);
            // The shadow is shown unless the RogueVision challenge is active and the agent is
            // invisible under it.
            if (!gc.challenges.Contains("RogueVision") || !agent.rogueVisionInvisible)
            {
                agent.agentHitboxScript.shadowGO.SetActive(true);
            }
            agent.objectSprite.SetRenderer("Off");
            if (agent.lightReal != null)
            {
                agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
            }
            // Layer 17 is used while the agent is a ghost; RpcReturnFromGhost moves it back to
            // layer 20.
            agent.go.layer = 17;
            agent.agentItemColliderTr.gameObject.SetActive(false);
            agent.GetComponent<Rigidbody2D>().isKinematic = false;
            agent.EnableColliderIfPossible();
            agent.EnableHitboxes(true);
            agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
            if (!gc.consoleVersion)
            {
                // Mouseboxes are enabled only on non-console builds.
                agent.EnableMouseboxes(true);
            }
            agent.disappeared = false;
            agent.agentSpriteTransform.gameObject.SetActive(true);
            if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode)
            {
                if (agent.isPlayer > 0 && agent.playerIdentifier != null)
                {
                    agent.playerIdentifier.gameObject.SetActive(true);
                }
            }
            agent.agentHitboxScript.shadowGO.SetActive(true);
            if (agent.lightReal != null)
            {
                agent.lightReal.gameObject.SetActive(true);
            }
            agent.agentHitboxScript.UpdateAnim();
            // A ghost always starts with the fist equipped.
            agent.inventory.equippedWeapon = agent.inventory.fist;
        }
    }

    public void ReturnFromGhost(int myHealth)
    {
        Debug.Log("ReturnFromGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        if (gc.multiplayerMode)
        {
            // There are three routes. The host broadcasts. A client reviving its own player sends
            // a Command. A client reviving another agent sends CmdReturnFromGhost2 through its own
            // player, with the target's net id.
            if (gc.serverPlayer)
            {
                CallRpcReturnFromGhost(myHealth);
            }
            else if (!gc.serverPlayer && agent.localPlayer)
            {
                CallCmdReturnFromGhost(myHealth);
            }
            else if (!gc.serverPlayer && !agent.localPlayer)
            {
                gc.playerAgent.objectMult.CallCmdReturnFromGhost2(agent.objectNetID, myHealth);
            }
        }
    }

    [Command]
    public void CmdReturnFromGhost(int myHealth)
    {
        Debug.Log("CmdReturnFromGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        CallRpcReturnFromGhost(myHealth);
    }

    [Command]
    public void CmdReturnFromGhost2(NetworkInstanceId myAgentID, int myHealth)
    {
        Debug.Log("CmdReturnFromGhost2: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        GameObject gameObject = NetworkServer.FindLocalObject(myAgentID);
        if (gameObject != null)
        {
            // The Rpc is sent from the target's own ObjectMult, so it runs on that agent's copies
            // rather than on the sender's.
            gameObject.GetComponent<Agent>().objectMult.CallRpcReturnFromGhost(myHealth);
        }
    }

    // Bring an NPC or remote player back from the ghost plane
    [ClientRpc]
    public void RpcReturnFromGhost(int myHealth)
    {
        Debug.Log("RpcReturnFromGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        // Remote copies only undo the ghost visuals and physics here. The health change happens on
        // the owner's machine below.
        if (!agent.localPlayer)
        {
            if (gc.serverPlayer && agent.isPlayer == 0)
            {
                return;
            }
            agent.bulletsCanPass = false;
            agent.meleeCanPass = false;
            agent.ghost = false;
            agent.statusEffects.RemoveStatusEffect("Ghost", false);
            agent.objectSprite.agentColorDirty = true;
            gc.audioHandler.Play(agent, "AgentRevive");
            agent.objectSprite.SetRenderer("Off");
            // Layer 20 undoes the ghost layer 17 set in RpcRespawnAsGhost.
            agent.go.layer = 20;
            agent.agentItemColliderTr.gameObject.SetActive(true);
            if (gc.serverPlayer && agent.hasDangerMajorMinor)
            {
                // Only the host spawns the agent's MajorMinor danger again.
                gc.spawnerMain.SpawnDanger(agent, "MajorMinor", "Huge");
            }
        }
        if (agent.localPlayer)
        {
            // Only the owning machine runs the full return from ghost with the given health.
            agent.statusEffects.ReturnFromGhost(myHealth);
        }
    }

    public void Resurrect()
    {
        Debug.Log("Resurrect: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + (int)agent.health + " - " + agent.zombified);
        if (gc.multiplayerMode)
        {
            // Health is cut to an int before it is sent, so 12.7 becomes 12. wasKnockedOut is
            // always false on this path.
            if (gc.serverPlayer)
            {
                if (agent.isPlayer == 0 || agent.localPlayer)
                {
                    CallRpcResurrect(false, (int)agent.health, agent.zombified);
                }
            }
            else if (!gc.serverPlayer && agent.localPlayer)
            {
                CallCmdResurrect(false, (int)agent.health, agent.zombified);
            }
        }
    }

    public void ResurrectFromKnockout(Agent myAgent)
    {
        Debug.Log("ResurrectFromKnockout: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " +
            myAgent);
        if (gc.multiplayerMode)
        {
            // The id sent belongs to myAgent, not to this ObjectMult's agent. The host broadcasts
            // it, and a client asks the server to resurrect that agent.
            if (gc.serverPlayer)
            {
                CallRpcResurrectFromKnockout(myAgent.objectNetID);
            }
            else if (!gc.serverPlayer)
            {
                Debug.Log("CmdResurrectFromKnockout");
                CallCmdResurrectFromKnockout(myAgent.objectNetID);
            }
        }
    }

    [Command]
    public void CmdResurrectFromKnockout(NetworkInstanceId myAgentID)
    {
        Debug.Log("CmdResurrectFromKnockout: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        GameObject gameObject = NetworkServer.FindLocalObject(myAgentID);
        if (gameObject != null)
        {
            Agent component = gameObject.GetComponent<Agent>();
            Debug.Log("CmdResurrectFromKnockout " + component);
            // The server resurrects the target itself and sends no Rpc from here.
            component.statusEffects.Resurrect(true);
        }
    }

    [ClientRpc]
    public void RpcResurrectFromKnockout(NetworkInstanceId myAgentID)
    {
        Debug.Log("RpcResurrectFromKnockout: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
        if (gameObject != null)
        {
            Agent component = gameObject.GetComponent<Agent>();
            // Only a remote client whose local player is the target resurrects it here. The host
            // and every other client ignore the call.
            if (!gc.serverPlayer && component.localPlayer)
            {
                component.statusEffects.Resurrect(true);
                Debug.Log("RpcResurrectFromKnockout - " + component);
            }
        }
    }

    [Command]
    public void CmdResurrect(bool wasKnockedOut, int agentHealth, bool isZombie)
    {
        Debug.Log("CmdResurrect: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer 
            + " - " + wasKnockedOut + " - " + agentHealth + " - " + isZombie);
        // Relays the client's values unchanged to all copies.
        CallRpcResurrect(wasKnockedOut, agentHealth, isZombie);
    }
}
