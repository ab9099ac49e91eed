/*
 * Keeps one networked playfield object (an agent, a real object or an item) in step between server
 * and clients under UnityEngine.Networking, and relays one-off events for it: destruction,
 * key-item and helmet removal, audio, particle effects, state indicators and status text. Position
 * smoothing runs on shared counters: coroutines step lerpingA down and lerpingB up, one unit at a
 * time, and UpdateObjectMultPlayfield blends the position toward the networked target multPos by
 * those weights on every call. Each coroutine run keeps a token in currentLerp, and the Stop
 * methods queue that token in a list the running loop checks, so one run can be ended without
 * touching others. Events go out as Commands from clients and as ClientRpcs from the server, and
 * the host skips its own RPCs through gc.serverPlayer. The static constructor binds every message
 * id to its Invoke handler, and each Call method writes its arguments in the exact order that
 * handler reads them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Sets this behaviour's network send interval to 0.1 seconds; OnSerialize below writes nothing, so
/// no state is sent on that schedule.
/// </summary>
[NetworkSettings(sendInterval = 0.1f)]
public class ObjectMultPlayfield : NetworkBehaviour
{
    /// <summary>
    /// Taken in Awake from GameController.gameController; almost every method reads
    /// multiplayerMode, serverPlayer or playerAgent from it, so nothing here may run before Awake.
    /// </summary>
    public GameController gc;
    public GameResources gr;

    public PlayfieldObject playfieldObject;
    public ObjectReal objectReal;
    public Agent agent;
    public ObjectMult objectMult;
    public ObjectMultObject objectMultObject;
    public ObjectMultItem objectMultItem;
    public ObjectMultExtra objectMultExtra;
    public ObjectMultExtraVars objectMultExtraVars;
    public ObjectMultUnreliable objectMultUnreliable;
    public Item item;

    /// <summary>
    /// Both come straight from GetComponent in Awake; oma is null on objects without
    /// ObjectMultAgent, and the agent branches below read oma.multPos whenever agent is set.
    /// </summary>
    public ObjectMultAgent oma;
    public ObjectMultObject ora;

    public NetworkIdentity networkIdentity;

    /// <summary>
    /// Choose which sync component the enable and disable code toggles; NetworkTransform is checked
    /// first, so NetworkTransformMod is touched only while usingNetworkTransform is false. Awake
    /// and Start set these to true and false.
    /// </summary>
    public bool usingNetworkTransform;
    public bool usingNetworkTransformMod;

    public bool isAgent;
    public bool isObjectReal;
    public bool isItem;

    /// <summary>
    /// Seconds left before a pushed object starts easing back to its network position on a client;
    /// set by TempDisableNetworkTransform and counted down in UpdateObjectMultPlayfield.
    /// </summary>
    public float justGotKnockedBackTimer;

    /// <summary>
    /// lerpingPosition switches on the client blend in UpdateObjectMultPlayfield. lerpingA and
    /// lerpingB are weights out of 10 for the current position and for multPos; every run starts
    /// them at 10 and 0 and moves one unit per step, so they always sum to 10.
    /// </summary>
    public bool lerpingPosition;
    int lerpingA;
    int lerpingB;

    /// <summary>
    /// Tokens of runs asked to stop. A run looks for its own token at each step and removes it when
    /// found, so each stop request is used up once.
    /// </summary>
    List<int> stoppingLerp = new List<int>();
    List<int> stoppingGiveClientControl = new List<int>();

    /// <summary>
    /// Keeps DeadSetPos looping; StartLerpingPosition clears it when its stepping ends, and
    /// RevertAllVars clears it too.
    /// </summary>
    bool deadSetPosOn;

    /// <summary>
    /// Token of the most recently started lerp or give-control run. Both coroutines write this one
    /// field, so either Stop method targets whichever run began last.
    /// </summary>
    int currentLerp;

    /// <summary>
    /// True while the server blends this agent toward a position reported by a client instead of
    /// overwriting multPos itself; set at the end of GiveClientControl's wait, cleared by
    /// StopGiveClientControl and RevertAllVars.
    /// </summary>
    public bool clientHasControl;
    Agent clientWithControl;
    /// <summary>
    /// Handle of a GiveClientControl run, kept so StopGiveClientControl(false) can end it while it
    /// is still waiting on the distance check.
    /// </summary>
    public Coroutine giveClientControlCoroutine;
    public bool givingClientControl;

    public bool isPlayer;

    public List<NetworkConnection> playersObserving = new List<NetworkConnection>();
    /// <summary>
    /// When set, DoRebuildObservers leaves the observer set empty.
    /// </summary>
    public bool clearObservers;

    /// <summary>
    /// Message ids for each Command and RPC, assigned in the static constructor; a Call method
    /// writes the id and the Invoke handler registered for the same id runs on the receiving side.
    /// </summary>
    static int kRpcRpcDestroy;
    static int kRpcRpcDestroyAtPosition;
    static int kRpcRpcDisappearWarZoneSpecial;
    static int kCmdCmdDestroyKeyItem;
    static int kRpcRpcDestroyKeyItem;
    static int kCmdCmdDestroySlaveHelmetRemote;
    static int kRpcRpcDestroySlaveHelmetRemote;
    static int kCmdCmdPlayAudioPlayer;
    static int kRpcRpcPlayAudioPlayer;
    static int kRpcRpcPlayAudioObject;
    static int kCmdCmdStopAudio;
    static int kRpcRpcStopAudio;
    static int kCmdCmdFadeAudio;
    static int kRpcRpcFadeAudio;
    static int kCmdCmdSpawnParticleEffect;
    static int kRpcRpcSpawnParticleEffect;
    static int kRpcRpcSpawnStateIndicator;
    static int kRpcRpcStateIndicatorOff;
    static int kCmdCmdSpawnStatusText;
    static int kRpcRpcSpawnStatusText;
    static int kCmdCmdSetMultPos;
    static int kCmdCmdSetMultPosAndAngle;
    static int kCmdCmdStopCombat;

    // Initialization
    protected virtual void Awake ()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;

        // PlayfieldObject must sit on the same GameObject; every reference below is read through
        // it, and a missing one would throw here.
        playfieldObject = GetComponent<PlayfieldObject>();

        objectReal = playfieldObject.playfieldObjectReal;
        agent = playfieldObject.playfieldObjectAgent;
        item = playfieldObject.playfieldObjectItem;

        // At most one of isAgent, isObjectReal and isItem becomes true: agent wins over
        // objectReal, objectReal over item, and with none present all three stay false.
        if (agent != null)
        {
            isAgent = true;
        }
        else
        {
            if (objectReal != null)
            {
                isObjectReal = true;
            }
            else
            {
                if (item != null)
                {
                    isItem = true;
                }
            }
        }

        objectMult = playfieldObject.objectMult;
        objectMultObject = playfieldObject.objectMultObject;
        objectMultItem = playfieldObject.objectMultItem;
        objectMultExtra = playfieldObject.objectMultExtra;
        objectMultExtraVars = GetComponent<ObjectMultExtraVars>();
        objectMultUnreliable = playfieldObject.objectMultUnreliable;

        oma = GetComponent<ObjectMultAgent>();
        ora = GetComponent<ObjectMultObject>();

        networkIdentity = GetComponent<NetworkIdentity>();

        // Only objects carrying ObjectMultAgent get their facial-hair code reset, to whatever
        // convertFacialHairTypeToInt returns for "None".
        if (oma != null)
        {
            oma.facialHairType = oma.convertFacialHairTypeToInt("None");
        }

        // With these defaults every toggle in the class acts on NetworkTransform and never on
        // NetworkTransformMod.
        usingNetworkTransform = true;
        usingNetworkTransformMod = false;

        givingClientControl = false;
        giveClientControlCoroutine = null;
    }

    // Use this for initialization
    protected virtual void Start ()
    {
        // Start runs after every Awake in the scene, so these reads pick up references
        // PlayfieldObject assigned after this component's Awake. The type flags, oma, ora and
        // objectMultExtraVars are not read again.
        objectReal = playfieldObject.playfieldObjectReal;
        agent = playfieldObject.playfieldObjectAgent;
        item = playfieldObject.playfieldObjectItem;

        objectMult = playfieldObject.objectMult;
        objectMultObject = playfieldObject.objectMultObject;
        objectMultItem = playfieldObject.objectMultItem;
        objectMultExtra = playfieldObject.objectMultExtra;
        objectMultUnreliable = playfieldObject.objectMultUnreliable;

        usingNetworkTransform = true;
        usingNetworkTransformMod = false;
    }

    /// <summary>
    /// Returns the component to its idle state so the object can be used again: clears the
    /// knockback timer, blend weights, stop tokens and client control, then stops every coroutine
    /// on this behaviour. Stopped coroutines never reach their own endings, which are where
    /// transform sync gets switched back on, so in multiplayer that step is done here instead.
    /// </summary>
    public void RevertAllVars()
    {
        justGotKnockedBackTimer = 0;

        lerpingPosition = false;
        lerpingA = 0;
        lerpingB = 0;

        // Old tokens are dropped; a later run that drew the same token would otherwise stop on its
        // first step.
        stoppingLerp.Clear();
        currentLerp = 0;

        stoppingGiveClientControl.Clear();

        clientHasControl = false;
        clientWithControl = null;

        deadSetPosOn = false;

        StopAllCoroutines();

        if (gc.multiplayerMode)
        {
            // Any exception thrown while switching sync back on is caught and discarded, so the
            // reset itself always completes.
            try
            {
                if (usingNetworkTransform)
                {
                    GetComponent<NetworkTransform>().enabled = true;
                }
                else
                {
                    if (usingNetworkTransformMod)
                    {
                        GetComponent<NetworkTransformMod>().enabled = true;
                    }
                }

                // Also clears networkTransformOff on the agent's own oma.
                if (playfieldObject.isAgent)
                {
                    playfieldObject.playfieldObjectAgent.oma.networkTransformOff = false;
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Runs only on a non-server client and only while this component's agent is not in a
    /// clientBattle, so agent must be set. It pauses transform sync on myObject after a push so the
    /// local motion can play out; the delay it stores is counted down by myObject's
    /// UpdateObjectMultPlayfield, which then starts StartLerpingPosition to ease back and switch
    /// sync on again. The local player's own agent is left alone.
    /// </summary>
    public void TempDisableNetworkTransform(PlayfieldObject myObject)
    {
        if (gc.multiplayerMode)
        {
            if (!gc.serverPlayer)
            {
                if (!agent.combat.clientBattle)
                {
                    // Base delay in seconds before easing back; every branch below keeps it at
                    // 0.3.
                    float multTest = 0.3f;

                    if (myObject.playfieldObjectType == "Agent")
                    {
                        Agent myAgent = (Agent)myObject;

                        if (myAgent.localPlayer)
                        {
                            return;
                        }
                        else
                        {
                            if (myAgent.dead)
                            {
                                multTest = 0.3f;
                            }
                        }
                    }
                    else
                    {
                        if (myObject.playfieldObjectType == "Item")
                        {
                            multTest = 0.3f;
                        }
                    }

                    // Adds ping divided by 800: a clientPing of 160 gives 0.3 + 0.2 = 0.5 seconds
                    // before the ease-back starts.
                    multTest += gc.playerAgent.clientPing / 800f;

                    myObject.objectMultPlayfield.justGotKnockedBackTimer = multTest;

                    // Which component is disabled follows this instance's flags, not those of
                    // myObject.
                    if (usingNetworkTransform)
                    {
                        myObject.GetComponent<NetworkTransform>().enabled = false;
                    }
                    else
                    {
                        if (usingNetworkTransformMod)
                        {
                            myObject.GetComponent<NetworkTransformMod>().enabled = false;
                        }
                    }

                    // Queues a stop for myObject's latest lerp, so that run ends with stopEarly
                    // set and does not switch sync back on while the new delay is still running.
                    myObject.objectMultPlayfield.StopLerpingPosition();

                    myObject.objectMultPlayfield.lerpingPosition = false;
                }
            }
        }
    }

    /// <summary>
    /// Timed ease-back for myObject: waits 0.3 seconds, then steps its weights from 10/0 to 0/10
    /// with a 0.1-second wait after every step (ten waits, about one second), then clears
    /// lerpingPosition and switches sync on. Unlike StartLerpingPosition it takes no token and
    /// checks no snap conditions.
    /// </summary>
    IEnumerator TempDisableNetworkTransform2(PlayfieldObject myObject)
    {
        yield return new WaitForSeconds(0.3f);

        myObject.objectMultPlayfield.lerpingPosition = true;
        myObject.objectMultPlayfield.lerpingA = 10;
        myObject.objectMultPlayfield.lerpingB = 0;

        do
        {
            myObject.objectMultPlayfield.lerpingA--;
            myObject.objectMultPlayfield.lerpingB++;

            yield return new WaitForSeconds(0.1f);

        }
        while (myObject.objectMultPlayfield.lerpingA > 0);

        myObject.objectMultPlayfield.lerpingPosition = false;

        if (usingNetworkTransform)
        {
            myObject.GetComponent<NetworkTransform>().enabled = true;
        }
        else
        {
            if (usingNetworkTransformMod)
            {
                myObject.GetComponent<NetworkTransformMod>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Stops nothing directly: it queues the token of the latest run, which that run finds at its
    /// next step. With no run going, the token stays queued until RevertAllVars clears it or a run
    /// with the same token starts and consumes it at once.
    /// </summary>
    public void StopLerpingPosition()
    {
        stoppingLerp.Add(currentLerp);
    }

    /// <summary>
    /// Eases the object from where it is locally onto multPos, then hands it back to transform
    /// sync. The coroutine only advances the weights; UpdateObjectMultPlayfield does the moving on
    /// each call. With shortTime it waits 0.02 seconds per step (nine waits, about 0.18 s),
    /// otherwise 0.1 seconds (about 0.9 s). A queued stop token ends it early, and then sync is
    /// left as it is.
    /// </summary>
    public IEnumerator StartLerpingPosition(bool shortTime)
    {
        bool startLerp = true;

        // For an agent fighting the local player or nobody (-1), a long ease-back is skipped while
        // its latest goal is Battle and it is alive. Only living agents set lerpingPosition; for a
        // dead agent the blend flag stays off and DeadSetPos runs during the stepping. Non-agents
        // never set lerpingPosition here.
        if (playfieldObject.isAgent) 
        {
            if (agent.oma.combatMeleeOpponentNum == gc.playerAgent.playerColor || agent.oma.combatMeleeOpponentNum == -1)
            {
                if (!shortTime)
                {
                    if (agent.mostRecentGoalCode == goalType.Battle && !agent.dead)
                    {
                        startLerp = false;
                    }
                }
            }

            if (startLerp && !agent.dead)
            {
                lerpingPosition = true;
            }
        }

        if (startLerp)
        {
            lerpingA = 10;
            lerpingB = 0;

            int myLerp = 0;

            // Before loading completes every run gets token 0; afterwards a random token from 0 to
            // 9999.
            if (gc.loadComplete)
            {
                myLerp = Random.Range(0, 10000);
            }

            currentLerp = myLerp;

            bool stopEarly = false;

            float myTime = 0.1f;

            // 0.02-second steps make the weights reach 0/10 five times sooner than the 0.1-second
            // default.
            if (shortTime)
            {
                myTime = 0.02f;
            }

            // A dead agent keeps reporting its position to the server through DeadSetPos until
            // this run's stepping ends.
            if (playfieldObject.isAgent && agent.dead)
            {
                StartCoroutine(DeadSetPos());
            }

            // For an agent mind-controlled by the local player the stepping is skipped entirely,
            // and the ending below runs at once with the weights still at 10/0.
            bool agentMindControlPlayer = false;

            if (agent != null)
            {
                if (agent.mindControlAgent == gc.playerAgent)
                {
                    agentMindControlPlayer = true;
                }
            }

            if (!agentMindControlPlayer)
            {
                do
                {
                    // Each step: if this run's token is queued, remove it and end early; otherwise
                    // move one weight unit toward multPos. The step that brings lerpingA to 0 does
                    // not wait, so a full run makes nine waits, for example 9 × 0.1 = 0.9 s.
                    if (!(stoppingLerp.Contains(myLerp)))
                    {
                        lerpingA--;
                        lerpingB++;

                        if (lerpingA > 0)
                        {
                            float myTest = 0;
                            yield return new WaitForSeconds(myTime + myTest);
                        }
                    }
                    else
                    {
                        stopEarly = true;

                        stoppingLerp.Remove(myLerp);
                    }
                }
                while (lerpingA > 0 && !stopEarly);
            }

            // Ends DeadSetPos whether or not the run stopped early.
            deadSetPosOn = false;

            if (!stopEarly)
            {
                lerpingPosition = false;

                // Sync comes back on unless the agent is alive and either in a clientBattle or
                // mind-controlled by the local player; in those cases it stays off.
                bool snapToClient = true;

                if (agent != null)
                {
                    if (agent.combat.clientBattle || agent.mindControlAgent == gc.playerAgent)
                    {
                        if (!agent.dead)
                        {
                            snapToClient = false;
                        }
                    }
                }

                if (snapToClient)
                {
                    if (isAgent)
                    {
                        // Under testingNewClientLerps a dead agent waits, a frame at a time, until
                        // its deadTime reaches 2 before sync comes back on.
                        if (agent.testingNewClientLerps)
                        {
                            while (agent.dead && agent.deadTime < 2)
                            {
                                yield return null;
                            }
                        }
                    }

                    if (usingNetworkTransform)
                    {
                        GetComponent<NetworkTransform>().enabled = true;
                    }
                    else
                    {
                        if (usingNetworkTransformMod)
                        {
                            GetComponent<NetworkTransformMod>().enabled = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every 0.1 seconds of frame time, a non-server sends this agent's current position to the
    /// server as its multPos. The Command goes through gc.playerAgent's ObjectMultPlayfield, the
    /// local player's object, as UNet accepts Commands only from there. It loops until deadSetPosOn
    /// is cleared.
    /// </summary>
    IEnumerator DeadSetPos()
    {
        deadSetPosOn = true;

        float timeToUpdate = 0;
        float timeTotal = 0;

        while (deadSetPosOn)
        {
            timeToUpdate += Time.deltaTime;
            timeTotal += Time.deltaTime;

            if (timeToUpdate >= 0.1f)
            {
                timeToUpdate = 0;

                if (!gc.serverPlayer)
                {
                    // For an agent that is a player but not the local one, reporting ends and an
                    // error is logged.
                    if (agent.isPlayer != 0 && !agent.localPlayer)
                    {
                        deadSetPosOn = false;
                        StopCoroutine("StartLerpingPosition");

                        Debug.LogError("DeadSetPos Error: " + agent);
                    }
                    else
                    {
                        gc.playerAgent.objectMultPlayfield.CallCmdSetMultPos(agent.objectNetID, agent.tr.position);
                    }
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Drops client control at once and queues the current token so a stepping GiveClientControl
    /// ends at its next step. With givingControl false it also stops a GiveClientControl still
    /// waiting on its distance check; GiveClientControl passes true so it does not stop itself.
    /// </summary>
    public void StopGiveClientControl(bool givingControl)
    {
        Debug.Log("StopGiveClientControl: " + agent + " - " + agent.opponent + " - " + Time.timeSinceLevelLoad);

        clientHasControl = false;

        stoppingGiveClientControl.Add(currentLerp);

        if (!givingControl)
        {
            if (giveClientControlCoroutine != null)
            {
                StopCoroutine(giveClientControlCoroutine);
                giveClientControlCoroutine = null;
            }
        }
    }

    /// <summary>
    /// Lets a client's reported position drive this agent on the server. It cancels any earlier
    /// hand-over, then waits frame by frame until multPos is within 8 units of the current
    /// position, so control never begins with a large jump. After the wait clientHasControl stays
    /// true even once the stepping ends, until StopGiveClientControl or RevertAllVars clears it;
    /// the stepping only moves the blend weights from 10/0 to 0/10 over about 0.9 s.
    /// </summary>
    public IEnumerator GiveClientControl(Agent myClient)
    {
        givingClientControl = true;
        StopGiveClientControl(true);

        Debug.Log("GiveClientControl: " + agent + " - " + myClient+ " - " + agent.opponent + " - " + Time.timeSinceLevelLoad);

        while (Vector2.Distance(agent.oma.multPos, agent.tr.position) > 8)
        {
            yield return null;
        }

        givingClientControl = false;
        // The wait is over, so the handle no longer refers to a run that
        // StopGiveClientControl(false) needs to stop.
        giveClientControlCoroutine = null;

        clientHasControl = true;
        clientWithControl = myClient;

        lerpingA = 10;
        lerpingB = 0;

        int myLerp = 0;

        if (gc.loadComplete)
        {
            myLerp = Random.Range(0, 10000);
        }

        currentLerp = myLerp;

        bool stopEarly = false;

        // Same token check as StartLerpingPosition, but against stoppingGiveClientControl.
        do
        {
            if (!(stoppingGiveClientControl.Contains(myLerp)))
            {
                lerpingA--;
                lerpingB++;

                if (lerpingA > 0)
                {
                    float myTest = 0;

                    yield return new WaitForSeconds(0.1f + myTest);
                }
            }
            else
            {
                stopEarly = true;

                stoppingGiveClientControl.Remove(myLerp);
            }
        }
        while (lerpingA > 0 && !stopEarly);
    }

    /// <summary>
    /// Runs on every client; the host skips it through gc.serverPlayer, so only remote clients
    /// destroy their copy.
    /// </summary>
    [ClientRpc]
    public void RpcDestroy(bool destroyingDisappear)
    {
        if (!gc.serverPlayer)
        {
            Debug.Log("Destroying: " + playfieldObject);

            // destroyingDisappear applies only to real objects, and is set before DestroyMe is
            // called.
            if (playfieldObject.isObjectReal)
            {
                if (destroyingDisappear)
                {
                    playfieldObject.playfieldObjectReal.destroyingDisappear = true;
                }
            }

            playfieldObject.DestroyMe();
        }
    }

    /// <summary>
    /// Moves the object to the position the server sent before destroying it, so the removal
    /// happens where the server had it.
    /// </summary>
    [ClientRpc]
    public void RpcDestroyAtPosition(Vector3 myPos, bool destroyingDisappear)
    {
        if (!gc.serverPlayer)
        {
            playfieldObject.tr.position = myPos;

            if (playfieldObject.isObjectReal)
            {
                if (destroyingDisappear)
                {
                    playfieldObject.playfieldObjectReal.destroyingDisappear = true;
                }
            }

            playfieldObject.DestroyMe();
        }
    }

    /// <summary>
    /// Hides the object on remote clients by deactivating it rather than destroying it.
    /// </summary>
    [ClientRpc]
    public void RpcDisappearWarZoneSpecial()
    {
        if (!gc.serverPlayer)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Spreads a key-item removal on an object: the server broadcasts it to clients by RPC, while a
    /// client asks the server by Command. Nothing is sent outside multiplayer. The object travels
    /// as its network id and is looked up again on the receiving side.
    /// </summary>
    public void DestroyKeyItem(PlayfieldObject myPlayfieldObject, string myItemType)
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                Debug.Log("RpcDestroyKeyItem (Origin) " + myItemType + " - " + myPlayfieldObject);

                CallRpcDestroyKeyItem(myPlayfieldObject.objectNetID, myItemType);
            }
            else
            {
                Debug.Log("CmdDestroyKeyItem (Origin) " + myItemType + " - " + myPlayfieldObject);

                CallCmdDestroyKeyItem(myPlayfieldObject.objectNetID, myItemType);
            }
        }
    }

    /// <summary>
    /// Server side of a client's request; an id that no longer resolves is ignored.
    /// </summary>
    [Command]
    public void CmdDestroyKeyItem(NetworkInstanceId myPlayfieldObjectID, string myItemType)
    {
        GameObject myPlayfieldObject = NetworkServer.FindLocalObject(myPlayfieldObjectID);

        if (myPlayfieldObject != null)
        {
            PlayfieldObject myPO = myPlayfieldObject.GetComponent<PlayfieldObject>();

            Debug.Log("CmdDestroyKeyItem " + myItemType + " - " + myPO);

            myPO.DestroyKeyItem(myItemType, false);
        }
    }

    /// <summary>
    /// Client side of the server broadcast; the host skips it, and an unresolved id is ignored.
    /// </summary>
    [ClientRpc]
    public void RpcDestroyKeyItem(NetworkInstanceId myPlayfieldObjectID, string myItemType)
    {
        if (!gc.serverPlayer)
        {
            GameObject myPlayfieldObject = ClientScene.FindLocalObject(myPlayfieldObjectID);

            if (myPlayfieldObject != null)
            {
                PlayfieldObject myPO = myPlayfieldObject.GetComponent<PlayfieldObject>();

                Debug.Log("RpcDestroyKeyItem " + myItemType + " - " + myPO);

                myPO.DestroyKeyItem(myItemType, false);
            }
        }
    }

    /// <summary>
    /// Same routing as DestroyKeyItem, with the helmet's item code in place of the item type.
    /// </summary>
    public void DestroySlaveHelmetRemote(PlayfieldObject myPlayfieldObject, int helmetItemCode)
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                Debug.Log("RpcDestroySlaveHelmetRemote (Origin) " + helmetItemCode + " - " + myPlayfieldObject);

                CallRpcDestroySlaveHelmetRemote(myPlayfieldObject.objectNetID, helmetItemCode);
            }
            else
            {
                Debug.Log("CmdDestroySlaveHelmetRemote (Origin) " + helmetItemCode + " - " + myPlayfieldObject);

                CallCmdDestroySlaveHelmetRemote(myPlayfieldObject.objectNetID, helmetItemCode);
            }
        }
    }

    /// <summary>
    /// Server side; an id that no longer resolves is ignored.
    /// </summary>
    [Command]
    public void CmdDestroySlaveHelmetRemote(NetworkInstanceId myPlayfieldObjectID, int helmetItemCode)
    {
        GameObject myPlayfieldObject = NetworkServer.FindLocalObject(myPlayfieldObjectID);

        if (myPlayfieldObject != null)
        {
            PlayfieldObject myPO = myPlayfieldObject.GetComponent<PlayfieldObject>();

            Debug.Log("CmdDestroySlaveHelmetRemote " + helmetItemCode + " - " + myPO);

            myPO.DestroySlaveHelmetRemote(helmetItemCode, false);
        }
    }

    /// <summary>
    /// Client side; the host skips it, and an unresolved id is ignored.
    /// </summary>
    [ClientRpc]
    public void RpcDestroySlaveHelmetRemote(NetworkInstanceId myPlayfieldObjectID, int helmetItemCode)
    {
        if (!gc.serverPlayer)
        {
            GameObject myPlayfieldObject = ClientScene.FindLocalObject(myPlayfieldObjectID);

            if (myPlayfieldObject != null)
            {
                PlayfieldObject myPO = myPlayfieldObject.GetComponent<PlayfieldObject>();

                Debug.Log("RpcDestroySlaveHelmetRemote " + helmetItemCode + " - " + myPO);

                myPO.DestroySlaveHelmetRemote(helmetItemCode, false);
            }
        }
    }

    /// <summary>
    /// Runs on the server for this component's agent; the clip travels as a number and FindClipName
    /// turns it back into a name, and cameFromClient is handed on to Play unchanged.
    /// </summary>
    [Command]
    public void CmdPlayAudioPlayer(int clipNum, NetworkInstanceId cameFromClient)
    {
        gc.audioHandler.Play(agent, gc.audioHandler.FindClipName(clipNum), cameFromClient);
    }

    /// <summary>
    /// Remote clients play the clip on this agent, except the host and the client whose local
    /// player is named as origin. An invalid or unresolved origin id means no client is skipped.
    /// </summary>
    [ClientRpc]
    public void RpcPlayAudioPlayer(int clipNum, NetworkInstanceId cameFromClient)
    {
        Agent cameFromAgent = null;

        if (cameFromClient != NetworkInstanceId.Invalid)
        {
            GameObject cameFromPlayfieldObject = ClientScene.FindLocalObject(cameFromClient);

            if (cameFromPlayfieldObject != null)
            {
                cameFromAgent = cameFromPlayfieldObject.GetComponent<Agent>();
            }
        }

        bool cameFromThisClient = false;

        if (cameFromAgent != null)
        {
            if (cameFromAgent.localPlayer)
            {
                cameFromThisClient = true;
            }
        }

        if (!gc.serverPlayer && !cameFromThisClient)
        {
            gc.audioHandler.Play(agent, gc.audioHandler.FindClipName(clipNum), NetworkInstanceId.Invalid, true);
        }
    }

    /// <summary>
    /// As RpcPlayAudioPlayer, but for any object found by id; objects with dontPlayMultAudio set
    /// stay silent.
    /// </summary>
    [ClientRpc]
    public void RpcPlayAudioObject(NetworkInstanceId playfieldObjectID, int clipNum, NetworkInstanceId cameFromClient)
    {
        Agent cameFromAgent = null;

        if (cameFromClient != NetworkInstanceId.Invalid)
        {
            GameObject cameFromPlayfieldObject = ClientScene.FindLocalObject(cameFromClient);

            if (cameFromPlayfieldObject != null)
            {
                cameFromAgent = cameFromPlayfieldObject.GetComponent<Agent>();
            }
        }

        bool cameFromThisClient = false;

        if (cameFromAgent != null)
        {
            if (cameFromAgent.localPlayer)
            {
                cameFromThisClient = true;
            }
        }

        if (!gc.serverPlayer && !cameFromThisClient)
        {
            GameObject myPlayfieldObject = ClientScene.FindLocalObject(playfieldObjectID);

            if (myPlayfieldObject != null)
            {
                PlayfieldObject myPO = myPlayfieldObject.GetComponent<PlayfieldObject>();

                if (!myPO.dontPlayMultAudio)
                {
                    gc.audioHandler.Play(myPO, gc.audioHandler.FindClipName(clipNum), NetworkInstanceId.Invalid, true);
                }
            }
        }
    }

    /// <summary>
    /// Server looks up the object and hands the stop to the audio handler's StopOnClients; an
    /// unresolved id is ignored.
    /// </summary>
    [Command]
    public void CmdStopAudio(NetworkInstanceId playfieldObjectID, int clipNum)
    {
        GameObject myPlayfieldObject = NetworkServer.FindLocalObject(playfieldObjectID);

        if (myPlayfieldObject != null)
        {
            PlayfieldObject myPO = myPlayfieldObject.GetComponent<PlayfieldObject>();

            gc.audioHandler.StopOnClients(myPO, gc.audioHandler.FindClipName(clipNum));
        }
    }

    /// <summary>
    /// Client side of the stop; the host skips it.
    /// </summary>
    [ClientRpc]
    public void RpcStopAudio(NetworkInstanceId playfieldObjectID, int clipNum)
    {
        if (!gc.serverPlayer)
        {
            GameObject myPlayfieldObject = ClientScene.FindLocalObject(playfieldObjectID);

            if (myPlayfieldObject != null)
            {
                PlayfieldObject myPO = myPlayfieldObject.GetComponent<PlayfieldObject>();

                gc.audioHandler.Stop(myPO, gc.audioHandler.FindClipName(clipNum));
            }
        }
    }

    /// <summary>
    /// Server looks up the object and hands the fade to FadeOnClients; an unresolved id is ignored.
    /// </summary>
    [Command]
    public void CmdFadeAudio(NetworkInstanceId playfieldObjectID, int clipNum)
    {
        GameObject myPlayfieldObject = NetworkServer.FindLocalObject(playfieldObjectID);

        if (myPlayfieldObject != null)
        {
            PlayfieldObject myPO = myPlayfieldObject.GetComponent<PlayfieldObject>();

            gc.audioHandler.FadeOnClients(myPO, gc.audioHandler.FindClipName(clipNum));
        }
    }

    /// <summary>
    /// Client side of the fade; the host skips it.
    /// </summary>
    [ClientRpc]
    public void RpcFadeAudio(NetworkInstanceId playfieldObjectID, int clipNum)
    {
        if (!gc.serverPlayer)
        {
            GameObject myPlayfieldObject = ClientScene.FindLocalObject(playfieldObjectID);

            if (myPlayfieldObject != null)
            {
                PlayfieldObject myPO = myPlayfieldObject.GetComponent<PlayfieldObject>();

                gc.audioHandler.Fade(myPO, gc.audioHandler.FindClipName(clipNum));
            }
        }
    }

    /// <summary>
    /// Effects travel as one byte: the names below map to 1 through 8, and any other name stays 0,
    /// which GetParticleEffect turns back into an empty string that every receiver ignores. The
    /// angle is cut to an int, so 44.9 becomes 44. The server broadcasts with myObject's id so
    /// clients can place an effect at that object; a client's Command carries no object, and the
    /// server handler places parented effects at this agent.
    /// </summary>
    public void SpawnParticleEffect(string effectType, Vector2 particlePosition, float myAngle, bool doParent, PlayfieldObject myObject)
    {
        if (gc.multiplayerMode)
        {
            // Adding an effect means adding it here and in GetParticleEffect under the same
            // number.
            byte effectTypeByte = 0;

            if (effectType == "NoAnim")
            {
                effectTypeByte = 1;
            }
            else
            {
                if (effectType == "Smoke")
                {
                    effectTypeByte = 2;
                }
                else
                {
                    if (effectType == "Hack")
                    {
                        effectTypeByte = 3;
                    }
                    else
                    {
                        if (effectType == "Hack2")
                        {
                            effectTypeByte = 4;
                        }
                        else
                        {
                            if (effectType == "Spawn")
                            {
                                effectTypeByte = 5;
                            }
                            else
                            {
                                if (effectType == "BloodHit")
                                {
                                    effectTypeByte = 6;
                                }
                                else
                                {
                                    if (effectType == "BloodHitYellow")
                                    {
                                        effectTypeByte = 7;
                                    }
                                    else
                                    {
                                        if (effectType == "SmokePuffs")
                                        {
                                            effectTypeByte = 8;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (gc.serverPlayer)
            {
                NetworkInstanceId myObjectID = NetworkInstanceId.Invalid;

                if (myObject != null)
                {
                    myObjectID = myObject.objectNetID;
                }

                CallRpcSpawnParticleEffect(effectTypeByte, particlePosition, (int)myAngle, doParent, myObjectID);
            }
            else
            {
                CallCmdSpawnParticleEffect(effectTypeByte, particlePosition, (int)myAngle, doParent);
            }
        }
    }

    /// <summary>
    /// Inverse of the table in SpawnParticleEffect; 0 and any value above 8 give an empty string.
    /// </summary>
    public string GetParticleEffect(byte effectTypeByte)
    {
        string effectType = "";

        if (effectTypeByte == 1)
        {
            effectType = "NoAnim";
        }
        else
        {
            if (effectTypeByte == 2)
            {
                effectType = "Smoke";
            }
            else
            {
                if (effectTypeByte == 3)
                {
                    effectType = "Hack";
                }
                else
                {
                    if (effectTypeByte == 4)
                    {
                        effectType = "Hack2";
                    }
                    else
                    {
                        if (effectTypeByte == 5)
                        {
                            effectType = "Spawn";
                        }
                        else
                        {
                            if (effectTypeByte == 6)
                            {
                                effectType = "BloodHit";
                            }
                            else
                            {
                                if (effectTypeByte == 7)
                                {
                                    effectType = "BloodHitYellow";
                                }
                                else
                                {
                                    if (effectTypeByte == 8)
                                    {
                                        effectType = "SmokePuffs";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return effectType;
    }

    /// <summary>
    /// Server handler for a client's effect; it uses this component's agent, so it expects one.
    /// With doParent the sent position is replaced by the agent's own.
    /// </summary>
    [Command]
    public void CmdSpawnParticleEffect(byte effectTypeByte, Vector2 particlePosition, int myAngle, bool doParent)
    {
        string effectType = GetParticleEffect(effectTypeByte);

        if (effectType != "")
        {
            if (doParent)
            {
                particlePosition = agent.tr.position;
            }

            agent.SpawnParticleEffect(effectType, particlePosition, (float)myAngle, doParent);
        }
    }

    /// <summary>
    /// Skipped on the host and on the client whose local player is this agent. When the position is
    /// exactly zero and an object id is given, the effect is placed at that object. Real objects
    /// take priority over agents, and only agents get the angle and parenting.
    /// </summary>
    [ClientRpc]
    public void RpcSpawnParticleEffect(byte effectTypeByte, Vector2 particlePosition, int myAngle, bool doParent, NetworkInstanceId cameFromClient)
    {
        bool cameFromThisClient = false;

        if (agent != null)
        {
            if (agent.localPlayer)
            {
                cameFromThisClient = true;
            }
        }

        if (!gc.serverPlayer && !cameFromThisClient)
        {
            string effectType = GetParticleEffect(effectTypeByte);

            Vector2 newPos = particlePosition;

            if (cameFromClient != NetworkInstanceId.Invalid && particlePosition == Vector2.zero)
            {
                GameObject myPlayfieldObject = ClientScene.FindLocalObject(cameFromClient);

                if (myPlayfieldObject != null)
                {
                    newPos = myPlayfieldObject.transform.position;
                }
            }

            if (objectReal != null && effectType != "")
            {
                objectReal.SpawnParticleEffect(effectType, newPos);
            }
            else
            {
                if (agent != null && effectType != "")
                {
                    if (doParent)
                    {
                        newPos = agent.tr.position;
                    }

                    agent.SpawnParticleEffect(effectType, newPos, (float)myAngle, doParent);
                }
            }
        }
    }

    /// <summary>
    /// Server-only: maps the indicator name to a byte from 1 to 15, with unknown names sending 0,
    /// and broadcasts it. Clients never send indicators.
    /// </summary>
    public void SpawnStateIndicator(string indicatorType)
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                byte indicatorTypeByte = 0;

                if (indicatorType == "NoAnim")
                {
                    indicatorTypeByte = 1;
                }
                else
                {
                    if (indicatorType == "StartBattle")
                    {
                        indicatorTypeByte = 2;
                    }
                    else
                    {
                        if (indicatorType == "Flee")
                        {
                            indicatorTypeByte = 3;
                        }
                        else
                        {
                            if (indicatorType == "MusicNotes")
                            {
                                indicatorTypeByte = 4;
                            }
                            else
                            {
                                if (indicatorType == "HighVolume")
                                {
                                    indicatorTypeByte = 5;
                                }
                                else
                                {
                                    if (indicatorType == "HighVolumeRepeating")
                                    {
                                        indicatorTypeByte = 6;
                                    }
                                    else
                                    {
                                        if (indicatorType == "Search")
                                        {
                                            indicatorTypeByte = 7;
                                        }
                                        else
                                        {
                                            if (indicatorType == "SearchStatic")
                                            {
                                                indicatorTypeByte = 8;
                                            }
                                            else
                                            {
                                                if (indicatorType == "Sleep")
                                                {
                                                    indicatorTypeByte = 9;
                                                }
                                                else
                                                {
                                                    if (indicatorType == "DizzyStars")
                                                    {
                                                        indicatorTypeByte = 10;
                                                    }
                                                    else
                                                    {
                                                        if (indicatorType == "DizzyStarsHigh")
                                                        {
                                                            indicatorTypeByte = 11;
                                                        }
                                                        else
                                                        {
                                                            if (indicatorType == "DizzyBStars")
                                                            {
                                                                indicatorTypeByte = 12;
                                                            }
                                                            else
                                                            {
                                                                if (indicatorType == "DizzyBStarsHigh")
                                                                {
                                                                    indicatorTypeByte = 13;
                                                                }
                                                                else
                                                                {
                                                                    if (indicatorType == "WerewolfAwareness")
                                                                    {
                                                                        indicatorTypeByte = 14;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (indicatorType == "Electrocuted")
                                                                        {
                                                                            indicatorTypeByte = 15;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                CallRpcSpawnStateIndicator(indicatorTypeByte);
            }
        }
    }

    /// <summary>
    /// Ignored until loading completes, on the host, and on the client whose local player is this
    /// agent. A byte outside 1 to 15 decodes to an empty string, which is still passed to
    /// SpawnStateIndicator.
    /// </summary>
    [ClientRpc]
    public void RpcSpawnStateIndicator(byte indicatorTypeByte)
    {
        if (!gc.loadComplete)
        {
            return;
        }

        bool cameFromThisClient = false;

        if (agent != null)
        {
            if (agent.localPlayer)
            {
                cameFromThisClient = true;
            }
        }

        if (!gc.serverPlayer && !cameFromThisClient)
        {
            // This table must stay in step with the one in SpawnStateIndicator.
            string indicatorType = "";

            if (indicatorTypeByte == 1)
            {
                indicatorType = "NoAnim";
            }
            else
            {
                if (indicatorTypeByte == 2)
                {
                    indicatorType = "StartBattle";
                }
                else
                {
                    if (indicatorTypeByte == 3)
                    {
                        indicatorType = "Flee";
                    }
                    else
                    {
                        if (indicatorTypeByte == 4)
                        {
                            indicatorType = "MusicNotes";
                        }
                        else
                        {
                            if (indicatorTypeByte == 5)
                            {
                                indicatorType = "HighVolume";
                            }
                            else
                            {
                                if (indicatorTypeByte == 6)
                                {
                                    indicatorType = "HighVolumeRepeating";
                                }
                                else
                                {
                                    if (indicatorTypeByte == 7)
                                    {
                                        indicatorType = "Search";
                                    }
                                    else
                                    {
                                        if (indicatorTypeByte == 8)
                                        {
                                            indicatorType = "SearchStatic";
                                        }
                                        else
                                        {
                                            if (indicatorTypeByte == 9)
                                            {
                                                indicatorType = "Sleep";
                                            }
                                            else
                                            {
                                                if (indicatorTypeByte == 10)
                                                {
                                                    indicatorType = "DizzyStars";
                                                }
                                                else
                                                {
                                                    if (indicatorTypeByte == 11)
                                                    {
                                                        indicatorType = "DizzyStarsHigh";
                                                    }
                                                    else
                                                    {
                                                        if (indicatorTypeByte == 12)
                                                        {
                                                            indicatorType = "DizzyBStars";
                                                        }
                                                        else
                                                        {
                                                            if (indicatorTypeByte == 13)
                                                            {
                                                                indicatorType = "DizzyBStarsHigh";
                                                            }
                                                            else
                                                            {
                                                                if (indicatorTypeByte == 14)
                                                                {
                                                                    indicatorType = "WerewolfAwareness";
                                                                }
                                                                else
                                                                {
                                                                    if (indicatorTypeByte == 15)
                                                                    {
                                                                        indicatorType = "Electrocuted";
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            gc.spawnerMain.SpawnStateIndicator(playfieldObject, indicatorType);
        }
    }

    /// <summary>
    /// Server-only broadcast that turns the indicator off on clients.
    /// </summary>
    public void StateIndicatorOff()
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcStateIndicatorOff();
            }
        }
    }

    /// <summary>
    /// Skipped on the host, for the local player's own agent, and when the object has no indicator.
    /// </summary>
    [ClientRpc]
    public void RpcStateIndicatorOff()
    {
        bool cameFromThisClient = false;

        if (agent != null)
        {
            if (agent.localPlayer)
            {
                cameFromThisClient = true;
            }
        }

        if (!gc.serverPlayer && !cameFromThisClient && playfieldObject.stateIndicator != null)
        {
            playfieldObject.stateIndicator.StateIndicatorOff();
        }
    }

    /// <summary>
    /// Client-only: asks the server to spawn the text; on the server this does nothing.
    /// </summary>
    public void SpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
    {
        if (!gc.serverPlayer)
        {
            CallCmdSpawnStatusText(textType, myText, textDB, cameFromClient, extraText1, extraText2);
        }
    }

    /// <summary>
    /// The server spawns the text with the origin id attached, through the SpawnStatusText overload
    /// that takes cameFromClient.
    /// </summary>
    [Command]
    public void CmdSpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
    {
        gc.spawnerMain.SpawnStatusText(playfieldObject, textType, myText, textDB, cameFromClient, extraText1, extraText2);
    }

    /// <summary>
    /// Remote clients show the text unless the origin agent is their local player or is
    /// mind-controlled by it. NPC health-down texts are also skipped when this agent is
    /// mind-controlled by the local player, but only when an origin agent resolves.
    /// </summary>
    [ClientRpc]
    public void RpcSpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
    {
        Agent cameFromAgent = null;

        if (cameFromClient != NetworkInstanceId.Invalid)
        {
            GameObject cameFromPlayfieldObject = ClientScene.FindLocalObject(cameFromClient);

            if (cameFromPlayfieldObject != null)
            {
                cameFromAgent = cameFromPlayfieldObject.GetComponent<Agent>();
            }
        }

        bool cameFromThisClient = false;
        
        if (cameFromAgent != null)
        {
            if (cameFromAgent.localPlayer || cameFromAgent.mindControlAgent == gc.playerAgent || (agent.mindControlAgent == gc.playerAgent && (textType == "NPCHealthDown" || textType == "NPCHealthDownCrit")))
            {
                cameFromThisClient = true;
            }
        }

        if (!gc.serverPlayer && !cameFromThisClient)
        {
            gc.spawnerMain.SpawnStatusText(playfieldObject, textType, myText, textDB, extraText1, extraText2);
        }
    }

    /// <summary>
    /// Stores a client-reported position as the given agent's multPos. A player agent that is local
    /// on this machine (isPlayer not 0 and localPlayer) is never overwritten. Under
    /// testingNewClientLerps, reports for dead agents are dropped. An id that does not resolve is
    /// ignored.
    /// </summary>
    [Command]
    public void CmdSetMultPos(NetworkInstanceId myAgentID, Vector2 agentPos)
    {
        GameObject myAgent = ClientScene.FindLocalObject(myAgentID);

        if (myAgent != null)
        {
            Agent thisAgent = myAgent.GetComponent<Agent>();

            if (thisAgent.isPlayer == 0 || !thisAgent.localPlayer)
            {
                if (thisAgent.testingNewClientLerps)
                {
                    if (!thisAgent.dead)
                    {
                        thisAgent.oma.multPos = agentPos;
                    }
                }
                else
                {
                    thisAgent.oma.multPos = agentPos;
                }
            }
        }
    }

    /// <summary>
    /// As CmdSetMultPos, plus a z rotation in degrees, but without the local-player check.
    /// </summary>
    [Command]
    public void CmdSetMultPosAndAngle(NetworkInstanceId myAgentID, Vector2 agentPos, float rot)
    {
        GameObject myAgent = ClientScene.FindLocalObject(myAgentID);

        if (myAgent != null)
        {
            Agent thisAgent = myAgent.GetComponent<Agent>();

            if (thisAgent.testingNewClientLerps)
            {
                if (!thisAgent.dead)
                {
                    thisAgent.oma.multPos = agentPos;
                    thisAgent.tr.rotation = Quaternion.Euler(0, 0, rot);
                }
            }
            else
            {
                thisAgent.oma.multPos = agentPos;
                thisAgent.tr.rotation = Quaternion.Euler(0, 0, rot);
            }
        }
    }

    /// <summary>
    /// Sets clientSaysStop only when the agent's latest goal is "Battle"; otherwise the request has
    /// no effect.
    /// </summary>
    [Command]
    public void CmdStopCombat(NetworkInstanceId myAgentID)
    {
        GameObject myAgent = ClientScene.FindLocalObject(myAgentID);

        if (myAgent != null)
        {
            Agent thisAgent = myAgent.GetComponent<Agent>();

            if (thisAgent.mostRecentGoal == "Battle")
            {
                thisAgent.combat.clientSaysStop = true;
            }
        }
    }

    /// <summary>
    /// Position work for agents and items in multiplayer; it counts down with Time.deltaTime, so it
    /// expects one call per frame. On a server that syncs transforms it keeps multPos current and,
    /// under client control, blends toward the client's report. Everywhere else it counts down the
    /// knockback delay and, while lerping, blends toward multPos.
    /// </summary>
    public void UpdateObjectMultPlayfield()
    {
        if (gc.multiplayerMode)
        {
            if (agent != null || item != null)
            {
                if (gc.serverPlayer && (usingNetworkTransform || usingNetworkTransformMod))
                {
                    // When set, multPos is overwritten with the current position this call.
                    bool refreshPos = false;

                    if (agent != null)
                    {
                        if (agent.opponent != null)
                        {
                            // True when the opponent is a player, when the opponent is
                            // mind-controlled by someone other than the local player, or when this
                            // agent is mind-controlled by someone other than the local player; the
                            // local player's own agent is excluded below.
                            if (agent.opponent.isPlayer != 0 || (agent.opponent.mindControlAgent != null && agent.opponent.mindControlAgent != gc.playerAgent || (agent.mindControlAgent != null && agent.mindControlAgent != gc.playerAgent)))
                            {
                                if (!agent.localPlayer)
                                {
                                    //Need to set multPos occasionally
                                    refreshPos = true;
                                }
                            }
                        }

                        // Non-player agents, and items below, are refreshed while
                        // recentlyKnockedBack is above 0.
                        if (agent.recentlyKnockedBack > 0 && agent.isPlayer == 0)
                        {
                            refreshPos = true;
                        }

                        // Under client control multPos holds the client's report, and a refresh
                        // would overwrite it with the server position.
                        if (clientHasControl)
                        {
                            refreshPos = false;
                        }
                    }

                    if (item != null)
                    {
                        if (item.recentlyKnockedBack > 0)
                        {
                            refreshPos = true;
                        }
                    }

                    if (refreshPos)
                    {
                        if (agent != null)
                        {
                            oma.multPos = playfieldObject.tr.position;
                        }
                        else
                        {
                            if (item != null)
                            {
                                objectMultItem.multPos = playfieldObject.tr.position;
                            }
                        }
                    }

                    // Target is (lerpingA × current + lerpingB × multPos) / 10. Example: current
                    // (0,0), multPos (10,0), A = 7, B = 3 gives (3,0), and factor 0.3 moves the
                    // object 0.9 toward it this call. Once A reaches 0 the target is multPos
                    // itself and the factor drops to 0.1, as it does for dead agents.
                    if (clientHasControl)
                    {
                        Vector2 tempPos = Vector3.zero;

                        for (int i = 0; i < lerpingA; i++)
                        {
                            tempPos += new Vector2(playfieldObject.tr.position.x, playfieldObject.tr.position.y);
                        }

                        Vector2 multPosTest = Vector3.zero;

                        multPosTest = oma.multPos;

                        for (int i = 0; i < lerpingB; i++)
                        {
                            tempPos += multPosTest;
                        }

                        tempPos /= 10;

                        float lerpMult = 0.3f;

                        if (lerpingA <= 0)
                        {
                            lerpMult = 0.1f;
                        }

                        if (playfieldObject.isAgent && agent.dead)
                        {
                            lerpMult = 0.1f;
                        }

                        // Records the position before this call's move for a mind-controlled
                        // agent.
                        if (agent.oma.mindControlled)
                        {
                            agent.previousPositionMindControlled = playfieldObject.tr.position;
                        }

                        // Under testingNewClientLerps, dead agents are not moved.
                        if (isAgent)
                        {
                            if (agent.testingNewClientLerps)
                            {
                                if (!agent.dead)
                                {
                                    playfieldObject.tr.position = Vector3.Lerp(playfieldObject.tr.position, new Vector3(tempPos.x, tempPos.y, playfieldObject.tr.position.z), lerpMult);
                                }
                            }
                            else
                            {
                                playfieldObject.tr.position = Vector3.Lerp(playfieldObject.tr.position, new Vector3(tempPos.x, tempPos.y, playfieldObject.tr.position.z), lerpMult);
                            }
                        }
                        else
                        {
                            playfieldObject.tr.position = Vector3.Lerp(playfieldObject.tr.position, new Vector3(tempPos.x, tempPos.y, playfieldObject.tr.position.z), lerpMult);
                        }
                    }
                }
                else
                {
                    // When the delay runs out the ease-back starts, only on an active object,
                    // since coroutines cannot start on inactive ones.
                    if (justGotKnockedBackTimer > 0)
                    {
                        justGotKnockedBackTimer -= Time.deltaTime;

                        if (justGotKnockedBackTimer <= 0 && gameObject.activeSelf)
                        {
                            StartCoroutine(StartLerpingPosition(false));
                        }
                    }

                    // Same weighted target as the server blend, with a fixed factor of 0.3.
                    if (lerpingPosition)
                    {
                        Vector2 tempPos = Vector3.zero;

                        for (int i = 0; i < lerpingA; i++)
                        {
                            tempPos += new Vector2(playfieldObject.tr.position.x, playfieldObject.tr.position.y);
                        }

                        Vector2 multPosTest = Vector3.zero;

                        if (agent != null)
                        {
                            multPosTest = oma.multPos;
                        }
                        else
                        {
                            if (item != null)
                            {
                                multPosTest = objectMultItem.multPos;
                            }
                        }

                        // With multPos more than 8 units away, blending is abandoned: sync is
                        // switched back on unless the agent is in a clientBattle, and
                        // lerpingPosition is cleared.
                        if (Vector2.Distance(multPosTest, playfieldObject.tr.position) > 8)
                        {
                            multPosTest = playfieldObject.tr.position;

                            bool snapToClient = true;

                            if (agent != null)
                            {
                                if (agent.combat.clientBattle)
                                {
                                    snapToClient = false;
                                }
                            }

                            if (snapToClient)
                            {
                                if (usingNetworkTransform)
                                {
                                    GetComponent<NetworkTransform>().enabled = true;
                                }
                                else
                                {
                                    if (usingNetworkTransformMod)
                                    {
                                        GetComponent<NetworkTransformMod>().enabled = true;
                                    }
                                }
                            }

                            StopCoroutine("StartLerpingPosition");

                            lerpingPosition = false;
                        }
                        else
                        {
                            for (int i = 0; i < lerpingB; i++)
                            {
                                tempPos += multPosTest;
                            }

                            tempPos /= 10;

                            if (isAgent)
                            {
                                if (agent.testingNewClientLerps)
                                {
                                    if (!agent.dead)
                                    {
                                        playfieldObject.tr.position = Vector3.Lerp(playfieldObject.tr.position, new Vector3(tempPos.x, tempPos.y, playfieldObject.tr.position.z), 0.3f);
                                    }
                                }
                                else
                                {
                                    playfieldObject.tr.position = Vector3.Lerp(playfieldObject.tr.position, new Vector3(tempPos.x, tempPos.y, playfieldObject.tr.position.z), 0.3f);
                                }
                            }
                            else
                            {
                                playfieldObject.tr.position = Vector3.Lerp(playfieldObject.tr.position, new Vector3(tempPos.x, tempPos.y, playfieldObject.tr.position.z), 0.3f);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Nothing of this behaviour goes in the state stream; returning false reports it unchanged,
    /// and OnDeserialize reads nothing to match.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }

    /// <summary>
    /// Replaces the observer set with the client connection of every player agent, or leaves it
    /// empty while clearObservers is set. Each entry in gc.playerAgentList must carry an
    /// ObjectMultPlayfield. Always returns true.
    /// </summary>
    public bool DoRebuildObservers(HashSet<NetworkConnection> observers, bool initial)
    {
        observers.Clear();

        if (!clearObservers)
        {
            for (int a = 0; a < gc.playerAgentList.Count; a++)
            {
                observers.Add(gc.playerAgentList[a].GetComponent<ObjectMultPlayfield>().connectionToClient);
            }
        }

        return true;
    }

    /// <summary>
    /// Accepts an observer only when this GameObject's name contains "Playerr", setting isPlayer as
    /// it does; every other object rejects each new observer.
    /// </summary>
    public bool DoCheckObserver(NetworkConnection newObserver)
    {
        if (name.Contains("Playerr"))
        {
            isPlayer = true;
            return true;
        }

        return false;
    }

    void UNetVersion()
    {

    }

    /// <summary>
    /// Server handler registered for this Command id: refuses to run when no server is active, then
    /// reads the arguments in exactly the order CallCmdDestroyKeyItem wrote them.
    /// </summary>
    protected static void InvokeCmdCmdDestroyKeyItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDestroyKeyItem called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdDestroyKeyItem(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Reads the object id, then the helmet code as a packed uint cast back to int, matching
    /// CallCmdDestroySlaveHelmetRemote.
    /// </summary>
    protected static void InvokeCmdCmdDestroySlaveHelmetRemote(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDestroySlaveHelmetRemote called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdDestroySlaveHelmetRemote(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads the clip number first and the origin id second, the order CallCmdPlayAudioPlayer
    /// writes them.
    /// </summary>
    protected static void InvokeCmdCmdPlayAudioPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPlayAudioPlayer called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdPlayAudioPlayer((int)reader.ReadPackedUInt32(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads the object id, then the clip number, matching CallCmdStopAudio.
    /// </summary>
    protected static void InvokeCmdCmdStopAudio(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStopAudio called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdStopAudio(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads the object id, then the clip number, matching CallCmdFadeAudio.
    /// </summary>
    protected static void InvokeCmdCmdFadeAudio(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdFadeAudio called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdFadeAudio(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads effect byte, position, angle and doParent in CallCmdSpawnParticleEffect's order; the
    /// packed values are cast back to byte and int.
    /// </summary>
    protected static void InvokeCmdCmdSpawnParticleEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnParticleEffect called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdSpawnParticleEffect((byte)reader.ReadPackedUInt32(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    /// <summary>
    /// Reads three strings, the origin id and two more strings, matching CallCmdSpawnStatusText.
    /// </summary>
    protected static void InvokeCmdCmdSpawnStatusText(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnStatusText called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdSpawnStatusText(reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// Reads the agent id, then the position, matching CallCmdSetMultPos.
    /// </summary>
    protected static void InvokeCmdCmdSetMultPos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetMultPos called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdSetMultPos(reader.ReadNetworkId(), reader.ReadVector2());
    }

    /// <summary>
    /// Reads agent id, position and rotation, matching CallCmdSetMultPosAndAngle.
    /// </summary>
    protected static void InvokeCmdCmdSetMultPosAndAngle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetMultPosAndAngle called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdSetMultPosAndAngle(reader.ReadNetworkId(), reader.ReadVector2(), reader.ReadSingle());
    }

    /// <summary>
    /// Reads the agent id written by CallCmdStopCombat.
    /// </summary>
    protected static void InvokeCmdCmdStopCombat(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStopCombat called on client.");
            return;
        }
        ((ObjectMultPlayfield)obj).CmdStopCombat(reader.ReadNetworkId());
    }

    /// <summary>
    /// Client entry point for the Command. With no active client it logs and returns; on a host
    /// (isServer) it runs the handler directly. Otherwise it writes two shorts (0, then 5), the
    /// Command id, this object's netId and the arguments, and sends on channel 0. The argument
    /// order must match InvokeCmdCmdDestroyKeyItem.
    /// </summary>
    public void CallCmdDestroyKeyItem(NetworkInstanceId myPlayfieldObjectID, string myItemType)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDestroyKeyItem called on server.");
            return;
        }

        if (isServer)
        {
            CmdDestroyKeyItem(myPlayfieldObjectID, myItemType);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdDestroyKeyItem);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myPlayfieldObjectID);
        writer.Write(myItemType);
        SendCommandInternal(writer, 0, "CmdDestroyKeyItem");
    }

    /// <summary>
    /// Same layout as CallCmdDestroyKeyItem; the helmet code goes as a packed uint.
    /// </summary>
    public void CallCmdDestroySlaveHelmetRemote(NetworkInstanceId myPlayfieldObjectID, int helmetItemCode)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDestroySlaveHelmetRemote called on server.");
            return;
        }

        if (isServer)
        {
            CmdDestroySlaveHelmetRemote(myPlayfieldObjectID, helmetItemCode);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdDestroySlaveHelmetRemote);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myPlayfieldObjectID);
        writer.WritePackedUInt32((uint)helmetItemCode);
        SendCommandInternal(writer, 0, "CmdDestroySlaveHelmetRemote");
    }

    /// <summary>
    /// Same layout; clip number first, then origin id.
    /// </summary>
    public void CallCmdPlayAudioPlayer(int clipNum, NetworkInstanceId cameFromClient)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdPlayAudioPlayer called on server.");
            return;
        }

        if (isServer)
        {
            CmdPlayAudioPlayer(clipNum, cameFromClient);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdPlayAudioPlayer);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)clipNum);
        writer.Write(cameFromClient);
        SendCommandInternal(writer, 0, "CmdPlayAudioPlayer");
    }

    /// <summary>
    /// Same layout; object id, then clip number as a packed uint.
    /// </summary>
    public void CallCmdStopAudio(NetworkInstanceId playfieldObjectID, int clipNum)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStopAudio called on server.");
            return;
        }

        if (isServer)
        {
            CmdStopAudio(playfieldObjectID, clipNum);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdStopAudio);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(playfieldObjectID);
        writer.WritePackedUInt32((uint)clipNum);
        SendCommandInternal(writer, 0, "CmdStopAudio");
    }

    /// <summary>
    /// Same layout; object id, then clip number as a packed uint.
    /// </summary>
    public void CallCmdFadeAudio(NetworkInstanceId playfieldObjectID, int clipNum)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdFadeAudio called on server.");
            return;
        }

        if (isServer)
        {
            CmdFadeAudio(playfieldObjectID, clipNum);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdFadeAudio);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(playfieldObjectID);
        writer.WritePackedUInt32((uint)clipNum);
        SendCommandInternal(writer, 0, "CmdFadeAudio");
    }

    /// <summary>
    /// Same layout; the effect byte and the angle go as packed uints and are cast back on read.
    /// </summary>
    public void CallCmdSpawnParticleEffect(byte effectTypeByte, Vector2 particlePosition, int myAngle, bool doParent)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSpawnParticleEffect called on server.");
            return;
        }

        if (isServer)
        {
            CmdSpawnParticleEffect(effectTypeByte, particlePosition, myAngle, doParent);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSpawnParticleEffect);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)effectTypeByte);
        writer.Write(particlePosition);
        writer.WritePackedUInt32((uint)myAngle);
        writer.Write(doParent);
        SendCommandInternal(writer, 0, "CmdSpawnParticleEffect");
    }

    /// <summary>
    /// Same layout; six arguments in the order InvokeCmdCmdSpawnStatusText reads them.
    /// </summary>
    public void CallCmdSpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSpawnStatusText called on server.");
            return;
        }

        if (isServer)
        {
            CmdSpawnStatusText(textType, myText, textDB, cameFromClient, extraText1, extraText2);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSpawnStatusText);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(textType);
        writer.Write(myText);
        writer.Write(textDB);
        writer.Write(cameFromClient);
        writer.Write(extraText1);
        writer.Write(extraText2);
        SendCommandInternal(writer, 0, "CmdSpawnStatusText");
    }

    /// <summary>
    /// Same layout; agent id, then position.
    /// </summary>
    public void CallCmdSetMultPos(NetworkInstanceId myAgentID, Vector2 agentPos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSetMultPos called on server.");
            return;
        }

        if (isServer)
        {
            CmdSetMultPos(myAgentID, agentPos);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSetMultPos);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myAgentID);
        writer.Write(agentPos);
        SendCommandInternal(writer, 0, "CmdSetMultPos");
    }

    /// <summary>
    /// Same layout; agent id, position, then rotation as a float.
    /// </summary>
    public void CallCmdSetMultPosAndAngle(NetworkInstanceId myAgentID, Vector2 agentPos, float rot)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSetMultPosAndAngle called on server.");
            return;
        }

        if (isServer)
        {
            CmdSetMultPosAndAngle(myAgentID, agentPos, rot);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSetMultPosAndAngle);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myAgentID);
        writer.Write(agentPos);
        writer.Write(rot);
        SendCommandInternal(writer, 0, "CmdSetMultPosAndAngle");
    }

    /// <summary>
    /// Same layout; only the agent id follows the header.
    /// </summary>
    public void CallCmdStopCombat(NetworkInstanceId myAgentID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStopCombat called on server.");
            return;
        }

        if (isServer)
        {
            CmdStopCombat(myAgentID);
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdStopCombat);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myAgentID);
        SendCommandInternal(writer, 0, "CmdStopCombat");
    }

    /// <summary>
    /// Client handler registered for this RPC id: refuses to run when no client is active, then
    /// reads the flag CallRpcDestroy wrote.
    /// </summary>
    protected static void InvokeRpcRpcDestroy(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDestroy called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcDestroy(reader.ReadBoolean());
    }

    /// <summary>
    /// Reads the position, then the flag, matching CallRpcDestroyAtPosition.
    /// </summary>
    protected static void InvokeRpcRpcDestroyAtPosition(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDestroyAtPosition called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcDestroyAtPosition(reader.ReadVector3(), reader.ReadBoolean());
    }

    /// <summary>
    /// Carries no arguments.
    /// </summary>
    protected static void InvokeRpcRpcDisappearWarZoneSpecial(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDisappearWarZoneSpecial called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcDisappearWarZoneSpecial();
    }

    /// <summary>
    /// Reads object id, then item type, matching CallRpcDestroyKeyItem.
    /// </summary>
    protected static void InvokeRpcRpcDestroyKeyItem(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDestroyKeyItem called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcDestroyKeyItem(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Reads object id, then helmet code, matching CallRpcDestroySlaveHelmetRemote.
    /// </summary>
    protected static void InvokeRpcRpcDestroySlaveHelmetRemote(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDestroySlaveHelmetRemote called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcDestroySlaveHelmetRemote(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads clip number, then origin id, matching CallRpcPlayAudioPlayer.
    /// </summary>
    protected static void InvokeRpcRpcPlayAudioPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcPlayAudioPlayer called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcPlayAudioPlayer((int)reader.ReadPackedUInt32(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads object id, clip number and origin id, matching CallRpcPlayAudioObject.
    /// </summary>
    protected static void InvokeRpcRpcPlayAudioObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcPlayAudioObject called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcPlayAudioObject(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads object id, then clip number, matching CallRpcStopAudio.
    /// </summary>
    protected static void InvokeRpcRpcStopAudio(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStopAudio called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcStopAudio(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads object id, then clip number, matching CallRpcFadeAudio.
    /// </summary>
    protected static void InvokeRpcRpcFadeAudio(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcFadeAudio called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcFadeAudio(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads effect byte, position, angle, doParent and object id, matching
    /// CallRpcSpawnParticleEffect.
    /// </summary>
    protected static void InvokeRpcRpcSpawnParticleEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSpawnParticleEffect called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcSpawnParticleEffect((byte)reader.ReadPackedUInt32(), reader.ReadVector2(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads the indicator byte written by CallRpcSpawnStateIndicator.
    /// </summary>
    protected static void InvokeRpcRpcSpawnStateIndicator(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSpawnStateIndicator called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcSpawnStateIndicator((byte)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Carries no arguments.
    /// </summary>
    protected static void InvokeRpcRpcStateIndicatorOff(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcStateIndicatorOff called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcStateIndicatorOff();
    }

    /// <summary>
    /// Reads six arguments in CallRpcSpawnStatusText's order.
    /// </summary>
    protected static void InvokeRpcRpcSpawnStatusText(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSpawnStatusText called on server.");
            return;
        }
        ((ObjectMultPlayfield)obj).RpcSpawnStatusText(reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// Server-only sender: with no active server it logs and returns. It writes two shorts (0, then
    /// 2), the RPC id, this object's netId and the arguments, and sends on channel 0; each client
    /// then runs the matching Invoke handler.
    /// </summary>
    public void CallRpcDestroy(bool destroyingDisappear)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDestroy called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcDestroy);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(destroyingDisappear);
        SendRPCInternal(writer, 0, "RpcDestroy");
    }

    /// <summary>
    /// Same layout; position, then flag.
    /// </summary>
    public void CallRpcDestroyAtPosition(Vector3 myPos, bool destroyingDisappear)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDestroyAtPosition called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcDestroyAtPosition);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myPos);
        writer.Write(destroyingDisappear);
        SendRPCInternal(writer, 0, "RpcDestroyAtPosition");
    }

    /// <summary>
    /// Same layout with no arguments after the netId.
    /// </summary>
    public void CallRpcDisappearWarZoneSpecial()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDisappearWarZoneSpecial called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcDisappearWarZoneSpecial);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcDisappearWarZoneSpecial");
    }

    /// <summary>
    /// Same layout; object id, then item type.
    /// </summary>
    public void CallRpcDestroyKeyItem(NetworkInstanceId myPlayfieldObjectID, string myItemType)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDestroyKeyItem called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcDestroyKeyItem);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myPlayfieldObjectID);
        writer.Write(myItemType);
        SendRPCInternal(writer, 0, "RpcDestroyKeyItem");
    }

    /// <summary>
    /// Same layout; object id, then helmet code as a packed uint.
    /// </summary>
    public void CallRpcDestroySlaveHelmetRemote(NetworkInstanceId myPlayfieldObjectID, int helmetItemCode)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDestroySlaveHelmetRemote called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcDestroySlaveHelmetRemote);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myPlayfieldObjectID);
        writer.WritePackedUInt32((uint)helmetItemCode);
        SendRPCInternal(writer, 0, "RpcDestroySlaveHelmetRemote");
    }

    /// <summary>
    /// Same layout; clip number, then origin id.
    /// </summary>
    public void CallRpcPlayAudioPlayer(int clipNum, NetworkInstanceId cameFromClient)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPlayAudioPlayer called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcPlayAudioPlayer);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)clipNum);
        writer.Write(cameFromClient);
        SendRPCInternal(writer, 0, "RpcPlayAudioPlayer");
    }

    /// <summary>
    /// Same layout; object id, clip number, then origin id.
    /// </summary>
    public void CallRpcPlayAudioObject(NetworkInstanceId playfieldObjectID, int clipNum, NetworkInstanceId cameFromClient)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPlayAudioObject called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcPlayAudioObject);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(playfieldObjectID);
        writer.WritePackedUInt32((uint)clipNum);
        writer.Write(cameFromClient);
        SendRPCInternal(writer, 0, "RpcPlayAudioObject");
    }

    /// <summary>
    /// Same layout; object id, then clip number.
    /// </summary>
    public void CallRpcStopAudio(NetworkInstanceId playfieldObjectID, int clipNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStopAudio called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcStopAudio);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(playfieldObjectID);
        writer.WritePackedUInt32((uint)clipNum);
        SendRPCInternal(writer, 0, "RpcStopAudio");
    }

    /// <summary>
    /// Same layout; object id, then clip number.
    /// </summary>
    public void CallRpcFadeAudio(NetworkInstanceId playfieldObjectID, int clipNum)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcFadeAudio called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcFadeAudio);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(playfieldObjectID);
        writer.WritePackedUInt32((uint)clipNum);
        SendRPCInternal(writer, 0, "RpcFadeAudio");
    }

    /// <summary>
    /// Same layout; the object id goes last, where InvokeRpcRpcSpawnParticleEffect reads it.
    /// </summary>
    public void CallRpcSpawnParticleEffect(byte effectTypeByte, Vector2 particlePosition, int myAngle, bool doParent, NetworkInstanceId cameFromClient)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSpawnParticleEffect called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcSpawnParticleEffect);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)effectTypeByte);
        writer.Write(particlePosition);
        writer.WritePackedUInt32((uint)myAngle);
        writer.Write(doParent);
        writer.Write(cameFromClient);
        SendRPCInternal(writer, 0, "RpcSpawnParticleEffect");
    }

    /// <summary>
    /// Same layout; the indicator byte goes as a packed uint.
    /// </summary>
    public void CallRpcSpawnStateIndicator(byte indicatorTypeByte)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSpawnStateIndicator called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcSpawnStateIndicator);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)indicatorTypeByte);
        SendRPCInternal(writer, 0, "RpcSpawnStateIndicator");
    }

    /// <summary>
    /// Same layout with no arguments after the netId.
    /// </summary>
    public void CallRpcStateIndicatorOff()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStateIndicatorOff called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcStateIndicatorOff);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(writer, 0, "RpcStateIndicatorOff");
    }

    /// <summary>
    /// Same layout; six arguments in the order the Invoke handler reads them.
    /// </summary>
    public void CallRpcSpawnStatusText(string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSpawnStatusText called on client.");
            return;
        }

        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)2);
        writer.WritePackedUInt32((uint)kRpcRpcSpawnStatusText);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(textType);
        writer.Write(myText);
        writer.Write(textDB);
        writer.Write(cameFromClient);
        writer.Write(extraText1);
        writer.Write(extraText2);
        SendRPCInternal(writer, 0, "RpcSpawnStatusText");
    }

    /// <summary>
    /// Runs once before the type is first used, binding each Command and RPC id to its Invoke
    /// handler. Sender and receiver must use the same ids, or a message reaches the wrong handler
    /// or none.
    /// </summary>
    static ObjectMultPlayfield()
    {
        kCmdCmdDestroyKeyItem = -1832702801;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdDestroyKeyItem, InvokeCmdCmdDestroyKeyItem);
        kCmdCmdDestroySlaveHelmetRemote = 2144244967;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdDestroySlaveHelmetRemote, InvokeCmdCmdDestroySlaveHelmetRemote);
        kCmdCmdPlayAudioPlayer = -1813855892;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdPlayAudioPlayer, InvokeCmdCmdPlayAudioPlayer);
        kCmdCmdStopAudio = 456948381;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdStopAudio, InvokeCmdCmdStopAudio);
        kCmdCmdFadeAudio = -2057131933;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdFadeAudio, InvokeCmdCmdFadeAudio);
        kCmdCmdSpawnParticleEffect = 2076183163;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdSpawnParticleEffect, InvokeCmdCmdSpawnParticleEffect);
        kCmdCmdSpawnStatusText = 557298947;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdSpawnStatusText, InvokeCmdCmdSpawnStatusText);
        kCmdCmdSetMultPos = -1065339975;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdSetMultPos, InvokeCmdCmdSetMultPos);
        kCmdCmdSetMultPosAndAngle = -778605547;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdSetMultPosAndAngle, InvokeCmdCmdSetMultPosAndAngle);
        kCmdCmdStopCombat = 1332476173;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultPlayfield), kCmdCmdStopCombat, InvokeCmdCmdStopCombat);
        kRpcRpcDestroy = 365697869;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcDestroy, InvokeRpcRpcDestroy);
        kRpcRpcDestroyAtPosition = -1803214423;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcDestroyAtPosition, InvokeRpcRpcDestroyAtPosition);
        kRpcRpcDisappearWarZoneSpecial = -596390085;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcDisappearWarZoneSpecial, InvokeRpcRpcDisappearWarZoneSpecial);
        kRpcRpcDestroyKeyItem = 1036182021;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcDestroyKeyItem, InvokeRpcRpcDestroyKeyItem);
        kRpcRpcDestroySlaveHelmetRemote = 1866733245;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcDestroySlaveHelmetRemote, InvokeRpcRpcDestroySlaveHelmetRemote);
        kRpcRpcPlayAudioPlayer = 1222227670;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcPlayAudioPlayer, InvokeRpcRpcPlayAudioPlayer);
        kRpcRpcPlayAudioObject = 1184612148;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcPlayAudioObject, InvokeRpcRpcPlayAudioObject);
        kRpcRpcStopAudio = -1135982713;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcStopAudio, InvokeRpcRpcStopAudio);
        kRpcRpcFadeAudio = 644904269;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcFadeAudio, InvokeRpcRpcFadeAudio);
        kRpcRpcSpawnParticleEffect = 1208629989;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcSpawnParticleEffect, InvokeRpcRpcSpawnParticleEffect);
        kRpcRpcSpawnStateIndicator = 378949548;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcSpawnStateIndicator, InvokeRpcRpcSpawnStateIndicator);
        kRpcRpcStateIndicatorOff = 1744764836;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcStateIndicatorOff, InvokeRpcRpcStateIndicatorOff);
        kRpcRpcSpawnStatusText = -701584787;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultPlayfield), kRpcRpcSpawnStatusText, InvokeRpcRpcSpawnStatusText);
        // Registers this behaviour by name with the value 0.
        NetworkCRC.RegisterBehaviour("ObjectMultPlayfield", 0);
    }

    public override void PreStartClient()
    {
    }
}
