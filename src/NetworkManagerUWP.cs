/*
 * Runs multiplayer hosting and joining on top of UNet's NetworkManager. It tunes the connection,
 * keeps a four-slot player table in the NetworkManagerB component, and spawns agents for new
 * connections through a chain of coroutines. Dropped connections get a grace wait before their
 * slot is freed, and matches are advertised through UNet matchmaking, steamGog lobbies or
 * consoleFunctions. RealAwake must run first: it sets gc and nmB, fills the slot lists and
 * registers the single static instance. Every coroutine started here is recorded in
 * myCoroutineList and myCoroutineNames so that StartNewLevel can stop them all at once.
 */
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;
using UnityEngine.Networking.Types;

public class NetworkManagerUWP : NetworkManager
{
	/// <summary>
	/// Host-side connection hook; it only adds a log line to the base behaviour.
	/// </summary>
	public override void OnServerConnect(NetworkConnection conn)
	{
		base.OnServerConnect(conn);
		Debug.Log("*** SERVER CONNECTED ***");
	}

	/// <summary>
	/// Client-side connect hook: after the base handling it marks the facilitator check as done and
	/// starts the CheckIfClientConnected monitor, recording it so StartNewLevel can stop it.
	/// </summary>
	public override void OnClientConnect(NetworkConnection conn)
	{
		base.OnClientConnect(conn);
		Debug.Log("ONCLIENTCONNECT " + conn);
		this.nmB.checkedFacilitator = true;
		Coroutine item = base.StartCoroutine(this.CheckIfClientConnected());
		this.myCoroutineList.Add(item);
		this.myCoroutineNames.Add("CheckIfClientConnected1");
	}

	/// <summary>
	/// Must be called before any other method here, because everything else reads gc and nmB as set
	/// at its start. A second instance, or an instance created outside multiplayer mode once a game
	/// is under way, destroys its own GameObject instead of taking over.
	/// </summary>
	public void RealAwake()
	{
		this.gc = GameObject.Find("GameController").GetComponent<GameController>();
		this.nmB = base.GetComponent<NetworkManagerB>();
		// Connection tuning is applied before any host or client starts: at most 256 queued
		// outgoing messages, drop threshold 20, packets of 1400 bytes.
		base.connectionConfig.MaxSentMessageQueueSize = 256;
		base.connectionConfig.NetworkDropThreshold = 20;
		base.connectionConfig.PacketSize = 1400;
		this.currentCreatedMatchInfo = null;
		this.gc.sessionDataBig.usingSteam = true;
		// Steam lobbies are used only on plain desktop builds; any free, demo, debug, console,
		// UWP, fake-UWP or GDK flag turns them off.
		if (this.gc.freeVersion || this.gc.demoMode || this.gc.debugMode || this.gc.consoleVersion || this.gc.usingUWP || this.gc.usingUWPFake || this.gc.usingGDK)
		{
			this.gc.sessionDataBig.usingSteam = false;
		}
		if (this.gc.sessionDataBig.usingSteam && !this.gc.usingUWP && !this.gc.usingGDK && this.gc.steamGog.Initialized())
		{
			if (this.gc.usingGog)
			{
				Debug.Log("Galaxy Initialized");
			}
			else
			{
				Debug.Log("Steam Initialized");
			}
		}
		this.nmB.usingNATTraversal = true;
		if (!this.nmB.usingNATTraversal && !this.gc.consoleVersion && this.matchMaker == null && !this.gc.debugMode)
		{
			this.matchMaker = base.gameObject.AddComponent<NetworkMatch>();
		}
		bool flag = false;
		Debug.Log("NetworkManager: Awake (First)");
		if (!this.gc.debugMode && !this.gc.usingUWP && !this.gc.usingGDK && !this.gc.usingUNetMatchmaking)
		{
			base.GetComponent<NetworkManagerHUD>().showGUI = false;
		}
		// Outside multiplayer mode, a manager that arrives after session data exists, in debug
		// mode, or after the game started is redundant. Object.Destroy only takes effect at the
		// end of the frame, so flag is what stops the rest of setup from running on it.
		if (!this.gc.multiplayerMode)
		{
			if (this.gc.sessionData.gotData || this.gc.debugMode || this.gc.sessionDataBig.startedGame)
			{
				Debug.Log("NetworkManager Destroy");
				flag = true;
				Object.Destroy(base.gameObject);
			}
		}
		// The first instance becomes the static singleton and builds the slot table. Slot i holds
		// the player whose color is i + 1, so slot 0 is always the host.
		if (NetworkManagerUWP.networkManagerUWP == null)
		{
			Debug.Log("NetworkManagerUWP Awake (Second)");
			NetworkManagerUWP.networkManagerUWP = this;
			this.gc.networkManagerUWP = this;
			this.nmB.colorsAvailable.Clear();
			this.nmB.agentListSolid.Clear();
			this.nmB.verifiedList.Clear();
			// Each parallel list gets four entries appended, one per slot: color free, no
			// connection, no agent, unverified, controller id -1, ping timer -1, and no next
			// character.
			for (int i = 0; i < 4; i++)
			{
				this.nmB.colorsAvailable.Add(true);
				this.nmB.networkConnectionList.Add(null);
				this.nmB.agentListSolid.Add(null);
				this.nmB.verifiedList.Add(false);
				this.nmB.playerControllerIDList.Add(-1);
				this.nmB.timeSinceLastPing.Add(-1f);
				this.nmB.nextCharacter.Add("");
				this.nmB.currentCharacter.Add("");
				this.nmB.nextCharacterSuperSpecial.Add(false);
			}
			this.nmB.nextCharacter[0] = "";
			this.nmB.currentCharacter[0] = "";
			this.nmB.nextCharacterSuperSpecial[0] = false;
		}
		else if (NetworkManagerUWP.networkManagerUWP != this)
		{
			Debug.Log("NetworkManager Destroy");
			flag = true;
			Object.Destroy(base.gameObject);
		}
		this.awoken = true;
		if (!flag)
		{
			// Console builds hand multiplayer setup to consoleFunctions and return here, so
			// lobbyIDS is created only on the Steam path.
			if (this.gc.consoleVersion)
			{
				this.gc.consoleFunctions.InitializeMultiplayer();
				return;
			}
			if (this.gc.sessionDataBig.usingSteam)
			{
				this.lobbyIDS = new List<ulong>();
			}
		}
	}

