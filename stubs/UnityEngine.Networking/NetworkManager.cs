// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// NetworkManager runs a session: StartHost makes the server active and connects the host's own
// client to it in this process; StartClient to another address ends as a lost connection.
using System.Collections.Generic;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking
{
	public class NetworkManager : MonoBehaviour
	{
		public int networkPort = 7777;
		public string networkAddress = "localhost";
		public bool dontDestroyOnLoad = true;
		public bool autoCreatePlayer = true;
		public GameObject playerPrefab;
		public string matchHost = "mm.unet.unity3d.com";
		public int matchPort = 443;
		public NetworkMatch matchMaker;
		public List<MatchInfoSnapshot> matches;
		[System.NonSerialized] public NetworkClient client;
		public bool isNetworkActive;

		ConnectionConfig m_ConnectionConfig;
		static AsyncOperation s_LoadingSceneAsync;

		public static NetworkManager singleton;
		public static string networkSceneName = "";

		public ConnectionConfig connectionConfig
		{
			get
			{
				if (m_ConnectionConfig == null)
				{
					m_ConnectionConfig = new ConnectionConfig();
				}
				return m_ConnectionConfig;
			}
		}

		void Awake()
		{
			InitializeSingleton();
		}

		void InitializeSingleton()
		{
			if (singleton != null && singleton == this)
			{
				return;
			}
			if (dontDestroyOnLoad)
			{
				if (singleton != null)
				{
					Debug.Log("Multiple NetworkManagers detected in the scene. Only one NetworkManager can exist at a time. The duplicate NetworkManager will not be used.");
					Object.Destroy(gameObject);
					return;
				}
				singleton = this;
				if (Application.isPlaying)
				{
					Object.DontDestroyOnLoad(gameObject);
				}
			}
			else
			{
				singleton = this;
			}
		}

		void OnDestroy()
		{
			if (singleton == this)
			{
				singleton = null;
			}
		}

		internal void RegisterServerMessages()
		{
			// Unlike UNet's, only these four server handlers are registered: RemovePlayer and
			// Error messages have no handler here.
			NetworkServer.RegisterHandler(MsgType.Connect, OnServerConnectInternal);
			NetworkServer.RegisterHandler(MsgType.Disconnect, OnServerDisconnectInternal);
			NetworkServer.RegisterHandler(MsgType.Ready, OnServerReadyMessageInternal);
			NetworkServer.RegisterHandler(MsgType.AddPlayer, OnServerAddPlayerMessageInternal);
		}

		internal void RegisterClientMessages(NetworkClient client)
		{
			// UNet also registers an Error handler and registers playerPrefab and the spawnable
			// prefabs with ClientScene here; this stub does neither.
			client.RegisterHandler(MsgType.Connect, OnClientConnectInternal);
			client.RegisterHandler(MsgType.Disconnect, OnClientDisconnectInternal);
			client.RegisterHandler(MsgType.NotReady, OnClientNotReadyMessageInternal);
			client.RegisterHandler(MsgType.Scene, OnClientSceneInternal);
		}

		public bool StartServer()
		{
			return StartServer(null);
		}

		bool StartServer(MatchInfo info)
		{
			InitializeSingleton();
			OnStartServer();
			RegisterServerMessages();
			if (info != null)
			{
				if (!NetworkServer.Listen(info, networkPort))
				{
					Debug.LogError("StartServer listen failed.");
					return false;
				}
			}
			else if (!NetworkServer.Listen(networkPort))
			{
				Debug.LogError("StartServer listen failed.");
				return false;
			}
			// UNet's StartServer also spawns the scene's network objects with
			// NetworkServer.SpawnObjects, or changes to the online scene; this stub does neither.
			isNetworkActive = true;
			return true;
		}

		public virtual NetworkClient StartHost()
		{
			OnStartHost();
			if (StartServer())
			{
				NetworkClient localClient = ConnectLocalClient();
				OnStartClient(localClient);
				return localClient;
			}
			return null;
		}

		public virtual NetworkClient StartHost(MatchInfo info)
		{
			OnStartHost();
			if (StartServer(info))
			{
				NetworkClient localClient = ConnectLocalClient();
				OnStartClient(localClient);
				return localClient;
			}
			return null;
		}

		NetworkClient ConnectLocalClient()
		{
			networkAddress = "localhost";
			client = ClientScene.ConnectLocalServer();
			RegisterClientMessages(client);
			return client;
		}

		// Only the host's own server is in this process: any other address cannot be reached,
		// and the client reports a lost connection on the next network update.
		public NetworkClient StartClient()
		{
			return StartClient(null);
		}

		public NetworkClient StartClient(MatchInfo info)
		{
			InitializeSingleton();
			isNetworkActive = true;
			if (NetworkServer.active && !NetworkServer.localClientActive && IsLocalAddress(networkAddress) && NetworkServer.listenPort == networkPort && info == null)
			{
				ConnectLocalClient();
				OnStartClient(client);
				return client;
			}
			client = new NetworkClient();
			RegisterClientMessages(client);
			if (info != null)
			{
				client.Connect(info);
			}
			else
			{
				client.Connect(networkAddress, networkPort);
			}
			OnStartClient(client);
			return client;
		}

		static bool IsLocalAddress(string address)
		{
			return address == "localhost" || address == "127.0.0.1";
		}

		public void StopHost()
		{
			OnStopHost();
			StopServer();
			StopClient();
		}

		public void StopServer()
		{
			if (!NetworkServer.active)
			{
				return;
			}
			OnStopServer();
			isNetworkActive = false;
			NetworkServer.Shutdown();
			StopMatchMaker();
		}

		public void StopClient()
		{
			OnStopClient();
			isNetworkActive = false;
			if (client != null)
			{
				client.Disconnect();
				client.Shutdown();
				client = null;
			}
			StopMatchMaker();
			ClientScene.DestroyAllClientObjects();
		}

		// Every client is told to get ready again, the scene is loaded, and on the next network
		// update the server and the host's client are told the scene changed.
		public virtual void ServerChangeScene(string newSceneName)
		{
			if (string.IsNullOrEmpty(newSceneName))
			{
				Debug.LogError("ServerChangeScene empty scene name");
				return;
			}
			NetworkServer.SetAllClientsNotReady();
			networkSceneName = newSceneName;
			NetworkServer.SendToAll(MsgType.Scene, new StringMessage(networkSceneName));
			s_LoadingSceneAsync = SceneManager.LoadSceneAsync(newSceneName);
		}

		internal static void UpdateScene()
		{
			if (s_LoadingSceneAsync == null || !s_LoadingSceneAsync.isDone || singleton == null)
			{
				return;
			}
			s_LoadingSceneAsync = null;
			singleton.FinishLoadScene();
		}

		void FinishLoadScene()
		{
			if (NetworkServer.active)
			{
				// UNet spawns the new scene's network objects with NetworkServer.SpawnObjects
				// before this call; this stub does not.
				OnServerSceneChanged(networkSceneName);
			}
			if (client != null && client.isConnected)
			{
				RegisterClientMessages(client);
				OnClientSceneChanged(client.connection);
			}
		}

		public bool IsClientConnected()
		{
			return client != null && client.isConnected;
		}

		// As UNet's: the match maker is made here if there is none yet.
		public void SetMatchHost(string newHost, int port, bool https)
		{
			StartMatchMaker();
			matchHost = newHost;
			// The https flag is ignored and the match maker's address is not set, unlike UNet,
			// which builds its base URI from host, port and https.
			matchPort = port;
		}

		public void StartMatchMaker()
		{
			if (matchMaker == null)
			{
				matchMaker = gameObject.AddComponent<NetworkMatch>();
			}
		}

		public void StopMatchMaker()
		{
			if (matchMaker != null)
			{
				Object.Destroy(matchMaker);
				matchMaker = null;
			}
			matches = null;
		}

		void OnServerConnectInternal(NetworkMessage netMsg)
		{
			OnServerConnect(netMsg.conn);
		}

		void OnServerDisconnectInternal(NetworkMessage netMsg)
		{
			OnServerDisconnect(netMsg.conn);
		}

		void OnServerReadyMessageInternal(NetworkMessage netMsg)
		{
			OnServerReady(netMsg.conn);
		}

		void OnServerAddPlayerMessageInternal(NetworkMessage netMsg)
		{
			IntegerMessage msg = netMsg.ReadMessage<IntegerMessage>();
			OnServerAddPlayer(netMsg.conn, (short)msg.value);
		}

		void OnClientConnectInternal(NetworkMessage netMsg)
		{
			OnClientConnect(netMsg.conn);
		}

		void OnClientDisconnectInternal(NetworkMessage netMsg)
		{
			OnClientDisconnect(netMsg.conn);
		}

		// The host's client shares the server's scene; only a remote client would load it.
		void OnClientSceneInternal(NetworkMessage netMsg)
		{
			string newSceneName = netMsg.reader.ReadString();
			if (client != null && client.isConnected && !NetworkServer.active)
			{
				networkSceneName = newSceneName;
				s_LoadingSceneAsync = SceneManager.LoadSceneAsync(newSceneName);
			}
		}

		void OnClientNotReadyMessageInternal(NetworkMessage netMsg)
		{
			ClientScene.SetNotReady();
			OnClientNotReady(netMsg.conn);
		}

		public virtual void OnServerConnect(NetworkConnection conn)
		{
		}

		public virtual void OnServerDisconnect(NetworkConnection conn)
		{
			NetworkServer.DestroyPlayersForConnection(conn);
		}

		public virtual void OnServerReady(NetworkConnection conn)
		{
			NetworkServer.SetClientReady(conn);
		}

		public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
		{
			if (playerPrefab == null)
			{
				Debug.LogError("The PlayerPrefab is empty on the NetworkManager. Please setup a PlayerPrefab object.");
				return;
			}
			if (playerPrefab.GetComponent<NetworkIdentity>() == null)
			{
				Debug.LogError("The PlayerPrefab does not have a NetworkIdentity. Please add a NetworkIdentity to the player prefab.");
				return;
			}
			// The player always appears at the origin here; UNet places it at a
			// NetworkStartPosition when GetStartPosition finds one.
			GameObject player = Object.Instantiate<GameObject>(playerPrefab, Vector3.zero, Quaternion.identity);
			NetworkServer.AddPlayerForConnection(conn, player, playerControllerId);
		}

		public virtual void OnServerSceneChanged(string sceneName)
		{
		}

		public virtual void OnClientConnect(NetworkConnection conn)
		{
			ClientScene.Ready(conn);
			if (autoCreatePlayer)
			{
				ClientScene.AddPlayer(0);
			}
		}

		public virtual void OnClientDisconnect(NetworkConnection conn)
		{
			StopClient();
		}

		public virtual void OnClientNotReady(NetworkConnection conn)
		{
		}

		public virtual void OnClientSceneChanged(NetworkConnection conn)
		{
			ClientScene.Ready(conn);
			if (!autoCreatePlayer)
			{
				return;
			}
			bool addPlayer = ClientScene.localPlayers.Count == 0;
			bool foundPlayer = false;
			foreach (PlayerController playerController in ClientScene.localPlayers)
			{
				if (playerController.gameObject != null)
				{
					foundPlayer = true;
					break;
				}
			}
			if (!foundPlayer)
			{
				addPlayer = true;
			}
			if (addPlayer)
			{
				ClientScene.AddPlayer(0);
			}
		}

		public virtual void OnStartHost()
		{
		}

		public virtual void OnStartServer()
		{
		}

		public virtual void OnStartClient(NetworkClient client)
		{
		}

		public virtual void OnStopServer()
		{
		}

		public virtual void OnStopClient()
		{
		}

		public virtual void OnStopHost()
		{
		}

		public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
		{
			if (success)
			{
				StartHost(matchInfo);
			}
			else
			{
				Debug.LogError("Create Failed:" + extendedInfo);
			}
		}

		public virtual void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList)
		{
			matches = matchList;
		}

		public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
		{
			if (success)
			{
				StartClient(matchInfo);
			}
			else
			{
				Debug.LogError("Join Failed:" + extendedInfo);
			}
		}

		public virtual void OnDestroyMatch(bool success, string extendedInfo)
		{
		}
	}

	// The debug buttons a NetworkManager can show; here only its switch.
	public class NetworkManagerHUD : MonoBehaviour
	{
		/// <summary>
		/// No OnGUI exists in this stub, so nothing is drawn whatever this holds; UNet's HUD draws
		/// its buttons while it is true.
		/// </summary>
		public bool showGUI = true;
	}
}
