// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// The server side of the one-process session. Listen makes it active (no socket is opened: no
// remote peer can connect); the host's local client is its only connection.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
	public sealed class NetworkServer
	{
		static bool s_Active;
		static bool s_LocalClientActive;
		static int s_ServerHostId = -1;
		static int s_ListenPort;
		static uint s_NextNetworkId = 1;
		static ULocalConnectionToClient s_LocalConnection;
		static List<NetworkConnection> s_Connections = new List<NetworkConnection>();
		static ReadOnlyCollection<NetworkConnection> s_ConnectionsReadOnly = new ReadOnlyCollection<NetworkConnection>(s_Connections);
		static Dictionary<NetworkInstanceId, NetworkIdentity> s_Objects = new Dictionary<NetworkInstanceId, NetworkIdentity>();
		static Dictionary<short, NetworkMessageDelegate> s_Handlers = new Dictionary<short, NetworkMessageDelegate>();

		public static bool active { get { return s_Active; } }

		public static bool localClientActive { get { return s_LocalClientActive; } }

		public static int serverHostId { get { return s_ServerHostId; } }

		public static int listenPort { get { return s_ListenPort; } }

		public static ReadOnlyCollection<NetworkConnection> connections { get { return s_ConnectionsReadOnly; } }

		public static Dictionary<NetworkInstanceId, NetworkIdentity> objects { get { return s_Objects; } }

		public static bool Listen(int serverPort)
		{
			RegisterSystemHandlers();
			s_ListenPort = serverPort;
			s_ServerHostId = 0;
			s_Active = true;
			NetworkUpdater.Ensure();
			return true;
		}

		// Listening through the matchmaker's relay needs the relay service, which is not here.
		public static bool Listen(MatchInfo matchInfo, int listenPort)
		{
			if (matchInfo == null || !matchInfo.usingRelay)
			{
				return Listen(listenPort);
			}
			Debug.LogError("NetworkServer: the relay server is unreachable, cannot listen on match " + matchInfo.networkId);
			return false;
		}

		/// <summary>
		/// Only Ready and Command get system handlers here. UNet's server also registers them for
		/// remove player, network transform and animator messages, which here have no handler
		/// unless the game registers one.
		/// </summary>
		static void RegisterSystemHandlers()
		{
			RegisterHandlerSafe(MsgType.Ready, OnClientReadyMessage);
			RegisterHandlerSafe(MsgType.Command, OnCommandMessage);
		}

		static void RegisterHandlerSafe(short msgType, NetworkMessageDelegate handler)
		{
			if (!s_Handlers.ContainsKey(msgType))
			{
				s_Handlers[msgType] = handler;
			}
		}

		/// <summary>
		/// Any message type is replaced here, the Ready and Command handlers too, and a null
		/// handler is stored. UNet rejects a null handler, logs an error and keeps its own handler
		/// for system types up to MsgType.InternalHighest.
		/// </summary>
		public static void RegisterHandler(short msgType, NetworkMessageDelegate handler)
		{
			s_Handlers[msgType] = handler;
		}

		public static void Shutdown()
		{
			if (s_LocalConnection != null)
			{
				s_LocalConnection.RemoveObservers();
			}
			foreach (NetworkIdentity uv in new List<NetworkIdentity>(s_Objects.Values))
			{
				if (uv != null)
				{
					uv.ClearObservers();
					uv.MarkForReset();
				}
			}
			s_Objects.Clear();
			s_Connections.Clear();
			s_LocalConnection = null;
			s_LocalClientActive = false;
			s_ServerHostId = -1;
			s_Active = false;
		}

		public static void Reset()
		{
			Shutdown();
			s_NextNetworkId = 1;
			s_Handlers.Clear();
		}

		internal static NetworkInstanceId GetNextNetworkId()
		{
			return new NetworkInstanceId(s_NextNetworkId++);
		}

		// The host's client takes on every object the server has spawned so far.
		internal static void ActivateLocalClientScene()
		{
			if (s_LocalClientActive)
			{
				return;
			}
			s_LocalClientActive = true;
			foreach (NetworkIdentity uv in new List<NetworkIdentity>(s_Objects.Values))
			{
				if (uv != null && !uv.isClient)
				{
					ClientScene.SetLocalObject(uv.netId, uv);
					uv.OnStartClient();
				}
			}
		}

		internal static ULocalConnectionToClient localConnection { get { return s_LocalConnection; } }

		// The host's local client joins: connection 0, then the connect callbacks.
		internal static int AddLocalClient(LocalClient localClient)
		{
			if (s_LocalConnection != null)
			{
				Debug.LogError("Local Connection already exists");
				return -1;
			}
			s_LocalConnection = new ULocalConnectionToClient(localClient);
			s_LocalConnection.Initialize("localClient", -1, 0);
			s_LocalConnection.address = "localClient";
			s_LocalConnection.SetHandlers(s_Handlers);
			while (s_Connections.Count < 1)
			{
				s_Connections.Add(null);
			}
			s_Connections[0] = s_LocalConnection;
			s_LocalClientActive = true;
			s_LocalConnection.InvokeHandlerNoData(MsgType.Connect);
			return 0;
		}

		internal static void RemoveLocalClient(NetworkConnection localClientConnection)
		{
			if (s_LocalConnection != null && s_LocalConnection == localClientConnection)
			{
				s_Connections.Remove(s_LocalConnection);
				s_LocalConnection.RemoveObservers();
				s_LocalConnection = null;
			}
			s_LocalClientActive = false;
		}

		internal static void RemoveConnectionAndNotify(NetworkConnection conn)
		{
			if (!s_Connections.Contains(conn))
			{
				return;
			}
			conn.InvokeHandlerNoData(MsgType.Disconnect);
			conn.RemoveObservers();
			s_Connections.Remove(conn);
			if (conn == s_LocalConnection)
			{
				s_LocalConnection = null;
				s_LocalClientActive = false;
			}
		}

		internal static NetworkConnection FindConnection(int connectionId)
		{
			foreach (NetworkConnection conn in s_Connections)
			{
				if (conn != null && conn.connectionId == connectionId)
				{
					return conn;
				}
			}
			return null;
		}

		// Bytes from the local client (commands, ready, add player) are handled at once.
		internal static bool InvokeBytes(ULocalConnectionToServer conn, byte[] buffer, int numBytes, int channelId)
		{
			if (s_LocalConnection == null)
			{
				Debug.LogError("NetworkServer: no local client connection to receive from");
				return false;
			}
			s_LocalConnection.HandleBytes(buffer, numBytes, channelId);
			return true;
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			NetworkIdentity uv;
			if (s_Objects.TryGetValue(netId, out uv) && uv != null)
			{
				return uv.gameObject;
			}
			return null;
		}

		internal static void SetLocalObjectOnServer(NetworkInstanceId netId, NetworkIdentity uv)
		{
			s_Objects[netId] = uv;
		}

		public static bool SendToAll(short msgType, MessageBase msg)
		{
			bool result = true;
			foreach (NetworkConnection conn in new List<NetworkConnection>(s_Connections))
			{
				if (conn != null)
				{
					result &= conn.Send(msgType, msg);
				}
			}
			return result;
		}

		public static bool SendToReady(GameObject contextObj, short msgType, MessageBase msg)
		{
			NetworkWriter writer = new NetworkWriter();
			writer.StartMessage(msgType);
			msg.Serialize(writer);
			writer.FinishMessage();
			return SendWriterToReady(contextObj, writer, Channels.DefaultReliable);
		}

		// Sends to the ready observers of contextObj, or to every ready connection when there is
		// no context object.
		public static bool SendWriterToReady(GameObject contextObj, NetworkWriter writer, int channelId)
		{
			List<NetworkConnection> targets = new List<NetworkConnection>();
			if (contextObj == null)
			{
				foreach (NetworkConnection conn in s_Connections)
				{
					if (conn != null)
					{
						targets.Add(conn);
					}
				}
			}
			else
			{
				NetworkIdentity uv = contextObj.GetComponent<NetworkIdentity>();
				if (uv == null || uv.observerList == null)
				{
					Debug.LogWarning("SendBytesToReady object " + contextObj + " has not been spawned");
					return false;
				}
				targets.AddRange(uv.observerList);
			}
			bool result = true;
			foreach (NetworkConnection conn in targets)
			{
				if (conn != null && conn.isReady)
				{
					result &= conn.SendWriter(writer, channelId);
				}
			}
			return result;
		}

		public static void SetClientReady(NetworkConnection conn)
		{
			if (conn.isReady)
			{
				return;
			}
			conn.isReady = true;
			if (conn == s_LocalConnection)
			{
				// The host's client shares the server's objects: it sees every spawned object.
				foreach (NetworkIdentity uv in new List<NetworkIdentity>(s_Objects.Values))
				{
					if (uv != null && uv.gameObject != null)
					{
						if (uv.OnCheckObserver(conn))
						{
							uv.AddObserver(conn);
						}
						if (!uv.isClient)
						{
							uv.OnStartClient();
						}
					}
				}
				return;
			}
			// A remote client gets its observers added with no ObjectSpawnStarted and
			// ObjectSpawnFinished messages around them, unlike UNet, which sends those to a remote
			// connection before and after this loop.
			foreach (NetworkIdentity uv in new List<NetworkIdentity>(s_Objects.Values))
			{
				if (uv != null && uv.gameObject != null && uv.gameObject.activeSelf && uv.OnCheckObserver(conn))
				{
					uv.AddObserver(conn);
				}
			}
		}

		public static void SetClientNotReady(NetworkConnection conn)
		{
			if (conn.isReady)
			{
				conn.isReady = false;
				conn.RemoveObservers();
				conn.Send(MsgType.NotReady, new NetworkSystem.EmptyMessage());
			}
		}

		public static void SetAllClientsNotReady()
		{
			foreach (NetworkConnection conn in new List<NetworkConnection>(s_Connections))
			{
				if (conn != null)
				{
					SetClientNotReady(conn);
				}
			}
		}

		public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
		{
			NetworkIdentity playerNetworkIdentity = player.GetComponent<NetworkIdentity>();
			if (playerNetworkIdentity == null)
			{
				Debug.Log("AddPlayer: playerGameObject has no NetworkIdentity. Please add a NetworkIdentity to " + player);
				return false;
			}
			playerNetworkIdentity.ResetIfMarked();
			PlayerController previousPlayer;
			if (conn.GetPlayerController(playerControllerId, out previousPlayer) && previousPlayer.gameObject != null)
			{
				Debug.Log("AddPlayer: player object already exists for playerControllerId of " + playerControllerId);
				return false;
			}
			PlayerController newPlayer = new PlayerController(player, playerControllerId);
			conn.SetPlayerController(newPlayer);
			playerNetworkIdentity.SetConnectionToClient(conn, newPlayer.playerControllerId);
			SetClientReady(conn);
			if (playerNetworkIdentity.netId.IsEmpty())
			{
				playerNetworkIdentity.OnStartServer(true);
			}
			playerNetworkIdentity.RebuildObservers(true);
			conn.AddOwnedObject(playerNetworkIdentity);
			ULocalConnectionToClient localConn = conn as ULocalConnectionToClient;
			if (localConn != null)
			{
				localConn.localClient.AddLocalPlayer(newPlayer);
				return true;
			}
			return true;
		}

		public static void Spawn(GameObject obj)
		{
			SpawnObject(obj);
		}

		public static void Spawn(GameObject obj, NetworkHash128 assetId)
		{
			NetworkIdentity uv = obj == null ? null : obj.GetComponent<NetworkIdentity>();
			if (uv != null)
			{
				uv.SetDynamicAssetId(assetId);
			}
			SpawnObject(obj);
		}

		static void SpawnObject(GameObject obj)
		{
			if (!s_Active)
			{
				Debug.LogError("SpawnObject for " + obj + ", NetworkServer is not active. Cannot spawn objects without an active server.");
				return;
			}
			NetworkIdentity uv = obj == null ? null : obj.GetComponent<NetworkIdentity>();
			if (uv == null)
			{
				Debug.LogError("SpawnObject " + obj + " has no NetworkIdentity. Please add a NetworkIdentity to " + obj);
				return;
			}
			uv.ResetIfMarked();
			uv.OnStartServer(false);
			uv.RebuildObservers(true);
		}

		public static void UnSpawn(GameObject obj)
		{
			NetworkIdentity uv = obj == null ? null : obj.GetComponent<NetworkIdentity>();
			if (uv == null)
			{
				Debug.Log("NetworkServer UnspawnObject: no NetworkIdentity on " + obj);
				return;
			}
			DestroyObject(uv, false);
		}

		public static void Destroy(GameObject obj)
		{
			NetworkIdentity uv = obj == null ? null : obj.GetComponent<NetworkIdentity>();
			if (uv == null)
			{
				return;
			}
			DestroyObject(uv, true);
		}

		internal static void DestroyObject(NetworkIdentity uv, bool destroyServerObject)
		{
			NetworkIdentity spawned;
			// An object that is not in objects under its netId is left as it is, and is not
			// destroyed even when destroyServerObject is set; UNet goes on with the removal, the
			// messages and Destroy whether or not the object was listed.
			if (!s_Objects.TryGetValue(uv.netId, out spawned) || spawned != uv)
			{
				return;
			}
			s_Objects.Remove(uv.netId);
			if (uv.clientAuthorityOwner != null)
			{
				uv.clientAuthorityOwner.RemoveOwnedObject(uv);
			}
			if (uv.connectionToClient != null)
			{
				uv.connectionToClient.RemoveOwnedObject(uv);
			}
			NetworkSystem.IntegerMessage msg = new NetworkSystem.IntegerMessage((int)uv.netId.Value);
			if (uv.observerList != null)
			{
				foreach (NetworkConnection conn in new List<NetworkConnection>(uv.observerList))
				{
					conn.Send(MsgType.ObjectDestroy, msg);
				}
			}
			uv.ClearObservers();
			if (NetworkClient.active && s_LocalClientActive)
			{
				uv.OnNetworkDestroy();
				ClientScene.SetLocalObject(uv.netId, null);
			}
			if (destroyServerObject && uv.gameObject != null)
			{
				Object.Destroy(uv.gameObject);
			}
			uv.MarkForReset();
		}

		public static void DestroyPlayersForConnection(NetworkConnection conn)
		{
			foreach (PlayerController player in new List<PlayerController>(conn.playerControllers))
			{
				if (player.IsValid && player.unetView != null)
				{
					DestroyObject(player.unetView, true);
				}
			}
			conn.playerControllers.Clear();
		}

		internal static void ShowForConnection(NetworkIdentity uv, NetworkConnection conn)
		{
			if (conn.isReady)
			{
				// The ObjectSpawn message carries only the netId here; UNet sends a spawn message
				// with the asset or scene id, the position and the object's serialised state.
				conn.Send(MsgType.ObjectSpawn, new NetworkSystem.IntegerMessage((int)uv.netId.Value));
			}
		}

		internal static void HideForConnection(NetworkIdentity uv, NetworkConnection conn)
		{
			conn.Send(MsgType.ObjectHide, new NetworkSystem.IntegerMessage((int)uv.netId.Value));
		}

		// Once per network update: serialise what changed on each spawned object and send it to
		// its observers other than the host's own client (which shares the objects).
		internal static void Update()
		{
			if (!s_Active)
			{
				return;
			}
			foreach (NetworkIdentity uv in new List<NetworkIdentity>(s_Objects.Values))
			{
				if (uv != null && uv.gameObject != null)
				{
					uv.UNetUpdate();
				}
			}
		}

		static void OnClientReadyMessage(NetworkMessage netMsg)
		{
			// UNet's server handler only calls SetClientReady. Here a NetworkManager, when there
			// is one, gets OnServerReady instead; UNet's NetworkManager reaches that step by
			// registering its own Ready handler.
			NetworkManager manager = NetworkManager.singleton;
			if (manager != null)
			{
				manager.OnServerReady(netMsg.conn);
			}
			else
			{
				SetClientReady(netMsg.conn);
			}
		}

		// A command from a client: find the object by netId and run the registered delegate for
		// the hash on it, if that client owns it.
		static void OnCommandMessage(NetworkMessage netMsg)
		{
			int cmdHash = (int)netMsg.reader.ReadPackedUInt32();
			NetworkInstanceId netId = netMsg.reader.ReadNetworkId();
			GameObject cmdObject = FindLocalObject(netId);
			if (cmdObject == null)
			{
				Debug.LogWarning("Instance not found when handling Command message [netId=" + netId + "]");
				return;
			}
			NetworkIdentity uv = cmdObject.GetComponent<NetworkIdentity>();
			if (uv == null)
			{
				Debug.LogWarning("NetworkIdentity deleted when handling Command message [netId=" + netId + "]");
				return;
			}
			bool foundOwner = false;
			foreach (PlayerController pc in netMsg.conn.playerControllers)
			{
				if (pc.gameObject != null && pc.gameObject.GetComponent<NetworkIdentity>().netId == uv.netId)
				{
					foundOwner = true;
					break;
				}
			}
			if (!foundOwner && uv.clientAuthorityOwner != netMsg.conn)
			{
				Debug.LogWarning("Command for object without authority [netId=" + netId + "]");
				return;
			}
			uv.HandleCommand(cmdHash, netMsg.reader);
		}
	}
}
