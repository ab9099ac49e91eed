/*
 * Synchronises a networked player agent using Unity's UNet API. The handshake runs
 * OnStartLocalPlayer2 and GetNetIdentity on the owning client, then CmdTellServerMyIdentity on the
 * server, which checks the password and ban lists and marks the player verified. TargetVerify then
 * runs back on the client and calls CallCmdRetrieveLoadLevelStuff. On the server,
 * UpdateNetworkVisibilityPlayer periodically compares the game controller's objects, agents and
 * items with the previous pass by UID, edits each one's playersObserving for this connection, and
 * queues additions for RebuildChangedObjectsOverTime to rebuild in batches. Convert method pairs
 * map names to small codes, and the packed properties read and write single bits of
 * boolsPack/boolsPack2 and single bytes of intsPack through intsPack6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Under UNet, state updates for this behaviour go out on channel 0 no more often than every 0.1
/// seconds; every Call method below also sends on channel 0.
/// </summary>
[NetworkSettings(channel = 0, sendInterval = 0.100f)]
public class ObjectMultAgent : ObjectMult
{
    /// <summary>
    /// Radius of the area-of-interest trigger. SetVisualRadius keeps this value and myCollider's
    /// radius equal. Being serialized, the default of 18 can be overridden on the component.
    /// </summary>
    [SerializeField]
    private int visRadius = 18;
    /// <summary>
    /// Measured in milliseconds, because UpdateNetworkVisibilityPlayer compares it with Time.time *
    /// 1000; the default of 1000 allows at most one visibility pass per second.
    /// </summary>
    [SerializeField]
    private float visUpdateInterval = 1000f;

    /// <summary>
    /// Queue of objects whose playersObserving just gained this player's connection and whose
    /// observers still need rebuilding. The visibility diff and HasEntered fill it;
    /// RebuildChangedObjectsOverTime or RebuildChangedObjects empty it.
    /// </summary>
    List<ObjectMultPlayfield> changedObjects = new List<ObjectMultPlayfield>();
    List<ObjectMultPlayfield> changedObjects2 = new List<ObjectMultPlayfield>();

    /// <summary>
    /// This GameObject's Agent, cached in Awake. The visibility pass reads its readyForObjects
    /// flag, and CheckBadConnectionAgain reads its network identity's observers.
    /// </summary>
    public Agent netAgent;

    /// <summary>
    /// Arms the next full visibility diff. Awake and RefreshAll set it, and
    /// UpdateNetworkVisibilityPlayer clears it as soon as a diff starts, so each arming yields a
    /// single diff.
    /// </summary>
    public bool doRefresh;

    /// <summary>
    /// Trigger collider whose radius SetVisualRadius writes; it must be assigned before
    /// SetVisualRadius is called.
    /// </summary>
    private CircleCollider2D myCollider;

    /// <summary>
    /// Time.time * 1000 at the last interval check, in milliseconds. It starts at 0, so the first
    /// pass runs once game time passes one interval.
    /// </summary>
    private float visUpdateTime;

    public bool doRebuildPlayerAgents;

    /// <summary>
    /// Snapshot from the last diff. Each of these lists is index-aligned with its ID list
    /// (currentObjectIDs[i] is currentObjects[i].UID) because both are filled in the same loop. The
    /// removal loops read the two lists side by side and depend on that alignment.
    /// </summary>
    public List<ObjectReal> currentObjects = new List<ObjectReal>();
    public List<Agent> currentAgents = new List<Agent>();
    public List<Item> currentItems = new List<Item>();
    public List<Agent> currentPlayerAgents = new List<Agent>();
    public List<int> currentObjectIDs = new List<int>();
    public List<int> currentAgentIDs = new List<int>();
    public List<int> currentItemIDs = new List<int>();
    /// <summary>
    /// Static, so one list is shared by every ObjectMultAgent in the process.
    /// CheckBadConnectionAgain removes a dropped connection from it and re-adds the remaining
    /// entries to each player's playersObserving.
    /// </summary>
    public static List<NetworkConnection> primaryObserversList = new List<NetworkConnection>();
    public bool primaryObserversListDirty;

    /// <summary>
    /// The connection seen at the previous interval check. When connectionToClient is a different
    /// object, every player's diff is re-armed through RefreshAll.
    /// </summary>
    public NetworkConnection prevConnectionToClient;

    /// <summary>
    /// True while a CheckBadConnectionAgain run is in progress, so a second call made during its
    /// wait or walk returns without doing anything.
    /// </summary>
    bool checkingBadConnectionAgain;

    /// <summary>
    /// base.Awake runs first, so inherited setup is done before the Agent is cached. Setting
    /// doRefresh here makes the first eligible visibility pass diff against empty snapshots, so
    /// everything present at that moment is added.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        netAgent = GetComponent<Agent>();
        doRefresh = true;
    }

    /// <summary>
    /// UNet calls this on the client that owns this player object. The agent's startedLocalPlayer
    /// flag, set at the end of OnStartLocalPlayer2, keeps the setup from running twice for the same
    /// agent.
    /// </summary>
    public override void OnStartLocalPlayer()
    {
        if (!agent.startedLocalPlayer)
        {
            OnStartLocalPlayer2();
        }
    }

    /// <summary>
    /// Order matters here. GetNetIdentity must fill objectNetID and playerUniqueID, and send them,
    /// before SetIdentity names the GameObject. The restore branch at the end depends on
    /// gc.clientRestoringCharacter and gc.loadedClientData.
    /// </summary>
    public void OnStartLocalPlayer2()
    {
        Debug.Log("OnStartLocalPlayer " + agent.playerColor);
        GetNetIdentity();
        SetIdentity();

        // isServer is true on the server side, so only a remote client creates its multiplayer
        // player agent here and starts the regular server ping.
        if (!isServer)
        {
            gc.CreateMultPlayerAgent(gameObject, 1);

            PingServerRegularly();
        }

        // Set only after the setup above, so a later OnStartLocalPlayer call for this agent finds
        // it set and does nothing.
        agent.startedLocalPlayer = true;

        Debug.Log("Did OnStartLocalPlayer: " + agent + " - " + agent.playerUniqueID + " - " + isServer + " - " + agent.localPlayer + " - " + agent.playerColor);

        //this is to fix the client restoring their character issue
        if (gc.clientRestoringCharacter)
        {
            // LoadClient3 runs at most once per restore because loadedClientData is checked first.
            // The skill bar's RealStartB runs on every restoring start, after any load.
            if (!gc.loadedClientData)
            {
                gc.saveGame.LoadClient3();
            }

            agent.skillBar.RealStartB();
        }
        else
        {
            // Without a restore there is nothing to load, so the flag is marked as done straight
            // away.
            gc.loadedClientData = true;
        }
    }

    /// <summary>
    /// [Client] marks this as client-only; the NetworkClient.active check repeats that rule at run
    /// time and returns with a warning. playerUniqueNum is parsed from the netId's text, so netId 7
    /// gives 7. On Steam or GDK sessions the platform ID is sent. If fetching that ID throws, the
    /// same command is sent with 0 instead, so the server always receives the identity.
    /// </summary>
    [Client]
    void GetNetIdentity()
    {
        if (!NetworkClient.active)
        {
            Debug.LogWarning("[Client] function 'System.Void ObjectMultAgent::GetNetIdentity()' called on server");
            return;
        }
        agent.objectNetID = GetComponent<NetworkIdentity>().netId;
        // playerUniqueIDLocal keeps this client's own choice of ID. On the server's copy of the
        // agent, CmdTellServerMyIdentity later sets both fields from the received name.
        agent.playerUniqueID = MakeUniqueIdentity();
        agent.playerUniqueIDLocal = agent.playerUniqueID;
        agent.playerUniqueNum = int.Parse(agent.objectNetID.ToString());

        Debug.Log("Client: CmdTellServerMyIdentity");

        // The non-platform branch always sends platform ID 0 and usingGDK false. 0 is the value
        // the server's platform-ID broadcast skips.
        if (gc.sessionDataBig.usingSteam || gc.usingGDK)
        {
            try
            {
                agent.steamID = gc.steamGog.GetID();
                agent.gdkPlayer = gc.usingGDK;
                // gc.xID travels as the myX argument, which the server compares with its saved
                // match password.
                CallCmdTellServerMyIdentity(agent.playerUniqueID, agent.playerUniqueNum, gc.xID, agent.steamID, gc.usingGDK);
            }
            catch
            {
                CallCmdTellServerMyIdentity(agent.playerUniqueID, agent.playerUniqueNum, gc.xID, 0, gc.usingGDK);
            }
        }
        else
        {
            CallCmdTellServerMyIdentity(agent.playerUniqueID, agent.playerUniqueNum, gc.xID, 0, false);
        }

        //fail safes
        if (!gc.serverPlayer)
        {
            //verify
            gc.multFailSafes.StartCoroutine(gc.multFailSafes.RetryVerifyCheck(agent));
        }
    }

    /// <summary>
    /// Names the GameObject. The local player's own object always becomes "Playerr"; every other
    /// player object takes its playerUniqueID, so on each machine remote players are named by the
    /// ID their owner sent.
    /// </summary>
    public void SetIdentity()
    {
        if (!isLocalPlayer)
        {
            name = agent.playerUniqueID;
        }
        else
        {
            name = "Playerr";
        }
    }

    /// <summary>
    /// Prefers the session's multiplayer name. A null or empty name falls back to "Playerr" plus
    /// the netId, so netId 12 gives "Playerr12". It relies on objectNetID being assigned first, as
    /// GetNetIdentity does.
    /// </summary>
    string MakeUniqueIdentity()
    {
        if (gc.sessionDataBig.multPlayerName != "" && gc.sessionDataBig.multPlayerName != null)
        {
            return gc.sessionDataBig.multPlayerName;
        }

        string num = "Playerr" + agent.objectNetID.ToString();
        return num;
    }

    /// <summary>
    /// Runs on the server, either through UNet command dispatch or directly from
    /// CallCmdTellServerMyIdentity when the caller is the server. It stores the identity first. For
    /// any agent other than gc.playerAgent, it then disconnects the client on a password mismatch
    /// or a ban-list hit. Otherwise it marks the agent verified and answers with TargetVerify. In
    /// every case it finally rebroadcasts each player's non-zero platform ID.
    /// </summary>
    [Command]
    public void CmdTellServerMyIdentity(string myName, int myNum,string myX, ulong other, bool usingGDK)
    {
        Debug.Log("CmdTellServerMyIdentity " + agent + " - " + myName + " - " + myNum + " - " + other);

        // The identity is written before any check, so even a client that is then disconnected
        // leaves its values on the server's copy of this agent.
        agent.playerUniqueID = myName;
        agent.playerUniqueIDLocal = myName;
        agent.playerUniqueNum = myNum;
        agent.steamID = other;
        agent.gdkPlayer = usingGDK;

        //verify

        bool dothisNow = true;

        // gc.playerAgent never goes through the password or ban checks. The password check applies
        // only when a saved password is non-empty and gc.consoleVersion is false, and it compares
        // both strings trimmed and lower-cased, so " Abc" matches "abc".
        if (agent != gc.playerAgent)
        {
            //password
            if (gc.networkManagerB.savedMatchPassword != "" && gc.networkManagerB.savedMatchPassword != null && gc.networkManagerB.savedMatchPassword.ToLower().Trim() != myX.ToLower().Trim() && !gc.consoleVersion)
            {
                //kick with no penalty
                connectionToClient.Disconnect();

                // Clearing dothisNow skips the verification block below. The platform-ID broadcast
                // at the end of the command still runs.
                dothisNow = false;
                Debug.Log("Password Disconnect: " + agent);
            }
            //ban
            else if (gc.sessionDataBig.banList.Contains(agent.playerUniqueID) || gc.sessionDataBig.banList.Contains(connectionToClient.address) || gc.sessionDataBig.banList2.Contains(agent.steamID))
            {
                //kick with no penalty

                connectionToClient.Disconnect();
                // A match on the unique ID, the connection's address or the platform ID in
                // banList2 all lead to the same disconnect as a wrong password.
                dothisNow = false;
                Debug.Log("Ban Disconnect: " + agent);
            }
        }

        if (dothisNow)
        {
            try
            {
                // verifiedList is indexed by playerColor - 1, so colour 1 uses slot 0. A colour of
                // 0 would give index -1; that exception falls into the catch below, which only
                // logs.
                agent.verifiedAgent = true;
                gc.networkManagerB.verifiedList[agent.playerColor - 1] = true;

                // TargetVerify is sent only to remote clients; gc.playerAgent is excluded.
                if (agent != gc.playerAgent)
                {
                    CallTargetVerify(connectionToClient);
                }

                Debug.Log("Player verified: " + agent + " - " + (agent.playerColor - 1));
            }
            catch
            {
                Debug.LogError("Error verifying player: " + agent.playerColor);
            }

            // A second mark, indexed by the connection's position in networkConnectionList, which
            // need not equal playerColor - 1. The loop stops at the first match.
            for (int i = 0; i < gc.networkManagerB.networkConnectionList.Count; i++)
            {
                if (gc.networkManagerB.networkConnectionList[i] == connectionToClient)
                {
                    gc.networkManagerB.verifiedList[i] = true;

                    Debug.Log("Player verified (list): " + i);
                    break;
                }
            }
        }

        //send steam ID to all clients
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            // Platform ID 0 means none was sent, so those players are skipped. Each RPC is sent
            // through that player's own ObjectMultAgent, so receivers apply it to the right agent.
            if (gc.playerAgentList[i].steamID != 0)
            {
                gc.playerAgentList[i].objectMultAgent.CallRpcSetSteamID(gc.playerAgentList[i].steamID, usingGDK);
            }
        }
    }

    /// <summary>
    /// On each client, applies the received platform ID and GDK flag to this agent. It is skipped
    /// when gc.serverPlayer is set, because the command already stored the values there. It is also
    /// skipped on the owning client's local player, which set its own values in GetNetIdentity.
    /// </summary>
    [ClientRpc]
    public void RpcSetSteamID(ulong other, bool usingGDK)
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            Debug.Log("Set Multiplayer ID: " + this + " - " + other);

            agent.steamID = other;
            agent.gdkPlayer = usingGDK;
        }
    }

    /// <summary>
    /// Waits one second, then asks gc.playerAgent's objectMult to kick this agent's playerUniqueID,
    /// banning when doBan is true.
    /// </summary>
    IEnumerator KickLate(bool doBan)
    {
        yield return new WaitForSeconds(1f);
        gc.playerAgent.objectMult.KickPlayer(agent.playerUniqueID, doBan);
    }

    /// <summary>
    /// Client side of verification. It sets clientVerified and calls CallCmdRetrieveLoadLevelStuff.
    /// When gc.serverPlayer is false, it also starts a retry check for this agent on
    /// gc.multFailSafes. targetConnection is not read in the body; UNet uses it only to choose the
    /// receiving client.
    /// </summary>
    [TargetRpc]
    public void TargetVerify(NetworkConnection targetConnection)
    {
        Debug.Log("Verified by host");

        gc.networkManagerB.clientVerified = true;
        CallCmdRetrieveLoadLevelStuff();

        if (!gc.serverPlayer)
        {
            //load
            gc.multFailSafes.StartCoroutine(gc.multFailSafes.RetryRetrieveLoadLevelStuffCheck(agent));
        }
    }

    /// <summary>
    /// Logs an error and starts GetOut2. doBan only chooses which reason string is passed to
    /// QuitToMainMenu.
    /// </summary>
    [TargetRpc]
    public void TargetGetOut(NetworkConnection targetConnection, bool doBan)
    {
        Debug.LogError("GET OUT");
        StartCoroutine(GetOut2(doBan));
    }

    /// <summary>
    /// The five-second wait comes first, so the client stays in the level that long. doBan true
    /// then quits with "Kicked", and false quits with "WrongPassword".
    /// </summary>
    IEnumerator GetOut2(bool doBan)
    {
        yield return new WaitForSeconds(5f);

        if (doBan)
        {
            gc.loadLevel.QuitToMainMenu("Kicked");
        }
        else
        {
            gc.loadLevel.QuitToMainMenu("WrongPassword");
        }
    }

    /// <summary>
    /// Arms doRefresh on every player's ObjectMultAgent, not just this one, so each runs a full
    /// diff at its own next interval check.
    /// </summary>
    public void RefreshAll()
    {
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            gc.playerAgentList[i].objectMultAgent.doRefresh = true;
        }
    }

    /// <summary>
    /// Server-side area-of-interest pass for this player's connection, and it returns at once
    /// unless the server is active, gc.serverPlayer is set and gc.loadCompleteEarly is true. Once
    /// per interval, when doRefresh is armed and the agent is readyForObjects, it rebuilds the
    /// snapshots and compares them with the old ones by UID. For example, old object IDs {1,2,3}
    /// and new {2,3,4} add this connection to 4 and queue it, and remove it from 1. Each Contains
    /// is a linear scan, so the cost grows with the product of the list sizes.
    /// </summary>
    public void UpdateNetworkVisibilityPlayer()
    {
        if (!NetworkServer.active || !gc.serverPlayer || !gc.loadCompleteEarly)
        {
            return;
        }

        // if its time to update the visibility
        if ((Time.time * 1000f- visUpdateTime) > visUpdateInterval)
        {
            // Compares connection object references. If the connection differs from the one stored
            // last interval, every player's diff is re-armed before this player's diff is
            // considered.
            if (connectionToClient != prevConnectionToClient)
            {
                RefreshAll();
                prevConnectionToClient = connectionToClient;
            }

            // This is true unless netAgent is both gc.playerAgent and this GameObject's Agent, so
            // only that agent gets no diff.
            if (netAgent != gc.playerAgent || netAgent != GetComponent<Agent>())
            {
                // Clearing doRefresh before the work means one arming yields one diff; nothing
                // later in this method sets it back.
                if (netAgent.readyForObjects && doRefresh)
                {
                    doRefresh = false;

                    List<ObjectReal> newObjects = new List<ObjectReal>();
                    List<int> newObjectIDs = new List<int>();

                    // Only null entries are skipped; every non-null entry of
                    // objectRealListWithDestroyed enters the new snapshot with its UID in the same
                    // position.
                    for (int i = 0; i < gc.objectRealListWithDestroyed.Count; i++)
                    {
                        if (gc.objectRealListWithDestroyed[i] != null && netAgent.readyForObjects)
                        {
                            newObjects.Add(gc.objectRealListWithDestroyed[i]);
                            newObjectIDs.Add(gc.objectRealListWithDestroyed[i].UID);
                        }
                    }

                    for (int i = 0; i < newObjects.Count; i++)
                    {
                        // A UID missing from the previous snapshot is new to this client. The
                        // connection is added to the object's playersObserving, and the object is
                        // queued so its observers get rebuilt.
                        if (currentObjectIDs.Contains(newObjects[i].UID) == false)
                        {
                            //not found, so was added
                            ObjectMultPlayfield netFarObject = newObjects[i].objectMultPlayfield;
                            if (netFarObject != null && connectionToClient != null)
                            {
                                netFarObject.playersObserving.Add(connectionToClient);
                                changedObjects.Add(netFarObject);
                            }
                        }
                    }

                    // Removals check each old UID against the new ID list. The connection is taken
                    // off playersObserving, but the object is not queued, so no rebuild is started
                    // for it here.
                    for (int i = 0; i < currentObjects.Count; i++)
                    {
                        if (newObjectIDs.Contains(currentObjectIDs[i]) == false && currentObjects[i] != null)
                        {
                            //not found, so was destroyed
                            ObjectMultPlayfield netFarObject = currentObjects[i].objectMultPlayfield;
                            if (netFarObject != null && connectionToClient != null)
                            {
                                netFarObject.playersObserving.Remove(connectionToClient);
                            }
                        }
                    }

                    List<Agent> newAgents = new List<Agent>();
                    List<int> newAgentIDs = new List<int>();

                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        // Agents flagged objectAgent are left out of the agent snapshot entirely,
                        // so this diff never changes their observers.
                        if (gc.agentList[i] != null && netAgent.readyForObjects && gc.agentList[i].objectAgent == false)
                        {
                            newAgents.Add(gc.agentList[i]);
                            newAgentIDs.Add(gc.agentList[i].UID);
                        }
                    }

                    for (int i = 0; i < newAgents.Count; i++)
                    {
                        if (currentAgentIDs.Contains(newAgentIDs[i]) == false)
                        {
                            //not found, so was added
                            ObjectMultPlayfield netFarObject = newAgents[i].objectMultPlayfield;
                            // Agents whose ObjectMultPlayfield has isPlayer set are never given
                            // the connection here.
                            if (netFarObject != null && connectionToClient != null && (netFarObject.isPlayer == false))
                            {
                                netFarObject.playersObserving.Add(connectionToClient);
                                changedObjects.Add(netFarObject);
                            }
                        }
                    }

                    for (int i = 0; i < currentAgents.Count; i++)
                    {
                        // An agent that has left the list loses the connection only if its
                        // playerColor is 0; agents with a non-zero playerColor keep it.
                        if (newAgentIDs.Contains(currentAgentIDs[i]) == false && currentAgents[i] != null && currentAgents[i].playerColor == 0)
                        {
                            //not found, so was destroyed
                            ObjectMultPlayfield netFarObject = currentAgents[i].objectMultPlayfield;
                            if (netFarObject != null && connectionToClient != null && (netFarObject.isPlayer == false))
                            {
                                netFarObject.playersObserving.Remove(connectionToClient);
                            }
                        }
                    }

                    List<Item> newItems = new List<Item>();
                    List<int> newItemIDs = new List<int>();

                    // Every entry of gc.itemList enters the item snapshot without any filter, and
                    // each UID is read directly from the entry.
                    for (int i = 0; i < gc.itemList.Count; i++)
                    {
                        newItems.Add(gc.itemList[i]);
                        newItemIDs.Add(gc.itemList[i].UID);
                    }

                    for (int i = 0; i < newItems.Count; i++)
                    {
                        if (currentItemIDs.Contains(newItemIDs[i]) == false)
                        {
                            //not found, so was added
                            ObjectMultPlayfield netFarObject = newItems[i].objectMultPlayfield;
                            if (netFarObject != null && connectionToClient != null)
                            {
                                netFarObject.playersObserving.Add(connectionToClient);
                                changedObjects.Add(netFarObject);
                            }
                        }
                    }

                    for (int i = 0; i < currentItems.Count; i++)
                    {
                        if (newItemIDs.Contains(currentItemIDs[i]) == false && currentItems[i] != null)
                        {
                            //not found, so was destroyed
                            ObjectMultPlayfield netFarObject = currentItems[i].objectMultPlayfield;
                            if (netFarObject != null && connectionToClient != null)
                            {
                                netFarObject.playersObserving.Remove(connectionToClient);
                            }
                        }
                    }

                    // Clear empties each old list object before the field is pointed at the new
                    // one, so any outside reference to an old snapshot sees it empty. Each current
                    // list and its ID list then come from the same loop, which keeps them
                    // index-aligned for the next diff.
                    currentObjects.Clear();
                    currentObjects = newObjects;
                    currentObjectIDs.Clear();
                    currentObjectIDs = newObjectIDs;

                    currentAgents.Clear();
                    currentAgents = newAgents;
                    currentAgentIDs.Clear();
                    currentAgentIDs = newAgentIDs;

                    currentItems.Clear();
                    currentItems = newItems;
                    currentItemIDs.Clear();
                    currentItemIDs = newItemIDs;

                    // Started by name, so the queued rebuilds run in batches over following frames
                    // instead of all at once. When it finishes, the coroutine tells this player's
                    // client that the rebuild is complete.
                    StartCoroutine("RebuildChangedObjectsOverTime");
                }
            }

            // Updated at every check that passes the interval, whether or not a diff ran. With
            // interval 1000 and visUpdateTime 5000, a call at Time.time 5.8 sees 800 and waits; a
            // call at 6.1 sees 1100, runs and stores 6100.
            visUpdateTime = Time.time * 1000f;
        }
    }

    /// <summary>
    /// Waits one second, then walks a copy of this agent's observer connections; a copy is used
    /// because RebuildObservers below may replace that set during the loop. An observer with no
    /// player controllers or no client-owned objects counts as bad. For a bad observer, when net2
    /// and netConnection are non-null, netConnection is removed from primaryObserversList, and
    /// every remaining entry is re-added to each player's playersObserving before that player's
    /// observers are rebuilt. A failure on one connection is logged and the walk continues.
    /// </summary>
    IEnumerator CheckBadConnectionAgain(ObjectMultPlayfield net2, NetworkConnection netConnection)
    {
        if (checkingBadConnectionAgain == false)
        {
            checkingBadConnectionAgain = true;
            yield return new WaitForSeconds(1f);

            foreach (NetworkConnection connection in new List<NetworkConnection>(netAgent.networkIdentity.observers))
            {
                try
                {
                    if (connection.playerControllers.Count == 0 || connection.clientOwnedObjects.Count == 0)
                    {
                        if (net2 != null && netConnection != null)
                        {
                            Debug.Log("Removed PlayerController 0 Connection");

                            // The Contains check means the removal and the re-add pass happen at
                            // most once for netConnection, even if several observers meet the
                            // condition.
                            if (primaryObserversList.Contains(netConnection))
                            {
                                primaryObserversList.Remove(netConnection);

                                foreach (Agent player in gc.playerAgentList)
                                {
                                    for (int i = 0; i < primaryObserversList.Count; i++)
                                    {
                                        player.objectMultPlayfield.playersObserving.Add(primaryObserversList[i]);
                                    }
                                    player.networkIdentity.RebuildObservers(false);
                                }
                            }
                        }
                    }
                }
                catch
                {
                    Debug.LogError("CheckBadConnectionAgain Error - " + connection);
                }
            }

            // The guard is cleared only after the full walk, so calls made during the wait or the
            // walk are dropped, not queued.
            checkingBadConnectionAgain = false;
        }
    }

    /// <summary>
    /// Rebuilds observers for every queued object in one frame, then empties the queue. Unlike
    /// RebuildChangedObjectsOverTime, it catches no exception, so a throw stops the loop before
    /// Clear runs.
    /// </summary>
    private void RebuildChangedObjects()
    {
        foreach (ObjectMultPlayfield netFarObject in changedObjects)
        {
            netFarObject.networkIdentity.RebuildObservers(false);
        }

        changedObjects.Clear();
    }

    /// <summary>
    /// Drains changedObjects in batches of 10 when gc.consoleVersion is set and 50 otherwise,
    /// pausing 0.1 seconds between batches. For example, 120 queued objects with batch size 50 give
    /// two full batches removed by RemoveRange. The third pass reaches i = 20 = Count, marks the
    /// end and clears the list, taking about 0.3 seconds in all. Entries added during a pause are
    /// picked up later, because the while condition re-reads Count.
    /// </summary>
    IEnumerator RebuildChangedObjectsOverTime()
    {
        int batchSize = 10; // number of objects to process per frame
        bool isEndOfList = false;

        if (gc.consoleVersion==false)
        {
            batchSize = 50;
        }

        while (changedObjects.Count > 0)
        {
            Debug.Log("RebuildChangedObjectsOverTime count = " + changedObjects.Count);

            for (int i = 0; i < batchSize; i++)
            {
                // Reaching Count partway through a batch means everything left has just been
                // processed, so the whole list can be cleared instead of removing a fixed count.
                if (i >= changedObjects.Count)
                {
                    isEndOfList = true;
                    break;
                }
                // A failing rebuild is logged, and the entry is still dropped with its batch, so
                // one bad object cannot hold up the rest of the queue.
                try
                {
                    changedObjects[i].networkIdentity.RebuildObservers(false);
                }
                catch
                {
                    Debug.LogError("Couldn't do RebuildObservers for " + changedObjects[i]);
                }
            }
            if (isEndOfList)
            {
                changedObjects.Clear();
            }
            else
            {
                // Reached only when all batchSize indices existed, so Count is at least batchSize
                // and the range is always valid.
                changedObjects.RemoveRange(0, batchSize);
            }
            yield return new WaitForSeconds(0.1f);
        }

        // Sent even when the queue was empty at the start, so the client is always told once this
        // coroutine ends.
        CallTargetCompletedRebuildChangedObjectsOverTime(connectionToClient);
    }

    /// <summary>
    /// Client side: sets completedRebuildChangedObjectsOverTime, a field inherited from the base
    /// class. The target connection is not read in the body.
    /// </summary>
    [TargetRpc]
    public void TargetCompletedRebuildChangedObjectsOverTime(NetworkConnection targetConnection)
    {
        completedRebuildChangedObjectsOverTime = true;
    }

    /// <summary>
    /// Takes a collider entering this player's area and looks for ObjectMultPlayfield on the
    /// collider's parent transform, not on the collider itself. Colliders without a parent are
    /// ignored. A found object gets this connection in playersObserving and is queued for an
    /// observer rebuild. Nothing changes while connectionToClient is null.
    /// </summary>
    public void HasEntered(Collider2D col)
    {
        Transform parentCol = col.transform.parent;

        if (!parentCol)
        {
            return;
        }

        // get the netfar object for the thing that is crossing into our area of interest
        ObjectMultPlayfield netFarObject = parentCol.GetComponent<ObjectMultPlayfield>();

        // if it exists add this player to the observers list
        if (netFarObject != null && connectionToClient != null)
        {
            netFarObject.playersObserving.Add(connectionToClient);
            changedObjects.Add(netFarObject);
        }
    }

    /// <summary>
    /// The counterpart of HasEntered for a collider that leaves. The connection is removed from the
    /// parent's playersObserving, but the object is not queued in changedObjects, so this method
    /// starts no observer rebuild.
    /// </summary>
    public void HasExited(Collider2D col)
    {
        Transform parentCol = col.transform.parent;

        if (!parentCol)
        {
            return;
        }

        // get the netfar object for the thing that is crossing out of our area of interest
        ObjectMultPlayfield netFarObject = parentCol.GetComponent<ObjectMultPlayfield>();

        // if it exists remove this player from the observers list
        if (netFarObject != null && connectionToClient != null)
        {
            netFarObject.playersObserving.Remove(connectionToClient);
        }
    }

    /// <summary>
    /// Stores the radius and resizes the trigger collider with the same value, so both always agree
    /// after this call. Because the parameter is an int, fractional radii cannot be set through
    /// this method.
    /// </summary>
    public void SetVisualRadius(int radius)
    {
        visRadius = radius;
        myCollider.radius = radius;
    }

    /// <summary>
    /// The interval is in milliseconds, like visUpdateInterval, so 500 allows a pass every half
    /// second. It takes effect at the next check, still measured from visUpdateTime.
    /// </summary>
    public void SetUpdateInterval(float interval)
    {
        visUpdateInterval = interval;
    }

    /// <summary>
    /// Maps a skin or colour name to a code that fits one byte of the packed ints. Matching is
    /// exact and case-sensitive. "None", "", null and any unknown name all give 0, and the codes
    /// run from 0 to 33, for example "Blonde" gives 22.
    /// </summary>
    public int convertColorToInt(string myColor)
    {
        int blah = 0;
        switch (myColor)
        {
            case ("None"):
            case (""):
                blah = 0;
                break;
            case ("PinkSkin"):
                blah = 1;
                break;
            case ("PaleSkin"):
                blah = 2;
                break;
            case ("SuperPaleSkin"):
                blah = 3;
                break;
            case ("MixedSkin"):
                blah = 4;
                break;
            case ("GoldSkin"):
                blah = 5;
                break;
            case ("LightBlackSkin"):
                blah = 6;
                break;
            case ("BlackSkin"):
                blah = 7;
                break;
            case ("GorillaSkin"):
                blah = 8;
                break;
            case ("RobotSkin"):
                blah = 9;
                break;
            case ("CopBotSkin"):
                blah = 10;
                break;
            case ("ButlerBotSkin"):
                blah = 11;
                break;
            case ("AlienSkin"):
                blah = 12;
                break;
            case ("WerewolfSkin"):
                blah = 13;
                break;
            case ("ZombieSkin1"):
                blah = 14;
                break;
            case ("ZombieSkin2"):
                blah = 15;
                break;
            case ("ZombieSkin3"):
                blah = 16;
                break;
            case ("ZombieSkin4"):
                blah = 17;
                break;

            case ("White"):
                blah = 18;
                break;
            case ("Black"):
                blah = 19;
                break;
            case ("Grey"):
                blah = 20;
                break;
            case ("Brown"):
                blah = 21;
                break;
            case ("Blonde"):
                blah = 22;
                break;
            case ("Orange"):
                blah = 23;
                break;
            case ("Red"):
                blah = 24;
                break;
            case ("Green"):
                blah = 25;
                break;
            case ("Blue"):
                blah = 26;
                break;
            case ("Purple"):
                blah = 27;
                break;
            case ("Pink"):
                blah = 28;
                break;
            case ("Yellow"):
                blah = 29;
                break;
            case ("WhiteSkin"):
                blah = 30;
                break;
            case ("X"):
                blah = 31;
                break;
            case ("RobotPlayerSkin"):
                blah = 32;
                break;
            case ("MechSkin"):
                blah = 33;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse of convertColorToInt for codes 1–33. A code of 0, or any code outside the table,
    /// gives "", so "None" comes back from a round trip as "".
    /// </summary>
    public string convertIntToColor(int myColor)
    {
        string blah = "";
        switch (myColor)
        {
            case (0):
                blah = "";
                break;
            case (1):
                blah = "PinkSkin";
                break;
            case (2):
                blah = "PaleSkin";
                break;
            case (3):
                blah = "SuperPaleSkin";
                break;
            case (4):
                blah = "MixedSkin";
                break;
            case (5):
                blah = "GoldSkin";
                break;
            case (6):
                blah = "LightBlackSkin";
                break;
            case (7):
                blah = "BlackSkin";
                break;
            case (8):
                blah = "GorillaSkin";
                break;
            case (9):
                blah = "RobotSkin";
                break;
            case (10):
                blah = "CopBotSkin";
                break;
            case (11):
                blah = "ButlerBotSkin";
                break;
            case (12):
                blah = "AlienSkin";
                break;
            case (13):
                blah = "WerewolfSkin";
                break;
            case (14):
                blah = "ZombieSkin1";
                break;
            case (15):
                blah = "ZombieSkin2";
                break;
            case (16):
                blah = "ZombieSkin3";
                break;
            case (17):
                blah = "ZombieSkin4";
                break;
            case (18):
                blah = "White";
                break;
            case (19):
                blah = "Black";
                break;
            case (20):
                blah = "Grey";
                break;
            case (21):
                blah = "Brown";
                break;
            case (22):
                blah = "Blonde";
                break;
            case (23):
                blah = "Orange";
                break;
            case (24):
                blah = "Red";
                break;
            case (25):
                blah = "Green";
                break;
            case (26):
                blah = "Blue";
                break;
            case (27):
                blah = "Purple";
                break;
            case (28):
                blah = "Pink";
                break;
            case (29):
                blah = "Yellow";
                break;
            case (30):
                blah = "WhiteSkin";
                break;
            case (31):
                blah = "X";
                break;
            case (32):
                blah = "RobotPlayerSkin";
                break;
            case (33):
                blah = "MechSkin";
                break;
        }
        return blah;
    }

    /// <summary>
    /// Maps hair and head-piece names to codes 0–36. "" and unknown or null names give 0, while
    /// "None" has its own code, 35.
    /// </summary>
    public int convertHairTypeToInt(string myType)
    {
        int blah = 0;
        switch (myType)
        {
            case (""):
                blah = 0;
                break;
            case ("Afro"):
                blah = 1;
                break;
            case ("Bald"):
                blah = 2;
                break;
            case ("Balding"):
                blah = 3;
                break;
            case ("BangsLong"):
                blah = 4;
                break;
            case ("BangsMedium"):
                blah = 5;
                break;
            case ("Curtains"):
                blah = 6;
                break;
            case ("Cutoff"):
                blah = 7;
                break;
            case ("FlatLong"):
                blah = 8;
                break;
            case ("Leia"):
                blah = 9;
                break;
            case ("HoboBeard"):
                blah = 10;
                break;
            case ("MessyLong"):
                blah = 11;
                break;
            case ("Military"):
                blah = 12;
                break;
            case ("Mohawk"):
                blah = 13;
                break;
            case ("Normal"):
                blah = 14;
                break;
            case ("NormalHigh"):
                blah = 15;
                break;
            case ("Pompadour"):
                blah = 16;
                break;
            case ("Ponytail"):
                blah = 17;
                break;
            case ("PuffyLong"):
                blah = 18;
                break;
            case ("PuffyShort"):
                blah = 19;
                break;
            case ("Sidewinder"):
                blah = 20;
                break;
            case ("Spiky"):
                blah = 21;
                break;
            case ("SpikyShort"):
                blah = 22;
                break;
            case ("Suave"):
                blah = 23;
                break;
            case ("Wave"):
                blah = 24;
                break;
            case ("Hoodie"):
                blah = 25;
                break;
            case ("SlavemasterMask"):
                blah = 26;
                break;
            case ("AssassinMask"):
                blah = 27;
                break;
            case ("GorillaHead"):
                blah = 28;
                break;
            case ("RobotHead"):
                blah = 29;
                break;
            case ("HologramHead"):
                blah = 30;
                break;
            case ("WerewolfHead"):
                blah = 31;
                break;
            case ("ButlerBotHead"):
                blah = 32;
                break;
            case ("CopBotHead"):
                blah = 33;
                break;
            case ("AlienHead"):
                blah = 34;
                break;
            case ("None"):
                blah = 35;
                break;
            case ("RobotPlayerHead"):
                blah = 36;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for codes 0–36, where 0 gives "". Any other code falls through to "None", the same
    /// name code 35 gives, so an unknown code decodes to "None" rather than "".
    /// </summary>
    public string convertIntToHairType(int myType)
    {
        switch (myType)
        {
            case (0):
                return "";
            case (1):
                return "Afro";
            case (2):
                return "Bald";
            case (3):
                return "Balding";
            case (4):
                return "BangsLong";
            case (5):
                return "BangsMedium";
            case (6):
                return "Curtains";
            case (7):
                return "Cutoff";
            case (8):
                return "FlatLong";
            case (9):
                return "Leia";
            case (10):
                return "HoboBeard";
            case (11):
                return "MessyLong";
            case (12):
                return "Military";
            case (13):
                return "Mohawk";
            case (14):
                return "Normal";
            case (15):
                return "NormalHigh";
            case (16):
                return "Pompadour";
            case (17):
                return "Ponytail";
            case (18):
                return "PuffyLong";
            case (19):
                return "PuffyShort";
            case (20):
                return "Sidewinder";
            case (21):
                return "Spiky";
            case (22):
                return "SpikyShort";
            case (23):
                return "Suave";
            case (24):
                return "Wave";
            case (25):
                return "Hoodie";
            case (26):
                return "SlavemasterMask";
            case (27):
                return "AssassinMask";
            case (28):
                return "GorillaHead";
            case (29):
                return "RobotHead";
            case (30):
                return "HologramHead";
            case (31):
                return "WerewolfHead";
            case (32):
                return "ButlerBotHead";
            case (33):
                return "CopBotHead";
            case (34):
                return "AlienHead";
            case (35):
                return "None";
            case (36):
                return "RobotPlayerHead";
        }
        return "None";
    }

    /// <summary>
    /// "None" and every other unlisted name, including "", map to 0; the codes run from 0 to 4.
    /// </summary>
    public int convertFacialHairTypeToInt(string myType)
    {
        int blah = 0;
        switch (myType)
        {
            case ("None"):
                blah = 0;
                break;
            case ("Mustache"):
                blah = 1;
                break;
            case ("MustacheCircus"):
                blah = 2;
                break;
            case ("MustacheRedneck"):
                blah = 3;
                break;
            case ("Beard"):
                blah = 4;
                break;
        }
        return blah;
    }

    /// <summary>
    /// 0 and any unlisted code decode to "None", so facial hair never decodes to "".
    /// </summary>
    public string convertIntToFacialHairType(int myType)
    {
        switch (myType)
        {
            case (0):
                return "None";
            case (1):
                return "Mustache";
            case (2):
                return "MustacheCircus";
            case (3):
                return "MustacheRedneck";
            case (4):
                return "Beard";
        }
        return "None";
    }

    /// <summary>
    /// Maps quest status names to codes 0–5; "" and unknown statuses give 0, for example "Accepted"
    /// gives 2.
    /// </summary>
    public int convertQuestStatusToInt(string status)
    {
        int blah = 0;
        switch (status)
        {
            case (""):
                blah = 0;
                break;
            case ("NotAccepted"):
                blah = 1;
                break;
            case ("Accepted"):
                blah = 2;
                break;
            case ("Failed"):
                blah = 3;
                break;
            case ("Done"):
                blah = 4;
                break;
            case ("Completed"):
                blah = 5;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for 0–5. 0 and unknown codes both decode to "", so after a round trip an unknown
    /// status looks the same as no status.
    /// </summary>
    public string convertIntToQuestStatus(int status)
    {
        switch (status)
        {
            case (0):
                return "";
            case (1):
                return "NotAccepted";
            case (2):
                return "Accepted";
            case (3):
                return "Failed";
            case (4):
                return "Done";
            case (5):
                return "Completed";
        }
        return "";
    }

    /// <summary>
    /// Maps eye type names to codes 0–6, for example "EyesWide" gives 2; "" and unknown names give
    /// 0.
    /// </summary>
    public int convertEyesTypeToInt(string myColor)
    {
        int blah = 0;
        switch (myColor)
        {
            case (""):
                blah = 0;
                break;
            case ("Eyes"):
                blah = 1;
                break;
            case ("EyesWide"):
                blah = 2;
                break;
            case ("EyesNarrow"):
                blah = 3;
                break;
            case ("EyesCannibal"):
                blah = 4;
                break;
            case ("EyesZombie"):
                blah = 5;
                break;
            case ("EyesDead"):
                blah = 6;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for 0–6; any other code decodes to "".
    /// </summary>
    public string convertIntToEyesType(int myColor)
    {
        switch (myColor)
        {
            case (0):
                return "";
            case (1):
                return "Eyes";
            case (2):
                return "EyesWide";
            case (3):
                return "EyesNarrow";
            case (4):
                return "EyesCannibal";
            case (5):
                return "EyesZombie";
            case (6):
                return "EyesDead";
        }
        return "";
    }

    /// <summary>
    /// Maps mayor turnover names to codes 0–11, for example "WonElection" gives 7; "" and unknown
    /// names give 0.
    /// </summary>
    public int convertMayorTurnoverToInt(string myColor)
    {
        int blah = 0;
        switch (myColor)
        {
            case (""):
                blah = 0;
                break;
            case ("StoleHat"):
                blah = 1;
                break;
            case ("Dead"):
                blah = 2;
                break;
            case ("Arrested"):
                blah = 3;
                break;
            case ("KnockedOut"):
                blah = 4;
                break;
            case ("Zombified"):
                blah = 5;
                break;
            case ("DeadWithResurrect"):
                blah = 6;
                break;
            case ("WonElection"):
                blah = 7;
                break;
            case ("ThreatenedMayor"):
                blah = 8;
                break;
            case ("AskedForHat"):
                blah = 9;
                break;
            case ("BoughtHat"):
                blah = 10;
                break;
            case ("Enslaved"):
                blah = 11;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for 0–11; 0 and unknown codes decode to "".
    /// </summary>
    public string convertIntToMayorTurnover(int myColor)
    {
        switch (myColor)
        {
            case (0):
                return "";
            case (1):
                return "StoleHat";
            case (2):
                return "Dead";
            case (3):
                return "Arrested";
            case (4):
                return "KnockedOut";
            case (5):
                return "Zombified";
            case (6):
                return "DeadWithResurrect";
            case (7):
                return "WonElection";
            case (8):
                return "ThreatenedMayor";
            case (9):
                return "AskedForHat";
            case (10):
                return "BoughtHat";
            case (11):
                return "Enslaved";
        }
        return "";
    }

    /// <summary>
    /// Maps security type names to codes 0–5, with "" and unknown names giving 0. "Normal" here
    /// gives 1, independent of the level type table below.
    /// </summary>
    public int convertSecurityTypeToInt(string myType)
    {
        int blah = 0;
        switch (myType)
        {
            case (""):
                blah = 0;
                break;
            case ("Normal"):
                blah = 1;
                break;
            case ("ID"):
                blah = 2;
                break;
            case ("Weapons"):
                blah = 3;
                break;
            case ("Laptop"):
                blah = 4;
                break;
            case ("MayorTrigger"):
                blah = 5;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for 0–5; unknown codes decode to "".
    /// </summary>
    public string convertIntToSecurityType(int myType)
    {
        switch (myType)
        {
            case (0):
                return "";
            case (1):
                return "Normal";
            case (2):
                return "ID";
            case (3):
                return "Weapons";
            case (4):
                return "Laptop";
            case (5):
                return "MayorTrigger";
        }
        return "";
    }

    /// <summary>
    /// Maps level type names to codes 0–4, for example "HomeBase" gives 2; unknown names give 0.
    /// </summary>
    public int convertLevelTypeToInt(string myType)
    {
        int blah = 0;
        switch (myType)
        {
            case (""):
                blah = 0;
                break;
            case ("Normal"):
                blah = 1;
                break;
            case ("HomeBase"):
                blah = 2;
                break;
            case ("Tutorial"):
                blah = 3;
                break;
            case ("Attract"):
                blah = 4;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for 0–4; unknown codes decode to "".
    /// </summary>
    public string convertIntToLevelType(int myType)
    {
        switch (myType)
        {
            case (0):
                return "";
            case (1):
                return "Normal";
            case (2):
                return "HomeBase";
            case (3):
                return "Tutorial";
            case (4):
                return "Attract";
        }
        return "";
    }

    /// <summary>
    /// Maps level feeling names to codes 0–11, for example "Zombies" gives 6; "" and unknown names
    /// give 0.
    /// </summary>
    public int convertLevelFeelingToInt(string myFeeling)
    {
        int blah = 0;
        switch (myFeeling)
        {
            case (""):
                blah = 0;
                break;
            case ("Riot"):
                blah = 1;
                break;
            case ("Killer"):
                blah = 2;
                break;
            case ("HarmAtIntervals"):
                blah = 3;
                break;
            case ("DropBombs"):
                blah = 4;
                break;
            case ("FindBombs"):
                blah = 5;
                break;
            case ("Zombies"):
                blah = 6;
                break;
            case ("Ooze"):
                blah = 7;
                break;
            case ("WarZone"):
                blah = 8;
                break;
            case ("Bounty"):
                blah = 9;
                break;
            case ("Lockdown"):
                blah = 10;
                break;
            case ("StatusEffectChange"):
                blah = 11;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for 0–11; unknown codes decode to "".
    /// </summary>
    public string convertIntToLevelFeeling(int myFeeling)
    {
        switch (myFeeling)
        {
            case (0):
                return "";
            case (1):
                return "Riot";
            case (2):
                return "Killer";
            case (3):
                return "HarmAtIntervals";
            case (4):
                return "DropBombs";
            case (5):
                return "FindBombs";
            case (6):
                return "Zombies";
            case (7):
                return "Ooze";
            case (8):
                return "WarZone";
            case (9):
                return "Bounty";
            case (10):
                return "Lockdown";
            case (11):
                return "StatusEffectChange";
        }
        return "";
    }

    /// <summary>
    /// Maps head armour names to codes 0–16, for example "GasMask" gives 6; unknown names give 0.
    /// </summary>
    public int convertArmorHeadToInt(string myArmor)
    {
        int blah = 0;
        switch (myArmor)
        {
            case (""):
                blah = 0;
                break;
            case ("CopHat"):
                blah = 1;
                break;
            case ("Cop2Hat"):
                blah = 2;
                break;
            case ("DoctorHeadLamp"):
                blah = 3;
                break;
            case ("Fedora"):
                blah = 4;
                break;
            case ("FireHelmet"):
                blah = 5;
                break;
            case ("GasMask"):
                blah = 6;
                break;
            case ("HackerGlasses"):
                blah = 7;
                break;
            case ("HardHat"):
                blah = 8;
                break;
            case ("HatBlue"):
                blah = 9;
                break;
            case ("HatRed"):
                blah = 10;
                break;
            case ("Headphones"):
                blah = 11;
                break;
            case ("MayorHat"):
                blah = 12;
                break;
            case ("SlaveHelmet"):
                blah = 13;
                break;
            case ("SoldierHelmet"):
                blah = 14;
                break;
            case ("Sunglasses"):
                blah = 15;
                break;
            case ("ThiefHat"):
                blah = 16;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for 0–16; unknown codes decode to "".
    /// </summary>
    public string convertIntToArmorHead(int myArmor)
    {
        switch (myArmor)
        {
            case (0):
                return "";
            case (1):
                return "CopHat";
            case (2):
                return "Cop2Hat";
            case (3):
                return "DoctorHeadLamp";
            case (4):
                return "Fedora";
            case (5):
                return "FireHelmet";
            case (6):
                return "GasMask";
            case (7):
                return "HackerGlasses";
            case (8):
                return "HardHat";
            case (9):
                return "HatBlue";
            case (10):
                return "HatRed";
            case (11):
                return "Headphones";
            case (12):
                return "MayorHat";
            case (13):
                return "SlaveHelmet";
            case (14):
                return "SoldierHelmet";
            case (15):
                return "Sunglasses";
            case (16):
                return "ThiefHat";
        }
        return "";
    }

    /// <summary>
    /// Maps body armour names to codes 0–6, for example "FireproofSuit" gives 4; unknown names give
    /// 0.
    /// </summary>
    public int convertArmorToInt(string myArmor)
    {
        int blah = 0;
        switch (myArmor)
        {
            case (""):
                blah = 0;
                break;
            case ("BraceletStrength"):
                blah = 1;
                break;
            case ("BulletproofVest"):
                blah = 2;
                break;
            case ("CodPiece"):
                blah = 3;
                break;
            case ("FireproofSuit"):
                blah = 4;
                break;
            case ("MayorBadge"):
                blah = 5;
                break;
            case ("MoodRing"):
                blah = 6;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for 0–6; unknown codes decode to "".
    /// </summary>
    public string convertIntToArmor(int myArmor)
    {
        switch (myArmor)
        {
            case (0):
                return "";
            case (1):
                return "BraceletStrength";
            case (2):
                return "BulletproofVest";
            case (3):
                return "CodPiece";
            case (4):
                return "FireproofSuit";
            case (5):
                return "MayorBadge";
            case (6):
                return "MoodRing";
        }
        return "";
    }

    /// <summary>
    /// Maps special ability names to codes 0–23, for example "Possess" gives 11; "" and unknown
    /// names give 0.
    /// </summary>
    public int convertSpecialAbilityToInt(string myAbility)
    {
        int blah = 0;
        switch (myAbility)
        {
            case (""):
                blah = 0;
                break;
            case ("Bite"):
                blah = 1;
                break;
            case ("Cannibalize"):
                blah = 2;
                break;
            case ("Charge"):
                blah = 3;
                break;
            case ("ChloroformHankie"):
                blah = 4;
                break;
            case ("Enslave"):
                blah = 5;
                break;
            case ("Handcuffs"):
                blah = 6;
                break;
            case ("InvisibleLimitedItem"):
                blah = 7;
                break;
            case ("Joke"):
                blah = 8;
                break;
            case ("Laptop"):
                blah = 9;
                break;
            case ("Lunge"):
                blah = 10;
                break;
            case ("Possess"):
                blah = 11;
                break;
            case ("StealingGlove"):
                blah = 12;
                break;
            case ("WaterCannon"):
                blah = 13;
                break;
            case ("Toss"):
                blah = 14;
                break;
            case ("TutorialAbility"):
                blah = 15;
                break;
            case ("WerewolfTransform"):
                blah = 16;
                break;
            case ("WerewolfLunge"):
                blah = 17;
                break;
            case ("ZombieSpit"):
                blah = 18;
                break;
            case ("PowerSap"):
                blah = 19;
                break;
            case ("ProtectiveShell"):
                blah = 20;
                break;
            case ("MindControl"):
                blah = 21;
                break;
            case ("Stomp"):
                blah = 22;
                break;
            case ("LaserGun"):
                blah = 23;
                break;
        }
        return blah;
    }

    /// <summary>
    /// Inverse for 0–23; unknown codes decode to "".
    /// </summary>
    public string convertIntToSpecialAbility(int myAbility)
    {
        switch (myAbility)
        {
            case (0):
                return "";
            case (1):
                return "Bite";
            case (2):
                return "Cannibalize";
            case (3):
                return "Charge";
            case (4):
                return "ChloroformHankie";
            case (5):
                return "Enslave";
            case (6):
                return "Handcuffs";
            case (7):
                return "InvisibleLimitedItem";
            case (8):
                return "Joke";
            case (9):
                return "Laptop";
            case (10):
                return "Lunge";
            case (11):
                return "Possess";
            case (12):
                return "StealingGlove";
            case (13):
                return "WaterCannon";
            case (14):
                return "Toss";
            case (15):
                return "TutorialAbility";
            case (16):
                return "WerewolfTransform";
            case (17):
                return "WerewolfLunge";
            case (18):
                return "ZombieSpit";
            case (19):
                return "PowerSap";
            case (20):
                return "ProtectiveShell";
            case (21):
                return "MindControl";
            case (22):
                return "Stomp";
            case (23):
                return "LaserGun";
        }
        return "";
    }

    /// <summary>
    /// The underscore fields mirror their properties: every get and set refreshes them, but the
    /// packed value stays the source of truth for reads.
    /// </summary>
    public bool _functional;
    /// <summary>
    /// Bit 0 of boolsPack2. The getter masks the bit and refreshes _functional. The setter clears
    /// the bit with ~1u, ORs in 1 or 0, and writes through NetworkboolsPack2 rather than the field.
    /// For example, boolsPack2 = 6 (binary 110) becomes 7 when set true and stays 6 when set false.
    /// </summary>
    public bool functional
    {
        get
        {
            _functional = ((boolsPack2 & 1u) != 0u);
            return ((boolsPack2 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~1u) | System.Convert.ToUInt32(value));
            _functional = value;
        }
    }    

    public bool _hackable;
    /// <summary>
    /// Bit 1 of boolsPack2 (value 2). Setting it true on 5 (binary 101) first clears bit 1, leaving
    /// 5, then ORs in 2, giving 7; no other bit changes.
    /// </summary>
    public bool hackable
    {
        get
        {
            _hackable = ((boolsPack2 >> 1 & 1u) != 0u);
            return ((boolsPack2 >> 1 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 1)) | (System.Convert.ToUInt32(value) << 1));
            _hackable = value;
        }
    }    

    public bool _interactable;
    /// <summary>
    /// Bit 2 of boolsPack2 (value 4), read and written with the same clear-then-OR pattern.
    /// </summary>
    public bool interactable
    {
        get
        {
            _interactable = ((boolsPack2 >> 2 & 1u) != 0u);
            return ((boolsPack2 >> 2 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 2)) | (System.Convert.ToUInt32(value) << 2));
            _interactable = value;
        }
    }    

    public bool _someoneInteracting;
    /// <summary>
    /// Bit 3 of boolsPack2 (value 8).
    /// </summary>
    public bool someoneInteracting
    {
        get
        {
            _someoneInteracting = ((boolsPack2 >> 3 & 1u) != 0u);
            return ((boolsPack2 >> 3 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 3)) | (System.Convert.ToUInt32(value) << 3));
            _someoneInteracting = value;
        }
    }    

    public bool _noHighlighting;
    /// <summary>
    /// Bit 4 of boolsPack2 (value 16). Bits 5–31 of boolsPack2 are used by the properties further
    /// down, starting with assassinTargetExtra.
    /// </summary>
    public bool noHighlighting
    {
        get
        {
            _noHighlighting = ((boolsPack2 >> 4 & 1u) != 0u);
            return ((boolsPack2 >> 4 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 4)) | (System.Convert.ToUInt32(value) << 4));
            _noHighlighting = value;
        }
    }    

    public int _questNum;
    /// <summary>
    /// Lowest byte (bits 0–7) of intsPack5. The getter shifts and masks with 255, so it always
    /// returns 0–255. The setter clears the byte and ORs in the value unmasked, so callers must
    /// keep it within 0–255. For example, 300 would also set bit 8, which belongs to startingChunk.
    /// </summary>
    public int questNum
    {
        get
        {
            _questNum = (int)(intsPack5 >> 0 & 255u);
            return (int)(intsPack5 >> 0 & 255u);
        }

        set
        {
            NetworkintsPack5 = (intsPack5 & ~((ulong)(255u) << 0)) | ((ulong)value << 0);
            _questNum = value;
        }
    }    

    public int _startingChunk;
    /// <summary>
    /// Bits 8–15 of intsPack5. With intsPack5 = 0x0305, questNum reads 5 and startingChunk reads 3.
    /// </summary>
    public int startingChunk
    {
        get
        {
            _startingChunk = (int)(intsPack5 >> 8 & 255u);
            return (int)(intsPack5 >> 8 & 255u);
        }

        set
        {
            NetworkintsPack5 = (intsPack5 & ~((ulong)(255u) << 8)) | ((ulong)value << 8);
            _startingChunk = value;
        }
    }    

    public int _startingSector;
    /// <summary>
    /// Bits 16–23 of intsPack5; only values 0–255 can be stored.
    /// </summary>
    public int startingSector
    {
        get
        {
            _startingSector = (int)(intsPack5 >> 16 & 255u);
            return (int)(intsPack5 >> 16 & 255u);
        }

        set
        {
            NetworkintsPack5 = (intsPack5 & ~((ulong)(255u) << 16)) | ((ulong)value << 16);
            _startingSector = value;
        }
    }    

    public int _hazardDamage;
    /// <summary>
    /// Bits 24–31 of intsPack5, so a hazardDamage above 255 cannot be stored. Bits 32–63 hold
    /// securityTargets, securityType, levelType and levelFeeling.
    /// </summary>
    public int hazardDamage
    {
        get
        {
            _hazardDamage = (int)(intsPack5 >> 24 & 255u);
            return (int)(intsPack5 >> 24 & 255u);
        }

        set
        {
            NetworkintsPack5 = (intsPack5 & ~((ulong)(255u) << 24)) | ((ulong)value << 24);
            _hazardDamage = value;
        }
    }    

    public bool _frozen;
    /// <summary>
    /// Bit 0 of boolsPack, with a local override. When agent.localPlayer is true and
    /// gc.serverPlayer is false, the getter returns _frozen and the setter skips the network write.
    /// The setter's condition is the exact negation of the getter's, so the bit is written exactly
    /// when it would be read.
    /// </summary>
    public bool frozen
    {
        get
        {
            if (agent.localPlayer && !gc.serverPlayer)
            {
                return _frozen;
            }

            _frozen = ((boolsPack >> 0 & 1u) != 0u);
            return ((boolsPack >> 0 & 1u) != 0u);
        }

        set
        {
            if (!agent.localPlayer || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 0)) | (System.Convert.ToUInt32(value) << 0));
            }

            _frozen = value;
        }
    }    

    public bool _mindControlled;
    /// <summary>
    /// Bit 1 of boolsPack (value 2), with no local override.
    /// </summary>
    public bool mindControlled
    {
        get
        {
            _mindControlled = ((boolsPack >> 1 & 1u) != 0u);
            return ((boolsPack >> 1 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 1)) | (System.Convert.ToUInt32(value) << 1));
            _mindControlled = value;
        }
    }    

    public bool _burnt;
    /// <summary>
    /// Bit 2 of boolsPack (value 4).
    /// </summary>
    public bool burnt
    {
        get
        {
            _burnt = ((boolsPack >> 2 & 1u) != 0u);
            return ((boolsPack >> 2 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 2)) | (System.Convert.ToUInt32(value) << 2));
            _burnt = value;
        }
    }    

    public bool _shrunk;
    /// <summary>
    /// Bit 3 of boolsPack (value 8), with the same local-player override as frozen: a non-server
    /// local player reads and writes only _shrunk.
    /// </summary>
    public bool shrunk
    {
        get
        {
            if (agent.localPlayer && !gc.serverPlayer)
            {
                return _shrunk;
            }

            _shrunk = ((boolsPack >> 3 & 1u) != 0u);
            return ((boolsPack >> 3 & 1u) != 0u);
        }

        set
        {
            if (!agent.localPlayer || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 3)) | (System.Convert.ToUInt32(value) << 3));
            }

            _shrunk = value;
        }
    }    

    public bool _hasMayorBadge;
    /// <summary>
    /// Bit 4 of boolsPack (value 16).
    /// </summary>
    public bool hasMayorBadge
    {
        get
        {
            _hasMayorBadge = ((boolsPack >> 4 & 1u) != 0u);
            return ((boolsPack >> 4 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 4)) | (System.Convert.ToUInt32(value) << 4));
            _hasMayorBadge = value;
        }
    }    

    public bool _dancing;
    /// <summary>
    /// Bit 5 of boolsPack (value 32).
    /// </summary>
    public bool dancing
    {
        get
        {
            _dancing = ((boolsPack >> 5 & 1u) != 0u);
            return ((boolsPack >> 5 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 5)) | (System.Convert.ToUInt32(value) << 5));
            _dancing = value;
        }
    }    

    public bool _arrested;
    /// <summary>
    /// Bit 6 of boolsPack (value 64).
    /// </summary>
    public bool arrested
    {
        get
        {
            _arrested = ((boolsPack >> 6 & 1u) != 0u);
            return ((boolsPack >> 6 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 6)) | (System.Convert.ToUInt32(value) << 6));
            _arrested = value;
        }
    }    

    public bool _disappeared;
    /// <summary>
    /// Bit 7 of boolsPack (value 128), with the frozen-style override, so on a non-server local
    /// player only _disappeared changes.
    /// </summary>
    public bool disappeared
    {
        get
        {
            if (agent.localPlayer && !gc.serverPlayer)
            {
                return _disappeared;
            }

            _disappeared = ((boolsPack >> 7 & 1u) != 0u);
            return ((boolsPack >> 7 & 1u) != 0u);
        }

        set
        {
            if (!agent.localPlayer || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 7)) | (System.Convert.ToUInt32(value) << 7));
            }

            _disappeared = value;
        }
    }    

    public bool _underWater;
    /// <summary>
    /// Bit 8 of boolsPack (value 256), with the frozen-style override.
    /// </summary>
    public bool underWater
    {
        get
        {
            if (agent.localPlayer && !gc.serverPlayer)
            {
                return _underWater;
            }

            _underWater = ((boolsPack >> 8 & 1u) != 0u);
            return ((boolsPack >> 8 & 1u) != 0u);
        }

        set
        {
            if (!agent.localPlayer || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 8)) | (System.Convert.ToUInt32(value) << 8));
            }

            _underWater = value;
        }
    }    

    public bool _sleeping;
    /// <summary>
    /// Bit 9 of boolsPack (value 512), with no override.
    /// </summary>
    public bool sleeping
    {
        get
        {
            _sleeping = ((boolsPack >> 9 & 1u) != 0u);
            return ((boolsPack >> 9 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 9)) | (System.Convert.ToUInt32(value) << 9));
            _sleeping = value;
        }
    }    

    public bool _knockedOut;
    /// <summary>
    /// Bit 10 of boolsPack (value 1024), with the frozen-style override: a non-server local player
    /// keeps its own _knockedOut value.
    /// </summary>
    public bool knockedOut
    {
        get
        {
            if (agent.localPlayer && !gc.serverPlayer)
            {
                return _knockedOut;
            }

            _knockedOut = ((boolsPack >> 10 & 1u) != 0u);
            return ((boolsPack >> 10 & 1u) != 0u);
        }

        set
        {
            if (!agent.localPlayer || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 10)) | (System.Convert.ToUInt32(value) << 10));
            }

            _knockedOut = value;
        }
    }    

    public bool _multWalking;
    /// <summary>
    /// Bit 11 of boolsPack (value 2048).
    /// </summary>
    public bool multWalking
    {
        get
        {
            _multWalking = ((boolsPack >> 11 & 1u) != 0u);
            return ((boolsPack >> 11 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 11)) | (System.Convert.ToUInt32(value) << 11));
            _multWalking = value;
        }
    }    

    public bool _dead;
    /// <summary>
    /// Bit 12 of boolsPack (value 4096). When gc.serverPlayer is false, _dead is used instead of
    /// the bit whenever this agent is the local player or agent.diedOnClient is set. The setter's
    /// condition is the exact negation, so the network write happens only when the getter would
    /// read the bit.
    /// </summary>
    public bool dead
    {
        get
        {
            if (agent.localPlayer || agent.diedOnClient)
            {
                if (!gc.serverPlayer)
                {
                    return _dead;
                }
            }

            _dead = ((boolsPack >> 12 & 1u) != 0u);
            return ((boolsPack >> 12 & 1u) != 0u);
        }

        set
        {
            if (!(agent.localPlayer || agent.diedOnClient) || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 12)) | (System.Convert.ToUInt32(value) << 12));
            }

            _dead = value;
        }
    }    

    public bool _isOperating;
    /// <summary>
    /// Bit 13 of boolsPack (value 8192), with the frozen-style override.
    /// </summary>
    public bool isOperating
    {
        get
        {
            if (agent.localPlayer && !gc.serverPlayer)
            {
                return _isOperating;
            }

            _isOperating = ((boolsPack >> 13 & 1u) != 0u);
            return ((boolsPack >> 13 & 1u) != 0u);
        }

        set
        {
            if (!agent.localPlayer || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 13)) | (System.Convert.ToUInt32(value) << 13));
            }

            _isOperating = value;
        }
    }    

    public bool _tripped;
    /// <summary>
    /// Bit 14 of boolsPack (value 16384), with the frozen-style override.
    /// </summary>
    public bool tripped
    {
        get
        {
            if (agent.localPlayer && !gc.serverPlayer)
            {
                return _tripped;
            }

            _tripped = ((boolsPack >> 14 & 1u) != 0u);
            return ((boolsPack >> 14 & 1u) != 0u);
        }

        set
        {
            if (!agent.localPlayer || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 14)) | (System.Convert.ToUInt32(value) << 14));
            }

            _tripped = value;
        }
    }    

    public bool _fellInHole;
    /// <summary>
    /// Bit 15 of boolsPack (value 32768), with the frozen-style override.
    /// </summary>
    public bool fellInHole
    {
        get
        {
            if (agent.localPlayer && !gc.serverPlayer)
            {
                return _fellInHole;
            }

            _fellInHole = ((boolsPack >> 15 & 1u) != 0u);
            return ((boolsPack >> 15 & 1u) != 0u);
        }

        set
        {
            if (!agent.localPlayer || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 15)) | (System.Convert.ToUInt32(value) << 15));
            }

            _fellInHole = value;
        }
    }    

    public bool _hasKey;
    /// <summary>
    /// Bit 16 of boolsPack (value 65536).
    /// </summary>
    public bool hasKey
    {
        get
        {
            _hasKey = ((boolsPack >> 16 & 1u) != 0u);
            return ((boolsPack >> 16 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 16)) | (System.Convert.ToUInt32(value) << 16));
            _hasKey = value;
        }
    }    

    public bool _hasSafeCombination;
    /// <summary>
    /// Bit 17 of boolsPack.
    /// </summary>
    public bool hasSafeCombination
    {
        get
        {
            _hasSafeCombination = ((boolsPack >> 17 & 1u) != 0u);
            return ((boolsPack >> 17 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 17)) | (System.Convert.ToUInt32(value) << 17));
            _hasSafeCombination = value;
        }
    }    

    public bool _hasQuestItem;
    /// <summary>
    /// Bit 18 of boolsPack.
    /// </summary>
    public bool hasQuestItem
    {
        get
        {
            _hasQuestItem = ((boolsPack >> 18 & 1u) != 0u);
            return ((boolsPack >> 18 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 18)) | (System.Convert.ToUInt32(value) << 18));
            _hasQuestItem = value;
        }
    }    

    public bool _hasAttacked;
    /// <summary>
    /// Bit 19 of boolsPack.
    /// </summary>
    public bool hasAttacked
    {
        get
        {
            _hasAttacked = ((boolsPack >> 19 & 1u) != 0u);
            return ((boolsPack >> 19 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 19)) | (System.Convert.ToUInt32(value) << 19));
            _hasAttacked = value;
        }
    }    

    public bool _rescuingForQuest;
    /// <summary>
    /// Bit 20 of boolsPack.
    /// </summary>
    public bool rescuingForQuest
    {
        get
        {
            _rescuingForQuest = ((boolsPack >> 20 & 1u) != 0u);
            return ((boolsPack >> 20 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 20)) | (System.Convert.ToUInt32(value) << 20));
            _rescuingForQuest = value;
        }
    }    

    public bool _mustBeGuilty;
    /// <summary>
    /// Bit 21 of boolsPack; it is stored independently of mustBeInnocent's bit 22.
    /// </summary>
    public bool mustBeGuilty
    {
        get
        {
            _mustBeGuilty = ((boolsPack >> 21 & 1u) != 0u);
            return ((boolsPack >> 21 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 21)) | (System.Convert.ToUInt32(value) << 21));
            _mustBeGuilty = value;
        }
    }    

    public bool _mustBeInnocent;
    /// <summary>
    /// Bit 22 of boolsPack; nothing here prevents it and mustBeGuilty from both being set.
    /// </summary>
    public bool mustBeInnocent
    {
        get
        {
            _mustBeInnocent = ((boolsPack >> 22 & 1u) != 0u);
            return ((boolsPack >> 22 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 22)) | (System.Convert.ToUInt32(value) << 22));
            _mustBeInnocent = value;
        }
    }    

    public bool _rioter;
    /// <summary>
    /// Bit 23 of boolsPack.
    /// </summary>
    public bool rioter
    {
        get
        {
            _rioter = ((boolsPack >> 23 & 1u) != 0u);
            return ((boolsPack >> 23 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 23)) | (System.Convert.ToUInt32(value) << 23));
            _rioter = value;
        }
    }    

    public bool _effectsOnSpawn;
    /// <summary>
    /// Bit 24 of boolsPack.
    /// </summary>
    public bool effectsOnSpawn
    {
        get
        {
            _effectsOnSpawn = ((boolsPack >> 24 & 1u) != 0u);
            return ((boolsPack >> 24 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 24)) | (System.Convert.ToUInt32(value) << 24));
            _effectsOnSpawn = value;
        }
    }    

    public bool _hidden;
    /// <summary>
    /// Bit 25 of boolsPack, with the frozen-style override, so a non-server local player keeps its
    /// own _hidden value.
    /// </summary>
    public bool hidden
    {
        get
        {
            if (agent.localPlayer && !gc.serverPlayer)
            {
                return _hidden;
            }

            _hidden = ((boolsPack >> 25 & 1u) != 0u);
            return ((boolsPack >> 25 & 1u) != 0u);
        }

        set
        {
            if (!agent.localPlayer || gc.serverPlayer)
            {
                NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 25)) | (System.Convert.ToUInt32(value) << 25));
            }

            _hidden = value;
        }
    }    

    public bool _didAsk;
    /// <summary>
    /// Bit 26 of boolsPack.
    /// </summary>
    public bool didAsk
    {
        get
        {
            _didAsk = ((boolsPack >> 26 & 1u) != 0u);
            return ((boolsPack >> 26 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 26)) | (System.Convert.ToUInt32(value) << 26));
            _didAsk = value;
        }
    }    

    public bool _superSpecialAbility;
    /// <summary>
    /// Bit 27 of boolsPack.
    /// </summary>
    public bool superSpecialAbility
    {
        get
        {
            _superSpecialAbility = ((boolsPack >> 27 & 1u) != 0u);
            return ((boolsPack >> 27 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 27)) | (System.Convert.ToUInt32(value) << 27));
            _superSpecialAbility = value;
        }
    }    

    public bool _diminutive;
    /// <summary>
    /// Bit 28 of boolsPack.
    /// </summary>
    public bool diminutive
    {
        get
        {
            _diminutive = ((boolsPack >> 28 & 1u) != 0u);
            return ((boolsPack >> 28 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 28)) | (System.Convert.ToUInt32(value) << 28));
            _diminutive = value;
        }
    }    

    public bool _shirtless;
    /// <summary>
    /// Bit 29 of boolsPack.
    /// </summary>
    public bool shirtless
    {
        get
        {
            _shirtless = ((boolsPack >> 29 & 1u) != 0u);
            return ((boolsPack >> 29 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 29)) | (System.Convert.ToUInt32(value) << 29));
            _shirtless = value;
        }
    }    

    public bool _pantsless;
    /// <summary>
    /// Bit 30 of boolsPack.
    /// </summary>
    public bool pantsless
    {
        get
        {
            _pantsless = ((boolsPack >> 30 & 1u) != 0u);
            return ((boolsPack >> 30 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 30)) | (System.Convert.ToUInt32(value) << 30));
            _pantsless = value;
        }
    }    

    public bool _beamsEnabled;
    /// <summary>
    /// Bit 31, the top bit of boolsPack. 1u &lt;&lt; 31 is 2147483648, which is still within uint
    /// range, so the ToUInt32 conversion cannot overflow.
    /// </summary>
    public bool beamsEnabled
    {
        get
        {
            _beamsEnabled = ((boolsPack >> 31 & 1u) != 0u);
            return ((boolsPack >> 31 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack = System.Convert.ToUInt32((boolsPack & ~(1u << 31)) | (System.Convert.ToUInt32(value) << 31));
            _beamsEnabled = value;
        }
    }    

    public bool _assassinTargetExtra;
    /// <summary>
    /// Bit 5 of boolsPack2 (value 32), following noHighlighting's bit 4.
    /// </summary>
    public bool assassinTargetExtra
    {
        get
        {
            _assassinTargetExtra = ((boolsPack2 >> 5 & 1u) != 0u);
            return ((boolsPack2 >> 5 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 5)) | (System.Convert.ToUInt32(value) << 5));
            _assassinTargetExtra = value;
        }
    }    

    public bool _offeredOfficeDrone;
    /// <summary>
    /// Bit 6 of boolsPack2 (value 64).
    /// </summary>
    public bool offeredOfficeDrone
    {
        get
        {
            _offeredOfficeDrone = ((boolsPack2 >> 6 & 1u) != 0u);
            return ((boolsPack2 >> 6 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 6)) | (System.Convert.ToUInt32(value) << 6));
            _offeredOfficeDrone = value;
        }
    }    

    public bool _cantDoMoreTasks;
    /// <summary>
    /// Bit 7 of boolsPack2 (value 128).
    /// </summary>
    public bool cantDoMoreTasks
    {
        get
        {
            _cantDoMoreTasks = ((boolsPack2 >> 7 & 1u) != 0u);
            return ((boolsPack2 >> 7 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 7)) | (System.Convert.ToUInt32(value) << 7));
            _cantDoMoreTasks = value;
        }
    }    

    public bool _hasTracks;
    /// <summary>
    /// Bit 8 of boolsPack2 (value 256).
    /// </summary>
    public bool hasTracks
    {
        get
        {
            _hasTracks = ((boolsPack2 >> 8 & 1u) != 0u);
            return ((boolsPack2 >> 8 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 8)) | (System.Convert.ToUInt32(value) << 8));
            _hasTracks = value;
        }
    }    

    public bool _quickGame;
    /// <summary>
    /// Bit 9 of boolsPack2 (value 512).
    /// </summary>
    public bool quickGame
    {
        get
        {
            _quickGame = ((boolsPack2 >> 9 & 1u) != 0u);
            return ((boolsPack2 >> 9 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 9)) | (System.Convert.ToUInt32(value) << 9));
            _quickGame = value;
        }
    }    

    public bool _pvp;
    /// <summary>
    /// Bit 10 of boolsPack2 (value 1024).
    /// </summary>
    public bool pvp
    {
        get
        {
            _pvp = ((boolsPack2 >> 10 & 1u) != 0u);
            return ((boolsPack2 >> 10 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 10)) | (System.Convert.ToUInt32(value) << 10));
            _pvp = value;
        }
    }    

    public bool _serverInitiallyFull;
    /// <summary>
    /// Bit 11 of boolsPack2 (value 2048).
    /// </summary>
    public bool serverInitiallyFull
    {
        get
        {
            _serverInitiallyFull = ((boolsPack2 >> 11 & 1u) != 0u);
            return ((boolsPack2 >> 11 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 11)) | (System.Convert.ToUInt32(value) << 11));
            _serverInitiallyFull = value;
        }
    }    

    public bool _notReadyToEnterLevel;
    /// <summary>
    /// Bit 12 of boolsPack2 (value 4096).
    /// </summary>
    public bool notReadyToEnterLevel
    {
        get
        {
            _notReadyToEnterLevel = ((boolsPack2 >> 12 & 1u) != 0u);
            return ((boolsPack2 >> 12 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 12)) | (System.Convert.ToUInt32(value) << 12));
            _notReadyToEnterLevel = value;
        }
    }    

    public bool _finishedLevel;
    /// <summary>
    /// Bit 13 of boolsPack2 (value 8192).
    /// </summary>
    public bool finishedLevel
    {
        get
        {
            _finishedLevel = ((boolsPack2 >> 13 & 1u) != 0u);
            return ((boolsPack2 >> 13 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 13)) | (System.Convert.ToUInt32(value) << 13));
            _finishedLevel = value;
        }
    }    

    public bool _hostPlayer;
    /// <summary>
    /// Bit 14 of boolsPack2 (value 16384).
    /// </summary>
    public bool hostPlayer
    {
        get
        {
            _hostPlayer = ((boolsPack2 >> 14 & 1u) != 0u);
            return ((boolsPack2 >> 14 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 14)) | (System.Convert.ToUInt32(value) << 14));
            _hostPlayer = value;
        }
    }    

    public bool _combatInGunRange;
    /// <summary>
    /// Bit 15 of boolsPack2 (value 32768).
    /// </summary>
    public bool combatInGunRange
    {
        get
        {
            _combatInGunRange = ((boolsPack2 >> 15 & 1u) != 0u);
            return ((boolsPack2 >> 15 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 15)) | (System.Convert.ToUInt32(value) << 15));
            _combatInGunRange = value;
        }
    }    

    public bool _combatCanSee;
    /// <summary>
    /// Bit 16 of boolsPack2.
    /// </summary>
    public bool combatCanSee
    {
        get
        {
            _combatCanSee = ((boolsPack2 >> 16 & 1u) != 0u);
            return ((boolsPack2 >> 16 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 16)) | (System.Convert.ToUInt32(value) << 16));
            _combatCanSee = value;
        }
    }    

    public bool _combatTookDrugs;
    /// <summary>
    /// Bit 17 of boolsPack2.
    /// </summary>
    public bool combatTookDrugs
    {
        get
        {
            _combatTookDrugs = ((boolsPack2 >> 17 & 1u) != 0u);
            return ((boolsPack2 >> 17 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 17)) | (System.Convert.ToUInt32(value) << 17));
            _combatTookDrugs = value;
        }
    }    

    public bool _secretWerewolf;
    /// <summary>
    /// Bit 18 of boolsPack2.
    /// </summary>
    public bool secretWerewolf
    {
        get
        {
            _secretWerewolf = ((boolsPack2 >> 18 & 1u) != 0u);
            return ((boolsPack2 >> 18 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 18)) | (System.Convert.ToUInt32(value) << 18));
            _secretWerewolf = value;
        }
    }    

    public bool _assassinTarget;
    /// <summary>
    /// Bit 19 of boolsPack2; it is separate from assassinTargetExtra's bit 5.
    /// </summary>
    public bool assassinTarget
    {
        get
        {
            _assassinTarget = ((boolsPack2 >> 19 & 1u) != 0u);
            return ((boolsPack2 >> 19 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 19)) | (System.Convert.ToUInt32(value) << 19));
            _assassinTarget = value;
        }
    }    

    public bool _ghost;
    /// <summary>
    /// Bit 20 of boolsPack2.
    /// </summary>
    public bool ghost
    {
        get
        {
            _ghost = ((boolsPack2 >> 20 & 1u) != 0u);
            return ((boolsPack2 >> 20 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 20)) | (System.Convert.ToUInt32(value) << 20));
            _ghost = value;
        }
    }    

    public bool _offeredDrink;
    /// <summary>
    /// Bit 21 of boolsPack2.
    /// </summary>
    public bool offeredDrink
    {
        get
        {
            _offeredDrink = ((boolsPack2 >> 21 & 1u) != 0u);
            return ((boolsPack2 >> 21 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 21)) | (System.Convert.ToUInt32(value) << 21));
            _offeredDrink = value;
        }
    }    

    public bool _defaultSwimming;
    /// <summary>
    /// Bit 22 of boolsPack2.
    /// </summary>
    public bool defaultSwimming
    {
        get
        {
            _defaultSwimming = ((boolsPack2 >> 22 & 1u) != 0u);
            return ((boolsPack2 >> 22 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 22)) | (System.Convert.ToUInt32(value) << 22));
            _defaultSwimming = value;
        }
    }    

    public bool _networkTransformOff;
    /// <summary>
    /// Bit 23 of boolsPack2.
    /// </summary>
    public bool networkTransformOff
    {
        get
        {
            _networkTransformOff = ((boolsPack2 >> 23 & 1u) != 0u);
            return ((boolsPack2 >> 23 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 23)) | (System.Convert.ToUInt32(value) << 23));
            _networkTransformOff = value;
        }
    }    

    public bool _secretShapeShifter;
    /// <summary>
    /// Bit 24 of boolsPack2.
    /// </summary>
    public bool secretShapeShifter
    {
        get
        {
            _secretShapeShifter = ((boolsPack2 >> 24 & 1u) != 0u);
            return ((boolsPack2 >> 24 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 24)) | (System.Convert.ToUInt32(value) << 24));
            _secretShapeShifter = value;
        }
    }    

    public bool _explosiveStimulatorRunning;
    /// <summary>
    /// Bit 25 of boolsPack2.
    /// </summary>
    public bool explosiveStimulatorRunning
    {
        get
        {
            explosiveStimulatorRunning = ((boolsPack2 >> 25 & 1u) != 0u);
            return ((boolsPack2 >> 25 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 25)) | (System.Convert.ToUInt32(value) << 25));
            _explosiveStimulatorRunning = value;
        }
    }    

    public bool _emptyInventoryPickpocket;
    /// <summary>
    /// Bit 26 of boolsPack2.
    /// </summary>
    public bool emptyInventoryPickpocket
    {
        get
        {
            emptyInventoryPickpocket = ((boolsPack2 >> 26 & 1u) != 0u);
            return ((boolsPack2 >> 26 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 26)) | (System.Convert.ToUInt32(value) << 26));
            _emptyInventoryPickpocket = value;
        }
    }    

    public bool _shookDown;
    /// <summary>
    /// Bit 27 of boolsPack2.
    /// </summary>
    public bool shookDown
    {
        get
        {
            shookDown = ((boolsPack2 >> 27 & 1u) != 0u);
            return ((boolsPack2 >> 27 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 27)) | (System.Convert.ToUInt32(value) << 27));
            _shookDown = value;
        }
    }    

    public bool _bodyGuarded;
    /// <summary>
    /// Bit 28 of boolsPack2.
    /// </summary>
    public bool bodyGuarded
    {
        get
        {
            bodyGuarded = ((boolsPack2 >> 28 & 1u) != 0u);
            return ((boolsPack2 >> 28 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 28)) | (System.Convert.ToUInt32(value) << 28));
            _bodyGuarded = value;
        }
    }    

    public bool _hasCourierPackage;
    /// <summary>
    /// Bit 29 of boolsPack2.
    /// </summary>
    public bool hasCourierPackage
    {
        get
        {
            hasCourierPackage = ((boolsPack2 >> 29 & 1u) != 0u);
            return ((boolsPack2 >> 29 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 29)) | (System.Convert.ToUInt32(value) << 29));
            _hasCourierPackage = value;
        }
    }    

    public bool _previouslyHadCourierPackage;
    /// <summary>
    /// Bit 30 of boolsPack2.
    /// </summary>
    public bool previouslyHadCourierPackage
    {
        get
        {
            previouslyHadCourierPackage = ((boolsPack2 >> 30 & 1u) != 0u);
            return ((boolsPack2 >> 30 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 30)) | (System.Convert.ToUInt32(value) << 30));
            _previouslyHadCourierPackage = value;
        }
    }    

    public bool _guardTarget;
    /// <summary>
    /// Bit 31 of boolsPack2, its top bit; with this property all 32 bits of boolsPack2 are
    /// assigned.
    /// </summary>
    public bool guardTarget
    {
        get
        {
            guardTarget = ((boolsPack2 >> 31 & 1u) != 0u);
            return ((boolsPack2 >> 31 & 1u) != 0u);
        }

        set
        {
            NetworkboolsPack2 = System.Convert.ToUInt32((boolsPack2 & ~(1u << 31)) | (System.Convert.ToUInt32(value) << 31));
            _guardTarget = value;
        }
    }    

    public int _sittingDir;
    /// <summary>
    /// Byte 0 (bits 0–7) of intsPack, the first of its eight one-byte slots. The setter shares
    /// questNum's rule: values must stay within 0–255.
    /// </summary>
    public int sittingDir
    {
        get
        {
            _sittingDir = (int)(intsPack >> 0 & 255u);
            return (int)(intsPack >> 0 & 255u);
        }

        set
        {
            NetworkintsPack = (intsPack & ~((ulong)(255u) << 0)) | ((ulong)value << 0);
            _sittingDir = value;
        }
    }    

    public int _healthMax;
    /// <summary>
    /// Byte 1 (bits 8–15) of intsPack, so healthMax is limited to 255.
    /// </summary>
    public int healthMax
    {
        get
        {
            _healthMax = (int)(intsPack >> 8 & 255u);
            return (int)(intsPack >> 8 & 255u);
        }

        set
        {
            NetworkintsPack = (intsPack & ~((ulong)(255u) << 8)) | ((ulong)value << 8);
            _healthMax = value;
        }
    }    

    public int _continues;
    /// <summary>
    /// Byte 2 (bits 16–23) of intsPack.
    /// </summary>
    public int continues
    {
        get
        {
            _continues = (int)(intsPack >> 16 & 255u);
            return (int)(intsPack >> 16 & 255u);
        }

        set
        {
            NetworkintsPack = (intsPack & ~((ulong)(255u) << 16)) | ((ulong)value << 16);
            _continues = value;
        }
    }    

    public int _syncAngle;
    /// <summary>
    /// Byte 3 (bits 24–31) of intsPack; any angle stored here has to fit 0–255.
    /// </summary>
    public int syncAngle
    {
        get
        {
            _syncAngle = (int)(intsPack >> 24 & 255u);
            return (int)(intsPack >> 24 & 255u);
        }

        set
        {
            NetworkintsPack = (intsPack & ~((ulong)(255u) << 24)) | ((ulong)value << 24);
            _syncAngle = value;
        }
    }    

    public int _mostRecentGoalByte;
    /// <summary>
    /// Byte 4 (bits 32–39) of intsPack. The mask is cast to ulong before shifting because a 32-bit
    /// shift by 32 would wrap to a shift of 0 and clear the wrong byte.
    /// </summary>
    public int mostRecentGoalByte
    {
        get
        {
            _mostRecentGoalByte = (int)(intsPack >> 32 & 255u);
            return (int)(intsPack >> 32 & 255u);
        }

        set
        {
            NetworkintsPack = (intsPack & ~((ulong)(255u) << 32)) | ((ulong)value << 32);
            _mostRecentGoalByte = value;
        }
    }    

    public int _playerColor;
    /// <summary>
    /// Byte 5 (bits 40–47) of intsPack; a colour of 3 contributes 3 × 2^40 to the packed value.
    /// </summary>
    public int playerColor
    {
        get
        {
            _playerColor = (int)(intsPack >> 40 & 255u);
            return (int)(intsPack >> 40 & 255u);
        }

        set
        {
            NetworkintsPack = (intsPack & ~((ulong)(255u) << 40)) | ((ulong)value << 40);
            _playerColor = value;
        }
    }    

    public int _clockTime;
    /// <summary>
    /// Byte 6 (bits 48–55) of intsPack.
    /// </summary>
    public int clockTime
    {
        get
        {
            _clockTime = (int)(intsPack >> 48 & 255u);
            return (int)(intsPack >> 48 & 255u);
        }

        set
        {
            NetworkintsPack = (intsPack & ~((ulong)(255u) << 48)) | ((ulong)value << 48);
            _clockTime = value;
        }
    }    

    public int _defaultGoalCode;
    /// <summary>
    /// Byte 7 (bits 56–63), the top byte of intsPack.
    /// </summary>
    public int defaultGoalCode
    {
        get
        {
            _defaultGoalCode = (int)(intsPack >> 56 & 255u);
            return (int)(intsPack >> 56 & 255u);
        }

        set
        {
            NetworkintsPack = (intsPack & ~((ulong)(255u) << 56)) | ((ulong)value << 56);
            _defaultGoalCode = value;
        }
    }    

    public int _relPlayer2;
    /// <summary>
    /// Byte 0 of intsPack2.
    /// </summary>
    public int relPlayer2
    {
        get
        {
            _relPlayer2 = (int)(intsPack2 >> 0 & 255u);
            return (int)(intsPack2 >> 0 & 255u);
        }

        set
        {
            NetworkintsPack2 = (intsPack2 & ~((ulong)(255u) << 0)) | ((ulong)value << 0);
            _relPlayer2 = value;
        }
    }    

    public int _relPlayer3;
    /// <summary>
    /// Byte 1 (bits 8–15) of intsPack2.
    /// </summary>
    public int relPlayer3
    {
        get
        {
            _relPlayer3 = (int)(intsPack2 >> 8 & 255u);
            return (int)(intsPack2 >> 8 & 255u);
        }

        set
        {
            NetworkintsPack2 = (intsPack2 & ~((ulong)(255u) << 8)) | ((ulong)value << 8);
            _relPlayer3 = value;
        }
    }    

    public int _relPlayer4;
    /// <summary>
    /// Byte 2 (bits 16–23) of intsPack2.
    /// </summary>
    public int relPlayer4
    {
        get
        {
            _relPlayer4 = (int)(intsPack2 >> 16 & 255u);
            return (int)(intsPack2 >> 16 & 255u);
        }

        set
        {
            NetworkintsPack2 = (intsPack2 & ~((ulong)(255u) << 16)) | ((ulong)value << 16);
            _relPlayer4 = value;
        }
    }    

    public int _levelTheme;
    /// <summary>
    /// Byte 3 (bits 24–31) of intsPack2.
    /// </summary>
    public int levelTheme
    {
        get
        {
            _levelTheme = (int)(intsPack2 >> 24 & 255u);
            return (int)(intsPack2 >> 24 & 255u);
        }

        set
        {
            NetworkintsPack2 = (intsPack2 & ~((ulong)(255u) << 24)) | ((ulong)value << 24);
            _levelTheme = value;
        }
    }    

    public int _bigQuestObjectCountTotal;
    /// <summary>
    /// Byte 4 (bits 32–39) of intsPack2, so the total is capped at 255.
    /// </summary>
    public int bigQuestObjectCountTotal
    {
        get
        {
            _bigQuestObjectCountTotal = (int)(intsPack2 >> 32 & 255u);
            return (int)(intsPack2 >> 32 & 255u);
        }

        set
        {
            NetworkintsPack2 = (intsPack2 & ~((ulong)(255u) << 32)) | ((ulong)value << 32);
            _bigQuestObjectCountTotal = value;
        }
    }    

    public int _endingCrowdAgent;
    /// <summary>
    /// Byte 5 (bits 40–47) of intsPack2.
    /// </summary>
    public int endingCrowdAgent
    {
        get
        {
            _endingCrowdAgent = (int)(intsPack2 >> 40 & 255u);
            return (int)(intsPack2 >> 40 & 255u);
        }

        set
        {
            NetworkintsPack2 = (intsPack2 & ~((ulong)(255u) << 40)) | ((ulong)value << 40);
            _endingCrowdAgent = value;
        }
    }    

    public int _clientDifficulty;
    /// <summary>
    /// Byte 6 (bits 48–55) of intsPack2.
    /// </summary>
    public int clientDifficulty
    {
        get
        {
            _clientDifficulty = (int)(intsPack2 >> 48 & 255u);
            return (int)(intsPack2 >> 48 & 255u);
        }

        set
        {
            NetworkintsPack2 = (intsPack2 & ~((ulong)(255u) << 48)) | ((ulong)value << 48);
            _clientDifficulty = value;
        }
    }    

    public int _curLevel;
    /// <summary>
    /// Byte 7 (bits 56–63) of intsPack2, so a level number above 255 cannot be stored.
    /// </summary>
    public int curLevel
    {
        get
        {
            _curLevel = (int)(intsPack2 >> 56 & 255u);
            return (int)(intsPack2 >> 56 & 255u);
        }

        set
        {
            NetworkintsPack2 = (intsPack2 & ~((ulong)(255u) << 56)) | ((ulong)value << 56);
            _curLevel = value;
        }
    }    

    public int _curLevelEndless;
    /// <summary>
    /// Byte 0 of intsPack3.
    /// </summary>
    public int curLevelEndless
    {
        get
        {
            _curLevelEndless = (int)(intsPack3 >> 0 & 255u);
            return (int)(intsPack3 >> 0 & 255u);
        }

        set
        {
            NetworkintsPack3 = (intsPack3 & ~((ulong)(255u) << 0)) | ((ulong)value << 0);
            _curLevelEndless = value;
        }
    }    

    public int _modProtectsProperty;
    /// <summary>
    /// Byte 1 (bits 8–15) of intsPack3.
    /// </summary>
    public int modProtectsProperty
    {
        get
        {
            _modProtectsProperty = (int)(intsPack3 >> 8 & 255u);
            return (int)(intsPack3 >> 8 & 255u);
        }

        set
        {
            NetworkintsPack3 = (intsPack3 & ~((ulong)(255u) << 8)) | ((ulong)value << 8);
            _modProtectsProperty = value;
        }
    }    

    public int _influenceAngle;
    /// <summary>
    /// Byte 2 (bits 16–23) of intsPack3; the angle must fit 0–255.
    /// </summary>
    public int influenceAngle
    {
        get
        {
            _influenceAngle = (int)(intsPack3 >> 16 & 255u);
            return (int)(intsPack3 >> 16 & 255u);
        }

        set
        {
            NetworkintsPack3 = (intsPack3 & ~((ulong)(255u) << 16)) | ((ulong)value << 16);
            _influenceAngle = value;
        }
    }    

    public int _skinColor;
    /// <summary>
    /// Byte 3 (bits 24–31) of intsPack3; the 0–33 codes from convertColorToInt fit in this byte.
    /// </summary>
    public int skinColor
    {
        get
        {
            _skinColor = (int)(intsPack3 >> 24 & 255u);
            return (int)(intsPack3 >> 24 & 255u);
        }

        set
        {
            NetworkintsPack3 = (intsPack3 & ~((ulong)(255u) << 24)) | ((ulong)value << 24);
            _skinColor = value;
        }
    }    

    public int _hairColor;
    /// <summary>
    /// Byte 4 (bits 32–39) of intsPack3.
    /// </summary>
    public int hairColor
    {
        get
        {
            _hairColor = (int)(intsPack3 >> 32 & 255u);
            return (int)(intsPack3 >> 32 & 255u);
        }

        set
        {
            NetworkintsPack3 = (intsPack3 & ~((ulong)(255u) << 32)) | ((ulong)value << 32);
            _hairColor = value;
        }
    }    

    public int _facialHairType;
    /// <summary>
    /// Byte 5 (bits 40–47) of intsPack3; the 0–4 codes from convertFacialHairTypeToInt fit here.
    /// </summary>
    public int facialHairType
    {
        get
        {
            _facialHairType = (int)(intsPack3 >> 40 & 255u);
            return (int)(intsPack3 >> 40 & 255u);
        }

        set
        {
            NetworkintsPack3 = (intsPack3 & ~((ulong)(255u) << 40)) | ((ulong)value << 40);
            _facialHairType = value;
        }
    }    

    public int _hairType;
    /// <summary>
    /// Byte 6 (bits 48–55) of intsPack3; the 0–36 codes from convertHairTypeToInt fit here.
    /// </summary>
    public int hairType
    {
        get
        {
            _hairType = (int)(intsPack3 >> 48 & 255u);
            return (int)(intsPack3 >> 48 & 255u);
        }

        set
        {
            NetworkintsPack3 = (intsPack3 & ~((ulong)(255u) << 48)) | ((ulong)value << 48);
            _hairType = value;
        }
    }    

    public int _questStatus1;
    /// <summary>
    /// Byte 7 (bits 56–63) of intsPack3; the three other quest statuses continue in intsPack4.
    /// </summary>
    public int questStatus1
    {
        get
        {
            _questStatus1 = (int)(intsPack3 >> 56 & 255u);
            return (int)(intsPack3 >> 56 & 255u);
        }

        set
        {
            NetworkintsPack3 = (intsPack3 & ~((ulong)(255u) << 56)) | ((ulong)value << 56);
            _questStatus1 = value;
        }
    }    

    public int _questStatus2;
    /// <summary>
    /// Byte 0 of intsPack4.
    /// </summary>
    public int questStatus2
    {
        get
        {
            _questStatus2 = (int)(intsPack4 >> 0 & 255u);
            return (int)(intsPack4 >> 0 & 255u);
        }

        set
        {
            NetworkintsPack4 = (intsPack4 & ~((ulong)(255u) << 0)) | ((ulong)value << 0);
            _questStatus2 = value;
        }
    }    

    public int _questStatus3;
    /// <summary>
    /// Byte 1 (bits 8–15) of intsPack4.
    /// </summary>
    public int questStatus3
    {
        get
        {
            _questStatus3 = (int)(intsPack4 >> 8 & 255u);
            return (int)(intsPack4 >> 8 & 255u);
        }

        set
        {
            NetworkintsPack4 = (intsPack4 & ~((ulong)(255u) << 8)) | ((ulong)value << 8);
            _questStatus3 = value;
        }
    }    

    public int _questStatus4;
    /// <summary>
    /// Byte 2 (bits 16–23) of intsPack4.
    /// </summary>
    public int questStatus4
    {
        get
        {
            _questStatus4 = (int)(intsPack4 >> 16 & 255u);
            return (int)(intsPack4 >> 16 & 255u);
        }

        set
        {
            NetworkintsPack4 = (intsPack4 & ~((ulong)(255u) << 16)) | ((ulong)value << 16);
            _questStatus4 = value;
        }
    }    

    public int _bodyColor;
    /// <summary>
    /// Byte 3 (bits 24–31) of intsPack4.
    /// </summary>
    public int bodyColor
    {
        get
        {
            _bodyColor = (int)(intsPack4 >> 24 & 255u);
            return (int)(intsPack4 >> 24 & 255u);
        }

        set
        {
            NetworkintsPack4 = (intsPack4 & ~((ulong)(255u) << 24)) | ((ulong)value << 24);
            _bodyColor = value;
        }
    }    

    public int _legsColor;
    /// <summary>
    /// Byte 4 (bits 32–39) of intsPack4.
    /// </summary>
    public int legsColor
    {
        get
        {
            _legsColor = (int)(intsPack4 >> 32 & 255u);
            return (int)(intsPack4 >> 32 & 255u);
        }

        set
        {
            NetworkintsPack4 = (intsPack4 & ~((ulong)(255u) << 32)) | ((ulong)value << 32);
            _legsColor = value;
        }
    }    

    public int _eyesColor;
    /// <summary>
    /// Byte 5 (bits 40–47) of intsPack4.
    /// </summary>
    public int eyesColor
    {
        get
        {
            _eyesColor = (int)(intsPack4 >> 40 & 255u);
            return (int)(intsPack4 >> 40 & 255u);
        }

        set
        {
            NetworkintsPack4 = (intsPack4 & ~((ulong)(255u) << 40)) | ((ulong)value << 40);
            _eyesColor = value;
        }
    }    

    public int _eyesType;
    /// <summary>
    /// Byte 6 (bits 48–55) of intsPack4; the 0–6 codes from convertEyesTypeToInt fit here.
    /// </summary>
    public int eyesType
    {
        get
        {
            _eyesType = (int)(intsPack4 >> 48 & 255u);
            return (int)(intsPack4 >> 48 & 255u);
        }

        set
        {
            NetworkintsPack4 = (intsPack4 & ~((ulong)(255u) << 48)) | ((ulong)value << 48);
            _eyesType = value;
        }
    }    

    public int _mayorTurnover;
    /// <summary>
    /// Byte 7 (bits 56–63) of intsPack4; the 0–11 codes from convertMayorTurnoverToInt fit here.
    /// </summary>
    public int mayorTurnover
    {
        get
        {
            _mayorTurnover = (int)(intsPack4 >> 56 & 255u);
            return (int)(intsPack4 >> 56 & 255u);
        }

        set
        {
            NetworkintsPack4 = (intsPack4 & ~((ulong)(255u) << 56)) | ((ulong)value << 56);
            _mayorTurnover = value;
        }
    }    

    public int _securityTargets;
    /// <summary>
    /// Byte 4 (bits 32–39) of intsPack5; bytes 0–3 belong to questNum, startingChunk,
    /// startingSector and hazardDamage.
    /// </summary>
    public int securityTargets
    {
        get
        {
            _securityTargets = (int)(intsPack5 >> 32 & 255u);
            return (int)(intsPack5 >> 32 & 255u);
        }

        set
        {
            NetworkintsPack5 = (intsPack5 & ~((ulong)(255u) << 32)) | ((ulong)value << 32);
            _securityTargets = value;
        }
    }    

    public int _securityType;
    /// <summary>
    /// Byte 5 (bits 40–47) of intsPack5.
    /// </summary>
    public int securityType
    {
        get
        {
            _securityType = (int)(intsPack5 >> 40 & 255u);
            return (int)(intsPack5 >> 40 & 255u);
        }

        set
        {
            NetworkintsPack5 = (intsPack5 & ~((ulong)(255u) << 40)) | ((ulong)value << 40);
            _securityType = value;
        }
    }    

    public int _levelType;
    /// <summary>
    /// Byte 6 (bits 48–55) of intsPack5.
    /// </summary>
    public int levelType
    {
        get
        {
            _levelType = (int)(intsPack5 >> 48 & 255u);
            return (int)(intsPack5 >> 48 & 255u);
        }

        set
        {
            NetworkintsPack5 = (intsPack5 & ~((ulong)(255u) << 48)) | ((ulong)value << 48);
            _levelType = value;
        }
    }    

    public int _levelFeeling;
    /// <summary>
    /// Byte 7 (bits 56–63) of intsPack5.
    /// </summary>
    public int levelFeeling
    {
        get
        {
            _levelFeeling = (int)(intsPack5 >> 56 & 255u);
            return (int)(intsPack5 >> 56 & 255u);
        }

        set
        {
            NetworkintsPack5 = (intsPack5 & ~((ulong)(255u) << 56)) | ((ulong)value << 56);
            _levelFeeling = value;
        }
    }    

    public int _prisoner;
    /// <summary>
    /// Byte 0 of intsPack6.
    /// </summary>
    public int prisoner
    {
        get
        {
            _prisoner = (int)(intsPack6 >> 0 & 255u);
            return (int)(intsPack6 >> 0 & 255u);
        }

        set
        {
            NetworkintsPack6 = (intsPack6 & ~((ulong)(255u) << 0)) | ((ulong)value << 0);
            _prisoner = value;
        }
    }    

    public int _combatMeleeOpponentNum;
    /// <summary>
    /// Byte 1 (bits 8–15) of intsPack6.
    /// </summary>
    public int combatMeleeOpponentNum
    {
        get
        {
            _combatMeleeOpponentNum = (int)(intsPack6 >> 8 & 255u);
            return (int)(intsPack6 >> 8 & 255u);
        }

        set
        {
            NetworkintsPack6 = (intsPack6 & ~((ulong)(255u) << 8)) | ((ulong)value << 8);
            _combatMeleeOpponentNum = value;
        }
    }    

    public int _ownerID;
    /// <summary>
    /// Byte 2 (bits 16–23) of intsPack6, so an owner ID above 255 cannot be stored.
    /// </summary>
    public int ownerID
    {
        get
        {
            _ownerID = (int)(intsPack6 >> 16 & 255u);
            return (int)(intsPack6 >> 16 & 255u);
        }

        set
        {
            NetworkintsPack6 = (intsPack6 & ~((ulong)(255u) << 16)) | ((ulong)value << 16);
            _ownerID = value;
        }
    }    

    public int _job;
    /// <summary>
    /// Byte 3 (bits 24–31) of intsPack6.
    /// </summary>
    public int job
    {
        get
        {
            _job = (int)(intsPack6 >> 24 & 255u);
            return (int)(intsPack6 >> 24 & 255u);
        }

        set
        {
            NetworkintsPack6 = (intsPack6 & ~((ulong)(255u) << 24)) | ((ulong)value << 24);
            _job = value;
        }
    }    

    public int _equippedArmorHead;
    /// <summary>
    /// Byte 4 (bits 32–39) of intsPack6; the 0–16 codes from convertArmorHeadToInt fit here.
    /// </summary>
    public int equippedArmorHead
    {
        get
        {
            _equippedArmorHead = (int)(intsPack6 >> 32 & 255u);
            return (int)(intsPack6 >> 32 & 255u);
        }

        set
        {
            NetworkintsPack6 = (intsPack6 & ~((ulong)(255u) << 32)) | ((ulong)value << 32);
            _equippedArmorHead = value;
        }
    }    

    public int _startingHeadPiece;
    /// <summary>
    /// Byte 5 (bits 40–47) of intsPack6.
    /// </summary>
    public int startingHeadPiece
    {
        get
        {
            _startingHeadPiece = (int)(intsPack6 >> 40 & 255u);
            return (int)(intsPack6 >> 40 & 255u);
        }

        set
        {
            NetworkintsPack6 = (intsPack6 & ~((ulong)(255u) << 40)) | ((ulong)value << 40);
            _startingHeadPiece = value;
        }
    }    

    public int _equippedArmor;
    /// <summary>
    /// Byte 6 (bits 48–55) of intsPack6; the 0–6 codes from convertArmorToInt fit here.
    /// </summary>
    public int equippedArmor
    {
        get
        {
            _equippedArmor = (int)(intsPack6 >> 48 & 255u);
            return (int)(intsPack6 >> 48 & 255u);
        }

        set
        {
            NetworkintsPack6 = (intsPack6 & ~((ulong)(255u) << 48)) | ((ulong)value << 48);
            _equippedArmor = value;
        }
    }    

    public int _equippedSpecialAbility;
    /// <summary>
    /// Byte 7 (bits 56–63) of intsPack6; the 0–23 codes from convertSpecialAbilityToInt fit here.
    /// </summary>
    public int equippedSpecialAbility
    {
        get
        {
            _equippedSpecialAbility = (int)(intsPack6 >> 56 & 255u);
            return (int)(intsPack6 >> 56 & 255u);
        }

        set
        {
            NetworkintsPack6 = (intsPack6 & ~((ulong)(255u) << 56)) | ((ulong)value << 56);
            _equippedSpecialAbility = value;
        }
    }
    
    /// <summary>
    /// Per-call message IDs, set once in the static constructor. Each Call method writes one of
    /// them, and the receiving side uses that ID to find the matching Invoke handler.
    /// </summary>
    private static int kCmdCmdTellServerMyIdentity;
    private static int kRpcRpcSetSteamID;
    private static int kTargetRpcTargetVerify;
    private static int kTargetRpcTargetGetOut;
    private static int kTargetRpcTargetCompletedRebuildChangedObjectsOverTime;

    /// <summary>
    /// Runs once before the type is first used. It fixes each remote call's ID and registers its
    /// Invoke handler with NetworkBehaviour, so a message with that ID aimed at an ObjectMultAgent
    /// reaches the right method. The IDs written here and by the Call methods must match on every
    /// peer.
    /// </summary>
    static ObjectMultAgent()
    {
        kCmdCmdTellServerMyIdentity = -332533900;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ObjectMultAgent), kCmdCmdTellServerMyIdentity, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdTellServerMyIdentity));
        kRpcRpcSetSteamID = -1172227339;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultAgent), kRpcRpcSetSteamID, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcSetSteamID));
        kTargetRpcTargetVerify = -91104844;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultAgent), kTargetRpcTargetVerify, new NetworkBehaviour.CmdDelegate(InvokeRpcTargetVerify));
        kTargetRpcTargetGetOut = -520507053;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultAgent), kTargetRpcTargetGetOut, new NetworkBehaviour.CmdDelegate(InvokeRpcTargetGetOut));
        kTargetRpcTargetCompletedRebuildChangedObjectsOverTime = -1020001716;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ObjectMultAgent), kTargetRpcTargetCompletedRebuildChangedObjectsOverTime, new NetworkBehaviour.CmdDelegate(InvokeRpcTargetCompletedRebuildChangedObjectsOverTime));
        NetworkCRC.RegisterBehaviour("ObjectMultAgent", 0);
    }
    
    // no vars to sync
    void UNetVersion()
    {
    }

    /// <summary>
    /// Reads the arguments in the order CallCmdTellServerMyIdentity writes them: string, packed
    /// uint32 cast back to int, string, packed uint64, bool. Changing either side alone would
    /// misread every later field. A negative myNum survives because the uint and int casts undo
    /// each other.
    /// </summary>
    protected static void InvokeCmdCmdTellServerMyIdentity(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTellServerMyIdentity called on client.");
            return;
        }
        ((ObjectMultAgent)obj).CmdTellServerMyIdentity(reader.ReadString(), (int)reader.ReadPackedUInt32(), reader.ReadString(), reader.ReadPackedUInt64(), reader.ReadBoolean());
    }
    
    /// <summary>
    /// When isServer is true, the command runs directly with no serialisation. A remote client
    /// builds the message and sends it on channel 0, and a call with no active client only logs an
    /// error.
    /// </summary>
    public void CallCmdTellServerMyIdentity(string myName, int myNum, string myX, ulong other, bool usingGDK)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdTellServerMyIdentity called on server.");
            return;
        }
        if (isServer)
        {
            CmdTellServerMyIdentity(myName, myNum, myX, other,usingGDK);
            return;
        }
        // The netId written after the call ID tells the server which object's ObjectMultAgent
        // receives the command.
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdTellServerMyIdentity);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myName);
        networkWriter.WritePackedUInt32((uint)myNum);
        networkWriter.Write(myX);
        networkWriter.WritePackedUInt64(other);
        networkWriter.Write(usingGDK);
        SendCommandInternal(networkWriter, 0, "CmdTellServerMyIdentity");
    }

    /// <summary>
    /// Reads a packed uint64 and then a bool, the same order CallRpcSetSteamID writes them.
    /// </summary>
    protected static void InvokeRpcRpcSetSteamID(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSetSteamID called on server.");
            return;
        }
        ((ObjectMultAgent)obj).RpcSetSteamID(reader.ReadPackedUInt64(),reader.ReadBoolean());
    }

    /// <summary>
    /// The message carries no connection, so ClientScene.readyConnection is passed as the target
    /// argument.
    /// </summary>
    protected static void InvokeRpcTargetVerify(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetVerify called on server.");
            return;
        }
        ((ObjectMultAgent)obj).TargetVerify(ClientScene.readyConnection);
    }

    /// <summary>
    /// Reads the single doBan bool written by CallTargetGetOut.
    /// </summary>
    protected static void InvokeRpcTargetGetOut(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetGetOut called on server.");
            return;
        }
        ((ObjectMultAgent)obj).TargetGetOut(ClientScene.readyConnection, reader.ReadBoolean());
    }

    protected static void InvokeRpcTargetCompletedRebuildChangedObjectsOverTime(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("TargetRPC TargetCompletedRebuildChangedObjectsOverTime called on server.");
            return;
        }
        ((ObjectMultAgent)obj).TargetCompletedRebuildChangedObjectsOverTime(ClientScene.readyConnection);
    }
    
    /// <summary>
    /// Server-only; sends the platform ID and flag through SendRPCInternal to the clients observing
    /// this object, keyed by this object's netId.
    /// </summary>
    public void CallRpcSetSteamID(ulong other, bool usingGDK)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetSteamID called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSetSteamID);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt64(other);
        networkWriter.Write(usingGDK);
        SendRPCInternal(networkWriter, 0, "RpcSetSteamID");
    }

    /// <summary>
    /// Refuses a ULocalConnectionToServer target, then sends only to targetConnection with nothing
    /// after the netId, matching InvokeRpcTargetVerify, which reads nothing.
    /// </summary>
    public void CallTargetVerify(NetworkConnection targetConnection)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetVerify called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetVerify called on connection to server");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kTargetRpcTargetVerify);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendTargetRPCInternal(targetConnection, networkWriter, 0, "TargetVerify");
    }

    /// <summary>
    /// Same guards as CallTargetVerify. doBan is the only argument and decides the quit reason on
    /// the client.
    /// </summary>
    public void CallTargetGetOut(NetworkConnection targetConnection, bool doBan)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetGetOut called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetGetOut called on connection to server");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kTargetRpcTargetGetOut);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(doBan);
        SendTargetRPCInternal(targetConnection, networkWriter, 0, "TargetGetOut");
    }

    public void CallTargetCompletedRebuildChangedObjectsOverTime(NetworkConnection targetConnection)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("TargetRPC Function TargetCompletedRebuildChangedObjectsOverTime called on client.");
            return;
        }
        if (targetConnection is ULocalConnectionToServer)
        {
            Debug.LogError("TargetRPC Function TargetCompletedRebuildChangedObjectsOverTime called on connection to server");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kTargetRpcTargetCompletedRebuildChangedObjectsOverTime);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendTargetRPCInternal(targetConnection, networkWriter, 0, "TargetCompletedRebuildChangedObjectsOverTime");
    }

    /// <summary>
    /// Writes nothing of its own: whatever base.OnSerialize writes, and its dirty result, pass
    /// through unchanged, since dirty stays false.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool dirty = false;
        bool dirty1 = base.OnSerialize(writer, forceAll);
        
        return dirty || dirty1;
    }
    
    /// <summary>
    /// Reads only what the base reads, matching OnSerialize, so both sides consume the same bytes.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
    
    /// <summary>
    /// Only forwards to the base; nothing extra is prepared before the client starts.
    /// </summary>
    public override void PreStartClient()
    {
        base.PreStartClient();
    }
}
