/*
 * Handles a player agent reaching the level exit. A collision with an agent calls TryToExit, which
 * checks player status, bodyguard duties and level completion. It then strips the agent of
 * level-bound state, hides it at the exit and hands off to FinishLevel. FinishLevel branches on
 * game mode: single player goes straight to the stats screen or tutorial restart, co-op waits on
 * the partner, four-player polls in a coroutine until every active player is done, and multiplayer
 * notifies the network object and moves the camera. The instance registers itself as gc.exitPoint,
 * and RevertAllVars stops every coroutine started on it.
 */
using System.Collections;
using UnityEngine;

public class ExitPoint : ObjectReal
{
    /// <summary>
    /// Set when the four-player wait coroutine starts, so later arrivals in FinishLevel don't start
    /// a second one; only RevertAllVars clears it.
    /// </summary>
    public bool waitingForEveryoneFourPlayer;

    /// <summary>
    /// Makes the exit non-interactive and non-mouseable, disables its box collider and excludes it
    /// from recycling and destruction; gc.exitPoint is overwritten, so the last exit to run this is
    /// the one other code reads.
    /// </summary>
    public void SetVars()
    {
        base.interactable = false;
        base.mouseable = false;
        gc.exitPoint = this;
        base.GetComponent<BoxCollider2D>().enabled = false;
        base.notRealObject = true;
        base.dontRecycleOrDestroy = true;
    }

    public override void RevertAllVars()
    {
        // Stops any pending camera switch, stats-screen or four-player wait coroutine running on
        // this object, then clears the flag so a fresh wait can begin.
        StopAllCoroutines();
        waitingForEveryoneFourPlayer = false;
    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        // SetVars runs on both first creation and pooled reuse so the exit always ends up with the
        // same settings.
        SetVars();
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
        // Only agents are forwarded; TryToExit then filters out non-players and the dead.
        if (collidingObject.CompareTag("Agent"))
        {
            TryToExit((Agent)collidingObject);
        }
    }