	/// <summary>
	/// Runs for as long as this component lives and watches a non-host client's connection.
	/// Reconnecting resets the timer. Once a connection is lost the timer runs and, past 10 seconds
	/// still disconnected, MyClientDisconnect is called. A client that has never connected keeps
	/// the timer at zero, so it is never timed out here.
	/// </summary>
	public System.Collections.IEnumerator CheckIfClientConnected()
	{
		bool previousConnected = false;
		float myTimer = 0f;
		while (true)
		{
			if (!this.gc.serverPlayer && this.client != null)
			{
				if (this.client.isConnected && !previousConnected)
				{
					Debug.Log("(Check) Client Connected");
					previousConnected = true;
					myTimer = 0f;
				}
				else if (!this.client.isConnected)
				{
					if (myTimer > 10f)
					{
						Debug.Log("(Check) Client Left");
						this.MyClientDisconnect();
					}
					else if (previousConnected)
					{
						// The first frame after losing the connection starts the timer with a
						// small positive value; the branch below keeps it running only while it is
						// above zero.
						Debug.LogError("(Check) Client Disconnected");
						previousConnected = false;
						myTimer += Time.deltaTime;
						// When deltaTime is 0, for example with the time scale at zero, about one
						// 60 fps frame (0.01666 s) is added instead, so the 10 second limit is
						// still reached.
						if (Time.deltaTime == 0f)
						{
							myTimer += 0.01666f;
						}
					}
					else if (myTimer > 0f)
					{
						myTimer += Time.deltaTime;
						if (Time.deltaTime == 0f)
						{
							myTimer += 0.01666f;
						}
					}
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Resets per-level server state before players are added again. playerNum and currentNum
	/// return to 0 so the next OnServerAddPlayer takes the host path, ping timers restart at 0, and
	/// every tracked coroutine is stopped and forgotten.
	/// </summary>
	public void StartNewLevel()
	{
		Debug.Log("NetworkManager: StartNewLevel");
		this.gc = GameController.gameController;
		this.nmB = base.GetComponent<NetworkManagerB>();
		this.playerNum = 0;
		this.currentNum = 0;
		this.nmB.waitingForClientsToExitLevel = false;
		this.nmB.agentList.Clear();
		for (int i = 0; i < this.nmB.timeSinceLastPing.Count; i++)
		{
			this.nmB.timeSinceLastPing[i] = 0f;
		}
		Debug.Log("Coroutines Running: " + this.myCoroutineList.Count + " - " + this.myCoroutineNames.Count);
		// Logging only; the try/catch keeps a mismatch between the two parallel lists from
		// breaking the reset.
		try
		{
			for (int j = 0; j < this.myCoroutineNames.Count; j++)
			{
				if (this.myCoroutineList[j] != null)
				{
					Debug.Log(this.myCoroutineNames[j]);
				}
			}
		}
		catch
		{
			Debug.Log("Couldn't print all Coroutines");
		}
		// Each stop is wrapped on its own so one failing entry does not leave the remaining
		// coroutines running.
		for (int k = 0; k < this.myCoroutineList.Count; k++)
		{
			try
			{
				base.StopCoroutine(this.myCoroutineList[k]);
			}
			catch
			{
			}
		}
		this.myCoroutineList.Clear();
		this.myCoroutineNames.Clear();
		this.nmB.disconnectingIDs.Clear();
		this.nmB.dontDisconnectIDs.Clear();
	}

	/// <summary>
	/// Re-adds the connection of every slot, null entries included, as a new level starts.
	/// </summary>
	public void AddPlayersNewLevel()
	{
		for (int i = 0; i < this.nmB.networkConnectionList.Count; i++)
		{
			NetworkConnection networkConnection = this.nmB.networkConnectionList[i];
			// Both flags are set again on each pass because OnServerAddPlayer clears
			// dontNeedVerification; addingPlayersNewLevel is cleared only by the host branch of
			// OnServerAddPlayer3.
			this.addingPlayersNewLevel = true;
			this.dontNeedVerification = true;
			this.OnServerAddPlayer(networkConnection, 0);
		}
	}

	/// <summary>
	/// Entry point for adding a player on the server. dontNeedVerification is a one-shot flag: it
	/// is read into verifyPlayer and cleared here, so it affects only this call.
	/// </summary>
	public override void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
	{
		Debug.Log(string.Concat(new object[]
		{
			"OnServerAddPlayer: ",
			conn,
			" - ",
			playerControllerId
		}));
		bool verifyPlayer = true;
		if (this.dontNeedVerification)
		{
			verifyPlayer = false;
		}
		this.dontNeedVerification = false;
		this.gc = GameController.gameController;
		Coroutine coroutine = null;
		// The first add while the menu is starting the game goes through OnServerAddPlayer2, which
		// waits on nmB.canAddPlayer. Every other add starts OnServerAddPlayer3 straight away.
		if (this.playerNum == 0 && this.gc.menuGUI.startingGame)
		{
			coroutine = base.StartCoroutine(this.OnServerAddPlayer2(conn, playerControllerId, verifyPlayer));
			// StartCoroutine can return null, for example on an inactive object; nothing is
			// recorded then.
			if (coroutine != null)
			{
				this.myCoroutineList.Add(coroutine);
				this.myCoroutineNames.Add("OnServerAddPlayer2");
				return;
			}
		}
		else
		{
			coroutine = base.StartCoroutine(this.OnServerAddPlayer3(conn, playerControllerId, verifyPlayer));
			if (coroutine != null)
			{
				this.myCoroutineList.Add(coroutine);
				this.myCoroutineNames.Add("OnServerAddPlayer3");
			}
		}
	}

	/// <summary>
	/// Holds the add until nmB.canAddPlayer is true, then sets it back to false before continuing.
	/// Each time the flag is raised, only one waiting add passes.
	/// </summary>
	private System.Collections.IEnumerator OnServerAddPlayer2(NetworkConnection conn, short playerControllerId, bool verifyPlayer)
	{
		Debug.Log(string.Concat(new object[]
		{
			"OnServerAddPlayer2: ",
			conn,
			" - ",
			playerControllerId
		}));
		while (!this.nmB.canAddPlayer)
		{
			yield return null;
		}
		this.nmB.canAddPlayer = false;
		this.OnServerAddPlayer2_2(conn, playerControllerId, verifyPlayer);
		yield break;
	}

	/// <summary>
	/// Starts OnServerAddPlayer3 and records it, like the direct path in OnServerAddPlayer.
	/// </summary>
	public void OnServerAddPlayer2_2(NetworkConnection conn, short playerControllerId, bool verifyPlayer)
	{
		Coroutine item = base.StartCoroutine(this.OnServerAddPlayer3(conn, playerControllerId, verifyPlayer));
		this.myCoroutineList.Add(item);
		this.myCoroutineNames.Add("OnServerAddPlayer3");
	}

	/// <summary>
	/// Works out which slot a connection belongs to and spawns or reuses its agent. The host, with
	/// playerNum 0, is set up here. Clients are passed on to WaitUntilLoadComplete, which waits
	/// until the level is loaded.
	/// </summary>
	private System.Collections.IEnumerator OnServerAddPlayer3(NetworkConnection conn, short playerControllerId, bool verifyPlayer)
	{
		Debug.Log(string.Concat(new object[]
		{
			"OnServerAddPlayer3: ",
			conn,
			" - ",
			playerControllerId
		}));
		Debug.Log("ADDED PLAYER");
		Debug.Log(string.Concat(new object[]
		{
			this.playerNum,
			" - ",
			playerControllerId,
			" - ",
			conn
		}));
		Debug.Log("networkConnectionList: - " + this.nmB.networkConnectionList.Count);
		for (int i = 0; i < this.nmB.networkConnectionList.Count; i++)
		{
			Debug.Log("conn: " + this.nmB.networkConnectionList[i]);
		}
		bool foundPreviousConnection = false;
		// playerNum encodes the slot. A connection already at slot 0 keeps 0, so it takes the host
		// path; slot j above 0 becomes j + 2, for example slot 1 gives 3 and slot 3 gives 5. A
		// connection not in the table leaves playerNum at whatever the previous add left.
		for (int j = 0; j < this.nmB.networkConnectionList.Count; j++)
		{
			if (conn == this.nmB.networkConnectionList[j])
			{
				this.playerNum = j;
				if (j != 0)
				{
					this.playerNum = j + 2;
				}
				Debug.Log("PLAYER NUM CHOSEN: " + this.playerNum);
				foundPreviousConnection = true;
				break;
			}
		}
		this.gc.serverPlayer = true;
		this.isServerTest = true;
		// With playerNum still 0, a connection whose hostId is not -1 (the value the host's own
		// local connection carries) would otherwise be treated as the host. The method waits until
		// currentNum shows the host was added, plus one more frame, then looks the connection up
		// again.
		if (this.playerNum == 0 && conn.hostId != -1)
		{
			Debug.LogError("CLIENT JOINED AT THE WRONG TIME");
			while (this.currentNum == 0)
			{
				yield return null;
			}
			yield return null;
			Debug.LogError("FIXING CLIENT");
			foundPreviousConnection = false;
			for (int k = 0; k < this.nmB.networkConnectionList.Count; k++)
			{
				if (conn == this.nmB.networkConnectionList[k])
				{
					this.playerNum = k;
					if (k != 0)
					{
						this.playerNum = k + 2;
					}
					Debug.Log("PLAYER NUM CHOSEN: " + this.playerNum);
					foundPreviousConnection = true;
					break;
				}
			}
		}
		if (this.playerNum == 0)
		{
			bool recycledPlayer = false;
			GameObject player;
			// A host agent left in slot 0 from the previous level is reused: it is moved back to
			// (7, 1), reactivated, rerun through its recycle hooks and turned to face 270°.
			// Otherwise a new one is instantiated from the player prefab at the same place and
			// angle.
			if (this.nmB.agentListSolid[0] != null)
			{
				player = this.nmB.agentListSolid[0].gameObject;
				Agent recycledAgent = player.GetComponent<Agent>();
				recycledPlayer = true;
				recycledAgent.transform.position = new Vector3(7f, 1f, 0f);
				player.SetActive(true);
				recycledAgent.RecycleAwake();
				recycledAgent.RecycleStart();
				recycledAgent.tr.eulerAngles = new Vector3(0f, 0f, 270f);
			}
			else
			{
				player = Object.Instantiate<GameObject>(base.playerPrefab, new Vector3(7f, 1f, 0f), Quaternion.Euler(0f, 0f, 270f));
			}
			this.gc.CreateMultPlayerAgent(player, 1);
			Agent myAgent = player.GetComponent<Agent>();
			myAgent.dirtyObject = true;
			// After the host add playerNum becomes 3, so later adds of connections that are not in
			// the table skip the host branch.
			this.playerNum += 3;
			myAgent.playerColor = 1;
			this.nmB.colorsAvailable[0] = false;
			Debug.Log(string.Concat(new object[]
			{
				"IsPlayer (Host): ",
				myAgent,
				" - ",
				myAgent.isPlayer
			}));
			// The host agent takes the character queued in nmB.nextCharacter[0] and is stored in
			// slot 0 as verified, with color 1 marked as taken.
			myAgent.agentName = this.nmB.nextCharacter[0];
			myAgent.agentRealName = this.gc.nameDB.GetName(myAgent.agentName, "Agent");
			myAgent.canHaveSuperSpecialAbility = this.nmB.nextCharacterSuperSpecial[0];
			myAgent.GetComponent<ObjectMultAgent>().hostPlayer = true;
			this.currentNum++;
			this.nmB.networkConnectionList[0] = conn;
			this.nmB.playerControllerIDList[0] = playerControllerId;
			this.nmB.agentList.Add(myAgent);
			this.nmB.agentListSolid[0] = myAgent;
			this.nmB.verifiedList[0] = true;
			// A fresh object is registered with UNet as the connection's player. A recycled one
			// already is, so it reruns its local-player and host start hooks instead.
			if (!recycledPlayer)
			{
				NetworkServer.AddPlayerForConnection(conn, player, playerControllerId);
			}
			else
			{
				myAgent.objectMultAgent.OnStartLocalPlayer();
				myAgent.objectMultAgent.CallRpcDoOnStartHost();
			}
			// If UNet has not started the new host object as local player yet, registration is
			// retried after one frame plus one second, and again about once a second until it
			// reports started.
			if (!myAgent.startedLocalPlayer && !recycledPlayer)
			{
				if (this.addingPlayersNewLevel)
				{
					this.addingPlayersNewLevel = false;
				}
				else
				{
					Debug.LogError("DIDN'T START LOCALPLAYER PROPERLY 2");
				}
				yield return null;
				yield return new WaitForSeconds(1f);
				while (!myAgent.startedLocalPlayer)
				{
					NetworkServer.AddPlayerForConnection(conn, player, playerControllerId);
					yield return null;
					yield return new WaitForSeconds(1f);
				}
			}
			// Advertises the floor name and up to three mutators in the lobby, writing an empty
			// string for each missing mutator.
			this.gc.findFloorName();
			if (this.gc.sessionDataBig.usingSteam || this.gc.consoleVersion)
			{
				this.SetLobbyData("levelName", this.gc.floorNameNum);
				if (this.gc.challenges.Count > 0)
				{
					this.SetLobbyData("mutator1", this.gc.challenges[0]);
				}
				else
				{
					this.SetLobbyData("mutator1", "");
				}
				if (this.gc.challenges.Count > 1)
				{
					this.SetLobbyData("mutator2", this.gc.challenges[1]);
				}
				else
				{
					this.SetLobbyData("mutator2", "");
				}
				if (this.gc.challenges.Count > 2)
				{
					this.SetLobbyData("mutator3", this.gc.challenges[2]);
				}
				else
				{
					this.SetLobbyData("mutator3", "");
				}
			}
		}
		else if (this.gc.multiplayerMode)
		{
			this.OnServerAddPlayer3_2(conn, playerControllerId, foundPreviousConnection, this.playerNum, verifyPlayer);
		}
		yield break;
	}

	/// <summary>
	/// Starts WaitUntilLoadComplete. The slot number is passed as this.playerNum is read now,
	/// because later adds can change that field.
	/// </summary>
	public void OnServerAddPlayer3_2(NetworkConnection conn, short playerControllerId, bool foundPreviousConnection, int myPlayerNum, bool verifyPlayer)
	{
		Coroutine item = base.StartCoroutine(this.WaitUntilLoadComplete(conn, playerControllerId, foundPreviousConnection, this.playerNum, verifyPlayer));
		this.myCoroutineList.Add(item);
		this.myCoroutineNames.Add("WaitUntilLoadComplete");
	}

	/// <summary>
	/// Finishes adding a client once the host's level and agent are ready. It picks a spawn point,
	/// assigns a slot and color, and spawns the agent hidden. Level parameters are copied onto it
	/// for the client, and it is then registered with UNet or, when its slot already holds an
	/// agent, restarted on the client.
	/// </summary>
	private System.Collections.IEnumerator WaitUntilLoadComplete(NetworkConnection conn, short playerControllerId, bool foundPreviousConnection, int myPlayerNum, bool verifyPlayer)
	{
		Debug.Log(string.Concat(new object[]
		{
			"Network WaitUntilLoadComplete: ",
			conn,
			" - ",
			playerControllerId,
			" - ",
			foundPreviousConnection.ToString(),
			" - ",
			myPlayerNum
		}));
		// Waits until early loading has finished and the host agent exists, and then until that
		// agent has fully started as local player.
		while (!this.gc.loadCompleteEarly || this.gc.playerAgent == null)
		{
			yield return null;
		}
		while (!this.gc.playerAgent.didStartReal || !this.gc.playerAgent.startedLocalPlayer)
		{
			yield return null;
		}
		// Default spawn is (7, 1). In a streaming world it is one unit to the right of the host.
		Vector3 spawnPosition = new Vector3(7f, 1f, 0f);
		if (this.gc.streamingWorld)
		{
			spawnPosition = new Vector3(this.gc.playerAgent.tr.position.x + 1f, this.gc.playerAgent.tr.position.y, 0f);
		}
		if (this.gc.staticChunk == "")
		{
			if (this.gc.levelType == "HomeBase")
			{
				// On the home base level, myPlayerNum 3, 4 and 5 or more get three fixed points
				// close to each other.
				if (myPlayerNum == 3)
				{
					spawnPosition = new Vector3(52.52f, 51.52f, 0f);
				}
				else if (myPlayerNum == 4)
				{
					spawnPosition = new Vector3(51.52f, 52.52f, 0f);
				}
				else if (myPlayerNum >= 5)
				{
					spawnPosition = new Vector3(52.52f, 52.52f, 0f);
				}
			}
			else
			{
				while (!this.gc.startingPoint)
				{
					yield return null;
				}
				// Elsewhere the spawn is 0.8 units right of the starting point per slot and 1.28
				// above it; for example myPlayerNum 4 with a starting point at x 10 gives x 11.6.
				spawnPosition = new Vector3(this.gc.startingPoint.tr.position.x + 0.8f * ((float)myPlayerNum - 2f), this.gc.startingPoint.tr.position.y + 1.28f, 0f);
			}
		}
		// replacedDisconnects and replacementConnections are parallel lists. If this connection
		// was replaced, the replacement is used instead and the pair is dropped, so each
		// replacement is applied once.
		for (int i = 0; i < this.replacedDisconnects.Count; i++)
		{
			if (this.replacedDisconnects[i] == conn)
			{
				Debug.Log(string.Concat(new object[]
				{
					"Replace with Punchthrough in WaitUntilLoadComplete: ",
					conn,
					" - ",
					this.replacementConnections[i]
				}));
				conn = this.replacementConnections[i];
				this.replacedDisconnects.Remove(this.replacedDisconnects[i]);
				this.replacementConnections.Remove(this.replacementConnections[i]);
				break;
			}
		}
		Debug.Log(string.Concat(new object[]
		{
			"Network WaitUntilLoadComplete2: ",
			conn,
			" - ",
			playerControllerId,
			" - ",
			foundPreviousConnection.ToString(),
			" - ",
			myPlayerNum
		}));
		if (conn != null)
		{
			string nextChar = "";
			bool nextCharSuperSpecial = false;
			// A returning connection keeps the character stored for its slot (index myPlayerNum -
			// 2, which equals the slot index). Otherwise the character name is left empty.
			if (foundPreviousConnection && this.nmB.nextCharacter[myPlayerNum - 2] != "" && this.nmB.nextCharacter[myPlayerNum - 2] != null)
			{
				nextChar = this.nmB.nextCharacter[myPlayerNum - 2];
				nextCharSuperSpecial = this.nmB.nextCharacterSuperSpecial[myPlayerNum - 2];
			}
			else
			{
				nextChar = "";
				if (this.currentNum == 2)
				{
					nextChar = "";
				}
				else if (this.currentNum == 3)
				{
					nextChar = "";
				}
			}
			// currentNum counts added players and stops at 4.
			if (this.currentNum < 4)
			{
				this.currentNum++;
			}
			int num2 = 0;
			// num2 is the player's color, 1 to 4. A returning connection's color comes from its
			// slot: myPlayerNum - 1, which is slot + 1.
			if (foundPreviousConnection)
			{
				num2 = myPlayerNum - 1;
			}
			else
			{
				// A new connection takes the first free color and claims that slot for its
				// connection and controller id, with its ping timer reset to -1.
				bool flag = false;
				for (int i = 0; i < this.nmB.colorsAvailable.Count; i++)
				{
					if (this.nmB.colorsAvailable[i])
					{
						num2 = i + 1;
						this.nmB.colorsAvailable[i] = false;
						this.nmB.networkConnectionList[i] = conn;
						Debug.Log(string.Concat(new object[]
						{
							"Player ",
							i,
							" = ",
							conn
						}));
						this.nmB.playerControllerIDList[i] = playerControllerId;
						this.nmB.timeSinceLastPing[i] = -1f;
						flag = true;
						break;
					}
				}
				// If no color is marked free, the colors actually held by player agents are
				// checked instead, and the lowest of 2, 3 and 4 that no agent holds is claimed. If
				// all three are held, num2 stays 0.
				if (!flag)
				{
					List<int> list = new List<int>();
					for (int i = 0; i < this.gc.playerAgentList.Count; i++)
					{
						list.Add(this.gc.playerAgentList[i].playerColor);
					}
					int num3 = 0;
					if (!list.Contains(2))
					{
						num3 = 2;
					}
					else if (!list.Contains(3))
					{
						num3 = 3;
					}
					else if (!list.Contains(4))
					{
						num3 = 4;
					}
					if (num3 != 0)
					{
						num2 = num3;
						this.nmB.colorsAvailable[num3 - 1] = false;
						this.nmB.networkConnectionList[num3 - 1] = conn;
						Debug.Log(string.Concat(new object[]
						{
							"Player ",
							num3 - 1,
							" = ",
							conn
						}));
						this.nmB.playerControllerIDList[num3 - 1] = playerControllerId;
						this.nmB.timeSinceLastPing[num3 - 1] = -1f;
					}
				}
			}
			// Outside the home base, debug mode and streaming worlds, the spawn point is
			// recomputed from the color rather than from myPlayerNum: color 3 lands 1.6 units
			// right of the starting point.
			if (this.gc.levelType != "HomeBase" && !this.gc.debugMode && !this.gc.streamingWorld)
			{
				while (!this.gc.startingPoint)
				{
					yield return null;
				}
				spawnPosition = new Vector3(this.gc.startingPoint.tr.position.x + 0.8f * (float)(num2 - 1), this.gc.startingPoint.tr.position.y + 1.28f, 0f);
			}
			// flag2 records whether this slot already holds an agent from before, which decides
			// below how the new agent is announced.
			bool flag2 = false;
			if (this.nmB.agentListSolid[num2 - 1] != null)
			{
				flag2 = true;
			}
			Agent component = this.gc.spawnerMain.SpawnAgent(spawnPosition, nextChar, num2, nextCharSuperSpecial);
			this.gc.AddMultPlayerDetails(component.gameObject, component.playerColor + 1);
			Debug.Log(string.Concat(new object[]
			{
				"IsPlayer (Client): ",
				component,
				" - ",
				component.isPlayer,
				" - ",
				num2,
				" - ",
				component.UID
			}));
			this.nmB.agentList.Add(component);
			this.nmB.agentListSolid[num2 - 1] = component;
			Relationships myRelationships = component.GetComponent<Relationships>();
			// Sets up relationships in both directions between the new agent and every other
			// player agent.
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				Agent agent = this.gc.playerAgentList[i];
				if (component != agent)
				{
					myRelationships.SetupRelationshipOriginal(agent);
					agent.relationships.SetupRelationshipOriginal(component);
				}
			}
			ObjectMultExtra component2 = component.GetComponent<ObjectMultExtra>();
			ObjectMultExtraVars component3 = component.GetComponent<ObjectMultExtraVars>();
			ObjectMultAgent component4 = component.GetComponent<ObjectMultAgent>();
			// The level parameters copied here (random seed, difficulty, level counters, feeling,
			// tracks, type and server version) travel on the client's ObjectMultAgent.
			component4.NetworkrandomSeedLetter = this.gc.loadLevel.randomSeedLetter;
			component4.NetworkrandomSeedNum = this.gc.loadLevel.randomSeedNum;
			component4.clientDifficulty = this.gc.loadLevel.clientDifficulty;
			component4.curLevel = this.gc.sessionDataBig.curLevel;
			Debug.Log("CURLEVEL TO CLIENT_5: " + this.gc.sessionDataBig.curLevel);
			component4.curLevelEndless = this.gc.sessionDataBig.curLevelEndless;
			component4.levelFeeling = component4.convertLevelFeelingToInt(this.gc.levelFeeling);
			component4.hasTracks = this.gc.loadLevel.hasTracks;
			component4.levelType = component4.convertLevelTypeToInt(this.gc.levelType);
			component4.NetworkserverVersion = this.gc.version;
			// The server version gets a suffix for a custom campaign or custom chunk packs. It
			// uses '#' separators under UNet matchmaking and '^' otherwise, the same separators
			// CreatedLobby uses for the lobby's customContent.
			if (this.gc.customCampaign)
			{
				if (this.gc.usingUNetMatchmaking)
				{
					component4.NetworkserverVersion = string.Concat(new object[]
					{
						component4.serverVersion,
						"#Cmp#",
						this.gc.loadLevel.customCampaign.campaignName,
						"#",
						this.gc.loadLevel.customCampaign.versionNum
					});
				}
				else
				{
					component4.NetworkserverVersion = string.Concat(new object[]
					{
						component4.serverVersion,
						"^Cmp^",
						this.gc.loadLevel.customCampaign.campaignName,
						"^",
						this.gc.loadLevel.customCampaign.versionNum
					});
				}
			}
			else if (this.gc.sessionDataBig.useCustomLevelChunks)
			{
				if (this.gc.usingUNetMatchmaking)
				{
					component4.NetworkserverVersion = component4.serverVersion + "#Cpk#";
					if (this.gc.sessionDataBig.useOnlyChunkPackChunks)
					{
						component4.NetworkserverVersion = component4.serverVersion + "Y#";
					}
					else
					{
						component4.NetworkserverVersion = component4.serverVersion + "N#";
					}
					for (int j = 0; j < this.gc.loadLevel.chunkPacks.Count; j++)
					{
						ChunkPackData chunkPackData = this.gc.loadLevel.chunkPacks[j];
						if (j != 0)
						{
							component4.NetworkserverVersion = component4.serverVersion + "#";
						}
						component4.NetworkserverVersion = string.Concat(new object[]
						{
							component4.serverVersion,
							chunkPackData.chunkPackName,
							"#",
							chunkPackData.versionNum
						});
					}
				}
				else
				{
					component4.NetworkserverVersion = component4.serverVersion + "^Cpk^";
					if (this.gc.sessionDataBig.useOnlyChunkPackChunks)
					{
						component4.NetworkserverVersion = component4.serverVersion + "Y^";
					}
					else
					{
						component4.NetworkserverVersion = component4.serverVersion + "N^";
					}
					for (int k = 0; k < this.gc.loadLevel.chunkPacks.Count; k++)
					{
						ChunkPackData chunkPackData2 = this.gc.loadLevel.chunkPacks[k];
						if (k != 0)
						{
							component4.NetworkserverVersion = component4.serverVersion + "^";
						}
						component4.NetworkserverVersion = string.Concat(new object[]
						{
							component4.serverVersion,
							chunkPackData2.chunkPackName,
							"^",
							chunkPackData2.versionNum
						});
					}
				}
			}
			component4.pvp = this.gc.sessionDataBig.pvp;
			// notReadyToEnterLevel starts true; WaitForClientsToExitLevel2 disconnects players for
			// whom it is still true.
			component4.notReadyToEnterLevel = true;
			component4.levelTheme = this.gc.levelTheme;
			component4.NetworkgameCode = this.gc.sessionData.gameCode;
			component4.continues = this.gc.sessionData.continues;
			if (this.gc.challenges.Contains("QuickGame"))
			{
				component4.quickGame = true;
			}
			// FindNumPlayers counts the non-null connections in the slot table.
			if (this.FindNumPlayers() > 4)
			{
				component4.serverInitiallyFull = true;
			}
			// The agent stays invisible until the client side is ready.
			component.SetInvisible(true);
			component.statusEffects.Disappear(true);
			// A fresh slot is registered with UNet. A reused slot clears the object and agent
			// tracking on that agent's ObjectMultAgent, has the host refresh everything, and tells
			// the client to restart at the spawn point.
			if (!flag2)
			{
				NetworkServer.AddPlayerForConnection(conn, component.gameObject, playerControllerId);
			}
			else
			{
				component.objectMultAgent.currentObjects.Clear();
				component.objectMultAgent.currentObjectIDs.Clear();
				component.objectMultAgent.currentAgents.Clear();
				component.objectMultAgent.currentAgentIDs.Clear();
				component.objectMultAgent.currentItems.Clear();
				component.objectMultAgent.currentItemIDs.Clear();
				this.gc.playerAgent.objectMultAgent.RefreshAll();
				component.objectMult.CallRpcDoOnStartClient(spawnPosition);
			}
			Debug.Log(string.Concat(new object[]
			{
				"HOSTID: ",
				conn.hostId,
				" - ",
				NetworkServer.connections.Count,
				" - ",
				this.nmB.networkConnectionList.Count
			}));
			// Collects server connections that hold no slot and logs them. Each step sits in a
			// try/catch so that logging problems cannot stop the add.
			List<NetworkConnection> list2 = new List<NetworkConnection>();
			try
			{
				for (int l = 0; l < NetworkServer.connections.Count; l++)
				{
					if (!this.nmB.networkConnectionList.Contains(NetworkServer.connections[l]))
					{
						list2.Add(NetworkServer.connections[l]);
					}
				}
			}
			catch
			{
				Debug.LogError("ClearConnection List Error:");
			}
			for (int l = 0; l < list2.Count; l++)
			{
				try
				{
					Debug.LogError("ClearConnection Disconnect: " + list2[l].hostId);
				}
				catch
				{
					Debug.LogError("ClearConnection Disconnect Error: " + l);
				}
			}
			// Players that need verification are marked not to retrieve session data.
			if (verifyPlayer)
			{
				component.dontRetrieveSessionData = true;
			}
			if (this.gc.sessionDataBig.usingSteam || this.gc.consoleVersion)
			{
				this.SetLobbyData("curPlayers", string.Concat(this.FindNumPlayers()));
			}
			component.objectMult.CheckTimeSinceLastPing();
		}
		yield break;
	}

	/// <summary>
	/// Sets the waiting flag on nmB, then starts the coroutine that changes the scene once every
	/// client has left the level.
	/// </summary>
	public void WaitForClientsToExitLevel()
	{
		Debug.Log("WaitForClientsToExitLevel");
		this.nmB.waitingForClientsToExitLevel = true;
		base.StartCoroutine(this.WaitForClientsToExitLevel2());
	}

	/// <summary>
	/// Polls every frame until every player agent reports multExitedLevel, or 10 seconds of
	/// deltaTime have passed. The do-while checks at least once.
	/// </summary>
	private System.Collections.IEnumerator WaitForClientsToExitLevel2()
	{
		bool everyoneExited = false;
		float myTimer = 0f;
		do
		{
			everyoneExited = true;
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				if (!this.gc.playerAgentList[i].multExitedLevel)
				{
					everyoneExited = false;
				}
			}
			myTimer += Time.deltaTime;
			yield return null;
		}
		while (!everyoneExited && myTimer < 10f);
		Debug.Log("Clients All Exited Level");
		this.nmB.waitingForClientsToExitLevel = false;
		// Any player still flagged notReadyToEnterLevel is disconnected through its slot (color -
		// 1) before the scene changes; agents with color 0 have no slot and are skipped.
		for (int j = 0; j < this.gc.playerAgentList.Count; j++)
		{
			if (this.gc.playerAgentList[j].oma.notReadyToEnterLevel)
			{
				Debug.Log(string.Concat(new object[]
				{
					"Last minute kick: ",
					this.gc.playerAgentList[j],
					" - ",
					this.gc.playerAgentList[j].playerColor
				}));
				if (this.gc.playerAgentList[j].playerColor != 0)
				{
					this.nmB.networkConnectionList[this.gc.playerAgentList[j].playerColor - 1].Disconnect();
				}
			}
		}
		this.SceneChange();
		yield break;
	}

	/// <summary>
	/// Stops the session data coroutines, then changes level in place when scene changes are
	/// disabled, objects are awake and no change is forced. Otherwise it makes the server load
	/// MainGame.
	/// </summary>
	public void SceneChange()
	{
		Debug.Log("ServerChangeScene");
		this.gc.sessionData.StopAllCoroutines();
		this.gc.sessionDataBig.StopAllCoroutines();
		if (this.gc.noSceneChanges && this.gc.awakenedObjects && !this.gc.mustDoSceneChange)
		{
			this.gc.levelTransition.ChangeLevel();
			return;
		}
		this.ServerChangeScene("MainGame");
	}

	/// <summary>
	/// Resets the level timer and marks this side as the server after UNet's own scene-change
	/// handling.
	/// </summary>
	public override void OnServerSceneChanged(string sceneName)
	{
		Debug.Log("SERVER SCENE CHANGED");
		this.timeInLevel = 0f;
		base.OnServerSceneChanged(sceneName);
		this.gc.serverPlayer = true;
	}

	public override void OnClientNotReady(NetworkConnection conn)
	{
		Debug.Log("CLIENT NOT READY");
		base.OnClientNotReady(conn);
	}

	/// <summary>
	/// Restarts the connection monitor for the new scene. Internet games use UNet's default
	/// readiness handling. Other games mark the connection ready and request player 0 when there is
	/// no local player, or none with a live GameObject.
	/// </summary>
	public override void OnClientSceneChanged(NetworkConnection conn)
	{
		Debug.Log("CLIENT SCENE CHANGED");
		Coroutine item = base.StartCoroutine(this.CheckIfClientConnected());
		this.myCoroutineList.Add(item);
		this.myCoroutineNames.Add("CheckIfClientConnected2");
		if (this.gc.sessionDataBig.multGameType == "Internet")
		{
			Debug.Log("ClientSceneChanged Method 1");
			base.OnClientSceneChanged(conn);
		}
		else
		{
			Debug.Log("ClientSceneChanged Method 2");
			ClientScene.Ready(conn);
			bool flag = ClientScene.localPlayers.Count == 0;
			bool flag2 = false;
			foreach (PlayerController playerController in ClientScene.localPlayers)
			{
				if (playerController.gameObject != null)
				{
					flag2 = true;
					break;
				}
			}
			if (!flag2)
			{
				flag = true;
			}
			if (flag)
			{
				ClientScene.AddPlayer(0);
			}
		}
		this.timeInLevel = 0f;
	}

	/// <summary>
	/// Runs the base handling, then starts DisconnectWait for the dropped connection and has the
	/// host refresh what it tracks.
	/// </summary>
	public override void OnServerDisconnect(NetworkConnection conn)
	{
		Debug.Log("OnServerDisconnect: " + conn);
		Debug.Log(string.Concat(new object[]
		{
			"Start Disconnect: ",
			conn,
			" - ",
			conn.ToString().Contains("channel count: 0").ToString()
		}));
		base.OnServerDisconnect(conn);
		Coroutine item = base.StartCoroutine(this.DisconnectWait(conn));
		this.myCoroutineList.Add(item);
		this.myCoroutineNames.Add("DisconnectWait");
		this.gc.playerAgent.objectMultAgent.RefreshAll();
	}

	/// <summary>
	/// Gives a dropped player up to about 4 seconds to come back before freeing its slot. It finds
	/// the agent whose color matches the connection's slot, tells clients, and marks the player's
	/// unique id as disconnecting. If dontDisconnectIDs receives that id in time, the player is
	/// treated as reconnected; otherwise DisconnectReal clears the slot.
	/// </summary>
	private System.Collections.IEnumerator DisconnectWait(NetworkConnection conn)
	{
		Debug.Log("DisconnectWait");
		Agent disconnectingAgent = null;
		string myPlayerUniqueID = "";
		for (int i = 0; i < this.nmB.networkConnectionList.Count; i++)
		{
			if (conn == this.nmB.networkConnectionList[i])
			{
				try
				{
					for (int j = 0; j < this.nmB.agentList.Count; j++)
					{
						Agent agent = this.nmB.agentList[j];
						// The host's own agent is skipped, so only a client agent can be marked as
						// disconnecting.
						if (!(agent == this.gc.playerAgent))
						{
							if (agent.playerColor == i + 1)
							{
								if (agent != this.gc.playerAgent)
								{
									disconnectingAgent = agent;
									this.gc.playerAgent.objectMult.CallRpcDisconnectNotify(disconnectingAgent.playerUniqueID);
									myPlayerUniqueID = disconnectingAgent.playerUniqueID;
									if (!this.nmB.disconnectingIDs.Contains(myPlayerUniqueID))
									{
										this.nmB.disconnectingIDs.Add(myPlayerUniqueID);
									}
								}
							}
						}
					}
				}
				catch
				{
				}
			}
		}
		Debug.Log("Disconnecting Agent: " + disconnectingAgent);
		float waitTime = 0f;
		bool didSecondCheck = false;
		// The countdown does not start until early loading has finished.
		while (!this.gc.loadCompleteEarly)
		{
			yield return null;
		}
		Debug.Log("Disconnecting Agent (LoadCompleteEarly): " + disconnectingAgent);
		// Checks once per physics step: a reconnect or a quitting client ends the wait at once,
		// and after 2 seconds the slot lookup runs once more with the second notify RPC.
		while (waitTime < 4f)
		{
			yield return new WaitForFixedUpdate();
			if (this.nmB.dontDisconnectIDs.Contains(myPlayerUniqueID))
			{
				waitTime = 4f;
			}
			else if (waitTime > 2f && !didSecondCheck)
			{
				didSecondCheck = true;
				for (int j = 0; j < this.nmB.networkConnectionList.Count; j++)
				{
					if (conn == this.nmB.networkConnectionList[j])
					{
						try
						{
							for (int k = 0; k < this.nmB.agentList.Count; k++)
							{
								Agent agent = this.nmB.agentList[k];
								if (!(agent == this.gc.playerAgent))
								{
									if (agent.playerColor == j + 1)
									{
										if (agent != this.gc.playerAgent)
										{
											disconnectingAgent = agent;
											this.gc.playerAgent.objectMult.CallRpcDisconnectNotify2(disconnectingAgent.playerUniqueID);
											myPlayerUniqueID = disconnectingAgent.playerUniqueID;
											if (!this.nmB.disconnectingIDs.Contains(myPlayerUniqueID))
											{
												this.nmB.disconnectingIDs.Add(myPlayerUniqueID);
											}
										}
									}
								}
							}
						}
						catch
						{
						}
					}
				}
				Debug.Log("Disconnecting Agent (2): " + disconnectingAgent);
			}
			if (disconnectingAgent != null)
			{
				if (disconnectingAgent.clientQuitting)
				{
					waitTime = 4f;
				}
			}
			waitTime += Time.deltaTime;
		}
		Debug.Log("Disconnecting Agent (Wait Time Over): " + disconnectingAgent);
		// A reconnected player only gets a success RPC. Otherwise the slot holding this connection
		// is cleared.
		if (this.nmB.dontDisconnectIDs.Contains(myPlayerUniqueID))
		{
			Debug.Log("Reconnect: " + myPlayerUniqueID);
			if (disconnectingAgent != null)
			{
				this.gc.playerAgent.objectMult.CallRpcSuccessfulReconnect(myPlayerUniqueID, 2);
			}
			yield return null;
		}
		else
		{
			this.gc = GameController.gameController;
			bool flag = false;
			for (int j = 0; j < this.nmB.networkConnectionList.Count; j++)
			{
				if (conn == this.nmB.networkConnectionList[j])
				{
					Debug.Log(string.Concat(new object[]
					{
						"About to DisconnectReal: ",
						conn,
						" - ",
						j
					}));
					flag = true;
					this.DisconnectReal(conn);
					break;
				}
			}
			bool flag2 = false;
			// If the connection is not in the table but some slot has no connection while its
			// color is still taken, DisconnectReal is called with the connection.
			if (!flag)
			{
				Debug.Log("Connection was null");
				for (int k = 0; k < this.nmB.networkConnectionList.Count; k++)
				{
					if (this.nmB.networkConnectionList[k] == null && !this.nmB.colorsAvailable[k])
					{
						this.DisconnectReal(conn);
						flag2 = true;
						break;
					}
				}
			}
			Debug.Log(string.Concat(new object[]
			{
				"Disconnect: ",
				myPlayerUniqueID,
				" - ",
				flag.ToString(),
				" - ",
				flag2.ToString()
			}));
		}
		// Both id sets are cleared for this player whichever way the wait ended, and the lobby's
		// player count is refreshed.
		this.nmB.dontDisconnectIDs.Remove(myPlayerUniqueID);
		this.nmB.disconnectingIDs.Remove(myPlayerUniqueID);
		if (this.gc.sessionDataBig.usingSteam || this.gc.consoleVersion)
		{
			this.SetLobbyData("curPlayers", string.Concat(this.FindNumPlayers()));
		}
		yield break;
	}

	/// <summary>
	/// Looks up the slot holding this connection and clears it; a connection not in the table
	/// changes nothing.
	/// </summary>
	public void DisconnectReal(NetworkConnection myNetworkConnection)
	{
		for (int i = 0; i < this.nmB.networkConnectionList.Count; i++)
		{
			if (this.nmB.networkConnectionList[i] == myNetworkConnection)
			{
				this.DisconnectReal(i);
				return;
			}
		}
	}

	/// <summary>
	/// Clears slot i. When that slot holds the host or the local player, the host is kept and only
	/// slots 1 to 3 whose colors (2 to 4) no player agent holds are freed. In every other case the
	/// slot is emptied, the color released and the agent destroyed. If anything throws, each field
	/// is reset in its own try so that one failure does not stop the rest.
	/// </summary>
	public void DisconnectReal(int i)
	{
		try
		{
			Agent agent = this.nmB.agentListSolid[i];
			Debug.Log(string.Concat(new object[]
			{
				"DisconnectReal ",
				agent,
				" - ",
				i
			}));
			// An agent counts as the host if it is the game's player agent, is named "Playerr",
			// has isPlayer equal to 1, or is local.
			if (agent == this.gc.playerAgent || agent.name == "Playerr" || agent.isPlayer == 1 || agent.localPlayer)
			{
				Debug.Log(string.Concat(new object[]
				{
					"Host Disconnect Attempt? ",
					agent,
					" - ",
					this.gc.playerAgent,
					" - ",
					agent.isPlayer,
					" - ",
					agent.localPlayer.ToString()
				}));
				List<int> list = new List<int>();
				for (int j = 0; j < this.gc.playerAgentList.Count; j++)
				{
					list.Add(this.gc.playerAgentList[j].playerColor);
				}
				if (!list.Contains(2))
				{
					this.nmB.colorsAvailable[1] = true;
					this.nmB.networkConnectionList[1] = null;
					this.nmB.agentListSolid[1] = null;
					this.nmB.verifiedList[1] = false;
					Debug.Log("Player " + 1 + " = null");
					this.nmB.playerControllerIDList[1] = -1;
					this.nmB.timeSinceLastPing[1] = -1f;
					this.gc.playerAgent.objectMult.CallRpcClearPlayerData(2);
				}
				if (!list.Contains(3))
				{
					this.nmB.colorsAvailable[2] = true;
					this.nmB.networkConnectionList[2] = null;
					this.nmB.agentListSolid[2] = null;
					this.nmB.verifiedList[2] = false;
					Debug.Log("Player " + 2 + " = null");
					this.nmB.playerControllerIDList[2] = -1;
					this.nmB.timeSinceLastPing[2] = -1f;
					this.gc.playerAgent.objectMult.CallRpcClearPlayerData(3);
				}
				if (!list.Contains(4))
				{
					this.nmB.colorsAvailable[3] = true;
					this.nmB.networkConnectionList[3] = null;
					this.nmB.agentListSolid[3] = null;
					this.nmB.verifiedList[3] = false;
					Debug.Log("Player " + 3 + " = null");
					this.nmB.playerControllerIDList[3] = -1;
					this.nmB.timeSinceLastPing[3] = -1f;
					this.gc.playerAgent.objectMult.CallRpcClearPlayerData(4);
				}
				return;
			}
			else
			{
				Debug.Log(string.Concat(new object[]
				{
					agent.playerUniqueID,
					" - ",
					agent.playerColor,
					" - Disconnected"
				}));
				NetworkConnection networkConnection = this.nmB.networkConnectionList[i];
				this.nmB.networkConnectionList[i] = null;
				this.nmB.agentListSolid[i] = null;
				this.nmB.verifiedList[i] = false;
				Debug.Log("Player " + i + " = null");
				this.nmB.playerControllerIDList[i] = -1;
				this.nmB.timeSinceLastPing[i] = -1f;
				this.nmB.agentList.Remove(agent);
				this.gc.playerAgent.objectMult.CallRpcClearPlayerData(agent.playerColor);
				// Releases the agent's own color, index playerColor - 1, which matches slot i when
				// the table is consistent.
				this.nmB.colorsAvailable[agent.playerColor - 1] = true;
				Debug.Log("Destroy Agent: " + agent);
				Object.Destroy(agent.gameObject);
			}
		}
		catch
		{
			try
			{
				this.nmB.networkConnectionList[i] = null;
				Debug.Log("Player " + i + " = null");
			}
			catch
			{
				Debug.LogError("networkConnectionList error: " + i);
			}
			try
			{
				this.nmB.agentListSolid[i] = null;
				Debug.Log("Player " + i + " = null");
			}
			catch
			{
				Debug.LogError("agentListSolid error: " + i);
			}
			try
			{
				this.nmB.verifiedList[i] = false;
				Debug.Log("verifiedList " + i + " = false");
			}
			catch
			{
				Debug.LogError("verifiedList error: " + i);
			}
			try
			{
				this.nmB.playerControllerIDList[i] = -1;
			}
			catch
			{
				Debug.LogError("playerControllerIDList error: " + i);
			}
			try
			{
				this.nmB.timeSinceLastPing[i] = -1f;
			}
			catch
			{
				Debug.LogError("timeSinceLastPing error: " + i);
			}
			try
			{
				this.gc.playerAgent.objectMult.CallRpcClearPlayerData(i + 1);
			}
			catch
			{
				Debug.LogError("RpcClearPlayerData error: " + i);
			}
			try
			{
				this.nmB.colorsAvailable[i] = true;
			}
			catch
			{
				Debug.LogError("colorsAvailable error: " + i);
			}
			// agentListSolid[i] was set to null just above, so unless that assignment threw, this
			// removes null entries from agentList one at a time until none remain.
			try
			{
				Debug.Log("Remove Null");
				Agent agent2 = this.nmB.agentListSolid[i];
				if (agent2 == null)
				{
					while (this.nmB.agentList.Contains(null))
					{
						for (int j = 0; j < this.nmB.agentList.Count; j++)
						{
							if (this.nmB.agentList[j] == null)
							{
								this.nmB.agentList.Remove(this.nmB.agentList[j]);
								Debug.Log("Remove " + j);
								break;
							}
						}
					}
				}
				else
				{
					Debug.Log("Destroy Agent in DisconnectReal: " + agent2 + " - " + agent2.playerColor);
					Object.Destroy(agent2.gameObject);
				}
			}
			catch
			{
				Debug.LogError("agentList error: " + i);
			}
			Debug.Log(i + 1 + " - Disconnected on Catch");
		}
		// Runs whichever branch was taken, including the host one that returns early from the try,
		// because the finally-less catch falls through to here.
		base.StartCoroutine(this.ExceedCheckLate());
	}

	/// <summary>
	/// Waits one frame, so that Object.Destroy has taken effect, then recomputes CharactersExceed
	/// and sends an RPC only when the result differs from the session's stored value.
	/// </summary>
	private System.Collections.IEnumerator ExceedCheckLate()
	{
		yield return null;
		bool flag = this.gc.unlocks.CharactersExceed();
		if (flag != this.gc.sessionData.charactersExceed)
		{
			this.gc.playerAgent.objectMult.CallRpcCharactersExceed(flag);
		}
		yield break;
	}

	public override void OnClientDisconnect(NetworkConnection conn)
	{
		Debug.Log("---------------------------OnClientDisconnect");
		base.OnClientDisconnect(conn);
		this.MyClientDisconnect();
	}

	/// <summary>
	/// Debug mode only logs. On the title screen nothing happens. A verified client returns to the
	/// main menu with a "Disconnected" reason, and one never verified with "WrongPassword".
	/// </summary>
	public void MyClientDisconnect()
	{
		this.gc = GameController.gameController;
		if (this.gc.debugMode)
		{
			Debug.LogError("DISCONNECTED FROM SERVER");
			return;
		}
		Debug.Log("DISCONNECTED FROM SERVER");
		if (this.gc.menuGUI.titleScreen)
		{
			return;
		}
		if (this.nmB.clientVerified)
		{
			this.gc.loadLevel.QuitToMainMenu("Disconnected");
			return;
		}
		this.gc.loadLevel.QuitToMainMenu("WrongPassword");
	}

	/// <summary>
	/// Counts slots that hold a connection.
	/// </summary>
	public int FindNumPlayers()
	{
		int num = 0;
		for (int i = 0; i < this.nmB.networkConnectionList.Count; i++)
		{
			if (this.nmB.networkConnectionList[i] != null)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Counts the slots whose color is taken, which can differ from FindNumPlayers while a slot is
	/// being freed or claimed.
	/// </summary>
	public int FindNumPlayersMethod2()
	{
		int num = 0;
		for (int i = 0; i < this.nmB.colorsAvailable.Count; i++)
		{
			if (!this.nmB.colorsAvailable[i])
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Destroys any created match, marks all clients not ready, stops the host, and adds a fresh
	/// NetworkMatch when needed. The manager itself is then destroyed as host, which also leaves
	/// the Steam lobby.
	/// </summary>
	public void StopHostingExtra()
	{
		Debug.Log("StopHostingExtra");
		this.DestroyMatch();
		if (this.nmB.usingNATTraversal || this.gc.consoleVersion)
		{
			NetworkServer.SetAllClientsNotReady();
		}
		this.StopHost();
		if ((this.nmB.usingNATTraversal || this.gc.consoleVersion) && this.matchMaker == null && !this.gc.debugMode)
		{
			this.matchMaker = base.gameObject.AddComponent<NetworkMatch>();
		}
		this.DestroyNetworkManager(true);
	}

	/// <summary>
	/// Stops the client and every UNet client, then leaves the console or Steam lobby. Non-local
	/// player agents and the own player agent are destroyed before the manager itself, each in its
	/// own try so that one failure does not skip the rest.
	/// </summary>
	public void StopClientingExtra()
	{
		Debug.Log("StopClientingExtra");
		this.StopClient();
		NetworkClient.ShutdownAll();
		if (this.nmB.usingNATTraversal || this.gc.consoleVersion)
		{
			if (this.matchMaker == null && !this.gc.debugMode)
			{
				this.matchMaker = base.gameObject.AddComponent<NetworkMatch>();
			}
		}
		try
		{
			if (this.gc.consoleVersion)
			{
				this.gc.consoleFunctions.LeaveLobby();
			}
			else if (this.gc.sessionDataBig.usingSteam)
			{
				try
				{
					if (this.gc.steamGog.Initialized())
					{
						this.gc.steamGog.LeaveLobby(this.nmB.myLobby);
						this.nmB.myLobby = 0UL;
					}
				}
				catch
				{
				}
			}
		}
		catch
		{
		}
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			try
			{
				if (!this.gc.playerAgentList[i].localPlayer)
				{
					Object.Destroy(this.gc.playerAgentList[i].gameObject);
				}
			}
			catch
			{
			}
		}
		try
		{
			Object.Destroy(this.gc.playerAgent.gameObject);
		}
		catch
		{
		}
		this.DestroyNetworkManager(false);
	}

	/// <summary>
	/// A host leaves the Steam lobby here; a client already left it in StopClientingExtra. Console
	/// builds leave and unregister their lobby. Clearing the static instance lets the next
	/// RealAwake register a new manager.
	/// </summary>
	public void DestroyNetworkManager(bool managerIsHost)
	{
		Debug.Log("DestroyNetworkManager");
		if (this.gc.sessionDataBig.usingSteam || this.gc.consoleVersion)
		{
			if (this.gc.consoleVersion)
			{
				this.gc.consoleFunctions.LeaveLobby();
			}
			else if (managerIsHost)
			{
				try
				{
					if (this.gc.steamGog.Initialized())
					{
						this.gc.steamGog.LeaveLobby(this.nmB.myLobby);
						this.nmB.myLobby = 0UL;
					}
				}
				catch
				{
				}
			}
			if (this.gc.consoleVersion)
			{
				this.gc.consoleFunctions.UnregisterLobby();
			}
		}
		base.dontDestroyOnLoad = false;
		NetworkManagerUWP.networkManagerUWP = null;
		Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Declared without override, so this and the next two methods hide the base versions; calls
	/// through a NetworkManager-typed reference reach the base methods instead.
	/// </summary>
	public void StopHost()
	{
		Debug.Log("StopHost");
		this.OnStopHost();
		this.StopServer();
		this.StopClient();
	}

	/// <summary>
	/// Does nothing when no server is running. Otherwise it runs the stop hook, marks the network
	/// inactive, shuts the server down and stops matchmaking.
	/// </summary>
	public void StopServer()
	{
		Debug.Log("StopHost");
		if (!NetworkServer.active)
		{
			return;
		}
		Debug.Log("StopHost2");
		this.OnStopServer();
		if (LogFilter.logDebug)
		{
			Debug.Log("NetworkManager StopServer");
		}
		base.isNetworkActive = false;
		NetworkServer.Shutdown();
		base.StopMatchMaker();
	}

	/// <summary>
	/// Disconnects, shuts down and drops the client, stops matchmaking, and destroys all
	/// client-side networked objects.
	/// </summary>
	public void StopClient()
	{
		Debug.Log("StopClient");
		this.OnStopClient();
		if (LogFilter.logDebug)
		{
			Debug.Log("NetworkManager StopClient");
		}
		base.isNetworkActive = false;
		if (this.client != null)
		{
			this.client.Disconnect();
			this.client.Shutdown();
			this.client = null;
		}
		base.StopMatchMaker();
		ClientScene.DestroyAllClientObjects();
	}

	private void OnTestMessage(NetworkMessage netMsg)
	{
		Debug.Log("Received test message");
	}

	public override void OnServerReady(NetworkConnection conn)
	{
		base.OnServerReady(conn);
	}

	public void SetupNewNatHelper()
	{
	}

	/// <summary>
	/// Saves the match settings on nmB so CreatedLobby can publish them later, then asks UNet
	/// matchmaking for an advertised match. The result arrives in OnMatchCreate.
	/// </summary>
	public void CreateMatch(string matchName, string hostPlayerName, int matchSize, string matchPassword)
	{
		this.nmB.savedMatchName = matchName;
		this.nmB.savedHostPlayerName = hostPlayerName;
		this.nmB.savedMatchPassword = matchPassword;
		this.nmB.savedMatchSize = matchSize;
		// The NAT traversal path also sets the game's time scale and multiplayer mode before
		// creating the match.
		if (this.nmB.usingNATTraversal)
		{
			this.SetupNewNatHelper();
			this.gc.mainTimeScale = this.gc.selectedTimeScale;
			this.gc.multiplayerMode = true;
			if (this.matchMaker == null && !this.gc.debugMode)
			{
				this.matchMaker = base.gameObject.AddComponent<NetworkMatch>();
			}
			this.matchMaker.CreateMatch(matchName, (uint)matchSize, true, matchPassword, "", "", 0, 0, new NetworkMatch.DataResponseDelegate<MatchInfo>(this.OnMatchCreate));
			return;
		}
		if (this.matchMaker == null && !this.gc.debugMode)
		{
			this.matchMaker = base.gameObject.AddComponent<NetworkMatch>();
		}
		this.matchMaker.CreateMatch(matchName, (uint)matchSize, true, matchPassword, "", "", 0, 0, new NetworkMatch.DataResponseDelegate<MatchInfo>(this.OnMatchCreate));
	}

	/// <summary>
	/// The UNet match is created without a password; the real password stays in
	/// nmB.savedMatchPassword, and the lobby shows only whether one is set.
	/// </summary>
	public void CreateMatchSteam(string matchName, string hostPlayerName, int matchSize, string matchPassword)
	{
		this.nmB.savedMatchName = matchName;
		this.nmB.savedHostPlayerName = hostPlayerName;
		this.nmB.savedMatchPassword = matchPassword;
		this.nmB.savedMatchSize = matchSize;
		matchPassword = "";
		if (this.matchMaker == null && !this.gc.debugMode)
		{
			this.matchMaker = base.gameObject.AddComponent<NetworkMatch>();
		}
		this.matchMaker.CreateMatch(matchName, (uint)matchSize, true, matchPassword, "", "", 0, 0, new NetworkMatch.DataResponseDelegate<MatchInfo>(this.OnMatchCreate));
	}

	/// <summary>
	/// Saves the same settings and hands hosting to consoleFunctions.
	/// </summary>
	public void CreateMatchConsole(string matchName, string hostPlayerName, int matchSize, string matchPassword)
	{
		this.nmB.savedMatchName = matchName;
		this.nmB.savedHostPlayerName = hostPlayerName;
		this.nmB.savedMatchPassword = matchPassword;
		this.nmB.savedMatchSize = matchSize;
		this.gc.consoleFunctions.StartHost(matchName, matchSize, matchPassword);
	}

	/// <summary>
	/// The xID passed in is kept in gc.xID and also sent as the match password; the result arrives
	/// in OnMatchJoined.
	/// </summary>
	public void JoinMatch(MatchInfoSnapshot match, string xID)
	{
		this.gc.xID = xID;
		if (this.nmB.usingNATTraversal)
		{
			Debug.Log("JoinMatch");
			this.SetupNewNatHelper();
			this.gc.mainTimeScale = this.gc.selectedTimeScale;
			this.gc.multiplayerMode = true;
			if (this.matchMaker == null && !this.gc.debugMode)
			{
				this.matchMaker = base.gameObject.AddComponent<NetworkMatch>();
			}
			this.matchMaker.JoinMatch(match.networkId, xID, "", "", 0, 0, new NetworkMatch.DataResponseDelegate<MatchInfo>(this.OnMatchJoined));
			return;
		}
		if (this.matchMaker == null && !this.gc.debugMode)
		{
			this.matchMaker = base.gameObject.AddComponent<NetworkMatch>();
		}
		this.matchMaker.JoinMatch(match.networkId, xID, "", "", 0, 0, new NetworkMatch.DataResponseDelegate<MatchInfo>(this.OnMatchJoined));
	}

	/// <summary>
	/// Reads the UNet match id that the host published in lobby key "matchID" (see CreatedLobby)
	/// and joins that match with an empty password, keeping xID in gc.xID. A missing or non-numeric
	/// value makes the parse throw.
	/// </summary>
	public void JoinMatchSteam(ulong matchSteam, string xID)
	{
		Debug.Log("JoinMatchSteam");
		NetworkID networkID = (NetworkID)(long)System.Convert.ToUInt64(ulong.Parse(this.gc.steamGog.GetLobbyData(matchSteam, "matchID")));
		Debug.Log("MATCHID: " + networkID);
		this.gc.SetDTest();
		long serverGuid = long.Parse(this.gc.steamGog.GetLobbyData(matchSteam, "guid"));
		string customUGIP = this.gc.steamGog.GetLobbyData(matchSteam, "publicIP");
		string text = this.gc.steamGog.GetLobbyData(matchSteam, "internalIP");
		this.gc.xID = xID;
		xID = "";
		if (this.matchMaker == null && !this.gc.debugMode)
		{
			this.matchMaker = base.gameObject.AddComponent<NetworkMatch>();
		}
		this.matchMaker.JoinMatch(networkID, xID, "", "", 0, 0, new NetworkMatch.DataResponseDelegate<MatchInfo>(this.OnMatchJoined));
	}

	/// <summary>
	/// Parses the match id from the console lobby in the same way and passes it, with the password,
	/// to consoleFunctions.StartClient.
	/// </summary>
	public void JoinMatchConsole(int matchConsoleID, string myPassword)
	{
		Debug.Log("JoinMatchSteam");
		NetworkID matchNetworkId = (NetworkID)(long)System.Convert.ToUInt64(ulong.Parse(this.gc.consoleFunctions.GetLobbyData(matchConsoleID, "matchID")));
		long serverGuid = long.Parse(this.gc.consoleFunctions.GetLobbyData(matchConsoleID, "guid"));
		string customUGIP = this.gc.consoleFunctions.GetLobbyData(matchConsoleID, "publicIP");
		string text = this.gc.consoleFunctions.GetLobbyData(matchConsoleID, "internalIP");
		this.gc.consoleFunctions.StartClient("", "", 0UL, matchNetworkId, "", "", myPassword);
	}

	/// <summary>
	/// Requests the game list from one source: console lobbies, Steam lobbies (results in
	/// OnGetLobbiesList), or UNet matchmaking (results in OnMatchList). If no NetworkMatch exists
	/// yet, a coroutine waits for one.
	/// </summary>
	public void ListMatches()
	{
		Debug.Log("ListMatches");
		if (this.gc.consoleVersion)
		{
			this.gc.consoleFunctions.RequestLobbyList(this.gc.sessionDataBig.regionSetting);
		}
		else if (this.gc.sessionDataBig.usingSteam && !this.gc.usingUWP && !this.gc.usingGDK && !this.gc.usingUNetMatchmaking)
		{
			if (this.gc.steamGog.Initialized())
			{
				// The region setting maps to a Steam lobby distance filter only when not using
				// Galaxy; any other setting adds no filter.
				if (!this.gc.usingGalaxy)
				{
					if (this.gc.sessionDataBig.regionSetting == "Far")
					{
						SteamMatchmaking.AddRequestLobbyListDistanceFilter(ELobbyDistanceFilter.k_ELobbyDistanceFilterFar);
					}
					else if (this.gc.sessionDataBig.regionSetting == "Worldwide")
					{
						SteamMatchmaking.AddRequestLobbyListDistanceFilter(ELobbyDistanceFilter.k_ELobbyDistanceFilterWorldwide);
					}
					else if (this.gc.sessionDataBig.regionSetting == "Close")
					{
						SteamMatchmaking.AddRequestLobbyListDistanceFilter(ELobbyDistanceFilter.k_ELobbyDistanceFilterClose);
					}
				}
				this.gc.steamGog.RequestLobbyList();
			}
			else
			{
				this.gc.menuGUI.gameBrowserMessage.text = this.gc.nameDB.GetName("NotLoggedIntoSteam", "Interface");
			}
		}
		else if (base.GetComponent<NetworkMatch>() != null)
		{
			base.GetComponent<NetworkMatch>().ListMatches(0, 500, this.gc.menuGUI.multFilterSpecificTitle, false, 0, 0, new NetworkMatch.DataResponseDelegate<List<MatchInfoSnapshot>>(this.OnMatchList));
		}
		else
		{
			Coroutine item = base.StartCoroutine(this.ListMatchesAfterTicks());
			this.myCoroutineList.Add(item);
			this.myCoroutineNames.Add("ListMatchesAfterTicks");
		}
	}

	/// <summary>
	/// Waits until a NetworkMatch component exists, then lists up to 100 matches with no name
	/// filter, unlike the 500 filtered matches of the direct path.
	/// </summary>
	private System.Collections.IEnumerator ListMatchesAfterTicks()
	{
		Debug.Log("List Matches Late");
		while (base.GetComponent<NetworkMatch>() == null)
		{
			yield return null;
		}
		base.GetComponent<NetworkMatch>().ListMatches(0, 100, "", false, 0, 0, new NetworkMatch.DataResponseDelegate<List<MatchInfoSnapshot>>(this.OnMatchList));
		yield break;
	}

	/// <summary>
	/// Only a match this instance created is destroyed; both the created flag and the stored match
	/// info are then cleared.
	/// </summary>
	public void DestroyMatch()
	{
		Debug.Log("DestroyMatch");
		if (this.currentCreatedMatchInfo != null)
		{
			Debug.Log("DestroyMatch2");
			base.GetComponent<NetworkMatch>().DestroyMatch(this.currentCreatedMatchInfo.networkId, 0, new NetworkMatch.BasicResponseDelegate(this.OnDestroyMatch));
			this.nmB.matchCreated = false;
			this.currentCreatedMatchInfo = null;
		}
	}

	/// <summary>
	/// Base handling runs only for NAT traversal or console. On success, the direct path listens on
	/// port 9000 for the match and sets its access token, then starts the host. The match info is
	/// stored before the lobby is created because CreatedLobby publishes its network id.
	/// </summary>
	public override void OnMatchCreate(bool success, string extendedInfo, MatchInfo myMatchInfo)
	{
		Debug.Log("OnMatchCreate: " + extendedInfo);
		if (this.nmB.usingNATTraversal || this.gc.consoleVersion)
		{
			base.OnMatchCreate(success, extendedInfo, myMatchInfo);
		}
		if (success)
		{
			Debug.Log("Create match succeeded");
			this.nmB.matchCreated = true;
			if (!this.nmB.usingNATTraversal && !this.gc.consoleVersion)
			{
				NetworkServer.Listen(myMatchInfo, 9000);
				Utility.SetAccessTokenForNetwork(myMatchInfo.networkId, myMatchInfo.accessToken);
			}
			this.currentCreatedMatchInfo = myMatchInfo;
			if (this.gc.consoleVersion)
			{
				this.gc.consoleFunctions.CreateLobby(this.nmB.savedMatchSize);
			}
			else if (this.gc.sessionDataBig.usingSteam && !this.gc.usingUNetMatchmaking)
			{
				this.gc.steamGog.CreateLobby(this.nmB.savedMatchSize);
			}
			this.gc.menuGUI.checkForHostStartedCoroutine = this.gc.menuGUI.StartCoroutine(this.gc.menuGUI.CheckForHostStarted());
			this.myCoroutineList.Add(this.gc.menuGUI.checkForHostStartedCoroutine);
			this.myCoroutineNames.Add("CheckForHostStarted");
			if (!this.nmB.usingNATTraversal && !this.gc.consoleVersion)
			{
				this.StartHost(myMatchInfo);
				return;
			}
		}
		else
		{
			Debug.LogError("Create match failed: " + extendedInfo);
			this.gc.menuGUI.CreateMatchFailed(extendedInfo);
		}
	}

	/// <summary>
	/// Writes a key to the console lobby or the current Steam lobby; with UNet matchmaking and no
	/// console it does nothing.
	/// </summary>
	public void SetLobbyData(string myKey, string myVal)
	{
		if (this.gc.consoleVersion)
		{
			this.gc.consoleFunctions.SetLobbyData(myKey, myVal);
			return;
		}
		if (this.gc.sessionDataBig.usingSteam && !this.gc.usingUNetMatchmaking)
		{
			this.gc.steamGog.SetLobbyData(this.nmB.myLobby, myKey, myVal);
		}
	}

	/// <summary>
	/// Stores the lobby id even when creation failed, then publishes the lobby data.
	/// </summary>
	private void OnLobbyCreated(LobbyCreated_t result)
	{
		if (result.m_eResult == EResult.k_EResultOK)
		{
			Debug.Log("Lobby created -- SUCCESS!");
		}
		else
		{
			Debug.Log("Lobby created -- failure ...");
		}
		this.nmB.myLobby = result.m_ulSteamIDLobby;
		this.CreatedLobby();
	}

	public void OnLobbyCreatedGog(ulong id)
	{
		Debug.Log("OnLobbyCreatedGog " + id);
		this.nmB.myLobby = id;
		this.CreatedLobby();
	}

	/// <summary>
	/// Publishes the match description under fixed keys. The password key holds "x" when a password
	/// is set and an empty or null value otherwise, except on console, where the actual password is
	/// written. customContent follows the same separator rule as the server version: for example
	/// chunk packs A v1 and B v2 with only chunk-pack chunks give "Cpk^Y^A^1^B^2".
	/// </summary>
	public void CreatedLobby()
	{
		this.SetLobbyData("ping", this.gc.sessionDataBig.fakePing);
		this.SetLobbyData("port", base.networkPort.ToString());
		this.SetLobbyData("name", this.nmB.savedMatchName);
		this.SetLobbyData("hostName", this.nmB.savedHostPlayerName);
		this.SetLobbyData("version", this.gc.version);
		this.SetLobbyData("curPlayers", "1");
		this.SetLobbyData("maxPlayers", this.nmB.savedMatchSize.ToString());
		if (this.gc.consoleVersion)
		{
			this.SetLobbyData("password", this.nmB.savedMatchPassword);
		}
		else if (this.nmB.savedMatchPassword != "" && this.nmB.savedMatchPassword != null)
		{
			this.SetLobbyData("password", "x");
		}
		else
		{
			this.SetLobbyData("password", this.nmB.savedMatchPassword);
		}
		this.SetLobbyData("levelName", this.gc.floorNameNum);
		if (this.gc.challenges.Count > 0)
		{
			this.SetLobbyData("mutator1", this.gc.challenges[0]);
		}
		else
		{
			this.SetLobbyData("mutator1", "");
		}
		if (this.gc.challenges.Count > 1)
		{
			this.SetLobbyData("mutator2", this.gc.challenges[1]);
		}
		else
		{
			this.SetLobbyData("mutator2", "");
		}
		if (this.gc.challenges.Count > 2)
		{
			this.SetLobbyData("mutator3", this.gc.challenges[2]);
		}
		else
		{
			this.SetLobbyData("mutator3", "");
		}
		if (this.gc.usingUNetMatchmaking)
		{
			if (this.gc.customCampaign)
			{
				this.SetLobbyData("customContent", string.Concat(new object[]
				{
					"Cmp#",
					this.gc.loadLevel.customCampaign.campaignName,
					"#",
					this.gc.loadLevel.customCampaign.versionNum
				}));
			}
			else if (this.gc.sessionDataBig.useCustomLevelChunks)
			{
				string text = "Cpk#";
				if (this.gc.sessionDataBig.useOnlyChunkPackChunks)
				{
					text += "Y#";
				}
				else
				{
					text += "N#";
				}
				for (int i = 0; i < this.gc.loadLevel.chunkPacks.Count; i++)
				{
					ChunkPackData chunkPackData = this.gc.loadLevel.chunkPacks[i];
					if (i != 0)
					{
						text += "#";
					}
					text = string.Concat(new object[]
					{
						text,
						chunkPackData.chunkPackName,
						"#",
						chunkPackData.versionNum
					});
				}
				this.SetLobbyData("customContent", text);
			}
		}
		else if (this.gc.customCampaign)
		{
			this.SetLobbyData("customContent", string.Concat(new object[]
			{
				"Cmp^",
				this.gc.loadLevel.customCampaign.campaignName,
				"^",
				this.gc.loadLevel.customCampaign.versionNum
			}));
		}
		else if (this.gc.sessionDataBig.useCustomLevelChunks)
		{
			string text2 = "Cpk^";
			if (this.gc.sessionDataBig.useOnlyChunkPackChunks)
			{
				text2 += "Y^";
			}
			else
			{
				text2 += "N^";
			}
			for (int j = 0; j < this.gc.loadLevel.chunkPacks.Count; j++)
			{
				ChunkPackData chunkPackData2 = this.gc.loadLevel.chunkPacks[j];
				if (j != 0)
				{
					text2 += "^";
				}
				text2 = string.Concat(new object[]
				{
					text2,
					chunkPackData2.chunkPackName,
					"^",
					chunkPackData2.versionNum
				});
			}
			this.SetLobbyData("customContent", text2);
		}
		// Must come after OnMatchCreate has stored currentCreatedMatchInfo; JoinMatchSteam and
		// JoinMatchConsole read this key.
		this.SetLobbyData("matchID", this.currentCreatedMatchInfo.networkId.ToString());
	}

	public void SetDRunningTest()
	{
		base.StartCoroutine(this.SetDRunningTest2());
	}

	private System.Collections.IEnumerator SetDRunningTest2()
	{
		while (this.gc.didSetD)
		{
		}
		yield return null;
		yield break;
	}

	/// <summary>
	/// Keeps only matches whose name contains at least one '^': "Room^1" splits into two parts and
	/// is kept, while "Room" gives one part and is dropped. The rest go to the menu.
	/// </summary>
	public void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matches)
	{
		base.OnMatchList(success, extendedInfo, matches);
		if (success)
		{
			List<MatchInfoSnapshot> list = new List<MatchInfoSnapshot>();
			for (int i = 0; i < matches.Count; i++)
			{
				if (matches[i].name.Split(new char[]{'^'}).Length < 2)
				{
					list.Add(matches[i]);
				}
			}
			for (int i = 0; i < list.Count; i++)
			{
				matches.Remove(list[i]);
			}
			this.gc.menuGUI.ListMatches(matches);
			return;
		}
		if (!success)
		{
			Debug.LogError("List match failed: " + extendedInfo);
			this.gc.menuGUI.ListMatchesFailed(extendedInfo);
		}
	}

	/// <summary>
	/// Starts a fresh listing: clears the shown and known lobby ids, shows a "no games" message
	/// when none were found, and otherwise requests data for every lobby. The lobbies appear as
	/// their data arrives in OnGetLobbyInfo.
	/// </summary>
	private void OnGetLobbiesList(LobbyMatchList_t result)
	{
		this.matchesSteam.Clear();
		this.lobbyIDS.Clear();
		Debug.Log("Listing Matches (Steam)...");
		Debug.Log("Found " + result.m_nLobbiesMatching + " lobbies!");
		if (result.m_nLobbiesMatching == 0U)
		{
			this.gc.menuGUI.gameBrowserMessage.text = this.gc.nameDB.GetName("NoGamesFound", "Interface");
			return;
		}
		this.gc.menuGUI.gameBrowserMessage.text = "";
		for (int i = 0; (long)i < (long)((ulong)result.m_nLobbiesMatching); i++)
		{
			ulong lobbyByIndex = this.gc.steamGog.GetLobbyByIndex(i);
			this.lobbyIDS.Add(lobbyByIndex);
			this.gc.steamGog.RequestLobbyData(lobbyByIndex);
		}
	}

	/// <summary>
	/// Same as OnGetLobbiesList for the steamGog callback, taking the count directly.
	/// </summary>
	public void OnGetLobbiesListGog(uint myCount)
	{
		this.matchesSteam.Clear();
		this.lobbyIDS.Clear();
		Debug.Log("Listing Matches (Steam)...");
		Debug.Log("Found " + myCount + " lobbies!");
		if (myCount == 0U)
		{
			this.gc.menuGUI.gameBrowserMessage.text = this.gc.nameDB.GetName("NoGamesFound", "Interface");
			return;
		}
		this.gc.menuGUI.gameBrowserMessage.text = "";
		for (int i = 0; (long)i < (long)((ulong)myCount); i++)
		{
			ulong lobbyByIndex = this.gc.steamGog.GetLobbyByIndex(i);
			this.lobbyIDS.Add(lobbyByIndex);
			this.gc.steamGog.RequestLobbyData(lobbyByIndex);
		}
	}

	/// <summary>
	/// Lists a lobby only once, only if it is part of the current listing, and only if it carries a
	/// non-empty version. The menu index is its position in matchesSteam, so lobbies show in
	/// arrival order.
	/// </summary>
	private void OnGetLobbyInfo(LobbyDataUpdate_t result)
	{
		for (int i = 0; i < this.lobbyIDS.Count; i++)
		{
			if (this.lobbyIDS[i] == result.m_ulSteamIDLobby && !this.matchesSteam.Contains(this.lobbyIDS[i]) && this.gc.steamGog.GetLobbyData(this.lobbyIDS[i], "version") != "")
			{
				this.matchesSteam.Add(this.lobbyIDS[i]);
				this.gc.menuGUI.ListIndividualMatchSteam(this.lobbyIDS[i], this.matchesSteam.Count - 1);
			}
		}
	}

	public void OnGetLobbyInfoGog(ulong id)
	{
		for (int i = 0; i < this.lobbyIDS.Count; i++)
		{
			if (this.lobbyIDS[i] == id && !this.matchesSteam.Contains(this.lobbyIDS[i]) && this.gc.steamGog.GetLobbyData(this.lobbyIDS[i], "version") != "")
			{
				this.matchesSteam.Add(this.lobbyIDS[i]);
				this.gc.menuGUI.ListIndividualMatchSteam(this.lobbyIDS[i], this.matchesSteam.Count - 1);
			}
		}
	}

	/// <summary>
	/// Base handling runs for NAT traversal, console or UNet matchmaking. A manager that created a
	/// match aborts the join. The direct path sets the access token, starts the menu's connect
	/// check and starts the client.
	/// </summary>
	public void OnMatchJoined(bool success, string extendedInfo, MatchInfo myMatchInfo)
	{
		if (this.nmB.usingNATTraversal || this.gc.consoleVersion || this.gc.usingUNetMatchmaking)
		{
			base.OnMatchJoined(success, extendedInfo, myMatchInfo);
		}
		if (success)
		{
			Debug.Log("Join match succeeded");
			if (this.nmB.matchCreated)
			{
				Debug.LogWarning("Match already set up, aborting...");
				return;
			}
			if (!this.nmB.usingNATTraversal && !this.gc.consoleVersion)
			{
				Utility.SetAccessTokenForNetwork(myMatchInfo.networkId, myMatchInfo.accessToken);
				new NetworkClient().RegisterHandler(32, new NetworkMessageDelegate(this.OnConnected));
				this.gc.menuGUI.checkForInternetConnectCoroutine = this.gc.menuGUI.StartCoroutine(this.gc.menuGUI.CheckForInternetConnect());
				this.myCoroutineList.Add(this.gc.menuGUI.checkForInternetConnectCoroutine);
				this.myCoroutineNames.Add("CheckForInternetConnect");
				base.StartClient(myMatchInfo);
				return;
			}
		}
		else
		{
			Debug.LogError("Join match failed " + extendedInfo);
			this.gc.menuGUI.JoinMatchFailed(extendedInfo);
		}
	}

	/// <summary>
	/// Stores the lobby id whatever the response; a response of 1 is logged as joined.
	/// </summary>
	private void OnLobbyEntered(LobbyEnter_t result)
	{
		this.current_lobbyID = result.m_ulSteamIDLobby;
		this.nmB.myLobby = result.m_ulSteamIDLobby;
		if (result.m_EChatRoomEnterResponse == 1U)
		{
			Debug.Log("Lobby joined!");
			return;
		}
		Debug.Log("Failed to join lobby.");
	}

	public void OnLobbyEnteredGog(ulong id)
	{
		this.current_lobbyID = id;
		this.nmB.myLobby = id;
	}

	public void OnDestroyMatch(bool success, string extendedInfo)
	{
		if (this.nmB.usingNATTraversal || this.gc.consoleVersion)
		{
			base.OnDestroyMatch(success, extendedInfo);
		}
		if (success)
		{
			Debug.Log("Destroy match succeeded");
			return;
		}
		Debug.LogError("Destroy match failed " + extendedInfo);
	}

	public void OnConnected(NetworkMessage msg)
	{
		Debug.Log("Connected!");
	}

	public void DisconnectEveryone()
	{
	}

	/// <summary>
	/// The single registered manager, set by RealAwake and cleared by DestroyNetworkManager.
	/// </summary>
	public static NetworkManagerUWP networkManagerUWP;

	/// <summary>
	/// Holds the four-slot player table and the lobby, match and verification flags shared with
	/// other components.
	/// </summary>
	public NetworkManagerB nmB;

	private GameController gc;

	/// <summary>
	/// Slot code of the player being added: 0 for the host, slot + 2 for clients, 3 after the host
	/// add.
	/// </summary>
	public int playerNum;

	/// <summary>
	/// Number of players added since the last StartNewLevel, at most 4.
	/// </summary>
	public int currentNum;

	/// <summary>
	/// Parallel to myCoroutineNames; StartNewLevel stops and clears both.
	/// </summary>
	public List<Coroutine> myCoroutineList = new List<Coroutine>();

	public List<string> myCoroutineNames = new List<string>();

	private List<MatchInfoSnapshot> matchList = new List<MatchInfoSnapshot>();

	protected Callback<LobbyCreated_t> Callback_lobbyCreated;

	protected Callback<LobbyMatchList_t> Callback_lobbyList;

	protected Callback<LobbyEnter_t> Callback_lobbyEnter;

	protected Callback<LobbyDataUpdate_t> Callback_lobbyInfo;

	private ulong current_lobbyID;

	/// <summary>
	/// Lobby ids whose data has arrived, in the order the menu lists them.
	/// </summary>
	private List<ulong> matchesSteam = new List<ulong>();

	/// <summary>
	/// Every lobby id from the latest listing; created only on the Steam path of RealAwake.
	/// </summary>
	private List<ulong> lobbyIDS;

	public bool isServerTest;

	public float timeInLevel;

	public bool awoken;

	private bool addingPlayersNewLevel;

	/// <summary>
	/// One-shot flag read and cleared by OnServerAddPlayer.
	/// </summary>
	private bool dontNeedVerification;

	/// <summary>
	/// Parallel to replacementConnections; WaitUntilLoadComplete swaps a listed connection for its
	/// replacement.
	/// </summary>
	private List<NetworkConnection> replacedDisconnects = new List<NetworkConnection>();

	private List<NetworkConnection> replacementConnections = new List<NetworkConnection>();

	/// <summary>
	/// Set by a successful OnMatchCreate, cleared by DestroyMatch, and read by CreatedLobby for the
	/// "matchID" key.
	/// </summary>
	public MatchInfo currentCreatedMatchInfo;
}
