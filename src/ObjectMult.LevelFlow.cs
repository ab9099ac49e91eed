/*
 * Drives the multiplayer level lifecycle for one networked player object: spawning in after a
 * load, noticing that every player is down, ending the demo, moving all machines to the next,
 * continued or restarted level, and quitting. Most actions follow one pattern: the host
 * (gc.serverPlayer) acts and broadcasts a ClientRpc that non-host clients obey, and a client first
 * asks the host with a Command. Several coroutines poll shared gc load flags before acting, so
 * messages that arrive mid-load wait for the level. Per-level characters, starting followers,
 * bodyguard dialogue, syringe tables and modified chunk wall, object and floor data are also
 * passed from host to clients here.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public partial class ObjectMult : ObjectMultPlayfield {

    /// <summary>
    /// Spawns this player into the level. It polls gc.loadCompleteEarly every frame, so it can be
    /// started before the level exists.
    /// </summary>
    IEnumerator PlayerReadyWait() {
        while (!gc.loadCompleteEarly) {
            yield return null;
        }
        //Spawn the player
        agent.SetInvisible(false);
        agent.statusEffects.Reappear();
        // hasSetup is cleared first so StartSetup2 runs a fresh hitbox setup instead of treating
        // the old one as done; prevDir is emptied so the next facing direction counts as a change.
        agent.agentHitboxScript.hasSetup = false;
        agent.agentHitboxScript.StartSetup2();
        agent.agentHitboxScript.prevDir = "";

        //Particles, sounds
        gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position, 0f);
        gc.audioHandler.Play(agent, "Spawn");

        //Let brain be active now
        agent.SetBrainActive(true);

        //Make move to camera happen instantly
        agent.AgentOnCamera();
        // AgentLateUpdate runs straight after AgentOnCamera, so the camera move takes effect this
        // frame and not at the next late update.
        agent.AgentLateUpdate();

        //Let other agent's brains become active
        agent.oma.notReadyToEnterLevel = false;

        agent.readyToEnterLevel = true;
        agent.agentHitboxScript.SetCantShowHairUnderHeadPiece();
        agent.agentHitboxScript.MustRefresh();
        // The colour is marked dirty together with MustRefresh above, so the sprite is redrawn
        // with the player's colours.
        agent.objectSprite.agentColorDirty = true;
        agent.objectSprite.SetRenderer("Off");

        //Load any leftover equipped gun content
        LoadEquippedWeaponContent();

        // justSpawnedMult stays true for one second of scaled game time (WaitForSeconds), then
        // clears. If the coroutine is stopped in between, the flag stays true.
        agent.justSpawnedMult = true;
        yield return new WaitForSeconds(1);
        agent.justSpawnedMult = false;
    }

    /// <summary>
    /// Works on either side. The host broadcasts the camera switch itself. A client sends a Command
    /// so that the host broadcasts it. Outside multiplayer nothing happens.
    /// </summary>
    public void SwitchCameraAtExit() {
        if (gc.multiplayerMode) {
            if (gc.serverPlayer) {
                CallRpcSwitchCameraAtExit();
            } else {
                CallCmdSwitchCameraAtExit();
            }
        }
    }

    [Command]
    public void CmdSwitchCameraAtExit() {
        // Runs on the host for a client's request and turns it into the broadcast that every
        // client receives.
        CallRpcSwitchCameraAtExit();
    }

    [ClientRpc]
    public void RpcSwitchCameraAtExit() {
        // Every machine receives this for the same player object. Only a machine whose camera
        // follows this agent moves the camera, and it moves it to its own gc.playerAgent.
        if (gc.cameraScript.playerAgent == agent) {
            //Only switch it if it the camera is on yourself
            gc.exitPoint.SwitchCameraMult(gc.playerAgent);
        }
    }

    [Command]
    public void CmdSwitchCameraForNetworkVisibility(int myPlayerColor) {
        Debug.Log("COMMAND SWITCH");

        // Server-side lookup by colour. There is no break, so if several players share the colour
        // the last one in gc.playerAgentList wins. With no match, netAgent keeps its old value.
        for (int i = 0; i < gc.playerAgentList.Count; i++) {
            if (gc.playerAgentList[i].playerColor == myPlayerColor) {
                agent.objectMultAgent.netAgent = gc.playerAgentList[i];
                Debug.Log("SWITCH: " + gc.playerAgentList[i]);
            }
        }
    }

    //For mult only! To avoid a player restarting the level right as another player is spawning in, we wait until up to x seconds such that everyone has died or ghosted first
    public void WaitForEveryoneToDie() {
        // Only the host's own local player object runs the check. The flag is set before the
        // coroutine starts, so calls made while it is true do not start a second wait.
        if (gc.multiplayerMode && gc.serverPlayer && agent.localPlayer && waitingForEveryoneToDie == false) {
            waitingForEveryoneToDie = true;
            StartCoroutine(WaitForEveryoneToDie2());
        }
    }

    /// <summary>
    /// Counts consecutive 0.1 second checks in which every non-null player is down. A failing
    /// player or a changed player count resets the count to zero, and the loop ends when it reaches
    /// 10. Example: all players are down on ticks 1 to 6, then one is resurrecting on tick 7. The
    /// count drops to 0, and ten more clean ticks, about one more second, are needed.
    /// </summary>
    public IEnumerator WaitForEveryoneToDie2() {
        int everyoneDied = 0;

        while (everyoneDied < 10) {
            yield return new WaitForSeconds(0.1f);

            // The count is raised first and the checks below may zero it, so a tick only counts if
            // no player resets it.
            everyoneDied += 1;

            for (int i = 0; i < gc.playerAgentList.Count; i++) {
                Agent playerAgent = gc.playerAgentList[i];
                // Null entries are skipped and never reset the count.
                if (playerAgent != null) {
                    // A player counts as down only when dead or a ghost, not knocked out,
                    // resurrecting or teleporting, and not merely fallen in a hole while health is
                    // still above zero.
                    if (playerAgent.dead || playerAgent.ghost) {
                        if (!playerAgent.KnockedOut() && !playerAgent.resurrect && !playerAgent.teleporting) {
                            if (!playerAgent.FellInHole() || playerAgent.health <= 0) {
                                // This reads as (neither finished flag set) or suicided, because
                                // && binds tighter than ||. A player who finished the level
                                // without suiciding resets the count.
                                if (!playerAgent.finishedLevel && !playerAgent.finishedLevelImmediate || playerAgent.suicided) {
                                    if (!playerAgent.fakeDead || playerAgent.suicided || (!playerAgent.finishedLevelImmediate && !playerAgent.finishedLevel) || playerAgent.health <= 0) {
                                        //Fine!
                                    }
                                    else {
                                        everyoneDied = 0;
                                    }
                                }
                                else {
                                    everyoneDied = 0;
                                }
                            }
                            else {
                                everyoneDied = 0;
                            }
                        }
                        else {
                            everyoneDied = 0;
                        }
                    }
                    else {
                        everyoneDied = 0;
                    }
                }
            }

            //Make sure that number of players doesn't get less somehow
            if (gc.playerAgentList.Count != gc.networkManagerB.FindNumPlayers()) {
                everyoneDied = 0;
            }
        }

        //Don't do AllDead stuff, such as a Game Over, if we died via suicide (because we already pressed the Restart key)
        if (gc.playerAgent.suicided == false) {
            //Alert everyone that everyone has died
            CallRpcAllDead(gc.playerAgent.suicided);
        }
    }

    [ClientRpc]
    public void RpcAllDead(bool suicided) {
        // This runs on every machine, host included, so each one runs its own AllDead.
        AllDead(suicided);
    }

    //Called by server player if it knows that everyone has died
    public void AllDead(bool suicided) {
        // Also called directly with suicided true by ClientSuicide3 on a client, without any
        // broadcast.
        StartCoroutine(AllDead2(suicided));
    }

    IEnumerator AllDead2(bool suicided) {
        // A death broadcast that arrives mid-load is applied only once gc.loadCompleteReally is
        // set.
        while (!gc.loadCompleteReally) {
            yield return null;
        }

        for (int i = 0; i < gc.playerAgentList.Count; i++) {
            Agent playerAgent = gc.playerAgentList[i];
            // Only the machine's own player can reach the failsafe branch. Other players are only
            // gibbed, and only if they are ghosts.
            if (playerAgent == gc.playerAgent) {
                // When suicided is true, no ghost is gibbed, neither this player nor any other.
                if (playerAgent.ghost && !suicided) {
                    playerAgent.statusEffects.GhostGib();
                    gc.ScreenShake(0.5f, 40, playerAgent.tr.position, null);
                }
                else {
                    // Failsafe for a local player who is neither a ghost to gib nor dead. Every
                    // finished-level and fake-dead flag is cleared first. Then Invincible is
                    // removed and 200 health is taken away, with a screen shake and a noise at the
                    // player.
                    if (!playerAgent.dead) {
                        Debug.Log("AllDead Failsafe");
                        playerAgent.finishedLevel = false;
                        playerAgent.finishedLevelImmediate = false;
                        playerAgent.finishedLevelImmediateMult = false;
                        playerAgent.fakeDead = false;
                        gc.finishedLevel = false;
                        playerAgent.statusEffects.RemoveStatusEffect("Invincible", false);
                        playerAgent.statusEffects.ChangeHealth(-200);

                        gc.ScreenShake(0.5f, 40, playerAgent.tr.position, null);
                        gc.spawnerMain.SpawnNoise(playerAgent.tr.position, 3, null, null, playerAgent);
                    }
                }
            }
            else {
                //Gib other agent's ghosts. Basically, they died
                if (playerAgent.ghost && !suicided) {
                    playerAgent.statusEffects.GhostGib();
                    gc.ScreenShake(0.5f, 40, playerAgent.tr.position, null);
                }
            }

            // Every listed player ends with stopTime set and fakeDead cleared, whichever branch
            // ran.
            playerAgent.stopTime = true;
            playerAgent.fakeDead = false;
        }

        //Reset the next character to use for the player (if you are playing stranger things)
        for (int i = 0; i < gc.playerAgentList.Count; i++) {
            // Clears multNextCharacter for every player, not only the local one.
            gc.playerAgentList[i].multNextCharacter = "";
        }

        StartCoroutine(gc.mainGUI.questNotification.Dead());

        // allDead is set last, after the quest notification coroutine has started.
        allDead = true;
    }

    /// <summary>
    /// Server-side. The demoOver guard makes it run once even if several clients send it.
    /// </summary>
    [Command]
    public void CmdDemoOver() {
        //Start loading menu music at end of the demo, before the Game Over screen shows up
        if (gc.menuGUI.demoOver == false) {
            gc.menuGUI.endedGame = true;
            // demoOver is set before the unlock checks and the suicide that follow, so a repeated
            // Command finds it true and does nothing. The suicide acts on gc.playerAgent, the
            // host's own player, not on this object's agent.
            gc.menuGUI.demoOver = true;

            //Check for unlocks on stats screen, must go first so we don't spam the content unlock text
            gc.mainGUI.statsScreenScript.DoStatsScreenUnlocks(agent.isPlayer);

            //Check for exit unlocks
            gc.exitPoint.DoExitUnlocks();

            //Suicide the player
            gc.playerAgent.Suicide();
        }
    }

    [ClientRpc]
    public void RpcSuicide(bool demoOver) {
        // The host ignores this. Each client marks the game ended, and mirrors demoOver and the
        // exit unlocks only when the flag says the demo ended.
        if (!gc.serverPlayer) {
            gc.menuGUI.endedGame = true;
            if (demoOver) {
                gc.menuGUI.demoOver = true;

                gc.exitPoint.DoExitUnlocks();
            }

            // Cleared before choosing between returning to the main menu and suiciding.
            gc.mainGUI.doingInitialCharacterSelect = false;

            // A client that has opened the character select leaves to the main menu instead of
            // dying.
            if (gc.mainGUI.openedCharacterSelect) {
                gc.loadLevel.QuitToMainMenu("Disconnected");
            }
            else {
                // A teleporting agent is not killed mid-teleport. ClientSuicide2 polls each frame
                // until teleporting clears, then does the same as the direct path.
                if (agent.teleporting) {
                    StartCoroutine(ClientSuicide2());
                }
                else {
                    ClientSuicide3();
                }
            }
        }
    }

    IEnumerator ClientSuicide2() {
        while (agent.teleporting) {
            yield return null;
        }

        ClientSuicide3();
    }

    void ClientSuicide3() {
        // Kills this object's agent with SuicideMult, then runs AllDead with suicided true, so
        // this client gibs no ghosts.
        agent.SuicideMult();

        AllDead(true);
    }

    [Command]
    public void CmdGetContinues() {
        // Runs on the host for a client's request. The answer is sent only once the host's own
        // value is known.
        StartCoroutine(GetContinuesCoroutine());
    }

    IEnumerator GetContinuesCoroutine() {
        //Wait for continues to be set
        while (gc.mainGUI.questNotification.setContinues == -99) {
            yield return null;
        }

        CallRpcGiveContinues(gc.mainGUI.questNotification.setContinues);
    }

    [ClientRpc]
    public void RpcGiveContinues(int setContinues) {
        // Runs on every machine, host included, and overwrites the local value.
        gc.mainGUI.questNotification.setContinues = setContinues;
    }

    [ClientRpc]
    public void RpcFadeOut() {
        // The host is skipped. Clients mark a client-side level change, fade the music and close
        // the curtains.
        if (!gc.serverPlayer) {
            gc.clientLevelChange = true;

            gc.audioHandler.MusicFade();
            gc.mainGUI.fader.GetComponent<Fader>().CurtainsClose();
        }
    }

    public void NextLevel() {
        // Host only. It marks its own player as having left the level and then tells clients to
        // load the next level. The serverPlayer guard in the RPC means the host does not load from
        // this message.
        if (gc.multiplayerMode && gc.serverPlayer) {
            gc.playerAgent.multExitedLevel = true;
            CallRpcNextLevel();
        }
    }

    [ClientRpc]
    public void RpcNextLevel() {
        if (!gc.serverPlayer) {
            gc.loadLevel.NextLevel();
        }
    }

    public void ContinueGame() {
        // Same host-then-clients pattern as NextLevel, for continuing the game.
        if (gc.multiplayerMode && gc.serverPlayer) {
            gc.playerAgent.multExitedLevel = true;
            CallRpcContinueGame();
        }
    }

    [ClientRpc]
    public void RpcContinueGame() {
        if (!gc.serverPlayer) {
            gc.loadLevel.ContinueGame();
        }
    }

    [ClientRpc]
    public void RpcFloorComplete() {
        gc.quests.floorComplete = true;
    }

    public void RestartGame(int myLevel) {
        // Same pattern as NextLevel. The level number is passed unchanged to every client's
        // RestartGame.
        if (gc.multiplayerMode && gc.serverPlayer) {
            gc.playerAgent.multExitedLevel = true;
            CallRpcRestartGame(myLevel);
        }
    }

    [ClientRpc]
    public void RpcRestartGame(int myLevel) {
        if (!gc.serverPlayer) {
            gc.loadLevel.RestartGame(myLevel);
        }
    }

    //Called by Client to Disconnect
    public void QuitToMainMenu() {
        // Only a client sends the request. On the host this does nothing.
        if (gc.multiplayerMode && !gc.serverPlayer) {
            CallCmdQuitToMainMenu();
        }
    }

    //Disconnect the client that owns this agent
    [Command]
    public void CmdQuitToMainMenu() {
        Debug.Log("CmdQuitToMainMenu: " + agent + " - " + agent.playerUniqueID);

        // clientQuitting is set on the server's copy before the disconnect.
        agent.clientQuitting = true;

        // Finds this agent's index in agentListSolid and disconnects that index. The return stops
        // after the first match. If the agent is not in the list, no one is disconnected.
        for (int i = 0; i < gc.networkManagerB.agentListSolid.Count; i++) {
            if (gc.networkManagerB.agentListSolid[i] == agent) {
                gc.networkManagerB.DisconnectReal(i);
                return;
            }
        }
    }

    [ClientRpc]
    public void RpcQuitToMainMenu() {

    }

    [ClientRpc]
    public void RpcQuitToMainMenuThisAgent() {
        // Every machine receives this, but only the non-host client that owns this player object
        // returns to the main menu.
        if (!gc.serverPlayer && agent.localPlayer) {
            gc.loadLevel.QuitToMainMenu("Disconnected");
        }
    }

    [Command]
    public void CmdExitLevel() {
        Debug.Log("CmdExitLevel: " + agent + " - " + agent.playerUniqueID);

        // Runs on the server's copy of this player, so only the host's value of multExitedLevel
        // changes.
        agent.multExitedLevel = true;
    }

    public void SetNewCharacterEveryLevel() {
        // Host only, and only when the NewCharacterEveryLevel challenge is on. The session pool is
        // filled only when it is empty. This level's choices are the pool members that are still
        // unlocked.
        if (gc.multiplayerMode && gc.serverPlayer) {
          if (gc.challenges.Contains("NewCharacterEveryLevel")) {
            if (gc.sessionData.availableAgentsNewCharacterEveryLevel.Count == 0) {
              //set first list
              for (int i = 0; i < gc.sessionDataBig.unlocks.Count; i++) {
                Unlock unlock = gc.sessionDataBig.unlocks[i];
                if (unlock.unlockType == "Agent") {
                  //unlocked, and not one of the castle agents
                  if (unlock.unlocked) {
                    // These three unlock names are never put into the pool.
                    if (unlock.unlockName != "Cop2" && unlock.unlockName != "Guard2" && unlock.unlockName != "UpperCruster") {
                      gc.sessionData.availableAgentsNewCharacterEveryLevel.Add(unlock.unlockName);
                    }
                  }
                }
              }
            }

            // The choices keep the order of sessionDataBig.unlocks, not the order of the pool.
            List<string> availableCharactersThisLevel = new List<string>();
            //Grab available characters only
            for (int i = 0; i < gc.sessionDataBig.unlocks.Count; i++) {
              Unlock unlock = gc.sessionDataBig.unlocks[i];
              if (unlock.unlockType == "Agent") {
                if (unlock.unlocked) {
                  if (gc.sessionData.availableAgentsNewCharacterEveryLevel.Contains(unlock.unlockName)) {
                    availableCharactersThisLevel.Add(unlock.unlockName);
                  }
                }
              }
            }

            // Four independent picks with replacement. Random.Range with int arguments excludes
            // the upper bound, so with 3 choices each pick is index 0, 1 or 2, and two players can
            // get the same character. An empty list makes Random.Range(0, 0) return 0, and the
            // index throws ArgumentOutOfRangeException.
            setNewChar1 = availableCharactersThisLevel[Random.Range(0, availableCharactersThisLevel.Count)];
            setNewChar2 = availableCharactersThisLevel[Random.Range(0, availableCharactersThisLevel.Count)];
            setNewChar3 = availableCharactersThisLevel[Random.Range(0, availableCharactersThisLevel.Count)];
            setNewChar4 = availableCharactersThisLevel[Random.Range(0, availableCharactersThisLevel.Count)];
          }
        }
    }

    //TargetRpc so only one client will get it (1-on-1 message)
    [TargetRpc]
    public void TargetSetNewCharacterEveryLevel(NetworkConnection targetConnection, string player1Char, string player2Char, string player3Char, string player4Char) {
        // Sent to one connection only. The host's copy returns, so the host keeps the values it
        // rolled itself.
        if (gc.serverPlayer) {
            return;
        }

        StartCoroutine(WaitToSetNewCharacter(player1Char, player2Char, player3Char, player4Char));
    }

    IEnumerator WaitToSetNewCharacter(string player1Char, string player2Char, string player3Char, string player4Char) {
        //Wait until loading is complete before you set the option, prevents a potential race condition
        while (!gc.loadComplete) {
            yield return null;
        }

        setNewChar1 = player1Char;
        setNewChar2 = player2Char;
        setNewChar3 = player3Char;
        setNewChar4 = player4Char;
    }

    public void StartWithFollowers() {
        // Each public entry just starts its coroutine. The Cmd versions below let a client have
        // the host run the same entry on the host's copy of this player object.
        StartCoroutine(StartWithFollowersA());
    }

    public void StartWithFollowers2() {
        StartCoroutine(StartWithFollowers2A());
    }

    public void StartWithFollowersBodyguard() {
        StartCoroutine(StartWithFollowersBodyguardA());
    }

    public void StartWithFollowersMech() {
        StartCoroutine(StartWithFollowersMechA());
    }

    [Command]
    public void CmdStartWithFollowers() {
        StartWithFollowers();
    }

    [Command]
    public void CmdStartWithFollowers2() {
        StartWithFollowers2();
    }

    [Command]
    public void CmdStartWithFollowersBodyguard() {
        StartWithFollowersBodyguard();
    }

    [Command]
    public void CmdStartWithFollowersMech() {
        StartWithFollowersMech();
    }

    IEnumerator StartWithFollowersA() {
        // One frame passes before anything is spawned.
        yield return null;

        if (gc.multiplayerMode) {
            if (gc.serverPlayer) {
                // Spawns another agent of the player's own agentName near the player. It is hired
                // unofficially, allowed between levels and given a random weapon, with pickup
                // sounds muted only around that add.
                Agent currentAgent = gc.spawnerMain.SpawnAgent(
                gc.tileInfo.FindLocationNearLocation((Vector2)agent.tr.position, agent, 0.96f, 1.8f, true, false),
                agent, agent.agentName, "", agent);

                currentAgent.agentInteractions.HireUnofficially(currentAgent, agent);
                currentAgent.canGoBetweenLevels = true;
                currentAgent.inventory.DontPlayPickupSounds(true);
                currentAgent.inventory.AddRandWeapon();
                currentAgent.inventory.DontPlayPickupSounds(false);

                //Start with more revenue or more money
                if (agent.statusEffects.hasTrait("MoneyAtLevelStart") || agent.statusEffects.hasTrait("MoneyAtLevelStart2")) {
                    // The bonuses here follow the player's traits and status effects, not the
                    // follower's.
                    currentAgent.AddMoneyAtPlayerStart();
                }

                if (agent.statusEffects.hasStatusEffect("Revenue")) {
                    currentAgent.AddRevenueAtPlayerStart();
                }
            }
            else {
                // A client cannot spawn. It sends the Command, and the host reruns this coroutine
                // for the same player.
                CallCmdStartWithFollowers();
            }
        }
    }

    IEnumerator StartWithFollowers2A() {
        yield return null;

        if (gc.multiplayerMode) {
            if (gc.serverPlayer) {
                // Spawns two followers, each set up like the single one. Here the money and
                // revenue checks look at each follower's own traits and effects.
                for (int i=0; i<2; i++) {
                    Agent currentAgent = gc.spawnerMain.SpawnAgent(
                    gc.tileInfo.FindLocationNearLocation((Vector2)agent.tr.position, agent, 0.96f, 1.8f, true, false),
                    agent, agent.agentName, "", agent);

                    currentAgent.agentInteractions.HireUnofficially(currentAgent, agent);
                    currentAgent.canGoBetweenLevels = true;
                    currentAgent.inventory.DontPlayPickupSounds(true);
                    currentAgent.inventory.AddRandWeapon();
                    currentAgent.inventory.DontPlayPickupSounds(false);

                    //Start with more revenue or more money
                    if (currentAgent.statusEffects.hasTrait("MoneyAtLevelStart") || currentAgent.statusEffects.hasTrait("MoneyAtLevelStart2")) {
                        currentAgent.AddMoneyAtPlayerStart();
                    }

                    if (currentAgent.statusEffects.hasStatusEffect("Revenue")) {
                        currentAgent.AddRevenueAtPlayerStart();
                    }
                }
            }
            else {
                CallCmdStartWithFollowers2();
            }
        }
    }

    IEnumerator StartWithFollowersBodyguardA() {
        yield return null;

        if (gc.multiplayerMode) {
            if (gc.serverPlayer) {
                // Always a Musician, whatever the player's type.
                Agent currentAgent = gc.spawnerMain.SpawnAgent(
                gc.tileInfo.FindLocationNearLocation((Vector2)agent.tr.position, agent, 0.96f, 1.8f, true, false),
                agent, "Musician", "", agent);

                currentAgent.agentInteractions.HireUnofficially(currentAgent, agent);
                currentAgent.canGoBetweenLevels = true;
                currentAgent.inventory.DontPlayPickupSounds(true);
                currentAgent.inventory.AddRandWeapon();
                currentAgent.inventory.DontPlayPickupSounds(false);

                //Start with more revenue or more money
                if (agent.statusEffects.hasTrait("MoneyAtLevelStart") || agent.statusEffects.hasTrait("MoneyAtLevelStart2")) {
                    currentAgent.AddMoneyAtPlayerStart();
                }

                if (agent.statusEffects.hasStatusEffect("Revenue")) {
                    currentAgent.AddRevenueAtPlayerStart();
                }

                // bodyGuarded, together with employer, is what the bodyguard dialogue methods
                // search for. The agent also won't flee and gets a map marker.
                currentAgent.oma.bodyGuarded = true;
                currentAgent.wontFlee = true;
                currentAgent.SpawnNewMapMarker();
            }
            else {
                CallCmdStartWithFollowersBodyguard();
            }
        }
    }

    IEnumerator StartWithFollowersMechA() {
        yield return null;

        if (gc.multiplayerMode) {
            if (gc.serverPlayer) {
                // Spawns an empty mech next to the player, with a map marker, and ties it to the
                // player's isPlayer value.
                Agent currentAgent = gc.spawnerMain.SpawnAgent(
                gc.tileInfo.FindLocationNearLocation((Vector2)agent.tr.position, agent, 0.96f, 1.8f, true, false),
                agent, "MechEmpty", "", agent);

                currentAgent.SpawnNewMapMarker();

                currentAgent.mechTiedToPlayer = agent.isPlayer;

                // Restores the saved health for this player's mech when the stored value is not
                // zero. Any exception from the lookup is swallowed, and the mech keeps the health
                // it spawned with.
                try {
                    if (gc.sessionData.mechHealth[agent.isPlayer] != 0) {
                        currentAgent.health = gc.sessionData.mechHealth[agent.isPlayer];
                    }
                }
                catch {
                }
            }
            else {
                CallCmdStartWithFollowersMech();
            }
        }
    }

    public void BodyguardedDialogue(Agent bodyguardedAgent) {
        // On the host, for its own local player, the bodyguarded agent speaks at once: InteractB
        // when the need is filled or empty, otherwise the need line. In other cases the host
        // broadcasts the need string, and a client first forwards a Command.
        if (agent.localPlayer && gc.serverPlayer) {
            //Value has been filled: Just a small comment and be grateful i want to work for you
            if (bodyguardedAgent.bodyguardedFilledNeed == true) {
                bodyguardedAgent.SayDialogue("InteractB");
            }
            else {
                //Value has not been filled, say a comment about your problem
                if (bodyguardedAgent.bodyguardedNeed != "") {
                    // The dialogue key is the need appended to "BodyguardedNeed", e.g. a need "X"
                    // gives "BodyguardedNeedX".
                    bodyguardedAgent.SayDialogue("BodyguardedNeed" + bodyguardedAgent.bodyguardedNeed);
                }
                else {
                    bodyguardedAgent.SayDialogue("InteractB");
                }
            }
        }
        else {
            if (gc.serverPlayer) {
                CallRpcBodyguardedDialogue(bodyguardedAgent.bodyguardedNeed);
            }
            else {
                CallCmdBodyguardedDialogue();
            }
        }
    }

    [Command]
    public void CmdBodyguardedDialogue() {
        // Runs on the host for a client's player. It finds the first bodyguarded agent this player
        // employs and reruns BodyguardedDialogue for it. With none, nothing is said.
        for (int i = 0; i < gc.agentList.Count; i++) {
            var tempAgent = gc.agentList[i];
            if (tempAgent.oma.bodyGuarded && tempAgent.employer == agent) {
                BodyguardedDialogue(tempAgent);
                break;
            }
        }
    }

    [ClientRpc]
    public void RpcBodyguardedDialogue(string bodyguardedNeed) {
        //Send message to local agent if I am a Musician bodyguard
        if (agent.statusEffects.hasTrait("Bodyguard")) {
            if (agent.localPlayer) {
                for (int i = 0; i < gc.agentList.Count; i++) {
                    var tempAgent = gc.agentList[i];
                    if (tempAgent.oma.bodyGuarded && tempAgent.employer == agent) {
                        if (bodyguardedNeed == "") {
                            tempAgent.SayDialogue("InteractB");
                        }
                        else {
                            if (bodyguardedNeed != "") {
                                tempAgent.SayDialogue("BodyguardedNeed" + bodyguardedNeed);
                            }
                            else {
                                tempAgent.SayDialogue("InteractB");
                            }
                        }
                        break;
                    }
                }
            }
        }
    }

    [Command]
    public void CmdRetrieveSyringes() {
        // Copies the host's syringe colours and effects into two parallel arrays, so index i in
        // both describes one syringe. The arrays go only to the connection that asked.
        string[] tempColorArray = new string[gc.syringeReferences.Count];
        string[] tempEffectArray = new string[gc.syringeReferences.Count];

        for (int i = 0; i < gc.syringeReferences.Count; i++) {
            tempColorArray[i] = gc.syringeReferences[i].myColor;
            tempEffectArray[i] = gc.syringeReferences[i].myEffect;
        }

        CallTargetRetrieveSyringes(connectionToClient, tempColorArray, tempEffectArray);
    }

    //Send syringe info. Order is very important!
    [TargetRpc]
    public void TargetRetrieveSyringes(NetworkConnection targetConnection, string[] colorArray, string[] effectArray) {
        if (gc.serverPlayer) {
            return;
        }

        // Entries are appended in received order and the list is not cleared first, so receiving
        // the table twice doubles it. effectArray must be at least as long as colorArray.
        for (int i = 0; i < colorArray.Length; i++) {
            SyringeReference syringeReference = new SyringeReference();
            syringeReference.myColor = colorArray[i];
            syringeReference.myEffect = effectArray[i];
            gc.syringeReferences.Add(syringeReference);
        }
    }

    [ClientRpc]
    public void RpcSetMindControlOpponent(NetworkInstanceId agentID) {
        if (!gc.serverPlayer) {
            if (!agent.localPlayer) { //Already the local player, no need to set it
                Debug.Log("RpcSetMindControlOpponent");

                // Maps the network id to this client's local object. If that object is not spawned
                // here or has no Agent, mindControlOpponent keeps its old value.
                GameObject agentObject = ClientScene.FindLocalObject(agentID);
                if (agentObject != null) {
                    Agent tempAgent = agentObject.GetComponent<Agent>();
                    if (tempAgent != null) {
                        mindControlOpponent = tempAgent;
                    }
                }
            }
        }
    }

    [ClientRpc]
    public void RpcSetMindControlOpponentNull() {
        if (!gc.serverPlayer) {
            if (!agent.localPlayer) { //Already the local player, no need to set it
                Debug.Log("RpcSetMindControlOpponentNull");
                mindControlOpponent = null; 
            }
        }
    }

    /// <summary>
    /// On the host, sends a chunk's saved changes when some player has not had them yet, then
    /// records the chunk for every player. On a client, asks the host with a Command only while it
    /// has no unmodified record for the chunk.
    /// </summary>
    public void StreamingLoadChunkWorldData(int chunkPosX, int chunkPosY, int chunkID) {
        if (gc.multiplayerMode == true) {
            if (gc.serverPlayer) {
                // chunkID is packed into z, so the sent-chunk lists match on position and id
                // together; chunk (3, -2) with id 7 is stored as (3, -2, 7).
                Vector3 chunkPos = new Vector3(chunkPosX, chunkPosY, chunkID);

                //Check if any of the playerAgents need this chunk or not, if none of them do, then all clients already have it, no need to redo it
                bool needsEndDataSetup = false;

                for (int i = 0; i < gc.playerAgentList.Count; i++) {
                    // If every player already lists this chunk, nothing is sent.
                    if (!gc.playerAgentList[i].streamingLoadChunkWorldDataList.Contains(chunkPos)) {
                        needsEndDataSetup = true;
                        break;
                    }
                }

                if (needsEndDataSetup) {
                    //Send chunk data, if it exists
                    string allWorldDataWallDictionaryString = chunkPosX.ToString() + "," + chunkPosY.ToString();

                    if (gc.saveLoadStreaming.allWorldDataWall.ContainsKey(allWorldDataWallDictionaryString) && gc.saveLoadStreaming.allWorldDataObject.ContainsKey(allWorldDataWallDictionaryString)) {
                        //Wall Data
                        WorldDataWall tempWorldDataWall = gc.saveLoadStreaming.allWorldDataWall[allWorldDataWallDictionaryString];

                        // Each list becomes an array for the RPC. The copy loops use xList.Count
                        // for all four lists, so the lists are expected to be the same length.
                        int[] xArray = new int[tempWorldDataWall.xList.Count];
                        int[] yArray = new int[tempWorldDataWall.yList.Count];
                        bool[] destroyedArray = new bool[tempWorldDataWall.destroyedList.Count];
                        wallMaterialType[] wallTypeArray = new wallMaterialType[tempWorldDataWall.wallTypeList.Count];

                        for (int i = 0; i < tempWorldDataWall.xList.Count; i++) {
                            xArray[i] = tempWorldDataWall.xList[i];
                            yArray[i] = tempWorldDataWall.yList[i];
                            destroyedArray[i] = tempWorldDataWall.destroyedList[i];
                            wallTypeArray[i] = tempWorldDataWall.wallTypeList[i];
                        }

                        //World Object Data (use unique array name widening)
                        WorldDataObject tempWorldDataWall2 = gc.saveLoadStreaming.allWorldDataObject[allWorldDataWallDictionaryString];

                        float[] xArray2 = new float[tempWorldDataWall2.xList.Count];
                        float[] yArray2 = new float[tempWorldDataWall2.yList.Count];
                        bool[] destroyedArray2 = new bool[tempWorldDataWall2.destroyedList.Count];
                        int[] damageTotalArray2 = new int[tempWorldDataWall2.damageTotalList.Count];

                        for (int i = 0; i < tempWorldDataWall2.xList.Count; i++) {
                            xArray2[i] = tempWorldDataWall2.xList[i];
                            yArray2[i] = tempWorldDataWall2.yList[i];
                            destroyedArray2[i] = tempWorldDataWall2.destroyedList[i];
                            damageTotalArray2[i] = tempWorldDataWall2.damageTotalList[i];
                        }

                        // When both wall and object data exist, they go in one RPC, which loads
                        // walls before objects on the client.
                        CallRpcStreamingLoadChunkWorldDataWallObject(chunkPosX, chunkPosY, chunkID, xArray, yArray, destroyedArray, wallTypeArray, xArray2, yArray2, destroyedArray2, damageTotalArray2);
                    }
                    else if (gc.saveLoadStreaming.allWorldDataWall.ContainsKey(allWorldDataWallDictionaryString)) {
                        //Wall Data
                        WorldDataWall tempWorldDataWall = gc.saveLoadStreaming.allWorldDataWall[allWorldDataWallDictionaryString];

                        int[] xArray = new int[tempWorldDataWall.xList.Count];
                        int[] yArray = new int[tempWorldDataWall.yList.Count];
                        bool[] destroyedArray = new bool[tempWorldDataWall.destroyedList.Count];
                        wallMaterialType[] wallTypeArray = new wallMaterialType[tempWorldDataWall.wallTypeList.Count];

                        for (int i = 0; i < tempWorldDataWall.xList.Count; i++) {
                            xArray[i] = tempWorldDataWall.xList[i];
                            yArray[i] = tempWorldDataWall.yList[i];
                            destroyedArray[i] = tempWorldDataWall.destroyedList[i];
                            wallTypeArray[i] = tempWorldDataWall.wallTypeList[i];
                        }

                        CallRpcStreamingLoadChunkWorldDataWall(chunkPosX, chunkPosY, chunkID, xArray, yArray, destroyedArray, wallTypeArray);
                    }
                    else if (gc.saveLoadStreaming.allWorldDataObject.ContainsKey(allWorldDataWallDictionaryString)) {
                        //World Object Data (use unique array name widening)
                        WorldDataObject tempWorldDataWall2 = gc.saveLoadStreaming.allWorldDataObject[allWorldDataWallDictionaryString];

                        float[] xArray2 = new float[tempWorldDataWall2.xList.Count];
                        float[] yArray2 = new float[tempWorldDataWall2.yList.Count];
                        bool[] destroyedArray2 = new bool[tempWorldDataWall2.destroyedList.Count];
                        int[] damageTotalArray2 = new int[tempWorldDataWall2.damageTotalList.Count];

                        for (int i = 0; i < tempWorldDataWall2.xList.Count; i++) {
                            xArray2[i] = tempWorldDataWall2.xList[i];
                            yArray2[i] = tempWorldDataWall2.yList[i];
                            destroyedArray2[i] = tempWorldDataWall2.destroyedList[i];
                            damageTotalArray2[i] = tempWorldDataWall2.damageTotalList[i];
                        }

                        CallRpcStreamingLoadChunkWorldDataObject(chunkPosX, chunkPosY, chunkID, xArray2, yArray2, destroyedArray2, damageTotalArray2);
                    } else { //Don't have any mods, but still need to let clients know that they don't actually have mods. Otherwise they will wait forever until they get them
                        CallRpcStreamingLoadChunkWorldDataUnmodified(chunkPosX, chunkPosY, chunkID);
                    }

                    // Floor data is independent of the four-way choice above. It is sent in its
                    // own RPC whenever the chunk has it.
                    if (gc.saveLoadStreaming.allWorldDataFloor.ContainsKey(allWorldDataWallDictionaryString)) {
                        //World Floor Data
                        WorldDataFloor tempWorldDataFloor = gc.saveLoadStreaming.allWorldDataFloor[allWorldDataWallDictionaryString];

                        int[] xArray = new int[tempWorldDataFloor.xList.Count];
                        int[] yArray = new int[tempWorldDataFloor.yList.Count];
                        bool[] destroyedArray = new bool[tempWorldDataFloor.destroyedList.Count];
                        floorMaterialType[] floorTypeArray = new floorMaterialType[tempWorldDataFloor.floorTypeList.Count];

                        for (int i = 0; i < tempWorldDataFloor.xList.Count; i++) {
                            xArray[i] = tempWorldDataFloor.xList[i];
                            yArray[i] = tempWorldDataFloor.yList[i];
                            destroyedArray[i] = tempWorldDataFloor.destroyedList[i];
                            floorTypeArray[i] = tempWorldDataFloor.floorTypeList[i];
                        }

                        CallRpcStreamingLoadChunkWorldDataFloor(chunkPosX, chunkPosY, chunkID, xArray, yArray, destroyedArray, floorTypeArray);
                    }

                    // Every player is marked after the sends, including players who already had
                    // the chunk. The RPCs reach every client, so those players receive the data
                    // again.
                    for (int i = 0; i < gc.playerAgentList.Count; i++) {
                        if (!gc.playerAgentList[i].streamingLoadChunkWorldDataList.Contains(chunkPos)) {
                            gc.playerAgentList[i].streamingLoadChunkWorldDataList.Add(chunkPos);
                        }
                    }
                }
            } else { //Clients ask the server for the chunk's data if they don't know yet whether it was modified
                string allWorldDataWallDictionaryString = chunkPosX.ToString() + "," + chunkPosY.ToString();

                // LoadChunkWorldDataWall creates this entry when data arrives, which stops further
                // requests for the chunk.
                if (gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(allWorldDataWallDictionaryString) == false) {
                    CallCmdStreamingLoadChunkWorldData(chunkPosX, chunkPosY);
                }
            }
        }
    }

    //Send world data wallobject. Order is very important!
    [ClientRpc]
    public void RpcStreamingLoadChunkWorldDataWallObject(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray, wallMaterialType[] wallTypeArray, float[] xArray2, float[] yArray2, bool[] destroyedArray2, int[] damageTotalArray2) {
        // The host skips all of these RPCs, since the data came from its own dictionaries.
        if (!gc.serverPlayer) {
            LoadChunkWorldDataWall(chunkPosX, chunkPosY, chunkID, xArray, yArray, destroyedArray, wallTypeArray);
            LoadChunkWorldDataObject(chunkPosX, chunkPosY, chunkID, xArray2, yArray2, destroyedArray2, damageTotalArray2);
        }
    }

    [ClientRpc]
    public void RpcStreamingLoadChunkWorldDataWall(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray, wallMaterialType[] wallTypeArray) {
        if (!gc.serverPlayer) {
            LoadChunkWorldDataWall(chunkPosX, chunkPosY, chunkID, xArray, yArray, destroyedArray, wallTypeArray);
        }
    }

    [ClientRpc]
    public void RpcStreamingLoadChunkWorldDataFloor(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray, floorMaterialType[] floorTypeArray) {
        if (!gc.serverPlayer) {
            LoadChunkWorldDataFloor(chunkPosX, chunkPosY, chunkID, xArray, yArray, destroyedArray, floorTypeArray);
        }
    }

    [ClientRpc]
    public void RpcStreamingLoadChunkWorldDataObject(int chunkPosX, int chunkPosY, int chunkID, float[] xArray, float[] yArray, bool[] destroyedArray, int[] damageTotalArray) {
        if (!gc.serverPlayer) {
            LoadChunkWorldDataObject(chunkPosX, chunkPosY, chunkID, xArray, yArray, destroyedArray, damageTotalArray);
        }
    }

    [ClientRpc]
    public void RpcStreamingLoadChunkWorldDataAgent(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] deadArray) {
        if (!gc.serverPlayer) {
            // Same client-only pattern, carrying x, y and dead flags per agent.
            LoadChunkWorldDataAgent(chunkPosX, chunkPosY, chunkID, xArray, yArray, deadArray);
        }
    }

    /// <summary>
    /// Client-side store for a chunk's wall data. It gets or creates the wall record and the
    /// unmodified record under the "x,y" key, stores chunkID, then replaces the wall lists with new
    /// ones built from the arrays.
    /// </summary>
    public void LoadChunkWorldDataWall(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray, wallMaterialType[] wallTypeArray) {
        string allWorldDataWallDictionaryString = chunkPosX.ToString() + "," + chunkPosY.ToString();

        //Create these worldData files if they don't exist. The Client's aren't automatically created like the Server's files are
        WorldDataWall tempWorldDataWall = new WorldDataWall();

        if (gc.saveLoadStreaming.allWorldDataWall.ContainsKey(allWorldDataWallDictionaryString)) {
            tempWorldDataWall = gc.saveLoadStreaming.allWorldDataWall[allWorldDataWallDictionaryString];
        }
        else {
            // A new empty record is put into the dictionary before it is filled, so the list
            // assignments below land in the stored object.
            gc.saveLoadStreaming.allWorldDataWall[allWorldDataWallDictionaryString] = tempWorldDataWall;
        }

        WorldDataUnmodified tempWorldDataUnmodified = new WorldDataUnmodified();

        if (gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(allWorldDataWallDictionaryString)) {
            tempWorldDataUnmodified = gc.saveLoadStreaming.allWorldDataUnmodified[allWorldDataWallDictionaryString];
        }
        else {
            // The client side of StreamingLoadChunkWorldData checks for this entry before sending
            // another request.
            gc.saveLoadStreaming.allWorldDataUnmodified[allWorldDataWallDictionaryString] = tempWorldDataUnmodified;
        }

        tempWorldDataUnmodified.chunkID = chunkID;

        List<int> xList = new List<int>();
        List<int> yList = new List<int>();
        List<bool> destroyedList = new List<bool>();
        List<wallMaterialType> wallTypeList = new List<wallMaterialType>();

        // All four arrays are read up to xArray's length, so each must be at least that long.
        for (int i = 0; i < xArray.Length; i++) {
            xList.Add(xArray[i]);
            yList.Add(yArray[i]);
            destroyedList.Add(destroyedArray[i]);
            wallTypeList.Add(wallTypeArray[i]);
        }

        // The lists are replaced, not appended to, so a later message for the same chunk
        // overwrites the earlier wall data.
        tempWorldDataWall.xList = xList;
        tempWorldDataWall.yList = yList;
        tempWorldDataWall.destroyedList = destroyedList;
        tempWorldDataWall.wallTypeList = wallTypeList;
    }
}