    /// <summary>
    /// Grants end-of-run unlocks and bumps the win and games-played stats; it is called from the
    /// server side of the demo-end branch in TryToExit. Challenge unlocks depend on active
    /// challenge names, and the gorilla unlock needs at least one player agent with that name.
    /// </summary>
    public void DoExitUnlocks()
    {
        gc.unlocks.DoUnlock("CompleteLevel6", "Extra");
        gc.unlocks.DoUnlock("Endless", "Challenge");
        if (gc.challenges.Contains("TimeLimit"))
        {
            gc.unlocks.DoUnlock("TimeLimit2", "Challenge");
        }
        if (gc.challenges.Contains("NoMelee"))
        {
            gc.unlocks.DoUnlock("RocketLaunchers", "Challenge");
        }
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if (gc.playerAgentList[i].agentName == "Gorilla")
            {
                gc.unlocks.DoUnlock("GorillaTown", "Challenge");
                break;
            }
        }
        // NonViolentWin needs an EventTriggerFloor of type MayorElectionResultsPosition whose
        // triggerBool is still false, plus a mayor who is alive and not zombified, with no bad
        // ending; DoUnlock is called once per qualifying mayor per such floor.
        for (int j = 0; j < gc.objectRealList.Count; j++)
        {
            ObjectReal objectReal = gc.objectRealList[j];
            if (!(objectReal.objectName == "EventTriggerFloor"))
            {
                continue;
            }
            EventTriggerFloor eventTriggerFloor = (EventTriggerFloor)objectReal;
            if (!(eventTriggerFloor.triggerType == "MayorElectionResultsPosition") || eventTriggerFloor.triggerBool)
            {
                continue;
            }
            for (int k = 0; k < gc.agentList.Count; k++)
            {
                Agent agent = gc.agentList[k];
                if (agent.isMayor && !agent.dead && !agent.zombified && !gc.ending.badEnding)
                {
                    gc.unlocks.DoUnlock("NonViolentWin", "Extra");
                }
            }
        }
        // Each counter is incremented in session data first, then the new total is pushed with
        // SetPlayerStat.
        gc.sessionDataBig.totalWins++;
        gc.unlocks.SetPlayerStat("Wins", gc.sessionDataBig.totalWins);
        gc.sessionDataBig.totalGamesPlayed++;
        gc.unlocks.SetPlayerStat("GamesPlayed", gc.sessionDataBig.totalGamesPlayed);
    }

    /// <summary>
    /// True when the floor's quests are complete, in debug, sandbox or one-time-version play, or on
    /// a custom level with no quests; e.g. a custom level with numQuests 2 and incomplete quests
    /// returns false, and TryToExit has the agent say the elevator won't go up.
    /// </summary>
    public bool DetermineIfCanExit()
    {
        if (gc.quests.floorComplete || gc.debugMode || gc.debugControls || gc.challenges.Contains("Sandbox") || gc.oneTimeVersion || (gc.customLevel && gc.quests.numQuests == 0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only agents with the Bodyguard trait are checked: exit is refused if any agent employed by
    /// them and flagged bodyGuarded is dead or more than 5 units away. E.g. a client at distance
    /// 5.2 blocks the exit; at exactly 5 it does not.
    /// </summary>
    public bool DetermineIfCanBodyguardExit(Agent myAgent)
    {
        if (myAgent.statusEffects.hasTrait("Bodyguard"))
        {
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent agent = gc.agentList[i];
                if (agent.employer == myAgent && agent.oma.bodyGuarded && (Vector2.Distance(agent.tr.position, myAgent.tr.position) > 5f || agent.dead))
                {
                    return false;
                }
            }
        }
        return true;
    }

    public void TryToExit(Agent myAgent)
    {
        // Ignores non-players (isPlayer 0 or below) and dead players; the bodyguard check comes
        // before the completion check, so its own dialogue wins when both fail.
        if (myAgent.isPlayer <= 0 || myAgent.dead)
        {
            return;
        }
        if (!DetermineIfCanBodyguardExit(myAgent))
        {
            myAgent.SayDialogue("ElevatorWontGoUpBodyguard");
            return;
        }
        if (DetermineIfCanExit())
        {
            // Demo-end case: free version at level 6 or arcade mode at level 15. The server marks
            // the game ended, runs stats-screen unlocks for each local player, applies exit
            // unlocks and kills its player agent; a client instead calls CallCmdDemoOver. Once
            // endedGame is set, later arrivals skip this block and return at the next check.
            if ((gc.freeVersion && gc.sessionDataBig.curLevel == 6) || (gc.arcadeMode && gc.sessionDataBig.curLevel == 15))
            {
                if (!gc.menuGUI.endedGame)
                {
                    if (gc.serverPlayer)
                    {
                        gc.menuGUI.endedGame = true;
                        gc.menuGUI.demoOver = true;
                        for (int i = 0; i < gc.playerAgentList.Count; i++)
                        {
                            if (gc.playerAgentList[i].localPlayer)
                            {
                                gc.mainGUI.statsScreenScript.DoStatsScreenUnlocks(gc.playerAgentList[i].isPlayer);
                            }
                        }
                        DoExitUnlocks();
                        gc.playerAgent.Suicide();
                        return;
                    }
                    gc.playerAgent.objectMult.CallCmdDemoOver();
                    return;
                }
            }
            if (gc.menuGUI.endedGame)
            {
                return;
            }
            // Set first; finishedLevel itself is set later by FinishLevel, SwitchCamera or the
            // four-player coroutine.
            myAgent.finishedLevelImmediate = true;
            // A possessing agent is released first: the server starts depossession with the
            // agent's Depossessor item and sends it over the network, while a client asks only
            // once, using possessingChanging to block repeat requests.
            if (myAgent.possessing)
            {
                if (gc.serverPlayer)
                {
                    myAgent.statusEffects.DepossessStart(myAgent.inventory.FindItem("Depossessor"));
                    myAgent.objectMult.SpecialAbility("Depossess");
                }
                else if (!myAgent.possessingChanging)
                {
                    myAgent.objectMult.SpecialAbility("DepossessStart");
                    myAgent.possessingChanging = true;
                }
            }
            // A filled mech is turned back (directly on the server, by request on a client); a
            // MechPilot agent just has its mech removed through the network object.
            if (myAgent.agentName == "MechFilled")
            {
                if (gc.serverPlayer)
                {
                    myAgent.statusEffects.MechTransformBackStart(false);
                    myAgent.objectMult.SpecialAbility("MechTransformBack");
                }
                else
                {
                    myAgent.objectMult.SpecialAbility("MechTransformBackStartExit");
                }
            }
            else if (myAgent.agentName == "MechPilot")
            {
                myAgent.objectMult.MechDisappear();
            }
            // Strips level-bound state: mind-controlled agents are released, the GUI hidden,
            // abilities and items recharged and status effects not kept between levels removed.
            myAgent.relationships.StopAgentsUnderMindControl();
            myAgent.mainGUI.HideEverything();
            myAgent.statusEffects.RechargeSpecialAbilityImmediate();
            myAgent.statusEffects.RemoveAllStatusEffectsNotBetweenLevels();
            myAgent.statusEffects.ExitBox();
            myAgent.SpawnParticleEffect("Spawn", myAgent.tr.position);
            gc.audioHandler.Play(myAgent, "SpawnOnClients");
            // Minimap markers are cleared locally only outside multiplayerMode.
            if (!gc.multiplayerMode)
            {
                gc.minimap.SetPlayerMarkerInactiveLocal(myAgent.isPlayer);
                gc.minimapBig.SetPlayerMarkerInactiveLocal(myAgent.isPlayer);
            }
            // Moves the agent onto the exit's x and y while keeping its own z, then disables its
            // collider and hides it locally and over the network.
            myAgent.tr.position = new Vector3(base.tr.position.x, base.tr.position.y, myAgent.tr.position.z);
            myAgent.GetComponent<CircleCollider2D>().enabled = false;
            myAgent.statusEffects.Disappear();
            myAgent.objectMult.DisappearEndOfLevel();
            if (gc.serverPlayer && myAgent.danger != null)
            {
                myAgent.danger.DestroyLate();
            }
            myAgent.inventory.RechargeItemsFully();
            // fakeDead and stopTime are set to park the hidden agent until the level actually
            // ends.
            myAgent.fakeDead = true;
            myAgent.stopTime = true;
            // Employees are sorted out only on the server, before FinishLevel decides how the
            // level ends for this player.
            if (gc.serverPlayer)
            {
                EmployeesExit(myAgent);
            }
            FinishLevel(myAgent);
        }
        else
        {
            myAgent.SayDialogue("ElevatorWontGoUp");
        }
    }

    /// <summary>
    /// Decides what finishing means by mode. Single player: mark finished and open the stats
    /// screen, or for a tutorial restart via ExitTutorialDelayed. Co-op: finish for both when the
    /// partner is out of play, already finished or an ending is running, otherwise pass the camera
    /// on. Four-player: pass the camera and start one shared wait. Multiplayer: notify the network
    /// object and switch the camera unless every other player has left.
    /// </summary>
    public void FinishLevel(Agent myAgent)
    {
        if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
        {
            myAgent.finishedLevel = true;
            myAgent.finishedLevelImmediate = true;
            gc.finishedLevelPlayer = myAgent;
            if (gc.levelType == "Tutorial")
            {
                StartCoroutine(ExitTutorialDelayed());
            }
            else
            {
                StartCoroutine(myAgent.mainGUI.ShowStatsScreenDelayed());
            }
        }
        else if (gc.coopMode)
        {
            if (myAgent.isPlayer == 1)
            {
                // The partner counts as out when dead or a ghost and not teleporting, fallen into
                // a hole or knocked out; a running ending or a finished partner also qualifies. A
                // suicided partner blocks this and the camera switches instead. E.g. partner dead,
                // not teleporting, no suicide: both stats screens open.
                if (((gc.playerAgent2.dead || gc.playerAgent2.ghost) && (!gc.playerAgent2.teleporting && !gc.playerAgent2.FellInHole() && !gc.playerAgent2.KnockedOut())) || gc.ending.endingState != 0 || gc.playerAgent2.finishedLevel)
                {
                    if (!gc.playerAgent2.suicided)
                    {
                        myAgent.finishedLevel = true;
                        myAgent.finishedLevelImmediate = true;
                        gc.finishedLevelPlayer = myAgent;
                        // A ghost partner is shown vanishing at its own position and hidden; the
                        // arriving agent is placed at the exit again and hidden through the
                        // network object.
                        if (gc.playerAgent2.ghost && gc.ending.endingState == 0)
                        {
                            gc.spawnerMain.SpawnParticleEffect("Spawn", gc.playerAgent2.tr.position, 0f);
                            gc.audioHandler.Play(gc.playerAgent2, "Spawn");
                            myAgent.tr.position = new Vector3(base.tr.position.x, base.tr.position.y, myAgent.tr.position.z);
                            gc.playerAgent2.GetComponent<CircleCollider2D>().enabled = false;
                            gc.playerAgent2.statusEffects.Disappear();
                            myAgent.objectMult.Disappear();
                            if (gc.serverPlayer && myAgent.danger != null)
                            {
                                myAgent.danger.DestroyLate();
                            }
                            gc.playerAgent2.stopTime = true;
                        }
                        StartCoroutine(myAgent.mainGUI.ShowStatsScreenDelayed());
                        StartCoroutine(gc.playerAgent2.mainGUI.ShowStatsScreenDelayed());
                        return;
                    }
                }
                StartCoroutine(SwitchCamera(myAgent));
            }
            else
            {
                // Only players 1 and 2 are handled in co-op; the branch below mirrors the one
                // above with the roles swapped.
                if (myAgent.isPlayer != 2)
                {
                    return;
                }
                if ((gc.playerAgent.dead || gc.playerAgent.ghost) && (!gc.playerAgent.teleporting && !gc.playerAgent.FellInHole() && !gc.playerAgent.KnockedOut()) || gc.ending.endingState != 0 || gc.playerAgent.finishedLevel)
                {
                    if (!gc.playerAgent.suicided)
                    {
                        myAgent.finishedLevel = true;
                        myAgent.finishedLevelImmediate = true;
                        gc.finishedLevelPlayer = myAgent;
                        if (gc.playerAgent.ghost && gc.ending.endingState == 0)
                        {
                            gc.spawnerMain.SpawnParticleEffect("Spawn", gc.playerAgent.tr.position, 0f);
                            gc.audioHandler.Play(gc.playerAgent, "Spawn");
                            myAgent.tr.position = new Vector3(base.tr.position.x, base.tr.position.y, myAgent.tr.position.z);
                            gc.playerAgent.GetComponent<CircleCollider2D>().enabled = false;
                            gc.playerAgent.statusEffects.Disappear();
                            myAgent.objectMult.Disappear();
                            if (gc.serverPlayer && myAgent.danger != null)
                            {
                                myAgent.danger.DestroyLate();
                            }
                            gc.playerAgent.stopTime = true;
                        }
                        StartCoroutine(myAgent.mainGUI.ShowStatsScreenDelayed());
                        StartCoroutine(gc.playerAgent.mainGUI.ShowStatsScreenDelayed());
                        return;
                    }
                }
                StartCoroutine(SwitchCamera(myAgent));
            }
        }
        else if (gc.fourPlayerMode)
        {
            // Every arrival passes its camera on, but only the first starts the polling coroutine,
            // guarded by waitingForEveryoneFourPlayer.
            StartCoroutine(SwitchCameraFourPlayer(myAgent));
            if (!waitingForEveryoneFourPlayer)
            {
                StartCoroutine(FourPlayerWaitForEveryoneToFinishLevel());
            }
        }
        else if (gc.multiplayerMode)
        {
            myAgent.objectMult.FinishLevel();
            // While other players are still in play the camera moves to one of them; once all have
            // left, no camera switch starts here.
            if (!checkAllAgentsHaveLeft(myAgent))
            {
                StartCoroutine(SwitchCamera(myAgent));
            }
        }
    }

    /// <summary>
    /// Polls every 0.1 seconds until at least one player has finished and no player is still active
    /// and unfinished; a suicided player always counts as unfinished. Outside arcade a player is
    /// active unless dead without resurrect, a ghost or inactive, and teleporting, fallen or
    /// knocked-out players count as active; arcade only skips inactive players. The wait is skipped
    /// if an ending is running. Then every player is marked finished, ghosts and knocked-out
    /// players are hidden, and stats screens open.
    /// </summary>
    private IEnumerator FourPlayerWaitForEveryoneToFinishLevel()
    {
        if (gc.ending.endingState == 0)
        {
            waitingForEveryoneFourPlayer = true;
            bool everyoneFinished = false;
            bool atLeastOneFinished = false;
            bool canExit = false;
            do
            {
                everyoneFinished = true;
                atLeastOneFinished = false;
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    Agent agent = gc.playerAgentList[i];
                    if (agent.finishedLevel)
                    {
                        atLeastOneFinished = true;
                    }
                    if (gc.arcadeMode)
                    {
                        if (((!agent.inactivePlayer || agent.teleporting || agent.FellInHole() || agent.KnockedOut()) && !agent.finishedLevel) || agent.suicided)
                        {
                            everyoneFinished = false;
                        }
                    }
                    else if (((((!agent.dead || agent.resurrect) && !agent.ghost && !agent.inactivePlayer) || agent.teleporting || agent.FellInHole() || agent.KnockedOut()) && !agent.finishedLevel) || agent.suicided)
                    {
                        everyoneFinished = false;
                    }
                }
                // The wait comes before the check, so each pass acts on flags computed 0.1 seconds
                // earlier.
                yield return new WaitForSeconds(0.1f);
                if (everyoneFinished && atLeastOneFinished)
                {
                    canExit = true;
                }
            }
            while (!canExit);
        }
        for (int j = 0; j < gc.playerAgentList.Count; j++)
        {
            Agent agent2 = gc.playerAgentList[j];
            agent2.finishedLevel = true;
            agent2.finishedLevelImmediate = true;
            if ((agent2.ghost || agent2.KnockedOut()) && gc.ending.endingState == 0)
            {
                gc.spawnerMain.SpawnParticleEffect("Spawn", agent2.tr.position, 0f);
                gc.audioHandler.Play(agent2, "Spawn");
                gc.spawnerMain.SpawnStateIndicator(agent2, "NoAnim");
                if (agent2.localPlayer)
                {
                    // Only local players are moved to the exit, found through gc.exitPoint.
                    agent2.tr.position = new Vector3(gc.exitPoint.tr.position.x, gc.exitPoint.tr.position.y, agent2.tr.position.z);
                }
                agent2.GetComponent<CircleCollider2D>().enabled = false;
                agent2.statusEffects.Disappear();
                if (gc.serverPlayer && agent2.danger != null)
                {
                    agent2.danger.DestroyLate();
                }
                agent2.stopTime = true;
            }
        }
        // Arcade mode advances the stats screen flow instead of opening per-player screens.
        if (gc.arcadeMode)
        {
            gc.mainGUI.statsScreenScript.NextStep();
            yield break;
        }
        StartCoroutine(gc.playerAgent.mainGUI.ShowStatsScreenDelayed());
        StartCoroutine(gc.playerAgent2.mainGUI.ShowStatsScreenDelayed());
        StartCoroutine(gc.playerAgent3.mainGUI.ShowStatsScreenDelayed());
        // Screens for players 1 to 3 always open; player 4's opens only when the session isn't
        // three-player.
        if (!gc.sessionDataBig.threePlayer)
        {
            StartCoroutine(gc.playerAgent4.mainGUI.ShowStatsScreenDelayed());
        }
    }

    /// <summary>
    /// Returns false as soon as another player is still in play: alive or resurrecting, not a ghost
    /// and not finished, or else teleporting or fallen into a hole. myAgent is skipped, so with two
    /// players where the other is dead, not resurrecting and not teleporting, the result is true.
    /// </summary>
    public bool checkAllAgentsHaveLeft(Agent myAgent)
    {
        bool flag = true;
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            Agent agent = gc.playerAgentList[i];
            if (!(agent != myAgent) || !((((!agent.dead || agent.resurrect) && !agent.ghost && !agent.finishedLevel) || agent.teleporting || agent.FellInHole())))
            {
                continue;
            }
            flag = false;
            break;
        }
        return flag;
    }

    /// <summary>
    /// For every agent employed by myAgent: if myAgent isn't a player they are let go; otherwise
    /// they follow (wantsToExit) when they can travel between levels or myAgent has
    /// AgentsFollowToNextLevel, else they say they can't come and are let go.
    /// </summary>
    public void EmployeesExit(Agent myAgent)
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (!(agent != myAgent) || !(agent.employer == myAgent))
            {
                continue;
            }
            if (myAgent.isPlayer == 0)
            {
                agent.agentInteractions.LetGo(agent, agent.employer);
            }
            else if (agent.canGoBetweenLevels || myAgent.statusEffects.hasTrait("AgentsFollowToNextLevel"))
            {
                agent.wantsToExit = true;
            }
            else
            {
                agent.SayDialogue("CantCome");
                agent.agentInteractions.LetGo(agent, agent.employer);
            }
        }
    }

    /// <summary>
    /// Marks the agent as leaving at once, then after one second marks it finished and gives the
    /// camera to the first other player in the list; in multiplayer, SwitchCameraMult picks the
    /// target instead.
    /// </summary>
    private IEnumerator SwitchCamera(Agent myAgent)
    {
        myAgent.finishedLevelImmediate = true;
        yield return new WaitForSeconds(1f);
        myAgent.finishedLevel = true;
        gc.finishedLevelPlayer = myAgent;
        if (!gc.multiplayerMode)
        {
            bool flag = false;
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                Agent agent = gc.playerAgentList[i];
                if (!(agent != myAgent) || flag)
                {
                    continue;
                }
                gc.cameraScript.playerAgent = agent;
                flag = true;
                break;
            }
        }
        else
        {
            SwitchCameraMult(myAgent);
        }
    }

    /// <summary>
    /// Same one-second delay, but the next camera holder comes from the arcade GUI's CanGiveCamera;
    /// when that returns null the camera stays put.
    /// </summary>
    private IEnumerator SwitchCameraFourPlayer(Agent myAgent)
    {
        myAgent.finishedLevelImmediate = true;
        yield return new WaitForSeconds(1f);
        myAgent.finishedLevel = true;
        Agent agent = myAgent.mainGUI.arcadeGUIScript.CanGiveCamera();
        if (agent != null)
        {
            gc.cameraScript.playerAgent = agent;
        }
    }

    /// <summary>
    /// Points the camera at the first player still in play (not finished, alive or resurrecting,
    /// not a ghost) and notifies the network object; if all have left or none qualifies, it falls
    /// back to gc.playerAgent. Clients then send the server the player color the camera now
    /// follows.
    /// </summary>
    public void SwitchCameraMult(Agent myAgent)
    {
        bool flag = false;
        if (!checkAllAgentsHaveLeft(myAgent))
        {
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                Agent agent = gc.playerAgentList[i];
                if (!agent.finishedLevel && (!agent.dead || agent.resurrect) && !agent.ghost)
                {
                    gc.cameraScript.playerAgent = agent;
                    myAgent.objectMult.SwitchCameraAtExit();
                    flag = true;
                    break;
                }
            }
        }
        if (!flag)
        {
            gc.cameraScript.playerAgent = gc.playerAgent;
        }
        if (!gc.serverPlayer)
        {
            gc.playerAgent.objectMult.CallCmdSwitchCameraForNetworkVisibility(gc.cameraScript.playerAgent.playerColor);
        }
    }

    /// <summary>
    /// After one second, flags the tutorial as just finished, marks it finished and saves unlock
    /// data the first time only, then restarts the game.
    /// </summary>
    private IEnumerator ExitTutorialDelayed()
    {
        yield return new WaitForSeconds(1f);
        gc.sessionDataBig.justFinishedTutorial = true;
        if (!gc.playerAgent.gc.sessionDataBig.finishedTutorial)
        {
            gc.playerAgent.gc.sessionDataBig.finishedTutorial = true;
            gc.unlocks.SaveUnlockData(consoleCheck: true);
        }
        gc.playerAgent.gc.loadLevel.RestartGame(0);
    }
}
